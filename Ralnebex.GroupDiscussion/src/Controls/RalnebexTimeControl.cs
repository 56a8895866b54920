/*
 * Implements a templated WPF timer control that runs either as a countdown (IsChecked true) over
 * four digit properties forming MM:SS, or as a stopwatch (IsChecked false) counting up into Hour,
 * Minute and Second. Routed commands are registered once in the static constructor. They edit the
 * digits with wrap-around and drive start, pause, reset, full screen and close, dispatching on
 * IsChecked to the countdown or stopwatch handler. Both modes tick through a one-second
 * DispatcherTimer whose handler keeps its running total in a captured local, while State gates
 * what each command does and is mirrored into Running. The configured countdown length lives in
 * countDownsec, which digit edits update only while stopped, so reset can restore it after a run.
 * Visual states are switched by name for normal, full-screen and last-ten-seconds red appearance,
 * TimerChanged reports countdown ticks and resets, and mouse handling drags the hosting window or
 * leaves full screen.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Media;
using Ralnebex.GroupDiscussion.Timer;

namespace Ralnebex.GroupDiscussion.Controls
{
    /// <summary>
    /// The named parts are looked up in OnApplyTemplate with as-casts, so a template that omits
    /// one, or supplies another element type, leaves the matching field null.
    /// </summary>
    [TemplatePart(Name = HourTextBlockTemplate, Type = typeof(TextBlock))]
    [TemplatePart(Name = MinuteTextBlockTemplate, Type = typeof(TextBlock))]
    [TemplatePart(Name = SecondTextBoockTemplate, Type = typeof(TextBlock))]
    [TemplatePart(Name = PART_cdborder, Type = typeof(Border))]
    public class RalnebexTimeControl : Control
    {
        /// <summary>
        /// Device-pixel scale per axis, read from the composition target in OnApplyTemplate; until
        /// then it is 1 on both axes, which leaves window drag deltas unscaled.
        /// </summary>
        private Point _dpi = new Point(1d, 1d);
        /// <summary>
        /// Owner type for every property, command and style-key registration in the static
        /// constructor; static field initializers run before the static constructor body, so it is
        /// already set when those registrations use it.
        /// </summary>
        private static readonly Type _typeofSelf = typeof(RalnebexTimeControl);

        private const string HourTextBlockTemplate = "PART_HourTextBlockTemplate";
        private const string MinuteTextBlockTemplate = "PART_MinuteTextBlockTemplate";
        private const string SecondTextBoockTemplate = "PART_SecondTextBlockTemplate";


        private const string PART_cdborder = "PART_cdborder";


        private TextBlock _HourTextBlock;
        private TextBlock _MinuteTextBlock;
        private TextBlock _SecondTextBlock;
        private Border _PART_cdborder;

        #region Property

        /// <summary>
        /// Stopwatch readout, written on each stopwatch tick and zeroed by OnStopWatchReset. It has
        /// no change callback, so unlike the countdown digits it never touches countDownsec.
        /// </summary>
        private static readonly DependencyProperty HourProperty;

        public Int32 Hour
        {
            get => (Int32)GetValue(HourProperty);
            set => SetValue(HourProperty, value);
        }

        private static readonly DependencyProperty MinuteProperty;

        public Int32 Minute
        {
            get => (Int32)GetValue(MinuteProperty);
            set => SetValue(MinuteProperty, value);
        }

        private static readonly DependencyProperty SecondProperty;

        public Int32 Second
        {
            get => (Int32)GetValue(SecondProperty);
            set => SetValue(SecondProperty, value);
        }

        /// <summary>
        /// Countdown tens-of-minutes digit, kept in 0..5 by the commands; with MinuteUnit,
        /// SecondDec and SecondUnit it forms the MM:SS time, e.g. 0,5,0,0 reads 05:00. All four
        /// digits call TimePropertyChangedCallBack on change.
        /// </summary>
        private static readonly DependencyProperty MinuteDecProperty;

        public Int32 MinuteDec
        {
            get => (Int32)GetValue(MinuteDecProperty);
            set => SetValue(MinuteDecProperty, value);
        }

        private static readonly DependencyProperty MinuteUnitProperty;

        public Int32 MinuteUnit
        {
            get => (Int32)GetValue(MinuteUnitProperty);
            set => SetValue(MinuteUnitProperty, value);
        }

        private static readonly DependencyProperty SecondDecProperty;

        public Int32 SecondDec
        {
            get => (Int32)GetValue(SecondDecProperty);
            set => SetValue(SecondDecProperty, value);
        }

        private static readonly DependencyProperty SecondUnitProperty;

        public Int32 SecondUnit
        {
            get => (Int32)GetValue(SecondUnitProperty);
            set => SetValue(SecondUnitProperty, value);
        }

        /// <summary>
        /// Shared change callback for the four countdown digits; CalcTotalSeconds decides whether
        /// the new digits become the stored countdown length.
        /// </summary>
        private static void TimePropertyChangedCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as RalnebexTimeControl)?.CalcTotalSeconds();
        }

        /// <summary>
        /// Mode switch: true selects the countdown, false the stopwatch; Start, Reset, full screen
        /// and the mouse handlers branch on it.
        /// </summary>
        private static readonly DependencyProperty IsCheckedProperty;

        /// <summary>
        /// Changing mode resets the newly selected mode: switching to countdown restores the stored
        /// length via OnReset, switching to stopwatch zeroes it via OnStopWatchReset. If a run is
        /// in State Start, the visual state first goes back to NoFullScreen.
        /// </summary>
        private static void IsCheckedChangedCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RalnebexTimeControl odintimecontrol = (d as RalnebexTimeControl);
            if (odintimecontrol != null)
            {
                if (odintimecontrol.State == RalnebexTimeState.Start)
                {
                    VisualStateManager.GoToState(odintimecontrol, "NoFullScreen", false);
                }

                if ((Boolean)e.NewValue)
                {
                    odintimecontrol.OnReset();
                }
                else
                {
                    odintimecontrol.OnStopWatchReset();
                }
            }
        }

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        /// <summary>
        /// Defaults are 50 wide by 25 high; this class does not read these values itself.
        /// </summary>
        private static readonly DependencyProperty BtnWidthProperty;

        public double BtnWidth
        {
            get => (double)GetValue(BtnWidthProperty);
            set => SetValue(BtnWidthProperty, value);
        }

        private static readonly DependencyProperty BtnHeightProperty;

        public double BtnHeight
        {
            get => (double)GetValue(BtnHeightProperty);
            set => SetValue(BtnHeightProperty, value);
        }

        /// <summary>
        /// True while SwitchFullScreen has the hosting window maximized; both reset paths clear it
        /// and put the window back to Normal.
        /// </summary>
        private static readonly DependencyProperty FullScreenProperty;

        public bool FullScreen
        {
            get => (bool)GetValue(FullScreenProperty);
            set => SetValue(FullScreenProperty, value);
        }

        /// <summary>
        /// Raised with Reset when a running or paused countdown is reset, and on every countdown
        /// tick with the remaining time and Start, or Stop on the final tick; the stopwatch path
        /// does not raise it.
        /// </summary>
        public event Action<ShowTimerEto> TimerChanged;

        #region
        /// <summary>
        /// Set when a left press in full screen leaves full screen; OnMouseMove ignores moves until
        /// the button is released, so the same press cannot also start a window drag.
        /// </summary>
        private bool IsSwitch = false;
        #endregion

        #region CommandProperty

        /// <summary>
        /// Running follows State: false for Stop and true for any other state, so a paused run
        /// still counts as running.
        /// </summary>
        private static void StateChangedCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RalnebexTimeControl odintimecontrol = d as RalnebexTimeControl;
            if (odintimecontrol != null)
            {
                if ((RalnebexTimeState)e.NewValue == RalnebexTimeState.Stop)
                {
                    odintimecontrol.Running = false;
                }
                else
                {
                    odintimecontrol.Running = true;
                }
            }
        }

        private static readonly DependencyProperty StateProperty;

        public RalnebexTimeState State
        {
            get => (RalnebexTimeState)GetValue(StateProperty);
            set => SetValue(StateProperty, value);
        }

        /// <summary>
        /// Registered without metadata, so its default is false, matching the initial Stop state;
        /// in this class only StateChangedCallBack sets it.
        /// </summary>
        private static readonly DependencyProperty RunningProperty;

        public bool Running
        {
            get => (Boolean)GetValue(RunningProperty);
            set => SetValue(RunningProperty, value);
        }

        /// <summary>
        /// Registers the dependency properties, then the commands and their class bindings, then
        /// points the default style key at this type so the control picks up the theme style keyed
        /// by it. MinuteUnit defaults to 5 so the initial digits read 05:00, matching
        /// countDownsec's initial 300 seconds.
        /// </summary>
        static RalnebexTimeControl()
        {
            HourProperty = DependencyProperty.Register("Hour",
                typeof(Int32),
                _typeofSelf,
                new PropertyMetadata(0));
            MinuteProperty = DependencyProperty.Register("Minute",
                typeof(Int32),
                _typeofSelf,
                new PropertyMetadata(0));
            SecondProperty = DependencyProperty.Register("Second",
                typeof(Int32),
                _typeofSelf,
                new PropertyMetadata(0));
            MinuteDecProperty = DependencyProperty.Register("MinuteDec",
                typeof(Int32),
                _typeofSelf,
                new PropertyMetadata(0, TimePropertyChangedCallBack));
            MinuteUnitProperty = DependencyProperty.Register("MinuteUnit",
                typeof(Int32),
                _typeofSelf,
                new PropertyMetadata(5, TimePropertyChangedCallBack));
            SecondDecProperty = DependencyProperty.Register("SecondDec",
                typeof(Int32),
                _typeofSelf,
                new PropertyMetadata(0, TimePropertyChangedCallBack));
            SecondUnitProperty = DependencyProperty.Register("SecondUnit",
                typeof(Int32),
                _typeofSelf,
                new PropertyMetadata(0, TimePropertyChangedCallBack));
            // IsChecked defaults to true, so a new control starts in countdown mode; a default
            // value does not fire IsCheckedChangedCallBack.
            IsCheckedProperty = DependencyProperty.Register("IsChecked",
                typeof(Boolean),
                _typeofSelf,
                new PropertyMetadata(true, IsCheckedChangedCallBack));
            BtnWidthProperty = DependencyProperty.Register("BtnWidth",
                typeof(double),
                _typeofSelf,
                new PropertyMetadata(50d));
            BtnHeightProperty = DependencyProperty.Register("BtnHeight",
                typeof(double),
                _typeofSelf,
                new PropertyMetadata(25d));
            FullScreenProperty = DependencyProperty.Register("FullScreen",
                typeof(Boolean),
                _typeofSelf,
                new PropertyMetadata(false));
            StateProperty = DependencyProperty.Register("State",
                typeof(RalnebexTimeState),
                _typeofSelf,
                new PropertyMetadata(RalnebexTimeState.Stop, StateChangedCallBack));
            RunningProperty = DependencyProperty.Register("Running",
                typeof(Boolean),
                _typeofSelf);
            InitializeCommands();
            DefaultStyleKeyProperty.OverrideMetadata(_typeofSelf, new FrameworkPropertyMetadata(_typeofSelf));
        }

        /// <summary>
        /// Creates every routed command and registers class-level bindings, so any instance handles
        /// a command raised on it or routed up to it from its template, with the instance passed as
        /// sender.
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

            CommandManager.RegisterClassCommandBinding(_typeofSelf, new CommandBinding(MinuteAddCommand, OnMinuteAddCommand, OnCanMinuteAddCommand));
            CommandManager.RegisterClassCommandBinding(_typeofSelf, new CommandBinding(MinuteSubCommand, OnMinuteSubCommand, OnCanMinuteSubCommand));
            CommandManager.RegisterClassCommandBinding(_typeofSelf, new CommandBinding(MinuteAddUnitCommand, OnMinuteAddUnitCommand));
            CommandManager.RegisterClassCommandBinding(_typeofSelf, new CommandBinding(MinuteSubUnitCommand, OnMinuteSubUnitCommand));

            CommandManager.RegisterClassCommandBinding(_typeofSelf, new CommandBinding(SecondAddCommand, OnSecondAddCommand, OnCanSecondAddCommand));
            CommandManager.RegisterClassCommandBinding(_typeofSelf, new CommandBinding(SecondSubCommand, OnSecondSubCommand, OnCanSecondSubCommand));
            CommandManager.RegisterClassCommandBinding(_typeofSelf, new CommandBinding(SecondAddUnitCommand, OnSecondAddUnitCommand));
            CommandManager.RegisterClassCommandBinding(_typeofSelf, new CommandBinding(SecondSubUnitCommand, OnSecondSubUnitCommand));

            CommandManager.RegisterClassCommandBinding(_typeofSelf, new CommandBinding(StartCommand, OnStartCommand, OnCanStartCommand));
            CommandManager.RegisterClassCommandBinding(_typeofSelf, new CommandBinding(ResetCommand, OnResetCommand, OnCanResetCommand));
            CommandManager.RegisterClassCommandBinding(_typeofSelf, new CommandBinding(FullScreenCommand, OnFullScreenCommand, OnCanFullScreenCommand));
            CommandManager.RegisterClassCommandBinding(_typeofSelf, new CommandBinding(CloseCommand, OnCloseCommand));
        }

        #region Close

        private static RoutedCommand _CloseCommand = null;

        public static RoutedCommand CloseCommand => _CloseCommand;

        /// <summary>
        /// Resets first, which stops the timer and takes the window out of full screen, then closes
        /// the window hosting the control; any exception on the way is passed to Logger.Error.
        /// </summary>
        private static void OnCloseCommand(Object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                (sender as RalnebexTimeControl).OnReset();
                Window.GetWindow(sender as RalnebexTimeControl).Close();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion Close

        #region FullScreen

        #region CommandProperty

        private static RoutedCommand _FullScreenCommand = null;

        public static RoutedCommand FullScreenCommand => _FullScreenCommand;

        private static void OnCanFullScreenCommand(Object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// 进行FullScreen行为
        /// </summary>
        private static void OnFullScreenCommand(Object sender, ExecutedRoutedEventArgs e)
        {
            (sender as RalnebexTimeControl).SwitchFullScreen();
        }
        #endregion CommandProperty
        #endregion FullScreen

        #region Command Method

        #region Reset

        #region CommandProperty

        private static RoutedCommand _ResetCommand = null;

        public static RoutedCommand ResetCommand => _ResetCommand;

        private static void OnCanResetCommand(Object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// 进行归零行为
        /// </summary>
        private static void OnResetCommand(Object sender, ExecutedRoutedEventArgs e)
        {
            // A running control is first returned to the NoFullScreen visual state. OnReset sets
            // that state again, but OnStopWatchReset does not, so for the stopwatch this is its
            // only visual reset. A paused control already entered NoFullScreen when it paused.
            RalnebexTimeControl odintimecontrol = (sender as RalnebexTimeControl);
            if (odintimecontrol.State == RalnebexTimeState.Start)
            {
                VisualStateManager.GoToState(odintimecontrol, "NoFullScreen", false);
            }

            if (odintimecontrol.IsChecked)
            {
                odintimecontrol.OnReset();
            }
            else
            {
                odintimecontrol.OnStopWatchReset();
            }
        }
        #endregion CommandProperty
        #endregion Reset

        #region StartAndPause

        #region CommandProperty

        private static RoutedCommand _StartCommand = null;

        public static RoutedCommand StartCommand => _StartCommand;

        private static void OnCanStartCommand(Object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// 进行开始暂停行为
        /// </summary>
        private static void OnStartCommand(Object sender, ExecutedRoutedEventArgs e)
        {
            // Dispatches on mode; both handlers treat this one command as start from Stop, pause
            // from Start and resume from Pause.
            RalnebexTimeControl odintimecontrol = (sender as RalnebexTimeControl);
            if (odintimecontrol.IsChecked)
            {
                odintimecontrol.OnStart();
            }
            else
            {
                odintimecontrol.OnStopWatchStart();
            }
        }
        #endregion CommandProperty
        #endregion StartAndPause

        #region Second

        #region SecondSub

        #region CommandProperty

        private static RoutedCommand _SecondSubCommand = null;

        public static RoutedCommand SecondSubCommand => _SecondSubCommand;

        private static void OnCanSecondSubCommand(Object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// 进行秒的十位数减去1的行为
        /// </summary>
        private static void OnSecondSubCommand(Object sender, ExecutedRoutedEventArgs e)
        {
            // Tens of seconds cycle through 0..5: decrementing 0 wraps to 5, so 0x seconds becomes
            // 5x, and each change goes through CalcTotalSeconds.
            RalnebexTimeControl control = sender as RalnebexTimeControl;
            if (control.SecondDec == 0)
            {
                control.SecondDec = 5;
            }
            else
	            {
                    control.SecondDec--;
	            }
        }
        #endregion CommandProperty
        #endregion SecondSub

        #region SecondAdd

        #region CommandProperty

        private static RoutedCommand _SecondAddCommand = null;

        public static RoutedCommand SecondAddCommand => _SecondAddCommand;

        private static void OnCanSecondAddCommand(Object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// 进行秒的十位加上1的行为
        /// </summary>
        private static void OnSecondAddCommand(Object sender, ExecutedRoutedEventArgs e)
        {
            // Incrementing 5 wraps to 0, keeping the tens digit valid; the minutes are never
            // carried into.
            RalnebexTimeControl control = sender as RalnebexTimeControl;
            if (control.SecondDec == 5)
            {
                control.SecondDec=0;
            }
            else
	        {
		        control.SecondDec++;
	        }
        }
        #endregion CommandProperty
        #endregion SecondAdd

        #region SecondAddUnit

        #region CommandProperty

        private static RoutedCommand _SecondAddUnitCommand = null;

        public static RoutedCommand SecondAddUnitCommand => _SecondAddUnitCommand;

        /// <summary>
        /// 进行秒个位加上1的行为
        /// </summary>
        private static void OnSecondAddUnitCommand(Object sender, ExecutedRoutedEventArgs e)
        {
            // Units of seconds cycle through 0..9; 9 wraps to 0 without carrying into SecondDec,
            // so 39 becomes 30, not 40.
            RalnebexTimeControl control = sender as RalnebexTimeControl;
            if (control.SecondUnit == 9)
            {
                control.SecondUnit = 0;
            }
            else
            {
                control.SecondUnit++;
            }
        }
        #endregion CommandProperty
        #endregion SecondAddUnit

        #region SecondSubUnit

        #region CommandProperty

        private static RoutedCommand _SecondSubUnitCommand = null;

        public static RoutedCommand SecondSubUnitCommand => _SecondSubUnitCommand;

        /// <summary>
        /// 进行秒的个位减去1的行为
        /// </summary>
        private static void OnSecondSubUnitCommand(Object sender, ExecutedRoutedEventArgs e)
        {
            // 0 wraps to 9 without borrowing from SecondDec, so 30 becomes 39.
            RalnebexTimeControl control = sender as RalnebexTimeControl;
            if (control.SecondUnit == 0)
            {
                control.SecondUnit = 9 ;
            }
            else
            {
                control.SecondUnit--;
            }
        }
        #endregion CommandProperty
        #endregion SecondSubUnit

        #endregion Second

        #region Minute

        #region MinuteSub

        #region CommandProperty

        private static RoutedCommand _MinuteSubCommand = null;

        public static RoutedCommand MinuteSubCommand => _MinuteSubCommand;

        private static void OnCanMinuteSubCommand(Object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// 进行分的十位减去1的行为
        /// </summary>
        private static void OnMinuteSubCommand(Object sender, ExecutedRoutedEventArgs e)
        {
            // Minute tens run 0..5 like second tens, which caps the settable time at 59:59.
            RalnebexTimeControl control = sender as RalnebexTimeControl;
            if (control.MinuteDec == 0)
            {
                control.MinuteDec = 5;
            }
            else
            {
                control.MinuteDec--;
            }
        }
        #endregion CommandProperty
        #endregion MinuteSub

        #region MinuteAdd

        #region CommandProperty

        private static RoutedCommand _MinuteAddCommand = null;

        public static RoutedCommand MinuteAddCommand => _MinuteAddCommand;

        private static void OnCanMinuteAddCommand(Object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary> 
        /// 进行分的十位加上1的行为
        /// </summary> 
        private static void OnMinuteAddCommand(Object sender, ExecutedRoutedEventArgs e)
        {
            // 5 wraps to 0, so 5x minutes becomes 0x.
            RalnebexTimeControl control = sender as RalnebexTimeControl;
            if (control.MinuteDec == 5)
            {
                control.MinuteDec = 0;
            }
            else
            {
                control.MinuteDec++;
            }
        }
        #endregion CommandProperty
        #endregion MinuteAdd

        #region MinuteAddUnit
        #region CommandProperty
        private static RoutedCommand _MinuteAddUnitCommand = null;

        public static RoutedCommand MinuteAddUnitCommand => _MinuteAddUnitCommand;

        /// <summary> 
        /// 进行分的个位加上1的行为
        /// </summary> 
        private static void OnMinuteAddUnitCommand(Object sender, ExecutedRoutedEventArgs e)
        {
            // No carry into MinuteDec: 09 minutes becomes 00.
            RalnebexTimeControl control = sender as RalnebexTimeControl;
            if (control.MinuteUnit == 9)
            {
                control.MinuteUnit = 0;
            }
            else
            {
                control.MinuteUnit++;
            }
        }
        #endregion CommandProperty
        #endregion MinuteAddUnit

        #region MinuteSubUnit

        #region CommandProperty

        private static RoutedCommand _MinuteSubUnitCommand = null;

        public static RoutedCommand MinuteSubUnitCommand => _MinuteSubUnitCommand;

        /// <summary>
        /// 进行分的个位减去1的行为
        /// </summary>
        private static void OnMinuteSubUnitCommand(Object sender, ExecutedRoutedEventArgs e)
        {
            // No borrow from MinuteDec: 10 minutes becomes 19.
            RalnebexTimeControl control = sender as RalnebexTimeControl;
            if (control.MinuteUnit == 0)
            {
                control.MinuteUnit = 9 ;
            }
            else
            {
                control.MinuteUnit--;
            }
        }
        #endregion CommandProperty
        #endregion MinuteSubUnit
        #endregion Minute
        #endregion Command Method

        #endregion CommandProperty
        #endregion CommandProperty

        #region Variables

        /// <summary>
        /// Current timer; a new instance is created each time a run starts from Stop, while pause
        /// and resume toggle IsEnabled on the existing one.
        /// </summary>
        private DispatcherTimer dispatcherTimer;
        /// <summary>
        /// Stored countdown length in seconds that OnReset restores; 300 matches the 05:00 default
        /// digits.
        /// </summary>
        private double countDownsec = 300d;
        /// <summary>
        /// Last pointer position in screen pixels for window dragging; moved forward after each
        /// drag step so every move applies only its own delta.
        /// </summary>
        private Point StartPoint;
        /// <summary>
        /// Becomes true once a press has dragged the window, so the release is not treated as a
        /// click and further moves keep dragging.
        /// </summary>
        private bool IsMouseMove;

        #endregion Variables

        #region Event

        /// <summary>
        /// Digit edits redefine the countdown length only while stopped in countdown mode; ticks
        /// write the digits while State is Start, so a run never overwrites the length. Example:
        /// digits 0,1,3,0 give TimeSpan(0, 1, 30), 90 seconds.
        /// </summary>
        protected void CalcTotalSeconds()
        {
            if (State == RalnebexTimeState.Stop && IsChecked)
            {
                countDownsec = new TimeSpan(0, MinuteDec * 10 + MinuteUnit, SecondDec * 10 + SecondUnit).TotalSeconds;
            }
        }

        #region ResetEvent

        /// <summary>
        /// Returns the countdown to its stored length. State is Stop before the digits are written,
        /// so each digit write re-enters CalcTotalSeconds and briefly stores a mixed value; because
        /// the target is captured in ts1 first, after the fourth write countDownsec again equals
        /// that target.
        /// </summary>
        protected void OnReset()
        {
            // TimerChanged reports Reset only when a running or paused countdown is being
            // cancelled.
            if (State != RalnebexTimeState.Stop)
            {
                TimerChanged?.Invoke(new ShowTimerEto() { State = TimerState.Reset });
            }

            State = RalnebexTimeState.Stop;

            if (dispatcherTimer != null)
            {
                dispatcherTimer.Stop();
            }

            VisualStateManager.GoToState(this, "NoFullScreen", false);

            // Full screen is left directly here because SwitchFullScreen acts only in State Start,
            // and State is already Stop at this point.
            if (FullScreen)
            {
                FullScreen = false;
                Window.GetWindow(this).WindowState = WindowState.Normal;
            }

            // Minutes and Seconds are TimeSpan components, e.g. 300 seconds gives 5 and 0, so
            // digits 0,5,0,0; the digits cap the length at 59:59, so there is never an hours part
            // to lose.
            TimeSpan ts1 = TimeSpan.FromSeconds(countDownsec);

            MinuteDec = ts1.Minutes / 10;
            MinuteUnit = ts1.Minutes - MinuteDec * 10;
            SecondDec = ts1.Seconds / 10;
            SecondUnit = ts1.Seconds - SecondDec * 10;
        }
        #endregion ResetEvent

        #region StartEvent

        protected void OnStart()
        {
            // From Stop a new run starts; any other state toggles between pause and resume.
            if (State == RalnebexTimeState.Stop)
            {
                // The run starts from the displayed digits, not countDownsec; an all-zero display
                // does nothing and State stays Stop.
                TimeSpan ts1 = new TimeSpan(0, MinuteDec * 10 + MinuteUnit, SecondDec * 10 + SecondUnit);
                double seconds = ts1.TotalSeconds;
                if (seconds > 0)
                {
                    dispatcherTimer = new DispatcherTimer();
                    dispatcherTimer.Interval = new TimeSpan(0, 0, 1);
                    // The remaining seconds live in this closure's captured local, so a pause
                    // keeps them, and only a new run from Stop restarts the count.
                    dispatcherTimer.Tick += new EventHandler((object d, EventArgs e) =>
                    {
                        // The check comes before the decrement, so the red state is entered on the
                        // tick that moves from 10 to 9 and reapplied on every later tick.
                        if (seconds <= 10)
                        {
                            if (FullScreen)
                            {
                                VisualStateManager.GoToState(this, "EndFullScreen", false);
                            }
                            else
                            {
                                VisualStateManager.GoToState(this, "EndRedNormal", false);
                            }
                        }
                        // Digits are written while State is still Start, so CalcTotalSeconds
                        // leaves countDownsec untouched, including on the final tick, where State
                        // becomes Stop only afterwards.
                        seconds -= 1;
                        ts1 = TimeSpan.FromSeconds(seconds);
                        MinuteDec = ts1.Minutes / 10;
                        MinuteUnit = ts1.Minutes - MinuteDec * 10;
                        SecondDec = ts1.Seconds / 10;
                        SecondUnit = ts1.Seconds - SecondDec * 10;
                        // On reaching zero the timer stops and normal appearance returns; in full
                        // screen SwitchFullScreen still sees State Start and so restores the
                        // window before State becomes Stop.
                        if (seconds == 0)
                        {
                            dispatcherTimer.Stop();
                            if (FullScreen)
                            {
                                SwitchFullScreen();
                                VisualStateManager.GoToState(this, "NoFullScreen", false);
                            }
                            else
                            {
                                VisualStateManager.GoToState(this, "ResumeRedNormal", false);
                                VisualStateManager.GoToState(this, "NoFullScreen", false);
                            }
                            State = RalnebexTimeState.Stop;
                        }
                        // On the last tick this reports Stop with a zero time; earlier ticks
                        // report Start with the time left.
                        TimerChanged?.Invoke(new ShowTimerEto() { State = State == RalnebexTimeState.Stop ? TimerState.Stop : TimerState.Start, Time = ts1 });
                    });
                    // The first tick fires one second after starting, so a start at 00:15 first
                    // shows 00:14.
                    dispatcherTimer.Start();
                    State = RalnebexTimeState.Start;
                    VisualStateManager.GoToState(this, "Start", false);
                }
            }
            else
            {
                // Pausing disables the timer without discarding it, so resuming continues from the
                // captured seconds.
                if (State == RalnebexTimeState.Start)
                {
                    State = RalnebexTimeState.Pause;
                    dispatcherTimer.IsEnabled = false;
                    VisualStateManager.GoToState(this, "NoFullScreen", false);
                }
                else if (State == RalnebexTimeState.Pause)
                {
                    State = RalnebexTimeState.Start;
                    dispatcherTimer.IsEnabled = true;
                    VisualStateManager.GoToState(this, "Start", false);
                }
            }
        }
        #endregion StartEvent

        /// <summary>
        /// No stopwatch length is stored, so the readout simply returns to zero, and no
        /// TimerChanged is raised; the null-conditional covers a reset before any run has created a
        /// timer.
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

            Hour = 0;
            Minute = 0;
            Second = 0;
        }

        protected void OnStopWatchStart()
        {
            if (State == RalnebexTimeState.Stop)
            {
                // Counts up from zero on each start from Stop. Hour, Minute and Second are
                // TimeSpan components, so 3725 seconds shows 1:02:05, and whole days do not appear
                // in the readout.
                long seconds = 0;
                TimeSpan ts1 = new TimeSpan(seconds);
                dispatcherTimer = new DispatcherTimer();
                dispatcherTimer.Interval = new TimeSpan(0, 0, 1);
                dispatcherTimer.Tick += new EventHandler((object d, EventArgs e) =>
                {
                    seconds += 1;
                    ts1 = TimeSpan.FromSeconds(seconds);
                    Hour = ts1.Hours;
                    Minute = ts1.Minutes;
                    Second = ts1.Seconds;
                });
                dispatcherTimer.Start();
                State = RalnebexTimeState.Start;
                VisualStateManager.GoToState(this, "Start", false);
            }
            else
            {
                // Pause and resume mirror the countdown: the captured count survives while the
                // timer is disabled.
                if (State == RalnebexTimeState.Start)
                {
                    State = RalnebexTimeState.Pause;
                    dispatcherTimer.IsEnabled = false;
                    VisualStateManager.GoToState(this, "NoFullScreen", false);
                }
                else if (State == RalnebexTimeState.Pause)
                {
                    State = RalnebexTimeState.Start;
                    dispatcherTimer.IsEnabled = true;
                    VisualStateManager.GoToState(this, "Start", false);
                }
            }
        }

        /// <summary>
        /// Reads the template parts and the display scale once the template is applied; M11 and M22
        /// are the horizontal and vertical device-pixel factors, e.g. 1.5 at 150% scaling.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            UnSubscribeEvents();

            _HourTextBlock = GetTemplateChild(HourTextBlockTemplate) as TextBlock;
            _MinuteTextBlock = GetTemplateChild(MinuteTextBlockTemplate) as TextBlock;
            _SecondTextBlock = GetTemplateChild(SecondTextBoockTemplate) as TextBlock;
            _PART_cdborder = GetTemplateChild(PART_cdborder) as Border;

            Init();
            SubscribeEvents();

            var m = PresentationSource.FromVisual(this).CompositionTarget.TransformToDevice;
            _dpi = new Point(m.M11, m.M22);
        }

        /// <summary>
        /// In full screen a press leaves full screen and sets IsSwitch; otherwise it records the
        /// screen position where a drag would begin. Capturing the mouse keeps move and release
        /// events arriving while the pointer is outside the control.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (FullScreen)
            {
                IsSwitch = true;
                SwitchFullScreen();
            }
            else
            {
                StartPoint = this.PointToScreen(e.GetPosition(this));
            }
            IsMouseMove = false;
            CaptureMouse();
        }

        /// <summary>
        /// A release without a drag on a running, windowed control restores the resting visual
        /// state that OnMouseMove may have replaced: red while 10 or fewer countdown seconds
        /// remain, otherwise NoFullScreen.
        /// </summary>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);

            if (!FullScreen && State == RalnebexTimeState.Start && !IsMouseMove)
            {
                TimeSpan ts1 = new TimeSpan(0, MinuteDec * 10 + MinuteUnit, SecondDec * 10 + SecondUnit);
                double seconds = ts1.TotalSeconds;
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
            IsSwitch = false;
            ReleaseMouseCapture();
        }

        /// <summary>
        /// IsSwitch blocks this whole handler, including the base call, until the release that
        /// follows a full-screen exit.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (IsSwitch)
            {
                return;
            }
            base.OnMouseMove(e);
            if (!FullScreen)
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    Point position = this.PointToScreen(e.GetPosition(this));

                    // While the pointer stays within 10 screen pixels of the press on a running
                    // control and no drag has begun, only the visual state changes. Once it leaves
                    // that box, or whenever the control is not running, movement drags the window,
                    // and after that every move drags.
                    if (Math.Abs(position.X - StartPoint.X) < 10 && Math.Abs(position.Y - StartPoint.Y) < 10 && State == RalnebexTimeState.Start && !IsMouseMove)
                    {
                        TimeSpan ts1 = new TimeSpan(0, MinuteDec * 10 + MinuteUnit, SecondDec * 10 + SecondUnit);
                        double seconds = ts1.TotalSeconds;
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
                        if (StartPoint != position)
                        {
                            IsMouseMove = true;

                            // PointToScreen gives device pixels while Window.Left and Top are
                            // device-independent units, so deltas are divided by the scale: a
                            // 30-pixel move at factor 1.5 shifts the window 20 units.
                            double offX = (position.X - StartPoint.X) / _dpi.X;
                            double offY = (position.Y - StartPoint.Y) / _dpi.Y;

                            Window.GetWindow(this).Left += offX;
                            Window.GetWindow(this).Top += offY;
                            // Moving StartPoint to the current position makes the next move apply
                            // only its own delta.
                            StartPoint = position;

                            e.Handled = true;
                        }
                    }
                }
            }
        }

        #endregion Event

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
        /// Toggles full screen only while running; a paused or stopped control ignores the request.
        /// The remaining countdown is read from the digits to choose between red and plain states,
        /// with 10 or fewer seconds giving EndFullScreen or ResumeRedNormal; in stopwatch mode only
        /// the plain states are used.
        /// </summary>
        public void SwitchFullScreen()
        {
            TimeSpan ts1 = new TimeSpan(0, MinuteDec * 10 + MinuteUnit, SecondDec * 10 + SecondUnit);
            double seconds = ts1.TotalSeconds;
            if (State == RalnebexTimeState.Start)
            {
                FullScreen = !FullScreen;
                if (FullScreen)
                {
                    if (IsChecked)
                    {
                        if (seconds <= 10)//10s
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
                // The window is maximized or restored to match the new FullScreen value.
                Window.GetWindow(this).WindowState = FullScreen ? WindowState.Maximized : WindowState.Normal;
            }
        }
    }
}
