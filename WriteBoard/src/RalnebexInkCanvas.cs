/*
 * Hosts a WPF whiteboard control that wraps an inner WriteBoard surface and exposes its pen,
 * eraser, undo, recognition, roaming, screenshot and geometry-tool features as public methods. A
 * static initializer runs once before any instance exists: it loads configuration, merges theme,
 * language and color resource dictionaries into the application, and sets drawing defaults. Most
 * public methods write settings into the static WinBoardPara object and then show or hide
 * WriteBoard's pre-render canvas, so tool state is shared by every instance of the control.
 * Geometry tools are either added straight to this control's parent Grid or wrapped in a
 * RuleContainer that the caller places. Undo history lives in WriteBoard.undoManager.
 */
using IWshRuntimeLibrary;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.AttributeClass;
using Cynebex.Drawing.Common.Utility;
using Cynebex.Drawing.Controls;
using Cynebex.Drawing.Controls.CustomControls;
using Cynebex.Drawing.Controls.PaintControls.PenVisual;
using Cynebex.Drawing.Controls.SubjectTools;
using Cynebex.Drawing.Controls.UserControls;

namespace Cynebex.Drawing
{
    /// <summary>
    /// RalnebexInkCanvas.xaml 的交互逻辑
    /// </summary>
    public partial class RalnebexInkCanvas : UserControl
    {

        #region 依赖属性
        /// <summary>
        /// 父容器内容 依赖属性
        /// </summary>
        private static readonly DependencyProperty InkElementProperty = DependencyProperty.Register("InkElement", typeof(Panel), typeof(RalnebexInkCanvas), new PropertyMetadata(InkElementChangedCallBack));

        /// <summary>
        /// Runs whenever InkElement changes and pushes the new panel down to the inner WriteBoard,
        /// so the board draws into the panel set here. Clearing the property passes null down to
        /// WriteBoard.
        /// </summary>
        private static void InkElementChangedCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if(d is RalnebexInkCanvas bord)
            {
                bord.WriteBoard.InkElement = e.NewValue as Panel;
            }
        }

        /// <summary>
        /// 父容器内容 标注
        /// </summary>
        public Panel InkElement
        {
            get { return (Panel)GetValue(InkElementProperty); }
            set { SetValue(InkElementProperty, value); }
        }

        /// <summary>
        /// 弹窗目标Id 依赖属性
        /// </summary>
        public static readonly DependencyProperty PlactargetProperty = DependencyProperty.Register("Plactarget", typeof(UIElement), typeof(RalnebexInkCanvas));


        /// <summary>
        /// 弹窗目标Id 标注
        /// </summary>
        [Custom("Plactarget", "漫游弹窗显示位置")]
        public UIElement Plactarget
        {
            get { return (UIElement)GetValue(PlactargetProperty); }
            set { SetValue(PlactargetProperty, value); }
        }
        #endregion


        public static bool AppRun = true;
        public static string startPath = string.Empty;
        public Brush BordBG
        {
            get
            {
                // Always returns a transparent brush, so anything bound to it shows whatever lies
                // beneath the control.
                return Brushes.Transparent;
            }
        }

        /// <summary>
        /// Sets the default pen to red lines two units thick, and copies that color and thickness
        /// into the shape settings. Static field initializers, including InitState below, run
        /// before this body, so these values are assigned after InitResources has finished.
        /// </summary>
        static RalnebexInkCanvas()
        {
            WinBoardPara.PenType = PenType.Line;
            WinBoardPara.PenLineColor = Colors.Red;
            WinBoardPara.PenLineThickness = 2;
            WinBoardPara.GraphicalColor = WinBoardPara.PenLineColor;
            WinBoardPara.GraphicalThickness = WinBoardPara.PenLineThickness;
        }

        public RalnebexInkCanvas()
        {
            // Static initialization, including InitResources, completes before this constructor
            // runs. The theme, language and color dictionaries are therefore already merged into
            // the application resources when the XAML is loaded here.
            InitializeComponent();
        }

        /// <summary>
        /// 当前系统 默认字体
        /// </summary>
        public static FontFamily RalnebexFontFly { get; set; }
        /// <summary>
        /// 初始化相关系统资源
        /// </summary>
        private static bool InitState { get; } = InitResources();


        public int iCount = 0;

        /// <summary>
        /// Runs once, through the InitState initializer, to prepare settings and resources for the
        /// whole application. Any exception skips the remaining steps and is written to the
        /// console. The method still returns true, so InitState never reports a failure.
        /// </summary>
        private static bool InitResources()
        {
            try
            {
                // When the system menu drop alignment is true, reflection overwrites the private
                // static cache behind SystemParameters.MenuDropAlignment with false. WPF menus and
                // popups in this process then open as if that setting were off. If the private
                // field is not found, GetField returns null and SetValue throws, which ends
                // InitResources at the catch.
                if (SystemParameters.MenuDropAlignment == true)
                {
                    Type t = typeof(SystemParameters);
                    FieldInfo field1 = t.GetField("_menuDropAlignment", BindingFlags.NonPublic | BindingFlags.Static);
                    field1.SetValue(null, false);
                }
                // Logging is set up first, so the WriteLog call below has a log to write to.
                LogHelper.Ini();
                AppConfigHelper.LoadCfg();
                // Must run after LoadCfg, so the arrow count copied into the shared drawing
                // parameters is the loaded value.
                WinBoardPara.DefalutLineEndArrowCount = AppConfigHelper.curCfg.LineEndArrowCount;
                LogHelper.WriteLog(Environment.CommandLine);
                // In teaching mode, the default line color in the in-memory configuration is
                // forced to pure red (255, 0, 0), overriding the stored value.
                if (AppConfigHelper.Config.IsTeaching)
                {
                    AppConfigHelper.curCfg.DefaultLineColorRed = 255;
                    AppConfigHelper.curCfg.DefaultLineColorGreen = 0;
                    AppConfigHelper.curCfg.DefaultLineColorBlue = 0;
                }

                // Generic.xaml is merged before RalnebexFontFly is looked up, because FindResource
                // needs that dictionary to find ralnebexFml.
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/Cynebex.Drawing;component/Themes/Generic.xaml", UriKind.RelativeOrAbsolute) });
                // A resource of another type leaves RalnebexFontFly null. A missing key makes
                // FindResource throw, which ends the method at the catch.
                RalnebexFontFly = Application.Current.FindResource("ralnebexFml") as FontFamily;

                //语言设定
                var langid = (int)global::Cynebex.Drawing.Common.Utility.NativeMethods.GetUserDefaultUILanguage();
                // The language file path is replaced from the user's UI language when
                // LanguageWidthSystem is set or no language is configured; otherwise the stored
                // path is kept. Each listed variant of a language shares one dictionary, and any
                // id without a case falls to en-US. For example, a Hong Kong Chinese UI maps to
                // zh-TW.xaml, and a Finnish UI, which has no case, maps to en-US.xaml.
                if (AppConfigHelper.curCfg.LanguageWidthSystem||String.IsNullOrEmpty(AppConfigHelper.curCfg.Language))
                {
                    switch ((global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID)langid)
                    {
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Chinese:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/zh-CN.xaml";
                            break;
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Chinese_Taiwan:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Chinese_HK:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Chinese_Singapore:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/zh-TW.xaml";
                            break;
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Arabic:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Arabic_Iraq:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Arabic_Egypt:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Arabic_Libya:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Arabic_Algeria:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Arabic_Morocco:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Arabic_Tunisia:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Arabic_Oman:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Arabic_Yemen:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Arabic_Syria:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Arabic_Jordan:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Arabic_Lebanon:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Arabic_Kuwait:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Arabic_UAE:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Arabic_Bahrain:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Arabic_Qatar:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Arabic.xaml";
                            break;
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Danish:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Danish.xaml";
                            break;
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Dutch:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Dutch_Belgian:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Dutch.xaml";
                            break;
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.English_US:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.English_UK:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.English_Australian:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.English_Canadian:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.English_NewZealand:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.English_Ireland:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.English_SouthAfrica:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.English_Jamaica:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.English_Caribbean:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.English_Belize:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.English_Trinidad:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/en-US.xaml";
                            break;
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.German:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.German_Swiss:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.German_Austrian:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.German_Luxembourg:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.German_Liechtenstein:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/German.xaml";
                            break;
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Greek:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Greek.xaml";
                            break;
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Hebrew:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Hebrew.xaml";
                            break;
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Hungarian:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Hungary.xaml";
                            break;
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Indonesian:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Indonesian.xaml";
                            break;
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Italian:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Italian_Swiss:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Italian.xaml";
                            break;
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Japanese:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Japanese.xaml";
                            break;
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Korean:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Korean_Johab:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Korean.xaml";
                            break;
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Norwegian_Bokmal:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Norwegian_Nynorsk:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Norwegian.xaml";
                            break;
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Polish:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Polish.xaml";
                            break;
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Portuguese_Brazilian:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Portuguese:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Portuguese.xaml";
                            break;
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Russian:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Russian.xaml";
                            break;
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Spanish_TraditionalSort:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Spanish_Mexican:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Spanish_ModernSort:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Spanish_Guatemala:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Spanish_CostaRica:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Spanish_Panama:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Spanish_DominicanRepublic:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Spanish_Venezuela:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Spanish_Colombia:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Spanish_Peru:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Spanish_Argentina:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Spanish_Ecuador:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Spanish_Chile:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Spanish_Uruguay:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Spanish_Paraguay:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Spanish_Bolivia:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Spanish_El_Salvador:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Spanish_Honduras:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Spanish_Nicaragua:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Spanish_PuertoRico:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Spanish.xaml";
                            break;
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Swedish:
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Swedish_Finland:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Swedish.xaml";
                            break;
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Thai:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Thai.xaml";
                            break;
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Turkish:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Turkish.xaml";
                            break;
                        case global::Cynebex.Drawing.Common.Utility.NativeMethods.LanguageID.Ukrainian:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Ukrainian.xaml";
                            break;
                        default:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/en-US.xaml";
                            break;
                    }
                }
                // The stored path begins with a slash and is appended to the assembly's pack
                // component URI to form the dictionary's location. Because later merged
                // dictionaries win, keys here override the same keys in Generic.xaml. A path that
                // names no resource throws when the dictionary loads, and the color theme below is
                // then skipped.
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/Cynebex.Drawing;component" + AppConfigHelper.curCfg.Language, UriKind.RelativeOrAbsolute) });

                //设置默认画笔主题
                Uri uri = null;
                // ColorType picks the accent dictionary: 1 orange, 2 green, 3 cyan, 4 violet, 5
                // dark orange. Any other value, including 0 or a negative number, gives blue.
                switch (AppConfigHelper.curCfg.ColorType)
                {
                    case 1: uri = new Uri("pack://application:,,,/Cynebex.Drawing;component/Resources/ColorOrange.xaml", UriKind.RelativeOrAbsolute); break;
                    case 2: uri = new Uri("pack://application:,,,/Cynebex.Drawing;component/Resources/ColorGreen.xaml", UriKind.RelativeOrAbsolute); break;
                    case 3: uri = new Uri("pack://application:,,,/Cynebex.Drawing;component/Resources/ColorCyan.xaml", UriKind.RelativeOrAbsolute); break;
                    case 4: uri = new Uri("pack://application:,,,/Cynebex.Drawing;component/Resources/ColorViolet.xaml", UriKind.RelativeOrAbsolute); break;
                    case 5: uri = new Uri("pack://application:,,,/Cynebex.Drawing;component/Resources/ColorDarkOrange.xaml", UriKind.RelativeOrAbsolute); break;
                    default: uri = new Uri("pack://application:,,,/Cynebex.Drawing;component/Resources/ColorBlue.xaml", UriKind.RelativeOrAbsolute); break;
                }
                // Merged last, so on duplicate keys the color dictionary wins over both
                // Generic.xaml and the language dictionary.
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = uri });
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return true;
        }

        /// <summary>
        /// Runs when the control has loaded. It defaults the ink target, records the screen DPI,
        /// tracks the window's minimize state and creates a cache folder for this session. Any
        /// failure, such as the control not sitting inside a Window, is written to the console and
        /// skips the steps after it.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // When no panel was supplied from outside, the control's own InkPanel becomes the ink
            // target. Through InkElementChangedCallBack, this also sets WriteBoard.InkElement.
            if (InkElement == null)
                InkElement = InkPanel;
            try
            {
                // Stores the horizontal DPI of the host window's device in the shared parameters.
                // Window.GetWindow returns null when the control is not hosted in a Window, and
                // that case ends in the catch.
                System.Drawing.Graphics gc = System.Drawing.Graphics.FromHwnd(new System.Windows.Interop.WindowInteropHelper(Window.GetWindow(this)).Handle);
                WinBoardPara.DPI = gc.DpiX;

                // Only the Maximized and Minimized states change isMin. Restoring to Normal keeps
                // the previous value, so after a minimize followed by a restore, isMin stays true
                // until the window is maximized.
                Window.GetWindow(this).StateChanged += new EventHandler(
                    (s, b) =>
                    {
                        Window window = Window.GetWindow(this);
                        if (window == null)
                            return;
                        if (window.WindowState == WindowState.Maximized)
                        {
                            WriteBoard.isMin = false;
                        }
                        else if (window.WindowState == WindowState.Minimized)
                        {
                            WriteBoard.isMin = true;
                        }
                    });

                // The folder name is myDocument followed directly by a timestamp precise to the
                // second, with no separator added here. The folder therefore lands inside
                // myDocument only if that value ends with a path separator. Two loads within the
                // same second share one folder, and the Exists check then skips creation,
                // including the Document subfolder.
                WinBoardPara.myCoursewareCache = WinBoardPara.myDocument + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");
                if (!Directory.Exists(WinBoardPara.myCoursewareCache))
                {
                    Directory.CreateDirectory(WinBoardPara.myCoursewareCache);
                    Directory.CreateDirectory(WinBoardPara.myCoursewareCache + "\\Document\\");
                }
            }
            catch (Exception E)
            {
                Console.WriteLine(E.Message);
            }
        }

        #region 白板状态设置
        /// <summary>
        /// 画板作画状态
        /// </summary>
        public void SelectMode(bool ispenetrate = false)
        {
            // Hides the pre-render canvas; PenSelect and NomalEraser make it visible again.
            WinBoardPara.EditMode = EditMode.Select;
            this.WriteBoard.PreRenderCanvas.SetVisibility(Visibility.Collapsed);
        }

        /// <summary>
        /// 画笔设置
        /// </summary>
        public void PenSelect(System.Windows.Media.Color color, PenType penType = PenType.Line, double thickness = 4, string imgpath = "")
        {
            // Stores color, thickness and image path only in the fields of the chosen pen type, so
            // each type keeps its own last settings. The default branch handles Line and every
            // unlisted type: it forces the type back to Line and also copies color and thickness
            // into the shape settings. Brush recolors a bitmap, while Texture and Img ignore the
            // color and keep only thickness and imgpath.
            WinBoardPara.EditMode = EditMode.Pen;
            WinBoardPara.PenType = penType;
            switch (penType)
            {
                default:
                    WinBoardPara.PenType = PenType.Line;
                    WinBoardPara.PenLineColor = color;
                    WinBoardPara.PenLineThickness = thickness;
                    WinBoardPara.GraphicalColor = WinBoardPara.PenLineColor;
                    WinBoardPara.GraphicalThickness = WinBoardPara.PenLineThickness;
                    break;
                case PenType.Brush:
                    WinBoardPara.PenType = penType;
                    WinBoardPara.PenBrushThickness = thickness;
                    SetBrushColor(color);
                    break;
                case PenType.Dash:
                    WinBoardPara.PenType = penType;
                    WinBoardPara.PenDashColor = color;
                    WinBoardPara.PenDashThickness = thickness;
                    break;
                case PenType.Wave:
                    WinBoardPara.PenType = penType;
                    WinBoardPara.PenWareColor = color;
                    WinBoardPara.PenWareThickness = thickness;
                    break;
                case PenType.Light:
                    WinBoardPara.PenType = penType;
                    WinBoardPara.PenLightColor = color;
                    WinBoardPara.PenLightThickness = thickness;
                    break;
                case PenType.Texture:
                    WinBoardPara.PenType = penType;
                    WinBoardPara.PenTextureThickness = thickness;
                    WinBoardPara.PenTexturePath = imgpath;
                    break;
                case PenType.Img:
                    WinBoardPara.PenType = penType;
                    WinBoardPara.PenImgThickness = thickness;
                    WinBoardPara.PenImgPath = imgpath;
                    break;
            }
            // The pre-render canvas is shown and its touch handling reinitialized after the
            // settings are stored, so the next stroke picks them up.
            this.WriteBoard.PreRenderCanvas.SetVisibility(Visibility.Visible);
            this.WriteBoard.PreRenderCanvas.InitTouch();
        }

        /// <summary>
        /// 初始化毛笔颜色
        /// </summary>
        /// <param name="color"></param>
        private void SetBrushColor(System.Windows.Media.Color color)
        {
            // Builds a recolored brush tip. The embedded brush PNG is decoded and its pixels are
            // copied into a 32 by 32 buffer of four bytes per pixel (4096 bytes, stride 128), with
            // bytes treated as blue, green, red, alpha. The result is re-encoded as PNG and stored
            // both as bytes and as a frozen BitmapImage in the shared parameters.
            BitmapImage image = new BitmapImage();

            image.BeginInit();
            image.StreamSource = new MemoryStream(Cynebex.Drawing.Properties.Resources.brushpng);
            image.EndInit();
            image.Freeze();
            byte[] PixelBuffer = new byte[32 * 32 * 4];
            image.CopyPixels(PixelBuffer, 32 * 4, 0);

            // The loop stops at byte 3072, which is 768 pixels, or the first 24 rows of 32. Pixels
            // with alpha 0 keep their color bytes, and the alpha byte is never changed.
            for (int i = 0; i < 3072; i += 4)
            {
                if (PixelBuffer[i + 3] != 0)
                {
                    PixelBuffer[i] = color.B;
                    PixelBuffer[i + 1] = color.G;
                    PixelBuffer[i + 2] = color.R;
                }
            }
            WriteableBitmap wtbBmp = new WriteableBitmap(image);
            // WritePixels writes back the same 32 by 24 region the loop covered, with a stride of
            // 32 * 4 = 128 bytes. Rows 24 to 31 of the copy keep their original colors.
            wtbBmp.WritePixels(new Int32Rect(0, 0, 32, 24), PixelBuffer, 32 * 4, 0);
            // SaveImage's output replaces the raw buffer, so PenBrushColor receives encoded PNG
            // bytes, not raw pixels.
            PixelBuffer = SaveImage(wtbBmp);
            image = new BitmapImage();
            image.BeginInit();
            image.StreamSource = new MemoryStream(PixelBuffer);
            image.EndInit();
            image.Freeze();
            WinBoardPara.PenBrushColor = PixelBuffer;
            WinBoardPara.BrushImage = image;
        }
        /// <summary>
        /// Draws the writable bitmap into a RenderTargetBitmap of the same pixel size and DPI. It
        /// then encodes that single frame as PNG and returns the encoded bytes.
        /// </summary>
        private byte[] SaveImage(WriteableBitmap wtbBmp)
        {
            RenderTargetBitmap renderBitmap = new RenderTargetBitmap(
             wtbBmp.PixelWidth,
             wtbBmp.PixelHeight,
             wtbBmp.DpiX,
             wtbBmp.DpiY,
             PixelFormats.Default);
            DrawingVisual dv = new DrawingVisual();
            using (DrawingContext dc = dv.RenderOpen())
            {
                // The image is drawn at its device-independent Width and Height. At 96 DPI these
                // equal the pixel size, so the image fills the render target exactly.
                dc.DrawImage(wtbBmp, new Rect(0, 0, wtbBmp.Width, wtbBmp.Height));
            }
            renderBitmap.Render(dv);

            PngBitmapEncoder png = new PngBitmapEncoder();
            png.Frames.Add(BitmapFrame.Create(renderBitmap));

            using (MemoryStream stream = new MemoryStream())
            {
                png.Save(stream);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// 普通橡皮擦设置
        /// </summary>
        public void NomalEraser(Common.EraserType eraserType, double eraserThickness)
        {
            // Puts the board in eraser mode and shows the pre-render canvas with fresh touch
            // handling. OBJECT and STROKE both map to whole-object erasing and POINT maps to point
            // erasing. Any other value leaves the stored EraserType unchanged, while the thickness
            // is stored in every case.
            WinBoardPara.EditMode = EditMode.Eraser;
            WriteBoard.PreRenderCanvas.SetVisibility(Visibility.Visible);
            this.WriteBoard.PreRenderCanvas.InitTouch();
            switch (eraserType)
            {
                case EraserType.OBJECT:
                    WinBoardPara.EraserType = EraserType.Obj; break;
                case EraserType.POINT:
                    WinBoardPara.EraserType = EraserType.Point; break;
                case EraserType.STROKE:
                    WinBoardPara.EraserType = EraserType.Obj; break;
                default: break;
            }
            WinBoardPara.EraserThickness = eraserThickness;
        }

        /// <summary>
        /// 一键擦除
        /// </summary>
        public void EraserClearAll()
        {
            // Removes every qualifying element from the ink panel and records them as a single
            // delete in the undo history, so one Undo restores them all. EraserType stays All
            // afterwards.
            WinBoardPara.EraserType = EraserType.All;//一键全部擦除
            List<BaseElement> list = new List<BaseElement>();
            // Children are walked from the end, so RemoveAt(i) only shifts items already visited.
            // Example: with children [A, B, C] where B qualifies, i runs 2, 1, 0, and removing
            // index 1 moves C to index 1, which was already checked.
            for (int i = WriteBoard.InkElement.Children.Count - 1; i >= 0; i--)
            {
                // Only children whose immediate base class is BaseElement are removed. A plain
                // BaseElement, or a type that derives from it through an intermediate class, stays
                // on the panel.
                var child = WriteBoard.InkElement.Children[i];
                //如果当前是手写笔
                if (child.GetType().BaseType == typeof(BaseElement))
                {
                    list.Add(child as BaseElement);
                    WriteBoard.InkElement.Children.RemoveAt(i);
                }
            }
            // When nothing qualified, no history entry is added, so clearing an empty board
            // creates no undo step. CommandID takes the current tick count.
            if (list.Count > 0)
            {
                WriteBoard.undoManager.AddHistory(new HistoryDelete(list) { CommandID = DateTime.Now.Ticks });
            }

            // A full garbage collection runs after the removal. The removed elements are still
            // referenced by the history entry.
            GC.Collect();
        }

        #endregion

        #region 版本切换
        /// <summary>
        /// 撤销接口
        /// </summary>
        public void Undo()
        {
            // DoEvents first lets the dispatcher run queued work above Background priority, such
            // as pending input and rendering, before the history changes. Exceptions from the undo
            // manager propagate to the caller.
            RalnebexInkCanvas.DoEvents();
            try
            {
                this.WriteBoard.undoManager.Undo();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 重做接口
        /// </summary>
        public void Redo()
        {
            // Flushes queued dispatcher work the same way as Undo before stepping forward in the
            // history.
            RalnebexInkCanvas.DoEvents();
            try
            {
                this.WriteBoard.undoManager.Redo();
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region 版本切换

        /// <summary>
        /// SetSerialNumber, GetSerialNumber and Index all read or write the same undo manager
        /// position. No range check happens in this class.
        /// </summary>
        public void SetSerialNumber(int Index)
        {
            WriteBoard.undoManager.Index = Index;
        }

        public int GetSerialNumber()
        {
            return WriteBoard.undoManager.Index;
        }

        public int Index
        {
            get { return WriteBoard.undoManager.Index; }
            set { WriteBoard.undoManager.Index = value; }
        }
        #endregion

        #region 外链工具
        /// <summary>
        /// Lets the user pick a shortcut file, records it in the configured link list with an icon
        /// saved under the application's Img folder, then opens it through Explorer. A path already
        /// in the list is opened at once and not added again, so this method adds no duplicate
        /// paths.
        /// </summary>
        private void BtnAddLink_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog;
            openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.CheckFileExists = true;
            // The filter lists only files with the .lnk extension, under the label (*.*).
            openFileDialog.Filter = "(*.*)|*.Lnk;";
            var result = openFileDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK || result == System.Windows.Forms.DialogResult.Yes)
            {
                string Url = openFileDialog.FileName;
                // A freshly loaded configuration may have no link list, so the list is created on
                // first use.
                if (AppConfigHelper.curCfg.LnkList == null)
                    AppConfigHelper.curCfg.LnkList = new List<LnkClass>();

                foreach (var item in AppConfigHelper.curCfg.LnkList)
                {
                    if (item.Path == Url)
                    {
                        Process.Start("Explorer.exe", "\"" + Url + "\"");
                        return;
                    }
                }
                // The display name is the file name with its extension text removed. For example,
                // "Notes.lnk" gives "Notes", and the icon file becomes "Notes.png".
                string lnkname = new FileInfo(Url).Name;
                lnkname = lnkname.Replace(new FileInfo(Url).Extension, "");

                try
                {
                    // The Windows Script Host shell object opens the shortcut so its target path
                    // can be read, and the target's first large icon is saved under the .png name
                    // in the Img folder of the base directory. If that folder is missing, Save
                    // throws and the catch branch runs.
                    WshShell l_WshSHell = new WshShell();

                    IWshShortcut l_IWshSHortcut = (IWshShortcut)l_WshSHell.CreateShortcut(Url);

                    string Path = l_IWshSHortcut.TargetPath;
                    System.Drawing.Icon icon = GetIconByFileName(Path, true);

                    LnkClass link = new LnkClass() { Icon = lnkname + ".png", Path = Url, Name = lnkname };

                    icon.ToBitmap().Save(AppDomain.CurrentDomain.BaseDirectory + "Img\\" + link.Icon);
                    AppConfigHelper.curCfg.LnkList.Add(link);
                    AppConfigHelper.SaveCfg();
                }
                catch (Exception err)
                {
                    // When reading the shortcut or saving its icon fails, the link is still added
                    // with the same name and icon file name. GetUrlIcon then tries to download a
                    // site icon for it. Any failure there is ignored, so the entry can refer to an
                    // icon file that was never written.
                    Debug.Print(err.Message);
                    LnkClass link = new LnkClass() { Icon = lnkname + ".png", Path = Url, Name = lnkname };

                    try
                    {
                        GetUrlIcon(Url, lnkname);
                    }
                    catch (Exception)
                    {
                    }

                    AppConfigHelper.curCfg.LnkList.Add(link);
                    AppConfigHelper.SaveCfg();
                }
                // Both branches end here, opening the chosen file through Explorer. The path is
                // wrapped in quotes so spaces in it survive.
                System.Diagnostics.Process.Start("Explorer.exe", "\"" + Url + "\"");
            }
        }

        /// <summary>
        /// 获取URL网址的图标
        /// </summary>
        /// <param name="address">URL网址</param>
        /// <param name="name">显示名称</param>
        public static void GetUrlIcon(string address, string name)
        {
            //定义Icon地址
            string url = string.Empty;

            // Reads the fifth line of the file and drops its first four characters and its last
            // character. The rest is treated as a web address, and the request goes to its host
            // with /favicon.ico appended. For a 12-character line, the 7 characters from index 4
            // are kept. A file with fewer than five lines leaves address null, and Substring then
            // throws to the caller.
            using (FileStream fs = new FileStream(address, FileMode.Open))
            {
                StreamReader reader = new StreamReader(fs);
                address = reader.ReadLine();
                address = reader.ReadLine();
                address = reader.ReadLine();
                address = reader.ReadLine();
                address = reader.ReadLine();
                address = address.Substring(4, address.Length - 5);
            }
            url = string.Empty;
            // The address is split at its last dot. For text ending in host.tld/page, domain is
            // "host" and suffix is ".tld/page". Text with no dot makes LastIndexOf return -1, and
            // Substring throws.
            int i = address.LastIndexOf(".");
            string domain = address.Substring(0, i);
            if (!domain.StartsWith("https://") &&
                !domain.StartsWith("http://"))
            {
                domain = new StringBuilder("https://").Append(domain).ToString();
            }
            string suffix = address.Substring(i);
            // Only the part of the suffix before its first slash is kept, so ".tld/page" becomes
            // ".tld", and the request always asks for /favicon.ico at the host root.
            if (suffix.Contains("/"))
            {
                int j = suffix.IndexOf("/");
                suffix = suffix.Substring(0, j);
            }

            url = new StringBuilder(domain).Append(suffix).Append("/favicon.ico").ToString();

            System.Net.WebRequest imgrequest = System.Net.WebRequest.Create(new Uri(url));
            // The request waits up to 20000 milliseconds (20 seconds). GetResponse throws on
            // timeout or on an error status, and the exception reaches the caller.
            imgrequest.Timeout = 20000;
            imgrequest.Method = "GET";
            System.Net.WebResponse imgResponse = imgrequest.GetResponse();

            using (System.IO.Stream stream = imgResponse.GetResponseStream())
            {
                // The response bytes are copied unchanged in 1024-byte chunks until Read returns
                // 0. FileMode.Create replaces any existing icon file with the same name.
                byte[] bytes = new byte[1024];
                int size = 0;
                using (FileStream newFile = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "Img\\" + name + ".png", FileMode.Create))
                {
                    while ((size = stream.Read(bytes, 0, bytes.Length)) > 0)
                    {
                        newFile.Write(bytes, 0, size);
                    }
                }
            }
            imgResponse.Close();


        }

        /// <summary>
        /// 获取文件的图标
        /// </summary>
        /// <param name="fileName">文件路径</param>
        /// <param name="isLarge">是否取大图标</param>
        public static System.Drawing.Icon GetIconByFileName(string fileName, bool isLarge = true)
        {
            // ExtractIconEx is asked for one icon, at index 0 of the file, and fills one-element
            // arrays with its large and small handles. The handle selected by isLarge is wrapped
            // with Icon.FromHandle.
            int[] largeIcons = new int[1];
            int[] smallIcons = new int[1];
            global::Cynebex.Drawing.Common.Utility.NativeMethods.ExtractIconEx(fileName, 0, largeIcons, smallIcons, 1);
            IntPtr hIcon = new IntPtr(isLarge ? largeIcons[0] : smallIcons[0]);
            return System.Drawing.Icon.FromHandle(hIcon);
        }
        #endregion

        #region 扩展工具
        /// <summary>
        /// 文字识别
        /// </summary>
        public void TextRecongnize()
        {
            // Opens the handwriting recognition overlay at the control's current size, spanning
            // three rows of GridMain; Exit removes it. The first recognized text goes at the
            // configured default left and top, and each later one directly to the right of the
            // previous one at the same top. Example: a previous element at MoveX 50 with Width 120
            // places the next one at x 170, each starting in a 100 by 100 rect.
            CharacterRecognition charec = new CharacterRecognition() { Width = this.ActualWidth, Height = this.ActualHeight };
            GridMain.Children.Add(charec);
            charec.SetValue(Grid.RowSpanProperty, 3);
            charec.btnExit.Click += (ss, ee) => { GridMain.Children.Remove(charec); };

            // The last added text element is captured per overlay, so a new call to TextRecongnize
            // starts again at the default position.
            var LastTextElemnt = null as TextElement;
            charec.AddTxtHandler += (ss, ee) =>
            {
                string txt = (ee as CharacterRecognition.TxtEventArgs).Txt;

                if (LastTextElemnt == null)
                {
                    LastTextElemnt = WriteBoard.AddText(new Rect(AppConfigHelper.curCfg.DefultTextLeft, AppConfigHelper.curCfg.DefultTextTop, 100, 100), txt);
                }
                else
                {
                    LastTextElemnt = WriteBoard.AddText(new Rect(LastTextElemnt.MoveX + LastTextElemnt.Width, LastTextElemnt.MoveY, 100, 100), txt);
                }
            };

        }

        /// <summary>
        /// Opens the shape recognition overlay; Exit removes it and then runs the optional
        /// callback. A circle or ellipse becomes an ellipse, and a square or rectangle becomes a
        /// rectangle, each filling the bounds of all drawn strokes. Any other result becomes a
        /// custom shape through the corner points of the first stroke only. The overlay's strokes
        /// are cleared after every recognition, so each attempt starts from an empty ink area.
        /// </summary>
        public void GhapicalRecongnize(Action callback)
        {
            GhapicalRecongnition conText = new Controls.UserControls.GhapicalRecongnition() { Width = this.ActualWidth, Height = this.ActualHeight };
            GridMain.Children.Add(conText);
            conText.SetValue(Grid.RowSpanProperty, 3);
            conText.btnExit.Click += (ss, ee) => { GridMain.Children.Remove(conText); callback?.Invoke(); };

            conText.RecognizeCompletedHandler += (ss, ee) =>
            {
                string GraphicalStr = conText.RecognizeGraphicalStr;
                Rect boud = conText.mInk.Strokes.GetBounds();
                if (GraphicalStr == "Circle" || GraphicalStr == "Ellipse")
                {
                    WriteBoard.AddEllipse(boud);
                }
                else if (GraphicalStr == "Square" || GraphicalStr == "Rectangle")
                {
                    WriteBoard.AddRectTangle(boud);
                }
                else
                {
                    if (conText.mInk.Strokes.Count > 0)
                    {
                        System.Windows.Input.StylusPointCollection StrokesPoints = conText.mInk.Strokes[0].StylusPoints;
                        PointCollection Points = new PointCollection();

                        List<System.Windows.Point> cornerpoints = GetCornerPoints(StrokesPoints);

                        // Each corner point is copied into a new Point before the list goes to
                        // AddCustomGraphical.
                        List<System.Windows.Point> AdjPoints = new List<System.Windows.Point>();
                        foreach (System.Windows.Point ccpp in cornerpoints)
                        {
                            System.Windows.Point pp = new System.Windows.Point() { X = ccpp.X, Y = ccpp.Y };
                            AdjPoints.Add(pp);
                        }
                        WriteBoard.AddCustomGraphical(boud, AdjPoints);
                    }
                }
                conText.mInk.Strokes.Clear();
            };
        }

        /// <summary>
        /// Finds corners by comparing the straight distance from the last corner to point i+2 with
        /// the sum of two-step chords walked since that corner. A ratio below 0.97 means the path
        /// has bent, and point i is recorded. Example with points (0,0),(1,0),(2,0),(2,1),(2,2): at
        /// i=0 both values are 2, ratio 1, so i moves to 2. At i=2 the chord sum is 4 and the
        /// distance from (0,0) to (2,2) is about 2.83, ratio 0.71, so (2,0) is recorded.
        /// </summary>
        private List<System.Windows.Point> GetCornerPoints(System.Windows.Input.StylusPointCollection strokesPoints)
        {
            List<System.Windows.Point> MyPoint = new List<System.Windows.Point>();

            //此处存储全部的Point：X,Y坐标
            double[] cornerPointList_X = new double[strokesPoints.Count];
            // With zero stylus points, the reads at index 0 below throw to the caller.
            double[] cornerPointList_Y = new double[strokesPoints.Count];
            //所有点的XY坐标
            for (int i = 0; i < strokesPoints.Count; i++)
            {
                cornerPointList_X[i] = strokesPoints.ElementAt(i).X;
                cornerPointList_Y[i] = strokesPoints.ElementAt(i).Y;
            }

            System.Windows.Point tempPoint = new System.Windows.Point(cornerPointList_X[0], cornerPointList_Y[0]);
            MyPoint.Add(tempPoint);
            tempPoint = new System.Windows.Point(cornerPointList_X[strokesPoints.Count - 1], cornerPointList_Y[strokesPoints.Count - 1]);

            //中段部分
            double f, g;
            // dblChordLenValue is the running chord sum since the last corner, and i_lastBeet is
            // that corner's index. Both reset when a corner is recorded.
            double dblChordLenValue = 0;
            int i_lastBeet = 0;//最后一次拐点位置，用于计算长度，及之后的中段
            try
            {
                for (int i = 0; i < strokesPoints.Count - 2;)
                {
                    //累加当前段的弦长
                    dblChordLenValue = dblChordLenValue + Math.Sqrt((cornerPointList_X[i + 2] - cornerPointList_X[i]) * (cornerPointList_X[i + 2] - cornerPointList_X[i]) + (cornerPointList_Y[i + 2] - cornerPointList_Y[i]) * (cornerPointList_Y[i + 2] - cornerPointList_Y[i]));
                    //中段Z的长度
                    f = Math.Sqrt((cornerPointList_X[i + 2] - cornerPointList_X[i_lastBeet]) * (cornerPointList_X[i + 2] - cornerPointList_X[i_lastBeet]) + (cornerPointList_Y[i + 2] - cornerPointList_Y[i_lastBeet]) * (cornerPointList_Y[i + 2] - cornerPointList_Y[i_lastBeet]));
                    // A straight run keeps the ratio near 1, and the further the stroke bends away
                    // from a straight line, the lower the ratio falls.
                    double result = f / dblChordLenValue;
                    //折线比
                    if (result < 0.97)
                    {
                        g = i + 2;//当前User计数器
                        dblChordLenValue = 0;//弦长，均要清零，为下一次开始
                        // After a corner, i advances by one; otherwise it advances by two, so
                        // straight runs are sampled at every second point.
                        i_lastBeet = i;
                        tempPoint = new System.Windows.Point(cornerPointList_X[i], cornerPointList_Y[i]);
                        MyPoint.Add(tempPoint);
                    }
                    else
                    {
                        //下一个
                        i++;
                    }
                    //当期那遍历索引
                    i++;
                }
            }
            catch
            {

            }
            MyPoint.Add(tempPoint);
            return MyPoint;
        }

        #region 白板漫游
        /// <summary>
        /// 白板漫游
        /// </summary>
        [Custom("InkBoardRoam", "漫游")]
        public void InkBoardRoam(bool IsSelected = true)
        {
            // With IsSelected true, the roam popup opens with a live preview of the ink panel and
            // a border marking the visible area. With false, the board switches to roam mode with
            // hit testing on and the pre-render canvas hidden.
            if (IsSelected)
            {
                PopupRoam.IsOpen = true;

                roamctrl.PreviewVisualImg.Visual = InkElement;

                // The preview is 386 by 220, and the board's offset is scaled into it separately
                // on each axis. Example: a panel 3860 wide gives ScaleX 0.1, so a board Left of
                // -1000 puts the border 100 from the preview's left edge.
                double preWidth = 386;
                double preHight = 220;

                double ScaleX = preWidth / WriteBoard.InkElement.ActualWidth;
                double ScaleY = preHight / WriteBoard.InkElement.ActualHeight;

                double left = -WriteBoard.Left;
                double top = -WriteBoard.Top;

                left *= ScaleX;
                top *= ScaleY;
                // A panel with zero actual size makes the scale infinite and the margin NaN or
                // infinite. Margin rejects such values with an exception, and the border then
                // falls back to the top-left corner.
                try
                {
                    roamctrl.PreviewVisualBorder.Margin = new Thickness(left, top, 0, 0);
                }
                catch (Exception)
                {
                    roamctrl.PreviewVisualBorder.Margin = new Thickness(0, 0, 0, 0);
                }

            }
            else
            {
                WriteBoard.IsHitTestVisible = true;
                WinBoardPara.EditMode = EditMode.Roam;
                this.WriteBoard.PreRenderCanvas.SetVisibility(Visibility.Collapsed);
            }

        }

        private void PopupRoam_Closed(object sender, EventArgs e)
        {
            // Drops the preview's reference to the ink panel while the popup is closed.
            roamctrl.PreviewVisualImg.Visual = null;
        }
        #endregion

        #region 板中板
        //板中板窗体
        private static WinChildBord winChildBord { get; set; }
        /// <summary>
        /// 板中板打开
        /// </summary>
        [Custom("SonBoard", "板中板")]
        public void SonBoard()
        {
            // The child board window is static, so every instance shares one. A new window is made
            // when none exists or the last one is not loaded, which covers a closed window, since
            // WPF cannot show a closed window again. The window is owned by this control's window,
            // kept on top and opened maximized.
            if (winChildBord == null||winChildBord.IsLoaded==false)
            {
                Window parentWindow = Window.GetWindow(this);
                winChildBord = new WinChildBord() { Owner = parentWindow, Topmost = true, WindowState = WindowState.Maximized };
            }
            winChildBord.Show();
        }

        #endregion

        #region 截屏
        /// <summary>
        /// 截屏，返回保存的图片路径
        /// </summary>
        [Custom("Screenshot", "截屏")]
        public string Screenshot()
        {
            // The capture window is modal, so ShowDialog returns only after it closes. path is
            // filled in only when the add button was clicked; otherwise the method returns an
            // empty string.
            string path = "";
            WinCopyScreen wcs = new WinCopyScreen(false, 0.0);
            wcs.BtnAdd.Click += (ss, ee) =>
            {
                wcs.SavePic();
                double Wi = wcs.border.ActualWidth;
                double Ho = wcs.border.ActualWidth;
                wcs.Close();
                path = wcs.PicPath;
            };
            wcs.ShowDialog();
            
            return path;
        }
        #endregion

        #region 三角板、直尺、量角器、圆规组合工具
        /// <summary>
        /// 等腰三角形
        /// </summary>
        [Custom("TriRuler", "等腰三角板")]
        public void TriRuler()
        {
            // Each built-in tool method creates the tool and turns on math-tool mode with
            // MathEvent(true). It adds the tool to this control's parent, which must be a Grid,
            // and places it top-left aligned at an offset from the control's center. Exit is wired
            // to RemoveSelf, and the Z-order refresh raises the tool above the other children of
            // GridMain. For a control 1000 by 600, the triangle's margin is 400 left and 270 top.
            ControlTool TriangleTool = new ControlTool(Common.ToolType.TriRuler)
            {
                ToolWidth = 300
            };
            WriteBoard.MathEvent(true);
            (Parent as Grid).Children.Add(TriangleTool);
            TriangleTool.HorizontalAlignment = HorizontalAlignment.Left;
            TriangleTool.VerticalAlignment = VerticalAlignment.Top;
            TriangleTool.Margin = new Thickness(ActualWidth / 2 - 100, ActualHeight / 2 - 30, 0, 0);
            TriangleTool.BtnExit.Click += RemoveSelf;

            ToolPanelRefreshZindex(TriangleTool);
        }
        [Custom("RightTriRuler", "等腰三角板")]
        public void RightTriRuler()
        {
            // Follows the TriRuler steps, but with the TriRuler2 tool type.
            ControlTool TriangleTool2 = new ControlTool(Common.ToolType.TriRuler2)
            {
                ToolWidth = 300
            };
            WriteBoard.MathEvent(true);
            (Parent as Grid).Children.Add(TriangleTool2);
            TriangleTool2.HorizontalAlignment = HorizontalAlignment.Left;
            TriangleTool2.VerticalAlignment = VerticalAlignment.Top;
            TriangleTool2.Margin = new Thickness(ActualWidth / 2 - 100, ActualHeight / 2 - 30, 0, 0);
            TriangleTool2.BtnExit.Click += RemoveSelf;

            ToolPanelRefreshZindex(TriangleTool2);

        }
        [Custom("Ruler", "直尺")]
        public void Ruler()
        {
            // Differs from the triangles only by the StrangeRuler type and a fixed height of 105.
            ControlTool SrangeRuler = new ControlTool(Common.ToolType.StrangeRuler)
            {
                Height = 105
            };
            SrangeRuler.ToolWidth = 300;
            WriteBoard.MathEvent(true);
            (Parent as Grid).Children.Add(SrangeRuler);
            SrangeRuler.HorizontalAlignment = HorizontalAlignment.Left;
            SrangeRuler.VerticalAlignment = VerticalAlignment.Top;
            SrangeRuler.Margin = new Thickness(ActualWidth / 2 - 100, ActualHeight / 2 - 30, 0, 0);
            SrangeRuler.BtnExit.Click += RemoveSelf;

            ToolPanelRefreshZindex(SrangeRuler);
        }
        [Custom("Protractor", "量角器")]
        public void Protractor()
        {
            // The protractor is 600 by 330 and is offset 300 left and 150 up from the control's
            // center.
            Controls.SubjectTools.Protractor Protractor = new Controls.SubjectTools.Protractor()
            {
                Height = 330,
                Width = 600
            };
            WriteBoard.MathEvent(true);
            (Parent as Grid).Children.Add(Protractor);
            Protractor.HorizontalAlignment = HorizontalAlignment.Left;
            Protractor.VerticalAlignment = VerticalAlignment.Top;
            Protractor.Margin = new Thickness(ActualWidth / 2 - 300, ActualHeight / 2 - 150, 0, 0);
            Protractor.btnExit.Click += RemoveSelf;

            ToolPanelRefreshZindex(Protractor);
        }
        [Custom("Compasses", "圆规")]
        public void Compasses()
        {
            // The compass is 548 by 360 and offset by exactly half its size, 274 and 180, so it is
            // centered on the control.
            Controls.SubjectTools.Compasses Compasses = new Controls.SubjectTools.Compasses()
            {
                Width = 548,
                Height = 360
            };
            WriteBoard.MathEvent(true);
            (Parent as Grid).Children.Add(Compasses);
            Compasses.HorizontalAlignment = HorizontalAlignment.Left;
            Compasses.VerticalAlignment = VerticalAlignment.Top;
            Compasses.Margin = new Thickness(ActualWidth / 2 - 274, ActualHeight / 2 - 180, 0, 0);
            Compasses.BtnExit.Click += RemoveSelf;

            ToolPanelRefreshZindex(Compasses);
        }
        #endregion

        #region 分开组合式的工具，即工具放在父容器内


        /// <summary>
        /// The Get methods build the same tools without touching the parent or math mode. Each tool
        /// goes into a new RuleContainer bound to WriteBoard, and the container is returned for the
        /// caller to place; Exit removes the container through RemoveRuleContainer. Margins use
        /// this control's size at call time, so calling before layout, when ActualWidth and
        /// ActualHeight are 0, gives negative margins such as -100 and -30.
        /// </summary>
        public FrameworkElement GetRuler()
        {
            ControlTool SrangeRuler = new ControlTool(Common.ToolType.StrangeRuler)
            {
                Height = 105
            };
            SrangeRuler.ToolWidth = 300;
            SrangeRuler.HorizontalAlignment = HorizontalAlignment.Left;
            SrangeRuler.VerticalAlignment = VerticalAlignment.Top;
            SrangeRuler.Margin = new Thickness(ActualWidth / 2 - 100, ActualHeight / 2 - 30, 0, 0);
            var container=new RuleContainer(WriteBoard);
            container.RootGrid.Children.Add(SrangeRuler);
            SrangeRuler.BtnExit.Click +=(s,e)=> RemoveRuleContainer(container);
            return container;
        }

        public FrameworkElement GetRightTriRuler()
        {
            ControlTool TriangleTool2 = new ControlTool(Common.ToolType.TriRuler2)
            {
                ToolWidth = 300
            };
            TriangleTool2.HorizontalAlignment = HorizontalAlignment.Left;
            TriangleTool2.VerticalAlignment = VerticalAlignment.Top;
            TriangleTool2.Margin = new Thickness(ActualWidth / 2 - 100, ActualHeight / 2 - 30, 0, 0);

            var container = new RuleContainer(WriteBoard);
            container.RootGrid.Children.Add(TriangleTool2);
            TriangleTool2.BtnExit.Click += (s, e) => RemoveRuleContainer(container);
            return container;
        }

        public FrameworkElement GetTriRuler()
        {
            ControlTool TriangleTool = new ControlTool(Common.ToolType.TriRuler)
            {
                ToolWidth = 300
            };
            TriangleTool.HorizontalAlignment = HorizontalAlignment.Left;
            TriangleTool.VerticalAlignment = VerticalAlignment.Top;
            TriangleTool.Margin = new Thickness(ActualWidth / 2 - 100, ActualHeight / 2 - 30, 0, 0);

            var container = new RuleContainer(WriteBoard);
            container.RootGrid.Children.Add(TriangleTool);
            TriangleTool.BtnExit.Click += (s, e) => RemoveRuleContainer(container);
            return container;
        }

        public FrameworkElement GetProtractor()
        {
            Controls.SubjectTools.Protractor Protractor = new Controls.SubjectTools.Protractor()
            {
                Height = 330,
                Width = 600
            };
            Protractor.HorizontalAlignment = HorizontalAlignment.Left;
            Protractor.VerticalAlignment = VerticalAlignment.Top;
            Protractor.Margin = new Thickness(ActualWidth / 2 - 300, ActualHeight / 2 - 150, 0, 0);

            var container = new RuleContainer(WriteBoard);
            container.RootGrid.Children.Add(Protractor);
            Protractor.btnExit.Click += (s, e) => RemoveRuleContainer(container);

            Protractor.btnAdd.Click += (s, e) =>
            {
                // The pivot (300, 300) is the horizontal middle of the 600-wide protractor, and
                // the red and blue markers are rotated about it by the current angle. Each point
                // is shifted by the protractor's margin minus the board's Left and Top, then
                // translated from the container grid into ink panel coordinates. AddAngle receives
                // the pivot as its middle argument.
                var Point = new System.Windows.Point(Protractor.Margin.Left + (double)300 - WriteBoard.Left, Protractor.Margin.Top + (double)300 - WriteBoard.Top);
                var Point2 = MyMath.PointRotate(new System.Windows.Point(300, 300), Protractor.RedPoint, Protractor.RotateAngle);
                var Point3 = MyMath.PointRotate(new System.Windows.Point(300, 300), Protractor.BluePoint, Protractor.RotateAngle);
                Point2.X = Point2.X + Protractor.Margin.Left - WriteBoard.Left;
                Point2.Y = Point2.Y + Protractor.Margin.Top - WriteBoard.Top;
                Point3.X = Point3.X + Protractor.Margin.Left - WriteBoard.Left;
                Point3.Y = Point3.Y + Protractor.Margin.Top - WriteBoard.Top;

                Point2 = container.RootGrid.TranslatePoint(Point2, InkElement);
                Point = container.RootGrid.TranslatePoint(Point, InkElement);
                Point3 = container.RootGrid.TranslatePoint(Point3, InkElement);
                WriteBoard.AddAngle(Point2, Point, Point3);
            };
            return container;
        }

        /// <summary>
        /// Unlike the Get methods, this adds its container to this control's parent Grid itself and
        /// returns nothing.
        /// </summary>
        public void Compasses2()
        {
            Controls.SubjectTools.Compasses Compasses = new Controls.SubjectTools.Compasses()
            {
                Width = 548,
                Height = 360
            };
            Compasses.HorizontalAlignment = HorizontalAlignment.Left;
            Compasses.VerticalAlignment = VerticalAlignment.Top;
            Compasses.Margin = new Thickness(ActualWidth / 2 - 274, ActualHeight / 2 - 180, 0, 0);

            var container = new RuleContainer(WriteBoard);
            container.RootGrid.Children.Add(Compasses);
            Compasses.BtnExit.Click += (s, e) => RemoveRuleContainer(container);
            (Parent as Grid).Children.Add(container);
        }
        #endregion


        #region 规则类控件方法
        /// <summary>
        /// Raised only after a rule container has actually left a panel. The event is static, so
        /// handlers hear removals from every instance.
        /// </summary>
        public static event Action OnRemoveRuleContainer;
        /// <summary>
        /// 移除规则类容器的方法
        /// </summary>
        void RemoveRuleContainer(RuleContainer container)
        {
            // A container that is not inside a Panel is left in place, and the event is not
            // raised.
            var parentGrid = container.Parent as Panel;
            if (parentGrid != null)
            {
                parentGrid.Children.Remove(container);
                OnRemoveRuleContainer?.Invoke();
            }
        }
        #endregion
        #region 旧版规则控件的方法
        private void RemoveSelf(object sender, RoutedEventArgs e)
        {
            // Math-tool mode ends only when the parent grid holds exactly two children; any other
            // count leaves it unchanged.
            if ((Parent as Grid).Children.Count == 2)
            {
                WriteBoard.MathEvent(false);
            }
        }
        /// <summary>
        /// 刷新数学工具的ZINdex
        /// </summary>
        void ToolPanelRefreshZindex(UserControl obj)
        {
            // Gives obj a Z index of 1000 and each other child of GridMain a Z index of 1.
            // Children whose exact type is Grid, RenderCanvas or Canvas are skipped and keep their
            // layering. Subclasses of those types are not skipped, because the test compares exact
            // types.
            foreach (var item in GridMain.Children)
            {
                //组合工具不能被刷新
                if (item.GetType() == typeof(Grid)) continue;
                if (item.GetType() == typeof(RenderCanvas) || item.GetType() == typeof(Canvas)) continue;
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
        #endregion

        #endregion

        public void ResetState()
        {
            try
            {
                // Clears the pre-render canvas. Any exception is printed to debug output and
                // ignored.
                Debug.Print("失去焦点");
                this.WriteBoard.PreRenderCanvas.Clear();
            }
            catch (Exception e)
            {
                Debug.Print(e.Message);
            }
        }

        // Exits the dispatcher frame.
        private static object ExitFrame(object state)
        {
            // Setting Continue to false makes Dispatcher.PushFrame in DoEvents return.
            DispatcherFrame frame = state as DispatcherFrame;
            frame.Continue = false;
            return null;
        }
        /// <summary>
        /// Pushes a nested dispatcher frame and queues ExitFrame at Background priority, so queued
        /// operations of higher priority run before the frame ends. If the exit operation has not
        /// completed when the frame ends, it is aborted, so it cannot end a later frame.
        /// </summary>
        public static void DoEvents()
        {
            var frame = new DispatcherFrame();
            var exitOperation = Dispatcher.CurrentDispatcher.BeginInvoke(
                DispatcherPriority.Background, exitFrameCallback, frame);
            Dispatcher.PushFrame(frame);
            if (exitOperation.Status != DispatcherOperationStatus.Completed)
            {
                exitOperation.Abort();
            }
        }
        /// <summary>
        /// Holds the delegate in a static field, so every DoEvents call reuses it.
        /// </summary>
        private static DispatcherOperationCallback exitFrameCallback = ExitFrame;
        /// <summary>
        /// 上一个课件目录列表
        /// </summary>
        public List<string> CourseFileList = new List<string>();


        private static readonly object lockobj = new object();
        private static micautLib.MathInputControl _mipControl;
        private void AddFomuleAtCentre(String ss)
        {
            // Places the formula at the center of this control, taken from ActualWidth and
            // ActualHeight at call time.
            this.WriteBoard.AddFomule(ss, this.ActualWidth / 2, this.ActualHeight / 2);
        }
    }
}
