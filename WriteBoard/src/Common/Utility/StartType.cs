/*
 * Five start modes, from launching an executable to also running as a server.
 */
namespace Cynebex.Drawing.Common.Utility
{
	public enum StartType
	{
		StartExe,
		StartExeByStep,//分步打开exe程序
		StartWindow,
		StartWindowWidthServer,//启动窗体
		StartAsServer//同时作为服务程序
	}
}
