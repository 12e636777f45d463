/*
 * Admin-facing API actions on a partial controller: they remove or relocate upload-log records,
 * save site configuration, maintain site directory entries and admin accounts, and handle login,
 * screen unlock, UI switching, cache clearing, component checks, file uploads and editor template
 * lists. Most mutating actions follow one sequence. They create a named ResultModel, read the
 * current admin principal, and bind posted form fields into a fresh model using a manager's
 * formValidatorArray. They then hand that model to a BLL manager and write an operation-log entry
 * whose text depends on success. Every action except the upload-token one finishes by passing its
 * result through SetCurrentPostLang.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Http;
using Lanravia.Models;
using Lanravia.BLL;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;

namespace Lanravia.Controllers
{
    public partial class ApiManagerController : MyApiController
    {

        #region 系统管理及日志





        #region 日志管理
        #region 删除上传日志信息
        /// <summary>
        /// 删除上传日志信息
        /// </summary>
        /// <param name="webId">网站ID</param>
        /// <returns>ResultModel</returns>
        [HttpPost]//只能POST
        [ApiAdminValidate("UploadFileLogDelete")]
        [System.ComponentModel.Description("删除上传日志信息")]
        public ResultModel UploadFileLogDelete(long webId)
        {
            // The name given here only reaches the client on the empty-selection path, because the
            // else branch replaces the whole object with the manager's result.
            ResultModel result = new ResultModel("UploadFileLogDeleteAPI");
            // Precondition: an admin principal with a UserModel must be present, since both log
            // branches read user.UserModel.ID, UserName and Name without a null check.
            AuthorizeIdentity<PermissionsAdmin> user = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // 批量获取ID值
            List<long> id = PostHelper.GetLongList("id", ',');
            // GetLongList splits the posted "id" field on commas. A missing field (null) and an
            // empty list are both refused with code 10000 before any deletion, so DeleteList never
            // receives an empty selection.
            if (id == null || id.Count == 0)
            {
                result.Set(false, 10000, "请选择要操作的信息", null);
            }
            else
            {
                // The log text is built once, before the delete, so the success and failure
                // entries name the same IDs, written as the JSON form of the list.
                string logStr = "删除上传日志信息[ID:" + JsonHelper.ToJsonString(id) + "]资料";
                // From here on, success, showMessage and content all come from the BLL result
                // rather than the object created above.
                result = BLL.UploadFileLogManager.DeleteList(id);
                if (result.success)
                {
                    // The success entry is the log text with "成功" in front. After logging, content
                    // is overwritten with an empty string, so nothing DeleteList put there is
                    // returned.
                    BLL.PermissionsLogManager.Insert(PermissionsLogType.UploadFileLogLogType.UploadFileLog, user.UserModel.ID, user.UserModel.UserName, user.UserModel.Name, "成功" + logStr);
                    result.content = "";
                }
                else
                {
                    // On failure the manager's showMessage is appended after "失败:", and content
                    // stays as DeleteList left it.
                    BLL.PermissionsLogManager.Insert(PermissionsLogType.UploadFileLogLogType.UploadFileLog, user.UserModel.ID, user.UserModel.UserName, user.UserModel.Name, logStr + "失败:" + result.showMessage);
                }
            }
            // SetCurrentPostLang is the last call on every path, and its return value is what the
            // action sends back.
            return result.SetCurrentPostLang();
        }
        #endregion
        #region 转存文件到当前存储
        /// <summary>
        /// 转存文件到当前存储
        /// </summary>
        /// <param name="webId">网站ID</param>
        /// <returns>ResultModel</returns>
        [HttpPost]//只能POST
        [ApiAdminValidate("UploadFileLogList")]
        [System.ComponentModel.Description("转存文件到当前存储")]
        public ResultModel UploadFileLogChange(long webId)
        {
            // Unlike the delete above, this action reads no selection from the request and calls
            // Change with no arguments.
            ResultModel result = new ResultModel("UploadFileLogChangeAPI");
            AuthorizeIdentity<PermissionsAdmin> user = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            string logStr = "转存文件到当前存储";
            // The manager's result replaces the local one, so the log branches below test the
            // outcome of Change.
            result = BLL.UploadFileLogManager.Change();
            if (result.success)
            {
                BLL.PermissionsLogManager.Insert(PermissionsLogType.UploadFileLogLogType.UploadFileLog, user.UserModel.ID, user.UserModel.UserName, user.UserModel.Name, "成功" + logStr);
                // As with the delete, content is cleared to an empty string only after a
                // successful transfer.
                result.content = "";
            }
            else
            {
                BLL.PermissionsLogManager.Insert(PermissionsLogType.UploadFileLogLogType.UploadFileLog, user.UserModel.ID, user.UserModel.UserName, user.UserModel.Name, logStr + "失败:" + result.showMessage);
            }

            return result.SetCurrentPostLang();
        }
        #endregion
        #endregion

        #region 系统配置
        #region 编辑系统配置
        /// <summary>
        /// 编辑系统配置
        /// </summary>
        /// <param name="webId">网站ID</param>
        /// <returns>ResultModel</returns>
        [HttpPost]//只能POST
        [ApiAdminValidate("WebConfig")]
        [System.ComponentModel.Description("编辑系统配置")]
        public ResultModel WebConfig(long webId)
        {
            // A successful save sets content to "location", where the delete actions use an empty
            // string.
            ResultModel result = new ResultModel("WebConfigAPI");
            AuthorizeIdentity<PermissionsAdmin> user = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            string logStr = "修改系统配置";
            // The model starts empty and is filled only from the posted fields listed by the "1"
            // validator set, so Update receives only what the form carried.
            WebConfig model = new WebConfig();

            // 将表单数据绑定到模型中
            UI.GetPostValue(model, WebConfigManager.GetFormValidator("1").formValidatorArray);

            // 保存到数据库
            result = WebConfigManager.Update(model);

            if (result.success)
            {
                // The log text names no ID because there is a single configuration record to
                // change.
                BLL.PermissionsLogManager.Insert(PermissionsLogType.WebConfigLogType.WebConfig, user.UserModel.ID, user.UserModel.UserName, user.UserModel.Name, "成功" + logStr);
                result.content = "location";
            }
            else
            {
                BLL.PermissionsLogManager.Insert(PermissionsLogType.WebConfigLogType.WebConfig, user.UserModel.ID, user.UserModel.UserName, user.UserModel.Name, logStr + "失败:" + result.showMessage);
            }

            // The failure branch keeps whatever content Update returned.
            return result.SetCurrentPostLang();
        }
        #endregion
        #endregion

        #region 网站管理
        #region 网站目录相关
        #region 获取网站目录列表
        /// <summary>
        /// 获取网站目录列表
        /// </summary>
        /// <param name="webId">网站ID</param>
        /// <returns>ResultModel</returns>
        [HttpPost]//只能POST
        [ApiAdminValidate("WebInfosList")]
        [System.ComponentModel.Description("获取网站目录列表")]
        public ResultModel WebInfosList(long webId)
        {
            // Only the list is built here; nothing is written and no operation-log entry is made.
            ResultModel result = new ResultModel("WebInfosList");

            // Page numbers below 1 are clamped to 1. For example, page=0 or page=-3 both become 1.
            Int32 page = PostHelper.GetInt("page", 1);
            int pageSize = PostHelper.GetInt("rp", 23);
            if (page < 1)
            {
                page = 1;
            }
            // rp defaults to 23 when absent, and any value outside 1..2000 is replaced with 20.
            // For example, rp=0 gives 20, rp=5000 gives 20, and rp=50 stays 50.
            if (pageSize < 1 || pageSize > 2000)
            {
                pageSize = 20;
            }
            Int64 count = 0;

            // The entries are fetched with a null filter and ordered by ID. The count is the full
            // list length, or 0 when the manager returns null.
            IList<WebInfo> modelList = WebInfoManager.GetAllList(0, null, m => m.ID, false);
            count = modelList == null ? 0 : modelList.Count;

            // ToResultJson receives the grid definition, the clamped page, the total count and the
            // whole unpaged list.
            result.Set(true, 0, "获取数据成功！", SystemUIHelper.ToResultJson(WebInfoManager.GetGrid(), page, count, modelList));
            return result.SetCurrentPostLang();
        }
        #endregion

        #region 编辑网站目录信息
        /// <summary>
        /// 编辑网站目录信息
        /// </summary>
        /// <param name="webId">网站ID</param>
        /// <returns>ResultModel</returns>
        [HttpPost]//只能POST
        [ApiAdminValidate("WebInfosEdit")]
        [System.ComponentModel.Description("编辑网站目录信息")]
        public ResultModel WebInfosEdit(long webId)
        {
            // Edits the entry whose ID is posted in "id"; the webId argument plays no part in
            // choosing it.
            ResultModel result = new ResultModel("WebInfosEditAPI");
            AuthorizeIdentity<PermissionsAdmin> user = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            // 获取ID值
            WebInfo model = new WebInfo();
            // A missing "id" yields 0, which is passed straight to Update.
            model.ID = PostHelper.GetLong("id", 0L);
            // The log text is built before binding, which is safe because it depends only on the
            // ID read just above.
            string logStr = "修改网站目录信息[ID:" + model.ID.ToString() + "]";

            // 将表单数据绑定到模型中
            UI.GetPostValue(model, WebInfoManager.GetUpdateFormValidator("1").formValidatorArray);

            // 保存到数据库
            result = WebInfoManager.Update(model);

            // Success sets content to "location"; failure keeps the manager's content and logs its
            // showMessage.
            if (result.success)
            {
                BLL.PermissionsLogManager.Insert(PermissionsLogType.WebInfoLogType.WebInfo, user.UserModel.ID, user.UserModel.UserName, user.UserModel.Name, "成功" + logStr);
                result.content = "location";
            }
            else
            {
                BLL.PermissionsLogManager.Insert(PermissionsLogType.WebInfoLogType.WebInfo, user.UserModel.ID, user.UserModel.UserName, user.UserModel.Name, logStr + "失败:" + result.showMessage);
            }

            return result.SetCurrentPostLang();
        }
        #endregion

        #region 添加网站目录信息
        /// <summary>
        /// 添加网站目录信息
        /// </summary>
        /// <param name="webId">网站ID</param>
        /// <returns>ResultModel</returns>
        [HttpPost]//只能POST
        [ApiAdminValidate("WebInfosAdd")]
        [System.ComponentModel.Description("添加网站目录信息")]
        public ResultModel WebInfosAdd(long webId)
        {
            // Creates a new directory entry from the posted form; no ID is read, so identity is
            // left to Insert.
            ResultModel result = new ResultModel("WebInfosAddAPI");
            AuthorizeIdentity<PermissionsAdmin> user = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            // The model starts blank and is filled by the insert validator set, which can differ
            // from the update set used for edits.
            WebInfo model = new WebInfo();

            // 将表单数据绑定到模型中
            UI.GetPostValue(model, WebInfoManager.GetInsertFormValidator("1").formValidatorArray);

            // This must come after binding, because model.Name is empty until the posted fields
            // have been copied in.
            string logStr = "添加网站目录信息[" + model.Name + "]";
            // 保存到数据库
            result = WebInfoManager.Insert(model);

            // As with edits, success returns "location" and both outcomes are logged under the
            // WebInfo log type.
            if (result.success)
            {
                BLL.PermissionsLogManager.Insert(PermissionsLogType.WebInfoLogType.WebInfo, user.UserModel.ID, user.UserModel.UserName, user.UserModel.Name, "成功" + logStr);
                result.content = "location";
            }
            else
            {
                BLL.PermissionsLogManager.Insert(PermissionsLogType.WebInfoLogType.WebInfo, user.UserModel.ID, user.UserModel.UserName, user.UserModel.Name, logStr + "失败:" + result.showMessage);
            }

            return result.SetCurrentPostLang();
        }
        #endregion

        #region 删除网站目录信息
        /// <summary>
        /// 删除网站目录信息
        /// </summary>
        /// <param name="webId">网站ID</param>
        /// <returns>ResultModel</returns>
        [HttpPost]//只能POST
        [ApiAdminValidate("WebInfosDelete")]
        [System.ComponentModel.Description("删除网站目录信息")]
        public ResultModel WebInfosDelete(long webId)
        {
            // Same flow as the upload-log delete: comma-separated IDs from "id", refusal with code
            // 10000 on an empty list, then a batch delete.
            ResultModel result = new ResultModel("WebInfosDeleteAPI");
            AuthorizeIdentity<PermissionsAdmin> user = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // 批量获取ID值
            List<long> id = PostHelper.GetLongList("id", ',');
            if (id == null || id.Count == 0)
            {
                result.Set(false, 10000, "请选择要操作的信息", null);
            }
            else
            {
                string logStr = "删除网站目录信息[ID:" + JsonHelper.ToJsonString(id) + "]资料";
                // All selected IDs go to DeleteList in one call, so the single success or failure
                // applies to the whole batch.
                result = WebInfoManager.DeleteList(id);
                if (result.success)
                {
                    BLL.PermissionsLogManager.Insert(PermissionsLogType.WebInfoLogType.WebInfo, user.UserModel.ID, user.UserModel.UserName, user.UserModel.Name, "成功" + logStr);
                    // Content is cleared only after a successful delete.
                    result.content = "";
                }
                else
                {
                    BLL.PermissionsLogManager.Insert(PermissionsLogType.WebInfoLogType.WebInfo, user.UserModel.ID, user.UserModel.UserName, user.UserModel.Name, logStr + "失败:" + result.showMessage);
                }
            }
            return result.SetCurrentPostLang();
        }
        #endregion
        #endregion
        #endregion
        #endregion


        #region 编辑网站目录信息
        /// <summary>
        /// 编辑网站目录信息
        /// </summary>
        /// <param name="webId">网站ID</param>
        /// <returns>ResultModel</returns>
        [HttpPost]//只能POST
        [ApiAdminValidate("WebInfoEdit")]
        [System.ComponentModel.Description("编辑网站目录信息")]
        public ResultModel WebInfoEdit(long webId)
        {
            // Unlike WebInfosEdit, this action only edits the entry whose ID equals the webId
            // argument.
            ResultModel result = new ResultModel("WebInfoEditAPI");
            AuthorizeIdentity<PermissionsAdmin> user = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            // 获取ID值
            WebInfo model = new WebInfo();
            // The posted "id" must match webId. For example, webId=5 with id=5 proceeds, while
            // webId=5 with id absent (0) is refused.
            model.ID = PostHelper.GetLong("id", 0L);
            if (model.ID != webId)
            {
                // On a mismatch, nothing is bound, updated or logged. The result carries success
                // false, code 0 and content "location".
                result.Set(false, 0, "您没有权限进行该操作！", "location");
            }
            else
            {
                // Built inside the else branch, so refused requests never produce a log entry.
                string logStr = "修改网站目录信息[ID:" + model.ID.ToString() + "]";

                // 将表单数据绑定到模型中
                UI.GetPostValue(model, WebInfoManager.GetUpdateFormValidator("1").formValidatorArray);

                // 保存到数据库
                result = WebInfoManager.Update(model);

                if (result.success)
                {
                    // This log call passes the bound model as an extra argument, which the
                    // WebInfosEdit logging does not.
                    BLL.PermissionsLogManager.Insert(PermissionsLogType.WebInfoLogType.WebInfo, user.UserModel.ID, user.UserModel.UserName, user.UserModel.Name, "成功" + logStr, model);
                    result.content = "location";
                }
                else
                {
                    // The failure entry also carries the model along with the manager's message.
                    BLL.PermissionsLogManager.Insert(PermissionsLogType.WebInfoLogType.WebInfo, user.UserModel.ID, user.UserModel.UserName, user.UserModel.Name, logStr + "失败:" + result.showMessage, model);
                }
            }
            return result.SetCurrentPostLang();
        }
        #endregion







        #region 系统相关
        #region 激活程序
        /// <summary>
        /// 激活程序
        /// </summary>
        /// <param name="webId">要操作的网站ID</param>
        /// <returns></returns>
        [HttpGet, HttpPost, ApiValidate, Route("activate/activate"), System.ComponentModel.Description("激活程序")]
        public ResultModel Activate(long webId = 0L)
        {
            // Whatever webId is passed, the action returns the same success result with code 1000
            // and does no other work.
            ResultModel result = new ResultModel("Activate");
            result.Set(true, 1000, "程序激活成功！");
            return result.SetCurrentPostLang();
        }
        #endregion

        #region 设置系统框架
        /// <summary>
        /// 设置系统框架
        /// </summary>
        /// <param name="webId"></param>
        /// <param name="model">系统UI框架</param>
        /// <returns></returns>
        [HttpPost]//只能POST
        [ApiValidate]
        [System.ComponentModel.Description("设置系统框架")]
        public ResultModel SetSystemUI(long webId, [FromBody]SystemUIModel model)
        {
            // Has three outcomes, distinguished by code: 1000 for an unknown UI key, 1001 for
            // success, and 1002 or 1003 for a failed switch.
            ResultModel result = new ResultModel("SetSystemUI");
            // The requested UiType must be a key in the dictionary from UI.GetUIList(); otherwise
            // the request is refused before anything is changed.
            if (!UI.GetUIList().ContainsKey(model.UiType))
            {
                result.Set(false, 1000, "未找到该系统UI框架！");
            }
            else if (model.UiType == SystemUIHelper.GetCurrentUI())
            {
                // Choosing the UI already in use counts as success, but url is empty, so the
                // client gets no reload target.
                result.Set(true, 1001, "系统UI框架修改成功！", new { url = string.Empty });
            }
            else
            {
                // Only a real change reaches SetCurrentUI, which receives the string form of
                // UiType.
                try
                {
                    if (SystemUIHelper.SetCurrentUI(model.UiType.ToString()))
                    {
                        // A true return gives url "location"; false gives 1003.
                        result.Set(true, 1001, "系统UI框架修改成功！", new { url = "location" });
                    }
                    else
                    {
                        result.Set(false, 1003, "系统UI框架修改失败！");
                    }
                }
                catch
                {
                    // Any exception from SetCurrentUI is swallowed and reported as 1002, so
                    // callers can tell a thrown failure from a false return.
                    result.Set(false, 1002, "系统UI框架修改失败！");
                }
            }

            return result.SetCurrentPostLang();
        }
        #endregion

        #region 登录接口
        /// <summary>
        /// 登录接口
        /// </summary>
        /// <param name="webId"></param>
        /// <param name="model">登录用户名和密码</param>
        /// <returns></returns>
        [HttpPost]//只能POST
        [ApiValidate]
        [System.ComponentModel.Description("登录接口")]
        public ResultModel Login(long webId, [FromBody]LoginModel model)
        {
            // Checks run in a fixed order and stop at the first failure. The order is captcha
            // presence (1000), stored captcha present (1001), captcha match (1002), user name
            // (1003), password (1004), and then credential check.
            ResultModel result = new ResultModel("Login");
            //判断验证码
            string code = VerificationCodeHelper.GetCode("adminlogin_checkCodecode");
            if (string.IsNullOrWhiteSpace(model.adminlogin_checkCode))
            {
                result.Set(false, 1000, "请输入验证码！");
            }
            else if (string.IsNullOrWhiteSpace(code))
            {
                // An empty stored value means there is no captcha to compare against, and this is
                // reported as expired.
                result.Set(false, 1001, "验证码已过期，请刷新！");
            }
            else if (model.adminlogin_checkCode.ToLower() != code.ToLower())
            {
                // The comparison ignores case. For example, input "aB3x" matches a stored "AB3X".
                result.Set(false, 1002, "验证码输入错误！");
            }
            else if (string.IsNullOrWhiteSpace(model.userName))
            {
                result.Set(false, 1003, "请输入用户名！");
            }
            else if (string.IsNullOrWhiteSpace(model.userPass))
            {
                result.Set(false, 1004, "请输入用户密码！");
            }
            else
            {
                // CheckLogin's result replaces the local one, so its success flag and messages are
                // what the client sees.
                result = AdminHelper.CheckLogin(model.userName, model.userPass);
                if (result.success)
                {
                    // "main" is the fallback entry location, used when webId does not resolve to a
                    // cached site.
                    string location = "main";//admin用户的入口
                    WebInfo web = WebInfoManager.GetModelbyCacheId(webId);
                    if (web != null)
                    {
                        // When the site is found, the location is built from its SysPath with
                        // "Manager" and "main".
                        location = CommonMvc.GetSysUrl(web.SysPath, "Manager", "main");//admin用户的入口
                    }
                    // On success the content is replaced by an object holding only the location,
                    // so whatever CheckLogin put there is not returned.
                    result.content = new { location };
                }
                else
                {
                    // On a failed credential check the content is nulled.
                    result.content = null;
                }
            }

            // This runs after every attempt, whichever branch was taken, so the stored captcha is
            // cleared even when validation stopped at the first check.
            VerificationCodeHelper.ClearCode("adminlogin_checkCodecode");

            return result.SetCurrentPostLang();
        }
        #endregion




        #region 清除缓存
        /// <summary>
        /// 清除缓存
        /// </summary>
        /// <param name="webId">要操作的网站ID</param>
        /// <returns></returns>
        [HttpPost]//只能POST
        [ApiValidate]
        [System.ComponentModel.Description("清除缓存")]
        public ResultModel ClearCache(long webId = 0L)
        {
            // Takes no input, calls CacheHelper.RemoveAll, and always reports success with code
            // 1001.
            ResultModel result = new ResultModel("ClearCache");
            CacheHelper.RemoveAll();
            result.Set(true, 1001, "缓存清理成功！");
            return result.SetCurrentPostLang();
        }
        #endregion

        #region 解除锁屏
        /// <summary>
        /// 解除锁屏
        /// </summary>
        /// <param name="webId">要操作的网站ID</param>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]//只能POST
        [ApiAdminValidate("")]
        [System.ComponentModel.Description("解除锁屏")]
        public ResultModel UnLock(long webId, [FromBody]LoginModel model)
        {
            // Checks only the password. The user name comes from the current principal, not from
            // the posted model.
            ResultModel result = new ResultModel("Login");
            //判断用户密码
            if (string.IsNullOrWhiteSpace(model.userPass))
            {
                // A blank password is refused with 1004 before CheckLogin is called.
                result.Set(false, 1004, "请输入用户密码！");
            }
            else
            {
                // If the principal is missing this line throws, since GetPrincipal's UserModel is
                // used without a null check.
                result = AdminHelper.CheckLogin(AuthorizeIHelper.GetPrincipal<PermissionsAdmin>().UserModel.UserName, model.userPass);
                if (result.success)
                {
                    // On success the content is nulled; on failure CheckLogin's result is returned
                    // unchanged.
                    result.content = null;
                }
            }
            return result.SetCurrentPostLang();
        }
        #endregion
        #endregion

        #region 检查组件
        /// <summary>
        /// 检查组件
        /// </summary>
        /// <param name="webId">要操作的网站ID</param>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]//只能POST
        [ApiAdminValidate("")]
        [System.ComponentModel.Description("检查组件")]
        public ResultModel CheckComponents(long webId, [FromBody]CheckComponentsModel model)
        {
            // The posted name is passed as-is to Common.CheckComponents; the prompt in code 1002
            // asks for a ProgId or ClassId.
            ResultModel result = new ResultModel("CheckComponents");
            // A blank or whitespace name is refused with 1002 without calling the check.
            if (!string.IsNullOrWhiteSpace(model.name))
            {
                // The name is echoed back in both the supported (1000) and unsupported (1001)
                // messages.
                if (Common.CheckComponents(model.name))
                {
                    result.Set(true, 1000, "检测结果：支持组件" + model.name + "！");
                }
                else
                {
                    result.Set(false, 1001, "检测结果：不支持组件" + model.name + "！");
                }
            }
            else
            {
                result.Set(false, 1002, "请输入你要检测的组件的ProgId或ClassId！");
            }
            return result.SetCurrentPostLang();
        }
        #endregion


        #region 上传文件
        /// <summary>
        /// 获取上传文件的token
        /// </summary>
        /// <param name="webId"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]//只能post
        [ApiAdminValidate("")]
        [System.ComponentModel.Description("获取上传文件的token")]
        public ResultModel GetUploadToken(long webId, [FromBody]UploadHelper.GetUploadTokenModel model)
        {
            // The helper's result is returned directly, without the SetCurrentPostLang step the
            // other actions apply.
            return UploadHelper.GetUploadToken(model);
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <returns></returns>
        [HttpPost]//只能POST
        [ApiAdminValidate("")]
        [System.ComponentModel.Description("上传文件")]
        public ResultModel JqueryUploader()
        {
            // The local result is not what is returned; the response is the helper's result after
            // SetCurrentPostLang.
            ResultModel result = new ResultModel("JqueryUploader");
            // "uploadtype" is read from the posted form, with UploadType.none as the default
            // value.
            Lanravia.Enum.UploadType type = PostHelper.GetEnum("uploadtype", Enum.UploadType.none);
            // The file is taken from the "Filedata" part of the request. If that part is absent,
            // the value passed to the helper is null.
            return UploadHelper.JqueryUploaderUpload(HttpContext.Current.Request.Files["Filedata"], type, false).SetCurrentPostLang();
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="webId">要操作的网站ID</param>
        /// <returns></returns>
        [HttpPost, ApiValidate]//只能POST
        [System.ComponentModel.Description("上传文件")]
        public ResultModel JqueryUploadify(long webId)
        {
            // Uses ApiValidate rather than ApiAdminValidate and performs its own admin check
            // below.
            ResultModel result = new ResultModel("JqueryUploadify");

            // 保存当前URL的cookie
            UploadHelper.UpdateCookie();

            //判断当前登录是否有权限，如果没有权限让登录
            ResultModel loginResult = AdminHelper.CheckLogin();
            // The upload goes ahead only when CheckLogin succeeds and its content is a
            // PermissionsAdmin.
            if (loginResult.success)
            {
                PermissionsAdmin admin = loginResult.content as PermissionsAdmin;
                // Both the admin and the admin's role must be non-null and have Status true. For
                // example, an active admin whose role is disabled is rejected.
                if (admin != null && admin.Status && admin.PermissionsRole != null && admin.PermissionsRole.Status)
                {
                    Lanravia.Enum.UploadType type = PostHelper.GetEnum("uploadtype", Enum.UploadType.none);
                    result = UploadHelper.JqueryUploaderUpload(HttpContext.Current.Request.Files["Filedata"], type, false);
                }
                else
                {
                    // This rejection and the one for a failed CheckLogin use the same code
                    // 1004500, message and "login" content, so clients cannot tell the two apart.
                    result.Set(false, "base", 1004500, "登录失效，请重新登录！", "login", true);
                }
            }
            else
            {
                result.Set(false, "base", 1004500, "登录失效，请重新登录！", "login", true);
            }

            return result.SetCurrentPostLang();

        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="webId">要操作的网站ID</param>
        /// <returns></returns>
        [HttpPost]//只能POST
        [ApiAdminValidate("")]
        [System.ComponentModel.Description("上传文件")]
        public ResultModel JqueryUploaderRemote(long webId)
        {
            // The local result is unused; the helper's result is returned.
            ResultModel result = new ResultModel("JqueryUploadify");
            Lanravia.Enum.UploadType type = PostHelper.GetEnum("uploadtype", Enum.UploadType.none);
            // The remote address comes from the posted "remotefile" field and defaults to an empty
            // string, together with the posted upload type.
            return UploadHelper.JqueryUploaderRemote(PostHelper.Get("remotefile", ""), type).SetCurrentPostLang();
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="webId">要操作的网站ID</param>
        /// <returns></returns>
        [HttpGet]//只能GET
        [ApiAdminValidate("")]
        [System.ComponentModel.Description("上传文件")]
        public ResultModel Kindeditor_FileManager(long webId)
        {
            // A GET-only action; all three inputs come from the query string.
            ResultModel result = new ResultModel("Kindeditor_FileManager");
            string path = GetHelper.Get("path");
            string orderBy = GetHelper.Get("order");
            // "dir" selects the upload type (default UploadType.none), while "path" and "order"
            // are passed to the helper unchanged.
            return UploadHelper.KindeditorFileList(GetHelper.GetEnum("dir", Enum.UploadType.none), path, orderBy).SetCurrentPostLang();
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="webId">要操作的网站ID</param>
        /// <returns></returns>
        [HttpGet, HttpPost]
        [ApiAdminValidate("")]
        [System.ComponentModel.Description("上传文件")]
        public ResultModel Kindeditor_UploadJSON(long webId)
        {
            // Accepts GET or POST and supports either an uploaded file or a remote file address.
            ResultModel result = new ResultModel("Kindeditor_UploadJSON");
            // Unlike the other uploaders, the type is read from the query-string "dir", even on
            // POST.
            Lanravia.Enum.UploadType type = GetHelper.GetEnum("dir", Enum.UploadType.none);
            // imgFile is null when the request carries no "imgFile" part, for example when only a
            // remote address is given.
            HttpPostedFile imgFile = HttpContext.Current.Request.Files["imgFile"];
            // The posted "remotefile" takes precedence, the query string is used when it is
            // absent, and an empty string is the last fallback. For example, a GET with
            // ?remotefile=x yields "x".
            var remoteFile = PostHelper.Get("remotefile", null) ?? GetHelper.Get("remotefile", "");
            return UploadHelper.KindeditorUpload(type, imgFile, remoteFile).SetCurrentPostLang();
        }

        /// <summary>
        /// 获取模板列表
        /// </summary>
        /// <param name="webId">要操作的网站ID</param>
        /// <returns></returns>
        [HttpGet, HttpPost]
        [ApiAdminValidate("")]
        [System.ComponentModel.Description("获取模板列表")]
        public ResultModel KindTemplate(long webId)
        {
            // Lists templates for the given site, based on the webId argument, with Status true,
            // ordered by sortTime.
            ResultModel result = new ResultModel("KindTemplate");
            // Both conditions must hold, so disabled templates and those belonging to other sites
            // are excluded.
            IList<KindTemplate> list = KindTemplateManager.GetAllList(0, m => m.webinfoId == webId && m.Status, m => m.sortTime, true);
            var listJson = new List<KindTemplateModel>();
            if (list != null)
            {
                foreach (var li in list)
                {
                    // Each URL is built from the template ID. For example, ID 12 gives
                    // "kindtemplate/Template_12.html".
                    listJson.Add(new KindTemplateModel() { Url = "kindtemplate/Template_" + li.ID.ToString() + ".html", Title = li.Title });
                }
            }
            // A null list from the manager still yields success with an empty array.
            result.Set(true, 0, "获取成功！", listJson);
            return result.SetCurrentPostLang();
        }

        #endregion

        #region 管理员相关
        #region 获取管理员列表
        /// <summary>
        /// 获取管理员列表
        /// </summary>
        /// <param name="webId">网站ID</param>
        /// <returns>ResultModel</returns>
        [HttpGet, HttpPost]
        [ApiAdminValidate("PermissionsAdminList")]
        [System.ComponentModel.Description("获取管理员列表")]
        public ResultModel PermissionsAdminList(long webId, [FromBody]GetAdminListModel model)
        {
            // Builds a filter from optional posted criteria, fetches the matching admins, and
            // returns them in the grid format. Nothing is logged.
            ResultModel result = new ResultModel("PermissionsAdminList");
            AuthorizeIdentity<PermissionsAdmin> user = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // Paging uses the same clamps as the directory list: page is at least 1, and rp
            // outside 1..2000 becomes 20.
            Int32 page = PostHelper.GetInt("page", 1);
            int pageSize = PostHelper.GetInt("rp", 23);
            if (page < 1)
            {
                page = 1;
            }
            if (pageSize < 1 || pageSize > 2000)
            {
                pageSize = 20;
            }
            Int64 count = 0;

            // 构造过滤条件
            Expression<Func<PermissionsAdmin, bool>> where = MyExtensions.True<PermissionsAdmin>();
            // A missing body is replaced with an empty model, so every optional filter below is
            // skipped.
            if (model == null) { model = new GetAdminListModel(); }
            // Name filters use Contains, so a partial string matches. For example, "adm" matches
            // "admin01".
            if (!string.IsNullOrWhiteSpace(model.UserName))
            {
                where = MyExtensions.And(where, li => li.UserName.Contains(model.UserName));
            }
            if (!string.IsNullOrWhiteSpace(model.Name))
            {
                where = MyExtensions.And(where, li => li.Name.Contains(model.Name));
            }
            // Status is compared with bool.ToString(), so only "True" or "False" with that casing
            // adds a filter. A value such as "true" or an empty string leaves status unfiltered.
            if (model.Status == true.ToString())
            {
                where = MyExtensions.And(where, li => li.Status);
            }
            else if (model.Status == false.ToString())
            {
                where = MyExtensions.And(where, li => li.Status == false);
            }

            // 除了角色ID为1的用户，其他都不能看到角色ID为1的内容
            if (user != null && user.UserModel != null && user.UserModel.PermissionsRoleId != 1)
            {
                where = MyExtensions.And(where, li => li.PermissionsRoleId != 1);
            }
            // 权限筛选
            if (model.PermissionsRoleId != 0)
            {
                where = MyExtensions.And(where, li => li.PermissionsRoleId == model.PermissionsRoleId);
            }

            // 获取列表
            IList<PermissionsAdmin> modelList = PermissionsAdminManager.GetAllList(0, where, m => m.ID, false);
            // The count is the size of the whole filtered list, or 0 when the manager returns
            // null.
            count = modelList == null ? 0 : modelList.Count;
            // 转换成List
            result.Set(true, 0, "获取数据成功！", SystemUIHelper.ToResultJson(PermissionsAdminManager.GetGrid(), page, count, modelList));
            return result.SetCurrentPostLang();
        }
        #endregion

        #region 编辑管理员信息
        /// <summary>
        /// 编辑管理员信息
        /// </summary>
        /// <param name="webId">网站ID</param>
        /// <returns>ResultModel</returns>
        [HttpPost]//只能POST
        [ApiAdminValidate("PermissionsAdminEdit")]
        [System.ComponentModel.Description("编辑管理员信息")]
        public ResultModel PermissionsAdminEdit(long webId)
        {
            // Edits the admin whose ID is posted in "id", binding fields through the validator set
            // called with flags ("1", false, false).
            ResultModel result = new ResultModel("PermissionsAdminEditAPI");
            AuthorizeIdentity<PermissionsAdmin> user = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            // 获取ID值
            PermissionsAdmin model = new PermissionsAdmin();
            // A missing "id" gives 0, which Update receives unchanged.
            model.ID = PostHelper.GetLong("id", 0L);
            string logStr = "修改管理员信息[ID:" + model.ID.ToString() + "]";

            // 将表单数据绑定到模型中
            UI.GetPostValue(model, PermissionsAdminManager.GetFormValidator("1", false, false).formValidatorArray);

            // 保存到数据库
            result = PermissionsAdminManager.Update(model);

            // Both outcomes are logged under the PermissionsAdminList log type; success returns
            // "location".
            if (result.success)
            {
                BLL.PermissionsLogManager.Insert(PermissionsLogType.PermissionsAdminLogType.PermissionsAdminList, user.UserModel.ID, user.UserModel.UserName, user.UserModel.Name, "成功" + logStr);
                result.content = "location";
            }
            else
            {
                BLL.PermissionsLogManager.Insert(PermissionsLogType.PermissionsAdminLogType.PermissionsAdminList, user.UserModel.ID, user.UserModel.UserName, user.UserModel.Name, logStr + "失败:" + result.showMessage);
            }

            return result.SetCurrentPostLang();
        }
        #endregion

        #region 添加管理员信息
        /// <summary>
        /// 添加管理员信息
        /// </summary>
        /// <param name="webId">网站ID</param>
        /// <returns>ResultModel</returns>
        [HttpPost]//只能POST
        [ApiAdminValidate("PermissionsAdminAdd")]
        [System.ComponentModel.Description("添加管理员信息")]
        public ResultModel PermissionsAdminAdd(long webId)
        {
            // Creates an admin from the posted form using the validator set called with ("1",
            // false, true), which differs from the edit action's only in the last flag.
            ResultModel result = new ResultModel("PermissionsAdminAddAPI");
            AuthorizeIdentity<PermissionsAdmin> user = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            PermissionsAdmin model = new PermissionsAdmin();

            // 将表单数据绑定到模型中
            UI.GetPostValue(model, PermissionsAdminManager.GetFormValidator("1", false, true).formValidatorArray);

            // Must follow binding, because model.Name holds the posted value only after
            // GetPostValue has run.
            string logStr = "添加管理员信息[" + model.Name + "]";
            // 保存到数据库
            result = PermissionsAdminManager.Insert(model);

            // On success content becomes "location"; on failure the manager's message is logged
            // and its content kept.
            if (result.success)
            {
                BLL.PermissionsLogManager.Insert(PermissionsLogType.PermissionsAdminLogType.PermissionsAdminList, user.UserModel.ID, user.UserModel.UserName, user.UserModel.Name, "成功" + logStr);
                result.content = "location";
            }
            else
            {
                BLL.PermissionsLogManager.Insert(PermissionsLogType.PermissionsAdminLogType.PermissionsAdminList, user.UserModel.ID, user.UserModel.UserName, user.UserModel.Name, logStr + "失败:" + result.showMessage);
            }

            return result.SetCurrentPostLang();
        }
        #endregion

        #region 删除管理员信息
        /// <summary>
        /// 删除管理员信息
        /// </summary>
        /// <param name="webId">网站ID</param>
        /// <returns>ResultModel</returns>
        [HttpPost]//只能POST
        [ApiAdminValidate("PermissionsAdminDelete")]
        [System.ComponentModel.Description("删除管理员信息")]
        public ResultModel PermissionsAdminDelete(long webId)
        {
            // Batch delete driven by comma-separated IDs in "id"; an empty or missing list is
            // refused with code 10000.
            ResultModel result = new ResultModel("PermissionsAdminDeleteAPI");
            AuthorizeIdentity<PermissionsAdmin> user = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // 批量获取ID值
            List<long> id = PostHelper.GetLongList("id", ',');
            if (id == null || id.Count == 0)
            {
                result.Set(false, 10000, "请选择要操作的信息", null);
            }
            else
            {
                string logStr = "删除管理员信息[ID:" + JsonHelper.ToJsonString(id) + "]资料";
                // All selected IDs go to DeleteList in one call, and the outcome applies to the
                // whole batch.
                result = BLL.PermissionsAdminManager.DeleteList(id);
                if (result.success)
                {
                    BLL.PermissionsLogManager.Insert(PermissionsLogType.PermissionsAdminLogType.PermissionsAdminList, user.UserModel.ID, user.UserModel.UserName, user.UserModel.Name, "成功" + logStr);
                    // Content is cleared only after a successful delete.
                    result.content = "";
                }
                else
                {
                    BLL.PermissionsLogManager.Insert(PermissionsLogType.PermissionsAdminLogType.PermissionsAdminList, user.UserModel.ID, user.UserModel.UserName, user.UserModel.Name, logStr + "失败:" + result.showMessage);
                }
            }
            return result.SetCurrentPostLang();
        }
        #endregion

        #region 修改密码
        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="webId">网站ID</param>
        /// <returns>ResultModel</returns>
        [HttpPost]//只能POST
        [ApiAdminValidate("EditPass")]
        [System.ComponentModel.Description("修改密码")]
        public ResultModel EditPass(long webId)
        {
            // Always changes the password of the admin making the request; no target ID is read
            // from the request.
            ResultModel result = new ResultModel("EditPassAPI");
            AuthorizeIdentity<PermissionsAdmin> user = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            // 修改时的表单对象
            PermissionsAdminManager.PermissionsAdminEditMsg model = new PermissionsAdminManager.PermissionsAdminEditMsg();

            // The log text uses the current user's own ID, which is also the ID passed to EditPass
            // below.
            string logStr = "修改密码[ID:" + user.UserModel.ID.ToString() + "]";

            // 将表单数据绑定到模型中
            UI.GetPostValue(model, PermissionsAdminManager.GetEditPass("1").formValidatorArray);

            //修改密码
            result = PermissionsAdminManager.EditPass(user.UserModel.ID, model);

            // Both outcomes are logged under the EditPass log type; success returns "location".
            if (result.success)
            {
                BLL.PermissionsLogManager.Insert(PermissionsLogType.PermissionsAdminLogType.EditPass, user.UserModel.ID, user.UserModel.UserName, user.UserModel.Name, "成功" + logStr);
                result.content = "location";
            }
            else
            {
                BLL.PermissionsLogManager.Insert(PermissionsLogType.PermissionsAdminLogType.EditPass, user.UserModel.ID, user.UserModel.UserName, user.UserModel.Name, logStr + "失败:" + result.showMessage);
            }

            return result.SetCurrentPostLang();
        }
        #endregion
        #endregion
    }
}
