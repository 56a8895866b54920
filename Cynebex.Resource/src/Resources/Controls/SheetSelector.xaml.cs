/*
 * Shows an 8-row by 10-column grid of rectangles for picking a table size: moving the mouse
 * outlines every cell from the top-left to the hovered one and updates the indicator text, and a
 * click raises CreateTable with the last hovered position. Cells are treated as 32 px wide and 26
 * px high.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Cynebex.Resource.Resources.Controls
{
    public partial class SheetSelector : UserControl
    {
        /// <summary>
        /// Loaded can fire more than once, so this flag keeps the rectangles from being added
        /// again.
        /// </summary>
        private bool Initialized=false;
        public SheetSelector()
        {
            this.InitializeComponent();

        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (!Initialized)
            {
                for (int i = 0; i < 8; i++)
                {
                    for (int j = 0; j < 10; j++)
                    {
                        Rectangle ret = new Rectangle();
                        ret.MouseLeftButtonDown += Rec_MouseLeftButtonDown;
                        this.grid.Children.Add(ret);
                        // The array is indexed [row, column].
                        arr[i, j] = ret;
                    }
                }
                Initialized = true;
            }
        }

        /// <summary>
        /// 行列
        /// </summary>
        public delegate void OnRowColumnSelected(int r, int c);

        public event OnRowColumnSelected CreateTable;

        private void Rec_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            // Passes the hovered column index as the first argument and the row index as the
            // second, as stored by grid_MouseMove.
            CreateTable?.Invoke(row,column);
        }
        int row = 0;
        int column = 0;
        Rectangle[,] arr = new Rectangle[8, 10];
        private void grid_MouseMove(object sender, MouseEventArgs e)
        {
            // Both brushes are looked up from application resources on every mouse move.
            Brush MainColor = (Brush)Application.Current.FindResource("MainColor");
            Brush LightForeColor = (Brush)Application.Current.FindResource("LightForeColor");

            Point p = e.GetPosition(grid);
            // E.g. a mouse at (70,30) gives column 2 and row 1, so cells with column ≤ 2 and row ≤
            // 1 get MainColor and the indicator reads 3X2.
            int col = (int)Math.Floor(p.X / 32);
            col = Math.Min(10, col);
            int ro = (int)Math.Floor(p.Y / 26);
            ro = Math.Min(8, ro);
            for (int i = 0; i < 10; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    if (i <= col && j <= ro)
                    {
                        arr[j, i].Stroke = MainColor;
                    }
                    else
                    {
                        arr[j, i].Stroke = LightForeColor;
                    }
                }
            }
            row = col;
            column = ro;

            indi.Text = $"{col+1}X{ro+1}";
            e.Handled = true;
        }
    }
}
