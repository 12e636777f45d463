/*
 * Manages the field definitions attached to channel types (WebInfoChannelTypeList rows). It builds
 * the admin grid and the form validator, and it inserts, updates, looks up, deletes, moves and
 * copies these rows. The methods that take a webId first map it through
 * WebInfoManager.GetRealChannelTypeWebId. Except for Insert, they then use the mapped id to limit
 * which rows they read or change. Writes go through WebInfoChannelTypeListServices and are
 * followed by RemoveCache. Reads go through the GetAllList overloads, and the cached readers store
 * results in CacheHelper under keys that begin with Command plus an underscore.
 */
using Lanravia.DAL;
using Lanravia.Enum;
using Lanravia.Models;
using Lanravia.MySystemData;
using Lanravia.Web;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lanravia
{
    /// <summary>
    /// 栏目管理
    /// </summary>
    public class WebInfoChannelTypeListManager
    {
        #region 列表数据
        /// <summary>
        /// Shared prefix for the grid name, the permission menu keys (Edit, Change, Add, Delete),
        /// the button URLs (including Copy), the ResultModel tag and every cache key here, so
        /// renaming it changes all of them at once.
        /// </summary>
        private static string Command = "WebInfoChannelTypeList";
        /// <summary>
        /// 获取分页列表数据
        /// </summary>
        /// <returns></returns>
        public static UIContextBase.FlexiGrid GetGrid(long webId)
        {
            // Both the channel-name column and the channel search dropdown below use this mapped
            // id, so they list the same set of channel types.
            long realChannelTypeWebId = WebInfoManager.GetRealChannelTypeWebId(webId);
            // Dictionary keyed by channel type id. The "所属栏目" column uses it to turn each row's
            // WebInfoChannelTypeId into display text, with an empty string passed as the default.
            var mlist = WebInfoChannelTypeManager.GetDictionaryList(realChannelTypeWebId);
            // Control labels keyed by string, which is why the column lambda below looks them up
            // with m.DoNetControl.ToString() rather than the enum value itself.
            var dlist = UI.GetDoNetControlList();

            // Column values come from lambdas run per row. They capture mlist and dlist, so the
            // two lookup lists are fetched once per grid build rather than once per row.
            var grid = UIContextBase.SimpleGrid(Command + "List")//;
            .SetUsePager(true)
            .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<WebInfoChannelTypeList>(m => { return (object)m.ID; }), false, "left", 50, false, false, ""))
            .AddGridColumn(new GridColumn("所属栏目", "WebInfoChannelTypeId", GridServiceFun.Creat<WebInfoChannelTypeList>(m => { return mlist.GetStringValue(m.WebInfoChannelTypeId, ""); }), false, "left", 200, false, false, ""))
            .AddGridColumn(new GridColumn("标题", "Title", GridServiceFun.Creat<WebInfoChannelTypeList>(m => { return m.Title; }), false, "left", 100, false, false, ""))
            .AddGridColumn(new GridColumn("名称", "Name", GridServiceFun.Creat<WebInfoChannelTypeList>(m => { return m.Name; }), false, "left", 100, false, false, ""))
            .AddGridColumn(new GridColumn("必填", "IsRequired", GridServiceFun.Creat<WebInfoChannelTypeList>(m => { return m.IsRequired ? "必填" : ""; }), false, "left", 50, false, false, ""))
            .AddGridColumn(new GridColumn("默认提示", "OnShow", GridServiceFun.Creat<WebInfoChannelTypeList>(m => { return m.OnShow; }), false, "left", 200, false, false, ""))
            .AddGridColumn(new GridColumn("最小值", "MinLength", GridServiceFun.Creat<WebInfoChannelTypeList>(m => { return m.MinLength; }), false, "left", 50, false, false, ""))
            .AddGridColumn(new GridColumn("最大值", "MaxLength", GridServiceFun.Creat<WebInfoChannelTypeList>(m => { return m.MaxLength; }), false, "left", 50, false, false, ""))
            .AddGridColumn(new GridColumn("排序", "Pid", GridServiceFun.Creat<WebInfoChannelTypeList>(m => { return (object)m.Pid; }), false, "left", 60, false, false, ""))
            .AddGridColumn(new GridColumn("控件", "DoNetControl", GridServiceFun.Creat<WebInfoChannelTypeList>(m => { return dlist.GetStringValue(m.DoNetControl.ToString(), ""); }), false, "left", 100, false, false, ""))
            ;

            // Action buttons depend on the signed-in admin's menu permissions. With no principal
            // or no UserModel, the grid gets only its columns and search fields.
            var am = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (am != null && am.UserModel != null)
            {
                if (AdminHelper.CheckMenus(am.UserModel, Command + "Edit").success)//修改权限
                {
                    // The edit column takes its value from the row ID and opens a URL template
                    // that carries an {id} placeholder.
                    grid.AddGridColumnButton(new GridColumnButton(GridColumnButtonType.OpenUrl, "修改", "Edit_ID", GridServiceFun.Creat<WebInfoChannelTypeList>(m => { return (object)m.ID; }), "edit", Command + "Edit?id={id}", "", false, "center", 60, false, false));
                }
                if (AdminHelper.CheckMenus(am.UserModel, Command + "Change").success)//转移权限
                {
                    // The button text says the selected rows are moved to the channel chosen in
                    // the search condition. The request is posted to Command + "Change".
                    grid.AddGridButton(new GridButton("ApiManager", GridButtonType.Multiple, "ChangeTypeId", "将选中信息转移到搜索条件的分类", Command + "Change", "post", " "));
                }

                if (AdminHelper.CheckMenus(am.UserModel, Command + "Add").success)//添加权限
                {
                    grid.AddGridButton(new GridButton(GridButtonType.OpenUrl, "Add", "添加", Command + "Add", "add", " "));

                    // The copy button is nested under the Add permission and appears only when the
                    // cached site config has isDeBug set.
                    if (WebConfigManager.GetConfigByCache().isDeBug)
                    {
                        grid.AddGridButton(new GridButton("ApiManager", GridButtonType.Multiple, "Post", "复制", Command + "Copy", "post", " "));
                    }
                }

                if (AdminHelper.CheckMenus(am.UserModel, Command + "Delete").success)//删除权限
                {
                    grid.AddGridButton(new GridButton("ApiManager", GridButtonType.Multiple, "Delete", "删除", Command + "Delete", "delete", " "));
                }
            }

            // The channel search dropdown is filled from the same mapped site id as the grid's
            // channel-name column. Title and Name get plain text boxes.
            grid.AddGridSearch(new GridSearch(DoNetControl.ChosenSelect, false, "WebInfoChannelTypeId", "请选择栏目类型", "", long.MaxValue, WebInfoChannelTypeManager.GetWebInfoChannelTypeList(realChannelTypeWebId, false), ""))
             .AddGridSearch(new GridSearch(DoNetControl.TextBox, true, "Title", "栏目类型参数标题", "", 0L, "", ""))
             .AddGridSearch(new GridSearch(DoNetControl.TextBox, true, "Name", "栏目类型参数名", "", 0L, "", ""))
             ;
            return grid;
        }
        #endregion 列表数据

        #region Json验证器
        /// <summary>
        /// 获取Json验证器
        /// </summary>
        /// <returns></returns>
        public static UIContextBase.FormValidator GetFormValidator(long webId, string groupName)
        {
            // Insert and Update both call this with group "1". The selectable channel types come
            // from the mapped site, so a channel from another site is not offered.
            long realChannelTypeWebId = WebInfoManager.GetRealChannelTypeWebId(webId);

            // Insert and Update run Check against this item list. Update also passes it to
            // UI.SetChangeValue, together with the stored row and the submitted model.
            var validator = UIContextBase.SimpleFormValidator("基本信息", "WebInfoChannelTypeListGetFormValidator")
                .SetGroup(groupName)
                .AddFormValidatorItem(op =>
                {
                    // A Size rule with a lower bound of "1" makes the selection mandatory. An
                    // empty value fails with "请选择所属栏目".
                    op.Creat("所属栏目", "WebInfoChannelTypeId", DoNetControl.ChosenSelect)
                     .SetDefaultValue("")
                     .SetParam(WebInfoChannelTypeManager.GetWebInfoChannelTypeList(realChannelTypeWebId, false))
                     .SetOnShow("请选择所属栏目", "请选择所属栏目", "请选择所属栏目")
                     .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择所属栏目"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("标题", "Title", DoNetControl.TextBox)
                     .SetDefaultValue("")
                     .SetOnShow("请输入标题", "请输入标题", "标题不能留空")
                     .SetInputValidator(new InputValidator(FormValidType.Size, "1", "100", "标题请输入1-100字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    // The options parameter here is passed as a method-path string, unlike the
                    // other selects, which receive list objects. Insert and Update enforce that
                    // the chosen Name is unique within its channel.
                    op.Creat("字段名", "Name", DoNetControl.ChosenSelect)
                     .SetDefaultValue("")
                     .SetOnShow("请选择字段名", "请选择字段名", "请选择字段名")
                     .SetParam("Lanravia.BLL.ArticleManager.GetColumnList()")
                     .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择字段名"));
                })
                .AddFormValidatorItem(op =>
                {
                    // Required selection. The grid column shows the chosen control through the
                    // same UI.GetDoNetControlList labels.
                    op.Creat("控件", "DoNetControl", DoNetControl.ChosenSelect)
                     .SetDefaultValue("")
                     .SetParam(UI.GetDoNetControlList())
                     .SetOnShow("请选择控件", "请选择控件", "请选择控件")
                     .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择控件"));
                })
                .AddFormValidatorItem(op =>
                {
                    // Number rule from 0 up to long.MaxValue. Pid is the sort key that
                    // GetCacheList orders by and that the grid shows as "排序".
                    op.Creat("排序", "Pid", DoNetControl.TextBox)
                     .SetDefaultValue("")
                     .SetOnShow("请输入排序", "请输入排序", "排序不能留空")
                     .SetInputValidator(new InputValidator(FormValidType.Number, "0", long.MaxValue.ToString(), "排序请输入[0-" + long.MaxValue.ToString() + "]之间的数字"));
                })
                .AddFormValidatorItem(op =>
                {
                    // Optional field: the lower bound of "0" allows an empty value, and the upper
                    // bound caps it at 1000 characters.
                    op.Creat("参数", "Param", DoNetControl.TextBox)
                     .SetDefaultValue("")
                     .SetOnShow("请输入参数", "请输入参数", "")
                     .SetInputValidator(new InputValidator(FormValidType.Size, "0", "1000", "参数请输入1000字符以内"));
                })
                .AddFormValidatorItem(op =>
                {
                    // This is the only item with no InputValidator attached, so Check has no rule
                    // for it.
                    op.Creat("默认值", "DefaultValue", DoNetControl.TextBox)
                     .SetDefaultValue("")
                     .SetOnShow("请输入默认值", "请输入默认值", "");
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("默认提示", "OnShow", DoNetControl.TextBox)
                     .SetDefaultValue("")
                     .SetOnShow("请输入默认提示", "请输入默认提示", "")
                     .SetInputValidator(new InputValidator(FormValidType.Size, "0", "500", "默认提示请输入500字符以内"));
                })
                .AddFormValidatorItem(op =>
                {
                    // Checkboxes use a lower bound of "0" so that an unchecked box still passes.
                    // The same applies to IsRequired below.
                    op.Creat("禁止操作", "IsDisabled", DoNetControl.CheckBox)
                     .SetDefaultValue("")
                     .SetOnShow("请选择是否禁止操作", "请选择是否禁止操作", "")
                     .SetInputValidator(new InputValidator(FormValidType.Size, "0", int.MaxValue.ToString(), "请选择是否禁止操作"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("必填项", "IsRequired", DoNetControl.CheckBox)
                     .SetDefaultValue("")
                     .SetOnShow("请选择是否必填项", "请选择是否必填项", "")
                     .SetInputValidator(new InputValidator(FormValidType.Size, "0", int.MaxValue.ToString(), "请选择是否必填项"));
                })
                .AddFormValidatorItem(op =>
                {
                    // Required selection from UI.GetFormValidTypeList.
                    op.Creat("限制类型", "FormValidType", DoNetControl.ChosenSelect)
                     .SetDefaultValue("")
                     .SetParam(UI.GetFormValidTypeList())
                     .SetOnShow("请选择限制类型", "请选择限制类型", "请选择限制类型")
                     .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择限制类型"));
                })
                .AddFormValidatorItem(op =>
                {
                    // Min and max are free text limited to 100 characters by a Size rule, not
                    // checked as numbers. The same applies to MaxLength below.
                    op.Creat("最小值", "MinLength", DoNetControl.TextBox)
                     .SetDefaultValue("")
                     .SetOnShow("请输入最小值", "请输入最小值", "")
                     .SetInputValidator(new InputValidator(FormValidType.Size, "0", "100", "最小值请选择100字符以内"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("最大值", "MaxLength", DoNetControl.TextBox)
                     .SetDefaultValue("")
                     .SetOnShow("请输入最大值", "请输入最大值", "")
                     .SetInputValidator(new InputValidator(FormValidType.Size, "0", "100", "最大值请选择100字符以内"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("校验错误提示", "LengthError", DoNetControl.TextBox)
                     .SetDefaultValue("")
                     .SetOnShow("请输入校验错误提示", "请输入校验错误提示", "")
                     .SetInputValidator(new InputValidator(FormValidType.Size, "0", "500", "校验错误提示请输入500字符以内"));
                })
                .AddFormValidatorItem(op =>
                {
                    // Optional here, but Insert and Update add a rule across fields: when
                    // ValidList is anything other than RegexEnum.none, ValidError must not be
                    // blank.
                    op.Creat("正则验证", "ValidList", DoNetControl.ChosenSelect)
                     .SetDefaultValue("")
                     .SetParam(UI.GetValidTypeList())
                     .SetOnShow("请选择正则验证", "请选择正则验证", "")
                     .SetInputValidator(new InputValidator(FormValidType.Size, "0", int.MaxValue.ToString(), "请选择正则验证"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("正则错误提示", "ValidError", DoNetControl.TextBox)
                     .SetDefaultValue("")
                     .SetOnShow("请输入正则错误提示", "请输入正则错误提示", "")
                     .SetInputValidator(new InputValidator(FormValidType.Size, "0", "500", "正则错误提示请输入500字符以内"));
                })
                ;
            return validator;
        }
        #endregion Json验证器

        #region 添加/修改/读取/删除

        /// <summary>
        /// 清除缓存
        /// </summary>
        public static void RemoveCache()
        {
            // The first prefix, Command + "_", covers both the per-id keys from GetModelbyCacheId
            // and the GetCacheList keys. The second call also drops entries whose keys begin with
            // WebInfoChannelTypeManager.Command.
            CacheHelper.RemoveStart(Command + "_");
            CacheHelper.RemoveStart(WebInfoChannelTypeManager.Command);
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static ResultModel Insert(WebInfoChannelTypeList model, long webId)
        {
            // Starts tagged with Command. The only early return that uses this object as is comes
            // from the null-model check.
            var result = new ResultModel(Command);
            if (model == null)
            {
                result.Set(false, 10000, "获取信息失败！", null);
                return result;
            }
            // Check returns a new ResultModel that replaces the initial one. A failed check is
            // returned unchanged to the caller.
            result = GetFormValidator(webId, "1").Check(model);
            if (!result.success)
            {
                return result;
            }
            // Re-tags the result object returned by Check with Command before the remaining checks
            // set their own codes on it.
            result.Set(Command);
            // Rule across fields that the validator cannot express: choosing a regex requires an
            // error message for it.
            if (model.ValidList != RegexEnum.none)
            {
                if (string.IsNullOrWhiteSpace(model.ValidError))
                {
                    result.Set(false, 10002, "请输入正则错误提示!", null);
                    return result;
                }
            }

            // Duplicate check on channel id plus field name. For example, adding Name "Title" to
            // channel 4 fails with 10003 if channel 4 already has a "Title" row.
            var v = WebInfoChannelTypeListManager.GetModelbyName(model.WebInfoChannelTypeId, model.Name);
            if (v != null)
            {
                result.Set(false, 10003, "该栏目已存在该字段信息!", null);
                return result;
            }

            // Add time and client IP are set on the server and overwrite whatever the submitted
            // model carried.
            model.AddTime = TimeHelper.Now;
            model.AddIp = IPUrlHelper.GetIP();

            // The service returns the new key. A value of 0 or less is treated as a failed insert,
            // and the cache is left alone.
            model.ID = WebInfoChannelTypeListServices.Insert(model);
            if (model.ID <= 0)
            {
                result.Set(false, 10005, "操作失败！", null);
                return result;
            }

            // Cache is cleared only after a successful insert.
            RemoveCache();
            result.Set(true, 10004, "操作成功！", model);
            return result;
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static ResultModel Update(WebInfoChannelTypeList model, long webId)
        {
            var result = new ResultModel(Command);
            if (model == null)
            {
                result.Set(false, 10000, "获取信息失败！", null);
                return result;
            }
            // Same validator group as Insert, so both paths apply identical field rules.
            result = GetFormValidator(webId, "1").Check(model);
            if (!result.success)
            {
                return result;
            }
            result.Set(Command);
            if (model.ValidList != RegexEnum.none)
            {
                if (string.IsNullOrWhiteSpace(model.ValidError))
                {
                    result.Set(false, 10002, "请输入正则错误提示!", null);
                    return result;
                }
            }
            // A match is a conflict only when it is a different row. Saving row 7 with its own
            // name "Title" passes because v.ID is 7, while row 8 renamed to "Title" in the same
            // channel fails with 10001.
            var v = WebInfoChannelTypeListManager.GetModelbyName(model.WebInfoChannelTypeId, model.Name);
            if (v != null && v.ID != model.ID)
            {
                result.Set(false, 10001, "该栏目已存在该字段信息!", null);
                return result;
            }

            // The stored row is loaded with the site filter, so an ID belonging to a channel of
            // another site yields 2002 instead of being updated.
            var res = WebInfoChannelTypeListManager.GetModelbyId(model.ID, WebInfoManager.GetRealChannelTypeWebId(webId));
            if (res == null)
            {
                result.Set(false, 2002, "未找到该信息！");
                return result;
            }
            // res is the row loaded from storage. It is the object saved below and returned on
            // success, not the submitted model.
            UI.SetChangeValue(res, model, GetFormValidator(webId, "1").GetFormValidatorItemArray(), null);

            // Cache is cleared only after the save succeeds. A failed save returns 10003.
            if (WebInfoChannelTypeListServices.Update(res) == false)
            {
                result.Set(false, 10003, "操作失败！", null);
                return result;
            }
            RemoveCache();
            result.Set(true, 10002, "操作成功！", res);
            return result;
        }

        /// <summary>
        /// 根据ID获取信息
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static WebInfoChannelTypeList GetModelbyId(long ID)
        {
            // Lookup without any site filter. GetModelbyCacheId relies on it.
            return WebInfoChannelTypeListServices.GetModelbyId(ID);
        }

        /// <summary>
        /// 根据ID获取信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static WebInfoChannelTypeList GetModelbyId(long id, long webId)
        {
            // Takes at most one row, ordered by ID ascending. Callers pass the mapped site id, and
            // a row is matched only when its channel type targets that site.
            var res = GetAllList(1, li => li.ID == id && li.WebInfoChannelType.TargetWebInfoId == webId, m => m.ID, false);
            if (res != null && res.Count > 0)
            {
                return res[0];
            }
            return null;
        }

        /// <summary>
        /// 根据栏目和字段名获取信息
        /// </summary>
        /// <param name="lid"></param>
        /// <returns></returns>
        public static WebInfoChannelTypeList GetModelbyName(long lid, string name)
        {
            // Exact match on channel id and name, taking the lowest ID if several exist. There is
            // no site filter, because the channel id already pins the row to one channel.
            var res = GetAllList(1, li => li.WebInfoChannelTypeId == lid && li.Name == name, m => m.ID, false);
            if (res != null && res.Count > 0)
            {
                return res[0];
            }
            return null;
        }

        /// <summary>
        /// 根据ID获取信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static WebInfoChannelTypeList GetModelbyCacheId(long id)
        {
            // Per-row cache keyed as Command + "_" + id. It is filled from the unfiltered
            // GetModelbyId.
            var model = (WebInfoChannelTypeList)CacheHelper.Get(Command + "_" + id.ToString());
            if (model == null)
            {
                model = GetModelbyId(id);
                // Only found rows are cached, so a missing id reaches storage on every call.
                if (model != null)
                {
                    CacheHelper.Set(Command + "_" + id.ToString(), model);
                }
            }
            return model;
        }

        /// <summary>
        /// 根据ID删除信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ResultModel DeletebyId(long id, long webId)
        {
            var before = new ResultModel(Command);
            // The row must belong to a channel of the mapped site. Otherwise the method returns
            // 3000 without deleting anything.
            var model = GetModelbyId(id, WebInfoManager.GetRealChannelTypeWebId(webId));
            if (model == null)
            {
                before.Set(false, 3000, "该条信息不存在！", null);
                return before;
            }
            // The parent channel type must also still resolve through its cached lookup. This
            // failure reports the same 3000 code as a missing row.
            if (WebInfoChannelTypeManager.GetModelbyCacheId(model.WebInfoChannelTypeId) == null)
            {
                before.Set(false, 3000, "该条信息不存在！", null);
                return before;
            }

            // Cache is cleared only when the service reports the delete succeeded.
            if (WebInfoChannelTypeListServices.DeletebyId(id))
            {
                RemoveCache();
                before.Set(true, 3002, "操作成功！成功删除了1条数据！", null);
                return before;
            }
            before.Set(false, 3003, "操作失败！");
            return before;
        }

        /// <summary>
        /// 批量删除信息
        /// </summary>
        /// <returns></returns>
        public static ResultModel DeleteList(IList<long> idlist, long webId)
        {
            var before = new ResultModel(Command);
            if (idlist == null || idlist.Count == 0)
            {
                before.Set(false, 4000, "请选择要删除的信息！", null);
                return before;
            }

            // Collects every channel type id of the mapped site. If the dictionary is null,
            // parentId stays empty, nothing can match below, and the call ends with 4000.
            var channelList = WebInfoChannelTypeManager.GetDictionaryList(WebInfoManager.GetRealChannelTypeWebId(webId));
            var parentId = new List<long>();
            if (channelList != null)
            {
                foreach (var item in channelList)
                {
                    parentId.Add(item.Key);
                }
            }
            // Keeps only requested IDs whose rows sit in this site's channels. For example, with
            // idlist {3,5,9} where row 9 belongs to another site, only rows 3 and 5 are found and
            // deleted, and the call still reports success.
            var l = GetAllList(0, li => parentId.Contains(li.WebInfoChannelTypeId) && idlist.Contains(li.ID));
            if (l == null || l.Count == 0)
            {
                before.Set(false, 4000, "请选择要删除的信息！", null);
                return before;
            }
            // The delete runs on the IDs that passed the site filter, never on the raw idlist.
            var wopenidlist = new List<long>();
            foreach (var item in l)
            {
                wopenidlist.Add(item.ID);
            }

            if (WebInfoChannelTypeListServices.DeleteList(wopenidlist))
            {
                RemoveCache();
                before.Set(true, 3004, "操作成功！");
                return before;
            }
            before.Set(false, 3005, "操作失败！");
            return before;
        }

        /// <summary>
        /// 批量转移信息到其他分类
        /// </summary>
        /// <returns></returns>
        public static ResultModel ChangeChannel(long newChannelId, IList<long> idlist, long webId)
        {
            var before = new ResultModel(Command);
            if (idlist == null || idlist.Count == 0)
            {
                before.Set(false, 8000, "请选择要转移的信息！", null);
                return before;
            }

            long realChannelTypeWebId = WebInfoManager.GetRealChannelTypeWebId(webId);
            // Only requested rows whose channel targets the mapped site are moved. IDs from other
            // sites are dropped silently.
            var l = GetAllList(0, li => idlist.Contains(li.ID) && li.WebInfoChannelType.TargetWebInfoId == realChannelTypeWebId);
            if (l == null || l.Count == 0)
            {
                before.Set(false, 8002, "请选择要转移的信息！", null);
                return before;
            }
            // The target channel must exist and target the same mapped site. This is checked after
            // the rows are loaded, so an empty selection reports 8002 first.
            var newChannel = WebInfoChannelTypeManager.GetModelbyId(newChannelId);
            if (newChannel == null || newChannel.TargetWebInfoId != realChannelTypeWebId)
            {
                before.Set(false, 8003, "请选择要转移到的栏目类型！", null);
                return before;
            }
            // Both the foreign key and the navigation object are set, so the saved rows point to
            // the new channel consistently.
            foreach (var item in l)
            {
                item.WebInfoChannelTypeId = newChannelId;
                item.WebInfoChannelType = newChannel;
            }
            // All moved rows are saved in a single UpdateList call, and the cache is cleared only
            // if it succeeds.
            if (WebInfoChannelTypeListServices.UpdateList(l))
            {
                RemoveCache();
                before.Set(true, 8005, "操作成功！");
                return before;
            }
            before.Set(false, 8006, "操作失败！");
            return before;
        }

        /// <summary>
        /// 批量复制信息
        /// </summary>
        /// <returns></returns>
        public static ResultModel CopyList(IList<long> idlist, long webId)
        {
            var before = new ResultModel(Command);
            if (idlist == null || idlist.Count == 0)
            {
                before.Set(false, 5000, "请选择要复制的信息！", null);
                return before;
            }

            long realChannelTypeWebId = WebInfoManager.GetRealChannelTypeWebId(webId);
            // As in ChangeChannel, the rows to copy are limited to requested IDs within the mapped
            // site.
            var l = GetAllList(0, li => idlist.Contains(li.ID) && li.WebInfoChannelType.TargetWebInfoId == realChannelTypeWebId);
            if (l == null || l.Count == 0)
            {
                before.Set(false, 5002, "请选择要复制的信息！", null);
                return before;
            }
            var addlist = new List<WebInfoChannelTypeList>();
            foreach (var item in l)
            {
                // Each source row is copied into a freshly constructed WebInfoChannelTypeList
                // before the copies are inserted.
                addlist.Add(item.CopyToModel(new WebInfoChannelTypeList()));
            }

            // All copies are added in a single InsertList call. A failure returns 5004 and leaves
            // the cache alone.
            if (WebInfoChannelTypeListServices.InsertList(addlist))
            {
                RemoveCache();
                before.Set(true, 5003, "操作成功！");
                return before;
            }
            before.Set(false, 5004, "操作失败！");
            return before;
        }



        /// <summary>
        /// 分页获取列表
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="doCount"></param>
        /// <param name="linqOrder"></param>
        /// <param name="isDesc"></param>
        /// <returns></returns>
        public static IList<WebInfoChannelTypeList> GetAllList(int pageSize, int pageIndex, out long doCount, System.Linq.Expressions.Expression<Func<WebInfoChannelTypeList, object>> linqOrder = null, bool isDesc = false, System.Linq.Expressions.Expression<Func<WebInfoChannelTypeList, bool>> linqWhere = null)
        {
            // Paged read. doCount receives the total reported by MySystemDataServiceBase, and the
            // ordering expression and isDesc flag are forwarded unchanged.
            return MySystemDataServiceBase<WebInfoChannelTypeList>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }

        /// <summary>
        /// 分页获取列表
        /// </summary>
        /// <returns></returns>
        public static IList<WebInfoChannelTypeList> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<System.Linq.Expressions.Expression<Func<WebInfoChannelTypeList, object>>, bool> linqOrder, System.Linq.Expressions.Expression<Func<WebInfoChannelTypeList, bool>> linqWhere = null)
        {
            // Paged read with several sort keys. Each dictionary key is an ordering expression
            // paired with a bool.
            return MySystemDataServiceBase<WebInfoChannelTypeList>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }

        /// <summary>
        /// 获取列表、带查询器排序使用
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public static IList<WebInfoChannelTypeList> GetAllList(int count = 0, System.Linq.Expressions.Expression<Func<WebInfoChannelTypeList, bool>> linqWhere = null, System.Linq.Expressions.Expression<Func<WebInfoChannelTypeList, object>> linqOrder = null, bool isDesc = false)
        {
            // Unpaged read. Within this class, the single-row lookups pass 1 and the bulk
            // operations pass 0 with a filter.
            return MySystemDataServiceBase<WebInfoChannelTypeList>.GetAllList(count, linqWhere, linqOrder, isDesc);
        }

        /// <summary>
        /// 获取列表、带多条件排序使用
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public static IList<WebInfoChannelTypeList> GetAllList(int count, System.Linq.Expressions.Expression<Func<WebInfoChannelTypeList, bool>> linqWhere, Dictionary<System.Linq.Expressions.Expression<Func<WebInfoChannelTypeList, object>>, bool> linqOrder)
        {
            // Unpaged read that forwards a dictionary of sort expressions for multi-key ordering.
            return MySystemDataServiceBase<WebInfoChannelTypeList>.GetAllList(count, linqWhere, linqOrder);
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="lid"></param>
        /// <returns></returns>
        public static IList<WebInfoChannelTypeList> GetCacheList(long lid)
        {
            // List cache keyed as Command + "_GetCacheList_" + lid. RemoveCache clears it because
            // the key shares the Command + "_" prefix.
            var model = (IList<WebInfoChannelTypeList>)CacheHelper.Get(Command + "_GetCacheList_" + lid.ToString());
            if (model == null)
            {
                // Starts from an always-true predicate. A lid of 0 or less adds no channel filter,
                // so the query then covers rows of every channel.
                var linq = MyExtensions.True<WebInfoChannelTypeList>();
                if (lid > 0)
                {//指定栏目
                    linq = linq.And(m => m.WebInfoChannelTypeId == lid);

                }
                // Orders by Pid ascending, matching the "排序" value set in the form.
                model = GetAllList(0, linq, m => m.Pid);
                if (model != null && model.Count > 0)
                {
                    // Empty or null results are not cached, so a channel with no fields reaches
                    // storage on every call.
                    CacheHelper.Set(Command + "_GetCacheList_" + lid.ToString(), model);
                }
            }
            return model;
        }

        /// <summary>
        /// 统计
        /// </summary>
        /// <returns></returns>
        public static long GetCount(System.Linq.Expressions.Expression<Func<WebInfoChannelTypeList, bool>> linqWhere = null)
        {
            // Count of matching rows, with the optional filter passed straight to
            // MySystemDataServiceBase.
            return MySystemDataServiceBase<WebInfoChannelTypeList>.GetCount(linqWhere);
        }
        #endregion 添加/修改/读取/删除
    }
}
