/*
 * A WPF user control that hosts the drawing board WriteBoard and exposes the operations a host
 * calls on it: pen, eraser and select modes, undo and redo, clearing, shape and handwriting
 * recognition, a roaming preview, screen capture, geometry tools and shortcut links. The static
 * constructor runs InitResources once. That loads logging and configuration, merges the theme,
 * language and colour dictionaries into Application.Current, and then seeds default pen settings.
 * The mode and pen methods write into the shared static WinBoardPara and show or hide
 * WriteBoard.PreRenderCanvas, so the setting in force is whichever call ran last. Geometry tools
 * come in two forms: methods that add the tool to this control's parent Grid, and Get methods that
 * wrap it in a RuleContainer for the caller to place.
 */
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.Utility;
using Cynebex.Drawing.Controls.CustomControls;
using Cynebex.Drawing.Controls.PaintControls.PenVisual;
using Cynebex.Drawing.Controls.SubjectTools;
using Cynebex.Drawing.Controls.UserControls;
using Cynebex.Drawing.Properties;
using IWshRuntimeLibrary;
using Microsoft.Win32;
using mmltex;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Permissions;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using WinForm = System.Windows.Forms;
namespace Cynebex.Drawing
{
    /// <summary>
    /// RalnebexInkCanvas.xaml 的交互逻辑
    /// </summary>
    public partial class RalnebexInkCanvas : UserControl
    {
        /// <summary>
        /// Always returns the shared transparent brush; it does not change with any state.
        /// </summary>
        public Brush BordBG { get { return Brushes.Transparent; } }

        /// <summary>
        /// Only the change callback uses this property: every new value is pushed straight into
        /// WriteBoard.InkElement, so the board draws into whatever Panel the host binds here.
        /// </summary>
        private static readonly DependencyProperty InkElementProperty = DependencyProperty.Register("InkElement", typeof(Panel), typeof(RalnebexInkCanvas),
                new PropertyMetadata(new PropertyChangedCallback(InkElementChangedCallBack))); 

        /// <summary>
        /// WPF calls this only when the value actually changes, so setting the same Panel twice
        /// does not reassign WriteBoard.InkElement. A null value is passed on as null.
        /// </summary>
        private static void InkElementChangedCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is RalnebexInkCanvas control)
            {
                control.WriteBoard.InkElement = (Panel)e.NewValue;
            }
        }
        public Panel InkElement
        {
            get { return (Panel)this.GetValue(InkElementProperty); }
            set { this.SetValue(InkElementProperty, value); }
        }


        /// <summary>
        /// A plain dependency property with no metadata or callback; nothing in this control reads
        /// it.
        /// </summary>
        public static readonly DependencyProperty PlactargetProperty = DependencyProperty.Register("Plactarget", typeof(UIElement), typeof(RalnebexInkCanvas));
        [Cynebex.Drawing.Common.AttributeClass.Custom("Plactarget", "漫游弹窗显示位置")]
        public UIElement Plactarget
        {
            get { return (UIElement)this.GetValue(PlactargetProperty); }
            set { this.SetValue(PlactargetProperty, value); }
        }

        #region 公共方法

        public static bool AppRun = true;
        public int iCount = 0;
        public static string startPath = string.Empty;
        public static FontFamily RalnebexFontFly { get; set; }

        public List<string> CourseFileList = new List<string>();

        private static object lockobj = new object();

        private static DispatcherOperationCallback exitFrameCallback;

        /// <summary>
        /// 初始化资源
        /// </summary>
        static RalnebexInkCanvas()
        {
            // The static constructor runs once per AppDomain, before the first RalnebexInkCanvas is
            // used. It needs Application.Current, because InitResources merges dictionaries into
            // it.
            InitState = InitResources();
            // The delegate is created once and reused by every DoEvents call, which always passes
            // a fresh DispatcherFrame as its argument.
            exitFrameCallback = new DispatcherOperationCallback(ExitFrame);

            // These defaults are applied after InitResources has run and hold until the first
            // PenSelect call. The graphical colour and thickness mirror the line pen, just as
            // PenSelect does in its Line branch.
            WinBoardPara.PenType = PenType.Line;
            WinBoardPara.PenLineColor = Colors.Red;
            WinBoardPara.PenLineThickness = 2;
            WinBoardPara.GraphicalColor = WinBoardPara.PenLineColor;
            WinBoardPara.GraphicalThickness = WinBoardPara.PenLineThickness;
        }
        private static bool InitState { get; }

        /// <summary>
        /// Setting Continue to false makes Dispatcher.PushFrame in DoEvents return once this
        /// callback has run.
        /// </summary>
        private static object ExitFrame(object state)
        {
            ((DispatcherFrame)state).Continue = false;
            return null;
        }
        /// <summary>
        /// Pumps the calling thread's dispatcher until all queued work above Background priority
        /// has run. The exit callback is queued at Background priority, and the nested frame is
        /// pushed; because the dispatcher handles higher priorities first, input, layout and render
        /// work already queued is processed before the callback ends the frame.
        /// </summary>
        public static void DoEvents()
        {
            DispatcherFrame nestedFrame = new DispatcherFrame();
            DispatcherOperation exitOp = Dispatcher.CurrentDispatcher.BeginInvoke(
                DispatcherPriority.Background, exitFrameCallback, nestedFrame);
            Dispatcher.PushFrame(nestedFrame);
            // If the frame ended some other way and the exit operation is still pending, it is
            // aborted so it cannot later fire against a frame that is gone.
            if (exitOp.Status != DispatcherOperationStatus.Completed)
            {
                exitOp.Abort();
            }
        }

        /// <summary>
        /// 公有构造函数开放给外部C#调用
        /// </summary>
        public RalnebexInkCanvas()
        {
            //创建窗体
            InitializeComponent();
        }

        /// <summary>
        /// 导入资源
        /// </summary>
        private static bool InitResources()
        {
            // Any exception here is written to the console and every later step is skipped, so the
            // dictionaries after the failing step are never merged. The method returns true in
            // every case, so InitState does not tell success from failure.
            try
            {
                //兼容xp
                if (SystemParameters.MenuDropAlignment)
                {
                    // When the system drops menus to the right of their owner, this private
                    // SystemParameters field is forced to false through reflection, so menus and
                    // popups open with the default left alignment. If the field is not found,
                    // GetField returns null, SetValue throws, and the catch below ends
                    // initialisation early.
                    typeof(SystemParameters).GetField("_menuDropAlignment", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
                }

                // Logging is set up before the first WriteLog, and the configuration is loaded
                // before any curCfg value is read below.
                LogHelper.Ini();
                AppConfigHelper.LoadCfg();
                WinBoardPara.DefalutLineEndArrowCount = AppConfigHelper.curCfg.LineEndArrowCount;
                LogHelper.WriteLog(Environment.CommandLine);

                // In teaching mode the configured default line colour is replaced by pure red
                // (255, 0, 0). This happens before any dictionary is merged, so it applies
                // whatever language or theme follows.
                if (AppConfigHelper.Config.IsTeaching)
                {
                    AppConfigHelper.curCfg.DefaultLineColorRed = 255;
                    AppConfigHelper.curCfg.DefaultLineColorGreen = 0;
                    AppConfigHelper.curCfg.DefaultLineColorBlue = 0;
                }

                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/Cynebex.Drawing;component/Themes/Generic.xaml", UriKind.RelativeOrAbsolute) });
                // This must come after Generic.xaml is merged, or FindResource cannot see
                // "ralnebexFml" and throws.
                RalnebexFontFly = Application.Current.FindResource("ralnebexFml") as FontFamily;

                // The language ID is read on every start but used only when the config asks to
                // follow the system or names no language file.
                var lcid = NativeMethods.GetUserDefaultUILanguage();

                // Each branch maps a Windows UI language ID to one dictionary path, and regional
                // variants share a file. For example, Chinese_Taiwan, Chinese_HK and
                // Chinese_Singapore all pick zh-TW.xaml, and every ID without its own case falls
                // to en-US.xaml. The chosen path is written back into curCfg.Language.
                if (AppConfigHelper.curCfg.LanguageWidthSystem || string.IsNullOrEmpty(AppConfigHelper.curCfg.Language))
                {
                    switch ((NativeMethods.LanguageID)lcid)
                    {
                        case NativeMethods.LanguageID.Chinese:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/zh-CN.xaml";
                            break;
                        case NativeMethods.LanguageID.Chinese_Taiwan:
                        case NativeMethods.LanguageID.Chinese_HK:
                        case NativeMethods.LanguageID.Chinese_Singapore:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/zh-TW.xaml";
                            break;
                        case NativeMethods.LanguageID.Arabic:
                        case NativeMethods.LanguageID.Arabic_Iraq:
                        case NativeMethods.LanguageID.Arabic_Egypt:
                        case NativeMethods.LanguageID.Arabic_Libya:
                        case NativeMethods.LanguageID.Arabic_Algeria:
                        case NativeMethods.LanguageID.Arabic_Morocco:
                        case NativeMethods.LanguageID.Arabic_Tunisia:
                        case NativeMethods.LanguageID.Arabic_Oman:
                        case NativeMethods.LanguageID.Arabic_Yemen:
                        case NativeMethods.LanguageID.Arabic_Syria:
                        case NativeMethods.LanguageID.Arabic_Jordan:
                        case NativeMethods.LanguageID.Arabic_Lebanon:
                        case NativeMethods.LanguageID.Arabic_Kuwait:
                        case NativeMethods.LanguageID.Arabic_UAE:
                        case NativeMethods.LanguageID.Arabic_Bahrain:
                        case NativeMethods.LanguageID.Arabic_Qatar:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Arabic.xaml";
                            break;
                        case NativeMethods.LanguageID.Danish:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Danish.xaml";
                            break;
                        case NativeMethods.LanguageID.Dutch:
                        case NativeMethods.LanguageID.Dutch_Belgian:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Dutch.xaml";
                            break;
                        case NativeMethods.LanguageID.English_US:
                        case NativeMethods.LanguageID.English_UK:
                        case NativeMethods.LanguageID.English_Australian:
                        case NativeMethods.LanguageID.English_Canadian:
                        case NativeMethods.LanguageID.English_NewZealand:
                        case NativeMethods.LanguageID.English_Ireland:
                        case NativeMethods.LanguageID.English_SouthAfrica:
                        case NativeMethods.LanguageID.English_Jamaica:
                        case NativeMethods.LanguageID.English_Caribbean:
                        case NativeMethods.LanguageID.English_Belize:
                        case NativeMethods.LanguageID.English_Trinidad:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/en-US.xaml";
                            break;

                        case NativeMethods.LanguageID.German:
                        case NativeMethods.LanguageID.German_Swiss:
                        case NativeMethods.LanguageID.German_Austrian:
                        case NativeMethods.LanguageID.German_Luxembourg:
                        case NativeMethods.LanguageID.German_Liechtenstein:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/German.xaml";
                            break;
                        case NativeMethods.LanguageID.Greek:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Greek.xaml";
                            break;
                        case NativeMethods.LanguageID.Hebrew:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Hebrew.xaml";
                            break;
                        case NativeMethods.LanguageID.Hungarian:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Hungary.xaml";
                            break;
                        case NativeMethods.LanguageID.Indonesian:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Indonesian.xaml";
                            break;
                        case NativeMethods.LanguageID.Italian:
                        case NativeMethods.LanguageID.Italian_Swiss:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Italian.xaml";
                            break;
                        case NativeMethods.LanguageID.Japanese:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Japanese.xaml";
                            break;
                        case NativeMethods.LanguageID.Korean:
                        case NativeMethods.LanguageID.Korean_Johab:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Korean.xaml";
                            break;
                        case NativeMethods.LanguageID.Norwegian_Bokmal:
                        case NativeMethods.LanguageID.Norwegian_Nynorsk:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Norwegian.xaml";
                            break;
                        case NativeMethods.LanguageID.Polish:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Polish.xaml";
                            break;
                        case NativeMethods.LanguageID.Portuguese_Brazilian:
                        case NativeMethods.LanguageID.Portuguese:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Portuguese.xaml";
                            break;
                        case NativeMethods.LanguageID.Russian:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Russian.xaml";
                            break;
                        case NativeMethods.LanguageID.Spanish_TraditionalSort:
                        case NativeMethods.LanguageID.Spanish_Mexican:
                        case NativeMethods.LanguageID.Spanish_ModernSort:
                        case NativeMethods.LanguageID.Spanish_Guatemala:
                        case NativeMethods.LanguageID.Spanish_CostaRica:
                        case NativeMethods.LanguageID.Spanish_Panama:
                        case NativeMethods.LanguageID.Spanish_DominicanRepublic:
                        case NativeMethods.LanguageID.Spanish_Venezuela:
                        case NativeMethods.LanguageID.Spanish_Colombia:
                        case NativeMethods.LanguageID.Spanish_Peru:
                        case NativeMethods.LanguageID.Spanish_Argentina:
                        case NativeMethods.LanguageID.Spanish_Ecuador:
                        case NativeMethods.LanguageID.Spanish_Chile:
                        case NativeMethods.LanguageID.Spanish_Uruguay:
                        case NativeMethods.LanguageID.Spanish_Paraguay:
                        case NativeMethods.LanguageID.Spanish_Bolivia:
                        case NativeMethods.LanguageID.Spanish_El_Salvador:
                        case NativeMethods.LanguageID.Spanish_Honduras:
                        case NativeMethods.LanguageID.Spanish_Nicaragua:
                        case NativeMethods.LanguageID.Spanish_PuertoRico:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Spanish.xaml";
                            break;
                        case NativeMethods.LanguageID.Swedish:
                        case NativeMethods.LanguageID.Swedish_Finland:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Swedish.xaml";
                            break;
                        case NativeMethods.LanguageID.Thai:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Thai.xaml";
                            break;
                        case NativeMethods.LanguageID.Turkish:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Turkish.xaml";
                            break;
                        case NativeMethods.LanguageID.Ukrainian:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/Ukrainian.xaml";
                            break;
                        default:
                            AppConfigHelper.curCfg.Language = "/Resources/Language/en-US.xaml";
                            break;
                    }
                }
                // The language path is appended straight after "component", so a configured value
                // must begin with "/". The dictionary is merged after Generic.xaml, and a later
                // merged dictionary wins when keys clash, so these strings override any with the
                // same key in Generic.xaml.
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/Cynebex.Drawing;component" + AppConfigHelper.curCfg.Language, UriKind.RelativeOrAbsolute) });

                Uri uri = null;
                // ColorType 1 to 5 pick a named colour dictionary. Any other value, including 0 or
                // a negative number, falls back to ColorBlue.xaml. This dictionary is merged last,
                // so its keys take precedence over both earlier ones.
                switch (AppConfigHelper.curCfg.ColorType)
                {
                    case 1:
                        uri = new Uri("pack://application:,,,/Cynebex.Drawing;component/Resources/ColorOrange.xaml", UriKind.RelativeOrAbsolute);
                        break;
                    case 2:
                        uri = new Uri("pack://application:,,,/Cynebex.Drawing;component/Resources/ColorGreen.xaml", UriKind.RelativeOrAbsolute);
                        break;
                    case 3:
                        uri = new Uri("pack://application:,,,/Cynebex.Drawing;component/Resources/ColorCyan.xaml", UriKind.RelativeOrAbsolute);
                        break;
                    case 4:
                        uri = new Uri("pack://application:,,,/Cynebex.Drawing;component/Resources/ColorViolet.xaml", UriKind.RelativeOrAbsolute);
                        break;
                    case 5:
                        uri = new Uri("pack://application:,,,/Cynebex.Drawing;component/Resources/ColorDarkOrange.xaml", UriKind.RelativeOrAbsolute);
                        break;
                    default:
                        uri = new Uri("pack://application:,,,/Cynebex.Drawing;component/Resources/ColorBlue.xaml", UriKind.RelativeOrAbsolute);
                        break;
                }
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = uri });
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            return true;
        }
        #endregion

        #region 外部接口开放
        /// <summary>
        /// 根据控件探测当前窗体dpi
        /// 该方法有效原理为控件必须实时在渲染状态（即在加载中...）
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //获取DPI倍数
            try
            {
                // The DPI is read through GDI+ from the handle of the window that hosts this
                // control. If the control is not inside a Window, GetWindow returns null, the
                // chain throws, and the catch skips both the DPI and the cache folder set-up
                // below.
                WinBoardPara.DPI = System.Drawing.Graphics.FromHwnd(new System.Windows.Interop.WindowInteropHelper(Window.GetWindow(this)).Handle).DpiX;
                // Only Maximized and Minimized change WriteBoard.isMin; a return to Normal leaves
                // the last value in place.
                Window.GetWindow(this).StateChanged += (s, b) =>
                {
                    var css = Window.GetWindow(this);
                    if (css != null)
                    {
                        switch (css.WindowState)
                        {
                            case WindowState.Maximized:
                                {
                                    WriteBoard.isMin = false;
                                }
                                break;
                            case WindowState.Minimized:
                                {
                                    WriteBoard.isMin = true;
                                }
                                break;
                        }
                    }

                };
                // Each load builds a new cache folder name from myDocument plus a
                // yyyy-MM-dd_HH-mm-ss timestamp, so two loads in the same second share one folder.
                WinBoardPara.myCoursewareCache = WinBoardPara.myDocument + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");
                // The Document subfolder is created only together with a new main folder. If the
                // main folder already exists, neither is created here.
                if (!Directory.Exists(WinBoardPara.myCoursewareCache))
                {
                    Directory.CreateDirectory(WinBoardPara.myCoursewareCache);
                    Directory.CreateDirectory(WinBoardPara.myCoursewareCache + "\\Document\\");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// 笔画选择
        /// </summary>
        public void SelectMode(bool ispenetrate = false)
        {
            // Switches the shared edit mode to selection and hides the pre-render canvas, which
            // PenSelect and NomalEraser make visible again.
            WinBoardPara.EditMode = EditMode.Select;
            WriteBoard.PreRenderCanvas.SetVisibility(Visibility.Collapsed);
        }

        /// <summary>
        /// 画笔设置接口
        /// </summary> 
        public void PenSelect(Color color, PenType penType = PenType.Line, double thickness = 4, string imgpath = "")
        {
            // The generic PenType assignment here is overwritten by every branch below. The Line
            // branch is also the default, so an unhandled pen type ends up as PenType.Line, using
            // the given colour and thickness.
            WinBoardPara.EditMode = EditMode.Pen;
            WinBoardPara.PenType = penType;
            switch (penType)
            {
                // Only the Line pen copies its colour and thickness into GraphicalColor and
                // GraphicalThickness, so shapes follow the plain pen and not the other pen types.
                case PenType.Line:
                default:
                    {
                        WinBoardPara.PenType = PenType.Line;
                        WinBoardPara.PenLineColor = color;
                        WinBoardPara.PenLineThickness = thickness;
                        WinBoardPara.GraphicalColor = WinBoardPara.PenLineColor;
                        WinBoardPara.GraphicalThickness = WinBoardPara.PenLineThickness;

                    }
                    break;
                // The brush pen stores no Color. SetBrushColor instead recolours the embedded
                // brush image, and that image carries the colour.
                case PenType.Brush:
                    {
                        WinBoardPara.PenType = penType;
                        WinBoardPara.PenBrushThickness = thickness;
                        SetBrushColor(color);
                    }
                    break;
                // Each pen type keeps its own colour and thickness fields. For example,
                // PenSelect(Colors.Blue, PenType.Dash, 6) sets the dash colour to blue and the
                // dash thickness to 6, and leaves the line pen's settings unchanged.
                case PenType.Dash:
                    {
                        WinBoardPara.PenType = penType;
                        WinBoardPara.PenDashColor = color;
                        WinBoardPara.PenDashThickness = thickness;
                    }
                    break;
                case PenType.Wave:
                    {
                        WinBoardPara.PenType = penType;
                        WinBoardPara.PenWareColor = color;
                        WinBoardPara.PenWareThickness = thickness;
                    }
                    break;
                case PenType.Light:
                    {
                        WinBoardPara.PenType = penType;
                        WinBoardPara.PenLightColor = color;
                        WinBoardPara.PenLightThickness = thickness;
                    }
                    break;
                // The Texture and Img pens take their look from imgpath, and the colour argument
                // is ignored in these branches.
                case PenType.Texture:
                    {
                        WinBoardPara.PenType = penType;
                        WinBoardPara.PenTextureThickness = thickness;
                        WinBoardPara.PenTexturePath = imgpath;
                    }
                    break;
                case PenType.Img:
                    {
                        WinBoardPara.PenType = penType;
                        WinBoardPara.PenImgThickness = thickness;
                        WinBoardPara.PenImgPath = imgpath;
                    }
                    break;
            }
            // The pre-render canvas is shown and its touch handling set up again after the
            // settings change, so the next stroke uses the pen just chosen.
            WriteBoard.PreRenderCanvas.SetVisibility(Visibility.Visible);
            WriteBoard.PreRenderCanvas.InitTouch();
        }

        ///画笔颜色（笔刷）
        private void SetBrushColor(Color b)
        {
            // The source image is frozen and decoded from a fresh stream on each call, so every
            // colour change starts again from the uncoloured brush image.
            BitmapImage source = new BitmapImage();
            source.BeginInit();
            source.StreamSource = new MemoryStream(Properties.Resources.brushpng);
            source.EndInit();
            source.Freeze();
            // The 4096-byte buffer holds 32 rows of 128 bytes, that is 32 pixels of 4 bytes each
            // per row, so CopyPixels only works if the embedded image fits in a 32 by 32 bitmap
            // with 4 bytes per pixel.
            byte[] pix = new byte[4096];  //存像素的数组
            source.CopyPixels(pix, 128, 0);     //把图片的左上角复制到pix数组中，32×24 的范围
            // 3072 bytes is 24 rows of 128 bytes. Each fully transparent pixel is left as it is,
            // and every other pixel gets the new colour while its alpha is kept, so the brush
            // shape and its soft edge survive. The writes to index n, n+1 and n+2 assume blue,
            // green, red byte order.
            for (int n = 0; n < 3072; n += 4)        //循环 32×24次．每次增量４，因为每个像素占用４个字节
            {
                if (pix[n + 3] != 0)            //只要Alpha不等于０
                {
                    pix[n] = b.B;           //该像素的蓝色分量
                    pix[n + 1] = b.G;               //该像素的绿色分量
                    pix[n + 2] = b.R;     //该像素的红色分量
                }
            }
            // The WriteableBitmap starts as a copy of the source, and only the 32 by 24 region
            // that was recoloured is written back.
            var target = new WriteableBitmap(source);
            target.WritePixels(new Int32Rect(0, 0, 32, 24), pix, 128, 0);
            // The recoloured bitmap is encoded as PNG. The same bytes are kept in PenBrushColor
            // and decoded again into a frozen BitmapImage, so both shared fields describe one
            // image.
            pix=SaveImage(target);
            source = new BitmapImage();
            source.BeginInit();
            source.StreamSource = new MemoryStream(pix);
            source.EndInit();
            source.Freeze();
            WinBoardPara.PenBrushColor = pix;
            WinBoardPara.BrushImage = source;
        }

        /// <summary>
        /// 图片色值颜色转换，转换为PNG
        /// </summary>
        private byte[] SaveImage(WriteableBitmap wtbBmp)
        {
            // The render target takes the bitmap's own pixel size and DPI. That way the Rect
            // below, given in device-independent units (Width and Height), covers exactly the full
            // bitmap.
            var renderTarget = new RenderTargetBitmap(wtbBmp.PixelWidth, wtbBmp.PixelHeight, wtbBmp.DpiX, wtbBmp.DpiY, PixelFormats.Default);

            var drawingVisual = new DrawingVisual();
            using (var drawingContext = drawingVisual.RenderOpen())
            {
                drawingContext.DrawImage(wtbBmp, new Rect(0, 0, wtbBmp.Width, wtbBmp.Height));
            }

            renderTarget.Render(drawingVisual);

            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(renderTarget));

            using (var stream = new MemoryStream())
            {
                encoder.Save(stream);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// 橡皮擦设置
        /// </summary>
        /// <param name="eraserType">橡皮擦类型</param>
        /// <param name="eraserThickness">橡皮擦大小</param>
        public void NomalEraser(EraserType eraserType, double eraserThickness)
        {
            // Eraser mode also uses the pre-render canvas, so it is made visible and its touch
            // handling set up again, as in PenSelect.
            WinBoardPara.EditMode = EditMode.Eraser;
            WriteBoard.PreRenderCanvas.SetVisibility(Visibility.Visible);
            WriteBoard.PreRenderCanvas.InitTouch();
            // Only ByPoint, ByStroke and All are stored; any other value keeps the previous eraser
            // type. The thickness is stored in every case.
            switch (eraserType)
            {
                case EraserType.ByPoint:
                case EraserType.ByStroke:
                case EraserType.All:
                    WinBoardPara.EraserType = eraserType;
                    break;
            }
            WinBoardPara.EraserThickness = eraserThickness;
        }

        /// <summary>
        /// 清空承载容器
        /// </summary>
        public void EraserClearAll()
        {
            // All children of InkElement are removed and the undo history is cleared with them, so
            // Undo cannot bring the cleared items back. GC.Collect then forces a collection.
            WinBoardPara.EraserType = EraserType.All;
            WriteBoard.InkElement.Children.Clear();
            WriteBoard.undoManager.Clear();
            GC.Collect();
        }

        public void Undo()
        {
            // Queued dispatcher work above Background priority runs first, so pending input or
            // rendering is finished before the undo stack changes. Failures are logged and not
            // rethrown.
            DoEvents();
            try
            {
                WriteBoard.undoManager.Undo();
            }
            catch (Exception e)
            {
                Log.Error("Undo " + e.Message);
            }
        }

        public void Redo()
        {
            // Pumps the dispatcher as Undo does, for the same reason, before stepping forward. An
            // exception from the undo manager is logged only.
            DoEvents();
            try
            {
                WriteBoard.undoManager.Redo();
            }
            catch (Exception e)
            {
                Log.Error("Redo " + e.Message);
            }
        }
        private void BtnAddLink_Click(object sender, RoutedEventArgs e)
        {
            // The filter limits the dialog to .lnk files, and CheckFileExists rejects names that
            // do not exist.
            WinForm.OpenFileDialog openFileDialog1 = new WinForm.OpenFileDialog();
            openFileDialog1.CheckFileExists = true;
            openFileDialog1.Filter = "(*.*)|*.Lnk;";
            WinForm.DialogResult dr = openFileDialog1.ShowDialog();
            if (dr == WinForm.DialogResult.OK || dr == WinForm.DialogResult.Yes)
            {
                string file = openFileDialog1.FileName;
                if (AppConfigHelper.curCfg.LnkList == null)
                {
                    AppConfigHelper.curCfg.LnkList = new List<LnkClass>();
                }
                // A shortcut already in the list is matched by its exact path string. It is only
                // opened again, and no icon is made and no config saved.
                foreach (LnkClass link in AppConfigHelper.curCfg.LnkList)
                {
                    if (link.Path == file)
                    {
                        System.Diagnostics.Process.Start("Explorer.exe", "\"" + file + "\"");
                        return;
                    }
                }
                // The extension text is removed from the file name; for example, Tools.lnk becomes
                // Tools. This name gives the PNG file Img\Tools.png in the application folder, so
                // two shortcuts with the same name share one icon file.
                string name = new FileInfo(file).Name;
                name = name.Replace(new FileInfo(file).Extension, "");

                try
                {
                    // The shortcut is read with Windows Script Host, and the large icon of its
                    // target is saved as PNG. Any failure on this path, such as a target with no
                    // icon, moves to the catch, which tries GetUrlIcon instead.
                    WshShell shell = new WshShell();
                    var sc = (IWshShortcut)shell.CreateShortcut(file);
                    System.Drawing.Icon icon = GetIconByFileName(sc.TargetPath, true);
                    LnkClass link = new LnkClass() { Icon = name + ".png", Path = file, Name = name };
                    icon.ToBitmap().Save(AppDomain.CurrentDomain.BaseDirectory + "Img\\" + link.Icon);
                    AppConfigHelper.curCfg.LnkList.Add(link);
                    AppConfigHelper.SaveCfg();
                }
                catch (Exception)
                {
                    // Whether or not the icon download succeeds, the link is still added and the
                    // config saved, so an entry can exist without its image file.
                    LnkClass link = new LnkClass() { Icon = name + ".png", Path = file, Name = name };
                    try
                    {
                        RalnebexInkCanvas.GetUrlIcon(file, name);
                    }
                    catch (Exception)
                    {
                    }
                    AppConfigHelper.curCfg.LnkList.Add(link);
                    AppConfigHelper.SaveCfg();
                }
                // Reached both for new entries and after either icon path, so each newly added
                // shortcut is opened at once through Explorer.
                System.Diagnostics.Process.Start("Explorer.exe", "\"" + file + "\"");
            }
        }
        /// <summary>
        /// Takes the fifth line of the file as the address. It drops the first four characters and
        /// the last one, so a line that starts with a four-character key such as "URL=" leaves only
        /// the value without its final character. The https scheme is added when no http or https
        /// prefix is present. Any exception, such as a file with fewer than five lines, goes to the
        /// caller.
        /// </summary>
        public static void GetUrlIcon(string address, string name)
        {
            using (System.IO.FileStream fs = new System.IO.FileStream(address, System.IO.FileMode.Open))
            {
                System.IO.StreamReader sr = new System.IO.StreamReader(fs);
                address = sr.ReadLine();

                address = sr.ReadLine();

                address = sr.ReadLine();

                address = sr.ReadLine();

                address = sr.ReadLine();

                address = address.Substring(4, address.Length - 5);

            }

            // The address is split at its last dot. The part before it is kept, and the tail is
            // cut at its first slash, so any path is dropped and the request goes to the host root
            // plus /favicon.ico. With no dot in the address, LastIndexOf returns -1 and Substring
            // throws.
            int index = address.LastIndexOf(".");
            string domainName = address.Substring(0, index);
            if (!domainName.StartsWith("https://") && !domainName.StartsWith("http://"))
            {
                domainName = new StringBuilder("https://").Append(domainName).ToString();
            }
            string extension = address.Substring(index);
            if (extension.Contains("/"))
            {
                int extensionIndex = extension.IndexOf("/");
                extension = extension.Substring(0, extensionIndex);
            }

            WebRequest wReq = WebRequest.Create(new Uri(new StringBuilder(domainName).Append(extension).Append("/favicon.ico").ToString()));

            // Timeout is given in milliseconds, so the request waits at most 20 seconds.
            wReq.Timeout = 20000;
            wReq.Method = "GET";
            WebResponse wResp = wReq.GetResponse();
            using (System.IO.Stream oStream = wResp.GetResponseStream())
            {
                byte[] buffer = new byte[1024];
                var length = 0;
                // FileMode.Create overwrites any existing icon of the same name. The response is
                // copied in 1024-byte chunks until Read returns 0.
                using (System.IO.FileStream fs = new System.IO.FileStream(AppDomain.CurrentDomain.BaseDirectory + "Img\\" + name + ".png", System.IO.FileMode.Create))
                {
                    while ((length = oStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        fs.Write(buffer, 0, length);
                    }
                }
            }
            wResp.Close();
        }

        /// <summary>
        /// ExtractIconEx fills the handle arrays with the first icon (index 0) of the file, one
        /// icon in each size, and the chosen handle is wrapped as a System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon GetIconByFileName(string fileName, bool isLarge = true)
        {
            int[] phiconSmall = new int[1];
            int[] phiconLarge = new int[1];
            NativeMethods.ExtractIconEx(fileName, 0, phiconLarge, phiconSmall, 1);
            return System.Drawing.Icon.FromHandle((IntPtr)(isLarge ? phiconLarge[0] : phiconSmall[0]));
        }

        /// <summary>
        /// Places a full-size recognition overlay over the three rows of GridMain; its exit button
        /// removes the overlay again.
        /// </summary>
        public void TextRecongnize()
        {
            CharacterRecognition charec = new CharacterRecognition();
            charec.Width = this.ActualWidth;
            charec.Height = this.ActualHeight;
            GridMain.Children.Add(charec);
            charec.SetValue(Grid.RowSpanProperty, 3);
            charec.btnExit.Click += (ss, ee) =>
            {
                GridMain.Children.Remove(charec);
            };
            // This variable is captured per call, so each opening of the overlay starts again at
            // the configured default position.
            TextElement LastTextElemnt = null;
            charec.AddTxtHandler += (ss, ee) =>
            {
                string tx = (ee as CharacterRecognition.TxtEventArgs).Txt;
                // The first recognised text goes at DefultTextLeft and DefultTextTop, and each
                // later one is placed just right of the previous element on the same line. For
                // example, with MoveX 100 and Width 80 the next text starts at X 180.
                if (LastTextElemnt == null)
                {
                    LastTextElemnt = WriteBoard.AddText(new Rect(AppConfigHelper.curCfg.DefultTextLeft, AppConfigHelper.curCfg.DefultTextTop, 100, 100), tx);
                }
                else
                {
                    LastTextElemnt = WriteBoard.AddText(new Rect(LastTextElemnt.MoveX + LastTextElemnt.Width, LastTextElemnt.MoveY, 100, 100), tx);
                }
            };
        }

        /// <summary>
        /// Works like TextRecongnize, but the caller's callback runs when the overlay is closed.
        /// </summary>
        public void GhapicalRecongnize(Action callback)
        {
            GhapicalRecongnition conText = new GhapicalRecongnition();
            conText.Width = this.ActualWidth;
            conText.Height = this.ActualHeight;
            GridMain.Children.Add(conText);
            conText.SetValue(Grid.RowSpanProperty, 3);
            conText.btnExit.Click += (ss, ee) =>
            {
                GridMain.Children.Remove(conText);
                callback?.Invoke();
            };
            conText.RecognizeCompletedHandler += (ss, ee) =>
            {
                // The names are compared exactly and with case, so only these four strings produce
                // an ellipse or a rectangle; any other result with at least one stroke becomes a
                // custom shape. The bounds cover all strokes, but the corner points come only from
                // the first stroke.
                string txt = conText.RecognizeGraphicalStr;
                Rect b = conText.mInk.Strokes.GetBounds();
                if (txt == "Circle" || txt == "Ellipse")
                {
                    WriteBoard.AddEllipse(b);
                }
                else if (txt == "Square" || txt == "Rectangle")
                {
                    WriteBoard.AddRectTangle(b);
                }
                else if (conText.mInk.Strokes.Count > 0)
                {
                    var strokesPoints = conText.mInk.Strokes[0].StylusPoints;
                    List<Point> Points = GetCornerPoints(strokesPoints);
                    List<Point> p2 = new List<Point>();
                    foreach (var item in Points)
                    {
                        Point pp = new Point
                        {
                            X = item.X,
                            Y = item.Y
                        };
                        p2.Add(pp);
                    }
                    WriteBoard.AddCustomGraphical(b, p2);

                }
                // The strokes are cleared after each result, so the next recognition starts from
                // an empty ink surface.
                conText.mInk.Strokes.Clear();
            };
        }

        /// <summary>
        /// 确保线路平滑
        /// </summary>
        /// <param name="strokesPoints"></param>
        /// <returns></returns>
        private List<Point> GetCornerPoints(StylusPointCollection strokesPoints)
        {
            // Finds corners by comparing the straight-line distance from the last corner k to
            // point i+2 with the summed two-step distances since that corner. While the path runs
            // straight the ratio stays near 1. When it drops below 0.97, point i is taken as a
            // corner, and the sum restarts from there.
            List<Point> points = new List<Point>();
            double[] xStylus = new double[strokesPoints.Count];
            double[] yStylus = new double[strokesPoints.Count];
            for (int i = 0; i < strokesPoints.Count; i++)
            {
                xStylus[i] = strokesPoints.ElementAt(i).X;
                yStylus[i] = strokesPoints.ElementAt(i).Y;
            }
            // The first stylus point is always the first entry of the result.
            Point p0 = new Point(xStylus[0], yStylus[0]);
            points.Add(p0);
            //! p0 为终点
            p0 = new Point(xStylus[strokesPoints.Count - 1], yStylus[strokesPoints.Count - 1]);
            double Ltotal = 0.0;
            int k = 0;
            try
            {
                // In the else branch the index moves on by two in each pass. Example: for points
                // (0,0), (1,0), (2,0), (2,1), (2,2), pass i=0 gives a ratio of 2/2 = 1, so nothing
                // is found. Pass i=2 gives a sum of 4 and a straight distance from (0,0) to (2,2)
                // of 2.83, a ratio of 0.71, so (2,0) is a corner.
                for (int i = 0; i < strokesPoints.Count - 2; i++)
                {
                    Ltotal += Math.Sqrt(((xStylus[i + 2] - xStylus[i]) * (xStylus[i + 2] - xStylus[i]) + (yStylus[i + 2] - yStylus[i]) * (yStylus[i + 2] - yStylus[i])));
                    // If repeated points make Ltotal zero, the ratio is NaN or infinite, so the
                    // test is false and no corner is recorded for that step.
                    if (Math.Sqrt((xStylus[i + 2] - xStylus[k]) * (xStylus[i + 2] - xStylus[k]) + (yStylus[i + 2] - yStylus[k]) * (yStylus[i + 2] - yStylus[k])) / Ltotal < 0.97)
                    {
                        //点用两点间的距离，相对于收尾两点的距离的比值重新计算
                        //找到一个拐点就重新开始计算Ltotal
                        Ltotal = 0;
                        k = i;
                        p0 = new Point(xStylus[i], yStylus[i]);
                        points.Add(p0);
                    }
                    else
                    {
                        i++;
                        continue;
                    }
                }
            }
            catch
            {
            }

            points.Add(p0);
            return points;
        }

        [Cynebex.Drawing.Common.AttributeClass.Custom("InkBoardRoam", "漫游")]
        public void InkBoardRoam(bool IsSelected = true)
        {
            // 386 by 220 is the size of the preview area. The board offset is scaled by the same
            // factors to place the viewport frame. For example, with an InkElement 3860 wide and
            // WriteBoard.Left at -1000, the frame's left margin is 1000 × 0.1 = 100.
            if (IsSelected)
            {
                PopupRoam.IsOpen = true;
                roamctrl.PreviewVisualImg.Visual = InkElement;
                //窗口转换倍数
                double slideWindowWidthScale = 386.0 / WriteBoard.InkElement.ActualWidth;
                double slideWindowHeigthScale = 220.0 / WriteBoard.InkElement.ActualHeight;
                double X = -WriteBoard.Left;
                double Y = -WriteBoard.Top;
                X = X * slideWindowWidthScale;
                Y = Y * slideWindowHeigthScale;
                // With a board of zero size the scale factors are infinite, and a margin of that
                // size is rejected by its setter. The catch then puts the frame at the origin.
                try
                {
                    roamctrl.PreviewVisualBorder.Margin = new Thickness(X, Y, 0, 0);
                }
                catch (Exception)
                {
                    roamctrl.PreviewVisualBorder.Margin = new Thickness(0, 0, 0, 0);
                }
            }
            else
            {
                // With IsSelected false no popup opens: the board becomes hit-testable, roam mode
                // is set, and the pre-render canvas is hidden so it does not take the pointer
                // input.
                WriteBoard.IsHitTestVisible = true;
                WinBoardPara.EditMode = EditMode.Roam;
                WriteBoard.PreRenderCanvas.SetVisibility(Visibility.Collapsed);
            }
        }

        private void PopupRoam_Closed(object sender, EventArgs e)
        {
            // The preview is detached from InkElement while the popup is closed, and InkBoardRoam
            // attaches it again on each open.
            roamctrl.PreviewVisualImg.Visual = null;
        }

        //扩展功能(最好写到其他的地方)
        //添加新的板
        private static WinChildBord winChildBord { get; set; }
        [Cynebex.Drawing.Common.AttributeClass.Custom("SonBoard", "板中板")]
        public void SonBoard()
        {
            // The window is held in a static property and so is shared by every instance of this
            // control. A new one is made only when none exists or the last one is no longer
            // loaded; otherwise the same window is shown again.
            if (winChildBord == null || !winChildBord.IsLoaded)
            {
                var owin = System.Windows.Window.GetWindow(this);
                winChildBord = new WinChildBord()
                {
                    Owner = owin,
                    Topmost = true,
                    WindowState = System.Windows.WindowState.Maximized,
                };
            }
            winChildBord.Show();
        }

        [Cynebex.Drawing.Common.AttributeClass.Custom("Screenshot", "截屏")]
        public string Screenshot()
        {
            // ShowDialog blocks until the capture window closes. path is set only when BtnAdd was
            // clicked, so closing any other way returns an empty string.
            string path = "";
            WinCopyScreen wcs = new WinCopyScreen(false, 0);
            wcs.BtnAdd.Click += (ss, ee) =>
            {
                wcs.SavePic();
                wcs.Close();
                path = wcs.PicPath;
            };
            wcs.ShowDialog();
            return path;
        }

        /// <summary>
        /// 显示等边三角板
        /// </summary>
        [Cynebex.Drawing.Common.AttributeClass.Custom("TriRuler", "等腰三角板")]
        public void TriRuler()
        {
            // The tool is added to this control's parent, which must be a Grid. It is placed from
            // this control's current size; for example, with ActualWidth 1200 its left edge is at
            // 500. MathEvent(true) is paired with the MathEvent(false) in RemoveSelf.
            ControlTool Ruler2 = new ControlTool(ToolType.TriRuler);
            Ruler2.ToolWidth = 300.0;
            WriteBoard.MathEvent(true);
            (this.Parent as Grid).Children.Add(Ruler2);
            Ruler2.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            Ruler2.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Ruler2.Margin = new Thickness(this.ActualWidth / 2 - 100, this.ActualHeight / 2 - 30, 0, 0);
            Ruler2.BtnExit.Click += RemoveSelf;
            this.ToolPanelRefreshZindex(Ruler2);

        }

        /// <summary>
        /// 显示等腰三角板
        /// </summary>
        [Cynebex.Drawing.Common.AttributeClass.Custom("RightTriRuler", "等腰三角板")]
        public void RightTriRuler()
        {
            // Same placement and parent Grid as TriRuler, only with the TriRuler2 shape.
            ControlTool Ruler2 = new ControlTool(ToolType.TriRuler2);
            Ruler2.ToolWidth = 300.0;
            WriteBoard.MathEvent(true);
            (this.Parent as Grid).Children.Add(Ruler2);
            Ruler2.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            Ruler2.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Ruler2.Margin = new Thickness(this.ActualWidth / 2 - 100, this.ActualHeight / 2 - 30, 0, 0);
            Ruler2.BtnExit.Click += RemoveSelf;
            this.ToolPanelRefreshZindex(Ruler2);

        }

        /// <summary>
        /// 显示异性直尺
        /// </summary>
        [Cynebex.Drawing.Common.AttributeClass.Custom("Ruler", "直尺")]
        public void Ruler()
        {
            // The ruler has a fixed height of 105 and otherwise follows the same parent Grid and
            // placement as the triangle tools.
            ControlTool st = new ControlTool(ToolType.StrangeRuler);
            st.Height = 105;
            st.ToolWidth = 300.0;
            WriteBoard.MathEvent(true);
            (this.Parent as Grid).Children.Add(st);
            st.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            st.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            st.Margin = new Thickness(this.ActualWidth / 2 - 100, this.ActualHeight / 2 - 30, 0, 0);
            st.BtnExit.Click += RemoveSelf;
            this.ToolPanelRefreshZindex(st);

        }

        /// <summary>
        /// 显示量角器
        /// </summary>
        [Cynebex.Drawing.Common.AttributeClass.Custom("Protractor", "量角器")]
        public void Protractor()
        {

            // The left margin is half of the 600 width, so the protractor is centred horizontally
            // on this control; the top offset of 150 is slightly less than half of its 330 height.
            Protractor ct = new Protractor() { Height = 330, Width = 600 };
            WriteBoard.MathEvent(true);
            (this.Parent as Grid).Children.Add(ct);
            ct.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            ct.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            ct.Margin = new Thickness(this.ActualWidth / 2 - 300, this.ActualHeight / 2 - 150, 0, 0);
            ct.btnExit.Click += RemoveSelf;
            this.ToolPanelRefreshZindex(ct);

        }

        /// <summary>
        /// 显示圆规
        /// </summary>
        [Cynebex.Drawing.Common.AttributeClass.Custom("Compasses", "圆规")]
        public void Compasses()
        {
            // The margins are exactly half of 548 and 360, so the compasses are centred on this
            // control.
            Compasses Compasses2 = new Compasses() { Width = 548, Height = 360 };
            WriteBoard.MathEvent(true);
            (this.Parent as Grid).Children.Add(Compasses2);
            Compasses2.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            Compasses2.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Compasses2.Margin = new Thickness(this.ActualWidth / 2 - 274, this.ActualHeight / 2 - 180, 0, 0);
            Compasses2.BtnExit.Click += RemoveSelf;
            this.ToolPanelRefreshZindex(Compasses2);

        }
        /// <summary>
        /// Unlike Ruler, this leaves placement to the caller and does not call MathEvent. Its
        /// margins are computed from this control's size at the time of the call, relative to the
        /// container's RootGrid.
        /// </summary>
        public FrameworkElement GetRuler()
        {
            ControlTool st = new ControlTool(ToolType.StrangeRuler);
            st.Height = 105;
            st.ToolWidth = 300.0;
            st.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            st.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            st.Margin = new Thickness(this.ActualWidth / 2 - 100, this.ActualHeight / 2 - 30, 0, 0);
            // The exit button removes the whole RuleContainer, not only the tool inside it.
            var re = new RuleContainer(this.WriteBoard);
            re.RootGrid.Children.Add(st);
            st.BtnExit.Click += (ss, ee) => { RemoveRuleContainer(re); };
            return re;
        }
        /// <summary>
        /// The same pattern as GetRuler for the TriRuler2 shape: the container is returned
        /// unplaced, and exit removes it.
        /// </summary>
        public FrameworkElement GetRightTriRuler()
        {
            ControlTool Ruler2 = new ControlTool(ToolType.TriRuler2);
            Ruler2.ToolWidth = 300.0;
            Ruler2.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            Ruler2.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Ruler2.Margin = new Thickness(this.ActualWidth / 2 - 100, this.ActualHeight / 2 - 30, 0, 0);
            var re = new RuleContainer(this.WriteBoard);
            re.RootGrid.Children.Add(Ruler2);
            Ruler2.BtnExit.Click += (ss, ee) => { RemoveRuleContainer(re); };
            return re;
        }
        /// <summary>
        /// The same pattern as GetRuler for the TriRuler shape.
        /// </summary>
        public FrameworkElement GetTriRuler()
        {
            ControlTool Ruler2 = new ControlTool(ToolType.TriRuler);
            Ruler2.ToolWidth = 300.0;
            Ruler2.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            Ruler2.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Ruler2.Margin = new Thickness(this.ActualWidth / 2 - 100, this.ActualHeight / 2 - 30, 0, 0);
            var re = new RuleContainer(this.WriteBoard);
            re.RootGrid.Children.Add(Ruler2);
            Ruler2.BtnExit.Click += (ss, ee) => { RemoveRuleContainer(re); };
            return re;
        }
        /// <summary>
        /// Returns the protractor in a container. Its add button turns the current angle into a
        /// board annotation.
        /// </summary>
        public FrameworkElement GetProtractor()
        {
            Protractor ct = new Protractor() { Height = 330, Width = 600 };
            ct.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            ct.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            ct.Margin = new Thickness(this.ActualWidth / 2 - 300, this.ActualHeight / 2 - 150, 0, 0);
            var re = new RuleContainer(this.WriteBoard);
            re.RootGrid.Children.Add(ct);
            ct.btnExit.Click += (ss, ee) => { RemoveRuleContainer(re); };
            ct.btnAdd.Click += (s, ee) =>
            {
                //批注坐标，角度批注对象坐标。
                Point zeroPoint = new Point(ct.Margin.Left + 300.0 - WriteBoard.Left, ct.Margin.Top + 300.0 - WriteBoard.Top);

                //旋转后坐标
                Point redPoint = Cynebex.Drawing.Common.Utility.MyMath.PointRotate(new Point(300.0, 300.0), ct.RedPoint, ct.RotateAngle);
                // Both marker points are rotated about the same pivot by the current RotateAngle
                // and then shifted like the vertex. All three points are then translated from the
                // container's RootGrid into InkElement coordinates, so AddAngle gets the vertex as
                // the middle argument.
                Point bluePoint = Cynebex.Drawing.Common.Utility.MyMath.PointRotate(new Point(300.0, 300.0), ct.BluePoint, ct.RotateAngle);
                redPoint.X = redPoint.X + ct.Margin.Left - WriteBoard.Left;
                redPoint.Y = redPoint.Y + ct.Margin.Top - WriteBoard.Top;
                bluePoint.X = bluePoint.X + ct.Margin.Left - WriteBoard.Left;
                bluePoint.Y = bluePoint.Y + ct.Margin.Top - WriteBoard.Top;
                redPoint = re.RootGrid.TranslatePoint(redPoint, InkElement);
                zeroPoint = re.RootGrid.TranslatePoint(zeroPoint, InkElement);
                bluePoint = re.RootGrid.TranslatePoint(bluePoint, InkElement);
                WriteBoard.AddAngle(redPoint, zeroPoint, bluePoint);
            };
            return re;
        }
        /// <summary>
        /// Unlike the other container methods, this one returns nothing; it adds the container
        /// straight to the parent Grid.
        /// </summary>
        public void Compasses2()
        {
            Compasses Compasses2 = new Compasses() { Width = 548, Height = 360 };
            Compasses2.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            Compasses2.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Compasses2.Margin = new Thickness(this.ActualWidth / 2 - 274, this.ActualHeight / 2 - 180, 0, 0);
            var re = new RuleContainer(this.WriteBoard);
            re.RootGrid.Children.Add(Compasses2);
            Compasses2.BtnExit.Click += (ss, ee) => { RemoveRuleContainer(re); };
            (this.Parent as Grid).Children.Add(re);
        }

        /// <summary>
        /// A static event, so handlers registered once are raised for removals from every instance
        /// of this control.
        /// </summary>
        public static event Action OnRemoveRuleContainer;
        /// <summary>
        /// When the container has already left its panel, or its parent is not a Panel, nothing is
        /// removed and the event is not raised; a second click after removal has no effect.
        /// </summary>
        private void RemoveRuleContainer(RuleContainer container)
        {
            var p = container.Parent as Panel;
            if (p != null)
            {
                p.Children.Remove(container);
                OnRemoveRuleContainer?.Invoke();
            }
        }
        /// <summary>
        /// MathEvent(false) undoes the MathEvent(true) from the tool methods, and only when the
        /// child count of the parent Grid is exactly 2.
        /// </summary>
        private void RemoveSelf(object sender, RoutedEventArgs e)
        {
            //遮罩层+每一个工具 =2
            if ((this.Parent as Grid).Children.Count == 2)
            {
                WriteBoard.MathEvent(false);
            }
        }

        /// <summary>
        /// Plain Grid, RenderCanvas and Canvas children are skipped by exact type, so subclasses of
        /// them are still reordered. The given control gets z-index 1000 and every other reordered
        /// child gets 1, which brings the given control in front.
        /// </summary>
        private void ToolPanelRefreshZindex(UserControl obj)
        {
            foreach (var item in GridMain.Children)
            {
                //跳过常规组件
                if (item.GetType() == typeof(Grid) || item.GetType() == typeof(RenderCanvas) || item.GetType() == typeof(Canvas))
                {
                    continue;
                }
                if (item == obj)
                {
                    //设置为置顶
                    (item as UIElement).SetValue(Panel.ZIndexProperty, 1000);
                }
                else
                {
                    //设置为置底
                    (item as UIElement).SetValue(Panel.ZIndexProperty, 1);

                }
            }

        }

        #endregion

        #region 涉及某个功能的重置工作状态

        /// <summary>
        /// 涉及某个功能的重置工作状态
        /// </summary>
        public void ResetState()
        {
            // Clears pending content on the pre-render canvas; any exception while clearing is
            // ignored.
            try
            {
                WriteBoard.PreRenderCanvas.Clear();
            }
            catch (Exception)
            {
            }
        }

        #endregion
        /// <summary>
        /// The formula text is placed at the centre of this control's current size.
        /// </summary>
        private void AddFormula(string ss)
        {
            WriteBoard.AddFomule(ss, this.ActualWidth / 2, this.ActualHeight / 2);
        }
    }

}
