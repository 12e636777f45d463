/*
 * Identifies a browser name and version from a user agent string with a table of case-insensitive
 * regular expressions. Each entry's action writes Name, and Version from a chosen capture group,
 * onto the instance passed to MatchExpression.Apply. The constructor sets "Unknown" and an empty
 * version first, so those remain when no action runs.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Lanravia.UserAgent
{
    /// <summary>
    /// 客户端浏览器
    /// </summary>
    public class ClientBrowser
    {
        /// <summary>
        /// Edge, Opera and the in-app browsers come before Chrome, and Chrome before Safari,
        /// because their user agents also carry chrome/ and safari/ tokens. Safari uses group 1
        /// since its version/x token precedes safari.
        /// </summary>
        private static readonly List<MatchExpression> Matchs = new List<MatchExpression>
        {
            Create("Edge", @"(edg|edge|edga|edgios)/([\d.]+)"),
            Create("Opera", @"(opr|opera)/([\d.]+)"),
            Create("WeChat", @"(micromessenger)/([\d.]+)"),
            Create("QQBrowser", @"(m?qqbrowser)/([\d.]+)"),
            Create("UCBrowser", @"(ucbrowser)/([\d.]+)"),
            Create("Firefox", @"(firefox|fxios)/([\d.]+)"),
            Create("Chrome", @"(chrome|crios)/([\d.]+)"),
            Create("IE", @"(msie) ([\d.]+)"),
            Create("IE", @"(trident)/.+rv:([\d.]+)"),
            Create("Safari", @"version/([\d.]+).*(safari)", 1),
        };

        private static MatchExpression Create(string name, string pattern, int versionGroup = 2)
        {
            return new MatchExpression
            {
                Regexes = new List<Regex> { new Regex(pattern, RegexOptions.IgnoreCase) },
                Action = (m, o) =>
                {
                    var b = (ClientBrowser)o;
                    b.Name = name;
                    b.Version = m.Groups[versionGroup].Value;
                }
            };
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="userAgent">User Agent</param>
        public ClientBrowser(string userAgent)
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

        /// <summary>
        /// 主版本号
        /// </summary>
        public int Major
        {
            get
            {
                int major;
                // Only the leading number counts, e.g. "120.0.1" gives 120. Empty or non-numeric
                // text gives 0, because TryParse sets major to 0 on failure.
                int.TryParse((Version ?? "").Split('.')[0], out major);
                return major;
            }
        }
    }
}
