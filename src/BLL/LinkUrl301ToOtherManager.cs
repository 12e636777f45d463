/*
 * Manages redirect records that map an old site path to a new address with a 301 or 302 flag, for
 * an admin back office. GetGrid and GetFormValidator describe the list page and edit form. Insert
 * and Update validate against that form, reject a duplicate or non-slash-prefixed old path,
 * lowercase it and persist through LinkUrl301ToOtherServices. Each successful insert, update or
 * delete calls RemoveCache, so GetDictionary rebuilds its cached path lookup on the next call. The
 * remaining read methods pass their arguments straight to MySystemDataServiceBase.
 */
using Lanravia.MySystemData;
using Lanravia.DAL;
using Lanravia.Enum;
using Lanravia.Models;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using static Lanravia.UIContextBase;
using static Lanravia.GridServiceFun;
namespace Lanravia.BLL
{
    public class LinkUrl301ToOtherManager
    {
        /// <summary>
        /// Shared prefix for the grid name, permission menu keys, form id and cache keys, so
        /// renaming it moves all of them at once and orphans any cache entries stored under the old
        /// prefix.
        /// </summary>
        static string Command = "LinkUrl301ToOther";
        /// <summary>
        /// 列表
        /// </summary>
        /// <returns></returns>
        public static FlexiGrid GetGrid()
        {
            // Both URL columns HTML-encode the stored value before it is used as link text and
            // target, since the paths are free user input.
            var fg = SimpleGrid(Command + "List")
              .SetUsePager(true)
              .AddGridColumn(new GridColumn("ID", nameof(LinkUrl301ToOther.ID), Creat<LinkUrl301ToOther>(m => m.ID), false, "left", 50))
              .AddGridColumn(new GridColumn("原地址", nameof(LinkUrl301ToOther.OldUrl),
              Creat<LinkUrl301ToOther>(m => LinkHelper.GetLink(EncodingHelper.HtmlEncode(m.OldUrl), EncodingHelper.HtmlEncode(m.OldUrl), "_blank", "", "", "")), false, "left", 260))
              .AddGridColumn(new GridColumn("跳转方式", nameof(LinkUrl301ToOther.Is301),
              Creat<LinkUrl301ToOther>(m => m.Is301 ? "301" : "302"), false, "left", 80))
               .AddGridColumn(new GridColumn("跳转地址", nameof(LinkUrl301ToOther.NewUrl),
              Creat<LinkUrl301ToOther>(m => LinkHelper.GetLink(EncodingHelper.HtmlEncode(m.NewUrl), EncodingHelper.HtmlEncode(m.NewUrl), "_blank", "", "", "")), false, "left", 260))
              .AddGridColumn(new GridColumn("添加时间", nameof(LinkUrl301ToOther.AddTime),
              Creat<LinkUrl301ToOther>(m => TimeHelper.FormatTime(m.AddTime)), false, "left", 120))
             ;
            // Action buttons depend on the signed-in admin; without a principal or user model the
            // grid keeps only its columns and the OldUrl search box.
            var code = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (code != null && code.UserModel != null)
            {
                // Each button is gated separately on the menu key Command + "Edit", "Add" or
                // "Delete", so a user may see, for example, Add but not Delete.
                if (AdminHelper.CheckMenus(code.UserModel, Command + "Edit").success) fg.AddGridColumnButton(new GridColumnButton(GridColumnButtonType.OpenUrl, "修改", "Edit_ID", Creat<LinkUrl301ToOther>(m => m.ID), "edit", Command + "Edit?id={id}", "", false, "center", 60));
                if (AdminHelper.CheckMenus(code.UserModel, Command + "Add").success) fg.AddGridButton(new GridButton(GridButtonType.OpenUrl, "Add", "添加", Command + "Add", "add", " "));
                if (AdminHelper.CheckMenus(code.UserModel, Command + "Delete").success) fg.AddGridButton(new GridButton("ApiManager", GridButtonType.Multiple, "Delete", "删除", Command + "Delete", "delete", " "));
            }
            fg.AddGridSearch(new GridSearch(DoNetControl.TextBox, false, nameof(LinkUrl301ToOther.OldUrl), "原地址", ""));
            return fg;
        }
        /// <summary>
        /// 表单
        /// </summary>
        /// <returns></returns>
        public static FormValidator GetFormValidator(string groupName)
        {
            // Insert and Update build this form with group "1" and use it both to validate input
            // and, in Update, to supply the item array for copying values. A field added here
            // therefore becomes validated and copied too. The switch maps Is301 to the "301|302"
            // labels.
            return SimpleFormValidator("基本信息", Command + "GetFormValidator").SetGroup(groupName)
                    .AddFormValidatorItem(op => op.Creat<LinkUrl301ToOther>("原地址", m => m.OldUrl, DoNetControl.TextBox).SetDefaultValue("").SetOnShow("请输入原地址，请从域名后的/开始，不要包含域名,且全部小写", "请输入原地址", "原地址不能留空").SetInputValidator(new InputValidator(FormValidType.Size, "1", "300", "原地址请输入1-300字符", true, true)))
                    .AddFormValidatorItem(op => op.Creat<LinkUrl301ToOther>("跳转方式", m => m.Is301, DoNetControl.Switch).SetDefaultValue("").SetOnShow("301|302", "请选择跳转方式", "请选择跳转方式"))
                    .AddFormValidatorItem(op => op.Creat<LinkUrl301ToOther>("跳转到地址", m => m.NewUrl, DoNetControl.TextBox).SetDefaultValue("").SetOnShow("请输入要跳转到的地址", "请输入要跳转到的地址", "请输入要跳转到的地址").SetInputValidator(new InputValidator(FormValidType.Size, "1", "300", "要跳转到的地址请输入1-300字符", true, true)))
                  ;
        }
        /// <summary>
        /// 删除缓存
        /// </summary>
        public static void RemoveCache()
        {
            // Clears every key beginning with "LinkUrl301ToOther_", which includes the "_list"
            // dictionary cached by GetDictionary.
            CacheHelper.RemoveStart(Command + "_");
        }
        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static ResultModel Insert(LinkUrl301ToOther model)
        {
            ResultModel result = new ResultModel(Command);
            if (model == null) { result.Set(false, (int)ErrorType.HandleError, "获取信息失败！"); return result; }
            result = GetFormValidator("1").Check(model);
            if (result.success == false) return result;
            result.Set(Command);
            // The duplicate lookup compares OldUrl exactly as submitted, before lowercasing and
            // before the leading-slash check.
            if (GetModelbyOldUrl(model.OldUrl) != null) { result.Set(false, 1001, "该原地址已存在！"); return result; }
            if (!model.OldUrl.StartsWith("/")) { result.Set(false, 1005, "原地址请从域名后的/开始，不要包含域名！"); return result; }
            // Stored paths are lowercase, so callers of GetDictionary must lowercase a request
            // path before looking it up.
            model.OldUrl = model.OldUrl.ToLower();
            model.AddIP = IPUrlHelper.GetIP();
            model.AddTime = TimeHelper.Now;
            // The service returns the new ID; any value above zero counts as saved and clears the
            // cache.
            model.ID = LinkUrl301ToOtherServices.Insert(model);
            if (model.ID > 0) { RemoveCache(); result.Set(true, (int)ErrorType.IsSuccess, "操作成功！", model); return result; }
            result.Set(false, (int)ErrorType.SystemError, "操作失败！");
            return result;
        }
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static ResultModel Update(LinkUrl301ToOther model)
        {
            ResultModel result = new ResultModel(Command);
            if (model == null) { result.Set(false, 2000, "获取信息失败！"); return result; }
            result = GetFormValidator("1").Check(model);
            if (result.success == false) return result;
            result.Set(Command);
            LinkUrl301ToOther ol = GetModelbyOldUrl(model.OldUrl);
            // A match on the same ID is the record itself being saved, so it is not treated as a
            // duplicate.
            if (ol != null && ol.ID != model.ID) { result.Set(false, 2001, "该原地址已存在！"); return result; }
            if (!model.OldUrl.StartsWith("/")) { result.Set(false, 1005, "原地址请从域名后的/开始，不要包含域名！"); return result; }
            // The stored row is loaded and receives the submitted values, so fields outside the
            // form, such as AddIP and AddTime, are taken from the stored row.
            ol = GetModelbyId(model.ID);
            if (ol == null) { result.Set(false, 2003, "未找到该信息！"); return result; }
            UI.SetChangeValue(ol, model, GetFormValidator("1").GetFormValidatorItemArray());
            // Lowercasing runs after the copy step, because the copy would otherwise bring back
            // the submitted casing.
            ol.OldUrl = model.OldUrl.ToLower();
            if (LinkUrl301ToOtherServices.Update(ol))
            {
                RemoveCache();
                // Code 2001 is also returned for the duplicate failure above, so callers must read
                // the success flag rather than the code.
                result.Set(true, 2001, "操作成功！", ol);
                return result;
            }
            result.Set(false, 2002, "操作失败！");
            return result;
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ResultModel DeletebyId(long id)
        {
            ResultModel result = new ResultModel(Command);
            // Deleting a missing ID reports success with code 3001 and leaves the cache alone,
            // which makes repeated deletes harmless.
            if (GetModelbyId(id) == null) { result.Set(true, 3001, "操作成功！该数据已删除！", 0); return result; }
            if (LinkUrl301ToOtherServices.DeletebyId(id))
            {
                RemoveCache();
                result.Set(true, 3002, "操作成功！");
                return result;
            }
            result.Set(false, 3003, "操作失败！");
            return result;
        }
        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="idlist"></param>
        /// <returns></returns>
        public static ResultModel DeleteList(IList<long> idlist)
        {
            ResultModel result = new ResultModel(Command);
            // An empty selection fails with 3000 before any query runs.
            if (idlist == null || idlist.Count == 0) { result.Set(false, 3000, "请选择要删除的信息！"); return result; }
            // This only checks that at least one selected ID exists. The service still receives
            // the whole idlist, including IDs that match no row.
            IList<LinkUrl301ToOther> list = GetAllList(0, li => idlist.Contains(li.ID));
            if (list == null || list.Count == 0) { result.Set(false, 3000, "请选择要删除的信息！"); return result; }
            if (LinkUrl301ToOtherServices.DeleteList(idlist))
            {
                RemoveCache();
                result.Set(true, 3004, "操作成功！");
                return result;
            }
            result.Set(false, 3005, "操作失败！");
            return result;
        }
        /// <summary>
        /// 获取某条信息
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static LinkUrl301ToOther GetModelbyId(long ID)
        {
            return LinkUrl301ToOtherServices.GetModelbyId(ID);
        }
        public static LinkUrl301ToOther GetModelbyOldUrl(string oldUrl)
        {
            // Fetches at most one row in ascending ID order, so when several rows share a path the
            // lowest ID is returned.
            var list = GetAllList(1, model => model.OldUrl == oldUrl, model => model.ID, false);
            if (list != null && list.Count > 0) return list[0];
            return null;
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <returns></returns>
        public static IList<LinkUrl301ToOther> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<Func<LinkUrl301ToOther, dynamic>> linqOrder = null, bool isDesc = false, Expression<Func<LinkUrl301ToOther, bool>> linqWhere = null)
        {
            // Paged query with a single order expression. doCount receives the total matching rows
            // for the pager.
            return MySystemDataServiceBase<LinkUrl301ToOther>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <returns></returns>
        public static IList<LinkUrl301ToOther> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<LinkUrl301ToOther, dynamic>>, bool> linqOrder, Expression<Func<LinkUrl301ToOther, bool>> linqWhere = null)
        {
            // Paged query with several order expressions, each mapped to its own flag.
            return MySystemDataServiceBase<LinkUrl301ToOther>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <returns></returns>
        public static IList<LinkUrl301ToOther> GetAllList(int count = 0, Expression<Func<LinkUrl301ToOther, bool>> linqWhere = null, Expression<Func<LinkUrl301ToOther, dynamic>> linqOrder = null, bool isDesc = false)
        {
            // Unpaged query limited to count rows. GetModelbyOldUrl passes 1, while DeleteList and
            // GetDictionary pass 0.
            return MySystemDataServiceBase<LinkUrl301ToOther>.GetAllList(count, linqWhere, linqOrder, isDesc);
        }
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <returns></returns>
        public static IList<LinkUrl301ToOther> GetAllList(int count, Expression<Func<LinkUrl301ToOther, bool>> linqWhere, Dictionary<Expression<Func<LinkUrl301ToOther, dynamic>>, bool> linqOrder)
        {
            return MySystemDataServiceBase<LinkUrl301ToOther>.GetAllList(count, linqWhere, linqOrder);
        }
        /// <summary>
        /// 获取数据数量
        /// </summary>
        /// <returns></returns>
        public static long GetCount(Expression<Func<LinkUrl301ToOther, bool>> linqWhere = null)
        {
            // Counts rows matching linqWhere. A null filter is passed through unchanged.
            return MySystemDataServiceBase<LinkUrl301ToOther>.GetCount(linqWhere);
        }

        /// <summary>
        /// 获取所有数据
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, (bool Is301, string NewUrl)> GetDictionary()
        {
            // The factory runs only when "LinkUrl301ToOther_list" is absent. After that, every
            // caller shares the cached dictionary until a write calls RemoveCache.
            return CacheHelper.GetOrSet(Command + "_list", () =>
            {
                // All rows are read with ID as the only order key and the flag true. That order
                // decides which row wins a duplicate path below.
                var list = GetAllList(0, null, new Dictionary<Expression<Func<LinkUrl301ToOther, dynamic>>, bool>{
                {m=>m.ID,true}
            });
                // The default string comparer is case-sensitive, so "/a" and "/A" would be
                // separate keys. Lowercased storage keeps keys uniform.
                Dictionary<string, (bool Is301, string NewUrl)> result = new Dictionary<string, (bool Is301, string NewUrl)>();
                if (list != null)
                {
                    foreach (var item in list)
                    {
                        // The first row seen for a path wins and later duplicates are skipped
                        // rather than throwing. For example, rows 5 and 3 both holding "/x" keep
                        // whichever comes first in the ordered list.
                        if (!result.ContainsKey(item.OldUrl)) result.Add(item.OldUrl, (item.Is301, item.NewUrl));
                    }
                }
                // An empty table still yields an empty dictionary, not null, and that empty result
                // is cached as well.
                return result;
            });
        }
    }
}
