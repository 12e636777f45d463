/*
 * Runs the web application's lifecycle and per-request hooks as static handlers. At start it adds
 * the EF interceptor, builds each concrete, non-generic type found for IGlobalRegister and calls
 * its Application_Start, then compiles every Razor view on a long-running background task. At end
 * it sends each HTTP job of the 激活任务 group once and logs the outcome, and only then calls each
 * register's Application_End on a freshly created instance, so no register instance is shared
 * between start and end. Each request is checked first against the blocked-IP list and then
 * against the configured redirects, and after handler mapping, Web API handlers are swapped for
 * ones that have session.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Text;
using Lanravia.Enum;
using Lanravia.BLL;
using System.Data.Entity.Infrastructure.Interception;
using Lanravia.Http;
using System.IO;
using System.Web.Mvc;
using System.Web.Compilation;

namespace Lanravia
{
    public class GlobalHelper : HttpApplication
    {
        /// <summary>
        /// The interceptor is added before any register starts, so database commands issued from a
        /// register's Application_Start already pass through it.
        /// </summary>
        public static void Application_Start(object sender, EventArgs e)
        {
            //获取数据库访问拦截器
            DbInterception.Add(new EFIntercepterLogging());
            // Each register has its own try, so one that fails is logged and the rest still start.
            try
            {
                // A null list or an exception from the type lookup skips all registers without
                // logging; PreCompileViews still runs because it sits after this try.
                IList<Type> roomList = AssemblyHelper.GetItemClassTypes(typeof(IGlobalRegister));
                if (roomList != null)
                {
                    foreach (Type type in roomList)
                    {
                        // Abstract and open generic types are skipped because
                        // Activator.CreateInstance cannot build them; a type without a public
                        // parameterless constructor, or one that fails the cast, throws here and
                        // is logged below.
                        if (!type.IsAbstract && !type.IsGenericType)
                        {
                            try
                            {
                                var valkue = (IGlobalRegister)Activator.CreateInstance(type);
                                valkue?.Application_Start(sender, e);
                            }
                            catch (Exception ex)
                            {
                                LogHelper.Write(type.FullName + " 启动失败：" + ex);
                            }
                        }
                    }
                }
            }
            catch { }
            PreCompileViews();
        }

        private static void PreCompileViews()
        {
            // The physical path is resolved here before the task starts, so the background code
            // works only with the plain string.
            string viewsPath = HttpContext.Current.Server.MapPath("~/Views");
            TaskHelper.RunLong(() =>
            {
                if (System.IO.Directory.Exists(viewsPath))
                {
                    var views = System.IO.Directory.GetFiles(viewsPath, "*.cshtml", System.IO.SearchOption.AllDirectories);

                    foreach (var viewFile in views)
                    {
                        // Example: viewsPath C:\site\Views and file
                        // C:\site\Views\Home\Index.cshtml leave \Home\Index.cshtml, which becomes
                        // /Home/Index.cshtml, loses its leading slash and yields
                        // ~/Views/Home/Index.cshtml.
                        var virtualPath = "~/Views/" + viewFile.Substring(viewsPath.Length).Replace("\\", "/").TrimStart('/');
                        try
                        {
                            // Compiling each view now means later requests for it find the
                            // compiled type ready; a view that fails to compile is skipped, so the
                            // rest still build.
                            BuildManager.GetCompiledType(virtualPath);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            });
        }

        public static void Application_End(object sender, EventArgs e)
        {
            LogHelper.Write("应用程序池关闭" + Environment.NewLine);
            // Only jobs in this group are fetched, and only the two HTTP job types among them are
            // sent; jobs of any other type are passed over.
            var jobs = JobScheduleManager.GetAllList(0, m => m.JobGroup == "激活任务", null, false);
            if (jobs != null)
            {
                foreach (var job in jobs)
                {
                    JobType jt = job.JobType;
                    if (jt == JobType.HttpClientUrl || jt == JobType.HttpWebRequestUrl)
                    {
                        // Starting from an empty dictionary means blank ParamData still gives a
                        // usable map: GET and DELETE get no query part, and the NoticeAdmin check
                        // reads false.
                        MyDictionary<string, string> paramData = new MyDictionary<string, string>();
                        if (string.IsNullOrWhiteSpace(job.ParamData) == false)
                        {
                            paramData = JsonHelper.JsonToMyDictionary<string, string>(job.ParamData);
                        }
                        try
                        {
                            IHttpHelper httpHelper = HttpHelper.GetHttpHelper(jt == JobType.HttpClientUrl);
                            KeyValuePair<bool, string> result = new KeyValuePair<bool, string>();
                            // POST and PUT send paramData as the body; DELETE and every other
                            // method, GET included, turn it into a query string that CombineUrl
                            // joins to the URL.
                            if (job.JobHttpType == JobHttpType.Post)
                            {
                                result = httpHelper.PostWithStatus(job.ClassNameOrUrl, paramData, 10);
                            }
                            else if (job.JobHttpType == JobHttpType.Put)
                            {
                                result = httpHelper.PutWithStatus(job.ClassNameOrUrl, paramData, 10);
                            }
                            else if (job.JobHttpType == JobHttpType.Delete)
                            {
                                result = httpHelper.DeleteWithStatus(HttpHelper.CombineUrl(job.ClassNameOrUrl, paramData.ToUrl(true, false)), 10);
                            }
                            else
                            {
                                result = httpHelper.GetWithStatus(HttpHelper.CombineUrl(job.ClassNameOrUrl, paramData.ToUrl(true, false)), 10);
                            }
                            // result.Key is the success flag and result.Value the response or
                            // error text, which is written to the job log either way.
                            if (result.Key == true)
                            {
                                JobScheduleHelper.Log(job.ID, job.JobName, job.JobGroup, result.Value, JobOperateStatus.Success);
                            }
                            else
                            {
                                JobScheduleHelper.Log(job.ID, job.JobName, job.JobGroup, result.Value, JobOperateStatus.Error);
                                // The alert email goes out only if ParamData carries NoticeAdmin
                                // as true; a missing key counts as false.
                                if (paramData.GetBoolValue("NoticeAdmin", false))
                                {
                                    EmailHelper.Notice("警告", job.JobName + "[" + job.ClassNameOrUrl + "]请求失败：" + result.Value);
                                }
                            }
                        }
                        catch (Exception exp)
                        {
                            // A thrown exception is logged with its message only, while the
                            // optional email also carries the stack trace.
                            JobScheduleHelper.Log(job.ID, job.JobName, job.JobGroup, "任务[" + job.JobName + "]执行失败：" + exp.Message, JobOperateStatus.Error);
                            if (paramData.GetBoolValue("NoticeAdmin", false))
                            {
                                EmailHelper.Notice("警告", job.JobName + "[" + job.ClassNameOrUrl + "]请求失败：" + exp.Message + Environment.NewLine + exp.StackTrace);
                            }
                        }
                    }
                }
            }
            try
            {
                // The registers' end handlers run only after all activation jobs, each in its own
                // try as at start.
                IList<Type> roomList = AssemblyHelper.GetItemClassTypes(typeof(IGlobalRegister));
                if (roomList != null)
                {
                    foreach (Type type in roomList)
                    {
                        if (!type.IsAbstract && !type.IsGenericType)
                        {
                            try
                            {
                                var valkue = (IGlobalRegister)Activator.CreateInstance(type);
                                valkue?.Application_End(sender, e);
                            }
                            catch (Exception ex)
                            {
                                LogHelper.Write(type.FullName + " 关闭失败：" + ex);
                            }
                        }
                    }
                }
            }
            catch { }
        }

        public static void Application_Error(object sender, EventArgs e)
        {
            // Nothing is logged unless a request context exists and the cached config has isDeBug
            // on.
            if (HttpContext.Current != null && WebConfigManager.GetConfigByCache().isDeBug)
            {
                StringBuilder sbRec = new StringBuilder();
                // GetBaseException walks to the innermost exception, so the logged description is
                // the root cause rather than a wrapper.
                Exception objErr = HttpContext.Current.Server.GetLastError().GetBaseException();
                sbRec.Append("应用程序出错:" + Environment.NewLine);
                sbRec.Append("发生异常页: " + IPUrlHelper.GetUrl().Lanravia_SubStringPading(1000) + Environment.NewLine);
                sbRec.AppendFormat("异常描述：{0}" + Environment.NewLine, objErr.Message);
                // Errors go to a rolling file under log\error\, one file per day, named by the
                // yyyy-MM-dd pattern.
                LogHelper.WriteRollingFile(sbRec.ToString(), "yyyy-MM-dd'.txt'", @"log\error\", "%date   %message%newline");
            }
        }

        public static void Session_Start(object sender, EventArgs e)
        {

        }

        public static void Session_End(object sender, EventArgs e)
        {

        }

        public static void Application_BeginRequest(object sender, EventArgs e)
        {
            if (HttpContext.Current != null)
            {
                // 检查IP地址
                string ipAddress = IPUrlHelper.GetIP();
                // The IP check runs before the redirect lookup, so a blocked address gets 403 and
                // never reaches a redirect; CompleteRequest skips the rest of the pipeline, and
                // the return stops this handler.
                if (PageIpSecurityManager.GetDictionary().Contains(ipAddress))
                {
                    if (WebConfigManager.GetConfigByCache().isDeBug)
                    {
                        LogHelper.WriteRollingFile("该IP地址拒绝访问: " + ipAddress, "yyyy-MM-dd'.txt'", @"log\ipbank\", "%date   %message%newline");
                    }
                    HttpContext.Current.Response.StatusCode = 403;
                    HttpContext.Current.ApplicationInstance.CompleteRequest();
                    return;
                }
                //301
                string path = IPUrlHelper.GetCurrentPage().ToLower();
                if (LinkUrl301ToOtherManager.GetDictionary().TryGetValue(path, out (bool, string) data))
                {
                    // Item2 is the target URL; Item1 (Is301) asks for a permanent redirect.
                    if (data.Item1)
                    {
                        // Passing true ends the response right after the redirect is set, so
                        // nothing further runs for this request.
                        HttpContext.Current.Response.RedirectPermanent(data.Item2, true);
                    }
                    else
                    {
                        HttpContext.Current.Response.Redirect(data.Item2, true);
                    }
                }
            }
        }

        public static void Application_PostMapRequestHandler(object sender, EventArgs e)
        {
            // Web API 的处理程序不带会话：换成带会话的（验证码、登录、UEditor 等读写会话）
            if (HttpContext.Current?.Handler is System.Web.Http.WebHost.HttpControllerHandler && !(HttpContext.Current.Handler is System.Web.SessionState.IRequiresSessionState))
            {
                // The IRequiresSessionState check leaves alone any handler that already has
                // session; the replacement is built from the current request's route data.
                HttpContext.Current.Handler = new RouteGlobalRegister.SessionControllerHandler(HttpContext.Current.Request.RequestContext.RouteData);
            }
        }

        public static class BeginRequestHelper
        {
            public static void PostData(object sender, EventArgs e)
            {
            }

            public static void GetData(object sender, EventArgs e)
            {
            }
        }
    }
}
