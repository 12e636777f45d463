/*
 * Keeps one translation settings row: an on/off flag, the chosen translation mode and a QPS limit,
 * plus add and edit times and IPs. TranslateConfigManager treats the lowest-ID row as the only
 * configuration. GetConfigByCache reads that row through the "TranslateConfig_Cache_" key. Update
 * inserts the row when none exists, or copies the validated form fields onto it, then RemoveCache
 * clears the cached entries and calls TranslateHelper.ReSet. GetModeList builds a name map by
 * creating one instance of each concrete ITranslateHelper type that AssemblyHelper finds.
 * TranslateParamConfig holds per-mode AppId and Secret values and has no manager code here.
 */
using System;
using System.Collections.Generic;

namespace Lanravia
{
    #region Model


    /// <summary>
    /// Serializable because GetConfigByCache stores instances through CacheHelper and hands them
    /// out via Clone&lt;TranslateConfig&gt;.
    /// </summary>
    [Serializable]
    public class TranslateConfig : IModels
    {
        /// <summary>
        /// ID
        /// </summary>
        public long ID { get; set; }
        /// <summary>
        /// 启用状态
        /// </summary>
        public bool Status { get; set; } = false;
        /// <summary>
        /// 模式
        /// </summary>
        public string Mode { get; set; } = string.Empty;
        /// <summary>
        /// 翻译QPS
        /// </summary>
        public int QPS { get; set; } = 1;
        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime AddTime { get; set; } = TimeHelper.Now;
        /// <summary>
        /// 添加IP
        /// </summary>
        public string AddIp { get; set; } = string.Empty;
        /// <summary>
        /// 最近修改时间
        /// </summary>
        public DateTime LastTime { get; set; } = TimeHelper.Now;
        /// <summary>
        /// 最近修改IP
        /// </summary>
        public string LastIp { get; set; } = string.Empty;
    }

    #endregion

    #region 配置设置

    /// <summary>
    /// 配置设置
    /// </summary>
    public class TranslateConfigManager
    {
        /// <summary>
        /// Prefix for the config cache key "TranslateConfig_Cache_" and for the prefix that
        /// RemoveCache clears.
        /// </summary>
        static string Command = "TranslateConfig";
        /// <summary>
        ///获取模式列表
        /// </summary>
        public static Dictionary<string, string> GetModeList()
        {
            // This key does not begin with the "TranslateConfig_" prefix that RemoveCache passes
            // to RemoveStart.
            Dictionary<string, string> dic = (Dictionary<string, string>)CacheHelper.Get("TranslateConfigManager_");
            if (dic == null)
            {
                dic = new Dictionary<string, string>();
                IList<Type> types = AssemblyHelper.GetItemClassTypes(typeof(TranslateHelper.ITranslateHelper));
                if (types != null)
                {
                    foreach (Type tempType in types)
                    {
                        // Abstract and generic types are skipped because Activator.CreateInstance
                        // cannot build them. Every remaining type needs a public parameterless
                        // constructor, or CreateInstance throws.
                        if (tempType.IsAbstract || tempType.IsGenericType)
                        {
                            continue;
                        }
                        TranslateHelper.ITranslateHelper searchHelper = (TranslateHelper.ITranslateHelper)Activator.CreateInstance(tempType);
                        // Each helper's GetValueName() result is merged into dic through
                        // Lanravia_AddOrCover.
                        dic.Lanravia_AddOrCover(searchHelper.GetValueName());
                    }
                }
                // dic was created above and is never null here, so the map is cached even when no
                // helper types were found.
                if (dic != null)
                {
                    CacheHelper.Set("TranslateConfigManager_", dic);
                }
                return dic;
            }
            else
            {
                return dic;
            }
        }
        /// <summary>
        /// 获取配置
        /// </summary>
        /// <returns></returns>
        public static TranslateConfig GetConfigByCache()
        {
            TranslateConfig model = (TranslateConfig)CacheHelper.Get(Command + "_Cache_");
            // On a cache miss, loads the lowest-ID row, and caches it only if one exists.
            if (model == null)
            {
                model = TranslateConfigManager.GetModelbyAsc();
                if (model != null)
                {
                    CacheHelper.Set(Command + "_Cache_", model);
                }
            }
            if (model == null)
            {
                // With no stored row, callers get an unsaved config with ID 0, disabled, and QPS
                // 1.
                model = new TranslateConfig()
                {
                    Status = false,
                    QPS = 1,
                };
            }
            return model.Clone<TranslateConfig>();
        }
        /// <summary>
        /// 数据验证重载方法名为{方法名}FormValidator   参数为{方法名}
        /// 字符串类型统一使用 CanNull=false, AllowEmpty=false 字符串必填验证,不可为null,CanNull不接受空字符串，AllowEmpty接受空字符串
        /// </summary>
        /// <returns></returns>
        public static UIContextBase.FormValidator GetFormValidator(string groupName)
        {
            // Group "1" of this validator drives both the check in Update and the list of fields
            // SetChangeValue copies.
            return UIContextBase.SimpleFormValidator("上传设置", "TranslateConfigManager_GetUploadUpdate").SetGroup(groupName)
                .AddFormValidatorItem(op =>
                {
                    // Mode choices come from GetModeDictionary, meaning
                    // TranslateHelper.GetModeList, not this class's GetModeList.
                    op.Creat("翻译工具", "Mode", Enum.DoNetControl.ChosenSelect).SetDefaultValue(null).SetParam(GetModeDictionary()).SetOnShow("请选择翻译工具", "请选择翻译工具", "请选择翻译工具").SetInputValidator(new InputValidator(Enum.FormValidType.Size, "1", (int.MaxValue).ToString(), "请选择翻译工具"));
                })
                .AddFormValidatorItem(op =>
                {
                    // QPS must be a number from 1 to 100; for example, 0 or 101 fails.
                    op.Creat("QPS", "QPS", Enum.DoNetControl.IntBox).SetDefaultValue(null).SetOnShow("请输入QPS", "请输入QPS", "请输入QPS").SetInputValidator(new InputValidator(Enum.FormValidType.Number, "1", "100", "QPS请输入[1,100]区间的数字"));
                })
                .AddFormValidatorItem(op =>
                {
                    // Status has a switch but no input validator, so any value passes the check.
                    op.Creat("状态", "Status", Enum.DoNetControl.Switch).SetDefaultValue(null).SetOnShow("开启|关闭", "请选择是否开启翻译功能", "");
                });
        }
        /// <summary>
        /// 获取字典
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetModeDictionary()
        {
            return TranslateHelper.GetModeList();
        }
        /// <summary>
        /// 修改或添加数据
        /// </summary>
        /// <returns></returns>
        public static ResultModel Update(TranslateConfig model)
        {
            ResultModel result = new ResultModel(Command);
            if (model == null)
            {
                result.Set(false, (int)Enum.ErrorType.HandleError, "获取信息失败！");
                return result;
            }
            result = GetFormValidator("1").Check(model, false);
            if (!result.success)
            {
                return result;
            }
            result.Set(Command);
            // The lowest-ID row is the target whatever model.ID holds, so a second config row is
            // never inserted while one exists.
            TranslateConfig oldModel = GetModelbyAsc();
            if (oldModel == null)
            {
                model.AddTime = TimeHelper.Now;
                model.AddIp = IPUrlHelper.GetIP();
                // On first insert, the last-edit time and IP copy the add values, so both pairs
                // start equal.
                model.LastTime = model.AddTime;
                model.LastIp = model.AddIp;
                model.ID = DAL.TranslateConfigServices.Insert(model);
                if (model.ID > 0)
                {
                    RemoveCache();
                    result.Set(true, (int)Enum.ErrorType.IsSuccess, "操作成功！", model);
                    return result;
                }
                else
                {
                    result.Set(false, (int)Enum.ErrorType.SystemError, "操作失败！");
                    return result;
                }
            }
            else
            {
                // Only Mode, QPS and Status are copied onto the stored row; ID and the audit
                // fields from the client are ignored.
                UI.SetChangeValue(oldModel, model, GetFormValidator("1").GetFormValidatorItemArray());
                oldModel.LastTime = TimeHelper.Now;
                oldModel.LastIp = IPUrlHelper.GetIP();
                if (DAL.TranslateConfigServices.Update(oldModel))
                {
                    RemoveCache();
                    result.Set(true, 2001, "操作成功！", oldModel);
                }
                else
                {
                    result.Set(false, 2002, "操作失败！");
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
            // Removes the exact config key, then every key with the "TranslateConfig_" prefix,
            // then calls TranslateHelper.ReSet.
            CacheHelper.Remove(Command + "_Cache_");
            CacheHelper.RemoveStart(Command + "_");
            TranslateHelper.ReSet();
        }
        /// <summary>
        /// 根据Id获取实体
        /// </summary>
        /// <returns></returns>
        public static TranslateConfig GetModelbyId(long ID)
        {
            return DAL.TranslateConfigServices.GetModelbyId(ID);
        }
        /// <summary>
        /// 获取最小ID的数据
        /// </summary>
        /// <returns></returns>
        public static TranslateConfig GetModelbyAsc()
        {
            // At most one row with ID > 0, ordered by ascending ID, meaning the lowest-ID row.
            IList<TranslateConfig> list
                = MySystemData.MySystemDataServiceBase<TranslateConfig>.GetAllList(1, m => m.ID > 0, model => model.ID, false);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

    }
    #endregion

    #region 语言设置

    /// <summary>
    /// 语言设置
    /// </summary>
    [Serializable]
    public class TranslateParamConfig : IModels
    {
        /// <summary>
        /// ID
        /// </summary>
        public long ID { get; set; } = 0;
        /// <summary>
        /// 模式
        /// </summary>
        public string Mode { get; set; } = string.Empty;
        /// <summary>
        /// 模式AppId
        /// </summary>
        public string AppId { get; set; } = string.Empty;
        /// <summary>
        /// 模式Secret
        /// </summary>
        public string Secret { get; set; } = string.Empty;
        /// <summary>
        /// 请注册和认证对应的翻译服务商的翻译接口
        /// </summary>
        public string Comment { get; set; } = string.Empty;
        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime AddTime { get; set; } = TimeHelper.Now;
        /// <summary>
        /// 添加IP
        /// </summary>
        public string AddIp { get; set; } = string.Empty;
        /// <summary>
        /// 最近修改时间
        /// </summary>
        public DateTime LastTime { get; set; } = TimeHelper.Now;
        /// <summary>
        /// 最近修改IP
        /// </summary>
        public string LastIp { get; set; } = string.Empty;
    }

    #endregion
}
