/*
 * Records outgoing emails as EmailLog rows and offers the admin list, resend and delete actions
 * over them. Log builds a record from the send arguments, serialising dictionaries to JSON, and
 * hands it to Insert. Insert runs the same form validator the edit page uses before it writes
 * through EmailLogServices. Update reads a stored record and feeds its JSON fields back into
 * EmailHelper.Send. Each successful write or delete clears the cache entries under the Command
 * prefix, and the read methods pass straight through to EmailLogServices.
 */
using Lanravia.DAL;
using Lanravia.Enum;
using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using static Lanravia.UIContextBase;

namespace Lanravia
{
    /// <summary>
    /// 邮箱日志类
    /// </summary>
    public class EmailLogManager
    {
        /// <summary>
        /// Serves as the prefix for the grid name, the permission menu keys ("EmailLogEdit",
        /// "EmailLogDelete"), the action URLs and the cache keys that RemoveCache clears.
        /// </summary>
        static string Command = "EmailLog";

        #region 页面UI
        /// <summary>
        /// 获取页面表格
        /// </summary>
        /// <returns></returns>
        public static FlexiGrid GetGrid()
        {
            // Text columns taken from stored mail data go through HtmlEncode, so addresses, titles
            // and messages show in the grid as text rather than as markup. The numeric, boolean
            // and time columns are formatted directly.
            FlexiGrid grid = Lanravia.UI.SimpleGrid(Command + "List")
                .SetUsePager(true)
                .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<EmailLog>(m => m.ID), Width: 50))
                .AddGridColumn(new GridColumn("目标邮箱", "ToEmail", GridServiceFun.Creat<EmailLog>(m => EncodingHelper.HtmlEncode(m.ToEmail))))
                .AddGridColumn(new GridColumn("标题", "Title", GridServiceFun.Creat<EmailLog>(m => EncodingHelper.HtmlEncode(m.Title))))
                .AddGridColumn(new GridColumn("Html", "IsHtml", GridServiceFun.Creat<EmailLog>(m => m.IsHtml.ToString()), Width: 50))
                .AddGridColumn(new GridColumn("添加时间", "AddTime", GridServiceFun.Creat<EmailLog>(m => m.AddTime.FormatTime()), Width: 120))
                .AddGridColumn(new GridColumn("状态", "Status", GridServiceFun.Creat<EmailLog>(m => m.Status ? "成功" : "失败"), Width: 50))
                .AddGridColumn(new GridColumn("提示", "Msg", GridServiceFun.Creat<EmailLog>(m => EncodingHelper.HtmlEncode(m.Msg))));

            // Row and toolbar buttons appear only for a signed-in admin whose menus pass
            // CheckMenus. With no principal the grid still has its columns and search fields but
            // no actions.
            var user = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (user != null && user.UserModel != null)
            {
                if (AdminHelper.CheckMenus(user.UserModel, Command + "Edit").success)
                {
                    // The row button labelled resend links to EmailLogEdit?id={id}, with {id}
                    // filled from the row's ID.
                    grid.AddGridColumnButton(new GridColumnButton("ApiManager", GridColumnButtonType.Operate, "重发", "Edit_ID", GridServiceFun.Creat<EmailLog>(m => m.ID), "edit", Command + "Edit?id={id}", Width: 60));
                }
                if (AdminHelper.CheckMenus(user.UserModel, Command + "Delete").success)
                {
                    grid.AddGridButton(new GridButton("ApiManager", GridButtonType.Multiple, "Delete", "删除", Command + "Delete", "delete", " "));
                }
            }

            // The Status search takes its options from GetStatusList, so it submits the bool text
            // "False" or "True". MinTime and MaxTime are the two date bounds.
            grid.AddGridSearch(new GridSearch(DoNetControl.TextBox, false, "ToEmail", "目标邮箱"))
                 .AddGridSearch(new GridSearch(DoNetControl.ChosenSelect, true, "Status", "状态", "", 0, GetStatusList()))
                .AddGridSearch(new GridSearch(DoNetControl.DateTimeBox, true, "MinTime", "开始时间", "", 120))
                .AddGridSearch(new GridSearch(DoNetControl.DateTimeBox, true, "MaxTime", "结束时间", "", 120));
            return grid;
        }

        /// <summary>
        /// 获取发送状态列表
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetStatusList()
        {
            // The keys come from bool.ToString, giving "False" and "True", which is the same text
            // a Status value prints as.
            return new Dictionary<string, string> { { false.ToString(), "发送失败" },
                { true.ToString(), "发送成功" } };
        }

        /// <summary>
        /// 获取页面验证类
        /// </summary>
        /// <returns></returns>
        public static FormValidator GetFormValidator(string groupName)
        {
            // Insert calls this with group "1" to check records before storing them. Only ToEmail
            // carries a minimum (1-200 characters). Title may run 0-1000 characters and Charset
            // 0-50, and the remaining fields have no size rule.
            return Lanravia.UI.SimpleFormValidator("邮箱日志", "EmailLogManager_GetEmailUpdate")
                .SetGroup(groupName)
                .AddFormValidatorItem(op =>
                {
                    op.Creat<EmailLog>("目标邮箱", m => m.ToEmail, DoNetControl.TextBox)
                    .SetDefaultValue("")
                    .SetOnShow("请输入目标邮箱", "请输入目标邮箱", "请输入目标邮箱")
                    .SetInputValidator(new InputValidator(FormValidType.Size, "1", "200", "目标邮箱请输入1-200字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat<EmailLog>("抄送邮箱", m => m.CC, DoNetControl.TextBox)
                    .SetDefaultValue("")
                    .SetOnShow("请输入抄送邮箱", "请输入抄送邮箱", "请输入抄送邮箱");
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat<EmailLog>("邮件标题", m => m.Title, DoNetControl.TextBox)
                    .SetDefaultValue("")
                    .SetOnShow("请输入邮件标题", "请输入邮件标题", "请输入邮件标题")
                    .SetInputValidator(new InputValidator(FormValidType.Size, "0", "1000", "模板内容请输入1-1000字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat<EmailLog>("编码", m => m.Charset, DoNetControl.TextBox)
                    .SetDefaultValue("")
                    .SetOnShow("请输入编码", "请输入编码", "请输入编码")
                    .SetInputValidator(new InputValidator(FormValidType.Size, "0", "50", "模板内容请输入1-50字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat<EmailLog>("邮件内容", m => m.Body, DoNetControl.KindEditor)
                    .SetDefaultValue("")
                    .SetOnShow("请输入邮件内容", "请输入邮件内容", "请输入邮件内容");
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat<EmailLog>("是否Html", m => m.IsHtml, DoNetControl.Switch)
                    .SetDefaultValue("")
                    .SetOnShow("请选择是否是Html内容", "请选择是否是Html内容", "");
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat<EmailLog>("图片内容", m => m.ImgList, DoNetControl.TextBox)
                    .SetDefaultValue("")
                    .SetOnShow("请输入图片内容", "请输入图片内容", "");
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat<EmailLog>("附件内容", m => m.FileList, DoNetControl.TextBox)
                    .SetDefaultValue("")
                    .SetOnShow("请输入附件内容", "请输入附件内容", "");
                });
        }
        #endregion

        #region 缓存管理

        private static void RemoveCache()
        {
            // Clears cached entries by the "EmailLog_" key prefix. It is called only after a
            // successful insert or delete.
            CacheHelper.RemoveStart(Command + "_");
        }

        /// <summary>
        /// Logs a send to a single address. The address is stored as ToEmail and is also serialised
        /// into CC as a one-entry dictionary with the address as both key and value, so Update can
        /// pass CC straight back to EmailHelper.Send. A null address becomes "", which falls below
        /// the validator's 1-character minimum for ToEmail.
        /// </summary>
        public static ResultModel Log(string tomail, string subject, string body, string charset, bool ishtml, Dictionary<string, string> imgList, Dictionary<string, string> fileList, bool status, string msg = "")
        {
            EmailLog model = new EmailLog()
            {
                ToEmail = tomail ?? "",
                CC = new Dictionary<string, string>() { { tomail ?? "", tomail ?? "" } }.Lanravia_ToJsonString(),
                Title = (subject ?? "").GetLength2(1000),
                Body = body ?? "",
                Charset = charset.GetLength2(50),
                IsHtml = ishtml,
                ImgList = imgList?.Lanravia_ToJsonString() ?? "",
                FileList = fileList?.Lanravia_ToJsonString() ?? "",
                Status = status,
                Msg = msg ?? ""
            };

            return Insert(model);
        }

        /// <summary>
        /// Logs a send to several addresses. CC keeps the whole dictionary as JSON, while ToEmail
        /// stores only the first key the dictionary enumerates. A null or empty dictionary leaves
        /// ToEmail as "" and makes CC the JSON of an empty dictionary.
        /// </summary>
        public static ResultModel Log(Dictionary<string, string> tomail, string subject, string body, string charset, bool ishtml, Dictionary<string, string> imgList, Dictionary<string, string> fileList, bool status, string msg = "")
        {
            EmailLog model = new EmailLog()
            {
                ToEmail = tomail?.Count > 0 ? tomail.FirstOrDefault().Key ?? "" : "",
                CC = (tomail ?? new Dictionary<string, string>()).Lanravia_ToJsonString(),
                Title = (subject ?? "").GetLength2(1000),
                Body = body ?? "",
                Charset = charset.GetLength2(50),
                IsHtml = ishtml,
                ImgList = imgList?.Lanravia_ToJsonString() ?? "",
                FileList = fileList?.Lanravia_ToJsonString() ?? "",
                Status = status,
                Msg = msg ?? ""
            };

            return Insert(model);
        }

        /// <summary>
        /// 新增数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static ResultModel Insert(EmailLog model)
        {
            ResultModel result = new ResultModel(Command);
            // A null model fails with HandleError before validation runs.
            if (model == null)
            {
                result.Set(false, (int)ErrorType.HandleError, "获取信息失败！", null, false);
                return result;
            }
            // Validation replaces the result object. On failure the validator's own result and
            // message go back to the caller, and nothing is written.
            result = GetFormValidator("1").Check(model);
            if (result.success == false)
            {
                return result;
            }
            result.Set(Command);

            // AddTime is stamped here whatever the caller set, so the stored time is always the
            // insert time.
            model.AddTime = TimeHelper.Now;
            // The store's returned key is written back to the model. Any key not above zero is
            // reported as SystemError, and the cache is left untouched.
            model.ID = EmailLogServices.Insert(model);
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
        #endregion

        #region
        /// <summary>
        /// 重新发送邮件
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ResultModel Update(long id)
        {
            ResultModel result = new ResultModel(Command);
            //检查数据是否正确
            EmailLog model = GetModelbyId(id);
            if (model == null)
            {
                // A missing record returns code 2001 without attempting a send.
                result.Set(false, 2001, "未找到该邮件发送记录！", null, false);
                return result;
            }
            else
            {
                // Resends from the stored record. CC, ImgList and FileList are read back from JSON
                // into dictionaries and passed to EmailHelper.Send together with the saved title,
                // body, charset and HTML flag. This method does not change the stored record.
                var send = Lanravia.EmailHelper.Send(model.CC.StringToJson<Dictionary<string, string>>(), model.Title, model.Body, model.Charset, model.IsHtml, model.ImgList.StringToJson<Dictionary<string, string>>(), model.FileList.StringToJson<Dictionary<string, string>>());
                // The Key of the send result becomes the success flag and its Value becomes the
                // message, with code 0 in both cases.
                result.Set(send.Key, 0, send.Value, null, false);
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
            // Deleting an ID that no longer exists counts as success (code 3001, data 0), so
            // repeating a delete does not report an error.
            if (GetModelbyId(id) == null)
            {
                result.Set(true, 3001, "操作成功！该数据已删除！", 0, false);
                return result;
            }
            // The cache is cleared only when the store confirms the delete; a failed delete
            // returns 3003.
            if (EmailLogServices.DeletebyId(id))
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
            // A null or empty list returns code 3000, the same code as a list that matches no
            // stored row.
            if (idlist == null || idlist.Count == 0)
            {
                result.Set(false, 3000, "请选择要删除的信息！", null, false);
                return result;
            }
            // The lookup only confirms that at least one of the IDs exists. The delete below still
            // receives the whole list: with IDs 4 and 99 where only 4 exists, the check passes and
            // both IDs go to DeleteList.
            var models = GetAllList(0, li => idlist.Contains(li.ID));
            if (models == null || models.Count == 0)
            {
                result.Set(false, 3000, "请选择要删除的信息！", null, false);
                return result;
            }
            if (EmailLogServices.DeleteList(idlist))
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

        /// <summary>
        /// 获取数据通过ID
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static EmailLog GetModelbyId(long ID)
        {
            // Reads directly from EmailLogServices and does not use the cache that RemoveCache
            // clears.
            return EmailLogServices.GetModelbyId(ID);
        }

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
        public static IList<EmailLog> GetAllList(int pageSize, int pageIndex, out long doCount, System.Linq.Expressions.Expression<Func<EmailLog, object>> linqOrder = null, bool isDesc = false, System.Linq.Expressions.Expression<Func<EmailLog, bool>> linqWhere = null)
        {
            // Paged list with one order expression and an isDesc flag. EmailLogServices fills
            // doCount with the total record count.
            return EmailLogServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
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
        public static IList<EmailLog> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<System.Linq.Expressions.Expression<Func<EmailLog, object>>, bool> linqOrder, System.Linq.Expressions.Expression<Func<EmailLog, bool>> linqWhere = null)
        {
            // Paged variant that takes several order expressions, each paired with a bool, in one
            // dictionary.
            return EmailLogServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }

        /// <summary>
        /// 根据条件获取指定数量的数据
        /// </summary>
        /// <param name="count">返回记录数量</param>
        /// <param name="linqWhere">条件</param>
        /// <param name="linqOrder">排序</param>
        /// <param name="isDesc">倒叙</param>
        /// <returns></returns>
        public static IList<EmailLog> GetAllList(int count = 0, System.Linq.Expressions.Expression<Func<EmailLog, bool>> linqWhere = null, System.Linq.Expressions.Expression<Func<EmailLog, object>> linqOrder = null, bool isDesc = false)
        {
            // Count-limited list of rows that match linqWhere. DeleteList calls it with count 0
            // and an ID filter.
            return EmailLogServices.GetAllList(count, linqWhere, linqOrder, isDesc);
        }

        /// <summary>
        /// 根据条件获取指定数量的数据
        /// </summary>
        /// <param name="count">返回记录数量</param>
        /// <param name="linqWhere">条件</param>
        /// <param name="linqOrder">排序</param>
        /// <returns></returns>
        public static IList<EmailLog> GetAllList(int count, System.Linq.Expressions.Expression<Func<EmailLog, bool>> linqWhere, Dictionary<System.Linq.Expressions.Expression<Func<EmailLog, object>>, bool> linqOrder)
        {
            // Count-limited variant that takes several order expressions in one dictionary.
            return EmailLogServices.GetAllList(count, linqWhere, linqOrder);
        }

        /// <summary>
        /// 获取数据数量
        /// </summary>
        /// <param name="linqWhere">获取条件</param>
        /// <returns></returns>
        public static long GetCount(System.Linq.Expressions.Expression<Func<EmailLog, bool>> linqWhere = null)
        {
            // Counts the rows that match linqWhere, through EmailLogServices.
            return EmailLogServices.GetCount(linqWhere);
        }
        #endregion
    }
}
