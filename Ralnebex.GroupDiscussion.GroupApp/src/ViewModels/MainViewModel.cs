/*
 * Links this group app to a teacher through the distributed event bus. The constructor hooks MQTT
 * connect and disconnect and teacher discovery, subscribes to five teacher events, and only then
 * starts listening. The ClientId from the connection is the key: screen-share and IP requests
 * naming another ClientId are ignored, while RadioEto and DismissGroupEto act on every group. The
 * IP learned from IPEto is kept so later renames can be sent as UpdateGroupEto. Broadcast
 * addresses drive a single full-screen player window on the UI thread, and dismissal stops
 * sharing, closes the player and stops the client on a background task.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Threading;
using Ralnebex.GroupDiscussion.Blackboard;
using Ralnebex.GroupDiscussion.Client;
using Ralnebex.GroupDiscussion.Common;
using Ralnebex.GroupDiscussion.Contracts.Group;
using Ralnebex.GroupDiscussion.Contracts.ScreenShare;
using Ralnebex.GroupDiscussion.Group;
using Ralnebex.GroupDiscussion.Model;
using Ralnebex.GroupDiscussion.ScreenShare;
using Ralnebex.GroupDiscussion.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows;

namespace Ralnebex.GroupDiscussion.ViewModels
{
    /// <summary>
    /// 小组端：与教师端的通讯（IPEto→GroupEto、屏幕共享、广播播放、解散）及小组名称
    /// </summary>
    public class MainViewModel : ViewModelBase,
        IDistributedEventHandler<IPEto>,
        IDistributedEventHandler<ScreenShareEto>,
        IDistributedEventHandler<ReScreenShareEto>,
        IDistributedEventHandler<RadioEto>,
        IDistributedEventHandler<DismissGroupEto>
    {
        private readonly IDistributedEventBus distributedEventBus;
        private readonly ILocalEventBus localEventBus;
        private readonly IClient client;

        /// <summary>
        /// 本小组的MQTT客户端Id（连接成功时得到），教师端以它指明消息的目标小组
        /// </summary>
        private string clientId;

        /// <summary>
        /// 教师端看到的本小组IP（来自IPEto）
        /// </summary>
        private string ip;

        /// <summary>
        /// At most one player window is held; it is created for the first non-empty address and set
        /// back to null by its Closed handler.
        /// </summary>
        private FullScreenWindow fullScreenWindow;

        private bool _IsConnected;
        /// <summary>
        /// The machine's host name is the group name until the user sets another.
        /// </summary>
        private string _GroupName = Dns.GetHostName();
        private string _RadioAddress = string.Empty;
        /// <summary>
        /// Discovery replaces the whole list, so the Set call in Teachers raises a change
        /// notification instead of the list being edited in place.
        /// </summary>
        private List<UdpEquipment> _Teachers = new List<UdpEquipment>();

        public MainViewModel(IMqttService mqttService, IDistributedEventBus distributedEventBus, ILocalEventBus localEventBus, IClient client)
        {
            this.distributedEventBus = distributedEventBus;
            this.localEventBus = localEventBus;
            this.client = client;
            mqttService.ClientConnect += MqttService_ClientConnect;
            mqttService.ClientDisConnect += MqttService_ClientDisConnect;
            client.TeacherDiscovered += Client_TeacherDiscovered;
            distributedEventBus.Subscribe<IPEto>(this);
            distributedEventBus.Subscribe<ScreenShareEto>(this);
            distributedEventBus.Subscribe<ReScreenShareEto>(this);
            distributedEventBus.Subscribe<RadioEto>(this);
            distributedEventBus.Subscribe<DismissGroupEto>(this);
            // Listening starts once ClientConnect is hooked, so the connection (and its ClientId)
            // to the first teacher heard is never missed.
            client.StartGroup(IPHelper.GetLocalIP());
        }

        /// <summary>
        /// 是否已连接教师端
        /// </summary>
        public bool IsConnected
        {
            get => _IsConnected;
            set => Set(() => IsConnected, ref _IsConnected, value);
        }

        /// <summary>
        /// 小组名称；连接教师端后修改会通知教师端
        /// </summary>
        public string GroupName
        {
            get => _GroupName;
            set
            {
                if (string.IsNullOrWhiteSpace(value) || value == _GroupName)
                {
                    return;
                }
                Set(() => GroupName, ref _GroupName, value);
                // ip stays null until an IPEto for this group has been answered, so a rename
                // before that only changes the local name; the teacher then receives it in the
                // GroupEto reply.
                if (IsConnected && ip != null)
                {
                    // Not awaited: the setter returns before the publish completes.
                    distributedEventBus.PublishAsync(new UpdateGroupEto { GroupName = value, IP = ip, ClientId = clientId });
                }
            }
        }

        /// <summary>
        /// 正在全屏播放的广播地址，空为未播放
        /// </summary>
        public string RadioAddress
        {
            get => _RadioAddress;
            private set => Set(() => RadioAddress, ref _RadioAddress, value);
        }

        /// <summary>
        /// 已发现的教师端
        /// </summary>
        public List<UdpEquipment> Teachers
        {
            get => _Teachers;
            private set => Set(() => Teachers, ref _Teachers, value);
        }

        /// <summary>
        /// Each read of these command properties builds a new RelayCommand.
        /// </summary>
        public RelayCommand ShowBlackboardCommand => new RelayCommand(() => localEventBus.Publish(new ShowBlackboardEto()));

        public RelayCommand ShowAnnotationCommand => new RelayCommand(() => localEventBus.Publish(new ShowAnnotationEto()));

        /// <summary>
        /// 连接所选（IsChecked）的教师端
        /// </summary>
        public RelayCommand ConnectTeacherCommand => new RelayCommand(() =>
        {
            // Only the first checked teacher is connected; with none checked the command does
            // nothing.
            var teacher = Teachers.FirstOrDefault(t => t.IsChecked);
            if (teacher != null)
            {
                client.ConnectTeacher(teacher.Ip);
            }
        });

        public RelayCommand ShowTeachersCommand => new RelayCommand(() => new MainUdpWindow { Owner = Application.Current.MainWindow }.ShowDialog());

        /// <summary>
        /// 未连接时设置小组名称，连接后修改小组名称
        /// </summary>
        public RelayCommand ShowGroupSetCommand => new RelayCommand(() =>
        {
            if (IsConnected)
            {
                new UpdateGroupWindow { Owner = Application.Current.MainWindow }.ShowDialog();
            }
            else
            {
                new GroupSetWindow().ShowDialog();
            }
        });

        /// <summary>
        /// 修改小组名称（参数为新名称）
        /// </summary>
        public RelayCommand<string> UpdateGroupCommand => new RelayCommand<string>(name => GroupName = name);

        private Task MqttService_ClientConnect(MqttConnectEventArgs arg)
        {
            // Every targeted handler below compares against this value; before the first
            // connection it is null.
            clientId = arg.ClientId;
            IsConnected = true;
            Logger.Info("已连接教师端");
            return Task.CompletedTask;
        }

        private bool MqttService_ClientDisConnect(MqttDisConnectEventArgs arg)
        {
            IsConnected = false;
            Logger.Info("与教师端断开");
            // The client reconnects to the same teacher.
            return true;
        }

        private void Client_TeacherDiscovered(IEnumerable<Equipment> teachers)
        {
            var checkedIps = Teachers.Where(t => t.IsChecked).Select(t => t.Ip).ToList();
            Teachers = teachers.Select(t => new UdpEquipment { Name = t.Name, Ip = t.Ip, IsChecked = checkedIps.Contains(t.Ip) }).ToList();
        }

        /// <summary>
        /// 教师端逐个询问：被点名的小组以小组名称和教师端看到的IP应答
        /// </summary>
        public async Task HandleEventAsync(IPEto eventData)
        {
            if (eventData.ClientId != clientId)
            {
                return;
            }
            // Remembered so later renames are published with the same IP the teacher saw.
            ip = eventData.IP;
            await distributedEventBus.PublishAsync(new GroupEto { GroupName = GroupName, IP = ip, ClientId = clientId });
        }

        /// <summary>
        /// 教师端请求本小组共享屏幕
        /// </summary>
        public Task HandleEventAsync(ScreenShareEto eventData)
        {
            if (eventData.ClientId == clientId)
            {
                CustomFun.StartScreenShare(eventData.IP);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// 广播结束后重新共享屏幕，并请教师端重新拉流
        /// </summary>
        public async Task HandleEventAsync(ReScreenShareEto eventData)
        {
            if (eventData.ClientId != clientId)
            {
                return;
            }
            CustomFun.StartScreenShare(eventData.IP);
            // The reply carries the IP from this event, not the stored ip field.
            await distributedEventBus.PublishAsync(new ReGroupEto { GroupName = GroupName, IP = eventData.IP, ClientId = clientId });
        }

        /// <summary>
        /// 全屏播放广播地址；空地址结束播放
        /// </summary>
        public Task HandleEventAsync(RadioEto eventData)
        {
            // No ClientId check here, so every connected group plays the broadcast.
            ShowRadio(eventData.Address);
            return Task.CompletedTask;
        }

        /// <summary>
        /// 教师端解散小组：停止共享和播放，断开教师端
        /// </summary>
        public Task HandleEventAsync(DismissGroupEto eventData)
        {
            Logger.Info("教师端解散小组");
            CustomFun.StopScreenShare();
            ShowRadio(string.Empty);
            IsConnected = false;
            // Stopped off the MQTT receive thread, which is the one delivering this event.
            Task.Run(() => client.Stop());
            return Task.CompletedTask;
        }

        /// <summary>
        /// 记下广播地址并全屏播放；空地址关闭播放窗口
        /// </summary>
        private void ShowRadio(string address)
        {
            // Set on the calling thread before the window work runs, with null stored as empty.
            RadioAddress = address ?? string.Empty;
            try
            {
                // Runs inline on the UI thread, otherwise it is queued; once queued, exceptions
                // inside the lambda are not caught by this try.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    if (string.IsNullOrEmpty(address))
                    {
                        // The empty address stops the player's decoder before the window closes.
                        fullScreenWindow?.UpdateAddress(string.Empty);
                        fullScreenWindow?.Close();
                        return;
                    }
                    if (fullScreenWindow == null)
                    {
                        fullScreenWindow = new FullScreenWindow(address);
                        fullScreenWindow.Closed += (s, e) => fullScreenWindow = null;
                        fullScreenWindow.Show();
                    }
                    else
                    {
                        // An open window only switches to the new address instead of being
                        // recreated.
                        fullScreenWindow.UpdateAddress(address);
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
