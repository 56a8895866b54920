/*
 * Holds the application settings in one static Config instance, curCfg, and moves it to and from
 * disk. LoadCfg prefers Config.xml in the program folder, falls back to the older binary
 * Config.ini read through a type-restricting binder, and otherwise starts from defaults. It then
 * replaces a zero arrow count and fills in the network board ID. SaveCfg always writes XML, so
 * once a save has run, the binary file is no longer read. The network board ID lives in its own
 * NetBoardID.ini under the documents folder and is created as a fresh GUID when that file is
 * absent or empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Diagnostics;
using System.IO.IsolatedStorage;
using System.Runtime.InteropServices;

namespace WriteBoard.Common.Utility
{
    /// <summary>
    /// 应用程序参数辅助类
    /// </summary>
    public  class AppConfigHelper
    {

      


        #region 配置参数结构体

        /// <summary>
        /// 配置参数结构体
        /// </summary>
        [Serializable]
        public class Config
        {
            /// <summary>
            /// Field initializers are the defaults: both new Config() and an XML file lacking an
            /// element keep these values, because XmlSerializer builds the object with the
            /// parameterless constructor before reading.
            /// </summary>
            public bool ExitApp;

            public bool UsePPTHelper = false;

            public bool SaveAuto = false;
            public int SaveInternal = 300;//save internal time

            public bool RecoveryAuto = false;

            public bool CopyFileToCourseware =false;

            //字体设置
            public string FontFamily = "Microsoft YaHei";
            //字体大小
            public double FontSize = 100;


            //线条粗粗
            public double  DefultLineThickness = 4;

            //箭头跳灯数量
            public int LineEndArrowCount = 16;

            //染色类型，1为残影显示，0为瞬间显示
            public int ColorType = 1;

            //JCamera分辨率
            public int JCameraResolution = 3;
            //语言类型
            public string Language = "/Resources/Language/zh-CN.xaml";
            //资源库地址
            public string SourcePath = @"E:\WelvaraSource\";

            public bool NeedCheckUpdate = true;

            /// <summary>
            /// The default background is 43,43,43; a configuration loaded from the legacy binary
            /// file is changed to 85,102,0 instead.
            /// </summary>
            public Byte DefaultBackColorRed = 43;
            public Byte DefaultBackColorGreen = 43;
            public Byte DefaultBackColorBlue = 43;
            public Byte DefaultFontColorRed = 0;
            public Byte DefaultFontColorGreen = 0;
            public Byte DefaultFontColorBlue = 0;
            public Byte DefaultLineColorRed = 255;
            public Byte DefaultLineColorGreen = 255;
            public Byte DefaultLineColorBlue = 255;

            #region extend resource

            public bool StopUpdateNotify = false;
            public bool UpLoadErrMessage = true;

            /// <summary>
            /// local lnk list
            /// </summary>
            public List<SubModule> ExtandList = new List<SubModule>();


            /// <summary>
            /// 挠除控制
            /// </summary>
            public bool ImageEraserable = true;

            #endregion extend resource


            public Boolean LanguageWidthSystem = true;

            public double DefultTextLeft = 100;
            
            public double DefultTextTop = 400;

            /// <summary>
            /// 是否显示第三方外接口的显示器
            /// </summary>
            public bool SubBoardOnSecondScreen = false;


            /// <summary>
            /// 是否新的camera接口
            /// </summary>
            public bool NewCamera = true;

            /// <summary>
            ///WX(089) 缩放时鼠标是否跟随的控制
            /// </summary>
            public bool UseMouseActive = false;

            /// <summary>
            /// RalnebexDevice
            /// </summary>
            [NonSerialized]
            public static string RalnebexDevice = "";
            /// <summary>
            /// WX(103) - 标识软件为进入授课状态标识
            /// </summary>
            [NonSerialized]
            public static bool IsTeaching = false;

            /// <summary>
            /// 存储黑板，使用黑色背景模式下，screenShot要使用的参数  8-18
            /// </summary>
            [NonSerialized]
            public static bool MemoryBlackBoard = false;
            /// <summary>
            /// 图片不加载参数
            /// </summary>
            [NonSerialized]
            public static double WidthPara=1;
            /// <summary>
            /// Static fields are skipped by both XmlSerializer and BinaryFormatter, so these values
            /// are never saved or loaded.
            /// </summary>
            [NonSerialized]
            public static double HeightPara=1;

            /// <summary>
            /// [NonSerialized] affects only the binary formatter; XmlSerializer still writes this
            /// public field, but LoadCfg overwrites it from NetBoardID.ini on every successful
            /// load.
            /// </summary>
            [NonSerialized]
            public string NetBoardUserId="";
            public string NetBoardType = "小学";
            public string NetBoardSubject = "数学";

            public List<LnkClass> LnkList = new List<LnkClass>();
        }
        #endregion
        /// <summary>
        /// 初始化
        /// </summary>
        public static Config curCfg;

        /// <summary>
        ///  初始化
        /// </summary>
        public AppConfigHelper()
        {
            // Constructing any instance resets the shared static configuration to defaults and
            // discards whatever LoadCfg read.
            curCfg = new Config();
        }

        /// <summary>
        /// 保存参数
        /// </summary>
        public static void SaveCfg()
        {           
            try
            {
                // A null configuration is saved as the defaults rather than skipped.
                if (curCfg == null) curCfg = new Config();

                // FileMode.Create truncates an existing Config.xml; errors are logged and
                // swallowed, so callers get no signal that saving failed.
                Stream s= File.Open(System.AppDomain.CurrentDomain.BaseDirectory + "Config.xml", System.IO.FileMode.Create);
                XmlSerializer xml = new XmlSerializer(typeof(Config));
                xml.Serialize(s,curCfg);
                s.Close();
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
                LogHelper.WriteLog(ex.Message + ex.StackTrace);
            }
        }

        #region netboardid

        /// <summary>
        /// Returns the first line of NetBoardID.ini. A missing file, or one whose first line is
        /// empty or absent, yields a new GUID, which is written back so later calls return the same
        /// ID. The folder string is joined without a separator, so WinBoardPara.myDocument must end
        /// with one.
        /// </summary>
        public static string ReadNetBoardID()
        {
            string retString = "";
            if (File.Exists(WinBoardPara.myDocument + "NetBoardID.ini"))
            {
                using (FileStream fs = new FileStream(WinBoardPara.myDocument + "NetBoardID.ini", FileMode.Open))
                {
                    var sr = new StreamReader(fs);
                    retString = sr.ReadLine();
                    sr.Close();
                }
            }
            if (retString == null || retString == "")
            {
                retString = System.Guid.NewGuid().ToString();
                SaveNetBoardID(retString);
            }
            return retString;
        }

        public static void SaveNetBoardID( string id)
        {
            // Create overwrites any previous ID, and only the first line is ever read back.
            using (var fs = new FileStream(WinBoardPara.myDocument + "NetBoardID.ini", FileMode.Create))
            {
                var sw = new StreamWriter(fs);
                sw.WriteLine(id);
                sw.Close();
            }
        }
        #endregion



        /// <summary>
        /// 载入应用程序参数
        /// </summary>
        public static void LoadCfg()
        {
          try
            {
                 LogHelper.WriteLog("0");
                // Config.xml is checked first, so a leftover Config.ini is ignored once an XML
                // file exists.
                if (File.Exists(System.AppDomain.CurrentDomain.BaseDirectory + "Config.xml"))
                {
                    Stream s = File.OpenRead(System.AppDomain.CurrentDomain.BaseDirectory + "Config.xml");

                    XmlSerializer xml = new XmlSerializer(typeof(Config));
                    curCfg = (Config)xml.Deserialize(s);
                    s.Close();
                }
                else if (File.Exists(System.AppDomain.CurrentDomain.BaseDirectory + "Config.ini"))
                {
                    //载入老的2进制配置文件
                    Stream s = File.OpenRead(System.AppDomain.CurrentDomain.BaseDirectory + "Config.ini");
                    // The binder limits which types the binary stream may name; a disallowed type
                    // throws SerializationException, which the catch below turns into a default
                    // configuration.
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Binder = new LegacyConfigBinder();
                    curCfg = (Config)bf.Deserialize(s);
                    // After a legacy load, the background becomes 85,102,0, the two notification
                    // flags are reset and the extension list is emptied, whatever the binary file
                    // held.
                    curCfg.DefaultBackColorBlue=0;
                    curCfg.DefaultBackColorGreen=102;
                    curCfg.DefaultBackColorRed=85;
                    curCfg.StopUpdateNotify=false;
                    curCfg.UpLoadErrMessage=true;
                    curCfg.ExtandList = new List<SubModule>();
                    s.Close();
                }
                else
                {
                    //如果前两种文件都没有这初始化
                    curCfg = new Config();
                }

                // A stored count of zero from either file becomes 5, while a fresh Config already
                // starts at 16.
                if (curCfg.LineEndArrowCount == 0)
                    curCfg.LineEndArrowCount = 5;

                // This runs after every successful load path, so the ID always comes from
                // NetBoardID.ini and never from the configuration file.
                curCfg.NetBoardUserId = ReadNetBoardID();
            }
            catch (Exception err)
            {
                LogHelper.WriteLog(err.Message + err.StackTrace);
                // Any failure, including one while reading the ID, leaves plain defaults with
                // NetBoardUserId empty.
                curCfg = new Config();
          
            }

          
        }

        private sealed class LegacyConfigBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Type.GetType returns null when the name cannot be resolved, and that case is
                // rejected the same way as a disallowed type.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsAllowed(type))
                    throw new SerializationException("Type not allowed: " + typeName);
                return type;
            }

            private static bool IsAllowed(Type type)
            {
                // Arrays and List<T> are checked through their element types. List<SubModule>
                // passes, being List<> with an allowed argument, while Dictionary<string,int> or
                // Nullable<int> fail as generics other than List<>. Any type defined in Config's
                // own assembly is accepted as a whole.
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                if (type.IsGenericType)
                    return type.GetGenericTypeDefinition() == typeof(List<>) && type.GetGenericArguments().All(IsAllowed);
                return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                    || type == typeof(SubModule) || type == typeof(LnkClass) || type.Assembly == typeof(Config).Assembly;
            }
        }
    }


   
}
