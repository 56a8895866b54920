/*
 * Shows a video stream on a WPF image, with the stream decoded by a native library loaded at
 * runtime. Setting Address starts a decoder for that URL through an exported function and keeps
 * the returned index; clearing Address stops that decoder. The decoder pushes frames into
 * VideoDataCallbackFun, which queues a task that takes lockobj and then draws the frame on the UI
 * thread through an IRender. That IRender is a D3dRnder when the constructor's probe succeeded and
 * a WriteBitmapRender otherwise. Both stop paths and the frame path share IsStopDecoder, so frames
 * that arrive after a stop are dropped.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Ralnebex.GroupDiscussion.ScreenShare.Views
{
    /// 主界面控件;
    public partial class ScreenImage : UserControl
    {
        /// <summary>
        /// Frame callback handed to the native decoder; VideoDataCallbackFun ignores isrgb and
        /// picks the render path from HasD3D instead.
        /// </summary>
        public unsafe delegate void VideoDataCallback(
            byte* y,
            byte* uv,
            int linesize,
            int width,
            int height,
            bool isrgb
        );
        public unsafe delegate void AudioDataCallback(byte* data, int data_len);
        public delegate void StreamStopCallback();
        /// <summary>
        /// StdCall with ANSI marshalling, so url reaches the native entry point as an ANSI C
        /// string.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public delegate int StartDecoder(
            AudioDataCallback apc,
            VideoDataCallback vpc,
            StreamStopCallback ssc,
            bool airplay,
             string url,
             bool isrgb,
             bool usehw
        );

        /// <summary>
        /// Entry point that RTSPFun uses; it returns the decoder index that StopMultiDecoder and
        /// SetPlayAudio take later.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public delegate int StartMultiDecoder(
            VideoDataCallback vpc,
            bool airplay,
             string url,
             bool isrgb,
             bool usehw
        );

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public delegate int StopDecoder();
        public delegate bool StopMultiDecoder(int iIndex);
        public delegate bool SetPlayAudio(int iIndex, bool bPlayAudio);
        /// <summary>
        /// Kept in a field so the delegate handed to native code stays reachable while this control
        /// lives; RTSPFun reuses it for each new stream.
        /// </summary>
        private VideoDataCallback videoDataCallback;
        private static AudioDataCallback audioDataCallback;
        private static StreamStopCallback streamStopCallback;
        /// <summary>
        /// Set once by the constructor probe; it picks the renderer type and also the isrgb flag
        /// sent to the decoder.
        /// </summary>
        public bool HasD3D = false;
        /// <summary>
        /// Set true by both stop paths and false when a new stream starts; the frame path checks it
        /// twice to drop late frames.
        /// </summary>
        private bool IsStopDecoder = false;
        /// <summary>
        /// Decoder index returned by StartMultiDecoder.
        /// </summary>
        public int iIndex;
        /// <summary>
        /// Makes queued render tasks run one at a time.
        /// </summary>
        private readonly object lockobj = new object();

        /// <summary>
        /// Defaults to false; each change is sent to the decoder at iIndex.
        /// </summary>
        public static readonly DependencyProperty IsPlayAudioProperty = DependencyProperty.Register("IsPlayAudio", typeof(bool), typeof(ScreenImage), new PropertyMetadata(false, IsPlayAudioPropertyChangedCallback));

        /// <summary>
        /// Reset to false at each stream start and passed to Render as its user argument.
        /// </summary>
        private bool usestride = false;
        /// <summary>
        /// Created on the first frame and replaced whenever the frame size changes.
        /// </summary>
        private IRender d3dSource;

        public ScreenImage()
        {
            InitializeComponent();
            IsStopDecoder = false;
            // Probes by creating and at once disposing two renderers at 100x100, one NV12 and one
            // YV12. HasD3D becomes true only if both return a non-null source; any exception,
            // including the ones thrown for null, leaves it false.
            try
            {
                var tempd3dSource = new D3dRnder();
                ImageSource source = tempd3dSource.SetDevice(100, 100, "NV12");
                tempd3dSource.Dispose();
                if (source == null)
                {
                    throw new Exception();
                }

                var temprd3d = new D3dRnder();
                ImageSource yv12Source = temprd3d.SetDevice(100, 100, "YV12");
                temprd3d.Dispose();
                if (yv12Source == null)
                {
                    throw new Exception();
                }
                HasD3D = true;
            }
            catch (Exception)
            {
                HasD3D = false;
            }
        }
        public System.Windows.Controls.Image GetImage()
        {
            return ImgScreen;
        }
        /// <summary>
        /// Returns false without calling native code when the library cannot be loaded; otherwise
        /// it returns SetPlayAudio's result for the current index.
        /// </summary>
        public bool SetAudioState(bool bPlayAudio)
        {
            var bRet = false;
            var hModule = LoadDLL("RalnebexDecoder.dll");
            if (hModule != IntPtr.Zero)
            {
                var SPA = DllWrapper.GetFunctionAddress(hModule, "SetPlayAudio", typeof(SetPlayAudio)) as SetPlayAudio;
                bRet = SPA(iIndex, bPlayAudio);
            }
            return bRet;
        }
        /// <summary>
        /// 根据鼠标获取xy
        /// </summary>
        private int GetMousePoint(MouseEventArgs e, out Point p)
        {
            p = new Point();
            var mousePoint = e.GetPosition(ImgScreen);
            // A pointer to the left of or above the image gives p = (0,0) and returns -1.
            if (mousePoint.X < 0 || mousePoint.Y < 0)
            {
                p.X = 0;
                p.Y = 0;
                return -1;
            }
            //图片的宽高;
            double imgActualWidth = ImgScreen.ActualWidth;
            double imgActualHeight = ImgScreen.ActualHeight;
            //计算比例;
            double proportionWidth = imgActualWidth / 1920;
            double proportionHeight = imgActualHeight / 1080;
            //求出实际点击X,Y;
            p.X = mousePoint.X / proportionWidth;
            p.Y = mousePoint.Y / proportionHeight;
            return 0;
        }

        public bool IsPlayAudio { get { return (bool)GetValue(IsPlayAudioProperty); } set { SetValue(IsPlayAudioProperty, value); } }

        private static void IsPlayAudioPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                // Exceptions, including a failed cast or lookup, are logged and never reach the
                // property system.
                bool isPlayAudio = (bool)e.NewValue;
                var hModule = LoadDLL("RalnebexDecoder.dll");
                if (hModule != IntPtr.Zero)
                {
                    string Address = (d as ScreenImage).Address;
                    Logger.Info($"IsPlayAudioPropertyChangedCallback设置声音 {Address} {isPlayAudio}");
                    var SPA = DllWrapper.GetFunctionAddress(hModule, "SetPlayAudio", typeof(SetPlayAudio)) as SetPlayAudio;
                    var bRet = SPA((d as ScreenImage).iIndex, isPlayAudio);
                    Logger.Info($"IsPlayAudioPropertyChangedCallback设置声音结果 {Address} {bRet}");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public static readonly DependencyProperty AddressProperty = DependencyProperty.Register("Address", typeof(string), typeof(ScreenImage), new PropertyMetadata(null, AddressPropertyChangedCallback));

        public string Address { get { return (string)GetValue(AddressProperty); } set { SetValue(AddressProperty, value); } }

        private static void AddressPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                ScreenImage screenImage = d as ScreenImage;
                // A non-empty address stops the running decoder only if there was a previous
                // address and it was not already stopped.
                if (!string.IsNullOrEmpty(e.NewValue?.ToString()))
                {
                    if (!string.IsNullOrEmpty(e.OldValue?.ToString()) && !screenImage.IsStopDecoder)
                    {
                        screenImage.StreamStopCallbackFun();
                    }
                    // Must follow the stop call, which sets the flag true; otherwise the new
                    // stream's frames would be dropped.
                    screenImage.IsStopDecoder = false;
                    screenImage?.RTSPFun(e.NewValue.ToString());
                }
                else
                {
                    // A null or empty address stops the current index and marks the control
                    // stopped; if the library is unavailable, nothing happens.
                    var hModule = LoadDLL("RalnebexDecoder.dll");
                    if (hModule != IntPtr.Zero)
                    {
                        var SD = DllWrapper.GetFunctionAddress(hModule, "StopMultiDecoder", typeof(StopMultiDecoder)) as StopMultiDecoder;
                        SD(screenImage.iIndex);
                        screenImage.IsStopDecoder = true;
                        Logger.Info("停止解码");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public unsafe void RTSPFun(string url)
        {
            usestride = false;
            // Reuses the existing delegate so each stream gets the same callback instance.
            videoDataCallback = videoDataCallback ?? new VideoDataCallback(VideoDataCallbackFun);
            //调用解码;
            var hModule = LoadDLL("RalnebexDecoder.dll");
            if (hModule != IntPtr.Zero)
            {
                var pFuncObj = DllWrapper.GetFunctionAddress(hModule, "StartMultiDecoder", typeof(StartMultiDecoder));
                var SD = pFuncObj as StartMultiDecoder;
                // airplay is false, isrgb is the inverse of HasD3D, and usehw is true; the index
                // returned is kept for the stop and audio calls.
                iIndex = SD(videoDataCallback, false, url, !HasD3D, true);
                Logger.Debug($"返回函数序号：{iIndex}");
                Logger.Info($"RTSPFun设置声音 {url} {IsPlayAudio}");
                var SPA = DllWrapper.GetFunctionAddress(hModule, "SetPlayAudio", typeof(SetPlayAudio)) as SetPlayAudio;
                // Applies the current IsPlayAudio to the new decoder, because the property may
                // have been set before this index existed.
                var bRet = SPA(iIndex, IsPlayAudio);
                Logger.Info($"RTSPFun设置声音结果 {url} {bRet}");
            }
            // Keeps the delegate alive at least until the native start call has returned.
            GC.KeepAlive(videoDataCallback);
        }

        /// <summary>
        /// 音频回调;
        /// </summary>
        public unsafe void AudioDataCallbackFun(byte* data, int data_len)
        {

        }

        /// <summary>
        /// 视频回调;
        /// </summary>
        public unsafe void VideoDataCallbackFun(
            byte* y,
            byte* u,
            int linesize,
            int w,
            int h,
            bool isrgb
            )
        {
            // Drops the frame once a stop has been requested.
            if (IsStopDecoder)
        {
            return;
        }
        // Queues the work so the decoder callback returns at once; the lock then renders queued
        // frames one after another, using the y and u pointers as they were captured.
        Task.Factory.StartNew(() =>
        {
            try
            {
                Monitor.Enter(lockobj);
                RenderVideoData(y, u, linesize, w, h, usestride);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                Monitor.Exit(lockobj);
            }
        });
    }

        public unsafe void RenderVideoData(byte* y, byte* u, int linesize, int w, int h, bool user)
        {

            // Invoke blocks until the UI thread has run the draw, so the task holds lockobj for
            // the whole render.
            Dispatcher.Invoke(() =>
            {
                try
                {
                    if (d3dSource != null)
                    {
                        // A size change, say from 1280x720 to 1920x1080, disposes the renderer,
                        // creates a new one of the same kind and rebinds ImgScreen.Source.
                        if (d3dSource.Width() != w || d3dSource.Height() != h)
                        {
                            d3dSource.Dispose();
                            if (HasD3D)
                            {
                                d3dSource = new D3dRnder();
                            }
                            else
                            {
                                d3dSource = new WriteBitmapRender();
                            }
                            ImgScreen.Source = d3dSource.SetDevice(w, h, "NV12");
                        }
                    }
                    else if (d3dSource == null)
                    {
                        // On the first frame only the D3dRnder branch calls SetDevice and binds
                        // ImgScreen.Source.
                        if (HasD3D)
                        {
                            d3dSource = new D3dRnder();
                            ImgScreen.Source = d3dSource.SetDevice(w, h, "NV12");
                        }
                        else
                        {
                            d3dSource = new WriteBitmapRender();
                        }
                    }
                    // Checks the flag again because a stop may have arrived while this call waited
                    // for the UI thread.
                    if (IsStopDecoder) return;
                    if (HasD3D)
                    {
                        // NV12 layout: u carries the interleaved chroma plane that follows y, and
                        // no separate v plane is passed.
                        d3dSource.Render((IntPtr)y, (IntPtr)u, IntPtr.Zero, linesize, user);
                    }
                    else
                    {
                        // Draws one buffer, which fits the isrgb request that RTSPFun sends when
                        // HasD3D is false.
                        d3dSource.Render((IntPtr)y, linesize);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            });
        }
        /// <summary>
        /// Static, so every instance shares one library handle.
        /// </summary>
        private static bool IsLoaed = false;
        private static IntPtr DllIntptr = IntPtr.Zero;
        /// <summary>
        /// Loads once per process. After the first success each call returns the cached handle,
        /// whatever dllName is. A failure logs the message, returns IntPtr.Zero and leaves the flag
        /// clear, so the next call tries again.
        /// </summary>
        public static IntPtr LoadDLL(string dllName)
        {
            if (IsLoaed)
            {
                return DllIntptr;
            }
            // Path.Combine receives one string that is already joined, so dllName is appended
            // straight after ScreenSharePath with no separator added.
            string tempfileName = Path.Combine(RalnebexGroupDiscussionConsts.ApplicationData.Dependencies.ScreenSharePath + dllName);
            try
            {
                IntPtr ptr = DllWrapper.LoadSDK(tempfileName);
                DllIntptr = ptr;
                IsLoaed = true;
                Logger.Error("加载OdinDecoder.dll成功");
                return ptr;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                return IntPtr.Zero;
            }
        }


        /// <summary>
        /// Stops the decoder at iIndex and sets IsStopDecoder so that queued callbacks and renders
        /// drop their frames; if the library cannot be loaded, nothing happens.
        /// </summary>
        public void StreamStopCallbackFun()
        {
            var hModule = LoadDLL("RalnebexDecoder.dll");
            if (hModule != IntPtr.Zero)
            {
                var SD = DllWrapper.GetFunctionAddress(hModule, "StopMultiDecoder", typeof(StopMultiDecoder)) as StopMultiDecoder;
                SD(iIndex);
                IsStopDecoder = true;
                Logger.Info("停止解码");
            }
        }

    }
}
