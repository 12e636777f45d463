/*
 * Province records are managed through a grid definition, a form validator, create/update/delete
 * operations that wrap the data-access layer, and cached ID/title lookups. Each write first
 * validates with form group "1", then calls the data-access layer and, on success, calls
 * RemoveCache so the lookup dictionaries are rebuilt on the next read. GetDictionaryTo and
 * GetDictionary store their results under keys built from Command and a country ID. The grid,
 * GetProvinceChosenList and GetName all read through GetDictionaryTo or the country dictionary.
 */
using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Lanravia.BLL
{
    public class ProvinceManager
    {
        /// <summary>
        /// Shared prefix for the grid name, action URLs, permission names and cache keys; for
        /// example "ProvinceEdit" is both the edit URL and the menu right checked before showing
        /// the edit button.
        /// </summary>
        private static string Command = "Province";

        /// <summary>
        /// Builds the paged province list: the country column turns countryId into a name through
        /// the country dictionary, showing "" for unknown IDs.
        /// </summary>
        public static UIContextBase.FlexiGrid GetGrid()
        {
            var clist = CountryManager.GetDictionaryTo();
            var model = UIContextBase.SimpleGrid(Command + "List").SetUsePager(true)

                             .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<Province>(m => m.ID), false, Align: "left", Width: 50))
                             .AddGridColumn(new GridColumn("国家/地区", "countryId", GridServiceFun.Creat<Province>(m => clist.Lanravia_GetOrDefault(m.countryId, "")), false, Align: "left", Width: 100))
                             .AddGridColumn(new GridColumn("名称", "title", GridServiceFun.Creat<Province>(m => m.title), false, Align: "left", Width: 200))

                             ;

            // Edit, add and delete buttons are added only for a logged-in admin holding the
            // matching "Province…" menu right; without a principal the grid still loads,
            // read-only.
            var txt_whereMenus = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (txt_whereMenus != null && txt_whereMenus.UserModel != null)
            {
                var tmpMenus = txt_whereMenus.UserModel;
                if (AdminHelper.CheckMenus(tmpMenus, Command + "Edit").success)
                {
                    // The row button opens "ProvinceEdit?id={id}", with {id} filled from the row's
                    // ID.
                    model.AddGridColumnButton(new GridColumnButton(Lanravia.Enum.GridColumnButtonType.OpenUrl, "修改", "Edit_ID", GridServiceFun.Creat<Province>(m => m.ID), "edit", Command + "Edit?id={id}", "", false, "center", 60));
                }

                if (AdminHelper.CheckMenus(tmpMenus, Command + "Add").success) { model.AddGridButton(new GridButton(Lanravia.Enum.GridButtonType.OpenUrl, "Add", "添加", Command + "Add", "add", " ")); }
                if (AdminHelper.CheckMenus(tmpMenus, Command + "Delete").success) { model.AddGridButton(new GridButton(Lanravia.Enum.GridButtonType.Multiple, "Delete", "删除", Command + "Delete", "delete", " ")); }
            }
            // Search filters are added for every caller, whatever their rights: a country dropdown
            // and a title text box.
            model.AddGridSearch(new GridSearch(Lanravia.Enum.DoNetControl.ChosenSelect, false, "countryId", "请选择国家/地区", "", 0, CountryManager.GetCountryChosenList()))
                  .AddGridSearch(new GridSearch(Lanravia.Enum.DoNetControl.TextBox, true, "title", "名称", "", 50));
            return model;

        }

        /// <summary>
        /// The only validated field is title, which must be 1 to 50 characters; groupName lets a
        /// caller place the same rule in another form group.
        /// </summary>
        public static UIContextBase.FormValidator GetFormValidator(string groupName)
        {
            var model = UIContextBase.SimpleFormValidator("基本信息", Command + "GetFormValidator")
                .SetGroup(groupName)
                          .AddFormValidatorItem((op) => op.Creat("名称", "title", Lanravia.Enum.DoNetControl.TextBox).SetDefaultValue("")
                          .SetOnShow("请输入名称", "请输入名称", "请输入名称")
                         .SetInputValidator(new InputValidator(Enum.FormValidType.Size, "1", "50", "名称请输入50字符以内", true)))
                        ;
            return model;
        }
        /// <summary>
        /// 页面表单（分组"1"）
        /// </summary>
        public static UIContextBase.FormValidator GetFormValidator()
        {
            return GetFormValidator("1");
        }
        /// <summary>
        /// Any write that changes a province calls this so cached dictionaries are dropped. The
        /// prefix removal matters because the lookups write keys with a country suffix, such as
        /// "Province_ls_3", which the two exact removals do not match.
        /// </summary>
        public static void RemoveCache()
        {
            CacheHelper.Remove(Command + "_ls_");
            CacheHelper.Remove(Command + "_sl_");
            CacheHelper.RemoveStart(Command + "_");

            // Also regenerates the country JSON after any province change.
            CountryManager.CreatJson();
        }

        public static ResultModel Insert(Province model)
        {
            var data = new ResultModel(Command);
            if (model == null)
            {
                data.Set(false, (int)Enum.ErrorType.HandleError, "获取信息失败！");
                return data;
            }
            // The validator's result replaces data, so a failed check returns its own message; on
            // success the command name is set back on it.
            data = GetFormValidator("1").Check(model);

            if (!data.success) { return data; }
            data.Set(Command);
            model.countryId = 1;
            // addTime and lastTime share one instant, and lastIp copies addIp, so a new row shows
            // no later edit.
            model.addTime = TimeHelper.Now;
            model.addIp = IPUrlHelper.GetIP();
            model.lastTime = model.addTime;
            model.lastIp = model.addIp;
            model.ID = DAL.ProvinceServices.Insert(model);

            // The data-access insert returns the new ID, and only a positive ID counts as success
            // and clears the cache.
            if (model.ID > 0)
            {
                RemoveCache();
                data.Set(true, (int)Enum.ErrorType.IsSuccess, "操作成功！", model);
            }
            else
            {
                data.Set(false, (int)Enum.ErrorType.SystemError, "操作失败！");
            }
            return data;
        }

        public static ResultModel Update(Province model)
        {
            var data = new ResultModel(Command);

            if (model == null)
            {
                data.Set(false, 2000, "获取信息失败！");
                return data;
            }
            data = GetFormValidator("1").Check(model);
            if (!data.success) { return data; }
            data.Set(Command);
            // Changes are applied to the stored row, not the submitted one, so fields outside the
            // form keep their stored values.
            var oldModel = GetModelbyId(model.ID);
            if (oldModel == null)
            {
                data.Set(false, 2002, "未找到该信息！");
                return data;
            }

            // The validator's item array is passed to choose which submitted values are copied
            // onto oldModel; here it lists only title.
            UI.SetChangeValue(oldModel, model, GetFormValidator("1").GetFormValidatorItemArray());
            oldModel.lastTime = TimeHelper.Now;
            oldModel.lastIp = IPUrlHelper.GetIP();
            var flag = DAL.ProvinceServices.Update(oldModel);
            if (flag)
            {
                RemoveCache();
                data.Set(true, 2003, "操作成功！", oldModel);

            }
            else
            {
                data.Set(false, 2004, "操作失败！");
            }

            return data;
        }

        public static ResultModel DeletebyId(long id)
        {
            var data = new ResultModel(Command);

            // A missing row is treated as already deleted: success with code 3000 and data 0, and
            // no cache clearing.
            var model = GetModelbyId(id);
            if (model == null)
            {
                data.Set(true, 3000, "操作成功！", 0);
                return data;
            }

            var flag = DAL.ProvinceServices.DeletebyId(id);

            if (flag)
            {
                RemoveCache();
                data.Set(true, 3002, "操作成功！");
            }
            else
            {
                data.Set(false, 3003, "操作失败！");
            }
            return data;
        }

        public static ResultModel DeleteList(IList<long> idlist)
        {
            var data = new ResultModel(Command);
            if (idlist == null || idlist.Count == 0)
            {
                data.Set(false, 4000, "请选择要删除的信息！");
                return data;
            }

            // Looks up the requested IDs before deleting; DeleteList returns early when none of
            // them match a stored row.
            var list = GetAllList(0, li => idlist.Contains(li.ID));
            if (list == null || list.Count == 0)
            {
                data.Set(false, 4001, "操作成功！");
                return data;
            }



            // The whole submitted list is passed on, including IDs the lookup above did not find.
            var flag = DAL.ProvinceServices.DeleteList(idlist);

            if (flag)
            {
                RemoveCache();
                data.Set(true, 4004, "操作成功！", flag);
            }
            else
            {
                data.Set(false, 4005, "操作失败！");
            }
            return data;
        }

        public static Province GetModelbyId(long ID)
        {
            return DAL.ProvinceServices.GetModelbyId(ID);
        }

        /// <summary>
        /// Fetches at most one row with an exactly equal title, ordered by ID, and returns null
        /// when none matches.
        /// </summary>
        public static Province GetModelbyName(string name)
        {
            var list = GetAllList(1, model => model.title == name, model => model.ID);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

        /// <summary>
        /// Paged query: doCount receives the total matching count from the data-access layer, and
        /// ordering is by one key with isDesc.
        /// </summary>
        public static IList<Province> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<Func<Province, object>> linqOrder = null, bool isDesc = false, Expression<Func<Province, bool>> linqWhere = null)
        {
            return DAL.ProvinceServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }

        /// <summary>
        /// Same paged query, but each dictionary entry pairs an order key with its direction flag.
        /// </summary>
        public static IList<Province> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<Province, object>>, bool> linqOrder, Expression<Func<Province, bool>> linqWhere = null)
        {
            return DAL.ProvinceServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }



        public static IList<Province> GetAllList(Int32 count = 0, Expression<Func<Province, bool>> linqWhere = null, Expression<Func<Province, object>> linqOrder = null, Boolean isDesc = false)
        {
            return DAL.ProvinceServices.GetAllList(count, linqWhere, linqOrder, isDesc);
        }

        public static IList<Province> GetAllList(Int32 count, Expression<Func<Province, bool>> linqWhere, Dictionary<Expression<Func<Province, object>>, bool> linqOrder)
        {
            return DAL.ProvinceServices.GetAllList(count, linqWhere, linqOrder);
        }

        public static long GetCount(Expression<Func<Province, bool>> linqWhere = null)
        {
            return DAL.ProvinceServices.GetCount(linqWhere);
        }

        #region json

        /// <summary>
        /// Maps province ID to title. countryId 0 means all countries, so GetDictionaryTo(0) and
        /// GetDictionaryTo(3) are cached under "Province_ls_0" and "Province_ls_3".
        /// </summary>
        public static Dictionary<int, string> GetDictionaryTo(int countryId = 0)
        {
            var list = (Dictionary<int, string>)CacheHelper.Get(Command + "_ls_" + countryId.ToString());
            if (list == null)
            {
                var qp = MyExtensions.True<Province>()
                    ;
                if (countryId>0)
                {
                    // Adds the country condition to the always-true predicate only for a positive
                    // ID; zero or negative returns every province.
                    qp = MyExtensions.And(qp, m => m.countryId == countryId);
                }
                var ilist = GetAllList(0, qp, m => m.ID);
                list = new Dictionary<int, string>();
                if (ilist != null)
                {
                    foreach (var li in ilist)
                    {
                        list.Add(li.ID, li.title);
                    }
                    // Only a non-null query result is cached; a null result gives an empty,
                    // uncached dictionary, so the query runs again on the next call.
                    CacheHelper.Set(Command + "_ls_" + countryId.ToString(), list);
                }
            }
            return list;
        }

        /// <summary>
        /// Reverse lookup from title to ID, cached separately under "Province_sl_" plus the country
        /// ID.
        /// </summary>
        public static Dictionary<string, int> GetDictionary(int countryId = 0)
        {
            var list = (Dictionary<string, int>)CacheHelper.Get(Command + "_sl_" + countryId.ToString());
            if (list == null)
            {
                var qp = MyExtensions.True<Province>()
                    ;
                if (countryId > 0)
                {
                    qp = MyExtensions.And(qp, m => m.countryId == countryId);
                }
                var ilist = GetAllList(0, qp, m => m.ID);
                list = new Dictionary<string, int>();
                if (ilist != null)
                {
                    foreach (var li in ilist)
                    {
                        // Titles can repeat, so the first row in the ID order requested keeps the
                        // title. For example, with ID 4 and ID 9 both named "North", "North" maps
                        // to 4.
                        if (!list.ContainsKey(li.title))
                        {
                            list.Add(li.title, li.ID);
                        }
                    }
                    CacheHelper.Set(Command + "_sl_" + countryId.ToString(), list);
                }
            }
            return list;
        }

        /// <summary>
        /// Turns the ID/title dictionary into enabled dropdown options, each ID written as a
        /// string; with no provinces the list is empty, not null.
        /// </summary>
        public static IList<ChosenDisableModel> GetProvinceChosenList(int countryId = 0)
        {
            var list = new List<ChosenDisableModel>();
            var dir = GetDictionaryTo(countryId);
            if (dir != null && dir.Count > 0)
            {
                foreach (var d in dir)
                {
                    list.Add(new ChosenDisableModel() { Value = d.Key.ToString(), Title = d.Value, Disabled = false });
                }
            }
            return list;
        }

        /// <summary>
        /// Always searches the all-country dictionary, so any province ID resolves regardless of
        /// country; an unknown ID returns "".
        /// </summary>
        public static string GetName(int id)
        {
            var dic = GetDictionaryTo();
            if (dic.ContainsKey(id))
            {
                return dic[id];
            }
            return "";
        }
        #endregion

    }
}
