/*
 * Admin API actions on the partial ApiManagerController for ChannelConfig flags, channel types
 * (WebInfoChannelType), their parameters (WebInfoChannelTypeList) and email logs. Each action
 * creates a ResultModel. It reads ids, flags and paging values through PostHelper, or fills a new
 * entity through UI.GetPostValue using the manager's form validator fields, and then hands the
 * work to a BLL manager whose returned ResultModel replaces the local one. Each write action that
 * reaches its manager then writes one PermissionsLogManager entry for the current admin, with 成功
 * in front on success or 失败 and the manager's showMessage after on failure. Every path returns
 * through SetCurrentPostLang. The list actions build a LINQ predicate that starts from
 * MyExtensions.True and grows with And before the manager query runs.
 */
using Lanravia.BLL;
using System;
using Lanravia.Models;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Principal;
using System.ServiceModel;
using System.Web;

using System.ComponentModel;
using System.Collections.Generic;
using System.Web.Http;

namespace Lanravia.Controllers
{
    ///<summary>
    ///数据接口
    ///</summary>
    public partial class ApiManagerController : MyApiController
    {

        #region ChannelConfig信息
        /// <summary>
        /// 复制栏目参数
        /// </summary>
        /// <returns></returns>
        [HttpPostAttribute]
        [ApiAdminValidate("ChannelConfigAdd", false)]
        [Description("复制栏目参数")]
        public ResultModel ChannelConfigCopy(long webId)
        {
            // This instance is kept only when no ids are posted, where Set marks it failed with
            // code 10000. Otherwise it is replaced by the ResultModel that CopyList returns, so
            // nothing set on it here survives.
            ResultModel model = new ResultModel("ChannelConfigCopyAPI");
            // admin.UserModel is read in both log calls, so the principal must resolve to a
            // PermissionsAdmin with a UserModel for the copy to be logged.
            var admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // Ids come from the posted id field split on commas, e.g. "4,9" gives 4 and 9. The
            // check below treats a null list and an empty list the same way.
            List<long> idList = PostHelper.GetLongList("id", ',');
            if (idList == null || idList.Count == 0)
            {
                model.Set(false, 10000, "请选择要操作的信息");
            }
            else
            {
                // The message is built before the manager call so both log branches share it.
                // ToJsonString renders the ids, so 4 and 9 give 复制栏目参数[ID:[4,9]]资料.
                string operateMassage = "复制栏目参数[ID:" + JsonHelper.ToJsonString(idList) + "]资料";
                // All selected ids go to CopyList in one call, and the whole batch reports back
                // through a single ResultModel.
                model = ChannelConfigManager.CopyList(idList);
                if (model.success)
                {
                    Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.ChannelConfigLogType.ChannelConfig, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + operateMassage);
                    // On success the content is blanked to an empty string. A failed result keeps
                    // whatever content the manager set.
                    model.content = "";
                }
                else
                {
                    Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.ChannelConfigLogType.ChannelConfig, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, operateMassage + "失败:" + model.showMessage);
                }
            }
            return model.SetCurrentPostLang();
        }

        /// <summary>
        /// 修改ChannelConfig信息状态
        /// </summary>
        /// <returns></returns>
        [HttpPostAttribute]
        [ApiAdminValidate("ChannelConfigEdit", false)]
        [Description("修改栏目配置信息状态")]
        public ResultModel ChannelConfigIsRequired(long webId, [FromBody] GetChannelConfigModel model)
        {
            ResultModel result = new ResultModel("ChannelConfigEditAPI");
            var admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            // The id and the new flag value are read from the posted form through PostHelper, not
            // from the bound body model. A missing id gives 0 and a missing status gives false, so
            // an incomplete post is passed on as IsRequired(0, false).
            long channelconfigId = PostHelper.GetLong("id", 0);
            string operateMassage = "修改栏目配置信息状态[ID:" + channelconfigId + "]";
            result = ChannelConfigManager.IsRequired(channelconfigId, PostHelper.GetBool("status", false));
            if (result.success)
            {
                // The bound body model is used only as the extra argument to the log insert, on
                // both branches. It plays no part in the update itself.
                Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.ChannelConfigLogType.ChannelConfig, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + operateMassage, model);

                // Content is set to null on success. On failure the manager's content is returned
                // unchanged.
                result.content = null;
            }
            else
            {
                Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.ChannelConfigLogType.ChannelConfig, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, operateMassage + "失败:" + result.showMessage, model);
            }
            return result.SetCurrentPostLang();
        }

        /// <summary>
        /// 修改ChannelConfig信息状态
        /// </summary>
        /// <returns></returns>
        [HttpPostAttribute]
        [ApiAdminValidate("ChannelConfigEdit", false)]
        [Description("修改栏目配置信息状态")]
        public ResultModel ChannelConfigIsDisplay(long webId, [FromBody] GetChannelConfigModel model)
        {
            ResultModel result = new ResultModel("ChannelConfigEditAPI");
            var admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            long channelconfigId = PostHelper.GetLong("id", 0);
            string operateMassage = "修改栏目配置信息状态[ID:" + channelconfigId + "]";
            // This follows the same steps as ChannelConfigIsRequired, but calls IsDisplay. The
            // posted status is sent as given, so status=true passes true and an absent status
            // passes false.
            result = ChannelConfigManager.IsDisplay(channelconfigId, PostHelper.GetBool("status", false));
            if (result.success)
            {
                Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.ChannelConfigLogType.ChannelConfig, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + operateMassage, model);

                result.content = null;
            }
            else
            {
                Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.ChannelConfigLogType.ChannelConfig, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, operateMassage + "失败:" + result.showMessage, model);
            }
            return result.SetCurrentPostLang();
        }

        /// <summary>
        /// 修改ChannelConfig信息状态
        /// </summary>
        /// <returns></returns>
        [HttpPostAttribute]
        [ApiAdminValidate("ChannelConfigEdit", false)]
        [Description("修改栏目配置信息状态")]
        public ResultModel ChannelConfigIsDisabled(long webId, [FromBody] GetChannelConfigModel model)
        {
            ResultModel result = new ResultModel("ChannelConfigEditAPI");
            var admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            long channelconfigId = PostHelper.GetLong("id", 0);
            string operateMassage = "修改栏目配置信息状态[ID:" + channelconfigId + "]";
            // IsDisabled gets the same id and status pair. The log text matches the other two
            // toggles, and the ChannelConfig log type is the same too.
            result = ChannelConfigManager.IsDisabled(channelconfigId, PostHelper.GetBool("status", false));
            if (result.success)
            {
                Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.ChannelConfigLogType.ChannelConfig, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + operateMassage, model);

                result.content = null;
            }
            else
            {
                Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.ChannelConfigLogType.ChannelConfig, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, operateMassage + "失败:" + result.showMessage, model);
            }
            return result.SetCurrentPostLang();
        }

        #endregion
        #region WebInfoChannelType信息

        /// <summary>
        /// 获取WebInfoChannelType列表
        /// </summary>
        /// <returns></returns>
        [HttpPostAttribute]
        [ApiAdminValidate("WebInfoChannelTypeList", false)]
        [Description("获取栏目类型列表")]
        public ResultModel WebInfoChannelTypeList(long webId, [FromBody] GetWebInfoChannelTypeListModel model)
        {
            ResultModel result = new ResultModel("WebInfoChannelTypeList");
            // Paging values come from the posted page and rp fields, which default to 1 and 23
            // when absent.
            int pagenumber = PostHelper.GetInt("page", 1);
            int rows = PostHelper.GetInt("rp", 23);
            // A page number below 1, such as 0 or -3, is raised to 1 before it is handed to
            // ToResultJson.
            if (pagenumber < 1)
            {
                pagenumber = 1;
            }
            // A row count outside 1..2000 falls back to 20, not to the default 23. For example,
            // rp=0 or rp=5000 becomes 20, while rp=100 stays 100.
            if (rows < 1 || rows > 2000)
            {
                rows = 20;
            }
            long count = 0;
            // The predicate starts from MyExtensions.True, and each filter below is joined to it
            // with And, so filters only narrow the result.
            Expression<Func<WebInfoChannelType, bool>> where = MyExtensions.True<WebInfoChannelType>();
            // Rows are matched on the id that GetRealChannelTypeWebId returns for webId, not on
            // webId itself. Any sites that map to the same id therefore list the same channel
            // types.
            long realId = WebInfoManager.GetRealChannelTypeWebId(webId);
            where = where.And(li => li.TargetWebInfoId == realId);
            // A missing body is replaced before any filter reads model.Name. Without this, the
            // Name check would throw a NullReferenceException when no body is posted.
            if (model == null) { model = new GetWebInfoChannelTypeListModel(); }
            // Name filtering is a substring match through Contains. An empty or whitespace-only
            // name adds no condition.
            if (!string.IsNullOrWhiteSpace(model.Name))
            {
                where = where.And(li => li.Name.Contains(model.Name));
            }
            // This overload receives no page number or row count, only the predicate, the ID sort
            // key and its false flag.
            IList<WebInfoChannelType> list = WebInfoChannelTypeManager.GetAllList(0, where, m => m.ID, false);
            // count is the number of items the manager returned, or 0 when it returns null. For
            // example, 12 returned types give count 12 whatever page was asked for.
            count = list == null ? 0 : list.Count;
            // ToResultJson combines the manager's grid definition, the page number, the count and
            // the list into the content of a successful result.
            result.Set(true, 0, "获取数据成功！", SystemUIHelper.ToResultJson(WebInfoChannelTypeManager.GetGrid(), pagenumber, count, list));
            return result.SetCurrentPostLang();
        }

        /// <summary>
        /// 修改WebInfoChannelType信息
        /// </summary>
        /// <returns></returns>
        [HttpPostAttribute]
        [ApiAdminValidate("WebInfoChannelTypeEdit", false)]
        [Description("编辑栏目类型信息")]
        public ResultModel WebInfoChannelTypeEdit(long webId)
        {
            ResultModel result = new ResultModel("WebInfoChannelTypeEditAPI");
            var admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            WebInfoChannelType model = new WebInfoChannelType();
            // The id is set before the posted fields are copied, and the log message captures it
            // at this point, so id=15 yields 修改栏目类型信息[ID:15].
            model.ID = PostHelper.GetLong("id", 0);

            string operateMassage = "修改栏目类型信息[ID:" + model.ID + "]";
            // The entity is filled from the posted values that the formValidatorArray of
            // WebInfoChannelTypeManager.GetFormValidator names for this webId.
            UI.GetPostValue(model, WebInfoChannelTypeManager.GetFormValidator(webId, "1").formValidatorArray);
            // Update receives webId together with the filled entity, and the ResultModel it
            // returns becomes the response.
            result = WebInfoChannelTypeManager.Update(model, webId);
            if (result.success)
            {
                Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.WebInfoChannelTypeLogType.WebInfoChannelType, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + operateMassage);
                // On success the content is set to the string "location". A failed result keeps
                // the manager's content.
                result.content = "location";
            }
            else
            {
                Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.WebInfoChannelTypeLogType.WebInfoChannelType, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, operateMassage + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }

        /// <summary>
        /// 添加WebInfoChannelType信息
        /// </summary>
        /// <returns></returns>
        [HttpPostAttribute]
        [ApiAdminValidate("WebInfoChannelTypeAdd", false)]
        [Description("添加栏目类型信息")]
        public ResultModel WebInfoChannelTypeAdd(long webId)
        {
            ResultModel result = new ResultModel("WebInfoChannelTypeAddAPI");
            var admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            WebInfoChannelType model = new WebInfoChannelType();

            // The same validator-driven fill as the edit action is used here, but without an id,
            // so the entity goes to Insert as a new row.
            UI.GetPostValue(model, WebInfoChannelTypeManager.GetFormValidator(webId, "1").formValidatorArray);
            // This is assigned after GetPostValue, so the route webId replaces any TargetWebInfoId
            // that the form copy put on the entity.
            model.TargetWebInfoId = webId;
            // The message is built after the post is read so that it names the submitted type. A
            // posted Name of News gives 添加栏目类型信息[News]; built any earlier, it would carry an unset
            // name.
            string operateMassage = "添加栏目类型信息[" + model.Name + "]";
            result = WebInfoChannelTypeManager.Insert(model, webId);
            if (result.success)
            {
                Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.WebInfoChannelTypeLogType.WebInfoChannelType, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + operateMassage);
                result.content = "location";
            }
            else
            {
                Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.WebInfoChannelTypeLogType.WebInfoChannelType, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, operateMassage + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }


        /// <summary>
        /// 删除WebInfoChannelType信息
        /// </summary>
        /// <returns></returns>
        [HttpPostAttribute]
        [ApiAdminValidate("WebInfoChannelTypeDelete", false)]
        [Description("删除栏目类型信息")]
        public ResultModel WebInfoChannelTypeDelete(long webId)
        {
            ResultModel result = new ResultModel("WebInfoChannelTypeDeleteAPI");
            var admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // The ids arrive as a comma-separated list in the posted id field, the same way as in
            // the copy actions.
            List<long> idList = PostHelper.GetLongList("id", ',');
            if (idList == null || idList.Count == 0)
            {
                // An empty selection fails with code 10000 and writes no log entry, because
                // logging happens only in the branch that calls the manager.
                result.Set(false, 10000, "请选择要操作的信息");
            }
            else
            {
                string operateMassage = "删除栏目类型信息[ID:" + JsonHelper.ToJsonString(idList) + "]资料";
                // DeleteList gets every selected id and the webId in one call, and the outcome of
                // the batch comes back as one ResultModel.
                result = WebInfoChannelTypeManager.DeleteList(idList, webId);
                if (result.success)
                {
                    Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.WebInfoChannelTypeLogType.WebInfoChannelType, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + operateMassage);
                    result.content = "";
                }
                else
                {
                    Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.WebInfoChannelTypeLogType.WebInfoChannelType, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, operateMassage + "失败:" + result.showMessage);
                }
            }
            return result.SetCurrentPostLang();
        }
        /// <summary>
        /// 复制栏目参数
        /// </summary>
        /// <returns></returns>
        [HttpPostAttribute]
        [ApiAdminValidate("WebInfoChannelTypeAdd", false)]
        [Description("复制栏目参数")]
        public ResultModel WebInfoChannelTypeCopy(long webId)
        {
            ResultModel result = new ResultModel("WebInfoChannelTypeCopyAPI");
            var admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            List<long> idList = PostHelper.GetLongList("id", ',');
            // This copy handles one type at a time. No ids gives code 10000, and more than one id,
            // e.g. "3,5", gives code 10001. Neither case calls the manager or writes a log entry.
            if (idList == null || idList.Count == 0)
            {
                result.Set(false, 10000, "请选择要操作的信息");
            }
            else if (idList.Count > 1)
            {
                result.Set(false, 10001, "每次仅可操作一条数据");
            }
            else
            {
                string operateMassage = "复制栏目参数[ID:" + JsonHelper.ToJsonString(idList) + "]资料";
                // Only the single id idList[0] is passed, together with webId. The message still
                // renders it as a list, e.g. [3].
                result = WebInfoChannelTypeManager.Copy(idList[0], webId);
                if (result.success)
                {
                    Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.WebInfoChannelTypeLogType.WebInfoChannelType, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + operateMassage);
                    result.content = "";
                }
                else
                {
                    Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.WebInfoChannelTypeLogType.WebInfoChannelType, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, operateMassage + "失败:" + result.showMessage);
                }
            }
            return result.SetCurrentPostLang();
        }
        /// <summary>
        /// 修改WebInfoChannelType信息状态
        /// </summary>
        /// <returns></returns>
        [HttpPostAttribute]
        [ApiAdminValidate("WebInfoChannelTypeEdit", false)]
        [Description("编辑信息开启排序状态")]
        public ResultModel WebInfoChannelTypeUseOrder(long webId, [FromBody] GetWebInfoChannelTypeListModel model)
        {
            ResultModel result = new ResultModel("WebInfoChannelTypeEditAPI");
            var admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            // As with the ChannelConfig toggles, the id and status come from PostHelper with
            // defaults 0 and false, and the body model only feeds the log.
            long webinfochanneltypeId = PostHelper.GetLong("id", 0);
            string operateMassage = "修改信息开启排序状态[ID:" + webinfochanneltypeId + "]";
            // UseOrder receives the id and the posted boolean. On success the content is then
            // cleared to null.
            result = WebInfoChannelTypeManager.UseOrder(webinfochanneltypeId, PostHelper.GetBool("status", false));
            if (result.success)
            {
                Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.WebInfoChannelTypeLogType.WebInfoChannelType, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + operateMassage, model);

                result.content = null;
            }
            else
            {
                Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.WebInfoChannelTypeLogType.WebInfoChannelType, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, operateMassage + "失败:" + result.showMessage, model);
            }
            return result.SetCurrentPostLang();
        }
        /// <summary>
        /// 编辑WebInfoChannelType信息修改验证提示
        /// </summary>
        /// <returns></returns>
        [HttpPostAttribute]
        [ApiAdminValidate("WebInfoChannelTypeEdit", false)]
        [Description("编辑信息开启排序状态")]
        public ResultModel WebInfoChannelTypeOrderTips(long webId, [FromBody] GetWebInfoChannelTypeListModel model)
        {
            ResultModel result = new ResultModel("WebInfoChannelTypeEditAPI");
            var admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            long webinfochanneltypeId = PostHelper.GetLong("id", 0);
            // The log text here differs from UseOrder's, so the log shows which of the two flags
            // was changed, even though both actions share the WebInfoChannelTypeEditAPI result
            // key.
            string operateMassage = "修改信息排序错误提示状态[ID:" + webinfochanneltypeId + "]";
            // OrderTips gets the same id and status pair as UseOrder, e.g. id=8 with status=true
            // passes (8, true).
            result = WebInfoChannelTypeManager.OrderTips(webinfochanneltypeId, PostHelper.GetBool("status", false));
            if (result.success)
            {
                Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.WebInfoChannelTypeLogType.WebInfoChannelType, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + operateMassage, model);

                result.content = null;
            }
            else
            {
                Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.WebInfoChannelTypeLogType.WebInfoChannelType, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, operateMassage + "失败:" + result.showMessage, model);
            }
            return result.SetCurrentPostLang();
        }

        #endregion
        #region WebInfoChannelTypeList信息

        /// <summary>
        /// 获取WebInfoChannelTypeList列表
        /// </summary>
        /// <returns></returns>
        [HttpPostAttribute]
        [ApiAdminValidate("WebInfoChannelTypeListList", false)]
        [Description("获取栏目类型参数列表")]
        public ResultModel WebInfoChannelTypeListList(long webId, [FromBody] GetWebInfoChannelTypeListListModel model)
        {
            ResultModel result = new ResultModel("WebInfoChannelTypeListList");
            int pagenumber = PostHelper.GetInt("page", 1);
            // Parameters use the same page and rp defaults and the same clamping as the type list.
            // Here the clamped rows value is actually passed on to the query.
            int rows = PostHelper.GetInt("rp", 23);
            if (pagenumber < 1)
            {
                pagenumber = 1;
            }
            if (rows < 1 || rows > 2000)
            {
                rows = 20;
            }
            long count = 0;
            Expression<Func<WebInfoChannelTypeList, bool>> where = MyExtensions.True<WebInfoChannelTypeList>();
            long realId = WebInfoManager.GetRealChannelTypeWebId(webId);
            where = where.And(li => li.WebInfoChannelType.TargetWebInfoId == realId);
            // A missing body is replaced before WebInfoChannelTypeId, Title and Name are read, so
            // no filter dereferences null.
            if (model == null) { model = new GetWebInfoChannelTypeListListModel(); }
            // A WebInfoChannelTypeId of 0 or less adds no condition, so every type of the site is
            // listed. A positive id narrows the list to that one type.
            if (model.WebInfoChannelTypeId > 0)
            {
                where = where.And(li => li.WebInfoChannelTypeId == model.WebInfoChannelTypeId);
            }
            // Title and Name each add a Contains condition only when they are not blank. When both
            // are given, a row must match both.
            if (!string.IsNullOrWhiteSpace(model.Title))
            {
                where = where.And(li => li.Title.Contains(model.Title));
            }
            // The Name filter works like the Title filter and is joined with And, so filling in
            // more fields can only shrink the list.
            if (!string.IsNullOrWhiteSpace(model.Name))
            {
                where = where.And(li => li.Name.Contains(model.Name));
            }
            // Unlike the type list, this call receives rows and pagenumber and sets count through
            // its out parameter. The sort dictionary holds WebInfoChannelTypeId and then Pid, each
            // flagged false.
            IList<WebInfoChannelTypeList> list = WebInfoChannelTypeListManager.GetAllList(rows, pagenumber, out count, new Dictionary<Expression<Func<WebInfoChannelTypeList, object>>, bool>() { { m => m.WebInfoChannelTypeId, false }, { m => m.Pid, false } }, where);
            // GetGrid takes webId here, unlike the parameterless GetGrid calls in the other two
            // list actions. count is the value the query reported through out.
            result.Set(true, 0, "获取数据成功！", SystemUIHelper.ToResultJson(WebInfoChannelTypeListManager.GetGrid(webId), pagenumber, count, list));
            return result.SetCurrentPostLang();
        }

        /// <summary>
        /// 修改WebInfoChannelTypeList信息
        /// </summary>
        /// <returns></returns>
        [HttpPostAttribute]
        [ApiAdminValidate("WebInfoChannelTypeListEdit", false)]
        [Description("编辑栏目类型参数信息")]
        public ResultModel WebInfoChannelTypeListEdit(long webId)
        {
            ResultModel result = new ResultModel("WebInfoChannelTypeListEditAPI");
            var admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            WebInfoChannelTypeList model = new WebInfoChannelTypeList();
            // The id is read before the form fill so the log message can name it, e.g. id=21 gives
            // 修改栏目类型参数信息[ID:21].
            model.ID = PostHelper.GetLong("id", 0);

            string operateMassage = "修改栏目类型参数信息[ID:" + model.ID + "]";
            // The entity is filled from the posted values named by WebInfoChannelTypeListManager's
            // form validator for this webId, and then passed with webId to Update.
            UI.GetPostValue(model, WebInfoChannelTypeListManager.GetFormValidator(webId, "1").formValidatorArray);
            result = WebInfoChannelTypeListManager.Update(model, webId);
            if (result.success)
            {
                Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.WebInfoChannelTypeListLogType.WebInfoChannelTypeList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + operateMassage);
                // On success the content is set to "location", the same as for the type edit. A
                // failure keeps the manager's content.
                result.content = "location";
            }
            else
            {
                Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.WebInfoChannelTypeListLogType.WebInfoChannelTypeList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, operateMassage + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }

        /// <summary>
        /// 添加WebInfoChannelTypeList信息
        /// </summary>
        /// <returns></returns>
        [HttpPostAttribute]
        [ApiAdminValidate("WebInfoChannelTypeListAdd", false)]
        [Description("添加栏目类型参数信息")]
        public ResultModel WebInfoChannelTypeListAdd(long webId)
        {
            ResultModel result = new ResultModel("WebInfoChannelTypeListAddAPI");
            var admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            WebInfoChannelTypeList model = new WebInfoChannelTypeList();

            UI.GetPostValue(model, WebInfoChannelTypeListManager.GetFormValidator(webId, "1").formValidatorArray);
            // The message is built after the fill so it carries the posted parameter Name.
            string operateMassage = "添加栏目类型参数信息[" + model.Name + "]";
            // Insert receives webId with the entity, and its ResultModel becomes the response.
            result = WebInfoChannelTypeListManager.Insert(model, webId);
            if (result.success)
            {
                Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.WebInfoChannelTypeListLogType.WebInfoChannelTypeList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + operateMassage);
                // On success the content is ?lid= followed by model.WebInfoChannelTypeId as it
                // stands after Insert, so a parameter of type 7 gives ?lid=7.
                result.content = "?lid=" + model.WebInfoChannelTypeId + "";
            }
            else
            {
                Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.WebInfoChannelTypeListLogType.WebInfoChannelTypeList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, operateMassage + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }


        /// <summary>
        /// 删除WebInfoChannelTypeList信息
        /// </summary>
        /// <returns></returns>
        [HttpPostAttribute]
        [ApiAdminValidate("WebInfoChannelTypeListDelete", false)]
        [Description("删除栏目类型参数信息")]
        public ResultModel WebInfoChannelTypeListDelete(long webId)
        {
            ResultModel result = new ResultModel("WebInfoChannelTypeListDeleteAPI");
            var admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            List<long> idList = PostHelper.GetLongList("id", ',');
            if (idList == null || idList.Count == 0)
            {
                // An empty selection returns code 10000 without calling DeleteList or writing a
                // log entry.
                result.Set(false, 10000, "请选择要操作的信息");
            }
            else
            {
                string operateMassage = "删除栏目类型参数参数信息[ID:" + JsonHelper.ToJsonString(idList) + "]资料";
                // All selected parameter ids go to DeleteList with webId in a single call.
                result = WebInfoChannelTypeListManager.DeleteList(idList, webId);
                if (result.success)
                {
                    Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.WebInfoChannelTypeListLogType.WebInfoChannelTypeList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + operateMassage);
                    result.content = "";
                }
                else
                {
                    Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.WebInfoChannelTypeListLogType.WebInfoChannelTypeList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, operateMassage + "失败:" + result.showMessage);
                }
            }
            return result.SetCurrentPostLang();
        }
        /// <summary>
        /// 复制栏目参数
        /// </summary>
        /// <returns></returns>
        [HttpPostAttribute]
        [ApiAdminValidate("WebInfoChannelTypeListAdd", false)]
        [Description("复制栏目参数")]
        public ResultModel WebInfoChannelTypeListCopy(long webId)
        {
            ResultModel result = new ResultModel("WebInfoChannelTypeListCopyAPI");
            var admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            List<long> idList = PostHelper.GetLongList("id", ',');
            // An empty selection returns code 10000 without calling CopyList or writing a log
            // entry.
            if (idList == null || idList.Count == 0)
            {
                result.Set(false, 10000, "请选择要操作的信息");
            }
            else
            {
                string operateMassage = "复制栏目参数[ID:" + JsonHelper.ToJsonString(idList) + "]资料";
                // Unlike WebInfoChannelTypeCopy, several ids are accepted here, and all of them go
                // to CopyList with webId in one call.
                result = WebInfoChannelTypeListManager.CopyList(idList, webId);
                if (result.success)
                {
                    Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.WebInfoChannelTypeListLogType.WebInfoChannelTypeList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + operateMassage);
                    result.content = "";
                }
                else
                {
                    Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.WebInfoChannelTypeListLogType.WebInfoChannelTypeList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, operateMassage + "失败:" + result.showMessage);
                }
            }
            return result.SetCurrentPostLang();
        }



        /// <summary>
        /// 修改WebInfoChannelTypeList分类
        /// </summary>
        /// <returns></returns>
        [HttpPostAttribute]
        [ApiAdminValidate("WebInfoChannelTypeListChange", false)]
        [Description("修改栏目类型分类")]
        public ResultModel WebInfoChannelTypeListChange(long webId)
        {
            ResultModel result = new ResultModel("WebInfoChannelTypeListChangeAPI");
            var admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            List<long> idList = PostHelper.GetLongList("id", ',');
            if (idList == null || idList.Count == 0)
            {
                // Without selected parameters the call stops here with code 10000, before the
                // target type is even read.
                result.Set(false, 10000, "请选择要操作的信息");
            }
            else
            {
                // The target type id is the list's search field WebInfoChannelTypeId, which the
                // grid posts without its tableId prefix. A missing field gives 0.
                long webinfochanneltypeId = PostHelper.GetLong("WebInfoChannelTypeId", 0);
                string operateMassage = "修改栏目类型分类[ID:" + JsonHelper.ToJsonString(idList) + "]资料";
                // ChangeChannel receives the target type id first, then all selected parameter ids
                // and webId, in a single call.
                result = WebInfoChannelTypeListManager.ChangeChannel(webinfochanneltypeId, idList, webId);
                if (result.success)
                {
                    // The id list is passed as the extra log argument on both branches, in
                    // addition to appearing in the message text.
                    Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.WebInfoChannelTypeListLogType.WebInfoChannelTypeList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + operateMassage, idList);
                    result.content = "";
                }
                else
                {
                    Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.WebInfoChannelTypeListLogType.WebInfoChannelTypeList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, operateMassage + "失败:" + result.showMessage, idList);
                }
            }
            return result.SetCurrentPostLang();
        }
        #endregion

        #region EmailLog信息

        /// <summary>
        /// 获取EmailLog列表
        /// </summary>
        /// <returns></returns>
        [HttpPostAttribute]
        [ApiAdminValidate("EmailLogList", false)]
        [Description("获取邮件日志列表")]
        public ResultModel EmailLogList(long webId, [FromBody] GetEmailLogListModel model)
        {
            ResultModel result = new ResultModel("EmailLogList");
            int pagenumber = PostHelper.GetInt("page", 1);
            // Email logs use the same page and rp defaults and the same clamping as the other
            // lists.
            int rows = PostHelper.GetInt("rp", 23);
            if (pagenumber < 1)
            {
                pagenumber = 1;
            }
            if (rows < 1 || rows > 2000)
            {
                rows = 20;
            }
            long count = 0;
            Expression<Func<EmailLog, bool>> where = MyExtensions.True<EmailLog>();
            // A missing body is replaced before any of ToEmail, Status, MinTime or MaxTime is
            // read.
            if (model == null) { model = new GetEmailLogListModel(); }
            // ToEmail filtering is a substring match and is skipped when the value is blank.
            if (!string.IsNullOrWhiteSpace(model.ToEmail))
            {
                where = where.And(li => li.ToEmail.Contains(model.ToEmail));
            }
            // Status filters by equality only when the body supplies a value. A null Status leaves
            // every status in the list.
            if (model.Status != null)
            {
                where = where.And(li => li.Status == model.Status);
            }
            // MinTime is inclusive and MaxTime is exclusive. So a MinTime at one midnight and a
            // MaxTime at the next midnight select that day exactly once, and equal bounds select
            // nothing.
            if (model.MinTime != null)
            {
                where = where.And(li => li.AddTime >= model.MinTime);
            }
            // Either bound may be given alone. With only MaxTime, every entry added before it is
            // listed.
            if (model.MaxTime != null)
            {
                where = where.And(li => li.AddTime < model.MaxTime);
            }
            // This overload gets 0, the predicate and a sort dictionary of ID and then AddTime,
            // both flagged true. No page or row count is passed.
            IList<EmailLog> list = EmailLogManager.GetAllList(0, where, new Dictionary<Expression<Func<EmailLog, object>>, bool>() { 
                { m => m.ID, true },
                { m => m.AddTime, true },
            });
            // As in the type list, count is the size of the returned list, or 0 when the manager
            // returns null.
            count = list == null ? 0 : list.Count;
            // The email grid definition, the page number, the count and the list are combined into
            // the content of a successful result.
            result.Set(true, 0, "获取数据成功！", SystemUIHelper.ToResultJson(EmailLogManager.GetGrid(), pagenumber, count, list));
            return result.SetCurrentPostLang();
        }


        #endregion

    }
}
