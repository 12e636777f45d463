/*
 * Integration tests for the admin back end: they call its API actions and pages over HTTP, then
 * check the outcome in the replies, in direct database queries and, for Razor templates, on disk.
 * Each test clears leftover rows with a distinctive "zz" prefix, creates its own records through
 * the API, reads their IDs back with SQL, and deletes them at the end. Several tests insert rows
 * straight into the database to reach cases the API cannot create. Every test calls Site.Login
 * first, so the later posts run as a signed-in administrator.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;
using static Lanravia.Tests.Site;

namespace Lanravia.Tests
{
    /// <summary>
    /// IP/客户端ID封禁、301 跳转、搜索词、栏目配置与类型、Razor 模板文件、内容模板
    /// </summary>
    public class SecurityChannelTests
    {
        /// <summary>
        /// Posts an action and returns only the numeric errorNum of the reply. The tests use it
        /// where a specific non-success code is expected.
        /// </summary>
        static int Code(string action, params string[] kv)
        {
            return (int)Site.Post(action, F(kv))["errorNum"];
        }

        /// <summary>以 X-Forwarded-For 给出的客户端地址取页面</summary>
        static HttpResponseMessage GetAs(string ip, string path)
        {
            // Setting X-Forwarded-For lets one test client pose as any client address. Blocking on
            // .Result keeps the tests synchronous.
            var request = new HttpRequestMessage(HttpMethod.Get, path);
            request.Headers.Add("X-Forwarded-For", ip);
            return Site.Client.SendAsync(request).Result;
        }

        [Fact]
        public void IpBlacklistRefusesOnlyTheListedAddressWhileTheBanLasts()
        {
            Site.Login();
            // Removes any row left by an earlier aborted run, so the Add below starts from a clean
            // state for this address.
            Site.Db("delete from pageipsecurity where ipAddress='203.0.113.43'");
            Ok(Site.Post("PageIpSecurityAdd", F("ipAddress", "203.0.113.43", "banType", "Forever", "comment", "test")));
            var id = Site.Db("select ID from pageipsecurity where ipAddress='203.0.113.43'");
            try
            {
                // A request from the banned address must be refused with 403, and the refusal must
                // not carry the admin page body (no "leftMenu").
                var refused = GetAs("203.0.113.43", "/admin/Manager/Main");
                Assert.Equal(403, (int)refused.StatusCode);
                Assert.DoesNotContain("leftMenu", refused.Content.ReadAsStringAsync().Result);
                // A neighbouring address still gets the login page, which shows that the ban
                // matches the exact address and not a range.
                Assert.Equal(200, (int)GetAs("203.0.113.44", "/admin/Manager/Login").StatusCode);
                // 被封的地址发来的接口请求不执行
                var post = new HttpRequestMessage(HttpMethod.Post, "/api/admin/ApiManager/PageIpSecurityAdd") { Content = new FormUrlEncodedContent(F("ipAddress", "203.0.113.45", "banType", "Forever")) };
                post.Headers.Add("X-Forwarded-For", "203.0.113.43");
                // The ban covers API posts as well: the refused post would have added a third
                // address.
                Assert.Equal(403, (int)Site.Client.SendAsync(post).Result.StatusCode);
                // Filtering the list by that third address returns no match, which proves the
                // refused post was never executed.
                Assert.DoesNotContain("203.0.113.45", Ok(Site.Post("PageIpSecurityList", F("page", "1", "ipAddress", "203.0.113.45")))["content"].ToString());
                // A second Add for the already listed address is expected to give 1001, not
                // success.
                Assert.Equal(1001, Code("PageIpSecurityAdd", "ipAddress", "203.0.113.43", "banType", "Forever"));
                // A shortened prefix of the address still finds the row, so the list filter
                // matches partial addresses.
                Assert.Contains("203.0.113.43", Ok(Site.Post("PageIpSecurityList", F("page", "1", "ipAddress", "203.0.113.4")))["content"].ToString());
                // 时限封禁已过解封时间：不再拒绝
                Ok(Site.Post("PageIpSecurityEdit", F("id", id, "ipAddress", "203.0.113.43", "banType", "TimeLimit", "deblockingTime", "2000-01-01 00:00:00")));
                Assert.Equal(200, (int)GetAs("203.0.113.43", "/admin/Manager/Login").StatusCode);
            }
            finally
            {
                // The delete sits in finally, so the ban row does not outlive a failed assertion.
                Ok(Site.Post("PageIpSecurityDelete", F("id", id)));
            }
            Assert.Equal("0", Site.Db("select count(*) from pageipsecurity where ipAddress='203.0.113.43'"));
            // Deleting the same ID a second time is expected to return 3000.
            Assert.Equal(3000, Code("PageIpSecurityDelete", "id", id));
        }

        [Fact]
        public void ClientIdBanIsUniqueAndForeverClearsItsTimes()
        {
            Site.Login();
            Site.Db("delete from pageclientidsecurity where clientId='zz-client'");
            // Starts as a TimeLimit ban with a future deblocking time and a 30 minute ipMinute.
            // The database read below confirms that the 30 was stored.
            Ok(Site.Post("PageClientIdSecurityAdd", F("clientId", "zz-client", "banType", "TimeLimit", "deblockingTime", "2030-01-01 00:00:00", "childIpOperate", "TimeLimit", "ipMinute", "30")));
            var id = Site.Db("select ID from pageclientidsecurity where clientId='zz-client'");
            Assert.Equal("30", Site.Db("select ipMinute from pageclientidsecurity where ID=@p0", id));
            // The same clientId with quite different settings still gives 1001, so the clientId
            // alone decides whether a ban already exists.
            Assert.Equal(1001, Code("PageClientIdSecurityAdd", "clientId", "zz-client", "banType", "Forever", "childIpOperate", "None", "ipMinute", "0"));
            Assert.Contains("zz-client", Ok(Site.Post("PageClientIdSecurityList", F("page", "1", "clientId", "zz-cl")))["content"].ToString());
            // The edit switches to Forever but still sends a future time and ipMinute 9.
            Ok(Site.Post("PageClientIdSecurityEdit", F("id", id, "clientId", "zz-client", "banType", "Forever", "deblockingTime", "2030-01-01 00:00:00", "childIpOperate", "Forever", "ipMinute", "9")));
            // The query joins the year of deblockingTime and ipMinute. "1|0" means the Forever ban
            // replaced the sent time with year 1 and ipMinute 9 with 0.
            Assert.Equal("1|0", Site.Db("select concat(year(deblockingTime),'|',ipMinute) from pageclientidsecurity where ID=@p0", id));
            Ok(Site.Post("PageClientIdSecurityDelete", F("id", id)));
            Assert.Equal("0", Site.Db("select count(*) from pageclientidsecurity where ID=@p0", id));
        }

        [Fact]
        public void RedirectRuleSendsTheLowercasedOldPathOnUntilDeleted()
        {
            Site.Login();
            Site.Db("delete from linkurl301toother where OldUrl like '/zz-old%'");
            // The rule is added with mixed case, but the next query finds it by its lower-case
            // path, so OldUrl is stored lowercased.
            Ok(Site.Post("LinkUrl301ToOtherAdd", F("OldUrl", "/ZZ-Old-Page.html", "Is301", "true", "NewUrl", "/admin/Manager/Login")));
            var id = Site.Db("select ID from linkurl301toother where OldUrl='/zz-old-page.html'");
            Assert.NotEqual("", id);
            // An OldUrl without a leading slash is expected to fail with 1005.
            Assert.Equal(1005, Code("LinkUrl301ToOtherAdd", "OldUrl", "zz-old-other.html", "Is301", "true", "NewUrl", "/"));
            // Adding the lower-case form of an existing rule gives 1001, so the check runs after
            // lowercasing.
            Assert.Equal(1001, Code("LinkUrl301ToOtherAdd", "OldUrl", "/zz-old-page.html", "Is301", "true", "NewUrl", "/"));
            // The request uses yet another casing and still matches the rule, so incoming paths
            // are lowercased before lookup.
            var moved = Site.Get("/Zz-Old-Page.html");
            Assert.Equal(301, (int)moved.StatusCode);
            Assert.Equal("/admin/Manager/Login", moved.Headers.Location.OriginalString);
            // 未标 301 的规则临时跳转
            Ok(Site.Post("LinkUrl301ToOtherAdd", F("OldUrl", "/zz-old-temp.html", "Is301", "false", "NewUrl", "/admin/Manager/Login")));
            var temp = Site.Get("/zz-old-temp.html");
            Assert.Equal(302, (int)temp.StatusCode);
            Assert.Equal("/admin/Manager/Login", temp.Headers.Location.OriginalString);
            Assert.Contains("/zz-old-page.html", Ok(Site.Post("LinkUrl301ToOtherList", F("page", "1", "OldUrl", "zz-old")))["content"].ToString());
            Ok(Site.Post("LinkUrl301ToOtherDelete", F("id", id)));
            // Once the rule is deleted, the old path is no longer redirected and falls through to
            // 404.
            Assert.Equal(404, (int)Site.Get("/zz-old-page.html").StatusCode);
        }

        [Fact]
        public void SearchKeysOrderTopAndStatus()
        {
            Site.Login();
            Site.Db("delete from searchkeys where Title like 'zzkw%'");
            // All three keys get the same SortTime, so their order is undefined until
            // SearchKeysResetOrder runs.
            foreach (var t in new[] { "zzkwA", "zzkwB", "zzkwC" })
                Ok(Site.Post("SearchKeysAdd", F("WebInfoId", "1", "Title", t, "Count", "3", "SortTime", "2024-01-01 10:00:00", "IsTop", "false", "Status", "true")));
            // Adding an existing title is expected to give 2002.
            Assert.Equal(2002, Code("SearchKeysAdd", "WebInfoId", "1", "Title", "zzkwA", "Count", "1", "SortTime", "2024-01-01 10:00:00"));
            var a = Site.Db("select ID from searchkeys where Title='zzkwA'");
            var b = Site.Db("select ID from searchkeys where Title='zzkwB'");
            var c = Site.Db("select ID from searchkeys where Title='zzkwC'");
            // The ID list is in A, B, C order, and the reset assigns sort times in the order of
            // this list.
            var ids = a + "," + b + "," + c;
            // 重置排序：按原顺序给出各不相同的排序时间
            Ok(Site.Post("SearchKeysResetOrder", F("id", ids)));
            // Three distinct SortTime values prove that the former tie was broken.
            Assert.Equal("3", Site.Db("select count(distinct SortTime) from searchkeys where Title like 'zzkw%'"));
            Assert.Equal("zzkwA", Site.Db("select Title from searchkeys where Title like 'zzkw%' order by SortTime limit 1"));
            // 下移：与后一条交换排序时间
            Ok(Site.Post("SearchKeysMove", F("id", a, "move", "true")));
            Assert.Equal("zzkwB", Site.Db("select Title from searchkeys where Title like 'zzkw%' order by SortTime limit 1"));
            Assert.Equal("zzkwA", Site.Db("select Title from searchkeys where Title like 'zzkw%' order by SortTime limit 1,1"));
            Ok(Site.Post("SearchKeysIsTop", F("id", c, "status", "true")));
            Ok(Site.Post("SearchKeysStatus", F("id", b, "status", "false")));
            // One query joins IsTop of C and Status of B. "1|0" confirms that C is on top and B is
            // disabled.
            Assert.Equal("1|0", Site.Db("select concat((select IsTop from searchkeys where ID=@p0),'|',(select Status from searchkeys where ID=@p1))", c, b));
            var top = Ok(Site.Post("SearchKeysList", F("page", "1", "Title", "zzkw", "IsTop", "true")))["content"].ToString();
            Assert.Contains("zzkwC", top);
            Assert.DoesNotContain("zzkwA", top);
            // Renaming A to zzkwD keeps it inside the "zzkw%" pattern, so the cleanup below still
            // finds it.
            Ok(Site.Post("SearchKeysEdit", F("id", a, "WebInfoId", "1", "Title", "zzkwD", "Count", "7", "SortTime", "2024-01-01 10:00:00", "IsTop", "false", "Status", "true")));
            // ID 0 matches no row and is expected to give 6000.
            Assert.Equal(6000, Code("SearchKeysIsTop", "id", "0", "status", "true"));
            // Delete takes the whole comma-separated list of IDs at once.
            Ok(Site.Post("SearchKeysDelete", F("id", ids)));
            Assert.Equal("0", Site.Db("select count(*) from searchkeys where Title like 'zzkw%'"));
        }

        [Fact]
        public void SearchKeysMoveSwapsWithTheNeighbourTheCountFilterShows()
        {
            Site.Login();
            Site.Db("delete from searchkeys where Title like 'zzkm%'");
            foreach (var t in new[] { "zzkmA|3", "zzkmB|1", "zzkmC|3" })
                Ok(Site.Post("SearchKeysAdd", F("WebInfoId", "1", "Title", t.Split('|')[0], "Count", t.Split('|')[1], "SortTime", "2024-01-01 10:00:00", "IsTop", "false", "Status", "true")));
            // Ordering group_concat by Title gives the IDs as A,B,C, and the reset then sorts them
            // in that order.
            var ids = Site.Db("select group_concat(ID order by Title) from searchkeys where Title like 'zzkm%'");
            Ok(Site.Post("SearchKeysResetOrder", F("id", ids)));
            // 列表按最小次数 2 筛选时只见 A、C：A 与 C 交换，隐藏的 B 不动
            Ok(Site.Post("SearchKeysMove", F("id", ids.Split(',')[0], "move", "true", "Title", "zzkm", "MinCount", "2")));
            Assert.Equal("zzkmC,zzkmB,zzkmA", Site.Db("select group_concat(Title order by SortTime) from searchkeys where Title like 'zzkm%'"));
            Ok(Site.Post("SearchKeysDelete", F("id", ids)));
        }

        [Fact]
        public void ChannelConfigSwitchesCopyAndDelete()
        {
            Site.Login();
            Site.Db("delete from channelconfig where Name='zzcc'");
            // 字段名下拉的选项来自本项目没有的 ChannelManager.GetColumnList()：行直接写入数据库
            Site.Db("insert into channelconfig (WebInfoChannelTypeId,Pid,Name,Title,DoNetControl,Param,DefaultValue,FormValidType,AddIp) values (987654,100,'zzcc','测试字段',1,'','',1,'127.0.0.1')");
            var id = Site.Db("select ID from channelconfig where Name='zzcc'");
            Assert.Contains("测试字段", Ok(Site.Post("ChannelConfigList", F("page", "1", "WebInfoChannelTypeId", "987654", "Name", "zzc")))["content"].ToString());
            Ok(Site.Post("ChannelConfigIsRequired", F("id", id, "status", "true")));
            Ok(Site.Post("ChannelConfigIsDisplay", F("id", id, "status", "true")));
            Ok(Site.Post("ChannelConfigIsDisabled", F("id", id, "status", "true")));
            // The three flags are joined as digits, so "111" means all three switches were set.
            Assert.Equal("111", Site.Db("select concat(IsRequired,IsDisplay,IsDisabled) from channelconfig where ID=@p0", id));
            Ok(Site.Post("ChannelConfigIsDisplay", F("id", id, "status", "false")));
            // Adding 0 makes the flag come back as a number for the string comparison.
            Assert.Equal("0", Site.Db("select IsDisplay+0 from channelconfig where ID=@p0", id));
            // ID 0 matches no row and is expected to give 6000.
            Assert.Equal(6000, Code("ChannelConfigIsRequired", "id", "0", "status", "true"));
            // 修改页只开本站栏目类型（或默认类型 0）下的字段
            Assert.Contains("未找到该信息！", Site.Get("/admin/Manager/ChannelConfigEdit?id=" + id).Content.ReadAsStringAsync().Result);
            // Moving the field to the default type 0 makes the edit page open it.
            Site.Db("update channelconfig set WebInfoChannelTypeId=0 where ID=@p0", id);
            Assert.DoesNotContain("未找到该信息！", Site.Get("/admin/Manager/ChannelConfigEdit?id=" + id).Content.ReadAsStringAsync().Result);
            Ok(Site.Post("ChannelConfigCopy", F("id", id)));
            // "2|2" means two rows now carry the name and both have IsRequired set, so the copy
            // kept the original's switches.
            Assert.Equal("2|2", Site.Db("select concat(count(*),'|',sum(IsRequired)) from channelconfig where Name='zzcc'"));
            // group_concat joins the IDs of the original and the copy into one comma list, and a
            // single delete call removes both.
            Ok(Site.Post("ChannelConfigDelete", F("id", Site.Db("select group_concat(ID) from channelconfig where Name='zzcc'"))));
            Assert.Equal("0", Site.Db("select count(*) from channelconfig where Name='zzcc'"));
        }

        /// <summary>新建栏目类型，返回编号</summary>
        static string AddType(string name, bool articleParams)
        {
            // bool.ToString() gives "True" or "False", so it is lowercased before being posted.
            Ok(Site.Post("WebInfoChannelTypeAdd", F("Name", name, "ControllerName", "Zz", "ActionName", "Index", "RazorCshtmlId", "0", "ChildRazorCshtmlId", "0", "IsSetArticleParam", articleParams.ToString().ToLower())));
            // max(ID) picks the newest row, because copies keep the same name.
            return Site.Db("select max(ID) from webinfochanneltype where Name=@p0", name);
        }

        static void DropTypes(string prefix)
        {
            var ids = Site.Db("select group_concat(ID) from webinfochanneltype where Name like @p0", prefix + "%");
            // When no type matches, the result is compared with the empty string and the delete
            // call is skipped.
            if (ids != "") Ok(Site.Post("WebInfoChannelTypeDelete", F("id", ids)));
        }

        [Fact]
        public void ChannelTypeCopiesWithItsParamsAndSwitchesOrder()
        {
            Site.Login();
            DropTypes("zzType");
            var id = AddType("zzType", true);
            // A type created with article params gets parameter rows in webinfochanneltypelist.
            // The count is kept to compare with the copy later.
            var rows = Site.Db("select count(*) from webinfochanneltypelist where WebInfoChannelTypeId=@p0", id);
            Assert.NotEqual("0", rows);
            // A second type with the same name is expected to give 10001.
            Assert.Equal(10001, Code("WebInfoChannelTypeAdd", "Name", "zzType", "ControllerName", "Zz", "ActionName", "Index", "RazorCshtmlId", "0", "ChildRazorCshtmlId", "0"));
            Assert.Contains("zzType", Ok(Site.Post("WebInfoChannelTypeList", F("page", "1", "Name", "zzTy")))["content"].ToString());
            Ok(Site.Post("WebInfoChannelTypeUseOrder", F("id", id, "status", "true")));
            Ok(Site.Post("WebInfoChannelTypeOrderTips", F("id", id, "status", "true")));
            Assert.Equal("11", Site.Db("select concat(IsArticleUseOrder,IsArticleOrderErrorTips) from webinfochanneltype where ID=@p0", id));
            // Copy given two IDs (here the same one twice) is expected to give 10001, while the
            // single ID below succeeds.
            Assert.Equal(10001, Code("WebInfoChannelTypeCopy", "id", id + "," + id));
            Ok(Site.Post("WebInfoChannelTypeCopy", F("id", id)));
            // The copy keeps the name "zzType", so max(ID) tells it apart from the original.
            var copy = Site.Db("select max(ID) from webinfochanneltype where Name='zzType'");
            Assert.NotEqual(id, copy);
            // The copy must carry the same number of parameter rows as the original.
            Assert.Equal(rows, Site.Db("select count(*) from webinfochanneltypelist where WebInfoChannelTypeId=@p0", copy));
            DropTypes("zzType");
            // Deleting the types also removed their parameter rows.
            Assert.Equal("0", Site.Db("select count(*) from webinfochanneltypelist where WebInfoChannelTypeId in (@p0,@p1)", id, copy));
        }

        [Fact]
        public void ChannelTypeParamsCopyMoveAndDelete()
        {
            Site.Login();
            DropTypes("zzParamType");
            var from = AddType("zzParamTypeA", true);
            var to = AddType("zzParamTypeB", false);
            // A type added without article params starts with no parameter rows.
            Assert.Equal("0", Site.Db("select count(*) from webinfochanneltypelist where WebInfoChannelTypeId=@p0", to));
            var count = int.Parse(Site.Db("select count(*) from webinfochanneltypelist where WebInfoChannelTypeId=@p0", from));
            // rp 50 asks for enough rows per page that the reported total can be compared with the
            // database count.
            Assert.Equal(count, (int)Ok(Site.Post("WebInfoChannelTypeListList", F("page", "1", "rp", "50", "WebInfoChannelTypeId", from)))["content"]["total"]);
            // The limit sits inside a derived table so that it picks the two lowest IDs before
            // group_concat joins them. On the outer query it would apply after aggregation.
            var two = Site.Db("select group_concat(ID) from (select ID from webinfochanneltypelist where WebInfoChannelTypeId=@p0 order by ID limit 2) t", from);
            Ok(Site.Post("WebInfoChannelTypeListCopy", F("id", two)));
            // Copying two parameters adds two rows under the same type.
            Assert.Equal((count + 2).ToString(), Site.Db("select count(*) from webinfochanneltypelist where WebInfoChannelTypeId=@p0", from));
            var one = two.Split(',')[0];
            // 转移目标取自列表的搜索条件
            Assert.Equal(8003, Code("WebInfoChannelTypeListChange", "id", one));
            // 别的站点的栏目类型及其参数：不复制、不转移，也不作转移目标
            Site.Db("delete from webinfochanneltype where Name='zzForeignType'");
            // Foreign key checks are turned off so this insert is not rejected. The new ID comes
            // from the trailing select last_insert_id().
            var other = Site.Db("set foreign_key_checks=0; insert into webinfochanneltype (Name,TargetWebInfoId) values ('zzForeignType',987654); select last_insert_id()");
            var foreign = Site.Db("insert into webinfochanneltypelist (WebInfoChannelTypeId,Name,Title,Param,DefaultValue) values (@p0,'zzp','zzp','',''); select last_insert_id()", other);
            Assert.Equal(5002, Code("WebInfoChannelTypeListCopy", "id", foreign));
            // Moving a foreign parameter into a type of this site is expected to give 8002.
            Assert.Equal(8002, Code("WebInfoChannelTypeListChange", "id", foreign, "WebInfoChannelTypeId", to));
            // Moving one of this site's parameters into the foreign type is expected to give 8003,
            // the same code as a move with no target.
            Assert.Equal(8003, Code("WebInfoChannelTypeListChange", "id", one, "WebInfoChannelTypeId", other));
            Site.Db("delete from webinfochanneltype where ID=@p0", other);
            // With an explicit target the move succeeds, and the row's WebInfoChannelTypeId
            // becomes the second type.
            Ok(Site.Post("WebInfoChannelTypeListChange", F("id", one, "WebInfoChannelTypeId", to)));
            Assert.Equal(to, Site.Db("select WebInfoChannelTypeId from webinfochanneltypelist where ID=@p0", one));
            Ok(Site.Post("WebInfoChannelTypeListDelete", F("id", one)));
            Assert.Equal("0", Site.Db("select count(*) from webinfochanneltypelist where ID=@p0", one));
            Ok(Site.Post("WebInfoChannelTypeDelete", F("id", from + "," + to)));
        }

        [Fact]
        public void RazorTemplateFileFollowsItsRecord()
        {
            Site.Login();
            // SITE_DIR points at the site root. Without it, the path climbs four directories from
            // the working directory.
            var dir = Path.Combine(System.Environment.GetEnvironmentVariable("SITE_DIR") ?? "../../../..", "Views", "default");
            // Splitting an empty result yields one empty string, which the check on the next line
            // skips.
            foreach (var id0 in Site.Db("select group_concat(ID) from razorcshtml where Name like 'zz_razor%'").Split(','))
                if (id0 != "") Ok(Site.Post("RazorCshtmlDelete", F("id", id0)));
            Ok(Site.Post("RazorCshtmlAdd", F("Title", "zz测试页", "Name", "zz_razor", "sortTime", "2024-01-01 10:00:00", "Html", "<p>zz hello</p>", "isPageHtml", "True")));
            var id = Site.Db("select ID from razorcshtml where Name='zz_razor'");
            // Adding a template writes its Html to a .cshtml file named after Name.
            Assert.Contains("zz hello", File.ReadAllText(Path.Combine(dir, "zz_razor.cshtml")));
            // A Name containing a slash is expected to give 1004.
            Assert.Equal(1004, Code("RazorCshtmlAdd", "Title", "zz坏名", "Name", "zz/razor", "sortTime", "2024-01-01 10:00:00", "Html", "", "isPageHtml", "True"));
            // Reusing the Title under a new Name is expected to give 1001.
            Assert.Equal(1001, Code("RazorCshtmlAdd", "Title", "zz测试页", "Name", "zz_razor3", "sortTime", "2024-01-01 10:00:00", "Html", "", "isPageHtml", "True"));
            Assert.Contains("zz测试页", Ok(Site.Post("RazorCshtmlList", F("page", "1", "title", "zz测试")))["content"].ToString());
            // 改名：旧文件删除，新文件写入
            Ok(Site.Post("RazorCshtmlEdit", F("id", id, "WebInfoId", "1", "Title", "zz测试页", "Name", "zz_razor2", "sortTime", "2024-01-01 10:00:00", "Html", "<p>zz bye</p>", "isPageHtml", "False")));
            Assert.False(File.Exists(Path.Combine(dir, "zz_razor.cshtml")));
            Assert.Contains("zz bye", File.ReadAllText(Path.Combine(dir, "zz_razor2.cshtml")));
            // 编辑页从磁盘读出模板代码
            Assert.Contains(System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("<p>zz bye</p>")), Site.Get("/admin/Manager/RazorCshtmlEdit?id=" + id).Content.ReadAsStringAsync().Result);
            Ok(Site.Post("RazorCshtmlDelete", F("id", id)));
            // Deleting the record also deletes its file.
            Assert.False(File.Exists(Path.Combine(dir, "zz_razor2.cshtml")));
        }

        [Fact]
        public void EditorTemplatesListOnlyEnabledOnesAndShowTheirHtml()
        {
            Site.Login();
            Site.Db("delete from kindtemplate where Title like 'zzTpl%'");
            Ok(Site.Post("KindTemplateAdd", F("Title", "zzTpl", "sortTime", "2024-01-01 10:00:00", "Css", ".zz{color:red}", "Html", "<div class=\"zz\">zz col</div>", "Status", "true")));
            var id = Site.Db("select ID from kindtemplate where Title='zzTpl'");
            // The KindTemplate reply lists each enabled template by a path built from its ID.
            Assert.Contains("kindtemplate/Template_" + id + ".html", Ok(Site.Post("KindTemplate"))["content"].ToString());
            Assert.Contains("zzTpl", Ok(Site.Post("KindTemplateList", F("page", "1", "title", "zzTp")))["content"].ToString());
            var show = Site.Get("/Scripts/js/kindeditor/plugins/template/html/kindtemplate/Template_" + id + ".html");
            Assert.Equal(200, (int)show.StatusCode);
            // The served page wraps the stored Html in a TemplateContent div.
            Assert.Contains("<div id=\"TemplateContent\"><div class=\"zz\">zz col</div></div>", show.Content.ReadAsStringAsync().Result);
            // The UEditor dialog gets its list from a generated script that starts with a
            // templates variable.
            var config = Site.Get("/Scripts/Js/UEditor/dialogs/template/config.js").Content.ReadAsStringAsync().Result;
            Assert.StartsWith("var templates =", config);
            Assert.Contains("Template_" + id + ".html", config);
            // 停用后编辑器不再列出
            Ok(Site.Post("KindTemplateEdit", F("id", id, "Title", "zzTpl", "sortTime", "2024-01-01 10:00:00", "Css", "", "Html", "<p>zz</p>", "Status", "false")));
            Assert.DoesNotContain("Template_" + id + ".html", Ok(Site.Post("KindTemplate"))["content"].ToString());
            Assert.DoesNotContain("Template_" + id + ".html", Site.Get("/Scripts/Js/UEditor/dialogs/template/config.js").Content.ReadAsStringAsync().Result);
            Ok(Site.Post("KindTemplateDelete", F("id", id)));
            // The row is gone after delete.
            Assert.Equal("0", Site.Db("select count(*) from kindtemplate where ID=@p0", id));
        }
    }
}
