/*
 * Runs database backups and SQL-script restores, keeps a log row for each run, and supplies the
 * admin list page and entry forms for them. GetGrid and the two form validators describe the list
 * and the forms. Insert checks a submitted SqlBackupLog, stores it with status 正在执行, then starts
 * BackUpOrRestore without awaiting it. That background job opens its own MySQL connection and uses
 * MySqlBackup either to export into a generated file under /App_Data or to import an uploaded
 * script, then records the outcome. Deletion removes the file before the row, and the GetAllList
 * and GetCount methods pass queries to the data layer.
 */
using Lanravia.Enum;
using Lanravia.Models;
using MySqlConnector;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.UI.WebControls;
using static Lanravia.UIContextBase;

namespace Lanravia.BLL
{
    /// <summary>
    /// Static helpers only; the one piece of shared state is the Command prefix.
    /// </summary>
    public class SqlBackupLogManager
    {
        /// <summary>
        /// Prefix for every page, action and permission name built here. For example, Command +
        /// "List" gives "SqlBackupLogList" and Command + "View?id={id}" gives the view link
        /// template.
        /// </summary>
        static string Command = "SqlBackupLog";

        /// <summary>
        /// 列表页Grid获取
        /// </summary>
        /// <returns></returns>
        public static FlexiGrid GetGrid()
        {
            // Builds a paged grid named SqlBackupLogList, where each column pairs a header and a
            // field key with a function that renders the value for one row.
            var grid = SimpleGrid(Command + "List")
                .SetUsePager(true);
            grid.AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<SqlBackupLog>(m => m.ID), false, "left", 50));
            grid.AddGridColumn(new GridColumn("备注", "Title", GridServiceFun.Creat<SqlBackupLog>(m => m.Title), false, "left", 150));
            grid.AddGridColumn(new GridColumn("操作类型", "SqlBackupType", GridServiceFun.Creat<SqlBackupLog>(m => m.SqlBackupType.ToString()), false, "left", 80));
            // Size and Time are shown only for rows whose status is 操作成功, and every other status
            // shows "--". Size is formatted through FileHelper.GetSizeDisplayName.
            grid.AddGridColumn(new GridColumn("大小", "Size", GridServiceFun.Creat<SqlBackupLog>(m => m.Status == SqlBackupStatus.操作成功 ? FileHelper.GetSizeDisplayName(m.Size) : "--"), false, "left", 60));
            grid.AddGridColumn(new GridColumn("时间(秒)", "Time", GridServiceFun.Creat<SqlBackupLog>(m => m.Status == SqlBackupStatus.操作成功 ? m.Time + "" : "--"), false, "left", 60));
            grid.AddGridColumn(new GridColumn("状态", "Status", GridServiceFun.Creat<SqlBackupLog>(m => m.Status.ToString()), false, "left", 60));
            grid.AddGridColumn(new GridColumn("说明", "Message", GridServiceFun.Creat<SqlBackupLog>(m => m.Message), false, "left", 300));
            grid.AddGridColumn(new GridColumn("操作时间", "AddTime", GridServiceFun.Creat<SqlBackupLog>(m => TimeHelper.FormatTime(m.AddTime)), false, "center", 120));
            grid.AddGridColumn(new GridColumn("操作IP", "AddIp", GridServiceFun.Creat<SqlBackupLog>(m => m.AddIp), false, "center", 100));
            // The 提取 link value is null only for rows that are not 手动还原 and not 操作成功. Restore rows
            // and successful backups pass their ID into SqlBackupLogView?id={id}.
            grid.AddGridColumnButton(new GridColumnButton(GridColumnButtonType.NewOpenUrl, "提取", "View_ID", 
                GridServiceFun.Creat<SqlBackupLog>(m => m.SqlBackupType != SqlBackupType.手动还原 && m.Status != SqlBackupStatus.操作成功 ? null : m.ID + ""), 
                "view", Command + "View?id={id}", "", false, "center", 60));

            // The three toolbar buttons need a signed-in principal with a user model, and each is
            // gated by AdminHelper.CheckMenus on its own Command action name. Without a principal
            // none of them is added.
            var principal = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (principal != null && principal.UserModel != null)
            {
                if (AdminHelper.CheckMenus(principal.UserModel, Command + "Add").success)
                {
                    grid.AddGridButton(new GridButton("Manager", GridButtonType.OpenUrl, "Add", "备份数据库", Command + "Add", "add", " "));
                }
                if (AdminHelper.CheckMenus(principal.UserModel, Command + "Edit").success)
                {
                    // The Edit permission and page carry the SQL-script import, not editing of a
                    // log row.
                    grid.AddGridButton(new GridButton("Manager", GridButtonType.OpenUrl, "Edit", "导入Sql脚本", Command + "Edit", "edit", " "));
                }
                if (AdminHelper.CheckMenus(principal.UserModel, Command + "Delete").success)
                {
                    grid.AddGridButton(new GridButton("ApiManager", GridButtonType.Multiple, "Delete", "删除", Command + "Delete", "delete", " "));
                }
            }

            // The type dropdown is filled from GetSqlBackupTypeList, so its options match the enum
            // names stored in SqlBackupType.
            grid.AddGridSearch(new GridSearch(DoNetControl.ChosenSelect, false, "SqlBackupType", "请选择操作类型", "", long.MaxValue, GetSqlBackupTypeList()));
            grid.AddGridSearch(new GridSearch(DoNetControl.TextBox, true, "Title", "备注", "", 100));
            grid.AddGridSearch(new GridSearch(DoNetControl.DateTimeBox, true, "MinTime", "开始时间", "", 120));
            grid.AddGridSearch(new GridSearch(DoNetControl.DateTimeBox, true, "MaxTime", "结束时间", "", 120));
            return grid;
        }

        /// <summary>
        /// Maps each of the three backup types to its own name, so the dropdown value and label are
        /// both the enum name. Dictionary.Add would throw if two names were equal.
        /// </summary>
        public static Dictionary<string, string> GetSqlBackupTypeList()
        {
            var dic = new Dictionary<string, string>();
            var type = SqlBackupType.自动备份;
            dic.Add(type.ToString(), type.ToString());
            type = SqlBackupType.手动备份;
            dic.Add(type.ToString(), type.ToString());
            type = SqlBackupType.手动还原;
            dic.Add(type.ToString(), type.ToString());
            return dic;
        }

        /// <summary>
        /// 获取添加验证对象
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public static FormValidator GetBackUpFormValidator(string groupName)
        {
            // Insert uses this validator for every type except 手动还原. It accepts a Title of 1–30
            // characters, a MaxSqlLength from 1024 to int.MaxValue, and a Time of 60–3600 seconds.
            // Time later becomes the connection and command timeout, and MaxSqlLength goes into
            // MySqlBackup's export settings.
            return SimpleFormValidator("基本信息", Command + "GetBackUpFormValidator").SetGroup(groupName)
                    .AddFormValidatorItem(op =>
                    {
                        op.Creat("备注", "Title", DoNetControl.TextBox)
                          .SetDefaultValue("")
                          .SetOnShow("请输入备注", "请输入备注", "请输入备注")
                          .SetInputValidator(new InputValidator(FormValidType.Size, "1", "30", "备注请输入1-30字符"));
                    })
                    .AddFormValidatorItem(op =>
                    {
                        op.Creat("Sql长度", "MaxSqlLength", DoNetControl.IntBox)
                          .SetDefaultValue("")
                          .SetOnShow("请输入每条Sql语句长度(byte),如过大则可能无法导入数据库", "请输入每条Sql语句长度(byte),如过大则可能无法导入数据库", "请输入每条Sql语句长度(byte),如过大则可能无法导入数据库")
                          .SetInputValidator(new InputValidator(FormValidType.Number, 1024 + "", int.MaxValue + "", "Sql语句长度请输入[" + 1024 + "," + int.MaxValue + "]之间的数字"));
                    })
                    .AddFormValidatorItem(op =>
                    {
                        op.Creat("超时时间", "Time", DoNetControl.IntBox)
                          .SetDefaultValue("")
                          .SetOnShow("请输入超时时间(秒)，备份过程超过该时间则可能执行失败，如果超过3600秒则请使用其他工具备份", "请输入超时时间(秒)，备份过程超过该时间则可能执行失败，如果超过3600秒则请使用其他工具备份", "请输入超时时间(秒)，备份过程超过该时间则可能执行失败，如果超过3600秒则请使用其他工具备份")
                          .SetInputValidator(new InputValidator(FormValidType.Number, 60 + "", 3600 + "", "超时时间请输入[" + 60 + "," + 3600 + "]之间的数字"));
                    })
                    .AddFormValidatorItem(op =>
                    {
                        // The Literal item only displays a warning and carries no validator.
                        op.Creat("提示", "tips", DoNetControl.Literal)
                          .SetDefaultValue("请合理设置备份超时时间,备份超时时间较短可能会执行失败！备份时资源占用较大会影响网站访问，请在网站空闲时操作！");
                    });
        }

        /// <summary>
        /// 获取添加验证对象
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public static FormValidator GetRestoreFormValidator(string groupName)
        {
            // Validator for 手动还原 entries. It accepts a Title of 1–50 characters, a FilePath of
            // 1–200 characters from the SQL uploader, and a Time of 60–3600 seconds. It does not
            // check where the path points; Insert and the background job call IsInAppRoot for
            // that.
            return SimpleFormValidator("基本信息", Command + "GetRestoreFormValidator").SetGroup(groupName)
                    .AddFormValidatorItem(op =>
                    {
                        op.Creat("备注", "Title", DoNetControl.TextBox)
                          .SetDefaultValue("")
                          .SetOnShow("请输入备注", "请输入备注", "请输入备注")
                          .SetInputValidator(new InputValidator(FormValidType.Size, "1", "50", "备注请输入1-50字符"));
                    })
                    .AddFormValidatorItem(op =>
                    {
                        op.Creat("备份文件", "FilePath", DoNetControl.UploaderSql)
                          .SetDefaultValue("")
                          .SetOnShow("请上传备份文件", "请上传备份文件", "请上传备份文件")
                          .SetInputValidator(new InputValidator(FormValidType.Size, "1", "200", "备份文件地址请输入1-50字符"));
                    })
                    .AddFormValidatorItem(op =>
                    {
                        op.Creat("超时时间", "Time", DoNetControl.IntBox)
                          .SetDefaultValue("")
                          .SetOnShow("请输入超时时间(秒)，备份过程超过该时间则可能执行失败，如果超过3600秒则请使用其他工具备份", "请输入超时时间(秒)，备份过程超过该时间则可能执行失败，如果超过3600秒则请使用其他工具备份", "请输入超时时间(秒)，备份过程超过该时间则可能执行失败，如果超过3600秒则请使用其他工具备份")
                          .SetInputValidator(new InputValidator(FormValidType.Number, 60 + "", 3600 + "", "超时时间请输入[" + 60 + "," + 3600 + "]之间的数字"));
                    })
                    .AddFormValidatorItem(op =>
                    {
                        op.Creat("提示", "tips", DoNetControl.Literal)
                          .SetDefaultValue("如果单条数据过大有可能导入失败，已导入数据无法撤回；导入时根据sql脚本可能会先删除表再插入数据，数据可能会丢失，请谨慎操作！");
                    });
        }

        /// <summary>
        /// 插入前验证
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static ResultModel Insert(SqlBackupLog model)
        {
            ResultModel ret = new ResultModel(Command);

            // A null model fails with HandleError before any validator runs.
            if (model == null)
            {
                ret.Set(false, (int)ErrorType.HandleError, "获取信息失败！");
                return ret;
            }

            // The validator is chosen by type, always with group "1". A failed check returns the
            // validator's own result unchanged.
            if (model.SqlBackupType == SqlBackupType.手动还原)
            {
                ret = GetRestoreFormValidator("1").Check(model);
            }
            else
            {
                ret = GetBackUpFormValidator("1").Check(model);
            }

            if (!ret.success)
            {
                return ret;
            }

            ret.Set(Command);

            // For backups the title becomes part of the file name below, so it is checked against
            // the platform's invalid file-name characters plus '~'. Restore entries must instead
            // have a FilePath that resolves inside the application root.
            if (model.SqlBackupType != SqlBackupType.手动还原)
            {
                //备注中不可以包含以下特殊字符
                if (model.Title.IndexOfAny(Path.GetInvalidFileNameChars()) > -1 || model.Title.Contains("~"))
                {
                    ret.Set(false, 1004, "备注名不可以包含[\"<>|\\u0000\\u0001\\u0002\\u0003\\u0004\\u0005\\u0006a\\b\\t\\nvf\\r\\u000e\\u000f\\u0010\\u0011\\u0012\\u0013\\u0014\\u0015\\u0016\\u0017\\u0018\\u0019\\u001a\\u001b\\u001c\\u001d\\u001e\\u001f:*?\\/]字符！");
                    return ret;
                }
            }
            else if (!IsInAppRoot(model.FilePath))
            {
                ret.Set(false, 1005, "备份文件地址无效！");
                return ret;
            }

            //添加添加人的ip信息
            model.Status = SqlBackupStatus.正在执行;
            // Every new row starts as 正在执行 with an empty message. BackUpOrRestore records the
            // final status, size and elapsed time.
            model.Message = "";
            model.AddTime = TimeHelper.Now;
            model.AddIp = IPUrlHelper.GetIP();

            if (model.SqlBackupType != SqlBackupType.手动还原)
            {
                // A backup is written to /App_Data/{Title}-{random date-time number}.sql, so Title
                // "daily" gives /App_Data/daily-<number>.sql. A new number is drawn while a file
                // with that name exists, so a name already taken at this moment is not reused.
                // Restore entries keep their uploaded FilePath.
                string rootPath = "/App_Data/" + model.Title + "-";
                string fileName = NumberHelper.RndDateTimeNum();
                while (FileHelper.IsExist(rootPath + fileName + ".sql", false))
                {
                    fileName = NumberHelper.RndDateTimeNum();
                }
                model.FilePath = rootPath + fileName + ".sql";

            }

            //开始后台备份
            model.ID = Lanravia.DAL.SqlBackupLogServices.Insert(model);
            // A non-positive ID means the row was not stored, and no job starts. Otherwise the
            // returned Task is ignored, so the caller gets code 1002 and the model at once while
            // the work continues in the background.
            if (model.ID > 0)
            {
                BackUpOrRestore(model);
                ret.Set(true, 1002, "操作已提交，正在后台执行中，在此期间请勿进行其他操作！", model);
            }
            else
            {
                ret.Set(false, (int)ErrorType.SystemError, "操作失败！");
            }

            return ret;
        }

        /// <summary>
        /// 执行备份或者还原
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static Task BackUpOrRestore(SqlBackupLog model)
        {
            // Runs the whole job inside TaskHelper.RunLong and returns that Task. Errors raised
            // inside the try block do not reach the caller; they are written to the log as 操作失败
            // with the exception message.
            return TaskHelper.RunLong(() =>
            {
                // With an empty path the existing row is marked failed and no connection is
                // opened.
                if (string.IsNullOrWhiteSpace(model.FilePath))
                {
                    model.Status = SqlBackupStatus.操作失败;
                    model.Message = "未找到文件路径！";
                    Lanravia.DAL.SqlBackupLogServices.Update(model);
                }
                else
                {
                    DateTime startTime = TimeHelper.Now;
                    string filepath = model.FilePath;
                    // The file name without its extension is kept as a fallback title for rows
                    // whose title is blank.
                    string tfilepath = FileHelper.GetFileNameWithOutExtension(filepath);
                    try
                    {
                        // Starts from the application's connection string and sets both the
                        // connect and default command timeouts to model.Time seconds, so Time 600
                        // gives 600 seconds for each. The uint cast relies on the validator's
                        // 60–3600 range. Zero dates are allowed and the character set is utf8mb4.
                        MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder(DataHelper.ConnectionString);
                        builder.ConnectionTimeout = (uint)model.Time;
                        builder.AllowZeroDateTime = true;
                        builder.DefaultCommandTimeout = builder.ConnectionTimeout;
                        builder.CharacterSet = "utf8mb4";
                        // builder + "" turns the builder into its connection-string text.
                        using (MySqlConnection conn = new MySqlConnection(builder + ""))
                        {
                            using (MySqlCommand cmd = new MySqlCommand())
                            {
                                //设置备份时间
                                cmd.CommandTimeout = (int)model.Time;
                                // MySqlBackup works through the given command, so the connection
                                // is attached to the command and opened before any import or
                                // export call.
                                using (MySqlBackup mb = new MySqlBackup(cmd))
                                {
                                    cmd.Connection = conn;
                                    conn.Open();
                                    if (model.SqlBackupType == SqlBackupType.手动还原)
                                    {
                                        //还原
                                        if (!IsInAppRoot(filepath))
                                        {
                                            // Insert already checked this path, but
                                            // BackUpOrRestore is public, so the check repeats
                                            // before the file is read. The exception is handled by
                                            // the catch block below, which records a failed run.
                                            throw new InvalidOperationException("备份文件地址无效！");
                                        }
                                        mb.ImportFromFile(FileHelper.MapPath(filepath));
                                        // MySqlBackup 2.7 记下出错语句后停止导入而不抛出
                                        if (mb.LastError != null) throw mb.LastError;
                                    }
                                    else
                                    {
                                        //备份
                                        var mappath = FileHelper.MapPath(filepath);
                                        FileHelper.EnsureParentDirectory(mappath);
                                        // Limits the length of each generated SQL statement in
                                        // bytes, as entered on the backup form.
                                        mb.ExportInfo.MaxSqlLength = model.MaxSqlLength;
                                        // The dump is built in memory as one string so it can be
                                        // rewritten before saving. The replacements run in order:
                                        // utf8mb4_0900_ai_ci becomes utf8mb4_bin, and
                                        // utf8mb3_general_ci becomes utf8mb3_bin and then, through
                                        // the next Replace, utf8mb4_bin. Any other utf8mb3 becomes
                                        // utf8mb4. The ordinal, case-sensitive replacements also
                                        // turn the backquoted lower-case qrtz_ table names into
                                        // upper case.
                                        string defstring = mb.ExportToString();

                                        //大小写敏感
                                        defstring = defstring.Replace("utf8mb4_0900_ai_ci", "utf8mb4_bin")
                                            .Replace("utf8mb3_general_ci", "utf8mb3_bin")
                                            .Replace("utf8mb3", "utf8mb4")
                                            //大小写敏感
                                            .Replace("`qrtz_blob_triggers`", "`QRTZ_BLOB_TRIGGERS`")
                                            .Replace("`qrtz_calendars`", "`QRTZ_CALENDARS`")
                                            .Replace("`qrtz_cron_triggers`", "`QRTZ_CRON_TRIGGERS`")
                                            .Replace("`qrtz_fired_triggers`", "`QRTZ_FIRED_TRIGGERS`")
                                            .Replace("`qrtz_job_details`", "`QRTZ_JOB_DETAILS`")
                                            .Replace("`qrtz_locks`", "`QRTZ_LOCKS`")
                                            .Replace("`qrtz_paused_trigger_grps`", "`QRTZ_PAUSED_TRIGGER_GRPS`")
                                            .Replace("`qrtz_scheduler_state`", "`QRTZ_SCHEDULER_STATE`")
                                            .Replace("`qrtz_simple_triggers`", "`QRTZ_SIMPLE_TRIGGERS`")
                                            .Replace("`qrtz_simprop_triggers`", "`QRTZ_SIMPROP_TRIGGERS`")
                                            .Replace("`qrtz_triggers`", "`QRTZ_TRIGGERS`");

                                        // Opens the file with append set to false, so it is
                                        // overwritten. Encoding.UTF8 makes StreamWriter write a
                                        // UTF-8 byte order mark before the dump.
                                        using (var sw = new System.IO.StreamWriter(mappath, false, Encoding.UTF8))
                                        {
                                            sw.Write(defstring);
                                            sw.Close();
                                        }
                                    }

                                    conn.Close();
                                }
                            }
                        }

                        //操作完成
                        if (model.SqlBackupType == SqlBackupType.手动还原)
                        {
                            // After a restore, the result is passed to the DAL Insert with the
                            // same model, not to Update. Size is the length of the imported script
                            // file.
                            if (string.IsNullOrWhiteSpace(model.Title))
                            {
                                model.Title = tfilepath;
                            }
                            model.FilePath = filepath;
                            model.Size = FileHelper.GetFileLength(filepath);
                            // Elapsed time is whole seconds between startTime and now, so a
                            // 95.7-second run becomes 95 after the long cast, assuming
                            // DateDiffSeconds returns a positive difference.
                            model.Time = (long)TimeHelper.DateDiffSeconds(TimeHelper.Now, startTime);
                            model.Status = SqlBackupStatus.操作成功;
                            model.Message = model.SqlBackupType + "成功";
                            Lanravia.DAL.SqlBackupLogServices.Insert(model);

                            // The web.config touch is handed to PlanWorkHelper rather than done
                            // inline, and runs only after a successful restore.
                            PlanWorkHelper.Run(() =>
                            {
                                //更新web.config的修改时间，以便应用重启池
                                File.SetLastWriteTime(Path.Combine(HttpRuntime.AppDomainAppPath, "Web.config"), TimeHelper.Now);
                            }, 50, 1);
                        }
                        else
                        {
                            // For a backup, the stored row is read again and updated with the
                            // outcome. If the row was deleted while the job ran, the new dump file
                            // is deleted, so no file is left without a log row.
                            var m = GetModelbyId(model.ID);
                            if (m != null)
                            {
                                if (string.IsNullOrWhiteSpace(m.Title))
                                {
                                    m.Title = tfilepath;
                                }
                                m.FilePath = filepath;
                                m.Size = FileHelper.GetFileLength(filepath);
                                m.Time = (long)TimeHelper.DateDiffSeconds(TimeHelper.Now, startTime);
                                m.Status = SqlBackupStatus.操作成功;
                                m.Message = model.SqlBackupType + "成功";
                                Lanravia.DAL.SqlBackupLogServices.Update(m);
                            }
                            else
                            {
                                FileHelper.DeleteFile(filepath);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Any exception from the try block, including MySqlBackup's LastError
                        // rethrown after import, ends here. An existing row gets 操作失败, the
                        // exception message, size 0 and the elapsed seconds. If no row has that
                        // ID, the in-memory model is inserted instead, with the current file
                        // length.
                        var m = GetModelbyId(model.ID);
                        if (m != null)
                        {
                            if (string.IsNullOrWhiteSpace(m.Title))
                            {
                                m.Title = tfilepath;
                            }
                            m.FilePath = filepath;
                            m.Size = 0;
                            m.Time = (long)TimeHelper.DateDiffSeconds(TimeHelper.Now, startTime);
                            m.Status = SqlBackupStatus.操作失败;
                            m.Message = e.Message;
                            Lanravia.DAL.SqlBackupLogServices.Update(m);
                        }
                        else
                        {
                            if (string.IsNullOrWhiteSpace(model.Title))
                            {
                                model.Title = tfilepath;
                            }
                            model.FilePath = filepath;
                            model.Size = FileHelper.GetFileLength(filepath);
                            model.Time = (long)TimeHelper.DateDiffSeconds(TimeHelper.Now, startTime);
                            model.Status = SqlBackupStatus.操作失败;
                            model.Message = e.Message;
                            Lanravia.DAL.SqlBackupLogServices.Insert(model);
                        }
                    }
                }

            });

        }

        /// <summary>
        /// 删除前验证
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ResultModel DeleteById(long id)
        {
            ResultModel ret = new ResultModel(Command);

            // The file is deleted before the row. A missing row counts as success (4000), so a
            // repeat delete is not an error. A failed file delete (4001) keeps the row so it can
            // be retried, and 4003 means the file is gone but the row remains.
            var model = GetModelbyId(id);
            if (model == null)
            {
                ret.Set(true, 4000, "该信息已删除！");
            }
            else if (FileHelper.DeleteFile(model.FilePath))
            {
                if (Lanravia.DAL.SqlBackupLogServices.DeletebyId(id))
                {
                    ret.Set(true, 4002, "操作成功！");
                }
                else
                {
                    ret.Set(false, 4003, "记录更新失败！");
                }
            }
            else
            {
                ret.Set(false, 4001, "文件删除失败！");
            }

            return ret;
        }

        /// <summary>
        /// 删除前验证
        /// </summary>
        /// <param name="idlist"></param>
        /// <returns></returns>
        public static ResultModel DeleteList(IList<long> idlist)
        {
            ResultModel ret = new ResultModel(Command);
            // A null or empty list fails with 4000 before anything is deleted.
            if (idlist == null || idlist.Count == 0)
            {
                ret.Set(false, 4000, "请选择要删除的信息！");
            }
            else
            {
                var successcount = 0;
                var failedcount = 0;

                // Each ID is deleted on its own, and one failure does not stop the rest; IDs
                // already deleted count as successes. For example, IDs {5, 6, 7} where only 6's
                // file cannot be deleted give successcount 2 and failedcount 1, which produces the
                // mixed success message.
                foreach (long yid in idlist)
                {
                    if (DeleteById(yid).success)
                    {
                        successcount++;
                    }
                    else
                    {
                        failedcount++;
                    }
                }

                // The overall result is successful whenever at least one deletion succeeded, even
                // if others failed.
                if (successcount > 0 && failedcount > 0)
                {
                    ret.Set(true, 0, "成功删除" + successcount + "条信息，有" + failedcount + "条删除失败！");
                }
                else if (failedcount > 0)
                {
                    ret.Set(false, 0, "删除" + failedcount + "条信息失败！");
                }
                else if (successcount > 0)
                {
                    ret.Set(true, 0, "成功删除" + successcount + "条信息！");
                }
                else
                {
                    ret.Set(false, 0, "没有要删除的信息！");
                }
            }

            return ret;
        }

        /// <summary>
        /// 信息转存
        /// </summary>
        /// <returns></returns>
        public static ResultModel Change()
        {
            ResultModel ret = new ResultModel(Command);
            try
            {
                long successcount = 0;
                long failedcount = 0;
                // Finds the UploadFileChange types through AssemblyHelper and creates each
                // concrete, non-generic one with its parameterless constructor. It then adds up
                // the (changed, failed) pairs returned by Change(). For example, two types
                // returning (10, 1) and (3, 0) give 13 succeeded and 1 failed.
                var typelist = AssemblyHelper.GetItemClassTypes(typeof(UploadFileChange));
                if (typelist != null)
                {
                    foreach (var item in typelist)
                    {
                        if (!item.IsAbstract && !item.IsGenericType && !item.IsInterface)
                        {
                            // An exception from one type is swallowed, including
                            // MissingMethodException when it has no parameterless constructor.
                            // That type then adds nothing to either count, and the remaining types
                            // still run.
                            try
                            {
                                var change = (UploadFileChange)Activator.CreateInstance(item);
                                var result = change.Change();
                                var changeCount = result.Item1;
                                var errorCount = result.Item2;
                                successcount += changeCount;
                                failedcount += errorCount;
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                // The result is success whenever the loop finishes, even if every item failed.
                // Only an exception outside the per-type handler gives false.
                ret.Set(true, 0, "信息转存完成," + successcount + "条转存成功，" + failedcount + "条转存失败！");
            }
            catch (Exception e)
            {
                ret.Set(false, 0, "操作出错：" + e.Message);
            }

            return ret;
        }

        /// <summary>
        /// Callers here treat a null result as "no row with this ID".
        /// </summary>
        public static SqlBackupLog GetModelbyId(long ID)
        {
            return Lanravia.DAL.SqlBackupLogServices.GetModelbyId(ID);
        }

        private static bool IsInAppRoot(string filepath)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(filepath))
                {
                    return false;
                }
                // Both the application root and the mapped path are normalised with
                // Path.GetFullPath, which resolves ".." segments, before the prefix test. The
                // trailing separator stops a sibling such as D:\web2\x.sql from matching the root
                // D:\web. For example, with root D:\web\, the path "/App_Data/../../x.sql"
                // resolves outside the root and gives false.
                var root = Path.GetFullPath(HttpRuntime.AppDomainAppPath);
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    root += Path.DirectorySeparatorChar;
                }
                var full = Path.GetFullPath(FileHelper.MapPath(filepath));
                // Case is ignored in the prefix comparison, so D:\Web\ and d:\web\ count as the
                // same root.
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // Any exception while mapping or normalising a malformed path is treated as a path
                // outside the root.
                return false;
            }
        }

        /// <summary>
        /// 获取分页对象
        /// </summary>
        /// <returns></returns>
        public static IList<SqlBackupLog> GetAllList(int pageSize, int pageIndex, out long doCount, System.Linq.Expressions.Expression<Func<SqlBackupLog, object>> linqOrder = null,
            bool isDesc = false, System.Linq.Expressions.Expression<Func<SqlBackupLog, bool>> linqWhere = null)
        {
            // Paged query passed straight to MySystemDataServiceBase, which also fills doCount.
            return Lanravia.MySystemData.MySystemDataServiceBase<SqlBackupLog>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }
        public static IList<SqlBackupLog> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<System.Linq.Expressions.Expression<Func<SqlBackupLog, object>>, bool> linqOrder, System.Linq.Expressions.Expression<Func<SqlBackupLog, bool>> linqWhere = null)
        {
            // Same paged query, but with several sort keys, each mapped to its descending flag.
            return Lanravia.MySystemData.MySystemDataServiceBase<SqlBackupLog>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }
        /// <summary>
        /// 获取集合对象
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public static IList<SqlBackupLog> GetAllList(int count = 0, System.Linq.Expressions.Expression<Func<SqlBackupLog, bool>> linqWhere = null, System.Linq.Expressions.Expression<Func<SqlBackupLog, object>> linqOrder = null, bool isDesc = false)
        {
            // Non-paged variants with the same pass-through; count and the filter go unchanged to
            // the service base.
            return Lanravia.MySystemData.MySystemDataServiceBase<SqlBackupLog>.GetAllList(count, linqWhere, linqOrder, isDesc);
        }
        public static IList<SqlBackupLog> GetAllList(int count, System.Linq.Expressions.Expression<Func<SqlBackupLog, bool>> linqWhere, Dictionary<System.Linq.Expressions.Expression<Func<SqlBackupLog, object>>, bool> linqOrder)
        {
            return Lanravia.MySystemData.MySystemDataServiceBase<SqlBackupLog>.GetAllList(count, linqWhere, linqOrder);
        }
        /// <summary>
        /// 获取数量
        /// </summary>
        /// <returns></returns>
        public static long GetCount(System.Linq.Expressions.Expression<Func<SqlBackupLog, bool>> linqWhere = null)
        {
            // Count query with an optional filter; null is passed through as given.
            return Lanravia.MySystemData.MySystemDataServiceBase<SqlBackupLog>.GetCount(linqWhere);
        }

    }
}
