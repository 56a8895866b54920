/*
 * Turns an InkCanvas into one page of a multi-page board that can be zoomed and moved with several
 * fingers. Every page subscribes to the static curID object, and setting its SelectedID raises the
 * matching page and hides all others. A single-finger manipulation keeps normal inking. Two or
 * more fingers switch ink off and instead scale and translate every stroke. The running zoom is
 * kept in TotalScale, clamped to 0.5–4, and shown on a ZoomPopup that the page adds to its
 * grandparent Grid when it loads.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using IAWinFX;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using WriteBoard.Controls.CustomControls;
using System.ComponentModel;
using System.Windows.Documents.DocumentStructures;

namespace WriteBoard
{
    public class SubBoardPage : InkCanvas
    {
        /// <summary>
        /// Compared with the shared curID.SelectedID to decide whether this page is shown;
        /// WinChildBord fills it with DateTime.Now.Ticks.
        /// </summary>
        public long ID;
        /// <summary>
        /// Static, so all pages share one reference, set by whichever page last matched the
        /// selected ID.
        /// </summary>
        public static SubBoardPage SelectedBord;
        public SubBoardPage()
        {
            // curID is static, so each page subscribes to the same object and every page
            // re-evaluates its visibility on each change.
            curID.PropertyChanged += CurID_PropertyChanged; 
            IsManipulationEnabled = true;
            // Starts as an identity matrix; the delta handler casts RenderTransform to
            // MatrixTransform, so it has to remain one.
            RenderTransform = new MatrixTransform(new Matrix());
            ManipulationDelta += SubBoardPage_ManipulationDelta;
            ManipulationStarting += SubBoardPage_ManipulationStarting;
            ManipulationCompleted += SubBoardPage_ManipulationCompleted;
            Loaded += SubBoardPage_Loaded;
        }

        /// <summary>
        /// The popup goes into the grandparent Grid, which TotalScale and the completed handler
        /// later read as that grid's sixth child, so the page must sit in a Grid inside a Grid.
        /// </summary>
        private void SubBoardPage_Loaded(object sender, RoutedEventArgs e)
        {
            ((this.Parent as Grid).Parent as Grid).Children.Add(new ZoomPopup());
            this.DefaultDrawingAttributes.AttributeChanged += DefaultDrawingAttributes_AttributeChanged;
        }

        private void DefaultDrawingAttributes_AttributeChanged(object sender, PropertyDataChangedEventArgs e)
        {
            Console.WriteLine(e.NewValue);
        }

        public static SubChosedBord curID = new SubChosedBord();

        private const double MaxScale = 4;//缩放最大值
        private const double MinScale = 0.5;//缩放最小值
        public double Scale
        {
            get => _Scale;
            set
            {
                // Worked case: TotalScale 3 and value 2 gives 6, which is above 4, so TotalScale
                // becomes 4 and the step becomes 4/3; from 0.6 with value 0.5 it gives 0.3, so the
                // step becomes 0.5/0.6.
                var totalScale = TotalScale;
                TotalScale *= value;
                if (TotalScale > MaxScale)
                {
                    TotalScale = MaxScale;
                    value = MaxScale / totalScale;
                }
                else if (TotalScale < MinScale)
                {
                    TotalScale = MinScale;
                    value = MinScale / totalScale;
                }
                _Scale = value;
                // Pen width follows the zoom, by the held step when a limit was hit.
                this.DefaultDrawingAttributes.Height *= _Scale;
                this.DefaultDrawingAttributes.Width *= _Scale;
            }
        }
        private double _Scale = 1;
        private double _TotalScale = 1;
        public double TotalScale
        {
            get => _TotalScale;
            set
            {
                // Each new total is pushed to the ZoomPopup at index 5 of the grandparent grid.
                _TotalScale = value;
                ((((this.Parent as Grid).Parent as Grid).Children[5] as ZoomPopup) as ZoomPopup).UpdateText(value);
            }
        }

        protected override void OnStylusDown(StylusDownEventArgs e)
        {
            base.OnStylusDown(e);
        }

        //如果要写双触摸的话试用ManipulationStarting的mode
        private void SubBoardPage_ManipulationStarting(object sender, ManipulationStartingEventArgs e)
        {
            // Deltas are then reported relative to the page itself.
            e.ManipulationContainer = this;
            e.Mode = ManipulationModes.All;
        }

        private void SubBoardPage_ManipulationDelta(object sender, ManipulationDeltaEventArgs e)
        {
            //单指操做
            if (e.Manipulators.Count() == 1)
            {
                // One finger draws: stroke erasing stays as it is, and any other mode becomes Ink.
                if (EditingMode != InkCanvasEditingMode.EraseByStroke)
                    EditingMode = InkCanvasEditingMode.Ink;
                return;
            }
            //多指操作
            EditingMode = InkCanvasEditingMode.None;
            // Past this point two or more fingers are down, ink input is off, and the strokes are
            // moved and zoomed rather than the page.
            try
            {
                var fEle = (FrameworkElement)e.Source;


                //矩阵1记录的是原来点的位置（x,y）放缩倍率等等
                var mt = ((MatrixTransform)fEle.RenderTransform).Matrix;
                //新矩阵,记录的是DeltaManipulation给过来的数据
                var md = e.DeltaManipulation;
                var xy = new Point(e.ManipulationOrigin.X, e.ManipulationOrigin.Y);
                // The touch origin is mapped through the page's own render matrix before it is
                // used as the zoom centre.
                xy = mt.Transform(xy);

                // Only the vertical factor is used; the setter clamps the total and leaves the
                // actual step in Scale.
                Scale = md.Scale.Y;
                foreach (var stroke in Strokes)
                {
                    var matrixTemp = new Matrix();
                    if (TotalScale <= MaxScale && TotalScale >= MinScale)
                    {
                        stroke.DrawingAttributes.Width *= Scale;
                        stroke.DrawingAttributes.Height *= Scale;
                        // Scaling about the mapped origin keeps the point under the fingers in
                        // place, and the pen width scales with it.
                        matrixTemp.ScaleAt(Scale, Scale, xy.X, xy.Y);
                    }

                    // Translation is applied after any scaling, for every stroke.
                    matrixTemp.Translate(md.Translation.X, md.Translation.Y);
                    stroke.Transform(matrixTemp, false);
                }
            }
            catch (Exception ex) { throw ex; }

        }

           
        private void SubBoardPage_ManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
            // A popup animation runs when a gesture with a finger count other than one ends.
            if (e.Manipulators.Count() != 1)//多指操作结束后启动动画
                ((((this.Parent as Grid).Parent as Grid).Children[5] as ZoomPopup) as ZoomPopup).StartAnimation();

        }

        private void CurID_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The selected page goes on top at Z-index 999 and becomes SelectedBord.
            if (curID.SelectedID == ID)
            {
                SetValue(Panel.ZIndexProperty, 999);
                SelectedBord = this;
                this.Visibility = Visibility.Visible;

            }
            else
            {
                // Only a page raised by this handler is reset to 0, so Z-indexes set elsewhere
                // stay as they are.
                if ((int)GetValue(Panel.ZIndexProperty) == 999)
                {
                    SetValue(Panel.ZIndexProperty, 0);
                }
                this.Visibility = Visibility.Hidden;

            }
              
        }//当前页的控制
    }
}
