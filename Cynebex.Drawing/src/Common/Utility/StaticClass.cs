using System.Windows.Media;
using GalaSoft.MvvmLight.Messaging;

namespace Cynebex.Drawing.Common.Utility
{
    /// <summary>
    /// Shared helpers: one GeometryConverter for the geometry strings that elements and history keep,
    /// and a notice sent to whoever listens on the messenger (e.g. "WriteBoard_Swicth" after the
    /// windows were moved to the other screen).
    /// </summary>
    public static class StaticClass
    {
        public static readonly GeometryConverter geometryConverter = new GeometryConverter();

        public static void SendData(string data)
        {
            Messenger.Default.Send(data, "SendData");
        }
    }
}
