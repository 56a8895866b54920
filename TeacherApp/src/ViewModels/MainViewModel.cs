/*
 * Drives the teacher side of a group discussion session. It tracks student group clients as they
 * connect and disconnect over MQTT, shows each group's RTSP stream as a tile, and lets the teacher
 * enlarge, broadcast, compare, mute and dismiss groups. A connect puts the client into Clientlst
 * (client id to IP). A later GroupEto adds the matching tile to AddressList and publishes a
 * ScreenShareEto, and broadcast or same-screen messages follow after a two-second wait. Tiles are
 * hidden by blanking Address and restored from BackAddress, and ShowType (1 main list, 2 contrast
 * list) decides which list ClearAddress, RecoverAddress and the audio toggle act on. Networking
 * starts in the constructor when the stored activation flag says the software is active, or later
 * once activation with a registration code succeeds.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Threading;
using Ralnebex.GroupDiscussion.Client;
using Ralnebex.GroupDiscussion.Common;
using Ralnebex.GroupDiscussion.Contracts.Group;
using Ralnebex.GroupDiscussion.Contracts.ScreenShare;
using Ralnebex.GroupDiscussion.Group;
using Ralnebex.GroupDiscussion.ScreenShare;
using Ralnebex.GroupDiscussion.EventHandlers;
using Ralnebex.GroupDiscussion.Models;
using Ralnebex.GroupDiscussion.Utils;
using Ralnebex.GroupDiscussion.ViewModels;
using Ralnebex.GroupDiscussion.Views;
using Ookii.Dialogs.WinForms;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using VistaFolderBrowserDialog = Ookii.Dialogs.WinForms.VistaFolderBrowserDialog;
using static Ralnebex.GroupDiscussion.Utils.RegisterHelper;
using Ralnebex.GroupDiscussion.Contracts.SoftwareTrial;
using Window = System.Windows.Window;

namespace Ralnebex.GroupDiscussion.ViewModels
{
	/// <summary>
	/// Receives GroupEto, ReGroupEto and UpdateGroupEto from the distributed bus through
	/// HandleEventAsync, and SoftwaretrialEto from the local bus through HandleEvent.
	/// </summary>
	public class MainViewModel : ViewModelBase, IDistributedEventHandler<EventData>, IEventHandler, ILocalEventHandler<SoftwaretrialEto>
	{
		public string Name { get; }

		private readonly IService service;
		private readonly IMqttService mqttService;
		/// <summary>
		/// Receives UpdateSoftEto, which CheckUpdateCommand publishes on the local bus; it is
		/// subscribed in the constructor.
		/// </summary>
		private UpdateSoftHandler _UpdateSoftHandler = new UpdateSoftHandler();
		private readonly IDistributedEventBus distributedEventBus;
		private readonly ILocalEventBus localEventBus;
		/// <summary>
		/// Connected MQTT clients, keyed by client id with the client's IP as value. Lookups from a
		/// tile go the other way, by value; when no entry has that IP, FirstOrDefault yields a
		/// default pair and the client id is null.
		/// </summary>
		private readonly Dictionary<string, string> Clientlst = new Dictionary<string, string>();
		/// <summary>
		/// Holds the ScreenShareEto last published for a newly joined group; only HandleEventAsync
		/// writes it.
		/// </summary>
		private EventData LastEventData;

		private double _screenHeight;
		/// <summary>
		/// Zero means not yet computed: the getter then derives half the primary screen height
		/// minus 30 (1080 gives 510) and caches it, so setting 0 makes the next read recompute.
		/// </summary>
		public double ScreenHeight
		{
			get
			{
				if (_screenHeight == 0)
				{
					_screenHeight = SystemParameters.PrimaryScreenHeight / 2 - 30;
				}
				return _screenHeight;
			}
			set
			{
				_screenHeight = value;
				RaisePropertyChanged(nameof(ScreenHeight));
			}
		}

		private double _screenWidth;
		/// <summary>
		/// Tile width, recomputed wherever a tile list changes. Under five tiles it is half the
		/// primary width minus 60 (1920 gives 900); from five on it is a third minus 40 (1920 gives
		/// 600). A zero value falls back to the two-column width.
		/// </summary>
		public double ScreenWidth
		{
			get
			{
				if (_screenWidth == 0)
				{
					_screenWidth = SystemParameters.PrimaryScreenWidth / 2 - 60;
				}
				return _screenWidth;
			}
			set
			{
				_screenWidth = value;
				RaisePropertyChanged(nameof(ScreenWidth));
			}
		}

		/// <summary>
		/// Always the two-column width, independent of ScreenWidth and of any tile count.
		/// </summary>
		public double ConcatScreenWidth
		{
			get { return SystemParameters.PrimaryScreenWidth / 2 - 60; }
		}

		private ObservableCollection<AddressInfo> _addressList = new ObservableCollection<AddressInfo>();
		public ObservableCollection<AddressInfo> AddressList
		{
			get { return _addressList; }
			set
			{
				_addressList = value;
				RaisePropertyChanged(nameof(AddressList));
			}
		}

		private ObservableCollection<AddressInfo> _contrastAddressList = new ObservableCollection<AddressInfo>();
		public ObservableCollection<AddressInfo> ContrastAddressList
		{
			get { return _contrastAddressList; }
			set
			{
				_contrastAddressList = value;
				RaisePropertyChanged(nameof(ContrastAddressList));
			}
		}

		/// <summary>
		/// Applies the same under-five / five-or-more width rule to the contrast list. It is
		/// attached in the constructor to the collection instance that exists then, so it fires on
		/// Add and Clear of that instance.
		/// </summary>
		private void ContrastAddressList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			try
			{
				if (ContrastAddressList.Count < 5)
				{
					ScreenWidth = SystemParameters.PrimaryScreenWidth / 2 - 60;
				}
				else
				{
					ScreenWidth = SystemParameters.PrimaryScreenWidth / 3 - 40;
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}

		private int _showType = 1;
		/// <summary>
		/// Selects the active view: 1 for the main tile list, 2 for the contrast list.
		/// ClearAddress, RecoverAddress and OnPlayAudio do nothing for any other value, and
		/// ReGroupEto is ignored while it is 2.
		/// </summary>
		public int ShowType
		{
			get { return _showType; }
			set
			{
				_showType = value;
				RaisePropertyChanged(nameof(ShowType));
			}
		}

		private bool _ShowFullWin;
		/// <summary>
		/// True while a full-screen window opened by OnFullScreen or OnRadio is open; that window's
		/// Closed handler resets it. The disconnect handler uses it to choose which exit routine to
		/// run.
		/// </summary>
		public bool ShowFullWin
		{
			get { return _ShowFullWin; }
			set
			{
				Set(() => ShowFullWin, ref _ShowFullWin, value);
			}
		}
		private bool _FullRadio;
		/// <summary>
		/// Set together with ShowFullWin only by OnFullScreen and cleared when that window closes;
		/// OnRadio leaves it untouched.
		/// </summary>
		public bool FullRadio
		{
			get { return _FullRadio; }
			set
			{
				Set(() => FullRadio, ref _FullRadio, value);
			}
		}

		/// <summary>
		/// Broadcast state. IsRadio says a group's stream is being sent out, and _Address and
		/// _ClientId hold that stream and its client id so SendRadioCast can send the same
		/// broadcast to a group that joins later. Only UpdateRadioStatus writes these.
		/// </summary>
		private bool IsRadio { get; set; } = false;
		private string _Address { get; set; }
		private string _ClientId { get; set; }
		public string AutoStart
		{
			get { return _AutoStart; }
			set
			{
				Set(() => AutoStart, ref _AutoStart, value);
			}
		}

		/// <summary>
		/// 软件版本
		/// </summary>
		public string Version
		{
			get
			{
				return Assembly.GetExecutingAssembly().GetName().Version.ToString();
			}
		}

		/// <summary>
		/// Empty when the stored AutoStart setting is missing or empty, otherwise the stored text;
		/// the config is read twice.
		/// </summary>
		string _AutoStart = string.IsNullOrEmpty(RegisterHelper.GetConfig("AutoStart")) ? string.Empty : RegisterHelper.GetConfig("AutoStart");
		private List<AddressInfo> _selectedItems = new List<AddressInfo>();
		//定义是否需要激活软件
		private bool _IsNoActiveSoft = !GetSoftActive();
		/// <summary>
		/// Subscribes to three group event types on the distributed bus and to software update and
		/// trial events on the local bus. Networking starts here only when the software is active;
		/// otherwise the IsNoActiveSoft setter starts it after a successful activation. Name is the
		/// local host name.
		/// </summary>
		public MainViewModel(IService service, IMqttService mqttService, IDistributedEventBus distributedEventBus, ILocalEventBus localEventBus)
		{
			Name = Dns.GetHostName();
			this.service = service;
			this.mqttService = mqttService;
			this.distributedEventBus = distributedEventBus;
			this.distributedEventBus.Subscribe<GroupEto>(this);
			this.distributedEventBus.Subscribe<ReGroupEto>(this);
			this.distributedEventBus.Subscribe<UpdateGroupEto>(this);
			//软件更新
			localEventBus.Subscribe<UpdateSoftEto>(_UpdateSoftHandler);
			//订阅激活软件
			localEventBus.Subscribe<SoftwaretrialEto>(this);
			this.localEventBus = localEventBus;
			//启动
			if (!IsNoActiveSoft)
			{
				//进入主页面
				StartGroupDiscuss();
			}
			//监听对比集合
			ContrastAddressList.CollectionChanged += ContrastAddressList_CollectionChanged;
		}

		/// <summary>
		/// 返回小组名称
		/// </summary>
		/// <returns></returns>
		public Dictionary<string, string> GetClientlst()
		{
			return Clientlst;
		}

		/// <summary>
		/// Hooks the socket-error and MQTT connect/disconnect handlers and starts the teacher
		/// service on the local IP. Each call adds another subscription to each event, so a second
		/// call makes every handler run twice per event. Failures are only logged.
		/// </summary>
		private void StartGroupDiscuss()
		{
			try
			{
				service.SocketErrorEvent += Service_SocketErrorEvent;
				service.StartTeacher(IPHelper.GetLocalIP());
				mqttService.ClientConnect += MqttService_ClientConnect;
				mqttService.ClientDisConnect += MqttService_ClientDisConnect;
			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
		}

		/// <summary>
		/// Only a client present in Clientlst has any effect; the handler returns true in every
		/// case. The UI work is queued after the entry is removed, so the toolbar count already
		/// excludes this client, e.g. three groups become "2组".
		/// </summary>
		private bool MqttService_ClientDisConnect(MqttDisConnectEventArgs arg)
		{
			if (Clientlst.ContainsKey(arg.ClientId))
			{
				Clientlst.Remove(arg.ClientId);
				//松开小组链接
				DispatcherHelper.CheckBeginInvokeOnUI(() =>
				{
					try
					{
						if (Application.Current.MainWindow is DesktopToolbarWindow desktopToolbarWindow)
						{
							var desktopToolbarViewModel = desktopToolbarWindow.DataContext as DesktopToolbarViewModel;
							desktopToolbarViewModel.GroupNumber = Clientlst.Count.ToString() + "组";
						}
						Logger.Info($"移除前小组数量{AddressList.Count}");
						Logger.Info("ClientDisConnect: " + arg.Ip);
						var address = AddressList.FirstOrDefault(r => r.IP == arg.Ip);
						// Without a tile for this IP the handler stops here, so a full-screen
						// window showing this client is also left open.
						if (address == null)
						{
							return;
						}
						Logger.Info("ClientDisConnect: 移除" + arg.Ip);
						//清空小组信息
						address.Address = "";

						// The tile's Address is blanked before it leaves the list, and the width
						// is then recomputed from the new count.
						AddressList.Remove(address);
						Logger.Info($"移除后小组数量{AddressList.Count}");
						if (AddressList.Count < 5)
						{
							ScreenWidth = SystemParameters.PrimaryScreenWidth / 2 - 60;
						}
						else
						{
							ScreenWidth = SystemParameters.PrimaryScreenWidth / 3 - 40;
						}
						// Closes only the first full-screen window showing this client. When
						// ShowFullWin is set, the OnFullScreen exit path runs, which stops a
						// broadcast only if one is active. Otherwise the OnRadio exit path runs,
						// which always stops it and restarts every client's stream.
						foreach (Window window in Application.Current.Windows)
						{
							if (window is FullScreenWindow screenWindow && screenWindow.ClientId == arg.ClientId)
							{
								screenWindow?.Button_Exit(null, null);
								if (ShowFullWin)
								{
									ExitButton1_Click(null, null);
									break;
								}
								ExitButton_Click(null, null);
								break;
							}
						}
					}
					catch (Exception ex)
					{
						Logger.Error(ex);
					}

				});
			}
			return true;
		}

		/// <summary>
		/// Registers a new client and keeps publishing an IPEto for it until its tile appears. The
		/// method returns a completed task at once; the publishing loop runs detached on the thread
		/// pool.
		/// </summary>
		private Task MqttService_ClientConnect(MqttConnectEventArgs arg)
		{
			// Once seven clients are tracked, further connects are ignored entirely. A count of 6
			// still admits one more (6 is not > 6), giving 7, and the next connect sees 7 and
			// returns.
			if (Clientlst.Count > 6)
			{
				return Task.FromResult(0);
			}
			// A reconnect with a known client id skips registration but still runs the publish
			// loop below.
			if (!Clientlst.ContainsKey(arg.ClientId))
			{
				Clientlst.Add(arg.ClientId, arg.Ip);

				DispatcherHelper.CheckBeginInvokeOnUI(() =>
				{
					if (Application.Current.MainWindow is DesktopToolbarWindow desktopToolbarWindow)
					{
						var desktopToolbarViewModel = desktopToolbarWindow.DataContext as DesktopToolbarViewModel;
						desktopToolbarViewModel.GroupNumber = Clientlst.Count.ToString() + "组";
					}
				});
			}
			var temp_arg = arg;
			Task.Run(async () =>
			{
				try
				{
					//先拉取组地址再发送连接成功 否则会导致广播暂停又拉流实现小组播放
					do
					{
						//判读导致有时会组没有连上的时候，
						//发送连接成功消息，重新拉流
						await Task.Delay(300);
						//IP对应clientid
						await distributedEventBus.PublishAsync(new IPEto()
						{
							IP = temp_arg.Ip,
							ClientId = temp_arg.ClientId
						});
						await Task.Delay(300);
					}
					// The do-while publishes at least once. It then repeats about every 600 ms
					// until a tile with this IP is in AddressList (added when the group's GroupEto
					// is handled) or the client has disconnected and left Clientlst.
					while (AddressList.FirstOrDefault(r => r.IP == temp_arg.Ip) == null
					&& Clientlst.ContainsKey(temp_arg.ClientId));
				}
				catch (Exception e)
				{
					Logger.Error(e);
				}
			});
			return Task.FromResult(0);
		}

		/// <summary>
		/// Re-reads the local IP and hands it to the service's UDP side. OnDismissGroup also calls
		/// this directly, and the SocketError argument is not used.
		/// </summary>
		private void Service_SocketErrorEvent(SocketError obj)
		{
			service.UpdateUdpIP(IPHelper.GetLocalIP());
		}

		/// <summary>
		/// Dispatches on the exact runtime type, so a subclass of one of the three event types
		/// matches no branch. Work on AddressList is queued to the UI thread, while the publishes
		/// here go on without waiting for it.
		/// </summary>
		public async Task HandleEventAsync(EventData eventData)
		{
			if (eventData.GetType() == typeof(GroupEto))
			{
				// The tile URL is fixed to port 51888 and path stream0 on the group's IP. The same
				// string is kept in BackAddress so a blanked tile can be restored.
				string address = "rtsp://" + (eventData as GroupEto).IP + ":51888/stream0";
				DispatcherHelper.CheckBeginInvokeOnUI(() =>
				{
					var addressInfo = new AddressInfo()
					{
						GroupName = (eventData as GroupEto).GroupName,
						Address = address,
						BackAddress = address,
						IP = (eventData as GroupEto).IP
					};
					Logger.Info("连接小组" + (eventData as GroupEto).GroupName);

					AddAddressList(addressInfo);
					if (AddressList.Count < 5)
					{
						ScreenWidth = SystemParameters.PrimaryScreenWidth / 2 - 60;
					}
					else
					{
						ScreenWidth = SystemParameters.PrimaryScreenWidth / 3 - 40;
					}
				});
				// After the tile is queued, the group is told to share its screen. Then, depending
				// on IsRadio, it either receives the active broadcast or, if same-screen is
				// ticked, the teacher's own stream.
				LastEventData = new ScreenShareEto() { IP = (eventData as GroupEto).IP, ClientId = eventData.ClientId };
				await distributedEventBus.PublishAsync(LastEventData);
				if (IsRadio)
				{
					await SendRadioCast((eventData as GroupEto).IP);
				}
				else
				{
					await SendSameScreen((eventData as GroupEto).IP, eventData.ClientId);
				}
			}
			else if (eventData.GetType() == typeof(ReGroupEto))
			{
				if (ShowType == 2)
				{
					return;
				}
				// The group's tile gets its stream back from BackAddress; an IP with no tile
				// changes nothing.
				var address = AddressList.FirstOrDefault(p => p.IP == (eventData as ReGroupEto).IP);
				if (address != null)
				{
					address.Address = address.BackAddress;
				}
				Logger.Info("重新拉流显示：" + (eventData as GroupEto).GroupName);
			}
			else if (eventData.GetType() == typeof(UpdateGroupEto))
			{
				// Renames the tile whose IP matches; an unknown IP changes nothing.
				DispatcherHelper.CheckBeginInvokeOnUI(() =>
				{
					var address = AddressList.FirstOrDefault(r => r.IP == (eventData as UpdateGroupEto).IP);
					if (address != null)
					{
						address.GroupName = (eventData as UpdateGroupEto).GroupName;
					}
				});
				Logger.Info("更新小组名称：" + (eventData as UpdateGroupEto).GroupName);
			}
		}

		/// <summary>
		/// After a two-second wait, and only if the toolbar's same-screen option is ticked, blanks
		/// the new group's tile and publishes a RadioEto with the teacher's own stream for that
		/// client. If the main window is not the toolbar window, the access throws and is only
		/// logged.
		/// </summary>
		private async Task SendSameScreen(string IP, string clinetId)
		{
			await Task.Delay(2000);
			DispatcherHelper.CheckBeginInvokeOnUI(() =>
			{
				try
				{
					if ((Application.Current.MainWindow as DesktopToolbarWindow).DataContext is DesktopToolbarViewModel desktopToolbarModel)
					{
						if (desktopToolbarModel.IsSameScreenChecked)
						{
							string ip = string.Empty;
							// The loop keeps the last connected network that passes the filter; if
							// none passes, ip stays empty and the URL below has no host.
							foreach (var network in NetWorkHelper.GetNetWorks())
							{
								//网卡连接状态：true为已经连接，false为未连接
								//ipv4地址不会是192.168.137网段（当电脑连接WiFi共享时该网段会改变），如果处于连接状态就记录下该网卡的数据
								if (network.IsConnect == true && !network.IP.StartsWith("192.168.137"))
								{
									ip = network.IP;
								}
							}
							//广播
							string address = "rtsp://" + ip + ":51888/stream0";
							var temp = AddressList.FirstOrDefault(r => r.IP == IP);
							if (temp != null)
							{
								temp.Address = "";
							}
							distributedEventBus.PublishAsync(new RadioEto() { Address = address, ClientId = clinetId });
						}
					}
				}
				catch (Exception e)
				{
					Logger.Error(e);
				}
			});
		}

		/// <summary>
		/// After a two-second wait, blanks the new group's tile and republishes the current
		/// broadcast from _Address and _ClientId. If the broadcast ended during the wait, both
		/// values are empty.
		/// </summary>
		private async Task SendRadioCast(string IP)
		{
			await Task.Delay(2000);
			DispatcherHelper.CheckBeginInvokeOnUI(() =>
			{
				try
				{
					var temp = AddressList.FirstOrDefault(r => r.IP == IP);
					if (temp != null)
					{
						temp.Address = "";
					}
					distributedEventBus.PublishAsync(new RadioEto() { Address = _Address, ClientId = _ClientId });
				}
				catch (Exception e)
				{
					Logger.Error(e);
				}
			});
		}

		/// <summary>
		/// Skips a group whose IP already has a tile, so a repeated GroupEto adds no duplicate and
		/// the existing tile keeps its name and address.
		/// </summary>
		private void AddAddressList(AddressInfo addressInfo)
		{
			try
			{
				if (AddressList.FirstOrDefault(p => p.IP == addressInfo.IP) == null)
				{
					AddressList.Add(addressInfo);
					Logger.Info("添加列表 " + addressInfo.Address);
					Logger.Info($"当前小组数量{AddressList.Count}");
				}
			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
		}

		/// <summary>
		/// Blanks Address on every tile of the current view before a full-screen or contrast window
		/// opens. BackAddress is left intact so RecoverAddress can restore it.
		/// </summary>
		private void ClearAddress()
		{
			if (ShowType == 1)
				foreach (var addressInfo in AddressList)
					addressInfo.Address = "";
			if (ShowType == 2)
				foreach (var addressInfo in ContrastAddressList)
					addressInfo.Address = "";
		}

		/// <summary>
		/// Restores every tile of the current view from BackAddress.
		/// </summary>
		private void RecoverAddress()
		{
			if (ShowType == 1)
				foreach (var addressInfo in AddressList)
				{
					addressInfo.Address = addressInfo.BackAddress;
					// IsPlayAudio is written false and then back to its saved value. It ends
					// unchanged, but a setter that reacts to changes sees the audio turned off and
					// on again.
					var isPlayAudio = addressInfo.IsPlayAudio;
					addressInfo.IsPlayAudio = false;
					addressInfo.IsPlayAudio = isPlayAudio;
				}
			if (ShowType == 2)
				foreach (var addressInfo in ContrastAddressList)
				{
					addressInfo.Address = addressInfo.BackAddress;
					var isPlayAudio = addressInfo.IsPlayAudio;
					addressInfo.IsPlayAudio = false;
					addressInfo.IsPlayAudio = isPlayAudio;
				}
		}

		private RelayCommand<object> _fullScreenCommand;

		/// <summary>
		/// Gets the FullScreenCommand.
		/// </summary>
		public RelayCommand<object> FullScreenCommand
		{
			get
			{
				if (_fullScreenCommand == null)
				{
					_fullScreenCommand = new RelayCommand<object>(OnFullScreen);
				}
				return _fullScreenCommand;
			}
		}

		/// <summary>
		/// obj must be an AddressInfo; otherwise addressInfo is null and the next line throws
		/// outside any try. The stream address and name are captured before ClearAddress, because
		/// ClearAddress blanks this tile's Address too.
		/// </summary>
		private void OnFullScreen(object obj)
		{
			var addressInfo = obj as AddressInfo;
			var address = addressInfo.Address;
			var groupName = addressInfo.GroupName;
			//取出群组对应客户端ClientId,传入全屏视频下监听视频窗口

			ClearAddress();
			// The window is built 200 ms later on the UI thread via Dispatcher.Invoke. Its client
			// id comes from a reverse lookup by IP in Clientlst and is null if the group is not
			// connected.
			Task.Run(async () =>
			{
				await Task.Delay(200);
				System.Windows.Application.Current.Dispatcher.Invoke(() =>
				{
					try
					{
						Logger.Info("广播");
						var ClientId = Clientlst.FirstOrDefault(p => p.Value == addressInfo.IP).Key;
						FullScreenWindow fullScreenWindow = new FullScreenWindow(distributedEventBus, ClientId, ShowType)
						{
							ScreenImage =
					{
						Address = address,
						IsPlayAudio = true
					},
							GroupName =
					{
						Text = groupName
					}
						};
						// Exiting through this button stops a broadcast only if one was started
						// from inside the window (RadioFullCommand), then restores the tiles.
						fullScreenWindow.ExitButton.Click += ExitButton1_Click;
						// The owner is the first MainWindow in view 1 or the first ContrastWindow
						// in view 2.
						foreach (Window window in System.Windows.Application.Current.Windows)
						{
							if (ShowType == 1)
							{
								if (window is MainWindow mainWindow)
								{
									fullScreenWindow.Owner = mainWindow;
									break;
								}
							}
							if (ShowType == 2)
							{
								if (window is ContrastWindow contrastWindow)
								{
									fullScreenWindow.Owner = contrastWindow;
									break;
								}
							}
						}

						fullScreenWindow.Show();
						//显示全屏
						ShowFullWin = true;
						FullRadio = true;
						fullScreenWindow.Closed += (s, e) =>
						{
							ShowFullWin = false;
							FullRadio = false;
						};
					}
					catch (Exception e)
					{
						Logger.Error(e);
					}
				});
			});
		}

		/// <summary>
		/// Exit path for windows opened by OnFullScreen, also run by the disconnect handler when
		/// ShowFullWin is set.
		/// </summary>
		private void ExitButton1_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (IsRadio)
				{
					UpdateRadioStatus(false);
					ReScreenShare();
				}
				RecoverAddress();
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}


		private RelayCommand<FullScreenWindow> _RadioFullCommand;

		/// <summary>
		/// 广播CMD
		/// </summary>
		public RelayCommand<FullScreenWindow> RadioFullCommand
		{
			get
			{
				// Starts a broadcast from an open full-screen window, using the window's stream
				// address and client id; it does nothing while another broadcast is active. The
				// state is recorded only after the publish completes.
				return _RadioFullCommand ?? (_RadioFullCommand = new RelayCommand<FullScreenWindow>(
				async (obj) =>
				{
					try
					{
						if (!IsRadio)
						{
							Logger.Info("开始广播：" + obj.GroupName.Text);
							var ClientId = obj.ClientId;
							var address = obj.ScreenImage.Address;
							var groupName = obj.GroupName.Text;
							await distributedEventBus.PublishAsync(new RadioEto() { Address = obj.ScreenImage.Address, ClientId = ClientId });
							UpdateRadioStatus(true, address, ClientId);
						}
					}
					catch (Exception e)
					{
						Logger.Error(e);
					}
				}));
			}
		}

		//Radio
		private RelayCommand<object> _RadioCommand;

		/// <summary>
		/// Gets the RadioCommand.
		/// </summary>
		public RelayCommand<object> RadioCommand
		{
			get
			{
				if (_RadioCommand == null)
				{
					_RadioCommand = new RelayCommand<object>(OnRadio);
				}
				return _RadioCommand;
			}
		}

		/// <summary>
		/// Broadcasts a group and opens it full screen. The RadioEto goes out first, then the tiles
		/// are blanked and the window is built 200 ms later on the UI thread. Because that Task.Run
		/// is awaited, UpdateRadioStatus runs only after the window is shown. A non-AddressInfo
		/// argument throws inside the try and is only logged.
		/// </summary>
		private async void OnRadio(object obj)
		{
			var addressInfo = obj as AddressInfo;
			try
			{
				Logger.Info("开始广播：" + addressInfo.GroupName);
				var ClientId = Clientlst.FirstOrDefault(p => p.Value == addressInfo.IP).Key;
				var address = addressInfo.Address;
				var groupName = addressInfo.GroupName;
				await distributedEventBus.PublishAsync(new RadioEto() { Address = addressInfo.Address, ClientId = ClientId });
				//播放
				ClearAddress();
				await Task.Run(async () =>
				{
					await Task.Delay(200);
					System.Windows.Application.Current.Dispatcher.Invoke(() =>
					{
						try
						{
							Logger.Info("显示全屏");
							FullScreenWindow fullScreenWindow = new FullScreenWindow(distributedEventBus, ClientId, ShowType)
							{
								ScreenImage =
						{
						Address = address,
						IsPlayAudio = true
						},
								GroupName =
						{
						Text = groupName
						}
							};
							fullScreenWindow.ExitButton.Click += ExitButton_Click;
							foreach (Window window in System.Windows.Application.Current.Windows)
							{
								if (ShowType == 1)
								{
									if (window is MainWindow mainWindow)
									{
										fullScreenWindow.Owner = mainWindow;
										break;
									}
								}
								if (ShowType == 2)
								{
									if (window is ContrastWindow contrastWindow)
									{
										fullScreenWindow.Owner = contrastWindow;
										break;
									}
								}
							}

							fullScreenWindow.Show();
							ShowFullWin = true;
							fullScreenWindow.Closed += (s, e) =>
							{
								ShowFullWin = false;
							};
						}
						catch (Exception e)
						{
							Logger.Error(e);
						}
					});
				});
				UpdateRadioStatus(true, address, ClientId);
			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
		}

		/// <summary>
		/// Exit path for windows opened by OnRadio: it always clears the broadcast state, asks all
		/// clients to share again and restores the tiles. ReScreenShare is async void and not
		/// awaited, so RecoverAddress runs as soon as its first publish yields.
		/// </summary>
		private void ExitButton_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				UpdateRadioStatus(false);
				ReScreenShare();
				RecoverAddress();
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}

		/// <summary>
		/// Publishes an empty RadioEto, then one ReScreenShareEto per client in turn.
		/// </summary>
		private async void ReScreenShare()
		{
			//发送空的关闭RadioEto
			await distributedEventBus.PublishAsync(new RadioEto() { Address = "", ClientId = "" });
			//重启拉流
			foreach (var clientId in Clientlst.ToList())
			{
				// Clientlst was copied with ToList, so connects and disconnects during these
				// awaits do not disturb the loop.
				await distributedEventBus.PublishAsync(new ReScreenShareEto() { IP = clientId.Value, ClientId = clientId.Key });
			}
		}

		/// <summary>
		/// When isRadio is false, the address and client id are cleared whatever arguments are
		/// passed, so only a true call records a broadcast.
		/// </summary>
		private void UpdateRadioStatus(bool isRadio, string address = "", string clientid = "")
		{
			IsRadio = isRadio;
			_Address = isRadio ? address : string.Empty;
			_ClientId = isRadio ? clientid : string.Empty;
		}

		//PlayAudio
		private RelayCommand<object> _PlayAudioCommand;

		/// <summary>
		/// Gets the PlayAudioCommand.
		/// </summary>
		public RelayCommand<object> PlayAudioCommand
		{
			get
			{
				if (_PlayAudioCommand == null)
				{
					_PlayAudioCommand = new RelayCommand<object>(OnPlayAudio);
				}
				return _PlayAudioCommand;
			}
		}

		/// <summary>
		/// Toggles audio so that at most one tile of the current view plays. A playing tile is
		/// muted; otherwise every tile of the current list is muted and the chosen one turned on.
		/// With ShowType outside 1 and 2, a silent tile stays silent.
		/// </summary>
		private void OnPlayAudio(object obj)
		{
			var addressInfo = obj as AddressInfo;
			if (addressInfo.IsPlayAudio)
			{
				addressInfo.IsPlayAudio = false;
				return;
			}
			if (ShowType == 1)
			{
				foreach (var address in AddressList)
				{
					if (address.IsPlayAudio)
						address.IsPlayAudio = false;
				}
				addressInfo.IsPlayAudio = true;
			}
			if (ShowType == 2)
			{
				foreach (var address in ContrastAddressList)
				{
					if (address.IsPlayAudio)
						address.IsPlayAudio = false;
				}
				addressInfo.IsPlayAudio = true;
			}
		}

		//对比窗口
		private RelayCommand<IList<object>> _contrastCommand;

		/// <summary>
		/// 查看对比
		/// </summary>
		public RelayCommand<IList<object>> ContrastCommand
		{
			get
			{
				if (_contrastCommand == null)
				{
					_contrastCommand = new RelayCommand<IList<object>>(OnContrast);
				}
				return _contrastCommand;
			}
		}

		/// <summary>
		/// Copies the 1–4 selected tiles into ContrastAddressList and opens the contrast window.
		/// Zero or more than four selected shows an alert and changes nothing.
		/// </summary>
		private async void OnContrast(IList<object> selectedItems)
		{
			//判断 选择小组数量不能为0且不能超过4
			_selectedItems = selectedItems.Cast<AddressInfo>().ToList();
			if (_selectedItems.Count == 0)
			{
				NoticeHelper.Alert("请选择小组", "小欧课堂");
				return;
			}
			if (_selectedItems.Count > 4)
			{
				NoticeHelper.Alert("选择小组不能超过4个", "小欧课堂");
				return;
			}

			ContrastAddressList.Clear();
			foreach (var obj in _selectedItems)
			{
				// Each copy is a new AddressInfo whose BackAddress is the source's current
				// Address, so a source tile that is blank at this moment gives a copy with nothing
				// to restore.
				var Address = new AddressInfo()
				{
					Address = obj.Address,
					BackAddress = obj.Address,
					IP = obj.IP,
					IsPlayAudio = obj.IsPlayAudio,
					GroupName = obj.GroupName
				};
				ContrastAddressList.Add(Address);
			}

			// ClearAddress runs while ShowType is still 1, so it blanks the main tiles; switching
			// first would blank the new copies instead.
			ClearAddress();
			ShowType = 2;

			//新滑窗口
			await Task.Run(async () =>
			{
				await Task.Delay(200);
				System.Windows.Application.Current.Dispatcher.Invoke(() =>
				{
					ContrastWindow contrastWindow = new ContrastWindow();

					// There is no break here, so the last MainWindow found becomes the owner.
					foreach (Window window in System.Windows.Application.Current.Windows)
					{
						if (window is MainWindow mainWindow)
						{
							contrastWindow.Owner = mainWindow;
						}
					}

					contrastWindow.ExitButton.Click += ExitButton_Click1;
					contrastWindow.Show();
				});
			});
		}

		/// <summary>
		/// Leaves the contrast view: blanks and empties the contrast list, returns to view 1 and
		/// restores the main tiles from BackAddress. Clear fires
		/// ContrastAddressList_CollectionChanged, which sets the two-column width for zero tiles;
		/// the lines after it then set the width from the main list's count.
		/// </summary>
		private void ExitButton_Click1(object sender, RoutedEventArgs e)
		{
			foreach (var addressInfo in ContrastAddressList)
				addressInfo.Address = "";
			ContrastAddressList.Clear();
			ShowType = 1;
			if (AddressList.Count < 5)
			{
				ScreenWidth = SystemParameters.PrimaryScreenWidth / 2 - 60;
			}
			else
			{
				ScreenWidth = SystemParameters.PrimaryScreenWidth / 3 - 40;
			}

			foreach (var address in AddressList)
			{
				address.Address = address.BackAddress;
			}
		}

		private RelayCommand _AutoStartCommand;
		public RelayCommand AutoStartCommand
		{
			get
			{
				// bool.Parse accepts only "True" or "False" (any case, outer spaces allowed), so
				// AutoStart must hold one of these when this runs; the empty default throws here.
				// The choice is applied first, then stored under AutoStart.
				return _AutoStartCommand ?? (_AutoStartCommand = new RelayCommand(
			() =>
			{
				//根据选择 开关
				AutoStartHelper.SetMeAutoStart(bool.Parse(AutoStart), "小组讨论教师端");

				//UpdateConfig
				RegisterHelper.UpdateConfig("AutoStart", AutoStart.ToString());
			}));
			}
		}

		private RelayCommand<Window> _CheckUpdateCommand;

		/// <summary>
		/// 检查更新
		/// </summary>
		public RelayCommand<Window> CheckUpdateCommand
		{
			get
			{
				// Publishes on the local bus with the given window as OwnerWindow;
				// _UpdateSoftHandler, subscribed in the constructor, receives it.
				return _CheckUpdateCommand ?? (_CheckUpdateCommand = new RelayCommand<Window>(
					win => {
						localEventBus.Publish(new UpdateSoftEto() { OwnerWindow = win });
					}));
			}
		}

		private RelayCommand<Window> _DismissGroupCommand;

		/// <summary>
		/// Gets the DismissGroupCommand.
		/// </summary>
		public RelayCommand<Window> DismissGroupCommand
		{
			get
			{
				if (_DismissGroupCommand == null)
				{
					_DismissGroupCommand = new RelayCommand<Window>(OnDismissGroup);
				}
				return _DismissGroupCommand;
			}
		}

		/// <summary>
		/// Asks for confirmation first; cancelling changes nothing. On confirm, the given window
		/// closes and DismissGroupEto is awaited; only then is local state reset. The reset clears
		/// the broadcast, unticks same-screen, blanks and empties both lists, returns to view 1 and
		/// closes pop-up windows.
		/// </summary>
		private async void OnDismissGroup(Window window)
		{
			Window messageBox = new MessageBoxUI("是否解散该小组");
			messageBox.Owner = window;
			if ((bool)messageBox.ShowDialog())
			{
				window?.Close();
				await distributedEventBus.PublishAsync(new DismissGroupEto());
				try
				{
					//在此解散群组
					UpdateRadioStatus(false);
					((Application.Current.MainWindow as DesktopToolbarWindow).DataContext as DesktopToolbarViewModel).IsSameScreenChecked = false;
					try
					{
						foreach (var addressInfo in AddressList)
							addressInfo.Address = "";
						foreach (var addressInfo in ContrastAddressList)
							addressInfo.Address = "";
					}
					catch (Exception e)
					{
						Logger.Error(e);
					}
					AddressList?.Clear();
					ContrastAddressList?.Clear();
					ShowType = 1;
					// Closes every open window of the listed message box, FullScreenWindow,
					// ContrastWindow and TimeWindow types, but not the main or toolbar windows.
					foreach (Window ScreenWindowWin in Application.Current.Windows)
					{
						if (ScreenWindowWin is MessageBoxUI || ScreenWindowWin is MessageBoxWarn || ScreenWindowWin is FullScreenWindow
							|| ScreenWindowWin is ContrastWindow || ScreenWindowWin is TimeWindow)
						{
							(ScreenWindowWin as Window).Close();
						}
					}
					Logger.Info("解散小组刷新网络地址");
					// Refreshes the service's UDP address the same way as after a socket error.
					Service_SocketErrorEvent(SocketError.TryAgain);
				}
				catch (Exception e)
				{
					Logger.Error(e);
				}
			}
		}

		private RelayCommand _BrowseAddressCommand;
		public RelayCommand BrowseAddressCommand
		{
			get
			{
				return _BrowseAddressCommand ?? (_BrowseAddressCommand = new RelayCommand(
					() => {
						try
						{
							// Opens at the current record path. Only an OK result changes it, both
							// in the shared RecordPath and in the stored SavePath setting.
							VistaFolderBrowserDialog vistaFolderBrowserDialog = new VistaFolderBrowserDialog();
							vistaFolderBrowserDialog.SelectedPath = RalnebexShared.RecordPath;
							if (vistaFolderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
							{
								RalnebexShared.RecordPath = vistaFolderBrowserDialog.SelectedPath;
								RegisterHelper.UpdateConfig("SavePath", vistaFolderBrowserDialog.SelectedPath);
							}
						}
						catch (Exception e)
						{
							Logger.Error(e);
						}
					}));
			}
		}

		private RelayCommand _BrowseOpenCommand;
		public RelayCommand BrowseOpenCommand
		{
			get
			{
				return _BrowseOpenCommand ?? (_BrowseOpenCommand = new RelayCommand(
					() =>
					{
						try
						{
							// Creates the record folder if it is missing so the shell has
							// something to open, then opens it with shell execution.
							if (!Directory.Exists(RalnebexShared.RecordPath))
							{
								Directory.CreateDirectory(RalnebexShared.RecordPath);
							}

							Process.Start(new ProcessStartInfo(RalnebexShared.RecordPath) { UseShellExecute = true });
						}
						catch (Exception e)
						{
							Logger.Error(e);
						}
					}));
			}
		}

		#region 软件激活相关

		//是否激活 默认未激活(转换IsNoActiveSoft 值)
		public bool IsNoActiveSoft
		{
			get { return _IsNoActiveSoft; }
			set
			{
				// Every assignment of false, even when the value was already false, opens a new
				// MainWindow and calls StartGroupDiscuss again; true only updates the value.
				Set(() => IsNoActiveSoft, ref _IsNoActiveSoft, value);
				if (value == false)
				{
					//激活后进入主页面
					new MainWindow().Show();
					StartGroupDiscuss();
				}
			}
		}

		//机器码
		public string MachineCode { get; set; }

		//注册码
		private string _RegisterCode;
		public string RegisterCode
		{
			get { return _RegisterCode; }
			set { Set(() => RegisterCode, ref _RegisterCode, value); }
		}

		private RelayCommand<Window> _ActiveSoftCommand;
		public RelayCommand<Window> ActiveSoftCommand
		{
			get
			{
				return _ActiveSoftCommand ?? (_ActiveSoftCommand = new RelayCommand<Window>(
			async (win) =>
			{
				try
				{
					//获取机器码并打开激活页面
					MachineCode = await InitRegister();
					// The machine code is read from InitRegister before the dialog opens, so
					// ActiveCommand can check against it. The dialog centres on the screen when
					// owned by the toolbar window and on its owner otherwise.
					var activeWin = new ActiveSoftWindow
					{
						Owner = win,
						WindowStartupLocation = win is DesktopToolbarWindow ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner
					};
					activeWin.ShowDialog();
				}
				catch (Exception ex)
				{
					Logger.Error(ex);
				}
			}));
			}
		}

		private RelayCommand<Window> _CloseCommand;
		public RelayCommand<Window> CloseCommand
		{
			get
			{
				return _CloseCommand ?? (_CloseCommand = new RelayCommand<Window>(
					win =>
					{
						try
						{
							win.Close();
						}
						catch (Exception ex)
						{
							Logger.Error(ex);
						}
					}));
			}
		}

		private RelayCommand<Window> _ActiveCommand;
		public RelayCommand<Window> ActiveCommand
		{
			get
			{
				return _ActiveCommand ?? (_ActiveCommand = new RelayCommand<Window>(
			(win) =>
			{
				// Validity is the negated result of SignCheck over the trimmed machine and
				// registration codes; a null code throws at Trim and is only logged. Because
				// IsNoActiveSoft is set before any message box, a valid code opens the main window
				// and starts networking before the success message shows.
				try
				{
					//激活校验
					IsNoActiveSoft = !EncryptHelper.SignCheck(MachineCode.Trim(), RegisterCode.Trim(), "MD5withRSA", "UTF-8");
					// On failure the entry is cleared for another try; on success the trimmed code
					// is stored and the activation window closed. Both cases then store the flag,
					// which is true when not active.
					if (IsNoActiveSoft)
					{
						Window messageBox = new MessageBoxUI("软件未激活！注册码无效！", Visibility.Collapsed);
						messageBox.Owner = win;
						messageBox.ShowDialog();
						RegisterCode = string.Empty;
					}
					else
					{
						Window messageBox = new MessageBoxUI("激活成功！", Visibility.Collapsed);
						messageBox.Owner = win;
						messageBox.ShowDialog();
						//记录当前软件注册码
						UpdateSoftRegisterCode(RegisterCode.Trim());
						win.Close();
					}

					//写入激活状态
					UpdateSoftActive(IsNoActiveSoft);
				}
				catch (Exception ex)
				{
					Logger.Error(ex);
				}
			}));
			}
		}

		private RelayCommand _PasteCommand;
		public RelayCommand PasteCommand
		{
			get
			{
				return _PasteCommand ?? (_PasteCommand = new RelayCommand(
					() =>
					{
						try
						{
							// Replaces the entry with the clipboard text untrimmed; ActiveCommand
							// trims it.
							RegisterCode = Clipboard.GetText();
						}
						catch (Exception e)
						{
							Logger.Error(e);
						}
					}));
			}
		}

		private RelayCommand _ClearCommand;
		public RelayCommand ClearCommand
		{
			get
			{
				return _ClearCommand ?? (_ClearCommand = new RelayCommand(
					() =>
					{
						try
						{
							RegisterCode = string.Empty;
						}
						catch (Exception e)
						{
							Logger.Error(e);
						}
					}));
			}
		}

		private RelayCommand _ImportCommand;
		public RelayCommand ImportCommand
		{
			get
			{
				return _ImportCommand ?? (_ImportCommand = new RelayCommand(
					() =>
					{
						try
						{
							VistaOpenFileDialog openFileDialog = new VistaOpenFileDialog();
							openFileDialog.Filter = "注册文件|*.txt;*.lic";
							if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
							{
								// The whole file text becomes the registration code; surrounding
								// whitespace is removed later by ActiveCommand's Trim.
								RegisterCode = File.ReadAllText(openFileDialog.FileName);
							}
						}
						catch (Exception e)
						{
							Logger.Error(e);
						}
					}));
			}
		}

		#endregion

		#region IEventHandler<SoftwaretrialEto>相关代码
		/// <summary>
		/// A trial event opens the activation dialog owned by the application's main window, taking
		/// the same path as ActiveSoftCommand.
		/// </summary>
		public void HandleEvent(SoftwaretrialEto eventData)
		{
			try
			{
				ActiveSoftCommand.Execute(Application.Current.MainWindow);
			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
		}
		#endregion

	}
}
