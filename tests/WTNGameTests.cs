/*
 * Tests WTNGame on layouts built by InitGame from column and row pairs for stones 1 to 12. Each
 * Move test takes a Clone first, then checks that Unmove, given the Step that Move filled in,
 * brings every table back to it. Other tests check that steps off the board fail and change
 * nothing, that captures rewrite the neighbour tables, and that IsOver and Value respond once a
 * corner is reached or a side is wiped out.
 */
using Xunit;

namespace Aienstan
{
    public class WTNGameTests
    {
        /// <summary>
        /// The program's default layout, as InitGame starts it.
        /// </summary>
        private static WTNGame Default()
        {
            // Red 1 to 6 fill the [0,0] corner at [0,0], [0,1], [0,2], [1,0], [1,1] and [2,0];
            // blue 7 to 12 mirror them around [4,4].
            return new WTNGame(true, new InitGame(0, 0, 0, 1, 0, 2, 1, 0, 1, 1, 2, 0, 4, 4, 4, 3, 4, 2, 3, 4, 3, 3, 2, 4));
        }

        /// <summary>
        /// Blue 7 captures red 1, 3, 4 and 6 and red 2 captures blue 8 to 11, leaving red 2 at
        /// [4,2], red 5 at [3,3], blue 7 at [0,1] and blue 12 at [0,4]: either side can win in one
        /// step.
        /// </summary>
        internal static WTNGame TwoAgainstTwo(bool comIsRed)
        {
            var game = new WTNGame(comIsRed, new InitGame(3, 1, 0, 2, 2, 1, 1, 1, 3, 3, 0, 1, 4, 1, 1, 2, 2, 2, 3, 2, 4, 2, 0, 4));
            // In each round blue 7 walks row 1 from column 4 toward 0 and red 2 walks row 2 from
            // column 0 toward 4. Every step lands on an enemy stone, so four rounds take four
            // stones from each side.
            for (int i = 0; i < 4; i++)
            {
                Step blue = new Step(7, 1), red = new Step(2, 1);
                Assert.True(game.Move(ref blue) && game.Move(ref red));
            }
            return game;
        }

        /// <summary>
        /// All six tables are compared, so Unmove must restore the neighbour tables and the weights
        /// as well as the positions.
        /// </summary>
        private static void AssertSame(WTNGame expected, WTNGame actual)
        {
            Assert.Equal(expected.Board, actual.Board);
            Assert.Equal(expected.StoneColumn, actual.StoneColumn);
            Assert.Equal(expected.StoneRow, actual.StoneRow);
            Assert.Equal(expected.MoveStoneLeft, actual.MoveStoneLeft);
            Assert.Equal(expected.MoveStoneRight, actual.MoveStoneRight);
            Assert.Equal(expected.StoneWeight, actual.StoneWeight);
        }

        [Theory]
        [InlineData(5, 1, 2, 1)]
        [InlineData(5, 2, 1, 2)]
        [InlineData(5, 3, 2, 2)]
        [InlineData(11, 1, 2, 3)]
        [InlineData(11, 2, 3, 2)]
        [InlineData(11, 3, 2, 2)]
        public void Move_StepsTowardTheFarCorner_AndUnmoveStepsBack(int stone, int direct, int column, int row)
        {
            // Red 5 starts at [1,1], so directs 1, 2 and 3 reach [2,1], [1,2] and [2,2]. Blue 11
            // starts at [3,3] and moves the other way, to [2,3], [3,2] and [2,2].
            var game = Default();
            var before = (WTNGame)game.Clone();
            var step = new Step(stone, direct);

            Assert.True(game.Move(ref step));
            Assert.Equal(column, game.StoneColumn[stone]);
            Assert.Equal(row, game.StoneRow[stone]);
            Assert.Equal(stone, game.Board[column, row]);
            // The stone's old cell must be emptied, not just the new one filled.
            Assert.Equal(0, game.Board[before.StoneColumn[stone], before.StoneRow[stone]]);

            game.Unmove(step);
            AssertSame(before, game);
        }

        [Theory]
        [InlineData(6, 1)]
        [InlineData(3, 2)]
        [InlineData(3, 3)]
        [InlineData(9, 1)]
        [InlineData(12, 2)]
        [InlineData(12, 3)]
        public void Move_OffTheBoard_ReturnsFalseAndChangesNothing(int stone, int direct)
        {
            // Red 3 on the last row and 6 on the last column; blue 9 on column 0 and 12 on row 0.
            var game = new WTNGame(true, new InitGame(0, 0, 0, 1, 0, 4, 1, 0, 1, 1, 4, 1, 4, 4, 4, 3, 0, 3, 3, 4, 3, 3, 4, 0));
            var before = (WTNGame)game.Clone();
            var step = new Step(stone, direct);

            // A failed Move must return false before it changes any table.
            Assert.False(game.Move(ref step));
            AssertSame(before, game);
        }

        [Fact]
        public void Capture_RemovesTheStone_AndUnmoveRestoresTheTables()
        {
            // Red 2 at [0,2] meets blue 10, 11 and 9 in turn along row 2.
            var game = new WTNGame(true, new InitGame(0, 0, 0, 2, 0, 1, 1, 0, 1, 1, 2, 0, 4, 4, 4, 3, 3, 2, 1, 2, 2, 2, 3, 4));
            var before = (WTNGame)game.Clone();
            var steps = new Step[3];
            for (int i = 0; i < 3; i++)
            {
                steps[i] = new Step(2, 1);
                // Move takes the Step by ref so that it can record the captured stone, which
                // Unmove later needs to put back.
                Assert.True(game.Move(ref steps[i]));
            }

            Assert.Equal(new[] { 10, 11, 9 }, new[] { steps[0].ReplacedStone, steps[1].ReplacedStone, steps[2].ReplacedStone });
            Assert.Equal(new[] { 0, 0, 0, 2 }, new[] { game.Board[0, 2], game.Board[1, 2], game.Board[2, 2], game.Board[3, 2] });
            Assert.False(game.HasStone(1, 2) || game.HasStone(1, 3) || game.HasStone(1, 4));
            // Blue faces 2 to 4 now lead to stone 8 below (index 1) and stone 12 above (index 5).
            Assert.Equal(new[] { 0, 0, 1, 2, 3, 0 }, Row(game.MoveStoneLeft, 1));
            // Blue face 3 (index 2) now reaches stone 12 three faces above, and face 5 reaches it
            // one above.
            Assert.Equal(new[] { 0, 0, 3, 2, 1, 0 }, Row(game.MoveStoneRight, 1));

            // The moves are undone newest first, because each Unmove expects the position its own
            // Move left behind.
            for (int i = 2; i >= 0; i--) game.Unmove(steps[i]);
            AssertSame(before, game);
        }

        [Fact]
        public void IsOver_WhenAStoneReachesTheFarCorner()
        {
            var game = TwoAgainstTwo(true);
            Assert.False(game.IsOver());

            // Red 5 steps diagonally from [3,3] to [4,4], the far corner.
            var red = new Step(5, 3);
            Assert.True(game.Move(ref red));
            Assert.True(game.IsOver());
            // Value scores the same position from each side, so blue's score is red's negated.
            Assert.Equal(2950f, game.Value(0));
            Assert.Equal(-2950f, game.Value(1));
            // The red win is undone so that blue's win can be tried from the same position.
            game.Unmove(red);

            // For blue, direct 2 lowers the row, taking blue 7 from [0,1] to the [0,0] corner.
            var blue = new Step(7, 2);
            Assert.True(game.Move(ref blue));
            Assert.True(game.IsOver());
        }

        [Fact]
        public void IsOver_WhenASideHasNoStonesLeft()
        {
            // Red 1 at [0,0] takes the six blue stones that stand on its way along row 0 and column 4.
            var game = new WTNGame(false, new InitGame(0, 0, 0, 1, 0, 2, 0, 3, 0, 4, 1, 1, 1, 0, 2, 0, 3, 0, 4, 0, 4, 1, 4, 2));
            // Four direct-1 steps capture blue 7 to 10 along row 0 to [4,0], and direct 2 captures
            // blue 11 at [4,1].
            foreach (int direct in new[] { 1, 1, 1, 1, 2 })
            {
                var step = new Step(1, direct);
                Assert.True(game.Move(ref step));
            }
            // Blue 12 at [4,2] still stands, so the game goes on.
            Assert.False(game.IsOver());

            var last = new Step(1, 2);
            Assert.True(game.Move(ref last));
            Assert.Equal(12, last.ReplacedStone);
            Assert.True(game.IsOver());
            // 36 for red 1 at [4,2], 6 for red 6 at [1,1], 1 for each other red stone, and 1296.
            Assert.Equal(1342f, game.Value(0));
            Assert.Equal(-1342f, game.Value(1));
        }

        /// <summary>
        /// Copies one side's six entries so that xUnit can compare them with a flat array.
        /// </summary>
        private static int[] Row(int[,] table, int side)
        {
            var row = new int[6];
            for (int i = 0; i < 6; i++) row[i] = table[side, i];
            return row;
        }
    }
}
