/*
 * Reads the process command line once, when the class is first used, into static settings: the
 * application type, a token, and the login and debug flags. Each argument is split at its first
 * '=' into a lowercased key and a value, so "--t=board" selects RalnebexBoard. The same
 * type-to-text table turns a type back into a "--t=" argument for starting another program.
 * SetDefaultApplicationType fills in the type only when the command line left it Unknown, so an
 * explicit "--t=" always wins over a program's default.
 */
namespace Cynebex
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class CynebexOptions
    {
        /// <summary>
        /// Maps each type to the text written after "--t="; Unknown maps to empty text, which
        /// GetApplicationType treats as no match.
        /// </summary>
        private static readonly Dictionary<ApplicationType, string> ApplicationTypeArgument;
        public static ApplicationType ApplicationType { get; private set; }
        public static string Token { get; private set; }
        public static bool Login { get; private set; }
        public static bool Debug { get; private set; }

        static CynebexOptions()
        {
            ApplicationTypeArgument = new Dictionary<ApplicationType, string>()
            {
                {ApplicationType.Unknown, ""},
                {ApplicationType.RalnebexUser, "user"},
                {ApplicationType.RalnebexBoard, "board"},
                {ApplicationType.RalnebexAssistant, "assistant"},
                {ApplicationType.RalnebexSubjectToolService, "subject"},
                {ApplicationType.RalnebexService, "service"},
                {ApplicationType.RalnebexDaemon, "daemon"},
            };
            // Skip(1) drops the executable path, which GetCommandLineArgs puts first.
            Initialize(Environment.GetCommandLineArgs().Skip(1).ToArray());
        }

        public static void SetDefaultApplicationType(ApplicationType applicationType)
        {
            if (ApplicationType == ApplicationType.Unknown)
            {
                ApplicationType = applicationType;
            }
        }

        public static string GetApplicationArgument(ApplicationType applicationType)
        {
            // A type missing from the table yields empty text. Unknown is in the table, so it
            // yields "--t=".
            if (ApplicationTypeArgument.ContainsKey(applicationType))
            {
                return $"--t={ApplicationTypeArgument[applicationType]}";
            }
            return string.Empty;
        }

        private static void Initialize(string[] args)
        {
            IEnumerable<KeyValuePair<string, string>> commandLinePairs = args.Select(x =>
            {
                int index = x.IndexOf('=');
                // Only the key is lowercased and the value keeps its case, e.g. "--Token=AbC"
                // gives key "--token" and value "AbC". A bare "--debug" gets an empty value.
                var key = (index == -1 ? x : x.Substring(0, index)).ToLower();
                var value = index == -1 ? "" : x.Substring(index + 1);
                return new KeyValuePair<string, string>(key, value);
            });
            var keyValues = new Dictionary<string, string>();
            foreach (var pair in commandLinePairs)
            {
                // Indexer assignment keeps the last value of a repeated key instead of throwing.
                keyValues[pair.Key] = pair.Value;
            }
            if (keyValues.ContainsKey("--debug"))
            {
                Debug = true;
            }
            if (keyValues.ContainsKey("--t"))
            {
                ApplicationType = GetApplicationType(keyValues["--t"]);
            }
            // "--token" takes priority when both "--token" and "token" are given.
            if (keyValues.ContainsKey("--token"))
            {
                Token = keyValues["--token"];
            }
            else if (keyValues.ContainsKey("token"))
            {
                Token = keyValues["token"];
            }
            if (keyValues.ContainsKey("--login"))
            {
                Login = true;
            }
        }

        private static ApplicationType GetApplicationType(string type)
        {
            var pair = ApplicationTypeArgument.FirstOrDefault(x =>
            {
                // The comparison is case-sensitive, so "Board" matches nothing and falls back to
                // Unknown.
                return x.Value.Equals(type, StringComparison.CurrentCulture);
            });
            // FirstOrDefault returns a default pair with a null value when nothing matches; the
            // empty text of Unknown also fails this test, so both give Unknown.
            if (!string.IsNullOrEmpty(pair.Value))
            {
                return pair.Key;
            }
            return ApplicationType.Unknown;
        }
    }
}
