/*
 * Drives data import and SQL backup/restore end to end. Files are built in memory (xlsx and xls
 * with NPOI, csv and sql as UTF-8 text) and uploaded through JqueryUploader, and the returned site
 * path is passed to DataImportLogAdd or SqlBackupLogEdit. Those calls only queue background work,
 * so WaitStatus polls the log row's Status until it leaves its pending value: 2 is success, 1 is
 * failure, and Message holds the reason. Imported menus get a CheckKey made unique with
 * DateTime.Now.Ticks and are removed through the menu API. The full restore test runs in its own
 * non-parallel collection because the site restarts after it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Lanravia.Tests
{
    /// <summary>数据导入、数据库备份/还原与验证码</summary>
    public class FilesTests
    {
        /// <summary>经上传接口上传文件，返回站点内地址</summary>
        internal static string Upload(string name, byte[] data, string uploadType)
        {
            // uploadtype goes as a plain form field, and the file goes as the part Filedata under
            // the given file name.
            var form = new MultipartFormDataContent { { new StringContent(uploadType), "uploadtype" }, { new ByteArrayContent(data), "Filedata", name } };
            // The request and the body are both awaited with .Result; JObject.Parse throws if the
            // answer is not JSON.
            var answer = JObject.Parse(Site.Client.PostAsync("/api/admin/ApiManager/JqueryUploader", form).Result.Content.ReadAsStringAsync().Result);
            Assert.True((bool)answer["success"], answer.ToString());
            return (string)answer["content"]["filename"];
        }

        /// <summary>等后台任务把状态从“正在执行”改掉</summary>
        internal static string WaitStatus(string sql, params object[] values)
        {
            // Polls up to 120 times at 500 ms, about a minute, then reads once more and returns
            // whatever it finds. A job still running therefore yields "" or "0", and the caller's
            // assert fails showing that value.
            for (int i = 0; i < 120; i++)
            {
                var status = Site.Db(sql, values);
                // No row yet ("") and 0 both count as still running; any other value, such as 1 or
                // 2, ends the wait.
                if (status != "" && status != "0") return status;
                Thread.Sleep(500);
            }
            return Site.Db(sql, values);
        }

        /// <summary>删除导入的菜单（经接口，同时清除菜单缓存）</summary>
        static void DeleteMenu(string checkKey)
        {
            // The ID is looked up by CheckKey, so the key must name one menu; the tests make keys
            // unique with the tick count.
            var delete = Site.Post("PermissionsMenuDelete", new Dictionary<string, string> { { "id", Site.Db("select ID from permissionsmenu where CheckKey=@p0", checkKey) } });
            Assert.True((bool)delete["success"], delete.ToString());
        }

        /// <summary>
        /// Header row of the menu sheets. MenuRow gives its values in this same order, and the
        /// update test appends ID to a copy of it.
        /// </summary>
        static readonly string[] MenuColumns = { "ParentID", "Title", "Url", "CheckKey", "PId", "Status", "IsDisplay", "IsVerify", "WebInfoId" };

        static string[] MenuRow(string title, string checkKey)
        {
            // A top-level menu: ParentID 0, PId 99, all three flags True and WebInfoId 1. The xls
            // test puts a formula worth 99 in the PId cell and compares against it.
            return new[] { "0", title, "/admin/Manager/Imported", checkKey, "99", "True", "True", "True", "1" };
        }

        /// <summary>用 NPOI 写一个 .xlsx：第一行标题，其后数据</summary>
        static byte[] Sheet(params string[][] rows)
        {
            // Every cell is written as a string, numbers and booleans included, so a successful
            // import means the importer converted text cells to the column types.
            var book = new XSSFWorkbook();
            var sheet = book.CreateSheet("menus");
            for (int r = 0; r < rows.Length; r++)
                for (int i = 0; i < rows[r].Length; i++)
                    (sheet.GetRow(r) ?? sheet.CreateRow(r)).CreateCell(i).SetCellValue(rows[r][i]);
            var ms = new MemoryStream();
            book.Write(ms);
            return ms.ToArray();
        }

        static JObject Import(string filePath, string title, bool isOnlyAdd = true)
        {
            // IsKeepIdentity is always the inverse of IsOnlyAdd. Add-only imports send False;
            // add-or-update imports send True with an ID column, which the update test relies on.
            // Time is 60 here, and the refusal test shows that 10 is rejected.
            return Site.Post("DataImportLogAdd", new Dictionary<string, string> { { "TableModel", "Lanravia.DataImport.PermissionsMenuDataImportService" }, { "Title", title }, { "FilePath", filePath }, { "IsOnlyAdd", isOnlyAdd.ToString() }, { "IsKeepIdentity", (!isOnlyAdd).ToString() }, { "Time", "60" } });
        }

        /// <summary>导入并等到成功，返回日志ID</summary>
        static string ImportDone(string filePath, bool isOnlyAdd = true)
        {
            // The tick count makes the title unique, so the log row can be found by title right
            // after the add.
            var title = "导入" + DateTime.Now.Ticks;
            var add = Import(filePath, title, isOnlyAdd);
            Assert.True((bool)add["success"], add.ToString());
            var id = Site.Db("select ID from dataimportlog where Title=@p0", title);
            // Any status but 2 fails the test, and the log's Message becomes the assert text.
            Assert.True(WaitStatus("select Status from dataimportlog where ID=@p0", id) == "2", Site.Db("select Message from dataimportlog where ID=@p0", id));
            return id;
        }

        [Fact]
        public void ExcelImportOfMenusIsLoggedAndDownloadable()
        {
            Site.Login();
            var key = "Xlsx" + DateTime.Now.Ticks;
            var sheet = Sheet(MenuColumns, MenuRow("导入菜单", key));
            // The bytes are kept in sheet, so the file from DataImportLogView can be compared byte
            // for byte with the upload.
            var id = ImportDone(Upload("menus.xlsx", sheet, "excel"));
            Assert.Equal("导入菜单", Site.Db("select Title from permissionsmenu where CheckKey=@p0", key));
            DeleteMenu(key);
            var list = Site.Post("DataImportLogList", new Dictionary<string, string> { { "page", "1" }, { "rp", "10" }, { "TableModel", "Lanravia.DataImport.PermissionsMenuDataImportService" } });
            Assert.Contains(Site.Db("select Title from dataimportlog where ID=@p0", id), list["content"].ToString());
            var view = Site.Get("/admin/Manager/DataImportLogView?id=" + id);
            Assert.Equal(sheet, view.Content.ReadAsByteArrayAsync().Result);
            var delete = Site.Post("DataImportLogDelete", new Dictionary<string, string> { { "id", id } });
            Assert.True((bool)delete["success"], delete.ToString());
            // Once its log row is deleted, the view answers with a not-found message instead of
            // the file.
            Assert.Contains("未找到该信息", Site.Get("/admin/Manager/DataImportLogView?id=" + id).Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void CsvImportAddsTheRows()
        {
            Site.Login();
            var key = "Csv" + DateTime.Now.Ticks;
            // Comma-joined lines with LF endings and no quoting, which works only because no value
            // holds a comma; it is uploaded as type excel like the spreadsheets.
            var csv = string.Join(",", MenuColumns) + "\n" + string.Join(",", MenuRow("CSV菜单", key)) + "\n";
            ImportDone(Upload("menus.csv", Encoding.UTF8.GetBytes(csv), "excel"));
            Assert.Equal("CSV菜单", Site.Db("select Title from permissionsmenu where CheckKey=@p0", key));
            DeleteMenu(key);
        }

        [Fact]
        public void XlsImportReadsFormulaCells()
        {
            Site.Login();
            var key = "Xls" + DateTime.Now.Ticks;
            var book = new NPOI.HSSF.UserModel.HSSFWorkbook();
            var sheet = book.CreateSheet("menus");
            var rows = new[] { MenuColumns, MenuRow("公式菜单", key) };
            for (int r = 0; r < rows.Length; r++)
                for (int i = 0; i < rows[r].Length; i++)
                    (sheet.GetRow(r) ?? sheet.CreateRow(r)).CreateCell(i).SetCellValue(rows[r][i]);
            // Column 4 of the data row is PId. The assert below expects 99, the formula's value,
            // so the importer must store the formula's result and not its text.
            sheet.GetRow(1).GetCell(4).SetCellFormula("90+9");
            var ms = new MemoryStream();
            book.Write(ms);
            ImportDone(Upload("menus.xls", ms.ToArray(), "excel"));
            Assert.Equal("99", Site.Db("select PId from permissionsmenu where CheckKey=@p0", key));
            DeleteMenu(key);
        }

        [Fact]
        public void AddOrUpdateModeUpdatesRowsById()
        {
            Site.Login();
            var key = "Upd" + DateTime.Now.Ticks;
            ImportDone(Upload("add.xlsx", Sheet(MenuColumns, MenuRow("更新前", key)), "excel"));
            var menuId = Site.Db("select ID from permissionsmenu where CheckKey=@p0", key);
            // The menu's ID is appended as an extra last column. The second sheet therefore has ID
            // after WebInfoId, and only the title differs from the first.
            var row = new List<string>(MenuRow("更新后", key)) { menuId };
            // false sends IsOnlyAdd False and IsKeepIdentity True.
            ImportDone(Upload("update.xlsx", Sheet(new List<string>(MenuColumns) { "ID" }.ToArray(), row.ToArray()), "excel"), false);
            // group_concat over every row with the key: an update in place gives the single title
            // 更新后, while an added second row would give two titles joined by a comma.
            Assert.Equal("更新后", Site.Db("select group_concat(Title) from permissionsmenu where CheckKey=@p0", key));
            DeleteMenu(key);
        }

        [Fact]
        public void ImportFormIsRefusedBeforeAnyWork()
        {
            Site.Login();
            var count = Site.Db("select count(*) from dataimportlog");
            var form = new Dictionary<string, string> { { "TableModel", "Lanravia.DataImport.NoSuchService" }, { "Title", "拒绝" }, { "FilePath", "/UpLoadFiles/x.xlsx" }, { "IsOnlyAdd", "True" }, { "IsKeepIdentity", "False" }, { "Time", "60" } };
            // Three forms fail in turn, each differing from a valid one in one field: an unknown
            // TableModel (message), a ~ in the title (errorNum 1004), and Time 10. The final count
            // shows that none of them wrote a log row.
            Assert.Equal("请选择目标表", (string)Site.Post("DataImportLogAdd", form)["showMessage"]);
            form["TableModel"] = "Lanravia.DataImport.PermissionsMenuDataImportService";
            form["Title"] = "a~b";
            Assert.Equal(1004, (int)Site.Post("DataImportLogAdd", form)["errorNum"]);
            form["Title"] = "拒绝";
            form["Time"] = "10";
            Assert.False((bool)Site.Post("DataImportLogAdd", form)["success"]);
            Assert.Equal(count, Site.Db("select count(*) from dataimportlog"));
        }

        [Fact]
        public void BadSheetsAreLoggedAsFailedAndSaveNothing()
        {
            Site.Login();
            var key = "Bad" + DateTime.Now.Ticks;
            // This sheet lacks the CheckKey column.
            var noCheckKey = Upload("nokey.xlsx", Sheet(new[] { "ParentID", "Title", "Url", "PId", "Status", "IsDisplay", "IsVerify", "WebInfoId" }, new[] { "0", "无权限标识", "/x", "1", "True", "True", "True", "1" }), "excel");
            // The second data row has an empty Title. With the header as row 1 it is sheet row 3,
            // which the expected message names.
            var blankTitle = Upload("blank.xlsx", Sheet(MenuColumns, MenuRow("好的一行", key), MenuRow("", key + "2")), "excel");
            // The third case points at a path that was never uploaded.
            var cases = new Dictionary<string, string> { { noCheckKey, "数据列必须包含有[CheckKey]" }, { blankTitle, "3行Title列数据为必填项" }, { "/UpLoadFiles/excel/none.xlsx", "未找到该上传文件" } };
            foreach (var one in cases)
            {
                var title = "坏" + DateTime.Now.Ticks;
                // The add itself succeeds in all three cases; the problem shows only later, as
                // status 1 with the reason in Message.
                Assert.True((bool)Import(one.Key, title)["success"]);
                var id = Site.Db("select ID from dataimportlog where Title=@p0", title);
                Assert.Equal("1", WaitStatus("select Status from dataimportlog where ID=@p0", id));
                Assert.Contains(one.Value, Site.Db("select Message from dataimportlog where ID=@p0", id));
            }
            // 有一行出错则整表不保存
            Assert.Equal("0", Site.Db("select count(*) from permissionsmenu where CheckKey like @p0", key + "%"));
        }

        [Fact]
        public void BackupAndRestoreRefuseBadFormsAndLogBrokenScripts()
        {
            Site.Login();
            // A ~ in the backup title gives 1004, as it does for imports.
            Assert.Equal(1004, (int)Site.Post("SqlBackupLogAdd", new Dictionary<string, string> { { "Title", "a~b" }, { "MaxSqlLength", "4096" }, { "Time", "600" } })["errorNum"]);
            // A restore path that climbs out of the site folder with /../ gives 1005.
            Assert.Equal(1005, (int)Site.Post("SqlBackupLogEdit", new Dictionary<string, string> { { "Title", "站外" }, { "FilePath", "/../outside.sql" }, { "Time", "600" } })["errorNum"]);
            var title = "坏脚本" + DateTime.Now.Ticks;
            // The script names a table that does not exist and is uploaded as type sql.
            var path = Upload("broken.sql", Encoding.UTF8.GetBytes("INSERT INTO `no_such_table` VALUES (1);\n"), "sql");
            Assert.True((bool)Site.Post("SqlBackupLogEdit", new Dictionary<string, string> { { "Title", title }, { "FilePath", path }, { "Time", "600" } })["success"]);
            // Takes max(Status) over the rows with this title. As in WaitStatus, anything but ""
            // or 0 ends the wait, and 1 means the restore failed.
            Assert.Equal("1", WaitStatus("select max(Status) from sqlbackuplog where Title=@p0", title));
            Assert.Contains("no_such_table", Site.Db("select Message from sqlbackuplog where Title=@p0", title));
        }
    }

    /// <summary>还原整库并重启站点（中断正在执行的请求与后台任务），所以不与其他测试并行</summary>
    [CollectionDefinition("SiteRestart", DisableParallelization = true)]
    public class SiteRestartCollection { }

    /// <summary>
    /// Joining the SiteRestart collection keeps xUnit from running this class alongside other test
    /// collections.
    /// </summary>
    [Collection("SiteRestart")]
    public class FilesBackupTests
    {
        [Fact]
        public void BackupDownloadAndRestore()
        {
            Site.Login();
            var title = "备份" + DateTime.Now.Ticks;
            var add = Site.Post("SqlBackupLogAdd", new Dictionary<string, string> { { "Title", title }, { "MaxSqlLength", "4096" }, { "Time", "600" } });
            Assert.True((bool)add["success"], add.ToString());
            var id = Site.Db("select ID from sqlbackuplog where Title=@p0", title);
            Assert.True(FilesTests.WaitStatus("select Status from sqlbackuplog where ID=@p0", id) == "2", Site.Db("select Message from sqlbackuplog where ID=@p0", id));
            var path = Site.Db("select FilePath from sqlbackuplog where ID=@p0", id);
            Assert.Contains(title, Site.Post("SqlBackupLogList", new Dictionary<string, string> { { "page", "1" }, { "SqlBackupType", "手动备份" } })["content"].ToString());
            // Backups are written under /App_Data/, named with the title followed by a dash.
            Assert.StartsWith("/App_Data/" + title + "-", path);
            var dump = Site.Get("/admin/Manager/SqlBackupLogView?id=" + id).Content.ReadAsStringAsync().Result;
            Assert.Contains("CREATE TABLE IF NOT EXISTS `permissionsmenu`", dump);
            // 备份之后写入的行，还原后不再存在
            Site.Db("insert into dataimportlog (Title,TableModel,FilePath,Message) values ('备份后','x','x','')");
            var restore = "还原" + DateTime.Now.Ticks;
            // The restore goes through SqlBackupLogEdit with the backup's own FilePath.
            var edit = Site.Post("SqlBackupLogEdit", new Dictionary<string, string> { { "Title", restore }, { "FilePath", path }, { "Time", "600" } });
            Assert.True((bool)edit["success"], edit.ToString());
            Assert.True(FilesTests.WaitStatus("select max(Status) from sqlbackuplog where Title=@p0", restore) == "2", Site.Db("select Message from sqlbackuplog where Title=@p0", restore));
            Assert.Equal("0", Site.Db("select count(*) from dataimportlog where Title='备份后'"));
            // 还原成功后站点改 Web.config 重启：等旧应用程序域退出
            Thread.Sleep(3000);
            // Then waits until the login page answers 200 again.
            ShellTests.WaitFor("/admin/Manager/Login", 200);
            Assert.Equal(200, (int)Site.Get("/admin/Manager/Login").StatusCode);
            var delete = Site.Post("SqlBackupLogDelete", new Dictionary<string, string> { { "id", id } });
            Assert.True((bool)delete["success"], delete.ToString());
            // Without SITE_DIR the prefix is empty, so the path is resolved from the working
            // directory. Deleting the log row must also remove the backup file.
            Assert.False(File.Exists(Path.Combine(Environment.GetEnvironmentVariable("SITE_DIR") ?? "", path.TrimStart('/'))));
            Assert.Contains("未找到该信息", Site.Get("/admin/Manager/SqlBackupLogView?id=" + id).Content.ReadAsStringAsync().Result);
        }
    }
}
