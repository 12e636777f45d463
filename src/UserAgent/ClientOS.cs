/*
 * Determines the operating system name and version from a user agent string with a table of
 * case-insensitive regular expressions. Each entry's action takes group 1 as the version, turns
 * underscores into dots and, for Windows, maps the NT number to its release name. The constructor
 * sets "Unknown" and an empty version before MatchExpression.Apply, so those remain when no action
 * runs.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Lanravia.UserAgent
{
    /// <summary>
    /// 客户端操作系统
    /// </summary>
    public class ClientOS
    {
        /// <summary>
        /// Maps the NT version in the user agent to the Windows release name, e.g. "6.1" to "7".
        /// Numbers not listed are kept as they are.
        /// </summary>
        private static readonly Dictionary<string, string> WindowsVersions = new Dictionary<string, string>
        {
            { "10.0", "10" }, { "6.3", "8.1" }, { "6.2", "8" }, { "6.1", "7" }, { "6.0", "Vista" }, { "5.2", "XP" }, { "5.1", "XP" }, { "5.0", "2000" }
        };

        /// <summary>
        /// Android and Ubuntu come before Linux because their user agents also contain "linux".
        /// Linux's empty group and Ubuntu's optional group both leave group 1 as an empty string,
        /// so their version is "".
        /// </summary>
        private static readonly List<MatchExpression> Matchs = new List<MatchExpression>
        {
            Create("Windows Phone", @"windows phone(?: os)? ([\d.]+)"),
            Create("Windows", @"windows nt ([\d.]+)"),
            Create("Android", @"android ([\d.]+)"),
            Create("iOS", @"(?:iphone|ipad|ipod).*? os ([\d_]+)"),
            Create("Mac OS X", @"mac os x ([\d_.]+)"),
            Create("Chrome OS", @"cros \S+ ([\d.]+)"),
            Create("Ubuntu", @"ubuntu(?:/([\d.]+))?"),
            Create("Linux", @"linux()"),
        };

        private static MatchExpression Create(string name, string pattern)
        {
            return new MatchExpression
            {
                Regexes = new List<Regex> { new Regex(pattern, RegexOptions.IgnoreCase) },
                Action = (m, o) =>
                {
                    var os = (ClientOS)o;
                    os.Name = name;
                    // iOS and macOS write versions like 16_5, which becomes 16.5 here.
                    string version = m.Groups[1].Value.Replace('_', '.');
                    if (name == "Windows" && WindowsVersions.ContainsKey(version))
                    {
                        version = WindowsVersions[version];
                    }
                    os.Version = version;
                }
            };
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="userAgent">User Agent</param>
        public ClientOS(string userAgent)
        {
            Name = "Unknown";
            Version = "";
            MatchExpression.Apply(Matchs, userAgent, this);
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 版本
        /// </summary>
        public string Version { get; private set; }
    }
}
