/*
 * Manages a tree of permission organizations stored with nested-set numbers (LeftId, RightId,
 * Leveled, Count), and turns an admin's organizations into the admin IDs that admin may view, edit
 * or delete. Every successful insert, update or delete calls RemoveCache. RemoveCache clears all
 * cached entries under the Command prefix and renumbers the whole tree through the recursive
 * Reset, so the numbers read by Update, GetPermissionsOrganizationList and GetAllChildList stay in
 * step with ParentId. Reads go through cached lists keyed by that prefix. The scope methods
 * combine GetAllChildList, which walks cached per-parent lists, with GetPermissionsAdminIdList,
 * which matches an organization ID inside each admin's comma-separated organization list.
 */
using Lanravia.Enum;
using Lanravia.Models;
using Lanravia.MySystemData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace Lanravia.BLL
{
    /// <summary>
    /// Static manager with no instance state. The only shared state is the cache, reached through
    /// keys built from Command.
    /// </summary>
    public class PermissionsOrganizationManager
    {
        /// <summary>
        /// Used as the prefix of every cache key in this class, and as the stem of the grid, form,
        /// URL and menu-permission names. Because every key starts with Command + "_", a single
        /// RemoveStart call clears all of them.
        /// </summary>
        static string Command = "PermissionsOrganization";



        #region 方法

        /// <summary>
        /// 重置权限层级
        /// </summary>
        /// <param name="lid">层级</param>
        /// <param name="leftid">左层级</param>
        /// <returns></returns>
        public static bool Reset(long lid, long leftid)
        {

            // Passed as the count argument of GetAllList, which takes the same 0 that the other
            // full-list reads in this class pass.
            int DoCount = 0;
            Expression<Func<PermissionsOrganization, bool>> linqWhere = m => m.ID > 0;
            Dictionary<Expression<Func<PermissionsOrganization, object>>, bool> dicOrder = new Dictionary<Expression<Func<PermissionsOrganization, object>>, bool>();
            // Rows are ordered by ParentId and then PId. The recursive Reset picks children out of
            // this list in list order, so PId decides the order of siblings and therefore which
            // sibling gets the lower LeftId.
            dicOrder.Add(m => m.ParentId, false);
            dicOrder.Add(m => m.PId, false);

            IList<PermissionsOrganization> li = GetAllList(DoCount, linqWhere, dicOrder);
            if (li != null && li.Count > 0)
            {
                long rightid = 0;
                long newlevelid = 0;
                // The root call passes a null item, which stands for parent 0. Top-level rows
                // therefore get level 1 and LeftId 1, and the numbering starts from leftid.
                var updatelist = Reset(null, newlevelid, leftid, out rightid, ref li);
                // Only rows whose numbers changed come back. When nothing changed, or the table is
                // empty, no update is run and the method returns true.
                if (updatelist != null && updatelist.Count > 0)
                    return DAL.PermissionsOrganizationServices.Update(updatelist);
            }
            return true;
        }

        /// <summary>
        /// 重置权限层级
        /// </summary>
        /// <param name="item">分类</param>
        /// <param name="levelid">层级</param>
        /// <param name="leftid">左层级</param>
        /// <param name="rightid">右层的末尾层级</param>
        /// <param name="tlist">分类集合需要保持与数据库中的同步</param>
        /// <returns>
        /// 1. 需要修改的数据
        /// 2.重置完成的末尾层数
        /// </returns>
        private static List<PermissionsOrganization> Reset(PermissionsOrganization item, long levelid, long leftid, out long rightid, ref IList<PermissionsOrganization> tlist)
        {
            // Nested-set numbering: rightid starts one past leftid, and each child call receives
            // the current rightid as its own leftid and hands back, through out, the number where
            // the next sibling starts. Example from leftid 0: leaf A gets 1/2 and returns 3. Leaf
            // B gets 3/4 and returns 5. A node with a single leaf child gets LeftId 1, its child
            // gets 2/3, and the node gets RightId 4.
            rightid = leftid + 1;
            List<PermissionsOrganization> li = new List<PermissionsOrganization>();
            /*-- Get all the direct children of node "p"*/
            long parentid = 0;
            // Parent 0 is the top level, so a null item collects the rows whose ParentId is 0.
            if (item != null) { parentid = item.ID; }

            if (tlist != null)
            {
                // Rows whose ParentId matches no visited node are never selected here, so they are
                // left out of the returned list.
                PermissionsOrganization[] array = tlist.Where(s => s.ParentId == parentid).ToArray();
                if (array != null && array.Count() > 0)
                {
                    foreach (PermissionsOrganization permissionsOrganization in array)
                    {
                        // rightid is passed in and written back by the same call, so after each
                        // child it holds the first free number for the next child.
                        li.AddRange(Reset(permissionsOrganization, levelid + 1, rightid, out rightid, ref tlist));
                    }
                }
            }

            if (item != null)
            {
                // Removing the processed node shrinks the list, so later ParentId scans have fewer
                // rows to look through.
                tlist.Remove(item);
                //需要修改
                if (item.LeftId != leftid || item.RightId != rightid || item.Leveled != levelid)
                {
                    item.LeftId = leftid;
                    item.RightId = rightid;
                    item.Leveled = levelid;
                    // Each descendant uses two numbers between LeftId and RightId, so halving the
                    // gap gives the descendant count. Example: 1 and 4 give (4-1-1)/2 = 1. A leaf
                    // such as 1 and 2 gives 0. GetAllChildList relies on this value to decide
                    // whether to recurse.
                    item.Count = (item.RightId - item.LeftId - 1) / 2;//计算会员有多少个下级
                    li.Add(item);
                }
            }
            // Moves one past this node's RightId, so the caller's next sibling starts right after
            // this subtree.
            rightid++;
            return li;
        }
        /// <summary>
        /// 刷新缓存
        /// </summary>
        public static void RemoveCache(bool isReset = true)
        {
            // After a renumber the cache is cleared a second time. This drops any entries built
            // between the first clear and the saved update, which would still hold the old LeftId,
            // RightId, Leveled or Count values.
            if (isReset)
            {
                CacheHelper.RemoveStart(Command + "_");
                Reset(0, 0);
            }
            CacheHelper.RemoveStart(Command + "_");
        }
        #endregion

        #region 增删改查

        /// <summary>
        /// 获取前缀，显示树结构
        /// </summary>
        static string GetPrefix(long leveled)
        {
            // Level 0 and level 1 both give just the marker. Each level above 1 adds four dashes,
            // so level 3 gives the marker followed by eight dashes.
            string prefix = "├-";
            for (var i = 1; i < leveled; i++)
            {
                prefix += "----";
            }
            return prefix;
        }
        public static UIContextBase.FlexiGrid GetGrid()
        {
            WebInfoManager.GetWebInfoList();
            // The grid shows every row on one page. The Title column is indented with GetPrefix by
            // Leveled to draw the tree.
            UIContextBase.FlexiGrid fg = UIContextBase.SimpleGrid(Command + "List").SetUsePager(false)
                .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<PermissionsOrganization>(m => m.ID), false, "left", 50))
                .AddGridColumn(new GridColumn("标题", "Title", GridServiceFun.Creat<PermissionsOrganization>(m => GetPrefix(m.Leveled) + m.Title), false, "left", 200))
                .AddGridColumn(new GridColumn("查看", "View", GridServiceFun.Creat<PermissionsOrganization>(m => m.View.ToString()), false, "left", 100))
                .AddGridColumn(new GridColumn("修改", "Edit", GridServiceFun.Creat<PermissionsOrganization>(m => m.Edit.ToString()), false, "left", 100))
                .AddGridColumn(new GridColumn("删除", "Delete", GridServiceFun.Creat<PermissionsOrganization>(m => m.Delete.ToString()), false, "left", 100))
                .AddGridColumn(new GridColumn("排序", "PId", GridServiceFun.Creat<PermissionsOrganization>(m => m.PId), false, "center", 80));
            // The row and toolbar buttons are added only when a signed-in admin passes the menu
            // check named Command plus Edit, Add or Delete. Without a user, the grid has columns
            // only.
            var user = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (user != null && user.UserModel != null)
            {
                if (AdminHelper.CheckMenus(user.UserModel, Command + "Edit").success)
                {
                    fg.AddGridColumnButton(new GridColumnButton(GridColumnButtonType.OpenUrl, "修改", "Edit_ID", GridServiceFun.Creat<PermissionsOrganization>(m => m.ID),
                   "edit", Command + "Edit?id={id}", "", false, "center", 60));
                }
                if (AdminHelper.CheckMenus(user.UserModel, Command + "Add").success)
                {
                    // The value bound to this button is "true" only for top-level rows (ParentId
                    // 0) and empty for all other rows. The target URL passes the row ID as lid.
                    fg.AddGridColumnButton(new GridColumnButton(GridColumnButtonType.OpenUrl, "添加子信息", "Add_menuId", GridServiceFun.Creat<PermissionsOrganization>(m => m.ParentId == 0 ? "true" : ""),
                  "add", Command + "Add?lid={id}", "", 80, "center"));
                    fg.AddGridButton(new GridButton(GridButtonType.OpenUrl, "Add", "添加", Command + "Add", "add", " "));
                }
                if (AdminHelper.CheckMenus(user.UserModel, Command + "Delete").success)
                {
                    fg.AddGridButton(new GridButton("ApiManager", GridButtonType.Multiple, "Delete", "删除", Command + "Delete", "delete", " "));
                }
            }
            return fg;
        }

        public static UIContextBase.FormValidator GetFormValidator(string groupName)
        {
            // The same validator serves three purposes: it checks posted models in Insert and
            // Update, and Update also passes its item array to UI.SetChangeValue to choose which
            // posted values are copied onto the stored record.
            return UIContextBase.SimpleFormValidator("基本信息", Command + "GetUpdate").SetGroup(groupName).AddFormValidatorItem(op =>
            {
                // The options come from GetPermissionsOrganizationList(true), so the list includes
                // a top entry whose value is "0" for "no parent".
                op.Creat("上级职位", "ParentId", DoNetControl.ChosenSelectDisable).SetDefaultValue("")
                    .SetParam(GetPermissionsOrganizationList(true))
                    .SetOnShow("请选择上级职位", "请选择上级职位", "请选择上级职位")
                    .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择上级职位", true, true));
            }).AddFormValidatorItem(op =>
            {
                op.Creat("职位名称", "Title", DoNetControl.TextBox).SetDefaultValue("")
                  .SetOnShow("职位名称用作菜单栏列表", "请输入职位名称", "职位名称不能留空")
                 .SetInputValidator(new InputValidator(FormValidType.Size, "1", "30", "职位名称请输入1-30字符", true, true));
            }).AddFormValidatorItem(op =>
            {
                // The View, Edit and Delete radio lists all use GetOrganizationScopeList, so each
                // posted value is an OrganizationScope member name.
                op.Creat("查看权限", "View", DoNetControl.RadioList).SetDefaultValue("")
                    .SetParam(GetOrganizationScopeList())
                  .SetOnShow("请选择查看权限", "请选择查看权限", "")
                 .SetInputValidator(new InputValidator(FormValidType.Size, "0", int.MaxValue.ToString(), "请选择查看权限", true, true));
            }).AddFormValidatorItem(op =>
            {
                op.Creat("编辑权限", "Edit", DoNetControl.RadioList).SetDefaultValue("")
                    .SetParam(GetOrganizationScopeList())
                  .SetOnShow("请选择编辑权限", "请选择编辑权限", "")
                 .SetInputValidator(new InputValidator(FormValidType.Size, "0", int.MaxValue.ToString(), "请选择编辑权限", true, true));
            }).AddFormValidatorItem(op =>
            {
                op.Creat("删除权限", "Delete", DoNetControl.RadioList).SetDefaultValue("")
                    .SetParam(GetOrganizationScopeList())
                  .SetOnShow("请选择删除权限", "请选择删除权限", "")
                 .SetInputValidator(new InputValidator(FormValidType.Size, "0", int.MaxValue.ToString(), "请选择删除权限", true, true));
            }).AddFormValidatorItem(op =>
            {
                op.Creat("序号", "PId", DoNetControl.IntBox).SetDefaultValue("")
                 .SetOnShow("序号用做调整菜单顺序", "请输入序号", "序号不能留空")
                 .SetInputValidator(new InputValidator(FormValidType.Number, "1", int.MaxValue.ToString(), "序号请输入1-10字符", true, true))
                 .SetRegexValidator(new RegexValidator(RegexEnum.intege, "序号请输入整数数字", RegexValidatorCompareType.And, RegexValidatorParam.gi));
            });
        }
        /*权限范围*/
        public static Dictionary<string, string> GetOrganizationScopeList()
        {
            Dictionary<string, string> li = new Dictionary<string, string>() { };
            // The enum member is passed only to identify the OrganizationScope type. Each name is
            // used as both key and value, so the option text and the posted value are the same.
            foreach (var item in EnumExtensions.GetNameValueList(OrganizationScope.全部数据))
            {
                li.Add(item.Key, item.Key);
            }
            return li;
        }
        //获取权限职位列表
        public static IList<ChosenDisableModel> GetPermissionsOrganizationList(bool isHasTop = false)
        {
            IList<ChosenDisableModel> li = new List<ChosenDisableModel>();
            if (isHasTop)
            {
                // The top entry takes value "0", which matches ParentId 0 for top-level rows.
                li.Add(new ChosenDisableModel("├-无上级权限职位", "0", false));
            }
            // Ordering by LeftId gives a depth-first order, so each row follows its parent and
            // comes before the parent's next sibling, which is the order a tree list needs.
            IList<PermissionsOrganization> liPermissionsOrganization = GetAllList(0, null, m => m.LeftId, false);

            if (liPermissionsOrganization != null && liPermissionsOrganization.Count > 0)
            {
                foreach (var item in liPermissionsOrganization)
                {
                    // When the top entry is present, every real entry moves down one level so that
                    // it indents under the top entry. Example: a level-1 row gets the level-2
                    // prefix.
                    li.Add(new ChosenDisableModel(GetPrefix(isHasTop ? item.Leveled + 1 : item.Leveled) + item.Title, item.ID.ToString(), false));
                }
            }
            return li;
        }
        //新增
        public static ResultModel Insert(PermissionsOrganization model)
        {
            ResultModel result = new ResultModel(Command);
            if (model == null) { result.Set(false, (int)ErrorType.HandleError, "获取信息失败！"); return result; }
            // Validation runs before the IP and time fields are set, so a failed check returns
            // without any write.
            result = GetFormValidator("1").Check(model);
            if (!result.success) { return result; }
            result.Set(Command);
            model.AddIp = IPUrlHelper.GetIP();
            model.AddTime = TimeHelper.Now;
            model.LastIp = model.AddIp;
            model.LastTime = model.AddTime;
            // The database insert only stores ParentId. LeftId, RightId, Leveled and Count for the
            // new row are filled in by the renumbering that RemoveCache runs next.
            model.ID = DAL.PermissionsOrganizationServices.Insert(model);
            if (model.ID > 0)
            {
                // With the default isReset true, this clears the cache and renumbers the whole
                // tree, so the new row gets its place before any cached list is rebuilt.
                RemoveCache();
                result.Set(true, (int)ErrorType.IsSuccess, "操作成功！", model);
            }
            else
            {
                result.Set(false, (int)ErrorType.SystemError, "操作失败！");
            }
            return result;
        }

        //更新
        public static ResultModel Update(PermissionsOrganization model)
        {
            ResultModel result = new ResultModel(Command);
            if (model == null) { result.Set(false, (int)ErrorType.HandleError, "获取信息失败！"); return result; }
            var oldModel = GetModelbyId(model.ID);
            // The stored record is loaded first, because its LeftId and RightId are needed for the
            // parent check below and because it is the object that gets saved.
            if (oldModel == null) { result.Set(false, 2003, "未找到该信息！"); return result; }
            result = GetFormValidator("1").Check(model);
            if (!result.success) { return result; }
            result.Set(Command);
            PermissionsOrganization pid = null;
            if (model.ParentId != 0) { pid = GetModelbyId(model.ParentId); }
            // Nested-set test: any node whose LeftId and RightId lie inside the edited node's
            // range is the node itself or one of its descendants. Example: editing a node at 1/4
            // with a child at 2/3 and choosing the child gives 2>=1 and 3<=4, so the move is
            // rejected. A ParentId of 0 skips the test because pid stays null.
            if (pid != null && pid.LeftId >= oldModel.LeftId && pid.RightId <= oldModel.RightId)
            {
                result.Set(false, 1004, "上级职位不可以选择自身或者下级职位！");
                return result;
            }
            // Posted values are copied onto the stored record, and that record is what gets saved.
            // Its other properties therefore come from the database copy.
            UI.SetChangeValue(oldModel, model, GetFormValidator("1").GetFormValidatorItemArray());
            oldModel.LastIp = IPUrlHelper.GetIP();
            oldModel.LastTime = TimeHelper.Now;
            if (DAL.PermissionsOrganizationServices.Update(oldModel))
            {
                // A parent change only alters ParentId in the database. The full renumber inside
                // RemoveCache moves the subtree's LeftId, RightId and Leveled to match.
                RemoveCache();
                result.Set(true, (int)ErrorType.IsSuccess, "操作成功！", oldModel);
            }
            else
            {
                result.Set(false, (int)ErrorType.SystemError, "操作失败！");
            }
            return result;
        }

        //删除
        public static ResultModel DeletebyId(long id)
        {
            ResultModel result = new ResultModel(Command);
            // No existence check is made first. The outcome depends only on the data-layer result,
            // and a successful delete triggers a full renumber.
            if (DAL.PermissionsOrganizationServices.DeletebyId(id))
            {
                RemoveCache();
                result.Set(true, 0, "操作成功！");
            }
            else
            {
                result.Set(false, 0, "操作失败！");
            }
            return result;
        }
        public static ResultModel DeleteList(IList<long> idlist)
        {
            ResultModel result = new ResultModel(Command);
            // A null or empty selection returns an error before the data layer is called.
            if (idlist == null || idlist.Count == 0) { result.Set(false, 0, "请选择要删除的信息！"); return result; }
            // One data-layer call handles all the IDs. The cache is cleared and the tree
            // renumbered once, only when that call reports success.
            if (DAL.PermissionsOrganizationServices.DeleteList(idlist))
            {
                RemoveCache();
                result.Set(true, 0, "操作成功！");
            }
            else
            {
                result.Set(false, 0, "操作失败！");
            }
            return result;
        }
        public static PermissionsOrganization GetModelbyId(long ID)
        {
            return DAL.PermissionsOrganizationServices.GetModelbyId(ID);
        }
        //获取分页列表
        public static IList<PermissionsOrganization> GetAllList(int pageSize, int pageIndex,
            out long doCount, Expression<Func<PermissionsOrganization, object>> linqOrder = null,
            bool isDesc = false, Expression<Func<PermissionsOrganization, bool>> linqWhere = null)
        {
            // Thin pass-through to the generic data service. doCount receives the total count from
            // that service.
            return MySystemDataServiceBase<PermissionsOrganization>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }
        //获取分页列表
        public static IList<PermissionsOrganization> GetAllList(int pageSize, int pageIndex,
            out long doCount, Dictionary<Expression<Func<PermissionsOrganization, object>>, bool> linqOrder,
            Expression<Func<PermissionsOrganization, bool>> linqWhere = null)
        {
            // Same as the overload above, but takes several order expressions, each paired with a
            // bool flag.
            return MySystemDataServiceBase<PermissionsOrganization>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }
        /// <summary>
        /// 获取全部列表
        /// </summary>
        public static IList<PermissionsOrganization> GetAllList(int count = 0,
            Expression<Func<PermissionsOrganization, bool>> linqWhere = null,
            Expression<Func<PermissionsOrganization, object>> linqOrder = null, bool isDesc = false)
        {
            // Unpaged read with a single order expression. The methods in this class pass 0 for
            // count when they want the full set.
            return MySystemDataServiceBase<PermissionsOrganization>.GetAllList(count, linqWhere, linqOrder, isDesc);
        }

        /// <summary>
        /// 获取全部列表
        /// </summary>
        public static IList<PermissionsOrganization> GetAllList(int count,
            Expression<Func<PermissionsOrganization, bool>> linqWhere,
            Dictionary<Expression<Func<PermissionsOrganization, object>>, bool> linqOrder)
        {
            // Unpaged read with several order expressions. The public Reset uses this form to
            // order rows by ParentId and then PId.
            return MySystemDataServiceBase<PermissionsOrganization>.GetAllList(count, linqWhere, linqOrder);
        }



        /// <summary>
        /// 获取数据总数(用与分页)
        /// </summary>
        public static long GetCount(Expression<Func<PermissionsOrganization, bool>> linqWhere = null)
        {
            // Returns only a count from the data service, for use alongside a paged list.
            return MySystemDataServiceBase<PermissionsOrganization>.GetCount(linqWhere);
        }

        /// <summary>
        /// 获取缓存全部列表
        /// </summary>
        public static IList<PermissionsOrganization> GetAllList()
        {
            // The key is exactly Command + "_", which RemoveCache clears. The cached list is
            // therefore rebuilt after every successful change.
            var li = CacheHelper.Get(Command + "_") as IList<PermissionsOrganization>;
            if (li == null)
            {
                Expression<Func<PermissionsOrganization, bool>> linqWhere = MyExtensions.True<PermissionsOrganization>();

                // Rows are ordered by LeftId, so the cached list is in depth-first tree order.
                li = GetAllList(0, linqWhere, m => m.LeftId, false);
                if (li != null)
                {
                    // A null result is not cached, so the next call queries again.
                    CacheHelper.Set(Command + "_", li);
                }
                return li;
            }
            else
            {
                return li;
            }
        }
        /// <summary>
        /// 获取缓存全部列表字典
        /// </summary>
        public static Dictionary<long, PermissionsOrganization> GetDictionaryList()
        {
            // This key also starts with the Command prefix, so the dictionary is dropped together
            // with the other cached lists.
            var di = CacheHelper.Get(Command + "_GetDictionaryList_") as Dictionary<long, PermissionsOrganization>;
            if (di == null)
            {
                Expression<Func<PermissionsOrganization, bool>> linqWhere = MyExtensions.True<PermissionsOrganization>();
                var li = GetAllList(0, linqWhere, m => m.LeftId, false);
                di = new Dictionary<long, PermissionsOrganization>() { };
                // If the query returns null, an empty dictionary is returned and nothing is
                // cached. GetPermissionsOrganizationTitles then finds no titles.
                if (li != null)
                {
                    foreach (var item in li)
                    {
                        // Each row is stored under its ID, so later lookups by ID need no list
                        // scan.
                        di.Add(item.ID, item);
                    }
                    CacheHelper.Set(Command + "_GetDictionaryList_", di);
                }
                return di;
            }
            else
            {
                return di;
            }
        }
        /// <summary>
        /// 根据父级ID查询
        /// </summary>
        public static IList<PermissionsOrganization> GetOneAllList(long lid)
        {
            // One cache entry is kept per parent ID. lid 0 gives the top-level rows.
            var li = CacheHelper.Get(Command + "_OneAllList_" + lid) as IList<PermissionsOrganization>;
            if (li == null)
            {
                Expression<Func<PermissionsOrganization, bool>> linqWhere = MyExtensions.True<PermissionsOrganization>();
                linqWhere = linqWhere.And(m => m.ParentId == lid);
                // Children are ordered by PId, matching the sibling order that Reset uses.
                li = GetAllList(0, linqWhere, m => m.PId, false);
                if (li != null)
                {
                    // These entries are kept for 365 days. They stay current only because every
                    // change goes through RemoveCache, which removes all keys under the prefix.
                    CacheHelper.Set(Command + "_OneAllList_" + lid, li, new TimeSpan(365, 0, 0, 0));
                }
                return li;
            }
            else
            {
                return li;
            }
        }
        /// <summary>
        /// 根据父级Id查询全部下级（包括子级的子级）
        /// </summary>
        /// <param name="lid"></param>
        /// <returns></returns>
        public static List<PermissionsOrganization> GetAllChildList(long lid)
        {
            List<PermissionsOrganization> li = new List<PermissionsOrganization>() { };
            // Reads cached direct-child lists level by level instead of using a LeftId/RightId
            // range query.
            var tliparentLevel1 = GetOneAllList(lid);
            if (tliparentLevel1 != null)
            {
                foreach (var item in tliparentLevel1)
                {
                    li.Add(item);
                    // Recursion only descends into rows whose Count is above 0. Count is filled in
                    // by Reset, so a stale Count hides that row's descendants. Example: a child
                    // with Count 2 adds itself and then its two descendants, giving a depth-first
                    // list.
                    if (item.Count > 0)
                    {
                        li.Lanravia_AddRange(GetAllChildList(item.ID));
                    }
                }
            }
            return li;
        }
        /// <summary>
        /// 根据权限职位找到用户
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static List<long> GetPermissionsAdminIdList(long ID)
        {
            // The result is cached per organization ID. ID 0 is its own key.
            var li = CacheHelper.Get(Command + "_GetPermissionsAdminIdList_" + ID) as List<long>;
            if (li == null)
            {
                //, (1,2,[34])
                Expression<Func<PermissionsAdmin, bool>> linqWhere = MyExtensions.True<PermissionsAdmin>();
                if (ID > 0)
                {
                    // Both the key and the stored list are wrapped in commas, so ID 3 matches
                    // ",1,3,5," but not ",1,34,5,".
                    string likeKey = "," + ID + ",";
                    linqWhere = linqWhere.And(m => ("," + m.PermissionsOrganizationList + ",").Contains(likeKey));
                }

                // When ID is 0 or below, no filter is added and every admin is returned.
                var tliPermissionsAdmin = PermissionsAdminManager.GetAllList(0, linqWhere, m => m.ID, false);
                li = new List<long>() { };
                if (tliPermissionsAdmin != null)
                {
                    foreach (var item in tliPermissionsAdmin)
                    {
                        li.Add(item.ID);
                    }
                    // Only a non-null query result is cached. An empty list from a null result is
                    // still returned.
                    CacheHelper.Set(Command + "_GetPermissionsAdminIdList_" + ID, li);
                }
                if (ID <= 0)
                {
                    // For ID 0 or below, 0 is appended to the returned list after the Set call.
                    li.Add(0);
                }
                return li;
            }
            else
            {
                return li;
            }
        }
        /// <summary>
        /// 对单个证列权限权限进行查看赋权
        /// </summary>
        /// <param name="adminId"></param>
        /// <param name="permissionsOrganizationList"></param>
        /// <returns></returns>
        public static List<long> GetPermissionsControlViewAdminIdList(long adminId, string permissionsOrganizationList)
        {
            List<long> li = new List<long>() { };
            if (!string.IsNullOrWhiteSpace(permissionsOrganizationList))
            {
                // Wrapping the ID list in commas lets the query pick organizations whose ",ID,"
                // appears in it. Example: "2,7" becomes ",2,7," and matches IDs 2 and 7 but not
                // 27.
                string likeKey = "," + permissionsOrganizationList + ",";

                // Organizations are processed in LeftId order. The returned IDs can repeat, since
                // nothing here removes duplicates.
                var tliPermissionsOrganization = GetAllList(0, m =>
                likeKey.Contains("," + m.ID + ","), m => m.LeftId);
                if (tliPermissionsOrganization != null)
                {
                    foreach (var item in tliPermissionsOrganization)
                    {
                        // 全部数据 adds every admin ID (plus 0, from GetPermissionsAdminIdList(0)) and
                        // stops the loop. IDs added by organizations earlier in LeftId order
                        // remain in the list.
                        if (item.View == OrganizationScope.全部数据)
                        {
                            li.AddRange(GetPermissionsAdminIdList(0));
                            break;
                        }
                        else if (item.View == OrganizationScope.自己创建的数据)
                        {
                            // 自己创建的数据 adds only the caller's own admin ID.
                            li.Add(adminId);
                        }
                        else if (item.View == OrganizationScope.同级数据)
                        {
                            // 同级数据 adds the admins assigned to this same organization.
                            li.AddRange(GetPermissionsAdminIdList(item.ID));
                        }
                        else if (item.View == OrganizationScope.下级数据)
                        {
                            // 下级数据 adds the admins of every descendant organization, but not those
                            // of this organization itself.
                            var ti1 = GetAllChildList(item.ID);
                            if (ti1 != null)
                            {
                                foreach (var item1 in ti1)
                                {
                                    li.AddRange(GetPermissionsAdminIdList(item1.ID));
                                }
                            }
                        }
                        else if (item.View == OrganizationScope.自己及下级数据)
                        {
                            // 自己及下级数据 combines the caller's own ID with the descendants' admins.
                            li.Add(adminId);
                            var ti1 = GetAllChildList(item.ID);
                            if (ti1 != null)
                            {
                                foreach (var item1 in ti1)
                                {
                                    li.AddRange(GetPermissionsAdminIdList(item1.ID));
                                }
                            }
                        }
                        else if (item.View == OrganizationScope.同级及下级数据)
                        {
                            // 同级及下级数据 adds this organization's admins and then those of every
                            // descendant.
                            li.AddRange(GetPermissionsAdminIdList(item.ID));
                            var ti1 = GetAllChildList(item.ID);
                            if (ti1 != null)
                            {
                                foreach (var item1 in ti1)
                                {
                                    li.AddRange(GetPermissionsAdminIdList(item1.ID));
                                }
                            }
                        }

                    }
                }
            }
            return li;
        }
        /// <summary>
        /// 对单个证列权限权限进行编辑赋权
        /// </summary>
        /// <param name="adminId"></param>
        /// <param name="permissionsOrganizationList"></param>
        /// <returns></returns>
        public static List<long> GetPermissionsControlEditAdminIdList(long adminId, string permissionsOrganizationList)
        {
            // Uses the same ID-list matching and scope rules as the view method, but reads each
            // organization's Edit scope.
            List<long> li = new List<long>() { };
            if (!string.IsNullOrWhiteSpace(permissionsOrganizationList))
            {
                string likeKey = "," + permissionsOrganizationList + ",";
                var tliPermissionsOrganization = GetAllList(0, m =>
               likeKey.Contains("," + m.ID + ","), m => m.LeftId);
                if (tliPermissionsOrganization != null)
                {
                    foreach (var item in tliPermissionsOrganization)
                    {
                        // As with viewing, an Edit scope of 全部数据 returns all admins and ends the
                        // loop over the remaining organizations.
                        if (item.Edit == OrganizationScope.全部数据)
                        {
                            li.AddRange(GetPermissionsAdminIdList(0));
                            break;
                        }
                        else if (item.Edit == OrganizationScope.自己创建的数据)
                        {
                            li.Add(adminId);
                        }
                        else if (item.Edit == OrganizationScope.同级数据)
                        {
                            li.AddRange(GetPermissionsAdminIdList(item.ID));
                        }
                        else if (item.Edit == OrganizationScope.下级数据)
                        {
                            // Descendants come from GetAllChildList, so this scope also depends on
                            // the Count values set by Reset.
                            var ti1 = GetAllChildList(item.ID);
                            if (ti1 != null)
                            {
                                foreach (var item1 in ti1)
                                {
                                    li.AddRange(GetPermissionsAdminIdList(item1.ID));
                                }
                            }
                        }
                        else if (item.Edit == OrganizationScope.自己及下级数据)
                        {
                            li.Add(adminId);
                            var ti1 = GetAllChildList(item.ID);
                            if (ti1 != null)
                            {
                                foreach (var item1 in ti1)
                                {
                                    li.AddRange(GetPermissionsAdminIdList(item1.ID));
                                }
                            }
                        }
                        else if (item.Edit == OrganizationScope.同级及下级数据)
                        {
                            li.AddRange(GetPermissionsAdminIdList(item.ID));
                            var ti1 = GetAllChildList(item.ID);
                            if (ti1 != null)
                            {
                                foreach (var item1 in ti1)
                                {
                                    li.AddRange(GetPermissionsAdminIdList(item1.ID));
                                }
                            }
                        }
                    }
                }
            }
            return li;
        }
        /// <summary>
        /// 对单个证列权限权限进行删除赋权
        /// </summary>
        /// <param name="adminId"></param>
        /// <param name="permissionsOrganizationList"></param>
        /// <returns></returns>
        public static List<long> GetPermissionsControlDeleteAdminIdList(long adminId, string permissionsOrganizationList)
        {
            // Uses the same matching and scope rules as the view and edit methods, but reads each
            // organization's Delete scope.
            List<long> li = new List<long>() { };
            if (!string.IsNullOrWhiteSpace(permissionsOrganizationList))
            {
                string likeKey = "," + permissionsOrganizationList + ",";
                var tliPermissionsOrganization = GetAllList(0, m =>
               likeKey.Contains("," + m.ID + ","), m => m.LeftId);
                if (tliPermissionsOrganization != null)
                {
                    foreach (var item in tliPermissionsOrganization)
                    {
                        // A Delete scope of 全部数据 adds every admin ID plus 0 and ends the loop.
                        if (item.Delete == OrganizationScope.全部数据)
                        {
                            li.AddRange(GetPermissionsAdminIdList(0));
                            break;
                        }
                        else if (item.Delete == OrganizationScope.自己创建的数据)
                        {
                            li.Add(adminId);
                        }
                        else if (item.Delete == OrganizationScope.同级数据)
                        {
                            li.AddRange(GetPermissionsAdminIdList(item.ID));
                        }
                        else if (item.Delete == OrganizationScope.下级数据)
                        {
                            // The descendant scopes call GetPermissionsAdminIdList once per
                            // descendant. Each call is served from, or stored in, its own cache
                            // entry.
                            var ti1 = GetAllChildList(item.ID);
                            if (ti1 != null)
                            {
                                foreach (var item1 in ti1)
                                {
                                    li.AddRange(GetPermissionsAdminIdList(item1.ID));
                                }
                            }
                        }
                        else if (item.Delete == OrganizationScope.自己及下级数据)
                        {
                            li.Add(adminId);
                            var ti1 = GetAllChildList(item.ID);
                            if (ti1 != null)
                            {
                                foreach (var item1 in ti1)
                                {
                                    li.AddRange(GetPermissionsAdminIdList(item1.ID));
                                }
                            }
                        }
                        else if (item.Delete == OrganizationScope.同级及下级数据)
                        {
                            li.AddRange(GetPermissionsAdminIdList(item.ID));
                            var ti1 = GetAllChildList(item.ID);
                            if (ti1 != null)
                            {
                                foreach (var item1 in ti1)
                                {
                                    li.AddRange(GetPermissionsAdminIdList(item1.ID));
                                }
                            }
                        }
                    }
                }
            }
            return li;
        }

        /// <summary>
        /// 把权限职位编号转换成职位标题(split分割符 逗号)）
        /// </summary>
        public static string GetPermissionsOrganizationTitles(string idList, char split)
        {
            string liTitle = "";
            // Titles are looked up in the cached ID dictionary instead of by querying each ID.
            var diKind = GetDictionaryList();
            if (diKind != null)
            {
                // A null idList is treated as empty, so the method returns an empty string.
                string[] endIdList = (idList ?? "").Split(split);
                foreach (var item in endIdList)
                {
                    // Blank parts are skipped. Example: "3,,7" is processed as IDs 3 and 7.
                    if (!string.IsNullOrWhiteSpace(item))
                    {
                        long iid = SetHelper.GetLong(item, 0);

                        // IDs not in the dictionary add nothing. Whatever the input separator, the
                        // output is always joined with commas.
                        if (diKind.ContainsKey(iid))
                        {
                            liTitle += "," + diKind[iid]?.Title;
                        }
                    }
                }
                if (!string.IsNullOrWhiteSpace(liTitle))
                {
                    // Drops the leading comma added before the first title. Example: ",A,B"
                    // becomes "A,B".
                    liTitle = liTitle.Substring(1);
                }
            }
            return liTitle;
        }

        /// <summary>
        /// 把权限职位编号转换成职位标题(逗号分割)
        /// </summary>
        public static string GetPermissionsOrganizationTitles(string idList)
        {
            // Shorthand for comma-separated ID lists.
            return GetPermissionsOrganizationTitles(idList, ',');
        }
        #endregion
    }
}
