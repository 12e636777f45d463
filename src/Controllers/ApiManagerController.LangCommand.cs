/*
 * Admin API endpoints that list, edit, add and delete LangCommand records, passing the work to
 * LangCommandManager. Each write endpoint gets the current admin principal and builds its input
 * from the posted form. It then replaces its own ResultModel with the one the manager returns.
 * Finally it writes one PermissionsLogManager entry that marks success or failure, using the same
 * description text either way. Every endpoint ends by calling SetCurrentPostLang on the result.
 * The list endpoint reads paging from posted fields, and the bound body model supplies only the
 * filters.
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
        #region LangCommandList
        /// <summary>
        /// 获取语言包命令列表
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("LangCommandList", false)]
        [Description("获取语言包命令列表")]
        public ResultModel LangCommandList(long webId, [FromBody]GetLangCommandListModel model)
        {
            var result = new ResultModel("LangCommandList");
            // Paging comes from posted fields, not the body model. A page below 1 becomes 1. A
            // page size outside 1..2000 falls back to 20, not the default 23, so rp=0 and rp=2500
            // both give 20.
            int page = PostHelper.GetInt("page", 1);
            int rp = PostHelper.GetInt("rp", 23);
            if (page < 1) { page = 1; }
            if (rp < 1 || rp > 2000) { rp = 20; }
            long totalCount = 0;
            //查询条件和排序
            Expression<Func<LangCommand, bool>> where = MyExtensions.True<LangCommand>();
            // A missing body is replaced with an empty model so the filter checks below can run.
            // Blank or whitespace filters add nothing and leave the always-true starting predicate
            // as it is.
            if (model == null) { model = new GetLangCommandListModel(); }
            // Filters are joined with And, so when both Command and Title are supplied a row must
            // contain both substrings.
            if (!string.IsNullOrWhiteSpace(model.Command)) { where = MyExtensions.And(where, li => li.Command.Contains(model.Command)); }
            if (!string.IsNullOrWhiteSpace(model.Title)) { where = MyExtensions.And(where, li => li.Title.Contains(model.Title)); }
            // The sort entry is addTime with the flag true. The manager fills totalCount, which
            // goes into the grid JSON along with page so the client can page.
            var rows = LangCommandManager.GetAllList(rp, page, out totalCount, new Dictionary<Expression<Func<LangCommand, object>>, bool>() { { m => m.addTime, true } }, where);
            result.Set(true, 0, "获取数据成功！", SystemUIHelper.ToResultJson(LangCommandManager.GetGrid(), page, totalCount, rows), false);
            return result.SetCurrentPostLang();//设置当前语言
        }
        /// <summary>
        /// Body model for the list endpoint; each property is an optional substring filter that is
        /// ignored when blank.
        /// </summary>
        public class GetLangCommandListModel
        {
            public string Command { get; set; }
            public string Title { get; set; }
        }
        #endregion
        #region LangCommandEdit
        /// <summary>
        ///编辑语言包命令
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("LangCommandEdit", false)]
        [Description("编辑语言包命令")]
        public ResultModel LangCommandEdit(long webId)
        {
            var result = new ResultModel("LangCommandEditAPI");
            var adminIdentity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // Edit starts from a fresh entity. ID comes from the posted "id" field (0 when
            // absent), and the other fields come from the form fields listed by the manager's
            // validator.
            LangCommand postModel = new LangCommand();
            postModel.ID = PostHelper.GetInt("id", 0);
            // The log description is built before the form values are copied, so it records the id
            // exactly as read from "id".
            var TypeDescription = "修改语言包命令[ID:" + postModel.ID.ToString() + "]";
            UI.GetPostValue(postModel, LangCommandManager.GetFormValidator().formValidatorArray);
            // The manager's result replaces the one created above, and its success flag and
            // showMessage decide which log entry is written.
            result = LangCommandManager.Update(postModel);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.LangCommandLogType.LangCommandList, adminIdentity.UserModel.ID, adminIdentity.UserModel.UserName, adminIdentity.UserModel.Name, "成功" + TypeDescription);
                // On success the content becomes the literal "location"; on failure the content
                // the manager returned is kept.
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.LangCommandLogType.LangCommandList, adminIdentity.UserModel.ID, adminIdentity.UserModel.UserName, adminIdentity.UserModel.Name, TypeDescription + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();//设置当前语言
        }
        #endregion
        #region LangCommandAdd
        /// <summary>
        ///添加语言包命令
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("LangCommandAdd", false)]
        [Description("添加语言包命令")]
        public ResultModel LangCommandAdd(long webId)
        {
            var result = new ResultModel("LangCommandAddAPI");
            var adminIdentity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            LangCommand postModel = new LangCommand();
            // The description is built after the form values are copied so that it can include the
            // posted Title.
            UI.GetPostValue(postModel, LangCommandManager.GetFormValidator().formValidatorArray);
            var TypeDescription = "添加语言包命令[" + postModel.Title + "]";
            result = LangCommandManager.Insert(postModel);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.LangCommandLogType.LangCommandList, adminIdentity.UserModel.ID, adminIdentity.UserModel.UserName, adminIdentity.UserModel.Name, "成功" + TypeDescription);
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.LangCommandLogType.LangCommandList, adminIdentity.UserModel.ID, adminIdentity.UserModel.UserName, adminIdentity.UserModel.Name, TypeDescription + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();//设置当前语言
        }
        #endregion
        #region LangCommandDelete
        /// <summary>
        ///删除语言包命令
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("LangCommandDelete", false)]
        [Description("删除语言包命令")]
        public ResultModel LangCommandDelete(long webId)
        {
            var result = new ResultModel("LangCommandDeleteAPI");
            var adminIdentity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            List<long> listid = PostHelper.GetLongList("id", ',');
            // An absent or empty id list fails with code 10000 before the delete call, and no log
            // entry is written in that case.
            if (listid == null || listid.Count == 0)
            {
                result.Set(false, 10000, "请选择要操作的信息", null, false);
                return result.SetCurrentPostLang();
            }
            // The id list is serialized to JSON, so ids 3 and 5 appear in the log text as a JSON
            // array inside the brackets.
            var TypeDescription = "删除语言包命令[ID:" + JsonHelper.ToJsonString(listid) + "]资料";
            result = LangCommandManager.DeleteList(listid);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.LangCommandLogType.LangCommandList, adminIdentity.UserModel.ID, adminIdentity.UserModel.UserName, adminIdentity.UserModel.Name, "成功" + TypeDescription);
                result.content = "";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.LangCommandLogType.LangCommandList, adminIdentity.UserModel.ID, adminIdentity.UserModel.UserName, adminIdentity.UserModel.Name, TypeDescription + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();//设置当前语言
        }
        #endregion
    }
}
