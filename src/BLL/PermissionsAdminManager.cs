/*
 * Builds the back-office admin-account screens and rules: a list grid, login and edit form
 * validators, select options, and insert, edit, update, login-stamp and delete operations on
 * PermissionsAdmin records. Insert, EditMsg, EditPass and Update first run a form validator's
 * Check on the submitted model, then check roles and user-name uniqueness against stored data, and
 * only then write through PermissionsAdminServices. After a successful write, each operation calls
 * RemoveCache, which drops every cache entry keyed with the Command prefix, so the cached full
 * list and the per-role lists are rebuilt on the next read. Role checks refuse creating
 * system-role accounts, deleting accounts whose role ID is 1, and moving a system-role account out
 * of its role or locking it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Lanravia.Models;
using Lanravia.DAL;
using System.Web;
using Lanravia.Enum;

namespace Lanravia.BLL
{
	/// <summary>
	/// PermissionsAdminManager 的摘要说明
	/// </summary>
	public class PermissionsAdminManager
	{

		/// <summary>
		/// Shared prefix for the grid URL ("PermissionsAdminList"), the permission names checked in
		/// GetGrid (such as "PermissionsAdminEdit"), every cache key ("PermissionsAdmin_ALL_",
		/// "PermissionsAdmin_3") and the label on each ResultModel. Changing it changes all of
		/// these together, and RemoveCache only clears keys that start with it followed by "_".
		/// </summary>
		private static string Command = "PermissionsAdmin";
        #region 表格
        /// <summary>
        /// Builds the admin list grid with paging turned off. The two lookup dictionaries are built
        /// once per call and captured by the cell lambdas, so every row reuses them instead of
        /// building a fresh map for each cell.
        /// </summary>
        public static UIContextBase.FlexiGrid GetGrid()
        {
            var roleList = GetPermissionsRoleDictionary();
            var statusList = GetStatusShow();

            // Status cells look up m.Status.ToString() ("True" or "False") in GetStatusShow, and
            // role cells look up the role ID string. A value with no entry falls to
            // Lanravia_GetOrDefault.
            var Url = UIContextBase.SimpleGrid(Command + "List")
                .SetUsePager(false)
                .AddGridColumn(new GridColumn("flex_check_disabled", "flex_check_disabled", GridServiceFun.Creat<PermissionsAdmin>(m => m.PermissionsRole.CheckSystem()), false, "left", 50))
                .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<PermissionsAdmin>(m => m.ID), false, "left", 50, false))
                .AddGridColumn(new GridColumn("头像", "ProfilePhoto", GridServiceFun.Creat<PermissionsAdmin>(m => LinkHelper.GetImage("followtips", m.ProfilePhoto, m.ProfilePhoto, 56, 16)), false, "center", 60, false))
                .AddGridColumn(new GridColumn("用户名", "UserName", GridServiceFun.Creat<PermissionsAdmin>(m => m.UserName), false, "left", 100, false))
                .AddGridColumn(new GridColumn("姓名", "Name", GridServiceFun.Creat<PermissionsAdmin>(m => m.Name), false, "left", 100, false))
                .AddGridColumn(new GridColumn("邮箱", "Email", GridServiceFun.Creat<PermissionsAdmin>(m => m.Email), false, "left", 200, false))
                .AddGridColumn(new GridColumn("状态", "Status", GridServiceFun.Creat<PermissionsAdmin>(m => statusList.Lanravia_GetOrDefault(m.Status.ToString())), false, "center", 60, false))
                .AddGridColumn(new GridColumn("角色名", "PermissionsRoleId", GridServiceFun.Creat<PermissionsAdmin>(m => roleList.Lanravia_GetOrDefault(m.PermissionsRoleId.ToString())), false, "center", 100, false))
                .AddGridColumn(new GridColumn("职位", "PermissionsOrganizationList", GridServiceFun.Creat<PermissionsAdmin>(m => PermissionsOrganizationManager.GetPermissionsOrganizationTitles(m.PermissionsOrganizationList)), false, "center", 200, false))
            ;     


            // The signed-in admin decides which row and toolbar buttons appear. With no principal
            // or no user model the grid still renders columns and searches, but it has no edit,
            // add or delete controls.
            AuthorizeIdentity<PermissionsAdmin> _adminIdentity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (_adminIdentity != null && _adminIdentity.UserModel != null)
            {
                // Each button is gated by its own permission name built from Command. For example,
                // a user allowed "PermissionsAdminAdd" but not "PermissionsAdminDelete" sees only
                // the add button. The edit button opens Command + "Edit?id={id}", taking the row
                // ID from the Edit_ID value.
                if (AdminHelper.CheckMenus(_adminIdentity.UserModel, Command + "Edit").success)
                {
                    Url.AddGridColumnButton(new GridColumnButton(GridColumnButtonType.OpenUrl, "修改", "Edit_ID", GridServiceFun.Creat<PermissionsAdmin>(m => m.ID), "edit", Command + "Edit?id={id}", "", false, "center", 60));
                }
                if (AdminHelper.CheckMenus(_adminIdentity.UserModel, Command + "Add").success)
                {
                    Url.AddGridButton(new GridButton(GridButtonType.OpenUrl, "Add", "添加", Command + "Add", "add", " "));
                }
                if (AdminHelper.CheckMenus(_adminIdentity.UserModel, Command + "Delete").success)
                {
                    Url.AddGridButton(new GridButton("ApiManager", GridButtonType.Multiple, "Delete", "删除", Command + "Delete", "delete", " "));
                }
            }
            // The Status select reuses GetStatusShow, so its values are "True" and "False", the
            // same strings bool.ToString() gives for the Status property. The role select's values
            // are role ID strings taken from GetPermissionsRoleDictionary.
            Url.AddGridSearch(new GridSearch(DoNetControl.TextBox, false, "UserName", "用户名"))
                .AddGridSearch(new GridSearch(DoNetControl.TextBox, true, "Name", "姓名"))
                .AddGridSearch(new GridSearch(DoNetControl.ChosenSelect, true, "Status", "请选择状态", "", 100, GetStatusShow()))
                .AddGridSearch(new GridSearch(DoNetControl.ChosenSelect, true, "PermissionsRoleId", "请选择角色", "", 0, GetPermissionsRoleDictionary()))
                ;
            return Url;
        }
        #endregion


        #region 表单验证
        /// <summary>
        /// The login form limits user name and password to 1–18 characters each. The validator name
        /// and the group name passed in identify this form.
        /// </summary>
        public static UIContextBase.FormValidator GetLogin(string groupName)
        {

            var Url = UIContextBase.SimpleFormValidator("后台管理系统登录", "PermissionsAdminGetLogin")
                .SetGroup(groupName)
                .AddFormValidatorItem(op =>
                {
                    op.Creat("用户名", "userName", DoNetControl.TextBox)
                           .SetDefaultValue("")
                           .SetCssClass("widthAuto")
                           .SetOnShow("请输入用户名", "请输入用户名", "请输入用户名")
                           .SetInputValidator(new InputValidator(FormValidType.Size, "1", "18", "用户名请输入1-18字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("密&nbsp;&nbsp;&nbsp;码", "userPass", DoNetControl.PassWord)
                           .SetDefaultValue("")
                           .SetCssClass("widthAuto")
                           .SetOnShow("请输入密码", "请输入密码", "密码不能留空")
                           .SetInputValidator(new InputValidator(FormValidType.Size, "1", "18", "密码请输入1-18字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    // The Size rule uses 4 as both minimum and maximum, so only a check code of
                    // exactly four characters passes; an input of 3 or 5 characters fails.
                    op.Creat("验证码", "adminlogin_checkCode", DoNetControl.CheckCode)
                           .SetDefaultValue("")
                           .SetCssClass("widthAuto")
                           .SetOnShow("请输入验证码", "请输入验证码", "请输入验证码")
                           .SetInputValidator(new InputValidator(FormValidType.Size, "4", "4", "请输入4位验证码"));
                });

            return Url;
        }

        /// <summary>
        /// Builds the password-change form that EditPass checks a PermissionsAdminEditMsg against.
        /// Its field names YuserPass, UserPass and EqPass match that type's properties. The new
        /// password must pass both the 1–18 size rule and the adminuserpass regex.
        /// </summary>
        public static UIContextBase.FormValidator GetEditPass(string groupName)
        {

            var Url = UIContextBase.SimpleFormValidator("基本信息", "PermissionsAdminGetEditPass")
                .SetGroup(groupName)
                .AddFormValidatorItem(op =>
                {
                    op.Creat("原密码", "YuserPass", DoNetControl.PassWord)
                           .SetDefaultValue("")
                           .SetOnShow("请输入原密码", "请输入原密码", "原密码不能留空")
                           .SetInputValidator(new InputValidator(FormValidType.Size, "1", "18", "原密码请输入1-18字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("新密码", "UserPass", DoNetControl.PassWord)
                           .SetDefaultValue("")
                           .SetOnShow("请输入新密码", "请输入新密码", "新密码不能留空")
                           .SetInputValidator(new InputValidator(FormValidType.Size, "1", "18", "新密码请输入1-18字符"))
                           .SetRegexValidator(new RegexValidator(RegexEnum.adminuserpass, "密码应当为1-18位大小写字母、数字和下划线组成，并以大小写字母或下划线开头的字符串"));
                })
                .AddFormValidatorItem(op =>
                {
                    // The compare rule ties this field to "UserPass" by name, so renaming the
                    // new-password field without updating this string would leave the repeat check
                    // pointing at a field that no longer exists.
                    op.Creat("重复密码", "EqPass", DoNetControl.PassWord)
                           .SetDefaultValue("")
                           .SetOnShow("请再次输入新密码", "请再次输入新密码", "请再次输入新密码")
                           .SetInputValidator(new InputValidator(FormValidType.Size, "1", "18", "重复密码请输入1-18字符"))
                           .SetCompareValidator(new CompareValidator("UserPass", "两次输入的密码不一致"));
                })
                ;


            return Url;
        }

        /// <summary>
        /// 用户修改信息专用验证组
        /// </summary>
        /// <param name="groupName">验证组名称</param>
        /// <returns>-</returns>
        public static UIContextBase.FormValidator GetEditMsg(string groupName)
        {
            
            // Builds the self-service profile form used by EditMsg. EditMsg also passes this
            // form's item array to UI.SetChangeValue, with UserPass listed for exclusion. Unlike
            // GetEditPass, the password fields here leave the third SetOnShow message empty.
            var Url = UIContextBase.SimpleFormValidator("基本信息", "PermissionsAdminGetEditMsg")
                .SetGroup(groupName)
                .AddFormValidatorItem(op =>
                {
                    // The user name gets the adminusername regex as well as the 1–18 size rule.
                    // EditMsg then separately rejects a name that belongs to a different account.
                    op.Creat("用户名", "UserName", DoNetControl.TextBox)
                           .SetDefaultValue("")
                           .SetOnShow("请输入用户名", "请输入用户名", "用户名不能留空")
                           .SetInputValidator(new InputValidator(FormValidType.Size, "1", "18", "用户名请输入1-18字符"))
                           .SetRegexValidator(new RegexValidator(RegexEnum.adminusername, "用户名应当为1-18位大小写字母、数字和下划线组成，并以大小写字母或下划线开头的字符串"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("姓名", "Name", DoNetControl.TextBox)
                           .SetDefaultValue("")
                           .SetOnShow("请输入姓名", "请输入姓名", "请输入姓名")
                           .SetInputValidator(new InputValidator(FormValidType.Size, "1", "30", "姓名请输入1-30字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    // The uploader's settings are passed as a JSON string. The stored photo value
                    // is limited to 1–150 characters and is what the grid later hands to
                    // LinkHelper.GetImage.
                    op.Creat("头像", "ProfilePhoto", DoNetControl.UploaderImage)
                           .SetDefaultValue("")
                           .SetParam("{\"Width\":100,\"Height\":100,\"Scale\":true}")
                           .SetOnShow("请选择头像", "请选择头像", "请选择头像")
                           .SetInputValidator(new InputValidator(FormValidType.Size, "1", "150", "头像地址长度应在1-150字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("原密码", "YuserPass", DoNetControl.PassWord)
                           .SetDefaultValue("")
                           .SetOnShow("请输入原密码", "请输入原密码", "")
                           .SetInputValidator(new InputValidator(FormValidType.Size, "1", "18", "原密码请输入1-18字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("新密码", "UserPass", DoNetControl.PassWord)
                           .SetDefaultValue("")
                           .SetOnShow("请输入新密码", "请输入新密码", "")
                           .SetInputValidator(new InputValidator(FormValidType.Size, "1", "18", "新密码请输入1-18字符"))
                           .SetRegexValidator(new RegexValidator(RegexEnum.adminuserpass, "密码应当为1-18位大小写字母、数字和下划线组成，并以大小写字母或下划线开头的字符串"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("重复密码", "EqPass", DoNetControl.PassWord)
                           .SetDefaultValue("")
                           .SetOnShow("请再次输入新密码", "请再次输入新密码", "")
                           .SetInputValidator(new InputValidator(FormValidType.Size, "1", "18", "重复密码请输入1-18字符"))
                           .SetCompareValidator(new CompareValidator("UserPass", "两次输入的密码不一致"));
                })
                .AddFormValidatorItem(op =>
                {
                    // The email size rule allows 0–100 characters, so an empty value passes it.
                    // The useremail regex is applied with the And compare type and the gi flags.
                    op.Creat("邮箱", "Email", DoNetControl.TextBox)
                           .SetDefaultValue("")
                           .SetOnShow("请输入邮箱地址", "请输入邮箱地址", "")
                           .SetInputValidator(new InputValidator(FormValidType.Size, "0", "100", "邮箱地址请输入100字符以内"))
                           .SetRegexValidator(new RegexValidator(RegexEnum.useremail, "请输入正确的邮箱地址", RegexValidatorCompareType.And, RegexValidatorParam.gi));
                })
                ;


            return Url;
        }

        /// <summary>
        /// 获得一个验证组
        /// </summary>
        /// <param name="groupName">组名称</param>
        /// <param name="adminRole">是否是系统角色</param>
        /// <param name="isInsert">是否是添加操作</param>
        /// <returns></returns>
        public static UIContextBase.FormValidator GetFormValidator(string groupName, bool adminRole, bool isInsert = false)
        {
            // Builds the admin create/edit form shared by Insert (isInsert true) and Update. When
            // adminRole is true, the role and status fields are read-only and disabled, and the
            // role options hold only role ID 1 (see GetPermissionsRoleList(true)). Using
            // int.MaxValue as the upper bound on the select fields makes their Size rules act as
            // non-empty checks. Fields are added in this order: role, position, user name,
            // password, name, photo, email, status.
            var Url = UIContextBase.SimpleFormValidator("基本信息", "PermissionsAdminGetFormValidator")
                .SetGroup(groupName);

            if (adminRole)
            {
                Url.AddFormValidatorItem(op =>
                {
                    op.Creat("角色", "PermissionsRoleId", DoNetControl.ChosenSelectDisable)
                             .SetDefaultValue("")
                             .SetParam(GetPermissionsRoleList(true))
                             .SetReadOnly(true)
                             .SetDisable(true)
                             .SetOnShow("请选择角色", "请选择角色", "请选择角色")
                             .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择角色"));
                });
            }
            else
            {
                Url.AddFormValidatorItem(op =>
                {
                    op.Creat("角色", "PermissionsRoleId", DoNetControl.ChosenSelectDisable)
                             .SetDefaultValue("")
                             .SetParam(GetPermissionsRoleList(false))
                             .SetOnShow("请选择角色", "请选择角色", "请选择角色")
                             .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择角色"));
                });
            }

            // Position options come from PermissionsOrganizationManager. The grid renders the same
            // PermissionsOrganizationList value through GetPermissionsOrganizationTitles.
            Url.AddFormValidatorItem(op =>
            {
                op.Creat("职位", "PermissionsOrganizationList", DoNetControl.ChosenList)
                     .SetDefaultValue("")
                     .SetParam(PermissionsOrganizationManager.GetPermissionsOrganizationList(false))
                     .SetOnShow("请选择职位", "请选择职位", "请选择职位")
                     .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择职位"));
            })
            .AddFormValidatorItem(op =>
            {
                // Same user-name rules as GetEditMsg; only the first SetOnShow message differs.
                op.Creat("用户名", "UserName", DoNetControl.TextBox)
                     .SetDefaultValue("")
                     .SetOnShow("用户名用作菜单栏列表", "请输入用户名", "用户名不能留空")
                     .SetInputValidator(new InputValidator(FormValidType.Size, "1", "18", "用户名请输入1-18字符"))
                     .SetRegexValidator(new RegexValidator(RegexEnum.adminusername, "用户名应当为1-18位大小写字母、数字和下划线组成，并以大小写字母或下划线开头的字符串"));
            });
            // The two password branches differ only in the third SetOnShow message, which is empty
            // when editing. Both keep the 1–18 size rule and the adminuserpass regex. Update
            // re-hashes the password only when the submitted value is not blank.
            if (isInsert)
            {
                Url.AddFormValidatorItem(op =>
                {
                    op.Creat("密码", "UserPass", DoNetControl.PassWord)
                         .SetDefaultValue("")
                         .SetOnShow("请输入密码", "请输入密码", "请输入密码")
                         .SetInputValidator(new InputValidator(FormValidType.Size, "1", "18", "密码请输入1-18字符"))
                         .SetRegexValidator(new RegexValidator(RegexEnum.adminuserpass, "密码应当为1-18位大小写字母、数字和下划线组成，并以大小写字母或下划线开头的字符串"));
                });
            }
            else
            {
                Url.AddFormValidatorItem(op =>
                {
                    op.Creat("密码", "UserPass", DoNetControl.PassWord)
                         .SetDefaultValue("")
                         .SetOnShow("请输入密码", "请输入密码", "")
                         .SetInputValidator(new InputValidator(FormValidType.Size, "1", "18", "密码请输入1-18字符"))
                         .SetRegexValidator(new RegexValidator(RegexEnum.adminuserpass, "密码应当为1-18位大小写字母、数字和下划线组成，并以大小写字母或下划线开头的字符串"));
                });
            }
            Url.AddFormValidatorItem(op =>
            {
                op.Creat("姓名", "Name", DoNetControl.TextBox)
                     .SetDefaultValue("")
                     .SetOnShow("请输入姓名", "请输入姓名", "请输入姓名")
                     .SetInputValidator(new InputValidator(FormValidType.Size, "1", "30", "姓名请输入1-30字符"));
            })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("头像", "ProfilePhoto", DoNetControl.UploaderImage)
                         .SetDefaultValue("")
                         .SetParam("{\"Width\":100,\"Height\":100,\"Scale\":true}")
                         .SetOnShow("请选择头像", "请选择头像", "请选择头像")
                         .SetInputValidator(new InputValidator(FormValidType.Size, "1", "150", "头像地址长度应在1-150字符"));
                })
            .AddFormValidatorItem(op =>
            {
                op.Creat("邮箱", "Email", DoNetControl.TextBox)
                     .SetDefaultValue("")
                     .SetOnShow("请输入邮箱地址", "请输入邮箱地址", "")
                     .SetInputValidator(new InputValidator(FormValidType.Size, "0", "100", "邮箱地址请输入100字符以内"))
                     .SetRegexValidator(new RegexValidator(RegexEnum.useremail, "请输入正确的邮箱地址", RegexValidatorCompareType.And, RegexValidatorParam.gi));
            });

            // Status options come from GetStatusShow, so the submitted value is "True" or "False".
            // For system-role accounts the field is locked. Update also refuses a false Status
            // when the stored role is a system role.
            if (adminRole)
            {
                Url.AddFormValidatorItem(op =>
                {
                    op.Creat("状态", "Status", DoNetControl.ChosenSelect)
                           .SetDefaultValue("")
                           .SetParam(GetStatusShow())
                           .SetReadOnly(true)
                           .SetDisable(true)
                           .SetOnShow("帐号状态", "请选择帐号状态", "请选择帐号状态")
                           .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择帐号状态"));
                });
            }
            else
            {
                Url.AddFormValidatorItem(op =>
                {
                    op.Creat("状态", "Status", DoNetControl.ChosenSelect)
                           .SetDefaultValue("")
                           .SetParam(GetStatusShow())
                           .SetOnShow("帐号状态", "请选择帐号状态", "请选择帐号状态")
                           .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择帐号状态"));
                });
            }



            return Url;
        }

        #endregion

        #region 表单参数
        /// <summary>
        /// The keys come from bool.ToString(), giving "True" and "False". The grid looks up
        /// m.Status.ToString() in this map, and the Status form select and Status search use it as
        /// options, so all three agree on those two strings. A new dictionary is returned on each
        /// call.
        /// </summary>
        public static Dictionary<string, string> GetStatusShow()
        {
            return new Dictionary<string, string>()
            {
                {true.ToString(),"正常"},
                {false.ToString(),"锁定"}
            };
        }

        /// <summary>
        /// Builds role options from the cached role list. With isSystem true, only the role with ID
        /// 1 is added (third argument false) and the loop stops there; roles 1, 2, 3 give [1]. With
        /// isSystem false, every role is added, ID 1 with true and the rest with false, giving
        /// [1:true, 2:false, 3:false]. A null or empty source, or isSystem true with no role 1,
        /// returns an empty list.
        /// </summary>
        public static IList<ChosenDisableModel> GetPermissionsRoleList(bool isSystem)
        {
            IList<ChosenDisableModel> list = new List<ChosenDisableModel>();

            IList<PermissionsRole> sourceList = PermissionsRoleManager.GetAllListByCache();

            if (sourceList != null && sourceList.Count > 0)
            {
                foreach (var item in sourceList)
                {
                    if (isSystem)
                    {//系统管理员
                        if (item.ID == 1)
                        {
                            list.Add(new ChosenDisableModel(item.Name, item.ID.ToString(), false));
                            break;
                        }
                        else
                        {
                            continue;
                        }
                    }


                    if (item.ID == 1)
                    {
                        list.Add(new ChosenDisableModel(item.Name, item.ID.ToString(), true));
                    }
                    else
                    {
                        list.Add(new ChosenDisableModel(item.Name, item.ID.ToString(), false));
                    }
                }
            }


            return list;
        }

        /// <summary>
        /// Maps role ID strings to role names for grid cells and the role search select. If two
        /// roles share an ID, the first one read wins, because ContainsKey skips later duplicates
        /// before Add could throw. A null or empty role list yields an empty dictionary, so every
        /// role cell falls back to Lanravia_GetOrDefault.
        /// </summary>
        public static Dictionary<string, string> GetPermissionsRoleDictionary()
        {
            Dictionary<string, string> Items = new Dictionary<string, string>();
            IList<PermissionsRole> sourceList = PermissionsRoleManager.GetAllListByCache();

            if (sourceList != null && sourceList.Count > 0)
            {
                foreach (var item in sourceList)
                {
                    if (!Items.ContainsKey(item.ID.ToString()))
                    {
                        Items.Add(item.ID.ToString(), item.Name);
                    }
                }
            }


            return Items;
        }
        #endregion

        #region 缓存
        /// <summary>
        /// Clears every cache entry whose key starts with "PermissionsAdmin_". That covers both
        /// "PermissionsAdmin_ALL_" from GetAllListByCache and the per-role keys from
        /// GetModelbyRoleid. It then clears the organization manager's cache, passing false.
        /// </summary>
        public static void RemoveCache(bool isClearUser=false)
        {
            CacheHelper.RemoveStart(Command + "_");

            PermissionsOrganizationManager.RemoveCache(false);
        }
        #endregion

        #region 添加修改操作
        /// <summary>
        /// 添加用户
        /// </summary>
        /// <param name="model">需要添加的用户</param>
        /// <returns>添加结果</returns>
        public static ResultModel Insert(PermissionsAdmin model)
        {
            ResultModel Url = new ResultModel(Command, 0);
            if (model == null)
            {
                // A null model returns the HandleError code before any role lookup or validation.
                Url.Set(false, (int)ErrorType.HandleError, "获取信息失败！");
                return Url;
            }
            // The role is looked up before validation because its CheckSystem result selects the
            // validator variant. A missing role or a system role stops here with code 1009, so
            // this method never adds a system-role account.
            PermissionsRole roleModel = PermissionsRoleManager.GetModelbyId(model.PermissionsRoleId);
            if (roleModel == null||roleModel.CheckSystem())
            {
                Url.Set(false, 1009, "不可以添加系统角色账户！");
                return Url;
            }

            // CheckSystem is known to be false at this point, so the editable form variant with
            // the insert password message is used. Check replaces Url, discarding the earlier
            // ResultModel, and Url.Set(Command) below re-labels a passing result.
            Url = GetFormValidator("1", roleModel.CheckSystem(), true).Check(model);//表单验证

            if (!Url.success)
            {
                return Url;
            }

            Url.Set(Command);
            // User-name uniqueness is checked before any write. A name that already exists returns
            // 1003 and leaves the database untouched.
            if (GetModelbyUserName(model.UserName) != null)
            {
                Url.Set(false, 1003, "该用户名已存在！");
            }
            else
            {
                //数据库操作----------
                model.UserPass = EncodingHelper.EncodeAdminPass(model.UserPass);
                // The password was hashed on the line above. The add, previous and last time/IP
                // pairs all start with the same values, so the first UpdateLogin copies the
                // creation time and IP into ExTime and ExIp. LoginKey starts empty.
                model.AddTime = TimeHelper.Now;
                model.AddIp = IPUrlHelper.GetIP();
                model.ExTime = model.AddTime;
                model.ExIp = model.AddIp;
                model.LastTime = model.AddTime;
                model.LastIp = model.AddIp;
                model.LoginKey = "";

                // A returned ID above zero counts as success. The cache is then cleared, and the
                // saved model, carrying its new ID and hashed password, goes back in the result.
                model.ID = PermissionsAdminServices.Insert(model);
                if (model.ID > 0)
                {
                    RemoveCache(true);
                    Url.Set(true, 1011, "操作成功！成功添加了一条数据！", model);
                }
                else
                {
                    Url.Set(false, 1012, "操作失败！");
                }
            }

            return Url;
        }

        /// <summary>
        /// 过滤后的提交信息 
        /// </summary>
        public class PermissionsAdminEditMsg : IModels { 
            /// <summary>
            /// These property names match the field names used by GetEditMsg and GetEditPass.
            /// EditMsg and EditPass pass this type to those validators' Check, and YuserPass is
            /// compared against the stored password hash.
            /// </summary>
            public string UserName { get; set; }
            public string YuserPass { get; set; }
            public string UserPass { get; set; }
            public string EqPass { get; set; }
            public string Email { get; set; }
            public string Name { get; set; }
            public string ProfilePhoto { get; set; }
        }

        /// <summary>
        /// 修改用户基本信息
        /// </summary>
        /// <param name="model">需要被修改的信息</param>
        /// <returns>-</returns>
        public static ResultModel EditMsg(long Id, PermissionsAdminEditMsg model)
        {
            ResultModel Url = new ResultModel(Command, 0);//返回消息实体
            // Check replaces the result created on the line above; a failing check returns its own
            // result unchanged.
            Url = GetEditMsg("1").Check(model);//表单验证
            if (!Url.success)
            {
                return Url;
            }
            Url.Set(Command);
            PermissionsAdmin _tempItem;
            // Checks run in this order: form rules, name taken by another account (2000), account
            // exists (2001), account and its role active (2002), old password matches (2003).
            // Because the name lookup comes first, an unknown Id submitting a name owned by
            // someone else returns 2000, not 2001.
            _tempItem = PermissionsAdminServices.GetModelbyUserName(model.UserName);
            // A match on the caller's own Id is allowed, so keeping the current name is not a
            // clash. For example, Id 7 submitting account 7's name passes, while submitting
            // account 9's name fails with 2000.
            if (_tempItem != null && _tempItem.ID != Id)
            {
                Url.Set(false, 2000, "该用户名已存在！");
                return Url;
            }

            _tempItem = GetModelbyId(Id);
            if (_tempItem == null)
            {
                Url.Set(false, 2001, "未找到该用户信息！");
                return Url;
            }

            // `==` binds tighter than `|`, and `|` tighter than `||`, so this reads (!Status |
            // PermissionsRole == null) || !PermissionsRole.Status. When the role is null, the left
            // side is true and `||` skips reading the role's Status. A locked account or an
            // inactive role returns 2002.
            if ((!_tempItem.Status) | _tempItem.PermissionsRole == null || (!_tempItem.PermissionsRole.Status))
            {
                Url.Set(false, 2002, "该帐号异常，暂不能进行该操作！");
                return Url;
            }
            // The old password is compared as hashes: the submitted YuserPass is encoded the same
            // way stored passwords are, and it must equal the stored value exactly.
            if (_tempItem.UserPass != EncodingHelper.EncodeAdminPass(model.YuserPass))
            {
                Url.Set(false, 2003, "原密码输入错误！");
                return Url;
            }
            // Copies this form's values from model onto the loaded account. UserPass is listed for
            // exclusion and is set separately below in hashed form.
            UI.SetChangeValue(_tempItem, model, GetEditMsg("1").GetFormValidatorItemArray(), new List<string>() { "UserPass" }, true);

            // A blank new password keeps the stored hash. A non-blank one is hashed, and the
            // LoginKey written by UpdateLogin is emptied.
            if (!String.IsNullOrWhiteSpace(model.UserPass))
            {
                _tempItem.UserPass = EncodingHelper.EncodeAdminPass(model.UserPass);
                _tempItem.LoginKey = "";
            }


            if (PermissionsAdminServices.Update(_tempItem))
            {
                // The cache is cleared only after the service reports success. The result then
                // carries the updated account.
                RemoveCache(false);
                Url.Set(true, 2004, "修改成功", _tempItem);
            }
            else
            {
                Url.Set(false, 2005, "操作失败！");
            }

            return Url;
        }


        /// <summary>
        /// 修改用户密码
        /// </summary>
        /// <param name="model">需要被修改的信息</param>
        /// <returns>-</returns>
        public static ResultModel EditPass(long Id, PermissionsAdminEditMsg model)
        {
            ResultModel Url = new ResultModel(Command, 0);//返回消息实体
            Url = GetEditPass("1").Check(model);//表单验证
            if (!Url.success)
            {
                return Url;
            }
            Url.Set(Command);
           
            // Unlike EditMsg, there is no user-name check here, so right after validation a
            // missing Id returns 2001.
            var _tempItem = GetModelbyId(Id);
            if (_tempItem == null)
            {
                Url.Set(false, 2001, "未找到该用户信息！");
                return Url;
            }

            if ((!_tempItem.Status) | _tempItem.PermissionsRole == null || (!_tempItem.PermissionsRole.Status))
            {
                Url.Set(false, 2002, "该帐号异常，暂不能进行该操作！");
                return Url;
            }
            if (_tempItem.UserPass != EncodingHelper.EncodeAdminPass(model.YuserPass))
            {
                Url.Set(false, 2003, "原密码输入错误！");
                return Url;
            }
            // GetEditPass requires a 1–18 character new password that equals EqPass, so the hash
            // is always replaced here, and LoginKey is cleared as in EditMsg.
            _tempItem.UserPass = EncodingHelper.EncodeAdminPass(model.UserPass);
            _tempItem.LoginKey = "";
            if (PermissionsAdminServices.Update(_tempItem))
            {
                RemoveCache(false);
                Url.Set(true, 2004, "修改成功", _tempItem);
            }
            else
            {
                Url.Set(false, 2005, "操作失败！");
            }

            return Url;
        }




        /// <summary>
        /// 修改管理员信息
        /// </summary>
        /// <param name="model">需要被修改的信息</param>
        /// <returns>修改后的管理员</returns>
        public static ResultModel Update(PermissionsAdmin model)
        {
            ResultModel Url = new ResultModel(Command, 0);

            // The submitted role selects the validator variant; a system role (IsSystem) gets the
            // locked role and status fields. A role ID that matches no role returns 201001 before
            // any validation runs.
            PermissionsRole _roleModel = PermissionsRoleManager.GetModelbyId(model.PermissionsRoleId);
            if (_roleModel == null)
            {
                Url.Set(false, 201001, "请选择用户角色！");
                return Url;
            }
            bool IsSystem = _roleModel.CheckSystem();//判定该角色是否是系统级角色

            // Check replaces Url, and a failing check returns the validator's result unchanged.
            Url = GetFormValidator("1", IsSystem, false).Check(model);//表单验证

            if (!Url.success)
            {
                return Url;
            }

            Url.Set(Command);
            PermissionsAdmin _PermissionsAdmin;
            // Same clash rule as EditMsg, compared against model.ID: a name owned by a different
            // ID returns 2000.
            _PermissionsAdmin = PermissionsAdminServices.GetModelbyUserName(model.UserName);
            if (_PermissionsAdmin != null && _PermissionsAdmin.ID != model.ID)
            {
                Url.Set(false, 2000, "该用户名已存在！");
                return Url;
            }

            _PermissionsAdmin = GetModelbyId(model.ID);
            if (_PermissionsAdmin == null)
            {
                Url.Set(false, 2009, "未找到原数据，更新失败！");
                return Url;
            }

            // Refuses moving an account into a system role. For example, stored role 2 with a
            // submitted role for which CheckSystem is true gives 2010. Resubmitting the role the
            // account already has passes.
            if (_roleModel.CheckSystem())
            {//待更新的信息是系统管理员
                if (model.PermissionsRoleId != _PermissionsAdmin.PermissionsRoleId)
                {
                    Url.Set(false, 2010, "不可以更新为系统角色管理员！");
                    return Url;
                }
            }

            // Re-reads the role that the stored account currently holds. The block below keeps
            // such accounts in their role and refuses the update when the submitted Status
            // is false.
            _roleModel = PermissionsRoleManager.GetModelbyId(_PermissionsAdmin.PermissionsRoleId);
            if (_roleModel != null && _roleModel.CheckSystem())
            {//原始信息是系统管理员
                // For example, a stored system role 1 with a submitted non-system role 3 passes
                // the check at 2010 but stops here with 2011.
                if (model.PermissionsRoleId != _PermissionsAdmin.PermissionsRoleId)
                {
                    Url.Set(false, 2011, "系统角色管理员不可以更新为其他角色！");
                    return Url;
                }

                if (_roleModel.CheckSystem() && (!model.Status))
                {
                    Url.Set(false, 2012, "系统角色管理员状态不可以锁定！");
                    return Url;
                }
            }

            // Copies the edit form's fields from model onto the stored account, using the same
            // IsSystem variant that validated it and excluding UserPass. The password is then
            // hashed only if one was given.
            UI.SetChangeValue(_PermissionsAdmin, model, GetFormValidator("1", IsSystem, false).GetFormValidatorItemArray(), new List<string>() { "UserPass" }, true);
            if (!String.IsNullOrWhiteSpace(model.UserPass))
            {
                _PermissionsAdmin.UserPass = EncodingHelper.EncodeAdminPass(model.UserPass);
                _PermissionsAdmin.LoginKey = "";
            }
            // LastIp and LastTime are overwritten by edits too, so the next UpdateLogin copies
            // this edit's time and IP into ExTime and ExIp.
            _PermissionsAdmin.LastIp = IPUrlHelper.GetIP();
            _PermissionsAdmin.LastTime = TimeHelper.Now;

            if (PermissionsAdminServices.Update(_PermissionsAdmin,0))
            {
                RemoveCache(false);
                Url.Set(true, 2013, "操作成功！成功更新了1条数据", _PermissionsAdmin);
            }
            else
            {
                Url.Set(false, 2014, "操作失败！");
            }

            return Url;
        }





        /// <summary>
        /// 登陆成功后更新信息
        /// </summary>
        /// <param name="Id">更新的用户Id</param>
        /// <param name="LoginKey">唯一标识</param>
        /// <returns>-</returns>
        public static ResultModel UpdateLogin(long Id, string LoginKey)
        {
            ResultModel Url = new ResultModel(Command, 0);

            // No validation or status check runs here; the only guard is that the account exists
            // (2009).
            PermissionsAdmin _PermissionsAdmin = GetModelbyId(Id);

            if (_PermissionsAdmin == null)
            {
                Url.Set(false, 2009, "未找到原数据，更新失败！");
                return Url;
            }
            // Order matters: the Last values are copied into Ex before Last is overwritten. For
            // example, LastTime T1 and LastIp A, then a login at T2 from B, gives ExTime T1, ExIp
            // A, LastTime T2, LastIp B. Reversing the steps would put the new values into both
            // pairs.
            _PermissionsAdmin.ExIp = _PermissionsAdmin.LastIp;
            _PermissionsAdmin.ExTime = _PermissionsAdmin.LastTime;
            _PermissionsAdmin.LastTime = TimeHelper.Now;
            _PermissionsAdmin.LastIp = IPUrlHelper.GetIP();
            // The given LoginKey is stored as is. The password-changing methods reset it to an
            // empty string.
            _PermissionsAdmin.LoginKey = LoginKey;

            if (PermissionsAdminServices.Update(_PermissionsAdmin))
            {
                RemoveCache(false);
                Url.Set(true, 2013, "操作成功！成功更新了1条数据", _PermissionsAdmin);
            }
            else
            {
                Url.Set(false, 2014, "操作失败！");
            }

            return Url;
        }





        /// <summary>
        /// 删除管理员
        /// </summary>
        /// <param name="id">待删除管理员的ID</param>
        /// <returns>删除结果</returns>
        public static ResultModel DeletebyId(long id)
        {
            ResultModel Url = new ResultModel(Command, 0);
            PermissionsAdmin _items = GetModelbyId(id);
            if (_items == null)
            {
                Url.Set(false, 3000, "该条信息不存在！");
                return Url;
            }
            // The stored record's role ID, not any submitted value, decides the refusal: role ID 1
            // returns 3001 and nothing is deleted.
            if (_items.PermissionsRoleId == 1)
            {
                Url.Set(false, 3001, "系统管理员不可删除！");
                return Url;
            }

            // The cache is cleared only when the service reports the delete succeeded.
            if (PermissionsAdminServices.DeletebyId(id, 0))
            {
                RemoveCache(true);
                Url.Set(true, 3002, "操作成功！成功删除了1条数据！");
            }
            else
            {
                Url.Set(false, 3003, "操作失败！");
            }
            return Url;
        }


        public static ResultModel DeleteList(IList<long> idlist)
        {
           ResultModel Url = new ResultModel(Command, 0);

            // A null or empty list stops with 4000 before any query runs.
            if (idlist == null || idlist.Count == 0)
            {
                Url.Set(false, 4000, "请选择要删除的信息！");
                return Url;
            }

            // If any selected ID belongs to an account with role ID 1, the whole batch is rejected
            // with 4001. For example, [4, 5] where account 5 has role 1 deletes nothing.
            var tempList = GetAllList(0, li=> (idlist.Contains(li.ID)&&li.PermissionsRoleId==1),li=>li.ID);

            if (tempList != null && tempList.Count > 0)
            {
                Url.Set(false, 4001, "系统管理员不可删除！");
                return Url;
            }

            // This second query only confirms that at least one selected ID exists; if none do,
            // 4000 is returned. Otherwise the full idlist goes to the service, so [4, 99] with no
            // account 99 still sends both IDs.
            tempList= GetAllList(0, li=> idlist.Contains(li.ID));
            if (tempList == null || tempList.Count == 0)
            {
                Url.Set(false, 4000, "请选择要删除的信息！");
            }
            else if (PermissionsAdminServices.DeleteList(idlist))
            {
                RemoveCache(true);
                Url.Set(true, 4002, "操作成功！");
            }
            else
            {
                Url.Set(false, 4003, "操作失败！");
            }
            return Url;
        }





        #endregion


        #region 查询信息



        /// <summary>
        /// 通过ID获取唯一数据
        /// </summary>
        /// <param name="ID">管理员ID</param>
        /// <returns></returns>
        public static PermissionsAdmin GetModelbyId(long ID)
        {
            // Reads straight from the service, without the list caches used further below.
            return PermissionsAdminServices.GetModelbyId(ID);
        }

        /// <summary>
        /// 通过用户名获取唯一数据
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public static PermissionsAdmin GetModelbyUserName(string userName)
        {
            // Insert uses this for its uniqueness check. EditMsg and Update call the service
            // directly for the same lookup.
            return PermissionsAdminServices.GetModelbyUserName(userName);       
        }

        /// <summary>
        /// 通过角色信息获取管理员信息
        /// </summary>
        /// <param name="lid">角色ID</param>
        /// <returns>-</returns>
        public static IList<PermissionsAdmin> GetModelbyRoleid(long lid)
        {
            // The cache key is Command + "_" + role ID; role 3 gives "PermissionsAdmin_3", which
            // RemoveCache's prefix clears after writes. On a miss, the list is loaded ordered by
            // ID and cached only when it is not null, so a null result is queried again on the
            // next call.
            IList<PermissionsAdmin> list = (IList<PermissionsAdmin>)CacheHelper.Get(Command + "_" + lid.ToString());
            if (list == null)
            {
                list = GetAllList(0,li=>li.PermissionsRoleId==lid,li=>li.ID);
                if (list != null)
                {
                    CacheHelper.Set(Command + "_" + lid.ToString(), list);
                }

                return list;
            }
            else
            {
                return list;
            }
        }

        /// <summary> 获得缓存的全部管理员列表
        /// </summary>
        /// <returns></returns>
        public static IList<PermissionsAdmin> GetAllListByCache()
        {
            // The key "PermissionsAdmin_ALL_" shares the RemoveCache prefix, so any insert, edit,
            // login stamp or delete through this class drops it. A miss loads with count 0, no
            // filter and ID order; a null result is not cached.
            IList<PermissionsAdmin> list = (IList<PermissionsAdmin>)CacheHelper.Get(Command + "_ALL_");
            if (list == null)
            {
                list = GetAllList(0, null, li => li.ID);
                if (list != null)
                {
                    CacheHelper.Set(Command + "_ALL_", list);
                }

                return list;
            }
            else
            {
                return list;
            }

        }

        /// <summary>
        /// These overloads add no caching or checks: filtering, ordering and paging are all done by
        /// PermissionsAdminServices with the same arguments. This one takes a single order
        /// expression plus isDesc; the next takes a dictionary pairing each order expression with a
        /// bool.
        /// </summary>
        public static IList<PermissionsAdmin> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<Func<PermissionsAdmin, object>> linqOrder = null, bool isDesc = false, Expression<Func<PermissionsAdmin, bool>> linqWhere = null)
        {
            return PermissionsAdminServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }

        public static IList<PermissionsAdmin> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<PermissionsAdmin, object>>, bool> linqOrder, Expression<Func<PermissionsAdmin, bool>> linqWhere = null)
        {
            return PermissionsAdminServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }

        /// <summary>
        /// Callers in this class pass count 0, with an optional filter and an ID order.
        /// </summary>
        public static IList<PermissionsAdmin> GetAllList(int count = 0, Expression<Func<PermissionsAdmin, bool>> linqWhere = null, Expression<Func<PermissionsAdmin, object>> linqOrder = null, bool isDesc = false)
        {
            return PermissionsAdminServices.GetAllList(count, linqWhere, linqOrder, isDesc);
        }

        public static IList<PermissionsAdmin> GetAllList(int count, Expression<Func<PermissionsAdmin, bool>> linqWhere, Dictionary<Expression<Func<PermissionsAdmin, object>>, bool> linqOrder)
        {
            return PermissionsAdminServices.GetAllList(count, linqWhere, linqOrder);
        }


        /// <summary>
        /// Counts matching accounts through the service without caching; a null filter is passed
        /// through as is.
        /// </summary>
        public static long GetCount(Expression<Func<PermissionsAdmin, bool>> linqWhere = null)
        {
            return PermissionsAdminServices.GetCount(linqWhere);
        }


        #endregion
    }
}
