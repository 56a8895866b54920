/*
 * Runs a multi-page drawing window in which every page is a SubBoardPage child of GridMain. IDList
 * keeps the page IDs in display order, PageListSelectIndex points into it, and curInk is the page
 * that receives clears, saves and new strokes. Switching pages takes three steps: move the index,
 * which also refreshes the "n/total" text; set SubBoardPage.curID.SelectedID, so each page shows
 * or hides itself; and call SetCurInk to find the matching page. Pen, eraser, color and thickness
 * controls are applied to every page or to curInk, and the current page can be saved as an image.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using WriteBoard.Controls.CustomControls;
using Point = System.Windows.Point;
using System.Windows.Threading;
using IAWinFX;

namespace WriteBoard
{
    /// <summary>
    /// WinChildBord.xaml 的交互逻辑
    /// </summary>
    public partial class WinChildBord : Window
    {
        /// <summary>
        /// Static flag that is true from load until the window closes.
        /// </summary>
        public static bool IsShow = false;

        //当前的节点Id
        List<long> IDList = new List<long>();

        //当前墨迹
        SubBoardPage curInk;

        //页码显示，绑定对象
        public InotifyClass inotifyClass = new InotifyClass();

        /// <summary>
        /// Index into IDList of the page on screen.
        /// </summary>
        private int _PageListSelectIndex;
        public int PageListSelectIndex
        {
            get => _PageListSelectIndex;
            set
            {
                _PageListSelectIndex = value;
                try
                {
                    // Example: index 2 with four pages gives "3/4"; any exception while building
                    // the text is ignored.
                    inotifyClass.PagePreviewIndexStr = (_PageListSelectIndex + 1).ToString() + "/" + GridMain.Children.Count.ToString();
                }
                catch (Exception)
                {
                    
                }
                                
            }
        }
        /// <summary>
        /// Binding source for the page counter, set as the window's DataContext.
        /// </summary>
        public class InotifyClass : INotifyPropertyChanged
        {
            private string _str;
            public string PagePreviewIndexStr
            {
                get => _str;
                set
                {
                    // The change event is raised only when the text actually differs.
                    if (_str != value)
                    {
                        _str = value;
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs(nameof(PagePreviewIndexStr)));
                        }
                    } 
                }
            }
            public event PropertyChangedEventHandler PropertyChanged;
        }
        public WinChildBord()
        {
            InitializeComponent();            
            DataContext = inotifyClass;
        }


        //窗口被激活，启动墨迹
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Sets up the first page with a 4-unit pen and curve fitting, in the same way
            // Window_Loaded does.
            IsShow = true;
            curInk = mInk;
            this.mInk.DefaultDrawingAttributes.FitToCurve = true; //打开曲线平滑功能
            curInk.DefaultDrawingAttributes.Height = 4;
            curInk.DefaultDrawingAttributes.Width = 4;
        }


        //slider监听事件
        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                if (curInk != null)
                {
                    // The slider value is multiplied by the current zoom, so at TotalScale 2 a
                    // slider value of 3 gives a 6-unit pen that matches the zoomed strokes.
                    curInk.DefaultDrawingAttributes.Height = this.SliderPenThickness.Value * curInk.TotalScale;
                    curInk.DefaultDrawingAttributes.Width = this.SliderPenThickness.Value * curInk.TotalScale;
                }
                                   
            }
            catch (Exception)
            {
               
            }
            
        }

        //墨色选择
        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            if (this.PopupPen.IsOpen == true)
            {
                this.PopupPen.IsOpen = false;
            }
            try
            {
                //通过遍历子控件，修改墨迹子控件的颜色                
                foreach (var item in GridMain.Children)
                {
                    // GetType() equality matches only children whose runtime type is exactly
                    // InkCanvas; derived types are not included.
                    if (item.GetType() == typeof(InkCanvas))
                    {
                        var inkCanvas = (InkCanvas)item;
                        // The new color is taken from the checked radio's Foreground, which must
                        // be a SolidColorBrush.
                        inkCanvas.DefaultDrawingAttributes.Color = ((SolidColorBrush)((RadioButton)sender).Foreground).Color;
                    }
                                        
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("RadioButton_Checked " + ex.ToString());
            }
        }

        //清空
        private void CustomButton_Click(object sender, RoutedEventArgs e)
        {
            // Clears only the page currently selected.
            curInk.Strokes.Clear();
        }

        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            // Builds a new page at the end of the list and switches to it.
            SubBoardPage inkCanvas = new SubBoardPage() { Margin = new Thickness(5, 0, 5, 5) };
            // A page added while the eraser is active erases by point.
            if (BtnPen.IsSelected)
                inkCanvas.EditingMode = InkCanvasEditingMode.Ink;
            else
                inkCanvas.EditingMode = InkCanvasEditingMode.EraseByPoint;
            inkCanvas.DefaultDrawingAttributes.Width = SliderPenThickness.Value;
            inkCanvas.DefaultDrawingAttributes.Height = SliderPenThickness.Value;
            // Color and background are copied from the page that was current, and curve fitting is
            // off for added pages.
            inkCanvas.DefaultDrawingAttributes.Color = curInk.DefaultDrawingAttributes.Color;
            GridMain.Children.Add(inkCanvas);
            // Ticks from the current time serve as the page's identity in IDList and curID.
            inkCanvas.ID = DateTime.Now.Ticks;
            inkCanvas.Background = curInk.Background;
            inkCanvas.DefaultDrawingAttributes.FitToCurve = false;
            curInk = inkCanvas;
            // The new page is last in both GridMain and IDList, so its index is Count-1 and the
            // next-page button has nowhere to go.
            PageListSelectIndex = GridMain.Children.Count - 1;
            BtnLastPage.IsEnabled = true;
            BtnNextPage.IsEnabled = false;     
            SubBoardPage.SelectedBord = inkCanvas;
            // Setting the shared ID raises the new page and hides all the others.
            SubBoardPage.curID.SelectedID = inkCanvas.ID;
            IDList.Add(inkCanvas.ID);
            PageListSelectIndex = GridMain.Children.Count - 1;
            
        }

       

        

        //删除逻辑，删除当前子节点内容
        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            //如果是最后一张就清空，控件载删除当前墨迹层，当前墨迹显示上一个墨迹
            if (BtnPrePage.TxtContont.ToString() == "1/1")
            {
                curInk.Strokes.Clear();
                BtnLastPage.IsEnabled = false;
                BtnNextPage.IsEnabled = false;
            }
            else
            {
                //如果时最后一张删除当前墨迹显示上一张墨迹
                if (_PageListSelectIndex == IDList.Count - 1)
                {
                    var deleteid = IDList.Last();
                    // The loop casts every child to SubBoardPage, so GridMain has to contain only
                    // pages.
                    foreach (SubBoardPage Item in GridMain.Children)
                    {
                        if (Item.ID == deleteid)
                        {
                            GridMain.Children.Remove(Item);
                            // Stopping right after Remove keeps the foreach from continuing over a
                            // collection that has just changed.
                            break;
                        }
                    }
                    IDList.RemoveAt(_PageListSelectIndex);
                    // The index is moved after the removal, so the counter text uses the new page
                    // count.
                    PageListSelectIndex -= 1;
                    SubBoardPage.curID.SelectedID = IDList[_PageListSelectIndex];
                    SetCurInk(SubBoardPage.curID.SelectedID);

                }//不是最后一张，删除当前墨迹显示下一张墨迹
                else
                {
                    // Deleting a middle page leaves the same index on the following page: [A,B,C]
                    // at index 1 becomes [A,C] showing C.
                    var deleteid = IDList[_PageListSelectIndex];
                    foreach (SubBoardPage Item in GridMain.Children)
                    {
                        if (Item.ID == deleteid)
                        {
                            GridMain.Children.Remove(Item);
                            break;
                        }
                    }
                    IDList.RemoveAt(_PageListSelectIndex);                    
                    SubBoardPage.curID.SelectedID = IDList[_PageListSelectIndex];
                    SetCurInk(SubBoardPage.curID.SelectedID);
                    // Assigning the index to itself refreshes the counter text with the reduced
                    // count.
                    PageListSelectIndex = _PageListSelectIndex;
                }
                //按钮状态更新
                if (GridMain.Children.Count > 1)
                    BtnLastPage.IsEnabled = true;
                else
                    BtnNextPage.IsEnabled = false;
                if (_PageListSelectIndex == GridMain.Children.Count - 1)
                    BtnNextPage.IsEnabled = false;
                if (_PageListSelectIndex == 0)
                    BtnLastPage.IsEnabled = false;
                if (GridMain.Children.Count == 1)
                {
                    BtnLastPage.IsEnabled = false;
                    BtnNextPage.IsEnabled = false;
                }
            }
        }

        //保存
        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            var saveFileDialog = new System.Windows.Forms.SaveFileDialog
            {
               
                CheckFileExists = false,
                Filter = " (*.jpg)|*.jpg",
                FileName = DateTime.Now.ToString("yyyy-MM-dd_hh-mm-ss")
        };
            System.Windows.Forms.DialogResult result = saveFileDialog.ShowDialog();
            //如果结果等于OK或者是Yes     
            if (result == System.Windows.Forms.DialogResult.OK || result == System.Windows.Forms.DialogResult.Yes)
            {
                //保存文件名         
                string fileName = saveFileDialog.FileName;
                //要截图的控件
                RenderTargetBitmap bmp = new RenderTargetBitmap((int)curInk.ActualWidth, (int)curInk.ActualHeight, 96.0, 96.0, PixelFormats.Default);
                bmp.Render(curInk);
                //以图片方式保存
                PngBitmapEncoder pngEncoder = new PngBitmapEncoder();
                // The bitmap is written with a PNG encoder to the chosen file name.
                pngEncoder.Frames.Add(BitmapFrame.Create(bmp));
                using (Stream stream = File.Create(fileName))
                {
                    pngEncoder.Save(stream);
                }
            }
        }

        //初始化窗口画线图层
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The first page declared in XAML gets its ID here and becomes the only entry in
            // IDList.
            mInk.ID = DateTime.Now.Ticks;
            IsShow = true;
            curInk = mInk;
            this.mInk.DefaultDrawingAttributes.FitToCurve = true; //打开曲线平滑功能
            curInk.DefaultDrawingAttributes.Height = 4;
            curInk.DefaultDrawingAttributes.Width = 4;
            curInk = mInk;
            SubBoardPage.curID.SelectedID = mInk.ID;
            IDList.Clear();
            IDList.Add(mInk.ID);
            PageListSelectIndex = 0;
            // Only this first page is wired to WriteBoard_StrokeCollected.
            curInk.StrokeCollected += WriteBoard_StrokeCollected;
        }

        /// <summary>
        /// 墨迹拐点平滑处理
        /// </summary>
        private void WriteBoard_StrokeCollected(object sender, InkCanvasStrokeCollectedEventArgs e)
        {
            var stroke = e.Stroke;
            var points = new StylusPointCollection();
            // The collected stroke is replaced by a rebuilt copy on curInk.
            this.curInk.Strokes.Remove(stroke);
            foreach (StylusPoint p in stroke.StylusPoints)
            {
                // Points with both coordinates at or below zero are dropped, as are consecutive
                // duplicates: (0,0),(5,5),(5,5),(6,7) becomes (5,5),(6,7).
                if (p.X <= 0 && p.Y <= 0)
                {
                    continue;
                }
                if (points.Count > 0 && points.Last().X == p.X && points.Last().Y == p.Y)
                {
                    continue;
                }
                points.Add(new StylusPoint(p.X, p.Y, p.PressureFactor));
            }
            // The Stroke constructor throws if every point was filtered out, so such a stroke is
            // dropped.
            if (points.Count == 0)
            {
                return;
            }
            var nStroke = new Stroke(points);
            // Only color, height and width come from the page's defaults; other drawing attributes
            // keep the Stroke defaults.
            nStroke.DrawingAttributes.Color = curInk.DefaultDrawingAttributes.Color;
            nStroke.DrawingAttributes.Height = curInk.DefaultDrawingAttributes.Height;
            nStroke.DrawingAttributes.Width = curInk.DefaultDrawingAttributes.Width;
            curInk.Strokes.Add(nStroke); //将转换的曲线添加到画笔中
        }

       

        //清空墨迹
        private void Window_Closed(object sender, EventArgs e)
        {
            IsShow = false;
        }

        //清空橡皮
        private void RadioClearEraser_Click(object sender, RoutedEventArgs e)
        {
            curInk.Strokes.Clear();
        }

        //打开画笔
        private void BtnPen_Click(object sender, RoutedEventArgs e)
        {
            //第一次选中自己，设置一次属性,自己已经被选中，显示
            if (!BtnPen.IsSelected)
            {
                BtnPen.IsSelected = true;
                BtnEraser.IsSelected = false;
                foreach (var item in GridMain.Children)
                {
                    if (item.GetType() == typeof(SubBoardPage))
                    {
                        var board = (SubBoardPage)item;
                        board.EditingMode = InkCanvasEditingMode.Ink;
                    }
                }
            }//选中l自己
            else
                PopupPen.IsOpen = true;
        }

        //打开橡皮
        private void BtnEraser_Click(object sender, RoutedEventArgs e)
        {
            //第一次选中自己，设置一次属性,自己已经被选中，显示
            if (!BtnEraser.IsSelected)
            {
                BtnPen.IsSelected = false;
                BtnEraser.IsSelected = true;
                foreach (var item in GridMain.Children)
                {
                    if (item.GetType() == typeof(SubBoardPage))
                    {
                        var board = (SubBoardPage)item;
                        board.EditingMode = InkCanvasEditingMode.EraseByStroke;
                    }
                }
                
            }//选中l自己
            else
                PopupEraser.IsOpen = true;
        }

        /// <summary>
        /// Linear search of GridMain for the page with this ID; if none matches, curInk stays as it
        /// was.
        /// </summary>
        private void SetCurInk(long id)
        {
            foreach (var item in GridMain.Children)
            {
                if(((SubBoardPage)item).ID == id)
                {
                    curInk = (SubBoardPage)item;
                    break;
                }
            }

        }
        private void BtnLastPage_Click(object sender, RoutedEventArgs e)
        {

            // Relies on the button being disabled at index 0, so the index never drops below zero.
            PageListSelectIndex -= 1;
            var id = IDList[_PageListSelectIndex];
            SubBoardPage.curID.SelectedID = id;
            SetCurInk(id);
            if (_PageListSelectIndex == 0)
                BtnLastPage.IsEnabled = false;
            BtnNextPage.IsEnabled = true;
        }

        private void BtnNextPage_Click(object sender, RoutedEventArgs e)
        {
            // Relies on the button being disabled on the last page, so the index stays inside
            // IDList.
            PageListSelectIndex += 1;
            var id = IDList[_PageListSelectIndex];
            SubBoardPage.curID.SelectedID = id;
            SetCurInk(id);
            if (_PageListSelectIndex == GridMain.Children.Count - 1)
                BtnNextPage.IsEnabled = false;
            BtnLastPage.IsEnabled = true;
        }

        //颜色选择
        private void Color_Checked(object sender, RoutedEventArgs e)
        {
            PopupPen.IsOpen = false;
            //通过遍历子控件，修改墨迹子控件的颜色
            foreach (var item in GridMain.Children)
            {
                if (item.GetType() == typeof(SubBoardPage))
                {
                    var inkCanvas = (SubBoardPage)item;
                    // The pen button takes the same brush, so it shows the chosen color.
                    inkCanvas.DefaultDrawingAttributes.Color = ((SolidColorBrush)((EllipseRadio)sender).Foreground).Color;
                    //更改按钮颜色。
                    BtnPen.SelectForeColor = ((EllipseRadio)sender).Foreground;
                }
            }
        }

        private void BtnExit_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
        }

        //窗口弹出动画
        public void ShowToScreen()
        {
            DoubleAnimation animation = new DoubleAnimation();
            // Slides the window down from one full height above the screen edge to Top 0 over 300
            // ms.
            animation.From = 0 - this.ActualHeight;
            animation.To = 0;
            animation.Duration = TimeSpan.FromMilliseconds(300);
            this.BeginAnimation(Window.TopProperty, animation);
        }

        private void BtnPenSliderMin_Click(object sender, RoutedEventArgs e)
        {
            // Steps of 1 are allowed only while the value is inside the slider's bounds.
            if (this.SliderPenThickness.Value > this.SliderPenThickness.Minimum)
            {
                this.SliderPenThickness.Value -= 1;
            }
        }

        private void BtnPenSliderPlus_Click(object sender, RoutedEventArgs e)
        {
            if (this.SliderPenThickness.Value < this.SliderPenThickness.Maximum)
            {
                this.SliderPenThickness.Value += 1;
            }
        }

        //设置颜色，实现液循环
        public bool SetNextColor()
        {
            // Returns false while the window is above the top of the screen, and nothing is
            // changed.
            if (this.Top < 0)
                return false;
            if(!BtnPen.IsSelected)
                BtnPen_Click(null, null);
            // Stays 0 when no color is checked, so the cycle then starts at 1.
            int countRC = 0;
            for (int i = 0; i < this.GridPenColor.Children.Count; i++)
            {
                if (this.GridPenColor.Children[i].GetType() == typeof(EllipseRadio))
                {
                    EllipseRadio ellipseRadio = (EllipseRadio)GridPenColor.Children[i];
                    if (ellipseRadio.IsChecked == true)
                    {
                        string str = ellipseRadio.Name;
                        // The number after the 9-character "LastColor" prefix is parsed, so
                        // LastColor4 gives 4.
                        string nstr = str.Substring(9, str.Length - 9);
                        countRC = int.Parse(nstr);
                        break;
                    }
                }

            }
            // Colors cycle from 1 to 13 and then wrap back: 13 goes to 1, and 4 goes to
            // LastColor5.
            if (countRC == 13)
                countRC = 1;
            else
                countRC += 1;
            var name = "LastColor" + countRC.ToString();
            for (int i = 0; i < this.GridPenColor.Children.Count; i++)
            {
                if (this.GridPenColor.Children[i].GetType() == typeof(EllipseRadio))
                {
                    EllipseRadio ellipseRadio = (EllipseRadio)GridPenColor.Children[i];
                    if (ellipseRadio.Name == name)
                    {
                        ellipseRadio.IsChecked = true;
                        break;
                    }

                }

            }            
            return true;
        }
    }
}
