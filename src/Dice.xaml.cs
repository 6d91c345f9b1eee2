/*
 * A modal die window draws a random face from 1 to 6 and shows it on the roll button. The player
 * accepts it by clicking that button, or overrides it by clicking one of the six face buttons,
 * which sets RolledPoint to that face before closing.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Aienstan
{
    /// <summary>
    /// Dice.xaml 的交互逻辑
    /// </summary>
    public partial class Dice : Window
    {
        public int RolledPoint { get; private set; }
        /// <summary>
        /// Blocks in ShowDialog until the window closes, so on return RolledPoint holds the drawn
        /// or clicked face; e.g. a draw of 4 reads roll4 and stays 4 unless btn2 is clicked, giving
        /// 2.
        /// </summary>
        public void RollAPoint()
        {
            RolledPoint = rand.Next(1, 7);
            RollBtn.Content = "roll" + RolledPoint.ToString();
            ShowDialog();
        }

        private Random rand = new Random();
        private Button[] btns = new Button[6];
        public Dice()
        {
            InitializeComponent();
            btns[0] = btn1;
            btns[1] = btn2;
            btns[2] = btn3;
            btns[3] = btn4;
            btns[4] = btn5;
            btns[5] = btn6;
        }

        private void btn_Click(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < 6; i++)
            {
                if (sender == btns[i])
                {
                    RolledPoint = i + 1;
                    Close();
                    break;
                }
            }
        }

        private void RollBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
