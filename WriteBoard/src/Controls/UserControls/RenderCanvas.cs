/*
 * Draws live previews of pen strokes, shapes and erasers for mouse, stylus and a separate infrared
 * touch feed, and signals the end of each stroke through MouseUpEventHandler with curDevice set.
 * Mouse and stylus overrides feed InkDown, InkMove and InkUp. These keep per-device state in
 * CanNextStroke (devices still down and their latest point) and LastStroke (each device's preview
 * visual), and hang previews under rootdv, the one visual this control exposes. Infrared frames
 * arrive through DataReceived, which classifies contacts by area and drives its own eraser
 * previews or the same InkDown/InkMove/InkUp path on the UI thread. Pen touches landing close
 * together are clustered in TouchGroup, and five in one cluster become a single merged eraser. A
 * background loop in ResetStylus ends stylus contacts that left the canvas without an up event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Messaging;
using System.Diagnostics;
using Cynebex.Drawing.Controls.PaintControls.PenVisual;
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.Utility;
using Cynebex.Drawing.Common.HID;
using System.Threading.Tasks;
using System.Threading;

namespace Cynebex.Drawing.Controls.UserControls
{
	/// <summary>
	/// Derives from InkCanvas but reports its own visual collection as its children, so what is
	/// drawn here comes from rootdv and the previews under it.
	/// </summary>
	public class RenderCanvas : InkCanvas
	{
		public RenderCanvas()
		{
			this.Background = new SolidColorBrush(Colors.Red);
		    // InkCanvas's built-in ink collection is switched off, so strokes come only from the
		    // preview code in this class.
		    this.EditingMode = InkCanvasEditingMode.None;
			this.Loaded += RenderCanvas_Loaded;
			

            // The collection is owned by this control. Together with the GetVisualChild and
            // VisualChildrenCount overrides, it makes rootdv the only child WPF renders.
            visuals = new VisualCollection(this); 
            visuals.Add(rootdv); 

            // Capture changes are forwarded to WinBoardPara with this canvas as the sender.
            // OnMouseDown and OnMouseUp take and release the capture.
            GotMouseCapture += (s, e) => { WinBoardPara.OnGotMouseCaptureEventHandler(this, e); };
            LostMouseCapture += (s, e) => { WinBoardPara.OnLostMouseCaptureEventHandler(this, e); };
		}

        /// <summary>
        /// The owning board. Loaded, DataReceived, the eraser previews and PenSelect all
        /// dereference it, so it must be set before the control loads or input arrives.
        /// </summary>
        public static readonly DependencyProperty WriteParentProperty =
        DependencyProperty.Register("WriteParent", typeof(RalnebexInkCanvas), typeof(RenderCanvas));

        public RalnebexInkCanvas WriteParent
        {
            get { return (RalnebexInkCanvas)GetValue(WriteParentProperty); }
            set { SetValue(WriteParentProperty, value); }
        }

        void RenderCanvas_Loaded(object sender, RoutedEventArgs e)
		{
            
            // With the memory blackboard option, the infrared data source is created from half the
            // parent's width, its full height and 300, and its pushed frames are routed to
            // DataReceived. The parent must already be laid out, because ActualWidth and
            // ActualHeight are read here.
            if (Cynebex.Drawing.Common.Utility.AppConfigHelper.Config.MemoryBlackBoard)
            {
                var dp = ClassDataProcess.Instance(WriteParent.ActualWidth / 2, WriteParent.ActualHeight, 300);
                dp.pushReceiveData = DataReceived;
            }
            // ResetStylus loops forever, so it runs on a task thread rather than blocking the UI
            // thread.
            Task.Factory.StartNew(ResetStylus);
        }

        private VisualCollection visuals;

        /// <summary>
        /// Parent of every live preview. It is emptied whenever the last device lifts, in Clear,
        /// and in the eraser paths.
        /// </summary>
        public DrawingVisual rootdv = new DrawingVisual();

        /// <summary>
        /// Maps an infrared contact index to the pen or eraser type chosen at its Down frame. Later
        /// Move and Up frames of the same contact keep that type even if their area changes.
        /// </summary>
        Dictionary<int, TouchType> TouchData = new Dictionary<int, TouchType>();

        public Dictionary<int, PreviewDrawingVisual> LastInfaredStroke = new Dictionary<int, PreviewDrawingVisual>();

        public int InfaredcurDevice = -1;

        /// <summary>
        /// Holds the infrared contact index of the eraser being committed, but only while
        /// EraserInfraredEventHandler runs. Otherwise it is -1.
        /// </summary>
        public int EraserDevice = -1;

        /// <summary>
        /// Infrared eraser previews keyed by contact index. This is kept apart from LastStroke so
        /// the eraser's up handling can find its entries.
        /// </summary>
        public Dictionary<int, PreviewDrawingVisual> LastEraserStroke = new Dictionary<int, PreviewDrawingVisual>();

        /// <summary>
        /// Preview visual per input device, from its down until its up or a full reset. Keys can be
        /// mouse or stylus devices, InfraredTouchDevice objects, or the EraserTouchDevice of a
        /// merged eraser.
        /// </summary>
        public Dictionary<InputDevice, PreviewDrawingVisual> LastStroke = new Dictionary<InputDevice, PreviewDrawingVisual>();

        /// <summary>
        /// Devices currently down, with their latest point. When this map becomes empty, InkUp
        /// resets every preview and group and re-enables the toolbar.
        /// </summary>
        public Dictionary<InputDevice, BoolPoint> CanNextStroke = new Dictionary<InputDevice, BoolPoint>();

		/// <summary>
		/// Time of the last OpenKey down with area above 3. DataReceived compares it with the
		/// following up to detect a short press.
		/// </summary>
		private DateTime DownTime { get; set; }

		/// <summary>
		/// Handles one frame from the infrared source. It may hide or show the window, then
		/// classifies the contact and updates previews by contact index.
		/// </summary>
		public void DataReceived(TouchData data)
		{
			// All state used here belongs to the UI thread, so each frame is queued to the
			// dispatcher. Frames are then handled in arrival order.
			this.Dispatcher.BeginInvoke(new Action(() =>
			{
				// An OpenKey down with area above 3 only records DownTime. An up within 150 ms of
				// it toggles the window and stops. For example, down at t=0 and up at t=100 ms
				// hides a visible window, while an up at t=200 ms carries on below as an ordinary
				// contact up.
				if (data.TouchType == TouchType.OpenKey)
				{
					if (data.TouchState == TouchState.Up)
					{
						if ((DateTime.Now - DownTime).TotalMilliseconds < 150)
						{
							Window window = Window.GetWindow(this);
							if (window.IsVisible)
								window.Hide();
							else
							{
								window.Show();
								window.Activate();
							}
							return;
						}
					}
					else
					{
						if (data.TouchState == TouchState.Down && data.Area > 3)
						{
							DownTime = DateTime.Now;
							return;
						}
						// Any other OpenKey frame, such as a move or a down with area 3 or less,
						// is turned into an up and handled as the end of a contact.
						data.TouchState = TouchState.Up;
					}
				}
				// While the board is minimised, every frame that reaches this point is dropped.
				if (WriteParent.WriteBoard.isMin)
				{
					return;
				}
				// LastStroke is keyed by device objects, so the stored InfraredTouchDevice for
				// this contact index is reused to make the lookups below match. A new instance is
				// made only when none exists.
				InfraredTouchDevice device = LastStroke.FirstOrDefault(r => r.Key.GetType() == typeof(InfraredTouchDevice) && (r.Key as InfraredTouchDevice).Id == data.TouchIndex).Key as InfraredTouchDevice;
				if (device == null)
					device = new InfraredTouchDevice(data.TouchIndex);
				// A repeated down for a contact that already has a preview is handled as a move.
				if (LastStroke.ContainsKey(device) && data.TouchState == TouchState.Down)
					data.TouchState = TouchState.Move;
				if (data.TouchState == TouchState.Down)
				{
					// Area decides the tool. Strictly between 40 and 600 gives an eraser, and 0.06
					// to 34 inclusive gives a pen. For example, 50 gives an eraser, 20 gives a
					// pen, and 37 or 0 is logged and the frame ignored.
					if (600 > data.Area && data.Area > 40)
					{
						data.TouchType = TouchType.Eraser;
					}
					else if (data.Area >= 0.06 && data.Area <= 34)
					{
						data.TouchType = TouchType.Pen;
					}
					else
					{
						Debug.WriteLine(string.Format("data.Area{0}", data.Area));
						return;
					}
					// The first classification for an index is kept until its up removes it. Move
					// and up frames for an index with no stored type keep the type the frame
					// carries.
					if (!TouchData.ContainsKey(data.TouchIndex))
						TouchData.Add(data.TouchIndex, data.TouchType);
				}
				else
				{
					if (TouchData.ContainsKey(data.TouchIndex))
						data.TouchType = TouchData[data.TouchIndex];
				}
				// Every frame that gets this far calls PenSelect with the current pen colour, type
				// and thickness whenever the edit mode is not Pen.
				if (WinBoardPara.EditMode != EditMode.Pen)
				{
					WriteParent.PenSelect(WinBoardPara.PenLineColor, WinBoardPara.PenType, WinBoardPara.PenLineThickness, "");
				}
				switch (data.TouchState)
				{
					case TouchState.Down:
						switch (data.TouchType)
						{
							case TouchType.Eraser:
								// Stale previews are dropped when no infrared eraser is tracked,
								// and stale eraser entries are dropped when nothing is shown. If
								// an eraser is still tracked, the down is ignored, so one infrared
								// eraser is active at a time.
								if (rootdv.Children.Count > 0 && LastEraserStroke.Count == 0)
								{
									rootdv.Children.Clear();
								}
								if (LastEraserStroke.Count > 0 && rootdv.Children.Count == 0)
								{
									LastEraserStroke.Clear();
								}
								if (LastEraserStroke.Count > 0)
								{
									return;
								}
								if (LastEraserStroke.ContainsKey(data.TouchIndex))
								{
									LastStroke.Remove(device);
									LastEraserStroke[data.TouchIndex].PointList.Clear();
									Debug.Print("重复");
								}
								else
								{
									// The eraser preview is sized from the frame's EraserWidth and
									// EraserHeight. It is registered under both the contact index
									// and the device, and curDevice points at it.
									curDevice = device;
									var eraser = new InfraredPreviewPointEraser(new Point(data.X, data.Y), data.EraserWidth, data.EraserHeight, device, WriteParent);
									LastEraserStroke.Add(data.TouchIndex, eraser);
									if (!LastStroke.ContainsKey(device))
										LastStroke.Add(device, eraser);
								}
								if (!rootdv.Children.Contains(LastEraserStroke[data.TouchIndex]))
								{
									rootdv.Children.Add(LastEraserStroke[data.TouchIndex]);
								}
								break;
							case TouchType.Pen:
								InkDown(new Point(data.X, data.Y), device);
								break;
						}
						// Down frames end here. Only up frames reach the commit code after the
						// switch.
						return;
					case TouchState.Move:
						switch (data.TouchType)
						{
							case TouchType.Eraser:
								// Eraser points closer than 8 units to the last kept point are
								// skipped. For example, from (100,100) a move to (104,105), about
								// 6.4 away, is dropped, while (106,106), about 8.5 away, is added.
								if (LastEraserStroke.ContainsKey(data.TouchIndex))
								{
									Point lastPoint = LastEraserStroke[data.TouchIndex].PointList.Last();
									if (MyMath.GetPointsLenth(lastPoint, new Point(data.X, data.Y)) < 8)
									{
										return;
									}
									if (LastEraserStroke.ContainsKey(data.TouchIndex))
									{
										LastEraserStroke[data.TouchIndex].AddPoint(new Point(data.X, data.Y), false);
									}
								}
								else
								{
									// A move with no eraser preview for its index starts one here
									// from the frame's Width and Height. Unlike the down path, it
									// adds no LastStroke entry and does not set curDevice.
									LastEraserStroke.Add(data.TouchIndex, new InfraredPreviewPointEraser(new Point(data.X, data.Y), data.Width, data.Height, device, WriteParent));
									if (!rootdv.Children.Contains(LastEraserStroke[data.TouchIndex]))
									{
										rootdv.Children.Add(LastEraserStroke[data.TouchIndex]);
									}
								}
								break;
							case TouchType.Pen:
								InkMove(new Point(data.X, data.Y), device);
								break;
						}
						return;
					case TouchState.Up:
						break;
					default:
						return;
				}
				// Up frames commit the contact. An eraser commits every tracked infrared eraser,
				// and a pen finishes through InkUp.
				switch (data.TouchType)
				{
					case TouchType.Eraser:
						if (LastEraserStroke.Keys.Count != 0)
						{
							// For each eraser, EraserDevice holds its index only while the board
							// handler runs, and the preview is taken off rootdv before the call.
							// Removing from LastStroke inside the loop is allowed because the loop
							// enumerates LastEraserStroke, which is cleared only after it.
							foreach (int key in LastEraserStroke.Keys)
							{
								EraserDevice = key;
								InfaredcurDevice = -1;
								rootdv.Children.Remove(LastEraserStroke[key]);
								WriteParent.WriteBoard.EraserInfraredEventHandler(device);
								EraserDevice = -1;
								LastStroke.Remove(device);
							}
							LastEraserStroke.Clear();
						}
						break;
					case TouchType.Pen:
						InkUp(new Point(data.X, data.Y), device);
						break;
				}
				// Dropping the stored type lets the next contact with the same index be classified
				// again from its area.
				TouchData.Remove(data.TouchIndex);
			}));
		}

		private bool _isEraser = false;
        bool IsEraser
		{
			get
			{
				return _isEraser;
			}
            set
            {
                if (_isEraser == value) return;
                _isEraser = value;
            }
		}

		/// <summary>
		/// When true, every stylus override returns at once, so only mouse events draw.
		/// </summary>
		public bool OnlyMouse
		{
			get { return (bool)GetValue(OnlyMouseProperty); }
			set { SetValue(OnlyMouseProperty, value); }
		}

		public static readonly DependencyProperty OnlyMouseProperty =
			DependencyProperty.Register("OnlyMouse", typeof(bool), typeof(Controls.CustomControls.CustomRadio), new PropertyMetadata(false));

		/// <summary>
		/// Device whose stroke is ending. The Raise methods pass a null sender and empty arguments,
		/// so subscribers must read this field and LastStroke to learn which stroke finished.
		/// </summary>
		public InputDevice curDevice;

		public event EventHandler TouchDownEventHandler;
		public event EventHandler MouseUpEventHandler;
		private void RaiseMouseUpEventHandler()
		{
			if (MouseUpEventHandler != null)
				MouseUpEventHandler(null, EventArgs.Empty);
		}

		private void RaiseTouchDownEventHandler()
		{
			if (TouchDownEventHandler != null)
				TouchDownEventHandler(null, EventArgs.Empty);
		}
		/// <summary>
		/// Static, so it is shared by all RenderCanvas instances. It holds the ticks of the latest
		/// stylus enter or down.
		/// </summary>
		static long LastTouchDownTime = 0;

		private bool IsTouch = false;

		protected override void OnMouseDown(MouseButtonEventArgs e)
		{
			// The capture raises the board's capture events, which the host's toolbar follows.
			this.CaptureMouse();
			// When elements are being moved, the capture taken above stays in place but no ink
			// starts.
			if (WinBoardPara.MoveElemnt)
				return;
			// A mouse down within one second (10,000,000 ticks of 100 ns) of a stylus enter or
			// down counts as touch. Mouse events that follow a touch are then ignored unless the
			// eraser is active. For example, a stylus down at T and a mouse down at T+0.3 s gives
			// IsTouch true and no InkDown in Pen mode.
			if (DateTime.Now.Ticks - LastTouchDownTime > 10000000)
			{
				IsTouch = false;
			}
			else
				IsTouch = true;
			if (WinBoardPara.EditMode == EditMode.Eraser || !IsTouch)
			{
			    InkDown(e.GetPosition(this),e.Device);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (WinBoardPara.MoveElemnt)
				return;
			if (IsTouch && !(WinBoardPara.EditMode == EditMode.Eraser))
			{
				return;
			}
			// Mouse moves draw only while the left button is held, which matches a stroke started
			// in OnMouseDown.
			if (e.LeftButton == MouseButtonState.Pressed)
			{
                this.InkMove(e.GetPosition(this),e.Device);
			}
		}

		protected override void OnMouseUp(MouseButtonEventArgs e)
		{
			// Capture is released before any early return, so it is always paired with the
			// CaptureMouse in OnMouseDown.
			this.ReleaseMouseCapture();
			if (WinBoardPara.MoveElemnt)
				return;
			if (IsTouch && !(WinBoardPara.EditMode == EditMode.Eraser))
				return;
            InkUp(e.GetPosition(this), e.Device);
		}

		protected override void OnMouseLeave(MouseEventArgs e)
		{
			if (WinBoardPara.MoveElemnt)
				return;
			if (IsTouch && !(WinBoardPara.EditMode == EditMode.Eraser))
				return;
			// Leaving the control with the left button held ends the stroke at the exit point, as
			// if the button were released there.
			if (e.LeftButton == MouseButtonState.Pressed)
                InkUp(e.GetPosition(this),e.Device);

		}
		/// <summary>
		/// Set by StylusEnter, which already starts the stroke. The StylusDown that follows skips
		/// its own InkDown, so the stroke is not started twice.
		/// </summary>
		bool stylusenter = false;

		/// <summary>
		/// In eraser mode this alternates on each qualifying move, so only every second move adds a
		/// point. It is also cleared after a merged-eraser point is added.
		/// </summary>
		private bool EraserTouchNext = false;

		protected override void OnStylusEnter(StylusEventArgs e)
		{
			stylusenter = true;
			if (OnlyMouse)
				return;
			if (WinBoardPara.MoveElemnt)
				return;
			if (WinBoardPara.EditMode != EditMode.Roam)
			{
				// Outside Roam the event is marked handled and TouchDownEventHandler is raised
				// before ink starts.
				e.Handled = true;
				RaiseTouchDownEventHandler();
			}
			LastTouchDownTime = DateTime.Now.Ticks;
			IsTouch = true;
			if (WinBoardPara.EditMode != EditMode.Eraser)
				InkDown(new Point(e.GetPosition(this).X, e.GetPosition(this).Y), e.Device);
			else
			{
				// In eraser mode a new contact starts only when no device is down, so extra
				// fingers do not open further erasers.
				if (CanNextStroke.Count == 0)
					InkDown(new Point(e.GetPosition(this).X, e.GetPosition(this).Y),e.Device);
			}
		}

		protected override void OnStylusDown(StylusDownEventArgs e)
		{
			if (OnlyMouse)
				return;
			if (stylusenter)
			{
				stylusenter = false;
				return;
			}

			if (WinBoardPara.MoveElemnt)
			{
				return;
			}
			if (WinBoardPara.EditMode != EditMode.Roam)
			{
				e.Handled = true;
				RaiseTouchDownEventHandler();
			}
			LastTouchDownTime = DateTime.Now.Ticks;
			IsTouch = true;
			if (WinBoardPara.EditMode != EditMode.Eraser)
				InkDown(new Point(e.GetPosition(this).X, e.GetPosition(this).Y), e.Device);
			else
			{
				if (CanNextStroke.Count == 0)
					InkDown(new Point(e.GetPosition(this).X, e.GetPosition(this).Y), e.Device);
			}
		}

		protected override void OnStylusMove(StylusEventArgs e)
		{
			if (OnlyMouse)
				return;
			DateTime startTime = DateTime.Now;
			// Outside Roam each move is marked handled. The timing written at the end covers this
			// whole handler.
			if (WinBoardPara.EditMode != EditMode.Roam)
				e.Handled = true;
			IsTouch = true;
			if (WinBoardPara.EditMode != EditMode.Eraser)
			{
				// Pen and shape modes pass every intermediate stylus point, not just the current
				// position. When UseMouseActive is set, stylus moves draw here only while two or
				// more devices are down.
				if (!AppConfigHelper.curCfg.UseMouseActive)
				{
					List<Point> pl2 = new List<Point>();
					StylusPointCollection pc2 = e.GetStylusPoints(this);
					foreach (var ap2 in pc2)
					{
						pl2.Add(new Point(ap2.X, ap2.Y));
					}
					InkMove(pl2, e.Device);
				}
				else if (CanNextStroke.Count > 1)
				{
					List<Point> pl2 = new List<Point>();
					StylusPointCollection pc2 = e.GetStylusPoints(this);
					foreach (var ap2 in pc2)
					{
						pl2.Add(new Point(ap2.X, ap2.Y));
					}
					InkMove(pl2, e.Device);
				}
			}
			else
			{
				// In eraser mode a stylus move is applied only while LastStroke holds at most one
				// preview.
				if (!(LastStroke.Count > 1))
				{

					InkMove(new Point(e.GetPosition(this).X, e.GetPosition(this).Y), e.Device);
				}
			}
			Console.WriteLine((DateTime.Now - startTime).TotalMilliseconds.ToString() + "ms");
		}

		protected override void OnStylusLeave(StylusEventArgs e)
		{
			// A device still registered as down that leaves the control is finished at its current
			// position, as if lifted.
			if (CanNextStroke.ContainsKey(e.Device))
				OnStylusUp(e);
		}

		List<PointGroup> TouchGroup = new List<PointGroup>();
		/// <summary>
		/// 释放笔时的事件
		/// </summary>
		protected override void OnStylusUp(StylusEventArgs e)
		{
			// The flag is cleared on every up, so an enter that was never followed by a down
			// cannot swallow the next StylusDown.
			stylusenter = false;
			Console.WriteLine("OnStylusUp");
			if (OnlyMouse)
				return;
			IsTouch = true;

			if (WinBoardPara.EditMode != EditMode.Eraser)
				InkUp(new Point(e.GetPosition(this).X, e.GetPosition(this).Y), e.Device);
			else
			{
				// In eraser mode the up is applied only while LastStroke holds at most one
				// preview, which matches the move handling.
				if (!(LastStroke.Count > 1))
					InkUp(new Point(e.GetPosition(this).X, e.GetPosition(this).Y), e.Device);
			}
		}




		/// <summary>
		/// 检查面积
		/// </summary>
		/// <returns></returns>
		Rect CheckPointsSize(PointGroup group, Point point)
		{
			// Builds the bounding box of the latest points of the group's devices still down, plus
			// point unless its X is -1. For example, (10,10) and (50,30) with point (20,80) give
			// Rect(10,10,40,70). With no values at all, Min throws and the caller's catch handles
			// it.
			List<double> x = new List<double>();
			List<double> y = new List<double>();

			foreach (var ad in group.devices)
			{
				if (CanNextStroke.ContainsKey(ad))
				{
					x.Add(CanNextStroke[ad].LastPoint.X);
					y.Add(CanNextStroke[ad].LastPoint.Y);
				}
			}
			if (point.X != -1)
			{
				x.Add(point.X);
				y.Add(point.Y);
			}

			return new Rect(x.Min(), y.Min(), x.Max() - x.Min(), y.Max() - y.Min());
		}
		/// <summary>
		/// 检查面积
		/// </summary>
		/// <returns></returns>
		Rect CheckPointsSize(PointGroup group)
		{
			// Same box without an extra point. If none of the group's devices is still down, Min
			// throws and an empty Rect is logged and returned.
			List<double> x;
			List<double> y;
			Rect size;
			try
			{
				x= new List<double>();
			    y = new List<double>();

				foreach (var ad in group.devices)
				{
					if (CanNextStroke.ContainsKey(ad))
					{
						x.Add(CanNextStroke[ad].LastPoint.X);
						y.Add(CanNextStroke[ad].LastPoint.Y);
					}
				}


				size = new Rect(x.Min(), y.Min(), x.Max() - x.Min(), y.Max() - y.Min());
			}
			catch (Exception e)
			{
				LogHelper.WriteLog("CheckPointsSize*****" + e.Message);
				return new Rect(0, 0, 0, 0);
			}
			return size;

		}




		/// <summary>
		/// Runs on each pen or shape InkDown to place the device in a cluster. It returns true when
		/// the device joins an existing eraser cluster, starts a new cluster, or completes a
		/// five-member eraser, and false otherwise, including on any exception.
		/// </summary>
		public bool CheckFivePointEraser(InputDevice device, Point p)
		{
			try
			{
				if (TouchGroup.Count == 0)
				{
					// With no clusters yet, the device starts one and is not treated as an eraser.
					TouchGroup.Add(new PointGroup() { IsEraser = false, devices = new List<InputDevice>() { device }, device = device });
					return false;
				}
				int index = 0;
			    bool result = false;
				for (int i = 0; i < TouchGroup.Count; i++)
				{
					var touch = TouchGroup[i];
                    // Mouse devices are removed from a cluster before it is measured, so promoted
                    // mouse input never counts toward the five.
                    for (int j = 0; j < touch.devices.Count; )
                    {
                        if (touch.devices[j].ToString().Contains("Mouse"))
                        {
                            touch.devices.RemoveAt(j);
                        }
                        else
                        {
                            j++;
                        }
                    }
					// index follows the loop. It is raised once per examined cluster and lowered
					// back below, so TouchGroup[index] there is the same cluster as touch.
					index++;
					Rect size = CheckPointsSize(touch, p);
					//大于阈值
					if (size.Height > 180 || size.Width > 180)
					{
						continue;
					}
					if (!touch.IsEraser)
					{
						touch.devices.Add(device);
						//如果有5个点
						if (touch.devices.Count == 5)
						{
							LogHelper.WriteLog("Check Eraser");
							result = true;
							index--;
							if (result && index >= 0 && index < TouchGroup.Count)
							{
								TouchGroup[index].IsEraser = true;
								Rect eraserSize = CheckPointsSize(TouchGroup[index]);
								// A zero-width box returns false here. The cluster stays flagged
								// as an eraser, but no preview is made for it.
								if (eraserSize.Width == 0) return false;
								Point po = new Point(eraserSize.Left + eraserSize.Width / 2, eraserSize.Top + eraserSize.Height / 2);
								// The eraser centre is the box centre, and its size is the longer
								// side plus 20, at least 150. For example, a 90×60 box gives 150,
								// and 200×140 gives 220.
								double EraserThickness = eraserSize.Width > eraserSize.Height ? eraserSize.Width : eraserSize.Height;
								EraserThickness = EraserThickness + 20;
								EraserThickness = EraserThickness < 150 ? 150 : EraserThickness;
								//新创建一个设备，为以后移动区域橡皮做准备
								TouchGroup[index].SetEraserDevice();
								var pe = new PreviewPointEraser(po, EraserThickness, TouchGroup[index].device, WriteParent);
								pe.AddPoint(po, false);
								rootdv.Children.Add(pe);
							    LastStroke.Add(TouchGroup[index].device, pe);
								// Each member's own stroke preview is removed, so the partial
								// lines of the five fingers disappear once they become an eraser.
								foreach (var an in TouchGroup[index].devices)
								{
									if (LastStroke.ContainsKey(an))
									{
										rootdv.Children.Remove(LastStroke[an]);
										LastStroke.Remove(an);
									}
								}
								foreach (var an in TouchGroup[index].devices)
								{
									// Members of the new eraser are removed from every other
									// cluster. Clusters left empty are deleted, and j is stepped
									// back so the next cluster is not skipped.
									for (int j = 0; j < TouchGroup.Count; j++)
									{
										if (j == index)
											continue;
										if (TouchGroup[j].devices.Contains(an))
											TouchGroup[j].devices.Remove(an);
										if (TouchGroup[j].devices.Count == 0)
										{
											TouchGroup.RemoveAt(j);
											j--;
										}
									}
								}
							}
							return result;
						}
						else if (touch.devices.Count < 5)
						{
							result = false;
							return false;
						}
						else if (touch.devices.Count > 5)
						{
							// A sixth or later finger in a non-eraser cluster loses its preview
							// and draws nothing.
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
						// A finger landing inside an active eraser cluster joins it and loses its
						// own preview. Its moves then steer the merged eraser through
						// GetMovePoint.
						touch.devices.Add(device);
						if (LastStroke.ContainsKey(device))
						{
							rootdv.Children.Remove(LastStroke[device]);
							LastStroke.Remove(device);

						}
						return true;
					}
				}

				// No cluster was close enough, so the device starts its own cluster.
				TouchGroup.Add(new PointGroup() { IsEraser = false, devices = new List<InputDevice>() { device }, device = device });
				return true;
			}
			catch (Exception e)
			{
				Debug.Print("CheckFivePointEraser****" + e.Message + e.StackTrace);
				return false;
			}
		}

		/// <summary>
		/// A cluster of nearby touch devices. devices holds the fingers. device is the first finger
		/// until the cluster becomes an eraser, then its EraserTouchDevice.
		/// </summary>
		private class PointGroup
		{
			public List<InputDevice> devices;
			public bool IsEraser;
			public StreamGeometry geometry;
			public InputDevice device;
			public PointGroup()
			{
				geometry = new StreamGeometry();
			}


			public void SetEraserDevice()
			{
				device = new EraserTouchDevice();
			}



		}
		/// <summary>
		/// An input device with no target and no source. It serves as the LastStroke key and device
		/// of a merged eraser preview.
		/// </summary>
		private class EraserTouchDevice : InputDevice
		{
			public EraserTouchDevice()
			{

			}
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
		/// 范围修改时的处理
		/// </summary>
		/// <param name="indevice"></param>
		/// <param name="inp"></param>
		/// <param name="device"></param>
		/// <param name="p"></param>
		/// <returns></returns>
		public bool GetMovePoint(InputDevice indevice, Point inp, out InputDevice device, out Point p, out double thickness)
		{
			for (int i = 0; i < TouchGroup.Count; i++)
			{
				if (TouchGroup[i].IsEraser)
				{
                    if (TouchGroup[i].devices.Contains(indevice))
					{
						device = TouchGroup[i].device;
						Rect size = CheckPointsSize(TouchGroup[i]);
						p = new Point(size.Left + size.Width / 2, size.Top + size.Height / 2);
						thickness = size.Width > size.Height ? size.Width : size.Height;
						thickness = thickness + 20;
						thickness = thickness < 150 ? 150 : thickness;
						// If the eraser preview has already been cleared from LastStroke, the
						// cluster reverts to a plain cluster led by indevice, with its member list
						// emptied. A new preview from GetPreviewDV is registered for that device.
						if (!LastStroke.ContainsKey(device))
						{
							TouchGroup[i].device = indevice;
							TouchGroup[i].devices.Clear();
							TouchGroup[i].IsEraser = false;
							device = TouchGroup[i].device;
						    p = inp;
							thickness = -1;

							if (!LastStroke.ContainsKey(device))
								LastStroke.Add(device, GetPreviewDV(inp));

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
			Debug.Print("没有");
			return false;
		}

		/// <summary>
		/// Builds the preview for the current pen or shape type, using the same mapping as InkDown.
		/// It returns null for other modes and for types with no preview, such as Angle, Circle or
		/// Text.
		/// </summary>
		private PreviewDrawingVisual GetPreviewDV(Point p)
		{
			PreviewDrawingVisual dv = null;
			#region 画笔
			switch (WinBoardPara.EditMode)
			{
				case EditMode.Pen:
					switch (WinBoardPara.PenType)
					{
						case PenType.Line:
							dv = new PreviewLine(p, false);
							break;
						case PenType.Light:
							dv = new PreviewLine(p, true);
							break;
						case PenType.Dash:
							dv = new PreviewDash(p);
							break;
						case PenType.Wave:
							dv = new PreviewWare(p);
							break;
						case PenType.Texture:
							dv = new PreviewTexture(p, WinBoardPara.PenTexturePath);
							break;
						case PenType.Img:
							dv = new PreviewImageLine(p, WinBoardPara.PenImgPath);
							break;
						case PenType.Brush:
							dv = new PreviewBrush(p);
							break;
					}
					break;
				#endregion
				#region 图形
				case EditMode.Grahpical:
					switch (WinBoardPara.GraphicalType)
					{
						case GraphicalObj.Angle:
							break;
						case GraphicalObj.ArrowDouble:
							dv = new PreviewArrowDouble(p);
							break;
						case GraphicalObj.PointLine:
							dv = new PreviewPointLine(p, false);
							break;
						case GraphicalObj.DashLine:
							dv = new PreviewPointLine(p, true);
							break;
						case GraphicalObj.ArrowLeft:
							dv = new PreviewArrow(p);
							break;
						case GraphicalObj.ArrowRight:
							dv = new PreviewArrow(p);
							break;
						case GraphicalObj.Ball:
							dv = new PreviewBall(p);
							break;
						case GraphicalObj.Circle:
							break;
						case GraphicalObj.Cone:
							dv = new PreviewCone(p);
							break;
						case GraphicalObj.Cube:
							dv = new PreviewCube(p);
							break;
						case GraphicalObj.CustomGraphical:
							break;
						case GraphicalObj.Cylinder:
							dv = new PreviewCylinder(p);
							break;
						case GraphicalObj.Ellipse:
							dv = new PreviewEllipse(p, false);
							break;
						case GraphicalObj.EllipseIsFill:
							dv = new PreviewEllipse(p, true);
							break;
						case GraphicalObj.FiveStar:
							dv = new PreviewFiveStar(p, false);
							break;
						case GraphicalObj.FiveStarIsFill:
							dv = new PreviewFiveStar(p, true);
							break;
						case GraphicalObj.Flash:
							break;
						case GraphicalObj.Formula:
							break;
						case GraphicalObj.Gif:
							break;
						case GraphicalObj.HalfBall:
							dv = new PreviewHalfBall(p);
							break;
						case GraphicalObj.Hexagon:
							dv = new PreviewHexagon(p, false);
							break;
						case GraphicalObj.HexagonIsFill:
							dv = new PreviewHexagon(p, true);
							break;
						case GraphicalObj.Image:
							break;
						case GraphicalObj.IsoscelesTrapezoid:
							dv = new PreviewIsoscelesTrapezoid(p, false);
							break;
						case GraphicalObj.IsoscelesTrapezoidIsFill:
							dv = new PreviewIsoscelesTrapezoid(p, true);
							break;
						case GraphicalObj.LineSegment:
							break;
						case GraphicalObj.Movie:
							break;
						case GraphicalObj.Office:
							break;
						case GraphicalObj.Parallelogram:
							dv = new PreviewParallelogram(p, false);
							break;
						case GraphicalObj.ParallelogramIsFill:
							dv = new PreviewParallelogram(p, true);
							break;
						case GraphicalObj.Pentagon:
							dv = new PreviewPentagon(p, false);
							break;
						case GraphicalObj.PentagonIsFill:
							dv = new PreviewPentagon(p, true);
							break;
						case GraphicalObj.Rectangle:
							dv = new PreviewRectangle(p, false);
							break;
						case GraphicalObj.RectangleIsFill:
							dv = new PreviewRectangle(p, true);
							break;
						case GraphicalObj.RectangularPyramid:
							dv = new PreviewRectangularPyramid(p);
							break;
						case GraphicalObj.Rhombus:
							dv = new PreviewRhombus(p, false);
							break;
						case GraphicalObj.RhombusIsFill:
							dv = new PreviewRhombus(p, true);
							break;
						case GraphicalObj.RightAngleTriangle:
							dv = new PreviewRightAngleTriangle(p, false);
							break;
						case GraphicalObj.RightAngleTriangleIsFill:
							dv = new PreviewRightAngleTriangle(p, true);
							break;
						case GraphicalObj.RoundTable:
							dv = new PreviewRoundTable(p);
							break;
						case GraphicalObj.Straightedge:
							break;
						case GraphicalObj.Text:
							break;
						case GraphicalObj.Trapezoid:
							dv = new PreviewTrapezoid(p, false);
							break;
						case GraphicalObj.TrapezoidIsFill:
							dv = new PreviewTrapezoid(p, true);
							break;
						case GraphicalObj.Triangle:
							dv = new PreviewTriangle(p, false);
							break;
						case GraphicalObj.TriangleIsFill:
							dv = new PreviewTriangle(p, true);
							break;
						case GraphicalObj.Triangular:
							break;
						case GraphicalObj.Triangularpyramid:
							dv = new PreviewTriangularpyramid(p);
							break;
						case GraphicalObj.Twosides:
							dv = new PreviewTwosides(p);
							break;
					}
					break;
			}
			return dv;
		}
		#endregion

		private void InkDown(Point p,InputDevice device)
		{
			// Hides the display toolbar through the MVVM Light default messenger for as long as
			// any device is down. InkUp sends the matching enable message.
			Messenger.Default.Send<string>("", "DisableDisplayToolBar");
            // Registers the device as down at p, reusing any existing entry, before the edit mode
            // is checked, so even devices that get no preview count as down.
            if (CanNextStroke.ContainsKey(device))
				if (CanNextStroke[device] == null)
                    CanNextStroke[device] = new BoolPoint() { CanNextStroke = true, LastPoint = p };
				else
				{
                    CanNextStroke[device].LastPoint = p;
					CanNextStroke[device].CanNextStroke = true;
				}
			else
                CanNextStroke.Add(device, new BoolPoint() { CanNextStroke = true, LastPoint = p });
			PreviewDrawingVisual dv = null;
			switch (WinBoardPara.EditMode)
			{
				case EditMode.Pen:
					// While any eraser cluster exists, a new pen touch is registered as down but
					// gets no preview and no cluster.
					if (TouchGroup.Where(r => r.IsEraser == true).Count() > 0)
						return;
					#region 画笔
					switch (WinBoardPara.PenType)
					{
						case PenType.Line:
							dv = new PreviewLine(p, false);
							break;
						case PenType.Light:
							dv = new PreviewLine(p, true);
							break;
						case PenType.Dash:
							dv = new PreviewDash(p);
							break;
						case PenType.Wave:
							dv = new PreviewWare(p);
							break;
						case PenType.Texture:
							dv = new PreviewTexture(p, WinBoardPara.PenTexturePath);
							break;
						case PenType.Img:
							dv = new PreviewImageLine(p, WinBoardPara.PenImgPath);
							break;
						case PenType.Brush:
							dv = new PreviewBrush(p);
							break;
					}
                    if (dv == null && !LastStroke.ContainsKey(device))
                        break;
                    // A device that already has a preview keeps it with its points cleared, and
                    // the newly built visual is discarded.
                    if (LastStroke.ContainsKey(device))
                    {
                        LastStroke[device].PointList.Clear();
                    }
				else
				{
                        // dv is null for pen types without a preview; no entry is added for them.
                        LastStroke.Add(device, dv);
					Debug.Print("添加点");
					}
                    if (!rootdv.Children.Contains(LastStroke[device]))
					{
                        rootdv.Children.Add(LastStroke[device]);
					}
					// Grouping runs after the preview is in LastStroke and rootdv, so
					// CheckFivePointEraser can remove it again when this touch completes or joins
					// an eraser.
					CheckFivePointEraser(device, p);
					break;
				#endregion
				#region 图形
				case EditMode.Grahpical:
					switch (WinBoardPara.GraphicalType)
					{
						case GraphicalObj.Angle:
							break;
						case GraphicalObj.ArrowDouble:
							dv = new PreviewArrowDouble(p);
							break;
						case GraphicalObj.PointLine:
							dv = new PreviewPointLine(p, false);
							break;
						case GraphicalObj.DashLine:
							dv = new PreviewPointLine(p, true);
							break;
						case GraphicalObj.ArrowLeft:
							dv = new PreviewArrow(p);
							break;
						case GraphicalObj.ArrowRight:
							dv = new PreviewArrow(p);
							break;
						case GraphicalObj.Ball:
							dv = new PreviewBall(p);
							break;
						case GraphicalObj.Circle:
							break;
						case GraphicalObj.Cone:
							dv = new PreviewCone(p);
							break;
						case GraphicalObj.Cube:
							dv = new PreviewCube(p);
							break;
						case GraphicalObj.CustomGraphical:
							break;
						case GraphicalObj.Cylinder:
							dv = new PreviewCylinder(p);
							break;
						case GraphicalObj.Ellipse:
							dv = new PreviewEllipse(p, false);
							break;
						case GraphicalObj.EllipseIsFill:
							dv = new PreviewEllipse(p, true);
							break;
						case GraphicalObj.FiveStar:
							dv = new PreviewFiveStar(p, false);
							break;
						case GraphicalObj.FiveStarIsFill:
							dv = new PreviewFiveStar(p, true);
							break;
						case GraphicalObj.Flash:
							break;
						case GraphicalObj.Formula:
							break;
						case GraphicalObj.Gif:
							break;
						case GraphicalObj.HalfBall:
							dv = new PreviewHalfBall(p);
							break;
						case GraphicalObj.Hexagon:
							dv = new PreviewHexagon(p, false);
							break;
						case GraphicalObj.HexagonIsFill:
							dv = new PreviewHexagon(p, true);
							break;
						case GraphicalObj.Image:
							break;
						case GraphicalObj.IsoscelesTrapezoid:
							dv = new PreviewIsoscelesTrapezoid(p, false);
							break;
						case GraphicalObj.IsoscelesTrapezoidIsFill:
							dv = new PreviewIsoscelesTrapezoid(p, true);
							break;
						case GraphicalObj.LineSegment:
							break;
						case GraphicalObj.Movie:
							break;
						case GraphicalObj.Office:
							break;
						case GraphicalObj.Parallelogram:
							dv = new PreviewParallelogram(p, false);
							break;
						case GraphicalObj.ParallelogramIsFill:
							dv = new PreviewParallelogram(p, true);
							break;
						case GraphicalObj.Pentagon:
							dv = new PreviewPentagon(p, false);
							break;
						case GraphicalObj.PentagonIsFill:
							dv = new PreviewPentagon(p, true);
							break;
						case GraphicalObj.Rectangle:
							dv = new PreviewRectangle(p, false);
							break;
						case GraphicalObj.Rectangle2:
							dv = new PreviewRectangle2(p, false);
							break;
						case GraphicalObj.RectangleIsFill:
							dv = new PreviewRectangle(p, true);
							break;
						case GraphicalObj.Rectangle2IsFill:
							dv = new PreviewRectangle2(p, true);
							break;
						case GraphicalObj.RectangularPyramid:
							dv = new PreviewRectangularPyramid(p);
							break;
						case GraphicalObj.Rhombus:
							dv = new PreviewRhombus(p, false);
							break;
						case GraphicalObj.RhombusIsFill:
							dv = new PreviewRhombus(p, true);
							break;
						case GraphicalObj.RightAngleTriangle:
							dv = new PreviewRightAngleTriangle(p, false);
							break;
						case GraphicalObj.RightAngleTriangleIsFill:
							dv = new PreviewRightAngleTriangle(p, true);
							break;
						case GraphicalObj.RoundTable:
							dv = new PreviewRoundTable(p);
							break;
						case GraphicalObj.Straightedge:
							break;
						case GraphicalObj.Text:
							break;
						case GraphicalObj.Trapezoid:
							dv = new PreviewTrapezoid(p, false);
							break;
						case GraphicalObj.TrapezoidIsFill:
							dv = new PreviewTrapezoid(p, true);
							break;
						case GraphicalObj.Triangle:
							dv = new PreviewTriangle(p, false);
							break;
						case GraphicalObj.TriangleIsFill:
							dv = new PreviewTriangle(p, true);
							break;
						case GraphicalObj.Triangular:
							break;
						case GraphicalObj.Triangularpyramid:
							dv = new PreviewTriangularpyramid(p);
							break;
						case GraphicalObj.Twosides:
							dv = new PreviewTwosides(p);
							break;
					}
                    if (dv == null && !LastStroke.ContainsKey(device))
                        break;
                    if (LastStroke.ContainsKey(device))
                    {
                        LastStroke[device].PointList.Clear();
					Debug.Print("重复");
                }
				else
				{
                        LastStroke.Add(device, dv);
                    }
                    if (!rootdv.Children.Contains(LastStroke[device]))
                    {
                        rootdv.Children.Add(LastStroke[device]);
                    }
					CheckFivePointEraser(device, p);
					break;
				#endregion
				#region 橡皮
				case EditMode.Eraser:
					// Eraser mode keeps at most one preview. Leftover visuals or entries are
					// cleared when the other side is empty, and a down while a preview exists is
					// ignored.
					if (rootdv.Children.Count > 0 && LastStroke.Count == 0)
					{
						rootdv.Children.Clear();
					}
					if (LastStroke.Count > 0 && rootdv.Children.Count == 0)
					{
						LastStroke.Clear();
					}
					if (LastStroke.Count > 0)
					{
						return;
					}
					switch (WinBoardPara.EraserType)
					{
						case EraserType.Point:
							if (LastStroke.ContainsKey(device))
							{
                                LastStroke[device].PointList.Clear();
								Debug.Print("重复");
							}
							else
							{
                                LastStroke.Add(device, new PreviewPointEraser(p, WinBoardPara.EraserThickness, device, WriteParent));
							}
							if (!rootdv.Children.Contains(LastStroke[device]))
							{
								rootdv.Children.Add(LastStroke[device]);
							}
							break;
						case EraserType.Area:
							if (LastStroke.ContainsKey(device))
							{
                                LastStroke[device].PointList.Clear();
								Debug.Print("重复");
							}
							else
							{
                                LastStroke.Add(device, new PreviewAreaEraser(p, WriteParent));
							}
							if (!rootdv.Children.Contains(LastStroke[device]))
							{
								rootdv.Children.Add(LastStroke[device]);
							}
							break;
						case EraserType.Obj:
							if (LastStroke.ContainsKey(device))
							{
                                LastStroke[device].PointList.Clear();
								Debug.Print("重复");
							}
							else
							{
                                LastStroke.Add(device, new PreviewObjEraser(p, WriteParent));
							}
							if (!rootdv.Children.Contains(LastStroke[device]))
							{
								rootdv.Children.Add(LastStroke[device]);
							}
							break;
						// The All eraser type creates no preview here.
						case EraserType.All:
							break;
					}
					#endregion
					break;
			}
		}

		private void InkMove(List<Point> pl, InputDevice device)
		{
			// In Pen mode, a move that arrives while nothing is down starts the stroke at its
			// first point.
			if (CanNextStroke.Count == 0 && WinBoardPara.EditMode == EditMode.Pen)
			{
				InkDown(pl[0], device);
			}
            if (CanNextStroke.ContainsKey(device))
			{
				switch (WinBoardPara.EditMode)
				{
					case EditMode.Pen:
					case EditMode.Grahpical:
                        CanNextStroke[device].LastPoint = pl.Last();
						// Each stylus point goes through GetMovePoint. A merged eraser preview
						// only accepts points at least 4 units from its last point, each with its
						// own width, and other previews accept every point.
						foreach (var po in pl)
						{
							InputDevice newDevice;
							Point p;
							double thickness;
							if (GetMovePoint(device, po, out newDevice, out p, out thickness))
							{
								if (LastStroke.ContainsKey(newDevice))
								{
									if (LastStroke[newDevice].PointList.Count > 0)
									{
										double checklenth = MyMath.GetPointsLenth(LastStroke[newDevice].PointList.Last(), p);
										if(LastStroke[newDevice].GetType()==typeof(PreviewPointEraser))
										{
											if (checklenth >= 4)
											{
												((PreviewPointEraser)LastStroke[newDevice]).EraserWidth.Add(thickness);
												LastStroke[newDevice].AddPoint(p, false);
												EraserTouchNext = false;
											}
										}
										else
										{
                                        LastStroke[newDevice].AddPoint(p, false);
                                    }
                                }
								}
								else
								Console.WriteLine("不在这");
							}
							else
								Console.WriteLine("搞屁");
						}

						break;
					case EditMode.Eraser:
                        // Eraser mode uses only the newest point and applies the 8-unit minimum
                        // distance. EraserTouchNext then halves what is left. For example, two
                        // qualifying moves in a row leave one added point.
                        CanNextStroke[device].LastPoint = pl.Last();
                        if (LastStroke.ContainsKey(device))
						{
                            if (MyMath.GetPointsLenth(LastStroke[device].PointList.Last(), pl.Last()) < 8)
							{
								return;
							}
                            if (LastStroke.ContainsKey(device))
							{
								if (EraserTouchNext)
								{
									if (WinBoardPara.EraserType == EraserType.Point)
										((PreviewPointEraser)LastStroke[device]).EraserWidth.Add(WinBoardPara.EraserThickness);
                                    LastStroke[device].AddPoint(pl.Last(), false);
									EraserTouchNext = false;
								}
								else
								{
									EraserTouchNext = true;
								}
							}
						}

						break;
				}
			}
			else
				Console.WriteLine("不包括");
		}

		/// <summary>
		/// Single-point version of the list overload, used by mouse, infrared and eraser-mode
		/// stylus input. Unlike the list version, it does not start a stroke when nothing is down.
		/// </summary>
		private void InkMove(Point p, InputDevice device)
		{
            if (CanNextStroke.ContainsKey(device))
			{
                
                switch (WinBoardPara.EditMode)
				{
					case EditMode.Pen:
                    case EditMode.Grahpical:
                        CanNextStroke[device].LastPoint = p;
						InputDevice newDevice;
						Point point;
						double thickness;
						if (GetMovePoint(device, p, out newDevice, out point, out thickness))
						{
							if (LastStroke.ContainsKey(newDevice))
							{
								if (LastStroke[newDevice].PointList.Count > 0)
								{
									double checklenth = MyMath.GetPointsLenth(LastStroke[newDevice].PointList.Last(), point);
									if (LastStroke[newDevice].GetType() == typeof(PreviewPointEraser))
									{
										if (checklenth >= 4)
										{
											((PreviewPointEraser)LastStroke[newDevice]).EraserWidth.Add(thickness);
											LastStroke[newDevice].AddPoint(point, false);
											EraserTouchNext = false;
										}
									}
									else
									{
                                    LastStroke[newDevice].AddPoint(point, false);
										Debug.Print(point.ToString());
                                }
                            }
								}
								else
								Console.WriteLine("不在这");
							}
							else
								Console.WriteLine("搞屁");

						break;
					case EditMode.Eraser:
                        CanNextStroke[device].LastPoint = p;
                        if (LastStroke.ContainsKey(device))
						{
                            if (MyMath.GetPointsLenth(LastStroke[device].PointList.Last(), p) < 8)
							{
								return;
							}
                            if (LastStroke.ContainsKey(device))
							{
								if (EraserTouchNext)
								{
									if (WinBoardPara.EraserType == EraserType.Point)
										((PreviewPointEraser)LastStroke[device]).EraserWidth.Add(WinBoardPara.EraserThickness);
                                    LastStroke[device].AddPoint(p, false);
									EraserTouchNext = false;
								}
								else
								{
									EraserTouchNext = true;
								}
							}
						}

						break;
				}
			}
			else
				Console.WriteLine("不包括");
		}

        /// <summary>
        /// Removes a lifting device from its cluster and returns it, or null when it is in none.
        /// When it was the last member of an eraser cluster, the eraser device is returned instead
        /// and the cluster removed. For example, with members {a,b}, lifting a returns a, and then
        /// lifting b returns the EraserTouchDevice.
        /// </summary>
        public InputDevice CheckEraserUp(InputDevice device)
		{
			InputDevice idevice = null;
			for (int i = 0; i < TouchGroup.Count; i++)
			{
				if (TouchGroup[i].devices.Contains(device))
				{
					idevice = device;
					TouchGroup[i].devices.Remove(device);
					if (TouchGroup[i].devices.Count == 0)
					{
						if (TouchGroup[i].IsEraser)
							idevice = TouchGroup[i].device;
						TouchGroup.RemoveAt(i);
						break;
					}
					break;
				}
			}
			return idevice;

		}

		private void InkUp(Point p,InputDevice device)
		{
			if (WinBoardPara.EditMode == EditMode.Eraser)
			{
				// ScrumblesHelper's map is reset on every eraser-mode up, whether or not this
				// device had a preview.
				ScrumblesHelper.ResetMap();
                if (LastStroke.ContainsKey(device))
				{
                    // An eraser lift ends every device at once, so the check at the end of the
                    // method performs the full reset and re-enables the toolbar.
                    CanNextStroke.Clear();
					rootdv.Children.Clear();
                    curDevice = device;
					RaiseMouseUpEventHandler();
				}

			}
            else if (CanNextStroke.ContainsKey(device))
			{
                CanNextStroke.Remove(device);
                    // When the last finger of an eraser group lifts, its final point is added and
                    // the eraser preview removed. The handlers then receive the eraser device
                    // through curDevice. The group lookup runs before inactive devices are removed,
                    // so the lifted device is still found in its group.
                    InputDevice newDevice = CheckEraserUp(device);
                RemoveUnActiveDevice();
					if (newDevice != null)
					{
                        if (LastStroke.ContainsKey(newDevice))
						{
                            LastStroke[newDevice].AddPoint(p, false);
						// The preview leaves rootdv, but its LastStroke entry, now holding the
						// final point, stays until the full reset. This lets MouseUpEventHandler
						// subscribers read it through curDevice.
						rootdv.Children.Remove(LastStroke[newDevice]);
					}
						curDevice = newDevice;
						RaiseMouseUpEventHandler();
					}
					if (CanNextStroke.Count == 0)
					{
                        LastStroke.Clear();
					rootdv.Children.Clear();
						TouchGroup.Clear();
					}
			}
            // Runs on every up, including for untracked devices. When nothing is down afterwards,
            // all previews and clusters are cleared and the toolbar is shown again.
            RemoveUnActiveDevice();
			if (CanNextStroke.Count == 0)
			{
                
				LastStroke.Clear();
				rootdv.Children.Clear();
				TouchGroup.Clear();
				Messenger.Default.Send<string>("", "EnableDisplayToolBar");
			}
			Console.WriteLine("剩余点："+CanNextStroke.Count.ToString());

		}

		/// <summary>
		/// 去除鼠标点
		/// </summary>
		private void RemoveUnActiveDevice()
		{
			List<InputDevice> RemoveDevice = new List<InputDevice>();
			bool HaveRealPoint = false;
			foreach (var ap in CanNextStroke.Keys)
			{
				if (ap.ToString().Contains("MouseDevice"))
				{

				}
				else
				{
					HaveRealPoint = true;
					break;
				}
			}
            foreach (var ap in CanNextStroke.Keys)
			{
				if (ap.ToString().Contains("MouseDevice"))
				{
					if (HaveRealPoint)
						RemoveDevice.Add(ap);
				}
				else
				{

				}
			}
			// When no mouse device is dropped, the method returns before TouchGroup is pruned.
			if (RemoveDevice.Count == 0)
				return;
			// i advances only once the current key is gone, so the loop ends after each listed
			// device has been removed.
			for (int i = 0; i < RemoveDevice.Count; )
			{
				if (CanNextStroke.ContainsKey(RemoveDevice[i]))
				{
					CanNextStroke.Remove(RemoveDevice[i]);
				}
				else
				i++;
			}
			// Clusters lose mouse members and members no longer down. Clusters left empty are
			// removed, and i advances only past kept clusters.
			for (int i = 0; i < TouchGroup.Count; )
			{
				for (int j = 0; j < TouchGroup[i].devices.Count; )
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
							j++;
					}
				}
				if (TouchGroup[i].devices.Count == 0)
					TouchGroup.RemoveAt(i);
				else
					i++;
			}
		}


		/// <summary>
		/// Resets the device, cluster and preview maps, but leaves the visuals under rootdv in
		/// place.
		/// </summary>
		public void InitTouch()
		{
			CanNextStroke.Clear();
			TouchGroup.Clear();
            LastStroke.Clear();
		}

		/// <summary>
		/// Every 150 ms, each stylus device still down is finished at its last point once it is no
		/// longer over a RenderCanvas. This catches lifts that never raised StylusUp. It reads
		/// CanNextStroke through the dispatcher, and InkUp itself runs on the dispatcher.
		/// </summary>
		public void ResetStylus()
		{
            while (true)
			{
                try
                {
                    // Each read of CanNextStroke is marshalled to the UI thread, which owns the
                    // map. The key list is taken again on every pass, so it reflects devices added
                    // or removed meanwhile.
                    for (int i = 0; i < Dispatcher.Invoke(() => CanNextStroke.Keys.Count); i++)
                    {
                        int index = i;
                        List<InputDevice> newl = Dispatcher.Invoke(() => CanNextStroke.Keys.ToList());
                        Point p = Dispatcher.Invoke(() => CanNextStroke[newl[index]].LastPoint);
                        Dispatcher.BeginInvoke(new Action(() =>
                        {
                            // The queued check runs later on the UI thread. It uses the snapshot
                            // list and point taken above and skips indexes past the snapshot's
                            // end.
                            if (newl.Count > index)
                            {
                                StylusDevice st = newl[index] as StylusDevice;
                                // Only stylus devices are checked, so mouse, infrared and eraser
                                // devices are never ended by this loop.
                                if (st != null)
                                {
                                    if (st.DirectlyOver == null)
                                    {
                                        InkUp(p, st);
                                    }
                                    else if (st.DirectlyOver.GetType().Name != "RenderCanvas")
                                    {
                                        InkUp(p, st);
                                    }
                                }
                            }

                        }));
                    }
                    Thread.Sleep(150);
                }
                catch (Exception e)
                {
                    // Exceptions, for example a key removed between two Invoke calls, are logged,
                    // and the loop keeps running.
                    LogHelper.WriteLog(e.ToString());
                }
                
			}
		}

		/// <summary>
		/// Per-device down state. InkDown sets the flag and point, and InkMove updates the point.
		/// The grouping code and ResetStylus read LastPoint.
		/// </summary>
		public class BoolPoint
		{
			public bool CanNextStroke;
			public Point LastPoint;
		}

		#region drawing visual

		protected override Visual GetVisualChild(int index)
		{
			// WPF walks only the visuals collection, which holds rootdv.
			return visuals[index];
		}

		protected override int VisualChildrenCount
		{
			get
			{
				return visuals.Count;
			}
		}

		protected override void OnRender(DrawingContext dc)
		{
			base.OnRender(dc);
		}

		public int VisualCount
		{
			get { return visuals.Count; }
		}


		public void Clear()
		{
			rootdv.Children.Clear();
            LastStroke.Clear();
			CanNextStroke.Clear();
            TouchGroup.Clear();

		}

		/// <summary>
		/// Collapsing the control also drops all previews and device tracking, so hidden input is
		/// not resumed later.
		/// </summary>
		public void SetVisibility(Visibility visibility)
		{
			this.Visibility = visibility;
			if (visibility == Visibility.Collapsed)
			{
				this.Clear();
			}
		}
		#endregion
		/// <summary>
		/// Pushes a nested dispatcher frame that runs pending higher-priority work, such as input
		/// and rendering, until the queued Background item calls ExitFrame. If the frame ends
		/// before that item runs, the item is aborted.
		/// </summary>
		public static void DoEvents()
		{
			DispatcherFrame frame = new DispatcherFrame();
			DispatcherOperation diso = Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, exitFrameCallback, frame);
			Dispatcher.PushFrame(frame);
			if (diso.Status != DispatcherOperationStatus.Completed)
			{
				diso.Abort();
			}
		}

		private static DispatcherOperationCallback exitFrameCallback = new DispatcherOperationCallback(ExitFrame);

		/// <summary>
		/// Setting Continue to false ends the nested frame pushed by DoEvents.
		/// </summary>
		private static object ExitFrame(object state)
		{
			DispatcherFrame frame = state as DispatcherFrame;
			frame.Continue = false;
			return null;
		}
	}
}
