/*
 * Holds one process-wide UserInfo, created lazily with UserLevel "1" under double-checked locking.
 * Data returns it without creating it, so it is null until Instance or Load has run. Load creates
 * it if needed and then calls the instance's own Load.
 */
using System.IO.Compression;
using Cynebex.Data.Model;

namespace Cynebex.Data
{
    public class UserCache
    {
        private static UserInfo _user = null;
        private static object _locker = new object();

        /// <summary>
        /// 获取当前用户信息实例
        /// </summary>
        /// <returns>当前用户信息</returns>
        public static UserInfo Instance()
        {
            if (_user == null)
            {
                lock (_locker)
                {
                    if (_user == null)
                    {
                        _user = new UserInfo
                        {
                            UserLevel = "1",
                        };
                    }
                }
            }
            return _user;
        }

        public static UserInfo Data => _user;

        public static void Load()
        {
            Instance().Load();
        }
    }
}
