/*
 * Translates plain text and HTML through Baidu's general text translation API and returns a pair:
 * the key is success, and the value is either the translated text or an error message. Translate
 * maps language IDs to Baidu codes, reads the AppId and Secret cached under the key from
 * GetValueName, then signs and posts a form request. TranslateHtml sends the visible text nodes to
 * Translate as one newline-separated query and writes the returned lines back into the same nodes,
 * in order.
 */
using Lanravia.BLL;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Text;

namespace Lanravia
{
    /// <summary>
    /// 百度翻译(通用文本翻译接口),AppId/Secret取自TranslateParamConfig
    /// </summary>
    public class BaiduTranslate : TranslateHelper.ITranslateHelper
    {
        /// <summary>
        /// 接口地址,appSettings的BaiduTranslateApiUrl可改
        /// </summary>
        private static string apiUrl = ConfigurationManager.AppSettings["BaiduTranslateApiUrl"] ?? "https://fanyi-api.baidu.com/api/trans/vip/translate";

        public KeyValuePair<string, string> GetValueName()
        {
            return new KeyValuePair<string, string>("Baidu", "百度翻译");
        }

        public KeyValuePair<bool, string> Translate(string text, long to, long from)
        {
            // Blank input counts as success without calling the API, and null comes back as an
            // empty string.
            if (string.IsNullOrWhiteSpace(text)) return new KeyValuePair<bool, string>(true, text ?? "");
            var toName = LanguageInfoManager.GetBaiduCultureNameByID(to);
            if (string.IsNullOrWhiteSpace(toName)) return new KeyValuePair<bool, string>(false, "目标语言未设置百度语言代码");
            var fromName = LanguageInfoManager.GetBaiduCultureNameByID(from);
            // Only the target code is required; an unmapped source language lets the API detect
            // it.
            if (string.IsNullOrWhiteSpace(fromName)) fromName = "auto";
            var config = TranslateParamConfigManager.GetModelByCache(GetValueName().Key);
            if (string.IsNullOrWhiteSpace(config.AppId) || string.IsNullOrWhiteSpace(config.Secret)) return new KeyValuePair<bool, string>(false, "未设置百度翻译AppId/Secret");
            try
            {
                // sign = MD5(appid+q+salt+密钥),32位小写
                var salt = DateTime.Now.Ticks.ToString();
                // The salt changes on every call, so the signature differs even for the same text.
                // The unescaped text goes into the signature.
                var sign = EncodingHelper.GetMd5(config.AppId + text + salt + config.Secret).ToLower();
                var body = "q=" + Uri.EscapeDataString(text) + "&from=" + fromName + "&to=" + toName + "&appid=" + Uri.EscapeDataString(config.AppId) + "&salt=" + salt + "&sign=" + sign;
                string json;
                using (var client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                    json = client.UploadString(apiUrl, body);
                }
                var jo = JObject.Parse(json);
                // A response carrying error_code 52000 falls through to result parsing, just like
                // one with no error_code.
                if (jo["error_code"] != null && jo["error_code"].ToString() != "52000")
                {
                    return new KeyValuePair<bool, string>(false, "百度翻译错误" + jo["error_code"] + ":" + jo["error_msg"]);
                }
                var list = jo["trans_result"] as JArray;
                if (list == null) return new KeyValuePair<bool, string>(false, "百度翻译无结果");
                // Each trans_result entry holds one translated line in dst. Joining them with
                // newlines lets TranslateHtml split the answer back by line.
                return new KeyValuePair<bool, string>(true, string.Join("\n", list.Select(m => (string)m["dst"])));
            }
            catch (Exception e)
            {
                // Network, HTTP and JSON failures come back as a failed pair holding the exception
                // message, and are not thrown.
                return new KeyValuePair<bool, string>(false, e.Message);
            }
        }

        public KeyValuePair<bool, string> TranslateHtml(string html, long to, long from)
        {
            if (string.IsNullOrWhiteSpace(html)) return new KeyValuePair<bool, string>(true, html ?? "");
            var doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(html);
            // 只取非空文字节点,跳过script/style;合成多行一次翻译,按行写回
            Func<string, string> clean = t => System.Text.RegularExpressions.Regex.Replace(WebUtility.HtmlDecode(t), @"\s+", " ").Trim();
            // The clean function decodes entities and collapses all whitespace, newlines included,
            // to single spaces. So each node adds exactly one line to the joined query, and script
            // and style text is never sent.
            var nodes = doc.DocumentNode.Descendants().OfType<HtmlAgilityPack.HtmlTextNode>()
                .Where(m => clean(m.Text).Length > 0 && m.ParentNode.Name != "script" && m.ParentNode.Name != "style").ToList();
            if (nodes.Count == 0) return new KeyValuePair<bool, string>(true, html);
            var result = Translate(string.Join("\n", nodes.Select(m => clean(m.Text))), to, from);
            if (!result.Key) return result;
            var back = result.Value.Split('\n');
            // A different line count leaves the document untouched, so no line is written into the
            // wrong node.
            if (back.Length != nodes.Count) return new KeyValuePair<bool, string>(false, "百度翻译返回行数不符");
            for (int i = 0; i < nodes.Count; i++)
            {
                // 保留原文字节点前后的空白
                var text = nodes[i].Text;
                // Example: node text "  Hello\n" keeps its two leading spaces and its trailing
                // newline, so "Bonjour" becomes "  Bonjour\n". &, < and > are escaped because node
                // text is output as raw HTML.
                nodes[i].Text = text.Substring(0, text.Length - text.TrimStart().Length) + back[i].Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;") + text.Substring(text.TrimEnd().Length);
            }
            return new KeyValuePair<bool, string>(true, doc.DocumentNode.OuterHtml);
        }
    }
}
