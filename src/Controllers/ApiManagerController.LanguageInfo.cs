/*
 * Admin API endpoints for LanguageInfo records: a paged list with CultureName and Title filters,
 * edit, add, bulk delete and a status change, all passing the work to LanguageInfoManager. The
 * write endpoints read the admin principal and take the manager's ResultModel as the response.
 * Each then logs one success or failure entry under the LanguageInfoList log type, with a
 * description built from the request. The status endpoint is guarded by the LanguageInfoEdit
 * permission and reuses the edit endpoint's result name, though the manager's result replaces it.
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

namespace Lanravia.Controllers
{
    public partial class ApiManagerController : MyApiController
    {
        #region LanguageInfoList
        /// <summary>
        /// 获取语言列表
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("LanguageInfoList", false)]
        [Description("获取语言列表")]
        public ResultModel LanguageInfoList(long webId, [FromBody]GetLanguageInfoListModel model)
        {
            var result = new ResultModel("LanguageInfoList");
            int page = PostHelper.GetInt("page", 1);
            // A page below 1 is raised to 1. A page size outside 1..2000 becomes 20 instead of the
            // default 23, so rp=0 gives 20.
            int rp = PostHelper.GetInt("rp", 23);
            if (page < 1) { page = 1; }
            if (rp < 1 || rp > 2000) { rp = 20; }
            long totalCount = 0;
            //查询条件和排序
            Expression<Func<LanguageInfo, bool>> where = MyExtensions.True<LanguageInfo>();
            // A null body becomes an empty model, so with no filters every language matches.
            model = model ?? new GetLanguageInfoListModel();
            // CultureName and Title are substring filters joined with And, and each is skipped
            // when blank.
            if (!string.IsNullOrWhiteSpace(model.CultureName)) { where = MyExtensions.And(where, li => li.CultureName.Contains(model.CultureName)); }
            if (!string.IsNullOrWhiteSpace(model.Title)) { where = MyExtensions.And(where, li => li.Title.Contains(model.Title)); }
            // Rows are sorted by ID with the flag true, and totalCount comes back from the manager
            // for the grid JSON.
            var rows = LanguageInfoManager.GetAllList(rp, page, out totalCount, new Dictionary<Expression<Func<LanguageInfo, object>>, bool>() { { m => m.ID, true } }, where);
            result.Set(true, 0, "获取数据成功！", SystemUIHelper.ToResultJson(LanguageInfoManager.GetGrid(), page, totalCount, rows), false);
            return result.SetCurrentPostLang();//设置当前语言
        }
        /// <summary>
        /// Body model for the list filters; both properties are optional.
        /// </summary>
        public class GetLanguageInfoListModel
        {
            public string CultureName { get; set; }
            public string Title { get; set; }
        }
        #endregion
        #region LanguageInfoEdit
        /// <summary>
        ///编辑语言
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("LanguageInfoEdit", false)]
        [Description("编辑语言")]
        public ResultModel LanguageInfoEdit(long webId)
        {
            var result = new ResultModel("LanguageInfoEditAPI");
            var adminIdentity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            LanguageInfo postModel = new LanguageInfo();
            // ID is read as an int from "id" and defaults to 0. The other fields come from the
            // manager's validator list.
            postModel.ID = PostHelper.GetInt("id", 0);
            // The description is built before the form values are copied, so it records the posted
            // id.
            var TypeDescription = "修改语言[ID:" + postModel.ID.ToString() + "]";
            UI.GetPostValue(postModel, LanguageInfoManager.GetFormValidator().formValidatorArray);
            result = LanguageInfoManager.Update(postModel);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.LanguageInfoLogType.LanguageInfoList, adminIdentity.UserModel.ID, adminIdentity.UserModel.UserName, adminIdentity.UserModel.Name, "成功" + TypeDescription);
                // On success the content is "location"; a failure keeps the manager's content and
                // showMessage.
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.LanguageInfoLogType.LanguageInfoList, adminIdentity.UserModel.ID, adminIdentity.UserModel.UserName, adminIdentity.UserModel.Name, TypeDescription + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();//设置当前语言
        }
        #endregion
        #region LanguageInfoAdd
        /// <summary>
        ///添加语言
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("LanguageInfoAdd", false)]
        [Description("添加语言")]
        public ResultModel LanguageInfoAdd(long webId)
        {
            var result = new ResultModel("LanguageInfoAddAPI");
            var adminIdentity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            LanguageInfo postModel = new LanguageInfo();
            UI.GetPostValue(postModel, LanguageInfoManager.GetFormValidator().formValidatorArray);
            // The description is built after the form values are copied so the posted Title is
            // included.
            var TypeDescription = "添加语言[" + postModel.Title + "]";
            result = LanguageInfoManager.Insert(postModel);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.LanguageInfoLogType.LanguageInfoList, adminIdentity.UserModel.ID, adminIdentity.UserModel.UserName, adminIdentity.UserModel.Name, "成功" + TypeDescription);
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.LanguageInfoLogType.LanguageInfoList, adminIdentity.UserModel.ID, adminIdentity.UserModel.UserName, adminIdentity.UserModel.Name, TypeDescription + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();//设置当前语言
        }
        #endregion
        #region LanguageInfoDelete
        /// <summary>
        ///删除语言
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("LanguageInfoDelete", false)]
        [Description("删除语言")]
        public ResultModel LanguageInfoDelete(long webId)
        {
            var result = new ResultModel("LanguageInfoDeleteAPI");
            var adminIdentity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            List<long> listid = PostHelper.GetLongList("id", ',');
            // An empty or absent comma-separated id list fails with code 10000, with no delete
            // call and no log entry.
            if (listid == null || listid.Count == 0)
            {
                result.Set(false, 10000, "请选择要操作的信息", null, false);
                return result.SetCurrentPostLang();
            }
            // The id list is logged as JSON, so every id in the batch appears in one entry.
            var TypeDescription = "删除语言[ID:" + JsonHelper.ToJsonString(listid) + "]资料";
            result = LanguageInfoManager.DeleteList(listid);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.LanguageInfoLogType.LanguageInfoList, adminIdentity.UserModel.ID, adminIdentity.UserModel.UserName, adminIdentity.UserModel.Name, "成功" + TypeDescription);
                result.content = "";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.LanguageInfoLogType.LanguageInfoList, adminIdentity.UserModel.ID, adminIdentity.UserModel.UserName, adminIdentity.UserModel.Name, TypeDescription + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();//设置当前语言
        }
        #endregion
        #region LanguageInfoStatus
        /// <summary>
        ///编辑语言状态
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("LanguageInfoEdit", false)]
        [Description("编辑语言状态")]
        public ResultModel LanguageInfoStatus(long webId)
        {
            var result = new ResultModel("LanguageInfoEditAPI");
            var adminIdentity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // This endpoint reads the id with GetLong, not the int read used in edit, and a
            // missing id arrives as 0.
            long postId = PostHelper.GetLong("id", 0);
            var TypeDescription = "修改语言状态[ID:" + postId.ToString() + "]";
            // A missing "status" field counts as false, so a request without it passes false to
            // Status.
            result = LanguageInfoManager.Status(postId, PostHelper.GetBool("status",false));
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.LanguageInfoLogType.LanguageInfoList, adminIdentity.UserModel.ID, adminIdentity.UserModel.UserName, adminIdentity.UserModel.Name, "成功" + TypeDescription);
                // Success content is set to null, unlike the "location" or empty string used by
                // the other endpoints.
                result.content = null;
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.LanguageInfoLogType.LanguageInfoList, adminIdentity.UserModel.ID, adminIdentity.UserModel.UserName, adminIdentity.UserModel.Name, TypeDescription + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();//设置当前语言
        }
        #endregion
    }
}
