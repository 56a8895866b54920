/*
 * Persists ink and board settings as JSON files, one per settings type, in a Blackboard folder
 * under the application's configuration path. The public getters and setters only pick the type
 * and hand off to the generic Load and Save, which build the file name from the type's name, so
 * InkSettings is stored in InkSettings.json. Loading never throws: a missing, empty, unreadable or
 * null-deserializing file falls back to a freshly constructed default, and any exception is
 * logged. Saving creates the folder when needed and replaces the whole file.
 */
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Ralnebex.GroupDiscussion.Blackboard.Settings;

namespace Ralnebex.GroupDiscussion.Blackboard.Models
{
    internal static class SettingHelper
    {
        private static readonly Ralnebex.GroupDiscussion.ILogger _logger = Ralnebex.GroupDiscussion.Logger.GetLogger();
        private static readonly string _configurationPath = System.IO.Path.Combine(Ralnebex.GroupDiscussion.RalnebexGroupDiscussionConsts.ApplicationData.ConfigurationsPath, "Blackboard");

        public static InkSettings GetInkSettings()
        {
            return Load<InkSettings>();
        }

        public static void SetInkSettings(InkSettings settings)
        {
            Save<InkSettings>(settings);
        }

        public static BoardSettings GetBoardSettings()
        {
            return Load<BoardSettings>();
        }

        public static void SetBoardSettings(BoardSettings settings)
        {
            Save<BoardSettings>(settings);
        }

        private static T Load<T>() where T : new()
        {
            try
            {
                // The file name comes from the unqualified type name, so renaming a settings class
                // leaves its existing file unread.
                string filePath = Path.Combine(_configurationPath, typeof(T).Name + ".json");
                if (File.Exists(filePath))
                {
                    using (var reader = new StreamReader(filePath, Encoding.UTF8))
                    {
                        string json = reader.ReadToEnd();
                        if (!string.IsNullOrEmpty(json))
                        {
                            T data = JsonConvert.DeserializeObject<T>(json);
                            // A file holding the JSON literal null deserializes to null, which is
                            // treated like a missing file.
                            if (data != null)
                            {
                                return data;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error(e);
            }
            // Reached on every failure path, so callers always get a non-null object built by the
            // parameterless constructor.
            return new T();
        }

        /// <summary>
        /// Errors are logged and swallowed here, so the caller cannot tell that a save failed.
        /// </summary>
        private static void Save<T>(T data)
        {
            try
            {
                string json = JsonConvert.SerializeObject(data);
                if(!Directory.Exists(_configurationPath)) {
                    Directory.CreateDirectory(_configurationPath);
                }
                // Passing false for append truncates any previous content instead of adding to it.
                using (var writer = new StreamWriter(Path.Combine(_configurationPath, typeof(T).Name + ".json"), false, Encoding.UTF8))
                {
                    writer.Write(json);
                    // Logs the full serialized settings at debug level on each save.
                    _logger.Debug("Save: " + json);
                }
            }
            catch (Exception e)
            {
                _logger.Error(e);
            }
        }
    }
}
