/*
 * Implements a timer control with two modes chosen by IsChecked: a countdown set digit by digit
 * through MinuteDec, MinuteUnit, SecondDec and SecondUnit, and a stopwatch that counts up into
 * Hour, Minute and Second. Class-level routed commands registered in the static constructor edit
 * the digits, start, pause and resume, reset, toggle full screen and close the host window; each
 * handler casts the sender to this control and forwards to instance logic. One DispatcherTimer
 * field, replaced on each fresh start, drives both modes with one-second ticks whose closures
 * rewrite the display properties. State gates every transition and is mirrored into Running, while
 * named visual states switch the look between normal, full-screen and red end-phase displays.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Media3D;
using System.Windows.Threading;
using System.Xml.Serialization;
using Window = System.Windows.Window;

namespace Cynebex.Resource.Resources.Controls
{
    /// <summary>
    /// Declares the named TextBlock parts a template may supply; OnApplyTemplate looks each one up
    /// by these same names.
    /// </summary>
    [TemplatePart(Name = HourTextBlockTemplate, Type = typeof(TextBlock))]
    [TemplatePart(Name = MinuteTextBlockTemplate, Type = typeof(TextBlock))]
    [TemplatePart(Name = SecondTextBoockTemplate, Type = typeof(TextBlock))]
    public class RalnebexTimeControl : Control
    {
        /// <summary>
        /// Owner type shared by every dependency property and routed command registered in this
        /// class.
        /// </summary>
        private static readonly System.Type _typeofSelf = typeof(RalnebexTimeControl);

        /// <summary>
        /// Part names passed to GetTemplateChild; a template that lacks a part, or supplies a
        /// non-TextBlock, leaves the matching field null because of the as cast.
        /// </summary>
        private const string HourTextBlockTemplate = "PART_HourTextBlockTemplate";
        private const string MinuteTextBlockTemplate = "PART_MinuteTextBlockTemplate";
        private const string SecondTextBoockTemplate = "PART_SecondTextBlockTemplate";

        /// <summary>
        /// Re-fetched on every OnApplyTemplate so they point at the current template's elements;
        /// null until a template is applied.
        /// </summary>
        private TextBlock _HourTextBlock = null;
        private TextBlock _MinuteTextBlock = null;
        private TextBlock _SecondTextBlock = null;

        #region 时间属性
        /// <summary>
        /// 计时时间
        /// </summary>
        private static readonly DependencyProperty HourProperty =
            DependencyProperty.Register("Hour", typeof(int), _typeofSelf,
                new PropertyMetadata(0));

        /// <summary>
        /// Stopwatch hours; within this class written only by the stopwatch tick and
        /// OnStopWatchReset, and it has no change callback, so it never touches the countdown.
        /// </summary>
        public int Hour
        {
            get { return (int)GetValue(RalnebexTimeControl.HourProperty); }
            set
            {
                SetValue(RalnebexTimeControl.HourProperty, value);
            }
        }

        /// <summary>
        /// Stopwatch minutes, taken from TimeSpan.Minutes, so in the range 0 to 59.
        /// </summary>
        private static readonly DependencyProperty MinuteProperty =
            DependencyProperty.Register("Minute", typeof(int), _typeofSelf,
                new PropertyMetadata(0));

        public int Minute
        {
            get { return (int)GetValue(RalnebexTimeControl.MinuteProperty); }
            set
            {
                SetValue(RalnebexTimeControl.MinuteProperty, value);
            }
        }

        /// <summary>
        /// Stopwatch seconds, taken from TimeSpan.Seconds, so in the range 0 to 59.
        /// </summary>
        private static readonly DependencyProperty SecondProperty =
            DependencyProperty.Register("Second", typeof(int), _typeofSelf,
                new PropertyMetadata(0));

        public int Second
        {
            get { return (int)GetValue(RalnebexTimeControl.SecondProperty); }
            set
            {
                SetValue(RalnebexTimeControl.SecondProperty, value);
            }
        }


        /// <summary>
        /// 设定定时十分钟
        /// </summary>
        private static readonly DependencyProperty MinuteDecProperty =
            DependencyProperty.Register("MinuteDec", typeof(int), _typeofSelf,
                new PropertyMetadata(0, TimePropertyChangedCallBack));

        /// <summary>
        /// Tens digit of the countdown minutes; the commands wrap it within 0 to 5, so with
        /// MinuteUnit the minutes field stays within 0 to 59.
        /// </summary>
        public int MinuteDec
        {
            get { return (int)GetValue(RalnebexTimeControl.MinuteDecProperty); }
            set
            {
                SetValue(RalnebexTimeControl.MinuteDecProperty, value);
            }
        }

        /// <summary>
        /// 设定定时分钟
        /// </summary>
        private static readonly DependencyProperty MinuteUnitProperty =
            DependencyProperty.Register("MinuteUnit", typeof(int), _typeofSelf,
                new PropertyMetadata(5, TimePropertyChangedCallBack));

        /// <summary>
        /// Units digit of the countdown minutes; its default of 5, with the other digits at 0,
        /// shows 5:00, matching the initial 300 in countDownsec.
        /// </summary>
        public int MinuteUnit
        {
            get { return (int)GetValue(RalnebexTimeControl.MinuteUnitProperty); }
            set
            {
                SetValue(RalnebexTimeControl.MinuteUnitProperty, value);
            }
        }

        /// <summary>
        /// 设定定时十秒
        /// </summary>
        private static readonly DependencyProperty SecondDecProperty =
            DependencyProperty.Register("SecondDec", typeof(int), _typeofSelf,
                new PropertyMetadata(0, TimePropertyChangedCallBack));

        /// <summary>
        /// Tens digit of the countdown seconds, wrapped by the commands within 0 to 5.
        /// </summary>
        public int SecondDec
        {
            get { return (int)GetValue(RalnebexTimeControl.SecondDecProperty); }
            set
            {
                SetValue(RalnebexTimeControl.SecondDecProperty, value);
            }
        }

        /// <summary>
        /// 设定定时秒
        /// </summary>
        private static readonly DependencyProperty SecondUnitProperty =
            DependencyProperty.Register("SecondUnit", typeof(int), _typeofSelf,
                new PropertyMetadata(0, TimePropertyChangedCallBack));

        /// <summary>
        /// Units digit of the countdown seconds, wrapped by the commands within 0 to 9 with no
        /// carry into SecondDec.
        /// </summary>
        public int SecondUnit
        {
            get { return (int)GetValue(RalnebexTimeControl.SecondUnitProperty); }
            set
            {
                SetValue(RalnebexTimeControl.SecondUnitProperty, value);
            }
        }

        /// <summary>
        /// Shared by all four digit properties, so every digit change, including those made by the
        /// countdown tick and by OnReset, reaches CalcTotalSeconds; that method stores a total only
        /// when stopped in countdown mode, so running ticks leave the saved length alone.
        /// </summary>
        private static void TimePropertyChangedCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as RalnebexTimeControl)?.CalcTotalSeconds();
        }
        #endregion 时间属性

        /// <summary>
        /// Selects the mode: true, the default, is the countdown and false is the stopwatch; the
        /// change callback resets whichever mode is now chosen.
        /// </summary>
        private static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool), _typeofSelf,
                new PropertyMetadata(true, IsCheckedChangedCallBack));
        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set
            {
                SetValue(IsCheckedProperty, value);
            }
        }

        /// <summary>
        /// Both reset paths stop the shared timer, so switching modes halts a timer started in the
        /// other mode before the new mode's display is restored.
        /// </summary>
        private static void IsCheckedChangedCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as RalnebexTimeControl;
            if (control != null)
            {
                // Only a running control is moved out of the Start look here; OnStopWatchReset
                // sets no visual state itself, so this call is what leaves it for the stopwatch
                // path.
                if (control.State == RalnebexTimeState.Start)
                {
                    VisualStateManager.GoToState(control, "NoFullScreen", false);
                }
                if ((bool)e.NewValue)
                {
                    control.OnReset();
                }
                else
                {
                    control.OnStopWatchReset();
                }
            }
        }



        /// <summary>
        /// Button sizing values with no callback; no code in this class reads BtnWidth or
        /// BtnHeight.
        /// </summary>
        private static readonly DependencyProperty BtnWidthProperty =
            DependencyProperty.Register("BtnWidth", typeof(double), _typeofSelf,
                new PropertyMetadata(50d));

        public double BtnWidth
        {
            get { return (double)GetValue(RalnebexTimeControl.BtnWidthProperty); }
            set
            {
                SetValue(RalnebexTimeControl.BtnWidthProperty, value);
            }
        }

        private static readonly DependencyProperty BtnHeightProperty =
            DependencyProperty.Register("BtnHeight", typeof(double), _typeofSelf,
                new PropertyMetadata(25d));

        public double BtnHeight
        {
            get { return (double)GetValue(RalnebexTimeControl.BtnHeightProperty); }
            set
            {
                SetValue(RalnebexTimeControl.BtnHeightProperty, value);
            }
        }

        /// <summary>
        /// True while SwitchFullScreen has the host window maximized; both resets clear it and set
        /// the window back to Normal, and the mouse handlers branch on it.
        /// </summary>
        private static readonly DependencyProperty FullScreenProperty =
            DependencyProperty.Register("FullScreen", typeof(bool), _typeofSelf,
                new PropertyMetadata(false));

        public bool FullScreen
        {
            get { return (bool)GetValue(RalnebexTimeControl.FullScreenProperty); }
            set
            {
                SetValue(RalnebexTimeControl.FullScreenProperty, value);
            }
        }

        /// <summary>
        /// Defaults to Stop; the values used here are Stop, Start and Pause, and every start,
        /// pause, resume, reset and countdown end writes it.
        /// </summary>
        private static readonly DependencyProperty StateProperty =
            DependencyProperty.Register("State", typeof(RalnebexTimeState), _typeofSelf,
                new PropertyMetadata(RalnebexTimeState.Stop, StateChangedCallBack));

        /// <summary>
        /// Running becomes true for both Start and Pause and false only for Stop, so it tells
        /// whether a timing session exists rather than whether the timer is ticking.
        /// </summary>
        private static void StateChangedCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as RalnebexTimeControl;

            if (control != null)
            {
                if ((RalnebexTimeState)e.NewValue == RalnebexTimeState.Stop)
                {
                    control.Running = false;
                }
                else
                {
                    control.Running = true;
                }
            }
        }

        public RalnebexTimeState State
        {
            get { return (RalnebexTimeState)GetValue(RalnebexTimeControl.StateProperty); }
            set
            {
                SetValue(RalnebexTimeControl.StateProperty, value);
            }
        }

        /// <summary>
        /// Registered without metadata, so it defaults to false, which matches the default Stop
        /// state; this class writes it only from StateChangedCallBack.
        /// </summary>
        private static readonly DependencyProperty RunningProperty =
            DependencyProperty.Register("Running", typeof(bool), _typeofSelf);

        public bool Running
        {
            get { return (bool)GetValue(RalnebexTimeControl.RunningProperty); }
            set
            {
                SetValue(RalnebexTimeControl.RunningProperty, value);
            }
        }

        /// <summary>
        /// Saved countdown length that OnReset restores into the digits; within this class updated
        /// only by CalcTotalSeconds.
        /// </summary>
        private double countDownsec = (5 * 60);  //倒计时的秒数

        #region 按钮命令
        /// <summary>
        /// Each command field is assigned once by InitializeCommands from the static constructor,
        /// so the public getters return non-null commands before any instance exists.
        /// </summary>
        private static RoutedCommand _CloseCommand = null;
        public static RoutedCommand CloseCommand
        {
            get { return _CloseCommand; }
        }

        private static RoutedCommand _StartCommand = null;
        public static RoutedCommand StartCommand
        {
            get { return _StartCommand; }
        }
        private static RoutedCommand _ResetCommand = null;
        public static RoutedCommand ResetCommand
        {
            get { return _ResetCommand; }
        }


        private static RoutedCommand _FullScreenCommand = null;
        public static RoutedCommand FullScreenCommand
        {
            get { return _FullScreenCommand; }
        }

        /// <summary>
        /// The Add and Sub commands step the tens digit of minutes or seconds; the AddUnit and
        /// SubUnit commands step the units digit.
        /// </summary>
        private static RoutedCommand _MinuteAddCommand = null;
        public static RoutedCommand MinuteAddCommand
        {
            get { return _MinuteAddCommand; }
        }

        private static RoutedCommand _MinuteSubCommand = null;
        public static RoutedCommand MinuteSubCommand
        {
            get { return _MinuteSubCommand; }
        }

        private static RoutedCommand _MinuteAddUnitCommand = null;
        public static RoutedCommand MinuteAddUnitCommand
        {
            get { return _MinuteAddUnitCommand; }
        }

        private static RoutedCommand _MinuteSubUnitCommand = null;
        public static RoutedCommand MinuteSubUnitCommand
        {
            get { return _MinuteSubUnitCommand; }
        }

        private static RoutedCommand _SecondAddCommand = null;
        public static RoutedCommand SecondAddCommand
        {
            get { return _SecondAddCommand; }
        }

        private static RoutedCommand _SecondSubCommand = null;
        public static RoutedCommand SecondSubCommand
        {
            get { return _SecondSubCommand; }
        }

        private static RoutedCommand _SecondAddUnitCommand = null;
        public static RoutedCommand SecondAddUnitCommand
        {
            get { return _SecondAddUnitCommand; }
        }

        private static RoutedCommand _SecondSubUnitCommand = null;
        public static RoutedCommand SecondSubUnitCommand
        {
            get { return _SecondSubUnitCommand; }
        }
        #endregion

        //定时器
        DispatcherTimer dispatcherTimer;


        /// <summary>
        /// Commands are created and bound first, then the default style key is overridden so the
        /// control's default style is looked up under its own type.
        /// </summary>
        static RalnebexTimeControl()
        {
            InitializeCommands();
            DefaultStyleKeyProperty.OverrideMetadata(_typeofSelf, new
                                FrameworkPropertyMetadata(_typeofSelf));
        }

        /// <summary>
        /// 初始化按钮命令
        /// </summary>
        private static void InitializeCommands()
        {
            _CloseCommand = new RoutedCommand("Close", _typeofSelf);
            _StartCommand = new RoutedCommand("Start", _typeofSelf);
            _ResetCommand = new RoutedCommand("Reset", _typeofSelf);
            _FullScreenCommand = new RoutedCommand("FullScreen", _typeofSelf);
            _MinuteAddCommand = new RoutedCommand("MinuteAdd", _typeofSelf);
            _MinuteSubCommand = new RoutedCommand("MinuteSub", _typeofSelf);
            _MinuteAddUnitCommand = new RoutedCommand("MinuteAddUnit", _typeofSelf);
            _MinuteSubUnitCommand = new RoutedCommand("MinuteSubUnit", _typeofSelf);
            _SecondAddCommand = new RoutedCommand("SecondAdd", _typeofSelf);
            _SecondSubCommand = new RoutedCommand("SecondSub", _typeofSelf);
            _SecondAddUnitCommand = new RoutedCommand("SecondAddUnit", _typeofSelf);
            _SecondSubUnitCommand = new RoutedCommand("SecondSubUnit", _typeofSelf);

            // Class bindings serve every instance, and the handler receives as sender the control
            // the command reached, which is what lets each handler cast sender. The CanExecute
            // handlers that are given all report true.
            CommandManager.RegisterClassCommandBinding(_typeofSelf, new CommandBinding(_MinuteAddCommand, OnMinuteAddCommand, OnCanMinuteAddCommand));
            CommandManager.RegisterClassCommandBinding(_typeofSelf, new CommandBinding(_MinuteSubCommand, OnMinuteSubCommand, OnCanMinuteSubCommand));
            CommandManager.RegisterClassCommandBinding(_typeofSelf, new CommandBinding(_MinuteAddUnitCommand, OnMinuteAddUnitCommand));
            CommandManager.RegisterClassCommandBinding(_typeofSelf, new CommandBinding(_MinuteSubUnitCommand, OnMinuteSubUnitCommand));
            CommandManager.RegisterClassCommandBinding(_typeofSelf, new CommandBinding(_SecondAddCommand, OnSecondAddCommand, OnCanSecondAddCommand));
            CommandManager.RegisterClassCommandBinding(_typeofSelf, new CommandBinding(_SecondSubCommand, OnSecondSubCommand, OnCanSecondSubCommand));
            CommandManager.RegisterClassCommandBinding(_typeofSelf, new CommandBinding(_SecondAddUnitCommand, OnSecondAddUnitCommand));
            CommandManager.RegisterClassCommandBinding(_typeofSelf, new CommandBinding(_SecondSubUnitCommand, OnSecondSubUnitCommand));
            CommandManager.RegisterClassCommandBinding(_typeofSelf, new CommandBinding(_StartCommand, OnStartCommand, OnCanStartCommand));
            CommandManager.RegisterClassCommandBinding(_typeofSelf, new CommandBinding(_ResetCommand, OnResetCommand, OnCanResetCommand));
            CommandManager.RegisterClassCommandBinding(_typeofSelf, new CommandBinding(_FullScreenCommand, OnFullScreenCommand, OnCanFullScreenCommand));
            CommandManager.RegisterClassCommandBinding(_typeofSelf, new CommandBinding(_CloseCommand, OnCloseCommand));
        }

        /// <summary>
        /// Closes whichever window hosts the control that received the command.
        /// </summary>
        private static void OnCloseCommand(object sender, ExecutedRoutedEventArgs e)
        {
            Window.GetWindow(sender as RalnebexTimeControl).Close();
        }

        private static void OnCanFullScreenCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Forwards to SwitchFullScreen, which changes nothing unless State is Start.
        /// </summary>
        private static void OnFullScreenCommand(object sender, ExecutedRoutedEventArgs e)
        {
            (sender as RalnebexTimeControl).SwitchFullScreen();
        }

        private static void OnCanResetCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Same sequence as IsCheckedChangedCallBack: leave the running look if running, then reset
        /// the mode IsChecked selects.
        /// </summary>
        private static void OnResetCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var ralnebexTimeControl = sender as RalnebexTimeControl;
            if (ralnebexTimeControl.State == RalnebexTimeState.Start)
            {
                VisualStateManager.GoToState(ralnebexTimeControl, "NoFullScreen", false);
            }
            if (ralnebexTimeControl.IsChecked)
            {
                ralnebexTimeControl.OnReset();
            }
            else
            {
                ralnebexTimeControl.OnStopWatchReset();
            }
        }

        private static void OnCanStartCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// One command serves start, pause and resume; the mode method picks the action from State.
        /// </summary>
        private static void OnStartCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var ralnebexTimeControl = sender as RalnebexTimeControl;
            if (ralnebexTimeControl.IsChecked)
            {
                ralnebexTimeControl.OnStart();

            }
            else
            {
                ralnebexTimeControl.OnStopWatchStart();
            }
        }

        private static void OnCanSecondSubCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Steps the seconds tens digit down, wrapping 0 to 5, so 0:07 becomes 0:57; each write
        /// re-runs CalcTotalSeconds.
        /// </summary>
        private static void OnSecondSubCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var ralnebexTimeControl = sender as RalnebexTimeControl;
            if (ralnebexTimeControl.SecondDec == 0)
            {
                ralnebexTimeControl.SecondDec = 5;
            }
            else
            {
                ralnebexTimeControl.SecondDec--;
            }
        }

        private static void OnCanSecondAddCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Steps the seconds tens digit up, wrapping 5 to 0, so 0:57 becomes 0:07.
        /// </summary>
        private static void OnSecondAddCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var ralnebexTimeControl = sender as RalnebexTimeControl;
            if (ralnebexTimeControl.SecondDec == 5)
            {
                ralnebexTimeControl.SecondDec = 0;
            }
            else
            {
                ralnebexTimeControl.SecondDec++;
            }
        }

        /// <summary>
        /// Wraps 9 to 0 without carrying, so 0:09 becomes 0:00, not 0:10.
        /// </summary>
        private static void OnSecondAddUnitCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var ralnebexTimeControl = sender as RalnebexTimeControl;
            if (ralnebexTimeControl.SecondUnit == 9)
            {
                ralnebexTimeControl.SecondUnit = 0;
            }
            else
            {
                ralnebexTimeControl.SecondUnit++;
            }
        }
        /// <summary>
        /// Wraps 0 to 9 without borrowing, so 0:10 becomes 0:19.
        /// </summary>
        private static void OnSecondSubUnitCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var ralnebexTimeControl = sender as RalnebexTimeControl;
            if (ralnebexTimeControl.SecondUnit == 0)
            {
                ralnebexTimeControl.SecondUnit = 9;
            }
            else
            {
                ralnebexTimeControl.SecondUnit--;
            }
        }

        private static void OnCanMinuteSubCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        /// <summary>
        /// Minute tens digit down, wrapping 0 to 5, so 0:30 becomes 50:30.
        /// </summary>
        private static void OnMinuteSubCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var ralnebexTimeControl = sender as RalnebexTimeControl;
            if (ralnebexTimeControl.MinuteDec == 0)
            {
                ralnebexTimeControl.MinuteDec = 5;
            }
            else
            {
                ralnebexTimeControl.MinuteDec--;
            }
        }

        private static void OnCanMinuteAddCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        /// <summary>
        /// Minute tens digit up, wrapping 5 to 0, so 50:30 becomes 0:30.
        /// </summary>
        private static void OnMinuteAddCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var ralnebexTimeControl = sender as RalnebexTimeControl;
            if (ralnebexTimeControl.MinuteDec == 5)
            {
                ralnebexTimeControl.MinuteDec = 0;
            }
            else
            {
                ralnebexTimeControl.MinuteDec++;
            }
        }

        /// <summary>
        /// Minute units digit up, wrapping 9 to 0 with no carry, so 9:00 becomes 0:00.
        /// </summary>
        private static void OnMinuteAddUnitCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var ralnebexTimeControl = sender as RalnebexTimeControl;
            if (ralnebexTimeControl.MinuteUnit == 9)
            {
                ralnebexTimeControl.MinuteUnit = 0;
            }
            else
            {
                ralnebexTimeControl.MinuteUnit++;
            }
        }

        /// <summary>
        /// Minute units digit down, wrapping 0 to 9 with no borrow, so 10:00 becomes 19:00.
        /// </summary>
        private static void OnMinuteSubUnitCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var ralnebexTimeControl = sender as RalnebexTimeControl;
            if (ralnebexTimeControl.MinuteUnit == 0)
            {
                ralnebexTimeControl.MinuteUnit = 9;
            }
            else
            {
                ralnebexTimeControl.MinuteUnit--;
            }
        }

        /// <summary>
        /// 计算定时总秒数
        /// </summary>
        protected void CalcTotalSeconds()
        {

            // Only a stopped countdown stores its length; stopwatch-mode edits and running ticks
            // leave countDownsec alone. Example: digits 1, 2, 3, 4 give TimeSpan(0, 12, 34), so
            // 754 seconds are stored.
            if (State == RalnebexTimeState.Stop && IsChecked)
            {
                //设置倒计时时间
                TimeSpan timeSpan = new TimeSpan(0, MinuteDec * 10 + MinuteUnit, SecondDec * 10 + SecondUnit);
                countDownsec = timeSpan.TotalSeconds;
            }
        }

        /// <summary>
        /// 定时重置
        /// </summary>
        protected void OnReset()
        {
            // Stop is written before the digits so the timer is halted and CalcTotalSeconds
            // accepts the digit writes below.
            State = RalnebexTimeState.Stop;
            // Null-conditional because no timer exists until the first start.
            dispatcherTimer?.Stop();
            // The normal look is set unconditionally; the window is restored only if full screen
            // was active.
            VisualStateManager.GoToState(this, "NoFullScreen", false);
            if (FullScreen)
            {
                FullScreen = false;
                Window.GetWindow(this).WindowState = WindowState.Normal;
            }
            // Read into a local before any digit write, because each write re-runs
            // CalcTotalSeconds on partly updated digits. Example: saved 300 with the display at
            // 4:30: MinuteDec stays 0, MinuteUnit 5 gives 5:30 and stores 330, SecondDec 0 gives
            // 5:00 and stores 300, so the final value again matches.
            TimeSpan timeSpan = TimeSpan.FromSeconds(countDownsec);
            // Splits minutes and seconds into tens and units, e.g. 754 seconds is 12 minutes 34
            // seconds, giving digits 1, 2, 3, 4; the digit ranges keep stored totals below one
            // hour, so TimeSpan.Minutes loses nothing here.
            MinuteDec = timeSpan.Minutes / 10;
            MinuteUnit = timeSpan.Minutes - MinuteDec * 10;
            SecondDec = timeSpan.Seconds / 10;
            SecondUnit = timeSpan.Seconds - SecondDec * 10;
        }

        /// <summary>
        /// 定时开始和暂停
        /// </summary>
        protected void OnStart()
        {
            // From Stop a new countdown begins; from Start or Pause the same call pauses or
            // resumes.
            if (State == RalnebexTimeState.Stop)
            {
                // Starts from what the digits show now rather than from countDownsec; after a
                // reset the two agree because the digits were written from it.
                TimeSpan timeSpan = new TimeSpan(0, MinuteDec * 10 + MinuteUnit, SecondDec * 10 + SecondUnit);
                var seconds = timeSpan.TotalSeconds;
                // A total of zero starts nothing, and State stays Stop.
                if (seconds > 0)
                {
                    #region 定时模式
                    //实例化一个Dispatchime对象
                    dispatcherTimer = new DispatcherTimer();
                    //设置时间间隔为1秒
                    dispatcherTimer.Interval = new TimeSpan(0, 0, 1);
                    // The lambda captures the local seconds and timeSpan, so the count lives with
                    // this timer; pausing only disables the timer, and ticks resume from the same
                    // count.
                    dispatcherTimer.Tick += new EventHandler((c, d) =>
                    {
                        //启动时先判断秒数 如果秒数小于等于10 就用显示红色倒计时
                        if (seconds <= 10)
                        {
                            // The red end-phase look is chosen when the count is 10 or less before
                            // the decrement, i.e. from the tick that shows 0:09 onward; the
                            // full-screen or normal variant follows FullScreen.
                            if (FullScreen)
                            {
                                VisualStateManager.GoToState(this, "EndFullScreen", false);
                            }
                            else
                            {
                                VisualStateManager.GoToState(this, "EndRedNormal", false);
                            }
                        }

                        //每个间隔结束将秒数减1
                        --seconds;

                        // Digits are rewritten each second; State is Start, so CalcTotalSeconds
                        // keeps the saved length for the next reset.
                        timeSpan = TimeSpan.FromSeconds(seconds);
                        MinuteDec = timeSpan.Minutes / 10;
                        MinuteUnit = timeSpan.Minutes - MinuteDec * 10;
                        SecondDec = timeSpan.Seconds / 10;
                        SecondUnit = timeSpan.Seconds - SecondDec * 10;
                        // At zero the timer stops and the digits stay at 0:00 until a reset
                        // restores countDownsec.
                        if (seconds == 0)
                        {
                            dispatcherTimer.Stop();
                            // SwitchFullScreen acts only while State is Start, so it runs before
                            // State is set to Stop below, letting an expired countdown leave full
                            // screen.
                            if (FullScreen)
                            {
                                this.SwitchFullScreen();
                            }
                            else
                            {
                                VisualStateManager.GoToState(this, "ResumeRedNormal", false);
                            }
                            State = RalnebexTimeState.Stop;
                        }
                    });
                    // Once State becomes Start, digit writes no longer update countDownsec.
                    dispatcherTimer.Start();
                    State = RalnebexTimeState.Start;
                    VisualStateManager.GoToState(this, "Start", false);
                    #endregion
                }
            }
            else
            {
                if (State == RalnebexTimeState.Start)
                {
                    // Pause keeps the timer instance and its captured count: IsEnabled false halts
                    // ticks, and true in the branch below resumes them.
                    State = RalnebexTimeState.Pause;
                    dispatcherTimer.IsEnabled = false;
                    VisualStateManager.GoToState(this, "NoFullScreen", false);
                }
                else if(State == RalnebexTimeState.Pause)
                {
                    State = RalnebexTimeState.Start;
                    dispatcherTimer.IsEnabled = true;
                    VisualStateManager.GoToState(this, "Start", false);
                }
            }
        }

        /// <summary>
        /// Stops the shared timer and clears the stopwatch display; unlike OnReset it sets no
        /// visual state, leaving that to its callers.
        /// </summary>
        protected void OnStopWatchReset()
        {
            State = RalnebexTimeState.Stop;
            dispatcherTimer?.Stop();
            if (FullScreen)
            {
                FullScreen = false;
                Window.GetWindow(this).WindowState = WindowState.Normal;
            }
            // A later start builds a new timer whose captured count begins at zero, matching these
            // cleared values.
            Hour = 0;
            Minute = 0;
            Second = 0;
        }

        /// <summary>
        /// From Stop a new stopwatch begins; from Start or Pause the same call pauses or resumes.
        /// </summary>
        protected void OnStopWatchStart()
        {
            if (State == RalnebexTimeState.Stop)
            {
                #region 正计时模式
                //初始化正计时起始点时间
                long seconds = 0;
                // The TimeSpan(long) constructor reads the value as ticks; with 0 that is simply
                // zero, and each tick rebuilds it with FromSeconds.
                TimeSpan timeSpan = new TimeSpan(seconds);

                //实例化一个Dispatchime对象
                dispatcherTimer = new DispatcherTimer();
                //设置时间间隔为1秒
                dispatcherTimer.Interval = new TimeSpan(0, 0, 1);
                // The captured count rises by one per tick and is split into parts, e.g. 3725
                // seconds gives Hour 1, Minute 2, Second 5; TimeSpan.Hours ranges 0 to 23, so
                // after a full day Hour starts again at 0.
                dispatcherTimer.Tick += new EventHandler((c, d) =>
                {

                    //每次开始+1
                    seconds++;

                    timeSpan = TimeSpan.FromSeconds((double)seconds);
                    Hour = timeSpan.Hours;
                    Minute = timeSpan.Minutes;
                    Second = timeSpan.Seconds;
                });
                dispatcherTimer.Start();
                State = RalnebexTimeState.Start;
                VisualStateManager.GoToState(this, "Start", false);
                #endregion
            }
            else
            {
                // Same pause and resume handling as the countdown, on the same timer field.
                if (State == RalnebexTimeState.Start)
                {
                    State = RalnebexTimeState.Pause;
                    dispatcherTimer.IsEnabled = false;
                    VisualStateManager.GoToState(this, "NoFullScreen", false);
                }
                else if(State == RalnebexTimeState.Pause)
                {
                    State = RalnebexTimeState.Start;
                    dispatcherTimer.IsEnabled = true;
                    VisualStateManager.GoToState(this, "Start", false);
                }
            }
        }

        #region WPF控件扩展
        /// <summary>
        /// Runs each time a template is applied, so the part lookups are repeated against the new
        /// template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            UnSubscribeEvents();

            _HourTextBlock = this.GetTemplateChild(HourTextBlockTemplate) as TextBlock;
            _MinuteTextBlock = this.GetTemplateChild(MinuteTextBlockTemplate) as TextBlock;
            _SecondTextBlock = this.GetTemplateChild(SecondTextBoockTemplate) as TextBlock;

            Init();

            SubscribeEvents();
        }

        /// <summary>
        /// Press position in control coordinates, recorded only outside full screen; OnMouseMove
        /// compares against it to tell a press from a drag.
        /// </summary>
        private System.Windows.Point StartPoint;  //鼠标按下时记录初始点
        //全屏与退出全屏 当定时结束时如果处于全屏状态需要调用SwitchFullScreen方法退出全屏
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // In full screen any left press leaves full screen; otherwise the press point is
            // stored for OnMouseMove.
            base.OnMouseLeftButtonDown(e);
            if (FullScreen)
            {
                //全屏退出
                SwitchFullScreen();
            }
            else
            {
                //非全屏按下时记录座标
                StartPoint = e.GetPosition(this);
            }
        }
        //非全屏单击事件
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // A release outside full screen while running sets the non-running look: red
            // ResumeRedNormal for a countdown at 10 seconds or less, NoFullScreen otherwise;
            // OnMouseMove sets the running look for small moves.
            base.OnMouseLeftButtonUp(e);
            if (!FullScreen && State == RalnebexTimeState.Start)
            {
                // Remaining seconds read from the digits, e.g. 0:08 gives 8, which selects the red
                // variant.
                TimeSpan timeSpan2 = new TimeSpan(0, MinuteDec * 10 + MinuteUnit, SecondDec * 10 + SecondUnit);
                var seconds = timeSpan2.TotalSeconds;
                if (IsChecked)
                {
                    if (seconds <= 10)
                    {
                        VisualStateManager.GoToState(this, "ResumeRedNormal", false);
                    }
                    else
                    {
                        VisualStateManager.GoToState(this, "NoFullScreen", false);
                    }
                }
                else
                {
                    VisualStateManager.GoToState(this, "NoFullScreen", false);
                }
            }
        }
        //拖拽移动界面
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Acts only while the left button is held outside full screen.
            if (!FullScreen && e.LeftButton == MouseButtonState.Pressed)
            {
                // A move under 10 units on both axes from StartPoint while running counts as a
                // press and shows the running look (red EndRedNormal for a countdown at 10 seconds
                // or less); larger moves, or any move while not running, drag the window.
                System.Windows.Point point = e.GetPosition(this);
                //判断非全屏下 当鼠标移动距离10以内时  如果当前的时间小于10秒 需要重新改为显示状态
                if (Math.Abs(point.X - StartPoint.X) < 10 && Math.Abs(point.Y - StartPoint.Y) < 10 && State == RalnebexTimeState.Start)
                {
                    TimeSpan timeSpan = new TimeSpan(0, MinuteDec * 10 + MinuteUnit, SecondDec * 10 + SecondUnit);
                    var seconds = timeSpan.TotalSeconds;
                    if (IsChecked)
                    {
                        if (seconds <= 10)
                        {
                            VisualStateManager.GoToState(this, "EndRedNormal", false);
                        }
                        else
                        {
                            VisualStateManager.GoToState(this, "Start", false);
                        }
                    }
                    else 
                    {
                        VisualStateManager.GoToState(this, "Start", false);
                    }
                }
                else
                {
                    //按住拖动窗体移动
                    Window.GetWindow(this).DragMove();
                }
            }
        }

        private void Init()
        {

        }

        private void UnSubscribeEvents()
        {

        }

        private void SubscribeEvents()
        {

        }

        /// <summary>
        /// Toggles full screen only while State is Start; paused or stopped it changes nothing. The
        /// remaining seconds from the digits pick the red or plain variant of the target look.
        /// </summary>
        public void SwitchFullScreen()
        {
            TimeSpan timeSpan2 = new TimeSpan(0, MinuteDec * 10 + MinuteUnit, SecondDec * 10 + SecondUnit);
            var seconds = timeSpan2.TotalSeconds;

            if (State == RalnebexTimeState.Start)
            {
                // FullScreen is flipped first so the branches below and the window state read the
                // new value.
                FullScreen = !FullScreen;
                if (FullScreen)
                {
                    if (IsChecked)
                    {
                        if (seconds <= 10)
                        {
                            VisualStateManager.GoToState(this, "EndFullScreen", false);
                        }
                        else
                        {
                            VisualStateManager.GoToState(this, "FullScreen", false);
                        }
                    }
                    else
                    {
                        VisualStateManager.GoToState(this, "FullScreen", false);
                    }
                }
                else
                {
                    if (IsChecked)
                    {
                        if (seconds <= 10)
                        {
                            VisualStateManager.GoToState(this, "ResumeRedNormal", false);
                        }
                        else
                        {
                            VisualStateManager.GoToState(this, "NoFullScreen", false);
                        }
                    }
                    else
                    {
                        VisualStateManager.GoToState(this, "NoFullScreen", false);
                    }
                }
                // Maximized when entering full screen and Normal when leaving, keeping the window
                // in step with FullScreen.
                Window.GetWindow(this).WindowState = FullScreen ? WindowState.Maximized : WindowState.Normal;

            }
        }

        #endregion
    }
}
