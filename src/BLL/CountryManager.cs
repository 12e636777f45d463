/*
 * Manages country records for the admin back end. It builds the list grid and form validator,
 * checks and writes changes through DAL.CountryServices, and serves cached lookups. Insert and
 * Update first run the validator from GetFormValidator. They then look for duplicate names and
 * codes through GetModelbyName and GetModelbyCode before writing. Every successful insert, update
 * or delete calls RemoveCache, which clears the cached lists and rebuilds world.json through
 * CreatJson. The readers GetDictionaryTo, GetDictionaryToEn and GetDictionary fill the cache on a
 * miss under Command-prefixed keys, and RemoveCache clears those keys.
 */
using Lanravia.Enum;
using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;

namespace Lanravia.BLL
{
    public class CountryManager
    {
        #region 视图控件与验证方法
        /// <summary>
        /// Shared prefix for the grid and validator names, the permission menu keys (CountryEdit,
        /// CountryAdd, CountryDelete), the action URLs and every cache key, so changing it changes
        /// all of these together.
        /// </summary>
        private static string Command = "Country";

        /// <summary>
        /// 获取列表容器
        /// </summary>
        /// <returns></returns>
        public static UIContextBase.FlexiGrid GetGrid()
        {
            // Paging is switched on here, so the grid asks for data page by page, which matches
            // the paged GetAllList overloads.
            UIContextBase.FlexiGrid grid = UIContextBase.SimpleGrid(Command + "List").SetUsePager(true);
            grid.AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<Country>(m => m.ID), false, "left", 50));
            grid.AddGridColumn(new GridColumn("国际代码", "CountryCode", GridServiceFun.Creat<Country>(m => m.CountryCode), false, "center", 60));
            grid.AddGridColumn(new GridColumn("电话区号", "PhoneCode", GridServiceFun.Creat<Country>(m => m.PhoneCode), false, "center", 60));
            grid.AddGridColumn(new GridColumn("名称", "title", GridServiceFun.Creat<Country>(m => m.title), false, "left", 200));
            grid.AddGridColumn(new GridColumn("英文名称", "titleEn", GridServiceFun.Creat<Country>(m => m.titleEn), false, "left", 200));

            // Row and toolbar buttons depend on the current admin. With no principal or no user
            // model, the grid still gets its columns and search boxes but no edit, add or delete
            // controls.
            AuthorizeIdentity<PermissionsAdmin> identity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (identity != null && identity.UserModel != null)
            {
                // Each button is added only when CheckMenus succeeds for the matching
                // Command-based menu key, so a user can be allowed to edit without being allowed
                // to delete.
                if (AdminHelper.CheckMenus(identity.UserModel, Command + "Edit").success)
                {
                    // The edit button opens the CountryEdit URL, and its {id} placeholder sits
                    // beside the ID value selector given to the button.
                    grid.AddGridColumnButton(new GridColumnButton(GridColumnButtonType.OpenUrl, "修改", "Edit_ID", GridServiceFun.Creat<Country>(m => m.ID),
                        @"edit", Command + "Edit?id={id}", "", false, "center", 60));
                }
                if (AdminHelper.CheckMenus(identity.UserModel, Command + "Add").success)
                {
                    grid.AddGridButton(new GridButton(GridButtonType.OpenUrl, "Add", "添加", Command + "Add", "add", " "));
                }
                if (AdminHelper.CheckMenus(identity.UserModel, Command + "Delete").success)
                {
                    // Delete is a Multiple-type button, so it works on the rows the user selects;
                    // this feeds DeleteList rather than DeletebyId.
                    grid.AddGridButton(new GridButton(GridButtonType.Multiple, "Delete", "删除", Command + "Delete", "delete", " "));
                }
            }
            // The boolean differs between the name box (false) and the code and phone boxes
            // (true).
            grid.AddGridSearch(new GridSearch(DoNetControl.TextBox, false, "title", "名称", "", 50, "", ""))
                .AddGridSearch(new GridSearch(DoNetControl.TextBox, true, "CountryCode", "代码", "", 50, "", ""))
                .AddGridSearch(new GridSearch(DoNetControl.TextBox, true, "PhoneCode", "电话区号", "", 50, "", ""));
            return grid;
        }


        /// <summary>
        /// 获取表单验证
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public static UIContextBase.FormValidator GetFormValidator(string groupName)
        {
            // The same item list serves two purposes: Insert and Update check it, and Update
            // passes it to UI.SetChangeValue, which uses it to decide which fields it may copy.
            // Per the messages, CountryCode may be 0 to 10 characters and PhoneCode 0 to 8, so
            // both are optional. title must be 1 to 50 and titleEn 1 to 100, so an empty name
            // fails, and so does an 11-character code.
            return UIContextBase.SimpleFormValidator("基本信息", Command + "GetFormValidator").SetGroup(groupName)
                .AddFormValidatorItem(op => { op.Creat("国际代码", "CountryCode", DoNetControl.TextBox).SetDefaultValue("").SetOnShow("请输入国际代码", "请输入国际代码").SetInputValidator(new InputValidator(FormValidType.Size, "0", "10", "国际代码请输入10字符以内")); })
                .AddFormValidatorItem(op => { op.Creat("电话区号", "PhoneCode", DoNetControl.TextBox).SetDefaultValue("").SetOnShow("请输入电话区号", "请输入电话区号").SetInputValidator(new InputValidator(FormValidType.Size, "0", "8", "电话区号请输入8字符以内")); })
                .AddFormValidatorItem(op => { op.Creat("名称", "title", DoNetControl.TextBox).SetDefaultValue("").SetOnShow("请输入名称", "请输入名称", "请输入名称").SetInputValidator(new InputValidator(FormValidType.Size, "1", "50", "名称请输入50字符以内")); })
                .AddFormValidatorItem(op => { op.Creat("英文名称", "titleEn", DoNetControl.TextBox).SetDefaultValue("").SetOnShow("请输入英文名称", "请输入英文名称", "请输入英文名称").SetInputValidator(new InputValidator(FormValidType.Size, "1", "100", "英文名称请输入100字符以内")); })
                ;
        }

        /// <summary>
        /// 获取表单验证（分组"1"）
        /// </summary>
        public static UIContextBase.FormValidator GetFormValidator()
        {
            // Group "1" is the group that Insert and Update also pass explicitly.
            return GetFormValidator("1");
        }
        #endregion

        #region 生成静态Json
        /// <summary>
        /// 城市省市
        /// </summary>
        [Serializable]
        public class CountryJson
        {
            /// <summary>
            /// 内容唯一编号
            /// </summary>
            public long ID { get; set; }

            /// <summary>
            /// Filled from ProvinceManager.GetDictionaryTo for this country; it stays null when
            /// that call returns null.
            /// </summary>
            public IList<ProvinceJson> List { get; set; }

            public string TitleCn { get; set; } = string.Empty;

            public string TitleEN { get; set; } = string.Empty;
        }

        /// <summary>
        /// 生成城市省市json文件
        /// </summary>
        [Serializable]
        public class ProvinceJson
        {
            public long ID { get; set; }

            public string Title { get; set; } = string.Empty;
        }

        /// <summary>
        /// 生成Json
        /// </summary>
        public static void CreatJson()
        {
            // The file is written to a fixed path under the web root, and the parent folder is
            // created first so the write does not fail on a fresh deployment.
            string filePath = FileHelper.WwwrootMapPath("~/Content/js/world.json");
            FileHelper.EnsureParentDirectory(filePath);
            // Reads the cached country list, so the output follows its titleEn order. The Select
            // is lazy, so the province lookups run when the serializer enumerates the sequence.
            var ls = GetDictionary()?.Select(c => new CountryJson()
            {
                ID = c.ID,
                TitleCn = c.title,
                TitleEN = c.titleEn,
                List = ProvinceManager.GetDictionaryTo(c.ID)?.Select(p => new ProvinceJson()
                {
                    ID = p.Key,
                    Title = p.Value
                })?.ToList()
            });

            // When no country list can be loaded, an empty list is written instead, so the file
            // still holds an empty collection.
            if (ls == null)
            {
                ls = new List<CountryJson>();
            }

            // WriteAllText replaces the whole file each time, encoded as UTF-8.
            System.IO.File.WriteAllText(filePath, ls.Lanravia_ToJsonString(), System.Text.Encoding.UTF8);
        }
        #endregion

        #region 通用操作方法
        /// <summary>
        /// 清除缓存并重新生成Json
        /// </summary>
        public static void RemoveCache()
        {
            // Clears the numeric-key name dictionary and the sorted country list under their exact
            // keys.
            CacheHelper.Remove(Command + "_ls_");
            CacheHelper.Remove(Command + "_sl_");
            // The English-name dictionary key (Command + "_ls_En") is not named above, so only
            // this prefix call can reach it.
            CacheHelper.RemoveStart(Command + "_");
            // Rebuilt after the cache is cleared, so GetDictionary reloads from the database and
            // the JSON file does not hold the old list.
            CreatJson();
        }

        /// <summary>
        /// 添加信息
        /// </summary>
        /// <param name="model">要添加的信息详细</param>
        /// <returns></returns>
        public static ResultModel Insert(Country model)
        {
            // Starts as a failure result; each early return overwrites it with a specific code and
            // message.
            ResultModel result = new ResultModel(Command, 0, false);
            if (model == null)
            {
                result.Set(false, (int)ErrorType.HandleError, "获取信息失败！", null);
                return result;
            }

            // A failed check returns the validator's own result unchanged, so the caller sees
            // which field failed.
            result = GetFormValidator("1").Check(model, false);
            if (!result.success)
            {
                return result;
            }
            // The validator's result object is reused from here on, and this call brings its
            // Command back to this manager's value.
            result.Set(Command);
            //验证
            if (GetModelbyName(model.title) != null)
            {
                result.Set(false, 1001, "该名称已存在！", null);
                return result;
            }
            // A blank code skips the uniqueness check, so many countries may have no code, but a
            // filled-in code must be unused.
            if (!string.IsNullOrEmpty(model.CountryCode) && GetModelbyCode(model.CountryCode) != null)
            {
                result.Set(false, 1004, "该国家代码已存在！", null);
                return result;
            }
            //业务处理
            model.addTime = TimeHelper.Now;
            // Creation and last-change stamps start identical; Update later moves only the
            // last-change pair.
            model.addIp = IPUrlHelper.GetIP();
            model.lastTime = model.addTime;
            model.lastIp = model.addIp;
            // The DAL returns the new key, and a value of zero or below is treated as a failed
            // insert.
            model.ID = DAL.CountryServices.Insert(model);

            //结果返回
            if (model.ID <= 0)
            {
                // The cache is left alone on failure, so cached lists stay as they were.
                result.Set(false, (int)ErrorType.SystemError, "操作失败！", null);
                return result;
            }
            //业务逻辑代码
            RemoveCache();
            result.Set(true, (int)ErrorType.IsSuccess, "操作成功！", model);
            return result;
        }
        /// <summary>
        /// 更新信息
        /// </summary>
        /// <param name="model">要更新的参数详细</param>
        /// <returns></returns>
        public static ResultModel Update(Country model)
        {
            // Error codes in this method are in the 2000 range, matching the 1000, 3000 and 4000
            // ranges of the other write methods.
            ResultModel result = new ResultModel(Command, 0, false);
            if (model == null)
            {
                result.Set(false, 2000, "获取信息失败！", null);
                return result;
            }
            result = GetFormValidator("1").Check(model, false);
            if (!result.success)
            {
                return result;
            }
            result.Set(Command);
            // A code or name match on the same ID is the record itself and is allowed. For
            // example, saving ID 5 with its own code passes, while reusing the code held by ID 7
            // returns 2005.
            Country ent = string.IsNullOrEmpty(model.CountryCode) ? null : GetModelbyCode(model.CountryCode);
            if (ent != null && !(ent.ID == model.ID))
            {
                result.Set(false, 2005, "该国家代码已存在！", null);
                return result;
            }
            ent = GetModelbyName(model.title);
            if (ent != null && !(ent.ID == model.ID))
            {
                result.Set(false, 2001, "该名称已存在！", null);
                return result;
            }
            // The duplicate checks run before this lookup, so an unknown ID whose code or name is
            // already taken reports 2005 or 2001 rather than 2002.
            ent = GetModelbyId(model.ID);
            if (ent == null)
            {
                result.Set(false, 2002, "未找到该信息！", null);
                return result;
            }
            //业务处理
            UI.SetChangeValue(ent, model, GetFormValidator("1").GetFormValidatorItemArray(), null, true);//将UI中改变的值复制到ent中，作为要更新到实际数据库的数据
            ent.lastTime = TimeHelper.Now;
            ent.lastIp = IPUrlHelper.GetIP();

            //结果返回
            if (!DAL.CountryServices.Update(ent))
            {
                result.Set(false, 2004, "操作失败！", null);
                return result;
            }
            //业务逻辑代码
            RemoveCache();
            // Returns the merged stored entity rather than the incoming model, so the caller sees
            // the saved field values.
            result.Set(true, 2003, "操作成功！", ent);
            return result;
        }
        /// <summary>
        /// 根据ID删除数据
        /// </summary>
        /// <param name="id">信息ID值</param>
        /// <returns></returns>
        public static ResultModel DeletebyId(long id)
        {
            ResultModel result = new ResultModel(Command, 0, false);
            // A missing ID counts as already deleted: it returns success code 3000 without calling
            // the DAL or clearing the cache.
            if (GetModelbyId(id) == null)
            {
                result.Set(true, 3000, "操作成功！", 0);
                return result;
            }
            if (!DAL.CountryServices.DeletebyId(id))
            {
                result.Set(false, 3003, "操作失败！", null);
                return result;
            }
            RemoveCache();
            result.Set(true, 3002, "操作成功！", null);
            return result;
        }
        /// <summary>
        /// 删除信息根据ids
        /// </summary>
        /// <param name="idlist">ids</param>
        /// <returns></returns>
        public static ResultModel DeleteList(IList<long> idlist)
        {
            ResultModel result = new ResultModel(Command, 0, false);
            // A null or empty list fails with 4000 before any query.
            if (idlist == null || idlist.Count == 0)
            {
                result.Set(false, 4000, "请选择要删除的信息！", null);
                return result;
            }
            // Checks only that at least one of the given IDs exists. When none exist, the method
            // returns 4001 with success false and does not call the DAL.
            IList<Country> ls = GetAllList(0, li => idlist.Contains(li.ID));
            if (ls == null || ls.Count == 0)
            {
                result.Set(false, 4001, "操作成功！", null);
                return result;
            }
            // The full incoming list, including any IDs not found above, is passed to the DAL.
            bool b = DAL.CountryServices.DeleteList(idlist);
            //结果返回
            if (!b)
            {
                result.Set(false, 4005, "操作失败！", null);
                return result;
            }
            //业务逻辑代码
            RemoveCache();
            result.Set(true, 4004, "操作成功！", b);
            return result;
        }

        /// <summary>
        /// 根据ID查找信息
        /// </summary>
        /// <param name="ID">ID号</param>
        /// <returns></returns>
        public static Country GetModelbyId(long ID)
        {
            Country res = DAL.CountryServices.GetModelbyId(ID);
            return res;
        }

        /// <summary>
        /// 根据名称查找
        /// </summary>
        /// <param name="name">名称</param>
        /// <returns></returns>
        public static Country GetModelbyName(string name)
        {
            // Exact title match, limited to one row and ordered by ID ascending, so among
            // duplicate titles the lowest ID wins.
            IList<Country> ls = GetAllList(1, model => model.title == name, model => model.ID, false);
            if (ls != null && ls.Count > 0)
            {
                return ls[0];
            }
            return null;
        }

        /// <summary>
        /// 根据国家代码查找
        /// </summary>
        /// <param name="code">国家代码</param>
        /// <returns></returns>
        public static Country GetModelbyCode(string code)
        {
            // Same lookup as GetModelbyName, but on CountryCode; Insert and Update never call it
            // with a blank code.
            IList<Country> ls = GetAllList(1, model => model.CountryCode == code, model => model.ID, false);
            if (ls != null && ls.Count > 0)
            {
                return ls[0];
            }
            return null;
        }
        #endregion

        #region 查询业务封装
        /// <summary>
        /// 根据条件查找符合条件的信息(排序，字段验证）
        /// </summary>
        /// <param name="pageSize">每页数量</param>
        /// <param name="pageIndex">页码</param>
        /// <param name="doCount">总数</param>
        /// <param name="order">排序Lambda表达式</param>
        /// <param name="isDesc">是否降序</param>
        /// <param name="where">查询条件Lambda表达式</param>
        /// <returns></returns>
        public static IList<Country> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<Func<Country, object>> linqOrder = null, bool isDesc = false, Expression<Func<Country, bool>> linqWhere = null)
        {
            // Paged query that reports the total match count through doCount, so a grid can size
            // its pager.
            return DAL.CountryServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }

        /// <summary>
        /// 根据条件查找符合条件的信息(排序，字段验证）
        /// </summary>
        /// <param name="pageSize">每页数量</param>
        /// <param name="pageIndex">页码</param>
        /// <param name="doCount">总数</param>
        /// <param name="linqOrders">排序Lambda表达式集合</param>
        /// <param name="isDesc">是否降序</param>
        /// <param name="where">查询条件Lambda表达式</param>
        /// <returns></returns>
        public static IList<Country> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<Country, object>>, bool> linqOrder, Expression<Func<Country, bool>> linqWhere = null)
        {
            // Same as above, but with several sort keys; each dictionary entry's bool sets that
            // key's direction.
            return DAL.CountryServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }

        /// <summary>
        /// 根据条件查找符合的set集(排序，字段验证）
        /// </summary>
        /// <param name="count">返回数量</param> 
        /// <param name="linqOrder">排序Lambda表达式</param>
        /// <param name="isDesc">是否降序</param>
        /// <param name="where">查询条件Lambda表达式</param>
        /// <returns></returns>
        public static IList<Country> GetAllList(int count = 0, Expression<Func<Country, bool>> linqWhere = null, Expression<Func<Country, object>> linqOrder = null, bool isDesc = false)
        {
            // Unpaged query; the manager's own loaders call it with count 0 and a null filter.
            return DAL.CountryServices.GetAllList(count, linqWhere, linqOrder, isDesc);
        }

        /// <summary>
        /// 根据条件查找符合的set集(排序，字段验证）
        /// </summary>
        /// <param name="count">返回数量</param> 
        /// <param name="linqOrders">排序Lambda表达式集合</param>
        /// <param name="where">查询条件Lambda表达式</param>
        /// <returns></returns>
        public static IList<Country> GetAllList(int count, Expression<Func<Country, bool>> linqWhere, Dictionary<Expression<Func<Country, object>>, bool> linqOrder)
        {
            return DAL.CountryServices.GetAllList(count, linqWhere, linqOrder);
        }

        /// <summary>
        /// 根据条件查找符合条件的数量(字段验证）
        /// </summary>
        /// <param name="where">查询条件Lambda表达式</param>
        /// <returns></returns>
        public static long GetCount(Expression<Func<Country, bool>> linqWhere = null)
        {
            return DAL.CountryServices.GetCount(linqWhere);
        }

        /// <summary>
        /// 获取缓存英文字典
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetDictionaryToEn()
        {
            // Keys are the ID as text, for example ID 5 gives "5", and values are English names.
            object objLs = CacheHelper.Get(Command + "_ls_En");
            Dictionary<string, string> ls;
            if (objLs == null)
            {
                IList<Country> lsObj = GetAllList(0, null, m => m.ID, false);
                ls = new Dictionary<string, string>();
                // A null query result returns an empty dictionary without caching it, so the next
                // call queries again.
                if (lsObj != null)
                {
                    foreach (Country param in lsObj)
                    {
                        // Dictionary.Add throws if two rows share the same ID text.
                        ls.Add((param.ID + ""), param.titleEn);
                    }
                    CacheHelper.Set(Command + "_ls_En", ls);
                }
            }
            else
            {
                ls = (Dictionary<string, string>)objLs;
            }
            return ls;
        }
        /// <summary>
        /// 获取缓存字典
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, string> GetDictionaryTo()
        {
            // Cached under Command + "_ls_", which RemoveCache clears by name.
            object objLs = CacheHelper.Get(Command + "_ls_");
            Dictionary<int, string> ls;
            if (objLs == null)
            {
                IList<Country> lsObj = GetAllList(0, null, m => m.ID, false);
                ls = new Dictionary<int, string>();
                if (lsObj != null)
                {
                    foreach (Country param in lsObj)
                    {
                        ls.Add(param.ID, param.title);
                    }
                    // Only a non-null query result is cached; an empty table gives an empty cached
                    // dictionary.
                    CacheHelper.Set(Command + "_ls_", ls);
                }
            }
            else
            {
                ls = (Dictionary<int, string>)objLs;
            }
            return ls;
        }

        /// <summary>
        /// 获取缓存列表
        /// </summary>
        /// <returns></returns>
        public static IList<Country> GetDictionary()
        {
            // Unlike the two dictionaries, this list is sorted by titleEn, and CreatJson relies on
            // it.
            object obj = CacheHelper.Get(Command + "_sl_");
            IList<Country> ls;
            if (obj == null)
            {
                // A null result is returned as null and not cached, so callers such as CreatJson
                // must handle null.
                ls = GetAllList(0, null, m => m.titleEn, false);
                if (ls != null)
                {
                    CacheHelper.Set(Command + "_sl_", ls);
                }
            }
            else
            {
                ls = (IList<Country>)obj;
            }
            return ls;
        }

        /// <summary>
        /// 获取国家列表
        /// </summary>
        /// <returns></returns>
        public static IList<ChosenDisableModel> GetCountryChosenList()
        {
            // Every country is offered as an enabled option whose value is the ID as text. When no
            // countries load, an empty list is returned rather than null.
            IList<ChosenDisableModel> r = new List<ChosenDisableModel>();
            Dictionary<int, string> ls = GetDictionaryTo();
            if (ls != null && ls.Count > 0)
            {
                foreach (var item in ls)
                {
                    r.Add(new ChosenDisableModel() { Value = item.Key.ToString(), Title = item.Value, Disabled = false });
                }
            }
            return r;
        }

        /// <summary>
        /// 获取名称
        /// </summary>
        /// <returns></returns>
        public static string GetName(int id)
        {
            // GetDictionaryTo never returns null on a cache miss, so the lookup can go straight to
            // ContainsKey; an unknown ID gives an empty string.
            var dics = GetDictionaryTo();
            if (dics.ContainsKey(id))
            {
                return dics[id];
            }
            return "";
        }
        /// <summary>
        /// 获取国家英文名称
        /// </summary>
        /// <returns></returns>
        public static string GetEnName(int id)
        {
            // The int is turned into text the same way the keys were built, so ID 5 looks up "5";
            // an unknown ID gives an empty string.
            var dics = GetDictionaryToEn();
            if (dics.ContainsKey(id + ""))
            {
                return dics[id + ""];
            }
            return "";
        }
        #endregion
    }
}
