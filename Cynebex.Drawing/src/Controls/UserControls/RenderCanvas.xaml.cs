/*
 * Turns mouse, stylus and touch input into live preview visuals for pens, shapes and erasers,
 * drawn under one DrawingVisual that is the canvas's only visual child. Every pointer handler
 * funnels into InkDown, InkMove and InkUp, which share three maps: CanNextStroke (each pressed
 * device and its last point), LastStroke (each device's preview) and TouchGroup (clusters of
 * nearby touch contacts). Five contacts landing inside a 180-unit box merge into one point eraser
 * keyed by a synthetic device. When the last device lifts, all of this state is reset, and a
 * background loop ends strokes for styluses that left the canvas without an up.
 */
using Microsoft.Ink;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;

namespace Cynebex.Drawing.Controls.UserControls
{
    public class RenderCanvas : InkCanvas
    {
        /// <summary>
        /// Holds rootdv as the canvas's single visual child; VisualChildrenCount and GetVisualChild
        /// read from it, so a preview shows only while it sits under rootdv.
        /// </summary>
        private VisualCollection visuals;
        /// <summary>
        /// Passed into every eraser preview built here (point, area, object and the five-contact
        /// eraser); nothing else in this class reads it.
        /// </summary>
        public RalnebexInkCanvas WriteParent
        {
            get { return (RalnebexInkCanvas)GetValue(WriteParentProperty); }
            set { SetValue(WriteParentProperty, value); }
        }
        /// <summary>
        /// Registered without metadata, so it defaults to null and eraser previews receive null
        /// until a parent is assigned.
        /// </summary>
        public static readonly DependencyProperty WriteParentProperty = DependencyProperty.Register("WriteParent", typeof(RalnebexInkCanvas), typeof(RenderCanvas));
        /// <summary>
        /// Parent of all preview visuals. InkDown, CheckFivePointEraser and InkUp add and remove
        /// its children, and InkDown treats an empty Children list as a sign that LastStroke
        /// entries are stale.
        /// </summary>
        public DrawingVisual rootdv = new DrawingVisual();
        /// <summary>
        /// Tick count (100 ns units) of the latest stylus enter or down. It is static, so every
        /// RenderCanvas shares it, and OnMouseDown compares against it to spot mouse events that
        /// follow a touch.
        /// </summary>
        private static long LastTouchDownTime;
        private bool _isEraser;
        /// <summary>
        /// True when the gesture came from a stylus, or a mouse press came within a second of a
        /// touch; while true, mouse moves, ups and leaves are ignored unless the mode is Eraser.
        /// </summary>
        private bool IsTouch;
        /// <summary>
        /// Set in OnStylusEnter so the OnStylusDown for the same contact skips a second InkDown;
        /// cleared there and in OnStylusUp.
        /// </summary>
        private bool stylusenter = false;
        public int InfaredcurDevice = -1;
        public int EraserDevice = -1;
        /// <summary>
        /// Toggle that makes eraser moves record only every second qualifying point; one flag
        /// serves all devices and is reset to false whenever a point is added.
        /// </summary>
        private bool EraserTouchNext;
        /// <summary>
        /// Assigned in InkUp right before MouseUpEventHandler fires, so handlers read it to learn
        /// whose stroke in LastStroke just ended; for a five-contact eraser it is the synthetic
        /// eraser device.
        /// </summary>
        public InputDevice curDevice;//当前操作设备Id  能用于检测鼠标左键时的事件
        public Dictionary<int, Cynebex.Drawing.Controls.PaintControls.PenVisual.PreviewDrawingVisual> LastEraserStroke = new Dictionary<int, Controls.PaintControls.PenVisual.PreviewDrawingVisual>();
        /// <summary>
        /// Preview per device for the stroke in progress. An entry outlives its removal from rootdv
        /// in InkUp, so MouseUpEventHandler subscribers can still read the finished preview;
        /// entries are dropped once CanNextStroke is empty.
        /// </summary>
        public Dictionary<InputDevice, Cynebex.Drawing.Controls.PaintControls.PenVisual.PreviewDrawingVisual> LastStroke = new Dictionary<InputDevice, Controls.PaintControls.PenVisual.PreviewDrawingVisual>();
        /// <summary>
        /// Every device currently pressed, with its most recent point. An empty map means no
        /// gesture is running: a stylus eraser starts only then, and InkUp resets all state when it
        /// empties.
        /// </summary>
        public Dictionary<InputDevice, BoolPoint> CanNextStroke = new Dictionary<InputDevice, BoolPoint>();
        /// <summary>
        /// Per-device record kept in CanNextStroke; LastPoint feeds ResetStylus and the bounding
        /// boxes that size touch groups and the five-contact eraser.
        /// </summary>
        public class BoolPoint
        {
            public bool CanNextStroke;
            public Point LastPoint;
        }
        /// <summary>
        /// Clusters of touch contacts that landed close together; CheckFivePointEraser builds them,
        /// GetMovePoint reads them, and CheckEraserUp and RemoveUnActiveDevice shrink them.
        /// </summary>
        private List<PointGroup> TouchGroup = new List<PointGroup>();
        /// <summary>
        /// Placeholder device with no target and no source; it serves as the LastStroke key and
        /// preview owner of a five-contact eraser, so the eraser stroke is not tied to any one
        /// finger.
        /// </summary>
        private class EraserTouchDevice : InputDevice
        {
            public EraserTouchDevice() : base() { }
            public override IInputElement Target
            {
                get { return null; }
            }

            public override PresentationSource ActiveSource
            {
                get { return null; }
            }
        }
        /// <summary>
        /// One cluster of contacts. device is the first contact until SetEraserDevice swaps in a
        /// synthetic one; devices lists members, including lifted ones until they are pruned;
        /// IsEraser marks a five-contact eraser.
        /// </summary>
        private class PointGroup
        {
            public InputDevice device;
            public List<InputDevice> devices;
            public bool IsEraser;
            public StreamGeometry geometry;
            public PointGroup()
            {
                geometry = new StreamGeometry();
            }
            /// <summary>
            /// Gives the group a fresh synthetic device; called when a group converts to an eraser.
            /// </summary>
            public void SetEraserDevice()
            {
                device = new EraserTouchDevice();
            }
        }
        /// <summary>
        /// A non-null Background makes the whole canvas hit-testable. EditingMode None keeps the
        /// base InkCanvas from collecting ink, since the overrides below handle input, and rootdv
        /// goes into a VisualCollection parented to this canvas so it becomes the rendered child.
        /// </summary>
        public RenderCanvas()
        {
            this.Background = new SolidColorBrush(Colors.Red);
            EditingMode = InkCanvasEditingMode.None;

            Loaded += RenderCanvas_Loaded;

            visuals = new VisualCollection(this);
            visuals.Add(rootdv);

            // Capture changes are forwarded to the shared WinBoardPara handlers with this canvas
            // as sender.
            GotMouseCapture += (s, e) => { Common.Utility.WinBoardPara.OnGotMouseCaptureEventHandler(this, e); };
            LostMouseCapture += (s, e) => { Common.Utility.WinBoardPara.OnLostMouseCaptureEventHandler(this, e); };

        }

        private void RenderCanvas_Loaded(object sender, RoutedEventArgs e)
        {
            // Starts the 150 ms cleanup loop on a worker thread; that loop touches the shared maps
            // only through the Dispatcher.
            System.Threading.Tasks.Task.Factory.StartNew(ResetStylus);
            return;
        }
        /// <summary>
        /// Drops tracked devices, groups and previews from the maps but leaves rootdv's children in
        /// place, unlike Clear.
        /// </summary>
        public void InitTouch()
        {
            CanNextStroke.Clear();
            TouchGroup.Clear();
            LastStroke.Clear();
            return;
        }
        /// <summary>
        /// Runs without end. Each pass walks CanNextStroke and, for any stylus no longer over a
        /// RenderCanvas, calls InkUp at its last recorded point, closing a stroke whose up never
        /// arrived. Mouse devices fail the StylusDevice cast and are left alone.
        /// </summary>
        public async void ResetStylus()
        {
            while (true)
            {
                try
                {
                    // Count and key list are re-read through the Dispatcher on each iteration
                    // because the UI thread can add or remove devices in between; the index guard
                    // in the callback covers a snapshot shorter than the count read just before.
                    for (int i = 0; i < this.Dispatcher.Invoke(() => CanNextStroke.Keys.Count); i++)
                    {
                        var list = this.Dispatcher.Invoke(() => CanNextStroke.Keys.ToList());
                        var index = i;
                        // The point is read before the callback is queued, so InkUp gets the
                        // position recorded at that moment.
                        var point = this.Dispatcher.Invoke(() => CanNextStroke[list[index]].LastPoint);
                        await this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            if (list.Count > index)
                            {
                                StylusDevice stylus = list[index] as StylusDevice;
                                if (stylus != null)
                                {
                                    // Only the runtime type name is compared, so a null
                                    // DirectlyOver or any element of another type under the stylus
                                    // ends the stroke.
                                    if (stylus.DirectlyOver == null || stylus.DirectlyOver.GetType().Name != "RenderCanvas")
                                    {
                                        Console.WriteLine("RenderCanvas.ResetStylus: 清除残留设备");
                                        this.InkUp(point, stylus);
                                    }
                                }
                            }
                        }));
                    }
                }
                catch (Exception e)
                {
                    // Any exception in a pass, for example a key removed between two Invoke calls,
                    // is logged and the loop carries on after the delay.
                    Common.Utility.LogHelper.WriteLog(e.ToString());
                }
                await System.Threading.Tasks.Task.Delay(150);//等待150ms
            }
        }
        private bool IsEraser
        {
            set
            {
                if (_isEraser != value)
                {
                    _isEraser = value;
                }
            }
            get
            {
                return _isEraser;
            }
        }
        /// <summary>
        /// When true, the stylus handlers return before drawing, leaving mouse input as the only
        /// way to draw. Defaults to false.
        /// </summary>
        public bool OnlyMouse
        {
            get { return (bool)GetValue(OnlyMouseProperty); }
            set { SetValue(OnlyMouseProperty, value); }
        }
        public static readonly DependencyProperty OnlyMouseProperty = DependencyProperty.Register("OnlyMouse",
    typeof(bool), typeof(Cynebex.Drawing.Controls.CustomControls.CustomRadio), new PropertyMetadata(false));
        /// <summary>
        /// Raised with a null sender and empty args on stylus enter or down outside Roam mode, so
        /// subscribers learn only that a touch began.
        /// </summary>
        public event EventHandler TouchDownEventHandler;
        /// <summary>
        /// Raised by InkUp when a stroke ends, with a null sender; curDevice and LastStroke carry
        /// the details.
        /// </summary>
        public event EventHandler MouseUpEventHandler;
        private void RaiseMouseUpEventHandler()
        {
            if (MouseUpEventHandler != null)
            {
                MouseUpEventHandler(null, EventArgs.Empty);
            }
        }
        private void RaiseTouchDownEventHandler()
        {
            if (TouchDownEventHandler != null)
            {
                TouchDownEventHandler(null, EventArgs.Empty);
            }
        }
        #region 鼠标操作
        /// <summary>
        /// The mouse is captured before the MoveElemnt check, matching the unconditional release in
        /// OnMouseUp. A press more than 1 s (10,000,000 ticks) after the last stylus down counts as
        /// real mouse input; within that window it counts as touch and only Eraser mode draws from
        /// it. Example: stylus down at tick T and mouse down at T + 3,000,000 (0.3 s) gives IsTouch
        /// true, so no pen stroke starts.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            this.CaptureMouse();
            if (Common.Utility.WinBoardPara.MoveElemnt) return;

            if ((DateTime.Now.Ticks - LastTouchDownTime > 10000000))//超过1秒为鼠标绘制
            {
                IsTouch = false;
            }
            else
            {
                IsTouch = true;
            }
            // In Eraser mode even a press that follows a touch starts the eraser.
            if (Common.Utility.WinBoardPara.EditMode == Common.EditMode.Eraser || !IsTouch)
            {
                InkDown(e.GetPosition(this), e.Device);
            }
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (Common.Utility.WinBoardPara.MoveElemnt) return;
            // Same filter as in OnMouseUp and OnMouseLeave: mouse input that follows a touch is
            // dropped unless erasing, since the stylus handlers already draw that contact.
            if (IsTouch && Common.Utility.WinBoardPara.EditMode != Common.EditMode.Eraser) return;
            // Moves with the left button up do not draw.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                InkMove(e.GetPosition(this), e.Device);
            }
        }
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            this.ReleaseMouseCapture();
            if (Common.Utility.WinBoardPara.MoveElemnt) return;
            if (IsTouch && Common.Utility.WinBoardPara.EditMode != Common.EditMode.Eraser) return;

            InkUp(e.GetPosition(this), e.Device);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            if (Common.Utility.WinBoardPara.MoveElemnt) return;
            if (IsTouch && Common.Utility.WinBoardPara.EditMode != Common.EditMode.Eraser) return;

            // Leaving with the button held ends the stroke at the exit point.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                InkUp(e.GetPosition(this), e.Device);
            }
        }
        #endregion
        #region 触屏操作,鼠标落笔
        /// <summary>
        /// If Enter runs first for a contact, this handler starts the stroke and sets stylusenter
        /// so the following OnStylusDown skips the duplicate. Outside Roam mode the event is marked
        /// handled and TouchDownEventHandler fires. In Eraser mode only a contact arriving while
        /// nothing is tracked starts an eraser, so extra fingers cannot open a second one.
        /// </summary>
        protected override void OnStylusEnter(StylusEventArgs e)//鼠标落笔:Enter、down事件
        {
            stylusenter = true;
            if (OnlyMouse) { return; }
            if (Common.Utility.WinBoardPara.MoveElemnt) return;
            if (Common.Utility.WinBoardPara.EditMode != Common.EditMode.Roam)
            {
                e.Handled = true;
                RaiseTouchDownEventHandler();
            }
            // Recorded for OnMouseDown's one-second test.
            LastTouchDownTime = DateTime.Now.Ticks;
            IsTouch = true;

            if (Common.Utility.WinBoardPara.EditMode != Common.EditMode.Eraser)
            {
                InkDown(new Point(e.GetPosition(this).X, e.GetPosition(this).Y), e.Device);
            }
            else
            {
                if (CanNextStroke.Count == 0)
                {
                    InkDown(new Point(e.GetPosition(this).X, e.GetPosition(this).Y), e.Device);
                }
            }
        }
        protected override void OnStylusDown(StylusDownEventArgs e)
        {
            if (OnlyMouse) { return; }
            // The contact was already started by OnStylusEnter; clearing the flag here lets the
            // next contact that arrives without an Enter start through Down.
            if (stylusenter) { stylusenter = false; return; }
            if (Common.Utility.WinBoardPara.MoveElemnt) return;
            if (Common.Utility.WinBoardPara.EditMode != Common.EditMode.Roam)
            {
                e.Handled = true;
                RaiseTouchDownEventHandler();
            }
            LastTouchDownTime = DateTime.Now.Ticks;
            IsTouch = true;
            if (Common.Utility.WinBoardPara.EditMode != Common.EditMode.Eraser)
            {
                InkDown(new Point(e.GetPosition(this).X, e.GetPosition(this).Y), e.Device);
            }
            else
            {
                if (CanNextStroke.Count == 0)
                {
                    InkDown(new Point(e.GetPosition(this).X, e.GetPosition(this).Y), e.Device);
                }
            }
        }
        /// <summary>
        /// Pen and shape modes forward every point of the packet; Eraser mode forwards only the
        /// current position, and only while at most one preview is tracked.
        /// </summary>
        protected override void OnStylusMove(StylusEventArgs e)
        {
            if (OnlyMouse) { return; }
            if (Common.Utility.WinBoardPara.EditMode != Common.EditMode.Roam)
            {
                e.Handled = true;
            }
            IsTouch = true;
            if (Common.Utility.WinBoardPara.EditMode != Common.EditMode.Eraser)
            {
                // With UseMouseActive off, every stylus point drives the stroke. With it on, a
                // lone contact is not fed from here and points are forwarded only once two or more
                // devices are tracked.
                if (!Common.Utility.AppConfigHelper.curCfg.UseMouseActive)
                {
                    List<Point> stylusPoints = new List<Point>();
                    foreach (StylusPoint item in e.GetStylusPoints(this))
                    {
                        stylusPoints.Add(new Point(item.X, item.Y));
                    }
                    InkMove(stylusPoints, e.Device);
                }
                else
                {
                    if (CanNextStroke.Count > 1)
                    {
                        List<Point> stylusPoints = new List<Point>();
                        foreach (StylusPoint item in e.GetStylusPoints(this))
                        {
                            stylusPoints.Add(new Point(item.X, item.Y));
                        }
                        InkMove(stylusPoints, e.Device);
                    }
                }
            }
            else
            {
                if (LastStroke.Count <= 1)
                {
                    InkMove(new Point(e.GetPosition(this).X, e.GetPosition(this).Y), e.Device);
                }
            }
        }
        /// <summary>
        /// 因为笔尖压力值可能出现 0 
        /// 导致OnStylusUp方法不会被调用，需要检测该情况
        /// </summary>
        /// <param name="e"></param>
        protected override void OnStylusLeave(StylusEventArgs e)
        {
            // Only a device still tracked is closed, so a leave after a normal up does nothing.
            if ((CanNextStroke.ContainsKey(e.Device)))
            {
                this.OnStylusUp(e);
            }
        }

        /// <summary>
        /// Sets IsTouch so a mouse up that follows the touch is ignored. In Eraser mode the up is
        /// handled only while at most one preview exists, matching OnStylusMove.
        /// </summary>
        protected override void OnStylusUp(StylusEventArgs e)
        {
            stylusenter = false;
            if (OnlyMouse) { return; }
            IsTouch = true;
            if (Common.Utility.WinBoardPara.EditMode != Common.EditMode.Eraser)
            {
                InkUp(new Point(e.GetPosition(this).X, e.GetPosition(this).Y), e.Device);
            }
            else
            {
                if (LastStroke.Count <= 1)
                {
                    InkUp(new Point(e.GetPosition(this).X, e.GetPosition(this).Y), e.Device);
                }
            }
        }
        #endregion
        /// <summary>
        /// Bounding box of the last points of the group's still-tracked members plus a candidate
        /// point; X == -1 means no candidate, matching the (-1,-1) GetMovePoint returns when
        /// nothing is found. Example: members at (100,100) and (150,120) with candidate (130,200)
        /// give Rect(100,100,50,100). With no points at all Min throws, which
        /// CheckFivePointEraser's catch turns into false.
        /// </summary>
        private Rect CheckPointsSize(PointGroup l, Point point)
        {
            List<double> xl = new List<double>();
            List<double> yl = new List<double>();
            foreach (var item in l.devices)
            {
                if (CanNextStroke.ContainsKey(item))
                {
                    xl.Add(CanNextStroke[item].LastPoint.X);
                    yl.Add(CanNextStroke[item].LastPoint.Y);
                }
            }
            if (point.X != -1)
            {
                xl.Add(point.X);
                yl.Add(point.Y);
            }
            Rect rect = new Rect(0, 0, 0, 0);
            rect = new Rect(xl.Min(), yl.Min(), xl.Max() - xl.Min(), yl.Max() - yl.Min());
            return rect;
        }
        /// <summary>
        /// Same box without a candidate point. Members no longer in CanNextStroke are skipped; if
        /// none remain, the failure is logged and Rect(0,0,0,0) is returned, which the caller reads
        /// as width 0.
        /// </summary>
        private Rect CheckPointsSize(PointGroup l)
        {
            try
            {
                List<double> xl = new List<double>();
                List<double> yl = new List<double>();
                foreach (var item in l.devices)
                {
                    if (CanNextStroke.ContainsKey(item))
                    {
                        xl.Add(CanNextStroke[item].LastPoint.X);
                        yl.Add(CanNextStroke[item].LastPoint.Y);
                    }

                }
                Rect rect = new Rect(0, 0, 0, 0);
                rect = new Rect(xl.Min(), yl.Min(), xl.Max() - xl.Min(), yl.Max() - yl.Min());
                return rect;
            }
            catch (Exception ex)
            {
                Common.Utility.LogHelper.WriteLog("CheckPointsSize*****" + ex.Message);
            }
            return new Rect(0, 0, 0, 0);
        }
        /// <summary>
        /// Sorts a newly pressed device into TouchGroup. It joins the first group whose box, with
        /// the new point added, fits within 180 by 180, or else starts a new group. A plain group
        /// that reaches five members becomes an eraser; a device joining an existing eraser is
        /// absorbed and loses its preview. Returns true when an eraser forms or is joined or a new
        /// group opens beside others; false for the very first group, for plain groups below or
        /// above five, and on any exception. InkDown ignores the result.
        /// </summary>
        public bool CheckFivePointEraser(InputDevice device, Point p)
        {
            try
            {
                if (TouchGroup.Count == 0)
                {
                    TouchGroup.Add(new PointGroup() { IsEraser = false, devices = new List<InputDevice>() { device }, device = device });
                    return false;
                }
                int index = 0;
                foreach (var item in TouchGroup)
                {
                    // Mouse entries are pruned from each group before measuring, so mouse devices
                    // neither count toward the five contacts nor widen the box.
                    for (int i = 0; i < item.devices.Count;)
                    {
                        if (item.devices[i].ToString().Contains("Mouse"))
                        {
                            item.devices.RemoveAt(i);
                        }
                        else
                        {
                            i++;
                        }
                    }
                    // index counts groups visited, so when the match is found it is one past the
                    // current group; it is decremented below to address this group.
                    index++;
                    var rect = CheckPointsSize(item, p);
                    // The limit applies to the box after adding the new point, so a contact 200
                    // units from an existing member goes to another group instead.
                    if ((rect.Height <= 180 && rect.Width <= 180))
                    {
                        if (item.IsEraser == false)
                        {
                            item.devices.Add(device);
                            // Exactly the fifth member converts the group; later arrivals to a
                            // plain group take the Count > 5 branch.
                            if (item.devices.Count == 5)
                            {
                                Common.Utility.LogHelper.WriteLog("Check Eraser");
                                int ret = 1;
                                index = index - 1;
                                if (ret != 0)
                                {
                                    if (index >= 0 && index < TouchGroup.Count)
                                    {
                                        TouchGroup[index].IsEraser = true;
                                        var r = CheckPointsSize(TouchGroup[index]);
                                        // A zero-width box, such as one where no member is still
                                        // tracked or all share one X, stops the conversion here.
                                        if (r.Width == 0)
                                        {
                                            return false;
                                        }
                                        // Eraser size is the larger side plus 20, never below 150.
                                        // Example: a 120 × 90 box gives 140, raised to 150; a 170
                                        // × 100 box gives 190.
                                        Point center = new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
                                        var len = r.Width > r.Height ? r.Width : r.Height;
                                        len = len + 20;
                                        len = len < 150 ? 150 : len;
                                        // The group now answers to a fresh EraserTouchDevice that
                                        // keys the eraser preview in LastStroke; members keep
                                        // their own devices in the list so GetMovePoint can
                                        // redirect their moves.
                                        TouchGroup[index].SetEraserDevice();
                                        Cynebex.Drawing.Controls.PaintControls.PenVisual.PreviewPointEraser prev = new Controls.PaintControls.PenVisual.PreviewPointEraser(center, len, TouchGroup[index].device, WriteParent);
                                        prev.AddPoint(center, false);
                                        rootdv.Children.Add(prev);
                                        LastStroke.Add(TouchGroup[index].device, prev);

                                        // Each member's pen or shape preview is removed from
                                        // rootdv and LastStroke, so strokes begun before
                                        // conversion stop drawing.
                                        foreach (var it in TouchGroup[index].devices)
                                        {
                                            if (LastStroke.ContainsKey(it))
                                            {
                                                rootdv.Children.Remove(LastStroke[it]);
                                                LastStroke.Remove(it);
                                            }
                                        }

                                        // Members are taken out of every other group and groups
                                        // left empty are deleted, so each contact belongs to the
                                        // eraser alone.
                                        foreach (var it in TouchGroup[index].devices)
                                        {
                                            for (int i = 0; i < TouchGroup.Count; i++)
                                            {
                                                if (i != index)
                                                {
                                                    if (TouchGroup[i].devices.Contains(it))
                                                    {
                                                        TouchGroup[i].devices.Remove(it);
                                                    }
                                                    if (TouchGroup[i].devices.Count == 0)
                                                    {
                                                        TouchGroup.RemoveAt(i);
                                                        i--;
                                                    }
                                                }

                                            }
                                        }
                                    }
                                }
                                return true;
                            }
                            else if (item.devices.Count < 5)
                            {
                                return false;
                            }
                            else if (item.devices.Count > 5)
                            {
                                // A sixth or later contact in a plain group keeps its membership
                                // but loses its preview.
                                if (LastStroke.ContainsKey(device))
                                {
                                    rootdv.Children.Remove(LastStroke[device]);
                                    LastStroke.Remove(device);
                                }
                                return false;
                            }
                        }
                        else
                        {
                            // A contact near an existing eraser joins it; its own preview is
                            // removed, so it only steers the eraser.
                            item.devices.Add(device);
                            if (LastStroke.ContainsKey(device))
                            {
                                rootdv.Children.Remove(LastStroke[device]);
                                LastStroke.Remove(device);
                            }
                            return true;
                        }
                    }
                }
                // No group was close enough, so the device starts its own.
                TouchGroup.Add(new PointGroup() { IsEraser = false, devices = new List<InputDevice>() { device }, device = device });
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Maps a raw device and point to the stroke they extend. A member of an eraser group gets
        /// the synthetic device, the group box center and an eraser width (larger side + 20, at
        /// least 150). A member of a plain group passes through unchanged with thickness -1. A
        /// device in no group returns false with null and (-1,-1).
        /// </summary>
        public bool GetMovePoint(InputDevice indevice, Point inp, out InputDevice device, out Point p, out double thickness)
        {
            for (int i = 0; i < TouchGroup.Count; i++)
            {
                if (TouchGroup[i].IsEraser)
                {
                    if (TouchGroup[i].devices.Contains(indevice))
                    {
                        device = TouchGroup[i].device;
                        var rect = CheckPointsSize(TouchGroup[i]);
                        p = new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
                        thickness = rect.Width > rect.Height ? rect.Width : rect.Height;
                        thickness = thickness + 20;
                        thickness = thickness < 150 ? 150 : thickness;
                        // If the eraser preview is gone from LastStroke, the group reverts to a
                        // plain group led by this device with its member list emptied, and the
                        // device gets a fresh preview from GetPreviewDV so drawing resumes at inp.
                        if (!LastStroke.ContainsKey(device))
                        {
                            TouchGroup[i].device = indevice;
                            TouchGroup[i].devices.Clear();
                            TouchGroup[i].IsEraser = false;
                            device = TouchGroup[i].device;
                            p = inp;
                            thickness = -1;
                            if (!LastStroke.ContainsKey(device))
                            {
                                LastStroke.Add(device, GetPreviewDV(inp));
                            }
                        }
                        return true;
                    }
                }
                else
                {
                    if (TouchGroup[i].devices.Contains(indevice))
                    {
                        device = indevice;
                        p = inp;
                        thickness = -1;
                        return true;
                    }
                }
            }
            device = null;
            p = new Point(-1, -1);
            thickness = -1;
            return false;
        }
        /// <summary>
        /// Builds a pen or shape preview from the current EditMode and PenType or GraphicalType,
        /// returning null for any mode or type not listed; GetMovePoint uses it when an eraser
        /// group reverts.
        /// </summary>
        private Cynebex.Drawing.Controls.PaintControls.PenVisual.PreviewDrawingVisual GetPreviewDV(Point p)
        {
            Cynebex.Drawing.Controls.PaintControls.PenVisual.PreviewDrawingVisual pv = null;
            switch (Common.Utility.WinBoardPara.EditMode)
            {
                case Common.EditMode.Pen:
                    switch (Common.Utility.WinBoardPara.PenType)
                    {
                        case Common.PenType.Line:
                            pv = new Controls.PaintControls.PenVisual.PreviewLine(p);
                            break;
                        case Common.PenType.Light:
                            pv = new Controls.PaintControls.PenVisual.PreviewLine(p, true);
                            break;
                        case Common.PenType.Dash:
                            pv = new Controls.PaintControls.PenVisual.PreviewDash(p);
                            break;
                        case Common.PenType.Wave:
                            pv = new Controls.PaintControls.PenVisual.PreviewWare(p);
                            break;
                        case Common.PenType.Texture:
                            pv = new Controls.PaintControls.PenVisual.PreviewTexture(p, Common.Utility.WinBoardPara.PenTexturePath);
                            break;
                        case Common.PenType.Img:
                            pv = new Controls.PaintControls.PenVisual.PreviewImageLine(p, Common.Utility.WinBoardPara.PenImgPath);
                            break;
                        case Common.PenType.Brush:
                            pv = new Controls.PaintControls.PenVisual.PreviewBrush(p);
                            break;
                        default:
                            break;
                    }
                    break;
                case Common.EditMode.Grahpical:
                    switch (Common.Utility.WinBoardPara.GraphicalType)
                    {
                        case Common.GraphicalObj.ArrowDouble:
                            pv = new Controls.PaintControls.PenVisual.PreviewArrowDouble(p);
                            break;
                        case Common.GraphicalObj.PointLine:
                            pv = new Controls.PaintControls.PenVisual.PreviewPointLine(p);
                            break;
                        case Common.GraphicalObj.DashLine:
                            pv = new Controls.PaintControls.PenVisual.PreviewPointLine(p, true);
                            break;
                        // ArrowLeft and ArrowRight both build a PreviewArrow.
                        case Common.GraphicalObj.ArrowLeft:
                            pv = new Controls.PaintControls.PenVisual.PreviewArrow(p);
                            break;
                        case Common.GraphicalObj.ArrowRight:
                            pv = new Controls.PaintControls.PenVisual.PreviewArrow(p);
                            break;
                        case Common.GraphicalObj.Ball:
                            pv = new Controls.PaintControls.PenVisual.PreviewBall(p);
                            break;
                        case Common.GraphicalObj.Cone:
                            pv = new Controls.PaintControls.PenVisual.PreviewCone(p);
                            break;
                        case Common.GraphicalObj.Cube:
                            pv = new Controls.PaintControls.PenVisual.PreviewCube(p);
                            break;
                        case Common.GraphicalObj.Cylinder:
                            pv = new Controls.PaintControls.PenVisual.PreviewCylinder(p);
                            break;
                        case Common.GraphicalObj.Ellipse:
                            pv = new Controls.PaintControls.PenVisual.PreviewEllipse(p);
                            break;
                        case Common.GraphicalObj.EllipseIsFill:
                            pv = new Controls.PaintControls.PenVisual.PreviewEllipse(p, true);
                            break;
                        case Common.GraphicalObj.FiveStar:
                            pv = new Controls.PaintControls.PenVisual.PreviewFiveStar(p);
                            break;
                        case Common.GraphicalObj.FiveStarIsFill:
                            pv = new Controls.PaintControls.PenVisual.PreviewFiveStar(p, true);
                            break;
                        case Common.GraphicalObj.HalfBall:
                            pv = new Controls.PaintControls.PenVisual.PreviewHalfBall(p);
                            break;
                        case Common.GraphicalObj.Hexagon:
                            pv = new Controls.PaintControls.PenVisual.PreviewHexagon(p);
                            break;
                        case Common.GraphicalObj.HexagonIsFill:
                            pv = new Controls.PaintControls.PenVisual.PreviewHexagon(p, true);
                            break;
                        case Common.GraphicalObj.IsoscelesTrapezoid:
                            pv = new Controls.PaintControls.PenVisual.PreviewIsoscelesTrapezoid(p);
                            break;
                        case Common.GraphicalObj.IsoscelesTrapezoidIsFill:
                            pv = new Controls.PaintControls.PenVisual.PreviewIsoscelesTrapezoid(p, true);
                            break;
                        case Common.GraphicalObj.Parallelogram:
                            pv = new Controls.PaintControls.PenVisual.PreviewParallelogram(p);
                            break;
                        case Common.GraphicalObj.ParallelogramIsFill:
                            pv = new Controls.PaintControls.PenVisual.PreviewParallelogram(p, true);
                            break;
                        case Common.GraphicalObj.Pentagon:
                            pv = new Controls.PaintControls.PenVisual.PreviewPentagon(p);
                            break;
                        case Common.GraphicalObj.PentagonIsFill:
                            pv = new Controls.PaintControls.PenVisual.PreviewPentagon(p, true);
                            break;
                        case Common.GraphicalObj.Rectangle:
                            pv = new Controls.PaintControls.PenVisual.PreviewRectangle(p);
                            break;
                        case Common.GraphicalObj.RectangleIsFill:
                            pv = new Controls.PaintControls.PenVisual.PreviewRectangle(p, true);
                            break;
                        case Common.GraphicalObj.RectangularPyramid:
                            pv = new Controls.PaintControls.PenVisual.PreviewRectangularPyramid(p);
                            break;
                        case Common.GraphicalObj.Rhombus:
                            pv = new Controls.PaintControls.PenVisual.PreviewRhombus(p);
                            break;
                        case Common.GraphicalObj.RhombusIsFill:
                            pv = new Controls.PaintControls.PenVisual.PreviewRhombus(p, true);
                            break;
                        case Common.GraphicalObj.RightAngleTriangle:
                            pv = new Controls.PaintControls.PenVisual.PreviewRightAngleTriangle(p);
                            break;
                        case Common.GraphicalObj.RightAngleTriangleIsFill:
                            pv = new Controls.PaintControls.PenVisual.PreviewRightAngleTriangle(p, true);
                            break;
                        case Common.GraphicalObj.RoundTable:
                            pv = new Controls.PaintControls.PenVisual.PreviewRoundTable(p);
                            break;
                        case Common.GraphicalObj.Trapezoid:
                            pv = new Controls.PaintControls.PenVisual.PreviewTrapezoid(p);
                            break;
                        case Common.GraphicalObj.TrapezoidIsFill:
                            pv = new Controls.PaintControls.PenVisual.PreviewTrapezoid(p, true);
                            break;
                        case Common.GraphicalObj.Triangle:
                            pv = new Controls.PaintControls.PenVisual.PreviewTriangle(p);
                            break;
                        case Common.GraphicalObj.TriangleIsFill:
                            pv = new Controls.PaintControls.PenVisual.PreviewTriangle(p, true);
                            break;
                        case Common.GraphicalObj.Triangularpyramid:
                            pv = new Controls.PaintControls.PenVisual.PreviewTriangularpyramid(p);
                            break;
                        case Common.GraphicalObj.Twosides:
                            pv = new Controls.PaintControls.PenVisual.PreviewTwosides(p);
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
            return pv;
        }
        /// <summary>
        /// Starts a stroke: records the device in CanNextStroke, then builds or reuses a preview
        /// for the current mode and registers it in LastStroke and rootdv. Pen and shape strokes
        /// then pass through CheckFivePointEraser, which may fold them into an eraser.
        /// </summary>
        private void InkDown(Point p, InputDevice device)
        {
            // Hiding the toolbar is requested through the MvvmLight messenger token
            // DisableDisplayToolBar; InkUp sends EnableDisplayToolBar once no device remains.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>("", "DisableDisplayToolBar");
            // The device is recorded before any mode check, so even a press that draws nothing is
            // tracked and later seen by InkUp, ResetStylus and the bounding boxes; a null entry is
            // replaced.
            if (CanNextStroke.ContainsKey(device))
            {
                if (CanNextStroke[device] == null)
                {
                    CanNextStroke[device] = new BoolPoint() { CanNextStroke = true, LastPoint = p };
                }
                else
                {
                    CanNextStroke[device].LastPoint = p;
                    CanNextStroke[device].CanNextStroke = true;
                }
            }
            else
            {
                CanNextStroke.Add(device, new BoolPoint() { CanNextStroke = true, LastPoint = p });
            }
            Cynebex.Drawing.Controls.PaintControls.PenVisual.PreviewDrawingVisual pv = null;
            switch (Common.Utility.WinBoardPara.EditMode)
            {
                case Common.EditMode.Pen:
                    // While any five-contact eraser exists, a new pen contact draws nothing and is
                    // not grouped, so GetMovePoint ignores its moves.
                    if (TouchGroup.Where(r => r.IsEraser).Count() > 0) return;
                    switch (Common.Utility.WinBoardPara.PenType)
                    {
                        case Common.PenType.Line:
                            pv = new Controls.PaintControls.PenVisual.PreviewLine(p);
                            break;
                        case Common.PenType.Light:
                            pv = new Controls.PaintControls.PenVisual.PreviewLine(p, true);
                            break;
                        case Common.PenType.Dash:
                            pv = new Controls.PaintControls.PenVisual.PreviewDash(p);
                            break;
                        case Common.PenType.Wave:
                            pv = new Controls.PaintControls.PenVisual.PreviewWare(p);
                            break;
                        case Common.PenType.Texture:
                            pv = new Controls.PaintControls.PenVisual.PreviewTexture(p, Common.Utility.WinBoardPara.PenTexturePath);
                            break;
                        case Common.PenType.Img:
                            pv = new Controls.PaintControls.PenVisual.PreviewImageLine(p, Common.Utility.WinBoardPara.PenImgPath);
                            break;
                        case Common.PenType.Brush:
                            pv = new Controls.PaintControls.PenVisual.PreviewBrush(p);
                            break;
                        default:
                            break;
                    }
                    // No preview type matched and none exists for this device, so the press ends
                    // here without grouping.
                    if (pv == null && !LastStroke.ContainsKey(device))
                    {
                        break;
                    }
                    // A device that still has a preview keeps it with its points cleared and the
                    // pv just built is dropped, so the kept preview retains its earlier type.
                    if (LastStroke.ContainsKey(device))
                    {
                        LastStroke[device].PointList.Clear();
                    }
                    else
                    {
                        LastStroke.Add(device, pv);
                    }
                    if (!rootdv.Children.Contains(LastStroke[device]))
                    {
                        rootdv.Children.Add(LastStroke[device]);
                    }
                    // Grouping runs after the preview is registered because a conversion to eraser
                    // removes members' entries from LastStroke and rootdv.
                    CheckFivePointEraser(device, p);
                    break;
                case Common.EditMode.Grahpical:
                    switch (Common.Utility.WinBoardPara.GraphicalType)
                    {
                        case Common.GraphicalObj.ArrowDouble:
                            pv = new Controls.PaintControls.PenVisual.PreviewArrowDouble(p);
                            break;
                        case Common.GraphicalObj.PointLine:
                            pv = new Controls.PaintControls.PenVisual.PreviewPointLine(p);
                            break;
                        case Common.GraphicalObj.DashLine:
                            pv = new Controls.PaintControls.PenVisual.PreviewPointLine(p, true);
                            break;
                        case Common.GraphicalObj.ArrowLeft:
                            pv = new Controls.PaintControls.PenVisual.PreviewArrow(p);
                            break;
                        case Common.GraphicalObj.ArrowRight:
                            pv = new Controls.PaintControls.PenVisual.PreviewArrow(p);
                            break;
                        case Common.GraphicalObj.Ball:
                            pv = new Controls.PaintControls.PenVisual.PreviewBall(p);
                            break;
                        case Common.GraphicalObj.Cone:
                            pv = new Controls.PaintControls.PenVisual.PreviewCone(p);
                            break;
                        case Common.GraphicalObj.Cube:
                            pv = new Controls.PaintControls.PenVisual.PreviewCube(p);
                            break;
                        case Common.GraphicalObj.Cylinder:
                            pv = new Controls.PaintControls.PenVisual.PreviewCylinder(p);
                            break;
                        case Common.GraphicalObj.Ellipse:
                            pv = new Controls.PaintControls.PenVisual.PreviewEllipse(p);
                            break;
                        case Common.GraphicalObj.EllipseIsFill:
                            pv = new Controls.PaintControls.PenVisual.PreviewEllipse(p, true);
                            break;
                        case Common.GraphicalObj.FiveStar:
                            pv = new Controls.PaintControls.PenVisual.PreviewFiveStar(p);
                            break;
                        case Common.GraphicalObj.FiveStarIsFill:
                            pv = new Controls.PaintControls.PenVisual.PreviewFiveStar(p, true);
                            break;
                        case Common.GraphicalObj.HalfBall:
                            pv = new Controls.PaintControls.PenVisual.PreviewHalfBall(p);
                            break;
                        case Common.GraphicalObj.Hexagon:
                            pv = new Controls.PaintControls.PenVisual.PreviewHexagon(p);
                            break;
                        case Common.GraphicalObj.HexagonIsFill:
                            pv = new Controls.PaintControls.PenVisual.PreviewHexagon(p, true);
                            break;
                        case Common.GraphicalObj.IsoscelesTrapezoid:
                            pv = new Controls.PaintControls.PenVisual.PreviewIsoscelesTrapezoid(p);
                            break;
                        case Common.GraphicalObj.IsoscelesTrapezoidIsFill:
                            pv = new Controls.PaintControls.PenVisual.PreviewIsoscelesTrapezoid(p, true);
                            break;
                        case Common.GraphicalObj.Parallelogram:
                            pv = new Controls.PaintControls.PenVisual.PreviewParallelogram(p);
                            break;
                        case Common.GraphicalObj.ParallelogramIsFill:
                            pv = new Controls.PaintControls.PenVisual.PreviewParallelogram(p, true);
                            break;
                        case Common.GraphicalObj.Pentagon:
                            pv = new Controls.PaintControls.PenVisual.PreviewPentagon(p);
                            break;
                        case Common.GraphicalObj.PentagonIsFill:
                            pv = new Controls.PaintControls.PenVisual.PreviewPentagon(p, true);
                            break;
                        case Common.GraphicalObj.Rectangle:
                            pv = new Controls.PaintControls.PenVisual.PreviewRectangle(p);
                            break;
                        case Common.GraphicalObj.Rectangle2:
                            pv = new Controls.PaintControls.PenVisual.PreviewRectangle2(p);
                            break;
                        case Common.GraphicalObj.RectangleIsFill:
                            pv = new Controls.PaintControls.PenVisual.PreviewRectangle(p, true);
                            break;
                        case Common.GraphicalObj.Rectangle2IsFill:
                            pv = new Controls.PaintControls.PenVisual.PreviewRectangle2(p, true);
                            break;
                        case Common.GraphicalObj.RectangularPyramid:
                            pv = new Controls.PaintControls.PenVisual.PreviewRectangularPyramid(p);
                            break;
                        case Common.GraphicalObj.Rhombus:
                            pv = new Controls.PaintControls.PenVisual.PreviewRhombus(p);
                            break;
                        case Common.GraphicalObj.RhombusIsFill:
                            pv = new Controls.PaintControls.PenVisual.PreviewRhombus(p, true);
                            break;
                        case Common.GraphicalObj.RightAngleTriangle:
                            pv = new Controls.PaintControls.PenVisual.PreviewRightAngleTriangle(p);
                            break;
                        case Common.GraphicalObj.RightAngleTriangleIsFill:
                            pv = new Controls.PaintControls.PenVisual.PreviewRightAngleTriangle(p, true);
                            break;
                        case Common.GraphicalObj.RoundTable:
                            pv = new Controls.PaintControls.PenVisual.PreviewRoundTable(p);
                            break;
                        case Common.GraphicalObj.Trapezoid:
                            pv = new Controls.PaintControls.PenVisual.PreviewTrapezoid(p);
                            break;
                        case Common.GraphicalObj.TrapezoidIsFill:
                            pv = new Controls.PaintControls.PenVisual.PreviewTrapezoid(p, true);
                            break;
                        case Common.GraphicalObj.Triangle:
                            pv = new Controls.PaintControls.PenVisual.PreviewTriangle(p);
                            break;
                        case Common.GraphicalObj.TriangleIsFill:
                            pv = new Controls.PaintControls.PenVisual.PreviewTriangle(p, true);
                            break;
                        case Common.GraphicalObj.Triangularpyramid:
                            pv = new Controls.PaintControls.PenVisual.PreviewTriangularpyramid(p);
                            break;
                        case Common.GraphicalObj.Twosides:
                            pv = new Controls.PaintControls.PenVisual.PreviewTwosides(p);
                            break;
                        default:
                            break;
                    }
                    // Same registration and grouping as Pen mode, except that shape strokes still
                    // start while an eraser group exists.
                    if (pv == null && !LastStroke.ContainsKey(device))
                    {
                        break;
                    }
                    if (LastStroke.ContainsKey(device))
                    {
                        LastStroke[device].PointList.Clear();
                    }
                    else
                    {
                        LastStroke.Add(device, pv);
                    }
                    if (!rootdv.Children.Contains(LastStroke[device]))
                    {
                        rootdv.Children.Add(LastStroke[device]);
                    }
                    CheckFivePointEraser(device, p);
                    break;
                case Common.EditMode.Eraser:
                    // These two checks resync the maps: visuals with no tracked stroke are
                    // cleared, and a LastStroke left with no visuals is emptied. Only then does an
                    // existing stroke block a new eraser, so one eraser runs at a time.
                    if (rootdv.Children.Count > 0 && LastStroke.Count == 0)
                    {
                        rootdv.Children.Clear();
                    }
                    if (LastStroke.Count > 0 && rootdv.Children.Count == 0)
                    {
                        LastStroke.Clear();
                    }
                    if (LastStroke.Count > 0) return;
                    switch (Common.Utility.WinBoardPara.EraserType)
                    {
                        case Common.EraserType.Point:
                            if (LastStroke.ContainsKey(device))
                            {
                                LastStroke[device].PointList.Clear();
                            }
                            else
                            {
                                // The point eraser takes its width from EraserThickness; the Area
                                // and Obj erasers take only the start point and WriteParent.
                                LastStroke.Add(device, new Cynebex.Drawing.Controls.PaintControls.PenVisual.PreviewPointEraser(p, Common.Utility.WinBoardPara.EraserThickness, device, WriteParent));
                            }
                            if (!rootdv.Children.Contains(LastStroke[device]))
                            {
                                rootdv.Children.Add(LastStroke[device]);
                            }
                            break;
                        case Common.EraserType.Area:
                            if (LastStroke.ContainsKey(device))
                            {
                                LastStroke[device].PointList.Clear();
                            }
                            else
                            {
                                LastStroke.Add(device, new Cynebex.Drawing.Controls.PaintControls.PenVisual.PreviewAreaEraser(p, WriteParent));
                            }
                            if (!rootdv.Children.Contains(LastStroke[device]))
                            {
                                rootdv.Children.Add(LastStroke[device]);
                            }
                            break;
                        case Common.EraserType.Obj:
                            if (LastStroke.ContainsKey(device))
                            {
                                LastStroke[device].PointList.Clear();
                            }
                            else
                            {
                                LastStroke.Add(device, new Cynebex.Drawing.Controls.PaintControls.PenVisual.PreviewObjEraser(p, WriteParent));
                            }
                            if (!rootdv.Children.Contains(LastStroke[device]))
                            {
                                rootdv.Children.Add(LastStroke[device]);
                            }
                            break;
                        // All builds no preview, so moves find nothing to extend and InkUp raises
                        // no event for it.
                        case Common.EraserType.All:
                            break;
                        default:
                            break;
                    };
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Extends strokes with a batch of stylus points. In Pen mode with no device tracked at
        /// all, the batch's first point starts a stroke.
        /// </summary>
        private void InkMove(List<Point> pl, InputDevice device)
        {
            if (CanNextStroke.Count == 0 && Common.Utility.WinBoardPara.EditMode == Common.EditMode.Pen)
            {
                InkDown(pl[0], device);
            }
            if (CanNextStroke.ContainsKey(device))
            {
                if (Common.Utility.WinBoardPara.EditMode == Common.EditMode.Pen || Common.Utility.WinBoardPara.EditMode == Common.EditMode.Grahpical)
                {
                    // Only the batch's last point is stored, and that point drives grouping boxes
                    // and ResetStylus.
                    CanNextStroke[device].LastPoint = pl.Last();
                    foreach (var p in pl)
                    {
                        InputDevice ldevice;
                        Point point;
                        double thickness;
                        double len;
                        if (GetMovePoint(device, p, out ldevice, out point, out thickness))
                        {
                            if (LastStroke.ContainsKey(ldevice))
                            {
                                // A preview with no points is skipped for this point.
                                if ((LastStroke[ldevice].PointList.Count <= 0)) continue;
                                len = Common.Utility.MyMath.GetPointsLenth(LastStroke[ldevice].PointList.Last(), point);
                                // The five-contact eraser is a PreviewPointEraser; it takes a
                                // point only after at least 4 units of travel and stores the
                                // group's current width alongside it, while other previews take
                                // every point.
                                if (LastStroke[ldevice].GetType() == typeof(Cynebex.Drawing.Controls.PaintControls.PenVisual.PreviewPointEraser))
                                {
                                    if (len >= 4)
                                    {
                                        ((Cynebex.Drawing.Controls.PaintControls.PenVisual.PreviewPointEraser)LastStroke[ldevice]).EraserWidth.Add(thickness);
                                        LastStroke[ldevice].AddPoint(point, false);
                                        EraserTouchNext = false;
                                    }
                                }
                                else
                                {
                                    LastStroke[ldevice].AddPoint(point, false);
                                }
                            }
                        }
                    }
                }
                else if (Common.Utility.WinBoardPara.EditMode == Common.EditMode.Eraser)
                {
                    // Eraser mode uses the raw device: a point closer than 8 units to the last
                    // recorded one is ignored, and of the rest every second move is recorded
                    // through EraserTouchNext. Example: moves 10 then 12 units from the last point
                    // first set the flag, then add the second position.
                    CanNextStroke[device].LastPoint = pl.Last();
                    if (LastStroke.ContainsKey(device))
                    {
                        if (Common.Utility.MyMath.GetPointsLenth(LastStroke[device].PointList.Last(), pl.Last()) < 8) return;
                        if (LastStroke.ContainsKey(device))
                        {
                            if (EraserTouchNext)
                            {
                                if (Common.Utility.WinBoardPara.EraserType == Common.EraserType.Point)
                                {
                                    ((Cynebex.Drawing.Controls.PaintControls.PenVisual.PreviewPointEraser)LastStroke[device]).EraserWidth.Add(Common.Utility.WinBoardPara.EraserThickness);
                                }
                                LastStroke[device].AddPoint(pl.Last(), false);
                                EraserTouchNext = false;
                            }
                            else
                            {
                                EraserTouchNext = true;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Single-point counterpart of the batch overload, fed by mouse moves and by stylus moves
        /// in Eraser mode; unlike the batch overload it never starts a stroke itself.
        /// </summary>
        private void InkMove(Point p, InputDevice device)
        {
            if (CanNextStroke.ContainsKey(device))
            {
                if (Common.Utility.WinBoardPara.EditMode == Common.EditMode.Pen || Common.Utility.WinBoardPara.EditMode == Common.EditMode.Grahpical)
                {
                    CanNextStroke[device].LastPoint = p;
                    if (GetMovePoint(device, p, out InputDevice ldevice, out Point point, out double thickness))
                    {
                        if (LastStroke.ContainsKey(ldevice))
                        {
                            if ((LastStroke[ldevice].PointList.Count <= 0)) return;
                            var len = Common.Utility.MyMath.GetPointsLenth(LastStroke[ldevice].PointList.Last(), point);
                            if (LastStroke[ldevice].GetType() == typeof(Cynebex.Drawing.Controls.PaintControls.PenVisual.PreviewPointEraser))
                            {
                                if (len >= 4)
                                {
                                    ((Cynebex.Drawing.Controls.PaintControls.PenVisual.PreviewPointEraser)LastStroke[ldevice]).EraserWidth.Add(thickness);
                                    LastStroke[ldevice].AddPoint(point, false);
                                    EraserTouchNext = false;
                                }
                            }
                            else
                            {
                                LastStroke[ldevice].AddPoint(point, false);
                            }
                        }
                    }
                }
                else if (Common.Utility.WinBoardPara.EditMode == Common.EditMode.Eraser)
                {
                    CanNextStroke[device].LastPoint = p;
                    if (LastStroke.ContainsKey(device))
                    {
                        // Same 8-unit and every-second-move thinning as in the batch overload.
                        if (Common.Utility.MyMath.GetPointsLenth(LastStroke[device].PointList.Last(), p) < 8) return;
                        if (LastStroke.ContainsKey(device))
                        {
                            if (EraserTouchNext)
                            {
                                if (Common.Utility.WinBoardPara.EraserType == Common.EraserType.Point)
                                {
                                    ((Cynebex.Drawing.Controls.PaintControls.PenVisual.PreviewPointEraser)LastStroke[device]).EraserWidth.Add(Common.Utility.WinBoardPara.EraserThickness);
                                }
                                LastStroke[device].AddPoint(p, false);
                                EraserTouchNext = false;
                            }
                            else
                            {
                                EraserTouchNext = true;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Removes a lifted device from the first group holding it and returns the device whose
        /// stroke should end: the device itself, or the group's synthetic device when the last
        /// member of an eraser group lifts. Emptied groups are deleted; null means no group held
        /// it. Example: lifting four of five eraser fingers returns each finger's device, which has
        /// no preview; the fifth lift returns the eraser device.
        /// </summary>
        public InputDevice CheckEraserUp(InputDevice device)
        {
            InputDevice ret = null;
            for (int i = 0; i < TouchGroup.Count; i++)
            {

                if (TouchGroup[i].devices.Contains(device))
                {
                    ret = device;
                    TouchGroup[i].devices.Remove(device);
                    if (TouchGroup[i].devices.Count == 0)
                    {
                        if (TouchGroup[i].IsEraser)
                        {
                            ret = TouchGroup[i].device;
                        }
                        TouchGroup.RemoveAt(i);
                    }
                    break;//直接结束循环
                }
            }
            return ret;
        }
        /// <summary>
        /// Ends a device's stroke. MouseUpEventHandler handlers run before the final reset, so
        /// LastStroke still holds the finished preview under curDevice.
        /// </summary>
        private void InkUp(Point p, InputDevice device)
        {
            if (Common.Utility.WinBoardPara.EditMode == Common.EditMode.Eraser)
            {
                // ResetMap runs on every Eraser-mode up. Only the lift of the device that owns the
                // eraser preview drops all tracked devices and visuals and raises the event; other
                // lifts reach only the common reset below.
                Cynebex.Drawing.Common.Utility.ScrumblesHelper.ResetMap();
                if (LastStroke.ContainsKey(device))
                {
                    CanNextStroke.Clear();
                    rootdv.Children.Clear();
                    curDevice = device;
                    RaiseMouseUpEventHandler();
                }
            }
            else
            {
                if (CanNextStroke.ContainsKey(device))
                {
                    // The device leaves CanNextStroke first, so the reset check below sees the
                    // remaining count.
                    CanNextStroke.Remove(device);
                    // The group lookup runs before mouse entries are removed, so the lifted device
                    // is still found in its group.
                    InputDevice endDevice = CheckEraserUp(device);
                    // Mouse entries are dropped here while any other device is still tracked.
                    RemoveUnActiveDevice();
                    if (endDevice != null)
                    {
                        if (LastStroke.ContainsKey(endDevice))
                        {
                            // The lift point closes the preview, which then leaves rootdv while
                            // its LastStroke entry stays for the handlers; for an eraser group
                            // this is the lifting finger's raw point, not the box center.
                            LastStroke[endDevice].AddPoint(p, false);
                            rootdv.Children.Remove(LastStroke[endDevice]);
                        }
                        curDevice = endDevice;
                        RaiseMouseUpEventHandler();
                    }
                    // Last device up: all per-gesture state is reset.
                    if (CanNextStroke.Count == 0)
                    {
                        LastStroke.Clear();
                        rootdv.Children.Clear();
                        TouchGroup.Clear();
                    }
                }
            }
            // Shared by both branches; once nothing is tracked, previews and groups are cleared
            // and the toolbar is re-enabled through the EnableDisplayToolBar message.
            RemoveUnActiveDevice();
            if (CanNextStroke.Count == 0)
            {
                LastStroke.Clear();
                rootdv.Children.Clear();
                TouchGroup.Clear();
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>("", "EnableDisplayToolBar");
            }
        }
        /// <summary>
        /// 清除UYE中有发送过双鼠标和鼠标触屏两个鼠标用的问题
        /// 如果数组中存在非鼠标设备，则清除与其他非鼠标设备冲突的鼠标
        /// 因为鼠标不会有四个或更多在屏幕上
        /// </summary>
        private void RemoveUnActiveDevice()
        {
            #region 查找需要清除的目标光标设备和状态表
            // Two passes: first check whether any non-mouse device is tracked, then collect every
            // mouse device for removal only in that case. Mouse devices are recognised by
            // MouseDevice in their ToString text.
            List<InputDevice> reminateDevice = new List<InputDevice>();
            bool hasActiveDevice = false;
            foreach (var key in CanNextStroke.Keys)
            {
                if (!key.ToString().Contains("MouseDevice"))
                {
                    hasActiveDevice = true;
                    break;
                }
            }
            foreach (var key in CanNextStroke.Keys)
            {
                if (key.ToString().Contains("MouseDevice"))
                {
                    if (hasActiveDevice)
                    {
                        reminateDevice.Add(key);
                    }
                }
            }
            #endregion
            // With only mice or nothing tracked, the groups are left untouched as well.
            if (reminateDevice.Count == 0) return;
            #region 清除鼠标光标设备和状态表
            for (int i = 0; i < reminateDevice.Count; i++)
            {
                if (CanNextStroke.ContainsKey(reminateDevice[i]))
                {
                    CanNextStroke.Remove(reminateDevice[i]);
                }
            }
            // Groups lose mouse members and members no longer in CanNextStroke, and emptied groups
            // are deleted; each index advances only when nothing was removed at its position.
            for (int i = 0; i < TouchGroup.Count;)
            {
                for (int j = 0; j < TouchGroup[i].devices.Count;)
                {
                    if (TouchGroup[i].devices[j].ToString().Contains("MouseDevice"))
                    {
                        TouchGroup[i].devices.RemoveAt(j);
                    }
                    else
                    {
                        if (!CanNextStroke.ContainsKey(TouchGroup[i].devices[j]))
                        {
                            TouchGroup[i].devices.RemoveAt(j);
                        }
                        else
                        {
                            j++;
                        }
                    }
                }
                if (TouchGroup[i].devices.Count == 0)
                {
                    TouchGroup.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
            #endregion
        }
        /// <summary>
        /// Only the VisualCollection is reported, so rootdv and its previews form the canvas's
        /// whole visual tree below it.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            return visuals[index];
        }

        protected override int VisualChildrenCount
        {
            get { return visuals.Count; }
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
        }

        /// <summary>
        /// Stays at one, since rootdv is the only visual ever added.
        /// </summary>
        public int VisualCount
        {
            get { return visuals.Count; }
        }
        /// <summary>
        /// Full reset of previews and tracking; unlike InitTouch it also removes the visuals from
        /// rootdv.
        /// </summary>
        public void Clear()
        {
            rootdv.Children.Clear();
            LastStroke.Clear();
            CanNextStroke.Clear();
            TouchGroup.Clear();
        }
        public void SetVisibility(Visibility visibility)
        {
            this.Visibility = visibility;
            // Collapsing drops any strokes in progress; Hidden keeps them.
            if (visibility == Visibility.Collapsed)
            {
                Clear();
            }
        }
        #region DoEvents

        /// <summary>
        /// Processes all UI messages currently in the
        /// message queue.
        /// </summary>
        public static void DoEvents()
        {
            // Create new nested message pump.
            System.Windows.Threading.DispatcherFrame nestedFrame =
                new System.Windows.Threading.DispatcherFrame();
            // Dispatch a callback to the current message queue, when getting called,
            // this callback will end the nested message loop.
            // note that the priority of this callback should be lower than the that of UI event messages.
            System.Windows.Threading.DispatcherOperation exitOperation = System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(
                System.Windows.Threading.DispatcherPriority.Background, exitFrameCallback, nestedFrame);
            // pump the nested message loop, the nested message loop will
            // immediately process the messages left inside the message queue.
            System.Windows.Threading.Dispatcher.PushFrame(nestedFrame);

            // If the "exitFrame" callback doesn't get finished, Abort it.
            if (exitOperation.Status != System.Windows.Threading.DispatcherOperationStatus.Completed)
            {
                exitOperation.Abort();
            }
        }

        /// <summary>
        /// One delegate shared by every DoEvents call; the frame to stop arrives as the BeginInvoke
        /// argument.
        /// </summary>
        private static readonly System.Windows.Threading.DispatcherOperationCallback exitFrameCallback = 
            new System.Windows.Threading.DispatcherOperationCallback(ExitFrame);

        /// <summary>
        /// Exits the nested message loop.
        /// </summary>
        private static object ExitFrame(object state)
        {
            (state as System.Windows.Threading.DispatcherFrame).Continue = false;
            // The return value is unused; DoEvents only checks the operation's Status.
            return null;
        }
        #endregion
    }
}
