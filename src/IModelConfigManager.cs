/*
 * Manages a table of form-field definitions: each TConfigModel row names one public property of
 * TModel and gives its title, input control, default value, prompts and validation rules. All
 * members are static, and every call gets a new TConfigServices instance for database access, so
 * shared state lives only in the database and in CacheHelper. GetGrid and GetFormValidator build
 * the admin list and the edit form for these rows. Insert, Update, the deletes and CopyList change
 * rows and call RemoveCache after each successful write. GetCacheList and GetUseFormValidator turn
 * the visible rows into a cached runtime validator for TModel forms, so a write also invalidates
 * that validator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanravia;
using Lanravia.DAL;
using Lanravia.Enum;
using Lanravia.Models;

namespace Lanravia
{
    /// <summary>
    /// The three type parameters work together: TConfigServices is the data service, TConfigModel
    /// is the stored field-definition row, and TModel is the class whose public properties supply
    /// the selectable field names.
    /// </summary>
    public class IModelConfigManager<TConfigServices, TConfigModel, TModel>
        where TConfigServices : IModelConfigServices<TConfigModel, TModel>, new()
        where TConfigModel : IModelConfig<TModel>, new()
        where TModel : class, new()
    {
        /// <summary>
        /// 获取写入数据库对象
        /// </summary>
        /// <returns></returns>
        public static TConfigServices GetWriteContext()
        {
            // The new() constraint makes this call valid, and every caller in this class gets a
            // fresh service object, so no connection or context is held between operations.
            return Activator.CreateInstance<TConfigServices>();
        }

        #region  属性
        /// <summary>
        /// 获取Api类型
        /// </summary>
        public static string apiController
        {
            // Derived from the row type's name, so a row type named X routes grid data and
            // multi-row buttons to "X_ApiManager".
            get { return typeof(TConfigModel).Name + "_ApiManager"; }
        }

        /// <summary>
        /// 获取Page类型
        /// </summary>
        public static string pageController
        {
            // The page controller that hosts the Add and Edit pages opened from grid buttons.
            get { return typeof(TConfigModel).Name + "_Manager"; }
        }
        /// <summary>
        /// 获取Command类型
        /// </summary>
        public static string Command
        {
            // The row type's name acts as the shared prefix for cache keys, menu permission names
            // (for example "XEdit") and action names (for example "XList").
            get { return typeof(TConfigModel).Name; }
        }
        #endregion

        #region 表格、表单验证获取
        /// <summary>
        /// 获取表格
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        public static UIContextBase.FlexiGrid GetGrid(long webId)
        {
            // The control list is read once here and captured by the DoNetControl column lambda
            // below, which maps each row's enum value to display text instead of showing the raw
            // enum.
            var dlist = UI.GetDoNetControlList();
            // Rows are loaded with paging from the apiController action Command + "List". The
            // columns show the row's ID, title, property name, required flag, sort order (Pid),
            // visibility and control.
            var gird = UIContextBase.SimpleGrid(apiController, Command + "List").SetUsePager(true).AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<TConfigModel>(m => m.ID), false, "left", 50, false, false))
                .AddGridColumn(new GridColumn("标题", "Title", GridServiceFun.Creat<TConfigModel>(m => m.Title), false, "left", 100, false, false))
                .AddGridColumn(new GridColumn("属性名", "Name", GridServiceFun.Creat<TConfigModel>(m => m.Name), false, "left", 100, false, false))
                .AddGridColumn(new GridColumn("必填", "IsRequired", GridServiceFun.Creat<TConfigModel>(m => m.IsRequired ? "必填" : ""), false, "left", 50, false, false))
                .AddGridColumn(new GridColumn("排序", "Pid", GridServiceFun.Creat<TConfigModel>(m => m.Pid), false, "left", 60, false, false))
                .AddGridColumn(new GridColumn("显示", "IsDisplay", GridServiceFun.Creat<TConfigModel>(m => m.IsDisplay ? "显示" : "隐藏"), false, "left", 60, false, false))
                .AddGridColumn(new GridColumn("控件", "DoNetControl", GridServiceFun.Creat<TConfigModel>(m => dlist.GetStringValue(m.DoNetControl.ToString(), "")), false, "left", 100, false, false));
            // With no signed-in principal, all action buttons are skipped, but the search fields
            // below are still added.
            var user = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (user != null && user.UserModel != null)
            {
                #region 表格栏操作
                //查看权限
                if (AdminHelper.CheckMenus(user.UserModel, Command + "Edit").success)
                {
                    //修改
                    gird.AddGridColumnButton(new GridColumnButton(pageController, GridColumnButtonType.OpenUrl, "修改", "Edit_ID", GridServiceFun.Creat<TConfigModel>(m => m.ID), "edit", Command + "Edit?id={id}", "", false, "center", 60, false, false));
                }
                #endregion

                #region 表格栏按钮操作
                //添加权限
                if (AdminHelper.CheckMenus(user.UserModel, Command + "Add").success)
                {
                    // Add opens Command + "Add" on the page controller. It differs from Copy and
                    // Delete, which post selected rows to apiController.
                    gird.AddGridButton(new GridButton(pageController, GridButtonType.OpenUrl, "Add", "添加", Command + "Add", "add", " "));
                    // Copy sits inside the Add permission block, so it appears only when the user
                    // can add rows and the site configuration has isDeBug set.
                    if (WebConfigManager.GetConfigByCache().isDeBug)
                    {
                        // Copy posts the selected IDs to Command + "Copy", which leads to
                        // CopyList.
                        gird.AddGridButton(new GridButton(apiController, GridButtonType.Multiple, "Post", "复制", Command + "Copy", "post", " "));
                    }
                }

                //删除权限
                if (AdminHelper.CheckMenus(user.UserModel, Command + "Delete").success)
                {
                    // Delete posts the selected rows to Command + "Delete", which leads to
                    // DeleteList.
                    gird.AddGridButton(new GridButton(apiController, GridButtonType.Multiple, "Delete", "删除", Command + "Delete", "delete", " "));
                }
                #endregion
            }
            // These search fields filter on Title and Name and are added for every caller.
            gird.AddGridSearch(new GridSearch(DoNetControl.TextBox, false, "Title", "参数标题", "", 0, "", ""))
                .AddGridSearch(new GridSearch(DoNetControl.TextBox, true, "Name", "参数名", "", 0, "", ""));
            // A new grid is built on every call, because the buttons depend on the current user's
            // permissions.
            return gird;
        }

        /// <summary>
        /// 获取表单验证
        /// </summary>
        /// <param name="webId"></param>
        /// <param name="groupName">表单分组名</param>
        /// <returns></returns>
        public static UIContextBase.FormValidator GetFormValidator(long webId, string groupName)
        {
            // Defines the edit form for a field-definition row itself. Insert and Update call it
            // with group "1" and use its Check, and Update also uses its item list to decide which
            // fields to copy. It is built fresh on each call and is not cached.
            var fv = UIContextBase.SimpleFormValidator("基本信息", typeof(TConfigModel).Name + "_GetFormValidator").SetGroup(groupName).AddFormValidatorItem(op =>
            {
                // A Size rule of 1 to 100 makes the title required, with a length limit of 100
                // characters.
                op.Creat("标题", "Title", DoNetControl.TextBox).SetDefaultValue("").SetOnShow("请输入标题", "请输入标题", "标题不能留空").SetInputValidator(new InputValidator(FormValidType.Size, "1", "100", "标题请输入1-100字符"));
            }).AddFormValidatorItem(op =>
            {
                // Name choices come from GetColumnList() without the empty entry, and the minimum
                // size of 1 forces a selection.
                op.Creat("字段名", "Name", DoNetControl.ChosenSelect).SetDefaultValue("").SetOnShow("请选择字段名", "请选择字段名", "请选择字段名").SetParam(GetColumnList()).SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择字段名"));
            }).AddFormValidatorItem(op =>
            {
                // The control choices come from the same list that GetGrid uses to display the
                // control column.
                op.Creat("控件", "DoNetControl", DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(UI.GetDoNetControlList()).SetOnShow("请选择控件", "请选择控件", "请选择控件").SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择控件"));
            }).AddFormValidatorItem(op =>
            {
                // Pid is the sort order. The grid shows it, and GetCacheList orders by it
                // ascending, so this value sets field order in the generated form.
                op.Creat("排序", "Pid", DoNetControl.TextBox).SetDefaultValue("").SetOnShow("请输入排序", "请输入排序", "排序不能留空").SetInputValidator(new InputValidator(FormValidType.Number, "0", long.MaxValue.ToString(), "排序请输入[0-" + long.MaxValue.ToString() + "]之间的数字"));
            }).AddFormValidatorItem(op =>
            {
                // Param is passed unchanged to SetParam in GetUseFormValidator. An empty value is
                // allowed, up to 200 characters.
                op.Creat("参数", "Param", DoNetControl.TextBox).SetDefaultValue("").SetOnShow("请输入参数", "请输入参数", "").SetInputValidator(new InputValidator(FormValidType.Size, "0", "200", "参数请输入200字符以内"));
            }).AddFormValidatorItem(op =>
            {
                op.Creat("默认值", "DefaultValue", DoNetControl.TextBox).SetDefaultValue("").SetOnShow("请输入默认值", "请输入默认值", "");
            }).AddFormValidatorItem(op =>
            {
                op.Creat("默认提示", "OnShow", DoNetControl.TextBox).SetDefaultValue("").SetOnShow("请输入默认提示", "请输入默认提示", "").SetInputValidator(new InputValidator(FormValidType.Size, "0", "500", "默认提示请输入500字符以内"));
            }).AddFormValidatorItem(op =>
            {
                // For switch controls, the first prompt holds the two state labels separated by
                // "|".
                op.Creat("是否显示", "IsDisplay", DoNetControl.Switch).SetDefaultValue("").SetOnShow("显示|隐藏", "请选择是否显示", "");
            }).AddFormValidatorItem(op =>
            {
                op.Creat("禁止操作", "IsDisabled", DoNetControl.Switch).SetDefaultValue("").SetOnShow("禁止操作|允许操作", "请选择是否禁止操作", "");
            }).AddFormValidatorItem(op =>
            {
                op.Creat("必填项", "IsRequired", DoNetControl.Switch).SetDefaultValue("").SetOnShow("必填项|可选项", "请选择是否必填项", "");
            }).AddFormValidatorItem(op =>
            {
                // The chosen type becomes the first argument of the runtime InputValidator, which
                // then uses MinLength and MaxLength.
                op.Creat("限制类型", "FormValidType", DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(UI.GetFormValidTypeList()).SetOnShow("请选择限制类型", "请选择限制类型", "请选择限制类型").SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择限制类型"));
            }).AddFormValidatorItem(op =>
            {
                // MinLength and MaxLength are stored as text and are later passed as strings to
                // the runtime InputValidator, so a number such as 100 is kept as the string "100".
                op.Creat("最小值", "MinLength", DoNetControl.TextBox).SetDefaultValue("").SetOnShow("请输入最小值", "请输入最小值", "").SetInputValidator(new InputValidator(FormValidType.Size, "0", "100", "最小值请选择100字符以内"));
            }).AddFormValidatorItem(op =>
            {
                op.Creat("最大值", "MaxLength", DoNetControl.TextBox).SetDefaultValue("").SetOnShow("请输入最大值", "请输入最大值", "").SetInputValidator(new InputValidator(FormValidType.Size, "0", "100", "最大值请选择100字符以内"));
            }).AddFormValidatorItem(op =>
            {
                // In GetUseFormValidator, the length or range rule is applied only when this text
                // is non-empty, so leaving it blank turns off that rule even when MinLength or
                // MaxLength is set.
                op.Creat("校验错误提示", "LengthError", DoNetControl.TextBox).SetDefaultValue("").SetOnShow("请输入校验错误提示", "请输入校验错误提示", "").SetInputValidator(new InputValidator(FormValidType.Size, "0", "500", "校验错误提示请输入500字符以内"));
            }).AddFormValidatorItem(op =>
            {
                // Uses GetColumnList(true), which adds an empty "无" entry, and the minimum size of
                // 0 allows choosing it. An empty key means no equality check is added at runtime.
                op.Creat("重复值字段", "EqFieldKey", DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(GetColumnList(true)).SetOnShow("请选择重复值字段", "请选择重复值字段", "").SetInputValidator(new InputValidator(FormValidType.Size, "0", int.MaxValue.ToString(), "请选择重复值字段"));
            }).AddFormValidatorItem(op =>
            {
                op.Creat("重复错误提示", "EqFieldError", DoNetControl.TextBox).SetDefaultValue("").SetOnShow("请输入重复错误提示", "请输入重复错误提示", "").SetInputValidator(new InputValidator(FormValidType.Size, "0", "500", "重复错误提示请输入500字符以内"));
            }).AddFormValidatorItem(op =>
            {
                // A choice other than RegexEnum.none also requires ValidError, which Insert and
                // Update check separately.
                op.Creat("正则验证", "ValidList", DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(UI.GetValidTypeList()).SetOnShow("请选择正则验证", "请选择正则验证", "").SetInputValidator(new InputValidator(FormValidType.Size, "0", int.MaxValue.ToString(), "请选择正则验证"));
            }).AddFormValidatorItem(op =>
            {
                op.Creat("正则错误提示", "ValidError", DoNetControl.TextBox).SetDefaultValue("").SetOnShow("请输入正则错误提示", "请输入正则错误提示", "").SetInputValidator(new InputValidator(FormValidType.Size, "0", "500", "正则错误提示请输入500字符以内"));
            });
            // The result is not cached here. Insert and Update run it on every call.
            return fv;
        }
        /// <summary>
        /// 获取字段列表
        /// </summary>
        /// <param name="isEmpty">是否包含空值</param>
        /// <returns></returns>
        public static Dictionary<string, string> GetColumnList(bool isEmpty = false)
        {
            // The cache key includes the flag, so the two variants are cached apart. For example,
            // with Command "X" and isEmpty true, the key is "X_GetColumnList_True" (bool.ToString
            // gives "True"). The "X_" prefix lets RemoveCache clear both.
            return CacheHelper.GetOrSet(Command + "_GetColumnList_" + isEmpty, () =>
            {
                var list = new Dictionary<string, string>();
                // The empty-key "无" entry is added before any property, so it appears first in the
                // select list.
                if (isEmpty) list.Add("", "无");
                try
                {
                    // Only public instance properties are included, and inherited public
                    // properties are part of that set.
                    var mlist = typeof(TModel).GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                    if (mlist != null)
                    {
                        // A null service or a null exclusion list falls back to an empty list.
                        // Property names are lower-cased before the Contains test, so the
                        // exclusion list matches only in lowercase.
                        var elist = GetWriteContext()?.UnIncludeColumns() ?? new List<string>();
                        foreach (var p in mlist)
                        {
                            if (!elist.Contains(p.Name.ToLower()))
                            {
                                // Assigning through the indexer, rather than calling Add, means a
                                // repeated name overwrites the earlier entry instead of throwing.
                                list[p.Name] = p.Name;
                            }
                        }
                    }
                }
                catch { }
                return list;
            });
        }
        #endregion

        #region 缓存管理
        /// <summary>
        /// 移除当前后台应用多有缓存
        /// </summary>
        public static void RemoveCache()
        {
            // Removes every entry whose key starts with Command + "_". For Command "X", this
            // clears "X_GetColumnList_False", "X_GetCacheList_" and each
            // "X_GetCacheGetFormValidator_<group>_".
            CacheHelper.RemoveStart(Command + "_");
        }
        #endregion

        #region 数据相关操作
        /// <summary>
        /// 添加数据
        /// </summary>
        /// <param name="model"></param>
        /// <param name="webId"></param>
        /// <returns></returns>
        public static ResultModel Insert(TConfigModel model, long webId)
        {
            // This result is used only for the null-model case. Check returns the result object
            // used from here on.
            var rd = new ResultModel(Command);
            if (model == null)
            {
                rd.Set(false, 10000, "获取信息失败！");
                return rd;
            }
            //检查数据格式
            rd = GetFormValidator(webId, "1").Check(model);
            // A failing field rule is returned as Check produced it, with its own code and
            // message.
            if (!rd.success)
            {
                return rd;
            }
            else
            {
                // The result from Check is reused for every later outcome, so it is set to Command
                // first, as a new result is at construction.
                rd.Set(Command);
            }
            // These two rules link fields, which the per-field validator cannot express. A chosen
            // regex needs ValidError, and an equality field needs EqFieldError. Code 1007 is
            // shared with Update.
            if ((model.ValidList != RegexEnum.none) && string.IsNullOrWhiteSpace(model.ValidError))
            {
                rd.Set(false, 10002, "请输入正则错误提示!");
                return rd;
            }
            else if ((!string.IsNullOrWhiteSpace(model.EqFieldKey)) && string.IsNullOrWhiteSpace(model.EqFieldError))
            {
                rd.Set(false, 1007, "请输入相等字段错误提示!");
                return rd;
            }
            // webId is only checked for an existing record. It is not stored on the row, and it
            // does not limit the Name lookup below.
            if (WebInfoManager.GetModelbyCacheId(webId) == null)
            {
                rd.Set(false, 10001, "当前目录不存在，请刷新后再试！");
                return rd;
            }
            // Names are unique across the whole table, because GetModelbyName filters only by
            // Name.
            var old = GetModelbyName(model.Name);
            if (old != null)
            {
                rd.Set(false, 10003, "该字段信息已存在!");
                return rd;
            }

            // On creation the Last* values copy the Add* values, so a new row shows identical add
            // and last-change stamps.
            model.AddTime = TimeHelper.Now;
            model.AddIP = IPUrlHelper.GetIP();
            model.LastTime = model.AddTime;
            model.LastIP = model.AddIP;
            // The service returns the new ID, and a value of 0 or less is treated as a failed
            // insert.
            model.ID = GetWriteContext().Insert(model);

            if (model.ID > 0)
            {
                // The caches are cleared only after a successful write, so a failed insert leaves
                // the cached lists and validators unchanged.
                RemoveCache();
                rd.Set(true, 10004, "操作成功！", model);
            }
            else
            {
                rd.Set(false, 10005, "操作失败！");
            }
            return rd;
        }
        /// <summary>
        /// 修改数据
        /// </summary>
        /// <param name="model"></param>
        /// <param name="webId"></param>
        /// <returns></returns>
        public static ResultModel Update(TConfigModel model, long webId)
        {
            // The Update codes use the 20000 range, apart from the shared 1007. The checks run in
            // the same order as in Insert.
            var rd = new ResultModel(Command);
            if (model == null)
            {
                rd.Set(false, 20000, "获取信息失败！");
                return rd;
            }
            //检查数据格式
            rd = GetFormValidator(webId, "1").Check(model);
            if (!rd.success)
            {
                return rd;
            }
            else
            {
                rd.Set(Command);
            }
            // These are the same cross-field rules as in Insert and are checked before any
            // database lookup.
            if ((model.ValidList != RegexEnum.none) && string.IsNullOrWhiteSpace(model.ValidError))
            {
                rd.Set(false, 20001, "请输入正则错误提示!");
                return rd;
            }
            else if ((!string.IsNullOrWhiteSpace(model.EqFieldKey)) && string.IsNullOrWhiteSpace(model.EqFieldError))
            {
                rd.Set(false, 1007, "请输入相等字段错误提示!");
                return rd;
            }
            if (WebInfoManager.GetModelbyCacheId(webId) == null)
            {
                rd.Set(false, 20002, "当前目录不存在，请刷新后再试！");
                return rd;
            }
            // Keeping a row's own name is allowed. Only a different row that holds the same Name
            // is rejected. For example, saving ID 5 with a Name held by ID 8 fails with 20003.
            var mm = GetModelbyName(model.Name);
            if (mm != null && mm.ID != model.ID)
            {
                rd.Set(false, 20003, "该字段信息已存在!");
                return rd;
            }
            // The stored row is loaded and the form values are copied onto it. Properties that are
            // not among the form's items keep their stored values, including AddTime and AddIP.
            var old = GetModelbyId(model.ID);
            if (old == null)
            {
                rd.Set(false, 20004, "未找到该信息！");
                return rd;
            }

            //修改数据
            UI.SetChangeValue(old, model, GetFormValidator(webId, "1").GetFormValidatorItemArray());

            // Only the Last* stamps are refreshed. The original Add* stamps stay as they were.
            old.LastTime = TimeHelper.Now;
            old.LastIP = IPUrlHelper.GetIP();

            //修改数据库
            if (GetWriteContext().Update(old))
            {
                // The returned data is the updated stored row, not the incoming model.
                RemoveCache();
                rd.Set(true, 20005, "操作成功！", old);
            }
            else
            {
                rd.Set(false, 20006, "操作失败！");
            }
            return rd;
        }
        /// <summary>
        /// 通过id获取对象
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static TConfigModel GetModelbyId(long ID)
        {
            // Goes straight to the service and bypasses the caches, so it reflects writes at once.
            return GetWriteContext().GetModelbyId(ID);
        }
        /// <summary>
        /// 获取指定对象
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static TConfigModel GetModelbyName(string name)
        {
            // Asks for at most one row matching the name, ordered by ID ascending (isDesc defaults
            // to false).
            var list = GetAllList(1, li => li.Name == name, m => m.ID);
            if (list != null && list.Count > 0)
            {
                return list.First();
            }
            // When nothing matches, default(TConfigModel) is returned. Insert and Update treat a
            // null result as "name is free".
            return default(TConfigModel);
        }
        /// <summary>
        /// 通过ID删除信息
        /// </summary>
        /// <param name="id"></param>
        /// <param name="webId"></param>
        /// <returns></returns>
        public static ResultModel DeletebyId(long id, long webId)
        {
            var rd = new ResultModel(Command);
            //检查数据
            if (GetModelbyId(id) == null)
            {
                rd.Set(false, 3000, "该条信息不存在！");
                return rd;
            }
            //删除数据
            if (GetWriteContext().DeletebyId(id))
            {
                RemoveCache();
                rd.Set(true, 3002, "操作成功！成功删除了1条数据！");
            }
            else
            {
                rd.Set(false, 3003, "操作失败！");
            }
            return rd;
        }
        /// <summary>
        /// 通过id列表删除信息
        /// </summary>
        /// <param name="idlist"></param>
        /// <param name="webId"></param>
        /// <returns></returns>
        public static ResultModel DeleteList(IList<long> idlist, long webId)
        {
            //检查数据
            var rd = new ResultModel(Command);
            // A null or empty ID list is rejected before any database query.
            if (idlist == null || idlist.Count == 0)
            {
                rd.Set(false, 4000, "请选择要删除的信息！");
                return rd;
            }
            //获取数据
            var list = GetAllList(0, li => idlist.Contains(li.ID));
            // If none of the requested IDs exist, the same 4000 result as for an empty input is
            // returned.
            if (list == null || list.Count == 0)
            {
                rd.Set(false, 4000, "请选择要删除的信息！");
                return rd;
            }
            var idlist2 = new List<long>();
            foreach (var l1 in list)
            {
                idlist2.Add(l1.ID);
            }
            //删除数据
            if (GetWriteContext().DeleteList(idlist2))
            {
                RemoveCache();
                rd.Set(true, 3004, "操作成功！");
            }
            else
            {
                rd.Set(false, 3005, "操作失败！");
            }
            return rd;
        }
        #endregion

        #region 数据操作
        /// <summary>
        /// 复制信息列表
        /// </summary>
        /// <param name="idlist"></param>
        /// <returns></returns>
        public static ResultModel CopyList(IList<long> idlist)
        {
            var rd = new ResultModel(Command);
            if (idlist == null || idlist.Count == 0)
            {
                rd.Set(false, 5000, "请选择要复制的信息！");
                return rd;
            }
            // As in DeleteList, only IDs that exist are copied.
            var list = GetAllList(0, li => idlist.Contains(li.ID));
            if (list == null || list.Count == 0)
            {
                rd.Set(false, 5002, "请选择要复制的信息！");
                return rd;
            }
            var list2 = new List<TConfigModel>();
            foreach (var li in list)
            {
                // Each stored row is copied onto a new TConfigModel, and all copies are passed to
                // InsertList in one call. The Insert validation path is not used here.
                list2.Add(li.CopyToModel(new TConfigModel()));
            }
            // One bool result covers the whole batch, and the caches are cleared only when it is
            // true.
            if (GetWriteContext().InsertList(list2))
            {
                RemoveCache();
                rd.Set(true, 5003, "操作成功！");
            }
            else
            {
                rd.Set(false, 5004, "操作失败！");
            }
            return rd;
        }
        #endregion

        #region 获取数据
        /// <summary>
        /// 分页获取数据
        /// </summary>
        /// <param name="pageSize">分页大小</param>
        /// <param name="pageIndex">页码</param>
        /// <param name="doCount">返回总数</param>
        /// <param name="linqOrder">排序</param>
        /// <param name="isDesc">是否倒序，linqOrder为单个字段排序有效</param>
        /// <param name="linqWhere">范围</param>
        /// <returns></returns>
        public static IList<TConfigModel> GetAllList(int pageSize, int pageIndex, out long doCount, System.Linq.Expressions.Expression<Func<TConfigModel, object>> linqOrder = null, bool isDesc = false, System.Linq.Expressions.Expression<Func<TConfigModel, bool>> linqWhere = null)
        {
            // isDesc applies only when linqOrder is a single expression. doCount returns the total
            // number of matching rows, not the page size.
            return GetWriteContext().GetAllListData(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }
        /// <summary>
        /// 分页获取数据
        /// </summary>
        /// <param name="pageSize">分页大小</param>
        /// <param name="pageIndex">页码</param>
        /// <param name="doCount">返回总数</param>
        /// <param name="linqOrder">排序</param>
        /// <param name="linqWhere">范围</param>
        /// <returns></returns>
        public static IList<TConfigModel> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<System.Linq.Expressions.Expression<Func<TConfigModel, object>>, bool> linqOrder, System.Linq.Expressions.Expression<Func<TConfigModel, bool>> linqWhere = null)
        {
            // For ordering by several fields, each expression in the dictionary is paired with a
            // bool. The call is passed to the service's paged overload.
            return GetWriteContext().GetAllListData(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="count">最大返回数量</param>
        /// <param name="linqWhere">范围</param>
        /// <param name="linqOrder">排序</param>
        /// <param name="isDesc"></param>
        /// <returns></returns>
        public static IList<TConfigModel> GetAllList(int count = 0, System.Linq.Expressions.Expression<Func<TConfigModel, bool>> linqWhere = null, System.Linq.Expressions.Expression<Func<TConfigModel, object>> linqOrder = null, bool isDesc = false)
        {
            // Callers in this class pass count 1 for a single lookup and 0 when they want every
            // matching row.
            return GetWriteContext().GetAllListData(count, linqWhere, linqOrder, isDesc);
        }
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="count">最大返回数量</param>
        /// <param name="linqWhere">范围</param>
        /// <param name="linqOrder">排序</param>
        /// <returns></returns>
        public static IList<TConfigModel> GetAllList(int count, System.Linq.Expressions.Expression<Func<TConfigModel, bool>> linqWhere, Dictionary<System.Linq.Expressions.Expression<Func<TConfigModel, object>>, bool> linqOrder)
        {
            // The dictionary form of ordering is passed to the service's unpaged overload.
            return GetWriteContext().GetAllListData(count, linqWhere, linqOrder);
        }
        /// <summary>
        /// 获取缓存列表
        /// </summary>
        /// <returns></returns>
        public static IList<TConfigModel> GetCacheList()
        {
            // Only rows with IsDisplay set are cached, ordered by Pid ascending. Hidden rows
            // therefore never reach GetUseFormValidator, and any write clears this entry through
            // RemoveCache.
            return CacheHelper.GetOrSet<IList<TConfigModel>>(Command + "_GetCacheList_", () =>
            {
                return GetAllList(0, linqWhere: li => li.IsDisplay, linqOrder: m => m.Pid);
            });
        }
        /// <summary>
        /// 获取数量
        /// </summary>
        /// <param name="linqWhere">范围</param>
        /// <returns></returns>
        public static long GetCount(System.Linq.Expressions.Expression<Func<TConfigModel, bool>> linqWhere = null)
        {
            // A null filter is passed to the service unchanged.
            return GetWriteContext().GetCountNumber(linqWhere);
        }
        /// <summary>
        /// 获取自定义表单验证
        /// </summary>
        /// <param name="groupName">表单分组名</param>
        /// <returns></returns>
        public static UIContextBase.FormValidator GetUseFormValidator(string groupName = "1")
        {
            // The key includes the group name, so each group caches its own validator. For
            // example, with Command "X" and the default group "1", the key is
            // "X_GetCacheGetFormValidator_1_".
            return CacheHelper.GetOrSet<UIContextBase.FormValidator>(Command + "_GetCacheGetFormValidator_" + groupName + "_", () =>
            {
                var fv = UIContextBase.SimpleFormValidator("基本信息", Command + "_GetUseFormValidator_").SetGroup(groupName);
                // The rows come from the cache, so field order follows Pid and hidden rows are
                // left out.
                var list = GetCacheList();
                if (list != null && list.Count > 0)
                {
                    foreach (var li in list)
                    {
                        // The lambda captures li. A foreach variable is new on each pass, so each
                        // item is built from its own row.
                        fv.AddFormValidatorItem(op =>
                        {
                            // A blank OnShow falls back to Title + "是必填项". For a required row
                            // titled "电话" with no OnShow, all three prompts become "电话是必填项". A
                            // non-required row passes "" as the third prompt.
                            var onshow = string.IsNullOrWhiteSpace(li.OnShow) ? (li.Title + "是必填项") : li.OnShow;
                            op.Creat(li.Title, li.Name, li.DoNetControl).SetDefaultValue(li.DefaultValue).SetParam(li.Param ?? "").SetDisable(li.IsDisabled).SetOnShow(onshow, onshow, li.IsRequired ? onshow : "");
                            // The length or range rule depends only on LengthError being
                            // non-empty. Null MinLength or MaxLength values become "".
                            if (!string.IsNullOrWhiteSpace(li.LengthError))
                            {
                                op.SetInputValidator(new InputValidator(li.FormValidType, li.MinLength ?? "", li.MaxLength ?? "", li.LengthError));
                            }
                            if (li.ValidList != RegexEnum.none)
                            {
                                // Each row supports one regex type, combined with the fixed And
                                // compare type and gi parameter.
                                op.SetRegexValidator(new RegexValidator(new RegexEnum[] { li.ValidList }, li.ValidError, RegexValidatorCompareType.And, RegexValidatorParam.gi));
                            }
                            // The equality check needs both the key and its error text. Values are
                            // compared as strings for equality with the named field.
                            if (!string.IsNullOrWhiteSpace(li.EqFieldKey) && !string.IsNullOrWhiteSpace(li.EqFieldError))
                            {
                                op.SetCompareValidator(new CompareValidator(li.EqFieldKey, li.EqFieldError, Operateor.Equal, DataType.String));
                            }
                        });
                    }
                }
                // The validator that is built is cached and returned to later callers until
                // RemoveCache runs.
                return fv;
            });
        }
        #endregion
    }
}
