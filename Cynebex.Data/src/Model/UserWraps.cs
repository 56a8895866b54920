using GalaSoft.MvvmLight;

namespace Cynebex.Data.Model
{
    /// <summary>
    /// 用户密码包装: the password entry of the sign-in views; UserInfo only creates it.
    /// </summary>
    public class PasswordWrap : ObservableObject
    {
    }

    /// <summary>
    /// 短信验证码包装: the SMS-code entry of the phone views; UserInfo only creates it.
    /// </summary>
    public class SMSWrap : ObservableObject
    {
    }
}
