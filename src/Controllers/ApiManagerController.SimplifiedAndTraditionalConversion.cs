/*
 * Admin API endpoints for SimplifiedAndTraditionalConversion records, limited to a paged, filtered
 * list and an edit, both passing the work to SimplifiedAndTraditionalConversionManager. The list
 * filters by the Language enum and by a key searched in both the default and the translated text.
 * The edit collects form fields, takes the manager's result and logs one success or failure entry
 * under the SimplifiedAndTraditionalConversionList log type.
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
using Lanravia.Enum;

namespace Lanravia.Controllers
{
    public partial class ApiManagerController : MyApiController
    {
        #region SimplifiedAndTraditionalConversionList
        /// <summary>
        /// 获取简繁补充翻译信息列表
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("SimplifiedAndTraditionalConversionList", false)]
        [Description("获取简繁补充翻译信息列表")]
        public ResultModel SimplifiedAndTraditionalConversionList(long webId, [FromBody]GetSimplifiedAndTraditionalConversionListModel model)
        {
            var result = new ResultModel("SimplifiedAndTraditionalConversionList");
            // A page below 1 becomes 1. A page size outside 1..2000 becomes 20, so rp=3000 yields
            // pages of 20.
            int page = PostHelper.GetInt("page", 1);
            int rp = PostHelper.GetInt("rp", 23);
            if (page < 1) { page = 1; }
            if (rp < 1 || rp > 2000) { rp = 20; }
            long totalCount = 0;
            //查询条件和排序
            Expression<Func<SimplifiedAndTraditionalConversion, bool>> where = MyExtensions.True<SimplifiedAndTraditionalConversion>();
            // A null body becomes an empty model, so both filters are skipped and every row
            // matches.
            if (model == null) { model = new GetSimplifiedAndTraditionalConversionListModel(); }
            // A null enum skips the language filter; any value, including the enum's first member,
            // filters by equality.
            if (model.TranslateLanguage != null) { where = MyExtensions.And(where, li => li.TranslateLanguage == model.TranslateLanguage); }
            // The key matches when either the default or the translated text contains it, and it
            // is And-ed with any language filter.
            if (!string.IsNullOrWhiteSpace(model.Key)) { where = MyExtensions.And(where, li => li.DefaultValue.Contains(model.Key) || li.TranslateValue.Contains(model.Key)); }
            // Rows are sorted by ID with the flag true, and the manager fills totalCount for the
            // paging JSON.
            var rows = SimplifiedAndTraditionalConversionManager.GetAllList(rp, page, out totalCount, new Dictionary<Expression<Func<SimplifiedAndTraditionalConversion, object>>, bool>() { { li => li.ID, true } }, where);
            result.Set(true, 0, "获取数据成功！", SystemUIHelper.ToResultJson(SimplifiedAndTraditionalConversionManager.GetGrid(), page, totalCount, rows), false);
            return result.SetCurrentPostLang();//设置当前语言
        }
        /// <summary>
        /// Body model for the list. The nullable enum lets an omitted language mean no language
        /// filter.
        /// </summary>
        public class GetSimplifiedAndTraditionalConversionListModel
        {
            public Language? TranslateLanguage { get; set; }
            public string Key { get; set; }
        }
        #endregion
        #region SimplifiedAndTraditionalConversionEdit
        /// <summary>
        ///编辑简繁补充翻译信息
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("SimplifiedAndTraditionalConversionEdit", false)]
        [Description("编辑简繁补充翻译信息")]
        public ResultModel SimplifiedAndTraditionalConversionEdit(long webId)
        {
            var result = new ResultModel("SimplifiedAndTraditionalConversionEditAPI");
            var adminIdentity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            SimplifiedAndTraditionalConversion postModel = new SimplifiedAndTraditionalConversion();
            // ID is read as an int from "id" (0 when absent), and the other fields are copied from
            // the form afterwards.
            postModel.ID = PostHelper.GetInt("id", 0);
            // The description uses the id read before the form values are copied.
            var TypeDescription = "修改简繁补充翻译信息[ID:" + postModel.ID.ToString() + "]";
            UI.GetPostValue(postModel, SimplifiedAndTraditionalConversionManager.GetFormValidator().formValidatorArray);
            result = SimplifiedAndTraditionalConversionManager.Update(postModel);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.SimplifiedAndTraditionalConversionLogType.SimplifiedAndTraditionalConversionList, adminIdentity.UserModel.ID, adminIdentity.UserModel.UserName, adminIdentity.UserModel.Name, "成功" + TypeDescription);
                // On success the content becomes "location"; on failure the manager's content and
                // showMessage are returned unchanged.
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.SimplifiedAndTraditionalConversionLogType.SimplifiedAndTraditionalConversionList, adminIdentity.UserModel.ID, adminIdentity.UserModel.UserName, adminIdentity.UserModel.Name, TypeDescription + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();//设置当前语言
        }
        #endregion
    }
}
