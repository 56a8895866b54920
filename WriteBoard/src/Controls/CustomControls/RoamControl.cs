/*
 * Lets the user drag a small preview frame across a roaming layer so that a writing board scrolls
 * with it, and records each finished drag as an undoable step. Three static commands take the
 * control itself as their parameter and keep the drag state in its public fields, so one command
 * instance serves every control. Mouse down stores the start point and opens a history entry.
 * Mouse move clamps the new offset and applies it to the board and the frame. Mouse up stores the
 * board's final position and hands the entry to the board's undo manager.
 */
using GalaSoft.MvvmLight.CommandWpf;

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace WriteBoard.Controls.CustomControls
{
    /// <summary>
    /// 班班通漫游控件类
    /// </summary>
    [TemplatePart(Name = PreviewVisualBorderTemplate, Type = typeof(Border))]
    [TemplatePart(Name = GridRoamTemplate, Type = typeof(Grid))]
    [TemplatePart(Name = PreviewVisualBorderTemplate, Type = typeof(VisualBrush))]
    public class RoamControl : Control
    {
        #region 字段

        private static readonly Type _typeofSelf = typeof(RoamControl);

        private const string PreviewVisualBorderTemplate = "PART_PreviewVisualBorderTemplate";
        private const string GridRoamTemplate = "PART_GridRoamTemplate";
        private const string PreviewVisualImgTemplate = "PART_PreviewVisualImg";
        //漫游中小窗口
        public Border PreviewVisualBorder = null;
        //漫游鼠标事件层
        public Grid GridRoam = null;
        public VisualBrush PreviewVisualImg = null;

        /// <summary>
        /// Registered in the static constructor. It holds the board that moves with the preview
        /// frame and whose undo manager receives the history entries.
        /// </summary>
        public static readonly DependencyProperty ExtraElementProperty;

        public WinWriteBoard ExtraElement {
            get { return (WinWriteBoard)GetValue(ExtraElementProperty); }
            set { SetValue(ExtraElementProperty, value); }
        }

        #endregion
        #region 属性

        #region 命令
        #region MouseDownCommand
        private static ICommand _MouseDownCommand = null;
        /// <summary>
        /// Created lazily on first read. The binding must pass the RoamControl as the command
        /// parameter, because the handler reads and writes that instance's fields.
        /// </summary>
        public static ICommand MouseDownCommand
        {
            get
            {
                if (_MouseDownCommand == null)
                    _MouseDownCommand = new RelayCommand<RoamControl>(OnMouseDownCommand);

                return _MouseDownCommand;
            }
        }

        public WriteBoard.Common.HistoryRoam historyRoam = null;
        public double BordPreMDownX = 0;
        public double BordPreMDownY = 0;
        public double BordPreLeft = 0;
        public double BordPreTop = 0;
        public bool BordPreMousedown = false;
        /// <summary>
        /// The pointer position is taken relative to GridRoam and the frame's start offset from its
        /// Margin, so later moves can be computed as start offset plus pointer delta.
        /// </summary>
        private static void OnMouseDownCommand(RoamControl e)
        {
            e.BordPreMDownX = Mouse.GetPosition(e.GridRoam).X;
            e.BordPreMDownY = Mouse.GetPosition(e.GridRoam).Y;
            e.BordPreLeft = e.PreviewVisualBorder.Margin.Left;
            e.BordPreTop = e.PreviewVisualBorder.Margin.Top;
            //撤销、恢复
            e.historyRoam = new WriteBoard.Common.HistoryRoam(0, 0);
            e.historyRoam.CommandID = DateTime.Now.Ticks;
            e.BordPreMousedown = true;
        }
        #endregion

        #region MouseMoveCommand
        private static ICommand _MouseMoveCommand = null;
        public static ICommand MouseMoveCommand
        {
            get
            {
                if (_MouseMoveCommand == null)
                    _MouseMoveCommand = new RelayCommand<RoamControl>(OnMouseMoveCommand);

                return _MouseMoveCommand;
            }
        }
        private static void OnMouseMoveCommand(RoamControl e)
        {
            if (e.BordPreMousedown)
            {
                // Example: the frame started at Left 50 and the press was at X 100. With the
                // pointer at X 180 the new left is 130; at X 300 it would be 250 and is clamped to
                // 193 below.
                var left = e.BordPreLeft + Mouse.GetPosition(e.GridRoam).X - e.BordPreMDownX;
                var top = e.BordPreTop + Mouse.GetPosition(e.GridRoam).Y - e.BordPreMDownY;
                if (left < 0)
                    left = 0;
                if (top < 0)
                    top = 0;
                if (left > 193)
                    left = 193;
                if (top > 110)
                    top = 110;
                // The board is moved first with the clamped offset, then the frame gets the same
                // values, so both stay in step.
                e.ExtraElement.MoveBoard(left, top);
                e.PreviewVisualBorder.Margin = new Thickness(left, top, 0, 0); //移动
            }
        }
        #endregion

        #region MouseUpCommand
        private static ICommand _MouseUpCommand = null;
        public static ICommand MouseUpCommand
        {
            get
            {
                if (_MouseUpCommand == null)
                    _MouseUpCommand = new RelayCommand<RoamControl>(OnMouseupCommand);

                return _MouseUpCommand;
            }
        }
        private static void OnMouseupCommand(RoamControl e)
        {
            // A release without a matching press in this control is ignored, so a stray mouse-up
            // adds no history.
            if (!e.BordPreMousedown || e.historyRoam == null)
                return;
            e.BordPreMousedown = false;
            // The end position is read from the ink element's Canvas.Left/Top after all moves, not
            // from the frame margin.
            e.historyRoam.NowX = Canvas.GetLeft(e.ExtraElement.InkElement);
            e.historyRoam.NowY = Canvas.GetTop(e.ExtraElement.InkElement);
            e.ExtraElement.undoManager.AddHistory(e.historyRoam);
        }
        #endregion
        #endregion

        #endregion
        #region 构造函数
        static RoamControl()
        {
            // Static field initializers run before this body, so _typeofSelf is already set here.
            ExtraElementProperty = DependencyProperty.Register("ExtraElement", typeof(WinWriteBoard), _typeofSelf);
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RoamControl),
                new FrameworkPropertyMetadata(typeof(RoamControl)));
        }
        #endregion
        #region 方法
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The as casts leave a field null when the template lacks that part. The command
            // handlers dereference PreviewVisualBorder and GridRoam without checks, so the
            // template must provide both.
            PreviewVisualBorder = this.GetTemplateChild(PreviewVisualBorderTemplate) as Border;
            GridRoam = this.GetTemplateChild(GridRoamTemplate) as Grid;
            PreviewVisualImg = this.GetTemplateChild(PreviewVisualImgTemplate) as VisualBrush;
        }
        #endregion
     }
}
