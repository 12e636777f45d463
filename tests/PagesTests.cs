/*
 * Logs in as the seeded admin and opens every page reachable from the permissions menu, plus the
 * Add and Edit pages next to each list. Each page must render a table or form. One SQL query gives
 * the menu rows and their sibling keys. Edit and Push pages take a row id from the matching list
 * action through FirstRowId, and they are skipped when that list is empty. Failures are collected
 * first and reported together in one assertion.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Lanravia.Tests
{
    public class PagesTests
    {
        /// <summary>菜单里每个列表/配置页及其添加、修改页：200，并带表格或表单，无异常页、无“未找到”</summary>
        [Fact]
        public void EveryMenuPageRendersItsGridOrForm()
        {
            Site.Login();
            var failures = new List<string>();
            // 每个菜单页及与其列表同级的添加/修改键（菜单只有两层）
            var rows = Site.Db("select group_concat(concat(m.Url, ' ', ifnull((select group_concat(c.CheckKey) from permissionsmenu c where c.ParentId=m.ParentId and c.ID<>m.ID and c.CheckKey in (concat(left(m.CheckKey, length(m.CheckKey) - 4), 'Add'), concat(left(m.CheckKey, length(m.CheckKey) - 4), 'Edit'))), '')) separator '|') from permissionsmenu m where m.Url<>''").Split('|');
            // 种子把这几个接口权限键也记成了菜单项/子项，它们没有页面
            var notPages = new[] { "OssStorageDeleteList", "WebInfoChannelTypeListChange", "EmailLogEdit" };
            foreach (var row in rows)
            {
                var parts = row.Split(' ');
                var pages = new List<string>();
                // parts[0] is the menu Url without its 8-character "Manager/" prefix. For example,
                // a row "Manager/CountryList CountryAdd,CountryEdit" yields CountryList,
                // CountryAdd and CountryEdit. A row with no siblings has an empty parts[1], so it
                // yields only the menu page.
                foreach (var key in new[] { parts[0].Substring(8) }.Concat(parts[1].Split(',').Where(k => k.EndsWith("Add") || k.EndsWith("Edit"))).Where(k => !notPages.Contains(k)))
                {
                    // 修改/推送页打开某一行：取列表接口的第一行，无行时不打开
                    var byRow = key.EndsWith("Push") || (key.EndsWith("Edit") && key != parts[0].Substring(8));
                    // Push and Edit both have four letters, so CountryEdit maps to CountryList and
                    // UrlSubmitConfigPush to UrlSubmitConfigList.
                    var id = byRow ? FirstRowId(key.Substring(0, key.Length - 4) + "List") : null;
                    if (!byRow || id != null) pages.Add("Manager/" + key + (id == null ? "" : "?id=" + id));
                }
                foreach (var page in pages)
                {
                    var answer = Site.Get("/admin/" + page);
                    var html = answer.Content.ReadAsStringAsync().Result;
                    if ((int)answer.StatusCode != 200 || !(html.Contains("<table") || html.Contains("<form")) || html.Contains("未找到"))
                        failures.Add(page + " " + (int)answer.StatusCode + " " + html.Substring(0, System.Math.Min(300, html.Length)).Replace("\n", " "));
                }
            }
            Assert.True(failures.Count == 0, string.Join("\n", failures));
        }

        /// <summary>列表接口第一行的 ID（无行时为 null）</summary>
        private static string FirstRowId(string listAction)
        {
            var list = Site.Post(listAction, new Dictionary<string, string> { { "page", "1" }, { "rp", "1" } });
            var first = (list["content"] as JObject)?["rows"]?.FirstOrDefault();
            // Reads ID and falls back to id; the result is null when the list has no rows or no
            // content object.
            return first == null ? null : (string)(first["ID"] ?? first["id"]);
        }
    }
}
