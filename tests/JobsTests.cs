/*
 * Checks the scheduled-job pages against the Quartz tables and the job log. Job builds a form that
 * starts now with a Simple trigger, Add posts it and returns the new ID by job name, and Wait and
 * Log poll until a background run has written a result. Job names carry a time stamp taken when
 * the class is first used. Several tests seed rows directly into jobschedule, joboperatelog and
 * the storage tables, and each test removes its schedules through JobScheduleDelete.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Xunit;

namespace Lanravia.Tests
{
    public class JobsTests
    {
        /// <summary>
        /// Set once per test run, so every job name made in one run shares the same HHmmss suffix.
        /// </summary>
        private static readonly string Stamp = DateTime.Now.ToString("HHmmss");

        /// <summary>计划任务表单：立即开始，Simple 触发器</summary>
        private static Dictionary<string, string> Job(string name, string type, string classNameOrUrl, string paramData = "")
        {
            // BeginTime is one second in the past, so the trigger is due at once. IntervalSecond
            // 600 puts any second run ten minutes later, well past every wait here.
            return new Dictionary<string, string> { { "JobType", type }, { "JobGroup", "测试" }, { "JobName", name + Stamp }, { "JobStatus", "Start" }, { "ClassNameOrUrl", classNameOrUrl }, { "JobHttpType", "Get" }, { "ParamData", paramData }, { "RunTimes", "0" }, { "Remark", "" }, { "BeginTime", DateTime.Now.AddSeconds(-1).ToString("yyyy-MM-dd HH:mm:ss") }, { "EndTime", "" }, { "TriggerType", "Simple" }, { "Cron", "" }, { "IntervalSecond", "600" }, { "IsRecordLog", "true" } };
        }

        private static string Add(Dictionary<string, string> form)
        {
            var answer = Site.Post("JobScheduleAdd", form);
            Assert.True((bool)answer["success"], (string)answer["showMessage"]);
            // The ID is read from the table by JobName, which already carries Stamp.
            return Site.Db("select ID from jobschedule where JobName=@p0", form["JobName"]);
        }

        /// <summary>等到查询有结果（计划任务在后台执行）</summary>
        private static string Wait(string sql, params object[] values)
        {
            // Polls up to 60 times at 500 ms, about 30 seconds, while the query returns an empty
            // string. It then returns one more read, which may still be empty.
            for (int i = 0; i < 60 && string.IsNullOrEmpty(Site.Db(sql, values)); i++) Thread.Sleep(500);
            return Site.Db(sql, values);
        }

        /// <summary>
        /// The schedule's earliest log row as Status:Content. The tests expect 0 on success and 1
        /// on failure, e.g. 1:404 for a missing page.
        /// </summary>
        private static string Log(string id) => Wait("select concat(Status, ':', Content) from joboperatelog where JobScheduleId=@p0 order by ID limit 1", id);

        [Fact]
        public void SavedScheduleIsAddedToQuartzStoppedAndDeleted()
        {
            Site.Login();
            var form = Job("js", "Function", "Lanravia.ClearMemoryJobTask");
            var id = Add(form);
            // Saving with JobStatus Start schedules it in Quartz at once, which shows up as a
            // SIMPLE trigger row.
            Assert.Equal("SIMPLE", Site.Db("select TRIGGER_TYPE from qrtz_triggers where JOB_NAME=@p0", form["JobName"]));
            Assert.Contains(form["JobName"], Site.Post("JobScheduleList", new Dictionary<string, string> { { "page", "1" } })["content"].ToString());
            Assert.Equal(200, (int)Site.Get("/admin/Manager/JobScheduleEdit?id=" + id).StatusCode);
            // Switches the same job to a Cron trigger. Quartz reads the expression seconds first,
            // so 0 0 3 * * ? fires daily at 03:00.
            form["id"] = id; form["TriggerType"] = "Cron"; form["Cron"] = "0 0 3 * * ?";
            Assert.True((bool)Site.Post("JobScheduleEdit", form)["success"]);
            Assert.Equal("0 0 3 * * ?", Site.Db("select CRON_EXPRESSION from qrtz_cron_triggers where TRIGGER_NAME=@p0", form["JobName"]));
            // Stop removes the Quartz job detail and Start puts it back, so the counts go 0 and
            // then 1.
            form["JobStatus"] = "Stop";
            Assert.True((bool)Site.Post("JobScheduleEdit", form)["success"]);
            Assert.Equal("0", Site.Db("select count(*) from qrtz_job_details where JOB_NAME=@p0", form["JobName"]));
            form["JobStatus"] = "Start";
            Assert.True((bool)Site.Post("JobScheduleEdit", form)["success"]);
            Assert.Equal("1", Site.Db("select count(*) from qrtz_job_details where JOB_NAME=@p0", form["JobName"]));
            Assert.True((bool)Site.Post("JobScheduleDelete", new Dictionary<string, string> { { "id", id } })["success"]);
            Assert.Equal("0", Site.Db("select count(*) from jobschedule where ID=@p0", id));
            // Deleting removes both the jobschedule row and the Quartz trigger.
            Assert.Equal("0", Site.Db("select count(*) from qrtz_triggers where JOB_NAME=@p0", form["JobName"]));
        }

        [Fact]
        public void SimpleScheduleFiresOnlyItsRunTimes()
        {
            Site.Login();
            var form = Job("rt", "Function", "Lanravia.ClearMemoryJobTask");
            // RunTimes 2 with a 1-second interval should fire at about 0 s and 1 s and then stop.
            // After Log sees the first run and 4 more seconds pass, 2 log rows are expected and
            // not 5.
            form["RunTimes"] = "2";
            form["IntervalSecond"] = "1";
            var id = Add(form);
            Log(id);
            Thread.Sleep(4000);
            Assert.Equal(2, (int)Site.Post("JobOperateLogList", new Dictionary<string, string> { { "page", "1" }, { "JobScheduleId", id } })["content"]["total"]);
            Site.Post("JobScheduleDelete", new Dictionary<string, string> { { "id", id } });
        }

        /// <summary>
        /// Site folder on disk for the local storage folders; without SITE_DIR it falls back to
        /// four levels up from the working directory.
        /// </summary>
        private static readonly string SiteDir = Environment.GetEnvironmentVariable("SITE_DIR") ?? "../../../..";
        /// <summary>
        /// The zzLocalOss monitor's storage rows as HasDownloadStatus:DownloadMsg joined by commas.
        /// "0:" means one file listed and not downloaded; "1:" means one file downloaded with no
        /// message.
        /// </summary>
        private const string LocalRows = "select group_concat(concat(HasDownloadStatus, ':', DownloadMsg)) from ossstorage where OssStorageMonitorId in (select ID from ossstoragemonitor where Title='zzLocalOss')";

        /// <summary>本地上传方式的云存储任务（表单不提供本地方式，直接写入），监视 /UpLoadFiles/zzlocaloss/、下载到 /OssDown/zzlocaloss/：OssStorage_JobTask 同步其文件列表</summary>
        private static void LocalMonitor(string fileName)
        {
            // Clears rows and folders from an earlier run before writing the one file.
            DropLocalMonitor();
            Directory.CreateDirectory(Path.Combine(SiteDir, "UpLoadFiles", "zzlocaloss"));
            File.WriteAllText(Path.Combine(SiteDir, "UpLoadFiles", "zzlocaloss", fileName), "local");
            // UploadMode names the nested type LocalUpload of UploadHelper in .NET's Outer+Inner
            // form, and NextTime is set to now().
            Site.Db("insert into ossstoragemonitor (`Limit`, UploadMode, Title, Prefix, IsDownload, DownloadDir, RunStatus, Status, NextTime, IntervalTime) values (10, 'Lanravia.UploadHelper+LocalUpload', 'zzLocalOss', '/UpLoadFiles/zzlocaloss/', 1, '/OssDown/zzlocaloss/', 1, 1, now(), 10)");
            // The cache is cleared after the direct insert, which bypassed the site.
            Site.Post("ClearCache");
            var list = Add(Job("ol", "Function", "Lanravia.OssStorage_JobTask"));
            // The sync job must have listed exactly the one file, not yet downloaded, before its
            // schedule is removed.
            Assert.Equal("0:", Wait(LocalRows));
            Site.Post("JobScheduleDelete", new Dictionary<string, string> { { "id", list } });
        }

        private static void DropLocalMonitor()
        {
            Site.Db("delete from ossstorage where OssStorageMonitorId in (select ID from ossstoragemonitor where Title='zzLocalOss')");
            Site.Db("delete from ossstoragemonitor where Title='zzLocalOss'");
            foreach (var dir in new[] { "UpLoadFiles/zzlocaloss", "OssDown/zzlocaloss", "OssDownLonger" })
                if (Directory.Exists(Path.Combine(SiteDir, dir))) Directory.Delete(Path.Combine(SiteDir, dir), true);
        }

        [Fact]
        public void DownloadJobCopiesTheFilesOfALocalMonitor()
        {
            Site.Login();
            LocalMonitor("a.txt");
            var id = Add(Job("od", "Function", "Lanravia.OssStorageDownload_JobTask"));
            // The having clause keeps the result empty, so Wait keeps polling, until every row of
            // the monitor is marked downloaded.
            Assert.Equal("1:", Wait(LocalRows + " having min(HasDownloadStatus) > 0"));
            Assert.Equal("local", File.ReadAllText(Path.Combine(SiteDir, "OssDown", "zzlocaloss", "a.txt")));
            Site.Post("JobScheduleDelete", new Dictionary<string, string> { { "id", id } });
            DropLocalMonitor();
        }

        [Fact]
        public void DownloadJobWhoseSaveFailsStillLogsIt()
        {
            Site.Login();
            // 下载目录改长后重建的下载路径超过200字符，批量保存失败；失败的实体留在上下文里时，随后的任务日志也存不进去
            LocalMonitor(new string('n', 176) + ".txt");
            Site.Db("update ossstoragemonitor set DownloadDir='/OssDownLonger/zzlocaloss/' where Title='zzLocalOss'");
            Site.Post("ClearCache");
            var id = Add(Job("of", "Function", "Lanravia.OssStorageDownload_JobTask"));
            // The job log still gets a row, with status 1 and content starting with the validation
            // error.
            Assert.StartsWith("1:Validation failed", Log(id));
            Site.Post("JobScheduleDelete", new Dictionary<string, string> { { "id", id } });
            DropLocalMonitor();
        }

        [Fact]
        public void FunctionJobFiresAndClearJobLogTaskKeepsLogsWithinItsLimit()
        {
            Site.Login();
            // Two seeded log rows, 61 and 59 minutes old, under JobScheduleId 0 with names
            // carrying Stamp.
            Site.Db("insert into joboperatelog (JobScheduleId, JobName, JobGroup, Content, Status, addTime) values (0, @p0, '测试', '', 0, now() - interval 61 minute), (0, @p1, '测试', '', 0, now() - interval 59 minute)", "old" + Stamp, "new" + Stamp);
            // With exeTime -60 the asserts expect the 61-minute row removed and the 59-minute row
            // kept.
            var form = Job("cj", "Function", "Lanravia.ClearJobLogTask", "{\"exeTime\": -60}");
            var id = Add(form);
            Assert.StartsWith("0:", Log(id));
            Assert.Equal("0", Site.Db("select count(*) from joboperatelog where JobName=@p0", "old" + Stamp));
            Assert.Equal("1", Site.Db("select count(*) from joboperatelog where JobName=@p0", "new" + Stamp));
            Assert.Contains(form["JobName"], Site.Post("JobOperateLogList", new Dictionary<string, string> { { "page", "1" } })["content"].ToString());
            // group_concat gives the comma-joined IDs for a single delete call.
            var logs = Site.Db("select group_concat(ID) from joboperatelog where JobScheduleId=@p0", id);
            Assert.True((bool)Site.Post("JobOperateLogDelete", new Dictionary<string, string> { { "id", logs } })["success"]);
            Assert.Equal("0", Site.Db("select count(*) from joboperatelog where JobScheduleId=@p0", id));
            Site.Post("JobScheduleDelete", new Dictionary<string, string> { { "id", id } });
        }

        [Fact]
        public void UrlJobsCallTheSiteAndLogItsAnswer()
        {
            Site.Login();
            // Both URL jobs call the test site itself: the login page's HTML lands in the log, and
            // the missing page logs status 1 beginning with 404.
            var page = Add(Job("hc", "HttpClientUrl", Site.Url + "/admin/Manager/Login"));
            var missing = Add(Job("hw", "HttpWebRequestUrl", Site.Url + "/admin/Manager/NoSuchPage"));
            Assert.Contains("<html", Log(page));
            Assert.StartsWith("1:404", Log(missing));
            // Comma-joined IDs delete both schedules in one call.
            Site.Post("JobScheduleDelete", new Dictionary<string, string> { { "id", page + "," + missing } });
        }

        [Fact]
        public void AutoSetJobTaskStopsOnlyJobsThatReachedRunTimes()
        {
            Site.Login();
            foreach (var (name, runTimes) in new[] { ("done", 2), ("left", 3) })
            {
                // Both jobs are seeded with JobStatus 1, begun an hour ago, one with RunTimes 2
                // and one with RunTimes 3.
                Site.Db("insert into jobschedule (JobName, JobGroup, JobStatus, Cron, JobType, ClassNameOrUrl, JobHttpType, ParamData, Remark, RunTimes, BeginTime, EndTime, TriggerType, IntervalSecond, IsRecordLog) values (@p0, '测试', 1, '', 0, 'Lanravia.ClearMemoryJobTask', 0, '', '', @p1, now() - interval 1 hour, null, 0, 600, 1)", name + Stamp, runTimes);
                // The cross join with a two-row derived table writes two log rows per job, so done
                // has reached its 2 runs while left is still short of 3.
                Site.Db("insert into joboperatelog (JobScheduleId, JobName, JobGroup, Content, Status, addTime) select ID, JobName, JobGroup, '', 0, now() from jobschedule, (select 1 union select 2) two where JobName=@p0", name + Stamp);
            }
            var id = Add(Job("as", "Function", "Lanravia.AutoSetJobTask"));
            // The 1 in the message matches the single job that reached its run count.
            Assert.Equal("0:成功更新1任务的状态！", Log(id));
            Assert.Equal("0", Site.Db("select JobStatus from jobschedule where JobName=@p0", "done" + Stamp));
            Assert.Equal("1", Site.Db("select JobStatus from jobschedule where JobName=@p0", "left" + Stamp));
            // Saving done again with RunTimes 2, already used up by its two log rows, is refused
            // with 2005. BeginTime is read from the row in the form's date format.
            var done = Job("done", "Function", "Lanravia.ClearMemoryJobTask");
            done["id"] = Site.Db("select ID from jobschedule where JobName=@p0", "done" + Stamp);
            done["RunTimes"] = "2";
            done["BeginTime"] = Site.Db("select date_format(BeginTime, '%Y-%m-%d %H:%i:%s') from jobschedule where ID=@p0", done["id"]);
            Assert.Equal(2005, (int)Site.Post("JobScheduleEdit", done)["errorNum"]);
            Site.Post("JobScheduleDelete", new Dictionary<string, string> { { "id", id + "," + done["id"] + "," + Site.Db("select ID from jobschedule where JobName=@p0", "left" + Stamp) } });
        }
    }
}
