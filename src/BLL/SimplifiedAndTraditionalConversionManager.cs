/*
 * Manages a per-language table of text substitutions (from a default phrase to a hand-written
 * result, for Simplified or Traditional Chinese) and applies it to strings. GetGrid and
 * GetFormValidator describe the admin list and edit form. Insert, Update and the delete methods
 * keep one row per pair of default text and language, and each successful write calls RemoveCache.
 * At runtime, ConvertAppend reads a cached per-language dictionary from GetDictionary and replaces
 * every key found in the input with its value. The Command string is shared by grid names,
 * permission menu names, URLs and cache keys, so a write clears exactly the dictionaries that
 * GetDictionary builds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Lanravia.DAL;
using Lanravia.Models;
using Lanravia.MySystemData;
using Lanravia.Enum;

namespace Lanravia.BLL
{
    public class SimplifiedAndTraditionalConversionManager
    {
        /// <summary>
        /// Shared prefix for several things: the grid name ("...List"), the permission menus
        /// checked in GetGrid ("...Edit", "...Add", "...Delete"), the button URLs, and cache keys
        /// such as Command + "_lang_Zh_Cn". RemoveCache clears by Command + "_", so changing this
        /// value changes every one of them.
        /// </summary>
        static string Command = "SimplifiedAndTraditionalConversion";


        #region 输入验证
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <returns></returns>
        public static UIContextBase.FlexiGrid GetGrid()
        {
            // Built once and captured by the language column's lambda below and by the language
            // search box, so both show the same names. The enum's ToString() is used as the lookup
            // key.
            Dictionary<string, string> langlist = GetWebDefaultLange();            

            UIContextBase.FlexiGrid fg = UIContextBase.SimpleGrid(Command + "List")
                .SetUsePager(true)
                .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<SimplifiedAndTraditionalConversion>(m => (object)m.ID), false, "left", 50))
                .AddGridColumn(new GridColumn("自动翻译后文字", "DefaultValue", GridServiceFun.Creat<SimplifiedAndTraditionalConversion>(m => EncodingHelper.HtmlEncode(m.DefaultValue)), false, "left", 120))
                .AddGridColumn(new GridColumn("显示语言", "TranslateLanguage", GridServiceFun.Creat<SimplifiedAndTraditionalConversion>(m => langlist.GetStringValue(m.TranslateLanguage.ToString(), m.TranslateLanguage.ToString())), false, "center", 80))
                .AddGridColumn(new GridColumn("手动翻译结果", "TranslateValue", GridServiceFun.Creat<SimplifiedAndTraditionalConversion>(m => EncodingHelper.HtmlEncode(m.TranslateValue)), false, "left", 120))
                .AddGridColumn(new GridColumn("添加时间", "AddTime", GridServiceFun.Creat<SimplifiedAndTraditionalConversion>(m => TimeHelper.FormatTime(m.AddTime)), false, "left", 120))
                .AddGridColumn(new GridColumn("添加IP", "AddIP", GridServiceFun.Creat<SimplifiedAndTraditionalConversion>(m => m.AddIP), false, "left", 100))
                .AddGridColumn(new GridColumn("更新时间", "LastTime", GridServiceFun.Creat<SimplifiedAndTraditionalConversion>(m => TimeHelper.FormatTime(m.LastTime)), false, "left", 120))
                .AddGridColumn(new GridColumn("更新IP", "LastIP", GridServiceFun.Creat<SimplifiedAndTraditionalConversion>(m => m.LastIP), false, "left", 100));

            // Edit, Add and Delete buttons are only added for a signed-in admin whose UserModel is
            // present and who passes the matching menu check. Otherwise the grid is returned with
            // only its columns and search fields.
            AuthorizeIdentity<PermissionsAdmin> PAIDentity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (PAIDentity != null && PAIDentity.UserModel!=null)
            {
                ResultModel rm = AdminHelper.CheckMenus(PAIDentity.UserModel, Command + "Edit");
                if (rm.success)
                {
                    // The {id} placeholder in the edit URL is filled from the ID value selected by
                    // the lambda in this button definition.
                    fg.AddGridColumnButton(new GridColumnButton(GridColumnButtonType.OpenUrl, "修改", "Edit_ID", GridServiceFun.Creat<SimplifiedAndTraditionalConversion>(m => m.ID), "edit", Command + "Edit?id={id}", "", false, "center", 60));
                }
                rm = AdminHelper.CheckMenus(PAIDentity.UserModel, Command + "Add");
                if (rm.success)
                {
                    fg.AddGridButton(new GridButton(GridButtonType.OpenUrl, "Add", "添加", Command + "Add", "add", " "));
                }
                rm = AdminHelper.CheckMenus(PAIDentity.UserModel, Command + "Delete");
                if (rm.success)
                {
                    // A Multiple-type button, so the Delete action receives the selected rows.
                    // This fits DeleteList, which takes a list of IDs.
                    fg.AddGridButton(new GridButton("ApiManager", GridButtonType.Multiple, "Delete", "删除", Command + "Delete", "delete", " "));
                }
            }

            // The language filter offers the same two entries as GetWebDefaultLange. "Key" is a
            // free-text search field with a length limit of 100.
            fg.AddGridSearch(new GridSearch(DoNetControl.ChosenSelect, false, "TranslateLanguage", "目标语言", "", 0, langlist))
                .AddGridSearch(new GridSearch(DoNetControl.TextBox, true, "Key", "信息", "", 100))
                ;

            return fg;
        }

        /// <summary>
        /// 表单验证
        /// </summary>
        /// <returns></returns>
        public static UIContextBase.FormValidator GetFormValidator(string groupName)
        {
            // This validator serves two purposes. Insert and Update use its Check to validate a
            // model, and Update uses its item array to decide which fields to copy onto the stored
            // row. A field added here therefore becomes both validated and editable. SortTime has
            // no InputValidator, so it is copied but never range-checked.
            return UIContextBase.SimpleFormValidator("基本信息", Command + "GetFormValidator")
                .SetGroup(groupName)
                .AddFormValidatorItem(op => op.Creat<SimplifiedAndTraditionalConversion>("自动翻译文字", m => m.DefaultValue, DoNetControl.TextBox)
                    .SetDefaultValue("")
                    .SetOnShow("请输入自动翻译文字,在自动翻译之后会将该文字更改为手动翻译结果", "请输入自动翻译文字,在自动翻译之后会将该文字更改为手动翻译结果", "自动翻译文字不能留空")
                    .SetInputValidator(new InputValidator(FormValidType.Size, "1", "50", "自动翻译文字请输入1-30字符以内"))
                )
                .AddFormValidatorItem(op => op.Creat<SimplifiedAndTraditionalConversion>("显示语言", m => m.TranslateLanguage, DoNetControl.ChosenSelect)
                    .SetDefaultValue("")
                    .SetParam(GetWebDefaultLange())
                    .SetOnShow("请选择显示语言", "请选择显示语言", "请选择显示语言")
                    .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue + "", "请选择显示语言"))
                )
                .AddFormValidatorItem(op => op.Creat<SimplifiedAndTraditionalConversion>("手动翻译结果", m => m.TranslateValue, DoNetControl.TextBox)
                    .SetDefaultValue("")
                    .SetOnShow("请输入手动翻译结果", "请输入手动翻译结果", "手动翻译结果不能留空")
                    .SetInputValidator(new InputValidator(FormValidType.Size, "1", "50", "手动翻译结果请输入1-50字符以内"))
                )
                .AddFormValidatorItem(op => op.Creat<SimplifiedAndTraditionalConversion>("排序时间", m => m.SortTime, DoNetControl.DateTimeBox)
                    .SetDefaultValue("")
                    .SetOnShow("请输入排序时间，如有词语包含在其他词语中，则以排序时间越晚越先替换", "请输入排序时间", "请输入排序时间")
                )
                ;
        }

        /// <summary>
        /// 表单验证（分组"1"）
        /// </summary>
        public static UIContextBase.FormValidator GetFormValidator()
        {
            // Group "1" is the same group that Insert and Update validate against.
            return GetFormValidator("1");
        }

        /// <summary>
        /// 获取WEB默认语言列表
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetWebDefaultLange()
        {
            // The keys are enum names such as "Zh_Cn", and the values are display labels. The
            // grid, the search filter and the form's select list all take their options from this
            // method.
            return new Dictionary<string, string>() { { Lanravia.Enum.Language.Zh_Cn.ToString(), "简体中文" }, { Lanravia.Enum.Language.Zh_Tw.ToString(), "繁体中文" } };
        }

        /// <summary>
        /// 更新缓存
        /// </summary>
        public static void RemoveCache()
        {
            // Removes every cached entry whose key starts with Command + "_". This includes each
            // language dictionary cached by GetDictionary, so the next ConvertAppend rebuilds it
            // from storage. LangHelper.ReSet is then called as well.
            CacheHelper.RemoveStart(Command + "_");
            LangHelper.ReSet();
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="model">信息</param>
        /// <returns></returns>
        public static ResultModel Insert(SimplifiedAndTraditionalConversion model)
        {
            ResultModel rm = new ResultModel(Command, 0);
            if (model == null)
            {
                rm.Set(false, (int)ErrorType.HandleError, "获取信息失败！");
                return rm;
            }
            // Validation replaces rm entirely. If the check fails, the validator's own result is
            // what the caller gets back.
            rm = GetFormValidator("1").Check(model);
            if (rm.success)
            {
                rm.Set(Command);
                // Duplicates are judged by the pair of DefaultValue and TranslateLanguage. The
                // same default text may exist once for Zh_Cn and once for Zh_Tw.
                SimplifiedAndTraditionalConversion nmodel = GetModelbyDefaultValue(model.DefaultValue, model.TranslateLanguage);
                if (nmodel == null)
                {
                    model.AddTime = TimeHelper.Now;
                    model.LastTime = TimeHelper.Now;
                    // The service returns the new ID, and only a positive value is treated as a
                    // successful insert.
                    model.ID = SimplifiedAndTraditionalConversionServices.Insert(model);
                    if (model.ID > 0)
                    {
                        // Cache is cleared only after a successful write, so a failed insert
                        // leaves the cached dictionaries in place.
                        RemoveCache();
                        rm.Set(true, 10002, "操作成功！", model);
                    }
                    else
                    {
                        rm.Set(false, 10003, "操作失败！");
                    }
                }
                else
                {
                    rm.Set(false, 10004, "该信息已存在！");
                }
            }
            return rm;
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="model">新信息</param>
        /// <returns></returns>
        public static ResultModel Update(SimplifiedAndTraditionalConversion model)
        {
            ResultModel rm = new ResultModel(Command, 0);
            if (model == null)
            {
                rm.Set(false, 2000, "获取信息失败！");
                return rm;
            }
            rm = GetFormValidator("1").Check(model);
            if (rm.success)
            {
                rm.Set(Command);
                // Another row with the same text and language blocks the update. The row's own
                // pair (same ID) passes, so an unchanged key can be saved again.
                SimplifiedAndTraditionalConversion nmodel = GetModelbyDefaultValue(model.DefaultValue, model.TranslateLanguage);
                if (nmodel != null && nmodel.ID != model.ID)
                {
                    rm.Set(false, 2001, "该信息已存在！");
                }
                else
                {
                    // The stored row is reloaded and only the form's fields are copied onto it.
                    // Fields outside the form, such as AddTime and AddIP, keep their stored
                    // values.
                    nmodel = GetModelbyId(model.ID);
                    if (nmodel == null)
                    {
                        rm.Set(false, 2004, "未找到该信息！");
                    }
                    else
                    {
                        UI.SetChangeValue(nmodel, model, GetFormValidator("1").GetFormValidatorItemArray(), null, true);
                        nmodel.LastTime = TimeHelper.Now;
                        if (SimplifiedAndTraditionalConversionServices.Update(nmodel))
                        {
                            RemoveCache();
                            rm.Set(true, 2002, "操作成功！", nmodel);
                        }
                        else
                        {
                            rm.Set(false, 2003, "操作失败！");
                        }
                    }
                }
            }
            return rm;
        }

        /// <summary>
        /// 根据ID删除
        /// </summary>
        /// <param name="id">信息ID</param>
        /// <returns></returns>
        public static ResultModel DeletebyId(long id)
        {
            ResultModel rm = new ResultModel(Command, 0);
            // The id is not checked here; success or failure comes entirely from the service call.
            if (SimplifiedAndTraditionalConversionServices.DeletebyId(id))
            {
                RemoveCache();
                rm.Set(true, 3002, "操作成功！");
            }
            else
            {
                rm.Set(false, 3003, "操作失败！");
            }
            return rm;
        }

        /// <summary>
        /// 根据IDlist删除
        /// </summary>
        /// <param name="idlist">信息IDlist</param>
        /// <returns></returns>
        public static ResultModel DeleteList(IList<long> idlist)
        {
            ResultModel rm = new ResultModel(Command, 0);
            // A null or empty list is rejected before any service call. In that case neither
            // storage nor the cache is touched.
            if (idlist == null || idlist.Count == 0)
            {
                rm.Set(false, 3000, "请选择要删除的信息！");
                return rm;
            }
            if (SimplifiedAndTraditionalConversionServices.DeleteList(idlist))
            {
                RemoveCache();
                // Success is reported with code 0 here, while DeletebyId uses 3002.
                rm.Set(true, 0, "操作成功！");
            }
            else
            {
                rm.Set(false, 3003, "操作失败！");
            }
            return rm;
        }

        /// <summary>
        /// 根据ID返回信息
        /// </summary>
        /// <param name="ID">ID</param>
        /// <returns></returns>
        public static SimplifiedAndTraditionalConversion GetModelbyId(long ID)
        {
            // Direct pass-through to the service. The caller handles a null result (see Update).
            return SimplifiedAndTraditionalConversionServices.GetModelbyId(ID);
        }
        /// <summary>
        /// 根据DefaultValue返回信息
        /// </summary>
        /// <param name="defaultValue">defaultValue</param>
        /// <returns></returns>
        public static SimplifiedAndTraditionalConversion GetModelbyDefaultValue(string defaultValue, Lanravia.Enum.Language translateLanguage)
        {
            // Fetches at most one row matching both text and language exactly, ordered by
            // ascending ID. If several rows match, the lowest ID is returned.
            IList<SimplifiedAndTraditionalConversion> list = SimplifiedAndTraditionalConversionManager.GetAllList(1, model => model.TranslateLanguage == translateLanguage && model.DefaultValue == defaultValue, model => model.ID, false);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

        /// <summary>
        /// 分页获取所有信息
        /// </summary>
        /// <param name="pageSize">页大小</param>
        /// <param name="pageIndex">页数（从1开始）</param>
        /// <param name="doCount">总页数（传出）</param>
        /// <param name="linqOrder">排序（输入）</param>  
        /// <param name="isDesc">是否是降序</param>  
        /// <param name="linqWhere">查询条件（输入）</param>
        /// <returns></returns>
        public static IList<SimplifiedAndTraditionalConversion> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<Func<SimplifiedAndTraditionalConversion, object>> linqOrder = null, bool isDesc = false, Expression<Func<SimplifiedAndTraditionalConversion, bool>> linqWhere = null)
        {
            // This overload and the ones below delegate unchanged to the generic data service for
            // this model type. Paging, ordering and filtering are done there.
            return MySystemDataServiceBase<SimplifiedAndTraditionalConversion>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }

        /// <summary>
        /// 分页获取所有信息
        /// </summary>
        /// <param name="pageSize">页大小</param>
        /// <param name="pageIndex">页数（从1开始）</param>
        /// <param name="doCount">总页数（传出）</param>
        /// <param name="linqOrder">排序（输入）</param>  
        /// <param name="linqWhere">查询条件（输入）</param>
        /// <returns></returns>
        public static IList<SimplifiedAndTraditionalConversion> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<SimplifiedAndTraditionalConversion, object>>, bool> linqOrder, Expression<Func<SimplifiedAndTraditionalConversion, bool>> linqWhere = null)
        {
            return MySystemDataServiceBase<SimplifiedAndTraditionalConversion>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }

        /// <summary>
        /// 获取多个维度数据
        /// </summary>
        /// <param name="count">获取数量,0全部，</param>
        /// <param name="linqWhere">查询条件（输入）</param>
        /// <param name="linqOrder">排序（输入）</param>    
        /// <param name="isDesc">是否是降序</param>    
        /// <returns></returns>
        public static IList<SimplifiedAndTraditionalConversion> GetAllList(int count = 0, Expression<Func<SimplifiedAndTraditionalConversion, bool>> linqWhere = null, Expression<Func<SimplifiedAndTraditionalConversion, object>> linqOrder = null, bool isDesc = false)
        {
            // A count of 0 means all matching rows, per the parameter note. GetDictionary relies
            // on this to load a whole language.
            return MySystemDataServiceBase<SimplifiedAndTraditionalConversion>.GetAllList(count, linqWhere, linqOrder, isDesc);
        }

        /// <summary>
        /// 获取多个维度数据
        /// </summary>
        /// <param name="count">获取数量,0全部，</param>
        /// <param name="linqWhere">查询条件（输入）</param>
        /// <param name="linqOrder">排序（输入）</param>       
        /// <returns></returns>
        public static IList<SimplifiedAndTraditionalConversion> GetAllList(int count, Expression<Func<SimplifiedAndTraditionalConversion, bool>> linqWhere, Dictionary<Expression<Func<SimplifiedAndTraditionalConversion, object>>, bool> linqOrder)
        {
            return MySystemDataServiceBase<SimplifiedAndTraditionalConversion>.GetAllList(count, linqWhere, linqOrder);
        }

        /// <summary>
        /// 获取符合条件的总记录数
        /// </summary>
        /// <param name="linqWhere">查询条件（输入）</param>
        /// <returns></returns>
        public static long GetCount(Expression<Func<SimplifiedAndTraditionalConversion, bool>> linqWhere = null)
        {
            // With a null filter, this counts every row, by delegating the null to the service.
            return MySystemDataServiceBase<SimplifiedAndTraditionalConversion>.GetCount(linqWhere);
        }

        /// <summary>
        /// 获取字典数据，key为自动翻译后文字，value为手动翻译结果
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetDictionary(Lanravia.Enum.Language language)
        {
            // Each language's dictionary is built once per cache lifetime from all of its rows,
            // ordered by SortTime descending. A null list becomes an empty dictionary, which is
            // cached the same way. ToDictionary throws on a repeated DefaultValue, so this relies
            // on the per-language uniqueness that Insert and Update enforce.
            return CacheHelper.GetOrSet(Command + "_lang_" + language.ToString(), () =>
                 GetAllList(0
                    , m => m.TranslateLanguage == language
                    , m=>m.SortTime
                    , true)
                    ?.ToDictionary(x => x.DefaultValue, x => x.TranslateValue) ?? new Dictionary<string, string>()
            );
        }

        /// <summary>
        /// 将defaultValue相应语言类型的文字替换为翻译结果
        /// </summary>
        /// <param name="defaultValue"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        public static string ConvertAppend(string defaultValue, Lanravia.Enum.Language language)
        {
            // Null, empty or whitespace-only input is returned as-is, without loading the
            // dictionary.
            if (string.IsNullOrWhiteSpace(defaultValue))
            {
                return defaultValue;
            }
            var dic = GetDictionary(language);
            if (dic != null)
            {
                foreach(var kv in dic)
                {
                    // Replacements run one after another, each on the output of the previous one,
                    // and string.Replace is ordinal and case-sensitive. Order therefore matters
                    // when one key contains another. With entries "AB"→"X" and "A"→"Y", applying
                    // "AB" first turns "ABC" into "XC". Applying "A" first gives "YBC", and "AB"
                    // never matches. The SortTime ordering in GetDictionary and the form's hint
                    // that the later sort time replaces first exist to control this sequence. A
                    // replacement value can also be matched by a later key.
                    defaultValue = defaultValue.Replace(kv.Key, kv.Value);
                }
            }
            return defaultValue;
        }
        #endregion


    }
}
