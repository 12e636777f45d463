/*
 * Admin API endpoints for LangPackCollect records: a filtered, paged list plus edit, add, bulk
 * translate and bulk delete, all passing the work to LangPackCollectManager. The write endpoints
 * follow one pattern. Each reads the admin principal, gathers its input from the post and takes
 * the manager's ResultModel as the response. Each then logs one success or failure entry under the
 * LangPackCollectList log type. The two bulk endpoints take a comma-separated "id" list and reject
 * an empty one before calling the manager. The translate endpoint is guarded by the
 * LangPackCollectEdit permission rather than one of its own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.Http;
using Lanravia.Models;
using Lanravia.BLL;
using System.Linq.Expressions;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib;

namespace Lanravia.Controllers
{
    public partial class ApiManagerController : MyApiController
    {
        #region LangPackCollectList
        /// <summary>
        /// 获取语言包信息列表
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("LangPackCollectList", false)]
        [Description("获取语言包信息列表")]
        public ResultModel LangPackCollectList(long webId, [FromBody]GetLangPackCollectListModel model)
        {
            var result = new ResultModel("LangPackCollectList");
            // A page below 1 becomes 1. A page size outside 1..2000 becomes 20, so a posted rp of
            // 5000 returns 20 rows per page.
            int page = PostHelper.GetInt("page", 1);
            int rp = PostHelper.GetInt("rp", 23);
            if (page < 1) { page = 1; }
            if (rp < 1 || rp > 2000) { rp = 20; }
            long totalCount = 0;
            //查询条件和排序
            Expression<Func<LangPackCollect, bool>> where = MyExtensions.True<LangPackCollect>();
            // A null body becomes an empty model, so each filter check below sees null or blank
            // values and adds no condition.
            if (model == null) { model = new GetLangPackCollectListModel(); }
            // Each active filter is And-ed onto the always-true start, so a row must satisfy every
            // filter that was supplied.
            if (!string.IsNullOrWhiteSpace(model.Code)) { where = MyExtensions.And(where, li => li.Code.Contains(model.Code)); }
            // The lifted comparison on the nullable id is false for null, so a null, 0 or negative
            // LangCommandId leaves the list unfiltered by command.
            if (model.LangCommandId > 0) { where = MyExtensions.And(where, li => li.LangCommandId == model.LangCommandId); }
            // A null flag means "any". An explicit false is a real filter and keeps only rows
            // whose flag is false.
            if (model.isNeedTranslate != null) { where = MyExtensions.And(where, li => li.isNeedTranslate == model.isNeedTranslate); }
            if (model.IsHtml != null) { where = MyExtensions.And(where, li => li.IsHtml == model.IsHtml); }
            // TranslateLanguage is applied only when present, and it is compared by equality with
            // the row's value.
            if (model.TranslateLanguage != null) { where = MyExtensions.And(where, li => li.TranslateLanguage == model.TranslateLanguage); }
            // Key is matched against either the default or the translated text, so one search term
            // finds a row through either column.
            if (!string.IsNullOrWhiteSpace(model.Key)) { where = MyExtensions.And(where, li => li.DefaultValue.Contains(model.Key) || li.TranslateValue.Contains(model.Key)); }
            // Rows are sorted by ID with the flag true, and the manager fills totalCount for the
            // paging JSON.
            var rows = LangPackCollectManager.GetAllList(rp, page, out totalCount, new Dictionary<Expression<Func<LangPackCollect, object>>, bool>() { { li => li.ID, true } }, where);
            result.Set(true, 0, "获取数据成功！", SystemUIHelper.ToResultJson(LangPackCollectManager.GetGrid(), page, totalCount, rows), false);
            return result.SetCurrentPostLang();//设置当前语言
        }
        /// <summary>
        /// Body model for the list filters. The nullable flags and TranslateLanguage separate an
        /// omitted filter from a false or zero one, but LangCommandId also treats 0 as omitted.
        /// </summary>
        public class GetLangPackCollectListModel
        {
            public long? LangCommandId { get; set; }
            public bool? isNeedTranslate { get; set; }
            public bool? IsHtml { get; set; }
            public long? TranslateLanguage { get; set; }
            public string Key { get; set; }
            public string Code { get; set; }
        }
        #endregion
        #region LangPackCollectEdit
        /// <summary>
        ///编辑语言包信息
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("LangPackCollectEdit", false)]
        [Description("编辑语言包信息")]
        public ResultModel LangPackCollectEdit(long webId)
        {
            var result = new ResultModel("LangPackCollectEditAPI");
            var adminIdentity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            LangPackCollect postModel = new LangPackCollect();
            // ID is read as an int from "id" and defaults to 0 when absent. The remaining fields
            // come from the validator's list of form fields.
            postModel.ID = PostHelper.GetInt("id", 0);
            // The description is built before the form values are copied, so it shows the id read
            // from "id".
            var TypeDescription = "修改语言包信息[ID:" + postModel.ID.ToString() + "]";
            UI.GetPostValue(postModel, LangPackCollectManager.GetFormValidator().formValidatorArray);
            result = LangPackCollectManager.Update(postModel);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.LangPackCollectLogType.LangPackCollectList, adminIdentity.UserModel.ID, adminIdentity.UserModel.UserName, adminIdentity.UserModel.Name, "成功" + TypeDescription);
                // On success the content becomes "location"; on failure the manager's own content
                // and showMessage pass through.
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.LangPackCollectLogType.LangPackCollectList, adminIdentity.UserModel.ID, adminIdentity.UserModel.UserName, adminIdentity.UserModel.Name, TypeDescription + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();//设置当前语言
        }
        #endregion
        #region LangPackCollectAdd
        /// <summary>
        ///添加语言包信息
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("LangPackCollectAdd", false)]
        [Description("添加语言包信息")]
        public ResultModel LangPackCollectAdd(long webId)
        {
            var result = new ResultModel("LangPackCollectAddAPI");
            var adminIdentity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            LangPackCollect postModel = new LangPackCollect();
            UI.GetPostValue(postModel, LangPackCollectManager.GetFormValidator().formValidatorArray);
            // The description is built after the form values are copied so that it can show the
            // posted Code.
            var TypeDescription = "添加语言包信息[" + postModel.Code + "]";
            result = LangPackCollectManager.Insert(postModel);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.LangPackCollectLogType.LangPackCollectList, adminIdentity.UserModel.ID, adminIdentity.UserModel.UserName, adminIdentity.UserModel.Name, "成功" + TypeDescription);
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.LangPackCollectLogType.LangPackCollectList, adminIdentity.UserModel.ID, adminIdentity.UserModel.UserName, adminIdentity.UserModel.Name, TypeDescription + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();//设置当前语言
        }
        #endregion
        #region LangPackCollectTranslate
        /// <summary>
        ///翻转语言包信息状态
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("LangPackCollectEdit", false)]
        [Description("翻转语言包信息状态")]
        public ResultModel LangPackCollectTranslate(long webId)
        {
            var result = new ResultModel("LangPackCollectTranslateAPI");
            var adminIdentity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // Several ids may be sent separated by commas. An empty or absent list returns code
            // 10000 without calling the manager or writing a log.
            List<long> listid = PostHelper.GetLongList("id", ',');
            if (listid == null || listid.Count == 0)
            {
                result.Set(false, 10000, "请选择要操作的信息", null, false);
                return result.SetCurrentPostLang();
            }
            var TypeDescription = "翻转语言包信息状态[ID:" + JsonHelper.ToJsonString(listid) + "]资料";
            // The whole list goes to TranslateList in one call, and the outcome is logged once for
            // the batch rather than once per id.
            result = LangPackCollectManager.TranslateList(listid);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.LangPackCollectLogType.LangPackCollectList, adminIdentity.UserModel.ID, adminIdentity.UserModel.UserName, adminIdentity.UserModel.Name, "成功" + TypeDescription);
                // Bulk endpoints return empty content on success instead of "location".
                result.content = "";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.LangPackCollectLogType.LangPackCollectList, adminIdentity.UserModel.ID, adminIdentity.UserModel.UserName, adminIdentity.UserModel.Name, TypeDescription + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();//设置当前语言
        }
        #endregion
        #region LangPackCollectDelete
        /// <summary>
        ///删除语言包信息
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("LangPackCollectDelete", false)]
        [Description("删除语言包信息")]
        public ResultModel LangPackCollectDelete(long webId)
        {
            var result = new ResultModel("LangPackCollectDeleteAPI");
            var adminIdentity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // As with translate, an empty or absent id list stops here with code 10000 and nothing
            // is deleted or logged.
            List<long> listid = PostHelper.GetLongList("id", ',');
            if (listid == null || listid.Count == 0)
            {
                result.Set(false, 10000, "请选择要操作的信息", null, false);
                return result.SetCurrentPostLang();
            }
            // The serialized id list makes each log entry name every id in the batch.
            var TypeDescription = "删除语言包信息[ID:" + JsonHelper.ToJsonString(listid) + "]资料";
            result = LangPackCollectManager.DeleteList(listid);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.LangPackCollectLogType.LangPackCollectList, adminIdentity.UserModel.ID, adminIdentity.UserModel.UserName, adminIdentity.UserModel.Name, "成功" + TypeDescription);
                result.content = "";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.LangPackCollectLogType.LangPackCollectList, adminIdentity.UserModel.ID, adminIdentity.UserModel.UserName, adminIdentity.UserModel.Name, TypeDescription + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();//设置当前语言
        }
        #endregion
    }
}
