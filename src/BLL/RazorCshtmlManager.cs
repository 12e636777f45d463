/*
 * Stores Razor .cshtml templates per website directory and keeps each one mirrored as a file under
 * ~/Views/. Insert, Update and the delete methods first validate the input and check that the
 * record belongs to the given web directory, then write to the database through DAL. Only after a
 * successful database write do they clear the cached dictionaries and write or delete the matching
 * file. File errors are caught and ignored, so the database result stands even if the file step
 * fails. GetGrid and GetFormValidator build the admin list and form, and the read methods build
 * lazily cached dictionaries from the full list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Lanravia;
using Lanravia.Enum;
using Lanravia.MySystemData;
using System.Collections;
using System.Linq.Expressions;
using Lanravia.Models;

namespace Lanravia.BLL
{
    public class RazorCshtmlManager
    {
        /// <summary>
        /// Shared prefix for the grid and validator names, the permission keys checked in GetGrid
        /// (RazorCshtmlEdit, RazorCshtmlAdd, RazorCshtmlDelete), the button URLs, every cache key
        /// and each ResultModel.
        /// </summary>
        private static string Command = "RazorCshtml";

        #region 表格
        /// <summary>
        /// 生成表格
        /// </summary>
        /// <returns></returns>
        public static UIContextBase.FlexiGrid GetGrid()
        {
            // Loaded once per grid build and captured by the WebInfoId column lambda, which turns
            // each row's numeric id into the directory name.
            Dictionary<string, string> weblist = WebInfoManager.GetWebInfoList();
            // Paging is off, so the grid lists every row the data source returns.
            UIContextBase.FlexiGrid grid = UIContextBase.SimpleGrid(Command + "List")
                .SetUsePager(false)
                .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<RazorCshtml>(m =>
                {
                    return m.ID;
                }), false, "left", 50))
                .AddGridColumn(new GridColumn("网站目录", "WebInfoId", GridServiceFun.Creat<RazorCshtml>(m =>
                {
                    return weblist.GetStringValue(m.WebInfoId.ToString() ?? "");
                }), false, "left", 200))
                .AddGridColumn(new GridColumn("模板名称", "Title", GridServiceFun.Creat<RazorCshtml>(m =>
                {
                    return m.Title;
                }), false, "left", 200))
                .AddGridColumn(new GridColumn("文件名", "Name", GridServiceFun.Creat<RazorCshtml>(m =>
                {
                    return m.Name;
                }), false, "left", 200))
                .AddGridColumn(new GridColumn("类型", "isPageHtml", GridServiceFun.Creat<RazorCshtml>(m =>
                {
                    // The bool column is shown as one of the two labels that GetIsPageHtml also
                    // offers in the form.
                    return m.isPageHtml ? "页面模板" : "分部模板";
                }), false, "center", 80, false, false, ""))
                ;

            // Row and toolbar buttons are added only for a signed-in admin with the matching menu
            // permission; otherwise the grid keeps only its columns and the title search.
            var principal = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (principal != null && principal.UserModel != null)
            {
                //修改
                if (AdminHelper.CheckMenus(principal.UserModel, Command + "Edit").success)
                {
                    // Each row gets an edit link built from the template RazorCshtmlEdit?id={id},
                    // with the row's ID supplied by the lambda.
                    grid.AddGridColumnButton(new GridColumnButton("Manager", Enum.GridColumnButtonType.OpenUrl, "修改", "Edit_ID", GridServiceFun.Creat<RazorCshtml>(m => m.ID), "edit", Command + "Edit?id={id}", "", false, "center", 60));
                }
                //添加
                if (AdminHelper.CheckMenus(principal.UserModel, Command + "Add").success)
                {
                    grid.AddGridButton(new GridButton("Manager", Enum.GridButtonType.OpenUrl, "Add", "添加", Command + "Add", "add", " "));
                }
                //删除
                if (AdminHelper.CheckMenus(principal.UserModel, Command + "Delete").success)
                {
                    // The delete button is registered with the Multiple type, unlike the
                    // single-target OpenUrl add button.
                    grid.AddGridButton(new GridButton("ApiManager", Enum.GridButtonType.Multiple, "Delete", "删除", Command + "Delete", "delete", " "));
                }
            }

            // Adds a text search box bound to the "title" key.
            grid.AddGridSearch(new GridSearch(DoNetControl.TextBox, false, "title", "模板名称", ""));
            return grid;
        }
        #endregion
        #region 验证器
        /// <summary>
        /// 生成验证器
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="isInsert"></param>
        /// <returns></returns>
        public static UIContextBase.FormValidator GetFormValidator(string groupName, bool isInsert)
        {
            // The same validator serves three purposes: it renders the form, Insert and Update
            // call its Check on the server, and Update uses its item array to choose which fields
            // UI.SetChangeValue copies. Adding or removing an item here therefore changes what an
            // update writes.
            UIContextBase.FormValidator validator = UIContextBase.SimpleFormValidator("基本信息", Command + "GetFormValidator").SetGroup(groupName);
            // The web directory select appears only when editing, and there it is disabled and
            // read-only; on insert, the directory comes from the webId argument instead.
            if (!isInsert)
            {
                validator.AddFormValidatorItem(new Action<UIContextBase.FormValidatorItem>(op =>
                {
                    op.Creat("网站目录", "WebInfoId", DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(GetRazorWebInfoList()).SetDisable(true).SetReadOnly(true).SetOnShow("请选择网站目录", "请选择网站目录", "请选择网站目录").SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString() ?? "", "请选择网站目录"));
                }));
            }
            validator.AddFormValidatorItem(new Action<UIContextBase.FormValidatorItem>(op =>
            {
                op.Creat("模板名称", "Title", DoNetControl.TextBox).SetDefaultValue("").SetOnShow("请输入模板名称", "请输入模板名称", "请输入模板名称").SetInputValidator(new InputValidator(FormValidType.Size, "1", "30", "模板名称请输入30字符以内"));
            }))
            .AddFormValidatorItem(new Action<UIContextBase.FormValidatorItem>(op =>
                {
                    // The hint says the file name cannot change after submit, yet Update does
                    // accept a new Name, and ChangeRazorCshtml then deletes the old file before
                    // writing the new one.
                    op.Creat("模板文件名", "Name", isInsert ? DoNetControl.TextBox : DoNetControl.TextBox).SetDefaultValue("").SetOnShow("模板文件名是指保存的文件名称,提交后不可修改，建议仅输入英文和数字", "请输入模板文件名", "请输入模板文件名").SetInputValidator(new InputValidator(FormValidType.Size, "1", "50", "模板文件名请输入50字符以内"));
                }))
            .AddFormValidatorItem(new Action<UIContextBase.FormValidatorItem>(op =>
            {
                op.Creat("排序时间", "sortTime", DoNetControl.DateTimeBox).SetDefaultValue("").SetOnShow("排序时间用于前台展示并对多篇信息进行排序，时间靠后者先显示", "请输入排序时间", "请输入排序时间").SetInputValidator(new InputValidator(FormValidType.Size, "1", "100", "请输入排序时间"));
            }))
            .AddFormValidatorItem(new Action<UIContextBase.FormValidatorItem>(op =>
            {
                // The minimum length is 0, so an empty template body passes validation and
                // produces an empty .cshtml file.
                op.Creat("模板代码", "Html", DoNetControl.TextAreaCodeMirror).SetDefaultValue("").SetOnShow("模板代码用于网站展示", "请输入模板代码", "").SetInputValidator(new InputValidator(FormValidType.Size, "0", long.MaxValue.ToString() ?? "", "模板代码请输入" + long.MaxValue.ToString() + "字符以内"));
            }))
            .AddFormValidatorItem(new Action<UIContextBase.FormValidatorItem>(op =>
            {
                // The select's options come from GetIsPageHtml, so the posted value is one of that
                // method's keys.
                op.Creat("模板类型", "isPageHtml", DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(GetIsPageHtml()).SetOnShow("请选择模板类型", "请选择模板类型", "请选择模板类型").SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString() ?? "", "请选择模板类型"));
            }))
            ;
            return validator;
        }
        /// <summary>
        /// 获取是否页面模板
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetIsPageHtml()
        {
            // The keys come from bool.ToString(), which gives "False" and "True".
            var ls = new Dictionary<string,string>();
            ls[false.ToString()] = "分部模板";
            ls[true.ToString()] = "页面模板";
            return ls;
        }
        /// <summary>
        /// 获取网站目录列表
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetRazorWebInfoList()
        {
            Dictionary<string, string> ls = new Dictionary<string, string>();
            // Every web directory is loaded in ascending ID order, passing 0 as the count as the
            // other full-list calls in this class do.
            IList<WebInfo> modelList = WebInfoManager.GetAllList(0, null, m => m.ID, false);
            if (modelList != null && modelList.Count > 0)
            {
                foreach (var li in modelList)
                {
                    ls.Add(li.ID.ToString() ?? "", li.Name);
                }
            }
            return ls;
        }
        #endregion

        #region 初始化与缓存
        /// <summary>
        /// 清除缓存
        /// </summary>
        public static void RemoveCache()
        {
            // The prefix removal also reaches keys such as _GetAllDictionaryTo_ and the per-web
            // _GetRazorPageList_{webId} entries.
            CacheHelper.Remove(Command + "_ls_");
            CacheHelper.Remove(Command + "_sl_");
            CacheHelper.RemoveStart(Command + "_");
        }
        /// <summary>
        /// 修改razor
        /// </summary>
        /// <param name="copyRazorCshtmlId"></param>
        /// <param name="model"></param>
        public static void ChangeRazorCshtml(long copyRazorCshtmlId, RazorCshtml model, string oldPath = null)
        {
            // Builds ~/Views/ + (WebPath, or "default/" when it is blank) + "/" when missing +
            // Name + ".cshtml" when missing. Example: WebPath "site1" and Name "index" give
            // ~/Views/site1/index.cshtml. If the web directory is not found, the file still goes
            // to ~/Views/index.cshtml. The first argument is used only as the web id when deleting
            // the old file; callers pass WebInfoId.
            if (model != null)
            {
                //如果修改路径需要先删除文件
                if (!string.IsNullOrWhiteSpace(oldPath) && model.Name != oldPath)
                {
                    // On a rename, the old file is removed before the new one is written.
                    // DeleteRazorCshtml also clears the whole cache.
                    DeleteRazorCshtml(copyRazorCshtmlId, oldPath);
                }
                string path = "~/Views/";
                var webInfo = WebInfoManager.GetModelbyCacheId(model.WebInfoId);
                if (webInfo != null)
                {
                    if (string.IsNullOrWhiteSpace(webInfo.WebPath))
                    {
                        path += "default/";
                    }
                    else
                    {
                        path += webInfo.WebPath;
                    }
                }
                if (!path.EndsWith("/"))
                {
                    path += "/";
                }
                string name = model.Name;
                // The check is case-insensitive, so "Home.CSHTML" keeps its name and is not given
                // a second extension.
                if (!name.ToLower().EndsWith(".cshtml"))
                {
                    name += ".cshtml";
                }
                try
                {
                    // Writes the template body as UTF-8. Any exception is swallowed, so a failed
                    // write leaves a database row with no file and the caller is not told.
                    FileHelper.CreateFile(path + name, model.Html, Encoding.UTF8, true);
                }
                catch { }
            }
        }
        /// <summary>
        /// 删除razor
        /// </summary>
        /// <param name="webId"></param>
        /// <param name="name"></param>
        public static void DeleteRazorCshtml(long webId, string name)
        {
            //删除文件
            CacheHelper.RemoveAll();
            // The whole cache has already been cleared at this point, even for an empty name.
            // Unlike ChangeRazorCshtml, no file is touched when the web directory is missing, so a
            // file written to the ~/Views/ root fallback is never removed here.
            if (!string.IsNullOrEmpty(name))
            {
                var webInfo = WebInfoManager.GetModelbyCacheId(webId);
                if (webInfo != null)
                {
                    string path = "~/Views/";
                    if (string.IsNullOrWhiteSpace(webInfo.WebPath))
                    {
                        path += "default/";
                    }
                    else
                    {
                        path += webInfo.WebPath;
                    }
                    if (!path.EndsWith("/"))
                    {
                        path += "/";
                    }
                    if (!name.ToLower().EndsWith(".cshtml"))
                    {
                        name += ".cshtml";
                    }
                    try
                    {
                        FileHelper.DeleteFile(path + name);
                    }
                    catch { }
                }
            }
        }
        #endregion

        #region 处理
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static ResultModel Insert(RazorCshtml model, long webId)
        {
            // Steps run in order: null check, web directory exists, form validation, forbidden
            // characters, title and name uniqueness, timestamps, database insert, then cache clear
            // and file write. Each failed step returns early with its own code.
            ResultModel resultModel = new ResultModel(Command);
            if (model == null)
            {
                resultModel.Set(false, (int)ErrorType.HandleError, "获取信息失败！");
                return resultModel;
            }

            var webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (webInfo == null)
            {
                resultModel.Set(false, 100000, "未找到该网站目录！");
                return resultModel;
            }
            model.WebInfoId = webId;
            // The validator's result replaces resultModel; on success it is reset to Command
            // before the later checks reuse it. The insert form has no WebInfoId item, so the
            // value set just above is not validated.
            resultModel = GetFormValidator("1", true).Check(model, false);
            if (!resultModel.success)
            {
                return resultModel;
            }
            resultModel.Set(Command);
            // Rejects path separators, a drive colon, quotes and other characters, so Name stays a
            // single file name inside the directory folder built by ChangeRazorCshtml.
            if (model.Name.IndexOf("/") > -1
                || model.Name.IndexOf("\\") > -1
                || model.Name.IndexOf(":") > -1
                || model.Name.IndexOf("'") > -1
                || model.Name.IndexOf("\"") > -1
                || model.Name.IndexOf("?") > -1
                || model.Name.IndexOf("|") > -1
                || model.Name.IndexOf("<") > -1
                || model.Name.IndexOf(">") > -1)
            {
                return resultModel.Set(false, 1004, "文件名称不能包含字符/\\:'\"?|<>！");
            }
            // Uniqueness is checked only within one web directory; the same title or file name may
            // exist under another directory.
            if (GetModelbyTitle(webId, model.Title) != null)
            {
                return resultModel.Set(false, 1001, "该模板名称已存在！");
            }
            if (GetModelbyName(webId, model.Name) != null)
            {
                return resultModel.Set(false, 1001, "该文件名称已存在！");
            }
            model.addTime = TimeHelper.Now;
            model.addIP = IPUrlHelper.GetIP();
            model.lastTime = TimeHelper.Now;
            model.lastIP = IPUrlHelper.GetIP();
            // The DAL returns the new ID; any value of 0 or less is treated as a failed insert,
            // and no file is written.
            model.ID = DAL.RazorCshtmlServices.Insert(model);
            if (model.ID > 0)
            {
                RemoveCache();
                // No oldPath is passed, so nothing is deleted; an existing file with the same path
                // is replaced.
                ChangeRazorCshtml(model.WebInfoId, model);
                resultModel.Set(true, (int)ErrorType.IsSuccess, "操作成功！", model);
                return resultModel;
            }
            else
            {
                resultModel.Set(false, (int)ErrorType.SystemError, "操作失败！");
                return resultModel;
            }
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static ResultModel Update(RazorCshtml model, long webId)
        {
            ResultModel resultModel = new ResultModel(Command);
            if (model == null)
            {
                resultModel.Set(false, 2000, "获取信息失败！");
                return resultModel;
            }
            var webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (webInfo == null)
            {
                resultModel.Set(false, 100000, "未找到该网站目录！");
                return resultModel;
            }
            // This is the edit-form validator, so WebInfoId must be present in the posted model
            // with a length of at least 1.
            resultModel = GetFormValidator("1", false).Check(model, false);
            if (!resultModel.success)
            {
                return resultModel;
            }
            resultModel.Set(Command);
            if (model.Name.IndexOf("/") > -1
                || model.Name.IndexOf("\\") > -1
                || model.Name.IndexOf(":") > -1
                || model.Name.IndexOf("'") > -1
                || model.Name.IndexOf("\"") > -1
                || model.Name.IndexOf("?") > -1
                || model.Name.IndexOf("|") > -1
                || model.Name.IndexOf("<") > -1
                || model.Name.IndexOf(">") > -1)
            {
                return resultModel.Set(false, 2005, "文件名称不能包含字符/\\:'\"?|<>！");
            }
            var re = GetModelbyTitle(webId, model.Title);
            // A match with the same ID is the record being edited, so keeping the current title is
            // allowed.
            if (re != null && re.ID != model.ID)
            {
                return resultModel.Set(false, 2001, "该模板名称已存在！");
            }
            re = GetModelbyName(webId, model.Name);
            if (re != null && re.ID != model.ID)
            {
                return resultModel.Set(false, 2001, "该文件名称已存在！");
            }
            // The stored record must exist and belong to webId. This check runs after the
            // uniqueness checks, so a wrong id can still return code 2001 first.
            re = GetModelbyId(model.ID);
            if (re == null || re.WebInfoId != webId)
            {
                return resultModel.Set(false, 2002, "未找到该信息！");
            }
            // The name is captured before SetChangeValue overwrites re.Name, so the file under the
            // previous name can be deleted after a rename.
            var oldPath = re.Name;
            // Copies the validator's fields from the posted model onto the stored record, and the
            // stored record is what gets saved. Fields outside the validator, such as addTime,
            // keep their stored values.
            UI.SetChangeValue(re, model, GetFormValidator("1", false).GetFormValidatorItemArray(), null, true);
            re.lastTime = TimeHelper.Now;
            re.lastIP = IPUrlHelper.GetIP();
            //修改
            if (DAL.RazorCshtmlServices.Update(re))
            {
                RemoveCache();
                // When Name is unchanged, no delete happens and the same file is overwritten with
                // the new Html.
                ChangeRazorCshtml(re.WebInfoId, re, oldPath);
                return resultModel.Set(true, 2003, "操作成功！", re);
            }
            else
            {
                return resultModel.Set(false, 2004, "操作失败！");
            }
        }
        /// <summary>
        /// 根据自增id删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ResultModel DeletebyId(long webId,long id)
        {
            ResultModel resultModel = new ResultModel(Command);
            var re = GetModelbyId(id);
            // An id that no longer exists is reported as success with code 3000, so deleting twice
            // does not fail.
            if (re == null)
            {
                resultModel.Set(true, 3000, "操作成功！", 0);
                return resultModel;
            }
            // A record from another web directory is reported as not found rather than deleted.
            if (re.WebInfoId != webId)
            {
                resultModel.Set(false, 3001, "未找到该消息！", 0);
                return resultModel;
            }

            // The database row is removed first. The cache clear and file delete happen only if
            // that succeeds.
            if (DAL.RazorCshtmlServices.DeletebyId(id))
            {
                RemoveCache();
                //删除对应文件
                DeleteRazorCshtml(re.WebInfoId, re.Name);
                resultModel.Set(true, 3002, "操作成功！");
                return resultModel;
            }
            else
            {
                resultModel.Set(false, 3003, "操作失败！");
                return resultModel;
            }
        }
        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="idlist"></param>
        /// <returns></returns>
        public static ResultModel DeleteList(long webId, IList<long> idlist)
        {
            ResultModel resultModel = new ResultModel(Command);
            if (idlist == null || idlist.Count == 0)
            {
                return resultModel.Set(false, 4000, "请选择要删除的信息！");
            }
            //获取要删除的信息
            var ls = GetAllList(0, li => li.WebInfoId == webId && idlist.Contains(li.ID));
            if (ls == null || ls.Count == 0)
            {
                return resultModel.Set(false, 4000, "请选择要删除的信息！");
            }
            // Only the filtered IDs reach the DAL, not the raw idlist.
            if (DAL.RazorCshtmlServices.DeleteList(ls.Select(li => li.ID).ToList()))
            {
                RemoveCache();
                //删除对应文件
                foreach (var li in ls)
                {
                    // Each call also runs CacheHelper.RemoveAll, so the entire cache is cleared
                    // once per deleted file.
                    DeleteRazorCshtml(li.WebInfoId, li.Name);
                }
                resultModel.Set(true, 4004, "操作成功！");
                return resultModel;
            }
            else
            {
                resultModel.Set(false, 4005, "操作失败！");
                return resultModel;
            }
        }
        #endregion

        #region 获取

        /// <summary>
        /// 根据自增id获取信息
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static RazorCshtml GetModelbyId(long ID)
        {
            return DAL.RazorCshtmlServices.GetModelbyId(ID);
        }

        /// <summary>
        ///  根据模板名称获取信息
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public static RazorCshtml GetModelbyTitle(long webId, string title)
        {
            // Fetches at most one row, ordered by ascending ID, so if duplicates exist the
            // lowest-ID match is returned. The comparison is exact equality on Title.
            var re = GetAllList(1, model => model.WebInfoId == webId && model.Title == title, model => model.ID);
            if (re != null && re.Count > 0)
            {
                return re[0];
            }
            return null;
        }
        /// <summary>
        ///  根据文件名称获取信息
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static RazorCshtml GetModelbyName(long webId, string path)
        {
            // Same lookup as GetModelbyTitle, matching Name exactly. Insert and Update use it to
            // keep file names unique per directory.
            var re = GetAllList(1, li => li.WebInfoId == webId && li.Name == path, model => model.ID);
            if (re != null && re.Count > 0)
            {
                return re[0];
            }
            return null;
        }

        #region AllList

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="doCount"></param>
        /// <param name="linqOrder"></param>
        /// <param name="isDesc"></param>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static IList<RazorCshtml> GetAllList(int pageSize, int pageIndex, out long doCount, System.Linq.Expressions.Expression<Func<RazorCshtml, object>> linqOrder = null, bool isDesc = false, System.Linq.Expressions.Expression<Func<RazorCshtml, bool>> linqWhere = null)
        {
            // Thin wrapper for paged reads; doCount receives the total match count from the base
            // service.
            return MySystemDataServiceBase<RazorCshtml>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="doCount"></param>
        /// <param name="linqOrder"></param>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static IList<RazorCshtml> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<System.Linq.Expressions.Expression<Func<RazorCshtml, object>>, bool> linqOrder, System.Linq.Expressions.Expression<Func<RazorCshtml, bool>> linqWhere = null)
        {
            // Same paged read, but with several order keys, each mapped to its own descending
            // flag.
            return MySystemDataServiceBase<RazorCshtml>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }
        /// <summary>
        /// 获取数据列表
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public static IList<RazorCshtml> GetAllList(int count = 0, System.Linq.Expressions.Expression<Func<RazorCshtml, bool>> linqWhere = null, System.Linq.Expressions.Expression<Func<RazorCshtml, object>> linqOrder = null, bool isDesc = false)
        {
            // Reads without paging. GetModelbyTitle and GetModelbyName pass 1 as the count, and
            // the dictionary builders pass 0.
            return MySystemDataServiceBase<RazorCshtml>.GetAllList(count, linqWhere, linqOrder, isDesc);
        }
        /// <summary>
        /// 获取数据列表
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public static IList<RazorCshtml> GetAllList(int count, System.Linq.Expressions.Expression<Func<RazorCshtml, bool>> linqWhere, Dictionary<System.Linq.Expressions.Expression<Func<RazorCshtml, object>>, bool> linqOrder)
        {
            return MySystemDataServiceBase<RazorCshtml>.GetAllList(count, linqWhere, linqOrder);
        }
        /// <summary>
        /// 获取数据数量
        /// </summary>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static long GetCount(System.Linq.Expressions.Expression<Func<RazorCshtml, bool>> linqWhere = null)
        {
            return MySystemDataServiceBase<RazorCshtml>.GetCount(linqWhere);
        }
        /// <summary>
        /// 获取字典
        /// </summary>
        /// <returns></returns>
        public static Dictionary<long, RazorCshtml> GetAllDictionaryTo()
        {
            // When the data source returns null, the empty dictionary is returned without being
            // cached, so the next call queries again.
            var ls = (Dictionary<long, RazorCshtml>)CacheHelper.Get(Command + "_GetAllDictionaryTo_");
            if (ls == null)
            {
                // All directories are loaded together, ordered by sortTime with the newest first.
                // The dictionary itself is keyed by ID.
                var list = RazorCshtmlManager.GetAllList(0, null, m => m.sortTime, true);
                ls = new Dictionary<long, RazorCshtml>();
                if (list != null)
                {
                    foreach (var li in list)
                    {
                        ls.Add(li.ID, li);
                    }
                    CacheHelper.Set(Command + "_GetAllDictionaryTo_", ls);
                }
            }
            return ls;
        }
        /// <summary>
        /// 获取字典
        /// </summary>
        /// <returns></returns>
        public static Dictionary<long, string> GetDictionaryTo()
        {
            var ls = (Dictionary<long, string>)CacheHelper.Get(Command + "_ls_");
            if (ls == null)
            {
                var list = RazorCshtmlManager.GetAllList(0, null, m => m.sortTime, true);
                ls = new Dictionary<long, string>();
                if (list != null)
                {
                    foreach (var li in list)
                    {
                        // Maps each ID to its title; the same _ls_ key is removed by name in
                        // RemoveCache.
                        ls.Add(li.ID, li.Title);
                    }
                    CacheHelper.Set(Command + "_ls_", ls);
                }
            }
            return ls;
        }

        /// <summary>
        /// 获取字典
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, long> GetDictionary()
        {
            var ls = (Dictionary<string, long>)CacheHelper.Get(Command + "_sl_");
            if (ls == null)
            {
                var list = RazorCshtmlManager.GetAllList(0, null, m => m.sortTime, true);
                ls = new Dictionary<string, long>();
                if (list != null)
                {
                    foreach (var li in list)
                    {
                        // Titles are unique only within one directory, so the same title can
                        // appear twice across directories. With the newest-first sortTime order,
                        // the first one kept wins: for two "Home" rows with sortTimes in 2020 and
                        // 2021, the 2021 row's ID is stored.
                        if (!ls.ContainsKey(li.Title))
                        {
                            ls.Add(li.Title, li.ID);
                        }
                    }
                    CacheHelper.Set(Command + "_sl_", ls);
                }
            }
            return ls;
        }
        /// <summary>
        /// 获取页面列表
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetRazorPageList(long webId)
        {
            // Cached separately per web directory, with webId appended to the key.
            var ls = (Dictionary<string, string>)CacheHelper.Get(Command + "_GetRazorPageList_" + webId.ToString());
            if (ls == null)
            {
                // Only page templates (isPageHtml true) of this directory are listed, newest
                // sortTime first.
                var list = RazorCshtmlManager.GetAllList(0, m => m.isPageHtml && m.WebInfoId==webId, m => m.sortTime,true);
                ls = new Dictionary<string, string>();
                if (list != null)
                {
                    foreach (var li in list)
                    {
                        // The key is the ID as a string. Indexer assignment overwrites an existing
                        // key instead of throwing the way Add would.
                        ls[li.ID.ToString() ?? ""] = li.Title;
                    }
                    CacheHelper.Set(Command + "_GetRazorPageList_" + webId.ToString(), ls);
                }
            }
            return ls;
        }
        #endregion

        #endregion
    }
}
