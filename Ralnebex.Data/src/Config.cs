/*
 * Builds the application's per-user folder tree under the roaming application data folder when the
 * type is first touched, and holds fixed names that other code shares: the editor process name,
 * command-line switch names and supported file extensions. Settings persist as one JSON object in
 * Configs.db inside CacheDir. WriteConfig reads the whole file, changes one key and writes it all
 * back, and ReadConfig reads one key. Both delete the file when it cannot be read or parsed.
 * Because the paths are set in the static constructor, touching any member first runs that folder
 * creation.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using NLog.Fluent;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Cynebex.Data.Model;

namespace Cynebex.Data
{
    /// <summary>
    /// 配置类
    ///     IsNeutral 是否为中性版本
    /// </summary>
    public class Config
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetLogger("Config");

        public const string Title = "晨光白板";

        /// <summary>
        /// ProcessHelper compares this against running process names when it looks for editor
        /// instances.
        /// </summary>
        public const string ProcessName = "WhiteBoarderEditor";

        /// <summary>
        /// 是否为中性版本
        /// </summary>
        public static readonly bool IsNeutral = false;

        /// <summary>
        /// 配置文件目录路径
        /// </summary>
        public static readonly string ConfigurationsDir;

        /// <summary>
        /// Parent of CacheDir and CoursewareDir; assigned and created in the static constructor.
        /// </summary>
        public static readonly string DataDir;

        /// <summary>
        /// Cache（应用数据缓存）目录路径
        /// </summary>
        public static readonly string CacheDir;

        /// <summary>
        /// 背景缓存目录
        /// </summary>
        public static readonly string BackgroundCacheDir;

        /// <summary>
        /// Update folder inside CacheDir, created along with the other cache folders.
        /// </summary>
        public static readonly string UpdateDir;

        /// <summary>
        /// 课件目录路径
        /// </summary>
        public static readonly string CoursewareDir;

        /// <summary>
        /// 教育部缓存目录
        /// </summary>
        public static readonly string CnjyCacheDir;

        /// <summary>
        /// 网盘缓存目录
        /// </summary>
        public static readonly string NetPadCacheDir;

        /// <summary>
        /// 临时目录，用于存储临时文件
        /// </summary>
        public static string TempDir { get; private set; }

        /// <summary>
        /// 缩略图目录
        /// </summary>
        public static string ThumbnailDir { get; private set; }

        /// <summary>
        /// 优播Office目录
        /// </summary>
        public static string YiouOfficeDir { get; private set; }

        /// <summary>
        /// 优播Office导出目录
        /// </summary>
        public static string YiouOfficeExportDir { get; private set; }

        /// <summary>
        /// 日志目录
        /// </summary>
        public static string LogDir { get; private set; }

        /// <summary>
        /// Html目录
        /// </summary>
        public static string HtmlDir { get; private set; }

        /// <summary>
        /// 课堂包目录
        /// </summary>
        public static string PackagesDir { get; private set; }



        /// <summary>
        /// 课件文件扩展名
        /// </summary>
        public const string CoursewareExtension = (".yowbx");

        /// <summary>
        /// 课件文件名参数名称
        /// </summary>
        public const string CoursewareFileFullNameVariableName = "--fileName";

        /// <summary>
        /// 白板本地Id参数名称
        /// </summary>
        public const string LocalIdCommandLineArgsName = "--localId";

        /// <summary>
        /// 课件名称
        /// </summary>
        public const string NameCommandLineArgsName = "--name";

        /// <summary>
        /// 父级进程Id
        /// </summary>
        public const string ParentProcessIdCommandLineArgsName = "--parentId";

        /// <summary>
        /// 启动时最小化父级
        /// </summary>
        public const string ParentMinimizeCommandLineArgsName = "--minimize";

        /// <summary>
        /// 启动时关闭父级
        /// </summary>
        public const string ParentCloseCommandLineArgsName = "--close";

        /// <summary>
        /// Settable at run time, unlike the readonly paths; starts at 9999.
        /// </summary>
        public static int HtmlPort { get; set; } = 9999;

        /// <summary>
        /// 支持的图片文件类型
        /// </summary>
        public static readonly string[] ImageExtensions = FileTypes.ImgType;

        /// <summary>
        /// 支持的音频文件类型
        /// </summary>
        public static readonly string[] AudioExtensions = FileTypes.MusicType;

        /// <summary>
        /// 支持的视频文件类型
        /// </summary>
        public static readonly string[] VideoExtensions = FileTypes.VideoType;

        /// <summary>
        /// 支持的文档文件类型
        /// </summary>
        public static readonly string[] DocumentExtensions =
            new[] { ".xml", ".mht", ".mhtml", ".html", ".htm", ".json", ".ini", ".log", ".js", ".css" }
                .Concat(FileTypes.DocType)
                .Concat(FileTypes.XlsType)
                .Concat(FileTypes.PptType)
                .Concat(FileTypes.PdfType)
                .Concat(FileTypes.EpubType)
                .Concat(FileTypes.TxtType)
                .ToArray();

        /// <summary>
        /// Builds every folder under AppData\Ralnebex\YiouBoard7 and creates any that are missing.
        /// A failure here makes the whole Config type unusable.
        /// </summary>
        static Config()
        {
            // SpecialFolderOption.Create makes the roaming application data folder itself if it is
            // missing. Each later path is built from a field assigned earlier in this constructor,
            // so the assignments must stay in parent-before-child order: CacheDir reads DataDir,
            // and UpdateDir reads CacheDir.
            var appDocumentDir = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "Ralnebex", "YiouBoard7");
            ConfigurationsDir = Path.Combine(appDocumentDir, "Configurations");
            CreateDirectoryIfNotExists(ConfigurationsDir);
            DataDir = Path.Combine(appDocumentDir, "Data");
            CreateDirectoryIfNotExists(DataDir);
            CacheDir = Path.Combine(DataDir, "Cache");
            CreateDirectoryIfNotExists(CacheDir);

            UpdateDir = Path.Combine(CacheDir, "Update");
            CreateDirectoryIfNotExists(UpdateDir);

            CnjyCacheDir = Path.Combine(CacheDir, "cnjy");
            CreateDirectoryIfNotExists(CnjyCacheDir);

            NetPadCacheDir = Path.Combine(CacheDir, "netpad");
            CreateDirectoryIfNotExists(NetPadCacheDir);

            CoursewareDir = Path.Combine(DataDir, "Courseware");
            CreateDirectoryIfNotExists(CoursewareDir);

            BackgroundCacheDir = Path.Combine(CacheDir, "Background");
            CreateDirectoryIfNotExists(BackgroundCacheDir);

            // Temp, Log and Packages sit directly under the application root, beside
            // Configurations and Data, not under Data.
            TempDir = Path.Combine(appDocumentDir, "Temp");
            CreateDirectoryIfNotExists(TempDir);

            ThumbnailDir = Path.Combine(TempDir, "Thumbnail");
            CreateDirectoryIfNotExists(ThumbnailDir);

            YiouOfficeDir = Path.Combine(TempDir, "YiouOffice");
            CreateDirectoryIfNotExists(YiouOfficeDir);

            YiouOfficeExportDir = Path.Combine(YiouOfficeDir, "image");
            CreateDirectoryIfNotExists(YiouOfficeExportDir);

            LogDir = Path.Combine(appDocumentDir, "Log");
            CreateDirectoryIfNotExists(LogDir);

            PackagesDir = Path.Combine(appDocumentDir, "Packages");
            CreateDirectoryIfNotExists(PackagesDir);

            // HtmlDir points into the install folder next to the executable rather than into user
            // data, so it is never created here. A missing folder is only logged, and the path is
            // still assigned.
            var htmlPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Resources\html");
            if (!Directory.Exists(htmlPath))
            {
                logger.Error("找不到目录 Resources\\html");
            }
            HtmlDir = htmlPath;
        }

        /// <summary>
        /// Stores value under name in Configs.db and returns true only when the file was written.
        /// With an empty store, WriteConfig("volume", 5) leaves {"volume": 5}, and a later
        /// WriteConfig("volume", 7) replaces that entry while keeping the other keys.
        /// </summary>
        public static bool WriteConfig(string name, object value)
        {
            JObject jsonObject = null;

            // Same file name as in ReadConfig; the two must stay in step.
            var providerData = Path.Combine(CacheDir, "Configs.db");
            if (File.Exists(providerData))
            {
                try
                {
                    var bytes = File.ReadAllBytes(providerData);
                    var json = Encoding.UTF8.GetString(bytes);
                    jsonObject = JObject.Parse(json);
                }
                catch (Exception ex)
                {
                    // An unreadable or unparsable file is deleted and rebuilt from an empty
                    // object, so every earlier key is dropped. If the delete itself fails, nothing
                    // is written and false is returned.
                    logger.Error("加载配置出错：" + ex.Message);
                    try
                    {
                        File.Delete(providerData);
                    }
                    catch (Exception ex1)
                    {
                        logger.Error("删除配置出错：" + ex1.Message);
                        return false;
                    }
                }
            }

            if (jsonObject == null)
            {
                jsonObject = new JObject();
            }

            try
            {
                // Serialising and then reparsing turns any object, including primitives and
                // collections, into a JToken tree that can sit inside the stored object.
                jsonObject[name] = JToken.Parse(JsonConvert.SerializeObject(value));
                var newJson = jsonObject.ToString();
                // Logs the full settings JSON at debug level on every write.
                logger.Debug(newJson);
                var data = Encoding.UTF8.GetBytes(newJson);
                File.WriteAllBytes(providerData, data);
                return true;
            }
            catch (Exception ex)
            {
                logger.Error("保存配置出错：" + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Returns the value stored under name, or defaultValue when the file or the key is missing
        /// or reading fails.
        /// </summary>
        public static T ReadConfig<T>(string name, T defaultValue = default(T))
        {
            var providerData = Path.Combine(CacheDir, "Configs.db");
            if (!File.Exists(providerData))
            {
                return defaultValue;
            }

            try
            {
                var bytes = File.ReadAllBytes(providerData);
                var json = Encoding.UTF8.GetString(bytes);

                var jsonObject = JObject.Parse(json);
                JToken jsonObject1;
                if (jsonObject != null && jsonObject.TryGetValue(name, out jsonObject1))
                {
                    // Objects and arrays are fully deserialised into T, while plain values such as
                    // numbers, strings and booleans are converted with Value<T>.
                    if (jsonObject1 is JContainer)
                    {
                        return JsonConvert.DeserializeObject<T>(jsonObject1.ToString());
                    }
                    else
                    {
                        return jsonObject1.Value<T>();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure here deletes the whole settings file, so every key falls back to its
                // default on later reads. This includes a stored value that cannot be converted to
                // T, for example the string "abc" read as int.
                logger.Error("读取配置 " + name + " 出错：" + ex.Message);
                try
                {
                    File.Delete(providerData);
                }
                catch (Exception ex1)
                {
                    logger.Error("删除配置出错：" + ex1.Message);
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Directory.CreateDirectory also creates any missing parent folders.
        /// </summary>
        private static void CreateDirectoryIfNotExists(string dir)
        {
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
        }
    }
}
