/*
 * Parses an HTML string with HtmlAgilityPack and collects image addresses in document order,
 * either from img src attributes or from url() values in background styles. Blank input or no
 * match gives an empty list.
 */
using HtmlAgilityPack;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Lanravia
{
    /// <summary>
    /// HtmlAgilityPack帮助类
    /// </summary>
    public static class HtmlAgilityPackHelper
    {
        /// <summary>
        /// 获取html中所有img的src
        /// </summary>
        public static List<string> GetImgSrcList(string html)
        {
            var list = new List<string>();
            if (string.IsNullOrWhiteSpace(html))
            {
                return list;
            }
            var doc = new HtmlDocument();
            doc.LoadHtml(html);
            // SelectNodes returns null, not an empty collection, when nothing matches; hence the
            // check below.
            var nodes = doc.DocumentNode.SelectNodes("//img[@src]");
            if (nodes != null)
            {
                foreach (var node in nodes)
                {
                    // A whitespace-only src trims to empty and is skipped.
                    string src = node.GetAttributeValue("src", "").Trim();
                    if (!string.IsNullOrEmpty(src))
                    {
                        list.Add(src);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 获取html中style里background/background-image的url
        /// </summary>
        public static List<string> GetBgImgSrcList(string html)
        {
            var list = new List<string>();
            if (string.IsNullOrWhiteSpace(html))
            {
                return list;
            }
            var doc = new HtmlDocument();
            doc.LoadHtml(html);
            var nodes = doc.DocumentNode.SelectNodes("//*[@style]");
            if (nodes != null)
            {
                foreach (var node in nodes)
                {
                    // style里的值可能被HTML编码(&quot;)
                    string style = HtmlEntity.DeEntitize(node.GetAttributeValue("style", ""));
                    // Group 2 is the address without its optional quotes, and [^;]*? keeps the
                    // match inside one declaration. Example: "background:#fff url('a.png')
                    // no-repeat" yields a.png. Every match is added, so one element can add
                    // several addresses.
                    foreach (Match m in Regex.Matches(style, @"background(-image)?\s*:[^;]*?url\(\s*['""]?([^'""\)]+)['""]?\s*\)", RegexOptions.IgnoreCase))
                    {
                        string src = m.Groups[2].Value.Trim();
                        if (!string.IsNullOrEmpty(src))
                        {
                            list.Add(src);
                        }
                    }
                }
            }
            return list;
        }
    }
}
