/*
 * A computer player that picks a move by expectimax search over the die. Go copies the game and
 * runs Run on a worker thread. Run sets the search depth from the live stone counts, tries each
 * legal direction of every stone the roll allows, scores each one with Search from the opponent's
 * side, and keeps the best in step. When Run ends, RunCompleted passes step to Finished. Run and
 * Search share the cloned Game, making and undoing moves on it in strict pairs.
 */
namespace Aienstan
{
    using System;
    using System.Linq;
    internal class WTNAI : WTNPlayer
    {
        delegate void RunDlg();
        private RunDlg run;
        private Step step;
        /// <summary>
        /// Base search depth, indexed [live red − 1, live blue − 1]; the values are larger when
        /// fewer stones remain.
        /// </summary>
        private static readonly int[,] deeps =
        {
            {16, 10, 8, 8, 7, 7},
            {10, 8, 7, 6, 6, 6},
            {8, 7, 6, 6, 5, 5},
            {8, 6, 6, 5, 5, 5},
            {7, 6, 5, 5, 5, 5},
            {7, 6, 5, 5, 5, 5}
        };
        public int Deep;

        public WTNAI(bool isRed, int deep)
            : base(isRed)
        {
            run = Run;
            Deep = deep;
        }

        /// <summary>
        /// The search works on a clone, so its moves and undos never touch the caller's game; r is
        /// used as a 0-based stone index from 0 to 5.
        /// </summary>
        public override void Go(WTNGame game, int r)
        {
            Game = (WTNGame)game.Clone();
            rolled = r;
            run.BeginInvoke(RunCompleted, null);
        }

        /// <summary>
        /// Runs as the BeginInvoke callback on the worker side rather than the caller's thread,
        /// after Run has set step.
        /// </summary>
        private void RunCompleted(IAsyncResult ar)
        {
            if (Finished != null)
            {
                Finished(step);
            }
        }
        private void Run()
        {
            Step step1, step2;
            // Gives each Step a complete value before it is passed by ref; Move then sets
            // ReplacedStone itself.
            step1.ReplacedStone = step2.ReplacedStone = -1;
            int p, o;
            int redCount = 0, blueCount = 0;
            p = Game.MoveStoneLeft[Color, rolled];
            o = Game.MoveStoneRight[Color, rolled];
            // Counts live stones, which are marked by MoveStoneLeft 0; a count of zero is raised
            // to 1 only to keep the table index in range.
            for (int i = 0; i < 6; i++)
            {
                redCount += Game.MoveStoneLeft[0, i] == 0 ? 1 : 0;
                blueCount += Game.MoveStoneLeft[1, i] == 0 ? 1 : 0;
            }
            if (redCount == 0) redCount++;
            if (blueCount == 0) blueCount++;
            // Replaces the depth given to the constructor: e.g. 2 red and 3 blue give deeps[1, 2]
            // + 1 = 8, plus 1 since 5 < 8, so 9; a full board gives 5 + 1 = 6.
            Deep = deeps[redCount - 1, blueCount - 1] + 1;
            if (redCount + blueCount < 8)
            {
                Deep++;
            }
            // An o below 1 means the rolled stone is alive (o 0, p 0) or nothing lives to its
            // right (o -1), so the only candidate is the stone p places to the left; e.g. Color 1,
            // roll 2 and p 0 give stone 9.
            if (o < 1)
            {
                step1.Stone = Color * 6 + rolled - p + 1;
                float bestScore = float.MinValue;
                for (int k = 1; k < 4; k++)
                {
                    step1.Direct = k;
                    if (Game.Move(ref step1))
                    {
                        var score = -Search(Deep, 1 - Color);
                        Game.Unmove(step1);
                        if (score > bestScore)
                        {
                            bestScore = score;
                            step = step1;
                        }
                    }
                }
            }
            else if (p == -1)
            {
                // Nothing lives to the left here, so the candidate is the nearest live stone o
                // places to the right.
                step1.Stone = Color * 6 + rolled + o + 1;
                float bestScore = float.MinValue;
                for (int k = 1; k < 4; k++)
                {
                    step1.Direct = k;
                    if (Game.Move(ref step1))
                    {
                        var score = -Search(Deep, 1 - Color);
                        Game.Unmove(step1);
                        if (score > bestScore)
                        {
                            bestScore = score;
                            step = step1;
                        }
                    }
                }
            }
            else
            {
                // The rolled stone is gone and live stones exist on both sides, so both are tried
                // in each direction and the higher score wins; on a tie the first one found is
                // kept.
                step1.Stone = Color * 6 + rolled - p + 1;
                step2.Stone = Color * 6 + rolled + o + 1;
                float bestScore = float.MinValue;
                for (int k = 1; k < 4; k++)
                {
                    step1.Direct = k;
                    if (Game.Move(ref step1))
                    {
                        var score = -Search(Deep, 1 - Color);
                        Game.Unmove(step1);
                        if (score > bestScore)
                        {
                            bestScore = score;
                            step = step1;
                        }
                    }
                    step2.Direct = k;
                    if (Game.Move(ref step2))
                    {
                        var score = -Search(Deep, 1 - Color);
                        Game.Unmove(step2);
                        if (score > bestScore)
                        {
                            bestScore = score;
                            step = step2;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the expected score for color c to move. For each live stone it takes the best of
        /// the three directions at depth d - 1, negated because the child is scored for the other
        /// color. At depth 0 or game over it returns the static Value.
        /// </summary>
        private float Search(int d, int c)
        {
            if (d <= 0 || Game.IsOver()) return Game.Value(c);
            float[] scores = new float[6];
            for (int i = 0; i < 6; i++)
            {
                if (Game.MoveStoneLeft[c, i] == 0)
                {
                    scores[i] = float.MinValue;
                    Step s;
                    s.Stone = 6 * c + i + 1;
                    s.ReplacedStone = -1;
                    for (int j = 1; j < 4; j++)
                    {
                        s.Direct = j;
                        if (Game.Move(ref s))
                        {
                            var score = -Search(d - 1, 1 - c);
                            Game.Unmove(s);
                            if (score > scores[i])
                            {
                                scores[i] = score;
                            }
                        }

                    }
                }
            }
            // Averages over the six faces, each mapped to a stone as in Run: the stone itself, its
            // only live neighbour, or the better of two; e.g. if index 2 is gone with p 1 and q 1,
            // face 2 adds max(scores[1], scores[3]) / 6.
            float result = 0f;
            for (int i = 0; i < 6; i++)
            {
                int p = Game.MoveStoneLeft[c, i], q = Game.MoveStoneRight[c, i];
                if (q < 1)
                    result += scores[i - p] / 6f;
                else
                    if (p > 0)
                        result += Math.Max(scores[i - p], scores[i + q]) / 6f;
                    else
                        result += scores[i + q] / 6f;
            }
            return result;
        }
    }
}
