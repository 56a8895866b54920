using System;
using System.IO;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Cynebex.Drawing.Common.Utility
{
    /// <summary>
    /// State of the board shared by the canvas, the previews, the elements and the host toolbars:
    /// the edit mode, the colour and thickness of each pen kind, the eraser and the folders in use.
    /// </summary>
    public static class WinBoardPara
    {
        public static EditMode EditMode = EditMode.Pen;
        public static PenType PenType = PenType.Line;
        public static EraserType EraserType = EraserType.Point;
        public static GraphicalObj GraphicalType = GraphicalObj.Rectangle;

        public static Color PenLineColor = Colors.Red;
        public static double PenLineThickness = 2;
        public static Color PenLightColor = Colors.Yellow;
        public static double PenLightThickness = 20;
        public static Color PenDashColor = Colors.Red;
        public static double PenDashThickness = 2;
        public static Color PenWareColor = Colors.Red;
        public static double PenWareThickness = 2;
        public static string PenTexturePath;
        public static double PenTextureThickness = 20;
        public static string PenImgPath;
        public static double PenImgThickness = 20;
        /// <summary>PNG bytes of the brush tip in the brush colour.</summary>
        public static byte[] PenBrushColor;
        public static double PenBrushThickness = 20;
        public static BitmapImage BrushImage;

        public static Color GraphicalColor = Colors.Red;
        public static double GraphicalThickness = 2;
        public static double EraserThickness = 20;

        /// <summary>Screen DPI, read when the board is loaded.</summary>
        public static double DPI = 96;
        public static int DefalutLineEndArrowCount;
        /// <summary>True while a selected element is being moved.</summary>
        public static bool MoveElemnt;

        /// <summary>Created at once: LoadCfg saves the device id here before anything else makes it.</summary>
        public static string myDocument = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Cynebex.Drawing")).FullName + Path.DirectorySeparatorChar;
        public static string myCoursewareCache = myDocument;
        public static string myImageShot = myDocument + "ImageShot";

        public static event MouseEventHandler GotMouseCaptureEventHandler;
        public static event MouseEventHandler LostMouseCaptureEventHandler;

        public static void OnGotMouseCaptureEventHandler(object sender, MouseEventArgs e)
        {
            GotMouseCaptureEventHandler?.Invoke(sender, e);
        }

        public static void OnLostMouseCaptureEventHandler(object sender, MouseEventArgs e)
        {
            LostMouseCaptureEventHandler?.Invoke(sender, e);
        }
    }
}
