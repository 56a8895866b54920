/*
 * Keeps the application's settings in one static Config instance and moves it between memory and
 * files in the application's base directory. LoadCfg prefers Config.xml read with XmlSerializer
 * and falls back to Config.ini read with a BinaryFormatter that ConfigBinder restricts; if neither
 * file exists it uses defaults. It then patches a zero LineEndArrowCount and fills NetBoardUserId
 * from ReadNetBoardID. SaveCfg always writes XML, so once it has run, later loads take the XML
 * branch. ReadNetBoardID and SaveNetBoardID keep a generated GUID in NetBoardID.ini under
 * WinBoardPara.myDocument, and LoadCfg and SaveCfg log their failures instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using Cynebex.Data.Model;

namespace Cynebex.Drawing.Common.Utility
{
    public class AppConfigHelper
    {
        #region Config
        /// <summary>
        /// All public instance fields make up the stored settings; the field initializers are the
        /// values used whenever no file is loaded.
        /// </summary>
        [Serializable]
        public class Config
        {
            /// <summary>
            /// 是否自动保存课件
            /// </summary>
            public bool SaveAuto = false;
           

            /// <summary>
            /// 保存时间间隔
            /// </summary>
            public Int32  SaveInternal=300;
          
           
            /// <summary>
            /// 是否可以改变
            /// </summary>
            public bool RecoveryAuto=false;
            /// <summary>
            /// 语言文件
            /// </summary>
            public string Language = @"/Resources/Language/zh-CN.xaml";
            /// <summary>
            /// Static fields belong to the class rather than to a Config instance, so neither
            /// serializer stores them and they keep their values when LoadCfg replaces curCfg.
            /// </summary>
            [NonSerialized]
            public static string RalnebexDevice = "";
            [NonSerialized]
            public static bool IsTeaching=false;
            [NonSerialized]
            public static bool MemoryBlackBoard = false;
            [NonSerialized]
            public static double WidthPara = 1d;
            [NonSerialized]
            public static double HeightPara = 1d;

            /// <summary>
            /// 素材路径
            /// </summary>
            public string SourcePath=@"E:\WelvaraSource\";
            /// <summary>
            /// 版本升级提示
            /// </summary>
            public bool NeedCheckUpdate = true;
            /// <summary>
            /// 用以判断是否要将ppt copy到他的课件下
            /// </summary>
            public bool CopyFileToCourseware=false;

            /// <summary>
            /// 是否关闭窗口后退出应用程序 
            /// </summary>
            public bool ExitApp = false;

            /// <summary>
            /// The default background is 43, 43, 43; loading Config.ini replaces it with red 85,
            /// green 102, blue 0.
            /// </summary>
            public byte DefaultBackColorRed = 43;
            public byte DefaultBackColorGreen = 43;
            public byte    DefaultBackColorBlue = 43;
            /// <summary>
            /// The font color fields have no initializer and so start at 0.
            /// </summary>
            public byte DefaultFontColorRed;
            public byte DefaultFontColorGreen;
            public byte DefaultFontColorBlue;
            public byte DefaultLineColorRed = 255;
            public byte DefaultLineColorGreen= 255;
            public byte DefaultLineColorBlue = 255;

            public string FontFamily = "Microsoft YaHei";
            public double FontSize = 100d;
            public double DefultLineThickness = 4d;
           /// <summary>
           //是否启用鼠标灰、白板
           /// </summary>
            public bool UseMouseActive = false;
            /// <summary>
            /// 是否启用PPTHelper
            /// </summary>
            public bool UsePPTHelper = false;
            /// <summary>
            /// 是否接受收集错误信息
            /// </summary>
            public bool UpLoadErrMessage = true;
            /// <summary>
            /// 关闭更新通知
            /// </summary>
            public bool StopUpdateNotify = false;
            /// <summary>
            /// 画笔末端个数
            /// </summary>
            public int LineEndArrowCount = 16;
            /// <summary>
            /// 子母板是否运行在第二屏幕
            /// </summary>
            public bool SubBoardOnSecondScreen = false;

            /// <summary>
            /// Emptied after every Config.ini load.
            /// </summary>
            public List<SubModule> ExtandList=new List<SubModule>(); //扩展功能:墨迹叠加

            /// <summary>
            /// 颜色显示方案0,1,2号方案
            /// </summary>
            public int ColorType= 1;
            /// <summary>
            /// 相机分辨率 1 2592x1944 (5Mpixel) 2 1280x960 (1.2Mpixel) 3 640x480 (0.3Mpixel) 4 320x240 (0.08Mpixel)
            /// </summary>
            public int JCameraResolution = 3;//相机质量

            public bool ImageEraserable = true;
            /// <summary>
            /// 双语 识别系统语言
            /// </summary>
            public bool LanguageWidthSystem = true;

            public double DefultTextLeft = 100;
            public double DefultTextTop = 400;

           
            public bool NewCamera = true;

            /// <summary>
            /// BinaryFormatter skips this field, and LoadCfg overwrites it from ReadNetBoardID
            /// after any successful load, so a stored value never survives loading.
            /// </summary>
            [NonSerialized]
            public string NetBoardUserId = "";
            public string NetBoardType = "小学";
            public string NetBoardSubject = "数学";

            public List<LnkClass> LnkList = new List<LnkClass>();
        }
        
        
        #endregion

        /// <summary>
        /// Limits which types BinaryFormatter may create while reading Config.ini; a refused or
        /// unresolved type throws, the load stops, and LoadCfg falls back to a new Config.
        /// </summary>
        private sealed class ConfigBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Type.GetType returns null when the combined name cannot be resolved, which also
                // ends in the exception below.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type != null && IsAllowed(type))
                {
                    return type;
                }
                throw new SerializationException("Unexpected type in configuration: " + typeName);
            }

            /// <summary>
            /// A type is allowed if it is an array of allowed types, a List&lt;&gt; of allowed
            /// types, a primitive, enum, string, decimal or DateTime, or a type in a namespace
            /// starting with "Cynebex.". Any other generic type, such as Dictionary, is refused.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                // Example: int[] is an array whose element type int is primitive, so it passes;
                // Dictionary<string,int> fails at the generic-definition check; List<List<string>>
                // passes through two generic levels down to string.
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }
                if (type.IsGenericType)
                {
                    if (type.GetGenericTypeDefinition() != typeof(List<>))
                    {
                        return false;
                    }
                    foreach (Type argument in type.GetGenericArguments())
                    {
                        if (!IsAllowed(argument))
                        {
                            return false;
                        }
                    }
                    return true;
                }
                if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime))
                {
                    return true;
                }
                // Types in the global namespace have a null Namespace and are refused; a namespace
                // named exactly Cynebex lacks the trailing dot and is refused as well.
                return type.Namespace != null && type.Namespace.StartsWith("Cynebex.");
            }
        }

        #region private field
        /// <summary>
        /// 所有设置
        /// </summary>
        public static Config curCfg;

        #endregion
        /// <summary>
        /// Creating an instance resets the shared static curCfg to defaults, discarding whatever
        /// LoadCfg read earlier.
        /// </summary>
        public AppConfigHelper()
        {
            curCfg = new Config();
        }
        /// <summary>
        /// 保存设置
        /// </summary>
        public static void SaveCfg()
        {
            try
            {
                // Saving before any load writes the default settings.
                if (curCfg == null)
                {
                    curCfg = new Config();
                }
                // FileMode.Create truncates an existing Config.xml, so the file holds only the new
                // document.
                Stream stream = File.Open(AppDomain.CurrentDomain.BaseDirectory + "Config.xml", FileMode.Create);
                XmlSerializer bf = new XmlSerializer(typeof(Config));
                bf.Serialize(stream, curCfg);
                stream.Close();
                
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex.Message+ex.StackTrace);
            }
        }

        public static string ReadNetBoardID()
        {
            string id = "";
            if (File.Exists(WinBoardPara.myDocument + "NetBoardID.ini"))
            {
                // Only the first line is read; the path is built by plain concatenation, so the
                // value of myDocument must supply any separator.
                using (FileStream fs = new FileStream(WinBoardPara.myDocument + "NetBoardID.ini", FileMode.Open))
                {
                    StreamReader dr = new StreamReader(fs);
                    id = dr.ReadLine();
                    dr.Close();
                }
            }

            // ReadLine returns null for an empty file; both null and an empty first line lead to a
            // fresh GUID that is saved at once, so later calls return that same value.
            if (id == null || id == "")
            {
                id = Guid.NewGuid().ToString();
                SaveNetBoardID(id);
            }

            return id;
        }


        public static void SaveNetBoardID(string id)
        {
            // FileMode.Create overwrites the file; WriteLine adds a line ending that ReadLine
            // strips when the value is read back.
            using (FileStream dr = new FileStream(WinBoardPara.myDocument + "NetBoardID.ini", FileMode.Create))
            {
                StreamWriter sw = new StreamWriter(dr);
                sw.WriteLine(id);
                sw.Close();
            }
        }
        /// <summary>
        /// 读取xml配置文件
        /// </summary>
        public static void LoadCfg()
        {
            try
            {
                LogHelper.WriteLog("0");

                // Config.xml takes precedence; Config.ini is read only when no XML file exists.
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Config.xml"))
                {
                    Stream stream = File.OpenRead(AppDomain.CurrentDomain.BaseDirectory + "Config.xml");
                    XmlSerializer bf = new XmlSerializer(typeof(Config));
                    curCfg = (Config) bf.Deserialize(stream);
                    stream.Close();
                }
                else if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Config.ini"))
                {
                    Stream stream = File.OpenRead(AppDomain.CurrentDomain.BaseDirectory + "Config.ini");
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Binder = new ConfigBinder();
                    curCfg = (Config)bf.Deserialize(stream); //反系列化好穿对象
                    //课件分享
                    curCfg.DefaultBackColorBlue = 0;
                    // After a binary load these values are forced whatever the file held: the
                    // background color, StopUpdateNotify false, UpLoadErrMessage true and an empty
                    // ExtandList.
                    curCfg.DefaultBackColorGreen = 102;
                    curCfg.DefaultBackColorRed = 85;
                    curCfg.StopUpdateNotify = false;

                    curCfg.UpLoadErrMessage = true;
                    curCfg.ExtandList = new List<SubModule>();

                    stream.Close();
                }
                else
                {
                    curCfg=new Config();
                }
                // Only a loaded 0 is replaced, by 5; a missing XML element keeps the field default
                // of 16, because XmlSerializer starts from a new Config.
                if (curCfg.LineEndArrowCount == 0)
                {
                    curCfg.LineEndArrowCount = 5;
                }
                // Runs after every branch that does not throw, the default one included, and may
                // create NetBoardID.ini.
                curCfg.NetBoardUserId = ReadNetBoardID();

            }
            catch (Exception ex)
            {
                // Any failure, including a ConfigBinder refusal or a file error in ReadNetBoardID,
                // ends with default settings; NetBoardUserId then stays empty because
                // ReadNetBoardID is not called again.
                LogHelper.WriteLog(ex.Message+ex.StackTrace);
                curCfg = new Config();
            }
        }
    }
}
