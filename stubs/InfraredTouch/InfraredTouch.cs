// Stand-in for the infrared touch-frame reader (the HID device behind RenderCanvas.DataReceived,
// read on Windows through SetupAPI/HID or the vendor's TouchApi.dll), which cannot be had here.
// Only what RenderCanvas calls: the frame data, the per-touch input device, and the reader, which
// finds no touch frame and so never pushes a frame.
using System.Windows;
using System.Windows.Input;

namespace Cynebex.Drawing.Common.HID
{
    /// <summary>One touch point of a frame, in board units.</summary>
    public class TouchData
    {
        public TouchType TouchType { get; set; }
        public TouchState TouchState { get; set; }
        /// <summary>Contact area; it decides pen or eraser.</summary>
        public double Area { get; set; }
        public int TouchIndex { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double EraserWidth { get; set; }
        public double EraserHeight { get; set; }
    }

    /// <summary>The input device standing for one infrared touch index.</summary>
    public class InfraredTouchDevice : InputDevice
    {
        public int Id;

        public InfraredTouchDevice(int id)
        {
            Id = id;
        }

        public override IInputElement Target => null;
        public override PresentationSource ActiveSource => null;
    }

    public delegate void ReceiveDataHandler(TouchData data);

    /// <summary>The touch-frame reader for a board of the given size.</summary>
    public class ClassDataProcess
    {
        private static ClassDataProcess instance;

        public ReceiveDataHandler pushReceiveData;

        public static ClassDataProcess Instance(double width, double height, int interval)
        {
            if (instance == null)
                instance = new ClassDataProcess();
            return instance;
        }
    }
}
