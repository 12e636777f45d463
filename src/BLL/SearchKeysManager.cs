/*
 * Manages search-keyword records: it defines the admin list grid and edit form, and wraps the
 * data-access calls with validation, duplicate-title checks, audit fields and cache clearing. A
 * visitor search goes through Insert(webId, title), which finds the keyword by exact title and
 * either raises its count through UpdateClicks or, if the search config allows recording, stores a
 * new record via Insert(model). Display order rests on SortTime. MoveOrderBy swaps a record's
 * SortTime with its nearest neighbour, and ResetOrder spaces selected records one second apart.
 * The reception list methods show only enabled records, and only those that meet the configured
 * minimum search count.
 */
using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.UI;
using static Lanravia.UIContextBase;

namespace Lanravia.BLL
{
    public class SearchKeysManager
    {
        /// <summary>
        /// Shared prefix for the grid and button action names (Command + "List", "Edit", "Move" and
        /// so on), for the cache keys cleared in RemoveCache, and as the tag on each ResultModel
        /// returned here.
        /// </summary>
        static string Command = "SearchKeys";

        /// <summary>
        /// Gets the grid.
        /// </summary>
        /// <param name="webId">The web identifier.</param>
        /// <returns>FlexiGrid.</returns>
        public static FlexiGrid GetGrid(long webId)
        {
            // Loaded once per grid build, so the web-directory column can turn each row's
            // WebInfoId into a label through GetStringValue, using the id as a string key.
            var weblist = WebInfoManager.GetWebInfoList();

            // SimpleGrid comes from the statically imported UIContextBase; the grid loads its rows
            // from the "SearchKeysList" action.
            FlexiGrid grid = SimpleGrid("ApiManager", Command + "List");
            grid.SetUsePager(true);
            grid.AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat((SearchKeys m) => { return m.ID; }), false, "left", 50));
            grid.AddGridColumn(new GridColumn("网站目录", "WebInfoId", GridServiceFun.Creat((SearchKeys m) => { return weblist.GetStringValue(m.WebInfoId.ToString()); }), false, "left", 200));
            grid.AddGridColumn(new GridColumn("搜索词", "title", GridServiceFun.Creat((SearchKeys m) => { return m.Title; }), false, "left", 200));
            // Toggling either switch posts to the action named Command + "IsTop" or Command +
            // "Status"; the cell value is the row's current boolean.
            grid.AddGridColumn(new GridColumnSwitch("ApiManager", "置顶", "IsTop", GridServiceFun.Creat((SearchKeys m) => { return m.IsTop; }), Command + "IsTop", "", false, 60));
            grid.AddGridColumn(new GridColumnSwitch("ApiManager", "状态", "Status", GridServiceFun.Creat((SearchKeys m) => { return m.Status; }), Command + "Status", "", false, 60));

            // Count is the number of times the keyword has been searched; UpdateClicks raises it
            // and the admin form can set it.
            grid.AddGridColumn(new GridColumn("搜索", "Count", GridServiceFun.Creat((SearchKeys m) => { return m.Count; }), false, "center", 50));
            grid.AddGridColumn(new GridColumn("排序", "SortTime", GridServiceFun.Creat((SearchKeys m) => { return TimeHelper.FormatTime(m.SortTime); }), false, "center", 120));

            // Without a signed-in admin principal, or one that has no user model, the grid keeps
            // only read-only columns and search fields, with no move, edit, add or delete
            // controls.
            var principal = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (principal != null && principal.UserModel != null && AdminHelper.CheckMenus(principal.UserModel, Command + "Edit").success)
            {
                // The two move buttons differ only in their label, CSS class and the constant each
                // row yields, false for down and true for up; both target the same Command +
                // "Move" action.
                grid.AddGridColumnButton(new GridColumnButton("ApiManager", Enum.GridColumnButtonType.Move, "下移", "Edit_moveDown", GridServiceFun.Creat((SearchKeys m) => { return false; }), "layui-btn-moveDown", Command + "Move", "", false, "center", 80));
                grid.AddGridColumnButton(new GridColumnButton("ApiManager", Enum.GridColumnButtonType.Move, "上移", "Edit_moveUp", GridServiceFun.Creat((SearchKeys m) => { return true; }), "layui-btn-moveUp", Command + "Move", "", false, "center", 80));
            }
            grid.AddGridColumn(new GridColumn("创建时间", "AddTime", GridServiceFun.Creat((SearchKeys m) => { return TimeHelper.FormatTime(m.AddTime); }), false, "center", 120));
            grid.AddGridColumn(new GridColumn("创建IP", "AddIp", GridServiceFun.Creat((SearchKeys m) => { return m.AddIp; }), false, "center", 100));
            // Each action button below is gated by its own menu permission, so one user may see
            // Edit without Add or Delete.
            if (principal != null && principal.UserModel != null)
            {
                if (AdminHelper.CheckMenus(principal.UserModel, Command + "Edit").success)
                {
                    grid.AddGridColumnButton(new GridColumnButton("Manager", Enum.GridColumnButtonType.OpenUrl, "修改", "Edit_ID", GridServiceFun.Creat((SearchKeys m) => { return m.ID; }), "edit", Command + "Edit?id={id}", "", false, "center", 60));
                }
                if (AdminHelper.CheckMenus(principal.UserModel, Command + "Add").success)
                {
                    // The Add button opens the Command + "Add" page instead of posting, unlike the
                    // Multiple-type buttons below.
                    grid.AddGridButton(new GridButton("Manager", Lanravia.Enum.GridButtonType.OpenUrl, "Add", "添加", Command + "Add", "add", " "));

                    // The reset-order button appears only when the cached web config has isDeBug
                    // set, and only for users who also hold the Add permission.
                    if (WebConfigManager.GetConfigByCache().isDeBug)
                    {
                        grid.AddGridButton(new GridButton("ApiManager", Lanravia.Enum.GridButtonType.Multiple, "Order", "重置排序", Command + "ResetOrder", "post", " "));
                    }
                }

                if (AdminHelper.CheckMenus(principal.UserModel, Command + "Delete").success)
                {
                    // Multiple-type buttons act on the selected rows; Delete posts the chosen ids
                    // to Command + "Delete".
                    grid.AddGridButton(new GridButton("ApiManager", Lanravia.Enum.GridButtonType.Multiple, "Delete", "删除", Command + "Delete", "delete", " "));
                }
            }

            grid.AddGridSearch(new GridSearch(Enum.DoNetControl.TextBox, false, "Title", "搜索词", "", 100, "", ""));
            // The select options come from GetTopDictionary, whose keys are the string forms of
            // false and true.
            grid.AddGridSearch(new GridSearch(Enum.DoNetControl.ChosenSelect, true, "IsTop", "请选择置顶", "", 0, GetTopDictionary(), ""));
            grid.AddGridSearch(new GridSearch(Enum.DoNetControl.ChosenSelect, true, "Status", "请选择状态", "", 0, GetDisplayDictionary(), ""));

            // Min and max fields come in pairs so a search can give a range for count and for
            // creation time; the range is applied by the code that serves the list action.
            grid.AddGridSearch(new GridSearch(Enum.DoNetControl.IntBox, true, "MinCount", "最小次数", "", 9, "", ""));
            grid.AddGridSearch(new GridSearch(Enum.DoNetControl.IntBox, true, "MaxCount", "最大次数", "", 9, "", ""));

            grid.AddGridSearch(new GridSearch(Enum.DoNetControl.DateTimeBox, true, "MinTime", "创建时间", "", 100, "", ""));
            grid.AddGridSearch(new GridSearch(Enum.DoNetControl.DateTimeBox, true, "MaxTime", "创建时间", "", 100, "", ""));

            return grid;
        }

        /// <summary>
        /// Gets the top dictionary.
        /// </summary>
        /// <returns>Dictionary&lt;System.String, System.String&gt;.</returns>
        public static Dictionary<string, string> GetTopDictionary()
        {
            // Keys are built from bool.ToString(), which gives "False" and "True", so a selected
            // option matches the string form of the IsTop flag.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add(false.ToString(), "未置顶");
            dic.Add(true.ToString(), "置顶");

            return dic;
        }

        /// <summary>
        /// Gets the display dictionary.
        /// </summary>
        /// <returns>Dictionary&lt;System.String, System.String&gt;.</returns>
        public static Dictionary<string, string> GetDisplayDictionary()
        {
            // Built the same way as GetTopDictionary: "False" and "True" keys with labels for a
            // disabled or shown Status.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add(false.ToString(), "禁用");
            dic.Add(true.ToString(), "显示");
            return dic;
        }

        /// <summary>
        /// Gets the form validator.
        /// </summary>
        /// <param name="groupName">Name of the group.</param>
        /// <returns>FormValidator.</returns>
        public static FormValidator GetFormValidator(string groupName)
        {
            // SimpleFormValidator comes from UIContextBase. Its item list is used three ways: it
            // renders the form, Check validates a model against it, and Update copies fields
            // through it.
            FormValidator validator = SimpleFormValidator("基本信息", Command + "GetFormValidator");
            validator.SetGroup(groupName).AddFormValidatorItem(op =>
            {
                // WebInfoId is a select filled from the web-info list, with a Size rule from 0 to
                // int.MaxValue.
                op.Creat("网站目录", "WebInfoId", Enum.DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(WebInfoManager.GetWebInfoList())
                .SetOnShow("请选择网站目录", "请选择网站目录").SetInputValidator(new InputValidator(Enum.FormValidType.Size, "0", int.MaxValue.ToString(), "请选择网站目录"));
            }).AddFormValidatorItem(op =>
            {
                // Title must have 1 to 50 characters; Insert(webId, title) passes visitor input
                // through GetLength2(50) so it fits this limit.
                op.Creat("搜索词", "Title", Enum.DoNetControl.TextBox).SetDefaultValue("")
                    .SetOnShow("请输入搜索词", "请输入搜索词", "搜索词不能留空").SetInputValidator(new InputValidator(Enum.FormValidType.Size, "1", "50", "搜索词请输入1-50字符"));
            }).AddFormValidatorItem(op =>
            {
                // Count takes a Number rule from 0 to long.MaxValue; Insert(model) also sets any
                // non-positive count to 0 before saving.
                op.Creat("搜索次数", "Count", Enum.DoNetControl.TextBox).SetDefaultValue("")
                    .SetOnShow("请输入搜索次数", "请输入搜索次数", "搜索次数不能留空").SetInputValidator(new InputValidator(Enum.FormValidType.Number, "0", long.MaxValue.ToString(), "搜索次数请输入[0-" + long.MaxValue.ToString() + "]之间的数字"));
            }).AddFormValidatorItem(op =>
            {
                // SortTime has prompts but no InputValidator, so Check applies no rule to it.
                op.Creat("排序时间", "SortTime", Enum.DoNetControl.DateTimeBox).SetDefaultValue("")
                    .SetOnShow("请输入排序时间", "请输入排序时间", "排序时间不能留空");
            }).AddFormValidatorItem(op =>
            {
                // The Switch controls take their on and off labels from the first SetOnShow
                // argument, split on "|".
                op.Creat("是否置顶", "IsTop", Enum.DoNetControl.Switch).SetDefaultValue("")
                    .SetOnShow("置顶|不置顶", "请选择是否置顶");
            }).AddFormValidatorItem(op =>
            {
                op.Creat("状态", "Status", Enum.DoNetControl.Switch).SetDefaultValue("")
                    .SetOnShow("正常|禁用", "请选择状态");
            });
            return validator;
        }

        /// <summary>
        /// 获取表单验证（分组"1"）
        /// </summary>
        /// <returns>FormValidator.</returns>
        public static FormValidator GetFormValidator()
        {
            // Group "1" is the same group that Insert and Update pass when they validate and copy
            // fields.
            return GetFormValidator("1");
        }

        /// <summary>
        /// Removes the cache.
        /// </summary>
        public static void RemoveCache()
        {
            // RemoveStart is given "SearchKeys_" and removes the cache entries whose keys begin
            // with that prefix, so every cached keyword list is dropped at once.
            CacheHelper.RemoveStart(Command + "_");
        }

        /// <summary>
        /// Inserts the specified web identifier.
        /// </summary>
        /// <param name="webId">The web identifier.</param>
        /// <param name="title">The title.</param>
        /// <returns>ResultModel.</returns>
        public static ResultModel Insert(long webId, string title)
        {
            // The default result (success false, code 101) is returned for a blank title, and also
            // for a new title when the search config has IsRecord off.
            ResultModel msgModel = new ResultModel(false, Command, 101, "无需添加关键词");
            if (!string.IsNullOrWhiteSpace(title))
            {
                // The lookup matches the exact title. A keyword that already exists only has its
                // count raised, so repeated searches never create duplicate rows.
                SearchKeys model = GetModelbyTitle(title);
                if (model != null)
                {
                    msgModel = UpdateClicks(model.ID);
                }
                else
                {
                    // Config is read on every call, so changes to IsRecord and DefaultStatus take
                    // effect on the next search.
                    var configUpload = SearchConfigManager.GetConfigByCache();
                    if (configUpload.IsRecord)
                    {
                        // A new keyword starts with Count 1 for the search that created it, IsTop
                        // false and the configured default Status. Its SortTime is now, which
                        // places it after existing keys with earlier times. It then goes through
                        // the full Insert(model) path, including validation.
                        msgModel = Insert(new SearchKeys() { WebInfoId = webId, Title = title.GetLength2(50), IsTop = false, Status = configUpload.DefaultStatus, Count = 1, SortTime = TimeHelper.Now });
                    }
                }
            }

            return msgModel;
        }

        /// <summary>
        /// Inserts the specified model.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>ResultModel.</returns>
        public static ResultModel Insert(SearchKeys model)
        {
            // Shared by the admin add form and by Insert(webId, title).
            ResultModel msgModel = new ResultModel(Command);
            if (model == null)
            {
                msgModel.Set(false, (int)Enum.ErrorType.HandleError, "获取信息失败！");
                return msgModel;
            }

            // Check replaces msgModel with its own result; the Set(Command) call after a pass tags
            // the result again before the code below fills it in.
            msgModel = GetFormValidator("1").Check(model, false);
            if (!msgModel.success)
            {
                return msgModel;
            }
            msgModel.Set(Command);
            // The duplicate-title check runs again here because this overload can be called
            // directly from the admin form.
            if (GetModelbyTitle(model.Title) != null)
            {
                msgModel.Set(false, 2002, "该搜索词已存在！");
            }
            else
            {
                // For example, a Count of -5 is stored as 0; positive counts are kept as they are.
                if (model.Count <= 0)
                {
                    model.Count = 0;
                }
                // AddTime and LastTime share one timestamp, and AddIp and LastIp share one
                // address, so a new record looks as if it was last touched when it was created.
                model.AddTime = TimeHelper.Now;
                model.AddIp = IPUrlHelper.GetIP();
                model.LastTime = model.AddTime;
                model.LastIp = model.AddIp;
                // The data layer returns the new id. Any value above 0 counts as success, and the
                // cache is cleared only then.
                model.ID = Lanravia.DAL.SearchKeysServices.Insert(model);

                if (model.ID > 0)
                {
                    RemoveCache();
                    msgModel.Set(true, (int)Enum.ErrorType.IsSuccess, "操作成功！", model);
                }
                else
                {
                    msgModel.Set(false, (int)Enum.ErrorType.SystemError, "操作失败！");
                }
            }

            return msgModel;
        }

        /// <summary>
        /// Updates the specified model.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>ResultModel.</returns>
        public static ResultModel Update(SearchKeys model)
        {
            ResultModel msgModel = new ResultModel(Command);
            if (model == null)
            {
                msgModel.Set(false, 2000, "获取信息失败！");
                return msgModel;
            }

            msgModel = GetFormValidator("1").Check(model, false);
            if (!msgModel.success)
            {
                return msgModel;
            }
            msgModel.Set(Command);
            // A title match counts as a clash only when it belongs to a different record, so
            // saving a record with its own title unchanged passes.
            SearchKeys tempModel = GetModelbyTitle(model.Title);
            if (tempModel != null && tempModel.ID != model.ID)
            {
                msgModel.Set(false, 2002, "该搜索词已存在！");
                return msgModel;
            }
            // The stored record is loaded again by id. Fields are copied onto it rather than
            // saving the incoming model, so values outside the form's items keep their stored
            // values.
            tempModel = GetModelbyIdAsNoTracking(model.ID);
            if (tempModel == null)
            {
                msgModel.Set(false, 2002, "未找到该信息！");
            }
            else
            {
                // Field copying is driven by the group "1" validator items, the same list used for
                // validation above.
                UI.SetChangeValue(tempModel, model, GetFormValidator("1").GetFormValidatorItemArray());
                // LastTime and LastIp are set after the copy so the form values cannot overwrite
                // them.
                tempModel.LastTime = TimeHelper.Now;
                tempModel.LastIp = IPUrlHelper.GetIP();

                if (Lanravia.DAL.SearchKeysServices.Update(tempModel))
                {
                    RemoveCache();
                    msgModel.Set(true, 2003, "操作成功！", tempModel);
                }
                else
                {
                    msgModel.Set(false, 2004, "操作失败！");
                }
            }

            return msgModel;
        }

        /// <summary>
        /// Deletebies the identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>ResultModel.</returns>
        public static ResultModel DeletebyId(long id)
        {
            ResultModel msgModel = new ResultModel(Command);
            // A record that is already missing reports success (code 3000, data 0), so deleting
            // the same id twice does not fail.
            if (GetModelbyId(id) == null)
            {
                msgModel.Set(true, 3000, "操作成功！", 0);
            }
            else if (Lanravia.DAL.SearchKeysServices.DeletebyId(id))
            {
                RemoveCache();
                msgModel.Set(true, 3002, "操作成功！");
            }
            else
            {
                msgModel.Set(false, 3003, "操作失败！");
            }
            return msgModel;
        }

        /// <summary>
        /// Deletes the list.
        /// </summary>
        /// <param name="idlist">The idlist.</param>
        /// <returns>ResultModel.</returns>
        public static ResultModel DeleteList(IList<long> idlist)
        {
            ResultModel msgModel = new ResultModel(Command);
            // A null or empty id list fails before the data layer is called.
            if (idlist == null || idlist.Count == 0)
            {
                msgModel.Set(false, 4000, "请选择要删除的信息！");
            }
            else if (Lanravia.DAL.SearchKeysServices.DeleteList(idlist))
            {
                RemoveCache();
                msgModel.Set(true, 4004, "操作成功！");
            }
            else
            {
                msgModel.Set(false, 4005, "操作失败！");
            }
            return msgModel;
        }

        /// <summary>
        /// Moves the order by.
        /// </summary>
        /// <param name="Id">The identifier.</param>
        /// <param name="move">if set to <c>true</c> [move].</param>
        /// <param name="exp">The exp.</param>
        /// <returns>ResultModel.</returns>
        public static ResultModel MoveOrderBy(long Id, bool move, Expression<Func<SearchKeys, bool>> exp)
        {
            ResultModel msgModel = new ResultModel(Command);
            // A tracked load, because the record is written back through UpdateList below.
            SearchKeys model = GetModelbyId(Id);
            if (model == null)
            {
                msgModel.Set(false, 6000, "获取信息失败！");
                return msgModel;
            }
            // A null filter is replaced with an always-true predicate so the SortTime condition
            // can be combined with And.
            if (exp == null) { exp = MyExtensions.True<SearchKeys>(); }
            // The original SortTime is copied to a local before the record is changed. The query
            // lambdas below capture this local, and the swap writes it to the neighbour.
            DateTime sortTime = model.SortTime;
            IList<SearchKeys> li = null;
            if (move)
            {
                // Moving with move true looks at records whose SortTime is at or after this one's,
                // excluding itself. Only one row is taken (count 1), ordered by IsTop, SortTime
                // and ID with each flag false.
                exp = MyExtensions.And<SearchKeys>(exp, m => m.SortTime >= sortTime && m.ID != Id);
                li = GetAllList(1, exp,
                    new Dictionary<Expression<Func<SearchKeys, object>>, bool>
                    {
                        { m => m.IsTop , false },
                        { m => m.SortTime , false },
                        { m => m.ID , false },
                    });
            }
            else
            {
                // Moving with move false is the mirror case: records at or before this SortTime,
                // with every ordering flag set to true.
                exp = MyExtensions.And<SearchKeys>(exp, m => m.SortTime <= sortTime && m.ID != Id);
                li = GetAllList(1, exp,
                    new Dictionary<Expression<Func<SearchKeys, object>>, bool>
                    {
                        { m => m.IsTop , true },
                        { m => m.SortTime , true },
                        { m => m.ID , true },
                    });
            }
            if (li != null && li.Count > 0)
            {
                // Equal times cannot be swapped. Instead the record is nudged one second. For
                // example, if both are 10:00:00 and move is true, the record becomes 10:00:01 and
                // the neighbour stays at 10:00:00.
                if (model.SortTime == li[0].SortTime)
                {
                    model.SortTime = model.SortTime.AddSeconds(move ? 1 : -1);
                }
                else
                {
                    // Otherwise the two times are swapped. For example, if the record is 10:00 and
                    // the neighbour is 10:05, the record takes 10:05 and the neighbour takes
                    // 10:00.
                    model.SortTime = li[0].SortTime;
                    li[0].SortTime = sortTime;
                }

                // Both changed records are saved in one UpdateList call, and the cache is cleared
                // only after it succeeds.
                if (Lanravia.DAL.SearchKeysServices.UpdateList(new List<SearchKeys> { model, li[0] }))
                {
                    RemoveCache();
                    msgModel.Set(true, 6001, "操作成功！");
                }
                else
                {
                    msgModel.Set(false, 6002, "操作失败！");
                }
            }
            else
            {
                // With no neighbour in that direction the record is already at the end, so success
                // is reported without writing anything.
                msgModel.Set(true, 6001, "操作成功！");
            }
            return msgModel;
        }

        /// <summary>
        /// Resets the order.
        /// </summary>
        /// <param name="idlist">The idlist.</param>
        /// <returns>ResultModel.</returns>
        public static ResultModel ResetOrder(IList<long> idlist)
        {
            ResultModel msgModel = new ResultModel(Command);
            if (idlist == null || idlist.Count == 0)
            {
                msgModel.Set(false, 7000, "请选择要重置排序的信息！");
            }
            else
            {
                // Only the selected ids are loaded (count 0), ordered by SortTime and then ID with
                // false flags. The loop below keeps this order.
                IList<SearchKeys> li = GetAllList(0, m => idlist.Contains(m.ID), new Dictionary<Expression<Func<SearchKeys, object>>, bool> { 
                    {m=>m.SortTime,false},
                    {m=>m.ID,false}
                });
                if (li == null || li.Count == 0)
                {
                    msgModel.Set(false, 7000, "请选择要重置排序的信息！");
                    return msgModel;
                }
                var time = TimeHelper.Now;
                // Times are assigned from the last item back. With three items and start time T,
                // li[2] gets T, li[1] gets T-1s and li[0] gets T-2s. The list order is kept, and
                // the records now have distinct times one second apart.
                for (int i = li.Count; i > 0; i--)
                {
                    li[i - 1].SortTime = time;
                    time = time.AddSeconds(-1);
                }

                if (Lanravia.DAL.SearchKeysServices.UpdateList(li))
                {
                    msgModel.Set(true, 7002, "操作成功！");
                }
                else
                {
                    msgModel.Set(false, 7003, "操作失败！");
                }
            }
            return msgModel;
        }


        /// <summary>
        /// Determines whether the top.
        /// </summary>
        /// <param name="Id">The identifier.</param>
        /// <param name="status">if set to <c>true</c> [status].</param>
        /// <returns>ResultModel.</returns>
        public static ResultModel IsTop(long Id, bool status)
        {
            ResultModel msgModel = new ResultModel(Command);
            // IsTop and Status both load the tracked record, change one flag and save it with
            // Update; neither validates nor touches LastTime or LastIp.
            SearchKeys model = GetModelbyId(Id);
            if (model == null)
            {
                msgModel.Set(false, 6000, "获取信息失败！");
                return msgModel;
            }
            model.IsTop = status;
            if (Lanravia.DAL.SearchKeysServices.Update(model))
            {
                msgModel.Set(true, 6001, "操作成功！");
            }
            else
            {
                msgModel.Set(false, 6002, "操作失败！");
            }

            return msgModel;
        }

        /// <summary>
        /// Statuses the specified identifier.
        /// </summary>
        /// <param name="Id">The identifier.</param>
        /// <param name="status">if set to <c>true</c> [status].</param>
        /// <returns>ResultModel.</returns>
        public static ResultModel Status(long Id, bool status)
        {
            ResultModel msgModel = new ResultModel(Command);
            SearchKeys model = GetModelbyId(Id);
            if (model == null)
            {
                msgModel.Set(false, 6000, "获取信息失败！");
                return msgModel;
            }
            model.Status = status;
            if (Lanravia.DAL.SearchKeysServices.Update(model))
            {
                msgModel.Set(true, 6001, "操作成功！");
            }
            else
            {
                msgModel.Set(false, 6002, "操作失败！");
            }

            return msgModel;
        }

        #region 数据库操作        
        public static SearchKeys GetModelbyIdAsNoTracking(long ID)
        {
            return Lanravia.DAL.SearchKeysServices.GetModelbyIdAsNoTracking(ID);
        }

        public static SearchKeys GetModelbyId(long ID)
        {
            return Lanravia.DAL.SearchKeysServices.GetModelbyId(ID);
        }

        public static SearchKeys GetModelbyTitle(string title)
        {
            // One row is taken with an exact Title match, ordered by ID with the flag false. If
            // the title matches nothing, null is returned.
            var li = Lanravia.DAL.SearchKeysServices.GetAllList(1, m => m.Title == title, m => m.ID, false);
            if (li != null && li.Count > 0)
            {
                return li[0];
            }
            return null;
        }

        /// <summary>
        /// Updates the clicks.
        /// </summary>
        /// <param name="Id">The identifier.</param>
        /// <returns>ResultModel.</returns>
        public static ResultModel UpdateClicks(long Id)
        {
            ResultModel msgModel = new ResultModel(Command);
            // The data layer's return value is treated as a count. Any value above -1, including
            // 0, is reported as success.
            if (Lanravia.DAL.SearchKeysServices.UpdateClicks(Id) > -1)
            {
                msgModel.Set(true, 2001, "操作成功！");
            }
            else
            {
                msgModel.Set(false, 2002, "操作失败！");
            }
            return msgModel;
        }


        /// <summary>
        /// Paged pass-through with a single order key; doCount receives the total the data layer
        /// reports.
        /// </summary>
        public static IList<SearchKeys> GetAllList(int pageSize, int pageIndex, out long doCount,
            Expression<Func<SearchKeys, object>> linqOrder = null,
            bool isDesc = false, Expression<Func<SearchKeys, bool>> linqWhere = null)
        {
            return Lanravia.DAL.SearchKeysServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }

        /// <summary>
        /// Same as the paged call above, but with several order keys, each paired with its own
        /// boolean flag.
        /// </summary>
        public static IList<SearchKeys> GetAllList(int pageSize, int pageIndex, out long doCount,
            Dictionary<Expression<Func<SearchKeys, object>>, bool> linqOrder,
            Expression<Func<SearchKeys, bool>> linqWhere = null)
        {
            return Lanravia.DAL.SearchKeysServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }

        /// <summary>
        /// 返回所有列表
        /// </summary>
        public static IList<SearchKeys> GetAllList(int count = 0, Expression<Func<SearchKeys, bool>> linqWhere = null,
        Expression<Func<SearchKeys, object>> linqOrder = null, bool isDesc = false)
        {
            // Non-paged pass-through; count limits how many rows the data layer returns, and 0 is
            // its default.
            return Lanravia.DAL.SearchKeysServices.GetAllList(count, linqWhere, linqOrder, isDesc);
        }

        /// <summary>
        /// 返回所有列表
        /// </summary>
        public static IList<SearchKeys> GetAllList(int count,
            Expression<Func<SearchKeys, bool>> linqWhere,
            Dictionary<Expression<Func<SearchKeys, object>>, bool> linqOrder)
        {
            return Lanravia.DAL.SearchKeysServices.GetAllList(count, linqWhere, linqOrder);
        }

        public static long GetCount(Expression<Func<SearchKeys, bool>> linqWhere = null)
        {
            return Lanravia.DAL.SearchKeysServices.GetCount(linqWhere);
        }

        /// <summary>
        /// Front-end list: a null filter becomes always-true and a null order becomes SortTime,
        /// with isDesc as given by the caller. It then adds Status == true and, when the config
        /// MinCount is positive, Count &gt;= MinCount. For example, with MinCount 3, a keyword
        /// searched twice is left out.
        /// </summary>
        public static IList<SearchKeys> GetReceptionAllList(int count, Expression<Func<SearchKeys, bool>> linqWhere, Expression<Func<SearchKeys, object>> linqOrder, bool isDesc)
        {
            if (linqWhere == null)
            {
                linqWhere = MyExtensions.True<SearchKeys>();
            }
            if (linqOrder == null)
            {
                linqOrder = model => model.SortTime;
            }
            linqWhere = MyExtensions.And<SearchKeys>(linqWhere, li => li.Status == true);
            var config = SearchConfigManager.GetConfigByCache();
            if (config.MinCount > 0)
            {
                // The lambda captures the config object read above, so the threshold comes from
                // this call's config read.
                linqWhere = MyExtensions.And<SearchKeys>(linqWhere, li => li.Count >= config.MinCount);
            }
            return Lanravia.DAL.SearchKeysServices.GetAllList(count, linqWhere, linqOrder, isDesc);
        }

        public static IList<SearchKeys> GetReceptionAllList(int count,
          Expression<Func<SearchKeys, bool>> linqWhere,
          Dictionary<Expression<Func<SearchKeys, object>>, bool> linqOrder = null)
        {
            if (linqWhere == null)
            {
                linqWhere = MyExtensions.True<SearchKeys>();
            }
            if (linqOrder == null)
            {
                // The default order is IsTop, then SortTime, then ID, each flagged true; it is
                // used only when the caller passes no order.
                linqOrder = new Dictionary<Expression<Func<SearchKeys, object>>, bool>
                {
                    { model => model.IsTop, true },
                    { model => model.SortTime, true },
                    { model => model.ID, true },
                };
            }
            linqWhere = MyExtensions.And<SearchKeys>(linqWhere, li => li.Status == true);
            var config = SearchConfigManager.GetConfigByCache();
            if (config.MinCount > 0)
            {
                linqWhere = MyExtensions.And<SearchKeys>(linqWhere, li => li.Count >= config.MinCount);
            }
            return Lanravia.DAL.SearchKeysServices.GetAllList(count, linqWhere, linqOrder);
        }


        /// <summary>
        /// Paged form of the reception list with the same defaults and filters; doCount counts only
        /// records that pass the added Status and MinCount conditions.
        /// </summary>
        public static IList<SearchKeys> GetReceptionAllList(int pageSize, int pageIndex, out long doCount,
            Expression<Func<SearchKeys, bool>> linqWhere = null,
            Dictionary<Expression<Func<SearchKeys, object>>, bool> linqOrder = null)
        {
            if (linqWhere == null)
            {
                linqWhere = MyExtensions.True<SearchKeys>();
            }
            if (linqOrder == null)
            {
                linqOrder = new Dictionary<Expression<Func<SearchKeys, object>>, bool>
                {
                    { model => model.IsTop, true },
                    { model => model.SortTime, true },
                    { model => model.ID, true },
                };
            }
            linqWhere = MyExtensions.And<SearchKeys>(linqWhere, li => li.Status == true);
            var config = SearchConfigManager.GetConfigByCache();
            if (config.MinCount > 0)
            {
                linqWhere = MyExtensions.And<SearchKeys>(linqWhere, li => li.Count >= config.MinCount);
            }
            return Lanravia.DAL.SearchKeysServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);

        }

        #endregion
    }
}
