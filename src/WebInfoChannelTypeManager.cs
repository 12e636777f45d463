/*
 * Runs the back-office side of channel types (WebInfoChannelType records): it builds the admin
 * grid and edit form, validates and saves records, copies, deletes and toggles them, and serves
 * cached lookups. Every write is checked through GetFormValidator, saved through
 * WebInfoChannelTypeServices, and then followed by RemoveCache, whose prefix clearing drops every
 * cache entry this class sets, because each key begins with Command and an underscore. Depending
 * on the record's switches, Insert, Update and Copy also seed article field definitions, channel
 * config rows and permission menus through the Get...List builders, then clear the menu cache.
 * Update, Copy and the deletes compare a record's TargetWebInfoId with
 * WebInfoManager.GetRealChannelTypeWebId(webId) before touching it.
 */
using Lanravia.Enum;
using Lanravia.BLL;
using Lanravia.DAL;
using Lanravia.Models;
using Lanravia.MySystemData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Lanravia
{
    /// <summary>
    /// All members are static and the class keeps no fields, so the only state shared between calls
    /// lives in the database and in CacheHelper entries keyed by Command.
    /// </summary>
    public class WebInfoChannelTypeManager
    {
        /// <summary>
        /// The prefix behind every cache key, the grid name, the permission keys checked in GetGrid
        /// and the action URLs the grid calls. For example, the edit check looks for
        /// "WebInfoChannelTypeEdit". Renaming it renames all of these together, and RemoveCache
        /// then clears only keys built on the new value.
        /// </summary>
        public static string Command
        {
            get { return "WebInfoChannelType"; }
        }

        /// <summary>
        /// Builds the list grid without paging. Columns are always added. Switches and buttons are
        /// added only for the signed-in admin's granted menus, and the Name search box is added
        /// last.
        /// </summary>
        public static UIContextBase.FlexiGrid GetGrid()
        {
            // Both lookups are loaded once, before the grid is built, and the column lambdas
            // capture them. Each row's site and template names therefore come from these
            // dictionaries and not from a query per row.
            var weblist = WebInfoManager.GetWebInfoList();
            var csList = RazorCshtmlManager.GetDictionaryTo();
            var obj = UIContextBase.SimpleGrid(Command + "List").SetUsePager(false)
                .AddGridColumn(new GridColumn("ID", "ID",
                    GridServiceFun.Creat<WebInfoChannelType>(m => m.ID), false, "left", 50, false, false))
                .AddGridColumn(new GridColumn("网站目录", "WebInfoId",
                    GridServiceFun.Creat<WebInfoChannelType>(m => weblist.GetStringValue(m.TargetWebInfoId.ToString()??"")), false, "left", 200, false, false))
                .AddGridColumn(new GridColumn("名称", "Name",
                    GridServiceFun.Creat<WebInfoChannelType>(m => m.Name), false, "left", 200, false, false))
                .AddGridColumn(new GridColumn("Razor列表模板", "RazorCshtmlId",
                    GridServiceFun.Creat<WebInfoChannelType>(m => csList.GetStringValue(m.RazorCshtmlId)), false, "left", 150,
                    false, false))
                .AddGridColumn(new GridColumn("Razor详情模板", "ChildRazorCshtmlId",
                    GridServiceFun.Creat<WebInfoChannelType>(m => csList.GetStringValue(m.ChildRazorCshtmlId)), false, "left", 150,
                    false, false))
                .AddGridColumn(new GridColumn("控制器", "ControllerName",
                    GridServiceFun.Creat<WebInfoChannelType>(m => m.ControllerName), false, "left", 100, false, false))
                .AddGridColumn(new GridColumn("ActionName", "ActionName",
                    GridServiceFun.Creat<WebInfoChannelType>(m => m.ActionName), false, "left", 100, false, false));
            // When there is no principal, or it has no UserModel, the whole permission block is
            // skipped. The grid then has only read-only columns and the search box.
            var user = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (user != null && user.UserModel != null)
            {
                // With edit rights the admin gets two inline switches, which post to the UseOrder
                // and OrderTips actions, and an edit button whose URL takes the row ID in place of
                // {id}.
                if (AdminHelper.CheckMenus(user.UserModel, Command + "Edit").success)
                {
                    obj.AddGridColumnSwitch(new GridColumnSwitch("ApiManager", "使用排序", "IsArticleUseOrder",
                        GridServiceFun.Creat<WebInfoChannelType>(m => m.IsArticleUseOrder), Command + "UseOrder")
                        );
                    obj.AddGridColumnSwitch(new GridColumnSwitch("ApiManager", "排序提示", "IsArticleOrderErrorTips",
                        GridServiceFun.Creat<WebInfoChannelType>(m => m.IsArticleOrderErrorTips), Command + "OrderTips"));
                    obj.AddGridColumnButton(new GridColumnButton(Lanravia.Enum.GridColumnButtonType.OpenUrl, "修改", "Edit_ID", GridServiceFun.Creat<WebInfoChannelType>(m => m.ID), "edit", Command + "Edit?id={id}"));
                }
                // The copy button is added inside the add-rights block, so it needs both add
                // rights and the debug flag from the cached web config. It posts the single
                // selected row to the Copy action.
                if (AdminHelper.CheckMenus(user.UserModel, Command + "Add").success)
                {
                    obj.AddGridButton(new GridButton(Lanravia.Enum.GridButtonType.OpenUrl, "Add", "添加", Command + "Add", "add", " "));
                    if (WebConfigManager.GetConfigByCache().isDeBug == true)
                    {
                        obj.AddGridButton(new GridButton("ApiManager", Lanravia.Enum.GridButtonType.Single, "Post", "复制", Command + "Copy", "post"));
                    }
                }
                // The delete button is a multiple-selection button, so it sends a list of ids,
                // which matches the DeleteList signature.
                if (AdminHelper.CheckMenus(user.UserModel, Command + "Delete").success)
                {
                    obj.AddGridButton(new GridButton("ApiManager", Lanravia.Enum.GridButtonType.Multiple, "Delete", "删除", Command + "Delete", "delete"));
                }
            }
            // The search box filters on the Name field.
            obj.AddGridSearch(new GridSearch(Lanravia.Enum.DoNetControl.TextBox, true, "Name", "栏目类型名称", "", 0L, "", ""));
            return obj;
        }

        /// <summary>
        /// Builds the channel-type edit form. Insert and Update both call it with group "1", once
        /// to Check the posted model and, in Update, a second time for the item array that decides
        /// which fields are copied onto the stored record. A field added here is therefore
        /// validated and saved by both.
        /// </summary>
        public static UIContextBase.FormValidator GetFormValidator(long webId, string groupName)
        {
            // The template dropdowns below list Razor pages for the mapped site id, not for the
            // raw webId the caller passed.
            var realId = WebInfoManager.GetRealChannelTypeWebId(webId);
            var obj = UIContextBase.SimpleFormValidator("基本信息", "WebInfoChannelTypeGetFormValidator_").SetGroup(groupName)
                .AddFormValidatorItem(op =>
                {
                    // Name must be 1 to 100 characters. Insert and Update additionally reject a
                    // name already used for the same webId.
                    op.Creat<WebInfoChannelType>("栏目名称", m => m.Name, Lanravia.Enum.DoNetControl.TextBox)
                        .SetDefaultValue("")
                        .SetOnShow("请输入栏目名称", "请输入栏目名称", "栏目名称不能留空")
                        .SetInputValidator(new InputValidator(FormValidType.Size, "1", "100", "栏目名称请输入1-100字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat<WebInfoChannelType>("控制器", m => m.ControllerName, Lanravia.Enum.DoNetControl.TextBox)
                        .SetDefaultValue("")
                        .SetOnShow("该栏目在前台使用的控制器", "请输入控制器名称", "请输入控制器名称")
                        .SetInputValidator(new InputValidator(FormValidType.Size, "1", "100", "请输入控制器名称"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat<WebInfoChannelType>("ActionName", m => m.ActionName, Lanravia.Enum.DoNetControl.TextBox)
                        .SetDefaultValue("")
                        .SetOnShow("该栏目在前台使用的ActionName", "请输入ActionName", "请输入ActionName")
                        .SetInputValidator(new InputValidator(FormValidType.Size, "1", "100", "请输入ActionName"));
                })
                .AddFormValidatorItem(op =>
                {
                    // The minimum is "0" so that the "0" entry GetRazorPageList puts first
                    // ("无需页面") passes validation, letting a type have no list template.
                    op.Creat<WebInfoChannelType>("Razor列表模板", m => m.RazorCshtmlId,
                            Lanravia.Enum.DoNetControl.ChosenSelect)
                        .SetDefaultValue("")
                        .SetParam(GetRazorPageList(realId))
                        .SetOnShow("该栏目在前台使用的Razor列表模板", "请选择Razor列表模板", "")
                        .SetInputValidator(new InputValidator(FormValidType.Size, "0", int.MaxValue.ToString(), "请选择Razor列表模板"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat<WebInfoChannelType>("Razor详情模板", m => m.ChildRazorCshtmlId,
                            Lanravia.Enum.DoNetControl.ChosenSelect)
                        .SetDefaultValue("")
                        .SetParam(GetRazorPageList(realId))
                        .SetOnShow("该栏目在前台使用的Razor详情模板", "请选择Razor详情模板", "")
                        .SetInputValidator(new InputValidator(FormValidType.Size, "0", int.MaxValue.ToString(), "请选择Razor详情模板"));
                });
            // The switch items carry only the two labels split by "|" and no InputValidator, so
            // Check adds no rule for them. Their values still reach Update through the item array.
            obj.AddFormValidatorItem(op =>
            {
                op.Creat<WebInfoChannelType>("后台信息开启排序", m => m.IsArticleUseOrder, Lanravia.Enum.DoNetControl.Switch)
                    .SetDefaultValue("")
                    .SetOnShow("开启|关闭", "请选择是否开启后台信息排序", "");
            });
            obj.AddFormValidatorItem(op =>
            {
                op.Creat<WebInfoChannelType>("信息排序提示错误", m => m.IsArticleOrderErrorTips, Lanravia.Enum.DoNetControl.Switch)
                    .SetDefaultValue("")
                    .SetOnShow("开启|关闭", "请选择是否对后台信息排序错误进行提示", "");
            });
            obj.AddFormValidatorItem(op =>
            {
                op.Creat<WebInfoChannelType>("设置后台信息菜单", m => m.IsSetSystemMenu, Lanravia.Enum.DoNetControl.Switch)
                    .SetDefaultValue("")
                    .SetOnShow("设置|不设置", "请选择是否设置后台信息菜单", "");
            });
            obj.AddFormValidatorItem(op =>
            {
                op.Creat<WebInfoChannelType>("设置信息参数", m => m.IsSetArticleParam, Lanravia.Enum.DoNetControl.Switch)
                    .SetDefaultValue("")
                    .SetOnShow("设置|不设置", "请选择是否设置信息参数", "");
            });

            obj.AddFormValidatorItem(op =>
            {
                // IsSetArticleAbout is the switch that makes Update publish the saved record
                // through DefaultSubscribeManager.
                op.Creat<WebInfoChannelType>("文案信息参数菜单", m => m.IsSetArticleAbout, Lanravia.Enum.DoNetControl.Switch)
                    .SetDefaultValue("")
                    .SetOnShow("设置|不设置", "请选择是否设置文案信息参数", "");
            });
            obj.AddFormValidatorItem(op =>
            {
                // IsStandAloneChannel makes Insert seed channel config rows and channel menus, and
                // makes Update add any channel menus that are missing.
                op.Creat<WebInfoChannelType>("设置栏目参数菜单", m => m.IsStandAloneChannel, Lanravia.Enum.DoNetControl.Switch)
                    .SetDefaultValue("")
                    .SetOnShow("设置|不设置", "请选择是否设置栏目参数", "");
            });
            obj.AddFormValidatorItem(op =>
            {
                op.Creat<WebInfoChannelType>("设置商品参数菜单", m => m.IsSetProduct, Lanravia.Enum.DoNetControl.Switch)
                    .SetDefaultValue("")
                    .SetOnShow("设置|不设置", "请选择是否设置商品参数", "");
            });
            obj.AddFormValidatorItem(op =>
            {
                op.Creat<WebInfoChannelType>("设置关联参数菜单", m => m.IsSetArticleCorrelation, Lanravia.Enum.DoNetControl.Switch)
                    .SetDefaultValue("")
                    .SetOnShow("设置|不设置", "请选择是否设置关联信息参数", "");
            });
            return obj;
        }

        /// <summary>
        /// 获取系统中所有框架中的目标页面
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetRazorPageList(long webId)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            // The "0" entry is added first as the "no page" choice, and the pages for webId are
            // then merged on top with Lanravia_AddRangeOrCover.
            dictionary.Add("0", "无需页面");
            dictionary.Lanravia_AddRangeOrCover(RazorCshtmlManager.GetRazorPageList(webId));
            return dictionary;
        }

        /// <summary>
        /// 获取系统中所有栏目类型
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetWebInfoChannelTypeList(long webId, bool isShowLink = true)
        {
            var dictionary = new Dictionary<string, string>();
            if (isShowLink)
            {
                dictionary.Add("0", $"外部链接");
            }
            // This reuses the cached id-to-name dictionary, so the result follows the cache until
            // RemoveCache runs.
            var dict = GetDictionaryList(webId);
            if (dict != null && dict.Count > 0)
            {
                foreach (var dictItem in dict)
                {
                    dictionary.Add(dictItem.Key.ToString(), dictItem.Value);
                }
            }
            return dictionary;
        }

        /// <summary>
        /// 移除缓存
        /// </summary>
        public static void RemoveCache(bool isReset = false)
        {
            CacheHelper.RemoveStart(Command + "_");
            CacheHelper.RemoveStart(Command + "List_");
            // Update passes true only when the controller or action name changed. Insert, Copy,
            // the toggles and the deletes pass nothing.
            if (isReset)
            {
                //延迟修改web.config文件更新时间，使系统重启
                PlanWorkHelper.Run(() =>
                {
                    // ASP.NET watches Web.config, so touching its write time makes the application
                    // restart. The write is handed to PlanWorkHelper.Run with 500 and 1 instead of
                    // running inline, so the current request returns first.
                    System.IO.File.SetLastWriteTime(System.IO.Path.Combine(System.Web.HttpRuntime.AppDomainAppPath, "Web.config"), TimeHelper.Now);
                }, 500, 1);
            }

        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static ResultModel Insert(WebInfoChannelType model, long webId)
        {
            var resultModel = new ResultModel(Command);
            if (model == null)
            {
                resultModel.Set(false, 10000, "获取信息失败！");
                return resultModel;
            }
            //后台验证
            resultModel = GetFormValidator(webId, "1").Check(model);
            if (resultModel.success == false)
            {
                return resultModel;
            }
            //验证信息重复
            resultModel.Set(Command);
            // The duplicate check uses webId as given, while Update and the deletes compare
            // against the mapped id from GetRealChannelTypeWebId.
            var nameModel = GetModelbyName(webId, model.Name);
            if (nameModel != null)
            {
                resultModel.Set(false, 10001, "已存在该名称的栏目信息!");
                return resultModel;
            }
            // LastTime and LastIp start equal to AddTime and AddIp, so a new record reads as never
            // edited.
            model.AddTime = TimeHelper.Now;
            model.AddIp = IPUrlHelper.GetIP();
            model.LastTime = model.AddTime;
            model.LastIp = model.AddIp;
            // The service returns the new ID. A value of 0 or less is treated as a failed insert,
            // and then nothing below is seeded.
            model.ID = WebInfoChannelTypeServices.Insert(model);
            if (model.ID > 0)
            {
                if (model.IsStandAloneChannel)
                {
                    // A standalone channel gets copies of the template ChannelConfig rows (those
                    // with WebInfoChannelTypeId 0) plus four channel permission menus for each
                    // matching site.
                    ChannelConfigServices.InsertList(GetChannelConfigList(model.ID));
                    PermissionsMenuServices.Insert(GetChannelPermissionsMenuList(model.ID, webId, model.Name));
                }
                if (model.IsSetArticleParam)
                {
                    // Seeds the fourteen default article fields from GetArticleConfigList. The
                    // condition is then tested again to add the article permission menus.
                    WebInfoChannelTypeListServices.InsertList(GetArticleConfigList(model.ID));
                }
                if (model.IsSetArticleParam)
                {
                    PermissionsMenuServices.Insert(GetArticlePermissionsMenuList(model.ID, webId, model.Name));
                }
                // The saved record, now carrying its new ID, is published through
                // DefaultSubscribeManager. Insert publishes every time, while Update publishes
                // only when IsSetArticleAbout is on.
                DefaultSubscribeManager.Instanse.PublishAsync(model);
                //菜单管理重置缓存
                PermissionsMenuManager.RemoveCache();
                //重置缓存
                RemoveCache();
                resultModel.Set(true, 10002, "操作成功！", model);
            }
            else
            {
                resultModel.Set(false, 10003, "操作失败！");
            }
            return resultModel;
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static ResultModel Update(WebInfoChannelType model, long webId)
        {
            var resultModel = new ResultModel(Command);
            if (model == null)
            {
                resultModel.Set(false, 10000, "获取信息失败！");
                return resultModel;
            }
            //后台验证
            resultModel = GetFormValidator(webId, "1").Check(model);
            if (resultModel.success == false)
            {
                return resultModel;
            }
            //验证信息重复
            resultModel.Set(Command);
            var nameModel = GetModelbyName(webId, model.Name);
            // Finding the same name on the record being edited is allowed, so saving without
            // renaming does not count as a duplicate.
            if (nameModel != null && nameModel.ID != model.ID)
            {
                resultModel.Set(false, 10001, "已存在该名称的栏目信息!");
                return resultModel;
            }
            //数据库查询
            var newModel = GetModelbyId(model.ID);
            if (newModel == null || newModel.TargetWebInfoId != WebInfoManager.GetRealChannelTypeWebId(webId))
            {
                resultModel.Set(false, 2002, "未找到该信息！");
                return resultModel;
            }
            // The change is detected on the stored record before SetChangeValue overwrites it.
            // Once the copy has run, both sides hold the new names and the comparison would always
            // be equal.
            bool IsChangeName = false;
            if (newModel.ControllerName != model.ControllerName || newModel.ActionName != model.ActionName)
            {
                IsChangeName = true;
            }
            //修改对象
            UI.SetChangeValue(newModel, model, GetFormValidator(webId, "1").GetFormValidatorItemArray());
            newModel.LastTime = TimeHelper.Now;
            newModel.LastIp = IPUrlHelper.GetIP();
            if (WebInfoChannelTypeServices.Update(newModel))
            {
                // The seeding switches are read from the posted model, not from newModel. The
                // article field list is inserted again on each save with the switch on.
                if (model.IsSetArticleParam)
                {
                    //更新栏目信息参数
                    WebInfoChannelTypeListServices.InsertList(GetArticleConfigList(newModel.ID));
                }
                //更新菜單
                if (model.IsSetSystemMenu)
                {
                    // The menu builders return only the check keys a site does not yet have, so
                    // saving again with these switches on adds nothing for menus already present.
                    PermissionsMenuServices.Insert(GetArticlePermissionsMenuList(newModel.ID, webId, newModel.Name));
                }
                if (model.IsSetArticleAbout)
                {
                    DefaultSubscribeManager.Instanse.PublishAsync(newModel);
                }
                if (model.IsStandAloneChannel)
                {
                    PermissionsMenuServices.Insert(GetChannelPermissionsMenuList(newModel.ID, webId, newModel.Name));
                }
                //菜单管理重置缓存
                PermissionsMenuManager.RemoveCache();
                //重置缓存
                RemoveCache(IsChangeName);
                resultModel.Set(true, 10002, "操作成功！", newModel);
            }
            else
            {
                resultModel.Set(false, 10003, "操作失败！");
            }
            return resultModel;
        }

        /// <summary>
        /// Duplicates a channel type together with its field definitions and channel config rows,
        /// re-pointing the copies at the new ID. It returns 2002 when the source is missing or
        /// belongs to another site, 5003 on success and 5004 when the insert fails.
        /// </summary>
        public static ResultModel Copy(long id, long webId)
        {
            var resultModel = new ResultModel(Command);
            var newModel = GetModelbyId(id);
            if (newModel == null || newModel.TargetWebInfoId != WebInfoManager.GetRealChannelTypeWebId(webId))
            {
                resultModel.Set(false, 2002, "未找到该信息！");
                return resultModel;
            }
            // CopyToModel fills a fresh object from the source, and Insert then assigns the ID.
            // The copy keeps the source's name, because the duplicate-name check in Insert is not
            // applied here.
            var copyModel = newModel.CopyToModel(new WebInfoChannelType());
            copyModel.ID = WebInfoChannelTypeServices.Insert(copyModel);
            if (copyModel.ID > 0)
            {
                // The source's field rows are read straight through the manager with a filter on
                // the source id. Each copy gets both the new foreign key and the new navigation
                // object.
                var infoList = WebInfoChannelTypeListManager.GetAllList(0, li => li.WebInfoChannelTypeId == id,null);
                if (infoList != null && infoList.Count > 0)
                {
                    var tlist = new List<WebInfoChannelTypeList>();
                    foreach (var item in infoList)
                    {
                        var newItem = item.CopyToModel(new WebInfoChannelTypeList());
                        newItem.WebInfoChannelTypeId = copyModel.ID;
                        newItem.WebInfoChannelType = copyModel;
                        tlist.Add(newItem);
                    }
                    WebInfoChannelTypeListServices.InsertList(tlist);
                    // Article menus are added only when the source had field rows, and channel
                    // menus only when it had config rows. A source with neither yields a bare copy
                    // without menus.
                    PermissionsMenuServices.Insert(GetArticlePermissionsMenuList(copyModel.ID, webId, copyModel.Name));
                    PermissionsMenuManager.RemoveCache();

                }
                var configList = ChannelConfigManager.GetAllList(0, li => li.WebInfoChannelTypeId == id, null);
                if (configList != null && configList.Count > 0)
                {
                    // The same pattern as the field rows: each config row is copied, and only its
                    // WebInfoChannelTypeId is changed to the new record.
                    var tlist = new List<ChannelConfig>();
                    foreach (var item in configList)
                    {
                        var newItem = item.CopyToModel(new ChannelConfig());
                        newItem.WebInfoChannelTypeId = copyModel.ID;
                        tlist.Add(newItem);
                    }
                    ChannelConfigServices.InsertList(tlist);
                    PermissionsMenuServices.Insert(GetChannelPermissionsMenuList(copyModel.ID, webId, copyModel.Name));
                    PermissionsMenuManager.RemoveCache();
                }
                RemoveCache();
                resultModel.Set(true, 5003, "操作成功！");
            }
            else
            {
                resultModel.Set(false, 5004, "操作失败！");
            }
            return resultModel;
        }

        /// <summary>
        /// 修改IsArticleUseOrder状态
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public static ResultModel UseOrder(long Id, bool status)
        {
            ResultModel resultModel = new ResultModel(Command);
            //数据库查询
            var newModel = GetModelbyId(Id);
            if (newModel == null)
            {
                resultModel.Set(false, 6000, "获取信息失败！");
                return resultModel;
            }
            newModel.IsArticleUseOrder = status;
            if (WebInfoChannelTypeServices.Update(newModel))
            {
                RemoveCache();
                resultModel.Set(true, 6001, "操作成功！");
            }
            else
            {
                resultModel.Set(false, 6002, "操作失败！");
            }
            return resultModel;
        }

        /// <summary>
        /// 修改IsArticleOrderErrorTips状态
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public static ResultModel OrderTips(long Id, bool status)
        {
            ResultModel resultModel = new ResultModel(Command);
            //数据库查询
            var newModel = GetModelbyId(Id);
            if (newModel == null)
            {
                resultModel.Set(false, 6000, "获取信息失败！");
                return resultModel;
            }
            newModel.IsArticleOrderErrorTips = status;
            if (WebInfoChannelTypeServices.Update(newModel))
            {
                RemoveCache();
                resultModel.Set(true, 6001, "操作成功！");
            }
            else
            {
                resultModel.Set(false, 6002, "操作失败！");
            }
            return resultModel;
        }

        /// <summary>
        /// 根据Id获取信息
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static WebInfoChannelType GetModelbyId(long ID)
        {
            return WebInfoChannelTypeServices.GetModelbyId(ID);
        }

        /// <summary>
        /// 根据名称获取信息
        /// </summary>
        /// <param name="webId"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static WebInfoChannelType GetModelbyName(long webId, string name)
        {
            // Asks for one row, ordered by ID ascending, so if several rows share a name on the
            // site, the lowest ID is returned.
            var list = GetAllList(1, li => li.TargetWebInfoId == webId && li.Name == name, li => li.ID);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

        /// <summary>
        /// 根据id获取信息
        /// </summary>
        /// <param name="id"></param>
        public static WebInfoChannelType GetModelbyCacheId(long id)
        {
            var obj = CacheHelper.Get(Command + "_" + id) as WebInfoChannelType;
            if (obj == null)
            {
                obj = GetModelbyId(id);
                if (obj != null)
                {
                    CacheHelper.Set(Command + "_" + id, obj);
                }
            }
            return obj;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ResultModel DeletebyId(long id, long webId)
        {
            ResultModel resultModel = new ResultModel(Command);
            var model = GetModelbyId(id);
            if (model == null || model.TargetWebInfoId != WebInfoManager.GetRealChannelTypeWebId(webId))
            {
                resultModel.Set(false, 3000, "该条信息不存在！");
            }
            else if (WebInfoChannelTypeServices.DeletebyId(id))
            {
                RemoveCache();
                resultModel.Set(true, 3002, "操作成功！成功删除了1条数据！");
            }
            else
            {
                resultModel.Set(false, 3003, "操作失败！");
            }
            return resultModel;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="idlist"></param>
        /// <returns></returns>
        public static ResultModel DeleteList(IList<long> idlist, long webId)
        {
            ResultModel resultModel = new ResultModel(Command);
            if (idlist == null || idlist.Count == 0)
            {
                resultModel.Set(false, 4000, "请选择要删除的信息！");
            }
            else
            {
                long realWebId = WebInfoManager.GetRealChannelTypeWebId(webId);
                // Asks for all matching rows. For idlist {1, 2, 9}, where only 1 and 2 are on this
                // site, only those two reach DeleteList.
                var list = GetAllList(0, li => li.TargetWebInfoId == realWebId && idlist.Contains(li.ID), null);
                if (list == null || list.Count == 0)
                {
                    resultModel.Set(false, 4000, "请选择要删除的信息！");
                }
                else
                {
                    var listId = new List<long>();
                    foreach (var item in list)
                    {
                        listId.Add(item.ID);
                    }
                    if (WebInfoChannelTypeServices.DeleteList(listId))
                    {
                        RemoveCache();
                        resultModel.Set(true, 3004, "操作成功！");
                    }
                    else
                    {
                        resultModel.Set(false, 3005, "操作失败！");
                    }
                }
            }
            return resultModel;
        }

        /// <summary>
        /// 获取获取分页表
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="doCount"></param>
        /// <param name="linqOrder"></param>
        /// <param name="isDesc"></param>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static IList<WebInfoChannelType> GetAllList(int pageSize, int pageIndex, out long doCount,
            Expression<Func<WebInfoChannelType, object>> linqOrder = null, bool isDesc = false,
            Expression<Func<WebInfoChannelType, bool>> linqWhere = null)
        {
            return MySystemDataServiceBase<WebInfoChannelType>.GetAllList(pageSize, pageIndex, out doCount, linqOrder,
                isDesc, linqWhere);
        }

        /// <summary>
        /// 获取获取分页表
        /// </summary>
        /// <param name="pageSize">分页大小</param>
        /// <param name="pageIndex">分页索引</param>
        /// <param name="doCount">总数</param>
        /// <param name="linqOrder">排序字段</param>
        /// <param name="isDesc">排序方式(True 降序,False 升序)</param>
        /// <param name="whereParams">查询条件</param>
        /// <returns></returns>
        public static IList<WebInfoChannelType> GetAllList(int pageSize, int pageIndex, out long doCount,
            Dictionary<Expression<Func<WebInfoChannelType, object>>, bool> linqOrder,
            Expression<Func<WebInfoChannelType, bool>> linqWhere = null)
        {
            return MySystemDataServiceBase<WebInfoChannelType>.GetAllList(pageSize, pageIndex, out doCount, linqOrder,
                linqWhere);
        }

        /// <summary>
        /// 获取获取总数
        /// </summary>
        /// <param name="count"></param>
        /// <param name="linqWhere"></param>
        /// <param name="linqOrder"></param>
        /// <param name="isDesc"></param>
        /// <returns></returns>
        public static IList<WebInfoChannelType> GetAllList(int count = 0,
            Expression<Func<WebInfoChannelType, bool>> linqWhere = null,
            Expression<Func<WebInfoChannelType, object>> linqOrder = null, bool isDesc = false)
        {
            return MySystemDataServiceBase<WebInfoChannelType>.GetAllList(count, linqWhere, linqOrder, isDesc);
        }

        /// <summary>
        /// 获取所有列表
        /// </summary>
        /// <param name="count">数量</param>
        /// <param name="linqWhere">X=>X.stUserName==aguid</param>
        /// <param name="linqOrder">x=>X.stUserName,false</param>
        public static IList<WebInfoChannelType> GetAllList(int count,
            Expression<Func<WebInfoChannelType, bool>> linqWhere,
            Dictionary<Expression<Func<WebInfoChannelType, object>>, bool> linqOrder)
        {
            return MySystemDataServiceBase<WebInfoChannelType>.GetAllList(count, linqWhere, linqOrder);
        }

        /// <summary>
        /// 获取字典型
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        public static Dictionary<long, string> GetDictionaryList(long webId)
        {
            var obj = CacheHelper.Get(Command + "_GetDictionaryList_" + webId) as Dictionary<long, string>;
            if (obj == null)
            {
                obj = new Dictionary<long, string>();
                var linqWhere = MyExtensions.True<WebInfoChannelType>();
                if (webId > 0)
                {
                    // The site filter is added only for a positive webId. The cache key still
                    // includes webId, so 0 and negative values are cached under separate entries.
                    linqWhere = linqWhere.And(li => li.TargetWebInfoId == webId);
                }
                var list = GetAllList(0, linqWhere, li => li.ID);
                if (list != null && list.Count > 0)
                {
                    foreach (var item in list)
                    {
                        // Dictionary.Add needs each ID to be unique, which holds for primary keys.
                        obj.Add(item.ID, item.Name);
                    }
                    // The dictionary is cached only when rows came back. A site without types gets
                    // an empty dictionary, not null, and is queried again on each call.
                    CacheHelper.Set(Command + "_GetDictionaryList_" + webId, obj);
                }
            }
            return obj;
        }

        /// <summary>
        /// 获取表单验证器列表
        /// </summary>
        /// <param name="isInsert"></param>
        /// <param name="webTypeId"></param>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public static UIContextBase.FormValidator GetCacheGetFormValidator(bool isInsert, long webId, long webTypeId, long channelId, string groupName)
        {
            return CacheHelper.GetOrSet(Command + "_GetCacheGetFormValidator_" + isInsert + "_" + webId + "_" + webTypeId + "_" + channelId + "_" + groupName, () =>
            {
                var obj = UIContextBase.SimpleFormValidator("基本信息", $"WebInfoChannelTypeCacheGetFormValidator_{webTypeId}")
                    .SetGroup(groupName);
                // The field definitions are read through the list manager's own cache, and each
                // one becomes a form item, one after another.
                var webinfochanneltypefiledlist = WebInfoChannelTypeListManager.GetCacheList(webTypeId);
                if (webinfochanneltypefiledlist != null)
                {
                    foreach (var li in webinfochanneltypefiledlist)
                    {
                        obj.AddFormValidatorItem(op =>
                        {
                            // An empty OnShow falls back to the title plus "是必填项". The same text
                            // is passed as the third SetOnShow argument only for required fields,
                            // and is empty otherwise.
                            var onshow = string.IsNullOrWhiteSpace(li.OnShow) ? li.Title + "是必填项" : li.OnShow;
                            // The placeholders in Param are replaced with the call's ids. The
                            // seeded channelId field's
                            // "...GetChannelChosenDisable({webId},{WebInfoChannelTypeId})" becomes
                            // "...GetChannelChosenDisable(3,7)" for webId 3 and type 7. A null
                            // Param becomes an empty string first.
                            op.Creat(li.Title, li.Name, li.DoNetControl)
                                .SetDefaultValue(li.DefaultValue)
                                .SetParam((li.Param ?? "").Replace("{webId}", webId + "").Replace("{WebInfoChannelTypeId}", webTypeId + "").Replace("{channelId}", channelId+""))
                                .SetDisable(li.IsDisabled)
                                .SetOnShow(onshow, onshow, li.IsRequired ? onshow : "")

                                .SetInputValidator(new InputValidator(li.FormValidType, li.MinLength ?? "", li.MaxLength ?? "", string.IsNullOrWhiteSpace(li.LengthError) ? li.OnShow : li.LengthError));
                            // A regex rule is attached only when the field names one. All fields
                            // seeded by GetArticleConfigList use RegexEnum.none and get none.
                            if (li.ValidList != RegexEnum.none)
                            {
                                op.SetRegexValidator(new RegexValidator(new[] { li.ValidList }, li.ValidError, Lanravia.Enum.RegexValidatorCompareType.And, Lanravia.Enum.RegexValidatorParam.gi));
                            }
                        });
                    }
                    // This block sits inside the null check, so a type without field definitions
                    // gets no sync field either. Only when isInsert is true and webId has sync-add
                    // sites does position 1 get the "同步添加到" dropdown, placing it after the first
                    // field.
                    if (isInsert)
                    {
                        var weblist = WebInfoManager.GetAllListbyCacheSyncAddId(0, webId);
                        if (weblist != null && weblist.Any())
                        {
                            obj.InsertFormValidatorItem(1, op =>
                            {
                                op.Creat("同步添加到", "SyncAddChannelId", Lanravia.Enum.DoNetControl.ChosenSelectDisable)
                                    .SetDefaultValue("")
                                    .SetParam($"Lanravia.BLL.ChannelManager.GetSyncAddWebTypeChannelList({webId}, {webTypeId}, \"\")")
                                    .SetOnShow("请选择同步添加到的分类", "请选择同步添加到的分类", "请选择同步添加到的分类")
                                    .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择同步添加到的分类"));
                            });
                        }
                    }
                }
                return obj;
            });
        }

        /// <summary>
        /// 获取总数
        /// </summary>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static long GetCount(Expression<Func<WebInfoChannelType, bool>> linqWhere = null)
        {
            return MySystemDataServiceBase<WebInfoChannelType>.GetCount(linqWhere);
        }

        /// <summary>
        /// 获取文章管理菜单列表
        /// </summary>
        /// <param name="webCtID"></param>
        /// <returns></returns>
        public static List<PermissionsMenu> GetArticlePermissionsMenuList(long webCtID, long webId, string title)
        {
            var list = new List<PermissionsMenu>();
            DateTime dateTime = TimeHelper.Now;
            var ip = IPUrlHelper.GetIP();
            var weblist = WebInfoManager.GetAllList(0, li => li.CopyWebType != Lanravia.Enum.CopyWebType.引用内容 && li.CopyWebInfoId == webId);
            if (weblist != null)
            {
                foreach (var web in weblist)
                {
                    long parentId = 0;
                    // Each site's menus hang under that site's "xinximananger" menu. If the site
                    // lacks it, ParentId stays 0.
                    var pmodel = PermissionsMenuManager.GetModelbyCheckKey(web.ID, "xinximananger");
                    if (pmodel != null)
                    {
                        parentId = pmodel.ID;
                    }
                    // Packs the current time into a number: minute + hour×100 + day×10000 +
                    // month×1000000 + year. Month 3, day 5, hour 14 and minute 7 give 3000000 +
                    // 50000 + 1400 + 7 plus the year. The value is taken inside the loop, so sites
                    // handled across a minute boundary can get different values.
                    var pid = TimeHelper.Now.Year + TimeHelper.Now.Month * 1000000 + TimeHelper.Now.Day * 10000 + TimeHelper.Now.Hour * 100 + TimeHelper.Now.Minute;
                    var checkList = new List<string> {
                    $"articlelist_{webCtID}",
                    $"articleedit_{webCtID}",
                    $"articleadd_{webCtID}",
                     $"articledelete_{webCtID}"
                    };
                    // A single query fetches whichever of the four keys the site already has. Each
                    // Any test below then decides whether that one menu is still needed.
                    var modelis = PermissionsMenuManager.GetAllList(0, m => m.WebInfoId == web.ID && checkList.Contains(m.CheckKey));
                    if (modelis == null || modelis.Any(m => m.CheckKey == $"articlelist_{webCtID}") == false)
                    {
                        // Only the list menu has IsDisplay true. The edit, add and delete entries
                        // are created hidden, all at Leveled 2 with fixed LeftId and RightId pairs
                        // from 190 to 197.
                        list.Add(new PermissionsMenu
                        {
                            ParentId = parentId,
                            LeftId = 190,
                            RightId = 191,
                            Title = $"{title}管理",
                            IconCode = "",
                            Url = $"article_manager/articlelist/{webCtID}",
                            CheckKey = $"articlelist_{webCtID}",
                            IsOpenNew = false,
                            Leveled = 2,
                            PId = pid,
                            Count = 0,
                            Status = true,
                            IsDisplay = true,
                            IsVerify = true,
                            AddTime = dateTime,
                            AddIp = ip,
                            LastTime = dateTime,
                            LastIp = ip,
                            WebInfoId = web.ID,
                            PermissionsList = ""
                        });
                    }
                    if (modelis == null || modelis.Any(m => m.CheckKey == $"articleedit_{webCtID}") == false)
                    {
                        list.Add(new PermissionsMenu
                        {
                            ParentId = parentId,
                            LeftId = 192,
                            RightId = 193,
                            Title = $"{title}编辑",
                            IconCode = "",
                            Url = $"article_manager/articleedit/{webCtID}",
                            CheckKey = $"articleedit_{webCtID}",
                            IsOpenNew = false,
                            Leveled = 2,
                            PId = pid,
                            Count = 0,
                            Status = true,
                            IsDisplay = false,
                            IsVerify = true,
                            AddTime = dateTime,
                            AddIp = ip,
                            LastTime = dateTime,
                            LastIp = ip,
                            WebInfoId = web.ID,
                            PermissionsList = ""
                        });
                    }
                    if (modelis == null || modelis.Any(m => m.CheckKey == $"articleadd_{webCtID}") == false)
                    {
                        list.Add(new PermissionsMenu
                        {
                            ParentId = parentId,
                            LeftId = 194,
                            RightId = 195,
                            Title = $"添加{title}",
                            IconCode = "",
                            Url = $"article_manager/articleadd/{webCtID}",
                            CheckKey = $"articleadd_{webCtID}",
                            IsOpenNew = false,
                            Leveled = 2,
                            PId = pid,
                            Count = 0,
                            Status = true,
                            IsDisplay = false,
                            IsVerify = true,
                            AddTime = dateTime,
                            AddIp = ip,
                            LastTime = dateTime,
                            LastIp = ip,
                            WebInfoId = web.ID,
                            PermissionsList = ""
                        });
                    }
                    if (modelis == null || modelis.Any(m => m.CheckKey == $"articledelete_{webCtID}") == false)
                    {
                        // The delete entry's Url points to the list page. Only its CheckKey and
                        // title separate it from the list menu.
                        list.Add(new PermissionsMenu
                        {
                            ParentId = parentId,
                            LeftId = 196,
                            RightId = 197,
                            Title = $"删除{title}",
                            IconCode = "",
                            Url = $"article_manager/articlelist/{webCtID}",
                            CheckKey = $"articledelete_{webCtID}",
                            IsOpenNew = false,
                            Leveled = 2,
                            PId = pid,
                            Count = 0,
                            Status = true,
                            IsDisplay = false,
                            IsVerify = true,
                            AddTime = dateTime,
                            AddIp = ip,
                            LastTime = dateTime,
                            LastIp = ip,
                            WebInfoId = web.ID,
                            PermissionsList = ""
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 获取文章参数信息参数Models列表
        /// </summary>
        /// <param name="webCtID"></param>
        /// <returns></returns>
        public static List<WebInfoChannelTypeList> GetArticleConfigList(long webCtID)
        {
            DateTime dateTime = TimeHelper.Now;
            var ip = IPUrlHelper.GetIP();
            return new List<WebInfoChannelTypeList>
            {
                new WebInfoChannelTypeList
                {
                    // Pid steps by 100 from 100 to 1300, with IsHome at 820 between isTop and
                    // isShow. MinLength "1" marks the three required text or date fields and this
                    // select. The optional fields use "0".
                    WebInfoChannelTypeId = webCtID,
                    Name = "channelId",
                    Title = "所属分类",
                    DoNetControl = Lanravia.Enum.DoNetControl.ChosenSelectDisable,
                    Pid = 100,
                    Param = "Lanravia.BLL.ArticleManager.GetChannelChosenDisable({webId},{WebInfoChannelTypeId})",
                    OnShow = $"请选择所属分类",
                    IsDisabled = false,
                    IsRequired = true,
                    FormValidType = Lanravia.Enum.FormValidType.Size,
                    MinLength = "1",
                    MaxLength = long.MaxValue.ToString(),
                    LengthError = $"请选择所属分类",
                    ValidList = Lanravia.Enum.RegexEnum.none,
                    ValidError = "",
                    AddTime = dateTime,
                    AddIp = ip
                },
                new WebInfoChannelTypeList
                {
                    WebInfoChannelTypeId = webCtID,
                    Name = "title",
                    Title = "标题",
                    DoNetControl = Lanravia.Enum.DoNetControl.TextBox,
                    Pid = 200,
                    Param = "",
                    OnShow = $"请输入标题",
                    IsDisabled = false,
                    IsRequired = true,
                    FormValidType = Lanravia.Enum.FormValidType.Size,
                    MinLength = "1",
                    MaxLength = "100",
                    LengthError = $"标题请输入100字符以内",
                    ValidList = Lanravia.Enum.RegexEnum.none,
                    ValidError = "",
                    AddTime = dateTime,
                    AddIp = ip
                },
                new WebInfoChannelTypeList
                {
                    WebInfoChannelTypeId = webCtID,
                    Name = "Author",
                    Title = "作者来源",
                    DoNetControl = Lanravia.Enum.DoNetControl.TextBox,
                    Pid = 300,
                    Param = "",
                    OnShow = $"请输入作者来源",
                    IsDisabled = false,
                    IsRequired = false,
                    FormValidType = Lanravia.Enum.FormValidType.Size,
                    MinLength = "0",
                    MaxLength = "50",
                    LengthError = $"作者来源请输入50字符以内",
                    ValidList = Lanravia.Enum.RegexEnum.none,
                    ValidError = "",
                    AddTime = dateTime,
                    AddIp = ip
                },
                new WebInfoChannelTypeList
                {
                    WebInfoChannelTypeId = webCtID,
                    Name = "seoTitle",
                    Title = "SEO标题",
                    DoNetControl = Lanravia.Enum.DoNetControl.TextBox,
                    Pid = 400,
                    Param = "",
                    OnShow = $"请输入SEO标题,不填写则使用栏目标题+网站标题",
                    IsDisabled = false,
                    IsRequired = false,
                    FormValidType = Lanravia.Enum.FormValidType.Size,
                    MinLength = "0",
                    MaxLength = "500",
                    LengthError = $"SEO标题请输入500个以内的字符",
                    ValidList = Lanravia.Enum.RegexEnum.none,
                    ValidError = "",
                    AddTime = dateTime,
                    AddIp = ip
                },
                new WebInfoChannelTypeList
                {
                    WebInfoChannelTypeId = webCtID,
                    Name = "seoKeywords",
                    Title = "SEO关键词",
                    DoNetControl = Lanravia.Enum.DoNetControl.TextArea,
                    Pid = 500,
                    Param = "",
                    OnShow = $"请输入SEO关键词",
                    IsDisabled = false,
                    IsRequired = false,
                    FormValidType = Lanravia.Enum.FormValidType.Size,
                    MinLength = "0",
                    MaxLength = "2000",
                    LengthError = $"SEO关键词请输入2000个以内的字符",
                    ValidList = Lanravia.Enum.RegexEnum.none,
                    ValidError = "",
                    AddTime = dateTime,
                    AddIp = ip
                },
                new WebInfoChannelTypeList
                {
                    WebInfoChannelTypeId = webCtID,
                    Name = "seoDescription",
                    Title = "SEO描述",
                    DoNetControl = Lanravia.Enum.DoNetControl.TextArea,
                    Pid = 600,
                    Param = "",
                    OnShow = $"请输入SEO描述",
                    IsDisabled = false,
                    IsRequired = false,
                    FormValidType = Lanravia.Enum.FormValidType.Size,
                    MinLength = "0",
                    MaxLength = long.MaxValue.ToString(),
                    LengthError = $"SEO描述请输入{long.MaxValue}个以内的字符",
                    ValidList = Lanravia.Enum.RegexEnum.none,
                    ValidError = "",
                    AddTime = dateTime,
                    AddIp = ip
                },
                new WebInfoChannelTypeList
                {
                    WebInfoChannelTypeId = webCtID,
                    Name = "ReleaseTime",
                    Title = "发布时间",
                    DoNetControl = Lanravia.Enum.DoNetControl.DateTimeBox,
                    Pid = 700,
                    Param = "",
                    OnShow = $"请输入发布时间",
                    IsDisabled = false,
                    IsRequired = true,
                    FormValidType = Lanravia.Enum.FormValidType.Size,
                    MinLength = "1",
                    MaxLength = "100",
                    LengthError = $"请输入发布时间",
                    ValidList = Lanravia.Enum.RegexEnum.none,
                    ValidError = "",
                    AddTime = dateTime,
                    AddIp = ip
                },
                new WebInfoChannelTypeList
                {
                    WebInfoChannelTypeId = webCtID,
                    Name = "isTop",
                    Title = "置顶",
                    DoNetControl = Lanravia.Enum.DoNetControl.Switch,
                    Pid = 800,
                    Param = "",
                    OnShow = $"置顶推荐|不推荐",
                    IsDisabled = false,
                    IsRequired = false,
                    FormValidType = Lanravia.Enum.FormValidType.Size,
                    MinLength = "0",
                    MaxLength = "200",
                    LengthError = $"请选择是否置顶",
                    ValidList = Lanravia.Enum.RegexEnum.none,
                    ValidError = "",
                    AddTime = dateTime,
                    AddIp = ip
                },new WebInfoChannelTypeList
                {
                    WebInfoChannelTypeId = webCtID,
                    Name = "IsHome",
                    Title = "首页推荐",
                    DoNetControl = Lanravia.Enum.DoNetControl.Switch,
                    Pid = 820,
                    Param = "",
                    OnShow = $"首页推荐|不推荐",
                    IsDisabled = false,
                    IsRequired = false,
                    FormValidType = Lanravia.Enum.FormValidType.Size,
                    MinLength = "0",
                    MaxLength = "200",
                    LengthError = $"请选择是否首页推荐",
                    ValidList = Lanravia.Enum.RegexEnum.none,
                    ValidError = "",
                    AddTime = dateTime,
                    AddIp = ip
                },
                new WebInfoChannelTypeList
                {
                    WebInfoChannelTypeId = webCtID,
                    Name = "isShow",
                    Title = "状态",
                    DoNetControl = Lanravia.Enum.DoNetControl.Switch,
                    Pid = 900,
                    Param = "",
                    OnShow = $"显示|锁定",
                    IsDisabled = false,
                    IsRequired = false,
                    FormValidType = Lanravia.Enum.FormValidType.Size,
                    MinLength = "0",
                    MaxLength = "200",
                    LengthError = $"请选择状态，禁用的信息不会显示",
                    ValidList = Lanravia.Enum.RegexEnum.none,
                    ValidError = "",
                    AddTime = dateTime,
                    AddIp = ip
                },
                new WebInfoChannelTypeList
                {
                    WebInfoChannelTypeId = webCtID,
                    Name = "sortTime",
                    Title = "排序时间",
                    DoNetControl = Lanravia.Enum.DoNetControl.DateTimeBox,
                    Pid = 1000,
                    Param = "",
                    OnShow = $"请输入排序时间，排序时间用来对多篇文章进行排序，时间靠后者先显示",
                    IsDisabled = false,
                    IsRequired = true,
                    FormValidType = Lanravia.Enum.FormValidType.Size,
                    MinLength = "1",
                    MaxLength = long.MaxValue.ToString(),
                    LengthError = $"请输入排序时间",
                    ValidList = Lanravia.Enum.RegexEnum.none,
                    ValidError = "",
                    AddTime = dateTime,
                    AddIp = ip
                }, new WebInfoChannelTypeList
                {
                    WebInfoChannelTypeId = webCtID,
                    Name = "image",
                    Title = "缩略图",
                    DoNetControl = Lanravia.Enum.DoNetControl.UploaderImage,
                    Pid = 1100,
                    Param = "{\"Width\":400,\"Height\":400,\"Scale\":true}",
                    OnShow = $"请上传缩略图",
                    IsDisabled = false,
                    IsRequired = false,
                    FormValidType = Lanravia.Enum.FormValidType.Size,
                    MinLength = "0",
                    MaxLength = "200",
                    LengthError = $"缩略图地址不能超过200字符",
                    ValidList = Lanravia.Enum.RegexEnum.none,
                    ValidError = "",
                    AddTime = dateTime,
                    AddIp = ip
                },new WebInfoChannelTypeList
                {
                    WebInfoChannelTypeId = webCtID,
                    Name = "profile",
                    Title = "简介",
                    DoNetControl = Lanravia.Enum.DoNetControl.TextArea,
                    Pid = 1200,
                    Param = "",
                    OnShow = $"请输入简介",
                    IsDisabled = false,
                    IsRequired = false,
                    FormValidType = Lanravia.Enum.FormValidType.Size,
                    MinLength = "0",
                    MaxLength = "1000",
                    LengthError = $"简介不能超过1000字符",
                    ValidList = Lanravia.Enum.RegexEnum.none,
                    ValidError = "",
                    AddTime = dateTime,
                    AddIp = ip
                }, new WebInfoChannelTypeList
                {
                    WebInfoChannelTypeId = webCtID,
                    Name = "comment",
                    Title = "内容",
                    DoNetControl = Lanravia.Enum.DoNetControl.KindEditor,
                    Pid = 1300,
                    Param = "",
                    OnShow = $"请输入内容",
                    IsDisabled = false,
                    IsRequired = false,
                    FormValidType = Lanravia.Enum.FormValidType.Size,
                    MinLength = "0",
                    MaxLength = long.MaxValue.ToString(),
                    LengthError = $"内容请输入{long.MaxValue}字符以内",
                    ValidList = Lanravia.Enum.RegexEnum.none,
                    ValidError = "",
                    AddTime = dateTime,
                    AddIp = ip
                }
            };
        }

        /// <summary>
        /// 获取栏目管理菜单列表
        /// </summary>
        /// <param name="webCtID"></param>
        /// <returns></returns>
        public static List<PermissionsMenu> GetChannelPermissionsMenuList(long webCtID, long webId, string title)
        {
            var list = new List<PermissionsMenu>();
            DateTime dateTime = TimeHelper.Now;
            var ip = IPUrlHelper.GetIP();
            var webinfoList = WebInfoManager.GetAllList(0, li => li.CopyWebType != Lanravia.Enum.CopyWebType.引用内容 && li.CopyWebInfoId == webId);
            if (webinfoList != null)
            {
                foreach (var web in webinfoList)
                {
                    long parentId = 0;
                    var pmodel = PermissionsMenuManager.GetModelbyCheckKey(web.ID, "xinximananger");
                    if (pmodel != null)
                    {
                        parentId = pmodel.ID;
                    }
                    // Packs the time the same way as the article menus: minute + hour×100 +
                    // day×10000 + month×1000000 + year.
                    var pid = TimeHelper.Now.Year + TimeHelper.Now.Month * 1000000 + TimeHelper.Now.Day * 10000 + TimeHelper.Now.Hour * 100 + TimeHelper.Now.Minute;
                    var checkList = new List<string> {
                    $"channelsublist_{webCtID}",
                    $"channelsubedit_{webCtID}",
                    $"channelsubadd_{webCtID}",
                     $"channelsubdelete_{webCtID}"
                    };
                    // Existing menus are matched by WebInfoId and check key, so a site that
                    // already has all four gets none of them added.
                    var modelis = PermissionsMenuManager.GetAllList(0, m => m.WebInfoId == web.ID && checkList.Contains(m.CheckKey));
                    if (modelis == null || modelis.Any(m => m.CheckKey == $"channelsublist_{webCtID}") == false)
                    {
                        list.Add(new PermissionsMenu
                        {
                            ParentId = parentId,
                            LeftId = 190,
                            RightId = 191,
                            Title = $"{title}栏目管理",
                            IconCode = "",
                            Url = $"article_manager/channelsublist/{webCtID}",
                            CheckKey = $"channelsublist_{webCtID}",
                            IsOpenNew = false,
                            Leveled = 2,
                            PId = pid,
                            Count = 0,
                            Status = true,
                            IsDisplay = true,
                            IsVerify = true,
                            AddTime = dateTime,
                            AddIp = ip,
                            LastTime = dateTime,
                            LastIp = ip,
                            WebInfoId = web.ID,
                            PermissionsList = ""
                        });
                    }
                    if (modelis == null || modelis.Any(m => m.CheckKey == $"channelsubedit_{webCtID}") == false)
                    {
                        list.Add(new PermissionsMenu
                        {
                            ParentId = parentId,
                            LeftId = 192,
                            RightId = 193,
                            Title = $"编辑{title}栏目",
                            IconCode = "",
                            Url = $"article_manager/channelsubedit/{webCtID}",
                            CheckKey = $"channelsubedit_{webCtID}",
                            IsOpenNew = false,
                            Leveled = 2,
                            PId = pid,
                            Count = 0,
                            Status = true,
                            IsDisplay = false,
                            IsVerify = true,
                            AddTime = dateTime,
                            AddIp = ip,
                            LastTime = dateTime,
                            LastIp = ip,
                            WebInfoId = web.ID,
                            PermissionsList = ""
                        });
                    }
                    if (modelis == null || modelis.Any(m => m.CheckKey == $"channelsubadd_{webCtID}") == false)
                    {
                        list.Add(new PermissionsMenu
                        {
                            ParentId = parentId,
                            LeftId = 194,
                            RightId = 195,
                            Title = $"添加{title}栏目",
                            IconCode = "",
                            Url = $"article_manager/channelsubadd/{webCtID}",
                            CheckKey = $"channelsubadd_{webCtID}",
                            IsOpenNew = false,
                            Leveled = 2,
                            PId = pid,
                            Count = 0,
                            Status = true,
                            IsDisplay = false,
                            IsVerify = true,
                            AddTime = dateTime,
                            AddIp = ip,
                            LastTime = dateTime,
                            LastIp = ip,
                            WebInfoId = web.ID,
                            PermissionsList = ""
                        });
                    }
                    if (modelis == null || modelis.Any(m => m.CheckKey == $"channelsubdelete_{webCtID}") == false)
                    {
                        list.Add(new PermissionsMenu
                        {
                            ParentId = parentId,
                            LeftId = 196,
                            RightId = 197,
                            Title = $"删除{title}栏目",
                            IconCode = "",
                            Url = $"article_manager/channelsublist/{webCtID}",
                            CheckKey = $"channelsubdelete_{webCtID}",
                            IsOpenNew = false,
                            Leveled = 2,
                            PId = pid,
                            Count = 0,
                            Status = true,
                            IsDisplay = false,
                            IsVerify = true,
                            AddTime = dateTime,
                            AddIp = ip,
                            LastTime = dateTime,
                            LastIp = ip,
                            WebInfoId = web.ID,
                            PermissionsList = ""
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 获取栏目参数信息参数Models列表
        /// </summary>
        /// <param name="webCtID"></param>
        /// <returns></returns>
        public static List<ChannelConfig> GetChannelConfigList(long webCtID)
        {
            DateTime dateTime = TimeHelper.Now;
            var ip = IPUrlHelper.GetIP();
            var apiconfiglist = ChannelConfigManager.GetAllList(0, m => m.WebInfoChannelTypeId == 0, m => m.Pid, false);
            if (apiconfiglist != null && apiconfiglist.Count > 0)
            {
                var plist = new List<ChannelConfig>();
                foreach (var apiConfig in apiconfiglist)
                {
                    // Each template is copied into a new object before its foreign key is changed,
                    // so the templates under id 0 keep their value.
                    var newapiConfig = apiConfig.CopyToModel(new ChannelConfig());
                    newapiConfig.WebInfoChannelTypeId = webCtID;
                    plist.Add(newapiConfig);
                }
                return plist;
            }
            // With no template rows the method returns null, not an empty list.
            return null;
        }
    }
}
