/*
 * Reads and writes string values in the Windows registry, and builds the program's activation and
 * trial state on top of them. The static members work on
 * HKEY_CLASSES_ROOT\Software\GroupDiscussion and create a fresh RegisterHelper with the default
 * "Software" base for each call. InitRegister stores or loads a machine identifier, GetSoftActive
 * decides from the activation flag and the stored install time whether the program may run, and
 * the Update methods write those values. The instance methods address a value as hive, then
 * baseKey, then key, then name, and GetRegistryKey maps the KeyType enum onto the Registry hive
 * roots.
 */
using System;
using System.Linq;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using Ralnebex.GroupDiscussion.Contracts.SoftwareTrial;
using GalaSoft.MvvmLight.Ioc;
using System.Web;

namespace Ralnebex.GroupDiscussion.Utils
{
    public class RegisterHelper
    {

        #region 静态全局变量 

        // 注册表中的项
        private static readonly string Key = "GroupDiscussion";


        //存储机器码
        private static readonly string Guid_Name = "GUID";

        //机器码
        private static string Machine_GUID;

        //记录软件是否激活
        private static bool IsActiveSoft = false;

        //存储软件是否激活的名称
        private static string IsActiveSoft_Name = "IsActiveSoft";

        //记录软件的注册码
        private static string SoftCode_Name = "SoftCode";

        //记录软件的安装日期
        private static string InstallDate = "InstallDate";


        /// <summary>
        /// 异步初始化注册表
        /// </summary>
        public static async Task<string> InitRegister()
        {
            // Runs on a thread-pool task. On first run the GUID value is missing, so VericyValue
            // writes GetMachineGuid's result and also stores it into Machine_GUID through the ref
            // argument; later runs just read the stored value. Any exception is logged, and the
            // task returns whatever Machine_GUID holds, which stays null if nothing was loaded in
            // this process.
            return await Task.Factory.StartNew(() =>
              {
                  try
                  {
                      RegisterHelper reginfo = new RegisterHelper();
                      if (!reginfo.IsExistName(KeyType.HKEY_CLASS_ROOT, Key, Guid_Name))
                      {
                          reginfo.VericyValue(KeyType.HKEY_CLASS_ROOT, Key, Guid_Name, ref Machine_GUID, reginfo.GetMachineGuid());
                      }
                      else
                      {
                          Machine_GUID = reginfo.GetValue(KeyType.HKEY_CLASS_ROOT, Key, Guid_Name);
                      }
                  }
                  catch (Exception ex)
                  {
                      Logger.Error(ex);
                  }

                  return Machine_GUID;
              });

        }

        /// <summary>
        /// 获取软件是否激活
        /// </summary>
        /// <returns></returns>
        public static bool GetSoftActive()
        {
            try
            {
                RegisterHelper reginfo = new RegisterHelper();
                // Boolean.Parse accepts "True" or "False" in any case. The empty string returned
                // for a missing value throws, and the catch treats that as not activated.
                IsActiveSoft = Boolean.Parse(reginfo.GetValue(KeyType.HKEY_CLASS_ROOT, Key, IsActiveSoft_Name));
            }
            catch (Exception e)
            {
                Logger.Error(e);
                IsActiveSoft = false;
            }

            try
            {
                if (!IsActiveSoft)
                {
                    //获取安装日期
                    RegisterHelper reginfo2 = new RegisterHelper();
                    string UserFirstLoginTime = reginfo2.GetValue(KeyType.HKEY_CLASS_ROOT, Key, InstallDate);
                    if (string.IsNullOrEmpty(UserFirstLoginTime))
                    {
                        // The first unactivated run stores the current time and counts as inside
                        // the trial. The text is URL-encoded before storing and decoded before
                        // parsing; both ToString and TryParse use the current culture, so the
                        // value reads back as long as the culture is unchanged.
                        UserFirstLoginTime = HttpUtility.UrlEncode(DateTime.Now.ToString());
                        UpdateConfig(InstallDate, UserFirstLoginTime);
                        return true;
                    }
                    UserFirstLoginTime = HttpUtility.UrlDecode(UserFirstLoginTime);
                    //判断是否已过去三个月
                    DateTime UserLoginTime;
                    // The trial lasts three calendar months from the stored time. The check passes
                    // while the current time is earlier than that time plus three months, and a
                    // stored value that does not parse as a date fails it.
                    if (DateTime.TryParse(UserFirstLoginTime, out UserLoginTime) && DateTime.Now < UserLoginTime.AddMonths(3))
                    {
                        return true;
                    }
                    else
                    {
                        try
                        {
                            // Out of trial, a handler is attached so that closing the main window
                            // publishes a SoftwaretrialEto on the ILocalEventBus taken from
                            // ServiceLocator. The stored install time is then replaced with a
                            // fixed text. Each such call attaches one more handler.
                            Application.Current.MainWindow.Closed += (s, e) => { ServiceLocator.Current.GetInstance<ILocalEventBus>().Publish<SoftwaretrialEto>(new SoftwaretrialEto()); };
                            UpdateConfig(InstallDate, HttpUtility.UrlEncode("软件已过试用期"));
                        }
                        catch (Exception e)
                        {
                            Logger.Error(e);
                        }
                       
                        return false;
                    }
                }

            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
            // Reached when the program is activated, or when an exception escaped the trial check,
            // in which case IsActiveSoft is false.
            return IsActiveSoft;
        }

        /// <summary>
        /// 传softisnoactive是因为软件不一定是激活状态，他会检测机器码，但是它无法更新值给IsActive，要等检测机器码成功，才会将IsActive更新为TRUE，此时不管是什么值都要存进去
        /// </summary>
        /// <param name="IsNoActiveSoft"></param>
        public static void UpdateSoftActive(bool IsNoActiveSoft)
        {
            try
            {
                RegisterHelper reginfo2 = new RegisterHelper();
                // The flag is stored inverted: passing false writes "True", which GetSoftActive
                // then parses as activated.
                reginfo2.SetValue(KeyType.HKEY_CLASS_ROOT, Key, IsActiveSoft_Name, (!IsNoActiveSoft).ToString());
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// 将软件的注册码存入注册表
        /// </summary>
        /// <param name="code"></param>
        public static void UpdateSoftRegisterCode(string code)
        {
            try
            {
                RegisterHelper reginfo2 = new RegisterHelper();
                reginfo2.SetValue(KeyType.HKEY_CLASS_ROOT, Key, SoftCode_Name, code);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }
        /// <summary>
        /// 输入一个键和值，存入注册表里面
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public static void UpdateConfig(String name, String value)
        {
            RegisterHelper reginfo = new RegisterHelper();
            // Writes even when the GroupDiscussion key is missing, since SetValue creates it.
            // Unlike the Update methods above, this method lets exceptions reach the caller.
            reginfo.SetValue(KeyType.HKEY_CLASS_ROOT, Key, name, value);
        }

        /// <summary>
        ///  输入一个键值到注册表中取值，如果没有，返回为空字符串
        /// </summary>
        /// <param name="name"></param>
        public static string GetConfig(String name)
        {
            RegisterHelper reginfo = new RegisterHelper();
            string Config = string.Empty;
            // With an empty default, a missing key or missing name gets an empty string written
            // for it. The method returns the stored text or an empty string.
            return reginfo.VericyValue(KeyType.HKEY_CLASS_ROOT, Key, name, ref Config);
        }
        #endregion

        #region 注册表基本方法

        /// <summary>
        /// 指定注册表项
        /// HKEY_CLASS_ROOT、HKEY_CURRENT_USER、
        /// HKEY_LOCAL_MACHINE、HKEY_USERS、HKEY_CURRENT_CONFIG
        /// </summary>
        public enum KeyType
        {
            /// <summary>
            /// HKEY_CLASS_ROOT
            /// </summary>
            HKEY_CLASS_ROOT = 0,
            /// <summary>
            /// HKEY_CURRENT_USER 
            /// </summary>
            HKEY_CURRENT_USER = 1,
            /// <summary>
            /// HKEY_LOCAL_MACHINE 
            /// </summary>
            HKEY_LOCAL_MACHINE = 2,
            /// <summary>
            /// HKEY_USERS 
            /// </summary>
            HKEY_USERS = 3,
            /// <summary>
             /// HKEY_CURRENT_CONFIG 
            /// </summary>
            HKEY_CURRENT_CONFIG = 4
        };

        //基目录。默认为Software,如果需要自动注册,请不要更改这个目录.否则重启电脑后,程序无法自动获取注册表信息
        private string baseKey = "Software";

        public RegisterHelper()
        { }

        /// <summary>
        /// baseKey is the path under the hive that each registry-touching instance method opens
        /// before key.
        /// </summary>
        public RegisterHelper(string baseKey)
        {
            this.baseKey = baseKey;
        }

        /// <summary>
        /// 设置注册表项的值
        /// </summary>
        /// <param name="keytype">指定注册表项</param>
        /// <param name="key">键值</param>
        /// <param name="name">名称</param>
        /// <param name="values">值</param>
        public void SetValue(RegisterHelper.KeyType keytype, String key, String name, String values)
        {
            // baseKey is opened writable, and CreateSubKey opens key or creates it, so writing a
            // value also creates a missing key. The value is always stored as a string.
            RegistryKey registryKey = (GetRegistryKey(keytype) as RegistryKey).OpenSubKey(baseKey, true).CreateSubKey(key);
            if (registryKey != null) { registryKey.SetValue(name, values); }
        }

        /// <summary>
        /// 取得注册表中指定键的值
        /// </summary>
        /// <param name="keytype">指定注册表项</param>
        /// <param name="key">键值</param>
        /// <param name="name">名称</param>
        /// <returns>得注册表中指定key对应的值</returns>
        public string GetValue(RegisterHelper.KeyType keytype, String key, String name)
        {
            try
            {
                RegistryKey registryKey = (GetRegistryKey(keytype) as RegistryKey).OpenSubKey(baseKey, true).OpenSubKey(key);
                // A missing key makes OpenSubKey return null, and the method returns string.Empty.
                // A missing name makes GetValue(name) return null and ToString throw; that is
                // logged and also ends in string.Empty, so callers cannot tell the two cases
                // apart.
                if (registryKey != null) { return registryKey.GetValue(name).ToString(); }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return string.Empty;
        }

        /// <summary>
        /// 删除注册表指定项
        /// </summary>
        /// <param name="keytype">指定注册表项</param>
        /// <param name="key">键值</param>
        /// <param name="name">名称</param>
        public void DeleteValue(RegisterHelper.KeyType keytype, String key, String name)
        {
            RegistryKey registryKey = (GetRegistryKey(keytype) as RegistryKey).OpenSubKey(baseKey, true).OpenSubKey(key, true);
            // The existence check comes first because DeleteValue with throwOnMissingValue true
            // throws for an absent name.
            if (registryKey != null && registryKey.GetValue(name) != null) { registryKey.DeleteValue(name, true); }
        }

        /// <summary>
        /// 删除注册表下的子项
        /// </summary>
        /// <param name="keytype">指定注册表项</param>
        /// <param name="key">键值</param>
        public void DeleteSubKey(RegisterHelper.KeyType keytype, String key)
        {
            RegistryKey registryKey = (GetRegistryKey(keytype) as RegistryKey).OpenSubKey(baseKey, true);
            // DeleteSubKeyTree removes key together with all of its subkeys and values.
            if (registryKey != null) { registryKey.DeleteSubKeyTree(key); }
        }

        /// <summary>
        /// 检查key是否存在
        /// </summary>
        /// <param name="keytype">指定注册表项</param>
        /// <param name="key">键值</param>
        /// <returns></returns>
        public bool IsExist(RegisterHelper.KeyType keytype, String key)
        {
            if ((GetRegistryKey(keytype) as RegistryKey).OpenSubKey(baseKey).OpenSubKey(key) != null) { return true; }
            return false;
        }

        /// <summary>
        /// 使用LINQ检查子key是否存在
        /// </summary>
        /// <param name="keytype">指定注册表项</param>
        /// <param name="key">键值</param>
        /// <param name="name">名称</param>
        /// <returns></returns>
        public bool IsExistName(RegisterHelper.KeyType keytype, String key, string name)
        {
            try
            {
                // Any failure on the way, such as a missing key, is logged and reported as false
                // rather than thrown.
                return (GetRegistryKey(keytype) as RegistryKey).OpenSubKey(baseKey).OpenSubKey(key).GetValueNames().Contains(name);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
            return false;
        }

        /// <summary>
        /// 返回所有队应键值
        /// </summary>
        /// <param name="keytype">指定注册表项</param>
        /// <param name="key">键值</param>
        /// <returns>返回所有注册表key对应值组成的数组</returns>
        public string[] GetValues(RegisterHelper.KeyType keytype, String key)
        {
            // The result holds one string per value name, in the order GetValueNames returns them;
            // a key with no values gives an empty array.
            RegistryKey registryKey = (GetRegistryKey(keytype) as RegistryKey).OpenSubKey(baseKey, true).OpenSubKey(key);
            string[] names = registryKey.GetValueNames();
            if (names.Length == 0) return names;
            string[] values = new string[names.Length];
            int index = 0;
            foreach (string item in names)
            {
                values[index] = registryKey.GetValue(item).ToString();
                ++index;
            }

            return values;
        }

        #endregion

        #region 扩展方式

        /// <summary>
        /// 将某个对象的所有值存储注册表中去
        /// </summary>
        /// <param name="keyType">指定注册表项</param>
        /// <param name="key">键值</param>
        /// <param name="obj">反射获取值并储存到该对象</param>
        public void SetObjectValue(RegisterHelper.KeyType keyType, String key, object obj)
        {
            // Each public property of obj becomes one registry value, named after the property and
            // holding its ToString text; a null obj writes nothing.
            if (obj != null)
            {
                PropertyInfo[] propertyInfo = obj.GetType().GetProperties();
                foreach (PropertyInfo property in propertyInfo)
                {
                    if (property != null)
                    {
                        string name = property.Name;
                        object value = property.GetValue(obj, null);
                        SetValue(keyType, key, name, value.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// 根据key和name的对应值是否存在,来读取和设置默认值
        /// </summary>
        /// <param name="keyType">注册表项节点,</param>
        /// <param name="key">键值</param>
        /// <param name="name">名称</param>
        /// <param name="value">对应值</param>
        /// <param name="defaultvalue">默认值</param>
        /// <returns></returns>
        public string VericyValue(RegisterHelper.KeyType keyType, String key, String name, ref string value, string defaultvalue = "")
        {
            // There are three cases. If key is absent, the read is empty, so defaultvalue is
            // written and the key is created. If the name is present, the stored value is
            // returned. If the key exists but the name does not, defaultvalue is written only when
            // the incoming value is null or empty; otherwise the caller's value is returned
            // unchanged and nothing is written.
            if (!IsExist(keyType, key))
            {
                value = GetValue(keyType, key, name);
                if (string.IsNullOrEmpty(value))
                {
                    value = defaultvalue;
                    SetValue(keyType, key, name, value);
                }
            }
            else if (IsExistName(keyType, key, name))
            {
                value = GetValue(keyType, key, name);
            }
            else if (string.IsNullOrEmpty(value))
            {
                value = defaultvalue;
                SetValue(keyType, key, name, value);
            }

            return value;
        }
        #endregion

        #region 机器码获取

        /// <summary>
        /// 基于计算机硬件的唯一ID //计算机GUID
        /// </summary>
        public string GetMachineGuid()
        {
            // 基于计算机硬件的唯一ID
            string uniqueId = new HardwareHelper().GetMNum();
            // The Guid constructor takes the UTF-8 bytes as the 16 bytes of the GUID and throws
            // ArgumentException for any other byte count. The result is formatted as 32 hex digits
            // without hyphens, in upper case.
            Guid hash = new Guid(System.Text.Encoding.UTF8.GetBytes(uniqueId));
            // 用于标识计算机的 GUID
            return hash.ToString("N").ToUpper();
        }


        #endregion

        /// <summary>
        /// Returns null for a value outside the five defined members, so the as-casts in the
        /// callers then yield null.
        /// </summary>
        private object GetRegistryKey(RegisterHelper.KeyType keyType)
        {
            RegistryKey result = null;
            switch (keyType)
            {
                case RegisterHelper.KeyType.HKEY_CLASS_ROOT:
                    result = Registry.ClassesRoot;
                    break;
                case RegisterHelper.KeyType.HKEY_CURRENT_USER:
                    result = Registry.CurrentUser;
                    break;
                case RegisterHelper.KeyType.HKEY_LOCAL_MACHINE:
                    result = Registry.LocalMachine;
                    break;
                case RegisterHelper.KeyType.HKEY_USERS:
                    result = Registry.Users;
                    break;
                case RegisterHelper.KeyType.HKEY_CURRENT_CONFIG:
                    result = Registry.CurrentConfig;
                    break;
                default:
                    break;
            }

            return result;
        }

    }
}
