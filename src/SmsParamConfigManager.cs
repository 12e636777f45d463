/*
 * Defines SmsParamConfig, a serializable record holding SMS channel credentials, signature,
 * template codes and per-phone and per-IP send limits. It also defines SmsParamConfigManager,
 * which keeps a single such record in the database and cache. GetFormValidator describes the admin
 * form; its template dropdowns are filled by GetSmsTemplate and its status dropdown by
 * GetStatusShow. Update validates the posted model against that form and inserts a row when
 * GetModelbyId() finds none, or else copies form fields onto the existing row. After a successful
 * write, RemoveCache drops the cached entries and calls SmsHelper.InitConfig. GetModelByCache
 * serves the cached row, or a blank SmsParamConfig when no row exists.
 */
using System;
using System.Collections.Generic;
using Lanravia.Enum;
using Lanravia.DAL;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations.Schema;
using Lanravia.MySystemData;

namespace Lanravia
{
    /// <summary>
    /// 他的相关设置
    ///
    /// </summary>
    [Serializable]
    public class SmsParamConfig : IModels
    {
        /// <summary>
        /// Mode has no item in GetFormValidator and starts as an empty string.
        /// </summary>
        string _Mode = string.Empty;
        /// <summary>
        /// 短信通道 【必填】
        ///
        /// </summary>
        public string Mode
        {
            get { return _Mode; }
            set { _Mode = value; }
        }

        /// <summary>
        /// Defaults to true. The status dropdown keys produced by GetStatusShow are "False" and
        /// "True", matching the text of this bool.
        /// </summary>
        public bool Status { get; set; } = true;

        /// <summary>
        /// 短信接口地址，通过url地址设置是否是服务端api或者本地客服端模式 【必填】
        ///
        /// </summary>
        public string Url { get; set; } = "";
        /// <summary>
        /// 用户名；用户名：1-100字符 【必填】
        ///
        /// </summary>
        public string Sn { get; set; } = "";
        /// <summary>
        /// 密码或秘钥；密码：1-100字符 【必填】
        ///
        /// </summary>
        public string Password { get; set; } = "";
        /// <summary>
        /// 中文签名 【必填，如果超过10个字符，将影响计费】
        ///
        /// </summary>
        public string SignZh_cn { get; set; } = "";
        /// <summary>
        /// 注册验证码模板 【必填】
        ///
        /// </summary>
        public string regTemplateCode { get; set; } = "";
        /// <summary>
        /// 密码找回验证码模板 【必填】
        ///
        /// </summary>
        public string forgetTemplateCode { get; set; } = "";
        /// <summary>
        /// 在线报名验证码模板 【必填】
        ///
        /// </summary>
        public string baoMingTemplateCode { get; set; } = "";
        /// <summary>
        /// 备注
        ///
        /// </summary>
        public string Comment { get; set; } = "";

        /// <summary>
        /// Stays 0 until SmsParamConfigServices.Insert assigns it. GetModelbyId() only considers
        /// rows with ID &gt; 0.
        /// </summary>
        long _ID;
        /// <summary>
        /// 主键
        ///
        /// </summary>
        public long ID
        {
            get
            {
                return _ID;
            }
            set
            {
                _ID = value;
            }
        }

        /// <summary>
        /// The form accepts 0 to int.MaxValue for this value. The form text states that 0 means no
        /// gap between messages.
        /// </summary>
        int _SpaceTime;
        /// <summary>
        /// 发送短信的间隔时间（单位：分钟），0表示不限制
        ///
        /// </summary>
        public int SpaceTime
        {
            get
            {
                return _SpaceTime;
            }
            set
            {
                _SpaceTime = value;
            }
        }

        /// <summary>
        /// This limit and the other three count limits below all accept 0 to int.MaxValue on the
        /// form. The form text treats 0 as no limit.
        /// </summary>
        int _MobileLimitDayCount;
        /// <summary>
        /// 每个手机号的每日限制发送的数量
        ///
        /// </summary>
        public int MobileLimitDayCount
        {
            get
            {
                return _MobileLimitDayCount;
            }
            set
            {
                _MobileLimitDayCount = value;
            }
        }

        int _MobileLimitMonthCount;
        /// <summary>
        /// 每个手机号的每月限制发送的数量
        ///
        /// </summary>
        public int MobileLimitMonthCount
        {
            get
            {
                return _MobileLimitMonthCount;
            }
            set
            {
                _MobileLimitMonthCount = value;
            }
        }

        int _IPLimitDayCount;
        /// <summary>
        /// IP地址每日限制的发送数量
        ///
        /// </summary>
        public int IPLimitDayCount
        {
            get
            {
                return _IPLimitDayCount;
            }
            set
            {
                _IPLimitDayCount = value;
            }
        }

        int _IPLimitMonthCount;
        /// <summary>
        /// IP地址每月限制的发送数量
        ///
        /// </summary>
        public int IPLimitMonthCount
        {
            get
            {
                return _IPLimitMonthCount;
            }
            set
            {
                _IPLimitMonthCount = value;
            }
        }

        /// <summary>
        /// Carries the channel balance for display. It has only a Literal item on the form.
        /// </summary>
        private string _LeftCount = "";
        /// <summary>
        /// NotMapped keeps this property out of the database mapping, so it is never stored with
        /// the row.
        /// </summary>
        [NotMapped]
        public virtual string LeftCount
        {
            get
            {
                return _LeftCount;
            }
            set
            {
                _LeftCount = value;
            }
        }

        /// <summary>
        /// Set to TimeHelper.Now when the object is built. Update overwrites it with a fresh time
        /// when inserting.
        /// </summary>
        DateTime _addTime = TimeHelper.Now;
        /// <summary>
        /// 添加日期
        ///
        /// </summary>
        public DateTime AddTime
        {
            get
            {
                return _addTime;
            }
            set
            {
                _addTime = value;
            }
        }

        /// <summary>
        /// Starts empty. Update fills it with the caller's IP only on insert.
        /// </summary>
        string _addIp = string.Empty;
        /// <summary>
        /// IP
        ///
        /// </summary>
        public string AddIp
        {
            get
            {
                return _addIp;
            }
            set
            {
                _addIp = value;
            }
        }

        /// <summary>
        /// Set at construction, and reset by Update on both insert and update.
        /// </summary>
        DateTime _lastTime = TimeHelper.Now;
        /// <summary>
        /// 修改日期
        ///
        /// </summary>
        public DateTime LastTime
        {
            get
            {
                return _lastTime;
            }
            set
            {
                _lastTime = value;
            }
        }

        /// <summary>
        /// Starts empty. Update sets it from the caller's IP on every successful path.
        /// </summary>
        string _lastIp = string.Empty;
        /// <summary>
        /// IP
        ///
        /// </summary>
        public string LastIp
        {
            get
            {
                return _lastIp;
            }
            set
            {
                _lastIp = value;
            }
        }



    }

    /// <summary>
    /// 短信参数处理类
    /// </summary>
    public class SmsParamConfigManager
    {

        /// <summary>
        /// Prefix for cache keys. GetModelByCache uses "SmsParamConfig_Cache_", which RemoveStart
        /// also matches.
        /// </summary>
        static string Command = "SmsParamConfig";

        /// <summary>
        /// 通常用法：获取表单参数
        /// </summary>
        /// <returns></returns>
        public static UIContextBase.FormValidator GetFormValidator(string groupName)
        {
            //这里可以返回多个实体的验证参数
            return UIContextBase.SimpleFormValidator("基本信息", "SmsParamConfigGetFormValidator")
                .SetGroup(groupName)
                .AddFormValidatorItem(op => { op.Creat("用户名", "Sn", DoNetControl.TextBox).SetDefaultValue("").SetOnShow("请输入用户名", "请输入用户名", "请输入用户名").SetInputValidator(new InputValidator(FormValidType.Size, "1", "100", "用户名请输入1-100字符")); })
                .AddFormValidatorItem(op => { op.Creat("密码", "Password", DoNetControl.TextBox).SetDefaultValue("").SetOnShow("请输入密码", "请输入密码", "请输入密码").SetInputValidator(new InputValidator(FormValidType.Size, "1", "100", "密码请输入1-100字符")); })
                .AddFormValidatorItem(op => { op.Creat("中文签名", "SignZh_cn", DoNetControl.TextBox).SetDefaultValue("").SetOnShow("请输入中文签名", "请输入中文签名", "请输入中文签名").SetInputValidator(new InputValidator(FormValidType.Size, "1", "100", "中文签名请输入1-100字符")); })
                .AddFormValidatorItem(op => { op.Creat("注册模板", "regTemplateCode", DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(GetSmsTemplate()).SetOnShow("请选择注册模板", "请选择注册模板", "请选择注册模板").SetInputValidator(new InputValidator(FormValidType.Size, "1", long.MaxValue + "", "请选择注册模板")); })
                .AddFormValidatorItem(op => { op.Creat("找回密码模板", "forgetTemplateCode", DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(GetSmsTemplate()).SetOnShow("请选择找回密码模板", "请选择找回密码模板", "请选择找回密码模板").SetInputValidator(new InputValidator(FormValidType.Size, "1", long.MaxValue + "", "请选择找回密码模板")); })
                .AddFormValidatorItem(op => { op.Creat("在线报名模板", "baoMingTemplateCode", DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(GetSmsTemplate()).SetOnShow("请选择在线报名模板", "请选择在线报名模板", "请选择在线报名模板").SetInputValidator(new InputValidator(FormValidType.Size, "1", long.MaxValue + "", "请选择在线报名模板")); })
                .AddFormValidatorItem(op => { op.Creat("备注", "Comment", DoNetControl.TextAreaEval).SetDefaultValue("").SetOnShow("请输入备注", "请输入备注", "").SetInputValidator(new InputValidator(FormValidType.Size, "0", "1000", "备注请输入1000字符以内")); })
                .AddFormValidatorItem(op => { op.Creat("两次短信间隔", "SpaceTime", DoNetControl.IntBox).SetDefaultValue("").SetOnShow("两次短信间隔时间，0不间隔，单位分钟", "请输入两次短信间隔", "请输入两次短信间隔").SetInputValidator(new InputValidator(FormValidType.Number, "0", int.MaxValue + "", "两次短信间隔为0-" + int.MaxValue + "之间的数字")); })
                .AddFormValidatorItem(op => { op.Creat("手机号码日限制数量", "MobileLimitDayCount", DoNetControl.IntBox).SetDefaultValue("").SetOnShow("手机号码每日发送的短信达到该数量禁止再发送，0不限制", "请输入手机号码日限制数量", "请输入手机号码日限制数量").SetInputValidator(new InputValidator(FormValidType.Number, "0", int.MaxValue + "", "手机号码日限制数量为0-" + int.MaxValue + "之间的数字")); })
                .AddFormValidatorItem(op => { op.Creat("手机号码月限制数量", "MobileLimitMonthCount", DoNetControl.IntBox).SetDefaultValue("").SetOnShow("手机号码每月发送的短信达到该数量则禁止再发送，0不限制", "请输入手机号码月限制数量", "请输入手机号码月限制数量").SetInputValidator(new InputValidator(FormValidType.Number, "0", int.MaxValue + "", "手机号码月限制数量为0-" + int.MaxValue + "之间的数字")); })
                .AddFormValidatorItem(op => { op.Creat("IP日限制数量", "IPLimitDayCount", DoNetControl.IntBox).SetDefaultValue("").SetOnShow("IP每日发送的短信达到该数量禁止再发送，0不限制", "请输入IP日限制数量", "请输入IP日限制数量").SetInputValidator(new InputValidator(FormValidType.Number, "0", int.MaxValue + "", "IP日限制数量为0-" + int.MaxValue + "之间的数字")); })
                .AddFormValidatorItem(op => { op.Creat("IP月限制数量", "IPLimitMonthCount", DoNetControl.IntBox).SetDefaultValue("").SetOnShow("IP每月发送的短信达到该数量则禁止再发送，0不限制", "请输入IP月限制数量", "请输入IP月限制数量").SetInputValidator(new InputValidator(FormValidType.Number, "0", int.MaxValue + "", "IP月限制数量为0-" + int.MaxValue + "之间的数字")); })
                .AddFormValidatorItem(op => { op.Creat("余额", "LeftCount", DoNetControl.Literal).SetDefaultValue("").SetOnShow("该短信通道的余额", "该短信通道的余额", ""); })
                .AddFormValidatorItem(op => { op.Creat("状态", "Status", DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(GetStatusShow()).SetOnShow("请选择状态", "请选择状态", "请选择状态").SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue + "", "请选择状态")); })
                ;
        }
        /// <summary>
        /// false + "" yields "False" and true + "" yields "True". These keys must match the string
        /// form of Status for the dropdown to select correctly.
        /// </summary>
        public static Dictionary<string, string> GetStatusShow()
        {
            Dictionary<string, string> statusDic = new Dictionary<string, string>();
            statusDic.Add(false+"", "锁定");
            statusDic.Add(true+"", "正常");
            return statusDic;
        }
        /// <summary>
        /// Builds the template dropdown entries. It is called once for each of the three template
        /// items every time GetFormValidator runs.
        /// </summary>
        public static Dictionary<string, string> GetSmsTemplate()
        {
            Dictionary<string, string> logTypeDic = new Dictionary<string, string>();
            // The "-" entry comes first, ahead of the template codes.
            logTypeDic.Add("-", "暂无模板");
            // Only templates with status 审核通过 are loaded, ordered by ID. Dictionary.Add throws
            // ArgumentException on a duplicate key, so two approved templates sharing a
            // TemplateCode, or a code equal to "-", make this method throw.
            var list = SmsTemplateManager.GetAllList(0, li => li.status == TemplateStatus.审核通过, m => m.ID);
            if (list != null)
            {
                foreach (var item in list)
                {
                    logTypeDic.Add(item.TemplateCode, item.TemplateName);
                }
            }
            return logTypeDic;
        }

        /// <summary>
        /// 清楚缓存
        /// </summary>
        public static void RemoveCache()
        {
            // Removes every cache key starting with "SmsParamConfig_", including the entry used by
            // GetModelByCache.
            CacheHelper.RemoveStart(Command + "_");
            //清除内存中的配置数据
            SmsHelper.InitConfig();
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static ResultModel Update(SmsParamConfig model)
        {
            ResultModel result = new ResultModel(Command);
            if (model == null)
            {
                // A null model fails at once with code 10000.
                result.Set(false, 10000L, "获取信息失败！");
            }
            else
            {
                // The validator's result replaces the one created above. A failed check is
                // returned as is, and nothing is saved.
                result = GetFormValidator("1").Check(model);//检查参数类型和必须项
                if (result.success)
                {
                    result.Set(Command);
                    // Picks the stored row with the lowest positive ID. If none exists, this call
                    // inserts one.
                    var dbModel = GetModelbyId();
                    if (dbModel == null)
                    {
                        // On insert, the Add and Last time and IP get the same values.
                        model.AddTime = TimeHelper.Now;
                        model.AddIp = IPUrlHelper.GetIP();
                        model.LastTime = model.AddTime;
                        model.LastIp = model.AddIp;
                        // Insert returns the new ID, and only a value above zero counts as
                        // success.
                        model.ID = SmsParamConfigServices.Insert(model);
                        if (model.ID > 0)
                        {
                            //清楚缓存
                            RemoveCache();
                            // Insert and update both report 10002 on success and 10003 on failure.
                            // The code alone does not show which of the two happened.
                            result.Set(true, 10002L, "操作成功！", model);
                        }
                        else
                        {
                            result.Set(false, 10003L, "操作失败！");
                        }
                    }
                    else
                    {
                        // The row that gets saved is dbModel. The posted model contributes only
                        // what SetChangeValue copies using the form item list.
                        UI.SetChangeValue(dbModel, model, GetFormValidator("1").GetFormValidatorItemArray());
                        dbModel.LastTime = TimeHelper.Now;
                        dbModel.LastIp = IPUrlHelper.GetIP();
                        // The cache is cleared only when the database update reports success.
                        if (SmsParamConfigServices.Update(dbModel))
                        {
                            //清楚缓存
                            RemoveCache();
                            result.Set(true, 10002L, "操作成功！", dbModel);
                        }
                        else
                        {
                            result.Set(false, 10003L, "操作失败！");
                        }
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// 根据ID查询
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static SmsParamConfig GetModelbyId(long ID)
        {
            return SmsParamConfigServices.GetModelbyId(ID);
        }

        /// <summary>
        /// 查询唯一的记录
        /// </summary>
        /// <returns></returns>
        public static SmsParamConfig GetModelbyId()
        {
            // Calls this class's count/where/order overload with isDesc left false. It takes one
            // row ordered by ID, which is the lowest ID above zero, and returns null when the list
            // is null or empty.
            var list= GetAllList(1, li=>li.ID>0, m => m.ID);
            if (list != null && list.Count>0)
            {
                return list[0];
            }
            return null;
        }

        /// <summary>
        /// 先查看缓存，没有查询数据库
        /// </summary>
        /// <returns></returns>
        public static SmsParamConfig GetModelByCache()
        {
            // Looks up "SmsParamConfig_Cache_" before touching the database.
            SmsParamConfig model = (SmsParamConfig)CacheHelper.Get(Command + "_Cache_");
            if (model == null)
            {
                model = GetModelbyId();
                if (model != null)
                {
                    // Only a row read from the database is cached.
                    CacheHelper.Set(Command + "_Cache_", model);
                }
                else
                {
                    // With no stored row, a blank config is returned: empty strings, zero limits
                    // and Status true. It is not cached, so the next call queries the database
                    // again.
                    model = new SmsParamConfig();
                }
                
            }
            // Returned as obtained from the cache or database, without any Clone step.
            return model;
        }

        /// <summary>
        /// 获取List列表
        /// </summary>
        /// <param name="pageSize">页尺寸</param>
        /// <param name="pageIndex">页码，0开始</param>
        /// <param name="doCount">总数量</param>
        /// <param name="linqOrder">排序字段</param>
        /// <param name="isDesc">是否降序排序</param>
        /// <param name="linqWhere">查询条件</param>
        /// <returns></returns>
        public static IList<SmsParamConfig> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<Func<SmsParamConfig, object>> linqOrder = null, bool isDesc = false, Expression<Func<SmsParamConfig, bool>> linqWhere = null)
        {
            // Passes straight through. pageIndex starts at 0, and the service fills doCount.
            return SmsParamConfigServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }

        /// <summary>
        /// 获取List列表
        /// </summary>
        /// <param name="pageSize">页尺寸</param>
        /// <param name="pageIndex">页码，0开始</param>
        /// <param name="doCount">总数量</param>
        /// <param name="linqOrder">排序字段已经排序规则</param>
        /// <param name="linqWhere">查询条件</param>
        /// <returns></returns>
        public static IList<SmsParamConfig> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<SmsParamConfig, object>>, bool> linqOrder, Expression<Func<SmsParamConfig, bool>> linqWhere = null)
        {
            return SmsParamConfigServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }

        /// <summary>
        /// 获取List列表，默认按时间排序
        /// </summary>
        /// <param name="count">Take的数量</param>
        /// <param name="linqOrder">排序字段</param>
        /// <param name="isDesc">是否降序排序</param>
        /// <param name="linqWhere">查询条件</param>
        /// <returns></returns>
        public static IList<SmsParamConfig> GetAllList(int count = 0, Expression<Func<SmsParamConfig, bool>> linqWhere = null, Expression<Func<SmsParamConfig, object>> linqOrder = null, bool isDesc = false)
        {
            // With all defaults, the arguments reach the service as count 0, no filter and no
            // ordering.
            return SmsParamConfigServices.GetAllList(count, linqWhere, linqOrder, isDesc);
        }

        //根据顺序获取显示的分页
        /// <param name="count">Take的数量</param>
        /// <param name="linqWhere">查询条件</param> 
        /// <param name="linqOrder">查询条件</param> 
        /// <returns></returns>
        public static IList<SmsParamConfig> GetAllList(int count, Expression<Func<SmsParamConfig, bool>> linqWhere, Dictionary<Expression<Func<SmsParamConfig, object>>, bool> linqOrder)
        {
            return SmsParamConfigServices.GetAllList(count, linqWhere, linqOrder);
        }

        /// <summary>
        /// 获取List列表数量
        /// </summary>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static Int64 GetCount(Expression<Func<SmsParamConfig, bool>> linqWhere = null)
        {
            // Passes the filter straight through; a null filter is forwarded unchanged.
            return SmsParamConfigServices.GetCount(linqWhere);
        }

    }
}
