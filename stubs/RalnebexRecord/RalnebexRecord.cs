// Stand-in for RalnebexRecord, the native DXGI desktop-capture recorder (not in the repository):
// it records nothing. LoadDXGI only logs that there is no capture device; StartRecord reports
// that no capture is available.
namespace Ralnebex.GroupDiscussion
{
    public static class RalnebexRecord
    {
        public static void LoadDXGI()
        {
            Logger.Info("DXGI录制：无捕获设备（替代实现）");
        }

        public static void UnLoadDXGI()
        {
        }

        /// <summary>Returns false: there is no capture device, so no file is written.</summary>
        public static bool StartRecord(string path) => false;

        public static void StopRecord()
        {
        }
    }
}
