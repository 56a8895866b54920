/*
 * Lets the user drag a preview frame inside a grid to pan the writing board, and records each
 * completed drag as one undo step. OnApplyTemplate finds the template parts and routes the grid's
 * mouse down, move and up events into three static commands, each taking the control as its
 * parameter. Mouse down stores the pointer position and the frame's starting margin, opens a new
 * HistoryRoam and sets the press flag. Mouse move, only while that flag is set, shifts the frame
 * by the pointer's travel and moves the board to the same offsets. Mouse up clears the flag and
 * hands the history entry to the board's undo manager.
 */
namespace Cynebex.Drawing.Controls.CustomControls
{
    using GalaSoft.MvvmLight.CommandWpf;
    using Cynebex.Drawing.Common;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    /// <summary>
    /// 白板移动功能
    /// </summary>
    [TemplatePart(Name = PreviewVisualBorderTemplate, Type = typeof(Border))]
    [TemplatePart(Name = GridRoamTemplate, Type = typeof(Grid))]
    [TemplatePart(Name = PreviewVisualBorderTemplate, Type = typeof(VisualBrush))]
    public class RoamControl : System.Windows.Controls.Control
    {
        private static readonly Type _typeofSelf = typeof(RoamControl);
        /// <summary>
        /// 移动时外观的模版
        /// </summary>
        private const string PreviewVisualBorderTemplate = "PART_PreviewVisualBorderTemplate";
        private const string GridRoamTemplate = "PART_GridRoamTemplate";
        private const string PreviewVisualImgTemplate = "PART_PreviewVisualImg";
        /// <summary>
        /// Board that the drag pans; it must be set before a drag, since mouse move and mouse up
        /// call into it.
        /// </summary>
        public static readonly DependencyProperty ExtraElementProperty = DependencyProperty.Register("ExtraElement", typeof(WinWriteBoard), _typeofSelf);
        public Cynebex.Drawing.Common.HistoryRoam historyRoam;
        /// <summary>
        /// 鼠标按下的X
        /// </summary>
        public double BordPreMDownX;
        /// <summary>
        /// 鼠标按下的Y
        /// </summary>
        public double BordPreMDownY;
        /// <summary>
        /// 按下按钮时，按钮相对于Gird的Left
        /// </summary>
        public double BordPreLeft;
        /// <summary>
        /// 按下按钮时，按钮相对于Gird的Top
        /// </summary>
        public double BordPreTop;
        /// <summary>
        /// 是否按下了按钮
        /// </summary>
        public bool BordPreMousedown;

        /// <summary>
        /// 相对于Grid移动的BorderButton对象
        /// </summary>
        public Border PreviewVisualBorder;
        /// <summary>
        /// 移动区域的Grid对象
        /// </summary>
        public Grid GridRoam;
        /// <summary>
        /// 移动时的外观
        /// </summary>
        public VisualBrush PreviewVisualImg;
        /// <summary>
        /// 书写板对象
        /// </summary>
        public WinWriteBoard ExtraElement
        {
            get { return (WinWriteBoard)this.GetValue(ExtraElementProperty); }
            set { this.SetValue(ExtraElementProperty, value); }
        }

        #region Command

        /// <summary>
        /// Mouse down 的Command
        /// </summary>
        public static ICommand MouseDownCommand
        {
            get
            {
                // Created on first access and cached in a static field, so all RoamControl
                // instances share one command; the control to act on arrives as the parameter.
                return _MouseDownCommand ??
                    (_MouseDownCommand = new RelayCommand<RoamControl>(OnMouseDownCommand));
            }
        }
        private static ICommand _MouseDownCommand = null;
        private static void OnMouseDownCommand(RoamControl e)
        {
            // Pointer and frame positions are both in GridRoam coordinates, the frame's taken from
            // its Margin, so mouse move can add the pointer delta to the starting margin.
            e.BordPreMDownX = Mouse.GetPosition(e.GridRoam).X;
            e.BordPreMDownY = Mouse.GetPosition(e.GridRoam).Y;
            e.BordPreLeft = e.PreviewVisualBorder.Margin.Left;
            e.BordPreTop = e.PreviewVisualBorder.Margin.Top;
            // The tick count becomes the entry's CommandID; NowX and NowY are filled in on mouse
            // up.
            e.historyRoam = new HistoryRoam(0, 0);
            e.historyRoam.CommandID = DateTime.Now.Ticks;
            e.BordPreMousedown = true;
        }
        /// <summary>
        /// Mouse Move 的Command
        /// </summary>
        public static ICommand MouseMoveCommand
        {
            get
            {
                return _MouseMoveCommand ??
                    (_MouseMoveCommand = new RelayCommand<RoamControl>(OnMouseMoveCommand));
            }
        }
        private static ICommand _MouseMoveCommand = null;

        private static void OnMouseMoveCommand(RoamControl e)
        {
            // Moves are ignored until mouse down sets the flag, and again after mouse up clears
            // it.
            if (e.BordPreMousedown)
            {
                // New offset is the starting margin plus the pointer's travel since mouse down.
                // Example: start left 50, pressed at X 100, now at X 180 gives left 130; at X 300
                // it would give 250.
                double left = e.BordPreLeft + Mouse.GetPosition(e.GridRoam).X - e.BordPreMDownX;
                double top = e.BordPreTop + Mouse.GetPosition(e.GridRoam).Y - e.BordPreMDownY;


                // Offsets are clamped to 0..193 horizontally and 0..110 vertically, so the 250
                // above becomes 193.
                if (left < 0)
                {
                    left = 0;
                }

                if (top < 0)
                {
                    top = 0;
                }

                if (left > 193)
                {
                    left = 193;
                }
                if (top > 110)
                {
                    top = 110;
                }
                // The board and the preview frame receive the same clamped offsets, keeping the
                // frame in step with the board.
                e.ExtraElement.MoveBoard(left, top);
                e.PreviewVisualBorder.Margin = new System.Windows.Thickness(left, top, 0, 0);
            }
        }
        /// <summary>
        /// Mouse Up 的Command
        /// </summary>
        public static ICommand MouseUpCommand
        {
            get
            {
                return _MouseUpCommand ??
                    (_MouseUpCommand = new RelayCommand<RoamControl>(OnMouseupCommand));
            }
        }
        private static ICommand _MouseUpCommand = null;
        private static void OnMouseupCommand(RoamControl e)
        {
            if (!e.BordPreMousedown)
            {
                return;
            }

            e.BordPreMousedown = false;
            // The final board position is read from the ink element's Canvas offsets. A mouse up
            // without a prior mouse down returns above, so historyRoam is set here.
            e.historyRoam.NowX = Canvas.GetLeft(e.ExtraElement.InkElement);
            e.historyRoam.NowY = Canvas.GetTop(e.ExtraElement.InkElement);
            // One history entry is added per completed drag, not one per move.
            e.ExtraElement.undoManager.AddHistory(e.historyRoam);
        }
        #endregion
        static RoamControl()
        {
            // Points the default style key at this type so the template comes from the theme style
            // for RoamControl.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RoamControl), new FrameworkPropertyMetadata(typeof(RoamControl)));
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Parts are read with as, so a missing or differently typed part leaves its field
            // null; GridRoam must exist, because handlers are attached to it below and all
            // positions are measured against it.
            PreviewVisualBorder = this.GetTemplateChild(PreviewVisualBorderTemplate) as Border;
            GridRoam = this.GetTemplateChild(GridRoamTemplate) as Grid;
            PreviewVisualImg = this.GetTemplateChild(PreviewVisualImgTemplate) as VisualBrush;
            // The drag over the overview runs through the three commands.
            GridRoam.MouseDown += (s, e) => MouseDownCommand.Execute(this);
            GridRoam.MouseMove += (s, e) => MouseMoveCommand.Execute(this);
            GridRoam.MouseUp += (s, e) => MouseUpCommand.Execute(this);
        }
    }
}
