/*
 * Registration steps numbered from zero, with Max after the last.
 */
namespace Ralnebex.Data.Model
{
    public enum RegistStage
    {
        RegistCheck = 0,
        SetPassword,
        SetDetail,
        Max
    }
}
