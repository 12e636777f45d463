/*
 * Manages county/district (Area) records. It builds the list grid and the edit form, validates and
 * saves inserts, updates and deletes through AreaServices, and serves cached area lookups filtered
 * by city. Every write that succeeds calls RemoveCache with a city ID, which drops the cached
 * lookups and then calls CountryManager.CreatJson. Insert and Update check input with a form built
 * from the submitted provinceId, and Update also passes that form's item array when it copies
 * fields onto the stored row. The grid and form take their province and city options from
 * ProvinceManager and CityManager.
 */
using Lanravia.DAL;
using Lanravia.Enum;
using Lanravia.Models;
using Lanravia.MySystemData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using static Lanravia.UIContextBase;

namespace Lanravia.BLL
{
    public class AreaManager
    {

        #region 通用方法

        /// <summary>
        /// Shared prefix for the grid and form names, the permission keys checked in GetGrid (e.g.
        /// "AreaEdit"), the action URLs and every cache key, such as "Area_ls_5".
        /// </summary>
        static string Command = "Area";

        #region 获取grid列表

        /// <summary>
        /// Builds the paged area grid. Edit, add and delete buttons appear only for a signed-in
        /// user whose menus pass the matching check.
        /// </summary>
        public static FlexiGrid GetGrid()
        {
            // Both lookups are fetched with 0, which gives the unfiltered lists. The column
            // lambdas capture them, so each row resolves its province and city names from memory,
            // with an empty string as the fallback, instead of running a query per row.
            Dictionary<int, string> proList = ProvinceManager.GetDictionaryTo(0);
            Dictionary<int, string> cityList = CityManager.GetDictionaryTo(0);

            FlexiGrid grid = UIContextBase.SimpleGrid(Command + "List").SetUsePager(true)
                .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<Area>(m => m.ID), false, "left", 50))
                .AddGridColumn(new GridColumn("省/直辖市", "provinceId", GridServiceFun.Creat<Area>(m => proList.Lanravia_GetOrDefault(m.provinceId, "")), false, "left", 100))
                .AddGridColumn(new GridColumn("城市", "cityId", GridServiceFun.Creat<Area>(m => cityList.Lanravia_GetOrDefault(m.cityId, "")), false, "left", 150))
                .AddGridColumn(new GridColumn("县/区名", "title", GridServiceFun.Creat<Area>(m => m.title), false, "left", 200))
                ;

            // With no principal or user model, the grid is returned with its columns and search
            // fields only, and gets no action buttons.
            AuthorizeIdentity<PermissionsAdmin> authState = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (authState != null && authState.UserModel != null)
            {
                // Each permission is checked on its own, so a user may, for example, get the
                // delete button without the edit column.
                if (AdminHelper.CheckMenus(authState.UserModel, Command + "Edit").success)
                {
                    grid
                        .AddGridColumnButton(new GridColumnButton(GridColumnButtonType.OpenUrl, "修改", "Edit_ID", GridServiceFun.Creat<Area>(m => m.ID), "edit", Command + "Edit?id={id}", "", false, "center", 60, false))

                    ;
                }
                if (AdminHelper.CheckMenus(authState.UserModel, Command + "Add").success)
                {
                    grid
                        .AddGridButton(new GridButton(GridButtonType.OpenUrl, "Add", "添加", Command + "Add", "add", " "));
                }
                if (AdminHelper.CheckMenus(authState.UserModel, Command + "Delete").success)
                {
                    grid
                        .AddGridButton(new GridButton(GridButtonType.Multiple, "Delete", "删除", Command + "Delete", "delete", " "));
                }
            }

            // When the province search select changes, this script reloads the city search select
            // with the chosen province and the currently selected city, then re-renders the form.
            string onchange = ScriptHelper.GetBindScript("#curtomerGrid_provinceId", "change", "bindselect(\"#curtomerGrid_cityId\",\"/api/web/getcityselect\",{\"provinceId\":$(this).find(\"option:selected\").val(),\"cityId\":$(\"#curtomerGrid_cityId\").find(\"option:selected\").val()},function(){renderForm();});");

            // Firing change once on load narrows the city options to the initially selected
            // province. Without it, the city select would keep the full list built below until the
            // user changes the province.
            onchange += "$('#curtomerGrid_provinceId').change();";
            // The city search starts with every city; the province change handler above replaces
            // its options.
            grid
                    .AddGridSearch(new GridSearch(DoNetControl.ChosenSelect, false, "provinceId", "请选择省/直辖市", "", 0, ProvinceManager.GetProvinceChosenList()).Append(onchange))
                    .AddGridSearch(new GridSearch(DoNetControl.ChosenSelect, false, "cityId", "请选择城市", "", 0, CityManager.GetCityChosenList()))
                    .AddGridSearch(new GridSearch(DoNetControl.TextBox, true, "title", "县/区名", ""));


            return grid;
        }




        #endregion

        #region 获取FormValidator表单


        /// <summary>
        /// 获取FormValidator表单
        /// </summary>
        /// <returns></returns>

        public static FormValidator GetFormValidator(string groupName, int provinceId)
        {
            // The city options depend on provinceId, so callers pass the province of the record
            // being checked. Both selects use a Size rule from "1" to int.MaxValue as strings, and
            // the title must be 1 to 50 characters.
            FormValidator formValidator = UIContextBase.SimpleFormValidator("基本信息", Command + "GetFormValidator")
                .SetGroup(groupName)

                 .AddFormValidatorItem(op => op.Creat("省/直辖市", "provinceId", DoNetControl.ChosenSelectDisable)
                  .SetDefaultValue("").SetParam(ProvinceManager.GetProvinceChosenList())
                 .SetOnShow("请选择省/直辖市", "请选择省/直辖市", "请选择省/直辖市")
                 .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue + "", "请选择省/直辖市", true))
                 )
                 .AddFormValidatorItem(op => op.Creat("城市", "cityId", DoNetControl.ChosenSelectDisable)
                  .SetDefaultValue("").SetParam(CityManager.GetCityChosenList(provinceId))
                 .SetOnShow("请选择城市", "请选择城市", "请选择城市")
                 .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue + "", "请选择城市", true))
                 )
               .AddFormValidatorItem(op => op.Creat("县/区名", "title", DoNetControl.TextBox)
                .SetDefaultValue("")
                .SetOnShow("请输入县/区名", "请输入县/区名", "请输入县/区名")
                .SetInputValidator(new InputValidator(FormValidType.Size, "1", "50", "县/区名请输入1-50字符", true))

                )
                ;



            return formValidator;
        }




        #endregion

        #region 缓存

        /// <summary>
        /// The argument is a city ID, because area lookups are keyed by city, whatever the
        /// parameter name says. For example, 7 removes "Area_ls_7" and "Area_sl_7"; the unfiltered
        /// "Area_ls_0" is always removed too, because it holds areas from every city.
        /// </summary>
        public static void RemoveCache(long proId)
        {
            CacheHelper.Remove(Command + "_ls_" + proId);
            CacheHelper.Remove(Command + "_sl_" + proId);
            CacheHelper.Remove(Command + "_ls_" + (0));
            // RemoveStart is then given the bare "Area_" prefix. CountryManager.CreatJson runs on
            // every call, so Update, which calls this twice, runs it twice.
            CacheHelper.RemoveStart(Command + "_");

            //缓存生成
            CountryManager.CreatJson();
        }

        #endregion

        #region 添加

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static ResultModel Insert(Area model)
        {
            ResultModel result = new ResultModel(Command);
            // A null model is rejected with ErrorType.HandleError before any validation.
            if (model == null)
            {
                result.Set(false, (int)ErrorType.HandleError, "获取信息失败！");
                return result;
            }

            //检查数据
            result = GetFormValidator("1", model.provinceId).Check(model);
            // Validation is built with the submitted provinceId so the city choices match that
            // province. A failed check returns the validator's own result unchanged.
            if (result.success == false) { return result; }

            result.Set(Command);

            // The creation and last-change stamps get the same time and IP, so a new row starts
            // with lastTime equal to addTime.
            model.addTime = TimeHelper.Now;
            model.addIp = IPUrlHelper.GetIP();
            model.lastTime = model.addTime;
            model.lastIp = model.addIp;

            //添加
            model.ID = AreaServices.Insert(model);
            // An ID of zero or below from AreaServices.Insert counts as failure, and the caches
            // are left untouched.
            if (model.ID <= 0)
            {
                result.Set(false, (int)ErrorType.SystemError, "操作失败！");
                return result;
            }
            // The cache is cleared only after a successful insert, keyed by the new row's cityId.
            RemoveCache(model.cityId);
            result.Set(true, (int)ErrorType.IsSuccess, "操作成功！", model);
            return result;
        }

        #endregion

        #region 修改(使用自增加主键ID单条修改)

        /// <summary>
        /// 修改(使用自增加主键ID单条修改)
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static ResultModel Update(Area model)
        {
            ResultModel result = new ResultModel(Command);
            if (model == null)
            {
                result.Set(false, 2000, "获取信息失败！");
                return result;
            }

            //检查数据
            result = GetFormValidator("1", model.provinceId).Check(model);
            if (result.success == false) { return result; }
            result.Set(Command);

            // The stored row, not the submitted model, is what gets saved. An unknown ID stops
            // with code 2002 before anything is written.
            Models.Area area = GetModelbyId(model.ID);
            if (area == null)
            {
                result.Set(false, 2002, "未找到该信息！");
                return result;
            }
            // The old cityId is read before the submitted values are copied in. If an area moves
            // to another city, both the old city's lookups and the new city's must be cleared.
            long proId = area.cityId;
            //修改
            UI.SetChangeValue(area, model, GetFormValidator("1", model.provinceId).GetFormValidatorItemArray(), null, true);

            // The stamps are set after the copy, so they reflect this save whatever the submitted
            // model holds.
            area.lastTime = TimeHelper.Now;
            area.lastIp = IPUrlHelper.GetIP();

            //修改
            if (AreaServices.Update(area))
            {
                // For example, moving an area from city 3 to city 8 clears the keys for 3 and then
                // for 8. When the city is unchanged, the same keys are simply cleared twice.
                RemoveCache(proId);
                RemoveCache(area.cityId);

                result.Set(true, 2003, "操作成功！", area);
                return result;
            }


            result.Set(false, 2004, "操作失败！");
            return result;
        }

        #endregion

        #region 根据自增加主键ID删除

        /// <summary>
        /// 根据自增加主键ID删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ResultModel DeletebyId(long id)
        {
            ResultModel result = new ResultModel(Command);
            //获取详情
            Models.Area model = GetModelbyId(id);
            // A row that no longer exists counts as already deleted. It reports success with code
            // 3000 and does not call AreaServices or touch the cache.
            if (model == null) { result.Set(true, 3000, "操作成功！", 0); return result; } //已为删除状态(成功)

            //根据自增加主键ID删除
            if (AreaServices.DeletebyId(id))
            { RemoveCache(model.cityId); result.Set(true, 3002, "操作成功！"); return result; }
            result.Set(false, 3003, "操作失败！");
            return result;
        }


        #endregion




        #region 批量根据主键ID编号删除

        /// <summary>
        /// Deletes several areas in one AreaServices call.
        /// </summary>
        public static ResultModel DeleteList(IList<long> idlist)
        {
            ResultModel result = new ResultModel(Command);
            // A null or empty ID list is rejected with code 4000 before any query runs.
            if (idlist == null || idlist.Count == 0) { result.Set(false, 4000, "请选择要删除的信息！"); return result; }
            //获取详情
            IList<Models.Area> list = GetAllList(0, li => idlist.Contains(li.ID));
            // The rows are fetched only to confirm that at least one ID exists. If none match, the
            // method returns code 4001 with success false, and nothing is deleted.
            if (list == null || list.Count == 0) { result.Set(false, 4001, "操作成功！"); return result; } //全为删除状态(成功)



            //批量根据主键ID编号删除
            if (AreaServices.DeleteList(idlist))
            {
                // The deleted rows may span several cities, so RemoveCache gets 0. This clears the
                // unfiltered key and the "Area_" prefix instead of naming each city.
                RemoveCache(0);
                result.Set(true, 4004, "操作成功！"); return result;
            }
            result.Set(false, 4005, "操作失败！");
            return result;
        }

        #endregion





        #endregion

        #region 获取数据

        #region 获取model

        /// <summary>
        ///获取Model
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static Models.Area GetModelbyId(long ID)
        {
            // Direct call to AreaServices; the callers in this class treat a null result as a
            // missing row.
            return AreaServices.GetModelbyId(ID);
        }


        #endregion

        #region 获取列表



        #region 获取Model列表
        /// <summary>
        ///根据指定栏目(自动识别栏目下级栏目)获取Model列表
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="doCount"></param>
        /// <param name="linqOrder"></param>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static IList<Models.Area> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<Func<Models.Area, Object>> linqOrder = null, Boolean isDesc = false, Expression<Func<Models.Area, Boolean>> linqWhere = null)
        {
            // Paged query with a single sort key; doCount is filled by MySystemDataServiceBase.
            return MySystemDataServiceBase<Lanravia.Models.Area>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }

        /// <summary>
        /// 根据指定栏目(自动识别栏目下级栏目)获取Model列表
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="doCount"></param>
        /// <param name="linqOrder"></param>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static IList<Models.Area> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<Models.Area, Object>>, Boolean> linqOrder, Expression<Func<Models.Area, Boolean>> linqWhere = null)
        {
            // Same as above, but takes several sort keys, each paired with a Boolean flag.
            return MySystemDataServiceBase<Lanravia.Models.Area>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }

        /// <summary>
        /// 根据指定栏目(自动识别栏目下级栏目)获取Model列表
        /// </summary>
        /// <param name="count">需要读取的记录条数 0表示不限制</param>
        /// <param name="linqWhere">lambda条件</param>
        /// <param name="linqOrder">排序字段 不传则默认按照默认的排序方式</param>
        /// <param name="isDesc">是否倒序 倒序则传True 默认不传为正序</param>
        /// <returns></returns>
        public static IList<Models.Area> GetAllList(Int32 count = 0, Expression<Func<Models.Area, Boolean>> linqWhere = null, Expression<Func<Models.Area, Object>> linqOrder = null, Boolean isDesc = false)
        {
            // Unpaged query. The lookup builders below call it with a city filter or null, ordered
            // by title.
            return MySystemDataServiceBase<Lanravia.Models.Area>.GetAllList(count, linqWhere, linqOrder, isDesc);
        }


        /// <summary>
        /// 根据指定栏目(自动识别栏目下级栏目)获取Model列表
        /// </summary>
        /// <param name="count">需要读取的记录条数 0表示不限制</param>
        /// <param name="linqWhere">lambda条件</param>
        /// <param name="linqOrder">排序</param>
        /// <returns></returns>
        public static IList<Models.Area> GetAllList(Int32 count, Expression<Func<Models.Area, Boolean>> linqWhere, Dictionary<Expression<Func<Models.Area, Object>>, Boolean> linqOrder)
        {
            return MySystemDataServiceBase<Lanravia.Models.Area>.GetAllList(count, linqWhere, linqOrder);
        }

        /// <summary>
        /// 根据Lambda获取某一属性的记录数
        /// </summary>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static long GetCount(Expression<Func<Models.Area, Boolean>> linqWhere = null)
        {
            return MySystemDataServiceBase<Lanravia.Models.Area>.GetCount(linqWhere);
        }

        #endregion

        #endregion

        #region 获取列表，自动设置了缓存

        /// <summary>
        /// Maps area ID to title for one city, or for every area when cityId is 0 or below. The
        /// result is cached under "Area_ls_" plus the given cityId, e.g. "Area_ls_12".
        /// </summary>
        public static Dictionary<int, string> GetDictionaryTo(int cityId)
        {
            Dictionary<int, string> dic = (Dictionary<int, string>)CacheHelper.Get(Command + "_ls_" + cityId);
            if (dic == null)
            {
                IList<Models.Area> list = null;
                // Any cityId of 0 or below takes the unfiltered branch, but the cache key still
                // uses the value passed, so -1 and 0 are cached separately.
                if (cityId > 0)
                {
                    list = GetAllList(0, model => model.cityId == cityId, m => m.title);
                }
                else
                {
                    list = GetAllList(0, null, m => m.title);
                }
                dic = new Dictionary<int, string>();
                // When the query returns null, an empty dictionary is returned but not cached, so
                // the next call queries again. An empty list, by contrast, is cached as an empty
                // dictionary.
                if (list != null)
                {

                    foreach (Models.Area item in list)
                    {
                        // Add would throw on a repeated key; the keys here are row IDs.
                        dic.Add(item.ID, item.title);
                    }

                    CacheHelper.Set(Command + "_ls_" + cityId, dic);
                }
            }
            return dic;
        }

        /// <summary>
        /// Reverse lookup from title to ID, cached separately under "Area_sl_" plus cityId.
        /// </summary>
        public static Dictionary<string, int> GetDictionary(int cityId)
        {
            Dictionary<string, int> dic = (Dictionary<string, int>)CacheHelper.Get(Command + "_sl_" + cityId);
            if (dic == null)
            {
                IList<Models.Area> list = null;
                if (cityId > 0)
                {
                    list = GetAllList(0, model => model.cityId == cityId, m => m.title);
                }
                else
                {
                    list = GetAllList(0, null, m => m.title);
                }
                dic = new Dictionary<string, int>();
                if (list != null)
                {

                    foreach (Models.Area item in list)
                    {
                        // Titles can repeat, especially in the unfiltered list, so only the first
                        // area the query returned for a title is kept.
                        if (!dic.ContainsKey(item.title))
                        {
                            dic.Add(item.title, item.ID);
                        }


                    }
                    CacheHelper.Set(Command + "_sl_" + cityId, dic);
                }
            }
            return dic;
        }

        /// <summary>
        /// Turns the cached lookup into enabled select options, with the ID as the value string. An
        /// empty lookup yields an empty list.
        /// </summary>
        public static IList<ChosenDisableModel> GetAreaChosenList(int cityId = 0)
        {
            IList<ChosenDisableModel> list = new List<ChosenDisableModel>();
            Dictionary<int, string> dic = GetDictionaryTo(cityId);
            if (dic != null && dic.Count > 0)
            {
                foreach (KeyValuePair<int, string> item in dic)
                {
                    list.Add(new ChosenDisableModel()
                    {
                        Value = item.Key.ToString(),
                        Title = item.Value,
                        Disabled = false,
                    });
                }
            }
            return list;
        }

        /// <summary>
        /// Looks up one title in the lookup for cityId and returns an empty string for an unknown
        /// ID. With the default 0, every area is searched.
        /// </summary>
        public static string GetName(int id, int cityId = 0)
        {
            Dictionary<int, string> dic = GetDictionaryTo(cityId);
            if (dic.ContainsKey(id))
            {
                return dic[id];
            }
            else
            {
                return "";
            }
        }
        #endregion

        #endregion





    }
}
