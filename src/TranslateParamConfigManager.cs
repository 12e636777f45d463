/*
 * Manages the stored translation-tool settings, one record per Mode, each holding an AppId, a
 * Secret and a comment. GetFormValidator describes and checks the edit form. Update validates
 * input, then either inserts a record when no row has that Mode or copies the form fields onto the
 * existing row; after a successful write it clears the cached copies and calls
 * TranslateHelper.ReSet. Reads go to the data layer through the GetAllList and GetCount wrappers,
 * or through GetModelByCache, which caches one object per Mode under a key built from Command.
 */
using Lanravia.DAL;
using Lanravia.Enum;
using Lanravia.MySystemData;
using System;
using System.Collections.Generic;
using System.Web;

namespace Lanravia
{
    /// <summary>
    /// 表TranslateParamConfig的管理器
    /// </summary>
    public class TranslateParamConfigManager
    {
        /// <summary>
        /// Prefix for cache keys, e.g. mode "X" is cached under "TranslateParamConfig_Cache_X";
        /// also the tag given to the ResultModel in Update.
        /// </summary>
        private static string Command = "TranslateParamConfig";
        /// <summary>
        /// 表单验证
        /// </summary>
        /// <returns></returns>
        public static UIContextBase.FormValidator GetFormValidator(string groupName)
        {
            // Update calls this with group "1" both to check input and to list the fields it
            // copies onto an existing row, so adding or removing an item here also changes what
            // Update copies.
            return UIContextBase.SimpleFormValidator("基本信息", "TranslateParamConfigGetFormValidator")
                .SetGroup(groupName)
                .AddFormValidatorItem(op =>
                {
                    // Mode options come from TranslateHelper via GetModeDictionary; this item
                    // pairs a null default with a lower bound of 1.
                    op.Creat("使用工具", "Mode", DoNetControl.ChosenSelect).SetDefaultValue(null).SetParam(GetModeDictionary())
                    .SetOnShow("请选择使用工具", "请选择使用工具", "请选择使用工具")
                    .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择使用工具", true, true, "", "", ""));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("AppId", "AppId", DoNetControl.TextBox).SetDefaultValue("")
                    .SetOnShow("请输入AppId", "请输入AppId", "请输入AppId")
                    .SetInputValidator(new InputValidator(FormValidType.Size, "1", "100", "AppId请输入1-100字符", true, true, "", "", ""));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("Secret", "Secret", DoNetControl.TextBox).SetDefaultValue("")
                    .SetOnShow("请输入Secret", "请输入Secret", "请输入Secret")
                    .SetInputValidator(new InputValidator(FormValidType.Size, "1", "100", "Secret请输入1-100字符", true, true, "", "", ""));
                })
                .AddFormValidatorItem(op =>
                {
                    // Comment is the only item with a lower bound of 0, so it may be left empty;
                    // the other three items start at 1.
                    op.Creat("备注", "Comment", DoNetControl.TextAreaEval).SetDefaultValue("")
                    .SetOnShow("请输入备注", "请输入备注", "")
                    .SetInputValidator(new InputValidator(FormValidType.Size, "0", "1000", "备注请输入1000字符以内", true, true, "", "", ""));
                })
                ;
        }

        public static Dictionary<string, string> GetModeDictionary()
        {
            return TranslateHelper.GetModeList();
        }

        /// <summary>
        /// The exact key removed first also starts with the prefix given to RemoveStart, so the
        /// second call clears every Command-prefixed entry, including those for other modes;
        /// TranslateHelper.ReSet runs only after the entries are gone.
        /// </summary>
        public static void RemoveCache(string mode)
        {
            CacheHelper.Remove(Command + "_Cache_" + mode);
            CacheHelper.RemoveStart(Command + "_");
            TranslateHelper.ReSet();
        }

        /// <summary>
        /// Upsert keyed by Mode: a null model gives HandleError, failed validation returns the
        /// validator's result as is, and a failed write gives SystemError with null data; on
        /// success the data is the saved record, and the cache is cleared only in that case.
        /// </summary>
        public static ResultModel Update(TranslateParamConfig model)
        { 
            var back = new ResultModel(Command);
            if (model == null)
            {
                back.Set(false, (int)ErrorType.HandleError, "获取信息失败！", null);
            }
            else
            {
                // Check replaces the ResultModel created above, so Set(Command) is applied to the
                // checked result before it is reused.
                back = GetFormValidator("1").Check(model, false);
                if (back.success)
                {
                    back.Set(Command);
                    var temp = GetModelbyMode(model.Mode);
                    if (temp == null)
                    {
                        // A new row gets matching add and last stamps from the same time and IP.
                        model.AddTime = model.LastTime = TimeHelper.Now;
                        model.AddIp = model.LastIp = IPUrlHelper.GetIP();
                        // The value Insert returns becomes the ID; 0 or below counts as failure
                        // and leaves the cache untouched.
                        model.ID = TranslateParamConfigServices.Insert(model);
                        if (model.ID > 0)
                        {
                            RemoveCache(model.Mode);
                            back.Set(true, (int)ErrorType.IsSuccess, "操作成功！", model);
                        }
                        else
                        {
                            back.Set(false, (int)ErrorType.SystemError, "操作失败！", null);
                        }
                    }
                    else
                    {
                        // Only the fields named by the validator's items are copied from model
                        // onto temp, and temp is what gets saved, so this method never sets temp's
                        // ID, AddTime or AddIp.
                        UI.SetChangeValue(temp, model, GetFormValidator("1").GetFormValidatorItemArray());
                        temp.LastTime = TimeHelper.Now;
                        temp.LastIp = IPUrlHelper.GetIP();
                        if (TranslateParamConfigServices.Update(temp))
                        {
                            RemoveCache(temp.Mode);
                            back.Set(true, (int)ErrorType.IsSuccess, "操作成功！", temp);
                        }
                        else
                        {
                            back.Set(false, (int)ErrorType.SystemError, "操作失败！", null);
                        }
                    }
                }
            }
            return back;
        }

        public static TranslateParamConfig GetModelbyId(long ID)
        {
            return TranslateParamConfigServices.GetModelbyId(ID);
        }

        /// <summary>
        /// Takes at most one row matching the mode, ordered by ascending ID, so if duplicates exist
        /// the lowest ID wins; returns null when none match.
        /// </summary>
        public static TranslateParamConfig GetModelbyMode(string mode)
        {
            var list =  GetAllList(1, li => li.Mode == mode, m => m.ID);
            if (list != null && list.Count > 0) { return list[0]; }
            return null;
        }

        /// <summary>
        /// A missing mode yields a new default TranslateParamConfig instead of null, and that
        /// default object is what gets cached under the mode's key.
        /// </summary>
        public static TranslateParamConfig GetModelByCache(string mode)
        {
            return CacheHelper.GetOrSet(Command + "_Cache_" + mode, () => {
                var model = GetModelbyMode(mode);
                if (model == null)
                {
                    model = new TranslateParamConfig();
                }
                return model;
            });
        }

        /// <summary>
        /// Thin wrappers over MySystemDataServiceBase: the paged forms return one page and report a
        /// count through doCount, and the Dictionary forms take several order expressions, each
        /// mapped to its own bool flag.
        /// </summary>
        public static IList<TranslateParamConfig> GetAllList(int pageSize, int pageIndex, out long doCount, System.Linq.Expressions.Expression<Func<TranslateParamConfig, object>> linqOrder = null, bool isDesc = false,
           System.Linq.Expressions.Expression<Func<TranslateParamConfig, bool>> linqWhere = null)
        {
            return MySystemDataServiceBase<TranslateParamConfig>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }

        public static IList<TranslateParamConfig> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<System.Linq.Expressions.Expression<Func<TranslateParamConfig, object>>, bool> linqOrder,
            System.Linq.Expressions.Expression<Func<TranslateParamConfig, bool>> linqWhere = null)
        {
            return MySystemDataServiceBase<TranslateParamConfig>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }

        /// <summary>
        /// GetModelbyMode calls this overload with count 1; since isDesc defaults to false, its
        /// ordering is ascending.
        /// </summary>
        public static IList<TranslateParamConfig> GetAllList(int count = default(int),
            System.Linq.Expressions.Expression<Func<TranslateParamConfig, bool>> linqWhere = null,
            System.Linq.Expressions.Expression<Func<TranslateParamConfig, object>> linqOrder = null,
            bool isDesc = false)
        {
            return MySystemDataServiceBase<TranslateParamConfig>.GetAllList(count, linqWhere, linqOrder, isDesc);
        }

        public static IList<TranslateParamConfig> GetAllList(int count, System.Linq.Expressions.Expression<Func<TranslateParamConfig, bool>> linqWhere, Dictionary<System.Linq.Expressions.Expression<Func<TranslateParamConfig, object>>, bool> linqOrder)
        {
            return MySystemDataServiceBase<TranslateParamConfig>.GetAllList(count, linqWhere, linqOrder);
        }

        public static long GetCount(System.Linq.Expressions.Expression<Func<TranslateParamConfig, bool>> linqWhere = null)
        {
            return MySystemDataServiceBase<TranslateParamConfig>.GetCount(linqWhere);
        }
    }
}
