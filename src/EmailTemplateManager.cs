/*
 * Manages named email templates: it builds the admin grid and form rules, and it inserts, updates,
 * deletes and reads EmailTemplate rows through EmailTemplateServices. Insert and Update both run
 * GetFormValidator with group "1" first. They then keep TemplateName unique by looking the name up
 * with GetModelbyName. GetModelbyCacheId stores templates in the cache under keys that begin with
 * "EmailTemplate_". Every successful insert, update or delete calls RemoveCache to clear that
 * prefix, so cached reads do not return old content.
 */
using Lanravia.DAL;
using Lanravia.Enum;
using Lanravia.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using static Lanravia.UIContextBase;

namespace Lanravia
{
    /// <summary>
    /// 邮件模板管理类
    /// </summary>
    public class EmailTemplateManager
    {
        /// <summary>
        /// Serves as the prefix for the grid name, the permission menu keys, the action URLs and
        /// the cache keys. RemoveCache relies on all cache keys sharing it.
        /// </summary>
        static string Command = "EmailTemplate";

        #region 页面UI
        /// <summary>
        /// 获取页面表格
        /// </summary>
        /// <returns></returns>
        public static FlexiGrid GetGrid()
        {
            FlexiGrid grid = Lanravia.UI.SimpleGrid(Command + "List")
                .SetUsePager(true)
                .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<EmailTemplate>(m => m.ID), Width: 50))
                .AddGridColumn(new GridColumn("模板名称", "TemplateName", GridServiceFun.Creat<EmailTemplate>(m => m.TemplateName)))
                .AddGridColumn(new GridColumn("添加时间", "addTime", GridServiceFun.Creat<EmailTemplate>(m => m.addTime.FormatTime()), Width: 120));
            // The edit, add and delete buttons each need their own menu permission
            // ("EmailTemplateEdit", "EmailTemplateAdd", "EmailTemplateDelete"). Without a
            // signed-in admin, none of them appear.
            var user = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (user != null && user.UserModel != null)
            {
                if (AdminHelper.CheckMenus(user.UserModel, Command + "Edit").success)
                {
                    grid.AddGridColumnButton(new GridColumnButton(GridColumnButtonType.OpenUrl, "修改", "Edit_ID", GridServiceFun.Creat<EmailTemplate>(m => m.ID), "edit", Command + "Edit?id={id}", Width: 60));
                }
                if (AdminHelper.CheckMenus(user.UserModel, Command + "Add").success)
                {
                    grid.AddGridButton(new GridButton(GridButtonType.OpenUrl, "Add", "添加", Command + "Add", "add", " "));
                }
                if (AdminHelper.CheckMenus(user.UserModel, Command + "Delete").success)
                {
                    grid.AddGridButton(new GridButton("ApiManager", GridButtonType.Multiple, "Delete", "删除", Command + "Delete", "delete", " "));
                }
            }

            // The search box posts its value under the key "title", not under the column's field
            // name TemplateName.
            grid.AddGridSearch(new GridSearch(DoNetControl.TextBox, false, "title", "模板名称"));
            return grid;
        }

        /// <summary>
        /// 获取页面验证类
        /// </summary>
        /// <returns></returns>
        public static FormValidator GetFormValidator(string groupName)
        {
            // Fields are named by string here, so renaming TemplateName or TemplateContent on
            // EmailTemplate needs the same change in these strings. The name must be 1-50
            // characters and the content at most 40000. Update also hands this item list to
            // SetChangeValue.
            return Lanravia.UI.SimpleFormValidator("邮箱设置", "EmailTemplateManager_GetEmailUpdate")
                .SetGroup(groupName)
                .AddFormValidatorItem(op =>
                {
                    op.Creat("模板名称", "TemplateName", DoNetControl.TextBox)
                    .SetDefaultValue("")
                    .SetOnShow("请输入模板名称", "请输入模板名称", "请输入模板名称")
                    .SetInputValidator(new InputValidator(FormValidType.Size, "1", "50", "模板名称请输入1-50字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("模板内容", "TemplateContent", DoNetControl.KindEditor)
                    .SetDefaultValue("")
                    .SetOnShow("请输入模板内容", "请输入模板内容", "请输入模板内容")
                    .SetInputValidator(new InputValidator(FormValidType.Size, "0", "40000", "模板内容请输入1-40000字符"));
                });
        }
        #endregion

        #region 缓存管理

        private static void RemoveCache()
        {
            // Clears cache entries by the "EmailTemplate_" prefix, which covers the
            // "EmailTemplate_Cache_{id}" entries that GetModelbyCacheId sets.
            CacheHelper.RemoveStart(Command + "_");
        }

        /// <summary>
        /// 新增数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static ResultModel Insert(EmailTemplate model)
        {
            ResultModel result = new ResultModel(Command);
            if (model == null)
            {
                result.Set(false, (int)ErrorType.HandleError, "获取信息失败！", null, false);
                return result;
            }
            result = GetFormValidator("1").Check(model);
            if (result.success == false)
            {
                return result;
            }
            result.Set(Command);
            //检查数据库内的数据内容状态是否与提交的状态一致
            if (GetModelbyName(model.TemplateName) != null)
            {
                result.Set(false, 1001, "该模板名称已存在！", null, false);
                return result;
            }

            // The add IP and add time are set here from IPUrlHelper.GetIP and TimeHelper.Now,
            // replacing whatever the caller put on the model.
            model.addIp = Lanravia.IPUrlHelper.GetIP();
            model.addTime = TimeHelper.Now;
            // A returned key above zero marks success, and the saved model, now carrying its ID,
            // is returned as the result data.
            model.ID = EmailTemplateServices.Insert(model);
            if (model.ID > 0)
            {
                RemoveCache();
                result.Set(true, (int)ErrorType.IsSuccess, "操作成功！", model, false);
            }
            else
            {
                result.Set(false, (int)ErrorType.SystemError, "操作失败！", null, false);
            }
            return result;
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static ResultModel Update(EmailTemplate model)
        {
            ResultModel result = new ResultModel(Command);
            if (model == null)
            {
                result.Set(false, 2000, "获取信息失败！", null, false);
                return result;
            }
            result = GetFormValidator("1").Check(model);
            if (result.success == false)
            {
                return result;
            }
            result.Set(Command);
            //检查数据库内的数据内容状态是否与提交的状态一致
            EmailTemplate modeltmp = GetModelbyName(model.TemplateName);
            if (modeltmp != null && modeltmp.ID != model.ID)
            {
                result.Set(false, 2001, "该模板名称已存在！", null, false);
                return result;
            }
            //检查数据是否正确
            modeltmp = GetModelbyId(model.ID);
            if (modeltmp == null)
            {
                result.Set(false, 2004, "未找到该信息！", null, false);
                return result;
            }
            else
            {
                // The stored record is edited and saved instead of the submitted object. Submitted
                // values reach it only through SetChangeValue, which is given just the validator's
                // items (TemplateName and TemplateContent).
                Lanravia.UI.SetChangeValue(modeltmp, model, GetFormValidator("1").GetFormValidatorItemArray());
                // On success the updated stored record is returned as the result data, and the
                // cache is cleared.
                if (EmailTemplateServices.Update(modeltmp))
                {
                    RemoveCache();
                    result.Set(true, 2002, "操作成功！", modeltmp, false);
                }
                else
                {
                    result.Set(false, 2003, "操作失败！", null, false);
                }
            }
            return result;
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ResultModel DeletebyId(long id)
        {
            ResultModel result = new ResultModel(Command);
            // A missing ID is reported as success (3001, data 0), so deleting the same template
            // twice is not an error.
            if (GetModelbyId(id) == null)
            {
                result.Set(true, 3001, "操作成功！该数据已删除！", 0, false);
                return result;
            }
            if (EmailTemplateServices.DeletebyId(id))
            {
                RemoveCache();
                result.Set(true, 3002, "操作成功！", null, false);
            }
            else
            {
                result.Set(false, 3003, "操作失败！", null, false);
            }
            return result;
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="idlist"></param>
        /// <returns></returns>
        public static ResultModel DeleteList(IList<long> idlist)
        {
            ResultModel result = new ResultModel(Command);
            if (idlist == null || idlist.Count == 0)
            {
                result.Set(false, 3000, "请选择要删除的信息！", null, false);
                return result;
            }
            // The lookup only checks that at least one listed ID exists. The full list, including
            // IDs that match nothing, is then passed to EmailTemplateServices.DeleteList.
            var models = GetAllList(0, li => idlist.Contains(li.ID));
            if (models == null || models.Count == 0)
            {
                result.Set(false, 3000, "请选择要删除的信息！", null, false);
                return result;
            }
            if (EmailTemplateServices.DeleteList(idlist))
            {
                RemoveCache();
                result.Set(true, 3004, "操作成功！", null, false);
            }
            else
            {
                result.Set(false, 3005, "操作失败！", null, false);
            }
            return result;
        }
        #endregion

        #region 获取数据

        /// <summary>
        /// 通过ID获取数据
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static EmailTemplate GetModelbyId(long ID)
        {
            // Reads straight from the store and bypasses the cache, so the checks in Update and
            // DeletebyId see current data.
            return EmailTemplateServices.GetModelbyId(ID);
        }

        /// <summary>
        /// 通过ID获取缓存数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static EmailTemplate GetModelbyCacheId(long id)
        {
            // The cache key is the prefix plus the ID; for example, ID 12 gives
            // "EmailTemplate_Cache_12". A cached hit is cast back to EmailTemplate.
            EmailTemplate model = (EmailTemplate)CacheHelper.Get(Command + "_Cache_" + id);
            if (model == null)
            {
                // On a miss the store is read, and only a record that was found is cached, for 365
                // days. An ID with no record is therefore looked up in the store on every call.
                model = GetModelbyId(id);
                if (model != null)
                {
                    CacheHelper.Set(Command + "_Cache_" + id, model, new TimeSpan(365, 0, 0, 0));
                }
            }
            return model;
        }

        /// <summary>
        /// 通过名称获取数据
        /// </summary>
        /// <param name="templateName"></param>
        /// <returns></returns>
        public static EmailTemplate GetModelbyName(string templateName)
        {
            // Fetches at most one row whose name matches exactly, ordered by ID ascending. If
            // several rows share the name, the one with the lowest ID is returned, and no match
            // gives null.
            IList<EmailTemplate> list = GetAllList(1, model => model.TemplateName == templateName, model => model.ID, false);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }



        #endregion

        #region  获取数据列表

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="doCount">返回总记录数</param>
        /// <param name="linqOrder">排序</param>
        /// <param name="isDesc">是否倒叙</param>
        /// <param name="linqWhere">条件</param>
        /// <returns></returns>
        public static IList<EmailTemplate> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<Func<EmailTemplate, object>> linqOrder = null, bool isDesc = false, Expression<Func<EmailTemplate, bool>> linqWhere = null)
        {
            // Paged list with a single order expression and isDesc. EmailTemplateServices fills
            // doCount with the total count.
            return EmailTemplateServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="doCount">返回总记录数</param>
        /// <param name="linqOrder">排序方式</param>
        /// <param name="linqWhere">条件</param>
        /// <returns></returns>
        public static IList<EmailTemplate> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<EmailTemplate, object>>, bool> linqOrder, Expression<Func<EmailTemplate, bool>> linqWhere = null)
        {
            // Paged variant that takes several order expressions, each paired with a bool, in one
            // dictionary.
            return EmailTemplateServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }

        /// <summary>
        /// 根据条件获取指定数量的数据
        /// </summary>
        /// <param name="count">返回记录数量</param>
        /// <param name="linqWhere">条件</param>
        /// <param name="linqOrder">排序</param>
        /// <param name="isDesc">倒叙</param>
        /// <returns></returns>
        public static IList<EmailTemplate> GetAllList(int count = 0, Expression<Func<EmailTemplate, bool>> linqWhere = null, Expression<Func<EmailTemplate, object>> linqOrder = null, bool isDesc = false)
        {
            // Count-limited list. GetModelbyName calls it with count 1, and DeleteList calls it
            // with count 0.
            return EmailTemplateServices.GetAllList(count, linqWhere, linqOrder, isDesc);
        }

        /// <summary>
        /// 根据条件获取指定数量的数据
        /// </summary>
        /// <param name="count">返回记录数量</param>
        /// <param name="linqWhere">条件</param>
        /// <param name="linqOrder">排序</param>
        /// <returns></returns>
        public static IList<EmailTemplate> GetAllList(int count, Expression<Func<EmailTemplate, bool>> linqWhere, Dictionary<Expression<Func<EmailTemplate, object>>, bool> linqOrder)
        {
            // Count-limited variant ordered by a dictionary of expressions.
            return EmailTemplateServices.GetAllList(count, linqWhere, linqOrder);
        }

        /// <summary>
        /// 获取数据数量
        /// </summary>
        /// <param name="linqWhere">获取条件</param>
        /// <returns></returns>
        public static long GetCount(Expression<Func<EmailTemplate, bool>> linqWhere = null)
        {
            // Counts the rows that match linqWhere, through EmailTemplateServices.
            return EmailTemplateServices.GetCount(linqWhere);
        }


        #endregion
    }
}
