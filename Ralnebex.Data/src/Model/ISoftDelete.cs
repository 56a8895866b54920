/*
 * Declares ISoftDelete, a nullable delete flag, and three login enums numbered from zero. Each
 * enum ends with Max, one past its last real member; e.g. LoginAppType.Max is 2 and
 * LoginCmdType.Max is 7.
 */
namespace Ralnebex.Data.Model
{
    /// <summary>
    /// /打开或新建或删除知识库模块的元素资源
    /// </summary>
    public interface ISoftDelete
    {
        /// <summary>
        /// 删除的模块
        /// </summary>
        bool? IsDelete { get; set; }
    }

    /// <summary>
    /// 0微信，1钉钉
    /// </summary>
    public enum LoginAppType
    {
        Wechat,
        DingTalk,
        Max
    }

    public enum LoginCmdType
    {
        Login,
        RegistSetPassword,
        RegistSetDetail,
        LoginWithSMS,
        ForgetSetPassword,
        ResetPwdCmd,
        OffLine,
        Max
    }

    /// <summary>
    /// 登录页面
    /// </summary>
    public enum LoginStage
    {
        OnAccount,
        OnQr,
        OnQrOK,
        Max
    }
}
