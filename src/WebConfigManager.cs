/*
 * Loads, validates and saves the site's single settings record, using the first stored WebConfig
 * as the live configuration. Readers go through GetConfigByCache, which caches that record, or
 * built-in defaults when none exists, under a key that starts with Command. Update checks a
 * submitted model against the field set from GetFormValidator, then inserts it or copies its
 * fields onto the stored record. On success RemoveCache runs, which either touches Web.config to
 * restart the application or clears the cached settings and resets the language, EF logging and
 * job scheduler. The dictionaries returned by the GetWeb* methods supply the option lists for the
 * form's select fields.
 */
using Lanravia.DAL;
using Lanravia.Enum;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using UI = Lanravia.UIContextBase;

namespace Lanravia
{
    public class WebConfigManager
    {
        /// <summary>
        /// Shared prefix for this class's cache keys and the name passed to ResultModel;
        /// RemoveCache clears every cache key that starts with it plus "_".
        /// </summary>
        private static string Command = "WebConfig";

        /// <summary>
        /// 从缓存获取配置
        /// </summary>
        public static WebConfig GetConfigByCache()
        {
            // The key "WebConfig_Cache_" begins with "WebConfig_", so RemoveCache's prefix removal
            // drops this entry and the next call reloads it.
            return CacheHelper.GetOrSet(Command + "_Cache_", () =>
            {
                //第一个记录
                WebConfig model = GetModelbyAsc()?.Clone<WebConfig>();
                if (model == null)
                {
                    // Fallback used when no record is stored; ShowTipsTime -1 means tips never
                    // close on their own, matching the form's hint for that field.
                    model = new WebConfig();
                    model.DefaultPage = "index.html";
                    model.LangFrom = false;
                    model.ShowTipsTime = -1;
                }
                return model;
            });
        }

        /// <summary>
        /// 基础格式校验
        /// </summary>
        public static UI.FormValidator GetFormValidator(string groupName)
        {
            // Each select field uses a Size rule with a minimum of "1" so that a choice must be
            // made, while Switch fields carry no validator; a "|" in a Switch's SetOnShow text
            // separates its on and off labels.
            return UI.SimpleFormValidator("基本设置", "WebConfigManager_GetBaseUpdate")
                 .SetGroup(groupName)
                 .AddFormValidatorItem(op =>
                 {
                     op.Creat<WebConfig>("系统名称", m => m.Title)
                      .SetDefaultValue("")
                      .SetOnShow("本系统的名称", "请输入系统名称", "请输入系统名称")
                      .SetInputValidator(new InputValidator(FormValidType.Size, "1", "200", "系统名称请输入1-200字符"));
                 })
                 .AddFormValidatorItem(op =>
                 {
                     op.Creat<WebConfig>("系统图标", m => m.Favicon, DoNetControl.UploaderFavicon)
                      .SetDefaultValue("")
                      .SetOnShow("请上传系统图标", "请上传系统图标", "")
                      .SetInputValidator(new InputValidator(FormValidType.Size, "0", "200", "系统图标地址应在200字符以内"));
                 })
                 .AddFormValidatorItem(op =>
                 {
                     op.Creat<WebConfig>("访客首页", m => m.IPRedirectMode, DoNetControl.ChosenSelect)
                      .SetDefaultValue(null)
                      .SetParam(IPRedirectRouterHelper.GetModeList())
                      .SetOnShow("请选择访客首页判断", "请选择访客首页判断", "请选择访客首页判断")
                      .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择访客首页判断"));
                 })
                 .AddFormValidatorItem(op =>
                 {
                     op.Creat<WebConfig>("网站首页", m => m.DefaultPage)
                      .SetDefaultValue("")
                      .SetOnShow("请输入网站首页", "请输入网站首页", "")
                      .SetInputValidator(new InputValidator(FormValidType.Size, "0", "50", "网站首页请输入50字符以内"));
                 })
                 .AddFormValidatorItem(op =>
                 {
                     op.Creat<WebConfig>("语言包来源", m => m.LangFrom, DoNetControl.ChosenSelect)
                      .SetDefaultValue(null)
                      .SetParam(GetWebLangFrom())
                      .SetOnShow("请选择语言包来源", "请选择语言包来源", "请选择语言包来源")
                      .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择语言包来源"));
                 })
                 .AddFormValidatorItem(op =>
                 {
                     op.Creat<WebConfig>("框架校验", m => m.IsCheckIFrame, DoNetControl.ChosenSelect)
                      .SetDefaultValue(null)
                      .SetParam(GetWebIsCheckIFrame())
                      .SetOnShow("请选择是否校验框架", "请选择是否校验框架", "请选择是否校验框架")
                      .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择是否校验框架"));
                 })
                 .AddFormValidatorItem(op =>
                 {
                     op.Creat<WebConfig>("下拉树形", m => m.IsSelectTree, DoNetControl.Switch)
                      .SetDefaultValue(null)
                      .SetOnShow("下拉框是树形结构|下拉框是仅可选择结构", "请选择文章编辑页下拉框是树形结构还是仅可选择结构");
                 })
                 .AddFormValidatorItem(op =>
                 {
                     op.Creat<WebConfig>("强制HTTPS", m => m.RequireHttps, DoNetControl.Switch)
                      .SetDefaultValue(null)
                      .SetOnShow("强制HTTPS|不强制HTTPS", "请选择是否强制HTTPS");
                 })
                 .AddFormValidatorItem(op =>
                 {
                     op.Creat<WebConfig>("HTTPS域名", m => m.HttpsDomain)
                      .SetDefaultValue("")
                      .SetOnShow("请输入HTTPS域名,不带https", "请输入HTTPS域名,不带https")
                      .SetInputValidator(new InputValidator(FormValidType.Size, "0", "100", "HTTPS域名请输入100字符以内"))
                      .SetRegexValidator(new RegexValidator(RegexEnum.customUrl, "请输入正确的域名,不带https"));
                 })
                 .AddFormValidatorItem(op =>
                 {
                     op.Creat<WebConfig>("自定义链接处理", m => m.CustomUrlRedirectMode, DoNetControl.ChosenSelect)
                       .SetDefaultValue(null)
                       .SetParam(EnumExtensions.GetValueEnumList(CustomUrlRedirectMode.None).ToDictionary(x => x.Value.ToString(), x => x.Value.Lanravia_GetDescription()))
                       .SetOnShow("请选择针对设置了自定义链接的列表信息的链接的处理方法", "请选择针对设置了自定义链接的列表信息的链接的处理方法", "请选择针对设置了自定义链接的列表信息的链接的处理方法")
                       .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择针对设置了自定义链接的列表信息的链接的处理方法"));
                 })
                .AddFormValidatorItem(op =>
                {
                    op.Creat<WebConfig>("网站版本", m => m.isDeBug, DoNetControl.ChosenSelect)
                     .SetDefaultValue(null)
                     .SetParam(GetWebisDeBug())
                     .SetOnShow("请选择网站版本", "请选择网站版本", "请选择网站版本")
                     .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择网站版本"));
                })
                .AddFormValidatorItem(op =>
                {
                    // Allowed range is -1 up to int.MaxValue, so -1 (never auto-close) and 0 both
                    // pass.
                    op.Creat<WebConfig>("提示信息时长(s)", m => m.ShowTipsTime, DoNetControl.IntBox)
                     .SetDefaultValue(null)
                     .SetOnShow("请输入提示信息的时长,单位为秒,-1为不自动关闭", "请输入提示信息的时长,单位为秒,-1为不自动关闭", "请输入提示信息的时长,单位为秒,-1为不自动关闭")
                     .SetInputValidator(new InputValidator(FormValidType.Number, "-1", int.MaxValue.ToString(), "请输入提示信息的时长,单位为秒,-1为不自动关闭"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat<WebConfig>("EF执行记录", m => m.IsLogEFSql, DoNetControl.Switch)
                     .SetDefaultValue(null)
                     .SetOnShow("记录|不记录", "请选择是否记录EF执行记录");
                })
                 .AddFormValidatorItem(op =>
                 {
                     // Radio option keys are bool.ToString() texts, "True" and "False", so they
                     // line up with the bool property's string form.
                     var i = op.Creat<WebConfig>("定时任务数据库", m => m.IsJobLogMysql, DoNetControl.RadioList)
                         .SetDefaultValue(null)
                         .SetParam(new Dictionary<string, string>() { { true.ToString(), "跟随主数据库" }, { false.ToString(), "本地文件数据库" } });
                     i.SetOnShow("请选择定时任务数据库", "请选择定时任务数据库", "");
                 })
                .AddFormValidatorItem(op =>
                {
                    op.Creat<WebConfig>("后台显示IP和地址", m => m.IsShowIPAddress, DoNetControl.Switch)
                     .SetDefaultValue(null)
                     .SetOnShow("显示IP和地址|仅显示IP", "请选择后台是否显示IP地址");
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat<WebConfig>("重启网站", m => m.IsReset, DoNetControl.Switch)
                     .SetDefaultValue(null)
                     .SetOnShow("重启网站|不重启", "请选择是否重启网站");
                });
        }

        /// <summary>
        /// 编辑
        /// </summary>
        public static ResultModel Update(WebConfig model)
        {
            ResultModel res = new ResultModel(Command);
            if (model == null)
            {
                res.Set(false, (int)ErrorType.HandleError, "获取信息失败！");
                return res;
            }
            // Validation and, later, SetChangeValue both use group "1", so the same field list
            // decides what is checked and what is applied.
            res = GetFormValidator("1").Check(model);
            if (!res.success)
            {
                return res;
            }
            // Resets the result after the validator's result has been reused, before the save
            // outcome is written into it.
            res.Set(Command);
            WebConfig oldModel = GetModelbyAsc();
            if (oldModel == null)
            {
                // The conditions short-circuit, so the copy only runs for a non-blank path that is
                // not already "/favicon.ico" and that resolves inside the site root. Only a
                // successful copy to the root favicon.ico repoints the field; otherwise the
                // uploaded path is kept.
                if (!string.IsNullOrWhiteSpace(model.Favicon) && model.Favicon.ToLower() != "/favicon.ico" && IsInsideRoot(Common.GetRootDirectory(), model.Favicon) && FileHelper.DownCopyFile(Common.GetRootDirectory() + model.Favicon, Common.GetRootDirectory() + "favicon.ico", isCover: true, isDel: true))
                {
                    model.Favicon = "/favicon.ico";
                }
                model.AddTime = TimeHelper.Now;
                model.AddIp = IPUrlHelper.GetIP();
                model.LastTime = model.AddTime;
                model.LastIp = model.AddIp;
                // Insert returns the new ID; a value of 0 or less is treated as failure.
                model.ID = WebConfigServices.Insert(model);
                if (model.ID > 0)
                {
                    // A first insert always passes true for the job flag, so the schedule restarts
                    // unless a site restart is requested instead.
                    RemoveCache(true, model.IsReset);
                    res.Set(true, (int)ErrorType.IsSuccess, "操作成功！", model);
                }
                else
                {
                    res.Set(false, (int)ErrorType.SystemError, "操作失败！");
                }
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(model.Favicon) && model.Favicon.ToLower() != "/favicon.ico" && IsInsideRoot(Common.GetRootDirectory(), model.Favicon) && FileHelper.DownCopyFile(Common.GetRootDirectory() + model.Favicon, Common.GetRootDirectory() + "favicon.ico", isCover: true, isDel: true))
                {
                    model.Favicon = "/favicon.ico";
                }
                // The flag is taken before oldModel is passed to SetChangeValue, so it compares
                // the submitted value with the value that was stored.
                var JobLogMysql = model.IsJobLogMysql != oldModel.IsJobLogMysql;
                //处理
                UI.SetChangeValue(oldModel, model, GetFormValidator("1").GetFormValidatorItemArray());
                oldModel.LastTime = TimeHelper.Now;
                oldModel.LastIp = IPUrlHelper.GetIP();
                // The object saved is oldModel; beyond what SetChangeValue applies, only LastTime
                // and LastIp are set here.
                if (WebConfigServices.Update(oldModel))
                {
                    RemoveCache(JobLogMysql, model.IsReset);
                    res.Set(true, 2001, "操作成功！", oldModel);
                }
                else
                {
                    res.Set(false, 2002, "操作失败！");
                }
            }
            return res;
        }

        /// <summary>
        /// Returns true only when root plus relativePath resolves under root. Example: root
        /// "C:\site\" and "/../x.ico" resolve to "C:\x.ico", so the result is false.
        /// </summary>
        private static bool IsInsideRoot(string root, string relativePath)
        {
            try
            {
                string rootFull = Path.GetFullPath(string.IsNullOrEmpty(root) ? "." : root);
                // Adding the trailing separator stops "C:\site" from matching a sibling path such
                // as "C:\site2\a.ico" by prefix alone.
                if (!rootFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    rootFull += Path.DirectorySeparatorChar;
                }
                // Uses the raw root string rather than the "." fallback, so an empty root resolves
                // relativePath on its own.
                string full = Path.GetFullPath(root + relativePath);
                return full.StartsWith(rootFull, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                // Any failure while resolving the paths, such as invalid path characters, counts
                // as outside the root, and the favicon copy is skipped.
                return false;
            }
        }

        public static Dictionary<string, string> GetWebLangFrom()
        {
            var list = new Dictionary<string, string>();
            // Keys are bool.ToString() texts ("False", "True"), the same convention used by the
            // other option lists here.
            list.Add(false.ToString(), "程序内部默认");
            list.Add(true.ToString(), "数据库记录");
            return list;
        }

        public static Dictionary<string, string> GetWebisDeBug()
        {
            var list = new Dictionary<string, string>();
            list.Add(true.ToString(), "开发版本");
            list.Add(false.ToString(), "正式版本");
            return list;
        }

        /// <summary>
        /// Maps a debug flag to its label; for example, true returns "开发版本". A key not found in the
        /// dictionary falls back to the bool text.
        /// </summary>
        public static string GetWebisDeBug(bool isDebug)
        {
            var d = GetWebisDeBug();
            if (d.ContainsKey(isDebug.ToString()))
            {
                return d[isDebug.ToString()];
            }
            else
            {
                return isDebug.ToString();
            }
        }

        public static Dictionary<string, string> GetWebIsCheckIFrame()
        {
            var list = new Dictionary<string, string>();
            list.Add(true.ToString(), "根据情况校验");
            list.Add(false.ToString(), "全都不校验");
            return list;
        }

        /// <summary>
        /// Either restarts the site or refreshes the in-process settings, never both in one call.
        /// </summary>
        public static void RemoveCache(bool isResetJob, bool isReset)
        {
            if (isReset)
            {
                PlanWorkHelper.Run(() =>
                {
                    // Updating Web.config's last-write time makes ASP.NET recycle the application;
                    // the touch is handed to PlanWorkHelper.Run rather than done inline.
                    File.SetLastWriteTime(System.IO.Path.Combine(HttpRuntime.AppDomainAppPath, "Web.config"), TimeHelper.Now);
                });
            }
            else
            {

                // Removing by prefix clears GetConfigByCache's entry and any other key under
                // "WebConfig_", before the language and EF logging are reset so that those resets
                // can read fresh settings.
                CacheHelper.RemoveStart(Command + "_");
                LangHelper.ReSet();
                EFIntercepterLogging.Reset();
                if (isResetJob)
                {
                    // The stop call is awaited synchronously so the old schedule has finished
                    // stopping before StartSchedule runs; this branch runs when the job log store
                    // setting changed or on a first insert.
                    JobScheduleHelper.StopSchedule().GetAwaiter().GetResult();
                    JobScheduleHelper.StartSchedule();
                }
            }
        }

        /// <summary>
        /// 获取模型
        /// </summary>
        public static WebConfig GetModelbyId(long ID)
        {
            return WebConfigServices.GetModelbyId(ID);
        }

        /// <summary>
        /// 获取模型
        /// </summary>
        public static WebConfig GetModelbyAsc()
        {
            // Requests one record with ID as the key selector; the first element is the settings
            // record every other method treats as current.
            var data = WebConfigServices.GetAllList(1, null, model => model.ID, false);
            if (data != null && data.Count > 0)
            {
                return data[0];
            }
            // Null here drives both the defaults in GetConfigByCache and the insert branch in
            // Update.
            return null;
        }
    }
}
