/*
 * Static business layer for KindTemplate records: it defines the admin grid and edit form,
 * validates and saves inserts, updates and deletes through KindTemplateServices, and serves cached
 * lookups. Each successful write calls RemoveCache with the affected site id. RemoveCache clears
 * the cache entries built under the Command prefix and rewrites that site's CSS file from its
 * templates. Insert and Update both run the group "1" form validator before checking that the
 * title is unique within the site. GetDictionaryTo and GetKindTemplateChosenList build their
 * results on a cache miss and store them under the "_ls_" and "_sl_" keys that RemoveCache clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using Lanravia.Enum;
using Lanravia.Models;
using Lanravia.MySystemData;
using Lanravia.DAL;
using System.Text;

namespace Lanravia.BLL
{
    /// <summary>
    /// 相关业务处理
    /// </summary>
    public class KindTemplateManager
    {
        /// <summary>
        /// Shared prefix for grid and form names, action URLs, permission menu names and cache
        /// keys, so changing it changes all of them together.
        /// </summary>
        private static string Command = "KindTemplate";
        #region 视图

        #region 默认的Grid视图前端显示控制器

        public static UIContextBase.FlexiGrid GetGrid()
        {
            // Fetched once per grid build and captured by the webinfoId column's lambda, which
            // maps each row's site id to its display text.
            var weblist = WebInfoManager.GetWebInfoList();
            var apiGrid = UIContextBase.SimpleGrid(Command + "List")
                .SetUsePager(true)
                .AddGridColumn(
                    new GridColumn("ID", "ID", GridServiceFun.Creat((KindTemplate m) => m.ID), false, "left", 50, false, false, ""))
                    .AddGridColumn(
                    new GridColumn("网站目录", "webinfoId", GridServiceFun.Creat((KindTemplate m) => weblist.GetStringValue(m.webinfoId.ToString() ?? "")), false, "left", 100, false, false, ""))
                .AddGridColumn(
                    new GridColumn("模板名称", "Title", GridServiceFun.Creat((KindTemplate m) => m.Title), false, "left", 200, false, false, ""))
                .AddGridColumn(
                    new GridColumn("显示", "Status", GridServiceFun.Creat((KindTemplate m) => m.Status ? "显示" : "不显示"), false, "center", 60, false, false, ""))
                .AddGridColumn(
                    new GridColumn("排序时间", "sortTime", GridServiceFun.Creat((KindTemplate m) => m.sortTime.FormatTime()), false, "left", 120, false, false, ""))
                .AddGridColumn(
                    new GridColumn("添加时间", "addTime", GridServiceFun.Creat((KindTemplate m) => m.addTime.FormatTime()), false, "left", 120, false, false, ""))
                .AddGridColumn(
                    new GridColumn("添加IP", "addIP", GridServiceFun.Creat((KindTemplate m) => m.addIP), false, "left", 80, false, false, ""))
                ;

            // Row and toolbar buttons are added only for a signed-in admin principal with a
            // UserModel; anyone else gets the columns and search box without Edit, Add or Delete.
            var user = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (user != null && user.UserModel != null)
            {
                if (AdminHelper.CheckMenus(user.UserModel, Command + "Edit").success)
                {
                    // The edit link substitutes each row's ID into "KindTemplateEdit?id={id}".
                    apiGrid.AddGridColumnButton(
                        new GridColumnButton(GridColumnButtonType.OpenUrl, "修改", "Edit_ID",
                            GridServiceFun.Creat((KindTemplate model) => model.ID), "edit", Command + "Edit?id={id}", "", false, "center",
                            60));
                }

                if (AdminHelper.CheckMenus(user.UserModel, Command + "Add").success)
                {
                    apiGrid.AddGridButton(new GridButton(GridButtonType.OpenUrl, "Add", "添加", Command + "Add", "add", " "));
                }

                if (AdminHelper.CheckMenus(user.UserModel, Command + "Delete").success)
                {
                    // Multiple-type button that sends the selected rows to the KindTemplateDelete
                    // action.
                    apiGrid.AddGridButton(new GridButton("ApiManager", GridButtonType.Multiple, "Delete", "删除", Command + "Delete", "delete", " "));
                }
            }

            // The search box posts its value under the key "title".
            apiGrid
                .AddGridSearch(new GridSearch(DoNetControl.TextBox, false, "title", "模板名称", "")
                );
            return apiGrid;
        }

        #endregion 默认的Grid视图前端显示控制器

        #region 默认的编辑视图前端显示控制器
        /// <summary>
        /// These items are both the validation rules used by Insert and Update and the list of
        /// fields that Update copies onto the stored record, so a field added here becomes both
        /// checked and editable. Title must be 1 to 20 characters. Css and Html allow 0 to
        /// long.MaxValue characters. Status has no validator.
        /// </summary>
        public static UIContextBase.FormValidator GetFormValidator(string groupName)
        {
            return UIContextBase.SimpleFormValidator("基本信息", Command + "GetFormValidator")
                .SetGroup(groupName)
                .AddFormValidatorItem(op => op.Creat("模板名称", "Title", DoNetControl.TextBox).SetDefaultValue("").SetOnShow(
                        "请输入模板名称", "请输入模板名称", "请输入模板名称",null)
                            .SetInputValidator(new InputValidator(FormValidType.Size, "1", "20", "模板名称请输入20字符以内", true, true))
                    )
                .AddFormValidatorItem(op => op.Creat("排序时间", "sortTime", DoNetControl.DateTimeBox).SetDefaultValue("").SetOnShow(
                        "排序时间用于前台展示并对多篇信息进行排序，时间靠后者先显示", "请输入排序时间", "请输入排序时间",null)
                            .SetInputValidator(new InputValidator(FormValidType.Size, "1", "100", "请输入排序时间", true, true))
                    )
                .AddFormValidatorItem(op => op.Creat("CSS样式", "Css", DoNetControl.TextAreaCodeMirror).SetDefaultValue("").SetOnShow(
                        "CSS样式用于网站展示", "请输入CSS样式", "",null)
                            .SetInputValidator(new InputValidator(FormValidType.Size, "0", long.MaxValue.ToString() ?? "", "CSS样式请输入" + long.MaxValue.ToString() + "字符以内", true, true))
                    )
                .AddFormValidatorItem(op => op.Creat("Html代码", "Html", DoNetControl.UEditor).SetDefaultValue("").SetOnShow(
                        "Html代码用于网站展示", "请输入Html代码", "",null)
                            .SetInputValidator(new InputValidator(FormValidType.Size, "0", long.MaxValue.ToString() ?? "", "Html代码请输入" + long.MaxValue.ToString() + "字符以内", true, true))
                    )
                .AddFormValidatorItem(op => op.Creat("是否显示", "Status", DoNetControl.Switch).SetDefaultValue("").SetOnShow(
                        "请选择是否显示", "请选择是否显示", "",null)
                    )
                    ;
        }
        #endregion 默认的编辑视图前端显示控制器

        #endregion 视图

        #region Function

        /// <summary>
        /// Takes a site id, but the three cache removals are not limited to that site. The
        /// ID-to-title dictionary and the chosen list cover every site, so they are rebuilt on next
        /// read.
        /// </summary>
        public static void RemoveCache(long webId)
        {
            CacheHelper.Remove(Command + "_ls_");
            CacheHelper.Remove(Command + "_sl_");
            CacheHelper.RemoveStart(Command + "_");
            //更新Css
            var list =
                GetAllList(0, li => li.webinfoId == webId, li => li.sortTime, true);
            // Each template's Css goes on its own line, in descending sortTime order. A null list
            // writes an empty file.
            var sb = new StringBuilder();
            if (list != null)
            {
                foreach (var kind in list)
                {
                    sb.AppendLine(kind.Css);
                }
            }
            // Writes template_{webId}.css under the kindeditor template folder. It relies on
            // HttpContext.Current, so it needs a live HTTP request.
            FileHelper.CreateFile(HttpContext.Current.Server.MapPath(Common.GetRootDirectory() + Common.ScriptAddress + "js/kindeditor/template/template_" + webId + ".css"),sb.ToString(),Encoding.UTF8,true);
        }

        /// <summary>
        /// Result codes run from 1000 to 1003: 1000 for a null model, 1001 for a duplicate title in
        /// the same site, 1002 for success, 1003 when the DAL returns no positive id. Validation
        /// failures return the validator's own result unchanged.
        /// </summary>
        public static ResultModel Insert(KindTemplate model)
        {
            var result = new ResultModel(Command);
            if (model == null)
            {
                result.Set(false, 1000L, "获取信息失败！", null);
                return result;
            }
            //添加验证
            result = GetFormValidator("1").Check(model);

            if (!result.success)
            {
                return result;
            }

            // Re-sets the result object returned by Check with Command before the later Set calls.
            result.Set(Command);

            // Uniqueness is per site: the same Title may exist under a different webinfoId.
            if (GetModelbyTitle(model.webinfoId, model.Title) != null)
            {
                result.Set(false, 1001L, "该模板名称已存在！", null);
                return result;
            }

            // Add and last-change stamps get the same time and IP on creation.
            model.addTime = TimeHelper.Now;
            model.addIP = IPUrlHelper.GetIP();

            model.lastTime = TimeHelper.Now;
            model.lastIP = IPUrlHelper.GetIP();

            // The DAL returns the new id. Only a value above 0 counts as success and triggers the
            // cache and CSS refresh.
            model.ID = Lanravia.DAL.KindTemplateServices.Insert(model);
            if (model.ID > 0)
            {
				RemoveCache(model.webinfoId);
				result.Set(true, 1002L, "操作成功！", model);
            }
            else
            {
                result.Set(false, 1003L, "操作失败！", null);
            }
            return result;
        }

        /// <summary>
        /// Result codes run from 2000 to 2004. The title check comes before the existence check, so
        /// an unknown ID whose title is already taken returns 2001, not 2002.
        /// </summary>
        public static ResultModel Update(KindTemplate model)
        {
            var result = new ResultModel(Command);
            if (model == null)
            {
                result.Set(false, 2000L, "获取信息失败！", null);
                return result;
            }
            //添加验证
            result = GetFormValidator("1").Check(model);

            if (!result.success)
            {
                return result;
            }

            result.Set(Command);

            var original = GetModelbyTitle(model.webinfoId, model.Title);
            // Finding its own record by title is allowed. For example, saving ID 7 with its
            // unchanged title matches ID 7 and passes.
            if (original != null && original.ID != model.ID)
            {
                result.Set(false, 2001L, "该模板名称已存在！", null);
                return result;
            }

            original = GetModelbyId(model.ID);
            if (original == null)
            {
                result.Set(false, 2002L, "未找到该信息！", null);
                return result;
            }
            var oldWebId = original.webinfoId;
            // Only the items listed in GetFormValidator are passed for copying from the submitted
            // model onto the stored record, which is what gets saved.
            UI.SetChangeValue(original, model, GetFormValidator("1").GetFormValidatorItemArray());

            original.lastTime = TimeHelper.Now;
            original.lastIP = IPUrlHelper.GetIP();

            if (Lanravia.DAL.KindTemplateServices.Update(original))
            {
                // Refreshes using the site id read before the copy.
                RemoveCache(oldWebId);
                result.Set(true, 2003L, "操作成功！", original);
            }
            else
            {
                result.Set(false, 2004L, "操作失败！", null);
            }
            return result;
        }

        /// <summary>
        /// A missing id, or one belonging to another site, returns success code 3000 with data 0
        /// and deletes nothing. For example, id 5 stored under site 2 but requested with webId 3 is
        /// left untouched.
        /// </summary>
        public static ResultModel DeletebyId(long webId,long id)
        {
            var result = new ResultModel(Command);
            var model = GetModelbyId(id);
            if (model == null || model.webinfoId != webId)
            {
                result.Set(true, 3000L, "操作成功！", 0);
                return result;
            }

            if (Lanravia.DAL.KindTemplateServices.DeletebyId(id))
            {
                RemoveCache(model.webinfoId);
                result.Set(true, 3002L, "操作成功！", null);
            }
            else
            {
                result.Set(false, 3003L, "操作失败！", null);
            }
            return result;
        }

        public static ResultModel DeleteList(long webId,IList<long> idlist)
        {
            var result = new ResultModel(Command);

            // A null or empty id list returns failure code 4000 before any query.
            if (idlist == null || idlist.Count == 0)
            {
                result.Set(false, 4000L, "请选择要删除的信息！", null);
                return result;
            }
            // Keeps only the requested ids that exist under webId. Ids from other sites are
            // dropped silently and never passed to the DAL.
            var list = GetAllList(0, li => li.webinfoId == webId && idlist.Contains(li.ID));
            if (list == null || list.Count == 0)
            {
                // No matching rows returns success false with code 4001.
                result.Set(false, 4001L, "操作成功！", null);
                return result;
            }
            var isok = Lanravia.DAL.KindTemplateServices.DeleteList(list.Select(li => li.ID).ToList());

            if (isok)
            {
                // RemoveCache runs once per deleted row, and every row shares webId. Deleting
                // three rows rebuilds the same CSS file three times.
                foreach (var model in list)
                {
                    RemoveCache(model.webinfoId);
                }
                result.Set(true, 4004L, "操作成功！", isok);
            }
            else
            {
                result.Set(false, 4005L, "操作失败！", null);
            }
            return result;
        }
        #endregion Function
        #region 查询
        public static KindTemplate GetModelbyId(long ID)
        {
            return Lanravia.DAL.KindTemplateServices.GetModelbyId(ID);
        }


        /// <summary>
        /// Asks for at most one row whose Title matches exactly within the site, ordered by ID
        /// ascending. It returns null when none exists. Insert and Update use it for their
        /// uniqueness checks.
        /// </summary>
        public static KindTemplate GetModelbyTitle(long webId,string title)
        {
            var list =
                GetAllList(1, model => model.webinfoId == webId && model.Title == title, model => model.ID);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

        /// <summary>
        /// Paged query that passes straight to MySystemDataServiceBase and returns the matching
        /// total through doCount.
        /// </summary>
        public static IList<KindTemplate> GetAllList(int pageSize, int pageIndex, out long doCount,
            Expression<Func<KindTemplate, object>> linqOrder = null, bool isDesc = false,
            Expression<Func<KindTemplate, bool>> linqWhere = null)
        {
            return MySystemDataServiceBase<KindTemplate>.GetAllList(pageSize, pageIndex, out doCount,
                linqOrder, isDesc, linqWhere);
        }

        /// <summary>
        /// Paged variant taking several order expressions, each paired with a bool flag.
        /// </summary>
        public static IList<KindTemplate> GetAllList(int pageSize, int pageIndex, out long doCount,
            Dictionary<Expression<Func<KindTemplate, object>>, bool> linqOrder, Expression<Func<KindTemplate, bool>> linqWhere = null)
        {
            return MySystemDataServiceBase<KindTemplate>.GetAllList(pageSize, pageIndex, out doCount,
                linqOrder, linqWhere);
        }

        /// <summary>
        /// Unpaged variant. The count argument is passed through unchanged; RemoveCache, the
        /// lookups and DeleteList call it with 0.
        /// </summary>
        public static IList<KindTemplate> GetAllList(int count = 0,
            Expression<Func<KindTemplate, bool>> linqWhere = null,
            Expression<Func<KindTemplate, object>> linqOrder = null, bool isDesc = false)
        {
            return MySystemDataServiceBase<KindTemplate>.GetAllList(count,
                linqWhere, linqOrder, isDesc);
        }

        /// <summary>
        /// Unpaged variant with several order expressions, each paired with a bool flag.
        /// </summary>
        public static IList<KindTemplate> GetAllList(int count, Expression<Func<KindTemplate, bool>> linqWhere,
            Dictionary<Expression<Func<KindTemplate, object>>, bool> linqOrder)
        {
            return MySystemDataServiceBase<KindTemplate>.GetAllList(count, linqWhere, linqOrder);
        }

        /// <summary>
        /// Counts rows matching linqWhere through MySystemDataServiceBase.
        /// </summary>
        public static long GetCount(Expression<Func<KindTemplate, bool>> linqWhere = null)
        {
            return MySystemDataServiceBase<KindTemplate>.GetCount(linqWhere);
        }

        /// <summary>
        /// 获取模板的ID与名称字典
        /// </summary>
        /// <returns></returns>
        public static Dictionary<long, string> GetDictionaryTo()
        {
            // Covers templates of every site, ordered by sortTime descending. The dictionary is
            // cached only when the query returned a list. A null list yields an empty dictionary
            // that is not cached, so the query runs again on the next call.
            var weblist = (Dictionary<long, string>)CacheHelper.Get(Command + "_ls_");
            if (weblist == null)
            {
                var list =
                    GetAllList(0, null, li => li.sortTime, true);
                weblist = new Dictionary<long, string>();
                if (list != null)
                {
                    foreach (var KindTemplate in list)
                    {
                        weblist.Add(KindTemplate.ID, KindTemplate.Title);
                    }
                    CacheHelper.Set(Command + "_ls_", weblist);
                }
            }
            return weblist;
        }

        public static IList<ChosenDisableModel> GetKindTemplateChosenList()
        {
            // Each template becomes an option whose Value is its ID as text. Templates with Status
            // false appear disabled rather than being left out. Caching follows the same rule as
            // GetDictionaryTo: only a non-null query result is stored under "_sl_".
            var kindTemplate = (IList<ChosenDisableModel>)CacheHelper.Get(Command + "_sl_");
            if (kindTemplate == null)
            {
                var list =
                    GetAllList(0, null, li => li.sortTime, true);
                kindTemplate = new List<ChosenDisableModel>();
                if (list != null)
                {
                    foreach (var alicopymarket in list)
                    {
                        kindTemplate.Add(new ChosenDisableModel()
                        {
                            Title = alicopymarket.Title,
                            Value = alicopymarket.ID.ToString(),
                            Disabled = !alicopymarket.Status
                        });
                    }
                    CacheHelper.Set(Command + "_sl_", kindTemplate);
                }
            }
            return kindTemplate;
        }
        #endregion 查询
    }
}
