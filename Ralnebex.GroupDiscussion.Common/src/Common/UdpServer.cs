/*
 * Lets the two roles find each other on the local network over UDP. In the RALNEBEX_TEACHER role
 * the constructor starts a repeating timer that sends a datagram to BroadcastAddress on _port,
 * carrying this machine's IP and the MQTT port. In the other role a background thread listens on
 * _port, decodes each datagram and raises BroadcastEventHandler with the sender's address. Both
 * sides share one frame format: a 2-byte operation code, a 4-byte length, then that many bytes of
 * UTF-8 JSON. Dispose ends either side by disposing the timer or closing the listening socket.
 */
using Ralnebex.GroupDiscussion.Model;
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Timers;

namespace Ralnebex.GroupDiscussion.Common
{
    /// <summary>
    /// UDP广播
    /// </summary>
    internal class UdpServer : IDisposable
    {
        #region 事件处理

        /// <summary>
        /// Raised on the listening side with the decoded UdpObject, whose IP has been replaced by
        /// the datagram's source address.
        /// </summary>
        public event ServiceDelegate.BroadcastEventDelegate BroadcastEventHandler;

        /// <summary>
        /// 服务器错误事件处理
        /// </summary>
        public event ServiceDelegate.SocketErrorDelegate SocketErrorEventHandler;

        #endregion 事件处理

        #region 字段

        /// <summary>
        /// MQTT port written into each broadcast so that listeners know where to connect.
        /// </summary>
        private readonly int _mqport;

        private IPAddress _ip { get; set; }

        private System.Timers.Timer Broadcast;

        private UdpClient client;

        /// <summary>
        /// Set by Dispose to end the listen loop.
        /// </summary>
        private bool GroupUdpExit { get; set; }

        private readonly int _timeout = 2000;

        private readonly int _port = 6669;

        /// <summary>
        /// Pause in milliseconds after each received datagram, which limits how fast broadcasts are
        /// handled.
        /// </summary>
        private int _delay = 100;

        /// <summary>
        /// 广播目标地址（默认255.255.255.255，本机运行时可设为127.0.0.1）
        /// </summary>
        public static IPAddress BroadcastAddress { get; set; } = IPAddress.Broadcast;

        #endregion 字段

        #region 构造

        /// <summary>
        /// UDP服务
        /// </summary>
        /// <param name="clientTypeEnum"></param>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <param name="timeout"></param>
        /// <param name="mqport"></param>
        public UdpServer(ClientTypeEnum clientTypeEnum = ClientTypeEnum.RALNEBEX_TEACHER,
            IPAddress ip = null, int port = 6669, int timeout = 2000, int mqport = 2000)
        {
            this._ip = ip;
            this._port = port;
            this._timeout = timeout;
            this._mqport = mqport;

            // Each instance runs one role only: the teacher side never listens and the other side
            // never sends.
            if (clientTypeEnum == ClientTypeEnum.RALNEBEX_TEACHER)
            {
                Thread timerthread = new Thread(StartTimer)
                {
                    IsBackground = true
                };
                timerthread.Start();
                Console.WriteLine(ip?.ToString());
            }
            else
            {
                Thread thread2 = new Thread(ListenTeacherUdp)
                {
                    IsBackground = true
                };
                thread2.Start();
            }
        }

        /// <summary>
        /// Takes effect on the next timer tick, since both the bind address and the IP written into
        /// the packet come from _ip.
        /// </summary>
        public void UpdateUdpIP(IPAddress ip)
        {
            this._ip = ip;
        }

        #endregion 构造

        #region 教师端广播发送

        /// <summary>
        /// 开启UDP定时广播
        /// </summary>
        private void StartTimer()
        {
            try
            {
                // Fires every _timeout milliseconds (2000 by default) and keeps firing because
                // AutoReset is true; the timer outlives the thread that creates it, which ends as
                // soon as this method returns.
                Broadcast = new System.Timers.Timer(_timeout)
                {
                    AutoReset = true, //每次都重新计数
                    Enabled = true //是否执行System.Timers.Timer.Elapsed事件
                };

                //注册timer的回调方法
                Broadcast.Elapsed += new ElapsedEventHandler(SendMainClientPacket);
                Logger.Info("启动广播定时器");
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// 定时广播发送消息
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void SendMainClientPacket(object source, ElapsedEventArgs e)
        {
            try
            {
                // A new socket is opened on every tick with port 0, which takes any free local
                // port; when _ip is the broadcast address it binds to any interface instead, and
                // _ip must be set before the first tick.
                using (UdpClient client = new UdpClient(new IPEndPoint(_ip == IPAddress.Broadcast ? IPAddress.Any : _ip, 0)))
                {
                    IPEndPoint ep = new IPEndPoint(BroadcastAddress, _port);

                    // The operation code is the ushort value of TONGPING, 2 bytes in the machine's
                    // byte order.
                    byte[] buf1 = BitConverter.GetBytes((ushort)OperateEnum.TONGPING);

                    //教师端信息中包含教师端的IP信息和MQ服务使用的PORT信息
                    string dataStr = ConvertJson.SerializeObject(new UdpObject
                    {
                        IP = _ip.ToString(),
                        Port = _mqport
                    });

                    byte[] buf2 = Encoding.UTF8.GetBytes(dataStr);
                    // The frame is 6 header bytes plus the JSON. A 40-byte JSON body gives a
                    // 46-byte datagram, with the code in bytes 0-1, the length 40 in bytes 2-5 and
                    // the body from byte 6.
                    byte[] sdBuf = new byte[6 + buf2.Length];

                    byte[] lenBuf = BitConverter.GetBytes(buf2.Length);
                    Array.Copy(buf1, 0, sdBuf, 0, 2);
                    Array.Copy(lenBuf, 0, sdBuf, 2, 4);
                    Array.Copy(buf2, 0, sdBuf, 6, buf2.Length);

                    client.Send(sdBuf, sdBuf.Length, ep);
                    Console.WriteLine(dataStr);
                }
            }
            catch (SocketException se) //多个程序绑定同一端口地址引发SocketException
            {
                // The socket error code is passed to subscribers before it is logged, so callers
                // can react to binding problems.
                SocketErrorEventHandler?.Invoke(se.SocketErrorCode);
                Logger.Error(se);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #endregion 教师端广播发送

        #region 学生端广播接收

        /// <summary>
        /// UDP监听教师端
        /// </summary>
        private void ListenTeacherUdp()
        {
            try
            {
                Logger.Info("启动ListenTeacherUdp");
                //获取本端的ep
                IPEndPoint remoteEP = new IPEndPoint(IPAddress.Any, _port);
                //绑定本地监听端口
                client = new UdpClient(new IPEndPoint(IPAddress.Any, _port));
                while (!GroupUdpExit)
                {
                    //客户端等待远端服务端的消息发过来，该方法会线程阻塞
                    //receive方法用于接收消息, receive会将远端地址及端口传给remoteEp
                    byte[] buf = client.Receive(ref remoteEP);

                    try
                    {
                        string remoteip = remoteEP.Address.ToString();
                        byte[] _flagBuf = new byte[2];
                        Array.Copy(buf, 0, _flagBuf, 0, 2);

                        ushort flag = BitConverter.ToUInt16(_flagBuf, 0);
                        // Every datagram goes to GetTeacherInfo whatever its operation code.
                        GetTeacherInfo(buf, remoteip);
                        Thread.Sleep(_delay);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                    }
                }
                client?.Close();
                Logger.Info("结束ListenTeacherUdp");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// 解析教师端广播消息获取教师端信息
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="remoteip"></param>
        private void GetTeacherInfo(byte[] buf, string remoteip)
        {
            try
            {
                //消息格式：指令（2bytes）+数据长度（4bytes）+内容
                if (buf == null || buf.Length < 6)
                {
                    return;
                }
                byte[] _lenBuf = new byte[4];
                //长度
                Array.Copy(buf, 2, _lenBuf, 0, 4);

                int dataLen = BitConverter.ToInt32(_lenBuf, 0);
                // A negative length, or one longer than the bytes after the header, drops the
                // frame, so a 20-byte datagram accepts lengths 0 to 14. Trailing bytes beyond the
                // stated length are ignored.
                if (dataLen < 0 || dataLen > buf.Length - 6)
                {
                    return;
                }
                byte[] _dataBuf = new byte[dataLen];
                //数据
                Array.Copy(buf, 6, _dataBuf, 0, dataLen);

                string dataStr = Encoding.UTF8.GetString(_dataBuf);

                var data = ConvertJson.DeserializeJsonToObject<UdpObject>(dataStr);
                if (data != null)
                {
                    // The address in the JSON is replaced by the datagram's source address, so
                    // listeners connect to where the packet came from.
                    data.IP = remoteip;
                    BroadcastEventHandler?.Invoke(data);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #endregion 学生端广播接收

        #region 释放资源
        public void Dispose()
        {
            try
            {
                // The flag is set first so the loop can exit, and closing the client then unblocks
                // a pending Receive.
                GroupUdpExit = true;
                Broadcast?.Dispose();
                client?.Close();
            }
            catch (Exception er)
            {
                Logger.Error(er);
            }
        }
        #endregion
    }
}
