/*
 * Stores the search settings as one configuration row: whether new search terms are recorded,
 * their default status, and the minimum count for the hot list. SearchConfigManager serves the row
 * through a cache, validates form input against its three editable fields, and inserts or updates
 * the row. Every successful write clears the cache. GetModelbyAsc finds the row that is read and
 * edited, and a missing row is replaced by default values when read through the cache.
 */
using System;

namespace Lanravia
{
    /// <summary>
    /// 搜索引擎信息配置
    /// </summary>
    [Serializable]
    public class SearchConfig : IModels
    {
        /// <summary>
        /// ID
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// 是否记录搜索词
        /// </summary>
        public bool IsRecord { get; set; } = true;

        /// <summary>
        /// 搜索词默认状态
        /// </summary>
        public bool DefaultStatus { get; set; } = true;

        /// <summary>
        /// 搜索词最低搜索次数，只有搜索次数大于搜索才允许在热词中显示
        /// </summary>
        public int MinCount { get; set; }

        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime AddTime { get; set; } = Lanravia.TimeHelper.Now;

        /// <summary>
        /// 添加IP
        /// </summary>
        public string AddIp { get; set; } = string.Empty;


        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime LastTime { get; set; } = Lanravia.TimeHelper.Now;

        /// <summary>
        /// 更新IP
        /// </summary>
        public string LastIp { get; set; } = string.Empty;
    }


    /// <summary>
    /// 搜索引擎信息配置操作类
    /// </summary>
    public class SearchConfigManager
    {
        /// <summary>
        /// Also the prefix of the cache key, so RemoveCache's prefix "SearchConfig_" covers the key
        /// "SearchConfig_Cache_".
        /// </summary>
        private static string Command = "SearchConfig";

        #region   获取单个对象缓存  public static SearchConfig GetConfigByCache()
        /// <summary>
        /// 获取单个对象缓存
        /// </summary>
        /// <returns></returns>
        public static SearchConfig GetConfigByCache()
        {
            // When no row exists yet, a default SearchConfig is cached in its place. IsRecord and
            // DefaultStatus are then true and MinCount is 0 until a row is saved.
            return CacheHelper.GetOrSet(Command + "_Cache_", () =>
            {
                var model = GetModelbyAsc();
                return (model ?? new SearchConfig()).Clone<SearchConfig>();
            });
        }
        #endregion
        #region   表单验证器    public static UIContextBase.FormValidator GetFormValidator(string groupName)
        /// <summary>
        /// Describes the three editable fields. Update uses the same item list both to validate
        /// input and to decide which values are written back.
        /// </summary>
        public static UIContextBase.FormValidator GetFormValidator(string groupName)
        {
            var fv = UIContextBase.SimpleFormValidator("搜索配置", "SearchConfigManager_GetUploadUpdate");

            fv.SetGroup(groupName);

            fv.AddFormValidatorItem(op =>
            {
                op.Creat("是否记录", "IsRecord", Enum.DoNetControl.Switch)
                 .SetDefaultValue(null)
                 .SetOnShow("正常|关闭", "请选择是否记录新增搜索词", "");
            });

            fv.AddFormValidatorItem(op =>
            {
                op.Creat("默认状态", "DefaultStatus", Enum.DoNetControl.Switch)
                 .SetDefaultValue(null)
                 .SetOnShow("正常|锁定", "请选择新增搜索词的默认状态", "");
            });

            fv.AddFormValidatorItem(op =>
            {
                op.Creat("最低次数", "MinCount", Enum.DoNetControl.IntBox)
                 .SetDefaultValue("")
                 .SetOnShow("请输入搜索词可在搜索词候选列表的最低搜索次数，0为不限制", "请输入搜索词可在搜索词候选列表的最低搜索次数，0为不限制", "请输入搜索词可在搜索词候选列表的最低搜索次数，0为不限制")
                 .SetInputValidator(new InputValidator(Enum.FormValidType.Number, "0", int.MaxValue + "", "请输入搜索词可在搜索词候选列表的最低搜索次数"));//通用模型的字段限制验证
            });
            return fv;
        }

        /// <summary>
        /// 获取表单验证（分组"1"）
        /// </summary>
        public static UIContextBase.FormValidator GetFormValidator()
        {
            return GetFormValidator("1");
        }
        #endregion

        #region   添加修改   public static ResultModel Update(SearchConfig model)
        public static ResultModel Update(SearchConfig model)
        {
            ResultModel rm = new ResultModel(Command, 0, false);

            if (model == null)
            {
                rm.Set(false, (int)Enum.ErrorType.HandleError, "获取信息失败！");
            }
            else
            {
                #region   验证类
                //验证输入
                rm = GetFormValidator("1").Check(model);
                // On failure, the validator's own ResultModel is returned unchanged.
                if (!rm.success)
                {
                    return rm;//验证失败
                }
                #endregion

                #region   添加修改
                // Resets the command, since the validator's result may carry a different one.
                rm.Set(Command);
                var ol = GetModelbyAsc();//查询是否已有配置
                // No stored row yet, so this is the first save. Add and Last stamps are set to the
                // same time and IP.
                if (ol == null)
                {
                    model.AddTime = Lanravia.TimeHelper.Now;
                    model.AddIp = IPUrlHelper.GetIP(); ;
                    model.LastTime = model.AddTime;
                    model.LastIp = model.AddIp;

                    model.ID = DAL.SearchConfigServices.Insert(model);
                    // Insert returns the new ID, so 0 or less means the insert failed.
                    if (model.ID > 0)
                    {
                        #region   删除缓存   RemoveCache();
                        RemoveCache();
                        #endregion
                        rm.Set(true, (int)Enum.ErrorType.IsSuccess, "操作成功！", model);
                    }
                    else
                    {
                        rm.Set(false, (int)Enum.ErrorType.SystemError, "操作失败！");
                    }
                }
                else
                {
                    // Edits go onto the stored row, ol, not onto model. The stored ID and Add
                    // stamps are kept, and only the validator's fields are taken from the input.
                    Lanravia.UI.SetChangeValue(ol, model, GetFormValidator("1").GetFormValidatorItemArray());

                    ol.LastTime = Lanravia.TimeHelper.Now;
                    ol.LastIp = IPUrlHelper.GetIP(); ;

                    if (DAL.SearchConfigServices.Update(ol))
                    {
                        #region   删除缓存   RemoveCache();
                        RemoveCache();
                        #endregion
                        // Updates report 2001 or 2002, while the insert branch uses the ErrorType
                        // codes.
                        rm.Set(true, 2001, "操作成功！", ol);
                    }
                    else
                    {
                        rm.Set(false, 2002, "操作失败！");
                    }
                }
                #endregion

            }
            return rm;


        }
        #endregion

        #region   缓存处理   private static void RemoveCache()
        /// <summary>
        /// 缓存处理
        /// </summary>
        private static void RemoveCache()
        {
            // Clears every cache entry whose key starts with the prefix, which includes the one
            // GetConfigByCache fills.
            CacheHelper.RemoveStart(Command + "_");
        }
        #endregion

        #region   查询单个  public static SearchConfig GetModelbyId(long ID)
        public static SearchConfig GetModelbyId(long ID)
        {
            return DAL.SearchConfigServices.GetModelbyId(ID);
        }
        #endregion
        #region   查询单个  public static SearchConfig GetModelbyAsc()
        public static SearchConfig GetModelbyAsc()
        {
            // The first element of the list fetched with ID as the key selector is treated as the
            // single configuration row. Null is returned when the list is null or empty.
            var list = MySystemData.MySystemDataServiceBase<SearchConfig>.GetAllList(1, null, m => m.ID, false);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }
        #endregion
    }
}
