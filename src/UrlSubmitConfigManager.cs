/*
 * Manages search-engine URL submission settings: one record per engine, each with a token, site
 * domain and on/off status, plus the admin grid and forms that edit them and the routines that
 * send links to the engines. The engine list is found by reflection over IUrlSubmit
 * implementations and cached; every successful insert, update or delete clears all cache keys
 * under the class prefix, which includes that list. Insert and Update run the form validator,
 * check that no other record uses the same engine, then save through DAL.UrlSubmitConfigServices.
 * Push resolves an engine implementation from the stored type name and calls its PushUrl or
 * DeleteUrl with the record's domain and token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace Lanravia
{
    /// <summary>
    /// 搜索引擎配置对应管理
    /// </summary>
    public class UrlSubmitConfigManager
    {
        /// <summary>
        /// Prefix for the grid name, the permission menu keys such as UrlSubmitConfigAdd, and every
        /// cache key this class sets or clears.
        /// </summary>
        private static string Command = "UrlSubmitConfig";

        /// <summary>
        /// 获取界面列表
        /// </summary>
        /// <returns></returns>
        public static UIContextBase.FlexiGrid GetGrid()
        {
            // Both lookups are taken once and captured by the column lambdas, so every grid row
            // reads the same dictionaries.
            var modeList = GetSearchEngines();
            var statusList = GetStatusShow();
            // The ConfigMode column maps the stored type name to the engine's ModeName, and the
            // Status column maps the bool's text ("True" or "False") to its label; an unknown key
            // shows as an empty cell. Paging is turned off.
            UIContextBase.FlexiGrid grid = UIContextBase.SimpleGrid(Command + "List")
                .SetUsePager(false)
                .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<UrlSubmitConfig>(m => m.ID), false, "left", 50, false, false, ""))
                .AddGridColumn(new GridColumn("搜索引擎", "ConfigMode", GridServiceFun.Creat<UrlSubmitConfig>(m => modeList.GetStringValue(m.ConfigMode, "")), false, "left", 200, false, false, ""))
                .AddGridColumn(new GridColumn("域名", "SiteDomain", GridServiceFun.Creat<UrlSubmitConfig>(m => m.SiteDomain), false, "left", 200, false, false, ""))
                .AddGridColumn(new GridColumn("状态", "Status", GridServiceFun.Creat<UrlSubmitConfig>(m => statusList.Lanravia_GetOrDefault(m.Status.ToString(), "")), false, "center", 60, false, false, ""))
                ;
            // Buttons are added only when a signed-in admin with a user model is found, and each
            // one only when CheckMenus accepts the Command-prefixed key for that action; without a
            // user the grid has no buttons.
            var u = AuthorizeIHelper.GetPrincipal<Lanravia.Models.PermissionsAdmin>();
            if (u != null && u.UserModel != null)
            {
                //添加权限
                if (AdminHelper.CheckMenus(u.UserModel, Command + "Add").success)
                {
                    grid.AddGridButton(new Lanravia.GridButton(Lanravia.Enum.GridButtonType.OpenUrl, "Add", "添加", Command + "Add", "add", " "));
                }
                //删除
                if (AdminHelper.CheckMenus(u.UserModel, Command + "Delete").success)
                {
                    grid.AddGridButton(new Lanravia.GridButton("ApiManager", Lanravia.Enum.GridButtonType.Multiple, "Delete", "删除", Command + "Delete", "delete", " "));
                }
                //修改
                if (AdminHelper.CheckMenus(u.UserModel, Command + "Edit").success)
                {
                    // Row buttons carry the record ID through the {id} placeholder in the target
                    // URL.
                    grid.AddGridColumnButton(new Lanravia.GridColumnButton(Lanravia.Enum.GridColumnButtonType.OpenUrl, "修改", "Edit_ID", GridServiceFun.Creat<UrlSubmitConfig>(m => m.ID), "edit", Command + "Edit?id={id}", "", false, "center", 100, false, false));
                }
                //推送
                if (AdminHelper.CheckMenus(u.UserModel, Command + "Push").success)
                {
                    grid.AddGridColumnButton(new Lanravia.GridColumnButton(Lanravia.Enum.GridColumnButtonType.OpenUrl, "推送链接", "Push_ID", GridServiceFun.Creat<UrlSubmitConfig>(m => m.ID), "post", Command + "Push?id={id}", "", false, "center", 150, false, false));
                }
            }
            return grid;
        }

        /// <summary>
        /// 获取表单
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public static UIContextBase.FormValidator GetFormValidator(String groupName = "1")
        {
            // Both selects require a non-empty choice (size 1 up to int.MaxValue) and both text
            // boxes 1 to 200 characters; Insert and Update check models against this same
            // definition with group "1".
            return UIContextBase.SimpleFormValidator("搜索收录配置管理", "UrlSubmitConfigManager_GetEmailUpdate")
                .SetGroup(groupName)
                .AddFormValidatorItem(op => op.Creat("搜索引擎", "ConfigMode", Enum.DoNetControl.ChosenSelect).SetDefaultValue(null).SetParam(GetSearchEngines()).SetOnShow("请选择搜索引擎", "请选择搜索引擎", "请选择搜索引擎", null).SetInputValidator(new InputValidator(Enum.FormValidType.Size, "1", int.MaxValue.ToString(), "请选择搜索引擎", true, true)))
                .AddFormValidatorItem(op => op.Creat("Token", "Token", Enum.DoNetControl.TextBox).SetDefaultValue("").SetOnShow("对应搜索引擎收录接口的Token", "请输入Token", "请输入Token", null).SetInputValidator(new InputValidator(Enum.FormValidType.Size, "1", "200", "Token请输入1-200字符", true, true)))
                .AddFormValidatorItem(op => op.Creat("域名", "SiteDomain", Enum.DoNetControl.TextBox).SetDefaultValue("").SetOnShow("本站提交收录的域名,请以https://或http://开头", "请输入域名", "请输入域名", null).SetInputValidator(new InputValidator(Enum.FormValidType.Size, "1", "200", "域名请输入1-200字符", true, true)))
                .AddFormValidatorItem(op => op.Creat("功能状态", "Status", Enum.DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(GetStatusShow()).SetOnShow("请选择功能状态", "请选择功能状态", "请选择功能状态", null).SetInputValidator(new InputValidator(Enum.FormValidType.Size, "1", int.MaxValue.ToString(), "请选择功能状态", true, true)))
                ;
        }

        /// <summary>
        /// Keys are bool.ToString output, "False" and "True", matching how the Status value is
        /// written by the form and looked up in the grid.
        /// </summary>
        public static Dictionary<string, string> GetStatusShow()
        {
            return new Dictionary<string, string>()
            {
                {false.ToString(), "锁定" },
                {true.ToString(), "正常" },
            };
        }

        /// <summary>
        /// 获取已创建的搜索引擎
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetSearchEngines()
        {
            // A cached dictionary is returned as is, so callers share one instance.
            var list = (Dictionary<string, string>)CacheHelper.Get(Command + "_GetSearchEngines");
            if (list != null) return list;//接口
            list = new Dictionary<string, string>();
            var types = AssemblyHelper.GetItemClassTypes(typeof(IUrlSubmit));
            if (types != null)
            {
                foreach (var type in types)
                {
                    // Abstract and generic types are skipped because Activator.CreateInstance
                    // cannot build them.
                    if (type.IsAbstract || type.IsGenericType) continue;
                    // Each type needs a public parameterless constructor; otherwise CreateInstance
                    // throws and the whole lookup fails.
                    IUrlSubmit os = (IUrlSubmit)Activator.CreateInstance(type);
                    // The key is the full type name, which is what ConfigMode stores and what Push
                    // later resolves back into a type.
                    list.Lanravia_AddOrCover(os.GetType().FullName, os.ModeName);
                }
            }
            if (list != null)
            {
                // An empty result is cached too, and stays until RemoveCache runs.
                CacheHelper.Set(Command + "_GetSearchEngines", list);
            }
            return list;
        }

        //初始化
        private static void RemoveCache()
        {
            // Clears every cache key beginning with "UrlSubmitConfig_", including the engine list,
            // so reflection runs again on the next lookup.
            CacheHelper.RemoveStart(Command + "_");
        }

        /// <summary>
        /// 编辑信息
        /// </summary>
        /// <param name="model">要添加的信息</param>
        /// <returns>成功时返回添加后的带ID信息</returns>
        public static ResultModel Insert(UrlSubmitConfig model)
        {
            ResultModel result = new ResultModel(Command);
            // Codes 10000 to 10003 mark the outcome: null model, duplicate engine, success, save
            // failure.
            if (model == null)
            {
                result.Set(false, 10000, "获取信息失败！");
                return result;
            }
            // A failed check returns the validator's own result and message.
            result = GetFormValidator("1").Check(model);
            if (!result.success) return result;
            result.Set(Command);
            #region 验证
            // Only one record per engine is allowed; a second insert for the same ConfigMode is
            // refused with 10001.
            var tempold = GetModelbyMode(model.ConfigMode);
            if (tempold != null)
            {
                result.Set(false, 10001, "该搜索引擎已配置参数，请前去修改!");
                return result;
            }
            #endregion
            // Creation and last-change stamps start equal, with the time and IP of the current
            // request.
            model.AddTime = TimeHelper.Now;
            model.AddIp = IPUrlHelper.GetIP();
            model.LastTime = model.AddTime;
            model.LastIp = model.AddIp;
            #region 编辑
            var id = DAL.UrlSubmitConfigServices.Insert(model);
            // The ID is assigned before the check, so after a failed insert the model carries the
            // returned value of 0 or less.
            model.ID = id;
            if (id <= 0)
            {
                result.Set(false, 10003, "操作失败！");
                return result;
            }
            #endregion
            // The cache is cleared only after a successful save.
            RemoveCache();
            result.Set(true, 10002, "操作成功！", model);
            return result;
        }

        /// <summary>
        /// 保存修改信息
        /// </summary>
        /// <param name="model">要修改保存的信息</param>
        /// <returns></returns>
        public static ResultModel Update(UrlSubmitConfig model)
        {
            ResultModel result = new ResultModel(Command);
            if (model == null)
            {
                result.Set(false, 20000, "获取信息失败！");
                return result;
            }
            result = GetFormValidator("1").Check(model);
            if (!result.success) return result;
            result.Set(Command);
            #region 验证
            var tempold = GetModelbyMode(model.ConfigMode);
            // Another record already using this engine blocks the change; the same record keeping
            // its engine passes.
            if (tempold != null && tempold.ID != model.ID)
            {
                result.Set(false, 20001, "该搜索引擎已配置参数，不能设置为该搜索引擎!");
                return result;
            }
            tempold = GetModelbyId(model.ID);
            if (tempold == null)
            {
                result.Set(false, 20002, "未找到该信息！");
                return result;
            }
            #endregion
            // Values from the submitted model are applied to the loaded record using the form's
            // item list, and that loaded record, not the incoming model, is saved and returned.
            UI.SetChangeValue(tempold, model, GetFormValidator("1").GetFormValidatorItemArray());
            tempold.LastTime = TimeHelper.Now;
            tempold.LastIp = IPUrlHelper.GetIP();
            if (!DAL.UrlSubmitConfigServices.Update(tempold))
            {
                result.Set(false, 20003, "操作失败！");
                return result;
            }
            RemoveCache();
            result.Set(true, 20003, "操作成功！", tempold);
            return result;
        }

        /// <summary>
        /// 删除信息
        /// </summary>
        /// <returns></returns>
        public static ResultModel DeletebyId(long id)
        {
            ResultModel result = new ResultModel(Command);
            var temp = GetModelbyId(id);
            // A missing record counts as success with code 3000 and data 0, so deleting the same
            // ID twice is not an error.
            if (temp == null)
            {
                result.Set(true, 3000, "操作成功！", 0);
                return result;
            }
            if (!DAL.UrlSubmitConfigServices.DeletebyId(id))
            {
                result.Set(false, 3003, "操作失败！");
                return result;
            }
            RemoveCache();
            result.Set(true, 3002, "操作成功！");
            return result;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="idlist"></param>
        /// <returns></returns>
        public static ResultModel DeleteList(IList<long> idlist)
        {
            ResultModel result = new ResultModel(Command);
            // Null or empty input is rejected before any database call.
            if (idlist == null || idlist.Count == 0)
            {
                result.Set(false, 4000, "请选择要删除的信息！");
                return result;
            }
            // The IDs are looked up first; if none of them exist, code 4001 is returned and
            // nothing is deleted.
            IList<UrlSubmitConfig> templist = GetAllList(0, g => idlist.Contains(g.ID));
            if (templist == null || templist.Count == 0)
            {
                result.Set(false, 4001, "操作成功！");
                return result;
            }
            // The delete receives the caller's full ID list, not only the IDs that were found.
            bool istrue = DAL.UrlSubmitConfigServices.DeleteList(idlist);
            if (!istrue)
            {
                result.Set(false, 4005, "操作失败！");
                return result;
            }
            //清除缓存
            foreach (var model in templist)
            {
                // The cache is cleared once per found record; each pass clears the same prefix.
                RemoveCache();
            }
            result.Set(true, 4004, "操作成功！", istrue);
            return result;
        }

        /// <summary>
        /// 根据ID获取信息
        /// </summary>
        /// <param name="ID">信息编辑model对象ID</param>
        /// <returns></returns>
        public static UrlSubmitConfig GetModelbyId(long ID)
        {
            return DAL.UrlSubmitConfigServices.GetModelbyId(ID);
        }

        /// <summary>
        /// 根据搜索引擎获取信息
        /// </summary>
        /// <param name="mode">搜索引擎</param>
        /// <returns></returns>
        public static UrlSubmitConfig GetModelbyMode(string mode)
        {
            // Takes at most one record matching the engine, ordered by ID ascending, so with
            // duplicates the lowest ID is returned.
            IList<UrlSubmitConfig> list = GetAllList(1, m => m.ConfigMode == mode, m => m.ID);
            if (list != null && list.Count > 0)
            {
                return list.First();
            }
            return null;
        }

        /// <summary>
        /// 分页查询信息列表
        /// </summary>
        /// <param name="pageSize">页面大小</param>
        /// <param name="pageIndex">当前页码</param>
        /// <param name="doCount">总记录数</param>
        /// <param name="linqWhere">linq查询条件表达式</param>
        /// <param name="linqOrder">linqOrder排序</param>
        /// <param name="isDesc">是否降序 默认false</param>
        /// <returns></returns>
        public static IList<UrlSubmitConfig> GetAllList(int pageSize, int pageIndex, out long doCount, System.Linq.Expressions.Expression<Func<UrlSubmitConfig, Object>> linqOrder = null, bool isDesc = false, System.Linq.Expressions.Expression<Func<UrlSubmitConfig, bool>> linqWhere = null)
        {
            // This and the following GetAllList and GetCount methods pass their arguments
            // unchanged to MySystemDataServiceBase<UrlSubmitConfig>.
            return Lanravia.MySystemData.MySystemDataServiceBase<UrlSubmitConfig>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }

        /// <summary>
        /// 分页查询信息列表
        /// </summary>
        /// <param name="pageSize">页面大小</param>
        /// <param name="pageIndex">当前页码</param>
        /// <param name="doCount">总记录数</param>
        /// <param name="linqWhere">linq查询条件表达式</param>
        /// <param name="linqOrder">linqOrder排序</param>
        /// <returns></returns>
        public static IList<UrlSubmitConfig> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<System.Linq.Expressions.Expression<Func<UrlSubmitConfig, Object>>, bool> linqOrder, System.Linq.Expressions.Expression<Func<UrlSubmitConfig, bool>> linqWhere = null)
        {
            return Lanravia.MySystemData.MySystemDataServiceBase<UrlSubmitConfig>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }

        /// <summary>
        /// 获取指定数量
        /// </summary>
        /// <param name="count">只取前多少个 如果不填 使用数据库条件sql限制</param>
        /// <param name="linqOrder">linqOrder排序</param>
        /// <param name="isDesc">升序还是降序</param>
        /// <param name="linqWhere">linq查询条件表达式</param>
        /// <returns></returns>
        public static IList<UrlSubmitConfig> GetAllList(int count = 0, System.Linq.Expressions.Expression<Func<UrlSubmitConfig, bool>> linqWhere = null, System.Linq.Expressions.Expression<Func<UrlSubmitConfig, Object>> linqOrder = null, bool isDesc = false)
        {
            return Lanravia.MySystemData.MySystemDataServiceBase<UrlSubmitConfig>.GetAllList(count, linqWhere, linqOrder, isDesc);
        }

        /// <summary>
        /// 获取指定数量
        /// </summary>
        /// <param name="linqWhere"></param>
        /// <param name="linqOrder">linqOrder排序methodName</param>
        /// <param name="count">只取前多少个 如果不填 使用数据库条件sql限制</param>
        /// <returns></returns>
        public static IList<UrlSubmitConfig> GetAllList(int count, System.Linq.Expressions.Expression<Func<UrlSubmitConfig, bool>> linqWhere, Dictionary<System.Linq.Expressions.Expression<Func<UrlSubmitConfig, Object>>, bool> linqOrder)
        {
            return Lanravia.MySystemData.MySystemDataServiceBase<UrlSubmitConfig>.GetAllList(count, linqWhere, linqOrder);
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static long GetCount(System.Linq.Expressions.Expression<Func<UrlSubmitConfig, bool>> linqWhere = null)
        {
            return Lanravia.MySystemData.MySystemDataServiceBase<UrlSubmitConfig>.GetCount(linqWhere);
        }

        /// <summary>
        /// 获取表单
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public static UIContextBase.FormValidator GetPushFormValidator(String groupName = "1")
        {
            // Links has no input validator here; Push checks it itself.
            return UIContextBase.SimpleFormValidator("搜索收录推送管理", "UrlSubmitConfigManager_GetPushEmailUpdate")
                .SetGroup(groupName)
                .AddFormValidatorItem(op => op.Creat("推送操作", "Action", Enum.DoNetControl.RadioList).SetDefaultValue(false.ToString()).SetParam(GetPushActions()).SetOnShow("请选择推送操作", "请选择推送操作", "请选择推送操作", null).SetInputValidator(new InputValidator(Enum.FormValidType.Size, "1", int.MaxValue.ToString(), "请选择推送操作", true, true)))
                .AddFormValidatorItem(op => op.Creat("推送链接", "Links", Enum.DoNetControl.TextArea).SetDefaultValue("").SetOnShow("要推送的链接，每行一条", "请输入要推送的链接", "请输入要推送的链接", null))
                ;
        }

        /// <summary>
        /// 获取推送操作选项
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetPushActions()
        {
            // Only the "False" key, the push action, is offered, so a form submission sets Action
            // to false.
            return new Dictionary<string, string>()
            {
                {false.ToString(), "推送" },
            };
        }

        /// <summary>
        /// 推送
        /// </summary>
        /// <returns></returns>
        public static ResultModel Push(UrlSubmitPush model)
        {
            ResultModel result = new ResultModel(Command);
            // Codes 5000 to 5005 mark each failing step: null model, no action, no links, missing
            // or disabled record, no engine implementation, and a link outside the domain.
            if (model == null)
            {
                result.Set(false, 5000, "获取信息失败！");
                return result;
            }
            if (model.Action == null)
            {
                result.Set(false, 5001, "请选择推送的操作！");
                return result;
            }
            if (string.IsNullOrWhiteSpace(model.Links))
            {
                result.Set(false, 5002, "请输入要推送的链接！");
                return result;
            }
            result = GetPushFormValidator("1").Check(model);
            if (!result.success) return result;
            result.Set(Command);
            var temp = GetModelbyId(model.ID);
            if (temp == null || temp.Status == false)
            {
                result.Set(false, 5003, "该搜索引擎未配置参数或未被启用!");
                return result;
            }
            try
            {
                // ConfigMode holds a full type name from GetSearchEngines; it is turned back into
                // a type and instantiated.
                var os = AssemblyHelper.CreateInstance<IUrlSubmit>(AssemblyHelper.GetAssemblyType(temp.ConfigMode));
                if (os == null)
                {
                    result.Set(false, 5004, "未找到该搜索引擎推送方法！");
                    return result;
                }
                // Splitting on newline and trimming drops the carriage return of CRLF input and
                // any blank lines; for "a\r\n\r\nb" this yields the two entries a and b.
                var ls = model.Links.Split('\n').Select(x=>x.Trim()).Where(x => !string.IsNullOrWhiteSpace(x))?.ToList();
                if (ls == null || ls.Count == 0)
                {
                    result.Set(false, 5002, "请输入要推送的链接！");
                    return result;
                }
                // Links are compared in lower case against the record's SiteDomain prefix; a
                // single link outside it rejects the whole batch.
                var ift = ls.Count(x => !x.ToLower().StartsWith(temp.SiteDomain.ToLower()));
                if (ift > 0)
                {
                    result.Set(false, 5005, "要推送的链接不是该域名下的链接！");
                    return result;
                }
                // True calls DeleteUrl, false calls PushUrl; the engine's result is returned as
                // is.
                if (model.Action == true)//删除
                {
                    result = os.DeleteUrl(ls, temp.SiteDomain, temp.Token);
                }
                else
                {
                    result = os.PushUrl(ls, temp.SiteDomain, temp.Token);
                }
            }
            catch
            {
                // Any exception inside the try, from the type lookup or from PushUrl or DeleteUrl,
                // ends up as the same 5004 message.
                result.Set(false, 5004, "未找到该搜索引擎推送方法！");
                return result;
            }
            return result;
        }

        /// <summary>
        /// 推送
        /// </summary>
        /// <param name="action"></param>
        /// <param name="links"></param>
        /// <returns></returns>
        public static ResultModel Push(bool action, List<string> links)
        {
            ResultModel result = new ResultModel(Command);
            // An empty list fails with 6000; blank entries inside a non-empty list are not
            // filtered here.
            if (links == null || links.Count == 0)
            {
                result.Set(false, 6000, "请输入要推送的链接！");
                return result;
            }

            var temp = GetAllList(0, m => m.Status == true);
            if (temp == null || temp.Count == 0)
            {
                result.Set(false, 6001, "未找到已配置参数且启用的搜索引擎配置!");
                return result;
            }
            var isTrue = true;
            var showMsg = "";
            var tongbu = new List<string>();
            // The site's own root URL, lower-cased, is the second accepted prefix; links under it
            // are rewritten onto each record's domain.
            string rootUrl = Common.GetRootUrl().ToLower();
            // Every enabled record is processed in turn; a failing engine marks the overall result
            // false but does not stop the others.
            foreach (var item in temp)
            {
                try
                {
                    var os = AssemblyHelper.CreateInstance<IUrlSubmit>(AssemblyHelper.GetAssemblyType(item.ConfigMode));
                    if (os == null)
                    {
                        isTrue = false;
                        showMsg += "未找到该搜索引擎[" + item.ConfigMode + "]推送方法!<br />";
                        continue;
                    }
                    var domainUrl = item.SiteDomain.ToLower();
                    // Each link must start with the record's domain or with the root URL, ignoring
                    // case; otherwise this record is skipped with a message and the next one is
                    // tried.
                    var ift = links.Count(x => !x.ToLower().StartsWith(domainUrl) && !x.ToLower().StartsWith(rootUrl));
                    if (ift > 0)
                    {
                        isTrue = false;
                        showMsg += "要推送的链接不是配置域名下的链接！<br />";
                        continue;
                    }
                    // Links already under the domain are kept; a link equal to the root becomes
                    // SiteDomain; any other keeps its text after the root's length. With a
                    // 17-character root, root plus "news/1" becomes SiteDomain plus "news/1", with
                    // the path's case preserved.
                    var ls = links.Select(x => !x.ToLower().StartsWith(domainUrl) ? (x.ToLower() == rootUrl ? item.SiteDomain : (item.SiteDomain + x.Substring(rootUrl.Length))) : x)?.ToList();
                    // Rewritten links from all records are gathered even if that engine's call
                    // fails afterwards.
                    tongbu.AddRange(ls);
                    if (action == true)//删除
                    {
                        var temp2 = os.DeleteUrl(ls, item.SiteDomain, item.Token);
                        showMsg += os.ModeName + "处理结果:" + temp2.showMessage + "<br />";
                        if (!temp2.success)
                        {
                            isTrue = false;
                        }
                    }
                    else
                    {
                        var temp2 = os.PushUrl(ls, item.SiteDomain, item.Token);
                        showMsg += os.ModeName + "处理结果:" + temp2.showMessage + "<br />";
                        if (!temp2.success)
                        {
                            isTrue = false;
                        }
                    }
                }
                catch
                {
                    // Exceptions are reported under the resolving message, even when thrown by the
                    // engine call.
                    isTrue = false;
                    showMsg += "未找到该搜索引擎[" + item.ConfigMode + "]推送方法!<br />";
                    continue;
                }
            }
            // Code is 0 whatever the outcome; success is true only if every record passed, the
            // message joins each engine's text with <br />, and the data holds the distinct
            // gathered links.
            result.Set(isTrue, 0, showMsg, tongbu.Distinct());
            return result;
        }
    }
    /// <summary>
    /// 手动推送链接
    /// </summary>
    [Serializable]
    public class UrlSubmitPush : IModels
    {
        /// <summary>
        /// 操作ID
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// 推送或删除
        /// </summary>
        public bool? Action { get; set; }

        /// <summary>
        /// 要推送的链接，每行一条
        /// </summary>
        public string Links { get; set; } = string.Empty;
    }
}
