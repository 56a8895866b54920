/*
 * Turns finished strokes from a pre-render canvas into board elements on a movable ink panel, and
 * records each change with an undo manager. When PreRenderCanvas raises its mouse-up event, the
 * handler reads the last preview stroke for the current input device and shifts its points by the
 * panel's Canvas offset. The stroke's exact type then decides whether elements are built, clipped
 * or removed. Each new element gets a z-order from GetZindex and a Margin computed from this
 * control's ActualWidth and ActualHeight before a HistoryAdd, HistoryChange or HistoryDelete is
 * recorded. MathEvent wires grid mouse handlers that drag, stretch and rotate a ruler, protractor
 * and compasses, and that draw line segments and arcs from them.
 */
using GalaSoft.MvvmLight.Messaging;
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.IWBStyles;
using Cynebex.Drawing.Common.Utility;
using Cynebex.Drawing.Controls.PaintControls.PenVisual;
using Cynebex.Drawing.Controls.SubjectTools;
using Cynebex.Drawing.Controls.UserControls;
using Cynebex.Resource.Resources.Controls;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Cynebex.Drawing
{
    /// <summary>
    /// WinWriteBoard.xaml 的交互逻辑
    /// </summary>
    public partial class WinWriteBoard : UserControl
    {

        /// <summary>
        /// Backing field for InkElement, the panel that every drawn, erased or added element is
        /// placed in or removed from.
        /// </summary>
        private Panel _InkElement;
        public Panel InkElement
        {
            get
            {
                return _InkElement;
            }
            set
            {
                _InkElement = value;
                // The undo manager is created here and bound to the new panel. Every add and erase
                // path calls AddHistory on it, so InkElement has to be set before any of them
                // runs. Assigning a different panel starts a new manager, and the old history is
                // no longer reachable through undoManager.
                undoManager = new Common.RedoUndoManager(value);
            }
        }

       
        /// <summary>
        /// The panel's Canvas.Top attached value, used to turn board coordinates into panel
        /// coordinates. When the panel has no Canvas.Top set, WPF returns NaN, and NaN then spreads
        /// into every point that subtracts it.
        /// </summary>
        public double Top
        {
            get
            {
                return Canvas.GetTop(InkElement);
            }
        }
        /// <summary>
        /// The panel's Canvas.Left attached value, used with Top; MoveBoard sets both values.
        /// </summary>
        public double Left
        {
            get
            {
                return Canvas.GetLeft(InkElement);
            }
        }
      
        
        /// <summary>
        /// Assigned in the InkElement setter; every recorded add, change and delete in this class
        /// goes through it.
        /// </summary>
        public RedoUndoManager undoManager;
        public bool isMin=false;
        private double lastMouseDownX;
        private double lastMouseDownY;

        private double OriLeft;
        private double OriTop;
        private HistoryRoam historyRoam;
        private int _maxZindex = -1;

        /// <summary>
        /// Ruler currently grabbed. Grid_MouseDown sets at most one of StrangerRuler, protractor
        /// and compasses and clears the others, so the move handler acts on a single tool.
        /// MouseUpFun clears all three.
        /// </summary>
        private ControlTool StrangerRuler;
        private Protractor protractor;
        private Compasses compasses;
        /// <summary>
        /// Arc being drawn with the compasses. AddCicle creates it on the first pencil-drag move,
        /// later moves redraw the same element, and MouseUpFun records it and clears the field.
        /// </summary>
        private BaseElement CurrentElement;
        /// <summary>
        /// Start point of the compasses arc, computed on mouse down in the arc's own box
        /// coordinates. In that box the pivot LeftCent sits at (r, r).
        /// </summary>
        private Point oRiStartP;
        /// <summary>
        /// Signed sweep in degrees added up over one pencil drag. MouseUpFun resets it to 0 after a
        /// drag in state 1 or 3.
        /// </summary>
        private double compassCircleAngle;

        public WinWriteBoard()
        {
            InitializeComponent();

            // In teaching mode the background becomes transparent. A transparent brush, unlike a
            // null one, still takes part in hit testing, so the control keeps receiving mouse
            // input.
            if (AppConfigHelper.Config.IsTeaching)
            {
                
                Background = Brushes.Transparent;
            }

        }

        /// <summary>
        /// The stroke-completion handler is subscribed when the canvas loads. The canvas is sized
        /// once, from this control's ActualWidth and ActualHeight at that moment.
        /// </summary>
        private void PreRenderCanvas_Loaded(object sender, RoutedEventArgs e)
        {
            PreRenderCanvas.MouseUpEventHandler += PreRenderCanvas_MouseUpEventHandler;
            PreRenderCanvas.Width = this.ActualWidth;
            PreRenderCanvas.Height = this.ActualHeight;
        }

        /// <summary>
        /// Only in page mode 1 are the Grid_MouseDown, Grid_MouseUp and Grid_MouseMove handlers
        /// attached to or detached from the outer grid. They are attached only while that grid has
        /// exactly two children. Each handler returns at once while the count is still two, so they
        /// act only after more children have been added.
        /// </summary>
        public void MathEvent(bool add = true)
        {

            // Walks three parents up to the outer grid. This throws if the control is not hosted
            // inside a Grid inside an RalnebexInkCanvas inside a Grid.
            Grid grid = ((this.Parent as Grid).Parent as RalnebexInkCanvas).Parent as Grid;
            // PageService.Mode is resolved at run time through dynamic. A DataContext without that
            // member throws a RuntimeBinderException here.
            dynamic gridContext = grid.DataContext;
            if (gridContext.PageService.Mode == 1)
            {
                if (add)
                {
                    // Event += adds another subscription on every call, so calls with add true and
                    // add false should be paired. Removing a handler that was never attached does
                    // nothing.
                    if (grid.Children.Count == 2)
                    {
                        grid.MouseDown += Grid_MouseDown;
                        grid.MouseUp += Grid_MouseUp;
                        grid.MouseMove += Grid_MouseMove;
                   }
                }
                else
                {
                    grid.MouseDown -= Grid_MouseDown;
                    grid.MouseUp -= Grid_MouseUp;
                    grid.MouseMove -= Grid_MouseMove;
                }

            }

        }

        private double curtainlastX;
        private double curtainlastY;



        /// <summary>
        /// 激光笔的橡皮擦
        /// </summary>
        /// <param name="inputDevice"></param>
        public void EraserInfraredEventHandler(InputDevice inputDevice)
        {
            // The infrared eraser's clip path is applied to each element its stroke touched, and
            // the result is recorded as one HistoryChange. An element whose SetClip returns true
            // stays on the panel with its margin reset. An element whose SetClip returns false is
            // removed from the panel. Any exception is logged and no history is added.
            try
            {
                // Returns early when there is no current device at all, or when the given device
                // has no recorded stroke. The second check looks up the passed device, not
                // curDevice.
                if (PreRenderCanvas.curDevice == null)
                { return; }
                if (!PreRenderCanvas.LastStroke.ContainsKey(inputDevice))
                { return; }

                PathGeometry pg = new PathGeometry();


                // The cast throws InvalidCastException if this device's stroke is another preview
                // type; the catch below logs it.
                InfraredPreviewPointEraser pdv = (InfraredPreviewPointEraser)PreRenderCanvas.LastStroke[inputDevice];
                pg = pdv.EraserPath;

                List<BaseElement> c_list = new List<BaseElement>();
                List<BaseElement> c_list_new = new List<BaseElement>();

                foreach (BaseElement element in pdv.EraserBEList)
                {
                    c_list.Add(element);
                }



                // The change entry is built from the touched elements before the loop, ahead of
                // any SetClip or removal.
                HistoryChange mt = new HistoryChange(c_list, HistoryChange.ChangeType.Change);
                foreach (BaseElement element in pdv.EraserBEList)
                {
                    // A kept element gets a margin of MoveX and MoveY with zero right and bottom,
                    // unlike new elements, whose right and bottom margins are computed from the
                    // board size.
                    if (element.SetClip(pg))
                    {
                        element.Margin = new Thickness(element.MoveX, element.MoveY, 0, 0);
                        c_list_new.Add(element);
                    }
                    else
                    {
                        InkElement.Children.Remove(element);
                        // The NoneElement keeps the removed element's Id. It holds the same
                        // position in the new list as that element holds in the old one, because
                        // both loops walk EraserBEList in the same order.
                        c_list_new.Add(new NoneElement() { Id = element.Id });
                    }


                }
                // The new list gets one entry per touched element, so nothing is recorded only
                // when the eraser touched no element.
                if (c_list_new.Count > 0)
                {
                    mt.NewState(c_list_new);
                    mt.CommandID = DateTime.Now.Ticks;
                    undoManager.AddHistory(mt);
                    mt = null;
                }






            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex.ToString());
            }
        }


        /// <summary>
        /// 系统绘图板绘制图形工作完成时触发的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PreRenderCanvas_MouseUpEventHandler(object sender, EventArgs e)
        {
            // Runs when the pre-render canvas finishes a stroke. It takes curDevice's last preview
            // stroke and branches on that stroke's exact runtime type, so a subclass of a listed
            // type matches no branch. The finally block clears InkElement.Clip on every exit. The
            // stroke is removed from LastStroke only when the try block reaches its end.
            try
            {

                // Returns when no stroke is pending; the finally block still runs after these
                // returns.
                if (PreRenderCanvas.curDevice == null)
                { return; }
                if (!PreRenderCanvas.LastStroke.ContainsKey(PreRenderCanvas.curDevice))
                { return; }

                List<Point> plist = PreRenderCanvas.LastStroke[PreRenderCanvas.curDevice].PointList;
                // An empty point list discards the stroke and also clears curDevice. No other
                // branch clears curDevice, so later mouse-ups return early until a device is set
                // again.
                if (plist.Count == 0)
                {
                    PreRenderCanvas.LastStroke.Remove(PreRenderCanvas.curDevice);
                    PreRenderCanvas.curDevice = null;
                    return;
                }
                //二次处理绘制出来的元素信息
                List<Point> points = new List<Point>();
                // Board points become panel points by subtracting the panel's Canvas offset. With
                // the panel at Left -200 and Top -100, the point (50, 40) becomes (250, 140).
                foreach (Point pos in plist)
                {
                    points.Add(new Point(pos.X - this.Left, pos.Y - this.Top));
                }
                BaseElement element = null;

                Type type = PreRenderCanvas.LastStroke[PreRenderCanvas.curDevice].GetType();
                // Area eraser: the clip rectangle spans the first and last points of the stroke.
                if (type == typeof(PreviewAreaEraser))
                {

                    //背景区域橡皮
                    Point startp = points[0];
                    Point endp = points.Last();
                    // startp is moved to the smaller X and the smaller Y, so it becomes the
                    // top-left corner. Width and height come from absolute differences. For a
                    // first point (300, 200) and a last point (100, 50), the rectangle is at (100,
                    // 50) with size 200 by 150.
                    if (startp.X > endp.X)
                    {
                        startp.X = endp.X;
                    }

                    if (startp.Y > endp.Y)
                    {
                        startp.Y = endp.Y;
                    }

                    endp.X = (startp.X > endp.X) ? startp.X : endp.X;
                    endp.Y = (startp.Y > endp.Y) ? startp.Y : endp.Y;
                    PathGeometry pg = new PathGeometry();
                    // Combining with an empty PathGeometry returns the rectangle as a
                    // PathGeometry, the type the clip step takes.
                    pg = Geometry.Combine(pg, (new RectangleGeometry(new Rect(startp.X, startp.Y, Math.Abs(points.Last().X - points[0].X), Math.Abs(points.Last().Y - points[0].Y)))), GeometryCombineMode.Union, null);





                    List<BaseElement> c_list = new List<BaseElement>();
                    List<BaseElement> c_list_new = new List<BaseElement>();

                    PreviewAreaEraser dv = (PreviewAreaEraser)PreRenderCanvas.LastStroke[PreRenderCanvas.curDevice];
                    foreach (BaseElement item in dv.EraserBEList)
                    {
                        c_list.Add(item);
                    }



                    // Same clip-and-record steps as the infrared eraser, using the rectangle as
                    // the clip path.
                    HistoryChange mt = new HistoryChange(c_list, HistoryChange.ChangeType.Change);
                    foreach (BaseElement item in dv.EraserBEList)
                    {
                        if (item.SetClip(pg))
                        {
                            item.Margin = new Thickness(item.MoveX, item.MoveY, 0, 0);
                            c_list_new.Add(item);
                        }
                        else
                        {
                            InkElement.Children.Remove(item);
                            c_list_new.Add(new NoneElement() { Id = item.Id });
                        }


                    }
                    if (c_list_new.Count > 0)
                    {
                        mt.NewState(c_list_new);
                        mt.CommandID = DateTime.Now.Ticks;
                        undoManager.AddHistory(mt);
                        mt = null;
                    }


                    pg = null;

                    c_list.Clear();
                    c_list_new.Clear();
                    c_list = null;
                    c_list_new = null;
                    // mt is null only after it was recorded. An entry built but not recorded,
                    // because no element was touched, is disposed here.
                    if (mt != null)
                    {
                        mt.Dispose();
                        mt = null;
                    }
                    dv = null;
                }
                else if (type == typeof(PreviewPointEraser))
                {

                    //背景点对象橡皮
                    PathGeometry pg = new PathGeometry();


                    // Point eraser: the clip path is the EraserPath the preview stroke built while
                    // it was drawn.
                    PreviewPointEraser dv = (PreviewPointEraser)PreRenderCanvas.LastStroke[PreRenderCanvas.curDevice];
                    pg = dv.EraserPath;

                    List<BaseElement> c_list = new List<BaseElement>();
                    List<BaseElement> c_list_new = new List<BaseElement>();

                    foreach (BaseElement p in dv.EraserBEList)
                    {
                        c_list.Add(p);
                    }



                    HistoryChange mt = new HistoryChange(c_list, HistoryChange.ChangeType.Change);
                    foreach (BaseElement p in dv.EraserBEList)
                    {
                        if (p.SetClip(pg))
                        {
                            p.Margin = new Thickness(p.MoveX, p.MoveY, 0, 0);
                            c_list_new.Add(p);
                        }
                        else
                        {
                            InkElement.Children.Remove(p);
                            c_list_new.Add(new NoneElement() { Id = p.Id });
                        }


                    }
                    if (c_list_new.Count > 0)
                    {
                        mt.NewState(c_list_new);
                        mt.CommandID = DateTime.Now.Ticks;
                        undoManager.AddHistory(mt);
                        mt = null;
                    }

                    pg = null;
                    dv = null;
                    c_list.Clear();
                    c_list = null;
                    c_list_new.Clear();
                    c_list_new = null;
                    // As in the area branch, only an unrecorded change entry is disposed.
                    if (mt != null)
                    {
                        mt.Dispose();
                        mt = null;
                    }
                }
                else if (type == typeof(PreviewObjEraser))
                {

                    //橡皮线
                    PreviewObjEraser dv = (PreviewObjEraser)PreRenderCanvas.LastStroke[PreRenderCanvas.curDevice];

                    // Object eraser: whole elements are removed, with no clipping. The delete
                    // entry is built from the list before the elements leave the panel, and
                    // nothing is recorded when the list is empty.
                    if (dv.EraserBEList.Count > 0)
                    {

                        HistoryDelete hs = new HistoryDelete(dv.EraserBEList) { CommandID = DateTime.Now.Ticks };
                        foreach (BaseElement p in dv.EraserBEList)
                        {
                            InkElement.Children.Remove(p);
                        }
                        undoManager.AddHistory(hs);
                        hs = null;
                        dv = null;
                    }
                }
                else if (type == typeof(PreviewArrow) || type == typeof(PreviewArrowDouble) || type == typeof(PreviewBall) || type == typeof(PreviewCone) ||
                    type == typeof(PreviewCube) || type == typeof(PreviewCylinder) || type == typeof(PreviewEllipse) || type == typeof(PreviewFiveStar) ||
                    type == typeof(PreviewHalfBall) || type == typeof(PreviewHexagon) || type == typeof(PreviewIsoscelesTrapezoid) ||
                    type == typeof(PreviewParallelogram) || type == typeof(PreviewPentagon) || type == typeof(PreviewPointLine) || type == typeof(PreviewRectangle2) ||
                    type == typeof(PreviewRectangle) || type == typeof(PreviewRectangularPyramid) || type == typeof(PreviewRhombus) || type == typeof(PreviewRightAngleTriangle) ||
                    type == typeof(PreviewRoundTable) || type == typeof(PreviewTrapezoid) || type == typeof(PreviewTriangle) || type == typeof(PreviewTriangularpyramid) ||
                    type == typeof(PreviewTwosides))
                {
                    // Every listed shape preview becomes one GraphicalElement built from its
                    // preview geometry pv.pg. A stroke whose geometry bounds have zero width or
                    // zero height, such as a click with no drag, adds nothing.
                    PreviewDrawingVisual pv = PreRenderCanvas.LastStroke[PreRenderCanvas.curDevice];
                    if (pv.pg.Bounds.Width > 0)
                    {
                        if (pv.pg.Bounds.Height > 0)
                        {
                            // Position and size come from DescendantBounds of the preview visual,
                            // while the checks above test pg.Bounds.
                            double width = pv.DescendantBounds.Width;
                            double height = pv.DescendantBounds.Height;
                            double left = pv.DescendantBounds.Left;
                            double top = pv.DescendantBounds.Top;
                            // The geometry is written with en-GB, which uses '.' as the decimal
                            // separator whatever the current culture, and parsed back as a
                            // StreamGeometry. A union with an empty RectangleGeometry turns it
                            // into a PathGeometry. It is then intersected with the bounds
                            // rectangle and shifted by (-left, -top), so a point at (130, 90) with
                            // bounds at (120, 80) becomes (10, 10).
                            GraphicalElement ge_struct = new GraphicalElement(Geometry.Combine(Geometry.Combine((System.Windows.Media.StreamGeometry)StaticClass.geometryConverter.ConvertFromString(pv.pg.ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-GB"))), new RectangleGeometry(),
                                                                                GeometryCombineMode.Union, null), new RectangleGeometry(new Rect(left, top, width, height)),
                                                                                GeometryCombineMode.Intersect, new TranslateTransform(-left, -top)).
                                                                                ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-GB")),
                                                                          WinBoardPara.GraphicalColor, "")
                            {
                                Id = DateTime.Now.Ticks,
                                HorizontalAlignment = HorizontalAlignment.Left,
                                VerticalAlignment = VerticalAlignment.Top,
                                MoveX = left,
                                MoveY = top
                            };

                            // DrawFirst runs before the margin is computed, because the margin
                            // reads the element's Width and Height.
                            ge_struct.DrawFirst();
                            // The right and bottom margins are measured from this control's size,
                            // not from the panel's. On a 1920 by 1080 board, an element at (100,
                            // 50) of size 200 by 100 gets right 1620 and bottom 930.
                            ge_struct.Margin = new Thickness(ge_struct.MoveX, ge_struct.MoveY, this.ActualWidth -ge_struct.MoveX - ge_struct.Width, this.ActualHeight - ge_struct.MoveY - ge_struct.Height);
                            InkElement.Children.Add(ge_struct);
                            // The z-index is taken after the element joins the panel, then copied
                            // into the attached Panel.ZIndex so the panel orders it.
                            ge_struct.Zindex = GetZindex();
                            ge_struct.SetValue(Panel.ZIndexProperty, ge_struct.Zindex);
                            undoManager.AddHistory(new HistoryAdd(ge_struct) { CommandID = ge_struct.Id });
                        }
                    }
                    // Blocks the UI thread for at least one millisecond after a shape is added.
                    System.Threading.Thread.Sleep(1);

                }
                else if (type == typeof(PreviewBrush))
                {
                    //画刷
                    BaseElement cur_brush = new BrushElement(WinBoardPara.PenBrushThickness, WinBoardPara.PenBrushColor, points, string.Empty) { Id = DateTime.Now.Ticks };

                    ((BrushElement)cur_brush).DrawFirst();
                    // Brush stroke: the element is built from the panel-relative points and added
                    // before its z-index and margin are set.
                    InkElement.Children.Add(cur_brush);
                    cur_brush.Zindex = GetZindex();
                    cur_brush.SetValue(Panel.ZIndexProperty, cur_brush.Zindex);
                    cur_brush.Margin = new Thickness(cur_brush.MoveX, cur_brush.MoveY,
                        ActualWidth - cur_brush.Width - cur_brush.MoveX,
                        ActualHeight - cur_brush.Height - cur_brush.MoveY);

                    // The history entry's CommandID comes from a separate tick read, so it can
                    // differ from the element's Id.
                    List<BaseElement> c_list = new List<BaseElement>
                    {
                        cur_brush
                    };
                    HistoryAdd hs = new HistoryAdd(c_list) { CommandID = DateTime.Now.Ticks };
                    undoManager.AddHistory(hs);
                    c_list.Clear();
                    c_list = null;
                }
                else if (type == typeof(PreviewDash))
                {

                    //虚线
                    if (plist.Count > 2)
                    {

                        // Dashed line: at least three raw points are needed. With two or fewer
                        // nothing is drawn, but the stroke is still removed from LastStroke at the
                        // end.
                        BaseElement cur_dash = new DashElement(WinBoardPara.PenDashThickness, WinBoardPara.PenDashColor, points, string.Empty) { Id = DateTime.Now.Ticks };
                        cur_dash.DrawFirst();
                        InkElement.Children.Add(cur_dash);
                        cur_dash.Margin = new Thickness(cur_dash.MoveX, cur_dash.MoveY,
                            ActualWidth - cur_dash.Width - cur_dash.MoveX,
                            ActualHeight - cur_dash.Height - cur_dash.MoveY);
                        cur_dash.Zindex = GetZindex();
                        cur_dash.SetValue(Panel.ZIndexProperty, cur_dash.Zindex);
                        List<BaseElement> c_list = new List<BaseElement>
                        {
                            cur_dash
                        };
                        HistoryAdd hs = new HistoryAdd(c_list) { CommandID = DateTime.Now.Ticks };
                        undoManager.AddHistory(hs);
                    }
                }
                else if (type == typeof(PreviewImageLine))
                {

                     //图孅
                    BaseElement cur_ImgLine = new ImageLineElement(WinBoardPara.PenImgThickness, WinBoardPara.PenImgPath, points, string.Empty) { Id = DateTime.Now.Ticks };
                    // The image line uses Draw, not the DrawFirst call the other pen elements use
                    // before they are placed.
                    cur_ImgLine.Draw();
                    InkElement.Children.Add(cur_ImgLine);
                    cur_ImgLine.Zindex = GetZindex();
                    cur_ImgLine.SetValue(Panel.ZIndexProperty, cur_ImgLine.Zindex);
                    cur_ImgLine.Margin = new Thickness(cur_ImgLine.MoveX, cur_ImgLine.MoveY,
                        ActualWidth - cur_ImgLine.Width - cur_ImgLine.MoveX,
                        ActualHeight - cur_ImgLine.Height - cur_ImgLine.MoveY);

                    List<BaseElement> c_list = new List<BaseElement>
                    {
                        cur_ImgLine
                    };
                    HistoryAdd hs = new HistoryAdd(c_list) { CommandID = DateTime.Now.Ticks };
                    undoManager.AddHistory(hs);
                }
                else if (type == typeof(PreviewLine))
                {
                    //线
                    PreviewLine previewLine = (PreviewLine)PreRenderCanvas.LastStroke[PreRenderCanvas.curDevice];
                    // IsLight picks the light pen's thickness and color over the plain line pen's.
                    // The end arrow count comes from the current configuration.
                    BaseElement cur_line = new LineElement(previewLine.IsLight ? WinBoardPara.PenLightThickness :
                      WinBoardPara.PenLineThickness, previewLine.IsLight ? WinBoardPara.PenLightColor :
                      WinBoardPara.PenLineColor, points, previewLine.IsLight, string.Empty,
                      AppConfigHelper.curCfg.LineEndArrowCount)
                    {
                        Id = DateTime.Now.Ticks
                    };

                    cur_line.DrawFirst();
                    InkElement.Children.Add(cur_line);
                    cur_line.Zindex = GetZindex();
                    cur_line.SetValue(Panel.ZIndexProperty, cur_line.Zindex);
                    cur_line.Margin = new Thickness(cur_line.MoveX, cur_line.MoveY,
                        ActualWidth - cur_line.Width - cur_line.MoveX,
                        ActualHeight - cur_line.Height - cur_line.MoveY);

                    List<BaseElement> c_list = new List<BaseElement>
                    {
                        cur_line
                    };
                    HistoryAdd hs = new HistoryAdd(c_list) { CommandID = DateTime.Now.Ticks };
                    undoManager.AddHistory(hs);
                }
                else if (type == typeof(PreviewTexture))
                {
                    //底纹
                    BaseElement cur_texture = new TextureElement(WinBoardPara.PenTextureThickness, WinBoardPara.PenTexturePath, points, string.Empty) { Id = DateTime.Now.Ticks };

                    // Texture stroke: same placement and history steps as the brush, using the
                    // texture pen's thickness and image path.
                    cur_texture.DrawFirst();
                    InkElement.Children.Add(cur_texture);
                    cur_texture.Zindex = GetZindex();
                    cur_texture.SetValue(Panel.ZIndexProperty, cur_texture.Zindex);
                    cur_texture.Margin = new Thickness(cur_texture.MoveX, cur_texture.MoveY,
                        ActualWidth - cur_texture.Width - cur_texture.MoveX,
                        ActualHeight - cur_texture.Height - cur_texture.MoveY);

                    List<BaseElement> c_list = new List<BaseElement>
                    {
                        cur_texture
                    };
                    HistoryAdd hs = new HistoryAdd(c_list) { CommandID = DateTime.Now.Ticks };
                    undoManager.AddHistory(hs);
                }
                else if (type == typeof(PreviewWare))
                {
                    //曲线
                    if (plist.Count > 2)
                    {

                        // Curve stroke: as with the dashed line, at least three raw points are
                        // needed before an element is made.
                        BaseElement cur_ware = new WareElement(WinBoardPara.PenWareThickness, WinBoardPara.PenWareColor, points, string.Empty) { Id = DateTime.Now.Ticks };

                        cur_ware.DrawFirst();
                        InkElement.Children.Add(cur_ware);
                        cur_ware.Zindex = GetZindex();
                        cur_ware.SetValue(Panel.ZIndexProperty, cur_ware.Zindex);
                        cur_ware.Margin = new Thickness(cur_ware.MoveX, cur_ware.MoveY,
                            ActualWidth - cur_ware.Width - cur_ware.MoveX,
                            ActualHeight - cur_ware.Height - cur_ware.MoveY);

                        List<BaseElement> c_list = new List<BaseElement>
                        {
                            cur_ware
                        };
                        HistoryAdd hs = new HistoryAdd(c_list) { CommandID = DateTime.Now.Ticks };
                        undoManager.AddHistory(hs);
                    }
                }

                if (element != null)
                {
                    element.Draw();
                    element.Id = DateTime.Now.Ticks;
                    element.HorizontalAlignment = HorizontalAlignment.Left;
                    element.VerticalAlignment = VerticalAlignment.Top;
                    element.Margin = new Thickness(element.MoveX, element.MoveY,ActualWidth-element.MoveX-element.Width,
                        ActualHeight-element.MoveY-element.Height);
                    InkElement.Children.Add(element);
                    element.Zindex = GetZindex();
                    element.SetValue(Panel.ZIndexProperty, element.Zindex);
                    undoManager.AddHistory(new HistoryAdd(element) { CommandID = element.Id });
                    element = null;
                    System.Threading.Thread.Sleep(1);
                }

                // Reached only when no exception was thrown; after a failure the stroke stays in
                // LastStroke for this device.
                PreRenderCanvas.LastStroke.Remove(PreRenderCanvas.curDevice);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex.Message + ex.StackTrace);
            }
            finally 
            {

                // Clears any clip on the panel after every completed or abandoned stroke,
                // including the early returns.
                InkElement.Clip = null;
            }



        }

        /// <summary>
        /// When the panel implements IDesignerCanvas, it supplies the next index. Otherwise every
        /// element gets 1, and a Panel draws children with equal ZIndex in the order they were
        /// added.
        /// </summary>
        public int GetZindex()
        {
           
                IDesignerCanvas dc = InkElement as IDesignerCanvas;
                if (dc != null)
                {
                    return dc.CanvasIndex();
                }
                
            return 1;
        }

        /// <summary>
        /// Registers the animation canvas with ScrumblesHelper when it loads.
        /// </summary>
        private void Canvas_Loaded(object sender, RoutedEventArgs e)
        {
            ScrumblesHelper.AddCanvas(aniboard);
        }

        /// <summary>
        /// Only the rectangle's Left and Top are used; the text's size comes from DrawFirst with
        /// the configured font. The element is returned after it is added and recorded.
        /// </summary>
        public TextElement AddText(Rect rec, string str)
        {
            // The text color is built from the three configured default color bytes.
            TextElement te = new TextElement(Color.FromRgb(AppConfigHelper.curCfg.DefaultFontColorRed, AppConfigHelper.curCfg.DefaultFontColorGreen, AppConfigHelper.curCfg.DefaultFontColorBlue),
                                             str, AppConfigHelper.curCfg.FontSize, AppConfigHelper.curCfg.FontFamily, "", 0, 0)
            {
                Id = DateTime.Now.Ticks,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top
            };
            // MoveX and MoveY are set after DrawFirst, and the margin below reads them together
            // with the measured Width and Height.
            te.DrawFirst();
            te.MoveX = rec.Left;
            te.MoveY = rec.Top;
            InkElement.Children.Add(te);
            te.Zindex=GetZindex();
            te.SetValue(Panel.ZIndexProperty, te.Zindex);
            te.Margin = new Thickness(te.MoveX, te.MoveY,ActualWidth-te.MoveX-te.Width,ActualHeight-te.MoveY-te.Height);
            undoManager.AddHistory(new HistoryAdd(te) { CommandID = te.Id });
            return te;
        }

        /// <summary>
        /// The rectangle's width and height are passed twice, and its top-left becomes the
        /// position. Exceptions are only written to the console.
        /// </summary>
        public void AddEllipse(Rect rect)
        {
            try
            {
                EllipseElement cur_ellipse = new EllipseElement(rect.Width, rect.Height, rect.Width, rect.Height, WinBoardPara.GraphicalThickness, WinBoardPara.GraphicalColor, false, "");
                cur_ellipse.DrawFirst();
                cur_ellipse.MoveX = rect.Left;
                cur_ellipse.MoveY = rect.Top;
                cur_ellipse.Id = DateTime.Now.Ticks;
                InkElement.Children.Add(cur_ellipse);
                cur_ellipse.Zindex = GetZindex();
                cur_ellipse.SetValue(Panel.ZIndexProperty, cur_ellipse.Zindex);
                cur_ellipse.Margin = new Thickness(cur_ellipse.MoveX, cur_ellipse.MoveY, ActualWidth - cur_ellipse.MoveX - cur_ellipse.Width,
                    ActualHeight - cur_ellipse.MoveY - cur_ellipse.Height);

                undoManager.AddHistory(new HistoryAdd(cur_ellipse) { CommandID = cur_ellipse.Id });
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Same steps as AddEllipse, with a rectangle element at the rectangle's top-left.
        /// </summary>
        public void AddRectTangle(Rect rect)
        {
            try
            {
                RectangleElement cur_rectangle = new RectangleElement(rect.Width, rect.Height, WinBoardPara.GraphicalThickness, WinBoardPara.GraphicalColor, false, "", "");
                cur_rectangle.DrawFirst();
                cur_rectangle.MoveX = rect.Left;

                cur_rectangle.MoveY = rect.Top;
                cur_rectangle.Id = DateTime.Now.Ticks;
                InkElement.Children.Add(cur_rectangle);
                cur_rectangle.Zindex = GetZindex();
                cur_rectangle.SetValue(Panel.ZIndexProperty, cur_rectangle.Zindex);
                cur_rectangle.Margin = new Thickness(cur_rectangle.MoveX, cur_rectangle.MoveY, ActualWidth - cur_rectangle.MoveX - cur_rectangle.Width,
                    ActualHeight - cur_rectangle.MoveY - cur_rectangle.Height);

                undoManager.AddHistory(new HistoryAdd(cur_rectangle) { CommandID = cur_rectangle.Id });
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// The element's position is not set from the rectangle here; the margin uses whatever
        /// MoveX and MoveY the element has after DrawFirst.
        /// </summary>
        public void AddCustomGraphical(Rect rect, List<Point> lp)
        {
            try
            {
                // The points go into a new list, so later changes to the caller's list do not
                // reach the element.
                List<Point> newlp = new List<Point>();
                foreach (var item in lp)
                {
                    newlp.Add(new Point(item.X, item.Y));
                }
                CustomGpaElement cur_custom= new CustomGpaElement(rect.Width, rect.Height, WinBoardPara.GraphicalThickness, WinBoardPara.GraphicalColor, newlp, "");
                cur_custom.DrawFirst();
               
                cur_custom.Id = DateTime.Now.Ticks;
                InkElement.Children.Add(cur_custom);
                cur_custom.Zindex = GetZindex();
                cur_custom.SetValue(Panel.ZIndexProperty, cur_custom.Zindex);
                cur_custom.Margin = new Thickness(cur_custom.MoveX, cur_custom.MoveY, ActualWidth - cur_custom.MoveX - cur_custom.Width,
                    ActualHeight - cur_custom.MoveY - cur_custom.Height);

                undoManager.AddHistory(new HistoryAdd(cur_custom) { CommandID = cur_custom.Id });
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }


        /// <summary>
        /// The MathML is converted to LaTeX and every '$' is removed before parsing. A null parse
        /// result shows a message and adds nothing.
        /// </summary>
        public void AddFomule(string str,double left,double top)
        {
            try
            {
                var formula = GetMathImg.ParseFormula(XMLUtil.MathMlToLatex(str).Replace("$",""));
                if (formula == null)
                {
                    // FindResource throws when the key is missing; the catch below writes it to
                    // the console.
                    MessageBox.Show(FindResource("FomulerWrong") as string);
                    return;
                }
                // Rendered at scale 100 in display style, only to get the size that is passed to
                // the element. The element keeps the original MathML string.
                var renderer = formula.GetRenderer(WpfMath.TexStyle.Display, 100);
                FomuleElement cur_fomule = new FomuleElement(renderer.RenderSize.Width, renderer.RenderSize.Height,
                    WinBoardPara.PenLineColor, str, "", 0) { MoveX = left,MoveY=top,
                        HorizontalAlignment = HorizontalAlignment.Left,
                        VerticalAlignment = VerticalAlignment.Top
                };
                cur_fomule.DrawFirst();
                cur_fomule.Id = DateTime.Now.Ticks;
                InkElement.Children.Add(cur_fomule);
                cur_fomule.Zindex = GetZindex();
                cur_fomule.SetValue(Panel.ZIndexProperty, cur_fomule.Zindex);
                cur_fomule.Margin = new Thickness(cur_fomule.MoveX, cur_fomule.MoveY, ActualWidth - cur_fomule.MoveX - cur_fomule.Width,
                    ActualHeight - cur_fomule.MoveY - cur_fomule.Height);
                undoManager.AddHistory(new HistoryAdd(cur_fomule) { CommandID = cur_fomule.Id });
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Maps a roaming position onto negative Canvas offsets for the panel, scaled by 384 over
        /// the panel width. With a panel 1920 wide, val is 0.2, so inputs (40, 20) give Left -200
        /// and Top -100.
        /// </summary>
        public void MoveBoard(double _newLeft, double _newTop)
        {
            // A panel width of 0 makes val infinite, and the division below then gives zero
            // offsets.
            double val = 384d / InkElement.ActualWidth;
            double newLeft = 0 - _newLeft / val;
            double newTop = 0 - _newTop / val;
            // Positive offsets are logged and reset to 0. NaN fails every comparison, so it passes
            // these checks and is caught by IsNaN below.
            if (newLeft > 0)
            {
                LogHelper.WriteLog("漫游错误：" + newLeft.ToString() + "   val:" + val.ToString());
                newLeft = 0;
            }
            if (newTop > 0)
            {
                LogHelper.WriteLog("漫游错误：" + newTop.ToString() + "   val:" + val.ToString());
                newTop = 0;
            }
            if (double.IsNaN(newLeft))
            {
                LogHelper.WriteLog("漫游错误：" + newLeft.ToString() + "   val:" + val.ToString());
                newLeft = 0;
            }
            if (double.IsNaN(newTop))
            {
                LogHelper.WriteLog("漫游错误：" + newTop.ToString() + "   val:" + val.ToString());
                newTop = 0;
            }
            // Keeps the panel's right and bottom edges from moving inside the control. With a
            // panel 1920 wide, a control 1280 wide and Left -800, Left becomes -640. When the
            // panel is narrower than the control, this can give a positive offset.
            if (InkElement.ActualWidth + newLeft < this.ActualWidth)
            {
                newLeft = this.ActualWidth - InkElement.ActualWidth;
            }
            if (InkElement.ActualHeight + newTop < this.ActualHeight)
            {
                newTop = this.ActualHeight - InkElement.ActualHeight;
            }
            InkElement.SetValue(Canvas.LeftProperty, newLeft);
            InkElement.SetValue(Canvas.TopProperty, newTop);
        }

        /// <summary>
        /// Sets the shared move flag and disables the pre-render canvas. A disabled element gets no
        /// input, so dragging a tool draws no stroke.
        /// </summary>
        private void StartMoveElement()
        {
            WinBoardPara.MoveElemnt = true;
            PreRenderCanvas.IsEnabled = false;
        }
        private void StopMoveElement()
        {
            WinBoardPara.MoveElemnt = false;
            PreRenderCanvas.IsEnabled = true;
        }
        /// <summary>
        /// Gives obj z-index 1000 and every other child of GridMain z-index 1, so the tool just
        /// grabbed sits above the others. Children whose exact type is Grid, RenderCanvas or Canvas
        /// are skipped; subclasses of those types are not.
        /// </summary>
        public void RefreshZindex(UserControl obj)
        {
            foreach (var item in GridMain.Children)
            {
                if (item.GetType() == typeof(Grid) || item.GetType() == typeof(RenderCanvas)
                    || item.GetType() == typeof(Canvas))
                {
                    continue;
                }
                if (item == obj)
                {
                    (item as UIElement).SetValue(Panel.ZIndexProperty, 1000);
                }
                else
                {
                    (item as UIElement).SetValue(Panel.ZIndexProperty, 1);
                }
            }
        }
        /// <summary>
        /// Drag mode chosen on mouse down, read on each move, and reset to None on mouse up.
        /// </summary>
        MouseOpration MouseOpration;
        /// <summary>
        /// Picks the grabbed tool by the exact type of e.Source and the drag mode by where it was
        /// hit, in the tool's own coordinates.
        /// </summary>
        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Grid grid = ((this.Parent as Grid).Parent as RalnebexInkCanvas).Parent as Grid;
            if (grid.Children.Count == 2) { return; }
            // All hit zones below are in the ruler's own coordinates. The start point is stored in
            // GridMain coordinates, because moves work from the change since the last position.
            if (e.Source.GetType() == typeof(ControlTool))
            {

                StartMoveElement();

                curtainlastX = e.GetPosition(GridMain).X;
                curtainlastY = e.GetPosition(GridMain).Y;
                StrangerRuler = (ControlTool)e.Source;
                protractor = null;
                compasses = null;
                CurrentElement = null;

                RefreshZindex(StrangerRuler);
                Point p = e.GetPosition(StrangerRuler);

                // The top 25 px strip draws along the ruler. The preview line starts with zero
                // length at the pointer's x, using the current graphical color and thickness.
                if (p.Y <= 25)//点击了上边栏
                {

                    MouseOpration = MouseOpration.Draw;
                    StrangerRuler.PreviewLine.Visibility = Visibility.Visible;
                    StrangerRuler.PreviewLine.X1 = p.X;
                    StrangerRuler.PreviewLine.X2 = p.X;
                    StrangerRuler.PreviewLine.Stroke = new SolidColorBrush(WinBoardPara.GraphicalColor);
                    StrangerRuler.PreviewLine.StrokeThickness = WinBoardPara.GraphicalThickness;
                }
                else if (p.Y <= 80 && p.Y >= 50 && p.X <= StrangerRuler.ActualWidth - 90 && p.X >= StrangerRuler.ActualWidth - 120)//点击了旋转按钮
                {

                    // Rotate zone: y from 50 to 80 and x from width-120 to width-90. On a ruler
                    // 600 wide, that is x 480 to 510; the stretch zone next to it is x 520 to 550.
                    MouseOpration = MouseOpration.Remote;
                }
                else if (p.Y <= 80 && p.Y >= 50 && p.X <= StrangerRuler.ActualWidth - 50 && p.X >= StrangerRuler.ActualWidth - 80)//点击了拉长按钮
                {
                    MouseOpration = MouseOpration.Right;
                }
                else//点击了下边栏并移动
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
                Point p = e.GetPosition(protractor);
                // The rotate zone is a 26 px square set in from the bottom-right. The red and blue
                // handles each take a 24 px square centred on the point.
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
                // MouseOpration is not set for the compasses; the move handler switches on
                // compasses.MousedownState instead.
                StartMoveElement();
                curtainlastX = e.GetPosition(GridMain).X;
                curtainlastY = e.GetPosition(GridMain).Y;
                compasses = (Compasses)e.Source;
                StrangerRuler = null;
                protractor = null;
                CurrentElement = null;
                RefreshZindex(compasses);
                Point p = e.GetPosition(compasses);
                // RightPoint is rotated by RotateAngle against LeftCent. It is then shifted by r
                // minus LeftCent into a box whose centre (r, r) is the pivot. A rotated point
                // (160, 200) with LeftCent (100, 200) and r 60 becomes (120, 60).
                oRiStartP = MyMath.PointRotate(compasses.LeftCent, compasses.RightPoint, compasses.RotateAngle);
                double r = MyMath.GetPointsLenth(compasses.LeftCent, compasses.RightPoint);

                oRiStartP.X += r;
                oRiStartP.Y += r;
                oRiStartP.X -= compasses.LeftCent.X;
                oRiStartP.Y -= compasses.LeftCent.Y;
            }
            else
            {
                // A press on anything else ends move mode and turns drawing on the pre-render
                // canvas back on.
                StopMoveElement();
            }
            // Marks the event handled on every path after the child-count check, which stops the
            // routed event from bubbling further.
            e.Handled = true;
        }

        /// <summary>
        /// Acts only while the left button is down, on whichever single tool the last mouse down
        /// grabbed.
        /// </summary>
        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            Grid grid = ((this.Parent as Grid).Parent as RalnebexInkCanvas).Parent as Grid;
            if (grid.Children.Count == 2) { return; }
            if (e.LeftButton == MouseButtonState.Pressed && StrangerRuler != null)
            {
                double lastX = e.GetPosition(GridMain).X;
                double lastY = e.GetPosition(GridMain).Y;
                switch (MouseOpration)
                {
                    // Moves the ruler by the pointer's change since the last event. Right and
                    // bottom are recomputed so the ruler keeps its size inside GridMain.
                    case MouseOpration.Move:
                        double left = StrangerRuler.Margin.Left + lastX - curtainlastX;
                        double top = StrangerRuler.Margin.Top + lastY - curtainlastY;
                        double right = GridMain.ActualWidth - (left + StrangerRuler.ActualWidth);
                        double bottom = GridMain.ActualHeight - (top + StrangerRuler.ActualHeight);
                        StrangerRuler.Margin = new Thickness(left, top, right, bottom);
                        break;
                    case MouseOpration.Right:
                        // Stretches the ruler by projecting the pointer's change onto its axis.
                        // Each branch divides by cos or sin, whichever is at least about 0.707 in
                        // size for that angle, so the divisor never nears zero. At 30 degrees, a
                        // 10 px move right adds about 11.55 px.
                        double nowLength = 0;
                        if ((0 < StrangerRuler.Angle && 45 >= StrangerRuler.Angle) || (315 < StrangerRuler.Angle && 360 > StrangerRuler.Angle) ||
                            (135 < StrangerRuler.Angle && 180 > StrangerRuler.Angle) || (180 < StrangerRuler.Angle && 225 > StrangerRuler.Angle))
                        {
                            nowLength = StrangerRuler.ActualWidth + (lastX - curtainlastX) / Math.Cos(Math.Abs(StrangerRuler.Angle) * Math.PI / 180);
                        }

                        else if (StrangerRuler.Angle == 0)
                        {
                            nowLength = StrangerRuler.ActualWidth + (lastX - curtainlastX);
                        }
                        else if (StrangerRuler.Angle == 90)
                        {
                            nowLength = StrangerRuler.ActualWidth + (lastY - curtainlastY);
                        }
                        else if (StrangerRuler.Angle == 180)
                        {
                            nowLength = StrangerRuler.ActualWidth - (lastX - curtainlastX);
                        }
                        else if (StrangerRuler.Angle == 270)
                        {
                            nowLength = StrangerRuler.ActualWidth - (lastY - curtainlastY);
                        }
                        else
                        {
                            nowLength = StrangerRuler.ActualWidth + (lastY - curtainlastY) / Math.Sin(Math.Abs(StrangerRuler.Angle) * Math.PI / 180);
                        }

                        StrangerRuler.ToolWidth = nowLength;
                        curtainlastX = lastX;
                        curtainlastY = lastY;
                        double leftr = StrangerRuler.Margin.Left;
                        double topr = StrangerRuler.Margin.Top;
                        double rightr = GridMain.ActualWidth - (StrangerRuler.Margin.Left + StrangerRuler.ActualWidth);
                        double bottomr = GridMain.ActualHeight - (StrangerRuler.Margin.Top + StrangerRuler.ActualHeight);
                        StrangerRuler.Margin = new Thickness(leftr, topr, rightr, bottomr);
                        break;
                    case MouseOpration.Remote:
                        // The pivot is the ruler's margin corner, 25 px down, and the angle runs
                        // from the press point to the pointer. Negative results get 360 added, so
                        // -30 becomes 330, and the result is truncated to an int.
                        Point center = new Point(StrangerRuler.Margin.Left, StrangerRuler.Margin.Top + 25);
                        Point p1 = new Point(StrangerRuler.Margin.Left + StrangerRuler.MousedownPoint.X,
                            StrangerRuler.Margin.Top + StrangerRuler.MousedownPoint.Y);
                        Point p2 = new Point(lastX, lastY);
                        double angle = MyMath.GetAngle(center, p1, p2);
                        if (angle < 0)
                        {
                            angle = angle + 360;
                        }
                        StrangerRuler.Angle = (int)(angle);
                        break;
                    case MouseOpration.Draw:

                        double currentAngle = StrangerRuler.Angle;
                        Point p = e.GetPosition(StrangerRuler);

                        // The preview line's end follows the pointer along the ruler. Negative
                        // positions are ignored, so the line never extends before the ruler's
                        // start.
                        if (p.X >= 0)
                        {
                            StrangerRuler.PreviewLine.X2 = p.X;
                        }
                        break;
                }
                curtainlastX = lastX;
                curtainlastY = lastY;
            }
            else if (e.LeftButton == MouseButtonState.Pressed && protractor != null)
            {
                double lastX = e.GetPosition(GridMain).X;
                double lastY = e.GetPosition(GridMain).Y;
                switch (MouseOpration)
                {
                    // Same move arithmetic as the ruler, for the protractor.
                    case MouseOpration.Move:
                        double left = protractor.Margin.Left + lastX - curtainlastX;
                        double top = protractor.Margin.Top + lastY - curtainlastY;
                        double right = GridMain.ActualWidth - (left + protractor.ActualWidth);
                        double bottom = GridMain.ActualHeight - (top + protractor.ActualHeight);
                        protractor.Margin = new Thickness(left, top, right, bottom);
                        curtainlastX = lastX;
                        curtainlastY = lastY;
                        break;
                    // Handle drags pass the pointer in protractor coordinates. The last-position
                    // fields are not updated in these two modes.
                    case MouseOpration.RedPoint:
                            double redX = e.GetPosition(protractor).X;
                            double redY = e.GetPosition(protractor).Y;
                            protractor.RedMovePoint(redX, redY);

                        break;
                    case MouseOpration.BluePoint:
                            double blueX = e.GetPosition(protractor).X;
                            double blueY = e.GetPosition(protractor).Y;
                            protractor.BlueMovePoint(blueX, blueY);
                        break;
                    // Rotates the protractor by the angle the pointer swept around a pivot 300 px
                    // right and 300 px down from its margin corner.
                    case MouseOpration.Remote:
                        Point last = new Point(curtainlastX, curtainlastY); ;
                        Point now = new Point(lastX, lastY);
                        double angle = MyMath.GetAngle(new Point(300 + protractor.Margin.Left, 300 + protractor.Margin.Top), last, now);

                        // Folds the step into the short way round, so 350 becomes -10.
                        if (Math.Abs(angle) > 180)
                        {
                            angle = angle > 0 ? angle - 360 : angle + 360;
                        }

                        // RotateAngle is added to without being wrapped, so it can grow past 360
                        // or below 0.
                        protractor.RotateAngle = protractor.RotateAngle + angle;
                        curtainlastX = lastX;
                        curtainlastY = lastY;
                        break;
                    default:
                        break;
                }
            }
            else if (e.LeftButton == MouseButtonState.Pressed && compasses != null)
            {


                double lastX = e.GetPosition(GridMain).X;
                double lastY = e.GetPosition(GridMain).Y;
                // The compasses supply their own drag state from 0 to 4, set on their side when
                // pressed.
                switch (compasses.MousedownState)
                {
                    // State 0 moves the compasses as a whole, using the same margin arithmetic as
                    // the ruler.
                    case 0://拖动刚尺

                        double left = compasses.Margin.Left + lastX - curtainlastX;
                        double top = compasses.Margin.Top + lastY - curtainlastY;
                        double right = GridMain.ActualWidth - (left + compasses.ActualWidth);
                        double bottom = GridMain.ActualHeight - (top + compasses.ActualHeight);
                        compasses.Margin = new Thickness(left, top, right, bottom);
                        curtainlastX = lastX;
                        curtainlastY = lastY;
                        break;
                    // States 1 and 2 move one leg's point to the pointer, in compasses
                    // coordinates.
                    case 1:
                        //移动点1
                        double redX = e.GetPosition(compasses).X;
                        double redY = e.GetPosition(compasses).Y;
                        compasses.LeftMovePoint(redX, redY);
                        break;

                    case 2:
                        //移动点2
                        double blueX = e.GetPosition(compasses).X;
                        double blueY = e.GetPosition(compasses).Y;
                        compasses.RightMovePoint(blueX, blueY);
                        break;
                    // State 3 turns the compasses around LeftCent, in GridMain coordinates, and
                    // draws the arc that the pencil leg traces.
                    case 3:
                        //铅笔动
                        Point last = new Point(curtainlastX, curtainlastY); ;
                        Point now = new Point(lastX, lastY);
                        double angle = MyMath.GetAngle(new Point(compasses.LeftCent.X + compasses.Margin.Left,
                            compasses.LeftCent.Y + compasses.Margin.Top), last, now);

                        // GetAngle can return a value beyond ±180 when the pointer crosses the
                        // wrap point. It is folded into the short way round so that the rotation
                        // is a small step; for example, 350 becomes -10 and -350 becomes 10.
                        if (Math.Abs(angle) > 180)
                        {
                            angle = angle > 0 ? angle - 360 : angle + 360;
                        }
                        // The compasses' angle and the arc's sweep both get the same signed step.
                        compasses.RotateAngle = compasses.RotateAngle + angle;
                        compassCircleAngle += angle;
                        // The radius is the current leg distance. The end point is placed in the
                        // arc box the same way oRiStartP was, with the centre at (r, r).
                        double llll = MyMath.GetPointsLenth(compasses.LeftCent, compasses.RightPoint);
                        Point endPoint = MyMath.PointRotate(compasses.LeftCent, compasses.RightPoint, compasses.RotateAngle);
                        Point centerPoint = new Point(llll, llll);
                        endPoint.X += llll;
                        endPoint.Y += llll;
                        endPoint.X -= compasses.LeftCent.X;
                        endPoint.Y -= compasses.LeftCent.Y;
                        curtainlastX = lastX;
                        curtainlastY = lastY;
                        // Top-left of the arc box in GridMain coordinates: the pivot minus the
                        // radius, minus half the stroke, so a stroke on the circle fits inside a
                        // box of 2r plus thickness. With margin 100, LeftCent.X 200, r 60 and
                        // thickness 4, left is 238.
                        double left1 = compasses.Margin.Left + compasses.LeftCent.X - llll - WinBoardPara.GraphicalThickness / 2;
                        double top1 = compasses.Margin.Top + compasses.LeftCent.Y - llll - WinBoardPara.GraphicalThickness / 2;
                        // The first move creates the arc; later moves change its end point and
                        // sweep and redraw it. The arc box's position and size stay as they were
                        // when it was created.
                        if (CurrentElement == null)
                        {
                            AddCicle(oRiStartP, centerPoint, endPoint, llll, compassCircleAngle, left1, top1);
                        }
                        else
                        {
                            if (CurrentElement.GetType() == typeof(CircleElement))
                            {


                                CircleElement pe = (CircleElement)CurrentElement;


                                pe.StartPoint = oRiStartP;
                                pe.EndPoint = endPoint;
                                pe.CenterPoint = centerPoint;
                                pe.CirecleAngle = compassCircleAngle;
                                pe.DrawCicle();
                            }
                        }
                        break;
                    // State 4 only rotates the compasses around LeftCent and draws nothing.
                    case 4:
                        //转动
                        Point last4 = new Point(curtainlastX, curtainlastY); ;
                        Point now4 = new Point(lastX, lastY);
                        double angle4 = MyMath.GetAngle(new Point(compasses.LeftCent.X + compasses.Margin.Left,
                            compasses.LeftCent.Y + compasses.Margin.Top), last4, now4);

                        if (Math.Abs(angle4) > 180)
                        {
                            angle4 = angle4 > 0 ? angle4 - 360 : angle4 + 360;
                        }
                        compasses.RotateAngle = compasses.RotateAngle + angle4;
                        curtainlastX = lastX;
                        curtainlastY = lastY;
                        break;
                    default:
                        break;
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// A child count of two resets the mode and returns. That return also skips
        /// StopMoveElement. Any exception from the release work is swallowed.
        /// </summary>
        private void Grid_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Grid grid = ((this.Parent as Grid).Parent as RalnebexInkCanvas).Parent as Grid;
                if (grid.Children.Count == 2) { MouseOpration = Cynebex.Drawing.MouseOpration.None; return; }
                MouseUpFun(e.GetPosition(GridMain));
            }
            catch (Exception)
            {

            }
            StopMoveElement();
            MouseOpration = Cynebex.Drawing.MouseOpration.None;
            e.Handled = true;
        }

        /// <summary>
        /// Finishes the grabbed tool's action: a ruler line in draw mode, or the compasses arc and
        /// placement after states 1 and 3. Every tool reference and the mode are cleared
        /// afterwards.
        /// </summary>
        private void MouseUpFun(Point p)
        {
            if (StrangerRuler != null)
            {
                if (MouseOpration == MouseOpration.Draw)
                {
                    Point start = new Point(0, 0);
                    Point end = new Point(0, 0);
                    // At 0 degrees the line lies 25 px below the ruler's margin top, raised by
                    // half the stroke. With margin (300, 200), panel offset (-100, -50), X1 40, X2
                    // 240 and thickness 4, it runs from (440, 273) to (640, 273).
                    if (StrangerRuler.Angle == 0)
                    {
                        start.X = StrangerRuler.PreviewLine.X1 + StrangerRuler.Margin.Left - Left;
                        start.Y = StrangerRuler.Margin.Top - WinBoardPara.GraphicalThickness / 2 - Top + 25;
                        end.X = StrangerRuler.PreviewLine.X2 + StrangerRuler.Margin.Left - Left;
                        end.Y = StrangerRuler.Margin.Top - WinBoardPara.GraphicalThickness / 2 - Top + 25;


                    }
                    else if (StrangerRuler.Angle == 180)
                    {
                        // At 180 degrees the ruler runs leftwards from its margin corner, so the
                        // preview positions are negated and the half stroke is added.
                        start.X = -StrangerRuler.PreviewLine.X1 + StrangerRuler.Margin.Left - Left;
                        start.Y = StrangerRuler.Margin.Top + WinBoardPara.GraphicalThickness / 2 - Top + 25;
                        end.X = -StrangerRuler.PreviewLine.X2 + StrangerRuler.Margin.Left - Left;
                        end.Y = StrangerRuler.Margin.Top + WinBoardPara.GraphicalThickness / 2 - Top + 25;

                    }
                    else if (StrangerRuler.Angle == 90)
                    {
                        // At 90 degrees the preview positions run down the y axis, and x is
                        // shifted right by half the stroke.
                        start.Y = StrangerRuler.PreviewLine.X1 + StrangerRuler.Margin.Top - Top + 25;
                        start.X = StrangerRuler.Margin.Left + WinBoardPara.GraphicalThickness / 2 - Left;
                        end.Y = StrangerRuler.PreviewLine.X2 + StrangerRuler.Margin.Top - Top + 25;
                        end.X = StrangerRuler.Margin.Left + WinBoardPara.GraphicalThickness / 2 - Left;

                    }
                    else if (StrangerRuler.Angle == 270)
                    {
                        // At 270 degrees the positions run upwards and are negated. X2 gives the
                        // start and X1 the end, so the start stays above the end.
                        start.Y = -StrangerRuler.PreviewLine.X2 + StrangerRuler.Margin.Top - Top + 25;
                        start.X = StrangerRuler.Margin.Left - WinBoardPara.GraphicalThickness / 2 - Left;
                        end.Y = -StrangerRuler.PreviewLine.X1 + StrangerRuler.Margin.Top - Top + 25;
                        end.X = StrangerRuler.Margin.Left - WinBoardPara.GraphicalThickness / 2 - Left;

                    }
                    else
                    {
                        //1.将角度换成弧度
                        double angle = StrangerRuler.Angle * Math.PI / 180;
                        // temp is the pivot Remote rotates around, the margin corner 25 px down,
                        // moved half a stroke along the ruler's normal (sin, -cos). Each end is
                        // then temp plus its preview position along (cos, sin), minus the panel
                        // offset.
                        double Thickness = WinBoardPara.GraphicalThickness / 2.0;
                        Point temp = new Point(StrangerRuler.Margin.Left + Thickness * Math.Sin(angle),
                            StrangerRuler.Margin.Top + 25 - Thickness * Math.Cos(angle));
                        start.X = StrangerRuler.PreviewLine.X1 * Math.Cos(angle) + temp.X - Left;
                        start.Y = StrangerRuler.PreviewLine.X1 * Math.Sin(angle) + temp.Y - Top;
                        end.X = StrangerRuler.PreviewLine.X2 * Math.Cos(angle) + temp.X - Left;
                        end.Y = StrangerRuler.PreviewLine.X2 * Math.Sin(angle) + temp.Y - Top;
                        Math.Sin(45);
                    }
                    // The segment is added in panel coordinates, and the preview line is hidden
                    // until the next press in the top strip.
                    AddLineSegment(start, end);
                    StrangerRuler.PreviewLine.Visibility = Visibility.Collapsed;

                }
            }
            else if (compasses != null)
            {
                // Only a pencil drag or a drag of the left point leads to the arc and placement
                // steps below.
                if (compasses.MousedownState == 3 || compasses.MousedownState == 1)//绘制或左拖动
                {
                    if (compasses != null)
                    {
                        if (CurrentElement != null && CurrentElement.GetType() == typeof(CircleElement))
                        {
                            double angle = ((CircleElement)CurrentElement).CirecleAngle;

                            // The absolute sweep is capped at 360, an exact 359 counts as 360, and
                            // the value is truncated. A sweep under one degree gives 0, and the
                            // arc is removed with no history. Otherwise it is recorded and its
                            // start point is set again.
                            if (((int)(Math.Abs(angle) > 360 ? 360 : Math.Abs(angle) == 359 ? 360 : Math.Abs(angle))) == 0)
                            {
                                InkElement.Children.Remove(CurrentElement);

                            }
                            else
                            {
                                undoManager.AddHistory(new HistoryAdd(CurrentElement as CircleElement));
                                (CurrentElement as CircleElement).StartPoint = oRiStartP;
                            }

                            // LeftCent is rotated about lasp by RotateAngle, and lasp is rotated
                            // back about that result. The margin moves by how far lasp shifted,
                            // and the right and bottom margins are fixed at -548.
                            Point newRP = RotateAnglePoint2(compasses.RotateAngle);
                            double X = newRP.X;
                            double Y = newRP.Y;
                            Point leftCent = RotateAnglePoint3(-compasses.RotateAngle, X, Y);
                            double tempAngle = compasses.RotateAngle;


                            // lasp is then set to the new LeftCent, ready for the next release.
                            compasses.Margin = new Thickness(compasses.Margin.Left + leftCent.X - lasp.X, compasses.Margin.Top + leftCent.Y - lasp.Y, -548, -548);

                            lasp = compasses.LeftCent;
                        }
                        else
                        {

                            Point newRP = RotateAnglePoint2(compasses.RotateAngle);
                            double X = newRP.X;
                            double Y = newRP.Y;
                            Point leftCent = RotateAnglePoint3(-compasses.RotateAngle, X, Y);
                            double tempAngle = compasses.RotateAngle;


                            compasses.Margin = new Thickness(compasses.Margin.Left + leftCent.X - lasp.X, compasses.Margin.Top + leftCent.Y - lasp.Y, -548, -548);
                            compasses.RotateAngle = tempAngle;
                            lasp = compasses.LeftCent;
                        }
                    }

                    // The sweep restarts at zero for the next drag.
                    compassCircleAngle = 0;
                }
            }
            // Clearing every tool reference makes later moves do nothing until the next mouse down
            // grabs a tool.
            MouseOpration = Cynebex.Drawing.MouseOpration.None;
            compasses = null;
            protractor = null;
            StrangerRuler = null;
            CurrentElement = null;
        }
        /// <summary>
        /// Rotates the compasses' LeftCent about lasp by angle degrees. In WPF's y-down space,
        /// positive angles turn clockwise on screen. With LeftCent (374, 360), lasp (274, 360) and
        /// angle 90, the result is (274, 460). The compasses field must be set when this runs.
        /// </summary>
        public Point RotateAnglePoint2(double angle)
        {

            Point Cpp = new Point(compasses.LeftCent.X, compasses.LeftCent.Y);

            Point centerPoint = new Point();
            Matrix matrix = Matrix.Identity;
            // RotateAt builds a rotation about the given centre, and multiplying the point by the
            // matrix applies it.
            matrix.RotateAt(angle, lasp.X, lasp.Y);
            centerPoint.X = (int)centerPoint.X;
            centerPoint.Y = (int)centerPoint.Y;
            centerPoint = Cpp * matrix;
            return centerPoint;


        }
        /// <summary>
        /// Rotates lasp about (X, Y) by angle degrees. Rotating lasp (274, 360) about (274, 460) by
        /// -90 gives (174, 460).
        /// </summary>
        public Point RotateAnglePoint3(double angle, double X, double Y)
        {

            Point Cpp = new Point(lasp.X, lasp.Y);

            Point centerPoint = new Point();
            Matrix matrix = Matrix.Identity;
            matrix.RotateAt(angle, X, Y);

            centerPoint.X = (int)centerPoint.X;
            centerPoint.Y = (int)centerPoint.Y;
            centerPoint = Cpp * matrix;
            return centerPoint;


        }

        /// <summary>
        /// Adds one straight segment in panel coordinates, using the current graphical thickness
        /// and color, and records it.
        /// </summary>
        public void AddLineSegment(Point startPoint, Point endPoint)
        {
            BaseElement cur_line = new LineSegmentElement(WinBoardPara.GraphicalThickness, WinBoardPara.GraphicalColor, startPoint, endPoint, "") { Id = DateTime.Now.Ticks };
            cur_line.Draw();
            InkElement.Children.Add(cur_line);
            // A TopMost segment gets the fixed z-index 0x7FFFFFFD instead of GetZindex. Only the
            // attached Panel.ZIndex is set here; the element's Zindex property is left as it was.
            if (((LineSegmentElement)cur_line).TopMost)
            {
                cur_line.SetValue(Panel.ZIndexProperty, 0x7FFFFFFD);
            }
            else
            {
                cur_line.SetValue(Panel.ZIndexProperty, GetZindex());
            }
            cur_line.Margin = new Thickness(cur_line.MoveX, cur_line.MoveY,
         ActualWidth - cur_line.MoveX - cur_line.Width,
        ActualHeight - cur_line.MoveY - cur_line.Height);
            undoManager.AddHistory(new HistoryAdd(cur_line) { CommandID = DateTime.Now.Ticks });
        }
        /// <summary>
        /// Reference point for placing the compasses on mouse up. It starts at a fixed point and
        /// afterwards holds the LeftCent from the last release. It is one field for the whole
        /// board.
        /// </summary>
        Point lasp = new Point(274, 360);
        /// <summary>
        /// Builds the arc element while the compasses are turned and stores it in CurrentElement.
        /// Nothing is recorded here; MouseUpFun adds the history once, on release.
        /// </summary>
        private void AddCicle(Point startP, Point center, Point end, double r, double angle, double left, double top)
        {
            BaseElement cur_line = new CircleElement(WinBoardPara.GraphicalThickness, WinBoardPara.GraphicalColor, startP, end, center, angle, "") { Id = DateTime.Now.Ticks };
            ((CircleElement)cur_line).CenterPoint = center;
            // The box's GridMain position becomes a panel position by subtracting the panel's
            // Canvas offset.
            cur_line.MoveX = left - Left;
            cur_line.MoveY = top - Top;
            // The box is twice the radius plus one stroke thickness, so with r 60 and thickness 4
            // it is 124 square.
            cur_line.Width = r * 2 + WinBoardPara.GraphicalThickness;
            cur_line.Height = r * 2 + WinBoardPara.GraphicalThickness;

            cur_line.Draw();
            InkElement.Children.Add(cur_line);
            cur_line.Zindex = GetZindex();
            cur_line.SetValue(Panel.ZIndexProperty, cur_line.Zindex);
            // A NaN width or height counts as zero in the right and bottom margins.
            cur_line.Margin = new Thickness(
          cur_line.MoveX,
          cur_line.MoveY,
          ActualWidth - cur_line.MoveX - (Double.IsNaN(cur_line.Width) ? 0 : cur_line.Width),
          ActualHeight - cur_line.MoveY - (Double.IsNaN(cur_line.Height) ? 0 : cur_line.Height)
          );
            CurrentElement = cur_line;
        }
        /// <summary>
        /// Adds an angle element from three points, with the usual z-index, margin and history
        /// steps.
        /// </summary>
        internal void AddAngle(Point s, Point c, Point e)
        {
            BaseElement cur_line = new AngleElement(WinBoardPara.GraphicalThickness, WinBoardPara.GraphicalColor, s, c, e, "") { Id = DateTime.Now.Ticks };
            cur_line.Draw();
            InkElement.Children.Add(cur_line);
            cur_line.Zindex = GetZindex();
                cur_line.SetValue(Panel.ZIndexProperty, cur_line.Zindex);
            cur_line.Margin = new Thickness(cur_line.MoveX, cur_line.MoveY,
           ActualWidth - cur_line.MoveX - cur_line.Width,
            ActualHeight - cur_line.MoveY - cur_line.Height);
            undoManager.AddHistory(new HistoryAdd(cur_line) { CommandID = cur_line.Id });
        }
    }
}
