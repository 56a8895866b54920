/*
 * Turns mouse drags on a layer of drawing tools into tool movement, rotation and resizing, and
 * into board strokes. The tools are a ruler, a protractor and a compass. MouseDown picks the tool
 * under the pointer and, from where it was pressed, one action. MouseMove applies that action on
 * each move. MouseUp turns a ruler press into a line segment on the board, and it settles a
 * compass arc into the undo history. The last pointer position, the current tool and the arc being
 * drawn are kept in fields, so a press must come before moves and release. The compass pivot is in
 * the lasp field, which MouseUp and the two rotation helpers share.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using WriteBoard.Common;
using WriteBoard.Common.Utility;
using WriteBoard.Controls.PaintControls.PenVisual;

namespace WriteBoard.Controls.SubjectTools
{
    /// <summary>
    /// 承载尺规（三角板）容器
    /// </summary>
    public partial class RuleContainer : UserControl
    {
        /// <summary>
        /// 所属的画板窗体
        /// </summary>
        public WinWriteBoard WriteBoard { get; private set; }

        /// <summary>
        /// 鼠标操作类型
        /// </summary>
        private MouseOpration MouseOpration;

        /// <summary>
        /// Each press sets StrangerRuler, protractor and compasses to null and then assigns at most
        /// one of them. So the moves that follow act on only one tool.
        /// </summary>
        private ControlTool StrangerRuler;
        private Protractor protractor;
        private Compasses compasses;
        /// <summary>
        /// Holds the arc created by the current compass drag. It is null until the first rotation
        /// step calls AddCicle, and later steps update it in place.
        /// </summary>
        private BaseElement CurrentElement;

        /// <summary>
        /// 圆规操作记录补全回退记录直线坐标
        /// </summary>
        private Point oRiStartP;

        /// <summary>
        /// 鼠标坐标
        /// </summary>
        double curtainlastX = 0;
        /// <summary>
        /// Holds the pointer position in RootGrid coordinates from the last handled event. Move and
        /// rotate steps use the difference from the current position and then overwrite it.
        /// </summary>
        double curtainlastY = 0;
        
        /// <summary>
        /// 当前记录的圆规转动角度
        /// </summary>
        private double compassCircleAngle = 0;

        /// <summary>
        /// 撤销重做对象
        /// </summary>
        private readonly RedoUndoManager undoManager;

        /// <summary>
        /// 画板界面上用于放置画板元素的容器面板（即直接放置在界面上的容器）
        /// </summary>
        private readonly Panel InkElement;

        /// <summary>
        /// Holds the compass pivot used by RotateAnglePoint2 and RotateAnglePoint3. It starts at a
        /// fixed point and is replaced by LeftCent after each compass release that repositions the
        /// compass.
        /// </summary>
        private Point lasp = new Point(274, 360);
        public RuleContainer(WinWriteBoard winWriteBoard)
        {
            // The undo manager and the ink panel come from the board, so arcs and lines added here
            // land in the board's own element collection and history.
            InitializeComponent();
            WriteBoard = winWriteBoard;
            undoManager = winWriteBoard.undoManager;
            InkElement = winWriteBoard.InkElement;
            // The layer follows the board's visibility for as long as the board raises this event.
            winWriteBoard.IsVisibleChanged += WinWriteBoard_IsVisibleChanged;
        }

        private void WinWriteBoard_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A NewValue that is not a bool is ignored, which leaves the current visibility as it
            // is.
            if (e.NewValue is bool isShow)
            {
                this.Visibility = isShow ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 工具窗体上鼠标按下事件
        /// </summary>
        private void RootGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clearing every tool and the arc state means a new press never continues an earlier
            // drag. With CurrentElement null, the next compass rotation creates a fresh arc.
            StrangerRuler = null;
            protractor = null;
            compasses = null;
            CurrentElement = null;
            compassCircleAngle = 0;
            //记录鼠标开始拖动位置
            curtainlastX = e.GetPosition(RootGrid).X;
            curtainlastY = e.GetPosition(RootGrid).Y;
            // Capturing the mouse keeps move and up events arriving at RootGrid even when the
            // pointer leaves the tool mid-drag.
            RootGrid.CaptureMouse();
            if (e.Source.GetType() == typeof(ControlTool))
            {
                StrangerRuler = (ControlTool)e.Source;
                Point p = e.GetPosition(StrangerRuler);
                // The ruler's hit zones are tested in this order. A press within 25 units of the
                // top edge draws along it. A 30-unit band from 50 to 80 down holds two zones: one
                // from 120 to 90 units left of the right end rotates, and one from 80 to 50 units
                // left of it resizes. A press anywhere else moves the ruler.
                if (p.Y <= 25)
                {
                    MouseOpration = MouseOpration.Draw;
                    // The preview line starts with zero length at the press point, and MouseMove
                    // then stretches its X2.
                    StrangerRuler.PreviewLine.X1 = p.X;
                    StrangerRuler.PreviewLine.X2 = p.X;
                    StrangerRuler.PreviewLine.Stroke = new SolidColorBrush(Common.Utility.WinBoardPara.GraphicalColor);
                    StrangerRuler.PreviewLine.StrokeThickness = Common.Utility.WinBoardPara.PenLineThickness;
                    StrangerRuler.PreviewLine.Visibility = Visibility.Visible;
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
                protractor = (Protractor)e.Source;
                Point p = e.GetPosition(protractor);
                // A 26-unit square measured back from the protractor's bottom-right corner rotates
                // the tool. Next come 24-unit squares around the red and blue points, which move
                // those handles. Any other point moves the protractor.
                if (p.X <= protractor.ActualWidth - 95 && p.X >= protractor.ActualWidth - 121 &&
                    p.Y <= protractor.ActualHeight - 70 && p.Y >= protractor.ActualHeight - 96)
                {
                    MouseOpration = MouseOpration.Remote;
                }
                else if (p.X >= (protractor.RedPoint.X - 12) && p.X <= (protractor.RedPoint.X + 12) &&
                    p.Y >= (protractor.RedPoint.Y - 12) && p.Y <= (protractor.RedPoint.Y + 12))
                {
                    MouseOpration = MouseOpration.RedPoint;
                }
                else if (p.X >= (protractor.BluePoint.X - 12) && p.X <= (protractor.BluePoint.X + 12) &&
                    p.Y >= (protractor.BluePoint.Y - 12) && p.Y <= (protractor.BluePoint.Y + 12))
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
                compasses = (Compasses)e.Source;
                // The compass tip (RightPoint) is rotated about LeftCent by the current angle. It
                // is then moved into a box of side 2r that has LeftCent at its centre. For
                // example, with LeftCent (100,100), a rotated tip at (150,100) and r=50, the
                // result is (150+50-100, 100+50-100) = (100,50). This is the arc's start point in
                // its own coordinates.
                oRiStartP = MyMath.PointRotate(compasses.LeftCent, compasses.RightPoint, compasses.RotateAngle);
                double r = MyMath.GetPointsLenth(compasses.LeftCent, compasses.RightPoint);
                oRiStartP.X += r;
                oRiStartP.Y += r;
                oRiStartP.X -= compasses.LeftCent.X;
                oRiStartP.Y -= compasses.LeftCent.Y;
            }
        }

        /// <summary>
        /// 鼠标拖动事件
        /// </summary>
        private void RootGrid_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves with the left button up are ignored, so hovering after a release changes
            // nothing.
            if (e.LeftButton != MouseButtonState.Pressed)
                return;

            double ax = e.GetPosition(RootGrid).X;
            double ay = e.GetPosition(RootGrid).Y;
            if (StrangerRuler != null)
            {
                switch (MouseOpration)
                {
                    // Shifts the left and top margins by the pointer delta. Right and bottom are
                    // set to whatever remains of RootGrid, so the ruler keeps its size inside the
                    // stretching Grid.
                    case MouseOpration.Move:
                        {
                            //左
                            double l = StrangerRuler.Margin.Left + ax - curtainlastX;
                            //上
                            double t = StrangerRuler.Margin.Top + ay - curtainlastY;
                            //右
                            double r = RootGrid.ActualWidth - (l + StrangerRuler.ActualWidth);
                            //下
                            double b = RootGrid.ActualHeight - (t + StrangerRuler.ActualHeight);
                            StrangerRuler.Margin = new Thickness(l, t, r, b);
                            break;
                        }
                    case MouseOpration.Right:
                        double width = 0;
                        // Near-horizontal angles divide the horizontal drag by the cosine to get
                        // the change in length along the ruler. For example, at 30° a 10-unit drag
                        // adds 10/cos30° ≈ 11.55. Exact multiples of 90 use the drag directly,
                        // with its sign set by direction. All other angles divide the vertical
                        // drag by the sine.
                        if (0 < StrangerRuler.Angle && 45 >= StrangerRuler.Angle
                            || 315 < StrangerRuler.Angle && 360 > StrangerRuler.Angle
                            || 135 < StrangerRuler.Angle && 180 > StrangerRuler.Angle
                            || 180 < StrangerRuler.Angle && 225 > StrangerRuler.Angle)
                        {
                            width = StrangerRuler.ActualWidth + (ax - curtainlastX) / Math.Cos(Math.Abs(StrangerRuler.Angle) * Math.PI / 180);
                        }
                        else if (StrangerRuler.Angle == 0)
                        {
                            width = StrangerRuler.ActualWidth + (ax - curtainlastX);
                        }
                        else if (StrangerRuler.Angle == 90)
                        {
                            width = StrangerRuler.ActualWidth + ay - curtainlastY;
                        }
                        else if (StrangerRuler.Angle == 180)
                        {
                            width = StrangerRuler.ActualWidth - (ax - curtainlastX);
                        }
                        else if (StrangerRuler.Angle == 270)
                        {
                            width = StrangerRuler.ActualWidth - ay + curtainlastY;
                        }
                        else
                        {
                            width = StrangerRuler.ActualWidth + (ay - curtainlastY) / Math.Sin(Math.Abs(StrangerRuler.Angle) * Math.PI / 180);
                        }
                        StrangerRuler.ToolWidth = width;
                        curtainlastX = ax;
                        curtainlastY = ay;
                        // Left and top stay fixed while right and bottom are recomputed from the
                        // current size, so the ruler grows only from its far end.
                        double ll = StrangerRuler.Margin.Left;
                        double tt = StrangerRuler.Margin.Top;
                        double rr = RootGrid.ActualWidth - (StrangerRuler.Margin.Left + StrangerRuler.ActualWidth);
                        double bb = RootGrid.ActualHeight - (StrangerRuler.Margin.Top + StrangerRuler.ActualHeight);
                        StrangerRuler.Margin = new Thickness(ll, tt, rr, bb);
                        break;
                    case MouseOpration.Remote:
                        //角度旋转
                        Point c = new Point(StrangerRuler.Margin.Left, StrangerRuler.Margin.Top + 25);
                        Point sp = new Point(StrangerRuler.Margin.Left + StrangerRuler.MousedownPoint.X, StrangerRuler.Margin.Top + StrangerRuler.MousedownPoint.Y);
                        Point ep = new Point(ax, ay);
                        double an = MyMath.GetAngle(c, sp, ep);
                        // A negative angle is moved up by 360, and the cast to int drops the
                        // fraction. For example, -30.7 becomes 329.3 and then 329.
                        if (an < 0)
                            an += 360;
                        StrangerRuler.Angle = (int)an;
                        break;
                    case MouseOpration.Draw:
                        Point p = e.GetPosition(StrangerRuler);
                        // Negative offsets are skipped, so the preview never extends back past the
                        // ruler's start.
                        if (p.X >= 0)
                            StrangerRuler.PreviewLine.X2 = p.X;
                        break;
                }
                // Every ruler mode ends by storing the current position, so the next move works
                // from fresh deltas.
                curtainlastX = ax;
                curtainlastY = ay;

            }
            else if (protractor != null)
            {
                switch (MouseOpration)
                {
                    case MouseOpration.Move:
                        {
                            //左
                            double l = protractor.Margin.Left + ax - curtainlastX;
                            //上
                            double t = protractor.Margin.Top + ay - curtainlastY;
                            //右
                            double r = RootGrid.ActualWidth - (l + protractor.ActualWidth);
                            //下
                            double b = RootGrid.ActualHeight - (t + protractor.ActualHeight);
                            protractor.Margin = new Thickness(l, t, r, b);
                            curtainlastX = ax;
                            curtainlastY = ay;
                            break;
                        }
                    case MouseOpration.RedPoint:
                        double x = e.GetPosition(protractor).X;
                        double y = e.GetPosition(protractor).Y;
                        // Handle positions are passed in the protractor's own coordinates, not
                        // RootGrid's.
                        protractor.RedMovePoint(x, y);
                        break;
                    case MouseOpration.BluePoint:
                        double xb = e.GetPosition(protractor).X;
                        double yb = e.GetPosition(protractor).Y;
                        protractor.BlueMovePoint(xb, yb);
                        break;
                    case MouseOpration.Remote:
                        //角度旋转
                        Point c = new Point(curtainlastX, curtainlastY);
                        Point sp = new Point(ax, ay);
                        Point ep = new Point(300 + protractor.Margin.Left, 300 + protractor.Margin.Top);
                        double an = MyMath.GetAngle(ep, c, sp);
                        // Wrapping into -180..180 keeps a small drag from turning into a near-full
                        // turn. For example, 350 becomes -10.
                        if (Math.Abs(an) > 180)
                        {
                            an = an > 0 ? an - 360 : an + 360;
                        }
                        protractor.RotateAngle += an;

                        curtainlastX = ax;
                        curtainlastY = ay;
                        break;
                    case MouseOpration.Draw:
                        break;
                }
            }
            else if (compasses != null)
            {
                // The compass's own MousedownState chooses the action. 0 moves the compass, 1 and
                // 2 move its left and right points, 3 rotates it while drawing an arc, and 4
                // rotates it without drawing.
                switch (compasses.MousedownState)
                {
                    case 0:
                        {
                            //左
                            double l = compasses.Margin.Left + ax - curtainlastX;
                            //上
                            double t = compasses.Margin.Top + ay - curtainlastY;
                            //右
                            double r = RootGrid.ActualWidth - (l + compasses.ActualWidth);
                            //下
                            double b = RootGrid.ActualHeight - (t + compasses.ActualHeight);
                            compasses.Margin = new Thickness(l, t, r, b);
                            curtainlastX = ax;
                            curtainlastY = ay;
                            break;
                        }
                    case 1:
                        double xl = e.GetPosition(compasses).X;
                        double yl = e.GetPosition(compasses).Y;
                        compasses.LeftMovePoint(xl, yl);
                        break;
                    case 2:
                        double xr = e.GetPosition(compasses).X;
                        double yr = e.GetPosition(compasses).Y;
                        compasses.RightMovePoint(xr, yr);
                        break;
                    case 3:
                        //角度旋转
                        Point c = new Point(curtainlastX, curtainlastY);
                        Point sp = new Point(ax, ay);
                        // The rotation pivot is LeftCent, converted from compass coordinates to
                        // RootGrid coordinates by adding the margin.
                        Point roccp = new Point(compasses.LeftCent.X + compasses.Margin.Left,
                            compasses.LeftCent.Y + compasses.Margin.Top);
                        double an = MyMath.GetAngle(roccp, c, sp);
                        if (Math.Abs(an) > 180)
                        {
                            an = an > 0 ? an - 360 : an + 360;
                        }
                        compasses.RotateAngle += an;
                        // The sweep is summed across the drag, so the arc's angle can grow past
                        // what a single step gives and can go negative when the drag turns back.
                        compassCircleAngle += an; //记录转动的角度

                        // roop1 is the rotated tip, moved into the arc's 2r box in the same way as
                        // oRiStartP on press. roop2 = (r,r) is that box's centre.
                        double r = MyMath.GetPointsLenth(compasses.LeftCent, compasses.RightPoint);
                        Point roop1 = MyMath.PointRotate(compasses.LeftCent, compasses.RightPoint, compasses.RotateAngle);
                        Point roop2 = new Point(r, r);
                        roop1.X += r;
                        roop1.Y += r;
                        roop1.X -= compasses.LeftCent.X;
                        roop1.Y -= compasses.LeftCent.Y;
                        curtainlastX = ax;
                        curtainlastY = ay;

                        //左边距离
                        double l = compasses.Margin.Left + compasses.LeftCent.X - r - Common.Utility.WinBoardPara.GraphicalThickness / 2;
                        //上边距离
                        double tp = compasses.Margin.Top + compasses.LeftCent.Y - r - Common.Utility.WinBoardPara.GraphicalThickness / 2;
                        //如果正在记录圆规绘制 则更新数据
                        if (CurrentElement == null) //创建
                        {
                            // The first rotation step creates the arc and stores it in
                            // CurrentElement. Later steps change only its points and sweep and
                            // redraw it.
                            AddCicle(oRiStartP, roop2, roop1, r, compassCircleAngle,
                                 l, tp);
                        }
                        else
                        {
                            // Any element that is not a CircleElement is left alone.
                            if (CurrentElement.GetType() == typeof(CircleElement)) //更新
                            {
                                CircleElement circleElement = (CircleElement)CurrentElement;
                                circleElement.StartPoint = oRiStartP;
                                circleElement.EndPoint = roop1;
                                circleElement.CenterPoint = roop2;
                                circleElement.CirecleAngle = compassCircleAngle;
                                circleElement.DrawCicle();
                            }
                        }
                        break;
                    case 4:
                        //角度旋转
                        Point cp = new Point(curtainlastX, curtainlastY);
                        Point spp = new Point(ax, ay);
                        Point roccpp = new Point(compasses.LeftCent.X + compasses.Margin.Left,
                            compasses.LeftCent.Y + compasses.Margin.Top);
                        // Uses the same pivot and ±180 wrap as state 3, but does not add to
                        // compassCircleAngle and does not touch any arc.
                        double anp = MyMath.GetAngle(roccpp, cp, spp);
                        if (Math.Abs(anp) > 180)
                        {
                            anp = anp > 0 ? anp - 360 : anp + 360;
                        }
                        compasses.RotateAngle += anp;
                        curtainlastX = ax;
                        curtainlastY = ay;
                        break;
                }
            }
        }

        /// <summary>
        /// 工具窗体上鼠标抬起事件
        /// </summary>
        private void RootGrid_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Capture is released first, so the rest of the handler cannot leave the pointer
            // captured.
            RootGrid.ReleaseMouseCapture();
            // The window's Left and Top are subtracted from the line points below, in the same way
            // AddCicle subtracts them from MoveX and MoveY.
            double Left = WriteBoard.Left;
            double Top = WriteBoard.Top;
            if (StrangerRuler != null)
            {
                if (MouseOpration == MouseOpration.Draw)
                {
                    Point p1 = new Point(), p2 = new Point();
                    // The four right angles are handled directly. Each puts the line on the
                    // ruler's drawing edge, offset by half the stroke thickness toward the side
                    // that faces the edge. At 180 and 270 the X offsets are negated because the
                    // ruler runs backwards from its margin. At 270, X1 and X2 also swap ends.
                    if (StrangerRuler.Angle == 0)
                    {
                        p1.X = StrangerRuler.PreviewLine.X1 + StrangerRuler.Margin.Left - Left;
                        p1.Y = StrangerRuler.Margin.Top
                            - Common.Utility.WinBoardPara.GraphicalThickness / 2 - Top + 25;
                        p2.X = StrangerRuler.PreviewLine.X2 + StrangerRuler.Margin.Left - Left;
                        p2.Y = StrangerRuler.Margin.Top - Common.Utility.WinBoardPara.GraphicalThickness / 2
                           - Top + 25;
                    }
                    else if (StrangerRuler.Angle == 180)
                    {
                        p1.X = -StrangerRuler.PreviewLine.X1 + StrangerRuler.Margin.Left - Left;
                        p1.Y = StrangerRuler.Margin.Top + Common.Utility.WinBoardPara.GraphicalThickness / 2 - Top + 25;
                        p2.X = -StrangerRuler.PreviewLine.X2 + StrangerRuler.Margin.Left - Left;
                        p2.Y = StrangerRuler.Margin.Top + Common.Utility.WinBoardPara.GraphicalThickness / 2 - Top + 25;
                    }
                    else if (StrangerRuler.Angle == 90)
                    {
                        p1.Y = StrangerRuler.PreviewLine.X1 + StrangerRuler.Margin.Top - Top + 25;
                        p1.X = StrangerRuler.Margin.Left + Common.Utility.WinBoardPara.GraphicalThickness / 2 - Left;
                        p2.Y = StrangerRuler.PreviewLine.X2 + StrangerRuler.Margin.Top - Top + 25;
                        p2.X = StrangerRuler.Margin.Left + Common.Utility.WinBoardPara.GraphicalThickness / 2 - Left;
                    }
                    else if (StrangerRuler.Angle == 270)
                    {
                        p1.Y = -StrangerRuler.PreviewLine.X2 + StrangerRuler.Margin.Top - Top + 25;
                        p1.X = StrangerRuler.Margin.Left - Common.Utility.WinBoardPara.GraphicalThickness / 2 - Left;
                        p2.Y = -StrangerRuler.PreviewLine.X1 + StrangerRuler.Margin.Top - Top + 25;
                        p2.X = StrangerRuler.Margin.Left - Common.Utility.WinBoardPara.GraphicalThickness / 2 - Left;
                    }
                    else
                    {
                        // In the general case the edge point is pushed across the ruler by half
                        // the thickness, and the X offsets are laid along the angle. At 0° this
                        // gives centerP = (Margin.Left, Margin.Top+25-offSet) and p1 =
                        // (X1+Margin.Left-Left, Margin.Top+25-offSet-Top), which is the same as
                        // the 0 branch.
                        double asinA = StrangerRuler.Angle * Math.PI / 180;
                        double offSet = Common.Utility.WinBoardPara.GraphicalThickness / 2;
                        Point centerP = new Point(StrangerRuler.Margin.Left + offSet * Math.Sin(asinA),
                            StrangerRuler.Margin.Top + 25 - offSet * Math.Cos(asinA));
                        p1.X = StrangerRuler.PreviewLine.X1 * Math.Cos(asinA) + centerP.X - Left;
                        p1.Y = StrangerRuler.PreviewLine.X1 * Math.Sin(asinA) + centerP.Y - Top;
                        p2.X = StrangerRuler.PreviewLine.X2 * Math.Cos(asinA) + centerP.X - Left;
                        p2.Y = StrangerRuler.PreviewLine.X2 * Math.Sin(asinA) + centerP.Y - Top;
                    }
                    // Points are converted from RootGrid to the ink panel's coordinates, because
                    // AddLineSegment receives them in that space.
                    p1 = RootGrid.TranslatePoint(p1, InkElement);
                    p2 = RootGrid.TranslatePoint(p2, InkElement);
                    // A failure while adding the segment is only logged, so the preview is still
                    // hidden and the drag still ends.
                    try
                    {
                        WriteBoard.AddLineSegment(p1, p2);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.WriteLog(ex.Message);
                    }
                    StrangerRuler.PreviewLine.Visibility = Visibility.Hidden;
                }
            }
            else if (compasses != null && (compasses.MousedownState == 3 || compasses.MousedownState == 1))
            {
                if (CurrentElement != null && CurrentElement.GetType() == typeof(CircleElement)) //更新
                {
                    double angle = ((CircleElement)CurrentElement).CirecleAngle;
                    // The magnitude of the sweep is capped at 360, and 359 is rounded up to 360.
                    // The arc is kept only if the whole-degree part is not zero. For example, -45
                    // gives 45, which is kept and recorded for undo. A sweep of 0.6 truncates to
                    // 0, and that arc is removed from the panel.
                    double ag = Math.Abs(angle) > 360 ? 360 : Math.Abs(angle) == 359 ? 360 : Math.Abs(angle);
                    if ((int)ag != 0)
                    {
                        undoManager.AddHistory(new HistoryAdd(CurrentElement));
                        ((CircleElement)CurrentElement).StartPoint = oRiStartP;
                    }
                    else
                    {
                        InkElement.Children.Remove(CurrentElement);
                    }
                    // LeftCent is rotated about the old pivot by the compass angle. The old pivot
                    // is then rotated back about that result. The margin shifts by how far the
                    // back-rotated pivot lands from lasp, and LeftCent becomes the new pivot.
                    // Right and bottom are fixed at -548.
                    Point roopp1 = RotateAnglePoint2(compasses.RotateAngle);
                    double l = roopp1.X;
                    double tp = roopp1.Y;
                    Point oropRotatePoint1 = RotateAnglePoint3(-compasses.RotateAngle, l, tp);
                    compasses.Margin = new Thickness(compasses.Margin.Left + oropRotatePoint1.X - lasp.X,
                            compasses.Margin.Top + oropRotatePoint1.Y - lasp.Y,
                            -548,
                            -548);
                    lasp = compasses.LeftCent;
                }
                else
                {
                    Point roopp1 = RotateAnglePoint2(compasses.RotateAngle);
                    double l = roopp1.X;
                    double tp = roopp1.Y;
                    Point oropRotatePoint1 = RotateAnglePoint3(-compasses.RotateAngle, l, tp);
                    // The angle is read before the margin change and written back after it, so the
                    // compass keeps the rotation it had at release.
                    double a = compasses.RotateAngle;
                    compasses.Margin = new Thickness(compasses.Margin.Left + oropRotatePoint1.X - lasp.X,
                            compasses.Margin.Top + oropRotatePoint1.Y - lasp.Y,
                            -548,
                            -548);
                    compasses.RotateAngle = a;
                    lasp = compasses.LeftCent;
                }
            }
        }

        /// <summary>
        /// 增加弧线段
        /// </summary>
        private void AddCicle(Point startP, Point center, Point end, double r, double angle, double left, double top)
        {
            double Left = WriteBoard.Left;
            double Top = WriteBoard.Top;
            CircleElement circle = new CircleElement(Common.Utility.WinBoardPara.GraphicalThickness, Common.Utility.WinBoardPara.GraphicalColor, startP, end,
                        center,
                        angle,
                        "")
            {
                Id = DateTime.Now.Ticks
            };
            circle.CenterPoint = center;
            circle.MoveX = left - Left;
            circle.MoveY = top - Top;
            // The box is the diameter plus one stroke thickness, so the stroke is not clipped at
            // the edges.
            circle.Width = r * 2 + Common.Utility.WinBoardPara.GraphicalThickness;
            circle.Height = r * 2 + Common.Utility.WinBoardPara.GraphicalThickness;
            circle.Draw();
            //操作集合更新
            InkElement.Children.Add(circle);
            // The element goes into the panel before it gets a z-index from the board, and that
            // value is mirrored into Panel.ZIndex.
            circle.Zindex = WriteBoard.GetZindex();
            circle.SetValue(Panel.ZIndexProperty, circle.Zindex);
            // Right and bottom margins come from this control's size, and a NaN width or height
            // counts as 0.
            circle.Margin = new Thickness(circle.MoveX, circle.MoveY, ActualWidth - circle.MoveX - (double.IsNaN(circle.Width) ? 0 : circle.Width)
                 , ActualHeight - circle.MoveY - (double.IsNaN(circle.Height) ? 0 : circle.Height));
            CurrentElement = circle;
        }

        /// <summary>
        /// Returns LeftCent rotated by angle degrees about the pivot lasp. For example, LeftCent
        /// (110,100), lasp (100,100) and 90° give (100,110).
        /// </summary>
        public Point RotateAnglePoint2(double angle)
        {
            Point p = new Point(compasses.LeftCent.X, compasses.LeftCent.Y);
            Point result = new Point();
            Matrix mtr = Matrix.Identity;
            mtr.RotateAt(angle, lasp.X, lasp.Y);
            result = p * mtr;
            return result;
        }

        /// <summary>
        /// Returns lasp rotated by angle degrees about (X,Y). MouseUp passes the negated compass
        /// angle, which undoes the rotation that RotateAnglePoint2 applied.
        /// </summary>
        public Point RotateAnglePoint3(double angle, double X, double Y)
        {
            Point p = new Point(lasp.X, lasp.Y);
            Point result = new Point();
            Matrix mtr = Matrix.Identity;
            mtr.RotateAt(angle, X, Y);
            result = p * mtr;
            return result;
        }
    }
}
