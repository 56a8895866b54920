/*
 * Sub-stage values numbered from zero, with Max after the last.
 */
namespace Ralnebex.Data.Model
{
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
}
