/*
 * Hosts the floating ruler, set square, protractor and compass tools over the writing board and
 * turns mouse drags on them into tool moves or board strokes. A press on RootGrid clears the
 * previous tool, records the pointer in curtainlastX/Y, captures the mouse, and picks the tool and
 * the operation from where the press landed. Each move then applies that operation and usually
 * advances curtainlastX/Y, so deltas are measured between consecutive events. The release commits
 * the result: a ruler preview line becomes a line segment on the board, and a compass circle is
 * either recorded in the undo history or removed. The compasses also get their margin recomputed
 * around the stored pivot lasp.
 */
using Cynebex.Drawing.Controls.PaintControls.PenVisual;
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.Utility;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Cynebex.Drawing.Controls.SubjectTools
{
    /// <summary>
    /// RuleContainer.xaml 的交互逻辑
    /// </summary>
    public partial class RuleContainer : UserControl
    {
        /// <summary>
        /// 黑板程序内的浮动学科工具（尺子、量角器、圆规）容器
        /// </summary>
        /// <param name="winWriteBoard">黑板程序窗口</param>

        public RuleContainer(WinWriteBoard winWriteBoard)
        {
            InitializeComponent();
            // The board's undo manager and ink panel are stored here so that circles and lines
            // drawn with the tools land in the board's own panel and history.
            this.WriteBoard = winWriteBoard;
            this.undoManager =winWriteBoard.undoManager;
            this.InkElement = winWriteBoard.InkElement;
            // The container follows the board's visibility, so hiding the board collapses every
            // tool on it.
            winWriteBoard.IsVisibleChanged += WinWriteBoard_IsVisibleChanged;
        }

        private void WinWriteBoard_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // NewValue arrives boxed; the pattern match skips any value that is not a bool.
            if (e.NewValue is bool isvisible)
            {
                this.Visibility = isvisible ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        #region 上一次鼠标点击的坐标
        /// <summary>
        /// Pointer position from the previous event, in RootGrid coordinates. Drag and rotate steps
        /// use it as the start of the current delta and then overwrite it.
        /// </summary>
        private double curtainlastX;
        private double curtainlastY;
        #endregion

        #region 尺子对象，如果不为空，则此次操作的对象是尺子
        /// <summary>
        /// The ControlTool hit by the latest press, or null. Each press resets it, so a drag acts
        /// only on the tool that was pressed.
        /// </summary>
        private ControlTool StrangerRuler;
        #endregion

        #region 鼠标后台操作变量：Draw,Move...
        /// <summary>
        /// Set on a press for the ruler and the protractor only; the compass branches read
        /// compasses.MousedownState instead.
        /// </summary>
        private MouseOpration MouseOpration;
        #endregion

        #region 量角器对象，如果不为空，则此次操作的对象是量角器
        private Protractor protractor;
        #endregion

        #region 圆规对象，如果为空则表示不是使用的圆规。
        private Compasses compasses;
        #endregion

        #region 本次鼠标mousedown时的BaseElement对象
        /// <summary>
        /// The circle being drawn during one compass drag. Null means the next drawing move creates
        /// it through AddCicle; later moves update the same element.
        /// </summary>
        private BaseElement CurrentElement;
        #endregion

        #region 图形容器逻辑绘图面板
        private readonly System.Windows.Controls.Panel InkElement;
        #endregion

        #region 操作记录管理器
        private readonly RedoUndoManager undoManager;
        #endregion
        #region 使用圆规工具时的画笔起点
        /// <summary>
        /// Arc start in the circle's own box, where the centre sits at (r, r). It is computed once
        /// per press and reused as StartPoint on every redraw.
        /// </summary>
        private Point oRiStartP;
        #endregion
        #region 使用圆规工具时的鼠标记录坐标
        /// <summary>
        /// Pivot reference for the compass margin shift on release. It keeps this initial value
        /// until the first release replaces it with LeftCent.
        /// </summary>
        private Point lasp = new Point(274, 360);
        #endregion

        #region 圆规会自转，记录自转圆角度
        /// <summary>
        /// Signed sweep in degrees accumulated during one compass drawing drag. It is reset on each
        /// press and becomes the circle's CirecleAngle.
        /// </summary>
        private double compassCircleAngle;
        #endregion
        public WinWriteBoard WriteBoard { get;private set; }

        #region mousedown事件处理
        private void RootGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {

            // Every tool reference is cleared first, so a press that lands on none of the three
            // tool types leaves all of them null and later moves do nothing.
            StrangerRuler = null;
            protractor = null;
            compasses = null;
            CurrentElement = null;//mousedown时清空当前绘图对象
            compassCircleAngle = 0;
            curtainlastX = e.GetPosition(RootGrid).X;
            curtainlastY = e.GetPosition(RootGrid).Y;
            // Capturing keeps move and up events coming to RootGrid even when the pointer leaves
            // the tool during a fast drag; MouseUp releases it.
            RootGrid.CaptureMouse();//mouse捕获
            // The type comparison is exact, so only a source whose runtime type is ControlTool
            // itself selects the ruler branch.
            if (e.Source.GetType() == typeof (ControlTool))
            {
                StrangerRuler = (ControlTool) e.Source;
                var clickPosition = e.GetPosition(StrangerRuler);
                //画线：点击在尺子上边缘25px范围内
                if (clickPosition.Y <= 25 )
                {
                    // Positions from GetPosition are relative to the ruler, so the zones below are
                    // measured in the ruler's own frame. A press in the 25 px strip above the body
                    // starts drawing.
                    MouseOpration = MouseOpration.Draw;
                    // The preview line starts with zero length at the press X; only X2 follows the
                    // pointer afterwards.
                    StrangerRuler.PreviewLine.X1 = clickPosition.X;
                    StrangerRuler.PreviewLine.X2 = clickPosition.X;
                    //设置预览线的颜色样式
                    StrangerRuler.PreviewLine.Stroke = new System.Windows.Media.SolidColorBrush(WinBoardPara.GraphicalColor); ;
                    StrangerRuler.PreviewLine.StrokeThickness = WinBoardPara.PenLineThickness;
                    StrangerRuler.PreviewLine.Visibility = Visibility.Visible;
                }
                else if (clickPosition.Y <= 80 && clickPosition.Y >= 50 && clickPosition.X <= StrangerRuler.ActualWidth - 90 && clickPosition.X >= StrangerRuler.ActualWidth - 120)
                {
                    // The two button zones both span Y 50–80 and are measured from the right end.
                    // On a 600 px ruler the rotate zone covers X 480–510.
                    MouseOpration = MouseOpration.Remote;
                }
                else if (clickPosition.Y <= 80 && clickPosition.Y >= 50 && clickPosition.X <= StrangerRuler.ActualWidth - 50 && clickPosition.X >= StrangerRuler.ActualWidth - 80)
                {
                    // The resize zone lies 30 px further right; on a 600 px ruler it covers X
                    // 520–550.
                    MouseOpration = MouseOpration.Right;
                }
                else
                {
                    MouseOpration = MouseOpration.Move;//拖动操作
                }
            }
            else if (e.Source.GetType() == typeof (Protractor))
            {
                protractor = (Protractor) e.Source;
                var clickPosition = e.GetPosition(protractor);
                //在旋转按钮范围内
                if (clickPosition.X <= protractor.ActualWidth - 95 && clickPosition.X >= protractor.ActualWidth - 121 &&
                    clickPosition.Y <= protractor.ActualHeight - 70 && clickPosition.Y >= protractor.ActualHeight - 96)
                {
                    // A 26 px square measured from the bottom-right corner. On a 500 × 330
                    // protractor it covers X 379–405 and Y 234–260.
                    MouseOpration = MouseOpration.Remote;
                }
                //在红色点范围内
                else if (clickPosition.X >= protractor.RedPoint.X - 12 && clickPosition.X <= protractor.RedPoint.X + 12 &&
                         clickPosition.Y >= protractor.RedPoint.Y - 12 && clickPosition.Y <= protractor.RedPoint.Y + 12)
                {
                    // Each point has a ±12 px hit square. Red is tested before blue, so a press
                    // where the two squares overlap picks red.
                    MouseOpration = MouseOpration.RedPoint;
                }
                //在蓝色点范围内
                else if (clickPosition.X >= protractor.BluePoint.X - 12 && clickPosition.X <= protractor.BluePoint.X + 12 &&
                         clickPosition.Y >= protractor.BluePoint.Y - 12 && clickPosition.Y <= protractor.BluePoint.Y + 12)
                {
                    MouseOpration = MouseOpration.BluePoint;
                }
                else
                {
                    MouseOpration = MouseOpration.Move;//正常拖动操作
                }
            }
            else if (e.Source.GetType() == typeof (Compasses))
            {
                compasses = (Compasses) e.Source;
                var clickPosition = e.GetPosition(compasses);
                // The rotated right point minus LeftCent is its offset from the centre, and adding
                // r moves it into a 2r box centred at (r, r). For example, LeftCent (100, 100), a
                // returned point (150, 100) and r = 50 give (100, 50) in a 100 × 100 box.
                oRiStartP =MyMath.PointRotate(compasses.LeftCent, compasses.RightPoint, compasses.RotateAngle);
                var cirecleR = MyMath.GetPointsLenth(compasses.LeftCent, compasses.RightPoint);
                oRiStartP.X += cirecleR;
                oRiStartP.Y += cirecleR;
                oRiStartP.X -= compasses.LeftCent.X;
                oRiStartP.Y -= compasses.LeftCent.Y;
            }
        }
        #endregion
        private void RootGrid_MouseMove(object sender, MouseEventArgs e)
        {



            // Moves without the left button pressed are ignored, so hovering over a tool changes
            // nothing.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }
            double CurrentPointX = e.GetPosition(RootGrid).X;
            double CurrentPointY = e.GetPosition(RootGrid).Y;
            if (StrangerRuler != null)//尺子是否存在
            {
                #region 移动操作
                if (MouseOpration == MouseOpration.Move)
                {
                    // Dragging shifts Left and Top by the pointer delta and recomputes Right and
                    // Bottom so the tool keeps its size. With Left 100, a delta of +10, a 1000 px
                    // grid and a 400 px ruler, the result is Left 110 and Right 490.
                    double left = StrangerRuler.Margin.Left + CurrentPointX - curtainlastX;
                    double top = StrangerRuler.Margin.Top + CurrentPointY - curtainlastY;
                    double right = RootGrid.ActualWidth - (left + StrangerRuler.ActualWidth);
                    double bottom = RootGrid.ActualHeight - (top + StrangerRuler.ActualHeight);
                    StrangerRuler.Margin = new Thickness(left, top, right, bottom);
                }
                #endregion

                #region 放大缩小操作
                else if (MouseOpration == MouseOpration.Right)
                {
                    double width = 0;
                    // The drag is projected onto the ruler's axis. Near-horizontal angles divide
                    // the X delta by cos. At 30°, dx = 10 gives 10 / 0.866 ≈ 11.5 px of extra
                    // width. Between 135° and 225°, cos is negative, so dragging right shortens
                    // the ruler. An exact 45° falls here; an exact 315° falls to the sin branch.
                    if (
                        (StrangerRuler.Angle > 0 && 45 >= StrangerRuler.Angle) ||
                        (StrangerRuler.Angle > 315 && 360 > StrangerRuler.Angle) ||
                        (StrangerRuler.Angle > 135 && 180 > StrangerRuler.Angle) ||
                        (StrangerRuler.Angle > 180 && 225 > StrangerRuler.Angle))
                    {
                        width = StrangerRuler.ActualWidth +
                                (CurrentPointX - curtainlastX)/
                                Math.Cos(Math.Abs(StrangerRuler.Angle)*Math.PI/180);
                    }
                    else if (StrangerRuler.Angle == 0)
                    {
                        // Exact right angles use the plain delta on the matching axis. These tests
                        // are reachable because the rotate step stores whole degrees.
                        width = StrangerRuler.ActualWidth + (CurrentPointX - curtainlastX);
                    }
                    else if (StrangerRuler.Angle == 90)
                    {
                        width = StrangerRuler.ActualWidth + (CurrentPointY - curtainlastY);
                    }
                    else if (StrangerRuler.Angle == 180)
                    {
                        width = StrangerRuler.ActualWidth - (CurrentPointX - curtainlastX);
                    }
                    else if (StrangerRuler.Angle == 270)
                    {
                        width = StrangerRuler.ActualWidth - (CurrentPointY - curtainlastY);
                    }
                    else
                    {
                        //尺子自身宽度 ： 尺子原始宽度 + (鼠标纵向移动距离) / sin(尺子旋转角度)
                        width = StrangerRuler.ActualWidth + (CurrentPointY - curtainlastY)/
                                Math.Sin(Math.Abs(StrangerRuler.Angle)*Math.PI/180);
                    }
                    // The ToolWidth setter also resets Height for the tool type. Left and Top are
                    // then kept, so the ruler grows away from its anchored top-left corner.
                    StrangerRuler.ToolWidth = width; //宽度全局调用。
                    // These values are assigned again after the operation branches; the second
                    // assignment writes the same values.
                    curtainlastX = CurrentPointX;
                    curtainlastY = CurrentPointY;
                    //Margin
                    double left = StrangerRuler.Margin.Left;
                    double top = StrangerRuler.Margin.Top;
                    double right = RootGrid.ActualWidth - (StrangerRuler.Margin.Left + StrangerRuler.ActualWidth);
                    double bottom = RootGrid.ActualHeight - (StrangerRuler.Margin.Top + StrangerRuler.ActualHeight);
                    StrangerRuler.Margin = new Thickness(left, top, right, bottom);
                }
                #endregion

                #region 旋转操作
                else if (MouseOpration == MouseOpration.Remote)
                {
                    //获取尺子的左上角点
                    Point dr = new Point(StrangerRuler.Margin.Left, StrangerRuler.Margin.Top + 25);
                    //MousedownPoint会随着鼠标移动改变
                    Point cp = new Point(StrangerRuler.Margin.Left + StrangerRuler.MousedownPoint.X,
                        StrangerRuler.Margin.Top + StrangerRuler.MousedownPoint.Y);
                    // dr is the body's top-left corner on the grid, the same point
                    // ControlTool.Angle rotates around. cp is the press point on the ruler moved
                    // onto the grid. The angle GetAngle returns for dr, cp and the current point
                    // is set as the absolute rotation, not added to the old one.
                    Point mp = new Point(CurrentPointX, CurrentPointY);
                    double angle = MyMath.GetAngle(dr, cp, mp);
                    //让角度范围在0-360
                    if (angle < 0)
                    {
                        // A negative result such as -30 becomes 330, which keeps Angle within the
                        // 0–360 ranges that resize and release test.
                        angle += 360;
                    }
                    // The int cast truncates, for example 89.7 to 89, so the exact 0/90/180/270
                    // cases in resize and release can match.
                    StrangerRuler.Angle = (int) angle;
                }
                #endregion

                #region 画线
                else if (MouseOpration == MouseOpration.Draw)
                {
                    // Only X follows the pointer, so the preview stays on the ruler edge whatever
                    // the vertical motion.
                    var clickPosition = e.GetPosition(StrangerRuler);
                    if (clickPosition.X >= 0)//跨越尺子从左边直接开始绘制
                    {
                        StrangerRuler.PreviewLine.X2 = clickPosition.X;
                    }
                }
                #endregion
                curtainlastX = CurrentPointX;
                curtainlastY = CurrentPointY;
            }
            else if (protractor != null)//量角器是否存在
            {
                if (MouseOpration == MouseOpration.Move)
                {
                    // Same margin drag as for the ruler. Here curtainlastX/Y advance only in the
                    // branches that measure deltas.
                    double left = protractor.Margin.Left + CurrentPointX - curtainlastX;
                    double top = protractor.Margin.Top + CurrentPointY - curtainlastY;
                    double right = RootGrid.ActualWidth - (left + protractor.ActualWidth);
                    double bottom = RootGrid.ActualHeight - (top + protractor.ActualHeight);
                    protractor.Margin = new Thickness(left, top, right, bottom);
                    curtainlastX = CurrentPointX;
                    curtainlastY = CurrentPointY;
                }
                else if (MouseOpration == MouseOpration.RedPoint)
                {
                    // The red and blue handles receive positions relative to the protractor, not
                    // deltas.
                    double X = e.GetPosition(protractor).X;
                    double Y = e.GetPosition(protractor).Y;
                    protractor.RedMovePoint(X, Y);
                }
                else if (MouseOpration == MouseOpration.BluePoint)
                {
                    double X = e.GetPosition(protractor).X;
                    double Y = e.GetPosition(protractor).Y;
                    protractor.BlueMovePoint(X, Y);
                }
                //旋转
                else if (MouseOpration == MouseOpration.Remote)
                {
                    //获取开始
                    Point startp = new Point(curtainlastX, curtainlastY);
                    Point oldp = new Point(CurrentPointX, CurrentPointY);
                    // The rotation centre is the protractor margin plus a fixed (300, 300). The
                    // angle between the previous and current pointer around it is applied as an
                    // increment.
                    Point centerPoint = new Point(300 + protractor.Margin.Left, 300 + protractor.Margin.Top);
                    double vvalue = MyMath.GetAngle(centerPoint, startp, oldp);
                    //让角度变化量在-180到180之间
                    if (Math.Abs(vvalue) > 180)
                    {
                        // This folds a wrapped reading into a small step: 350 becomes -10 and -350
                        // becomes 10. Without it, crossing the wrap point would spin the
                        // protractor almost a full turn.
                        vvalue = vvalue > 0 ? vvalue - 360 : 360 + vvalue;
                    }
                    protractor.RotateAngle = protractor.RotateAngle + vvalue;
                    curtainlastX = CurrentPointX;
                    curtainlastY = CurrentPointY;
                }
            }
            else if (compasses != null)//如果存在圆规
            {
                // The compass branch is chosen by its own MousedownState. State 4 only rotates, 0
                // drags, 1 and 2 move a leg, and 3 rotates while drawing.
                if (compasses.MousedownState == 4)
                {
                    //获取开始
                    Point startp = new Point(curtainlastX, curtainlastY);
                    Point oldp = new Point(CurrentPointX, CurrentPointY);
                    // LeftCent is local to the compasses, so the margin is added to put the
                    // rotation centre on the grid.
                    Point centerPoint = new Point(compasses.LeftCent.X + compasses.Margin.Left,
                        compasses.LeftCent.Y + compasses.Margin.Top);
                    double vvalue = MyMath.GetAngle(centerPoint, startp, oldp);
                    //让角度变化量在-180到180之间
                    if (Math.Abs(vvalue) > 180)
                    {
                        vvalue = vvalue > 0 ? vvalue - 360 : 360 + vvalue;
                    }
                    compasses.RotateAngle = compasses.RotateAngle + vvalue;
                    curtainlastX = CurrentPointX;
                    curtainlastY = CurrentPointY;
                }
                else if (compasses.MousedownState == 0)
                {
                    double left = compasses.Margin.Left + CurrentPointX - curtainlastX;
                    double top = compasses.Margin.Top + CurrentPointY - curtainlastY;
                    double right = RootGrid.ActualWidth - (left + compasses.ActualWidth);
                    double bottom = RootGrid.ActualHeight - (top + compasses.ActualHeight);
                    compasses.Margin = new Thickness(left, top, right, bottom);
                    curtainlastX = CurrentPointX;
                    curtainlastY = CurrentPointY;
                }
                else if (compasses.MousedownState == 1)
                {
                    // Leg moves pass positions relative to the compasses, as with the protractor
                    // handles.
                    double X = e.GetPosition(compasses).X;
                    double Y = e.GetPosition(compasses).Y;
                    compasses.LeftMovePoint(X, Y);
                }
                else if (compasses.MousedownState == 2)
                {
                    double X = e.GetPosition(compasses).X;
                    double Y = e.GetPosition(compasses).Y;
                    compasses.RightMovePoint(X, Y);
                }
                else if (compasses.MousedownState == 3)
                {
                    //获取开始
                    Point startp = new Point(curtainlastX, curtainlastY);
                    Point oldp = new Point(CurrentPointX, CurrentPointY);
                    Point centerPoint = new Point(compasses.LeftCent.X + compasses.Margin.Left,
                        compasses.LeftCent.Y + compasses.Margin.Top);
                    double vvalue = MyMath.GetAngle(centerPoint, startp, oldp);
                    //让角度变化量在-180到180之间
                    if (Math.Abs(vvalue) > 180)
                    {
                        vvalue = vvalue > 0 ? vvalue - 360 : 360 + vvalue;
                    }
                    compasses.RotateAngle = compasses.RotateAngle + vvalue;
                    // The signed sum records how far, and in which direction, the arc has been
                    // swept since the press.
                    compassCircleAngle += vvalue;
                    // The end point is built the same way as oRiStartP, so start, end and the
                    // centre (r, r) share one box frame.
                    var cirecle = MyMath.GetPointsLenth(compasses.LeftCent, compasses.RightPoint);
                    var endp = MyMath.PointRotate(compasses.LeftCent, compasses.RightPoint, compasses.RotateAngle);
                    var centerp = new System.Windows.Point(cirecle, cirecle);
                    endp.X += cirecle;
                    endp.Y += cirecle;
                    endp.X -= compasses.LeftCent.X;
                    endp.Y -= compasses.LeftCent.Y;
                    curtainlastX = CurrentPointX;
                    curtainlastY = CurrentPointY;
                    // Box top-left on the grid: the centre minus the radius, minus half the stroke
                    // so the stroke fits inside a box of 2r plus thickness. With margin 200,
                    // LeftCent.X 100, r 50 and thickness 4, l = 248.
                    var l = compasses.Margin.Left + compasses.LeftCent.X - cirecle - WinBoardPara.GraphicalThickness/2;
                    var t = compasses.Margin.Top + compasses.LeftCent.Y - cirecle - WinBoardPara.GraphicalThickness/2;
                    if (CurrentElement == null)
                    {
                        // The first drawing move creates the circle; later moves redraw it in
                        // place.
                        AddCicle(oRiStartP, centerp, endp, cirecle, compassCircleAngle, l, t);
                    }
                    else if (CurrentElement.GetType() ==
                        typeof (CircleElement))
                    {
                        var c = ((CircleElement) CurrentElement);
                        (c).StartPoint = oRiStartP;
                        (c).EndPoint = endp;
                        (c).CenterPoint = centerp;
                        (c).CirecleAngle = compassCircleAngle;
                        (c).DrawCicle();
                    }
                }
            }
        }
        #region MouseUp
        private void RootGrid_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // This releases the capture taken on the press.
            RootGrid.ReleaseMouseCapture();
            //获取在屏幕中绝对位置上的坐标
            var PointXLeft = WriteBoard.Left;
            var PointYTop = WriteBoard.Top;
            //尺子
            if (StrangerRuler != null)//Ruler 不为空,处理尺子的各种事件
            {
                // Only a drawing drag ends in a stroke; moves, resizes and rotations are already
                // applied during the drag.
                if (MouseOpration == MouseOpration.Draw)
                {
                    Point Pp1 = new Point();
                    Point Pp2 = new Point();
                    #region/*0,90,180,270度位画线会有偏差*/ 

                    // At 0° the endpoints lie on the body's top edge (Margin.Top + 25), moved up
                    // by half the stroke so the line sits on the edge.
                    if (StrangerRuler.Angle == 0)
                    {
                        //获取在集合中的大概位置,会有偏差
                        Pp1.X = StrangerRuler.PreviewLine.X1 + StrangerRuler.Margin.Left - PointXLeft;
                        Pp1.Y = StrangerRuler.Margin.Top - WinBoardPara.GraphicalThickness/2 - PointYTop + 25;
                        Pp2.X = StrangerRuler.PreviewLine.X2 + StrangerRuler.Margin.Left - PointXLeft;
                        Pp2.Y = StrangerRuler.Margin.Top - WinBoardPara.GraphicalThickness/2 - PointYTop + 25;
                    }
                    else if (StrangerRuler.Angle == 180)
                    {
                        //获取在集合中的大概位置,会有偏差
                        Pp1.X = -StrangerRuler.PreviewLine.X1 + StrangerRuler.Margin.Left - PointXLeft;
                        // At 180° the preview X runs in the opposite direction, so it is negated,
                        // and the half-stroke offset moves down instead of up.
                        Pp1.Y = StrangerRuler.Margin.Top + WinBoardPara.GraphicalThickness/2 - PointYTop + 25;
                        Pp2.X = -StrangerRuler.PreviewLine.X2 + StrangerRuler.Margin.Left - PointXLeft;
                        Pp2.Y = StrangerRuler.Margin.Top + WinBoardPara.GraphicalThickness/2 - PointYTop + 25;
                    }
                        
                    else if (StrangerRuler.Angle == 90)
                    {
                        //获取在集合中的大概位置,会有偏差
                        Pp1.Y = StrangerRuler.PreviewLine.X1 + StrangerRuler.Margin.Top - PointYTop + 25;
                        Pp1.X = StrangerRuler.Margin.Left + WinBoardPara.GraphicalThickness/2 - PointXLeft;
                        Pp2.Y = StrangerRuler.PreviewLine.X2 + StrangerRuler.Margin.Top - PointYTop + 25;
                        Pp2.X = StrangerRuler.Margin.Left + WinBoardPara.GraphicalThickness/2 - PointXLeft;
                    }
                    else if (StrangerRuler.Angle == 270)
                    {
                        //获取在集合中的大概位置,会有偏差
                        Pp1.Y = -StrangerRuler.PreviewLine.X2 + StrangerRuler.Margin.Top - PointYTop + 25;
                        Pp1.X = StrangerRuler.Margin.Left - WinBoardPara.GraphicalThickness/2 - PointXLeft;
                        Pp2.Y = -StrangerRuler.PreviewLine.X1 + StrangerRuler.Margin.Top - PointYTop + 25;
                        Pp2.X = StrangerRuler.Margin.Left - WinBoardPara.GraphicalThickness/2 - PointXLeft;
                    }
                    else
                    {
                        //0,90,180,270度时会失败
                        #region 角度方程

                        var radian = (StrangerRuler.Angle*Math.PI)/180;
                        var pp = WinBoardPara.GraphicalThickness/2;
                        Point Pbase;
                        Pbase =
                            new Point(StrangerRuler.Margin.Left + pp*Math.Sin(radian),
                                StrangerRuler.Margin.Top + 25 - pp*Math.Cos(radian));
                        Pp1.X = StrangerRuler.PreviewLine.X1*Math.Cos((radian)) + Pbase.X - PointXLeft;
                        Pp1.Y = StrangerRuler.PreviewLine.X1*Math.Sin((radian)) + Pbase.Y - PointYTop;
                        Pp2.X = StrangerRuler.PreviewLine.X2*Math.Cos(radian) + Pbase.X - PointXLeft;
                        Pp2.Y = StrangerRuler.PreviewLine.X2*Math.Sin(radian) + Pbase.Y - PointYTop;
                        #endregion

                    }

                    #endregion
                    // The endpoints are converted from RootGrid coordinates into InkElement's
                    // space before the segment is added.
                    Pp1 = RootGrid.TranslatePoint(Pp1, InkElement);
                    Pp2 = RootGrid.TranslatePoint(Pp2, InkElement);
                    //实例化元素
                    try
                    {
                        // A failure is only logged; the preview is hidden whether or not the
                        // segment was added.
                        WriteBoard.AddLineSegment( Pp1, Pp2);
                    }
                    catch (Exception exception)
                    {
                        LogHelper.WriteLog(exception.Message);
                    }
                    //画线
                    StrangerRuler.PreviewLine.Visibility = Visibility.Hidden;
                }
            }
            else if (compasses != null)
            {
                // Only drawing (3) and left-leg moves (1) reposition the compasses on release.
                if (compasses.MousedownState == 3 || compasses.MousedownState == 1)
                {
                    if (CurrentElement != null && CurrentElement.GetType() ==
                        typeof (CircleElement))
                    {
                        #region 旋转圆

                        var angle = ((CircleElement) CurrentElement).CirecleAngle;
                        // The sweep's size is capped at 360, and 359 counts as a full circle.
                        // Examples: -400 gives 360 and 12.5 stays 12.5. The int cast means a sweep
                        // under 1°, such as 0.6, counts as zero.
                        var dushu = Math.Abs(angle) > 360 ? 360 : (Math.Abs(angle) == 359) ? 360 : Math.Abs(angle);
                        if ((int) dushu != 0)
                        {
                            // A real arc is recorded in the undo history, and its StartPoint is
                            // set again to the press-time start.
                            undoManager.AddHistory(new HistoryAdd(((CircleElement) CurrentElement)));
                            ((CircleElement) CurrentElement).StartPoint = oRiStartP;
                        }
                        else
                        {
                            // An arc shorter than a degree is removed from the panel without a
                            // history entry.
                            InkElement.Children.Remove(CurrentElement);
                        }
                        // LeftCent is rotated about lasp by the current angle, then lasp is
                        // rotated back about that result. The difference newP - lasp shifts the
                        // margin, and right and bottom are set to a fixed -548.
                        var newrp = RotateAnglePoint2(compasses.RotateAngle);
                        var Pxx = newrp.X;
                        var Pyy = newrp.Y;
                        var newP = RotateAnglePoint3(-compasses.RotateAngle, Pxx, Pyy);
                        compasses.Margin = new Thickness(
                            compasses.Margin.Left + newP.X - lasp.X,
                            compasses.Margin.Top + newP.Y - lasp.Y, -548, -548);
                        // The new LeftCent becomes the pivot for the next release.
                        lasp = compasses.LeftCent;

                        #endregion
                    }
                    else
                    {
                        #region 安全位置旋转(避免遗留线)

                        // This is the same margin shift as above, for releases without a drawn
                        // circle.
                        var newrp = RotateAnglePoint2(compasses.RotateAngle);
                        var Pxx = newrp.X;
                        var Pyy = newrp.Y;
                        var newP = RotateAnglePoint3(-compasses.RotateAngle, Pxx, Pyy);
                        var angle2 = compasses.RotateAngle;
                        compasses.Margin = new Thickness(
                            compasses.Margin.Left + newP.X - lasp.X,
                            compasses.Margin.Top + newP.Y - lasp.Y, -548, -548);
                        // RotateAngle is saved before the margin change and written back after it.
                        compasses.RotateAngle = angle2;
                        lasp = compasses.LeftCent;


                        #endregion
                    }
                }
            }
        }
        #endregion
        private void AddCicle(Point startP, Point center, Point end, double r, double angle, double left, double top)
        {
            // The window position is subtracted so MoveX/MoveY share the frame of the line
            // endpoints built on release.
            var pl = WriteBoard.Left;
            var pt = WriteBoard.Top;
            CircleElement c = new CircleElement(WinBoardPara.GraphicalThickness, WinBoardPara.GraphicalColor, startP, end, center, angle, "")
            { Id = DateTime.Now.Ticks };
            c.CenterPoint = center;
            c.MoveX = left - pl;
            c.MoveY = top - pt;
            // The box is the diameter plus one stroke width: r = 50 and thickness 4 give 104.
            c.Width = r*2 + WinBoardPara.GraphicalThickness;
            c.Height = r*2 + WinBoardPara.GraphicalThickness;
            c.Draw();
            InkElement.Children.Add(c);
            // The z-order comes from the board after the element is added, and it is applied
            // through the Panel.ZIndex attached property.
            c.Zindex = WriteBoard.GetZindex();
            c.SetValue(Panel.ZIndexProperty, c.Zindex);
            // Right and bottom are chosen so that left + size + right equals the container's size;
            // a NaN size is treated as 0.
            c.Margin = new Thickness(c.MoveX, c.MoveY,
                this.ActualWidth - c.MoveX - (double.IsNaN(c.Width) ? 0 : c.Width),
                this.ActualHeight - c.MoveY - (double.IsNaN(c.Height) ? 0 : c.Height));
            CurrentElement = c;
        }
        /// <summary>
        /// 返回正常坐标面板的，绝对旋转角度点的坐标
        /// </summary>
        /// <param name="angle">角度</param>
        /// <returns></returns>
        public Point RotateAnglePoint2(double angle)
        {
            //原始点
            Point oldP = new Point(compasses.LeftCent.X, compasses.LeftCent.Y);
            // Matrix.RotateAt rotates about the given centre, and multiplying the point by the
            // matrix applies the rotation. For example, LeftCent (10, 0) rotated 90° about lasp
            // (0, 0) gives (0, 10) in screen coordinates with Y pointing down.
            Point newP = new Point();
            Matrix myMatrix = Matrix.Identity;
            myMatrix.RotateAt(angle, lasp.X, lasp.Y);
            newP = oldP*myMatrix;
            return newP;
        }
        /// <summary>
        /// 返回正常坐标面板的，绝对旋转角度点的坐标
        /// </summary>
        /// <param name="angle">角度</param>
        /// <param name="X">已知点坐标的X</param>
        /// <param name="Y">已知点坐标的Y</param>
        /// <returns></returns>
        public Point RotateAnglePoint3(double angle, double X, double Y)
        {
            // This is the reverse pairing of RotateAnglePoint2: here lasp is the point, rotated
            // about (X, Y). The release code passes it the negated angle and RotateAnglePoint2's
            // result.
            Point oldP = new Point(lasp.X, lasp.Y);
            Point newP = new Point();
            Matrix myMatrix = Matrix.Identity;
            myMatrix.RotateAt(angle, X, Y);
            newP = oldP*myMatrix;
            return newP;
        }
    }
}
