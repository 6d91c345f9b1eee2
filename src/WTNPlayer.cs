/*
 * Base for players: Color is 0 for red and 1 otherwise, and Go reports the chosen Step through
 * Finished.
 */
namespace Aienstan
{
    internal abstract class WTNPlayer
    {
        protected WTNGame Game;
        public int Color;
        protected int rolled;
        public delegate void FinishedDlg(Step s);
        public FinishedDlg Finished;

        public abstract void Go(WTNGame game, int rolled);

        public WTNPlayer(bool isRed)
        {
            if (isRed) Color = 0;
            else Color = 1;
        }
    }
}
