/*
 * Admin HTTP POST endpoints that list, add, edit and delete four kinds of record: storage alert
 * entries, stored cloud files, storage monitors and county/district areas. A further action,
 * GetAreaSelect, builds a dropdown option list. Each write action follows one sequence. It fetches
 * the admin principal, builds a model from posted fields and passes it to the matching manager. It
 * then writes one permissions log entry for success or for failure, using the principal's ID, user
 * name and name. List actions read page and rp from the post and clamp them. They AND optional
 * criteria from the JSON body onto a starting MyExtensions.True expression, then send the page,
 * RecordCount and the manager's grid through SystemUIHelper.ToResultJson. Every action returns its
 * ResultModel through SetCurrentPostLang.
 */
using Lanravia.BLL;
using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web.Http;

namespace Lanravia.Controllers
{
    /// <summary>
    /// 后台接口
    /// </summary>
    public partial class ApiManagerController : MyApiController
    {
        /// <summary>
        /// 编辑云存储告警信息
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("OssBanStorageInfoEdit", false)]
        [Description("编辑云存储告警信息")]
        public ResultModel OssBanStorageInfoEdit(long webId)
        {
            ResultModel resultModel = new ResultModel("OssBanStorageInfoEditAPI");
            // The principal is fetched before any other work so that its UserModel can fill both
            // log branches below, whichever way the update turns out.
            AuthorizeIdentity<PermissionsAdmin> apiAuMod = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            OssBanStorageInfo edbModel = new OssBanStorageInfo();
            // The ID comes from the posted id field and defaults to 0 when absent. It is set
            // before the log text is built, because that text quotes edbModel.ID.
            edbModel.ID = Lanravia.PostHelper.GetLong("id", 0);
            string logMsg = "修改云存储告警信息" + "[ID:" + edbModel.ID.ToString() + "]";
            // Copies posted fields into the model as listed by the validator array for form
            // variant "1". OssBanStorageInfoAdd asks for the same variant, so add and edit read
            // the same field set.
            UI.GetPostValue(edbModel, OssBanStorageInfoManager.GetFormValidator("1").formValidatorArray);
            // The manager's ResultModel replaces the local one, so its success flag and
            // showMessage decide which log branch runs and what the caller receives.
            resultModel = OssBanStorageInfoManager.Update(edbModel);
            if (resultModel.success == true)
            {
                // Both outcomes are logged under the same log type and differ only in the message.
                // Success prefixes the success marker; failure appends the manager's showMessage
                // after the failure marker.
                PermissionsLogManager.Insert(PermissionsLogType.OssBanStorageInfoLogType.OssBanStorageInfoList, apiAuMod.UserModel.ID, apiAuMod.UserModel.UserName, apiAuMod.UserModel.Name, "成功" + logMsg);
                // On success the content is overwritten with the literal "location". The delete
                // actions put an empty string here and the download-status actions put null.
                resultModel.content = "location";
            }
            else
            {
                // A failed update is still logged, so the permissions log records attempts as well
                // as changes.
                PermissionsLogManager.Insert(PermissionsLogType.OssBanStorageInfoLogType.OssBanStorageInfoList, apiAuMod.UserModel.ID, apiAuMod.UserModel.UserName, apiAuMod.UserModel.Name, logMsg + "失败:" + resultModel.showMessage);

            }
            // Every path ends by passing the ResultModel through SetCurrentPostLang and returning
            // what that call gives back.
            return resultModel.SetCurrentPostLang();
        }

        /// <summary>
        /// 添加云存储告警信息
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("OssBanStorageInfoAdd", false)]
        [Description("添加云存储告警信息")]
        public ResultModel OssBanStorageInfoAdd(long webId)
        {
            ResultModel resultModel = new ResultModel("OssBanStorageInfoAddAPI");
            AuthorizeIdentity<PermissionsAdmin> apiAuMod = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            OssBanStorageInfo edbModel = new OssBanStorageInfo();

            // Unlike the edit path, no id is read from the post before Insert, so the model's ID
            // is whatever a new OssBanStorageInfo holds plus anything GetPostValue sets.
            UI.GetPostValue(edbModel, OssBanStorageInfoManager.GetFormValidator("1").formValidatorArray);
            // The log text is built only after the posted values are copied in, so it shows
            // whatever GetPostValue placed in Hash rather than the value of a freshly created
            // instance.
            string logMsg = "添加云存储告警信息" + "[" + edbModel.Hash + "]";
            // Insert's ResultModel replaces the local one and drives the log branch, as in the
            // edit action.
            resultModel = OssBanStorageInfoManager.Insert(edbModel);

            if (resultModel.success == true)
            {
                PermissionsLogManager.Insert(Lanravia.PermissionsLogType.OssBanStorageInfoLogType.OssBanStorageInfoList, apiAuMod.UserModel.ID, apiAuMod.UserModel.UserName, apiAuMod.UserModel.Name, "成功" + logMsg);
                resultModel.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(Lanravia.PermissionsLogType.OssBanStorageInfoLogType.OssBanStorageInfoList, apiAuMod.UserModel.ID, apiAuMod.UserModel.UserName, apiAuMod.UserModel.Name, logMsg + "失败:" + resultModel.showMessage);

            }
            return resultModel.SetCurrentPostLang();
        }

        /// <summary>
        /// 删除云存储告警信息
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("OssBanStorageInfoDelete", false)]
        [Description("删除云存储告警信息")]
        public ResultModel OssBanStorageInfoDelete(long webId)
        {
            ResultModel resultModel = new ResultModel("OssBanStorageInfoDeleteAPI");
            AuthorizeIdentity<PermissionsAdmin> apiAuMod = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // GetLongList parses the posted id field into a list of IDs. A null result and an
            // empty list are both rejected with code 10000 before any manager call, and that path
            // writes no permissions log.
            List<long> IDs = PostHelper.GetLongList("id");
            if (IDs == null || IDs.Count == 0)
            {
                resultModel.Set(false, 10000L, "请选择要操作的信息");
            }
            else
            {
                // The ID list is serialised through JsonHelper, so the whole batch appears inside
                // one log message.
                string logMsg = "删除云存储告警信息" + "[ID:" + JsonHelper.ToJsonString(IDs) + "]资料";
                // All IDs go to DeleteList in a single call, and exactly one log entry covers the
                // batch whatever the outcome.
                resultModel = OssBanStorageInfoManager.DeleteList(IDs);
                if (resultModel.success == true)
                {

                    PermissionsLogManager.Insert(Lanravia.PermissionsLogType.OssBanStorageInfoLogType.OssBanStorageInfoList, apiAuMod.UserModel.ID, apiAuMod.UserModel.UserName, apiAuMod.UserModel.Name, "成功" + logMsg);
                    // Content is set to an empty string on a successful delete.
                    resultModel.content = "";
                }
                else
                {

                    PermissionsLogManager.Insert(Lanravia.PermissionsLogType.OssBanStorageInfoLogType.OssBanStorageInfoList, apiAuMod.UserModel.ID, apiAuMod.UserModel.UserName, apiAuMod.UserModel.Name, logMsg + "失败:" + resultModel.showMessage);

                }
            }

            return resultModel.SetCurrentPostLang();
        }

        /// <summary>
        /// Optional filter body for OssStorageList. Each property is nullable or a string, and a
        /// null or empty value leaves that criterion out of the query.
        /// </summary>
        public class GetOssStorageModel
        {
            /// <summary>
            /// 监控Id
            /// </summary>
            public Int64? OssStorageMonitorId { get; set; }
            /// <summary>
            /// mine类型
            /// </summary>
            public String MimeType { get; set; }
            /// <summary>
            /// 搜索key
            /// </summary>
            public String Key { get; set; }
            /// <summary>
            /// sha1
            /// </summary>
            public String Hash { get; set; }
            /// <summary>
            /// 最小文件大小
            /// </summary>
            public Int64? MinSize { get; set; }
            /// <summary>
            /// 最大文件大小
            /// </summary>
            public Int64? MaxSize { get; set; }
            /// <summary>
            /// 是否下载
            /// </summary>
            public Boolean? IsDownload { get; set; }
            /// <summary>
            /// 下载状态： null为初始化状态，1为等待中，2为下载中，3为下载成功，4为下载失败
            /// </summary>
            public Lanravia.Enum.HasDownloadStatus? HasDownloadStatus { get; set; }
        }

        /// <summary>
        /// 获取云存储文件列表
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("OssStorageList", false)]
        [Description("获取云存储文件列表")]
        public ResultModel OssStorageList(long webId, [FromBody] GetOssStorageModel model)
        {
            ResultModel resultModel = new ResultModel("OssStorageList");
            // page defaults to 1 and rp, the page size, defaults to 23 when the field is absent.
            int pagenum = PostHelper.GetInt("page", 1);
            int pagesize = PostHelper.GetInt("rp", 23);
            string sortname = PostHelper.Get("sortname", "");
            string sortorder = PostHelper.Get("sortorder", "desc").ToLower();

            // The default sort key is ID. A posted sortname is used only if it is a key of the
            // column dictionary from GetDataColumn, so unknown or missing names fall back to ID
            // instead of reaching the query.
            System.Linq.Expressions.Expression<Func<OssStorage, object>> ot = m => m.ID;
            if (OssStorageManager.GetDataColumn().ContainsKey(sortname))
            {
                ot = OssStorageManager.GetDataColumn()[sortname];
            }
            // Sort order is reduced to exactly desc or asc. The input was lowercased first, so
            // DESC becomes desc, while any other text, such as up, becomes asc.
            if (sortorder != "desc")
            {
                sortorder = "asc";
            }

            // Out-of-range paging is clamped rather than rejected. Page 0 or -3 becomes 1, and rp
            // 0 or 5000 becomes 20, which differs from the 23 used when rp is missing.
            if (pagenum < 1)
            {
                pagenum = 1;
            }
            if (pagesize < 1 || pagesize > 2000)
            {
                pagesize = 20;
            }
            long RecordCount = 0L;

            // Filtering starts from MyExtensions.True<OssStorage>(), and each criterion supplied
            // below is ANDed onto it. An empty body therefore leaves only that starting
            // expression.
            var exp = MyExtensions.True<OssStorage>();

            // A missing body is replaced by an empty model, so the checks below need no null guard
            // on model itself.
            if (model == null) { model = new GetOssStorageModel(); }
            // A lifted > comparison is false when the nullable is null, so null, 0 and negative
            // monitor IDs all skip this filter.
            if (model.OssStorageMonitorId > 0)
            {
                exp = exp.And(m => m.OssStorageMonitorId == model.OssStorageMonitorId);
            }

            if (!string.IsNullOrEmpty(model.MimeType))
            {
                // MimeType and Key are substring matches through Contains, whereas Hash below must
                // match exactly.
                exp = exp.And(m => m.MimeType.Contains(model.MimeType));
            }

            if (!string.IsNullOrEmpty(model.Key))
            {
                exp = exp.And(m => m.Key.Contains(model.Key));
            }

            if (!string.IsNullOrEmpty(model.Hash))
            {
                exp = exp.And(m => m.Hash == model.Hash);
            }

            // The size bounds are inclusive and independent. MinSize 100 with MaxSize 50 returns
            // no rows, because both conditions must hold at once.
            if (model.MinSize != null)
            {
                exp = exp.And(m => m.FileSize >= model.MinSize);
            }
            if (model.MaxSize != null)
            {
                exp = exp.And(m => m.FileSize <= model.MaxSize);
            }

            // A null IsDownload means no filter; true or false restricts rows to that exact flag
            // value.
            if (model.IsDownload != null)
            {
                exp = exp.And(m => m.IsDownload == model.IsDownload);
            }

            // A null status means no filter here, so records still in the null initial state
            // cannot be singled out through this field.
            if (model.HasDownloadStatus != null)
            {
                exp = exp.And(m => m.HasDownloadStatus == model.HasDownloadStatus);
            }

            // The descending flag is true only when sortorder is desc. RecordCount is filled
            // through the out parameter and then handed with pagenum to ToResultJson.
            var DataList = OssStorageManager.GetAllList(pagesize, pagenum, out RecordCount, ot, sortorder == "desc", exp);
            resultModel.Set(true, 0L, "获取数据成功！", SystemUIHelper.ToResultJson(OssStorageManager.GetGrid(), pagenum, RecordCount, DataList));
            return resultModel.SetCurrentPostLang();
        }

        /// <summary>
        /// 删除云存储文件
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("OssStorageDelete", false)]
        [Description("删除云存储文件")]
        public ResultModel OssStorageDelete(long webId)
        {
            ResultModel resultModel = new ResultModel("OssStorageDeleteAPI");
            AuthorizeIdentity<PermissionsAdmin> apiAuMod = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // Uses the same empty-list check as the batch deletes, but this action also refuses
            // more than one ID.
            List<long> IDs = PostHelper.GetLongList("id");
            if (IDs == null || IDs.Count == 0)
            {
                resultModel.Set(false, 10000L, "请选择要操作的信息");
            }
            else if (IDs.Count > 1)
            {
                // A list such as [5,7] is refused with code 10001, and nothing is deleted or
                // logged. OssStorageDeleteList is the batch form of this action.
                resultModel.Set(false, 10001L, "每次仅可以操作一条数据");
            }
            else
            {
                // The log still serialises the list, so the single ID appears in list form inside
                // the message.
                string logMsg = "删除云存储文件" + "[ID:" + JsonHelper.ToJsonString(IDs) + "]资料";
                // Only the first and sole ID is passed, through DeletebyId rather than DeleteList.
                resultModel = OssStorageManager.DeletebyId(IDs[0]);
                if (resultModel.success == true)
                {

                    PermissionsLogManager.Insert(Lanravia.PermissionsLogType.OssStorageLogType.OssStorageList, apiAuMod.UserModel.ID, apiAuMod.UserModel.UserName, apiAuMod.UserModel.Name, "成功" + logMsg);
                    resultModel.content = "";
                }
                else
                {

                    PermissionsLogManager.Insert(Lanravia.PermissionsLogType.OssStorageLogType.OssStorageList, apiAuMod.UserModel.ID, apiAuMod.UserModel.UserName, apiAuMod.UserModel.Name, logMsg + "失败:" + resultModel.showMessage);

                }
            }

            return resultModel.SetCurrentPostLang();
        }

        /// <summary>
        /// 删除云存储信息
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("OssStorageDeleteList", false)]
        [Description("删除云存储信息")]
        public ResultModel OssStorageDeleteList(long webId)
        {
            ResultModel resultModel = new ResultModel("OssStorageDeleteListAPI");
            AuthorizeIdentity<PermissionsAdmin> apiAuMod = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            List<long> IDs = PostHelper.GetLongList("id");
            if (IDs == null || IDs.Count == 0)
            {
                resultModel.Set(false, 10000L, "请选择要操作的信息");
            }
            else
            {
                string logMsg = "删除云存储信息" + "[ID:" + JsonHelper.ToJsonString(IDs) + "]资料";
                // Every given ID goes to DeleteList in one call, unlike OssStorageDelete, which
                // allows one ID per request. Both actions log under the OssStorageList type.
                resultModel = OssStorageManager.DeleteList(IDs);
                if (resultModel.success == true)
                {

                    PermissionsLogManager.Insert(Lanravia.PermissionsLogType.OssStorageLogType.OssStorageList, apiAuMod.UserModel.ID, apiAuMod.UserModel.UserName, apiAuMod.UserModel.Name, "成功" + logMsg);
                    // Content is set to an empty string on success, matching the other delete
                    // actions.
                    resultModel.content = "";
                }
                else
                {

                    PermissionsLogManager.Insert(Lanravia.PermissionsLogType.OssStorageLogType.OssStorageList, apiAuMod.UserModel.ID, apiAuMod.UserModel.UserName, apiAuMod.UserModel.Name, logMsg + "失败:" + resultModel.showMessage);

                }
            }

            return resultModel.SetCurrentPostLang();
        }

        /// <summary>
        /// 编辑云存储文件
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("OssStorageEdit", false)]
        [Description("编辑云存储文件")]
        public ResultModel OssStorageEdit(long webId)
        {
            ResultModel resultModel = new ResultModel("OssStorageEditAPI");
            AuthorizeIdentity<PermissionsAdmin> apiAuMod = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            OssStorage edbModel = new OssStorage();
            // Follows the same order as OssBanStorageInfoEdit: the posted id, then the log text,
            // then the variant "1" form fields, then Update.
            edbModel.ID = Lanravia.PostHelper.GetLong("id", 0);
            string logMsg = "修改云存储文件" + "[ID:" + edbModel.ID.ToString() + "]";
            // The form copy runs after the ID is assigned.
            UI.GetPostValue(edbModel, OssStorageManager.GetFormValidator("1").formValidatorArray);
            resultModel = OssStorageManager.Update(edbModel);
            if (resultModel.success == true)
            {
                PermissionsLogManager.Insert(PermissionsLogType.OssStorageLogType.OssStorageList, apiAuMod.UserModel.ID, apiAuMod.UserModel.UserName, apiAuMod.UserModel.Name, "成功" + logMsg);
                resultModel.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.OssStorageLogType.OssStorageList, apiAuMod.UserModel.ID, apiAuMod.UserModel.UserName, apiAuMod.UserModel.Name, logMsg + "失败:" + resultModel.showMessage);
            }
            return resultModel.SetCurrentPostLang();
        }

        /// <summary>
        /// 编辑云存储信息是否下载状态
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("OssStorageEdit", false)]
        [Description("编辑云存储信息是否下载状态")]
        public ResultModel OssStorageIsDownload(long webId)
        {
            ResultModel resultModel = new ResultModel("OssStorageEditAPI");
            AuthorizeIdentity<PermissionsAdmin> apiAuMod = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();


            // The id defaults to 0 when absent and is passed to the manager as read.
            long EditId = Lanravia.PostHelper.GetLong("id", 0);
            string logMsg = "修改云存储信息是否下载状态" + "[ID:" + EditId.ToString() + "]";

            // The posted status is read as a boolean defaulting to false, so a request without
            // status passes false to IsDownload.
            resultModel = OssStorageManager.IsDownload(EditId, Lanravia.PostHelper.GetBool("status", false));
            if (resultModel.success == true)
            {
                // Unlike the other actions, both log entries here also carry the post serialised
                // by GetToJson. That keeps the status value, which the message text leaves out.
                PermissionsLogManager.Insert(Lanravia.PermissionsLogType.OssStorageLogType.OssStorageList, apiAuMod.UserModel.ID, apiAuMod.UserModel.UserName, apiAuMod.UserModel.Name, "成功" + logMsg, Lanravia.PostHelper.GetToJson());
                // Content is cleared to null on success instead of being set to "location" or an
                // empty string.
                resultModel.content = null;
            }
            else
            {
                PermissionsLogManager.Insert(Lanravia.PermissionsLogType.OssStorageLogType.OssStorageList, apiAuMod.UserModel.ID, apiAuMod.UserModel.UserName, apiAuMod.UserModel.Name, logMsg + "失败:" + resultModel.showMessage, Lanravia.PostHelper.GetToJson());
            }

            return resultModel.SetCurrentPostLang();
        }

        /// <summary>
        /// 编辑云存储信息下载状态
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("OssStorageEdit", false)]
        [Description("编辑云存储信息下载状态")]
        public ResultModel OssStorageHasDownload(long webId)
        {
            ResultModel resultModel = new ResultModel("OssStorageEditAPI");
            AuthorizeIdentity<PermissionsAdmin> apiAuMod = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();


            // The id defaults to 0 when absent, as in OssStorageIsDownload.
            long EditId = Lanravia.PostHelper.GetLong("id", 0);
            string logMsg = "修改云存储信息下载状态" + "[ID:" + EditId.ToString() + "]";

            // Only the ID is sent, so any new download status is decided inside HasDownload rather
            // than taken from a posted value.
            resultModel = OssStorageManager.HasDownload(EditId);
            if (resultModel.success == true)
            {
                // The posted fields are attached through GetToJson, as in OssStorageIsDownload.
                PermissionsLogManager.Insert(Lanravia.PermissionsLogType.OssStorageLogType.OssStorageList, apiAuMod.UserModel.ID, apiAuMod.UserModel.UserName, apiAuMod.UserModel.Name, "成功" + logMsg, Lanravia.PostHelper.GetToJson());
                resultModel.content = null;
            }
            else
            {
                PermissionsLogManager.Insert(Lanravia.PermissionsLogType.OssStorageLogType.OssStorageList, apiAuMod.UserModel.ID, apiAuMod.UserModel.UserName, apiAuMod.UserModel.Name, logMsg + "失败:" + resultModel.showMessage, Lanravia.PostHelper.GetToJson());
            }

            return resultModel.SetCurrentPostLang();
        }


        /// <summary>
        /// Body for OssStorageMonitorList. UploadMode is its only criterion, and a null or empty
        /// value means no filter.
        /// </summary>
        public class GetOssStorageMonitorModel
        {
            /// <summary>
            /// 文件上传类
            /// </summary>
            public String UploadMode { get; set; }
        }


        /// <summary>
        /// 获取云存储监控列表
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("OssStorageMonitorList", false)]
        [Description("获取云存储监控列表")]
        public ResultModel OssStorageMonitorList(long webId, [FromBody] GetOssStorageMonitorModel model)
        {
            ResultModel resultModel = new ResultModel("OssStorageMonitorList");
            int pagenum = PostHelper.GetInt("page", 1);
            int pagesize = PostHelper.GetInt("rp", 23);
            // Paging is clamped as in OssStorageList: page below 1 becomes 1, and rp outside 1 to
            // 2000 becomes 20.
            if (pagenum < 1)
            {
                pagenum = 1;
            }
            if (pagesize < 1 || pagesize > 2000)
            {
                pagesize = 20;
            }
            long RecordCount = 0L;
            System.Linq.Expressions.Expression<System.Func<OssStorageMonitor, bool>> exp = MyExtensions.True<OssStorageMonitor>();

            // A missing body becomes an empty model, which leaves the filter at its starting
            // expression.
            if (model == null) { model = new GetOssStorageMonitorModel(); }
            if (!string.IsNullOrEmpty(model.UploadMode))
            {
                // UploadMode is compared for exact equality, not as a substring.
                exp = exp.And(m => m.UploadMode == model.UploadMode);
            }

            // There is no client-controlled sort here. The order map holds the single key ID with
            // its flag set to true.
            var DataList = OssStorageMonitorManager.GetAllList(pagesize, pagenum, out RecordCount, new Dictionary<System.Linq.Expressions.Expression<System.Func<OssStorageMonitor, object>>, bool>() { { m => m.ID, true } }, exp);
            resultModel.Set(true, 0L, "获取数据成功！", SystemUIHelper.ToResultJson(OssStorageMonitorManager.GetGrid(), pagenum, RecordCount, DataList));
            return resultModel.SetCurrentPostLang();
        }

        /// <summary>
        /// 编辑云存储监控
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("OssStorageMonitorEdit", false)]
        [Description("编辑云存储监控")]
        public ResultModel OssStorageMonitorEdit(long webId)
        {
            ResultModel resultModel = new ResultModel("OssStorageMonitorEditAPI");
            AuthorizeIdentity<PermissionsAdmin> apiAuMod = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            OssStorageMonitor edbModel = new OssStorageMonitor();
            // The ID comes from the posted id field, defaulting to 0, and is set before the log
            // text that quotes it.
            edbModel.ID = Lanravia.PostHelper.GetLong("id", 0);
            string logMsg = "修改云存储监控" + "[ID:" + edbModel.ID.ToString() + "]";
            // The posted fields are read through form variant "1", the same variant
            // OssStorageMonitorAdd uses.
            UI.GetPostValue(edbModel, OssStorageMonitorManager.GetFormValidator("1").formValidatorArray);
            resultModel = OssStorageMonitorManager.Update(edbModel);
            if (resultModel.success == true)
            {
                PermissionsLogManager.Insert(PermissionsLogType.OssStorageMonitorLogType.OssStorageMonitorList, apiAuMod.UserModel.ID, apiAuMod.UserModel.UserName, apiAuMod.UserModel.Name, "成功" + logMsg);
                resultModel.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.OssStorageMonitorLogType.OssStorageMonitorList, apiAuMod.UserModel.ID, apiAuMod.UserModel.UserName, apiAuMod.UserModel.Name, logMsg + "失败:" + resultModel.showMessage);

            }
            return resultModel.SetCurrentPostLang();
        }

        /// <summary>
        /// 添加云存储监控
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("OssStorageMonitorAdd", false)]
        [Description("添加云存储监控")]
        public ResultModel OssStorageMonitorAdd(long webId)
        {
            ResultModel resultModel = new ResultModel("OssStorageMonitorAddAPI");
            AuthorizeIdentity<PermissionsAdmin> apiAuMod = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            OssStorageMonitor edbModel = new OssStorageMonitor();
            UI.GetPostValue(edbModel, OssStorageMonitorManager.GetFormValidator("1").formValidatorArray);
            // Title is read after GetPostValue, so the log names the monitor with the value the
            // form copy placed there.
            string logMsg = "添加云存储监控" + "[" + edbModel.Title + "]";
            // Insert's result replaces the local ResultModel and selects the log branch.
            resultModel = OssStorageMonitorManager.Insert(edbModel);
            if (resultModel.success == true)
            {
                PermissionsLogManager.Insert(PermissionsLogType.OssStorageMonitorLogType.OssStorageMonitorList, apiAuMod.UserModel.ID, apiAuMod.UserModel.UserName, apiAuMod.UserModel.Name, "成功" + logMsg);
                resultModel.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.OssStorageMonitorLogType.OssStorageMonitorList, apiAuMod.UserModel.ID, apiAuMod.UserModel.UserName, apiAuMod.UserModel.Name, logMsg + "失败:" + resultModel.showMessage);

            }
            return resultModel.SetCurrentPostLang();
        }

        /// <summary>
        /// 删除云存储监控
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("OssStorageMonitorDelete", false)]
        [Description("删除云存储监控")]
        public ResultModel OssStorageMonitorDelete(long webId)
        {
            ResultModel resultModel = new ResultModel("OssStorageMonitorDeleteAPI");
            AuthorizeIdentity<PermissionsAdmin> apiAuMod = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            List<long> IDs = PostHelper.GetLongList("id");
            // Null or empty ID lists are rejected with code 10000, and no log entry is written.
            if (IDs == null || IDs.Count == 0)
            {
                resultModel.Set(false, 10000L, "请选择要操作的信息");
            }
            else
            {
                string logMsg = "删除云存储监控" + "[ID:" + JsonHelper.ToJsonString(IDs) + "]资料";
                // The whole batch is deleted through one DeleteList call and covered by one log
                // entry.
                resultModel = OssStorageMonitorManager.DeleteList(IDs);
                if (resultModel.success == true)
                {

                    PermissionsLogManager.Insert(Lanravia.PermissionsLogType.OssStorageMonitorLogType.OssStorageMonitorList, apiAuMod.UserModel.ID, apiAuMod.UserModel.UserName, apiAuMod.UserModel.Name, "成功" + logMsg);
                    resultModel.content = "";
                }
                else
                {

                    PermissionsLogManager.Insert(Lanravia.PermissionsLogType.OssStorageMonitorLogType.OssStorageMonitorList, apiAuMod.UserModel.ID, apiAuMod.UserModel.UserName, apiAuMod.UserModel.Name, logMsg + "失败:" + resultModel.showMessage);

                }
            }

            return resultModel.SetCurrentPostLang();
        }

        /// <summary>
        /// 选择城市
        /// </summary>
        public class GetAreaListModel
        {
            /// <summary>
            /// 搜索词
            /// </summary>
            public string title { get; set; }


            /// <summary>
            /// 搜索省份
            /// </summary>
            public Int32 provinceId { get; set; }


            /// <summary>
            /// 搜索城市
            /// </summary>
            public Int32 cityId { get; set; }


            /// <summary>
            /// 选中区县
            /// </summary>
            public Int32 areaId { get; set; }

        }

        /// <summary>
        /// 获取区县列表
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [Route("api/web/GetAreaSelect")]
        [Description("获取区县列表")]
        public ResultModel GetAreaSelect([FromBody] GetAreaListModel model)
        {
            // This action has a fixed route and is the only one here without an ApiAdminValidate
            // attribute. Its output is an option list rather than grid JSON.
            ResultModel resultModel = new ResultModel("GetAreaSelect");

            System.Linq.Expressions.Expression<System.Func<Area, bool>> exp = MyExtensions.True<Area>();
            // A null body and an omitted cityId both give 0. The filter is applied anyway, so such
            // a request returns only areas whose cityId equals 0.
            int cityId = model?.cityId ?? 0;
            exp = exp.And(li => li.cityId == cityId);

            // Rows are ordered by cityId and then title, each with its flag set to false. The
            // leading 0 argument is passed to GetAllList as it stands.
            var List = AreaManager.GetAllList(0, exp, new Dictionary<System.Linq.Expressions.Expression<Func<Area, object>>, bool>() { { m => m.cityId, false }, { m => m.title, false } });

            List<GetSelectListModel> list = new List<GetSelectListModel>();
            // A null list from the manager yields an empty option list with success, not an error.
            if (List != null)
            {
                foreach (var item in List)
                {
                    // The ID becomes a string for value. An option is marked selected only when a
                    // body was sent and its areaId equals that ID, so with no body nothing is
                    // selected.
                    list.Add(new GetSelectListModel() { value = item.ID + "", text = item.title, selected = model != null && item.ID == model.areaId });
                }
            }
            // Success is reported even when the list is empty.
            resultModel.Set(true, 0L, "获取数据成功！", list);
            return resultModel.SetCurrentPostLang();
        }

        /// <summary>
        /// 获取县/区列表
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("AreaList", false)]
        [Description("获取县/区列表")]
        public ResultModel AreaList(long webId, [FromBody] GetAreaListModel model)
        {
            ResultModel resultModel = new ResultModel("AreaList");
            int pagenum = PostHelper.GetInt("page", 1);
            int pagesize = PostHelper.GetInt("rp", 23);
            // Paging is clamped the same way as in the storage lists.
            if (pagenum < 1)
            {
                pagenum = 1;
            }
            if (pagesize < 1 || pagesize > 2000)
            {
                pagesize = 20;
            }
            long RecordCount = 0L;
            System.Linq.Expressions.Expression<System.Func<Lanravia.Models.Area, bool>> exp = MyExtensions.True<Lanravia.Models.Area>();

            if (model == null) { model = new GetAreaListModel(); }
            // The title check uses IsNullOrWhiteSpace, so a title of only spaces adds no filter,
            // while the storage lists use IsNullOrEmpty.
            if (!string.IsNullOrWhiteSpace(model.title))
            {
                exp = exp.And(li => li.title.Contains(model.title));
            }
            // Zero means "not set" here, because cityId is a plain int.
            if (model.cityId > 0)
            {
                exp = exp.And(li => li.cityId == model.cityId);
            }
            // The province filter first asks CityManager for that province's cities, then matches
            // each area's cityId against the returned keys.
            if (model.provinceId > 0)
            {
                //添加省查询
                var dicCity = CityManager.GetDictionaryTo(model.provinceId);
                List<int> cityId = new List<int>();
                // If no dictionary comes back, the list stays empty and Contains matches nothing,
                // so the page is empty rather than unfiltered.
                if (dicCity != null)
                    cityId = dicCity.Keys.ToList();

                // This is ANDed with any cityId filter. A province whose cities are 10 and 11,
                // combined with cityId 12, yields no rows.
                exp = exp.And(li => cityId.Contains(li.cityId));
            }
            // Ordering is fixed to cityId and then title, both with the flag false, as in
            // GetAreaSelect.
            var DataList = AreaManager.GetAllList(pagesize, pagenum, out RecordCount, new Dictionary<System.Linq.Expressions.Expression<Func<Lanravia.Models.Area, object>>, bool>() { { m => m.cityId, false }, { m => m.title, false } }, exp);
            resultModel.Set(true, 0L, "获取数据成功！", SystemUIHelper.ToResultJson(AreaManager.GetGrid(), pagenum, RecordCount, DataList));
            return resultModel.SetCurrentPostLang();
        }

        /// <summary>
        /// 编辑县/区
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("AreaEdit", false)]
        [Description("编辑县/区")]
        public ResultModel AreaEdit(long webId)
        {
            ResultModel resultModel = new ResultModel("AreaEditAPI");
            AuthorizeIdentity<PermissionsAdmin> apiAuMod = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            Lanravia.Models.Area edbModel = new Lanravia.Models.Area();
            // The ID is read with GetInt here rather than GetLong, as used by the storage edits.
            edbModel.ID = Lanravia.PostHelper.GetInt("id", 0);
            // provinceId comes from the post and goes into GetFormValidator along with variant
            // "1". AreaAdd builds its validator the same way.
            int provinceId = PostHelper.GetInt("provinceId", 0);
            string logMsg = "修改县/区" + "[ID:" + edbModel.ID.ToString() + "]";
            UI.GetPostValue(edbModel, AreaManager.GetFormValidator("1", provinceId).formValidatorArray);
            // Update's result replaces the local ResultModel and decides which log entry is
            // written.
            resultModel = AreaManager.Update(edbModel);
            if (resultModel.success == true)
            {
                PermissionsLogManager.Insert(PermissionsLogType.AreaLogType.AreaList, apiAuMod.UserModel.ID, apiAuMod.UserModel.UserName, apiAuMod.UserModel.Name, "成功" + logMsg);
                resultModel.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.AreaLogType.AreaList, apiAuMod.UserModel.ID, apiAuMod.UserModel.UserName, apiAuMod.UserModel.Name, logMsg + "失败:" + resultModel.showMessage);

            }
            return resultModel.SetCurrentPostLang();
        }

        /// <summary>
        /// 添加县/区
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("AreaAdd", false)]
        [Description("添加县/区")]
        public ResultModel AreaAdd(long webId)
        {
            ResultModel resultModel = new ResultModel("AreaAddAPI");
            AuthorizeIdentity<PermissionsAdmin> apiAuMod = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            Lanravia.Models.Area edbModel = new Lanravia.Models.Area();

            // As in AreaEdit, the posted provinceId is read before the validator is built, because
            // GetFormValidator takes it as an argument.
            int provinceId = PostHelper.GetInt("provinceId", 0);

            UI.GetPostValue(edbModel, AreaManager.GetFormValidator("1", provinceId).formValidatorArray);

            // title is read after GetPostValue, so the log names the area as posted.
            string logMsg = "添加县/区" + "[" + edbModel.title + "]";
            // Insert's result replaces the local ResultModel and drives the log branch.
            resultModel = AreaManager.Insert(edbModel);

            if (resultModel.success == true)
            {
                PermissionsLogManager.Insert(Lanravia.PermissionsLogType.AreaLogType.AreaList, apiAuMod.UserModel.ID, apiAuMod.UserModel.UserName, apiAuMod.UserModel.Name, "成功" + logMsg);
                resultModel.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(Lanravia.PermissionsLogType.AreaLogType.AreaList, apiAuMod.UserModel.ID, apiAuMod.UserModel.UserName, apiAuMod.UserModel.Name, logMsg + "失败:" + resultModel.showMessage);

            }
            return resultModel.SetCurrentPostLang();
        }

        /// <summary>
        /// 删除县/区
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("AreaDelete", false)]
        [Description("删除县/区")]
        public ResultModel AreaDelete(long webId)
        {
            ResultModel resultModel = new ResultModel("AreaDeleteAPI");
            AuthorizeIdentity<PermissionsAdmin> apiAuMod = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // Null or empty ID lists are rejected with code 10000 before AreaManager is called,
            // and nothing is logged.
            List<long> IDs = PostHelper.GetLongList("id");
            if (IDs == null || IDs.Count == 0)
            {
                resultModel.Set(false, 10000L, "请选择要操作的信息");
            }
            else
            {
                string logMsg = "删除县/区" + "[ID:" + JsonHelper.ToJsonString(IDs) + "]资料";
                // All listed areas are deleted in one DeleteList call, and one log entry records
                // the batch with its serialised IDs.
                resultModel = AreaManager.DeleteList(IDs);
                if (resultModel.success == true)
                {

                    PermissionsLogManager.Insert(Lanravia.PermissionsLogType.AreaLogType.AreaList, apiAuMod.UserModel.ID, apiAuMod.UserModel.UserName, apiAuMod.UserModel.Name, "成功" + logMsg);
                    // Content is set to an empty string on success, as in the other delete
                    // actions.
                    resultModel.content = "";
                }
                else
                {

                    PermissionsLogManager.Insert(Lanravia.PermissionsLogType.AreaLogType.AreaList, apiAuMod.UserModel.ID, apiAuMod.UserModel.UserName, apiAuMod.UserModel.Name, logMsg + "失败:" + resultModel.showMessage);

                }
            }

            return resultModel.SetCurrentPostLang();
        }
    }
}
