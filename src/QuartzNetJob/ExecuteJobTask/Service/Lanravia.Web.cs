/*
 * Serves files from disk, either written whole or streamed in throttled 10240-byte packs that
 * honour a Range start offset, with limits read from the cached upload config. It also provides an
 * MVC filter that sends plain-HTTP GET requests, or requests to the wrong host, to HTTPS based on
 * the cached web config. Three Quartz jobs share one flow: look up the JobSchedule by the
 * trigger's group and name, refuse missing or stopped jobs, then either issue an HTTP call or run
 * a reflected IMySubmitJob, and log the outcome. On failure they can also email the administrator.
 * The remaining types are plain entities and enums for schedules, plus a helper for the prefixed
 * Quartz table names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.SessionState;
using Lanravia;
using Lanravia.BLL;
using Lanravia.Enum;
using Lanravia.Models;
using Quartz;
using QuartzNet.Entity;
using HttpContext = System.Web.HttpContext;

/// <summary>
/// HTTP handler that writes the requested physical file through ResponseFile; session state is
/// available because it implements IRequiresSessionState.
/// </summary>
public class MyHttpHandles : IHttpHandler, IRequiresSessionState
{
  public bool IsReusable => true;

  public void ProcessRequest(HttpContext context)
  {
    // A path with no file on disk returns without this handler writing anything.
    if (!File.Exists(context.Request.PhysicalPath))
      return;
    MyHttpHandles.ResponseFile(context, context.Request.PhysicalPath);
    context.Response.End();
  }

  /// <summary>
  /// Returns true only when neither catch block is reached; any failure while opening, reading or
  /// writing yields false instead of throwing.
  /// </summary>
  public static bool ResponseFile(HttpContext context, string _fullPath)
  {
    UploadConfig configByCache = UploadConfigManager.GetConfigByCache();
    // Config limits are in kilobytes and are scaled to bytes here; a null config gives 0, which
    // turns throttling off. For example, DownLoadLimitSize 100 gives 102400 bytes per second.
    long downLoadLimit = (configByCache != null ? configByCache.DownLoadLimitSize : 0) * 1024;
    int startLimitDownSize = configByCache != null ? configByCache.StartLimitDownSize : 0;
    long startLimit = startLimitDownSize * 1024;
    HttpRequest request = context.Request;
    HttpResponse response = context.Response;
    string name = new FileInfo(_fullPath).Name;
    try
    {
      // FileShare.ReadWrite lets the file be served while another process still has it open for
      // writing.
      FileStream fileStream = new FileStream(_fullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
      BinaryReader binaryReader = new BinaryReader(fileStream);
      try
      {
        // Because && binds tighter than ||, the whole file is written at once when throttling is
        // off, or when a start threshold is set and the file is smaller than it. With startLimit
        // 1048576 and a 500 KB file, the file is sent directly; with startLimit 0, only
        // downLoadLimit decides.
        if (startLimit > 0L && fileStream.Length < startLimit || downLoadLimit <= 0L)
        {
          response.ContentType = MimeMapping.GetMimeMapping(name);
          context.Response.WriteFile(_fullPath);
        }
        else
        {
          response.AddHeader("Accept-Ranges", "bytes");
          // Unbuffered output sends each BinaryWrite to the client at once, so the sleeps below
          // actually pace the transfer.
          response.Buffer = false;
          long length = fileStream.Length;
          long startPosition = 0;
          int packSize = 10240;
          // Milliseconds to wait after each pack so the rate stays near downLoadLimit bytes per
          // second. With a limit of 102400: 1000*10240/102400 = 100, plus 1 gives 101 ms. The
          // extra millisecond keeps the wait positive and the rate slightly under the limit.
          int sleepTime = (int) Math.Floor(1000m * packSize / downLoadLimit) + 1;
          if (request.Headers["Range"] != null)
          {
            response.StatusCode = 206;
            // Splitting "bytes=500-" on '=' and '-' gives ["bytes","500",""], so the start is 500.
            // Any end value in the header is ignored and the file is always sent to its end. An
            // empty start, as in "bytes=-500", makes the conversion throw, and the method returns
            // false.
            startPosition = Convert.ToInt64(request.Headers["Range"].Split('=', '-')[1]);
          }
          // The length counts only the bytes from startPosition to the end, matching what the loop
          // sends.
          response.AddHeader("Content-Length", (length - startPosition).ToString());
          if (request.Headers["Range"] != null)
            response.AddHeader("Content-Range", string.Format(" bytes {0}-{1}/{2}", startPosition, length - 1L, length));
          response.AddHeader("Connection", "Keep-Alive");
          response.ContentType = "application/octet-stream";
          response.Charset = "UTF-8";
          response.ContentEncoding = Encoding.UTF8;
          response.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(name, Encoding.UTF8));
          // Seeking before the loop makes the first ReadBytes begin at the requested offset.
          binaryReader.BaseStream.Seek(startPosition, SeekOrigin.Begin);
          // Floor plus one guarantees at least one pass. For 25000 remaining bytes this gives 3
          // packs of 10240, 10240 and 4520. For exactly 20480 it also gives 3, and the third read
          // returns an empty array at end of stream.
          int packCount = (int) Math.Floor((Decimal) (length - startPosition) / packSize) + 1;
          for (int index = 0; index < packCount; ++index)
          {
            // Once the client has gone, setting index to packCount ends the loop without reading
            // further.
            if (response.IsClientConnected)
            {
              response.BinaryWrite(binaryReader.ReadBytes(packSize));
              System.Threading.Thread.Sleep(sleepTime);
            }
            else
              index = packCount;
          }
        }
        response.End();
      }
      catch
      {
        return false;
      }
      finally
      {
        // Closing in finally releases the file handle on success and on failure alike.
        binaryReader.Close();
        fileStream.Close();
      }
    }
    catch (Exception)
    {
      return false;
    }
    return true;
  }
}

/// <summary>
/// MVC authorization filter. The parameterless constructor passes true, so the redirects it
/// produces are permanent unless the other constructor is given false.
/// </summary>
public class MyRequireHttpsAttribute : RequireHttpsAttribute
{
  public MyRequireHttpsAttribute()
    : base(true)
  {
  }

  public MyRequireHttpsAttribute(bool permanent)
    : base(permanent)
  {
  }

  public override void OnAuthorization(AuthorizationContext filterContext)
  {
    if (filterContext == null)
      throw new ArgumentNullException(nameof (filterContext));
    WebConfig configByCache = WebConfigManager.GetConfigByCache();
    // Nothing is enforced when the config does not require HTTPS or the host is localhost,
    // compared case-insensitively.
    if (!configByCache.RequireHttps || !(filterContext.HttpContext.Request.Url.Host.ToLower() != "localhost"))
      return;
    // A request counts as insecure only when IsSecureConnection is false and the current request's
    // scheme is not https.
    if (!filterContext.HttpContext.Request.IsSecureConnection && HttpContext.Current.Request.Url.Scheme.ToLower() != "https")
    {
      // Only GET requests are redirected; any other method on plain HTTP throws.
      if (!string.Equals(filterContext.HttpContext.Request.HttpMethod, "GET", StringComparison.OrdinalIgnoreCase))
        throw new InvalidOperationException("RequireHttpsAttribute_MustUseSsl");
      if (!string.IsNullOrWhiteSpace(configByCache.HttpsDomain))
      {
        string url = "https://" + configByCache.HttpsDomain + filterContext.HttpContext.Request.RawUrl;
        filterContext.Result = new RedirectResult(url, this.Permanent);
      }
      else
        base.OnAuthorization(filterContext);
    }
    else
    {
      // On a secure request, a redirect is issued only when HttpsDomain is set and differs from
      // the request host, ignoring case.
      if (string.IsNullOrWhiteSpace(configByCache.HttpsDomain) || string.Equals(filterContext.HttpContext.Request.Url.Host, configByCache.HttpsDomain, StringComparison.OrdinalIgnoreCase))
        return;
      string url = "https://" + configByCache.HttpsDomain + filterContext.HttpContext.Request.RawUrl;
      filterContext.Result = new RedirectResult(url, this.Permanent);
    }
  }
}

namespace QuartzNetJob.ExecuteJobTask.Service
{
  /// <summary>
  /// Quartz job that runs a scheduled HTTP request, using the helper obtained with
  /// GetHttpHelper(true).
  /// </summary>
  public class HttpClientJobTask : IJob
  {
    public async Task Execute(IJobExecutionContext context)
    {
      await Task.Run(() =>
      {
        ScheduleEntity scheduleEntity = new ScheduleEntity();
        scheduleEntity.JobGroup = context.JobDetail.Key.Group;
        scheduleEntity.JobName = context.JobDetail.Key.Name;
        scheduleEntity.RunStatus = EnumType.JobRunStatus.执行中;
        // The job's configuration is read fresh on every run, keyed by the group and name of the
        // Quartz job key.
        JobSchedule modelbyJobName = JobScheduleManager.GetModelbyJobName(context.JobDetail.Key.Group, context.JobDetail.Key.Name);
        // With no matching schedule there is no ID to attach, so the log entry uses 0 together
        // with the Quartz key's name and group.
        if (modelbyJobName == null)
          JobScheduleHelper.Log(0L, context.JobDetail.Key.Name, context.JobDetail.Key.Group, "任务[" + context.JobDetail.Key.Name + "]执行失败：未找到该任务！", JobOperateStatus.Error);
        else if (modelbyJobName.JobStatus == JobStatus.Stop)
        {
          JobScheduleHelper.Log(modelbyJobName.ID, modelbyJobName.JobName, modelbyJobName.JobGroup, "任务[" + modelbyJobName.JobName + "]执行失败：该任务已停止执行！", JobOperateStatus.Error);
        }
        else
        {
          try
          {
            KeyValuePair<bool, string> keyValuePair = new KeyValuePair<bool, string>();
            MyDictionary<string, string> myDictionary = new MyDictionary<string, string>();
            // ParamData is parsed as a JSON object of strings; when blank, the dictionary stays
            // empty, so the request carries no parameters and NoticeAdmin reads as false.
            if (!string.IsNullOrWhiteSpace(modelbyJobName.ParamData))
              myDictionary = JsonHelper.JsonToMyDictionary<string, string>(modelbyJobName.ParamData);
            // Get and Delete put the parameters in the query string, while Post and Put pass
            // them as a dictionary. A type matching no branch leaves Key false, so it is logged as
            // a failure with a null message.
            if (modelbyJobName.JobHttpType == JobHttpType.Get)
              keyValuePair = HttpHelper.GetHttpHelper(true).GetWithStatus(HttpHelper.CombineUrl(modelbyJobName.ClassNameOrUrl, myDictionary.ToUrl(true)), 10);
            else if (modelbyJobName.JobHttpType == JobHttpType.Post)
              keyValuePair = HttpHelper.GetHttpHelper(true).PostWithStatus(modelbyJobName.ClassNameOrUrl, myDictionary, 10);
            else if (modelbyJobName.JobHttpType == JobHttpType.Put)
              keyValuePair = HttpHelper.GetHttpHelper(true).PutWithStatus(modelbyJobName.ClassNameOrUrl, myDictionary, 10);
            else if (modelbyJobName.JobHttpType == JobHttpType.Delete)
              keyValuePair = HttpHelper.GetHttpHelper(true).DeleteWithStatus(HttpHelper.CombineUrl(modelbyJobName.ClassNameOrUrl, myDictionary.ToUrl(true)), 10);
            // Successes are logged only when IsRecordLog is set, while failures below are always
            // logged.
            if (keyValuePair.Key)
            {
              if (!modelbyJobName.IsRecordLog)
                return;
              JobScheduleHelper.Log(modelbyJobName.ID, modelbyJobName.JobName, modelbyJobName.JobGroup, keyValuePair.Value, JobOperateStatus.Success);
            }
            else
            {
              JobScheduleHelper.Log(modelbyJobName.ID, modelbyJobName.JobName, modelbyJobName.JobGroup, keyValuePair.Value, JobOperateStatus.Error);
              // An email goes out only when the parameters contain NoticeAdmin with a true value;
              // otherwise a failure is only logged.
              if (!myDictionary.GetBoolValue("NoticeAdmin", false))
                return;
              EmailHelper.Notice("警告", modelbyJobName.JobName + "[" + modelbyJobName.ClassNameOrUrl + "]请求失败：" + keyValuePair.Value, "utf-8", true);
            }
          }
          catch (Exception ex)
          {
            // Exceptions are logged here and not rethrown, so Quartz sees the run finish normally.
            JobScheduleHelper.Log(modelbyJobName.ID, modelbyJobName.JobName, modelbyJobName.JobGroup, "任务[" + modelbyJobName.JobName + "]执行失败：" + ex.Message, JobOperateStatus.Error);
          }
        }
      });
    }
  }
}

namespace QuartzNetJob.ExecuteJobTask.Service
{
  /// <summary>
  /// Quartz job with the same lookup, dispatch and logging as HttpClientJobTask; the only
  /// difference is that GetHttpHelper is called with false.
  /// </summary>
  public class HttpWebRequestJobTask : IJob
  {
    public async Task Execute(IJobExecutionContext context)
    {
      await Task.Run(() =>
      {
        ScheduleEntity scheduleEntity = new ScheduleEntity();
        scheduleEntity.JobGroup = context.JobDetail.Key.Group;
        scheduleEntity.JobName = context.JobDetail.Key.Name;
        scheduleEntity.RunStatus = EnumType.JobRunStatus.执行中;
        JobSchedule modelbyJobName = JobScheduleManager.GetModelbyJobName(context.JobDetail.Key.Group, context.JobDetail.Key.Name);
        if (modelbyJobName == null)
          JobScheduleHelper.Log(0L, context.JobDetail.Key.Name, context.JobDetail.Key.Group, "任务[" + context.JobDetail.Key.Name + "]执行失败：未找到该任务！", JobOperateStatus.Error);
        else if (modelbyJobName.JobStatus == JobStatus.Stop)
        {
          JobScheduleHelper.Log(modelbyJobName.ID, modelbyJobName.JobName, modelbyJobName.JobGroup, "任务[" + modelbyJobName.JobName + "]执行失败：该任务已停止执行！", JobOperateStatus.Error);
        }
        else
        {
          try
          {
            KeyValuePair<bool, string> keyValuePair = new KeyValuePair<bool, string>();
            MyDictionary<string, string> myDictionary = new MyDictionary<string, string>();
            if (!string.IsNullOrWhiteSpace(modelbyJobName.ParamData))
              myDictionary = JsonHelper.JsonToMyDictionary<string, string>(modelbyJobName.ParamData);
            // An unmatched JobHttpType leaves the default pair, so Key is false and the run is
            // logged as an error.
            if (modelbyJobName.JobHttpType == JobHttpType.Get)
              keyValuePair = HttpHelper.GetHttpHelper(false).GetWithStatus(HttpHelper.CombineUrl(modelbyJobName.ClassNameOrUrl, myDictionary.ToUrl(true)), 10);
            else if (modelbyJobName.JobHttpType == JobHttpType.Post)
              keyValuePair = HttpHelper.GetHttpHelper(false).PostWithStatus(modelbyJobName.ClassNameOrUrl, myDictionary, 10);
            else if (modelbyJobName.JobHttpType == JobHttpType.Put)
              keyValuePair = HttpHelper.GetHttpHelper(false).PutWithStatus(modelbyJobName.ClassNameOrUrl, myDictionary, 10);
            else if (modelbyJobName.JobHttpType == JobHttpType.Delete)
              keyValuePair = HttpHelper.GetHttpHelper(false).DeleteWithStatus(HttpHelper.CombineUrl(modelbyJobName.ClassNameOrUrl, myDictionary.ToUrl(true)), 10);
            if (keyValuePair.Key)
            {
              if (!modelbyJobName.IsRecordLog)
                return;
              JobScheduleHelper.Log(modelbyJobName.ID, modelbyJobName.JobName, modelbyJobName.JobGroup, keyValuePair.Value, JobOperateStatus.Success);
            }
            else
            {
              JobScheduleHelper.Log(modelbyJobName.ID, modelbyJobName.JobName, modelbyJobName.JobGroup, keyValuePair.Value, JobOperateStatus.Error);
              if (!myDictionary.GetBoolValue("NoticeAdmin", false))
                return;
              EmailHelper.Notice("警告", modelbyJobName.JobName + "[" + modelbyJobName.ClassNameOrUrl + "]请求失败：" + keyValuePair.Value, "utf-8", true);
            }
          }
          catch (Exception ex)
          {
            JobScheduleHelper.Log(modelbyJobName.ID, modelbyJobName.JobName, modelbyJobName.JobGroup, "任务[" + modelbyJobName.JobName + "]执行失败：" + ex.Message, JobOperateStatus.Error);
          }
        }
      });
    }
  }
}

namespace QuartzNetJob.ExecuteJobTask.Service
{
  /// <summary>
  /// Quartz job that instantiates a class named by ClassNameOrUrl and runs it as an IMySubmitJob.
  /// </summary>
  public class SubmitJobTask : IJob
  {
    public async Task Execute(IJobExecutionContext context)
    {
      await Task.Run(() =>
      {
        ScheduleEntity scheduleEntity = new ScheduleEntity();
        scheduleEntity.JobGroup = context.JobDetail.Key.Group;
        scheduleEntity.JobName = context.JobDetail.Key.Name;
        scheduleEntity.RunStatus = EnumType.JobRunStatus.执行中;
        JobSchedule modelbyJobName = JobScheduleManager.GetModelbyJobName(context.JobDetail.Key.Group, context.JobDetail.Key.Name);
        if (modelbyJobName == null)
          JobScheduleHelper.Log(0L, context.JobDetail.Key.Name, context.JobDetail.Key.Group, "任务[" + context.JobDetail.Key.Name + "]执行失败：未找到该任务！", JobOperateStatus.Error);
        else if (modelbyJobName.JobStatus == JobStatus.Stop)
        {
          JobScheduleHelper.Log(modelbyJobName.ID, modelbyJobName.JobName, modelbyJobName.JobGroup, "任务[" + modelbyJobName.JobName + "]执行失败：该任务已停止执行！", JobOperateStatus.Error);
        }
        else
        {
          try
          {
            MyDictionary<string, string> myDictionary = new MyDictionary<string, string>();
            if (!string.IsNullOrWhiteSpace(modelbyJobName.ParamData))
              myDictionary = JsonHelper.JsonToMyDictionary<string, string>(modelbyJobName.ParamData);
            // ClassNameOrUrl holds a type name here rather than a URL.
            Type assemblyType = AssemblyHelper.GetAssemblyType(modelbyJobName.ClassNameOrUrl);
            // The type must resolve, be concrete and inherit IMySubmitJob; anything else falls
            // through to the rejection branch below.
            if (assemblyType != null && !assemblyType.IsInterface && (!assemblyType.IsAbstract && AssemblyHelper.IsInheritType(assemblyType, typeof (IMySubmitJob))))
            {
              // Activator.CreateInstance requires a public parameterless constructor; if it is
              // missing, the exception is logged by the catch. The job receives the raw ParamData
              // string, and the parsed dictionary is used only for the NoticeAdmin flag.
              KeyValuePair<bool, string> keyValuePair = ((IMySubmitJob) Activator.CreateInstance(assemblyType)).Execute(modelbyJobName.ParamData);
              if (keyValuePair.Key)
              {
                if (!modelbyJobName.IsRecordLog)
                  return;
                JobScheduleHelper.Log(modelbyJobName.ID, modelbyJobName.JobName, modelbyJobName.JobGroup, keyValuePair.Value, JobOperateStatus.Success);
              }
              else
              {
                JobScheduleHelper.Log(modelbyJobName.ID, modelbyJobName.JobName, modelbyJobName.JobGroup, keyValuePair.Value, JobOperateStatus.Error);
                if (!myDictionary.GetBoolValue("NoticeAdmin", false))
                  return;
                EmailHelper.Notice("警告", modelbyJobName.JobName + "[" + modelbyJobName.ClassNameOrUrl + "]执行失败：" + keyValuePair.Value, "utf-8", true);
              }
            }
            else
            {
              // A rejected type is logged as an error, and the administrator is emailed only when
              // NoticeAdmin is true.
              JobScheduleHelper.Log(modelbyJobName.ID, modelbyJobName.JobName, modelbyJobName.JobGroup, "任务[" + modelbyJobName.JobName + "]执行失败：当前任务类名不是指定实现接口的类型！", JobOperateStatus.Error);
              if (!myDictionary.GetBoolValue("NoticeAdmin", false))
                return;
              EmailHelper.Notice("警告", modelbyJobName.JobName + "[" + modelbyJobName.ClassNameOrUrl + "]执行失败：当前任务类名不是指定实现接口的类型！", "utf-8", true);
            }
          }
          catch (Exception ex)
          {
            JobScheduleHelper.Log(modelbyJobName.ID, modelbyJobName.JobName, modelbyJobName.JobGroup, "任务[" + modelbyJobName.JobName + "]执行失败：" + ex.Message, JobOperateStatus.Error);
          }
        }
      });
    }
  }
}

namespace QuartzNet.Entity
{
  /// <summary>
  /// Pairs a numeric code with a message.
  /// </summary>
  public class BaseQuartzNetResult
  {
    public int Code { get; set; }

    public string Msg { get; set; }
  }
}

namespace QuartzNet.Entity
{
  public class EnumType
  {
    public enum JobStep
    {
      执行完成 = 1,
      执行任务计划中 = 2,
    }

    /// <summary>
    /// Since 待运行 is 0, it is the default for any unassigned JobRunStatus field, such as RunStatus
    /// on a new ScheduleEntity.
    /// </summary>
    public enum JobRunStatus
    {
      执行中 = 1,
      待运行 = 0,
    }
  }
}

namespace QuartzNet.Entity
{
  public class ScheduleDetailsEntity
  {
    public string JobGroup { get; set; }

    public string JobName { get; set; }

    public string ActionDescribe { get; set; }

    public EnumType.JobStep ActionStep { get; set; }

    public DateTime CreateTime { get; set; }

    public int IsSuccess { get; set; }
  }
}

namespace QuartzNet.Entity
{
  /// <summary>
  /// 用来匹配系统任务计划EF结构类
  /// </summary>
  public class ScheduleEFTable
  {
    /// <summary>
    /// Every Quartz table name shares this prefix.
    /// </summary>
    public static string GetTablePrefix()
    {
      return "QRTZ_";
    }

    /// <summary>
    /// For example, GetTableName("TRIGGERS") returns "QRTZ_TRIGGERS".
    /// </summary>
    public static string GetTableName(string tableName)
    {
      return ScheduleEFTable.GetTablePrefix() + tableName;
    }
  }
}

namespace QuartzNet.Entity
{
  /// <summary>
  /// Holds a job's schedule settings and run state; NextTime and EndTime are nullable, so they can
  /// be left without a value.
  /// </summary>
  public class ScheduleEntity
  {
    public long ID { get; set; }

    public string JobGroup { get; set; }

    public string JobName { get; set; }

    /// <summary>
    /// Cron表达式
    /// </summary>
    public string Cron { get; set; }

    public JobType JobType { get; set; }

    public string ClassNameOrUrl { get; set; }

    /// <summary>POST、GET、PUT、DELETE请求类型</summary>
    public JobHttpType JobHttpType { get; set; }

    /// <summary>执行任务参数，默认Json格式</summary>
    public string ParamData { get; set; }

    public TriggerType TriggerType { get; set; }

    public JobStatus Status { get; set; }

    public EnumType.JobRunStatus RunStatus { get; set; }

    public DateTime? NextTime { get; set; }

    /// <summary>作业开始时间</summary>
    public DateTime BeginTime { get; set; }

    /// <summary>作业结束时间</summary>
    public DateTime? EndTime { get; set; }

    public int RunTimes { get; set; }

    /// <summary>间隔秒数</summary>
    public int IntervalSecond { get; set; }
  }
}
