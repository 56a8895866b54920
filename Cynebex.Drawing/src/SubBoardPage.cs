/*
 * Provides an InkCanvas page that can be zoomed and panned with multi-touch, together with a
 * shared observable selection that decides which page is shown. Each page subscribes in its
 * constructor to the static curID object. Setting curID.SelectedID raises PropertyChanged, and
 * every page then either shows itself on top and records itself in SelectedBord, or hides. During
 * a gesture with several contacts the page transforms its strokes rather than itself. Each delta
 * scale goes through Scale, which keeps TotalScale within bounds and reports it to a ZoomPopup
 * reached through the page's parent Grid and that Grid's parent Grid.
 */
using GalaSoft.MvvmLight;
using Cynebex.Drawing.Controls.CustomControls;
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;


namespace Cynebex.Drawing
{
    public class SubBoardPage : InkCanvas
    {
        /// <summary>
        /// Shared by all pages: every constructed page subscribes to it, so one SelectedID
        /// assignment updates the visibility of every page at once.
        /// </summary>
        public static SubChosedBord curID = new SubChosedBord();
        /// <summary>
        /// Compared against curID.SelectedID to decide visibility; the window assigns it from
        /// DateTime.Now.Ticks.
        /// </summary>
        public long ID;
        public static SubBoardPage SelectedBord;

        #region   缩放
        private double _Scale = 1;
        /// <summary>
        /// 缩放比例
        /// </summary>
        public double Scale
        {
            get
            {
                return _Scale;
            }
            // The incoming value is a delta factor that is multiplied into TotalScale and clamped
            // to the range 0.5–4. When clamped, Scale becomes the factor that exactly reaches the
            // bound: with TotalScale 3 and value 2, Scale becomes 4/3. The default pen size is
            // rescaled by Scale as well.
            set
            {
                double old = TotalScale;
                TotalScale *= value;
                if (TotalScale > MaxScale)
                {
                    TotalScale = MaxScale;
                    value = MaxScale / old;
                }
                else if (TotalScale < MinScale)
                {
                    TotalScale = MinScale;
                    value = MinScale / old;
                }
                _Scale = value;
                DefaultDrawingAttributes.Height *= _Scale;
                DefaultDrawingAttributes.Width *= _Scale;
            }
        }

        /// <summary>
        /// Product of every applied Scale factor, kept between MinScale and MaxScale by the Scale
        /// setter; starts at 1, unzoomed.
        /// </summary>
        private double _TotalScale = 1;
        /// <summary>
        /// 总缩放比例
        /// </summary>
        public double TotalScale
        {
            get
            {
                return _TotalScale;
            }
            // Besides storing the value, pushes it to the sixth child of the grandparent Grid;
            // this throws if the page is not inside two nested Grids or that child is not a
            // ZoomPopup.
            set
            {
                _TotalScale = value;
                (((Parent as Grid).Parent as Grid).Children[5] as ZoomPopup).UpdateText(value);
            }
        }
        private const double MaxScale = 4;
        private const double MinScale = 0.5;

        #endregion
        public SubBoardPage()
        {
            curID.PropertyChanged += CurID_PropertyChanged;

            this.IsManipulationEnabled = true;
            // ManipulationDelta casts the source's RenderTransform to MatrixTransform, so one must
            // be installed; this file never changes its matrix, because strokes are moved instead
            // of the page.
            this.RenderTransform = new MatrixTransform();
            ManipulationDelta += SubBoardPage_ManipulationDelta;
            ManipulationStarting += SubBoardPage_ManipulationStarting;
            ManipulationCompleted += SubBoardPage_ManipulationCompleted;
            Loaded += SubBoardPage_Loaded;
        }

        /// <summary>
        /// Appends the ZoomPopup that TotalScale and ManipulationCompleted later look up as
        /// Children[5] of the same grandparent Grid.
        /// </summary>
        private void SubBoardPage_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            (((Parent as Grid).Parent as Grid)).Children.Add(new ZoomPopup());
            DefaultDrawingAttributes.AttributeChanged += DefaultDrawingAttributes_AttributeChanged;
        }

        private void DefaultDrawingAttributes_AttributeChanged(object sender, System.Windows.Ink.PropertyDataChangedEventArgs e)
        {
        }

        protected override void OnStylusDown(System.Windows.Input.StylusDownEventArgs e)
        {
            base.OnStylusDown(e);
        }

        private void SubBoardPage_ManipulationStarting(object sender, ManipulationStartingEventArgs e)
        {
            // Makes ManipulationOrigin and the translations relative to this page, the same space
            // the strokes live in.
            e.ManipulationContainer = this;
            e.Mode = System.Windows.Input.ManipulationModes.All;
        }

        private void SubBoardPage_ManipulationDelta(object sender, ManipulationDeltaEventArgs e)
        {
            //缩放
            if (e.Manipulators.Count() != 1)
            {
                // Any contact count other than one is treated as zoom/pan, so inking is switched
                // off and the fingers leave no strokes.
                this.EditingMode = System.Windows.Controls.InkCanvasEditingMode.None;
                try
                {
                    Matrix m = ((MatrixTransform)((System.Windows.FrameworkElement)e.Source).RenderTransform).Matrix;
                    ManipulationDelta delta = e.DeltaManipulation;
                    System.Windows.Point elementCenter = new System.Windows.Point(e.ManipulationOrigin.X, e.ManipulationOrigin.Y);
                    elementCenter = m.Transform(elementCenter);
                    //缩放比例
                    Scale = delta.Scale.Y;
                    foreach (Stroke stroke in this.Strokes)
                    {
                        //放大缩小
                        Matrix toCenter = new Matrix();

                        // Scales each stroke's pen size and points about the gesture centre by the
                        // clamped factor; the pan below is added whether or not this branch runs.
                        if (TotalScale <= MaxScale && TotalScale >= MinScale)
                        {
                            stroke.DrawingAttributes.Width *= Scale;
                            stroke.DrawingAttributes.Height *= Scale;
                            toCenter.ScaleAt(Scale, Scale, elementCenter.X, elementCenter.Y);
                            System.Diagnostics.Debug.WriteLine(TotalScale);
                        }


                        //平移
                        toCenter.Translate(delta.Translation.X, delta.Translation.Y);
                        // Passing false moves the points only and leaves the stylus tip shape
                        // alone, which is why Width and Height are multiplied separately above.
                        stroke.Transform(toCenter, false);
                    }
                }
                catch (Exception)
                {

                }
            }
            else
            {
                //当处于橡皮擦状态时;
                if (EditingMode != System.Windows.Controls.InkCanvasEditingMode.EraseByStroke)
                {
                    // A single contact restores inking after a gesture set EditingMode to None;
                    // only EraseByStroke is left as it is.
                    this.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                }

            }
        }
        private void SubBoardPage_ManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
            // Starts the popup's animation only after a manipulation whose contact count was not
            // one, matching the zoom/pan branch in ManipulationDelta.
            if (e.Manipulators.Count() != 1)
            {
                ((((Parent as Grid).Parent as Grid)).Children[5] as ZoomPopup).StartAnimation();
            }
        }

        /// <summary>
        /// Runs on every page for each SelectedID change. The matching page moves to ZIndex 999 and
        /// becomes visible. The others are hidden and reset to 0 only if they held 999, so other
        /// ZIndex values survive.
        /// </summary>
        private void CurID_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (curID.SelectedID == ID)
            {
                this.SetValue(Panel.ZIndexProperty, 999);
                SelectedBord = this;
                this.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                if (((int)(this.GetValue(Panel.ZIndexProperty))) == 999)
                {
                    this.SetValue(Panel.ZIndexProperty, 0);
                }
                this.Visibility = System.Windows.Visibility.Hidden;
            }
        }
    }

    public class SubChosedBord : ObservableObject
    {
        /// <summary>
        /// -1 until the window assigns a page ID; tick-based IDs are positive, so no page matches
        /// at first.
        /// </summary>
        private long _SelectedID = -1;
        public long SelectedID
        {
            get
            {
                return _SelectedID;
            }
            set
            {
                // Raises PropertyChanged on every assignment, even an unchanged value, so every
                // page re-evaluates its visibility each time.
                _SelectedID = value;
                this.RaisePropertyChanged("SelectedID");
            }
        }
    }
}
