/*
 * Business layer for admin roles: it builds the role grid and form validator, enforces role rules
 * on insert, update and delete, and supplies the permission tree and a cached role list. The
 * validator does double duty, since Insert and Update check input against it and Update also
 * passes its item array to UI.SetChangeValue when copying submitted values onto the stored role.
 * Roles for which CheckSystem() is true cannot be locked or deleted and get a reduced form without
 * the permission field. Each successful write calls RemoveCache, which also clears the
 * "PermissionsRole_" key that GetAllListByCache reads.
 */
using Lanravia.DAL;
using Lanravia.Enum;
using Lanravia.MySystemData;
using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;

namespace Lanravia.BLL
{
    public class PermissionsRoleManager
    {
        /// <summary>
        /// Prefix for the grid and validator names, the permission menu names
        /// ("PermissionsRoleEdit", "PermissionsRoleAdd", "PermissionsRoleDelete") and the cache key
        /// "PermissionsRole_".
        /// </summary>
        private static string Command = "PermissionsRole";

        public static UIContextBase.FlexiGrid GetGrid()
        {
            var statusList = GetStatusShow();
            // Pager is off, so all roles come back in one list. The hidden flex_check_disabled
            // column carries CheckSystem() for each row, and Status goes through GetStatusShow, so
            // true shows as "正常" and false as "锁定".
            var gridObj = UIContextBase.SimpleGrid(PermissionsRoleManager.Command + "List").SetUsePager(false)
                .AddGridColumn(new GridColumn("flex_check_disabled", "flex_check_disabled", GridServiceFun.Creat<PermissionsRole>(m => m.CheckSystem()), sorTable: false, Align: "left", Width: 50, Hide: true))
                .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<PermissionsRole>(m => m.ID), sorTable: false, Align: "left", Width: 50))
                .AddGridColumn(new GridColumn("名称", "Name", GridServiceFun.Creat<PermissionsRole>(m => m.Name), sorTable: false, Align: "left", Width: 200))
                .AddGridColumn(new GridColumn("状态", "Status", GridServiceFun.Creat<PermissionsRole>(m => statusList.Lanravia_GetOrDefault(m.Status.ToString(), "")), sorTable: false, Align: "center", Width: 60))
                .AddGridColumn(new GridColumn("说明", "Comment", GridServiceFun.Creat<PermissionsRole>(m => m.Comment), sorTable: false, Align: "center", Width: 300));

            // Each action is checked separately against the signed-in admin's menus: the per-row
            // edit link (Edit?id={id} filled from the row ID), the add button and the multi-row
            // delete button; without a principal or UserModel none of them are added.
            var admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (admin != null && admin.UserModel != null)
            {
                if (AdminHelper.CheckMenus(admin.UserModel, PermissionsRoleManager.Command + "Edit").success == true)
                {
                    gridObj.AddGridColumnButton(new GridColumnButton(GridColumnButtonType.OpenUrl, "修改", "Edit_ID", GridServiceFun.Creat<PermissionsRole>(m => m.ID), "edit", PermissionsRoleManager.Command + "Edit?id={id}", "", false, "center", 60));
                }
                if (AdminHelper.CheckMenus(admin.UserModel, PermissionsRoleManager.Command + "Add").success == true)
                {
                    gridObj.AddGridButton(new GridButton(Enum.GridButtonType.OpenUrl, "Add", "添加", PermissionsRoleManager.Command + "Add", "add", " "));
                }
                if (AdminHelper.CheckMenus(admin.UserModel, PermissionsRoleManager.Command + "Delete").success == true)
                {
                    gridObj.AddGridButton(new GridButton("ApiManager", GridButtonType.Multiple, "Delete", "删除", PermissionsRoleManager.Command + "Delete", "delete", " "));
                }
            }
            return gridObj;
        }

        /// <summary>
        /// isSystemRole makes the Status select read-only and disabled and leaves out the QuanXian
        /// permission tree. Update builds the form from the stored role's CheckSystem(), so for a
        /// system role QuanXian is absent both from the check and from the item array passed to
        /// UI.SetChangeValue.
        /// </summary>
        public static UIContextBase.FormValidator GetFormValidator(string groupName, bool isSystemRole = false)
        {
            var formObj = UIContextBase.SimpleFormValidator("基本信息", PermissionsRoleManager.Command + "GetFormValidator").SetGroup(groupName)
                .AddFormValidatorItem(op =>
                {
                    op.Creat("角色名称", "Name", DoNetControl.TextBox).SetDefaultValue("")
                    .SetOnShow("请输入角色名称", "请输入角色名称", "角色名称不能留空").SetInputValidator(new InputValidator(FormValidType.Size, "1", "30", "角色名称请输入1-30字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("状态", "Status", DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(PermissionsRoleManager.GetStatusShow()).SetReadOnly(isSystemRole).SetDisable(isSystemRole)
                    .SetOnShow("锁定状态的角色不能登录后台", "请选择该角色的状态", "请选择该角色的状态").SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择该角色的状态"));
                })
                .AddFormValidatorItem(op => { op.Creat("说明", "Comment", DoNetControl.KindEditor).SetDefaultValue("").SetOnShow("请输入说明").SetInputValidator(new InputValidator(FormValidType.Size, "0", "40000", "说明请输入40000个以内的字符")); });
            if (!isSystemRole)
            {
                formObj.AddFormValidatorItem(op =>
                {
                    op.Creat("权限配置", "QuanXian", DoNetControl.CheckBoxTableList).SetDefaultValue("").SetParam(PermissionsRoleManager.GetQuanXianLists()).SetOnShow("请选择权限配置")
                        .SetInputValidator(new InputValidator(FormValidType.Size, "0", int.MaxValue.ToString(), "请选择权限配置"));
                });
            }
            return formObj;
        }

        /// <summary>
        /// 获取状态的显示
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetStatusShow()
        {
            // Keys are bool.ToString() results, "True" and "False", which is exactly what
            // m.Status.ToString() yields in the grid, so the lookup needs no further conversion.
            return new Dictionary<string, string>()
            {
                { true.ToString(), "正常" },
                { false.ToString(), "锁定" }
            };
        }

        /// <summary>
        /// Builds the flat list behind the permission checkbox tree; each menu becomes one entry
        /// whose ID and ParentId are strings, and the tree is linked through them. Only top-level
        /// menus (ParentId 0) get a web info name appended: a root menu titled Users with WebInfoId
        /// 2 becomes "Users-" plus webList's value for key "2", while child menus keep their plain
        /// titles. A null menu list yields an empty list.
        /// </summary>
        public static IList<CheckTableList> GetQuanXianLists()
        {
            IList<CheckTableList> infoList = new List<CheckTableList>();
            var menuList = PermissionsMenuManager.GetAllList();
            if (menuList != null)
            {
                var webList = WebInfoManager.GetWebInfoList();
                foreach (var m in menuList)
                {
                    infoList.Add(new CheckTableList()
                    {
                        Title = m.Title + (m.ParentId == 0 ? "-" + webList.GetStringValue(m.WebInfoId.ToString()) : ""),
                        ID = m.ID.ToString(),
                        ParentId = m.ParentId.ToString()
                    });
                }
            }
            return infoList;
        }


        /// <summary>
        /// 清理缓存
        /// </summary>
        public static void RemoveCache()
        {
            // The admin-side cache is cleared first, with argument false, then this manager's own
            // prefix; GetAllListByCache stores under exactly "PermissionsRole_", so that entry is
            // dropped here.
            PermissionsAdminManager.RemoveCache(false);
            CacheHelper.RemoveStart(PermissionsRoleManager.Command + "_");
        }



        /// <summary>
        /// 插入资源
        /// </summary>
        /// <param name="model"></param>
        /// <returns>插入成功返回true,反之false</returns>
        public static ResultModel Insert(PermissionsRole model)
        {
            var result = new ResultModel(PermissionsRoleManager.Command);
            if (model == null)
            {
                result.Set(false, (int)ErrorType.HandleError, "获取信息失败！");
            }
            else
            {
                // Checked against the full form, including QuanXian. The validator's result
                // replaces the initial one before Set(Command) re-tags it.
                result = PermissionsRoleManager.GetFormValidator("1").Check(model, false);
                if (result.success)
                {
                    result.Set(PermissionsRoleManager.Command);
                    // Role names must be unique: an existing role with exactly this Name blocks
                    // the insert with code 1001.
                    if (PermissionsRoleManager.GetModelbyName(model.Name) != null)
                    {
                        result.Set(false, 1001, "该角色名称已存在！");
                    }
                    else
                    {
                        // Creation time and IP are stamped server-side and copied into LastTime
                        // and LastIp, so a new role starts with equal add and last values.
                        model.AddTime = TimeHelper.Now;
                        model.AddIp = IPUrlHelper.GetIP();
                        model.LastTime = model.AddTime;
                        model.LastIp = model.AddIp;
                        // An ID above 0 from PermissionsRoleServices.Insert counts as success;
                        // anything else is a system error and leaves the cache untouched.
                        model.ID = PermissionsRoleServices.Insert(model);
                        if (model.ID > 0)
                        {
                            PermissionsRoleManager.RemoveCache();
                            result.Set(true, (int)ErrorType.IsSuccess, "操作成功！", model);
                        }
                        else
                        {
                            result.Set(false, (int)ErrorType.SystemError, "操作失败！");
                        }
                    }
                }
            }
            return result;
        }

        public static ResultModel Update(PermissionsRole model)
        {
            var result = new ResultModel(PermissionsRoleManager.Command);
            if (model == null)
            {
                result.Set(false, (int)ErrorType.HandleError, "获取信息失败！");
            }
            else
            {
                // The name check runs before the role is loaded: a role with this Name and a
                // different ID rejects the update, while a match on the same ID is the role itself
                // and passes.
                var model1 = PermissionsRoleManager.GetModelbyName(model.Name);
                if (model1 != null && model1.ID != model.ID)
                {
                    result.Set(false, 1001, "该角色名称已存在！");
                }
                else
                {
                    // model1 is reloaded by ID and becomes the record actually saved; the
                    // submitted model only supplies values.
                    model1 = PermissionsRoleManager.GetModelbyId(model.ID);
                    if (model1 == null)
                    {
                        result.Set(false, 2003, "未找到该信息！");
                    }
                    else if (model.Status == false && model1.CheckSystem())
                    {
                        // Locking is judged by CheckSystem() on the stored record, not the
                        // submitted one, so a system role cannot be set to Status false.
                        result.Set(false, 2000, "系统角色不可锁定！");
                    }
                    else
                    {
                        // The form is built with the stored role's system flag, so a system role
                        // is validated without QuanXian and with a read-only Status.
                        result = PermissionsRoleManager.GetFormValidator("1", model1.CheckSystem()).Check(model, false);
                        if (result.success)
                        {
                            result.Set(PermissionsRoleManager.Command);
                            // Values are copied from the submitted model onto the stored one using
                            // the items of a second validator built the same way; a field not in
                            // that item array is not handed to SetChangeValue.
                            UI.SetChangeValue(model1, model, PermissionsRoleManager.GetFormValidator("1", model1.CheckSystem()).GetFormValidatorItemArray());
                            // LastTime and LastIp are refreshed on each update that passes the
                            // check, before the store call.
                            model1.LastTime = TimeHelper.Now;
                            model1.LastIp = IPUrlHelper.GetIP();
                            bool isSuccess = PermissionsRoleServices.Update(model1);
                            if (isSuccess == true)
                            {
                                PermissionsRoleManager.RemoveCache();
                                result.Set(true, 2001, "操作成功！", model1);
                            }
                            else
                            {
                                result.Set(false, 2002, "操作失败！");
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 通过ID删除角色
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ResultModel DeletebyId(long id)
        {
            var result = new ResultModel(PermissionsRoleManager.Command);
            var m = PermissionsRoleManager.GetModelbyId(id);
            if (m == null)
            {
                // A role that no longer exists is reported as success with code 3002 and data 1,
                // so repeating a delete does not surface an error.
                result.Set(true, 3002, "该信息已删除！", 1);
            }
            else
            {
                // A system role is refused first, then a role still assigned to any admin (counted
                // on PermissionsRoleId); only a role passing both checks reaches the store.
                if (m.CheckSystem() == true)
                {
                    result.Set(false, 3001, "该角色不允许删除！");
                }
                else if (PermissionsAdminManager.GetCount(li => li.PermissionsRoleId == id) > 0)
                {
                    result.Set(false, 3004, "该角色分配有账户，请先将账户转移到其他角色或者删除，然后再进行该操作！");
                }
                else
                {
                    bool isSuccess = PermissionsRoleServices.DeletebyId(id);
                    if (isSuccess == true)
                    {
                        PermissionsRoleManager.RemoveCache();
                        result.Set(true, 3002, "操作成功！");
                    }
                    else
                    {
                        result.Set(false, 3003, "操作失败！");
                    }
                }
            }
            return result;
        }

        public static ResultModel DeleteList(IList<long> idlist)
        {
            var result = new ResultModel(PermissionsRoleManager.Command);
            if (idlist == null || idlist.Count == 0)
            {
                result.Set(false, 3000, "请选择要删除的信息！");
            }
            else if (PermissionsAdminManager.GetCount(li => idlist.Contains(li.PermissionsRoleId)) > 0)
            {
                // If any admin belongs to any listed role, the whole batch is refused before the
                // roles are loaded.
                result.Set(false, 3004, "该角色分配有账户，请先将账户转移到其他角色或者删除，然后再进行该操作！");
            }
            else
            {
                // Loads the listed roles to look for system ones; if none of the IDs match a role,
                // the request is treated like an empty selection.
                var list = PermissionsRoleManager.GetAllList(0, li => idlist.Contains(li.ID));
                if (list == null || list.Count == 0)
                {
                    result.Set(false, 3000, "请选择要删除的信息！");
                }
                else
                {
                    // One system role anywhere in the batch blocks the whole deletion; the loop
                    // stops at the first one found.
                    bool check = false;
                    foreach (var model in list)
                    {
                        if (model.CheckSystem())
                        {
                            check = true;
                            break;
                        }
                    }
                    if (check)
                    {
                        // This overload of Set also receives Command, unlike the other failure
                        // paths in this method.
                        result.Set(false, PermissionsRoleManager.Command, 3001, "系统角色不允许删除！");
                    }
                    else
                    {
                        // The original idlist is sent rather than the IDs of the loaded roles, so
                        // IDs that matched no role are passed to the store too.
                        if (PermissionsRoleServices.DeleteList(idlist) == true)
                        {
                            PermissionsRoleManager.RemoveCache();
                            result.Set(true, 0, "操作成功！");
                        }
                        else
                        {
                            result.Set(false, 3003, "操作失败！");
                        }
                    }
                }
            }
            return result;
        }


        public static PermissionsRole GetModelbyId(long ID)
        {
            return PermissionsRoleServices.GetModelbyId(ID);
        }

        /// <summary>
        /// 通过角色名返回角色信息
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static PermissionsRole GetModelbyName(string name)
        {
            // Takes at most one row with this exact name, ordered by ID with isDesc left false; if
            // two roles shared a name, the first in that order is returned, and null when none
            // matches.
            var infoList = PermissionsRoleManager.GetAllList(1, model => model.Name == name, model => model.ID);
            if (infoList != null && infoList.Count > 0)
            {
                return infoList[0];
            }
            return null;
        }


        public static IList<PermissionsRole> GetAllListByCache()
        {
            // Reads the list stored under "PermissionsRole_"; on a miss it loads every role with
            // ID above 0, sorted by Name, and caches it. A null load is not cached and an empty
            // list is returned instead, so the next call queries again.
            IList<PermissionsRole> infoList = (IList<PermissionsRole>)CacheHelper.Get(PermissionsRoleManager.Command + "_");
            if (infoList == null)
            {
                infoList = PermissionsRoleManager.GetAllList(0, m => m.ID > 0, m => m.Name);
                if (infoList != null)
                {
                    CacheHelper.Set(PermissionsRoleManager.Command + "_", infoList);
                }
                else
                {
                    infoList = new List<PermissionsRole>();
                }
            }
            return infoList;
        }


        /// <summary>
        /// 获取当前所有信息
        /// </summary>
        /// <param name="pageSize">为0时不分页，反之分页</param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public static IList<PermissionsRole> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<Func<PermissionsRole, object>> linqOrder = null, bool isDesc = false, Expression<Func<PermissionsRole, bool>> linqWhere = null)
        {
            // Pass-through to MySystemDataServiceBase; paging, ordering and doCount are all
            // handled there.
            return MySystemDataServiceBase<PermissionsRole>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }

        /// <summary>
        /// Variant taking several order expressions, each paired with a bool flag, in place of the
        /// single linqOrder and isDesc.
        /// </summary>
        public static IList<PermissionsRole> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<PermissionsRole, object>>, bool> linqOrder, Expression<Func<PermissionsRole, bool>> linqWhere = null)
        {
            return MySystemDataServiceBase<PermissionsRole>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }

        /// <summary>
        /// Unpaged variant used by GetModelbyName, GetAllListByCache and DeleteList; count limits
        /// the rows, defaulting to 0.
        /// </summary>
        public static IList<PermissionsRole> GetAllList(int count = 0, Expression<Func<PermissionsRole, bool>> linqWhere = null, Expression<Func<PermissionsRole, object>> linqOrder = null, bool isDesc = false)
        {
            return MySystemDataServiceBase<PermissionsRole>.GetAllList(count, linqWhere, linqOrder, isDesc);
        }

        public static IList<PermissionsRole> GetAllList(int count, Expression<Func<PermissionsRole, bool>> linqWhere, Dictionary<Expression<Func<PermissionsRole, object>>, bool> linqOrder)
        {
            return MySystemDataServiceBase<PermissionsRole>.GetAllList(count, linqWhere, linqOrder);
        }

        /// <summary>
        /// 列表个数
        /// </summary>
        /// <returns></returns>
        public static long GetCount(Expression<Func<PermissionsRole, bool>> linqWhere = null)
        {
            // Counts roles matching linqWhere, passing a null filter on unchanged.
            return MySystemDataServiceBase<PermissionsRole>.GetCount(linqWhere);
        }
    }
}
