/*
 * Lets the user arrange the twelve stones before play. Twelve buttons sit on the starting cells.
 * The first six clicks number the enabled first-group cells 1 to 6, after which the second group
 * opens and the next six clicks number it 1 to 6 again. Backspace undoes clicks in reverse order,
 * and OK writes the chosen layout into Board, StoneColumn and StoneRow.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Aienstan
{
    /// <summary>
    /// InitGame.xaml 的交互逻辑
    /// </summary>
    public partial class InitGame : Window
    {
        private int NowNum;
        /// <summary>
        /// Indexed [column, row], holding stone numbers 1 to 12 with 0 for empty; stones 1 to 6
        /// start near column 0, row 0 and stones 7 to 12 near column 4, row 4.
        /// </summary>
        public int[,] Board =  { { 1, 2, 3, 0, 0 },
                                 { 4, 5, 0, 0, 0 },
                                 { 6, 0, 0, 0, 12 },
                                 { 0, 0, 0, 11, 10 },
                                 { 0, 0, 9, 8, 7 } };
        /// <summary>
        /// Both arrays are indexed by stone number, so index 0 holds -1 and is never a stone; stone
        /// 7, for example, starts at column 4, row 4.
        /// </summary>
        public int[] StoneColumn = { -1, 0, 0, 0, 1, 1, 2, 4, 4, 4, 3, 3, 2 };
        public int[] StoneRow = { -1, 0, 1, 2, 0, 1, 0, 4, 3, 2, 4, 3, 4 };

        public InitGame()
        {
            InitializeComponent();
            NowNum = 1;
            for (int i = 1; i <= 12; i++)
            {
                Button NewButton = new Button();
                Map.Children.Add(NewButton);
                Grid.SetRow(NewButton, StoneRow[i]);
                Grid.SetColumn(NewButton, StoneColumn[i]);
                NewButton.Click += OnClick;
                NewButton.FontSize = 20;
                if (i > 6)
                {
                    NewButton.IsEnabled = false;
                    PlayerButtons.Add(NewButton);
                }
            }
        }

        /// <summary>
        /// Records clicks in order, so buttons[k] is the cell chosen for stone k + 1.
        /// </summary>
        private Button[] buttons = new Button[12];
        private List<Button> PlayerButtons = new List<Button>();

        private void OnClick(object sender, RoutedEventArgs e)
        {
            Button clicked = sender as Button;
            if (clicked == null) return;
            // Maps the click count to labels 1 to 6 twice: the 8th click (NowNum 8) shows (7 % 6)
            // + 1 = 2.
            clicked.Content = ((NowNum - 1) % 6 + 1).ToString();
            clicked.IsEnabled = false;
            buttons[NowNum - 1] = clicked;
            NowNum++;
            // Second-group cells stay disabled until all six first-group stones are placed, so
            // clicks 1 to 6 can only land on the first group.
            if (NowNum == 7)
            {
                foreach (var btn in PlayerButtons)
                {
                    btn.IsEnabled = true;
                }
            }
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Undoes only the latest click; stepping back to NowNum 6 means no second-group stone
            // remains placed, so that group is locked again.
            if (e.Key == Key.Back && NowNum > 1)
            {
                NowNum--;
                var clicked = buttons[NowNum - 1];
                clicked.Content = "";
                clicked.IsEnabled = true;
                if (NowNum == 6)
                {
                    foreach (var btn in PlayerButtons)
                    {
                        btn.IsEnabled = false;
                    }
                }
            }
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // With fewer than twelve placements the defaults are kept. Every placement reuses one
            // of the twelve starting cells, so the loop overwrites every occupied cell of Board
            // and needs no clearing first.
            if (NowNum > 12)
            {
                for (int i = 0; i < 12; i++)
                {
                    // Read back as laid in the constructor: the grid column is the first board
                    // index and the grid row the second, matching Board[StoneColumn, StoneRow].
                    StoneColumn[i + 1] = Grid.GetColumn(buttons[i]);
                    StoneRow[i + 1] = Grid.GetRow(buttons[i]);
                    Board[StoneColumn[i + 1], StoneRow[i + 1]] = i + 1;
                }
            }
            Close();
        }
    }
}
