/*
 * Covers admin, role, menu, organization and operation-log management through the admin API. It
 * also checks how role rights and an organization's view scope limit a second admin. Organization,
 * Role and Admin each add a record with the Run suffix and return its ID, and they are chained to
 * build a test admin whose role grants chosen menu IDs. That admin's requests go through its own
 * client from Site.ClientOf and the local Post, while setup and checks run as the seeded admin.
 * Page is also used by other test classes to check that an admin page renders.
 */
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;
using static Lanravia.Tests.Site;

namespace Lanravia.Tests
{
    public class PermissionsTests
    {
        /// <summary>本次运行的后缀：名称在重复运行时不冲突</summary>
        internal static readonly string Run = (System.DateTime.Now.Ticks / 10000000 % 1000000).ToString();

        /// <summary>页面 200 且含列表接口或表单字段</summary>
        internal static void Page(string action, string text)
        {
            // action may carry a query string, such as ProvinceEdit?id=5. text is matched as a
            // plain substring of the returned HTML.
            var page = Site.Get("/admin/Manager/" + action);
            Assert.Equal(200, (int)page.StatusCode);
            Assert.Contains(text, page.Content.ReadAsStringAsync().Result);
        }

        private static JObject Post(HttpClient client, string action, Dictionary<string, string> form)
        {
            // Posts with the given client's own session, so the request runs as whichever admin
            // that client logged in as. The response body is parsed as JSON.
            return JObject.Parse(client.PostAsync("/api/admin/ApiManager/" + action, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result);
        }

        private static string Organization(string title)
        {
            title += Run;
            // ParentId 0 makes a top-level position whose view, edit and delete scopes are all
            // 全部数据.
            Ok(Site.Post("PermissionsOrganizationAdd", F("ParentId", "0", "Title", title, "View", "全部数据", "Edit", "全部数据", "Delete", "全部数据", "PId", "1")));
            return Site.Db("select ID from permissionsorganization where Title=@p0", title);
        }

        private static string Role(string name, string quanXian)
        {
            name += Run;
            // quanXian is the role's list of menu IDs; an empty string gives a role with no menu
            // rights.
            Ok(Site.Post("PermissionsRoleAdd", F("Name", name, "Status", "True", "Comment", "", "QuanXian", quanXian)));
            return Site.Db("select ID from permissionsrole where Name=@p0", name);
        }

        private static string Admin(string userName, string roleId, string organizationId)
        {
            userName += Run;
            // Every test admin gets the password Pass_1, which the tests then pass to
            // Site.ClientOf.
            Ok(Site.Post("PermissionsAdminAdd", F("PermissionsRoleId", roleId, "PermissionsOrganizationList", organizationId, "UserName", userName, "UserPass", "Pass_1",
                "Name", userName, "ProfilePhoto", "/Content/a.png", "Email", "", "Status", "True")));
            return Site.Db("select ID from permissionsadmin where UserName=@p0", userName);
        }

        /// <summary>
        /// The edit sends an empty UserPass and copies the role and organization back from the
        /// stored row, so only Name is meant to change.
        /// </summary>
        [Fact]
        public void AdminAddListEditDelete()
        {
            Site.Login();
            var id = Admin("t_admin", Role("测试角色A", ""), Organization("测试职位A"));
            Assert.Contains("t_admin", Ok(Site.Post("PermissionsAdminList", F("page", "1", "rp", "10", "UserName", "t_admin")))["content"].ToString());
            Ok(Site.Post("PermissionsAdminEdit", F("id", id, "PermissionsRoleId", Site.Db("select PermissionsRoleId from permissionsadmin where ID=@p0", id), "PermissionsOrganizationList", Site.Db("select PermissionsOrganizationList from permissionsadmin where ID=@p0", id),
                "UserName", "t_admin" + Run, "UserPass", "", "Name", "改名", "ProfilePhoto", "/Content/a.png", "Email", "", "Status", "True")));
            Assert.Equal("改名", Site.Db("select Name from permissionsadmin where ID=@p0", id));
            Ok(Site.Post("PermissionsAdminDelete", F("id", id)));
            Assert.Equal("0", Site.Db("select count(*) from permissionsadmin where ID=@p0", id));
        }

        /// <summary>
        /// Edits the role to grant only the CountryList menu ID and checks that QuanXian holds
        /// exactly that ID.
        /// </summary>
        [Fact]
        public void RoleAddListEditDelete()
        {
            Site.Login();
            var id = Role("测试角色B", "");
            Assert.Contains("测试角色B", Ok(Site.Post("PermissionsRoleList", F("page", "1", "rp", "10")))["content"].ToString());
            var menu = Site.Db("select ID from permissionsmenu where CheckKey='CountryList'");
            Ok(Site.Post("PermissionsRoleEdit", F("id", id, "Name", "测试角色B" + Run, "Status", "True", "Comment", "", "QuanXian", menu)));
            Assert.Equal(menu, Site.Db("select QuanXian from permissionsrole where ID=@p0", id));
            Ok(Site.Post("PermissionsRoleDelete", F("id", id)));
            Assert.Equal("0", Site.Db("select count(*) from permissionsrole where ID=@p0", id));
        }

        /// <summary>
        /// The list is searched for the lowercase form testmenu. Display and Status are switched
        /// off by separate calls, and both columns must then read 0.
        /// </summary>
        [Fact]
        public void MenuAddEditDisplayStatusDelete()
        {
            Site.Login();
            var form = F("ParentId", "1", "Title", "测试菜单", "IconCode", "", "CheckKey", "TestMenu" + Run, "Url", "Manager/TestMenu", "IsOpenNew", "False", "PId", "99", "Status", "True", "IsDisplay", "True", "IsVerify", "True", "PermissionsList", "");
            Ok(Site.Post("PermissionsMenuAdd", form));
            var id = Site.Db("select ID from permissionsmenu where CheckKey=@p0", "TestMenu" + Run);
            Assert.Contains("testmenu" + Run, Ok(Site.Post("PermissionsMenuList", F("page", "1", "rp", "10")))["content"].ToString());
            form["id"] = id;
            form["Title"] = "测试菜单2";
            Ok(Site.Post("PermissionsMenuEdit", form));
            Assert.Equal("测试菜单2", Site.Db("select Title from permissionsmenu where ID=@p0", id));
            Ok(Site.Post("PermissionsMenuDisplay", F("id", id, "status", "false")));
            Ok(Site.Post("PermissionsMenuStatus", F("id", id, "status", "false")));
            Assert.Equal("0,0", Site.Db("select concat(IsDisplay,',',Status) from permissionsmenu where ID=@p0", id));
            Ok(Site.Post("PermissionsMenuDelete", F("id", id)));
            Assert.Equal("0", Site.Db("select count(*) from permissionsmenu where ID=@p0", id));
        }

        /// <summary>
        /// With PermissionsList "list,add", one add creates one row per listed key, with the key
        /// appended to the lowercased CheckKey, and no row for the bare key. The list row is titled
        /// 复合列表 and displayed, while the add row is titled 添加复合 and hidden.
        /// </summary>
        [Fact]
        public void MenuBundleAddsOneRowPerKeyAndKeysStayUnique()
        {
            Site.Login();
            var form = F("ParentId", "1", "Title", "复合", "IconCode", "", "CheckKey", "Bundle" + Run, "Url", "Manager/Bundle", "IsOpenNew", "False", "PId", "1", "Status", "True", "IsDisplay", "True", "IsVerify", "True", "PermissionsList", "list,add");
            Ok(Site.Post("PermissionsMenuAdd", form));
            Assert.Equal("复合列表,Manager/Bundlelist,1;添加复合,Manager/Bundleadd,0", Site.Db("select group_concat(concat(Title,',',Url,',',IsDisplay) order by ID separator ';') from permissionsmenu where CheckKey like @p0", "bundle" + Run + "%"));
            // Adding the same bundle again is refused with errorNum 1004.
            Assert.Equal(1004, (int)Site.Post("PermissionsMenuAdd", form)["errorNum"]);
            form["PermissionsList"] = "";
            form["CheckKey"] = "Bundle" + Run + "list";
            // A single CheckKey equal to one the bundle created is refused with 1001.
            Assert.Equal(1001, (int)Site.Post("PermissionsMenuAdd", form)["errorNum"]);
            form["CheckKey"] = "Bundle" + Run + "x";
            form["Url"] = "";
            // An empty Url is refused with 10010.
            Assert.Equal(10010, (int)Site.Post("PermissionsMenuAdd", form)["errorNum"]);
            // Deletes every row of the bundle in one call with a comma-joined ID list.
            Ok(Site.Post("PermissionsMenuDelete", F("id", Site.Db("select group_concat(ID) from permissionsmenu where CheckKey like @p0", "bundle" + Run + "%"))));
        }

        [Fact]
        public void OrganizationAddListEditDelete()
        {
            Site.Login();
            var id = Organization("测试职位C");
            Assert.Contains("测试职位C", Ok(Site.Post("PermissionsOrganizationList", F("page", "1", "rp", "10")))["content"].ToString());
            Ok(Site.Post("PermissionsOrganizationEdit", F("id", id, "ParentId", "0", "Title", "测试职位C2" + Run, "View", "下级数据", "Edit", "全部数据", "Delete", "全部数据", "PId", "2")));
            Assert.Equal("测试职位C2" + Run, Site.Db("select Title from permissionsorganization where ID=@p0", id));
            Ok(Site.Post("PermissionsOrganizationDelete", F("id", id)));
            Assert.Equal("0", Site.Db("select count(*) from permissionsorganization where ID=@p0", id));
        }

        [Fact]
        public void LogListFollowsThePositionScopeAndDeletes()
        {
            Site.Login();
            // 操作日志只列出本管理员职位"查看权限"所及的管理员的日志
            var organization = Organization("测试职位E");
            // The role grants only PermissionsLogList, and the position starts with the view scope
            // 全部数据. The new admin therefore sees other admins' rows: a full page of 5 and a larger
            // total.
            Admin("t_log", Role("测试角色E", Site.Db("select ID from permissionsmenu where CheckKey='PermissionsLogList'")), organization);
            var client = Site.ClientOf("t_log" + Run, "Pass_1");
            var all = Ok(Post(client, "PermissionsLogList", F("page", "1", "rp", "5")))["content"];
            Assert.Equal(5, ((JArray)all["rows"]).Count);
            Assert.True((long)all["total"] > 5);
            // Narrowing the view scope to 自己创建的数据 limits the list to rows whose AdminName is this
            // admin, and its total equals their count.
            Ok(Site.Post("PermissionsOrganizationEdit", F("id", organization, "ParentId", "0", "Title", "测试职位E" + Run, "View", "自己创建的数据", "Edit", "全部数据", "Delete", "全部数据", "PId", "1")));
            var own = Ok(Post(client, "PermissionsLogList", F("page", "1", "rp", "5")))["content"];
            Assert.Equal("t_log" + Run, (string)own["rows"][0]["AdminName"]);
            Assert.Equal(Site.Db("select count(*) from permissionslog where AdminName=@p0", "t_log" + Run), own["total"].ToString());
            var id = Site.Db("select max(ID) from permissionslog where AdminName=@p0", "t_log" + Run);
            Ok(Site.Post("PermissionsLogDelete", F("id", id)));
            Assert.Equal("0", Site.Db("select count(*) from permissionslog where ID=@p0", id));
            // An empty id is refused with errorNum 10000.
            Assert.Equal(10000, (int)Site.Post("PermissionsLogDelete", F("id", ""))["errorNum"]);
        }

        [Fact]
        public void SeededAdminSeesTheOperationLog()
        {
            Site.Login();
            // 种子管理员须有"查看权限"为全部数据的职位，否则按职位筛选的列表（操作日志、上传日志）总是空的：它看到每一行，包括自己刚写的
            Organization("测试职位F");
            Assert.Equal(Site.Db("select count(*) from permissionslog"), Ok(Site.Post("PermissionsLogList", F("page", "1", "rp", "5")))["content"]["total"].ToString());
        }

        /// <summary>
        /// The role grants only CountryList. Listing countries works, while CountryDelete and
        /// PermissionsAdminList return 1004501. After the role is disabled, even CountryList
        /// returns 1004500 for the same session.
        /// </summary>
        [Fact]
        public void RoleWithoutTheKeyGetsNoRightAndALockedRoleNoLogin()
        {
            Site.Login();
            var role = Role("测试角色D", Site.Db("select ID from permissionsmenu where CheckKey='CountryList'"));
            Admin("t_noright", role, Organization("测试职位D"));
            var client = Site.ClientOf("t_noright" + Run, "Pass_1");
            Ok(Post(client, "CountryList", F("page", "1")));
            Assert.Equal(1004501, (int)Post(client, "CountryDelete", F("id", "1"))["errorNum"]);
            Assert.Equal(1004501, (int)Post(client, "PermissionsAdminList", F("page", "1"))["errorNum"]);
            Ok(Site.Post("PermissionsRoleEdit", F("id", role, "Name", "测试角色D" + Run, "Status", "False", "Comment", "", "QuanXian", "")));
            Assert.Equal(1004500, (int)Post(client, "CountryList", F("page", "1"))["errorNum"]);
        }

        /// <summary>
        /// Switching a menu's Status off refuses its action even for the seeded admin. The menu is
        /// switched back on before the assertions run, so a failing assertion cannot leave it
        /// disabled.
        /// </summary>
        [Fact]
        public void DisabledMenuRefusesEvenTheSystemAdmin()
        {
            Site.Login();
            var menu = Site.Db("select ID from permissionsmenu where CheckKey='PermissionsLogDelete'");
            Ok(Site.Post("PermissionsMenuStatus", F("id", menu, "status", "false")));
            var refused = Site.Post("PermissionsLogDelete", F("id", "0"));
            Ok(Site.Post("PermissionsMenuStatus", F("id", menu, "status", "true")));
            Assert.Equal(1004501, (int)refused["errorNum"]);
            Assert.NotEqual(1004501, (int)Site.Post("PermissionsLogDelete", F("id", "0"))["errorNum"]);
        }
    }
}
