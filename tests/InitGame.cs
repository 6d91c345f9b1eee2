namespace Aienstan
{
    /// <summary>
    /// Test-side stand-in for the InitGame window, which is WPF and cannot be created on Linux. It
    /// holds only the three arrays that WTNGame(bool, InitGame) reads, laid out as a test needs.
    /// </summary>
    public class InitGame
    {
        public int[,] Board = new int[5, 5];
        public int[] StoneColumn = new int[13], StoneRow = new int[13];

        /// <summary>
        /// Takes the column and the row of stones 1 to 12 in turn.
        /// </summary>
        public InitGame(params int[] cells)
        {
            for (int stone = 1; stone <= 12; stone++)
            {
                StoneColumn[stone] = cells[2 * stone - 2];
                StoneRow[stone] = cells[2 * stone - 1];
                Board[StoneColumn[stone], StoneRow[stone]] = stone;
            }
        }
    }
}
