/*
 * Admin endpoint that asks SmsTemplateManager to refresh the status of one SMS template and logs
 * the outcome under the SmsTemplate log type. It is guarded by the SmsTemplateList permission, and
 * like the other endpoints it returns the manager's ResultModel after SetCurrentPostLang.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Web;
using System.Web.Http;
using Lanravia.Models;
using Lanravia.BLL;
using Newtonsoft.Json;
using Quartz;
using System.ServiceModel;
using System.Linq.Expressions;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib;
using MySql.Data.MySqlClient;

namespace Lanravia.Controllers
{
    public partial class ApiManagerController : MyApiController
    {



        //刷新短信模板状态
        [HttpPost]
        [ApiAdminValidate("SmsTemplateList", false)]
        [Description("刷新短信模板状态")]
        public ResultModel SmsTemplateCheck(long webId)
        {
            var result = new ResultModel("SmsTemplateCheckAPI");
            var adminIdentity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // Exactly one id is accepted. An empty list fails with code 10000 and more than one id
            // fails with 10001; in neither case is the manager called or a log written.
            List<long> listid = PostHelper.GetLongList("id", ',');
            if (listid == null || listid.Count == 0)
            {
                result.Set(false, 10000, "请选择要操作的信息", null, false);
                return result.SetCurrentPostLang();
            }
            else if (listid.Count > 1)
            {
                result.Set(false, 10001, "每次仅可操作一条信息", null, false);
                return result.SetCurrentPostLang();
            }
            // The description still serializes the list, which by this point holds a single id.
            var TypeDescription = "刷新短信模板[ID:" + JsonHelper.ToJsonString(listid) + "]状态";
            // The checks above leave exactly one element, so its first element is the only id
            // passed to CheckStatus.
            result = SmsTemplateManager.CheckStatus(listid[0]);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.SmsTemplateLogType.SmsTemplate, adminIdentity.UserModel.ID, adminIdentity.UserModel.UserName, adminIdentity.UserModel.Name, "成功" + TypeDescription);
                result.content = "";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.SmsTemplateLogType.SmsTemplate, adminIdentity.UserModel.ID, adminIdentity.UserModel.UserName, adminIdentity.UserModel.Name, TypeDescription + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }




    }
    //API接口管理模块-管理业务端WebAPI模块
}
