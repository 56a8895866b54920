// Stand-in for the native RTSP/H.264 decoder RalnebexDecoder.dll (not in the repository): the
// exports ScreenImage looks up (StartMultiDecoder, StopMultiDecoder, SetPlayAudio) as managed
// methods. DllWrapper hands them out when the real DLL is not beside the program. It decodes
// nothing, so no frame callback is ever made.
using System.Threading;

namespace Ralnebex.GroupDiscussion.ScreenShare
{
    internal static class RalnebexDecoder
    {
        public const string FileName = "RalnebexDecoder.dll";

        private static int lastIndex;

        public static int StartMultiDecoder(Views.ScreenImage.VideoDataCallback vpc, bool airplay, string url, bool isrgb, bool usehw)
        {
            Logger.Info($"解码器替代实现：无法解码 {url}");
            return Interlocked.Increment(ref lastIndex);
        }

        public static bool StopMultiDecoder(int iIndex) => true;

        /// <summary>There is no audio to play.</summary>
        public static bool SetPlayAudio(int iIndex, bool bPlayAudio) => false;
    }
}
