/*
 * Web API actions for the admin back office, covering the signed-in admin's own profile, the
 * operation log, permission menus, organizations, roles and cloud-storage ban records. Each action
 * carries an ApiAdminValidate attribute keyed by an action name, and returns a ResultModel passed
 * through SetCurrentPostLang. List actions read page and rp and clamp them. They then build a
 * predicate from MyExtensions.True plus And, fetch rows from the matching manager, and wrap them
 * with SystemUIHelper.ToResultJson and that manager's GetGrid. Write actions take the current
 * admin from AuthorizeIHelper, call the manager, and record the outcome through
 * PermissionsLogManager.Insert with a success or failure message.
 */
#region 命名空间
using Lanravia.BLL;
using Lanravia.DAL;
using Lanravia.Enum;
using Lanravia.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Description;
#endregion

namespace Lanravia.Controllers
{
    /// <summary>
    /// 后台管理的方法
    /// </summary>
    public partial class ApiManagerController : MyApiController
    {

        #region 个人资料========================================================
        /// <summary>
        /// Updates a profile, but the ID handed to PermissionsAdminManager.EditMsg is the
        /// authenticated admin's own ID from the identity, not a posted value.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("EditMsg", false)]
        [Description("修改资料")]
        public ResultModel EditMsg(long webId)
        {
            ResultModel resultModel = new ResultModel("EditMsgAPI");
            AuthorizeIdentity<PermissionsAdmin> ident = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            var editMsg = new PermissionsAdminManager.PermissionsAdminEditMsg();
            // The log text is built before the update, so the success and failure entries share
            // the same base text naming the caller's ID.
            string log = "修改资料" + "[ID:" + ident.UserModel.ID.ToString() + "]";
            // Fills editMsg from the request using the validator array returned by
            // GetEditMsg("1"); which fields are read and how they are checked is decided by that
            // array.
            UI.GetPostValue(editMsg, PermissionsAdminManager.GetEditMsg("1").formValidatorArray);
            // resultModel is replaced by the manager's result, so the ResultModel constructed
            // above never reaches the caller on this path.
            resultModel = PermissionsAdminManager.EditMsg(ident.UserModel.ID, editMsg);
            if (resultModel.success)
            {
                PermissionsLogManager.Insert(Lanravia.PermissionsLogType.PermissionsAdminLogType.EditMsg, ident.UserModel.ID, ident.UserModel.UserName, ident.UserModel.Name, "成功" + log);
                // On success the content becomes "location", overwriting whatever the manager set;
                // a failed result keeps the manager's content.
                resultModel.content = "location";
            }
            else
            {
                // Success entries put "成功" before the text, while failure entries append "失败:" and
                // the manager's showMessage after it, e.g. "修改资料[ID:5]失败:" followed by that
                // message.
                PermissionsLogManager.Insert(PermissionsLogType.PermissionsAdminLogType.EditMsg, ident.UserModel.ID, ident.UserModel.UserName, ident.UserModel.Name, log + "失败:" + resultModel.showMessage);
            }
            return resultModel.SetCurrentPostLang();
        }
        #endregion

        #region 权限相关方法=====================================================
        /// <summary>
        /// Returns one page of operation-log entries, narrowed by the optional filters in the body
        /// model.
        /// </summary>
        [HttpGet, HttpPost]
        [ApiAdminValidate("PermissionsLogList", false)]
        [Description("获取操作日志列表")]
        public ResultModel PermissionsLogList(long webId, [FromBody] GetPermissionsLogListModel model)
        {
            ResultModel resultModel = new ResultModel("PermissionsLogList");
            AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // Paging values come from RequestHelper here, while the other list actions in this
            // class read them with PostHelper.
            int page = RequestHelper.GetInt("page", 1);
            int rp = RequestHelper.GetInt("rp", 23);
            // A page below 1, such as 0 or -3, is raised to 1.
            if (page < 1)
            {
                page = 1;
            }
            // An rp outside 1..2000 becomes 20, not the default of 23 used when rp is absent. So
            // rp=0 or rp=5000 both give 20 rows per page.
            if (rp < 1 || rp > 2000)
            {
                rp = 20;
            }
            long rowCount = 0;
            // Starts from an always-true predicate and combines it, through an And overload taking
            // an OrganizationControlScope, with the value 可查看数据. What that condition checks is
            // decided inside that overload, and it is applied before any request filter.
            System.Linq.Expressions.Expression<Func<PermissionsLog, bool>> where = MyExtensions.True<PermissionsLog>().And(new OrganizationControlScope?(OrganizationControlScope.可查看数据));
            // A missing body becomes an empty model, so every optional filter below is skipped
            // instead of failing on null access.
            if (model == null) { model = new GetPermissionsLogListModel(); }
            // Each filter is ANDed on only when its field is set; a PermissionsAdminId of zero or
            // less means no admin filter.
            if (model.PermissionsAdminId > 0)
            {
                where = where.And(li => li.AdminId == model.PermissionsAdminId);
            }
            // AdminName and Name use substring matching through Contains; empty or whitespace-only
            // values add no condition.
            if (!string.IsNullOrWhiteSpace(model.AdminName))
            {
                where = where.And(li => li.AdminName.Contains(model.AdminName));
            }
            if (!string.IsNullOrWhiteSpace(model.Name))
            {
                where = where.And(li => li.Name.Contains(model.Name));
            }
            if (!string.IsNullOrWhiteSpace(model.PermissionsLogType))
            {
                // A log type that is not a key of GetPermissionsLogTypeDictionary is ignored
                // rather than rejected, so an unknown type returns results unfiltered by type
                // instead of an empty list.
                if (PermissionsLogManager.GetPermissionsLogTypeDictionary().ContainsKey(model.PermissionsLogType))
                {
                    where = where.And(li => li.PermissionsLogType == model.PermissionsLogType);
                }
            }
            // MinTime is inclusive and MaxTime (below) is exclusive, giving a half-open range.
            // MinTime of day 1 00:00 with MaxTime of day 2 00:00 selects exactly day 1.
            if (model.MinTime.HasValue)
            {
                where = where.And(li => li.AddTime >= model.MinTime);
            }
            if (model.MaxTime.HasValue)
            {
                where = where.And(li => li.AddTime < model.MaxTime);
            }
            // Sorted by ID with the ordering flag true. rowCount is filled by the manager and
            // passed with page to ToResultJson for the grid's paging.
            System.Collections.Generic.IList<PermissionsLog> list = PermissionsLogManager.GetAllList(rp, page, out rowCount, m => m.ID, true, where);
            resultModel.Set(true, 0, "获取数据成功！", SystemUIHelper.ToResultJson(PermissionsLogManager.GetGrid(), page, rowCount, list));
            return resultModel.SetCurrentPostLang();
        }
        #endregion

        #region 操作日志=====================================================
        /// <summary>
        /// Deletes operation-log entries chosen by a posted list of IDs, then records the deletion
        /// itself in the same log.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("PermissionsLogDelete", false)]
        [Description("删除操作日志信息")]
        public ResultModel PermissionsLogDelete(long webId)
        {
            ResultModel resultModel = new ResultModel("PermissionsLogDeleteAPI");
            AuthorizeIdentity<PermissionsAdmin> ident = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // IDs are read from the posted "id" field, split on commas.
            List<long> idList = PostHelper.GetLongList("id", ',');
            // With no IDs the action returns error code 10000 without calling DeleteList and
            // without writing any log entry.
            if (idList == null || idList.Count == 0)
            {
                resultModel.Set(false, 10000, "请选择要操作的信息");
            }
            else
            {
                // The whole ID list is serialized as JSON into the log text, so one entry records
                // every ID in the request.
                string log = "删除操作日志信息" + "[ID:" + JsonHelper.ToJsonString(idList) + "]资料";
                resultModel = PermissionsLogManager.DeleteList(idList);
                if (resultModel.success)
                {
                    // This entry is inserted after DeleteList has run, and on success the content
                    // is set to an empty string.
                    PermissionsLogManager.Insert(PermissionsLogType.PermissionsLogLogType.PermissionsLogList, ident.UserModel.ID, ident.UserModel.UserName, ident.UserModel.Name, "成功" + log);
                    resultModel.content = "";
                }
                else
                {
                    PermissionsLogManager.Insert(PermissionsLogType.PermissionsLogLogType.PermissionsLogList, ident.UserModel.ID, ident.UserModel.UserName, ident.UserModel.Name, log + "失败:" + resultModel.showMessage);
                }
            }
            return resultModel.SetCurrentPostLang();
        }
        #endregion

        #region 菜单管理=====================================================
        /// <summary>
        /// Returns the permission menus of one site as a single grid result.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("PermissionsMenuList", false)]
        [Description("获取权限菜单列表")]
        public ResultModel PermissionsMenuList(long webId, [FromBody] GetPermissionsMenuListModel model)
        {
            ResultModel resultModel = new ResultModel("PermissionsMenuList");
            // page and rp are read and clamped as in the other lists, but rp is never passed to
            // the query; only page reaches ToResultJson.
            int page = PostHelper.GetInt("page", 1);
            int rp = PostHelper.GetInt("rp", 23);
            if (page < 1)
            {
                page = 1;
            }
            if (rp < 1 || rp > 2000)
            {
                rp = 20;
            }
            long rowCount = 0;
            System.Linq.Expressions.Expression<Func<PermissionsMenu, bool>> where = MyExtensions.True<PermissionsMenu>();
            where = where.And(li => li.WebInfoId == webId);
            // Fetched with a first argument of 0 and no page or size, ordered by LeftId with the
            // ordering flag false.
            IList<PermissionsMenu> list = PermissionsMenuManager.GetAllList(0, where, m => m.LeftId, false);
            if (list != null)
            {
                // rowCount is the number of rows actually returned, and stays 0 when the manager
                // returns null.
                rowCount = list.Count;
            }
            resultModel.Set(true, 0, "获取数据成功！", SystemUIHelper.ToResultJson(PermissionsMenuManager.GetGrid(), page, rowCount, list));
            return resultModel.SetCurrentPostLang();
        }
        /// <summary>
        /// Updates an existing menu identified by the posted id.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("PermissionsMenuEdit", false)]
        [Description("编辑权限菜单")]
        public ResultModel PermissionsMenuEdit(long webId)
        {
            ResultModel resultModel = new ResultModel("PermissionsMenuEditAPI");
            AuthorizeIdentity<PermissionsAdmin> ident = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            Lanravia.Models.PermissionsMenu model = new Lanravia.Models.PermissionsMenu();
            // The ID is read before binding, so the log text built from it names the requested ID
            // even if the update fails.
            model.ID = PostHelper.GetLong("id", 0);
            string log = "修改权限菜单" + "[ID:" + model.ID.ToString() + "]";
            // Uses GetFormValidator with the isAdd-style flag false, whereas PermissionsMenuAdd
            // passes true, so the two actions may bind different field sets.
            UI.GetPostValue(model, PermissionsMenuManager.GetFormValidator(webId, "1", false).formValidatorArray);
            resultModel = PermissionsMenuManager.Update(model);
            if (resultModel.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.PermissionsMenuLogType.PermissionsMenuList, ident.UserModel.ID, ident.UserModel.UserName, ident.UserModel.Name, "成功" + log);
                // On success the content becomes "location".
                resultModel.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.PermissionsMenuLogType.PermissionsMenuList, ident.UserModel.ID, ident.UserModel.UserName, ident.UserModel.Name, log + "失败:" + resultModel.showMessage);
            }
            return resultModel.SetCurrentPostLang();
        }
        /// <summary>
        /// Creates a menu under the site given by webId.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("PermissionsMenuAdd", false)]
        [Description("添加权限菜单")]
        public ResultModel PermissionsMenuAdd(long webId)
        {
            ResultModel resultModel = new ResultModel("PermissionsMenuAddAPI");
            AuthorizeIdentity<PermissionsAdmin> ident = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            Lanravia.Models.PermissionsMenu model = new Lanravia.Models.PermissionsMenu();
            UI.GetPostValue(model, PermissionsMenuManager.GetFormValidator(webId, "1", true).formValidatorArray);
            // WebInfoId is assigned after binding, so the route's webId wins over any site value
            // that the binding may have placed on the model.
            model.WebInfoId = webId;
            // The log text is built after binding so that it can include the posted Title.
            string log = "添加权限菜单" + "[" + model.Title + "]";
            resultModel = PermissionsMenuManager.Insert(model);
            if (resultModel.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.PermissionsMenuLogType.PermissionsMenuList, ident.UserModel.ID, ident.UserModel.UserName, ident.UserModel.Name, "成功" + log);
                // The content points back to the parent's listing, e.g. a ParentId of 7 gives
                // "?lid=7".
                resultModel.content = "?lid=" + model.ParentId.ToString();
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.PermissionsMenuLogType.PermissionsMenuList, ident.UserModel.ID, ident.UserModel.UserName, ident.UserModel.Name, log + "失败:" + resultModel.showMessage);
            }
            return resultModel.SetCurrentPostLang();
        }
        /// <summary>
        /// Deletes menus by a comma-separated ID list.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("PermissionsMenuDelete", false)]
        [Description("删除权限菜单")]
        public ResultModel PermissionsMenuDelete(long webId)
        {
            ResultModel resultModel = new ResultModel("PermissionsMenuDeleteAPI");
            AuthorizeIdentity<PermissionsAdmin> ident = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            List<long> idList = PostHelper.GetLongList("id", ',');
            if (idList == null || idList.Count == 0)
            {
                resultModel.Set(false, 10000, "请选择要操作的信息");
            }
            else
            {
                string log = "删除权限菜单" + "[ID:" + JsonHelper.ToJsonString(idList) + "]资料";
                // Unlike the log, organization and role deletes, DeleteList here also receives
                // webId along with the IDs.
                resultModel = PermissionsMenuManager.DeleteList(webId,idList);
                if (resultModel.success)
                {
                    PermissionsLogManager.Insert(PermissionsLogType.PermissionsMenuLogType.PermissionsMenuList, ident.UserModel.ID, ident.UserModel.UserName, ident.UserModel.Name, "成功" + log);
                    resultModel.content = "";
                }
                else
                {
                    PermissionsLogManager.Insert(PermissionsLogType.PermissionsMenuLogType.PermissionsMenuList, ident.UserModel.ID, ident.UserModel.UserName, ident.UserModel.Name, log + "失败:" + resultModel.showMessage);
                }
            }
            return resultModel.SetCurrentPostLang();
        }
        /// <summary>
        /// Toggles a menu's display flag; it shares the PermissionsMenuEdit permission key and
        /// result name with PermissionsMenuEdit.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("PermissionsMenuEdit", false)]
        [Description("编辑菜单显示")]
        public ResultModel PermissionsMenuDisplay(long webId, [FromBody] GetPermissionsMenuListModel model)
        {
            ResultModel resultModel = new ResultModel("PermissionsMenuEditAPI");
            AuthorizeIdentity<PermissionsAdmin> ident = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // A missing id falls back to 0 and a missing status to false, and both are still
            // passed to Display; how 0 is handled is up to the manager.
            long id = PostHelper.GetLong("id", 0);
            string log = "修改信息置顶推荐" + "[ID:" + id.ToString() + "]";
            resultModel = PermissionsMenuManager.Display(id, PostHelper.GetBool("status", false));
            if (resultModel.success)
            {
                // The body model is passed to Insert as an extra argument on both branches, and a
                // successful result's content is cleared to null.
                PermissionsLogManager.Insert(PermissionsLogType.PermissionsMenuLogType.PermissionsMenuList, ident.UserModel.ID, ident.UserModel.UserName, ident.UserModel.Name, "成功" + log, model);
                resultModel.content = null;
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.PermissionsMenuLogType.PermissionsMenuList, ident.UserModel.ID, ident.UserModel.UserName, ident.UserModel.Name, log + "失败:" + resultModel.showMessage, model);
            }
            return resultModel.SetCurrentPostLang();
        }
        /// <summary>
        /// Sets a menu's status flag, following the same steps as PermissionsMenuDisplay but
        /// calling PermissionsMenuManager.Status.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("PermissionsMenuEdit", false)]
        [Description("编辑菜单状态")]
        public ResultModel PermissionsMenuStatus(long webId, [FromBody] GetPermissionsMenuListModel model)
        {
            ResultModel resultModel = new ResultModel("PermissionsMenuEditAPI");
            AuthorizeIdentity<PermissionsAdmin> ident = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            long id = PostHelper.GetLong("id", 0);
            string log = "修改信息状态" + "[ID:" + id.ToString() + "]";
            // A missing status arrives as false, so a request without it sets the flag to false.
            resultModel = PermissionsMenuManager.Status(id, PostHelper.GetBool("status", false));
            if (resultModel.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.PermissionsMenuLogType.PermissionsMenuList, ident.UserModel.ID, ident.UserModel.UserName, ident.UserModel.Name, "成功" + log, model);
                resultModel.content = null;
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.PermissionsMenuLogType.PermissionsMenuList, ident.UserModel.ID, ident.UserModel.UserName, ident.UserModel.Name, log + "失败:" + resultModel.showMessage, model);
            }
            return resultModel.SetCurrentPostLang();
        }
        #endregion

        #region 组织机构管理=====================================================
        /// <summary>
        /// Returns all organizations in one grid result.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("PermissionsOrganizationList", false)]
        [Description("获取组织结构列表")]
        public ResultModel PermissionsOrganizationList(long webId, [FromBody] GetPermissionsOrganizationListModel model)
        {
            ResultModel resultModel = new ResultModel("PermissionsOrganizationList");
            int page = PostHelper.GetInt("page", 1);
            int rp = PostHelper.GetInt("rp", 23);
            if (page < 1)
            {
                page = 1;
            }
            if (rp < 1 || rp > 2000)
            {
                rp = 20;
            }
            long rowCount = 0;
            // The predicate stays always-true, so organizations are not narrowed by webId, unlike
            // menus.
            System.Linq.Expressions.Expression<Func<PermissionsOrganization, bool>> where = MyExtensions.True<PermissionsOrganization>();
            // Fetched unpaged and ordered by LeftId like the menu list; rowCount below is the
            // returned row count.
            IList<PermissionsOrganization> list = PermissionsOrganizationManager.GetAllList(0, where, m => m.LeftId, false);
            if (list != null)
            {
                rowCount = list.Count;
            }
            resultModel.Set(true, 0, "获取数据成功！", SystemUIHelper.ToResultJson(PermissionsOrganizationManager.GetGrid(), page, rowCount, list));
            return resultModel.SetCurrentPostLang();
        }
        /// <summary>
        /// Updates an organization identified by the posted id.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("PermissionsOrganizationEdit", false)]
        [Description("编辑组织结构")]
        public ResultModel PermissionsOrganizationEdit(long webId)
        {
            ResultModel resultModel = new ResultModel("PermissionsOrganizationEditAPI");
            AuthorizeIdentity<PermissionsAdmin> ident = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            Lanravia.Models.PermissionsOrganization model = new Lanravia.Models.PermissionsOrganization();
            model.ID = PostHelper.GetLong("id", 0);
            string log = "修改组织结构" + "[ID:" + model.ID.ToString() + "]";
            // Edit and add both bind through GetFormValidator("1"), so they use the same
            // validator.
            UI.GetPostValue(model, PermissionsOrganizationManager.GetFormValidator("1").formValidatorArray);
            resultModel = PermissionsOrganizationManager.Update(model);
            if (resultModel.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.PermissionsOrganizationLogType.PermissionsOrganizationList, ident.UserModel.ID, ident.UserModel.UserName, ident.UserModel.Name, "成功" + log);
                // On success the content becomes "location".
                resultModel.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.PermissionsOrganizationLogType.PermissionsOrganizationList, ident.UserModel.ID, ident.UserModel.UserName, ident.UserModel.Name, log + "失败:" + resultModel.showMessage);
            }
            return resultModel.SetCurrentPostLang();
        }
        /// <summary>
        /// Creates an organization.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("PermissionsOrganizationAdd", false)]
        [Description("添加组织结构")]
        public ResultModel PermissionsOrganizationAdd(long webId)
        {
            ResultModel resultModel = new ResultModel("PermissionsOrganizationAddAPI");
            AuthorizeIdentity<PermissionsAdmin> ident = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            Lanravia.Models.PermissionsOrganization model = new Lanravia.Models.PermissionsOrganization();
            // No WebInfoId is assigned here, unlike PermissionsMenuAdd; only bound values reach
            // Insert.
            UI.GetPostValue(model, PermissionsOrganizationManager.GetFormValidator("1").formValidatorArray);
            string log = "添加组织结构" + "[" + model.Title + "]";
            resultModel = PermissionsOrganizationManager.Insert(model);
            if (resultModel.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.PermissionsOrganizationLogType.PermissionsOrganizationList, ident.UserModel.ID, ident.UserModel.UserName, ident.UserModel.Name, "成功" + log);
                // The content points back to the parent's listing as "?lid=" followed by ParentId.
                resultModel.content = "?lid=" + model.ParentId.ToString();
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.PermissionsOrganizationLogType.PermissionsOrganizationList, ident.UserModel.ID, ident.UserModel.UserName, ident.UserModel.Name, log + "失败:" + resultModel.showMessage);
            }
            return resultModel.SetCurrentPostLang();
        }
        /// <summary>
        /// Deletes organizations by a comma-separated ID list.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("PermissionsOrganizationDelete", false)]
        [Description("删除组织结构")]
        public ResultModel PermissionsOrganizationDelete(long webId)
        {
            ResultModel resultModel = new ResultModel("PermissionsOrganizationDeleteAPI");
            AuthorizeIdentity<PermissionsAdmin> ident = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            List<long> idList = PostHelper.GetLongList("id", ',');
            // No IDs gives error 10000, with nothing deleted and nothing logged.
            if (idList == null || idList.Count == 0)
            {
                resultModel.Set(false, 10000, "请选择要操作的信息");
            }
            else
            {
                string log = "删除组织结构" + "[ID:" + JsonHelper.ToJsonString(idList) + "]资料";
                // DeleteList receives only the IDs, with no site scope.
                resultModel = PermissionsOrganizationManager.DeleteList(idList);
                if (resultModel.success)
                {
                    PermissionsLogManager.Insert(PermissionsLogType.PermissionsOrganizationLogType.PermissionsOrganizationList, ident.UserModel.ID, ident.UserModel.UserName, ident.UserModel.Name, "成功" + log);
                    resultModel.content = "";
                }
                else
                {
                    PermissionsLogManager.Insert(PermissionsLogType.PermissionsOrganizationLogType.PermissionsOrganizationList, ident.UserModel.ID, ident.UserModel.UserName, ident.UserModel.Name, log + "失败:" + resultModel.showMessage);
                }
            }
            return resultModel.SetCurrentPostLang();
        }
        #endregion

        #region 角色配置方法=====================================================
        /// <summary>
        /// Returns all roles in one grid result.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("PermissionsRoleList", false)]
        [Description("获取角色列表")]
        public ResultModel PermissionsRoleList(long webId)
        {
            ResultModel resultModel = new ResultModel("PermissionsRoleList");
            int page = PostHelper.GetInt("page", 1);
            int rp = PostHelper.GetInt("rp", 23);
            if (page < 1)
            {
                page = 1;
            }
            if (rp < 1 || rp > 2000)
            {
                rp = 20;
            }
            long rowCount = 0;
            // A null predicate is passed with an explicit cast to choose the expression overload.
            // Rows are ordered by ID with the flag false, and rp is not applied.
            IList<PermissionsRole> list = PermissionsRoleManager.GetAllList(0, (System.Linq.Expressions.Expression<Func<PermissionsRole, bool>>)null, m => m.ID, false);
            if (list != null)
            {
                rowCount = list.Count;
            }
            resultModel.Set(true, 0, "获取数据成功！", SystemUIHelper.ToResultJson(PermissionsRoleManager.GetGrid(), page, rowCount, list));
            return resultModel.SetCurrentPostLang();
        }
        /// <summary>
        /// Updates a role identified by the posted id.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("PermissionsRoleEdit", false)]
        [Description("编辑角色信息")]
        public ResultModel PermissionsRoleEdit(long webId)
        {
            ResultModel resultModel = new ResultModel("PermissionsRoleEditAPI");
            AuthorizeIdentity<PermissionsAdmin> ident = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            Lanravia.Models.PermissionsRole model = new Lanravia.Models.PermissionsRole();
            model.ID = PostHelper.GetLong("id", 0);
            string log = "修改角色信息" + "[ID:" + model.ID.ToString() + "]";
            // Edit and add both call GetFormValidator("1", false), so they use the same validator.
            UI.GetPostValue(model, PermissionsRoleManager.GetFormValidator("1", false).formValidatorArray);
            resultModel = PermissionsRoleManager.Update(model);
            if (resultModel.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.PermissionsRoleLogType.PermissionsRoleList, ident.UserModel.ID, ident.UserModel.UserName, ident.UserModel.Name, "成功" + log);
                resultModel.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.PermissionsRoleLogType.PermissionsRoleList, ident.UserModel.ID, ident.UserModel.UserName, ident.UserModel.Name, log + "失败:" + resultModel.showMessage);
            }
            return resultModel.SetCurrentPostLang();
        }
        /// <summary>
        /// Creates a role.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("PermissionsRoleAdd", false)]
        [Description("添加角色信息")]
        public ResultModel PermissionsRoleAdd(long webId)
        {
            ResultModel resultModel = new ResultModel("PermissionsRoleAddAPI");
            AuthorizeIdentity<PermissionsAdmin> ident = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            Lanravia.Models.PermissionsRole model = new Lanravia.Models.PermissionsRole();
            UI.GetPostValue(model, PermissionsRoleManager.GetFormValidator("1", false).formValidatorArray);
            // The log text uses the bound Name, since roles are labelled by Name rather than
            // Title.
            string log = "添加角色信息" + "[" + model.Name + "]";
            resultModel = PermissionsRoleManager.Insert(model);
            if (resultModel.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.PermissionsRoleLogType.PermissionsRoleList, ident.UserModel.ID, ident.UserModel.UserName, ident.UserModel.Name, "成功" + log);
                // Unlike menu and organization adds, a successful role add returns "location"
                // rather than a "?lid=" query.
                resultModel.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.PermissionsRoleLogType.PermissionsRoleList, ident.UserModel.ID, ident.UserModel.UserName, ident.UserModel.Name, log + "失败:" + resultModel.showMessage);
            }
            return resultModel.SetCurrentPostLang();
        }
        /// <summary>
        /// Deletes roles by a comma-separated ID list.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("PermissionsRoleDelete", false)]
        [Description("删除角色信息")]
        public ResultModel PermissionsRoleDelete(long webId)
        {
            ResultModel resultModel = new ResultModel("PermissionsRoleDeleteAPI");
            AuthorizeIdentity<PermissionsAdmin> ident = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            List<long> idList = PostHelper.GetLongList("id", ',');
            // No IDs gives error 10000, with nothing deleted and nothing logged.
            if (idList == null || idList.Count == 0)
            {
                resultModel.Set(false, 10000, "请选择要操作的信息");
            }
            else
            {
                string log = "删除角色信息" + "[ID:" + JsonHelper.ToJsonString(idList) + "]资料";
                resultModel = PermissionsRoleManager.DeleteList(idList);
                if (resultModel.success)
                {
                    PermissionsLogManager.Insert(PermissionsLogType.PermissionsRoleLogType.PermissionsRoleList, ident.UserModel.ID, ident.UserModel.UserName, ident.UserModel.Name, "成功" + log);
                    resultModel.content = "";
                }
                else
                {
                    PermissionsLogManager.Insert(PermissionsLogType.PermissionsRoleLogType.PermissionsRoleList, ident.UserModel.ID, ident.UserModel.UserName, ident.UserModel.Name, log + "失败:" + resultModel.showMessage);
                }
            }
            return resultModel.SetCurrentPostLang();
        }
        #endregion

        #region 云存储告警================================
        /// <summary>
        /// Returns one page of cloud-storage ban records. Unlike the menu, organization and role
        /// lists, this list is paged by the query itself.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("OssBanStorageInfoList", false)]
        [Description("获取云存储告警信息列表")]
        public ResultModel OssBanStorageInfoList(long webId, [FromBody] GetOssBanStorageInfoModel model)
        {
            ResultModel resultModel = new ResultModel("OssBanStorageInfoList");
            int page = PostHelper.GetInt("page", 1);
            int rp = PostHelper.GetInt("rp", 23);
            if (page < 1)
            {
                page = 1;
            }
            if (rp < 1 || rp > 2000)
            {
                rp = 20;
            }
            long rowCount = 0;
            System.Linq.Expressions.Expression<Func<OssBanStorageInfo, bool>> where = MyExtensions.True<OssBanStorageInfo>();
            // A missing body becomes an empty model, so neither filter is applied.
            if (model == null) { model = new GetOssBanStorageInfoModel(); }
            // BanType is compared for equality only when it is not null.
            if (model.BanType != null)
            {
                where = where.And(m => m.BanType == model.BanType);
            }
            // Hash is an exact match and uses IsNullOrEmpty, so a whitespace-only hash is still
            // applied as a filter, unlike the whitespace-tolerant text filters of the log list.
            if (!string.IsNullOrEmpty(model.Hash))
            {
                where = where.And(m => m.Hash == model.Hash);
            }
            // Sort keys are passed as a dictionary from column expression to flag; here only ID is
            // added, with true.
            var dic = new Dictionary<System.Linq.Expressions.Expression<Func<OssBanStorageInfo, object>>, bool>();
            dic.Add(m => m.ID, true);
            // Both rp and page go to the manager, and rowCount is filled through the out argument
            // for the grid's paging.
            IList<OssBanStorageInfo> list = OssBanStorageInfoManager.GetAllList(rp, page, out rowCount, dic, where);
            resultModel.Set(true, 0, "获取数据成功！", SystemUIHelper.ToResultJson(OssBanStorageInfoManager.GetGrid(), page, rowCount, list));
            return resultModel.SetCurrentPostLang();
        }
        #endregion
    }
}
