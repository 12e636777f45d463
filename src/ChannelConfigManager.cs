/*
 * Manages the per-channel-type field settings (ChannelConfig records) of one site: it builds the
 * admin list grid and edit form, validates and writes records, and reads them back with caching.
 * Insert and Update both run the group "1" form validator first, then their own checks, and only
 * then call ChannelConfigServices. Each successful write, delete, copy or toggle ends by calling
 * RemoveCache. All cache keys built here start with Command plus "_", the prefix RemoveCache
 * passes on, so cached single records and per-type lists are cleared together. Query helpers
 * forward to MySystemDataServiceBase<ChannelConfig>.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Lanravia;
using Lanravia.DAL;
using Lanravia.Models;
using Lanravia.Enum;
using Lanravia.MySystemData;

namespace Lanravia
{
	/// <summary>
	///  栏目参数类管理类
	///  2017/11/24 17:35:55
	/// </summary>
	public class ChannelConfigManager
    {
        /// <summary>
        ///   栏目参数类指令
        /// </summary>
        public static string Command
        {
            // Command is the base for cache keys, grid names, permission menu names and action
            // URLs, so changing it changes all of them together.
            get
            {
                // Several strings derive from this value, for example "ChannelConfigList" for the
                // grid, "ChannelConfigEdit" for the edit permission and "ChannelConfig_42" for the
                // cached record with ID 42.
                return "ChannelConfig";
            }
        }

        #region 公共方法

        #region 获取控件
        /// <summary>
        /// 获取列表控件
        /// </summary>
        /// <returns></returns>
        public static UIContextBase.FlexiGrid GetGrid(long webId)
        {
            // The type dictionary is loaded once, before the grid is built, and the column lambda
            // below captures it, so every row is labelled from this one snapshot.
            Dictionary<long, string> channelTypeList = WebInfoChannelTypeManager.GetDictionaryList(webId);
            // Control names are also loaded once and captured; the control column looks each row's
            // DoNetControl up by its string form and falls back to an empty label.
            Dictionary<string, string> dlist = UI.GetDoNetControlList();
            // The channel type column passes "默认栏目类型" as its fallback, so a row whose
            // WebInfoChannelTypeId is not in the dictionary (0, for example) shows the default
            // type text. The three switch columns post to Command plus "IsDisplay", "IsRequired"
            // and "IsDisabled", the same words as the toggle methods further down.
            var un = UIContextBase.SimpleGrid(Command + "List")
                                    .SetUsePager(true)
                                    .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<ChannelConfig>(m => m.ID), false, "left", 50))//显示ID列
                                    .AddGridColumn(new GridColumn("栏目类型", "WebInfoChannelTypeId", GridServiceFun.Creat<ChannelConfig>(m => channelTypeList.GetStringValue(m.WebInfoChannelTypeId, "默认栏目类型")), false, "left", 100))
                                    .AddGridColumn(new GridColumn("标题", "Title", GridServiceFun.Creat<ChannelConfig>(m => m.Title), false, "left",100))
                                    .AddGridColumn(new GridColumn("名称","Name", GridServiceFun.Creat<ChannelConfig>(m => m.Name), false, "left", 100))
                                    .AddGridColumn(new GridColumnSwitch("ApiManager", "显示", "IsDisplay", GridServiceFun.Creat<ChannelConfig>(m => m.IsDisplay), Command + "IsDisplay", "", false, 60, false))
                                    .AddGridColumn(new GridColumnSwitch("ApiManager", "必填", "IsRequired", GridServiceFun.Creat<ChannelConfig>(m => m.IsRequired), Command + "IsRequired", "", false, 60, false))
                                    .AddGridColumn(new GridColumnSwitch("ApiManager", "操作", "IsDisabled", GridServiceFun.Creat<ChannelConfig>(m => m.IsDisabled), Command + "IsDisabled", "", false, 60, false))
                                    .AddGridColumn(new GridColumn("默认提示", "OnShow", GridServiceFun.Creat<ChannelConfig>(m => m.OnShow), false, "left", 200))
                                    .AddGridColumn(new GridColumn("最小值", "MinLength", GridServiceFun.Creat<ChannelConfig>(m => m.MinLength), false, "left", 50))
                                    .AddGridColumn(new GridColumn("最大值", "MaxLength", GridServiceFun.Creat<ChannelConfig>(m => m.MaxLength), false, "left", 50))
                                    .AddGridColumn(new GridColumn("排序", "Pid", GridServiceFun.Creat<ChannelConfig>(m => m.Pid), false, "left", 60))
                                    .AddGridColumn(new GridColumn("控件", "DoNetControl", GridServiceFun.Creat<ChannelConfig>(m => dlist.GetStringValue(m.DoNetControl.ToString(), "")), false, "left", 100))
                ;


            // Row and toolbar buttons are added only when a signed-in admin can be read from the
            // principal; with no user, the grid still gets its columns and search fields but no
            // edit, add, copy or delete buttons.
            AuthorizeIdentity<PermissionsAdmin> user = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (user != null && user.UserModel != null)
            {
                // Each permission check uses a menu name built from Command, so
                // "ChannelConfigEdit" controls the per-row edit button.
                if (AdminHelper.CheckMenus(user.UserModel, Command + "Edit").success)
                {
                    // The edit URL keeps the "{id}" placeholder, and the row's ID column value is
                    // supplied through the same GridServiceFun pattern used by the data columns.
                    un.AddGridColumnButton(new GridColumnButton(GridColumnButtonType.OpenUrl, "修改", "Edit_ID", GridServiceFun.Creat<ChannelConfig>(m => m.ID), "edit", Command + "Edit?id={id}", "", false, "center", 60, false));
                }
                // The add permission controls both the add button and, when debug is on, the copy
                // button, so a user without add rights never sees copy.
                if (AdminHelper.CheckMenus(user.UserModel, Command + "Add").success)
                {
                    un.AddGridButton(new GridButton(GridButtonType.OpenUrl, "Add", "添加", Command + "Add", "add", " "));
                    // The site config is read from its cache on each grid build, so changing
                    // isDeBug affects the copy button the next time the grid is built.
                    if (WebConfigManager.GetConfigByCache().isDeBug)
                    {
                        // The copy button is a multi-select post to "ChannelConfigCopy"; the
                        // matching logic here is CopyList, which copies every selected record.
                        un.AddGridButton(new GridButton("ApiManager", GridButtonType.Multiple, "Post", "复制", Command + "Copy", "post", " "));
                    }
                }
                if (AdminHelper.CheckMenus(user.UserModel, Command + "Delete").success)
                {
                    // The delete button posts the selected rows to "ChannelConfigDelete";
                    // DeleteList is the batch method here that accepts a list of IDs.
                    un.AddGridButton(new GridButton("ApiManager", GridButtonType.Multiple, "Delete", "删除", Command + "Delete", "delete", " "));
                }
            }
            // Search fields are added after the permission block and do not depend on the user.
            // The type filter uses GetWebInfoChannelType, which includes the "0" default entry,
            // while the grid column uses the raw dictionary with a fallback.
            un
                //高级搜索
              .AddGridSearch(new GridSearch(DoNetControl.ChosenSelect, false, "WebInfoChannelTypeId", "所属栏目类型", "", 0, GetWebInfoChannelType(webId), ""))
              .AddGridSearch(new GridSearch(DoNetControl.ChosenSelect, true, "DoNetControl", "所用控件类型", "", 0, dlist, ""))
              .AddGridSearch(new GridSearch(DoNetControl.TextBox, true, "Title", "参数标题", ""))
              .AddGridSearch(new GridSearch(DoNetControl.TextBox, true, "Name", "参数名", ""))
              ;

            // The same builder instance is returned, with the columns, any permitted buttons and
            // the search fields all attached.
            return un;
        }
        #endregion

        #region 相关实体验证
        /// <summary>
        /// groupName is passed into SetGroup, and Insert, Update and the one-argument overload all
        /// use "1". Update hands this same item array to UI.SetChangeValue, so the field list here
        /// feeds both the input check and the copy step; a property left out of this list is not
        /// part of either.
        /// </summary>
        public static UIContextBase.FormValidator GetFormValidator(long webId, string groupName)
        {
            // Items are registered in order, and that order is the order in which they are added
            // to the form.
            return UIContextBase.SimpleFormValidator("基本信息", "ChannelConfigGetFormValidator")
                  .SetGroup(groupName)
                 .AddFormValidatorItem((op) =>
                 {
                     // The type choices come from GetWebInfoChannelType, so "0" (default type) is
                     // a valid selection, and the Size rule from "1" to int.MaxValue makes a
                     // choice required.
                     op.Creat("栏目类型", "WebInfoChannelTypeId", DoNetControl.ChosenSelect)
                     .SetDefaultValue("")
                     .SetParam(GetWebInfoChannelType(webId))
                       .SetOnShow("请选择栏目类型", "请选择栏目类型", "请选择栏目类型")
                       .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择栏目类型"));
                 })
                 .AddFormValidatorItem((op) =>
                 {
                     // Title uses a Size rule from 1 to 100, so an empty title fails with
                     // "标题请输入1-100字符".
                     op.Creat("标题", "Title", DoNetControl.TextBox)
                      .SetDefaultValue("")
                      .SetOnShow("请输入标题", "请输入标题", "标题不能留空")
                      .SetInputValidator(new InputValidator(FormValidType.Size, "1", "100", "标题请输入1-100字符"));
                 })
                 .AddFormValidatorItem((op) =>
                 {
                     // Unlike the other selects, Name receives its choices as a string argument
                     // rather than as a dictionary built here; its Size rule from 1 to
                     // int.MaxValue makes a selection required.
                     op.Creat("字段名", "Name", DoNetControl.ChosenSelect)
                     .SetDefaultValue("")
                     .SetOnShow("请选择字段名", "请选择字段名", "请选择字段名")
                        .SetParam("Lanravia.BLL.ChannelManager.GetColumnList()")
                      .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择字段名"));
                 })
                 .AddFormValidatorItem((op) =>
                 {
                     // The control choices come from the same UI.GetDoNetControlList the grid uses
                     // to label the DoNetControl column, so labels in the form and the list match.
                     op.Creat("控件", "DoNetControl", DoNetControl.ChosenSelect)
                     .SetDefaultValue("")
                      .SetParam(UI.GetDoNetControlList())
                      .SetOnShow("请选择控件", "请选择控件", "请选择控件")
                      .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择控件"));
                 })
                 .AddFormValidatorItem((op) =>
                 {
                     // Pid is the sort key: it uses a Number rule from 0 to long.MaxValue, and
                     // GetCacheList orders records by this field ascending.
                     op.Creat("排序", "Pid", DoNetControl.TextBox)
                      .SetDefaultValue("")
                      .SetOnShow("请输入排序", "请输入排序", "排序不能留空")
                      .SetInputValidator(new InputValidator(FormValidType.Number, "0", long.MaxValue.ToString(), "排序请输入[0-" + long.MaxValue.ToString() + "]之间的数字"));
                 })
                 .AddFormValidatorItem((op) =>
                 {
                     // Param is optional (minimum 0) and capped at 1000 by its Size rule.
                     op.Creat("参数", "Param", DoNetControl.TextBox)
                      .SetDefaultValue("")
                      .SetOnShow("请输入参数", "请输入参数", "")
                      .SetInputValidator(new InputValidator(FormValidType.Size, "0", "1000", "参数请输入1000字符以内"));
                 })
                 .AddFormValidatorItem((op) =>
                 {
                     // DefaultValue has no input validator, so the form check puts no length or
                     // format rule on it.
                     op.Creat("默认值", "DefaultValue", DoNetControl.TextBox)
                      .SetDefaultValue("")
                      .SetOnShow("请输入默认值", "请输入默认值", "");
                 })
                 .AddFormValidatorItem((op) =>
                 {
                     // OnShow is optional, capped at 500 by its Size rule; it is also the "默认提示"
                     // column shown in the grid.
                     op.Creat("默认提示", "OnShow", DoNetControl.TextBox)
                      .SetDefaultValue("")
                      .SetOnShow("请输入默认提示", "请输入默认提示", "")
                      .SetInputValidator(new InputValidator(FormValidType.Size, "0", "500", "默认提示请输入500字符以内"));
                 })
                .AddFormValidatorItem((op) =>
                 {
                     // The three switches have no validators, and their OnShow text pairs the on
                     // and off labels with a "|" separator.
                     op.Creat("是否显示", "IsDisplay", DoNetControl.Switch)
                      .SetDefaultValue("")
                      .SetOnShow("显示|隐藏", "请选择是否显示", "");
                 })
                  .AddFormValidatorItem((op) =>
                  {
                      // IsDisabled is one of the two flags GetCacheList accepts, so switching it
                      // on keeps a record in the per-type list even when IsDisplay is off.
                      op.Creat("禁止操作", "IsDisabled", DoNetControl.Switch)
                       .SetDefaultValue("")
                       .SetOnShow("禁止操作|允许操作", "请选择是否禁止操作", "");
                  })
                   .AddFormValidatorItem((op) =>
                   {
                       // IsRequired can also be flipped from the grid through the IsRequired
                       // method, which saves only this flag.
                       op.Creat("必填项", "IsRequired", DoNetControl.Switch)
                        .SetDefaultValue("")
                        .SetOnShow("必填项|可选项", "请选择是否必填项", "");
                   })
                 .AddFormValidatorItem((op) =>
                 {
                     // A validation type is required: its Size rule starts at 1, so leaving the
                     // select empty fails the check.
                     op.Creat("限制类型", "FormValidType", DoNetControl.ChosenSelect)
                     .SetDefaultValue("")
                     .SetParam(UI.GetFormValidTypeList())
                      .SetOnShow("请选择限制类型", "请选择限制类型", "请选择限制类型")
                      .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(),"请选择限制类型"));
                 })
                 .AddFormValidatorItem((op) =>
                 {
                     // MinLength and MaxLength are kept as text, limited to 100 characters each;
                     // the form check sets no numeric rule on them or on their order.
                     op.Creat("最小值", "MinLength", DoNetControl.TextBox)
                      .SetDefaultValue("")
                      .SetOnShow("请输入最小值", "请输入最小值", "")
                      .SetInputValidator(new InputValidator(FormValidType.Size, "0", "100", "最小值请选择100字符以内"));
                 })
                 .AddFormValidatorItem((op) =>
                 {
                     op.Creat("最大值", "MaxLength", DoNetControl.TextBox)
                      .SetDefaultValue("")
                      .SetOnShow("请输入最大值", "请输入最大值", "")
                      .SetInputValidator(new InputValidator(FormValidType.Size, "0", "100", "最大值请选择100字符以内"));
                 })
                 .AddFormValidatorItem((op) =>
                 {
                     // LengthError is optional, capped at 500 by its Size rule.
                     op.Creat("校验错误提示", "LengthError", DoNetControl.TextBox)
                      .SetDefaultValue("")
                      .SetOnShow("请输入校验错误提示", "请输入校验错误提示", "")
                      .SetInputValidator(new InputValidator(FormValidType.Size, "0", "500", "校验错误提示请输入500字符以内"));
                 })
                 .AddFormValidatorItem((op) =>
                 {
                     // ValidList may be left empty here because its Size rule starts at 0. Insert
                     // and Update add their own rule: any value other than RegexEnum.none needs a
                     // ValidError text.
                     op.Creat("正则验证", "ValidList", DoNetControl.ChosenSelect)
                     .SetDefaultValue("")
                     .SetParam(UI.GetValidTypeList())
                      .SetOnShow("请选择正则验证", "请选择正则验证", "")
                      .SetInputValidator(new InputValidator(FormValidType.Size, "0", int.MaxValue.ToString(), "请选择正则验证"));
                 })
                 .AddFormValidatorItem((op) =>
                 {
                     // ValidError is optional in the form; Insert and Update require it only when
                     // ValidList is not RegexEnum.none.
                     op.Creat("正则错误提示", "ValidError", DoNetControl.TextBox)
                      .SetDefaultValue("")
                      .SetOnShow("请输入正则错误提示", "请输入正则错误提示", "")
                      .SetInputValidator(new InputValidator(FormValidType.Size, "0", "500", "正则错误提示请输入500字符以内"));
                 })
                ;
        }

        /// <summary>
        /// 表单验证（分组"1"）
        /// </summary>
        public static UIContextBase.FormValidator GetFormValidator(long webId)
        {
            // Uses group "1", the same group Insert and Update validate against.
            return GetFormValidator(webId, "1");
        }
        #endregion

        #region 获取下拉列表
        /// <summary>
        /// 获取下拉列表
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetWebInfoChannelType(long webId)
        {
            // The result is keyed by string so it can serve both as select options and as the
            // membership test in Update, which compares against
            // mod.WebInfoChannelTypeId.ToString().
            Dictionary<long, string> list = WebInfoChannelTypeManager.GetDictionaryList(webId);
            // The "0" entry is seeded first, so the default type is always offered and always
            // counts as belonging to the site.
            Dictionary<string, string> dlist =
                new Dictionary<string, string>() {
                    {"0","默认栏目类型" }
                };
            // A null source dictionary yields only the default entry.
            if (list!=null)
            {
                foreach (var m in list)
                {
                    // Dictionary.Add throws on a repeated key, so a source entry whose key is 0
                    // would collide with the seeded "0". For example, the source {5:"A", 7:"B"}
                    // gives {"0":"默认栏目类型", "5":"A", "7":"B"}.
                    dlist.Add(m.Key.ToString(), m.Value);
                }
            }
            return dlist;
        }
        #endregion

        /// <summary>
        /// 清除与 栏目参数类有关的所有缓存
        /// </summary>
        public static void RemoveCache()
        {
            // The prefix is Command + "_", which covers both "ChannelConfig_{id}" from
            // GetModelbyCacheId and "ChannelConfig_GetCacheList_{typeId}" from GetCacheList.
            CacheHelper.RemoveStart(Command + "_");
        }

        #region 常用方法
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static ResultModel Insert(ChannelConfig model, long webId)
        {
            // Error codes 10000 to 10005 identify each exit of Insert.
            ResultModel res = new ResultModel(Command);
            if (model == null)
            {
                res.Set(false, 10000, "获取信息失败！");
                return res;
            }
            // The result from Check replaces res. When the check fails, its result is returned as
            // it came back.
            res = GetFormValidator(webId, "1").Check(model);
            if (!res.success)
            {
                return res;
            }
            res.Set(Command);
            // A regex choice needs its error text. For example, ValidList set to any value other
            // than none with a blank ValidError stops here with 10002.
            if (model.ValidList!=RegexEnum.none && string.IsNullOrWhiteSpace(model.ValidError))
            {
                res.Set(false, 10002, "请输入正则错误提示!");
                return res;
            }
            // The site must still exist in its cache-backed lookup before anything is written.
            if (WebInfoManager.GetModelbyCacheId(webId) == null)
            {
                res.Set(false, 10001, "当前目录不存在，请刷新后再试！");
                return res;
            }
            //验证UNIQUE
            if (GetModelbyName(model.WebInfoChannelTypeId, model.Name) != null)
            {
                res.Set(false, 10003, "该目录已存在该字段信息!");
                return res;
            }
            // The server sets the add time and IP, replacing whatever values the caller placed in
            // the model.
            model.AddTime = TimeHelper.Now;
            model.AddIp = IPUrlHelper.GetIP();
            // The service returns the new ID, and a value greater than zero is taken as success.
            model.ID = ChannelConfigServices.Insert(model);
            if (model.ID > 0)
            {
                RemoveCache();
                // The success result carries the model with its newly assigned ID.
                res.Set(true, 10004, "操作成功！",model);
            }
            else
            {
                res.Set(false, 10005, "操作失败！");
            }
            return res;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static ResultModel Update(ChannelConfig model, long webId)
        {
            // Error codes 20000 to 20006 identify each exit of Update.
            ResultModel res = new ResultModel(Command);
            if (model == null)
            {
                res.Set(false, 20000, "获取信息失败！");
                return res;
            }
            res = GetFormValidator(webId, "1").Check(model);
            if (!res.success)
            {
                return res;
            }
            res.Set(Command);
            // The same ValidList and ValidError rule as Insert, checked on the incoming values.
            if (model.ValidList != RegexEnum.none && string.IsNullOrWhiteSpace(model.ValidError))
            {
                res.Set(false, 20001, "请输入正则错误提示!");
                return res;
            }
            if (WebInfoManager.GetModelbyCacheId(webId) == null)
            {
                res.Set(false, 20002, "当前目录不存在，请刷新后再试！");
                return res;
            }
            // Uniqueness allows only the record itself. For example, editing ID 12 to type 5 and
            // Name "Title" fails with 20003 when ID 15 already has that pair, but passes when the
            // only match is ID 12.
            ChannelConfig mod = GetModelbyName(model.WebInfoChannelTypeId, model.Name);
            if (mod != null && mod.ID != model.ID)
            {
                res.Set(false, 20003, "该目录已存在该字段信息!");
                return res;
            }
            // The stored record is loaded by ID, and its stored type must be one of this site's
            // types or the default "0". Otherwise the record is reported as not found with 20004,
            // even if it exists under another site.
            mod = GetModelbyId(model.ID);
            if (mod == null || !GetWebInfoChannelType(webId).ContainsKey(mod.WebInfoChannelTypeId.ToString()))
            {
                res.Set(false, 20004, "未找到该信息！");
                return res;
            }
            //同步信息并处理差异
            UI.SetChangeValue(mod, model, GetFormValidator(webId, "1").GetFormValidatorItemArray(), null, true);
            if (ChannelConfigServices.Update(mod))
            {
                RemoveCache();
                // The returned model is the stored record after the changes were applied.
                res.Set(true, 20005, "操作成功！", mod);
            }
            else
            {
                res.Set(false, 20006, "操作失败！");
            }
            return res;
        }

        /// <summary>
        /// 根据ID获取栏目参数类
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static ChannelConfig GetModelbyId(long ID)
        {
            // Reads straight from the service, with no cache. Insert, Update, the delete methods
            // and the toggles all use this uncached read.
            return ChannelConfigServices.GetModelbyId(ID);
        }
        /// <summary>
        /// 根据webInfoChannelTypeId和name获取栏目参数类
        /// </summary>
        /// <param name="webInfoChannelTypeId">栏目类型Id</param>
        /// <param name="name">参数名</param>
        /// <returns></returns>
        public static ChannelConfig GetModelbyName(long webInfoChannelTypeId, string name)
        {
            // Both the type ID and the name must match exactly; the lambda is an expression tree,
            // so it is handed to the data layer as a query condition.
            Expression<Func<ChannelConfig, bool>> where = li => li.WebInfoChannelTypeId == webInfoChannelTypeId && li.Name == name;

            // At most one row is requested, ordered by ID ascending (isDesc defaults to false), so
            // when duplicates exist the one with the lowest ID is returned.
            IList<ChannelConfig> list = GetAllList(1, where, m => m.ID);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            // Returns null when no row matches or when the data layer returns null.
            return null;
        }
        /// <summary>
        /// 根据ID获取实体——缓存方法
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ChannelConfig GetModelbyCacheId(long id)
        {
            // The key is Command, an underscore and the ID, for example "ChannelConfig_42", so
            // RemoveCache's prefix covers it.
            string Key = Command + "_" + id;
            ChannelConfig model = (ChannelConfig)CacheHelper.Get(Key);
            if (model == null)
            {
                // On a cache miss the record comes from the database.
                model = GetModelbyId(id);
                // Only records that exist are stored, so an ID with no record is looked up again
                // in the database on each call.
                if (model != null)
                {
                    CacheHelper.Set(Key, model);
                }
            }
            return model;
        }

        /// <summary>
        /// 根据 主键ID删除指定的栏目参数类
        /// </summary>
        /// <param name="id">当前栏目参数类主键ID</param>
        public static ResultModel DeletebyId(long id, long webId)
        {
            // Codes 3000 to 3003 belong to this method; webId is not read in this body.
            ResultModel res = new ResultModel(Command);
            // An ID with no record gets 3000 before any delete is attempted.
            if (GetModelbyId(id) == null)
            {
                res.Set(false, 3000, "该条信息不存在！");
                return res;
            }

            if (ChannelConfigServices.DeletebyId(id))
            {
                RemoveCache();
                // The message reports one deleted row, matching the single ID passed in.
                res.Set(true, 3002, "操作成功！成功删除了1条数据！");
            }
            else
            {
                res.Set(false, 3003, "操作失败！");
            }
            return res;
        }

        /// <summary>
        /// 批量删除栏目参数类
        /// </summary>
        /// <param name="idlist"></param>
        /// <returns></returns>
        public static ResultModel DeleteList(IList<long> idlist, long webId)
        {
            // Codes 4000 are used for an empty or unknown selection; success and failure reuse
            // 3004 and 3005.
            ResultModel res = new ResultModel(Command);
            if (idlist == null || idlist.Count == 0)
            {
                res.Set(false, 4000, "请选择要删除的信息！");
                return res;
            }
            // The submitted IDs are first matched against stored rows, so only IDs that exist are
            // deleted. For example, [3, 99] with no row 99 deletes only row 3, and an ID listed
            // twice is deleted once.
            IList<ChannelConfig> list = GetAllList(0, li => idlist.Contains(li.ID), null);
            // When none of the submitted IDs exists, the same 4000 message is returned as for an
            // empty list.
            if (list == null || list.Count == 0)
            {
                res.Set(false, 4000, "请选择要删除的信息！");
                return res;
            }
            // The IDs are rebuilt from the loaded rows rather than taken from the input, so the
            // service receives only IDs that exist.
            List<long> id = new List<long>();
            foreach (var m in list)
            {
                id.Add(m.ID);
            }
            // All rows are deleted in one service call, and the cache is cleared only when that
            // call reports success.
            if (ChannelConfigServices.DeleteList(id))
            {
                RemoveCache();
                res.Set(true, 3004, "操作成功！");
            }
            else
            {
                res.Set(false, 3005, "操作失败！");
            }
            return res;
        }

        /// <summary>
        /// 修改IsDisplay
        /// </summary>
        /// <returns></returns>
        public static ResultModel IsDisplay(long Id, bool status)
        {
            // The toggles share codes 6000 to 6002 and follow the same steps: load by ID, change
            // one flag, save the whole record, clear the cache.
            ResultModel res = new ResultModel(Command);
            ChannelConfig model = GetModelbyId(Id);
            if (model == null)
            {
                res.Set(false, 6000, "获取信息失败！");
                return res;
            }
            // Only IsDisplay changes, and the whole loaded record is written back. Turning it off
            // removes the record from GetCacheList unless IsDisabled is on.
            model.IsDisplay = status;
            //更新栏目参数类记录
            if (ChannelConfigServices.Update(model))
            {
                RemoveCache();
                res.Set(true, 6001, "操作成功！");
            }
            else
            {
                res.Set(false, 6002, "操作失败！");
            }
            return res;
        }
        /// <summary>
        /// 修改禁止操作
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public static ResultModel IsDisabled(long Id, bool status)
        {
            ResultModel res = new ResultModel(Command);
            ChannelConfig model = GetModelbyId(Id);
            if (model == null)
            {
                res.Set(false, 6000, "获取信息失败！");
                return res;
            }
            // Only IsDisabled changes. It is the second flag that keeps a record in GetCacheList.
            model.IsDisabled = status;
            //更新栏目参数类记录
            if (ChannelConfigServices.Update(model))
            {
                RemoveCache();
                res.Set(true, 6001, "操作成功！");
            }
            else
            {
                res.Set(false, 6002, "操作失败！");
            }
            return res;
        }


        /// <summary>
        /// 修改IsRequired
        /// </summary>
        /// <returns></returns>
        public static ResultModel IsRequired(long Id, bool status)
        {
            ResultModel res = new ResultModel(Command);
            ChannelConfig model = GetModelbyId(Id);
            if (model == null)
            {
                res.Set(false, 6000, "获取信息失败！");
                return res;
            }
            // Only IsRequired changes; it does not affect which records GetCacheList returns.
            model.IsRequired = status;
            //更新栏目参数类记录
            if (ChannelConfigServices.Update(model))
            {
                RemoveCache();
                res.Set(true, 6001, "操作成功！");
            }
            else
            {
                res.Set(false, 6002, "操作失败！");
            }
            return res;
        }

        /// <summary>
        /// 批量复制栏目参数类
        /// </summary>
        /// <param name="idlist"></param>
        /// <returns></returns>
        public static ResultModel CopyList(IList<long> idlist)
        {
            // Codes 5000 to 5004 belong to this method.
            ResultModel res = new ResultModel(Command);
            if (idlist == null || idlist.Count == 0)
            {
                res.Set(false, 5000, "请选择要复制的信息！");
                return res;
            }
            // As in DeleteList, the submitted IDs are matched against stored rows, so only IDs
            // that exist are copied.
            IList<ChannelConfig> list = GetAllList(0, li => idlist.Contains(li.ID), null);
            if (list == null || list.Count == 0)
            {
                res.Set(false, 5002, "请选择要复制的信息！");
                return res;
            }
            List<ChannelConfig> listmodel = new List<ChannelConfig>();
            foreach (var m in list)
            {
                // Each stored row is copied into a fresh ChannelConfig through CopyToModel, and
                // the copy is what gets inserted.
                listmodel.Add(m.CopyToModel(new ChannelConfig()));
            }
            // All copies are inserted in one service call, and success is reported only if that
            // call succeeds.
            if (ChannelConfigServices.InsertList(listmodel))
            {
                RemoveCache();
                res.Set(true, 5003, "操作成功！");
            }
            else
            {
                res.Set(false, 5004, "操作失败！");
            }
            return res;
        }

        #endregion

        #region 标准方法
        /// <summary>
        /// 获取分页对象集合
        /// </summary>
        /// <param name="pageSize">每页显示数</param>
        /// <param name="pageIndex">当前页码</param>
        /// <param name="doCount">记录总数</param>
        /// <param name="linqOrder">排序方式</param>
        /// <param name="isDesc">是否倒序</param>
        /// <param name="linqWhere">查询条件 null为查询所有</param>
        /// <returns>ChannelConfig分页对象集合</returns>
        public static IList<ChannelConfig> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<Func<ChannelConfig, object>> linqOrder = null, bool isDesc = false, Expression<Func<ChannelConfig, bool>> linqWhere = null)
        {
            // pageSize and pageIndex are passed on as given; the total row count matching
            // linqWhere comes back through doCount.
            return MySystemDataServiceBase<ChannelConfig>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }
        /// <summary>
        /// 获取分页对象集合——方法扩展
        /// </summary>
        /// <param name="pageSize">每页显示数</param>
        /// <param name="pageIndex">当前页码</param>
        /// <param name="doCount">记录总数</param>
        /// <param name="linqOrder">排序方式（根据字段）</param>
        /// <param name="linqWhere">查询条件 null为查询所有</param>
        /// <returns></returns>
        public static IList<ChannelConfig> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<ChannelConfig, object>>, bool> linqOrder, Expression<Func<ChannelConfig, bool>> linqWhere = null)
        {
            // This overload takes several sort keys, each mapped to its own descending flag,
            // instead of one key and one flag.
            return MySystemDataServiceBase<ChannelConfig>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }


        /// <summary>
        /// 获取指定条数的集合
        /// </summary>
        /// <param name="count">要获取的条数 0为无限</param>
        /// <param name="linqWhere">查询条件 null为查询所有</param>
        /// <param name="linqOrder">排序方式</param>
        /// <param name="isDesc">排序方式（false：正序，true：倒序）</param>
        /// <returns></returns>
        public static IList<ChannelConfig> GetAllList(int count = 0, Expression<Func<ChannelConfig, bool>> linqWhere = null, Expression<Func<ChannelConfig, object>> linqOrder = null, bool isDesc = false)
        {
            // Used with count 1 in GetModelbyName and count 0 in DeleteList, CopyList and
            // GetCacheList.
            return MySystemDataServiceBase<ChannelConfig>.GetAllList(count, linqWhere, linqOrder, isDesc);
        }
        /// <summary>
        /// 获取全部集合——方法扩展
        /// </summary>
        /// <param name="count"></param>
        /// <param name="linqWhere"></param>
        /// <param name="linqOrder">排序方式（根据字段）</param>
        /// <returns></returns>
        public static IList<ChannelConfig> GetAllList(int count, Expression<Func<ChannelConfig, bool>> linqWhere, Dictionary<Expression<Func<ChannelConfig, object>>, bool> linqOrder)
        {
            // This overload pairs a row count with the dictionary form of multi-key sorting.
            return MySystemDataServiceBase<ChannelConfig>.GetAllList(count, linqWhere, linqOrder);
        }
        #endregion
        #endregion

        /// <summary>
        /// 根据webInfoChannelTypeId获取缓存数据
        /// </summary>
        /// <param name="webInfoChannelTypeId"></param>
        /// <returns></returns>
        public static IList<ChannelConfig> GetCacheList(long webInfoChannelTypeId)
        {
            // The key is Command plus "_GetCacheList_" plus the type ID, for example
            // "ChannelConfig_GetCacheList_5", so RemoveCache's prefix covers it.
            return CacheHelper.GetOrSet(Command + "_GetCacheList_" + webInfoChannelTypeId, () =>
            {
                // The condition starts from an always-true expression and is combined with And, so
                // the result is still one expression tree for the data layer.
                Expression<Func<ChannelConfig, bool>> where = MyExtensions.True<ChannelConfig>();
                where = MyExtensions.And(where, m => m.WebInfoChannelTypeId == webInfoChannelTypeId && (m.IsDisplay || m.IsDisabled));
                // The list holds records of the given type whose IsDisplay or IsDisabled is set,
                // ordered by Pid ascending. For example, Pid values 3, 1 and 2 come back as 1, 2,
                // 3.
                IList<ChannelConfig> list = ChannelConfigManager.GetAllList(0, where, m => m.Pid, false);
                // The list is stored under the same key explicitly only when it has rows.
                if (list != null && list.Count > 0)
                {
                    CacheHelper.Set(Command + "_GetCacheList_" + webInfoChannelTypeId, list);
                }
                // The list is returned whether or not it was stored, and may be empty or null.
                return list;
            });
        }
        /// <summary>
        /// 获取总条数
        /// </summary>
        /// <returns>返回总条数</returns>
        public static long GetCount(Expression<Func<ChannelConfig, bool>> linqWhere = null)
        {
            // A null condition is passed through unchanged to the data layer's count.
            return MySystemDataServiceBase<ChannelConfig>.GetCount(linqWhere);
        }

	}
}
