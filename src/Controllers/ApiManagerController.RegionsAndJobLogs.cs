/*
 * Serves web API actions for a country, province and city hierarchy, and for scheduled-job logs
 * and schedules. List actions read paging values from posted form fields and clamp them. They
 * build a filter expression from the JSON body and pass both to the matching manager, whose rows
 * are wrapped by SystemUIHelper.ToResultJson together with the manager's grid definition. Add,
 * edit and delete actions fill a model from the post or collect posted IDs, call the manager, and
 * then write a permissions log entry whose text depends on the manager's success flag. Every
 * action returns its ResultModel through SetCurrentPostLang.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Collections.Concurrent;
using Lanravia.Models;
using System.ComponentModel;
using Lanravia.BLL;
using System.Web.Http;
namespace Lanravia.Controllers
{
    public partial class ApiManagerController : MyApiController
    {
        /// <summary>
        /// Returns the cities of one province as select options and marks the one whose ID equals
        /// model.cityId. A missing body gives provinceId 0, which is matched literally, so only
        /// cities stored with provinceId 0 come back.
        /// </summary>
        [HttpPost]
        [Route("api/web/GetCitySelect")]
        [Description("获取城市列表")]
        public ResultModel GetCitySelect([FromBody] GetCityListModel model)
        {
            ResultModel result = new ResultModel("GetCitySelect");
            Expression<Func<City, bool>> condition = MyExtensions.True<City>();
            // The province ID is copied into a local so that the expression captures a plain int
            // rather than a read of model.
            int parentTypeTemp = model?.provinceId ?? 0;
            condition = condition.And(li => li.provinceId == parentTypeTemp);


            // The sort dictionary lists provinceId and then title, both with the flag false.
            // Because the filter fixes provinceId, only the title key can tell the rows apart
            // here.
            IList<City> list = CityManager.GetAllList(0, condition, new Dictionary<Expression<Func<City, object>>, bool> {
                { m => m.provinceId, false},
                { m => m.title, false}});

            var d = new List<GetSelectListModel>();

            // A null list leaves d empty, so the caller still gets a success result, with no
            // options.
            if(list!=null)
                foreach (var l in list)
                {
                    // The ID becomes the string value of the option. selected is true only for the
                    // row whose ID equals the requested cityId, so a cityId that matches no row
                    // leaves nothing preselected.
                    d.Add(new GetSelectListModel
                    {
                        value = l.ID + "",
                        text = l.title,
                        selected = l.ID == model.cityId,
                    });
                }

            // Success code 0 is set in every case, including an empty option list.
            result.Set(true, 0, "获取数据成功！", d);

            return result.SetCurrentPostLang();
        }



        /// <summary>
        /// Paged list of cities, filtered by an optional title substring and an optional province.
        /// Paging comes from the form fields "page" and "rp", not from the JSON body; the body
        /// carries only the filters.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("CityList", false)]
        [Description("获取城市列表")]
        public ResultModel CityList(long webId, [FromBody] GetCityListModel model)
        {
            ResultModel result = new ResultModel("CityList");
            int pageIndex = PostHelper.GetInt("page", 1);

            int pageSize = PostHelper.GetInt("rp", 23);


            // Clamping example: page 0 or -3 becomes 1.
            if (pageIndex < 1)
                pageIndex = 1;

            // rp 0 or 5000 becomes 20, while 2000 is kept. The value used after an out-of-range rp
            // is 20, which is not the 23 passed in as the fallback when rp is absent.
            if (pageSize < 1 || pageSize > 2000)
                pageSize = 20;

            long totalRecords = 0;

            Expression<Func<City, bool>> condition = MyExtensions.True<City>();

            // A missing body is replaced by an empty model so that the property reads below cannot
            // meet null. An empty model adds no filters, and every city is paged.
            if (model == null) { model = new GetCityListModel(); }
            if (!string.IsNullOrWhiteSpace(model.title))
            {
                // The lambda reads model.title when the query runs. model is not reassigned
                // afterwards, so the posted text is the value used.
                condition = condition.And(li => li.title.Contains(model.title));
            }



            // A provinceId of 0 or below adds no province filter here, unlike GetCitySelect, where
            // 0 is matched as a value.
            if (model.provinceId > 0)
            {
                condition = condition.And(li => li.provinceId == model.provinceId);
            }

            // totalRecords is an out value filled by the manager and handed to ToResultJson
            // alongside the current page of rows.
            IList<City> list = CityManager.GetAllList(pageSize, pageIndex, out totalRecords,
                new Dictionary<Expression<Func<City, object>>, bool> {
                { m => m.provinceId, false},
                { m => m.title, false}}, condition);

            result.Set(true, 0, "获取数据成功！", SystemUIHelper.ToResultJson<City>(CityManager.GetGrid(), pageIndex, totalRecords, list));

            return result.SetCurrentPostLang();
        }


        /// <summary>
        /// Updates one city. The target ID comes from the form field "id", and the other fields are
        /// copied from the post as defined by the form validator "1".
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("CityEdit", false)]
        [Description("编辑城市")]
        public ResultModel CityEdit(long webId)
        {

            ResultModel result = new ResultModel("CityEditAPI");

            var identity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            City model = new City();

            // The ID is set before the form values are copied, so Update receives the record to
            // change. A missing id gives 0.
            model.ID = PostHelper.GetInt("id", 0);

            // The log text needs only the ID, so it is built here. On success it is prefixed with
            // 成功; on failure it becomes, for example, "修改城市[ID:5]失败:" followed by the manager's
            // showMessage.
            string permissionsLogContent = "修改城市[ID:" + model.ID + "]";
            
            // Only the fields listed in the validator array of set "1" are read from the post into
            // model.
            UI.GetPostValue<City>(model, CityManager.GetFormValidator("1").formValidatorArray);



            // The manager's result replaces the one created above, so its success flag and
            // showMessage drive the logging that follows.
            result = CityManager.Update(model);

            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.CityLogType.CityList, identity.UserModel.ID, identity.UserModel.UserName, identity.UserModel.Name, "成功" + permissionsLogContent);
                // Only a successful edit sets content to "location"; a failed edit keeps whatever
                // content the manager returned.
                result.content = "location";
            }
            else
                PermissionsLogManager.Insert(PermissionsLogType.CityLogType.CityList, identity.UserModel.ID, identity.UserModel.UserName, identity.UserModel.Name, permissionsLogContent + "失败:" + result.showMessage);

            return result.SetCurrentPostLang();
        }


        /// <summary>
        /// Inserts one city built from posted form fields, then logs the outcome against the
        /// current admin.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("CityAdd", false)]
        [Description("添加城市")]
        public ResultModel CityAdd(long webId)
        {

            ResultModel result = new ResultModel("CityAddAPI");

            var identity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            City model = new City();


            UI.GetPostValue<City>(model, CityManager.GetFormValidator("1").formValidatorArray);

            // Unlike CityEdit, the log text is built after GetPostValue, because it embeds the
            // posted title, which is only in model once the form values have been copied.
            string permissionsLogContent = "添加城市[" + model.title + "]";

            result = CityManager.Insert(model);
            
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.CityLogType.CityList, identity.UserModel.ID, identity.UserModel.UserName, identity.UserModel.Name, "成功" + permissionsLogContent);
                result.content = "location";
            }
            else
                PermissionsLogManager.Insert(PermissionsLogType.CityLogType.CityList, identity.UserModel.ID, identity.UserModel.UserName, identity.UserModel.Name, permissionsLogContent + "失败:" + result.showMessage);

            return result.SetCurrentPostLang();
        }


        /// <summary>
        /// Deletes one or more cities whose IDs are posted as a comma-separated "id" field, then
        /// logs the outcome.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("CityDelete", false)]
        [Description("删除城市")]
        public ResultModel CityDelete(long webId)
        {

            ResultModel result = new ResultModel("CityDeleteAPI");

            var identity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            // For example, "3,5,9" gives the list [3, 5, 9].
            List<long> idList = PostHelper.GetLongList("id", ',');

            // When nothing is selected, the action returns failure code 10000 without calling the
            // manager and without writing a log entry.
            if (idList == null || idList.Count == 0)
            {
                result.Set(false, 10000, "请选择要操作的信息");
            }
            else
            {
                // The IDs are written as JSON, so [3,5] produces "删除城市[ID:[3,5]]资料".
                string permissionsLogContent = "删除城市[ID:" + JsonHelper.ToJsonString(idList) + "]资料";

                result = CityManager.DeleteList(idList);

                if (result.success)
                {
                    PermissionsLogManager.Insert(PermissionsLogType.CityLogType.CityList, identity.UserModel.ID, identity.UserModel.UserName, identity.UserModel.Name, "成功" + permissionsLogContent);
                    // A successful delete clears content, where add and edit set it to "location".
                    result.content = "";
                }
                else
                    PermissionsLogManager.Insert(PermissionsLogType.CityLogType.CityList, identity.UserModel.ID, identity.UserModel.UserName, identity.UserModel.Name, permissionsLogContent + "失败:" + result.showMessage);
            }

            return result.SetCurrentPostLang();
        }



        /// <summary>
        /// Paged list of countries. It is ordered by ID with the flag false instead of the two-key
        /// dictionary used for cities, and it applies up to three independent substring filters.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("CountryList", false)]
        [Description("获取国家/地区列表")]
        public ResultModel CountryList(long webId, [FromBody] GetCountryListModel model)
        {
            ResultModel result = new ResultModel("CountryList");
            int pageIndex = PostHelper.GetInt("page", 1);

            int pageSize = PostHelper.GetInt("rp", 23);


            if (pageIndex < 1)
                pageIndex = 1;

            if (pageSize < 1 || pageSize > 2000)
                pageSize = 20;

            long totalRecords = 0;

            Expression<Func<Country, bool>> condition = MyExtensions.True<Country>();

            if (model == null) { model = new GetCountryListModel(); }
            if (!string.IsNullOrWhiteSpace(model.title))
            {
                // One search text matches either the title or titleEn, so a name in either field
                // finds the row.
                condition = condition.And(li => li.title.Contains(model.title) || li.titleEn.Contains(model.title));
            }

            // CountryCode is a substring match, not an equality test, so a short code can match
            // several countries.
            if (!string.IsNullOrWhiteSpace(model.CountryCode))
            {
                condition = condition.And(li => li.CountryCode.Contains(model.CountryCode));
            }

            // PhoneCode is also a substring match, so "1" selects every country whose phone code
            // contains that digit.
            if (!string.IsNullOrWhiteSpace(model.PhoneCode))
            {
                condition = condition.And(li => li.PhoneCode.Contains(model.PhoneCode));
            }

            IList<Country> list = CountryManager.GetAllList(pageSize, pageIndex, out totalRecords, m => m.ID, false, condition);

            result.Set(true, 0, "获取数据成功！", SystemUIHelper.ToResultJson<Country>(CountryManager.GetGrid(), pageIndex, totalRecords, list));

            return result.SetCurrentPostLang();
        }


        /// <summary>
        /// Updates one country from the posted "id" and the form fields of validator set "1",
        /// logging under the country log type.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("CountryEdit", false)]
        [Description("编辑国家/地区")]
        public ResultModel CountryEdit(long webId)
        {

            ResultModel result = new ResultModel("CountryEditAPI");

            var identity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            Country model = new Country();

            model.ID = PostHelper.GetInt("id", 0);

            // The text is built from the ID before the form values are copied, as in CityEdit.
            string permissionsLogContent = "修改" + "国家/地区[ID:" + model.ID + "]";
            
            UI.GetPostValue<Country>(model, CountryManager.GetFormValidator("1").formValidatorArray);



            result = CountryManager.Update(model);

            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.CountryLogType.CountryList, identity.UserModel.ID, identity.UserModel.UserName, identity.UserModel.Name, "成功" + permissionsLogContent);
                result.content = "location";
            }
            else
                PermissionsLogManager.Insert(PermissionsLogType.CountryLogType.CountryList, identity.UserModel.ID, identity.UserModel.UserName, identity.UserModel.Name, permissionsLogContent + "失败:" + result.showMessage);

            return result.SetCurrentPostLang();
        }


        /// <summary>
        /// Inserts one country from posted form fields and logs the outcome with the posted title.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("CountryAdd", false)]
        [Description("添加国家/地区")]
        public ResultModel CountryAdd(long webId)
        {

            ResultModel result = new ResultModel("CountryAddAPI");

            var identity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            Country model = new Country();


            UI.GetPostValue<Country>(model, CountryManager.GetFormValidator("1").formValidatorArray);

            // Built after GetPostValue so that the title is already filled in.
            string permissionsLogContent = "添加国家/地区[" + model.title + "]";

            result = CountryManager.Insert(model);
            
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.CountryLogType.CountryList, identity.UserModel.ID, identity.UserModel.UserName, identity.UserModel.Name, "成功" + permissionsLogContent);
                result.content = "location";
            }
            else
                PermissionsLogManager.Insert(PermissionsLogType.CountryLogType.CountryList, identity.UserModel.ID, identity.UserModel.UserName, identity.UserModel.Name, permissionsLogContent + "失败:" + result.showMessage);

            return result.SetCurrentPostLang();
        }


        /// <summary>
        /// Deletes the countries whose IDs are posted comma-separated. An empty selection returns
        /// code 10000 and skips both the delete and the log entry.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("CountryDelete", false)]
        [Description("删除国家/地区")]
        public ResultModel CountryDelete(long webId)
        {

            ResultModel result = new ResultModel("CountryDeleteAPI");

            var identity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            List<long> idList = PostHelper.GetLongList("id", ',');

            if (idList == null || idList.Count == 0)
            {
                result.Set(false, 10000, "请选择要操作的信息");
            }
            else
            {
                // The IDs are embedded as JSON text, for example [2,4].
                string permissionsLogContent = "删除国家/地区[ID:" + JsonHelper.ToJsonString(idList) + "]资料";

                result = CountryManager.DeleteList(idList);

                if (result.success)
                {
                    PermissionsLogManager.Insert(PermissionsLogType.CountryLogType.CountryList, identity.UserModel.ID, identity.UserModel.UserName, identity.UserModel.Name, "成功" + permissionsLogContent);
                    result.content = "";
                }
                else
                    PermissionsLogManager.Insert(PermissionsLogType.CountryLogType.CountryList, identity.UserModel.ID, identity.UserModel.UserName, identity.UserModel.Name, permissionsLogContent + "失败:" + result.showMessage);
            }

            return result.SetCurrentPostLang();
        }



        /// <summary>
        /// Returns the provinces of one country as select options and marks the one whose ID equals
        /// model.provinceId. A missing body filters on countryId 0.
        /// </summary>
        [HttpPost]
        [Route("api/web/GetProvinceSelect")]
        [Description("获取城市列表")]
        public ResultModel GetProvinceSelect([FromBody] GetProvinceListModel model)
        {
            ResultModel result = new ResultModel("GetProvinceSelect");

            Expression<Func<Province, bool>> condition = MyExtensions.True<Province>();
            // The country ID is copied into a local so the expression holds a plain int.
            int parentTypeTemp = model?.countryId ?? 0;
            condition = condition.And(li => li.countryId == parentTypeTemp);


            // The sort keys are countryId and then title; with countryId fixed by the filter, the
            // title key is the one that separates the rows.
            IList<Province> list = ProvinceManager.GetAllList(0, condition, new Dictionary<Expression<Func<Province, object>>, bool> {
                { m => m.countryId, false},
                { m => m.title, false}});
            var d = new List<GetSelectListModel>();

            // A null list yields an empty option list that is still reported as success.
            if (list != null)
                foreach (var l in list)
                {
                    // The ID is stringified for value; selected is true only on the row matching
                    // provinceId.
                    d.Add(new GetSelectListModel
                    {
                        value = l.ID + "",
                        text = l.title,
                        selected = l.ID == model.provinceId,
                    });
                }


            result.Set(true, 0, "获取数据成功！", d);

            return result.SetCurrentPostLang();
        }

        /// <summary>
        /// Runs the same query as GetProvinceSelect but shapes the rows as ReturnProvinceListModel,
        /// with Key holding the numeric ID instead of a string. Its ResultModel is also named
        /// "GetProvinceSelect".
        /// </summary>
        [HttpPost]
        [Route("api/web/provinces")]
        [Description("获取城市列表")]
        public ResultModel GetProvinces([FromBody] GetProvinceListModel model)
        {
            ResultModel result = new ResultModel("GetProvinceSelect");

            Expression<Func<Province, bool>> condition = MyExtensions.True<Province>();
            int parentTypeTemp = model?.countryId ?? 0;
            condition = condition.And(li => li.countryId == parentTypeTemp);


            IList<Province> list = ProvinceManager.GetAllList(0, condition, new Dictionary<Expression<Func<Province, object>>, bool> {
                { m => m.countryId, false},
                { m => m.title, false}});
            var d = new List<ReturnProvinceListModel>();

            if (list != null)
                foreach (var l in list)
                {
                    // Selected mirrors the selected flag of GetProvinceSelect, comparing each ID
                    // with model.provinceId.
                    d.Add(new ReturnProvinceListModel
                    {
                        Key = l.ID,
                        Value = l.title,
                        Selected = l.ID == model.provinceId,
                    });
                }


            result.Set(true, 0, "获取数据成功！", d);

            return result.SetCurrentPostLang();
        }


        /// <summary>
        /// Paged list of provinces, filtered by an optional title substring and an optional
        /// country, and ordered by ID with the flag false.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("ProvinceList", false)]
        [Description("获取省/直辖市列表")]
        public ResultModel ProvinceList(long webId, [FromBody] GetProvinceListModel model)
        {
            ResultModel result = new ResultModel("ProvinceList");
            int pageIndex = PostHelper.GetInt("page", 1);

            int pageSize = PostHelper.GetInt("rp", 23);


            if (pageIndex < 1)
                pageIndex = 1;

            if (pageSize < 1 || pageSize > 2000)
                pageSize = 20;

            long totalRecords = 0;

            Expression<Func<Province, bool>> condition = MyExtensions.True<Province>();

            if (model == null) { model = new GetProvinceListModel(); }
            if (!string.IsNullOrWhiteSpace(model.title))
            {
                condition = condition.And(li => li.title.Contains(model.title));
            }

            // A countryId of 0 or below means all countries, unlike the select actions, which
            // match 0 literally.
            if (model.countryId > 0)
            {
                condition = condition.And(li => li.countryId == model.countryId);
            }

            IList<Province> list = ProvinceManager.GetAllList(pageSize, pageIndex, out totalRecords, m => m.ID, false, condition);

            result.Set(true, 0, "获取数据成功！", SystemUIHelper.ToResultJson<Province>(ProvinceManager.GetGrid(), pageIndex, totalRecords, list));

            return result.SetCurrentPostLang();
        }


        /// <summary>
        /// Updates one province from the posted "id" and the fields of validator set "1", logging
        /// under the province log type.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("ProvinceEdit", false)]
        [Description("编辑省/直辖市")]
        public ResultModel ProvinceEdit(long webId)
        {

            ResultModel result = new ResultModel("ProvinceEditAPI");

            var identity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            Province model = new Province();

            model.ID = PostHelper.GetInt("id", 0);

            // The text is built before the form values are copied because it needs only the ID.
            string permissionsLogContent = "修改" + "省/直辖市[ID:" + model.ID + "]";

            UI.GetPostValue<Province>(model, ProvinceManager.GetFormValidator("1").formValidatorArray);



            result = ProvinceManager.Update(model);

            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.ProvinceLogType.ProvinceList, identity.UserModel.ID, identity.UserModel.UserName, identity.UserModel.Name, "成功" + permissionsLogContent);
                result.content = "location";
            }
            else
                PermissionsLogManager.Insert(PermissionsLogType.ProvinceLogType.ProvinceList, identity.UserModel.ID, identity.UserModel.UserName, identity.UserModel.Name, permissionsLogContent + "失败:" + result.showMessage);

            return result.SetCurrentPostLang();
        }


        /// <summary>
        /// Inserts one province from posted form fields; the log text is built after the copy so
        /// that it can include the title.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("ProvinceAdd", false)]
        [Description("添加省/直辖市")]
        public ResultModel ProvinceAdd(long webId)
        {

            ResultModel result = new ResultModel("ProvinceAddAPI");

            var identity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            Province model = new Province();


            UI.GetPostValue<Province>(model, ProvinceManager.GetFormValidator("1").formValidatorArray);

            string permissionsLogContent = "添加省/直辖市[" + model.title + "]";

            result = ProvinceManager.Insert(model);

            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.ProvinceLogType.ProvinceList, identity.UserModel.ID, identity.UserModel.UserName, identity.UserModel.Name, "成功" + permissionsLogContent);
                result.content = "location";
            }
            else
                PermissionsLogManager.Insert(PermissionsLogType.ProvinceLogType.ProvinceList, identity.UserModel.ID, identity.UserModel.UserName, identity.UserModel.Name, permissionsLogContent + "失败:" + result.showMessage);

            return result.SetCurrentPostLang();
        }


        /// <summary>
        /// Deletes the provinces whose IDs are posted comma-separated. When no ID is given, the
        /// action returns code 10000 without deleting or logging.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("ProvinceDelete", false)]
        [Description("删除省/直辖市")]
        public ResultModel ProvinceDelete(long webId)
        {

            ResultModel result = new ResultModel("ProvinceDeleteAPI");

            var identity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            List<long> idList = PostHelper.GetLongList("id", ',');

            if (idList == null || idList.Count == 0)
            {
                result.Set(false, 10000, "请选择要操作的信息");
            }
            else
            {
                string permissionsLogContent = "删除省/直辖市[ID:" + JsonHelper.ToJsonString(idList) + "]资料";

                result = ProvinceManager.DeleteList(idList);

                if (result.success)
                {
                    PermissionsLogManager.Insert(PermissionsLogType.ProvinceLogType.ProvinceList, identity.UserModel.ID, identity.UserModel.UserName, identity.UserModel.Name, "成功" + permissionsLogContent);
                    result.content = "";
                }
                else
                    PermissionsLogManager.Insert(PermissionsLogType.ProvinceLogType.ProvinceList, identity.UserModel.ID, identity.UserModel.UserName, identity.UserModel.Name, permissionsLogContent + "失败:" + result.showMessage);
            }

            return result.SetCurrentPostLang();
        }




        /// <summary>
        /// Paged list of scheduled-job log entries. It accepts GET and POST and can filter by
        /// schedule, status and a time range. It is ordered by ID with the flag true, the reverse
        /// of the flag used by the region lists.
        /// </summary>
        [HttpGet,HttpPost]
        [ApiAdminValidate("JobOperateLogList", false)]
        [Description("获取定时任务日志列表")]
        public ResultModel JobOperateLogList(long webId, [FromBody] GetJobOperateLogListModel model)
        {
            ResultModel result = new ResultModel("JobOperateLogList");

            AuthorizeIdentity<PermissionsAdmin> identity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            int pageIndex = PostHelper.GetInt("page", 1);

            int pageSize = PostHelper.GetInt("rp", 23);


            if (pageIndex < 1)
                pageIndex = 1;

            if (pageSize < 1 || pageSize > 2000)
                pageSize = 20;

            long totalRecords = 0;

            Expression<Func<JobOperateLog, bool>> condition = MyExtensions.True<JobOperateLog>();
            if (model == null) { model = new GetJobOperateLogListModel(); }
            // The schedule ID is converted to a string and filtered on only when that string is a
            // key of GetJobScheduleIdList. For example, 7 becomes "7", and an ID not in that list
            // adds no filter rather than returning an empty page.
            if (JobOperateLogManager.GetJobScheduleIdList().ContainsKey(model.JobScheduleId+""))
            {
                condition = condition.And(li => li.JobScheduleId == model.JobScheduleId);
            }
            // The status text must be non-blank and a key of GetStatusList. This keeps unknown
            // text from reaching GetEnum, whose fallback would otherwise filter silently on Error.
            if (!string.IsNullOrWhiteSpace(model.Status) && JobOperateLogManager.GetStatusList().ContainsKey(model.Status))
            {
                // The parsed enum is stored in a local so the expression compares against a fixed
                // value.
                var em = SetHelper.GetEnum<Enum.JobOperateStatus>(model.Status, Enum.JobOperateStatus.Error);
                condition = condition.And(li => li.Status == em);
            }

            // The lower bound is inclusive and may be set without an upper bound.
            if (model.MinTime != null && model.MinTime.HasValue)
            {
                condition = condition.And(li => li.addTime >= model.MinTime);
            }


            if (model.MaxTime != null && model.MaxTime.HasValue)
            {
                // The upper bound is exclusive. Passing the start of one day as MinTime and the
                // start of the next as MaxTime covers that day exactly once, and adjacent ranges
                // never share an entry.
                condition = condition.And(li => li.addTime < model.MaxTime);
            }

            IList<JobOperateLog> list = JobOperateLogManager.GetAllList(pageSize, pageIndex, out totalRecords,  m => m.ID,  true, condition);


            result.Set(true, 0, "获取数据成功！", SystemUIHelper.ToResultJson<JobOperateLog>(JobOperateLogManager.GetGrid(),  pageIndex, totalRecords, list));

            return result.SetCurrentPostLang();
        }


        /// <summary>
        /// Deletes the job log entries whose IDs are posted comma-separated and logs the outcome
        /// under the job log type.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("JobOperateLogDelete", false)]
        [Description("删除定时任务日志信息")]
        public ResultModel JobOperateLogDelete(long webId)
        {

            ResultModel result = new ResultModel("JobOperateLogDeleteAPI");

            var identity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            List<long> idList = PostHelper.GetLongList("id", ',');

            // An empty or unparsable selection returns code 10000, and neither the manager nor the
            // permissions log is called.
            if (idList == null || idList.Count == 0)
            {
                result.Set(false, 10000, "请选择要操作的信息");
            }
            else
            {
                string permissionsLogContent = "删除定时任务日志信息[ID:" + JsonHelper.ToJsonString(idList) + "]资料";

                result = JobOperateLogManager.DeleteList(idList);

                if (result.success)
                {
                    // A successful delete writes the log text with the success prefix and clears
                    // content.
                    PermissionsLogManager.Insert(PermissionsLogType.JobOperateLogLogType.JobOperateLogList, identity.UserModel.ID, identity.UserModel.UserName, identity.UserModel.Name, "成功" + permissionsLogContent);
                    result.content = "";
                }
                else
                    PermissionsLogManager.Insert(PermissionsLogType.JobOperateLogLogType.JobOperateLogList, identity.UserModel.ID, identity.UserModel.UserName, identity.UserModel.Name, permissionsLogContent + "失败:" + result.showMessage);
            }

            return result.SetCurrentPostLang();
        }

        /// <summary>
        /// Paged list of job schedules. It takes no filter body, so the seed condition is passed
        /// unchanged and every schedule is paged, ordered by ID with the flag true.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("JobScheduleList", false)]
        [Description("获取定时任务列表")]
        public ResultModel JobScheduleList(long webId)
        {
            ResultModel result = new ResultModel("JobScheduleList");
            int pageIndex = PostHelper.GetInt("page", 1);

            int pageSize = PostHelper.GetInt("rp", 23);

            // Page and page size are clamped exactly as in the other list actions: a page below 1
            // becomes 1, and a size outside 1 to 2000 becomes 20.
            if (pageIndex < 1)
                pageIndex = 1;

            if (pageSize < 1 || pageSize > 2000)
                pageSize = 20;

            long totalRecords = 0;


            Expression<Func<JobSchedule, bool>> condition = MyExtensions.True<JobSchedule>();

            IList<JobSchedule> list = JobScheduleManager.GetAllList(pageSize, pageIndex, out totalRecords, m => m.ID, true, condition);


            result.Set(true, 0, "获取数据成功！", SystemUIHelper.ToResultJson<JobSchedule>(JobScheduleManager.GetGrid(), pageIndex, totalRecords, list));

            return result.SetCurrentPostLang();
        }
    }
}
