/*
 * Holds one admin endpoint that deletes page IP security records, plus request and result shapes
 * nested inside the controller. The endpoint reads the current admin principal and takes the
 * posted id list. It passes the list to PageIpSecurityManager in one call and writes one admin log
 * entry whether the deletion succeeds or fails. The nested classes hold only auto-properties and
 * no behaviour: nullable fields carry optional filter values, and the rest carry plain display or
 * input values.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Net.Http;
using System.Web.Http;
using System.Linq.Expressions;
using Lanravia.BLL;
using Lanravia.Enum;
using Lanravia.Models;
using Lanravia;
using Newtonsoft.Json;

namespace Lanravia.Controllers
{
    public partial class ApiManagerController : MyApiController
    {
        #region 后台账号等表管理
        #region 删除IP安全管理
        /// <summary>
        /// POST only; the Description label is the same text that opens the log message built
        /// below.
        /// </summary>
        [HttpPost, Description("删除IP安全管理")]
        [ApiAdminValidate("PageIpSecurityDelete", IsHasPermissions = false)]
        public ResultModel PageIpSecurityDelete(long webId){
            // This instance is returned only on the empty-selection path; once ids are present it
            // is replaced by the manager's result.
            var result = new ResultModel("PageIpSecurityDeleteAPI");
            // The principal is read up front because its UserModel supplies the ID, UserName and
            // Name written into both log entries.
            var ap = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // Ids come from the posted field "id"; a null list and an empty list are both treated
            // as no selection.
            List<long> idList = PostHelper.GetLongList("id");
            if (idList == null || idList.Count == 0)
            {
                // Error code 10000 is returned with no deletion attempted and no log entry
                // written.
                result.Set(false, 10000, "请选择要操作的信息");
            }
            else
            {
                // The message is built before the deletion so that the success and failure entries
                // describe the same id list, embedded in the form JsonHelper gives it.
                string permissionsLogTypeMessage = "删除IP安全管理[ID:" + JsonHelper.ToJsonString(idList) + "]资料";
                // The whole result is replaced, so the manager's success flag and showMessage
                // decide which log branch runs.
                result = PageIpSecurityManager.DeleteList(idList);
                if (result.success)
                {
                    // The success entry puts "成功" in front of the shared message and is logged
                    // under the PageIpSecurityList log type.
                    PermissionsLogManager.Insert(
                        PermissionsLogType.PageIpSecurityLogType.PageIpSecurityList
                        , ap.UserModel.ID
                        , ap.UserModel.UserName
                        , ap.UserModel.Name
                        , "成功" + permissionsLogTypeMessage);//添加管理员日志
                    // Content is emptied so that a successful response carries no payload from the
                    // deletion.
                    result.content = "";
                }
                else
                {
                    // The failure entry puts the manager's showMessage after "失败:", so the reason
                    // is stored in the admin log.
                    PermissionsLogManager.Insert(
                        PermissionsLogType.PageIpSecurityLogType.PageIpSecurityList
                        , ap.UserModel.ID
                        , ap.UserModel.UserName
                        , ap.UserModel.Name
                        , permissionsLogTypeMessage + "失败:" + result.showMessage);//添加管理员日志
                }
            }
            // Every path, including the empty-selection one, returns through SetCurrentPostLang.
            return result.SetCurrentPostLang();
        }
        #endregion
        #region ============= 后台账号 =============
        /// <summary>
        /// Filter shape for data import logs; MinTime and MaxTime stay null when not assigned,
        /// which is distinct from DateTime.MinValue.
        /// </summary>
        public class GetDataImportLogListModel
        {
            public string TableModel { get; set; }
            public string Title { get; set; }
            public DateTime? MinTime { get; set; }
            public DateTime? MaxTime { get; set; }
        }
        /// <summary>
        /// Inside this class the name SqlBackupType refers to either the property or the enum type
        /// depending on context, because C# lets a member share its type's name.
        /// </summary>
        public class GetSqlBackupLogListModel
        {
            public SqlBackupType? SqlBackupType { get; set; }
            public string Title { get; set; }
            public DateTime? MinTime { get; set; }
            public DateTime? MaxTime { get; set; }
        }
        /// <summary>
        /// Upload log filter; UploadType is nullable so that "no type given" differs from any enum
        /// value.
        /// </summary>
        public class GetUploadFileLogListModel
        {
            public string AdminName { get; set; }
            public string Name { get; set; }
            public string OldFileName { get; set; }
            public string FilePath { get; set; }
            public UploadType? UploadType { get; set; }
            public DateTime? MinTime { get; set; }
            public DateTime? MaxTime { get; set; }
            public string UploadMode { get; set; }
            /// <summary>
            /// Unlike the nullable filters, this long defaults to 0 when not assigned.
            /// </summary>
            public long PermissionsAdminId { get; set; }
        }
        /// <summary>
        /// Marked [Serializable], as LoginModel is, so the runtime serializers accept its
        /// instances.
        /// </summary>
        [Serializable]
        public class SystemUIModel
        {
            public string UiType { get; set; }
        }
        /// <summary>
        /// 后台登陆
        /// </summary>
        [Serializable]
        public class LoginModel
        {
            /// <summary>
            /// userName and userPass carry the values exactly as submitted; the class does no
            /// trimming or hashing.
            /// </summary>
            public string userName { get; set; }
            public string userPass { get; set; }
            public string adminlogin_checkCode { get; set; }
        }
        public class CheckComponentsModel
        {
            /// <summary>
            /// Carries a single name value and nothing else.
            /// </summary>
            public string name { get; set; }
        }
        //获取模板参数
        public class KindTemplateModel
        {
            /// <summary>
            /// Title and Url pair for a template entry.
            /// </summary>
            public string Title { get; set; }
            public string Url { get; set; }
        }
        //获取管理员列表
        public class GetAdminListModel
        {
            public string UserName { get; set; }
            public string Name { get; set; }
            /// <summary>
            /// Status is a string rather than a bool or enum, so any text value can be passed
            /// through.
            /// </summary>
            public string Status { get; set; }
            /// <summary>
            /// Non-nullable, so it reads 0 when the caller leaves it unset.
            /// </summary>
            public long PermissionsRoleId { get; set; }
        }
        //获取管理员日志列表
        public class GetPermissionsLogListModel
        {
            /// <summary>
            /// 管理员帐号
            /// </summary>
            public string AdminName { get; set; }
            /// <summary>
            /// 真实姓名
            /// </summary>
            public string Name { get; set; }
            /// <summary>
            /// 详细时间
            /// </summary>
            public DateTime? MinTime { get; set; }
            /// <summary>
            /// 详细时间
            /// </summary>
            public DateTime? MaxTime { get; set; }
            /// <summary>
            /// 日志类型
            /// </summary>
            public string PermissionsLogType { get; set; }
            /// <summary>
            /// Defaults to 0 when not assigned, like the other non-nullable admin ids in these
            /// shapes.
            /// </summary>
            public long PermissionsAdminId { get; set; }
        }
        #endregion
        #region ============= 权限管理 =============
        public class GetPermissionsMenuListModel
        {
            /// <summary>
            /// WebInfoId is a plain long and is 0 when unset.
            /// </summary>
            public long WebInfoId { get; set; }
        }
        public class GetPermissionsOrganizationListModel
        {
            /// <summary>
            /// Same single-field shape as GetPermissionsMenuListModel.
            /// </summary>
            public long WebInfoId { get; set; }
        }
        #endregion
        #region ============= 云存储 =============
        public class GetOssBanStorageInfoModel
        {
            /// <summary>
            /// The enum is written with its full namespace; the property is nullable so that "no
            /// ban type" can be expressed.
            /// </summary>
            public Lanravia.Enum.OssBanType? BanType { get; set; }
            public string Hash { get; set; }
        }
        #endregion
        #region =====地区级别=====
        public class GetSelectListModel
        {
            /// <summary>
            /// Lowercase text, value and selected make up one option row.
            /// </summary>
            public string text { get; set; }
            public string value { get; set; }
            public bool selected { get; set; }
        }
        public class GetCityListModel
        {
            public string title { get; set; }
            /// <summary>
            /// cityId and provinceId are int here, while ReturnProvinceListModel uses a long Key.
            /// </summary>
            public int cityId { get; set; }
            public int provinceId { get; set; }
        }
        public class GetCountryListModel
        {
            public string title { get; set; }
            /// <summary>
            /// CountryCode and PhoneCode are strings, so leading zeros or a plus sign survive.
            /// </summary>
            public string CountryCode { get; set; }
            public string PhoneCode { get; set; }
        }
        public class ReturnProvinceListModel
        {
            public string Value { get; set; }
            /// <summary>
            /// Key is a long while Value holds the display text.
            /// </summary>
            public long Key { get; set; }
            public bool Selected { get; set; }
        }
        public class GetProvinceListModel
        {
            /// <summary>
            /// provinceId and countryId are int ids for a province row.
            /// </summary>
            public int provinceId { get; set; }
            public int countryId { get; set; }
            public string title { get; set; }
        }
        #endregion
        #region =====计划任务=====
        //查询计划任务操作日志
        public class GetJobOperateLogListModel
        {
            /// <summary>
            /// JobScheduleId has an initializer, so an instance starts at -1 rather than 0 when
            /// nothing assigns it.
            /// </summary>
            public long JobScheduleId {
                get;
                set;
            } = -1;
            /// <summary>
            /// Status is kept as a string, not a bool.
            /// </summary>
            public string Status { get; set; }
            public DateTime? MinTime { get; set; }
            public DateTime? MaxTime { get; set; }
        }
        #endregion
        #region =====同行关键字=====
        public class GetSearchKeysListModel
        {
            public string Title { get; set; }
            /// <summary>
            /// IsTop and Status are nullable bools, so unset, true and false are three distinct
            /// states.
            /// </summary>
            public bool? IsTop { get; set; }
            public bool? Status { get; set; }
            /// <summary>
            /// 最小点击量
            /// </summary>
            public int? MinCount { get; set; }
            /// <summary>
            /// 最大点击量
            /// </summary>
            public int? MaxCount { get; set; }
            /// <summary>
            /// Time bounds follow the same nullable pattern as the click-count bounds above.
            /// </summary>
            public DateTime? MinTime { get; set; }
            public DateTime? MaxTime { get; set; }
            /// <summary>
            /// 导入excel
            /// </summary>
            public bool? excel { get; set; }
        }
        #endregion
        #region =====网站栏目配置=====
        public class GetChannelConfigModel
        {
            /// <summary>
            /// Both filters are nullable; DoNetControl shares its enum type's name.
            /// </summary>
            public long? WebInfoChannelTypeId { get; set; }
            public DoNetControl? DoNetControl { get; set; }
            public string Title { get; set; }
            public string Name { get; set; }
        }
        public class GetWebInfoChannelTypeListModel
        {
            /// <summary>
            /// Single Name filter.
            /// </summary>
            public string Name { get; set; }
        }
        public class GetWebInfoChannelTypeListListModel
        {
            public string Title { get; set; }
            public string Name { get; set; }
            /// <summary>
            /// Non-nullable, so it is 0 unless assigned.
            /// </summary>
            public long WebInfoChannelTypeId { get; set; }
        }
        #endregion
        #region ============= 通知管理 =============
        public class GetEmailLogListModel
        {
            /// <summary>
            /// Status is a nullable bool, so the send outcome can be left unspecified.
            /// </summary>
            public string ToEmail { get; set; }
            public bool? Status { get; set; }
            public DateTime? MinTime { get; set; }
            public DateTime? MaxTime { get; set; }
        }
        #endregion
        #region ============= 语言管理 =============
        #endregion
        #region ============= 网站301跳转 =============
        public class GetLinkUrl301ToOtherModel
        {
            /// <summary>
            /// 旧链接
            /// </summary>
            public string OldUrl { get; set; }
        }
        #endregion
        #region ============= 网址收录 / 网页安全策略 =============
        /// <summary>
        /// Declares no properties.
        /// </summary>
        public class GetUrlSubmitConfigModel
        {
        }
        public class GetPageClientIdSecurityModel
        {
            /// <summary>
            /// Client id with optional time bounds.
            /// </summary>
            public string clientId { get; set; }
            public DateTime? MinTime { get; set; }
            public DateTime? MaxTime { get; set; }
        }
        public class GetPageIpSecurityModel
        {
            /// <summary>
            /// IP address and client id are both strings, with optional time bounds.
            /// </summary>
            public string ipAddress { get; set; }
            public string clientId { get; set; }
            public DateTime? MinTime { get; set; }
            public DateTime? MaxTime { get; set; }
        }
        #endregion
        #endregion
    }
}
