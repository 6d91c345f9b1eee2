/*
 * Holds the board and stone state for a two-color game on a 5×5 grid and applies moves so they can
 * be undone. Stones 1 to 6 are color 0 and move toward column 4, row 4; stones 7 to 12 are color 1
 * and move toward 0, 0. Move and Unmove must be called as last-in-first-out pairs, because Unmove
 * relies on the Step that Move filled in and Unremove relies on the neighbour tables that Remove
 * left. Value scores a position for one color, and IsOver tests the end conditions.
 */
namespace Aienstan
{
    using System;

    /// <summary>
    /// Direct 1 steps the column, 2 the row and 3 both; Move sets ReplacedStone to the captured
    /// stone or 0.
    /// </summary>
    public struct Step
    {
        public int Stone, Direct, ReplacedStone;
        public Step(int stone, int direct)
        {
            Stone = stone;
            Direct = direct;
            ReplacedStone = 0;
        }
    }

    public class WTNGame : ICloneable
    {
        /// <summary>
        /// Per color and index 0 to 5, MoveStoneLeft is 0 for a live stone, otherwise the distance
        /// to the nearest live stone on its left, or -1 if there is none; MoveStoneRight works the
        /// same way to the right. E.g. with only index 2 gone, MoveStoneLeft[c, 2] and
        /// MoveStoneRight[c, 2] are both 1.
        /// </summary>
        public int[,] Board, MoveStoneLeft, MoveStoneRight, StoneWeight;
        public int[] StoneColumn, StoneRow;
        private int[] count;

        public WTNGame()
        {
        }

        /// <summary>
        /// Board, StoneRow and StoneColumn are shared with the setup window, not copied, so moves
        /// here change its arrays too. The new int arrays start all 0, meaning every stone is live.
        /// </summary>
        public WTNGame(bool comIsRed, InitGame initGame)
        {
            MoveStoneLeft = new int[2, 6];
            MoveStoneRight = new int[2, 6];
            StoneWeight = new int[2, 6] { { 1, 1, 1, 1, 1, 1 }, { 1, 1, 1, 1, 1, 1 } };
            Board = initGame.Board;
            StoneRow = initGame.StoneRow;
            StoneColumn = initGame.StoneColumn;
            count = new int[2];
            count[0] = count[1] = 6;

        }

        /// <summary>
        /// A direction that would leave the grid returns false before anything changes. Otherwise
        /// the stone leaves its cell, and any stone on the target, of either color, is captured.
        /// </summary>
        public bool Move(ref Step p)
        {
            if (p.Stone < 7)
            {
                if (p.Direct == 1)
                {
                    if (StoneColumn[p.Stone] == 4) return false;
                    Board[StoneColumn[p.Stone], StoneRow[p.Stone]] = 0;
                    StoneColumn[p.Stone]++;
                }
                else if (p.Direct == 2)
                {
                    if (StoneRow[p.Stone] == 4) return false;
                    Board[StoneColumn[p.Stone], StoneRow[p.Stone]] = 0;
                    StoneRow[p.Stone]++;
                }
                else
                {
                    if (StoneRow[p.Stone] == 4 || StoneColumn[p.Stone] == 4) return false;
                    Board[StoneColumn[p.Stone], StoneRow[p.Stone]] = 0;
                    StoneRow[p.Stone]++;
                    StoneColumn[p.Stone]++;
                }
            }
            else
            {
                if (p.Direct == 1)
                {
                    if (StoneColumn[p.Stone] == 0) return false;
                    Board[StoneColumn[p.Stone], StoneRow[p.Stone]] = 0;
                    StoneColumn[p.Stone]--;
                }
                else if (p.Direct == 2)
                {
                    if (StoneRow[p.Stone] == 0) return false;
                    Board[StoneColumn[p.Stone], StoneRow[p.Stone]] = 0;
                    StoneRow[p.Stone]--;
                }
                else
                {
                    if (StoneRow[p.Stone] == 0 || StoneColumn[p.Stone] == 0) return false;
                    Board[StoneColumn[p.Stone], StoneRow[p.Stone]] = 0;
                    StoneRow[p.Stone]--;
                    StoneColumn[p.Stone]--;
                }
            }
            // Board cells hold stone numbers, so a value above 0 is an occupant to remove; its
            // number is kept in p so Unmove can bring it back.
            if (Board[StoneColumn[p.Stone], StoneRow[p.Stone]] > 0)
            {
                p.ReplacedStone = Board[StoneColumn[p.Stone], StoneRow[p.Stone]];
                Remove(Board[StoneColumn[p.Stone], StoneRow[p.Stone]]);
            }
            else p.ReplacedStone = 0;
            Board[StoneColumn[p.Stone], StoneRow[p.Stone]] = p.Stone;
            return true;
        }

        /// <summary>
        /// Reverses Move in the opposite order: restores the captured stone, writes it (or 0) back
        /// to the target cell, steps the coordinates back and puts the stone on its old cell.
        /// </summary>
        public void Unmove(Step p)
        {
            if (p.ReplacedStone > 0)
            {
                Unremove(p.ReplacedStone);
            }
            Board[StoneColumn[p.Stone], StoneRow[p.Stone]] = p.ReplacedStone;
            if (p.Stone < 7)
            {
                if (p.Direct == 1)
                {
                    StoneColumn[p.Stone]--;
                }
                else if (p.Direct == 2)
                {
                    StoneRow[p.Stone]--;
                }
                else
                {
                    StoneColumn[p.Stone]--;
                    StoneRow[p.Stone]--;
                }
            }
            else
            {
                if (p.Direct == 1)
                {
                    StoneColumn[p.Stone]++;
                }
                else if (p.Direct == 2)
                {
                    StoneRow[p.Stone]++;
                }
                else
                {
                    StoneColumn[p.Stone]++;
                    StoneRow[p.Stone]++;
                }
            }
            Board[StoneColumn[p.Stone], StoneRow[p.Stone]] = p.Stone;
        }

        /// <summary>
        /// Converts the stone number to a color kind and an index 0 to 5, marks the stone dead with
        /// its distances to its live neighbours, and gives each such neighbour one more weight;
        /// e.g. stone 9 is kind 1, index 2.
        /// </summary>
        private void Remove(int stone)
        {
            stone--;
            int kind = stone / 6;
            stone %= 6;

            count[kind]--;
            if (stone == 0 || MoveStoneLeft[kind, stone - 1] == -1)
            {
                MoveStoneLeft[kind, stone] = -1;
            }
            else
            {
                MoveStoneLeft[kind, stone] = MoveStoneLeft[kind, stone - 1] + 1;
                StoneWeight[kind, stone - MoveStoneLeft[kind, stone]]++;
            }
            if (stone == 5 || MoveStoneRight[kind, stone + 1] == -1)
            {
                MoveStoneRight[kind, stone] = -1;
            }
            else
            {
                MoveStoneRight[kind, stone] = MoveStoneRight[kind, stone + 1] + 1;
                StoneWeight[kind, stone + MoveStoneRight[kind, stone]]++;
            }
            // Dead stones beyond the removed one now measure past it, so their distances are
            // rebuilt by chaining from the previous entry until a live stone stops the walk.
            for (int i = stone + 1; i < 6; i++)
            {
                if (MoveStoneLeft[kind, i] <= 0) break;
                MoveStoneLeft[kind, i] = (MoveStoneLeft[kind, i - 1] == -1) ? -1 : (MoveStoneLeft[kind, i - 1] + 1);
            }
            for (int i = stone - 1; i > -1; i--)
            {
                if (MoveStoneRight[kind, i] <= 0) break;
                MoveStoneRight[kind, i] = (MoveStoneRight[kind, i + 1] == -1) ? -1 : (MoveStoneRight[kind, i + 1] + 1);
            }
        }

        /// <summary>
        /// Undoes Remove: drops the neighbour weights it added, marks the stone live, and rebuilds
        /// the distances of dead stones on each side, which now end at this stone, until a live
        /// stone is met.
        /// </summary>
        private void Unremove(int stone)
        {
            stone--;
            int kind = stone / 6;
            stone %= 6;

            count[kind]++;
            if (MoveStoneLeft[kind, stone] > 0)
            {
                StoneWeight[kind, stone - MoveStoneLeft[kind, stone]]--;
            }
            if (MoveStoneRight[kind, stone] > 0)
            {
                StoneWeight[kind, stone + MoveStoneRight[kind, stone]]--;
            }
            MoveStoneRight[kind, stone] = MoveStoneLeft[kind, stone] = 0;
            for (int i = stone + 1; i < 6; i++)
            {
                if (MoveStoneLeft[kind, i] == 0) break;
                else MoveStoneLeft[kind, i] = MoveStoneLeft[kind, i - 1] + 1;
            }
            for (int i = stone - 1; i > -1; i--)
            {
                if (MoveStoneRight[kind, i] == 0) break;
                else MoveStoneRight[kind, i] = MoveStoneRight[kind, i + 1] + 1;
            }
        }

        public bool HasStone(int color, int index)
        {
            return MoveStoneLeft[color, index] == 0;
        }
        public object Clone()
        {
            WTNGame clone = new WTNGame();
            clone.Board = (int[,])Board.Clone();
            clone.MoveStoneLeft = (int[,])MoveStoneLeft.Clone();
            clone.MoveStoneRight = (int[,])MoveStoneRight.Clone();
            clone.StoneColumn = (int[])StoneColumn.Clone();
            clone.StoneRow = (int[])StoneRow.Clone();
            clone.StoneWeight = (int[,])StoneWeight.Clone();
            clone.count = (int[])count.Clone();
            return clone;
        }

        /// <summary>
        /// Position worth indexed [color, column, row]. Color 0 grows by a factor of six toward
        /// column 4, row 4, and color 1 toward 0, 0; a color 0 stone at column 2, row 3 is worth
        /// 36.
        /// </summary>
        private static readonly int[,,] Values = {
        { {1, 1, 1, 1, 1},
          {1, 6, 6, 6, 6},
          {1, 6,36,36,36},
          {1, 6,36,216,216},
          {1, 6,36,216,1296} },
        { {1296,216,36, 6, 1},
          {216,216,36, 6, 1},
          { 36, 36,36, 6, 1},
          {  6,  6, 6, 6, 1},
          {  1,  1, 1, 1, 1} }
        };
        /// <summary>
        /// Sums weight times position worth for the given color's live stones and subtracts the
        /// opponent's; color is flipped twice per pass, so it is unchanged after the loop.
        /// </summary>
        public float Value(int color)
        {
            float result = 0;
            for (int i = 0; i < 6; i++)
            {
                if (MoveStoneLeft[color, i] == 0)
                    result += Values[color, StoneColumn[i + 6 * color + 1], StoneRow[i + 6 * color + 1]] * StoneWeight[color, i];
                color = 1 - color;
                if (MoveStoneLeft[color, i] == 0)
                    result -= Values[color, StoneColumn[i + 6 * color + 1], StoneRow[i + 6 * color + 1]] * StoneWeight[color, i];
                color = 1 - color;
            }
            // A MoveStoneRight[c, 0] of -1 means index 0 and every index to its right are dead, so
            // that whole color is gone, costing or gaining 1296.
            if (MoveStoneRight[color, 0] == -1)
                result -= 1296;
            else
                if (MoveStoneRight[1 - color, 0] == -1)
                    result += 1296;
            return result;
        }

        /// <summary>
        /// The game ends when a color has no live stones, or when a stone sits on the opposite
        /// corner: a color 1 stone on 0, 0 or a color 0 stone on 4, 4.
        /// </summary>
        public bool IsOver()
        {
            return MoveStoneRight[0, 0] == -1 || MoveStoneRight[1, 0] == -1 || Board[0, 0] > 6 || (Board[4, 4] != 0 && Board[4, 4] < 7);
        }

    }
}
