using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Aienstan
{
    /// <summary>
    /// The board and the clocks. Red (stones 1-6) moves first; the computer plays one side and
    /// the user the other.
    /// </summary>
    public partial class MainWindow : Window
    {
        private WTNGame game;
        private WTNAI ai;
        private Timer[] timers;
        private Button[,] cells = new Button[5, 5];
        /// <summary>
        /// 0 for red, 1 for blue, as WTNPlayer.Color counts the sides.
        /// </summary>
        private int turn;
        /// <summary>
        /// The user's stones that may move this turn, and the one picked from them (0 for none).
        /// </summary>
        private List<int> movable = new List<int>();
        private int selected;

        public MainWindow()
        {
            InitializeComponent();
            timers = new Timer[] { RedTimer, BlueTimer };
            for (int c = 0; c < 5; c++)
            {
                for (int r = 0; r < 5; r++)
                {
                    Button cell = new Button();
                    Map.Children.Add(cell);
                    Grid.SetRow(cell, r);
                    Grid.SetColumn(cell, c);
                    cell.Click += OnClick;
                    cell.FontSize = 20;
                    cells[c, r] = cell;
                }
            }
        }

        private void NewGame_Click(object sender, RoutedEventArgs e)
        {
            // A search still running for the old game finds ai changed and is dropped.
            ai = null;
            foreach (var timer in timers)
            {
                timer.Clear();
            }
            InitGame initGame = new InitGame();
            initGame.Owner = this;
            initGame.ShowDialog();
            bool comIsRed = ComIsRed.IsChecked == true;
            game = new WTNGame(comIsRed, initGame);
            WTNAI com = new WTNAI(comIsRed, 0);
            // Finished is raised on a pool thread, so the Step is applied on the window's thread.
            com.Finished = s => Dispatcher.BeginInvoke(new Action(() =>
            {
                if (com == ai) Moved(s);
            }));
            ai = com;
            turn = 0;
            NextTurn();
        }

        private void NextTurn()
        {
            timers[turn].Start();
            Dice dice = new Dice();
            dice.Owner = this;
            dice.RollAPoint();
            int index = dice.RolledPoint - 1;
            Status.Text = (turn == 0 ? "Red" : "Blue") + " rolled " + dice.RolledPoint;
            movable.Clear();
            selected = 0;
            if (turn == ai.Color)
            {
                ai.Go(game, index);
            }
            else if (game.HasStone(turn, index))
            {
                movable.Add(turn * 6 + index + 1);
            }
            else
            {
                // The rolled stone is gone: its nearest live neighbours below and above may move.
                int p = game.MoveStoneLeft[turn, index], o = game.MoveStoneRight[turn, index];
                if (p > 0) movable.Add(turn * 6 + index - p + 1);
                if (o > 0) movable.Add(turn * 6 + index + o + 1);
            }
            Draw();
        }

        private void Moved(Step step)
        {
            game.Move(ref step);
            timers[turn].Stop();
            movable.Clear();
            selected = 0;
            Draw();
            if (game.IsOver())
            {
                Status.Text = (turn == 0 ? "Red" : "Blue") + " wins";
                MessageBox.Show(this, Status.Text);
                return;
            }
            turn = 1 - turn;
            NextTurn();
        }

        private void OnClick(object sender, RoutedEventArgs e)
        {
            Button clicked = (Button)sender;
            int c = Grid.GetColumn(clicked), r = Grid.GetRow(clicked);
            int direct = Direct(c, r);
            if (direct > 0)
            {
                Moved(new Step(selected, direct));
            }
            else if (game != null && movable.Contains(game.Board[c, r]))
            {
                selected = game.Board[c, r];
                Draw();
            }
        }

        /// <summary>
        /// The Direct that takes the selected stone one step to [c, r] toward the opponent's
        /// corner, or 0 when none does.
        /// </summary>
        private int Direct(int c, int r)
        {
            if (selected == 0) return 0;
            int sign = selected < 7 ? 1 : -1;
            int dc = (c - game.StoneColumn[selected]) * sign, dr = (r - game.StoneRow[selected]) * sign;
            if (dc == 1 && dr == 0) return 1;
            if (dc == 0 && dr == 1) return 2;
            if (dc == 1 && dr == 1) return 3;
            return 0;
        }

        private void Draw()
        {
            for (int c = 0; c < 5; c++)
            {
                for (int r = 0; r < 5; r++)
                {
                    int stone = game.Board[c, r];
                    Button cell = cells[c, r];
                    cell.Content = stone == 0 ? "" : ((stone - 1) % 6 + 1).ToString();
                    cell.Foreground = stone < 7 ? Brushes.Red : Brushes.Blue;
                    // Marks what answers a click: the stones that may move, and the cells the
                    // picked one may step to.
                    cell.Background = stone == selected && stone != 0 ? Brushes.Gold
                        : movable.Contains(stone) || Direct(c, r) > 0 ? Brushes.LightYellow : Brushes.White;
                }
            }
        }
    }
}
