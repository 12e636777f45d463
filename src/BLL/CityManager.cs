/*
 * Manages city records. It builds the city grid and edit form, validates and saves inserts,
 * updates and deletes through CityServices, and serves cached city lookups filtered by province.
 * Every write that succeeds calls RemoveCache with a province ID, which drops the cached lookups
 * and then calls CountryManager.CreatJson. Insert and Update check input with the group "1" form,
 * and Update passes that form's item array when it copies fields onto the stored row. AreaManager
 * reads GetDictionaryTo and GetCityChosenList from here for its grid and form.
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
    public class CityManager
    {

        #region 通用方法

        /// <summary>
        /// Prefix for the grid and form names, permission keys such as "CityDelete", action URLs
        /// and cache keys such as "City_ls_3".
        /// </summary>
        static string Command = "City";

        #region 获取grid列表

        /// <summary>
        /// Builds the paged city grid. Action buttons are added per permission, and only when a
        /// signed-in user is present.
        /// </summary>
        public static FlexiGrid GetGrid()
        {
            // The full province lookup (argument 0) is loaded once and captured by the province
            // column, which shows an empty string for unknown IDs.
            Dictionary<int, string> proList = ProvinceManager.GetDictionaryTo(0);

            FlexiGrid grid = UIContextBase.SimpleGrid(Command + "List").SetUsePager(true)
                .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<City>(m => m.ID), false, "left", 50))
                .AddGridColumn(new GridColumn("省/直辖市", "provinceId", GridServiceFun.Creat<City>(m => proList.Lanravia_GetOrDefault(m.provinceId, "")), false, "left", 100))
                .AddGridColumn(new GridColumn("城市名", "title", GridServiceFun.Creat<City>(m => m.title), false, "left", 200))
                ;

            // Without a principal or user model, the grid keeps its columns and search fields but
            // gets no buttons.
            AuthorizeIdentity<PermissionsAdmin> authState = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (authState != null && authState.UserModel != null)
            {
                if (AdminHelper.CheckMenus(authState.UserModel, Command + "Edit").success)
                {
                    grid
                        .AddGridColumnButton(new GridColumnButton(GridColumnButtonType.OpenUrl, "修改", "Edit_ID", GridServiceFun.Creat<City>(m => m.ID), "edit", Command + "Edit?id={id}", "", false, "center", 60, false))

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
            // No script links the selects here, since the province filter is the only select.
            grid
                    .AddGridSearch(new GridSearch(DoNetControl.ChosenSelect, false, "provinceId", "请选择省/直辖市", "", 0, ProvinceManager.GetProvinceChosenList()))
                    .AddGridSearch(new GridSearch(DoNetControl.TextBox, true, "title", "城市名", ""));


            return grid;
        }




        #endregion

        #region 获取FormValidator表单


        /// <summary>
        /// 获取FormValidator表单
        /// </summary>
        /// <returns></returns>

        public static FormValidator GetFormValidator(string groupName)
        {
            // No option list here depends on another field, so only a group name is needed. The
            // province select uses a Size rule from "1" to int.MaxValue as strings, and the title
            // must be 1 to 50 characters.
            FormValidator formValidator = UIContextBase.SimpleFormValidator("基本信息", Command + "GetFormValidator")
                .SetGroup(groupName)

                 .AddFormValidatorItem(op => op.Creat("省/直辖市", "provinceId", DoNetControl.ChosenSelectDisable)
                  .SetDefaultValue("").SetParam(ProvinceManager.GetProvinceChosenList())
                 .SetOnShow("请选择省/直辖市", "请选择省/直辖市", "请选择省/直辖市")
                 .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue + "", "请选择省/直辖市", true))
                 )
               .AddFormValidatorItem(op => op.Creat("城市名", "title", DoNetControl.TextBox)
                .SetDefaultValue("")
                .SetOnShow("请输入城市名", "请输入城市名", "请输入城市名")
                .SetInputValidator(new InputValidator(FormValidType.Size, "1", "50", "城市名请输入1-50字符", true))

                )
                ;



            return formValidator;
        }

        /// <summary>
        /// 获取FormValidator表单（分组"1"）
        /// </summary>
        public static FormValidator GetFormValidator()
        {
            // Shorthand for the group "1" form, which Insert and Update otherwise build directly.
            return GetFormValidator("1");
        }




        #endregion

        #region 缓存

        /// <summary>
        /// The argument is a province ID, because city lookups are keyed by province. For example,
        /// 4 removes "City_ls_4" and "City_sl_4"; "City_ls_0" always goes too, because the
        /// unfiltered list holds every province's cities.
        /// </summary>
        public static void RemoveCache(long proId)
        {
            CacheHelper.Remove(Command + "_ls_" + proId);
            CacheHelper.Remove(Command + "_sl_" + proId);
            CacheHelper.Remove(Command + "_ls_" + (0));
            // RemoveStart then gets the bare "City_" prefix. CountryManager.CreatJson runs on each
            // call, so Update runs it twice.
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
        public static ResultModel Insert(Models.City model)
        {
            ResultModel result = new ResultModel(Command);
            // A null model fails with ErrorType.HandleError before validation.
            if (model == null)
            {
                result.Set(false, (int)ErrorType.HandleError, "获取信息失败！");
                return result;
            }

            //检查数据
            result = GetFormValidator("1").Check(model);
            // A failed validation result is returned exactly as the form produced it.
            if (result.success == false) { return result; }

            result.Set(Command);

            // Both stamp pairs share one time and IP, so lastTime equals addTime on a new row.
            model.addTime = TimeHelper.Now;
            model.addIp = IPUrlHelper.GetIP();
            model.lastTime = model.addTime;
            model.lastIp = model.addIp;

            //添加
            model.ID = CityServices.Insert(model);
            // A zero or negative ID from CityServices.Insert counts as failure and leaves the
            // cache alone.
            if (model.ID <= 0)
            {
                result.Set(false, (int)ErrorType.SystemError, "操作失败！");
                return result;
            }
            // Clears the lookups for the new city's province so the next read rebuilds them.
            RemoveCache(model.provinceId);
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
        public static ResultModel Update(Models.City model)
        {
            ResultModel result = new ResultModel(Command);
            if (model == null)
            {
                result.Set(false, 2000, "获取信息失败！");
                return result;
            }

            //检查数据
            result = GetFormValidator("1").Check(model);
            if (result.success == false) { return result; }
            result.Set(Command);

            // The stored row is what gets saved. An unknown ID stops with code 2002 before any
            // write.
            Models.City city = GetModelbyId(model.ID);
            if (city == null)
            {
                result.Set(false, 2002, "未找到该信息！");
                return result;
            }
            // The original provinceId must be read before the submitted values are copied in. That
            // way, a city moved to another province is cleared from the old province's lookups as
            // well as the new one's.
            long proId = city.provinceId;
            //修改
            UI.SetChangeValue(city, model, GetFormValidator("1").GetFormValidatorItemArray(), null, true);

            // The stamps are written after the copy, so they reflect this save.
            city.lastTime = TimeHelper.Now;
            city.lastIp = IPUrlHelper.GetIP();

            //修改
            if (CityServices.Update(city))
            {
                // For example, moving a city from province 2 to province 9 clears the keys for 2
                // and then for 9. An unchanged province clears the same keys twice.
                RemoveCache(proId);
                RemoveCache(city.provinceId);

                result.Set(true, 2003, "操作成功！", city);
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
            Models.City model = GetModelbyId(id);
            // A missing row is treated as already deleted: success with code 3000, with no service
            // call and no cache change.
            if (model == null) { result.Set(true, 3000, "操作成功！", 0); return result; } //已为删除状态(成功)

            //根据自增加主键ID删除
            if (CityServices.DeletebyId(id))
            { RemoveCache(model.provinceId); result.Set(true, 3002, "操作成功！"); return result; }
            result.Set(false, 3003, "操作失败！");
            return result;
        }


        #endregion


        #region 批量根据主键ID编号删除

        /// <summary>
        /// Removes several cities with one CityServices call.
        /// </summary>
        public static ResultModel DeleteList(IList<long> idlist)
        {
            ResultModel result = new ResultModel(Command);
            // Null or empty input returns code 4000 without querying.
            if (idlist == null || idlist.Count == 0) { result.Set(false, 4000, "请选择要删除的信息！"); return result; }
            //获取详情
            IList<Models.City> list = GetAllList(0, li => idlist.Contains(li.ID));
            // The fetch only checks that some of the IDs exist. When none do, the method returns
            // code 4001 with success false and deletes nothing.
            if (list == null || list.Count == 0) { result.Set(false, 4001, "操作成功！"); return result; } //全为删除状态(成功)



            //批量根据主键ID编号删除
            if (CityServices.DeleteList(idlist))
            {
                // The removed cities can belong to several provinces, so the cache is cleared with
                // 0 and the "City_" prefix rather than per province.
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
        public static Models.City GetModelbyId(long ID)
        {
            // Direct call to CityServices; callers here treat null as not found.
            return CityServices.GetModelbyId(ID);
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
        public static IList<Models.City> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<Func<Models.City, Object>> linqOrder = null, Boolean isDesc = false, Expression<Func<Models.City, Boolean>> linqWhere = null)
        {
            // Paged query with one sort key; doCount is filled by MySystemDataServiceBase.
            return MySystemDataServiceBase<Lanravia.Models.City>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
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
        public static IList<Models.City> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<Models.City, Object>>, Boolean> linqOrder, Expression<Func<Models.City, Boolean>> linqWhere = null)
        {
            return MySystemDataServiceBase<Lanravia.Models.City>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }

        /// <summary>
        /// 根据指定栏目(自动识别栏目下级栏目)获取Model列表
        /// </summary>
        /// <param name="count">需要读取的记录条数 0表示不限制</param>
        /// <param name="linqWhere">lambda条件</param>
        /// <param name="linqOrder">排序字段 不传则默认按照默认的排序方式</param>
        /// <param name="isDesc">是否倒序 倒序则传True 默认不传为正序</param>
        /// <returns></returns>
        public static IList<Models.City> GetAllList(Int32 count = 0, Expression<Func<Models.City, Boolean>> linqWhere = null, Expression<Func<Models.City, Object>> linqOrder = null, Boolean isDesc = false)
        {
            // Unpaged query, used by the lookups below with a province filter or none, ordered by
            // title.
            return MySystemDataServiceBase<Lanravia.Models.City>.GetAllList(count, linqWhere, linqOrder, isDesc);
        }


        /// <summary>
        /// 根据指定栏目(自动识别栏目下级栏目)获取Model列表
        /// </summary>
        /// <param name="count">需要读取的记录条数 0表示不限制</param>
        /// <param name="linqWhere">lambda条件</param>
        /// <param name="linqOrder">排序</param>
        /// <returns></returns>
        public static IList<Models.City> GetAllList(Int32 count, Expression<Func<Models.City, Boolean>> linqWhere, Dictionary<Expression<Func<Models.City, Object>>, Boolean> linqOrder)
        {
            return MySystemDataServiceBase<Lanravia.Models.City>.GetAllList(count, linqWhere, linqOrder);
        }

        /// <summary>
        /// 根据Lambda获取某一属性的记录数
        /// </summary>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static long GetCount(Expression<Func<Models.City, Boolean>> linqWhere = null)
        {
            return MySystemDataServiceBase<Lanravia.Models.City>.GetCount(linqWhere);
        }

        #endregion

        #endregion

        #region 获取列表，自动设置了缓存

        /// <summary>
        /// Maps city ID to title for one province, or for all cities when provinceId is 0 or below.
        /// The result is cached under "City_ls_" plus the argument, e.g. "City_ls_6".
        /// </summary>
        public static Dictionary<int, string> GetDictionaryTo(int provinceId)
        {
            Dictionary<int, string> dic = (Dictionary<int, string>)CacheHelper.Get(Command + "_ls_" + provinceId);
            if (dic == null)
            {
                IList<Models.City> list = null;
                // Negative IDs also take the unfiltered branch, yet each gets its own cache key,
                // so "City_ls_-1" sits next to "City_ls_0".
                if (provinceId > 0)
                {
                    list = GetAllList(0, model => model.provinceId == provinceId, m => m.title);
                }
                else
                {
                    list = GetAllList(0, null, m => m.title);
                }
                dic = new Dictionary<int, string>();
                // A null query result returns an empty, uncached dictionary, so the next call
                // queries again. An empty list, by contrast, is cached.
                if (list != null)
                {

                    foreach (Models.City item in list)
                    {
                        dic.Add(item.ID, item.title);
                    }

                    CacheHelper.Set(Command + "_ls_" + provinceId, dic);
                }
            }
            return dic;
        }

        /// <summary>
        /// Reverse lookup from title to ID, cached apart from the forward one under "City_sl_" plus
        /// provinceId.
        /// </summary>
        public static Dictionary<string, int> GetDictionary(int provinceId)
        {
            Dictionary<string, int> dic = (Dictionary<string, int>)CacheHelper.Get(Command + "_sl_" + provinceId);
            if (dic == null)
            {
                IList<Models.City> list = null;
                if (provinceId > 0)
                {
                    list = GetAllList(0, model => model.provinceId == provinceId, m => m.title);
                }
                else
                {
                    list = GetAllList(0, null, m => m.title);
                }
                dic = new Dictionary<string, int>();
                if (list != null)
                {

                    foreach (Models.City item in list)
                    {
                        // Duplicate titles, which are possible across provinces in the unfiltered
                        // list, keep only the first city the query returned.
                        if (!dic.ContainsKey(item.title))
                        {
                            dic.Add(item.title, item.ID);
                        }


                    }
                    CacheHelper.Set(Command + "_sl_" + provinceId, dic);
                }
            }
            return dic;
        }

        /// <summary>
        /// Builds enabled select options from the cached lookup, with the ID as the value string.
        /// AreaManager's form passes a province here to narrow the city choices.
        /// </summary>
        public static IList<ChosenDisableModel> GetCityChosenList(int provinceId = 0)
        {
            IList<ChosenDisableModel> list = new List<ChosenDisableModel>();
            Dictionary<int, string> dic = GetDictionaryTo(provinceId);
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
        /// Resolves one city title from the lookup for provinceId and returns an empty string when
        /// the ID is absent. With the default 0, any city can be found.
        /// </summary>
        public static string GetName(int id, int provinceId = 0)
        {
            Dictionary<int, string> dic = GetDictionaryTo(provinceId);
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
