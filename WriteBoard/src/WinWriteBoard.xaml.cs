/*
 * Turns finished strokes on the pre-render canvas into board elements, adds shapes, text and
 * formulas on request, pans the board, and drives the ruler, protractor and compass tools with the
 * mouse. A stroke flows from PreRenderCanvas's mouse-up event into
 * PreRenderCanvas_MouseUpEventHandler. That handler reads the stroke stored for the current device
 * and shifts its points into InkElement coordinates by subtracting Left and Top. It then builds an
 * element chosen by the stroke's runtime type, adds it to InkElement with a Z-index from GetZindex
 * and a margin, and records an add, change or delete entry in undoManager. InkElement must be
 * assigned before any of this runs, because its setter is what creates undoManager. Tool drags run
 * through Grid_MouseDown, which picks the tool and the mode, then Grid_MouseMove, which applies
 * each step, then Grid_MouseUp and MouseUpFun, which commit a ruler line or compass circle and
 * clear every tool field; MathEvent is what attaches these handlers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.Utility;
using Cynebex.Drawing.Controls.PaintControls.PenVisual;
using Cynebex.Drawing.Controls.SubjectTools;
using Cynebex.Drawing.Controls.UserControls;
using Microsoft.Ink;
using Image = System.Windows.Controls.Image;

namespace Cynebex.Drawing
{
    /// <summary>
    /// WinWriteBoard.xaml 的交互逻辑
    /// </summary>
    public partial class WinWriteBoard
    {
        #region 属性
        /// <summary>
        /// Backing field for InkElement; only the property setter should assign it, so that the
        /// undo manager stays tied to the same panel.
        /// </summary>
        private System.Windows.Controls.Panel _InkElement;

        /// <summary>
        /// The panel that receives every committed element and whose Canvas.Left/Top give the
        /// board's pan offset. Assigning it creates a new RedoUndoManager for the panel, so history
        /// recorded before the assignment is no longer reachable through undoManager.
        /// </summary>
        public System.Windows.Controls.Panel InkElement
        {
            get { return _InkElement; }
            set
            {
                _InkElement = value;
                // Runs on every assignment, even when the same panel is assigned again.
                undoManager = new Cynebex.Drawing.Common.RedoUndoManager(value);
            }
        }
        /// <summary>
        /// Null until InkElement is first assigned; every add, erase and commit path in this class
        /// calls AddHistory on it.
        /// </summary>
        public RedoUndoManager undoManager;
        #endregion

        #region 私有字段

        private double lastMouseDownX; //最后按下位置X
        private double lastMouseDownY; //最后按下位置Y
        private double OriLeft;//item原始位置X
        private double OriTop;//item原始位置y

        private HistoryRoam historyRoam;

        /// <summary>
        /// Pointer position in GridMain coordinates at the previous drag step. Move, resize and
        /// rotate steps use the difference from it, then overwrite it, so each step applies only
        /// its own delta.
        /// </summary>
        private double curtainlastX; //上次坐标X
        private double curtainlastY; //上次坐标y
        /// <summary>
        /// Canvas.Left/Top of InkElement, used to turn PreRenderCanvas and GridMain positions into
        /// InkElement coordinates. WPF returns NaN for these when they were never set, and NaN
        /// would then spread into every converted point.
        /// </summary>
        public double Top { get { return Canvas.GetTop(InkElement); } }
        public double Left { get { return Canvas.GetLeft(InkElement); } }
        public bool isMin = false;
        private int _maxZindex = -1;
        #endregion

        #region 绘制

        /// <summary>
        /// Drag mode chosen in Grid_MouseDown for the ruler and the protractor; Grid_MouseUp and
        /// MouseUpFun set it back to None.
        /// </summary>
        private MouseOpration MouseOpration;

        /// <summary>
        /// At most one of StrangerRuler, protractor and compasses is non-null after a mouse-down,
        /// because each tool branch nulls the other two; Grid_MouseMove tests them in that order.
        /// </summary>
        private ControlTool StrangerRuler;//尺
        private Protractor protractor; //量角器
        private Compasses compasses; //圆规
        /// <summary>
        /// Circle created by the compass during its first rotate-and-draw step and updated by later
        /// steps. MouseUpFun either records it in history or removes it, then clears this field.
        /// </summary>
        BaseElement CurrentElement; //  当前绘制的图形  
        /// <summary>
        /// Start point of the compass arc in the circle element's local coordinates, where the
        /// compass pivot sits at (r, r). It is captured on mouse-down and reused for every update
        /// of the same circle.
        /// </summary>
        private Point oRiStartP;   
        /// <summary>
        /// Signed sweep of the current compass circle, summed from each rotation step; it is reset
        /// to 0 after a release in compass state 1 or 3.
        /// </summary>
        double compassCircleAngle; //当前绘制圆形的角度
        /// <summary>
        /// Last pivot (compasses.LeftCent) used to realign the compass margin on release. This
        /// initial value is used until the first compass release replaces it.
        /// </summary>
        private Point lasp = new Point(274, 360);
        #endregion
        /// <summary>
        /// In teaching mode the window background is made transparent after the XAML is loaded.
        /// </summary>
        public WinWriteBoard()
        {

            InitializeComponent();
            if (AppConfigHelper.Config.IsTeaching)
                this.Background = Brushes.Transparent;

        }

        /// <summary>
        /// Subscribes the stroke-commit handler and sizes the pre-render canvas to the window's
        /// current actual size. A second Loaded event would subscribe the handler again, so each
        /// stroke would then be committed twice.
        /// </summary>
        private void PreRenderCanvas_Loaded(object sender, RoutedEventArgs e)
        {
            PreRenderCanvas.MouseUpEventHandler += PreRenderCanvas_MouseUpEventHandler;
            PreRenderCanvas.Width = this.ActualWidth;
            PreRenderCanvas.Height = this.ActualHeight;
        }
        /// <summary>
        /// With Mode 1 on the page service, attaches (add true) or detaches the tool-drag handlers
        /// on the grid three levels up. With any other mode it does nothing in either direction.
        /// </summary>
        public void MathEvent(bool add=true)
        {
            // Walks three levels up the visual tree; this throws if the parents are not a Grid
            // inside a RalnebexInkCanvas inside a Grid.
            var main = ((Parent as Grid).Parent as RalnebexInkCanvas).Parent as Grid;
            // DataContext is read through dynamic, so a context without PageService.Mode throws a
            // runtime binder exception here rather than failing to compile.
            if(((dynamic)main.DataContext).PageService.Mode==1)
            {
                if(add)
                {
                    // Handlers are attached only while that grid has exactly two children. The
                    // handlers themselves return early while the count is 2, so they act only
                    // after more children have been added.
                    if (main.Children.Count == 2)
                    {
                        // += does not check for an existing subscription: two calls with add true
                        // subscribe each handler twice, and one call with false removes only one
                        // of each.
                        main.MouseDown += Grid_MouseDown;
                        main.MouseUp += Grid_MouseUp;
                        main.MouseMove += Grid_MouseMove;
                    }
                }
                else
                {
                    main.MouseDown -= Grid_MouseDown;
                    main.MouseUp -= Grid_MouseUp;
                    main.MouseMove -= Grid_MouseMove;
                }
            }
        }
        /// <summary>
        /// Commits an infrared point-eraser stroke for the given device. Every element it touched
        /// is clipped by the eraser path. Elements that keep some content stay on the panel with
        /// their margin reset from MoveX/MoveY. Elements left empty are removed and appear in the
        /// new state as a NoneElement with the same Id. The whole erase becomes one HistoryChange.
        /// </summary>
        public void EraserInfraredEventHandler(InputDevice inputDevice)
        {
            try
            {

                // A current device must exist on the pre-render canvas, although the stroke itself
                // is looked up by the inputDevice argument.
                if (PreRenderCanvas.curDevice == null) return;
                if (!PreRenderCanvas.LastStroke.ContainsKey(inputDevice)) return;
                PathGeometry pg = new PathGeometry();
                // The cast throws if the stroke for this device is a different preview type; the
                // catch below logs it and nothing is erased.
                InfraredPreviewPointEraser ppe = (InfraredPreviewPointEraser)PreRenderCanvas.LastStroke[inputDevice];
                pg = ppe.EraserPath;
                // las holds the elements before erasing, nes their states after erasing, in the
                // same order.
                List<BaseElement> las = new List<BaseElement>();
                List<BaseElement> nes = new List<BaseElement>();
                foreach (BaseElement be in ppe.EraserBEList)
                {
                    las.Add(be);

                }
                // The change entry is built from the before-list before any element is clipped or
                // removed.
                HistoryChange cu = new HistoryChange(las, HistoryChange.ChangeType.Change);

                foreach (BaseElement be in ppe.EraserBEList)
                {
                    // SetClip's result decides the element's fate: true keeps it, false removes it
                    // from the panel and substitutes a NoneElement.
                    if (be.SetClip(pg))
                    {

                        be.Margin = new Thickness(be.MoveX, be.MoveY, 0, 0);
                        nes.Add(be);
                    }
                    else
                    {
                        InkElement.Children.Remove(be);
                        nes.Add(new NoneElement() { Id = be.Id });
                    }
                }
                // Each touched element adds exactly one entry to nes, so this is false only when
                // the eraser touched nothing; in that case no history is recorded.
                if (nes.Count > 0)
                {
                    cu.NewState(nes);
                    // The command id is taken from the clock at commit time, not from any
                    // element's Id.
                    cu.CommandID = DateTime.Now.Ticks;
                    undoManager.AddHistory(cu);
                    cu = null;
                }

            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the caller never sees them and the undo
                // stack is left as it was at the failure point.
                LogHelper.WriteLog(ex.ToString());
            }
        }
        /// <summary>
        /// Same commit as EraserInfraredEventHandler, but for a PreviewPointEraser stroke. A stroke
        /// of the other eraser type for this device makes the cast throw, which is logged.
        /// </summary>
        public void EraserTeachingEventHandler(InputDevice inputDevice)
        {
            try
            {

                if (PreRenderCanvas.curDevice == null) return;
                if (!PreRenderCanvas.LastStroke.ContainsKey(inputDevice)) return;
                PathGeometry pg = new PathGeometry();
                PreviewPointEraser ppe = (PreviewPointEraser)PreRenderCanvas.LastStroke[inputDevice];
                pg = ppe.EraserPath;
                List<BaseElement> las = new List<BaseElement>();
                List<BaseElement> nes = new List<BaseElement>();
                foreach (BaseElement be in ppe.EraserBEList)
                {
                    las.Add(be);

                }
                HistoryChange cu = new HistoryChange(las, HistoryChange.ChangeType.Change);

                foreach (BaseElement be in ppe.EraserBEList)
                {
                    if (be.SetClip(pg))
                    {

                        be.Margin = new Thickness(be.MoveX, be.MoveY, 0, 0);
                        nes.Add(be);
                    }
                    else
                    {
                        InkElement.Children.Remove(be);
                        nes.Add(new NoneElement() { Id = be.Id });
                    }
                }
                if (nes.Count > 0)
                {
                    cu.NewState(nes);
                    cu.CommandID = DateTime.Now.Ticks;
                    undoManager.AddHistory(cu);
                    cu = null;
                }

            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex.ToString());
            }
        }
        /// <summary>
        /// Commits the stroke of the current device when the pre-render canvas reports mouse-up.
        /// Erasers clip, remove or delete the elements they touched. Shape previews become one
        /// GraphicalElement. Pen previews become a pen element built from the stroke's points. Each
        /// committed change goes to undoManager, and the device's stroke entry is removed at the
        /// end.
        /// </summary>
        void PreRenderCanvas_MouseUpEventHandler(object sender, EventArgs e)
        {
            try
            {
                // Returns silently when no device is active or no stroke has been stored for it.
                if (PreRenderCanvas.curDevice == null) return;
                if (!PreRenderCanvas.LastStroke.ContainsKey(PreRenderCanvas.curDevice)) return;
                List<Point> points = PreRenderCanvas.LastStroke[PreRenderCanvas.curDevice].PointList;
                // An empty stroke is discarded, and curDevice is cleared only on this path; a
                // normal commit leaves curDevice set.
                if (points.Count == 0)
                {
                    PreRenderCanvas.LastStroke.Remove(PreRenderCanvas.curDevice);
                    PreRenderCanvas.curDevice = null;
                    return;
                }
                // Converts points into InkElement coordinates: with InkElement at Left -200 and
                // Top -100, the point (500,300) becomes (700,400).
                List<Point> listp = new List<Point>();
                foreach (var item in points)
                    listp.Add(new Point(item.X - this.Left, item.Y - this.Top));

                // Dispatch compares exact runtime types, so a subclass of a listed preview type
                // matches none of the branches and commits nothing.
                Type type = PreRenderCanvas.LastStroke[PreRenderCanvas.curDevice].GetType();

                // The area eraser uses the rectangle spanned by the first and last points of the
                // stroke.
                if (type == typeof(PreviewAreaEraser))
                {
                    System.Windows.Point p1 = listp[0];
                    System.Windows.Point p2 = new Point();
                    System.Windows.Point p3 = listp.Last();
                    // p1 becomes the minimum corner. For a first point (100,80) and last point
                    // (40,120), p1 is (40,80) and the rectangle is (40,80) with width 60 and
                    // height 40.
                    p1.X = p1.X > p3.X ? p3.X : p1.X;
                    p1.Y = p1.Y > p3.Y ? p3.Y : p1.Y;
                    p2.X = p1.X > p3.X ? p1.X : p3.X;
                    p2.Y = p1.Y > p3.Y ? p1.Y : p3.Y;
                    System.Windows.Media.PathGeometry paths = new System.Windows.Media.PathGeometry();
                    // Union with an empty PathGeometry turns the rectangle into a PathGeometry,
                    // the form passed to SetClip.
                    paths = System.Windows.Media.PathGeometry.Combine(paths, new System.Windows.Media.RectangleGeometry(new System.Windows.Rect(p1.X, p1.Y, Math.Abs(listp.Last().X - listp[0].X), Math.Abs(listp.Last().Y - listp[0].Y))), System.Windows.Media.GeometryCombineMode.Union, null);

                    List<BaseElement> las = new List<BaseElement>();
                    List<BaseElement> nes = new List<BaseElement>();

                    PreviewAreaEraser pae = (PreviewAreaEraser)PreRenderCanvas.LastStroke[PreRenderCanvas.curDevice];

                    foreach (var it in pae.EraserBEList)
                    {
                        las.Add(it);
                    }
                    // Built before clipping, as in the point-eraser handlers.
                    HistoryChange cu = new HistoryChange(las, HistoryChange.ChangeType.Change);

                    foreach (var it in pae.EraserBEList)
                    {
                        // Same keep-or-replace rule as the point erasers: a true result keeps the
                        // element with its margin reset, false removes it and records a
                        // NoneElement with the same Id.
                        if (it.SetClip(paths))
                        {

                            it.Margin = new Thickness(it.MoveX, it.MoveY, 0, 0);
                            nes.Add(it);
                        }
                        else
                        {
                            InkElement.Children.Remove(it);
                            nes.Add(new NoneElement() { Id = it.Id });
                        }
                    }
                    if (nes.Count > 0)
                    {
                        cu.NewState(nes);
                        cu.CommandID = DateTime.Now.Ticks;
                        undoManager.AddHistory(cu);
                        cu = null;
                    }
                    paths = null;
                    las.Clear();
                    nes.Clear();
                    las = null;
                    nes = null;
                    // cu is nulled once it is handed to undoManager, so Dispose runs only when the
                    // eraser touched nothing and no history was recorded.
                    if (cu != null)
                    {
                        cu.Dispose();
                        cu = null;
                    }
                    pae = null;
                }
                else if (type == typeof(PreviewPointEraser))
                {
                    // Point eraser driven by the mouse, with the same clip, remove and history
                    // steps as EraserTeachingEventHandler.
                    PathGeometry pg = new PathGeometry();
                    PreviewPointEraser ppe = (PreviewPointEraser)PreRenderCanvas.LastStroke[PreRenderCanvas.curDevice];
                    pg = ppe.EraserPath;
                    List<BaseElement> las = new List<BaseElement>();
                    List<BaseElement> nes = new List<BaseElement>();
                    foreach (BaseElement bee in ppe.EraserBEList)
                    {
                        las.Add(bee);

                    }
                    // Built before clipping, as in the other eraser branches.
                    HistoryChange cu = new HistoryChange(las, HistoryChange.ChangeType.Change);

                    foreach (BaseElement bee in ppe.EraserBEList)
                    {
                        if (bee.SetClip(pg))
                        {

                            bee.Margin = new Thickness(bee.MoveX, bee.MoveY, 0, 0);
                            nes.Add(bee);
                        }
                        else
                        {
                            InkElement.Children.Remove(bee);
                            nes.Add(new NoneElement() { Id = bee.Id });
                        }
                    }
                    if (nes.Count > 0)
                    {
                        cu.NewState(nes);
                        cu.CommandID = DateTime.Now.Ticks;
                        undoManager.AddHistory(cu);
                        cu = null;
                    }
                    pg = null;
                    ppe = null;
                    las.Clear();
                    las = null;
                    nes.Clear();
                    nes = null;
                    // Disposed only when no history was added, that is, when the eraser touched
                    // nothing.
                    if (cu != null)
                    {
                        cu.Dispose();
                        cu = null;
                    }
                }
                else if (type == typeof(PreviewObjEraser))
                {
                    // The object eraser deletes whole elements: the delete entry is built from the
                    // list before the elements leave the panel, and an empty list records nothing.
                    PreviewObjEraser poe = (PreviewObjEraser)PreRenderCanvas.LastStroke[PreRenderCanvas.curDevice];
                    if (poe.EraserBEList.Count > 0)
                    {
                        HistoryDelete df = new HistoryDelete(poe.EraserBEList);
                        df.CommandID = DateTime.Now.Ticks;

                        foreach (BaseElement bn in poe.EraserBEList)
                        {
                            InkElement.Children.Remove(bn);
                        }
                        undoManager.AddHistory(df);
                        df = null;
                        poe = null;
                    }

                }
                else if (type == typeof(PreviewArrow) || type == typeof(PreviewArrowDouble) || type == typeof(PreviewBall) || type == typeof(PreviewCone) || type == typeof(PreviewCube) || type == typeof(PreviewCylinder) || type == typeof(PreviewEllipse) || type == typeof(PreviewFiveStar) || type == typeof(PreviewHalfBall) || type == typeof(PreviewHexagon) || type == typeof(PreviewIsoscelesTrapezoid) || type == typeof(PreviewParallelogram) || type == typeof(PreviewPentagon) || type == typeof(PreviewPointLine) || type == typeof(PreviewRectangle2) || type == typeof(PreviewRectangle) || type == typeof(PreviewRectangularPyramid) || type == typeof(PreviewRhombus) || type == typeof(PreviewRightAngleTriangle) || type == typeof(PreviewRoundTable) || type == typeof(PreviewTrapezoid) || type == typeof(PreviewTriangle) || type == typeof(PreviewTriangularpyramid) || type == typeof(PreviewTwosides))
                {
                    // The shape previews listed above all end here. A shape whose geometry has
                    // zero width or height, such as a click with no drag, adds nothing.
                    PreviewDrawingVisual pd = PreRenderCanvas.LastStroke[PreRenderCanvas.curDevice];
                    if (pd.pg.Bounds.Width > 0 && pd.pg.Bounds.Height > 0)
                    {
                        double w = pd.DescendantBounds.Width;
                        double h = pd.DescendantBounds.Height;
                        double left = pd.DescendantBounds.Left;
                        double top = pd.DescendantBounds.Top;
                        // The preview geometry is written out with en-GB formatting, which uses a
                        // period decimal separator on any machine culture, then parsed back into a
                        // StreamGeometry. The union with an empty RectangleGeometry converts the
                        // result to a PathGeometry.
                        PathGeometry paths = System.Windows.Media.PathGeometry.Combine((StreamGeometry)StaticClass.geometryConverter.ConvertFromString(pd.pg.ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-GB"))), new System.Windows.Media.RectangleGeometry(), System.Windows.Media.GeometryCombineMode.Union, null);

                        // The shape is clipped to the preview's descendant bounds and moved so
                        // those bounds start at the origin. With bounds at left 120, top 60, the
                        // point (150,90) becomes (30,30), and the element is placed at MoveX 120,
                        // MoveY 60.
                        PathGeometry pg = System.Windows.Media.Geometry.Combine(paths, new System.Windows.Media.RectangleGeometry(new Rect(left, top, w, h)), System.Windows.Media.GeometryCombineMode.Intersect, new System.Windows.Media.TranslateTransform(-left, -top));

                        // The element Id also serves as the command id of its HistoryAdd.
                        GraphicalElement ge = new GraphicalElement(pg.ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-GB")),
                            WinBoardPara.GraphicalColor, "")
                        {
                            Id = DateTime.Now.Ticks,
                            HorizontalAlignment = HorizontalAlignment.Left,
                            VerticalAlignment = VerticalAlignment.Top,
                            MoveX = left,
                            MoveY = top
                        };
                        // The margin is computed after DrawFirst from Width and Height. Right and
                        // bottom are the room left in the window: a window 1920 wide, with MoveX
                        // 100 and Width 300, gives a right margin of 1520.
                        ge.DrawFirst();
                        ge.Margin = new Thickness(ge.MoveX, ge.MoveY, this.ActualWidth - ge.MoveX - ge.Width, this.ActualHeight - ge.MoveY - ge.Height);
                        InkElement.Children.Add(ge);
                        // Z-index is taken after the element has joined the panel, then stored
                        // both on the element and as Panel.ZIndex.
                        ge.Zindex = GetZindex();
                        ge.SetValue(Panel.ZIndexProperty, ge.Zindex);
                        undoManager.AddHistory(new HistoryAdd(ge) { CommandID = ge.Id });

                    }
                    System.Threading.Thread.Sleep(1);
                }
                else if (type == typeof(PreviewBrush))
                {


                    // The brush branch has no minimum point count, unlike the dash and wave
                    // branches, so even a one-point stroke becomes an element.
                    BaseElement be = new BrushElement(
                           WinBoardPara.PenBrushThickness,
                           WinBoardPara.PenBrushColor,
                           listp,
                          "");
                    be.Id = DateTime.Now.Ticks;



                    ((BrushElement)be).DrawFirst();
                    InkElement.Children.Add(be);
                    be.Zindex = GetZindex();
                    be.SetValue(Panel.ZIndexProperty, be.Zindex);
                    // Same margin rule as the shapes: left and top come from the element, right
                    // and bottom are what remains of the window's actual size.
                    be.Margin = new Thickness(be.MoveX, be.MoveY, this.ActualWidth - be.Width - be.MoveX, this.ActualHeight - be.Height - be.MoveY);
                    List<BaseElement> bes = new List<BaseElement>() { be };
                    // The command id comes from a second clock read, so it can differ from be.Id.
                    HistoryAdd ha = new HistoryAdd(bes);
                    ha.CommandID = DateTime.Now.Ticks;
                    undoManager.AddHistory(ha);
                    bes.Clear();
                    bes = null;
                }
                else if (type == typeof(PreviewDash))
                {
                    // The count is taken on the raw stroke, so dash strokes of one or two points
                    // create nothing; their entry is still removed at the end.
                    if (points.Count > 2)
                    {


                        BaseElement be = new DashElement(
                               WinBoardPara.PenDashThickness,
                               WinBoardPara.PenDashColor,
                               listp,
                              "");
                        be.Id = DateTime.Now.Ticks;

                        be.DrawFirst();
                        InkElement.Children.Add(be);
                        be.Margin = new Thickness(be.MoveX, be.MoveY, this.ActualWidth - be.Width - be.MoveX, this.ActualHeight - be.Height - be.MoveY);
                        be.Zindex = GetZindex();
                        be.SetValue(Panel.ZIndexProperty, be.Zindex);


                        List<BaseElement> bes = new List<BaseElement>() { be };
                        HistoryAdd ha = new HistoryAdd(bes);
                        ha.CommandID = DateTime.Now.Ticks;
                        undoManager.AddHistory(ha);
                    }
                }
                else if (type == typeof(PreviewImageLine))
                {

                    // This branch calls Draw rather than DrawFirst; Width, Height, MoveX and MoveY
                    // must be set by that call before the margin is computed.
                    BaseElement be = new ImageLineElement(
                        WinBoardPara.PenImgThickness,
                        WinBoardPara.PenImgPath,
                        listp,
                       "");
                    be.Id = DateTime.Now.Ticks;
                    be.Draw();
                    InkElement.Children.Add(be);
                    be.Zindex = GetZindex();
                    be.SetValue(Panel.ZIndexProperty, be.Zindex);
                    be.Margin = new Thickness(be.MoveX, be.MoveY, this.ActualWidth - be.Width - be.MoveX, this.ActualHeight - be.Height - be.MoveY);
                    List<BaseElement> bes = new List<BaseElement>() { be };
                    HistoryAdd ha = new HistoryAdd(bes);
                    ha.CommandID = DateTime.Now.Ticks;
                    undoManager.AddHistory(ha);
                }
                else if (type == typeof(PreviewLine))
                {
                    // IsLight on the preview selects the highlighter thickness and color instead
                    // of the line pen's. The arrow count for line ends comes from the current
                    // configuration.
                    PreviewLine preline = (PreviewLine)PreRenderCanvas.LastStroke[PreRenderCanvas.curDevice];

                    BaseElement be = new LineElement(
                        preline.IsLight ? WinBoardPara.PenLightThickness : WinBoardPara.PenLineThickness,
                        preline.IsLight ? WinBoardPara.PenLightColor : WinBoardPara.PenLineColor,
                        listp,
                        preline.IsLight,
                        "", AppConfigHelper.curCfg.LineEndArrowCount);
                    be.Id = DateTime.Now.Ticks;
                    be.DrawFirst();
                    InkElement.Children.Add(be);
                    be.Zindex = GetZindex();
                    be.SetValue(Panel.ZIndexProperty, be.Zindex);
                    be.Margin = new Thickness(be.MoveX, be.MoveY, this.ActualWidth - be.Width - be.MoveX, this.ActualHeight - be.Height - be.MoveY);
                    List<BaseElement> bes = new List<BaseElement>() { be };
                    HistoryAdd ha = new HistoryAdd(bes);
                    ha.CommandID = DateTime.Now.Ticks;
                    undoManager.AddHistory(ha);

                }
                else if (type == typeof(PreviewTexture))
                {


                    // Texture pen: the thickness and the texture path come from WinBoardPara at
                    // commit time, not from when the stroke began.
                    BaseElement be = new TextureElement(
                           WinBoardPara.PenTextureThickness,
                           WinBoardPara.PenTexturePath,
                           listp,
                          "");
                    be.Id = DateTime.Now.Ticks;

                    be.DrawFirst();
                    InkElement.Children.Add(be);
                    be.Zindex = GetZindex();
                    be.SetValue(Panel.ZIndexProperty, be.Zindex);
                    be.Margin = new Thickness(be.MoveX, be.MoveY, this.ActualWidth - be.Width - be.MoveX, this.ActualHeight - be.Height - be.MoveY);
                    List<BaseElement> bes = new List<BaseElement>() { be };
                    HistoryAdd ha = new HistoryAdd(bes);
                    ha.CommandID = DateTime.Now.Ticks;
                    undoManager.AddHistory(ha);
                }
                else if (type == typeof(PreviewWare))
                {
                    // As with the dash pen, a wave stroke needs more than two raw points to become
                    // an element.
                    if (points.Count > 2)
                    {


                        BaseElement be = new WareElement(
                               WinBoardPara.PenWareThickness,
                               WinBoardPara.PenWareColor,
                               listp,
                              "");
                        be.Id = DateTime.Now.Ticks;
                        be.DrawFirst();
                        InkElement.Children.Add(be);
                        be.Zindex = GetZindex();
                        be.SetValue(Panel.ZIndexProperty, be.Zindex);
                        be.Margin = new Thickness(be.MoveX, be.MoveY, this.ActualWidth - be.Width - be.MoveX, this.ActualHeight - be.Height - be.MoveY);
                        List<BaseElement> bes = new List<BaseElement>() { be };
                        HistoryAdd ha = new HistoryAdd(bes);
                        ha.CommandID = DateTime.Now.Ticks;
                        undoManager.AddHistory(ha);
                    }
                }

                // Runs for every type, including ones no branch handled, so the next stroke from
                // this device starts without old points. An exception earlier in the method skips
                // this line and leaves the entry in place.
                PreRenderCanvas.LastStroke.Remove(PreRenderCanvas.curDevice);
            }
            catch (Exception ex)
            {
                // Errors are printed and logged, not rethrown.
                Debug.Print(ex.Message + ex.StackTrace);
                LogHelper.WriteLog(ex.Message + ex.StackTrace);
            }
        }


        /// <summary>
        /// Asks the panel for the next index when it implements IDesignerCanvas. Otherwise every
        /// element gets 1, and WPF then stacks equal Z-index children in the order they were added.
        /// </summary>
        public int GetZindex()
        {
            var canvas = InkElement as Cynebex.Resource.Resources.Controls.IDesignerCanvas;
            if (canvas != null)
            {
                return canvas.CanvasIndex();
            }
            return 1;
        }

        /// <summary>
        /// Registers aniboard with ScrumblesHelper once this canvas has loaded.
        /// </summary>
        private void Canvas_Loaded(object sender, RoutedEventArgs e)
        {
            ScrumblesHelper.AddCanvas(aniboard);
        }
        #region 添加图形文字等
        /// <summary>
        /// 添加文字
        /// </summary>
        /// <param name="rec"></param>
        /// <param name="str"></param>
        public TextElement AddText(Rect rec, string str)
        {
            // Text color is built from three byte components in the current configuration; font
            // size and family come from the same object.
            TextElement tbe = new TextElement(
                  Color.FromRgb(AppConfigHelper.curCfg.DefaultFontColorRed, AppConfigHelper.curCfg.DefaultFontColorGreen, AppConfigHelper.curCfg.DefaultFontColorBlue),
                                        str,
                                        AppConfigHelper.curCfg.FontSize,
                                        AppConfigHelper.curCfg.FontFamily,
                                        "", 0, 0)
            {
                Id = DateTime.Now.Ticks,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top
            };
            tbe.DrawFirst();
            // Position is assigned after DrawFirst, and the margin below is derived from it
            // together with the drawn size.
            tbe.MoveX = rec.Left;
            tbe.MoveY = rec.Top;
            InkElement.Children.Add(tbe);
            tbe.Zindex = GetZindex();
            tbe.SetValue(Panel.ZIndexProperty, tbe.Zindex);
            tbe.Margin = new Thickness(tbe.MoveX, tbe.MoveY, this.ActualWidth - tbe.MoveX - tbe.Width, this.ActualHeight - tbe.MoveY - tbe.Height);
            // The element is returned so the caller can work on it further; it is already on the
            // panel and in history.
            undoManager.AddHistory(new HistoryAdd(tbe) { CommandID = tbe.Id });
            return tbe;
        }
        /// <summary>
        /// 添加圆形
        /// </summary>
        /// <param name="rect"></param>
        public void AddEllipse(Rect rect)
        {
            try
            {
                // The element's size comes from the rect, and it is placed at rect's top-left
                // after drawing. An exception is only written to the console, and if it comes
                // after the Add the element stays on the panel without a history entry.
                EllipseElement ele = new EllipseElement(rect.Width, rect.Height, rect.Width, rect.Height, WinBoardPara.GraphicalThickness, WinBoardPara.GraphicalColor, false, "");

                ele.DrawFirst();
                ele.MoveX = rect.Left;
                ele.MoveY = rect.Top;
                ele.Id = DateTime.Now.Ticks;
                InkElement.Children.Add(ele);
                ele.Zindex = GetZindex();
                ele.SetValue(Panel.ZIndexProperty, ele.Zindex);
                ele.Margin = new Thickness(ele.MoveX, ele.MoveY, this.ActualWidth - ele.MoveX - ele.Width, this.ActualHeight - ele.MoveY - ele.Height);
                undoManager.AddHistory(new HistoryAdd(ele) { CommandID = ele.Id });
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        /// <summary>
        /// 添加矩形
        /// </summary>
        /// <param name="rect"></param>
        public void AddRectTangle(Rect rect)
        {
            try
            {
                // Same placement and history steps as AddEllipse, applied to a rectangle of rect's
                // size.
                RectangleElement ele = new RectangleElement(rect.Width, rect.Height, WinBoardPara.GraphicalThickness,
                    WinBoardPara.GraphicalColor, false, "", "");

                ele.DrawFirst();
                ele.MoveX = rect.Left;
                ele.MoveY = rect.Top;
                ele.Id = DateTime.Now.Ticks;
                InkElement.Children.Add(ele);
                ele.Zindex = GetZindex();
                ele.SetValue(Panel.ZIndexProperty, ele.Zindex);
                ele.Margin = new Thickness(ele.MoveX, ele.MoveY, this.ActualWidth - ele.MoveX - ele.Width, this.ActualHeight - ele.MoveY - ele.Height);
                undoManager.AddHistory(new HistoryAdd(ele) { CommandID = ele.Id });
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        /// <summary>
        /// 添加自定义图形
        /// </summary>
        /// <param name="rect"></param>
        public void AddCustomGraphical(Rect rect, List<Point> lp)
        {
            try
            {
                // Copying into a new list means later changes to the caller's list do not reach
                // the element.
                var points = new List<Point>();
                foreach (Point i in lp)
                {
                    points.Add(new Point(i.X, i.Y));
                }
                // Unlike the ellipse and the rectangle, this element's MoveX and MoveY are not
                // taken from rect, so its position comes from whatever the element sets while
                // drawing.
                CustomGpaElement Graphical = new CustomGpaElement(rect.Width, rect.Height, WinBoardPara.GraphicalThickness,
                    WinBoardPara.GraphicalColor, points, "");
                Graphical.DrawFirst();
                Graphical.Id = DateTime.Now.Ticks;
                InkElement.Children.Add(Graphical);
                Graphical.Zindex = GetZindex();
                Graphical.SetValue(Panel.ZIndexProperty, Graphical.Zindex);
                Graphical.Margin = new Thickness(Graphical.MoveX, Graphical.MoveY, this.ActualWidth - Graphical.MoveX - Graphical.Width, this.ActualHeight - Graphical.MoveY - Graphical.Height);
                undoManager.AddHistory(new HistoryAdd(Graphical) { CommandID = Graphical.Id });
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        /// <summary>
        /// 添加公式
        /// </summary>
        /// <param name="str"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        public void AddFomule(string str, double left, double top)
        {
            try
            {
                // The MathML is converted to LaTeX and every '$' is stripped before parsing. A
                // null parse result shows the localized "FomulerWrong" message and adds nothing.
                var s = XMLUtil.MathMlToLatex(str);
                var s1 = s.Replace("$", "");
                var t = GetMathImg.ParseFormula(s1);
                if (t == null)
                {
                    MessageBox.Show(this.FindResource("FomulerWrong") as string);
                    return;
                }

                // The formula is rendered in display style at scale 100 only to measure it; that
                // render size becomes the element's width and height.
                var r = t.GetRenderer(WpfMath.TexStyle.Display, 100);

                // The element keeps the original MathML string, not the LaTeX, and uses the line
                // pen's color.
                FomuleElement Fomule = new FomuleElement(r.RenderSize.Width, r.RenderSize.Height, WinBoardPara.PenLineColor, str, "", 0)
                {
                    MoveX = left,
                    MoveY = top,
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Top
                };
                Fomule.DrawFirst();
                Fomule.Id = DateTime.Now.Ticks;
                InkElement.Children.Add(Fomule);
                Fomule.Zindex = GetZindex();
                Fomule.SetValue(Panel.ZIndexProperty, Fomule.Zindex);
                Fomule.Margin = new Thickness(Fomule.MoveX, Fomule.MoveY, this.ActualWidth - Fomule.MoveX - Fomule.Width, this.ActualHeight - Fomule.MoveY - Fomule.Height);

                undoManager.AddHistory(new HistoryAdd(Fomule) { CommandID = Fomule.Id });
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

        }
        #endregion
        #region 漫游
        /// <summary>
        /// Pans the board by setting InkElement's Canvas.Left/Top from a position scaled by v = 384
        /// / panel width. With a panel 3840 wide, v is 0.1, so inputs (20,10) give offsets
        /// (-200,-100). A zero panel width makes v infinite and both offsets 0.
        /// </summary>
        public void MoveBoard(double _newLeft, double _newTop)
        {
            double v = 384 / InkElement.ActualWidth;
            var newLeft = 0 - _newLeft / v;
            var newTop = 0 - _newTop / v;
            // A positive offset would show empty space at the left or top; it is logged and
            // clamped to 0.
            if (newLeft > 0)
            {
                LogHelper.WriteLog("漫游错误：" + newLeft.ToString() + "   val:" + v.ToString());
                newLeft = 0;
            }

            if (newTop > 0)
            {
                LogHelper.WriteLog("漫游错误：" + newTop.ToString() + "   val:" + v.ToString());
                newTop = 0;
            }
            if (newLeft == double.NaN)
            {
                LogHelper.WriteLog("漫游错误：" + newLeft.ToString() + "   val:" + v.ToString());
                newLeft = 0;
            }
            if (newTop == double.NaN)
            {
                LogHelper.WriteLog("漫游错误：" + newTop.ToString() + "   val:" + v.ToString());
                newTop = 0;
            }
            // Stops the panel's far edge from coming inside the window. With a panel 3840 wide, a
            // window 1920 wide and newLeft -2500, the edge would sit at 1340, so newLeft becomes
            // -1920.
            if (InkElement.ActualWidth + newLeft < this.ActualWidth)
            {
                newLeft = this.ActualWidth - InkElement.ActualWidth;
            }
            if (InkElement.ActualHeight + newTop < this.ActualHeight)
            {
                newTop = this.ActualHeight - InkElement.ActualHeight;
            }



            // Left and Top read these back, so strokes committed after a pan are converted with
            // the new offsets.
            InkElement.SetValue(Canvas.LeftProperty, newLeft);
            InkElement.SetValue(Canvas.TopProperty, newTop);
        }
        #endregion

        /// <summary>
        /// Sets the shared moving flag and disables the pre-render canvas. A disabled WPF element
        /// receives no mouse input, so a tool drag does not also start a stroke.
        /// </summary>
        private void StartMoveElement()
        {
            WinBoardPara.MoveElemnt = true;
            PreRenderCanvas.IsEnabled = false;
        }

        /// <summary>
        /// Undoes StartMoveElement; Grid_MouseUp calls it after every handled release, and
        /// Grid_MouseDown calls it for presses that hit no tool.
        /// </summary>
        private void StopMoveElement()
        {
            WinBoardPara.MoveElemnt = false;
            PreRenderCanvas.IsEnabled = true;
        }


        /// <summary>
        /// 鼠标按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Same grandparent lookup as MathEvent. While that grid has two children the press is
            // ignored and is not marked handled.
            var main = ((Parent as Grid).Parent as RalnebexInkCanvas).Parent as Grid;
                if (main.Children.Count == 2) return;
            // Exact type comparison on e.Source, so a subclass of a tool falls into the final
            // else.
            if (e.Source.GetType() == typeof(ControlTool))
            {
                StartMoveElement();
                // The press position in GridMain coordinates is the baseline for the first drag
                // step.
                curtainlastX = e.GetPosition(GridMain).X;
                curtainlastY = e.GetPosition(GridMain).Y;
                StrangerRuler = (ControlTool)e.Source;

                protractor = null;
                compasses = null;
                CurrentElement = null;
                // Brings the pressed tool to Z-index 1000 and drops the other tools to 1.
                RefreshZindex(StrangerRuler);
                Point p = e.GetPosition(StrangerRuler);
                // Hit zones use the ruler's own coordinates. The top 25 units draw along the edge.
                // In the band y 50 to 80, x from width-120 to width-90 rotates and x from width-80
                // to width-50 resizes; anything else moves. On a ruler 600 wide, a press at
                // (500,60) falls in 480 to 510, so it rotates.
                if (p.Y <= 25)
                {
                    MouseOpration = MouseOpration.Draw;
                    // The preview line starts with zero length at the press position; mouse moves
                    // stretch X2.
                    StrangerRuler.PreviewLine.Visibility = Visibility.Visible;
                    StrangerRuler.PreviewLine.X1 = p.X;
                    StrangerRuler.PreviewLine.X2 = p.X;
                    StrangerRuler.PreviewLine.Stroke = new SolidColorBrush(WinBoardPara.GraphicalColor);
                    StrangerRuler.PreviewLine.StrokeThickness = WinBoardPara.GraphicalThickness;
                }
                else if (p.Y <= 80 && p.Y >= 50 && p.X <= StrangerRuler.ActualWidth - 90 && p.X >= StrangerRuler.ActualWidth - 120)
                {
                    MouseOpration = MouseOpration.Remote;
                }
                else if (p.Y <= 80 && p.Y >= 50 && p.X <= StrangerRuler.ActualWidth - 50 && p.X >= StrangerRuler.ActualWidth - 80)
                {
                    MouseOpration = MouseOpration.Right;
                }
                else
                {
                    MouseOpration = MouseOpration.Move;
                }
            }
            else if (e.Source.GetType() == typeof(Protractor))
            {
                StartMoveElement();
                StrangerRuler = null;
                compasses = null;
                CurrentElement = null;
                curtainlastX = e.GetPosition(GridMain).X;
                curtainlastY = e.GetPosition(GridMain).Y;
                protractor = (Protractor)e.Source;
                RefreshZindex(protractor);
                var p = e.GetPosition(protractor);
                // The rotate area is checked first, a 26-unit square measured in from the
                // bottom-right corner. Next come 24-unit squares centred on the red and blue
                // handles, and any other point moves the protractor.
                if (p.X <= protractor.ActualWidth - 95 && p.X >= protractor.ActualWidth - 121 && p.Y <= protractor.ActualHeight - 70 && p.Y >= protractor.ActualHeight - 96)
                {
                    MouseOpration = MouseOpration.Remote;
                }
                else if (p.X >= protractor.RedPoint.X - 12 && p.X <= protractor.RedPoint.X + 12 && p.Y >= protractor.RedPoint.Y - 12 && p.Y <= protractor.RedPoint.Y + 12)
                {
                    MouseOpration = MouseOpration.RedPoint;
                }
                else if (p.X >= protractor.BluePoint.X - 12 && p.X <= protractor.BluePoint.X + 12 && p.Y >= protractor.BluePoint.Y - 12 && p.Y <= protractor.BluePoint.Y + 12)
                {
                    MouseOpration = MouseOpration.BluePoint;
                }
                else
                {
                    MouseOpration = MouseOpration.Move;
                }
            }
            else if (e.Source.GetType() == typeof(Compasses))
            {
                // The compass does not set MouseOpration. Grid_MouseMove switches on
                // compasses.MousedownState instead.
                StartMoveElement();
                curtainlastX = e.GetPosition(GridMain).X;
                curtainlastY = e.GetPosition(GridMain).Y;
                compasses = (Compasses)e.Source;
                StrangerRuler = null;
                protractor = null;
                CurrentElement = null;
                RefreshZindex(compasses);
                // Places the arc's start point so the compass pivot maps to (r, r), the centre of
                // the circle element. With LeftCent at (100,100) and r 50, a rotated point
                // (150,100) becomes (100,50), r to the right of the local centre (50,50).
                oRiStartP = MyMath.PointRotate(compasses.LeftCent, compasses.RightPoint, compasses.RotateAngle);
                var r = MyMath.GetPointsLenth(compasses.LeftCent, compasses.RightPoint);
                oRiStartP.X += r;
                oRiStartP.Y += r;
                oRiStartP.X -= compasses.LeftCent.X;
                oRiStartP.Y -= compasses.LeftCent.Y;
            }
            else
            {
                // A press on anything that is not a tool re-enables the pre-render canvas and
                // leaves the tool fields unchanged.
                StopMoveElement();
            }
            // Marked handled so elements further along the route do not also react to a press that
            // reached this handler.
            e.Handled = true;
        }

        /// <summary>
        /// 无预览模式下鼠标移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            // Ignored while the grandparent grid has two children, and not marked handled in that
            // case.
            var main = ((Parent as Grid).Parent as RalnebexInkCanvas).Parent as Grid;
                if (main.Children.Count == 2) return;
            // Only left-button drags act. The ruler is tested first, then the protractor, then the
            // compass.
            if (e.LeftButton == MouseButtonState.Pressed && StrangerRuler != null)
            {
                double nowx = e.GetPosition(GridMain).X;
                double nowy = e.GetPosition(GridMain).Y;
                switch (MouseOpration)
                {
                    case MouseOpration.Move:
                        {
                            // Moving shifts the left and top margins by the pointer delta and
                            // recomputes right and bottom from the tool's size. A drag of (+10,-5)
                            // on a margin of (300,200) gives (310,195).
                            double left = StrangerRuler.Margin.Left + nowx - curtainlastX;
                            double top = StrangerRuler.Margin.Top + nowy - curtainlastY;
                            double right = GridMain.ActualWidth - (left + StrangerRuler.ActualWidth);
                            double bottom = GridMain.ActualHeight - (top + StrangerRuler.ActualHeight);
                            StrangerRuler.Margin = new Thickness(left, top, right, bottom);
                            break;
                        }
                    case MouseOpration.Right:
                        {
                            // Resizing projects the pointer delta onto the ruler's direction. At
                            // 30 degrees an x delta of 10 adds 10 / cos 30 ≈ 11.5. Between 135 and
                            // 225 degrees the cosine is negative, so moving right shortens the
                            // ruler. Exactly 0, 90, 180 and 270 use the plain x or y delta. All
                            // other angles divide the y delta by the sine.
                            double width = 0;
                            if ((0 < StrangerRuler.Angle && 45 >= StrangerRuler.Angle) ||
                               (315 < StrangerRuler.Angle && 360 > StrangerRuler.Angle) ||
                               (135 < StrangerRuler.Angle && 180 > StrangerRuler.Angle) ||
                               (180 < StrangerRuler.Angle && 225 > StrangerRuler.Angle))
                            {
                                width = StrangerRuler.ActualWidth + (nowx - curtainlastX) / Math.Cos(Math.Abs(StrangerRuler.Angle) * Math.PI / 180);
                            }
                            else if (StrangerRuler.Angle == 0)
                            {
                                width = StrangerRuler.ActualWidth + (nowx - curtainlastX);
                            }
                            else if (StrangerRuler.Angle == 90)
                            {
                                width = StrangerRuler.ActualWidth + (nowy - curtainlastY);
                            }
                            else if (StrangerRuler.Angle == 180)
                            {
                                width = StrangerRuler.ActualWidth - (nowx - curtainlastX);
                            }
                            else if (StrangerRuler.Angle == 270)
                            {
                                width = StrangerRuler.ActualWidth - (nowy - curtainlastY);
                            }
                            else
                            {
                                width = StrangerRuler.ActualWidth + (nowy - curtainlastY) / Math.Sin(Math.Abs(StrangerRuler.Angle) * Math.PI / 180);
                            }
                            StrangerRuler.ToolWidth = width;
                            // The baseline is updated here and again after the switch; both writes
                            // store the same values.
                            curtainlastX = nowx;
                            curtainlastY = nowy;
                            var left = StrangerRuler.Margin.Left;
                            var top = StrangerRuler.Margin.Top;
                            var right = GridMain.ActualWidth - (StrangerRuler.Margin.Left + StrangerRuler.ActualWidth);
                            var bottom = GridMain.ActualHeight - (StrangerRuler.Margin.Top + StrangerRuler.ActualHeight);
                            StrangerRuler.Margin = new Thickness(left, top, right, bottom);
                            break;
                        }
                    case MouseOpration.Remote:
                        {
                            // The rotation angle is measured at the ruler's edge point, 25 units
                            // below its top-left corner. It is the angle between where the press
                            // landed on the ruler and the current pointer. Negative results are
                            // moved into 0 to 360 and truncated to a whole degree, so -30.4
                            // becomes 329.
                            Point pt = new Point(StrangerRuler.Margin.Left, StrangerRuler.Margin.Top + 25);  //矩形左上角点
                            Point start = new Point(StrangerRuler.Margin.Left + StrangerRuler.MousedownPoint.X, StrangerRuler.Margin.Top + StrangerRuler.MousedownPoint.Y); //鼠标移动前点
                            Point end = new Point(nowx, nowy);  //鼠标移动后点
                            double angle = MyMath.GetAngle(pt, start, end);
                            if (angle < 0) angle += 360;
                            StrangerRuler.Angle = (int)angle;
                            break;
                        }
                    case MouseOpration.Draw:
                        {
                            // The preview end follows the pointer along the ruler; negative x is
                            // ignored, so the line never reaches behind the ruler's start.
                            var p = e.GetPosition(StrangerRuler);
                            Debug.Print(p.X + " " + p.Y);
                            if (p.X >= 0) StrangerRuler.PreviewLine.X2 = p.X;
                            break;
                        }
                }

                // Ruler drags share this single baseline update at the end of each step.
                curtainlastX = nowx;
                curtainlastY = nowy;
            }
            else if (e.LeftButton == MouseButtonState.Pressed && protractor != null)
            {
                double x = e.GetPosition(GridMain).X;
                double y = e.GetPosition(GridMain).Y;
                switch (MouseOpration)
                {
                    case MouseOpration.Move:
                        {
                            // Same margin shift as the ruler's move, with the baseline updated
                            // inside the case.
                            double left = protractor.Margin.Left + x - curtainlastX;
                            double top = protractor.Margin.Top + y - curtainlastY;
                            double right = GridMain.ActualWidth - (left + protractor.ActualWidth);
                            double bottom = GridMain.ActualHeight - (top + protractor.ActualHeight);
                            protractor.Margin = new Thickness(left, top, right, bottom);
                            curtainlastX = x;
                            curtainlastY = y;
                            break;
                        }
                    case MouseOpration.RedPoint:
                        {
                            // Handle positions are passed in the protractor's own coordinates.
                            double x1 = e.GetPosition(protractor).X;
                            double y1 = e.GetPosition(protractor).Y;
                            protractor.RedMovePoint(x1, y1);
                            break;
                        }
                    case MouseOpration.BluePoint:
                        {
                            double x1 = e.GetPosition(protractor).X;
                            double y1 = e.GetPosition(protractor).Y;
                            protractor.BlueMovePoint(x1, y1);
                            break;
                        }
                    case MouseOpration.Remote:
                        {

                            // The protractor rotates about its margin plus (300,300). Each step's
                            // angle is wrapped into -180 to 180 so crossing the seam does not
                            // jump: a raw 350 becomes -10. The step is then added to RotateAngle.
                            Point start = new Point(curtainlastX, curtainlastY);  //鼠标移动前点
                            Point end = new Point(x, y);  //鼠标移动后点
                            Point pt = new Point(300 + protractor.Margin.Left, 300 + protractor.Margin.Top);

                            double angle = MyMath.GetAngle(pt, start, end);
                            if (Math.Abs(angle) > 180)
                            {
                                angle = angle > 0 ? angle - 360 : angle + 360;
                            }
                            protractor.RotateAngle = (protractor.RotateAngle + angle);
                            curtainlastX = x;
                            curtainlastY = y;
                            break;
                        }
                    case MouseOpration.Draw:
                        break;
                }
            }
            else if (e.LeftButton == MouseButtonState.Pressed && compasses != null)
            {
                double x = e.GetPosition(GridMain).X;
                double y = e.GetPosition(GridMain).Y;
                // States in this switch: 0 moves the compass, 1 and 2 move the left and right
                // points, 3 rotates and draws a circle, 4 rotates without drawing.
                switch (compasses.MousedownState)
                {
                    case 0:
                        {
                            double left = compasses.Margin.Left + x - curtainlastX;
                            double top = compasses.Margin.Top + y - curtainlastY;
                            double right = GridMain.ActualWidth - (left + compasses.ActualWidth);
                            double bottom = GridMain.ActualHeight - (top + compasses.ActualHeight);
                            compasses.Margin = new Thickness(left, top, right, bottom);
                            curtainlastX = x;
                            curtainlastY = y;
                            break;
                        }
                    case 1:
                        {
                            double x1 = e.GetPosition(compasses).X;
                            double y1 = e.GetPosition(compasses).Y;
                            compasses.LeftMovePoint(x1, y1);
                            break;
                        }
                    case 2:
                        {
                            double x1 = e.GetPosition(compasses).X;
                            double y1 = e.GetPosition(compasses).Y;
                            compasses.RightMovePoint(x1, y1);
                            break;
                        }
                    case 3:
                        {
                            Point start = new Point(curtainlastX, curtainlastY);  //鼠标移动前点
                            Point end = new Point(x, y);  //鼠标移动后点
                            // The pivot is the compass's left centre expressed in GridMain
                            // coordinates.
                            Point pt = new Point(compasses.LeftCent.X + compasses.Margin.Left, compasses.LeftCent.Y + compasses.Margin.Top);
                            var angle = MyMath.GetAngle(pt, start, end);
                            if (Math.Abs(angle) > 180)
                            {
                                angle = angle > 0 ? angle - 360 : angle + 360;
                            }
                            compasses.RotateAngle = (compasses.RotateAngle + angle);
                            // The signed step is added both to the compass rotation and to the
                            // circle's sweep, so turning back shrinks the arc.
                            compassCircleAngle += angle;
                            // The end point is placed the same way as the start point in
                            // Grid_MouseDown, with the pivot at the local centre (r, r).
                            double r = MyMath.GetPointsLenth(compasses.LeftCent, compasses.RightPoint);
                            Point p = MyMath.PointRotate(compasses.LeftCent, compasses.RightPoint, compasses.RotateAngle);
                            Point cent = new Point(r, r);
                            p.X += r;
                            p.Y += r;
                            p.X -= compasses.LeftCent.X;
                            p.Y -= compasses.LeftCent.Y;
                            curtainlastX = x;
                            curtainlastY = y;
                            // Top-left of the circle's box in GridMain coordinates, pulled back by
                            // half the stroke so the stroke fits inside. With margin left 200,
                            // LeftCent.X 100, r 50 and thickness 4, this gives 248.
                            var left = compasses.Margin.Left + compasses.LeftCent.X - r - WinBoardPara.GraphicalThickness / 2;
                            var top = compasses.Margin.Top + compasses.LeftCent.Y - r - WinBoardPara.GraphicalThickness / 2;
                            // The first rotate step creates the circle, and later steps redraw the
                            // same element; a non-circle CurrentElement is left untouched.
                            if (CurrentElement == null)
                            {
                                AddCicle(oRiStartP, cent, p, r, compassCircleAngle, left, top);
                            }
                            else
                            {
                                if (CurrentElement.GetType() == typeof(CircleElement))
                                {
                                    var t = ((CircleElement)CurrentElement);
                                    t.StartPoint = oRiStartP;
                                    t.EndPoint = p;
                                    t.CenterPoint = cent;
                                    t.CirecleAngle = compassCircleAngle;
                                    t.DrawCicle();

                                }
                            }
                            break;
                        }
                    case 4:
                        {
                            Point start = new Point(curtainlastX, curtainlastY);  //鼠标移动前点
                            Point end = new Point(x, y);  //鼠标移动后点
                            Point pt = new Point(compasses.LeftCent.X + compasses.Margin.Left, compasses.LeftCent.Y + compasses.Margin.Top);
                            var angle = MyMath.GetAngle(pt, start, end);
                            if (Math.Abs(angle) > 180)
                            {
                                angle = angle > 0 ? angle - 360 : angle + 360;
                            }
                            compasses.RotateAngle = (compasses.RotateAngle + angle);
                            curtainlastX = x;
                            curtainlastY = y;
                            break;
                        }
                }
            }
            e.Handled = true;
        }

        private void Grid_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // While the grandparent grid has two children, the mode is reset and the method
                // returns. StopMoveElement is then not called and the event is not marked handled.
                var main = ((Parent as Grid).Parent as RalnebexInkCanvas).Parent as Grid;
                if (main.Children.Count == 2)
                {
                    MouseOpration = MouseOpration.None;
                    return;
                }
                // Commit failures are only printed to debug output; the pre-render canvas is
                // re-enabled and the mode reset either way.
                MouseUpFun(e.GetPosition(GridMain));

            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message + ex.StackTrace);
            }
            StopMoveElement();
            MouseOpration = MouseOpration.None;
            e.Handled = true;
        }
        /// <summary>
        /// 在预览模式下鼠标弹起 
        /// </summary>
        /// <param name="p">鼠标弹起坐标</param>
        private void MouseUpFun(Point p)
        {

            // Only a ruler drag in Draw mode creates a line. Moving, resizing and rotating the
            // ruler commit nothing beyond their last step.
            if (StrangerRuler != null)
            { if (MouseOpration == MouseOpration.Draw)
                {
                    Point start = new Point();
                    Point end = new Point();

                    // At 0 degrees the line runs along the edge 25 units below the ruler's top,
                    // moved up half a stroke. With margin (300,200), X1 10, X2 210, thickness 4
                    // and no pan, start is (310,223) and end is (510,223).
                    if (StrangerRuler.Angle == 0)
                    {
                        start.X = StrangerRuler.PreviewLine.X1 + StrangerRuler.Margin.Left - Left;
                        start.Y = StrangerRuler.Margin.Top + 25 - WinBoardPara.GraphicalThickness / 2 - Top;
                        end.X = StrangerRuler.PreviewLine.X2 + StrangerRuler.Margin.Left - Left;
                        end.Y = StrangerRuler.Margin.Top + 25 - WinBoardPara.GraphicalThickness / 2 - Top;
                    }
                    else if (StrangerRuler.Angle == 180)
                    {
                        // At 180 degrees the ruler extends leftward, so the x offsets are negated
                        // and the half stroke moves the line down instead of up.
                        start.X = -StrangerRuler.PreviewLine.X1 + StrangerRuler.Margin.Left - Left;
                        start.Y = StrangerRuler.Margin.Top + 25 + WinBoardPara.GraphicalThickness / 2 - Top;
                        end.X = -StrangerRuler.PreviewLine.X2 + StrangerRuler.Margin.Left - Left;
                        end.Y = StrangerRuler.Margin.Top + 25 + WinBoardPara.GraphicalThickness / 2 - Top;
                    }
                    else if (StrangerRuler.Angle == 90)
                    {
                        // At 90 degrees the preview offsets become vertical, and x is the ruler's
                        // left margin moved right by half a stroke.
                        start.Y = StrangerRuler.PreviewLine.X1 + StrangerRuler.Margin.Top - Top + 25;
                        start.X = StrangerRuler.Margin.Left + WinBoardPara.GraphicalThickness / 2 - Left;
                        end.Y = StrangerRuler.PreviewLine.X2 + StrangerRuler.Margin.Top - Top + 25;
                        end.X = StrangerRuler.Margin.Left + WinBoardPara.GraphicalThickness / 2 - Left;
                    }
                    else if (StrangerRuler.Angle == 270)
                    {
                        // At 270 degrees X2 is used for the start and X1 for the end, both
                        // negated, and the half stroke moves x to the left.
                        start.Y = -StrangerRuler.PreviewLine.X2 + StrangerRuler.Margin.Top - Top + 25;
                        start.X = StrangerRuler.Margin.Left - WinBoardPara.GraphicalThickness / 2 - Left;
                        end.Y = -StrangerRuler.PreviewLine.X1 + StrangerRuler.Margin.Top - Top + 25;
                        end.X = StrangerRuler.Margin.Left - WinBoardPara.GraphicalThickness / 2 - Left;
                    }
                    else
                    {
                        // Any other angle rotates each preview offset by the angle and adds an
                        // edge point moved perpendicular to the ruler by half the stroke.
                        // Subtracting Left and Top then gives InkElement coordinates.
                        double a = StrangerRuler.Angle * Math.PI / 180;
                        var t = WinBoardPara.GraphicalThickness / 2;
                        Point offset = new Point(StrangerRuler.Margin.Left + t * Math.Sin(a), StrangerRuler.Margin.Top + 25 - t * Math.Cos(a));
                        start.X = StrangerRuler.PreviewLine.X1 * Math.Cos(a) + offset.X-Left;
                        start.Y = StrangerRuler.PreviewLine.X1 * Math.Sin(a) + offset.Y-Top;
                        end.X = StrangerRuler.PreviewLine.X2 * Math.Cos(a) + offset.X-Left;
                        end.Y = StrangerRuler.PreviewLine.X2 * Math.Sin(a) + offset.Y-Top;
                    }
                    // The segment is committed with its own history entry, and the preview line is
                    // hidden.
                    AddLineSegment(start, end);
                    StrangerRuler.PreviewLine.Visibility = Visibility.Collapsed;
                }
            }
            else if (compasses != null && (compasses.MousedownState == 3 || compasses.MousedownState == 1))
            {
                // Only compass releases in state 3 (drawing) or 1 (moving the left point) reach
                // this block.
                if (compasses != null)
                {
                    if (CurrentElement != null && CurrentElement.GetType() == typeof(CircleElement))
                    {
                        // The sweep is capped at 360, and exactly 359 also counts as 360. A sweep
                        // under one degree truncates to 0; that circle is removed from the panel
                        // and never enters history.
                        var t = ((CircleElement)CurrentElement).CirecleAngle;
                        var angle = Math.Abs(t) > 360 ? 360 : Math.Abs(t) == 359 ? 360 : Math.Abs(t);

                        if ((int)angle != 0)
                        {
                            // The circle is recorded in history only here, on release, so one drag
                            // makes a single undo step however many updates it took.
                            undoManager.AddHistory(new HistoryAdd((CircleElement)CurrentElement));
                            ((CircleElement)CurrentElement).StartPoint = oRiStartP;
                        }
                        else
                        {
                            InkElement.Children.Remove(CurrentElement);
                        }
                        // Realigns the compass margin. LeftCent is rotated about the last pivot,
                        // then the last pivot is rotated back about that result. The margin shifts
                        // by the difference, right and bottom are fixed at -548, and the new
                        // LeftCent becomes the next pivot.
                        var curXYP = RotateAnglePoint2(compasses.RotateAngle);

                        var x = curXYP.X;
                        var y = curXYP.Y;
                        var pivotAfterRotation = RotateAnglePoint3(-compasses.RotateAngle, x, y);

                        compasses.Margin = new Thickness(compasses.Margin.Left + pivotAfterRotation.X - lasp.X,
                            compasses.Margin.Top + pivotAfterRotation.Y - lasp.Y,
                            -548,
                            -548);

                        lasp = compasses.LeftCent;
                    }
                    else
                    {

                        var curXYP = RotateAnglePoint2(compasses.RotateAngle);

                        var x = curXYP.X;
                        var y = curXYP.Y;
                        var pivotAfterRotation = RotateAnglePoint3(-compasses.RotateAngle, x, y);

                        // The rotation is captured before the margin changes and assigned again
                        // afterwards.
                        var a = compasses.RotateAngle;
                        compasses.Margin = new Thickness(compasses.Margin.Left + pivotAfterRotation.X - lasp.X,
                            compasses.Margin.Top + pivotAfterRotation.Y - lasp.Y,
                            -548,
                            -548);
                        compasses.RotateAngle = a;
                        lasp = compasses.LeftCent;
                    }
                }
                // The sweep restarts from zero for the next compass drag.
                compassCircleAngle = 0;
            }

            // Clearing every tool field means the next move does nothing until a new press picks a
            // tool; clearing CurrentElement makes the next compass drag create a new circle.
            MouseOpration = MouseOpration.None;
            compasses = null;
            protractor = null;
            StrangerRuler = null;
            CurrentElement = null;
        }

        /// <summary>
        /// Direct GridMain children of exact type Grid, RenderCanvas or Canvas keep their Z-index.
        /// Every other child is set to 1, except obj, which is set to 1000 so the pressed tool sits
        /// on top.
        /// </summary>
        public void RefreshZindex(UserControl obj)
        {

            foreach (var it in GridMain.Children)
            {
                if (it.GetType() == typeof(Grid))
                    continue;
                if (it.GetType() == typeof(RenderCanvas) || it.GetType() == typeof(Canvas))
                    continue;
                if (it == obj)
                {
                    ((UIElement)it).SetValue(Panel.ZIndexProperty, 1000);
                }
                else
                {
                    ((UIElement)it).SetValue(Panel.ZIndexProperty, 1);
                }
            }

        }
        /// <summary>
        /// Rotates the compass's left centre about lasp by the angle, in degrees as Matrix.RotateAt
        /// takes them. Requires compasses to be set.
        /// </summary>
        public Point RotateAnglePoint2(double angle)
        {

            Point pt1 = new Point(compasses.LeftCent.X, compasses.LeftCent.Y);
            Point centt;
            centt = new Point();
            Matrix mtx = Matrix.Identity;
            //将矩阵绕pt2旋转
            mtx.RotateAt(angle, lasp.X, lasp.Y);
            centt.X = (int)centt.X;
            centt.Y = (int)centt.Y;
            centt = pt1 * mtx;
            return centt;
        }
        /// <summary>
        /// Rotates lasp about (X, Y) by the angle in degrees; MouseUpFun passes the negated compass
        /// rotation to turn the pivot back.
        /// </summary>
        public Point RotateAnglePoint3(double angle, double X, double Y)
        {

            Point pt1 = new Point(lasp.X, lasp.Y);
            Point centt;
            centt = new Point();
            Matrix mtx = Matrix.Identity;
            //将矩阵绕pt2旋转
            mtx.RotateAt(angle, X, Y);
            centt.X = (int)centt.X;
            centt.Y = (int)centt.Y;
            centt = pt1 * mtx;
            return centt;
        }
        #region 画线段
        /// <summary>
        /// Commits one straight segment using the graphical pen settings. A TopMost segment gets
        /// Z-index int.MaxValue - 2, which places it above every index GetZindex hands out below
        /// that value.
        /// </summary>
        public void AddLineSegment(Point startPoint, Point endPoint)
        {
            LineSegmentElement lse = new LineSegmentElement(WinBoardPara.GraphicalThickness, WinBoardPara.GraphicalColor, startPoint, endPoint, "")
            {
                Id = DateTime.Now.Ticks
            };
            lse.Draw();

            InkElement.Children.Add(lse);
            if (lse.TopMost)
                lse.SetValue(Panel.ZIndexProperty, int.MaxValue - 2);
            else
                lse.SetValue(Panel.ZIndexProperty, GetZindex());
            lse.Margin = new Thickness(lse.MoveX, lse.MoveY, this.ActualWidth - lse.MoveX - lse.Width, this.ActualHeight - lse.MoveY - lse.Height);
            // The command id is a fresh clock read, not lse.Id.
            undoManager.AddHistory(new HistoryAdd(lse) { CommandID = DateTime.Now.Ticks });
        }
        /// <summary>
        /// 画圆
        /// </summary>
        /// <param name="startP"></param>
        /// <param name="center"></param>
        /// <param name="end"></param>
        /// <param name="r"></param>
        /// <param name="angle"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        private void AddCicle(Point startP, Point center, Point end, double r, double angle, double left, double top)
        {
            // Creates the compass circle without recording history; MouseUpFun records it on
            // release. The box is the diameter plus the stroke thickness: r 50 with thickness 4
            // gives 104. Position is moved from GridMain into InkElement coordinates by
            // subtracting Left and Top.
            CircleElement ele = new CircleElement(WinBoardPara.GraphicalThickness, WinBoardPara.GraphicalColor, startP, end,
              center, angle, "") { Id = DateTime.Now.Ticks };
            ele.CenterPoint = center;
            ele.MoveX = left - Left;
            ele.MoveY = top - Top;
            ele.Width = r * 2 + WinBoardPara.GraphicalThickness;
            ele.Height = r * 2 + WinBoardPara.GraphicalThickness;
            ele.Draw();
            InkElement.Children.Add(ele);
            ele.Zindex = GetZindex();
            ele.SetValue(Panel.ZIndexProperty, ele.Zindex);
            // NaN width or height is treated as 0 so the right and bottom margins stay finite.
            ele.Margin = new Thickness(ele.MoveX, ele.MoveY, this.ActualWidth - ele.MoveX - (double.IsNaN(ele.Width) ? 0 : ele.Width), this.ActualHeight - ele.MoveY - (double.IsNaN(ele.Height) ? 0 : ele.Height));
            CurrentElement = ele;
        }

        /// <summary>
        /// 画角
        /// </summary>
        /// <param name="s"></param>
        /// <param name="c"></param>
        /// <param name="e"></param>
        internal void AddAngle(System.Windows.Point s, System.Windows.Point c, System.Windows.Point e)
        {
            // Adds an angle mark from three points, s, c and e, and records it in history straight
            // away, with the element Id as the command id.
            AngleElement ele = new AngleElement(WinBoardPara.GraphicalThickness, WinBoardPara.GraphicalColor, s, c, e,
                 "")
            {
                Id = DateTime.Now.Ticks
            };
            ele.Draw();

            InkElement.Children.Add(ele);
            ele.Zindex = GetZindex();
            ele.SetValue(Panel.ZIndexProperty, ele.Zindex);
            ele.Margin = new Thickness(ele.MoveX, ele.MoveY, this.ActualWidth - ele.MoveX - ele.Width, this.ActualHeight - ele.MoveY - ele.Height);
            undoManager.AddHistory(new HistoryAdd(ele) { CommandID = ele.Id });
        }

        #endregion
    }
}
