/*
 * Manages language-pack command records for the admin UI and for other code that needs command
 * lookups. GetGrid and GetFormValidator describe the list page and the edit form. Every write
 * checks the model against validator group "1", calls LangCommandServices, and on success calls
 * RemoveCache, so the cached dictionaries are rebuilt from the full table on their next read.
 * Single Insert and Update hold a shared static lock while they look up the existing record and
 * write. Batch insert and deletes do not take that lock, and the query methods pass straight
 * through to MySystemDataServiceBase<LangCommand>.
 */
using Lanravia.DAL;
using Lanravia.Enum;
using Lanravia.Models;
using Lanravia.MySystemData;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using static Lanravia.UIContextBase;

namespace Lanravia.BLL
{
    public class LangCommandManager
    {
        /// <summary>
        /// Prefix used for the grid and validator names, the permission menu keys, the button URLs
        /// and the cache keys "LangCommand_" and "LangCommand_Title_".
        /// </summary>
        static string Command = "LangCommand";
        /// <summary>
        /// Shared by Insert(LangCommand) and Update, so within one process the lookup by command
        /// and the write that follows cannot interleave with another single insert or update.
        /// </summary>
        static readonly object lockObj = new object();
        public static FlexiGrid GetGrid()
        {
            // Language titles keyed by language value. The DefaultLanguage column looks up the
            // record's value here and passes the raw value as the second argument to
            // GetStringValue.
            var langlist = LanguageInfoManager.GetDictionaryTitle();
            // Grid is named "LangCommandList" and paged.
            var grid = SimpleGrid(Command + "List")
               .SetUsePager(true)
               .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<LangCommand>(m => m.ID)))
               .AddGridColumn(new GridColumn("命令", "Command", GridServiceFun.Creat<LangCommand>(m => m.Command), Width: 150))
               .AddGridColumn(new GridColumn("名称", "Title", GridServiceFun.Creat<LangCommand>(m => m.Title), Width: 120))
               .AddGridColumn(new GridColumn("原始语言", "DefaultLanguage", GridServiceFun.Creat<LangCommand>(m => langlist.GetStringValue(m.DefaultLanguage.ToString(), m.DefaultLanguage.ToString())), false, "center", 80))
               .AddGridColumn(new GridColumn("添加时间", "addTime", GridServiceFun.Creat<LangCommand>(m => TimeHelper.FormatTime(m.addTime)), Width: 120));

            // Action buttons depend on the current admin. With no principal or no user model, the
            // grid keeps its columns and searches but has no edit, add or delete buttons.
            var p = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (p?.UserModel != null)
            {
                if (AdminHelper.CheckMenus(p.UserModel, Command + "Edit").success)
                {
                    // The row button opens "LangCommandEdit?id={id}", with {id} filled from the
                    // row's ID.
                    grid.AddGridColumnButton(new GridColumnButton(GridColumnButtonType.OpenUrl, "修改", $"Edit_ID", GridServiceFun.Creat<LangCommand>(m => m.ID), "edit", Command + "Edit?id={id}"));
                }
                if (AdminHelper.CheckMenus(p.UserModel, Command + "Add").success)
                {
                    grid.AddGridButton(new GridButton(GridButtonType.OpenUrl, "Add", "添加", Command + "Add", "add"));
                }
                if (AdminHelper.CheckMenus(p.UserModel, Command + "Delete").success)
                {
                    // Delete is a multiple-selection button, so the selected IDs go to the
                    // "LangCommandDelete" action in one request.
                    grid.AddGridButton(new GridButton("ApiManager", GridButtonType.Multiple, "Delete", "删除", Command + "Delete", "delete"));
                }
            }
            grid.AddGridSearch(new GridSearch(DoNetControl.TextBox, false, "Command", "命令"));
            grid.AddGridSearch(new GridSearch(DoNetControl.TextBox, true, "Title", "名称"));
            return grid;
        }
        /// <summary>
        /// Three fields: Command and Title must be 1 to 100 characters. DefaultLanguage is a chosen
        /// select filled from the language titles, and the Size range 1 to int.MaxValue makes an
        /// empty selection fail. The group name lets the same form be placed in different groups.
        /// </summary>
        public static FormValidator GetFormValidator(string groupName)
        {
            return SimpleFormValidator("基本信息", Command + "GetFormValidator").SetGroup(groupName)
          .AddFormValidatorItem(
              op => op.Creat("语言包命令", "Command", DoNetControl.TextBox).SetDefaultValue("")
                      .SetOnShow("请输入语言包命令", "请输入语言包命令", "语言包命令不能留空")
                      .SetInputValidator(new InputValidator(FormValidType.Size, "1", "100", "语言包命令请输入1-100字符", true)))
           .AddFormValidatorItem(
               op => op.Creat("语言包命令名称", "Title", DoNetControl.TextBox).SetDefaultValue("")
                       .SetOnShow("请输入语言包命令名称", "请输入语言包命令名称", "语言包命令名称不能留空")
                       .SetInputValidator(new InputValidator(FormValidType.Size, "1", "100", "语言包命令名称请输入1-100字符", true)))
             .AddFormValidatorItem(
                op => op.Creat<LangCommand>("原始语言", (m) => m.DefaultLanguage, DoNetControl.ChosenSelect).SetDefaultValue("")
                        .SetParam(LanguageInfoManager.GetDictionaryTitle())
                        .SetOnShow("请选择原始语言", "请选择原始语言", "请选择原始语言")
                        .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择原始语言", true)));
        }
        /// <summary> 表单验证（分组"1"） </summary>
        public static FormValidator GetFormValidator()
        {
            // All writes in this class validate against group "1".
            return GetFormValidator("1");
        }

        /// <summary> 移除语言包命令的缓存 </summary>
        public static void RemoveCache()
        {
            // The prefix "LangCommand_" matches both the command dictionary key and the
            // "LangCommand_Title_" key. The language pack collection cache is cleared too.
            CacheHelper.RemoveStart(Command + "_");
            LangPackCollectManager.RemoveCache();
        }

        #region 更新
        /// <summary> 增 </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static ResultModel Insert(LangCommand model)
        {
            var rest = new ResultModel(Command);
            if (model == null)
            {
                rest.Set(false, (int)ErrorType.HandleError, "获取信息失败！");
            }
            else
            {
                lock (lockObj)
                {
                    // The validator's result replaces the ResultModel created above, and
                    // Set(Command) on success gives it this manager's name again.
                    rest = GetFormValidator("1").Check(model, false);
                    if (rest.success)
                    {
                        rest.Set(Command);
                        // Acts as an upsert keyed by command. For example, inserting "Home.Title"
                        // when record 5 already has that command updates record 5 and returns it
                        // instead of adding a duplicate.
                        var m = GetModelbyCommand(model.Command);
                        if (m == null)
                        {
                            #region ADD
                            // addTime is set only on the add path. An update keeps the stored
                            // record's time.
                            model.addTime = TimeHelper.Now;
                            model.ID = LangCommandServices.Insert(model);
                            // The service returns the new ID, and zero or a negative value is
                            // treated as failure.
                            if (model.ID > 0)
                            {
                                RemoveCache();
                                rest.Set(true, 10002, "操作成功！", model);
                            }
                            else
                            {
                                rest.Set(false, 10003, "操作失败！");
                            }
                            #endregion
                        }
                        else
                        {
                            #region Update
                            // Copies the values of the form's fields from the incoming model onto
                            // the stored record m, so m is what gets written and returned.
                            UI.SetChangeValue(m, model, GetFormValidator("1").GetFormValidatorItemArray(), null, true);
                            if (LangCommandServices.Update(m))
                            {
                                RemoveCache();
                                rest.Set(true, 10002, "操作成功！", m);
                            }
                            else
                            {
                                rest.Set(false, 10003, "操作失败！");
                            }
                            #endregion
                        }
                    }
                }
            }
            return rest;
        }

        /// <summary> 批量添加 </summary>
        /// <param name="commandList"></param>
        /// <returns></returns>
        public static ResultModel Insert(IList<string> commandList)
        {
            var rest = new ResultModel(Command);
            // A null or empty list fails with code 2000 before any cache or database access.
            if (commandList == null || commandList.Count == 0)
            {
                rest.Set(false, 2000, "获取信息失败！");
            }
            else
            {
                var list = new List<LangCommand>();
                // The cached dictionary is keyed by command, so commands already in the table are
                // skipped.
                var dic = GetDictionary();
                var isCheck = true;
                foreach (var c in commandList)
                {
                    if (!dic.ContainsKey(c))
                    {
                        // New records use the command text as their title.
                        var model = new LangCommand
                        {
                            Command = c,
                            Title = c,
                            addTime = TimeHelper.Now
                        };
                        // The first record that fails validation stops the loop and its failure
                        // result is returned. Nothing from the batch is inserted.
                        rest = GetFormValidator("1").Check(model, false);
                        if (!rest.success)
                        {
                            isCheck = false;
                            break;
                        }
                        list.Add(model);
                    }
                }

                if (isCheck)
                {
                    #region ADD
                    rest.Set(Command);

                    // If every command already exists, the call succeeds with code 10004 and
                    // writes nothing.
                    if (list.Count == 0)
                    {
                        rest.Set(true, 10004, "没有需要更新的信息！");
                    }
                    else
                    {
                        // The whole list goes to the service in one call, and on success the new
                        // records are returned.
                        if (LangCommandServices.Insert(list))
                        {
                            RemoveCache();
                            rest.Set(true, 10002, "操作成功！", list);
                        }
                        else
                        {
                            rest.Set(false, 10003, "操作失败！");
                        }
                    }
                    #endregion
                }
            }
            return rest;
        }
        /// <summary> 修改 </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static ResultModel Update(LangCommand model)
        {
            var rest = new ResultModel(Command);
            // Codes here are in the 2000 range, unlike the 10000 range of Insert.
            if (model == null)
            {
                rest.Set(false, 2000, "获取信息失败！");
            }
            else
            {
                lock (lockObj)
                {
                    rest = GetFormValidator("1").Check(model, false);
                    if (rest.success)
                    {
                        rest.Set(Command);
                        var tempModel = GetModelbyCommand(model.Command);
                        // Rejects a command that belongs to a different record. For example,
                        // updating record 7 to a command held by record 3 gives code 2001.
                        if (tempModel != null && tempModel.ID != model.ID)
                        {
                            rest.Set(false, 2001, "该语言包命令名称已存在！");
                        }
                        else
                        {
                            // The record is reloaded by ID because the lookup above only finds
                            // records by command.
                            tempModel = GetModelbyId(model.ID);
                            if (tempModel == null)
                            {
                                rest.Set(false, 2004, "未找到该信息！");
                            }
                            else
                            {
                                // Only the form's fields are copied onto the stored record before
                                // it is written.
                                UI.SetChangeValue(tempModel, model, GetFormValidator("1").GetFormValidatorItemArray(), null, true);
                                if (LangCommandServices.Update(tempModel))
                                {
                                    RemoveCache();
                                    rest.Set(true, 2002, "操作成功！", tempModel);
                                }
                                else
                                {
                                    rest.Set(false, 2003, "操作失败！");
                                }
                            }
                        }
                    }
                }
            }
            return rest;
        }
        /// <summary> 删 </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ResultModel DeletebyId(long id)
        {
            var rest = new ResultModel(Command);
            var m = GetModelbyId(id);
            // A missing record counts as success (3001), so deleting the same ID twice succeeds
            // both times.
            if (m == null)
            {
                rest.Set(true, 3001, "操作成功！该数据已删除！", 0);
            }
            else
            {
                if (LangCommandServices.DeletebyId(id))
                {
                    RemoveCache();
                    rest.Set(true, 3002, "操作成功！");
                }
                else
                {
                    rest.Set(false, 3003, "操作失败！");
                }
            }
            return rest;
        }

        /// <summary> 删 </summary>
        /// <param name="idlist"></param>
        /// <returns></returns>
        public static ResultModel DeleteList(IList<long> idlist)
        {
            var rest = new ResultModel(Command);
            if (idlist == null || idlist.Count == 0)
            {
                rest.Set(false, 3000, "请选择要删除的信息！");
            }
            else
            {
                // Loads the records whose IDs are in idlist. The delete goes ahead if at least one
                // of them exists, and then the full idlist is passed to the service.
                var l = GetAllList(0, linqWhere: li => idlist.Contains(li.ID));
                if (l == null || l.Count == 0)
                {
                    rest.Set(false, 3000, "请选择要删除的信息！");
                }
                else
                {
                    if (LangCommandServices.DeleteList(idlist))
                    {
                        RemoveCache();
                        rest.Set(true, 3004, "操作成功！");
                    }
                    else
                    {
                        rest.Set(false, 3005, "操作失败！");
                    }
                }
            }
            return rest;
        }
        /// <summary> 根据ID获取实体 </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static LangCommand GetModelbyId(long ID)
        {
            // Reads through the service on every call; no cache is used.
            return LangCommandServices.GetModelbyId(ID);
        }

        /// <summary> 根据命令获取实体 </summary>
        /// <param name="Command"></param>
        /// <returns></returns>
        public static LangCommand GetModelbyCommand(string Command)
        {
            // The parameter Command hides the static field, so the filter compares with the
            // argument. One row is requested, ordered by ID, so the match with the lowest ID is
            // returned.
            var l = GetAllList(1, linqWhere: model => model.Command == Command, linqOrder: model => model.ID);
            if (l != null && l.Count > 0)
            {
                return l[0];
            }
            return null;
        }
        #endregion
        #region 查
        /// <summary>
        /// 查询数据库表LangCommand的全部信息
        /// </summary>
        /// <returns></returns>
        public static IList<LangCommand> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<System.Func<LangCommand, object>> linqOrder = null, bool isDesc = false, Expression<System.Func<LangCommand, bool>> linqWhere = null)
        {
            // Paged query: pageSize and pageIndex select the page, and doCount receives the total
            // number of matches.
            return MySystemDataServiceBase<LangCommand>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }
        /// <summary>
        /// 查询数据库表LangCommand的全部信息
        /// </summary>
        /// <returns></returns>
        public static IList<LangCommand> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<System.Func<LangCommand, object>>, bool> linqOrder, Expression<System.Func<LangCommand, bool>> linqWhere = null)
        {
            // Same as above, but each key in linqOrder is a sort expression and its value is that
            // key's descending flag.
            return MySystemDataServiceBase<LangCommand>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }
        /// <summary>
        /// 查询数据库表LangCommand的全部信息
        /// </summary>
        /// <returns></returns>
        public static IList<LangCommand> GetAllList(int count = 0, Expression<System.Func<LangCommand, bool>> linqWhere = null, Expression<System.Func<LangCommand, object>> linqOrder = null, bool isDesc = false)
        {
            // Unpaged query. GetDictionary, GetDictionaryTitle and DeleteList pass 0 as count, and
            // GetModelbyCommand passes 1.
            return MySystemDataServiceBase<LangCommand>.GetAllList(count, linqWhere, linqOrder, isDesc);
        }
        /// <summary>
        /// 查询数据库表LangCommand的全部信息
        /// </summary>
        /// <returns></returns>
        public static IList<LangCommand> GetAllList(int count, Expression<System.Func<LangCommand, bool>> linqWhere, Dictionary<Expression<System.Func<LangCommand, object>>, bool> linqOrder)
        {
            // Multi-key ordering version of the unpaged query.
            return MySystemDataServiceBase<LangCommand>.GetAllList(count, linqWhere, linqOrder);
        }

        /// <summary>
        /// 获取数据库表LangCommand符合条件表达式的条数
        /// </summary>
        /// <returns></returns>
        public static long GetCount(Expression<System.Func<LangCommand, bool>> linqWhere = null)
        {
            return MySystemDataServiceBase<LangCommand>.GetCount(linqWhere);
        }
        /// <summary> 获取语言包命令列表 </summary>
        public static Dictionary<string, LangCommand> GetDictionary()
        {
            // Cached map from command to record, built from the whole table in ID order.
            // Lanravia_AddOrCover writes each entry in turn, so if two records share a command,
            // the one with the higher ID is kept. The map is cached only when the query returns a
            // list. If it returns null, an empty map is returned and not stored.
            var dic = (Dictionary<string, LangCommand>)CacheHelper.Get(Command + "_");
            if (dic == null)
            {
                var list = GetAllList(0, linqOrder: m => m.ID);
                dic = new Dictionary<string, LangCommand>();
                if (list != null)
                {
                    foreach (var m in list)
                    {
                        dic.Lanravia_AddOrCover(m.Command, m);
                    }
                    CacheHelper.Set(Command + "_", dic);
                }
            }
            return dic;
        }

        /// <summary> 语言包命令标题 </summary>
        public static Dictionary<string, string> GetDictionaryTitle()
        {
            // Cached map from the record ID as a string to its title, for example "12" to "Home
            // title". It is built and cached the same way as GetDictionary.
            var dic = (Dictionary<string, string>)CacheHelper.Get(Command + "_Title_");
            if (dic == null)
            {
                var list = GetAllList(0, linqOrder: m => m.ID);
                dic = new Dictionary<string, string>();
                if (list != null)
                {
                    foreach (var m in list)
                    {
                        dic.Lanravia_AddOrCover(m.ID.ToString(), m.Title);
                    }
                    CacheHelper.Set(Command + "_Title_", dic);
                }
            }
            return dic;
        }

        #endregion

        #region**************自定义SQL********************
        /// <summary>
        /// 获取语言包命令ID
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public static long GetLangCommandID(string command)
        {
            var dic = LangCommandManager.GetDictionary();
            // A null command is looked up as the empty string. When no record matches, the method
            // returns 0.
            return dic.ContainsKey(command ?? "") ? dic[command ?? ""].ID : 0;
        }
        #endregion
    }
}
