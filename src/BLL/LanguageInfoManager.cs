/*
 * Business layer for language records. It builds the admin grid and form-validator definitions,
 * runs create/update/delete/status writes through the DAL services, and serves cached lookups by
 * ID. Each successful write ends with RemoveCache, so both dictionary caches and the language-pack
 * cache are rebuilt on their next read. Insert and Update run validation and the CultureName
 * lookup inside one static lock, so within this process two such calls cannot interleave between
 * the check and the write. Reads go through the generic MySystemDataServiceBase overloads, or
 * through the cached dictionaries for the by-ID helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanravia;
using Lanravia.Models;

namespace Lanravia.BLL
{
    /// <summary>
    /// 语言信息数据业务层
    /// </summary>
	public class LanguageInfoManager
	{
        /// <summary>
        /// Shared prefix for the grid name, validator name, action URLs, permission menu keys and
        /// cache keys. Changing it changes all of these at once, e.g. "LanguageInfoEdit" and the
        /// cache key "LanguageInfo_".
        /// </summary>
        private static string Command = "LanguageInfo";
        /// <summary>
        /// Serialises Insert and Update only; DeletebyId, DeleteList and Status run without it.
        /// </summary>
        private static readonly object lockObj = new object();

        /// <summary>
        /// 页面表格定义
        /// </summary>
		public static UIContextBase.FlexiGrid GetGrid()
		{
            // Each column pairs a display header with a field name and a function that reads the
            // cell value from a row.
            UIContextBase.FlexiGrid grid = UIContextBase.SimpleGrid<Models.LanguageInfo>(Command + "List")
                .AddGridColumn("ID", "ID", new GridServiceFun.ServiceExeFun<Models.LanguageInfo>(m =>
                {
                    return m.ID;
                }), width: 50)
                .AddGridColumn("名称", "Title", new GridServiceFun.ServiceExeFun<Models.LanguageInfo>(m =>
                {
                    return m.Title;
                }), width: 150)
                .AddGridColumn("CultureName", "CultureName", new GridServiceFun.ServiceExeFun<Models.LanguageInfo>(m =>
                {
                    return m.CultureName;
                }), width: 100)
                .AddGridColumn("百度", "BaiduCultureName", new GridServiceFun.ServiceExeFun<Models.LanguageInfo>(m =>
                {
                    return m.BaiduCultureName;
                }), align: "center", width: 100)
                .AddGridColumn("有道", "YoudaoCultureName", new GridServiceFun.ServiceExeFun<Models.LanguageInfo>(m =>
                {
                    return m.YoudaoCultureName;
                }), align: "center", width: 100)
                .AddGridColumnSwitch("ApiManager", "状态", "Status", new GridServiceFun.ServiceExeFun<Models.LanguageInfo>(m =>
                  {
                      return m.Status;
                  }),
                  Url: Command + "Status",
                  width: 60
                )
                .AddGridColumn("添加时间", "AddTime", new GridServiceFun.ServiceExeFun<Models.LanguageInfo>(m =>
                {
                    // Both time columns are formatted through TimeHelper for display rather than
                    // shown raw.
                    return TimeHelper.FormatTime(m.AddTime);
                }), width: 120)
                .AddGridColumn("添加IP", "AddIP", new GridServiceFun.ServiceExeFun<Models.LanguageInfo>(m =>
                {
                    return m.AddIP;
                }), width: 100)
                .AddGridColumn("更新时间", "LastTime", new GridServiceFun.ServiceExeFun<Models.LanguageInfo>(m =>
                {
                    return TimeHelper.FormatTime(m.LastTime);
                }), width: 120)
                .AddGridColumn("更新IP", "LastIP", new GridServiceFun.ServiceExeFun<Models.LanguageInfo>(m =>
                {
                    return m.LastIP;
                }), width: 100)
                ;
            // Row and toolbar buttons are added only when a principal with a user model exists and
            // CheckMenus succeeds for that action's menu key. A user lacking e.g.
            // "LanguageInfoDelete" still gets the grid, just without that button.
            AuthorizeIdentity<PermissionsAdmin> AdminInfo = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (AdminInfo != null && AdminInfo.UserModel != null)
            {
                if (AdminHelper.CheckMenus(AdminInfo.UserModel, Command + "Edit").success)
                {
                    // The edit link is the template "LanguageInfoEdit?id={id}", and the button's
                    // value is taken from each row's ID.
                    grid.AddGridColumnButton(new GridColumnButton(Lanravia.Enum.GridColumnButtonType.OpenUrl, "修改", "Edit_ID", GridServiceFun.Creat<Models.LanguageInfo>(m => m.ID), "edit", Command + "Edit?id={id}", Width: 60));
                }
                if (AdminHelper.CheckMenus(AdminInfo.UserModel, Command + "Add").success)
                {
                    grid.AddGridButton(new GridButton(Lanravia.Enum.GridButtonType.OpenUrl, "Add", "添加", Command + "Add", "add", " "));
                }
                if (AdminHelper.CheckMenus(AdminInfo.UserModel, Command + "Delete").success)
                {
                    // A Multiple-type button that posts the selected rows to "LanguageInfoDelete".
                    grid.AddGridButton(new GridButton("ApiManager", Lanravia.Enum.GridButtonType.Multiple, "Delete", "删除", Command + "Delete", "delete", " "));
                }
            }
            // Paging is on; the two search boxes filter by CultureName and Title.
            grid.SetUsePager(true);
            grid.AddGridSearch(new GridSearch(Lanravia.Enum.DoNetControl.TextBox, false, "CultureName", "语言"));
            grid.AddGridSearch(new GridSearch(Lanravia.Enum.DoNetControl.TextBox, true, "Title", "名称"));
            return grid;
		}

        /// <summary>
        /// 表单验证，分组为"1"
        /// </summary>
        public static UIContextBase.FormValidator GetFormValidator()
        {
            // Group "1" is the group Insert and Update validate against.
            return GetFormValidator("1");
        }

        /// <summary>
        /// 表单验证
        /// </summary>
		public static UIContextBase.FormValidator GetFormValidator(string groupName)
		{
			// Rules: Title must be 1-100 characters, and CultureName and both translation-service
			// codes 1-20. Status is a switch with no size rule. Insert and Update also pass this
			// item list to UI.SetChangeValue when carrying input values onto a stored row, so a
			// field added here takes part in that copy.
			UIContextBase.FormValidator GetFormValidator = UIContextBase.SimpleFormValidator("基本信息", Command + "GetFormValidator").SetGroup(groupName)
                .AddFormValidatorItem(op =>
                {
                    op.Creat<Models.LanguageInfo>("名称", m => m.Title)
                    .SetDefaultValue("")
                    .SetOnShow("请输入名称", "请输入名称", "名称不能留空")
                    .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Size, "1", "100", "名称请输入1-100字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat<Models.LanguageInfo>("CultureName", m => m.CultureName)
                    .SetDefaultValue("")
                    .SetOnShow("请输入CultureName", "请输入CultureName", "CultureName不能留空")
                    .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Size, "1", "20", "CultureName请输入1-20字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat<Models.LanguageInfo>("百度使用代码", m => m.BaiduCultureName)
                    .SetDefaultValue("")
                    .SetOnShow("请输入百度使用代码", "请输入百度使用代码", "百度使用代码不能留空")
                    .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Size, "1", "20", "百度使用代码请输入1-20字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat<Models.LanguageInfo>("有道使用代码", m => m.YoudaoCultureName)
                    .SetDefaultValue("")
                    .SetOnShow("请输入有道使用代码", "请输入有道使用代码", "有道使用代码不能留空")
                    .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Size, "1", "20", "有道使用代码请输入1-20字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat<Models.LanguageInfo>("状态", m => m.Status, Lanravia.Enum.DoNetControl.Switch)
                    .SetDefaultValue("")
                    .SetOnShow("正常|停用", "请选择状态");
                })
                ;
			return GetFormValidator;
		}

        /// <summary>
        /// The prefix "LanguageInfo_" covers both "LanguageInfo_" (GetDictionary) and
        /// "LanguageInfo_Title_" (GetDictionaryTitle). The language-pack collection cache is
        /// cleared too, since it is also invalidated on every language change.
        /// </summary>
        public static void RemoveCache()
        {
            CacheHelper.RemoveStart(Command + "_");

            LangPackCollectManager.RemoveCache();
        }

        /// <summary>
        /// 数据新增
        /// </summary>
        public static ResultModel Insert(Models.LanguageInfo model)
        {
            ResultModel rm = new ResultModel(Command, 0);
            if (model == null)
            {
                // A null model returns the HandleError code before the lock is taken.
                rm.Set(false, (int)Enum.ErrorType.HandleError, "获取信息失败！");
                return rm;
            }
            lock (lockObj)
            {
                // Check replaces rm with its own result. On success, rm.Set(Command) re-tags that
                // result with this module's command before it is reused.
                rm = GetFormValidator("1").Check(model);
                if (rm.success == false)
                {
                    return rm;
                }
                rm.Set(Command);
                // Insert is keyed on CultureName. If a row with that CultureName already exists,
                // it is updated in place and keeps its ID and AddTime/AddIP. Only when none exists
                // is a new row created.
                Models.LanguageInfo old = GetModelbyCultureName(model.CultureName);
                if (old == null)
                {
                    // On creation the Last* stamps start equal to the Add* stamps.
                    model.AddTime = TimeHelper.Now;
                    model.AddIP = IPUrlHelper.GetIP();
                    model.LastTime = model.AddTime;
                    model.LastIP = model.AddIP;
                    // The DAL returns the new ID; zero or negative means the insert failed and
                    // nothing is cached or cleared.
                    model.ID = DAL.LanguageInfoServices.Insert(model);
                    if (model.ID <= 0)
                    {
                        rm.Set(false, 10003, "操作失败！");
                        return rm;
                    }
                    RemoveCache();
                    // The returned model carries the newly assigned ID.
                    rm.Set(true, 10002, "操作成功！", model);
                    return rm;
                }
                else
                {
                    // Update branch: the validated input is copied onto the stored row, and the
                    // stored row (not the input) is written and returned.
                    UI.SetChangeValue(old, model, GetFormValidator("1").GetFormValidatorItemArray(), null);
                    if (DAL.LanguageInfoServices.Update(old) == false)
                    {
                        rm.Set(false, 10003, "操作失败！");
                        return rm;
                    }
                    RemoveCache();
                    rm.Set(true, 10002, "操作成功！", old);
                    return rm;
                }
            }
        }

        /// <summary>
        /// 数据修改
        /// </summary>
        public static ResultModel Update(Models.LanguageInfo model)
        {
            ResultModel rm = new ResultModel(Command, 0);
            if (model == null)
            {
                // A null model returns error code 2000 before the lock is taken.
                rm.Set(false, 2000, "获取信息失败！");
                return rm;
            }
            lock (lockObj)
            {
                rm = GetFormValidator("1").Check(model);
                if (rm.success == false)
                {
                    return rm;
                }
                rm.Set(Command);
                // 表单唯一性验证【读取一个信息与当前不一致的被验证重复信息，且存在同验证值】
                Models.LanguageInfo CultureName = GetModelbyCultureName(model.CultureName);
                // Rejects only when a different row owns this CultureName. Example: row 5 has
                // "en". Saving row 7 with "en" fails with 2001, while saving row 5 with "en"
                // passes.
                if (CultureName != null && CultureName.ID != model.ID)
                {
                    rm.Set(false, 2001, "该语言包命令名称已存在！");
                    return rm;
                }
                // A missing target returns 2004 even when the uniqueness check passed.
                Models.LanguageInfo old = GetModelbyId(model.ID);
                if (old == null)
                {
                    rm.Set(false, 2004, "未找到该信息！");
                    return rm;
                }
                // Input values are copied onto the loaded row, then only the Last* stamps are
                // refreshed; AddTime and AddIP keep their stored values.
                UI.SetChangeValue(old, model, GetFormValidator("1").GetFormValidatorItemArray(), null);
                old.LastTime = TimeHelper.Now;
                old.LastIP = IPUrlHelper.GetIP();
                if (DAL.LanguageInfoServices.Update(old) == false)
                {
                    rm.Set(false, 2003, "操作失败！");
                    return rm;
                }
                // The cache is cleared only after the DAL reports success, so a failed write
                // leaves cached data as it was.
                RemoveCache();
                rm.Set(true, 2002, "操作成功！", old);
                return rm;
            }
        }

        /// <summary>
        /// 数据删除
        /// </summary>
        public static ResultModel DeletebyId(long id)
        {
            ResultModel rm = new ResultModel(Command, 0);
            // If the row is not found, this is reported as success (3001) without touching the DAL
            // or the cache, so repeating a delete does not return an error.
            Models.LanguageInfo row = GetModelbyId(id);
            if (row == null)
            {
                rm.Set(true, 3001, "操作成功！该数据已删除！", 0);
                return rm;
            }
            if (DAL.LanguageInfoServices.DeletebyId(id) == false)
            {
                rm.Set(false, 3003, "操作失败！");
                return rm;
            }
            // Reached only after the DAL delete succeeds, so a failed delete keeps the cached
            // entries.
            RemoveCache();
            rm.Set(true, 3002, "操作成功！");
            return rm;
        }

        /// <summary>
        /// 数据批量删除
        /// </summary>
        public static ResultModel DeleteList(IList<long> idlist)
        {
            ResultModel rm = new ResultModel(Command, 0);
            // A null or empty list returns 3000 without querying.
            if (idlist == null || idlist.Count == 0)
            {
                rm.Set(false, 3000, "请选择要删除的信息！");
                return rm;
            }
            // Count 0 reads every matching row. If none of the given IDs exist, the call returns
            // 3000. If at least one exists, the whole idlist is still handed to the DAL.
            IList<Models.LanguageInfo> alllist = GetAllList(0, li => idlist.Contains(li.ID));
            if (alllist == null || alllist.Count == 0)
            {
                rm.Set(false, 3000, "请选择要删除的信息！");
                return rm;
            }
            // A DAL failure returns 3005 and leaves the cache untouched.
            if (DAL.LanguageInfoServices.DeleteList(idlist) == false)
            {
                rm.Set(false, 3005, "操作失败！");
                return rm;
            }

            RemoveCache();
            rm.Set(true, 3004, "操作成功！");
            return rm;
        }

        /// <summary>
        /// 状态更改
        /// </summary>
        public static ResultModel Status(long Id, bool status)
        {
            ResultModel rm = new ResultModel(Command, 0);
            // Only the Status flag is changed on the loaded row; LastTime and LastIP are not
            // updated here. An unknown ID returns 6000.
            Models.LanguageInfo model = GetModelbyId(Id);
            if (model == null)
            {
                rm.Set(false, 6000, "获取信息失败！");
                return rm;
            }
            model.Status = status;
            if (DAL.LanguageInfoServices.Update(model) == false)
            {
                rm.Set(false, 6002, "操作失败！");
                return rm;
            }
            
            // Clearing the cache here matters because GetDictionaryTitle includes only rows whose
            // Status is true.
            RemoveCache();
            rm.Set(true, 6001, "操作成功！");
            return rm;
        }
        
        /// <summary>
        /// 根据ID获取信息
        /// </summary>
        public static Models.LanguageInfo GetModelbyId(long ID)
		{
			// Reads straight from the DAL, bypassing the cached dictionaries, so
			// Insert/Update/Delete see current data.
			return DAL.LanguageInfoServices.GetModelbyId(ID);
        }

        /// <summary>
        /// 根据CultureName获取信息
        /// </summary>
        public static Models.LanguageInfo GetModelbyCultureName(string cultureName)
        {
            // Asks for one row ordered by ascending ID. If several rows share a CultureName, the
            // one with the lowest ID wins; null means no match.
            IList<Models.LanguageInfo> ls = GetAllList(1, model => model.CultureName == cultureName, model => model.ID);
            if (ls != null && ls.Count > 0)
            {
                return ls[0];
            }
            return null;
		}


        #region 增删改查

        /// <summary>
        /// 通用获取列表
        /// </summary>
        /// <param name="pageSize">每页条数</param>
        /// <param name="pageIndex">当前页数</param>
        /// <param name="doCount">总记录数</param>
        /// <param name="linqOrder">排序-默认id</param>
        /// <param name="isDesc">是否倒序</param>
        /// <param name="linqWhere">筛选</param>
        public static IList<Models.LanguageInfo> GetAllList(int pageSize, int pageIndex, out long doCount, System.Linq.Expressions.Expression<Func<Models.LanguageInfo, object>> linqOrder = null, bool isDesc = false, System.Linq.Expressions.Expression<Func<Models.LanguageInfo, bool>> linqWhere = null)
		{
			// Paged read: doCount receives the total number of matching rows for the pager,
			// independent of pageSize.
			return Lanravia.MySystemData.MySystemDataServiceBase<Models.LanguageInfo>.GetAllList(pageSize , pageIndex, out doCount, linqOrder, isDesc, linqWhere);
		}
        /// <summary>
        /// Multi-key ordering: each expression in the dictionary maps to its own descending flag.
        /// </summary>
        public static IList<Models.LanguageInfo> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<System.Linq.Expressions.Expression<Func<Models.LanguageInfo, object>>, bool> linqOrder, System.Linq.Expressions.Expression<Func<Models.LanguageInfo, bool>> linqWhere = null)
        {
            return Lanravia.MySystemData.MySystemDataServiceBase<Models.LanguageInfo>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }

        /// <summary>
        /// 通用获取列表
        /// </summary>
        /// <param name="count">读取条数。0为全部</param>
        /// <param name="linqWhere">筛选</param>
        /// <param name="linqOrder">排序-默认id</param>
        /// <param name="isDesc">是否倒序</param>
        public static IList<Models.LanguageInfo> GetAllList(int count = 0, System.Linq.Expressions.Expression<Func<Models.LanguageInfo, bool>> linqWhere = null, System.Linq.Expressions.Expression<Func<Models.LanguageInfo, object>> linqOrder = null, bool isDesc = false)
        {
            // Unpaged read: count 0 returns all matching rows, otherwise at most count rows.
            return Lanravia.MySystemData.MySystemDataServiceBase<Models.LanguageInfo>.GetAllList(count, linqWhere, linqOrder, isDesc);
        }
        public static IList<Models.LanguageInfo> GetAllList(int count, System.Linq.Expressions.Expression<Func<LanguageInfo, bool>> linqWhere, Dictionary<System.Linq.Expressions.Expression<Func<LanguageInfo, object>>, bool> linqOrder)
        {
            // Unpaged read ordered by several keys, each key expression mapped to its own
            // descending flag.
            return Lanravia.MySystemData.MySystemDataServiceBase<Models.LanguageInfo>.GetAllList(count, linqWhere, linqOrder);
        }

        /// <summary>
        /// 读取记录条数
        /// </summary>
        /// <param name="linqWhere">筛选条件</param>
        public static long GetCount(System.Linq.Expressions.Expression<Func<LanguageInfo, bool>> linqWhere = null)
        {
            // A null filter counts every row.
            return Lanravia.MySystemData.MySystemDataServiceBase<Models.LanguageInfo>.GetCount(linqWhere);
        }

        /// <summary>
        /// 以字典返回可用信息
        /// </summary>
        public static Dictionary<long, Models.LanguageInfo> GetDictionary()
        {
            // Caches all rows keyed by ID, including those with Status false. If GetAllList
            // returns null, an empty dictionary is returned but not stored, so the next call
            // queries again.
            string key = Command + "_";
            var cache = (Dictionary<long, Models.LanguageInfo>)CacheHelper.Get(key);
            if (cache == null)
            {
                var ls = GetAllList(0, null, m => m.ID);
                cache = new Dictionary<long, Models.LanguageInfo>();
                if (ls != null)
                {
                    foreach (Models.LanguageInfo m in ls)
                    {
                        cache.Lanravia_AddOrCover(m.ID, m);
                    }
                    CacheHelper.Set(key, cache);
                }
            }
            return cache;
        }
        public static Dictionary<string, string> GetDictionaryTitle()
        {
            // Caches only rows whose Status is true, keyed by the ID as a string (ID 3 becomes
            // "3") and mapped to the Title.
            string key = Command + "_Title_";
            var cache = (Dictionary<string, string>)CacheHelper.Get(key);
            if (cache == null)
            {
                // Filtering on Status here means a disabled language drops out of this dictionary
                // after the next cache rebuild.
                var ls = GetAllList(0, m => m.Status, m => m.ID);
                cache = new Dictionary<string, string>();
                if (ls != null)
                {
                    foreach (Models.LanguageInfo m in ls)
                    {
                        cache.Lanravia_AddOrCover(m.ID + "", m.Title);
                    }
                    CacheHelper.Set(key, cache);
                }
            }
            return cache;
        }

        public static string GetBaiduCultureNameByID(long cultureNameId)
        {
            // Uses the full dictionary, so disabled languages still resolve; an unknown ID yields
            // "" rather than null.
            var dic = GetDictionary();
            if (dic.ContainsKey(cultureNameId))
            {
                return dic[cultureNameId].BaiduCultureName;
            }
            return "";
        }
        public static string GetYoudaoCultureNameByID(long cultureNameId)
        {
            // Same lookup as the Baidu helper but returns the Youdao code; an unknown ID gives "".
            var dic = GetDictionary();
            if (dic.ContainsKey(cultureNameId))
            {
                return dic[cultureNameId].YoudaoCultureName;
            }
            return "";
        }
        public static string GetTitleByID(long cultureNameId)
        {
            // Returns the display title from the full dictionary, so a disabled language still
            // resolves; an unknown ID gives "".
            var dic = GetDictionary();
            if (dic.ContainsKey(cultureNameId))
            {
                return dic[cultureNameId].Title;
            }
            return "";
        }
        #endregion
    }
}
