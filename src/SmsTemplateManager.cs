/*
 * Stores SMS templates locally and keeps each row in step with the remote SMS service through
 * SmsHelper. SmsTemplate holds both the form fields (type, name, content, remark) and the
 * service's reply fields (request id, template code, status code, message, review reason), plus
 * add and edit times and IPs. UpdateInsert and DeletebyId change the local row and call the
 * service, and CheckStatus reads the service's review state back into the row. After a successful
 * add or modify the status becomes 审核中, and CheckStatus later moves it to 审核通过 or 审核失败. Every
 * successful write calls RemoveCache, which clears all "SmsTemplate_" cache keys read by
 * GetConfigByCache and calls SmsParamConfigManager.RemoveCache and SmsHelper.InitConfig.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lanravia
{
    /// <summary>
    /// Serializable because instances are stored through CacheHelper by GetConfigByCache and
    /// returned via Clone&lt;SmsTemplate&gt;.
    /// </summary>
    [Serializable]
    public class SmsTemplate : IModels
    {
        /// <summary>
        /// Stays 0 until DAL.SmsTemplateServices.Insert assigns the new row's ID; UpdateInsert
        /// takes the insert path whenever no stored row matches this value.
        /// </summary>
        private long _ID = 0;
        /// <summary>
        /// Starts at the enum's zero value. The form only offers the four members listed by
        /// GetTemplateType.
        /// </summary>
        private Enum.TemplateType _TemplateType = 0;
        /// <summary>
        /// 系统编号
        /// </summary>
        public long ID { get => _ID; set => _ID = value; }
        /// <summary>
        /// 短信类型
        /// </summary>
        public Enum.TemplateType TemplateType { get => _TemplateType; set => _TemplateType = value; }
        /// <summary>
        /// RequestId, Code and Message are copied from the service's reply after an add, a modify
        /// or a CheckStatus call. A new insert clears them first.
        /// </summary>
        private string _RequestId = "";
        /// <summary>
        /// 请求ID
        /// </summary>
        public string RequestId { get => _RequestId; set => _RequestId = value; }
        private string _TemplateName = "";
        /// <summary>
        /// 短信模板名称
        /// </summary>
        public string TemplateName { get => _TemplateName; set => _TemplateName = value; }
        private string _TemplateContent = "";
        /// <summary>
        /// 短信模板内容
        /// </summary>
        public string TemplateContent { get => _TemplateContent; set => _TemplateContent = value; }
        private string _Remark = "";
        /// <summary>
        /// 申请说明
        /// </summary>
        public string Remark { get => _Remark; set => _Remark = value; }
        /// <summary>
        /// Empty until AddSmsTemplate answers with one. Modify, delete and query calls to SmsHelper
        /// all name the remote template by this value.
        /// </summary>
        private string _TemplateCode = "";
        /// <summary>
        /// 模板代码
        /// </summary>
        public string TemplateCode { get => _TemplateCode; set => _TemplateCode = value; }
        private string _Code = "";
        /// <summary>
        /// 状态码
        /// </summary>
        public string Code { get => _Code; set => _Code = value; }
        private string _Message = "";
        /// <summary>
        /// 状态码的描述
        /// </summary>
        public string Message { get => _Message; set => _Message = value; }
        /// <summary>
        /// Written only by CheckStatus from the review reply, and cleared when a new record is
        /// inserted.
        /// </summary>
        private string _Reason = "";
        /// <summary>
        /// 审核原因
        /// </summary>
        public string Reason { get => _Reason; set => _Reason = value; }
        /// <summary>
        /// 模板审核状态
        /// </summary>
        public Enum.TemplateStatus status { get; set; }
        /// <summary>
        /// AddTime and LastTime default to TimeHelper.Now when the object is built; UpdateInsert
        /// sets them again explicitly.
        /// </summary>
        private DateTime _addTime = TimeHelper.Now;
        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime AddTime { get => _addTime; set => _addTime = value; }
        private string _addIp = string.Empty;
        /// <summary>
        /// 添加IP
        /// </summary>
        public string AddIp { get => _addIp; set => _addIp = value; }
        private DateTime _lastTime = TimeHelper.Now;
        /// <summary>
        /// 最近修改时间
        /// </summary>
        public DateTime LastTime { get => _lastTime; set => _lastTime = value; }
        private string _lastIp = string.Empty;
        /// <summary>
        /// 最近修改IP
        /// </summary>
        public string LastIp { get => _lastIp; set => _lastIp = value; }
    }
    /// <summary>
    /// 短信模板
    /// </summary>
    public class SmsTemplateManager
    {
        /// <summary>
        /// Shared prefix for cache keys ("SmsTemplate_Cache_"), the grid and validator names, and
        /// the menu permission names checked in GetGrid ("SmsTemplateEdit", "SmsTemplateAdd",
        /// "SmsTemplateDelete").
        /// </summary>
        static string Command = "SmsTemplate";
        /// <summary>
        /// 带缓存获取设置
        /// </summary>
        /// <returns></returns>
        public static SmsTemplate GetConfigByCache()
        {
            // Its key starts with "SmsTemplate_", so RemoveCache's prefix removal also drops this
            // entry.
            SmsTemplate model = (SmsTemplate)CacheHelper.Get(Command + "_Cache_");
            if (model == null)
            {
                // On a cache miss, loads the row with the lowest ID. Only a non-null result is
                // cached, so an empty table is queried again on every call.
                model = SmsTemplateManager.GetModelbyAsc();
                if (model != null)
                {
                    CacheHelper.Set(Command + "_Cache_", model);
                }
            }
            if (model == null)
            {
                // With no rows at all, callers get a blank template with ID 0 instead of null.
                model = new SmsTemplate()
                {
                };
            }
            return model.Clone<SmsTemplate>();
        }
        /// <summary>
        /// 获取数据列表
        /// </summary>
        /// <returns></returns>
        public static UIContextBase.FlexiGrid GetGrid()
        {
            // Enum columns are shown through ToString(), so they display member names, and AddTime
            // goes through TimeHelper.FormatTime.
            UIContextBase.FlexiGrid uIContext = UIContextBase.SimpleGrid(Command + "List").SetUsePager(true)
                .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<SmsTemplate>(m => m.ID), false, "left", 50, false, false, ""))
                .AddGridColumn(new GridColumn("短信类型", "TemplateType", GridServiceFun.Creat<SmsTemplate>(m => m.TemplateType.ToString()), false, "left", 120, false, false, ""))
                .AddGridColumn(new GridColumn("模板名", "TemplateName", GridServiceFun.Creat<SmsTemplate>(m => m.TemplateName), false, "left", 120, false, false, ""))
                .AddGridColumn(new GridColumn("模板代码", "TemplateCode", GridServiceFun.Creat<SmsTemplate>(m => m.TemplateCode), false, "left", 120, false, false, ""))
                .AddGridColumn(new GridColumn("申请理由", "Remark", GridServiceFun.Creat<SmsTemplate>(m => m.Remark), false, "left", 150, false, false, ""))
                .AddGridColumn(new GridColumn("状态", "status", GridServiceFun.Creat<SmsTemplate>(m => m.status.ToString()), false, "left", 60, false, false, ""))
                .AddGridColumn(new GridColumn("审核结果", "Reason", GridServiceFun.Creat<SmsTemplate>(m => m.Reason), false, "left", 120, false, false, ""))
                .AddGridColumn(new GridColumn("添加时间", "addTime", GridServiceFun.Creat<SmsTemplate>(m => TimeHelper.FormatTime(m.AddTime)), false, "left", 120, false, false, ""))
                ;

            // Row and toolbar buttons are only added for a signed-in admin; otherwise the grid has
            // columns only.
            AuthorizeIdentity<Models.PermissionsAdmin> NowAdmin = AuthorizeIHelper.GetPrincipal<Models.PermissionsAdmin>();
            if (NowAdmin != null && NowAdmin.UserModel != null)
            {
                // Each button depends on its own CheckMenus test, so an admin may see Edit without
                // Add or Delete.
                if (AdminHelper.CheckMenus(NowAdmin.UserModel, Command + "Edit").success)
                {
                    // The edit button is bound to each row's ID and opens
                    // "SmsTemplateEdit?id={id}".
                    uIContext.AddGridColumnButton(new GridColumnButton(Enum.GridColumnButtonType.OpenUrl, "修改", "Edit_ID", GridServiceFun.Creat<SmsTemplate>(m => m.ID), "edit", Command + "Edit?id={id}", "", false, "center", 60, false, false));
                }
                if (AdminHelper.CheckMenus(NowAdmin.UserModel, Command + "Add").success)
                {
                    uIContext.AddGridButton(new GridButton(Enum.GridButtonType.OpenUrl, "Add", "添加", Command + "Add", "add", " "));
                }
                if (AdminHelper.CheckMenus(NowAdmin.UserModel, Command + "Delete").success)
                {
                    uIContext.AddGridButton(new GridButton("ApiManager", Enum.GridButtonType.Single, "Delete", "删除", Command + "Delete", "delete", " "));
                }


                // The status-refresh button is added for every signed-in admin, with no CheckMenus
                // test.
                uIContext.AddGridButton(new GridButton("ApiManager", Enum.GridButtonType.Single, "Check", "刷新状态", Command + "Check", "post", " "));
            }

            return uIContext;
        }
        /// <summary>
        /// 数据验证重载方法名为{方法名}FormValidator   参数为{方法名}
        /// 字符串类型统一使用 CanNull=false, AllowEmpty=false 字符串必填验证,不可为null,CanNull不接受空字符串，AllowEmpty接受空字符串
        /// </summary>
        /// <returns></returns>
        public static UIContextBase.FormValidator GetFormValidator(string groupName)
        {
            // UpdateInsert builds this with group "1" both to validate and to get the item list
            // for SetChangeValue. Only the four fields below are therefore checked and copied onto
            // an existing row.
            return UIContextBase.SimpleFormValidator("基本信息", Command + "GetFormValidator").SetGroup(groupName)
                .AddFormValidatorItem(op =>
                {
                    // Choices come from GetTemplateType. A Size rule from 1 to int.MaxValue means
                    // an empty selection fails.
                    op.Creat("短信类型", "TemplateType", Enum.DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(SmsTemplateManager.GetTemplateType()).SetOnShow("请选择短信类型", "请选择短信类型", "请选择短信类型").SetInputValidator(new InputValidator(Enum.FormValidType.Size, "1", (int.MaxValue).ToString(), "请选择短信类型"));
                })
                 .AddFormValidatorItem(op =>
                 {
                     // The length rules are 1–30 for the name, 1–500 for the content and 1–200 for
                     // the remark, each counted in characters as the messages state.
                     op.Creat("模板名称", "TemplateName", Enum.DoNetControl.TextBox).SetDefaultValue("").SetOnShow("请输入模板名称", "请输入模板名称", "模板名称不能留空").SetInputValidator(new InputValidator(Enum.FormValidType.Size, "1", "30", "模板名称请输入1-30字符"));
                 })
                 .AddFormValidatorItem(op =>
                 {
                     op.Creat("模板内容", "TemplateContent", Enum.DoNetControl.TextArea).SetDefaultValue("").SetOnShow("请输入模板内容", "请输入模板内容", "模板内容不能留空").SetInputValidator(new InputValidator(Enum.FormValidType.Size, "1", "500", "模板内容请输入1-500字符"));
                 })
                 .AddFormValidatorItem(op =>
                 {
                     op.Creat("模板申请说明", "Remark", Enum.DoNetControl.TextArea).SetDefaultValue("").SetOnShow("请输入模板申请说明", "请输入模板申请说明", "模板申请说明不能留空").SetInputValidator(new InputValidator(Enum.FormValidType.Size, "1", "200", "模板申请说明请输入1-200字符"));
                 })
                 ;
        }
        /// <summary>
        /// 获取模板类型
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetTemplateType()
        {
            // Four TemplateType members are listed, each keyed and valued by its ToString() name,
            // so the select submits the member name. Members not listed here cannot be chosen.
            Dictionary<string, string> res = new Dictionary<string,string>();
            Enum.TemplateType templateType = Enum.TemplateType.验证码;
            res.Add(templateType.ToString(), templateType.ToString());
            templateType = Enum.TemplateType.短信通知;
            res.Add(templateType.ToString(), templateType.ToString());
            templateType = Enum.TemplateType.推广短信;
            res.Add(templateType.ToString(), templateType.ToString());
            templateType = Enum.TemplateType.国际港澳台消息;
            res.Add(templateType.ToString(), templateType.ToString());
            return res;
        }
        /// <summary>
        /// 修改或添加数据
        /// </summary>
        /// <returns></returns>
        public static ResultModel UpdateInsert(SmsTemplate model)
        {
            ResultModel result = new ResultModel(Command);
            // A null model is rejected as HandleError before validation runs.
            if (model == null)
            {
                result.Set(false, (int)Enum.ErrorType.HandleError, "获取信息失败！");
                return result;
            }
            // The validator's result replaces the one built above. On failure it goes back to the
            // caller unchanged.
            result = GetFormValidator("1").Check(model, false);
            if (!result.success)
            {
                return result;
            }
            result.Set(Command);
            // If a row exists for model.ID, that stored row is edited; otherwise model is inserted
            // as a new record.
            SmsTemplate oldModel = GetModelbyId(model.ID);
            if (oldModel != null)
            {
                // Only the validated form fields are copied onto the stored row. The reply fields,
                // TemplateCode and AddTime keep their stored values, and the status is reset to
                // 已创建 before saving.
                UI.SetChangeValue(oldModel, model, GetFormValidator("1").GetFormValidatorItemArray());
                oldModel.status = Enum.TemplateStatus.已创建;
                oldModel.LastTime = TimeHelper.Now;
                oldModel.LastIp = IPUrlHelper.GetIP();
                // The local save must succeed before the service is contacted. If it fails, 2004
                // is returned and no remote call is made.
                if (DAL.SmsTemplateServices.Update(oldModel))
                {
                    // The remote template is addressed by the stored TemplateCode, so a row whose
                    // earlier add was rejected still has an empty code here.
                    KeyValuePair<bool, string> kv = SmsHelper.ModifySmsTemplate(oldModel.TemplateType, oldModel.TemplateCode, oldModel.TemplateName, oldModel.TemplateContent, oldModel.Remark);
                    if (kv.Key)
                    {
                        // The reply JSON is parsed and its fields are written back with status
                        // 审核中. The second Update's return value is not checked before success 2003
                        // is reported.
                        SmsHelper.AliyunResult tempresult = kv.Value.StringToJson<SmsHelper.AliyunResult>();
                        oldModel.TemplateCode = tempresult.TemplateCode;
                        oldModel.RequestId = tempresult.RequestId;
                        oldModel.Code = tempresult.Code;
                        oldModel.Message = tempresult.Message;
                        oldModel.status = Enum.TemplateStatus.审核中;
                        DAL.SmsTemplateServices.Update(oldModel);
                        RemoveCache();
                        result.Set(true, 2003, "操作成功！请稍后查看模板审核状态", oldModel);
                    }
                    else
                    {
                        // When the service refuses, its text becomes the message with null data.
                        // The edited row is already saved with status 已创建.
                        result.Set(false, 0, kv.Value, null);
                    }
                }
                else
                {
                    result.Set(false, 2004, "操作失败！");
                    return result;
                }
            }
            else
            {
                // Reply fields are cleared so a new record never carries values supplied by the
                // client. Add and last-edit time and IP are all set to the current time and caller
                // IP.
                model.Code = "";
                model.Message = "";
                model.Reason = "";
                model.RequestId = "";
                model.TemplateCode = "";
                model.status = Enum.TemplateStatus.已创建;
                model.AddTime = TimeHelper.Now;
                model.AddIp = IPUrlHelper.GetIP();
                model.LastTime = TimeHelper.Now;
                model.LastIp = IPUrlHelper.GetIP();
                // Insert returns the new ID, and only an ID above 0 counts as success. The local
                // row therefore exists before the remote add is attempted.
                model.ID = DAL.SmsTemplateServices.Insert(model);
                if (model.ID > 0)
                {
                    // No TemplateCode is sent on an add; the service's reply provides it, and it
                    // is stored below.
                    KeyValuePair<bool, string> kv = SmsHelper.AddSmsTemplate(model.TemplateType, model.TemplateName, model.TemplateContent, model.Remark);
                    if (kv.Key)
                    {
                        SmsHelper.AliyunResult tempresult = kv.Value.StringToJson<SmsHelper.AliyunResult>();
                        model.TemplateCode = tempresult.TemplateCode;
                        model.RequestId = tempresult.RequestId;
                        model.Code = tempresult.Code;
                        model.Message = tempresult.Message;
                        model.status = Enum.TemplateStatus.审核中;
                        DAL.SmsTemplateServices.Update(model);
                        RemoveCache();
                        result.Set(true, 1002, "操作成功！请稍后查看模板审核状态", model);
                    }
                    else
                    {
                        // On refusal the inserted row stays with status 已创建 and an empty
                        // TemplateCode.
                        result.Set(false, 0, kv.Value, null);
                    }
                }
                else
                {
                    // An ID of 0 or less from Insert is reported as SystemError, and the service
                    // is never called.
                    result.Set(false, (int)Enum.ErrorType.SystemError, "操作失败！");
                    return result;
                }
            }
            return result;
        }
        /// <summary>
        /// 清理缓存
        /// </summary>
        private static void RemoveCache()
        {
            // RemoveStart with "SmsTemplate_" covers "SmsTemplate_Cache_". The SMS parameter cache
            // is then cleared and SmsHelper.InitConfig runs.
            CacheHelper.RemoveStart(Command + "_");
            SmsParamConfigManager.RemoveCache();
            SmsHelper.InitConfig();
        }
        /// <summary>
        /// 根据Id获取实体
        /// </summary>
        /// <returns></returns>
        public static SmsTemplate GetModelbyId(long ID)
        {
            return DAL.SmsTemplateServices.GetModelbyId(ID);
        }
        /// <summary>
        /// 获取最小ID的数据
        /// </summary>
        /// <returns></returns>
        public static SmsTemplate GetModelbyAsc()
        {
            // Asks for at most one row with ID > 0, ordered by ID ascending. For stored IDs 3, 7
            // and 9 it returns the row with ID 3.
            System.Collections.Generic.IList<SmsTemplate> list
                = GetAllList(1, m => m.ID > 0, model => model.ID, false);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <returns></returns>
        public static ResultModel DeletebyId(long id)
        {
            ResultModel result = new ResultModel(SmsTemplateManager.Command);
            SmsTemplate oldModel = GetModelbyId(id);
            // A missing row is reported as success 3001 with data 0, so deleting the same ID twice
            // succeeds both times.
            if (oldModel == null)
            {
                result.Set(true, 3001, "操作成功！该数据已删除！",0);
                return result;
            }
            else if (oldModel.status == Enum.TemplateStatus.已创建 || SmsHelper.DeleteSmsTemplate(oldModel.TemplateCode).Key)
            {
                // Reached when the status is 已创建, where short-circuiting skips the remote delete,
                // or when DeleteSmsTemplate succeeds for the stored code. The remote delete always
                // runs before the local one.
                if (DAL.SmsTemplateServices.DeletebyId(id))
                {
                    RemoveCache();
                    result.Set(true, 3002, "操作成功！");
                }
                else
                {
                    result.Set(false, 3003, "操作失败！");
                }
            }
            else
            {
                // The service refused the delete, so the local row is kept and 3004 is returned.
                result.Set(false, 3004, "操作失败！");
            }
            return result;
        }
        /// <summary>
        /// 刷新阿里云短信模板的审核状态
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public static ResultModel CheckStatus(long Id)
        {
            ResultModel result = new ResultModel(SmsTemplateManager.Command);
            SmsTemplate oldModel = SmsTemplateManager.GetModelbyId(Id);
            if (oldModel != null)
            {
                // The service is queried by the stored TemplateCode, not by the local ID.
                KeyValuePair<bool, string> ret = SmsHelper.QuerySmsTemplate(oldModel.TemplateCode);
                if (ret.Key)
                {
                    try
                    {
                        // Parsing and saving run inside the try, so a malformed reply or a failed
                        // Update call that throws becomes a failed result carrying the exception
                        // message.
                        SmsHelper.AliyunResult aliyunResult = ret.Value.StringToJson<SmsHelper.AliyunResult>();
                        oldModel.Code = aliyunResult.Code;
                        // Maps the service's TemplateStatus as 0 → 审核中, 1 → 审核通过, and any other
                        // value → 审核失败. For example, 2 → 审核失败.
                        oldModel.status = aliyunResult.TemplateStatus == 0 ? Enum.TemplateStatus.审核中 : aliyunResult.TemplateStatus == 1 ? Enum.TemplateStatus.审核通过 : Enum.TemplateStatus.审核失败;
                        oldModel.Reason = aliyunResult.Reason;
                        oldModel.Message = aliyunResult.Message;
                        oldModel.RequestId = aliyunResult.RequestId;
                        // The cache is cleared only when the refreshed row is saved.
                        if (DAL.SmsTemplateServices.Update(oldModel))
                        {
                            RemoveCache();
                            result.Set(true, 5002, "信息更新成功！");
                        }
                        else
                        {
                            result.Set(false, 5001, "信息更新失败！");
                        }
                    }
                    catch (Exception ex)
                    {
                        result.Set(false, 0, ex.Message);
                    }
                }
                else
                {
                    // The SmsHelper error text is appended to the failure message.
                    result.Set(false, 0, "获取信息失败！" + ret.Value);
                }
            }
            else
            {
                result.Set(false, 5000, "未找到该模板信息！");
            }

            return result;
        }
        /// <summary>
        /// 获取总个数
        /// </summary>
        /// <returns></returns>
        public static System.Int64 GetCount()
        {
            // Passes a null filter, so every row is counted.
            return GetCount(null);
        }
        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="pageSize">页数</param>
        /// <param name="pageIndex">第几页</param>
        /// <param name="doCount">返回总条数 对返回以便计算总页数</param>
        /// <param name="linqOrder">可以为 null 排序方式</param>
        /// <param name="isDesc">可以为 false 是否倒序</param>
        /// <param name="linqWhere">可以为 null 查询条件</param>
        /// <returns></returns>
        public static System.Collections.Generic.IList<SmsTemplate> GetAllList(System.Int32 pageSize, System.Int32 pageIndex, out System.Int64 doCount, System.Linq.Expressions.Expression<System.Func<SmsTemplate, System.Object>> linqOrder = null, System.Boolean isDesc = false, System.Linq.Expressions.Expression<System.Func<SmsTemplate, System.Boolean>> linqWhere = null)
        {
            // Paged query forwarded to MySystemDataServiceBase<SmsTemplate>. doCount receives the
            // total number of matches for computing page counts.
            return Lanravia.MySystemData.MySystemDataServiceBase<SmsTemplate>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }
        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="pageSize">页数</param>
        /// <param name="pageIndex">第几页</param>
        /// <param name="doCount">返回总条数 对返回以便计算总页数</param>
        /// <param name="linqOrder">排序方式</param>
        /// <param name="linqWhere">查询条件</param>
        /// <returns></returns>
        public static System.Collections.Generic.IList<SmsTemplate> GetAllList(System.Int32 pageSize, System.Int32 pageIndex, out System.Int64 doCount, System.Collections.Generic.Dictionary<System.Linq.Expressions.Expression<System.Func<SmsTemplate, System.Object>>, System.Boolean> linqOrder, System.Linq.Expressions.Expression<System.Func<SmsTemplate, System.Boolean>> linqWhere = null)
        {
            // Same paged query, but takes several sort expressions, each paired with a Boolean.
            return Lanravia.MySystemData.MySystemDataServiceBase<SmsTemplate>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }
        /// <summary>
        /// 查询前StartSEQ条数据
        /// </summary>
        /// <param name="count">可以为 0 查询前多少条数据 小于等于0则为全部数据</param>
        /// <param name="linqWhere">可以为 null 查询条件</param>
        /// <param name="linqOrder">可以为 null 排序方式</param>
        /// <param name="isDesc">可以为 false 是否倒序</param>
        /// <returns></returns>
        public static System.Collections.Generic.IList<SmsTemplate> GetAllList(System.Int32 count = 0, System.Linq.Expressions.Expression<System.Func<SmsTemplate, System.Boolean>> linqWhere = null, System.Linq.Expressions.Expression<System.Func<SmsTemplate, System.Object>> linqOrder = null, System.Boolean isDesc = false)
        {
            // Unpaged query with a single sort key, forwarded unchanged; GetModelbyAsc uses this
            // overload.
            return Lanravia.MySystemData.MySystemDataServiceBase<SmsTemplate>.GetAllList(count, linqWhere, linqOrder, isDesc);
        }
        /// <summary>
        /// 查询前StartSEQ条数据
        /// </summary>
        /// <param name="count">可以为 0 查询前多少条数据 小于等于0则为全部数据</param>
        /// <param name="linqWhere">可以为 null 查询条件</param>
        /// <param name="linqOrder">排序方式</param>
        /// <returns></returns>
        public static System.Collections.Generic.IList<SmsTemplate> GetAllList(System.Int32 count, System.Linq.Expressions.Expression<System.Func<SmsTemplate, System.Boolean>> linqWhere, System.Collections.Generic.Dictionary<System.Linq.Expressions.Expression<System.Func<SmsTemplate, System.Object>>, System.Boolean> linqOrder)
        {
            return Lanravia.MySystemData.MySystemDataServiceBase<SmsTemplate>.GetAllList(count, linqWhere, linqOrder);
        }
        /// <summary>
        /// 返回条数 
        /// </summary>
        /// <param name="linqWhere">可以为 null 查询条件</param>
        /// <returns></returns>
        public static System.Int64 GetCount(System.Linq.Expressions.Expression<System.Func<SmsTemplate, System.Boolean>> linqWhere = null)
        {
            return Lanravia.MySystemData.MySystemDataServiceBase<SmsTemplate>.GetCount(linqWhere);
        }

    }
}
