/*
 * Enumerations for login and registration flow states. All but SexEnum end with Max, whose value
 * equals the number of real members; for example, LoginCmdType.Max is 7.
 */
namespace Cynebex.Data.Model
{
    public enum BindPhone
    {
        Confirm,
        Cancel,
        Max,
    }

    public enum LoginAppType
    {
        Wechat,
        DingTalk,
        Max,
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
        Max,
    }

    public enum LoginStage
    {
        OnAccount,
        OnQr,
        OnQrOK,
        Max,
    }

    public enum RegistStage
    {
        RegistCheck,
        SetPassword,
        SetDetail,
        Max,
    }

    public enum SubStage
    {
        OnAccount,
        OnSMS,
        Reset,
        Regist,
        ResetPwdCmd,
        Binding,
        Max,
    }

    /// <summary>
    /// Female is 0, Male 1 and Unknown 2, so default(SexEnum) is Female.
    /// </summary>
    public enum SexEnum
    {
        Female,
        Male,
        Unknown,
    }
}
