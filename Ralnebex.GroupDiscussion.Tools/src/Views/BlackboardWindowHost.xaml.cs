/*
 * Hosts the blackboard: once the window has loaded, it publishes a start event that carries the
 * Panel's handle and the right margin.
 */
using System.Windows;
using Ralnebex.GroupDiscussion.Blackboard;

namespace Ralnebex.GroupDiscussion.Views;

/// <summary>
/// BlackboardWindowHost.xaml 的交互逻辑
/// </summary>
public partial class BlackboardWindowHost : Window
{
    /// <summary>
    /// 黑板窗口宿主
    /// </summary>
    /// <param name="margin">边距，取其右侧值</param>
    public BlackboardWindowHost(Thickness? margin)
    {
        InitializeComponent();
        // Waiting for Loaded means the Panel's handle is read after the window is shown. A null
        // margin gives a null Right; otherwise the value is truncated, so 12.7 becomes 12.
        this.Loaded += (s, e) =>
        {
            //事件总线-启动黑板
            var eventBus = ServiceLocator.Current.GetInstance<ILocalEventBus>();
            eventBus.Publish(new StartBlackboardEto
            {
                Handle = Panel.Handle,
                Right = (int?)(margin?.Right)
            });
        };
    }
}
