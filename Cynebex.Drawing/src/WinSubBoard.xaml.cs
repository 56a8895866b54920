/*
 * Drives a multi-page whiteboard window whose pages are SubBoardPage canvases stacked in GridMain.
 * IDList holds each page's ID in page order, and PageListSelectIndex is the current position in
 * that list. Adding, deleting and the previous/next buttons move that index, write the page ID to
 * SubBoardPage.curID so only that page is visible, and call SetCurInk so curInk points at the same
 * page. curInk is the page acted on by clearing, saving, stroke rebuilding and the thickness
 * slider. The pen and eraser buttons, colour radios and slider push their settings into the pages'
 * DefaultDrawingAttributes.
 */
using GalaSoft.MvvmLight;
using Cynebex.Drawing.Controls.CustomControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using static Cynebex.Drawing.SubBoardPage;
using static System.Windows.Controls.InkCanvas;
using Color = System.Windows.Media.Color;
using Point = System.Windows.Point;


namespace Cynebex.Drawing
{
    /// <summary>
    /// WinChildBord.xaml 的交互逻辑
    /// </summary>
    public partial class WinChildBord : Window
    {
        /// <summary>
        /// Page IDs in display order; PageListSelectIndex indexes this list, while GridMain is
        /// searched by ID rather than by position.
        /// </summary>
        private List<long> IDList = new List<long>();
        /// <summary>
        /// Static flag: set by either load handler and cleared when the window closes.
        /// </summary>
        public static bool IsShow;
        /// <summary>
        /// Null until a load handler runs; afterwards it is reassigned on add and through
        /// SetCurInk.
        /// </summary>
        private SubBoardPage curInk;

        
        public InotifyClass inotifyClass = new InotifyClass();
        /// <summary>
        /// Set as the window's DataContext; raises PropertyChanged only when the page indicator
        /// text actually changes.
        /// </summary>
        public class InotifyClass : INotifyPropertyChanged//设置绑定的类
        {
            public event PropertyChangedEventHandler PropertyChanged;

            private string _str;
            public string PagePreviewIndexStr
            {
                get
                {
                    return _str;
                }
                set
                {
                    if (_str != value)
                    {
                        _str = value;
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("PagePreviewIndexStr"));
                        }
                    }
                }
            }
        }

        public WinChildBord()
        {
            InitializeComponent();
            DataContext = inotifyClass;
        }

        /// <summary>
        /// Same pen setup as Window_Loaded: a 4-unit pen with curve fitting on; it assigns no ID
        /// and leaves the page list alone.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            IsShow = true;
            curInk = mInk;
            mInk.DefaultDrawingAttributes.FitToCurve = true;
            curInk.DefaultDrawingAttributes.Height = 4;
            curInk.DefaultDrawingAttributes.Width = 4;
        }

        /// <summary>
        /// 设置画笔粗细
        /// </summary>
        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                // Skips slider events that arrive before curInk exists. Multiplying by TotalScale
                // keeps the pen's apparent size on a zoomed page: slider 4 at TotalScale 2 gives a
                // pen 8 wide.
                if (curInk != null)
                {
                    curInk.DefaultDrawingAttributes.Height = SliderPenThickness.Value * curInk.TotalScale;
                    curInk.DefaultDrawingAttributes.Width = SliderPenThickness.Value * curInk.TotalScale;
                }
            }
            catch (Exception)
            {
            }
        }

        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            PopupPen.IsOpen = false;
            try
            {
                foreach (UIElement element in GridMain.Children)
                {
                    if (element.GetType() == typeof(InkCanvas))
                    {
                        ((InkCanvas)element).DefaultDrawingAttributes.Color = ((SolidColorBrush)((RadioButton)sender).Foreground).Color;
                    }
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// 清空当前页
        /// </summary>
        private void CustomButton_Click(object sender, RoutedEventArgs e)
        {
            curInk.Strokes.Clear();
        }

        /// <summary>
        /// 新建添加页
        /// </summary>
        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            // A new page is always appended after every existing page, whatever the current index,
            // and becomes the selected page.
            SubBoardPage ink = new SubBoardPage();
            ink.Margin = new Thickness(5, 0, 5, 5);
            // The pen/eraser button state picks the new page's mode; with the eraser selected the
            // page starts in point-erase mode.
            if (BtnPen.IsSelected)
            {
                ink.EditingMode = InkCanvasEditingMode.Ink;
            }
            else
            {
                ink.EditingMode = InkCanvasEditingMode.EraseByPoint;
            }
            // Uses the raw slider value because a new page starts at TotalScale 1.
            ink.DefaultDrawingAttributes.Width = SliderPenThickness.Value;
            ink.DefaultDrawingAttributes.Height = SliderPenThickness.Value;
            ink.DefaultDrawingAttributes.Color = curInk.DefaultDrawingAttributes.Color;

            GridMain.Children.Add(ink);
            // The ID must be set before curID.SelectedID below, so that the new page recognises
            // itself as selected and every other page hides.
            ink.ID = DateTime.Now.Ticks;
            ink.Background = curInk.Background;
            ink.DefaultDrawingAttributes.FitToCurve = false;
            curInk = ink;
            // With two existing pages this already produces "3/3"; the assignment below repeats
            // it.
            PageListSelectIndex = GridMain.Children.Count - 1;
            BtnLastPage.IsEnabled = true;
            BtnNextPage.IsEnabled = false;
            SubBoardPage.SelectedBord = ink;
            SubBoardPage.curID.SelectedID = ink.ID;
            IDList.Add(ink.ID);
            PageListSelectIndex = GridMain.Children.Count - 1;
        }

        /// <summary>
        /// Zero-based position in IDList. Setting it also rewrites the one-based "n/total"
        /// indicator from the GridMain child count, so index 1 of 3 pages shows "2/3".
        /// </summary>
        int _PageListSelectIndex;
        public int PageListSelectIndex
        {
            get
            {
                return _PageListSelectIndex;
            }
            set
            {
                _PageListSelectIndex = value;
                try
                {
                    inotifyClass.PagePreviewIndexStr = (_PageListSelectIndex + 1).ToString() + "/" + GridMain.Children.Count.ToString();
                }
                catch (Exception e)
                {
                }
            }
        }

        /// <summary>
        /// 删除页
        /// </summary>
        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            // When the indicator reads "1/1", the only page is cleared instead of removed.
            if (BtnPrePage.TxtContont.ToString() == "1/1")
            {
                curInk.Strokes.Clear();
                BtnLastPage.IsEnabled = false;
                BtnNextPage.IsEnabled = false;
                return;

            }
            // Deleting the last page steps the index back and selects the new last page: IDs
            // [a,b,c] at index 2 become [a,b] at index 1, showing b.
            if (_PageListSelectIndex == IDList.Count - 1)
            {
                long id = IDList.Last();
                // The typed foreach expects every GridMain child to be a SubBoardPage; breaking
                // right after Remove stops the enumeration of the collection that was just
                // changed.
                foreach (SubBoardPage child in GridMain.Children)
                {
                    if (child.ID == id)
                    {
                        GridMain.Children.Remove(child);
                        break;
                    }
                }
                IDList.RemoveAt(_PageListSelectIndex);
                PageListSelectIndex = PageListSelectIndex - 1;
                SubBoardPage.curID.SelectedID = IDList[_PageListSelectIndex];
                SetCurInk(SubBoardPage.curID.SelectedID);
            }
            else
            {
                // Deleting an earlier page lets the following page slide into the same index and
                // become current: [a,b,c] at index 1 becomes [a,c] with c shown as "2/2".
                long id = IDList[_PageListSelectIndex];
                foreach (SubBoardPage child in GridMain.Children)
                {
                    if (child.ID == id)
                    {
                        GridMain.Children.Remove(child);
                        break;
                    }
                }
                IDList.RemoveAt(_PageListSelectIndex);
                SubBoardPage.curID.SelectedID = IDList[_PageListSelectIndex];
                SetCurInk(SubBoardPage.curID.SelectedID);
                // The index value is unchanged; assigning it again refreshes the indicator now
                // that the page count has dropped.
                PageListSelectIndex = _PageListSelectIndex;
            }

            // Recomputes both navigation buttons from the new index and page count; later checks
            // override earlier ones, so with one page left both buttons end up disabled.
            if (GridMain.Children.Count > 1)
            {
                BtnLastPage.IsEnabled = true;
            }
            else
            {
                BtnNextPage.IsEnabled = false;
            }
            if (_PageListSelectIndex == GridMain.Children.Count - 1)
            {
                BtnNextPage.IsEnabled = false;
            }
            if (_PageListSelectIndex == 0)
            {
                BtnLastPage.IsEnabled = false;
            }
            if (GridMain.Children.Count == 1)
            {
                BtnLastPage.IsEnabled = false;
                BtnNextPage.IsEnabled = false;
            }
        }
        
        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.SaveFileDialog sf1 = new System.Windows.Forms.SaveFileDialog();
            sf1.CheckFileExists = false;
            sf1.FileName = DateTime.Now.ToString("yyyy-MM-dd_hh-mm-ss");
            sf1.Filter = @" (*.jpg)|*.jpg";

            System.Windows.Forms.DialogResult result = sf1.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK || result == System.Windows.Forms.DialogResult.Yes)
            {
                string fileName = sf1.FileName;

                // Renders curInk at its current on-screen size at 96 dpi and writes the image with
                // a PNG encoder to the chosen path.
                RenderTargetBitmap target = new RenderTargetBitmap((int)curInk.ActualWidth, (int)curInk.ActualHeight, 96, 96, PixelFormats.Default);
                target.Render(curInk);
                 PngBitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(target));

                using (Stream stm = File.Create(fileName))
                {
                    encoder.Save(stm);
                }
            }
        }


        /// <summary>
        /// Sets up the first page declared in XAML: gives it a tick ID, makes it current and
        /// selected, and resets IDList to contain only it. StrokeCollected is attached to this
        /// first page alone.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            mInk.ID = DateTime.Now.Ticks;
            IsShow = true;
            curInk = mInk;
            mInk.DefaultDrawingAttributes.FitToCurve = true;
            curInk.DefaultDrawingAttributes.Height = 4;
            curInk.DefaultDrawingAttributes.Width = 4;
            curInk = mInk;
            SubBoardPage.curID.SelectedID = mInk.ID;
            IDList.Clear();
            IDList.Add(mInk.ID);
            PageListSelectIndex = 0;
            curInk.StrokeCollected += new System.Windows.Controls.InkCanvasStrokeCollectedEventHandler(WriteBoard_StrokeCollected);
        }

        /// <summary>
        /// Replaces each collected stroke with a rebuilt one. Pressure is kept, but colour and size
        /// come from curInk's current defaults. For example, points (0,0),(5,5),(5,5),(6,7) become
        /// (5,5),(6,7).
        /// </summary>
        void WriteBoard_StrokeCollected(object sender, InkCanvasStrokeCollectedEventArgs e)
        {
            System.Windows.Ink.Stroke s = e.Stroke;
            StylusPointCollection sp = new StylusPointCollection();
            curInk.Strokes.Remove(s);


            foreach (StylusPoint sPoint in s.StylusPoints)
            {
                // A point is kept if either coordinate is positive: (0,3) passes, while (0,0) and
                // (-1,-2) are dropped.
                if (sPoint.X > 0 || sPoint.Y > 0)
                {
                    if (sp.Count > 0)
                    {
                        // Skips a point identical to the one just added, so consecutive duplicates
                        // collapse into one.
                        if (sp.Last().X == sPoint.X)
                        {
                            if (sp.Last().Y ==
                                sPoint.Y)
                            {
                                continue;
                            }
                        }
                    }


                    sp.Add(new StylusPoint(sPoint.X, sPoint.Y, sPoint.PressureFactor));
                }

            }
            // If every point was filtered out, sp is empty and the stroke is dropped, as the
            // Stroke constructor throws on an empty point collection.
            if (sp.Count == 0)
            {
                return;
            }
            Stroke stroke = new Stroke(sp);
            stroke.DrawingAttributes.Color = curInk.DefaultDrawingAttributes.Color;
            stroke.DrawingAttributes.Height = curInk.DefaultDrawingAttributes.Height;
            stroke.DrawingAttributes.Width = curInk.DefaultDrawingAttributes.Width;
            curInk.Strokes.Add(stroke);

        }

        private void Window_Closed(object sender, EventArgs e)
        {
            IsShow = false;
        }


        private void RadioClearEraser_Click(object sender, RoutedEventArgs e)
        {
            curInk.Strokes.Clear();
        }

        /// <summary>
        /// 笔按钮选择
        /// </summary>
        private void BtnPen_Click(object sender, RoutedEventArgs e)
        {
            // The first click switches every page to ink mode; a click while the pen is already
            // selected opens the pen popup instead.
            if (!BtnPen.IsSelected)
            {
                BtnPen.IsSelected = true;
                BtnEraser.IsSelected = false;
                foreach (UIElement element in GridMain.Children)
                {
                    if (element.GetType() == typeof(SubBoardPage))
                    {
                        ((SubBoardPage)element).EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                    }
                }
            }
            else
            {
                PopupPen.IsOpen = true;
            }
        }

        /// <summary>
        /// 橡皮擦按钮选择
        /// </summary>
        private void BtnEraser_Click(object sender, RoutedEventArgs e)
        {
            // The first click switches every page to stroke-erase mode; a click while the eraser
            // is already selected opens the eraser popup.
            if (!BtnEraser.IsSelected)
            {
                BtnPen.IsSelected = false;
                BtnEraser.IsSelected = true;
                foreach (UIElement element in GridMain.Children)
                {
                    if (element.GetType() == typeof(SubBoardPage))
                    {
                        ((SubBoardPage)element).EditingMode = System.Windows.Controls.InkCanvasEditingMode.EraseByStroke;
                    }
                }
            }
            else
            {
                PopupEraser.IsOpen = true;
            }

        }

        /// <summary>
        /// Points curInk at the GridMain page with the given ID; if no page matches, curInk keeps
        /// its previous value.
        /// </summary>
        private void SetCurInk(long id)
        {
            foreach (UIElement element in GridMain.Children)
            {
                if (element.GetType() == typeof(SubBoardPage))
                {
                    if (((SubBoardPage)element).ID == id)
                    {
                        curInk = (SubBoardPage)element;
                        return;
                    }
                }
            }
        }

        private void BtnLastPage_Click(object sender, RoutedEventArgs e)
        {
            // Decrements before the lookup; disabling this button at index 0 keeps the index from
            // going negative.
            PageListSelectIndex--;
            long id = IDList[_PageListSelectIndex];
            SubBoardPage.curID.SelectedID = id;
            SetCurInk(id);
            if (_PageListSelectIndex == 0)
            {
                BtnLastPage.IsEnabled = false;
            }
            BtnNextPage.IsEnabled = true;
        }

        private void BtnNextPage_Click(object sender, RoutedEventArgs e)
        {
            // Increments before the lookup; disabling this button on the last page keeps the index
            // inside IDList.
            PageListSelectIndex++;
            long id = IDList[_PageListSelectIndex];
            SubBoardPage.curID.SelectedID = id;
            SetCurInk(id);
            if (_PageListSelectIndex == GridMain.Children.Count - 1)
            {
                BtnNextPage.IsEnabled = false;
            }
            BtnLastPage.IsEnabled = true;
        }

        private void Color_Checked(object sender, RoutedEventArgs e)
        {
            PopupPen.IsOpen = false;
            // Applies the chosen colour to every page's defaults, so all pages share one pen
            // colour, and tints the pen button to match.
            foreach (UIElement element in GridMain.Children)
            {
                if (element.GetType() == typeof(SubBoardPage))
                {
                    ((SubBoardPage)element).DefaultDrawingAttributes.Color = ((SolidColorBrush)((EllipseRadio)sender).Foreground).Color;
                    this.BtnPen.SelectForeColor = ((EllipseRadio)sender).Foreground;
                }
            }
        }

        private void BtnExit_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
        }

        public void ShowToScreen()
        {
            DoubleAnimation animation = new DoubleAnimation();
            // Slides the window from one window height above the screen top down to 0 over 300 ms.
            animation.From = 0 - this.ActualHeight;
            animation.To = 0;
            animation.Duration = TimeSpan.FromMilliseconds(300);
            this.BeginAnimation(Window.TopProperty, animation);
        }

        private void BtnPenSliderMin_Click(object sender, RoutedEventArgs e)
        {
            // Steps by 1 only while the value is strictly inside the range; the slider itself
            // coerces any overshoot to its bounds.
            if (SliderPenThickness.Value > SliderPenThickness.Minimum)
            {
                SliderPenThickness.Value -= 1;
            }
        }

        private void BtnPenSliderPlus_Click(object sender, RoutedEventArgs e)
        {
            if (SliderPenThickness.Value < SliderPenThickness.Maximum)
            {
                SliderPenThickness.Value += 1;
            }
        }

        /// <summary>
        /// Returns false and changes nothing while the window is above the screen (Top &lt; 0).
        /// Otherwise it selects the pen and moves the check to the next LastColor radio, wrapping
        /// 13 back to 1: LastColor7 checked leads to LastColor8.
        /// </summary>
        public bool SetNextColor()
        {
            if (Top < 0)
            {
                return false;
            }
            if (!BtnPen.IsSelected)
            {
                BtnPen_Click(null, null);
            }
            int index = 0;
            int num = 0;
            //找、设置颜色
            for (index = 0; index < GridPenColor.Children.Count; index++)
            {
                if (GridPenColor.Children[index].GetType() == typeof(EllipseRadio))
                {
                    EllipseRadio tem = (EllipseRadio)GridPenColor.Children[index];
                    if (tem.IsChecked == true)
                    {
                        string substring = tem.Name;
                        // Parses the text after the first nine characters, the length of the
                        // "LastColor" prefix; if no radio is checked, num stays 0 and the next
                        // colour is LastColor1.
                        num = int.Parse(substring.Substring(9, substring.Length - 9));
                        break;
                    }
                }
            }
            if (num == 13)
            {
                num = 1;
            }
            else
            {
                num++;
            }
            string findName = "LastColor" + num;
            for (index = 0; index < GridPenColor.Children.Count; index++)
            {
                if (GridPenColor.Children[index].GetType() == typeof(EllipseRadio))
                {
                    EllipseRadio tem = (EllipseRadio)GridPenColor.Children[index];
                    if (tem.Name == findName)
                    {
                        tem.IsChecked = true;
                        break;
                    }
                }
            }
            return true;
        }
    }
}
