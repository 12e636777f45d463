/*
 * Administers the list of IP addresses banned from pages. It builds the admin grid and form
 * definitions, validates and writes ban records through PageIpSecurityServices, and serves the
 * currently banned addresses from a cache. Every write path runs the same form validator with
 * group "1" and checks that no other row already holds the IP. It then calls the service and
 * clears every cache entry whose key begins with the Command prefix, so the next GetDictionary
 * call rebuilds the ban list from the database. Insert stores DateTime.MinValue as the deblocking
 * time of a Forever ban, and DeleteListByOverTime purges time-limited bans whose end time has
 * passed.
 */
using System.Collections.Generic;
using Lanravia.DAL;
using Lanravia.Models;
using System.Linq;
using System.Linq.Expressions;
using System;
using Lanravia.Enum;
namespace Lanravia.BLL
{
    public class PageIpSecurityManager
    {
        #region Z01 Admin/系统后台配置
        /// <summary>
        /// Prefix shared by the grid name, the permission menu names (Edit, Add, Delete), the
        /// validator name, the button URLs and every cache key; changing it moves all of these at
        /// once, including the "_IPBan" key read by GetDictionary.
        /// </summary>
        private static string Command = "PageIpSecurity";
        #region Z04 系统后台配置/用于FlexiGrid生成
        /// <summary>
        /// 后台表格显示定义对象 PageIpSecurity
        /// </summary>
        /// <returns></returns>
        public static UIContextBase.FlexiGrid GetGrid()
        {
            // Fetched once and captured by the banType column delegate, so every row maps its enum
            // name through the same dictionary, with "" passed as the fallback for a value that
            // has no entry.
            var banTypeList = GetBanTypeList();
            // Each column pairs a header, the field name, and a delegate that reads the value from
            // a row, followed by a flag, alignment and pixel width; the deblocking column is left
            // blank for Forever bans, whose stored time is DateTime.MinValue.
            var grid = UI.SimpleGrid(Command + "List")
            .SetUsePager(true)
                .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<PageIpSecurity>(delegate (PageIpSecurity m) { return (object)m.ID; }), false, "left", 50))
                .AddGridColumn(new GridColumn("IP地址", "ipAddress", GridServiceFun.Creat<PageIpSecurity>(delegate (PageIpSecurity m) { return m.ipAddress; }), false, "left", 120))
                .AddGridColumn(new GridColumn("封禁方式", "banType", GridServiceFun.Creat<PageIpSecurity>(delegate (PageIpSecurity m) { return banTypeList.Lanravia_GetOrDefault(m.banType.ToString(), ""); }), false, "left", 80))
                .AddGridColumn(new GridColumn("解封时间", "deblockingTime", GridServiceFun.Creat<PageIpSecurity>(delegate (PageIpSecurity m) { return m.banType == BanType.Forever ? "" : TimeHelper.FormatTime(m.deblockingTime); }), false, "center", 120))
                .AddGridColumn(new GridColumn("客户端ID", "clientId", GridServiceFun.Creat<PageIpSecurity>(delegate (PageIpSecurity m) { return m.clientId; }), false, "left", 120))
                .AddGridColumn(new GridColumn("说明", "comment", GridServiceFun.Creat<PageIpSecurity>(delegate (PageIpSecurity m) { return m.comment; }), false, "left", 150))
                .AddGridColumn(new GridColumn("添加时间", "addTime", GridServiceFun.Creat<PageIpSecurity>(delegate (PageIpSecurity m) { return TimeHelper.FormatTime(m.addTime); }), false, "left", 120))
                ;

            // Row and toolbar buttons are added only when the current admin principal and its user
            // model exist; without them the grid is still listed and searchable but offers no
            // actions.
            var admin = AuthorizeIHelper.GetPrincipal<Models.PermissionsAdmin>();
            if (admin != null && admin.UserModel != null)
            {

                // Each button is gated by its own menu permission named Command plus the action,
                // so an admin granted Edit alone gets only the per-row edit link, whose {id}
                // placeholder is paired with the ID delegate.
                if (AdminHelper.CheckMenus(admin.UserModel, Command + "Edit").success)
                {
                    grid.AddGridColumnButton(new GridColumnButton(
                        GridColumnButtonType.OpenUrl,
                        "修改",
                        "Edit_ID",
                        GridServiceFun.Creat<PageIpSecurity>(delegate (PageIpSecurity m) { return (object)m.ID; }),
                        "edit",
                        Command + "Edit?id={id}",
                        "",
                        false,
                        "center",
                        60
                        ));
                }
                if (AdminHelper.CheckMenus(admin.UserModel, Command + "Add").success)
                {
                    grid.AddGridButton(new GridButton(GridButtonType.OpenUrl, "Add", "添加", Command + "Add", "add", " "));
                }

                // Delete is the only toolbar button of type Multiple, so it is the one action here
                // that works on a selection of rows rather than a single one.
                if (AdminHelper.CheckMenus(admin.UserModel, Command + "Delete").success)
                {
                    grid
                        .AddGridButton(new GridButton("ApiManager", GridButtonType.Multiple, "Delete", "删除", Command + "Delete", "delete", " "))
                        ;
                }
            }

            #region 搜索
            // Search keys are ipAddress, clientId, and a range named "starTime" and "endTime"; the
            // code that reads the search values has to use these exact spellings.
            grid.AddGridSearch(new GridSearch(DoNetControl.TextBox, false, "ipAddress", "客户端IP", "", 0, "", ""));
            grid.AddGridSearch(new GridSearch(DoNetControl.TextBox, true, "clientId", "客户端ID", "", 0, "", ""));
            grid.AddGridSearch(new GridSearch(DoNetControl.DateTimeBox, true, "starTime", "开始时间", "", 0, "", ""));
            grid.AddGridSearch(new GridSearch(DoNetControl.DateTimeBox, true, "endTime", "结束时间", "", 0, "", ""));
            #endregion
            return grid;


        }
        #endregion
        #endregion

        #region Z05 FormValidator
        /// <summary>
        /// 加载验证表单验证
        /// </summary>
        /// <returns></returns>
        public static UIContextBase.FormValidator GetFormValidator(string groupName)
        {
            // Insert and Update both build this validator with group "1" and check the model
            // against it; Update also passes its item array to UI.SetChangeValue, so the fields
            // listed here are the ones an update applies.
            return UI.SimpleFormValidator("基本信息", Command + "GetFormValidator")
             .SetGroup(groupName)
             .AddFormValidatorItem(op =>
             {
                 op.Creat("IP地址", "ipAddress", DoNetControl.TextBox)
                 .SetDefaultValue("")
                 .SetOnShow("请输入IP地址", "请输入IP地址", "IP地址不能留空")
                 .SetInputValidator(new InputValidator(FormValidType.Size, "1", "20", "IP地址请输入1-20字符"));
             })
             .AddFormValidatorItem(op =>
             {
                 // Options come from GetBanTypeList, so the submitted values are enum names; the
                 // Size rule from 1 to int.MaxValue only demands a non-empty selection.
                 op.Creat("封禁方式", "banType", DoNetControl.ChosenSelect)
                 .SetDefaultValue("")
                 .SetParam(GetBanTypeList())
                 .SetOnShow("请选择封禁方式", "请选择封禁方式", "请选择封禁方式")
                 .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue + "", "请选择封禁方式"));
             })
            .AddFormValidatorItem(op =>
            {
                // At most 19 characters, the length of a "yyyy-MM-dd HH:mm:ss" value; the minimum
                // of 0 lets a Forever ban leave it empty.
                op.Creat("解封时间", "deblockingTime", DoNetControl.DateTimeBox)
                .SetDefaultValue("")
                .SetOnShow("请输入解封时间", "请输入解封时间")
                .SetInputValidator(new InputValidator(FormValidType.Size, "0", "19", "请输入正确格式的时间", true, true));
            })
            .AddFormValidatorItem(op =>
            {
                // Optional, 0 to 100 characters; the same field is offered as a grid search key.
                op.Creat("客户端ID", "clientId", DoNetControl.TextBox)
                .SetDefaultValue("")
                .SetOnShow("客户端ID可用来查找该客户端使用的IP地址", "请输入客户端ID")
                .SetInputValidator(new InputValidator(FormValidType.Size, "0", "100", "客户端ID请输入100字符以内", true, true));
            })
            .AddFormValidatorItem(op =>
            {
                // Bound to the model's comment field, optional and limited to 200 characters.
                op.Creat("备注", "comment", DoNetControl.TextArea)
                .SetDefaultValue("")
                .SetOnShow("请输入备注", "请输入备注")
                .SetInputValidator(new InputValidator(FormValidType.Size, "0", "200", "备注请输入200个以内的字符", true, true));
            })


     ;
        }
        /// <summary>
        /// Keys come from BanType.ToString(), matching the lookup the grid does with
        /// m.banType.ToString(); a new BanType member needs an entry here to get a grid label and
        /// to be selectable in the form.
        /// </summary>
        public static Dictionary<string, string> GetBanTypeList()
        {
            return new Dictionary<string, string>() {
                { BanType.Forever.ToString(),"永久封禁"},
                 { BanType.TimeLimit.ToString(),"时限封禁"},
            };
        }
        #endregion

        #region Z04 CURD 基本功能
        #region Z04.02 缓存处理
        /// <summary>
        /// 缓存处理
        /// </summary>
        public static void RemoveCache(List<string> list)
        {
            // Removes every cache entry whose key starts with "PageIpSecurity_", which includes
            // the GetDictionary key, so the whole ban list is rebuilt on its next read.
            CacheHelper.RemoveStart(Command + "_");
        }
        #endregion

        #region Z04.01 写入操作(增删改)
        /// <summary>
        /// 添加"Add"操作
        /// </summary>
        /// <param name="model">PageIpSecurity</param>
        /// <returns></returns>
        public static ResultModel Insert(PageIpSecurity model)
        {
            ResultModel result = new ResultModel(Command);
            // A null model fails early with HandleError before validation would read its fields.
            if (model == null)
            {
                result.Set(false, (int)ErrorType.HandleError, "获取信息失败！");
                return result;
            }
            #region 数据验证
            // Validation replaces result with the validator's own ResultModel; on success it is
            // set again with Command before the later checks reuse it.
            result = GetFormValidator("1").Check(model);
            if (!result.success)
            {
                return result;
            }
            result.Set(Command);
            #endregion
            #region 重复判断
            // Returns code 1001 when any row already holds this IP, so inserts never create a
            // second row for one address.
            var tempModel = GetModelbyIpAddress(model.ipAddress);
            if (tempModel != null)
            {
                result.Set(false, 1001, "该IP地址已存在！");
                return result;
            }
            #endregion
            // A Forever ban has no end, so its deblocking time is overwritten with
            // DateTime.MinValue whatever the form sent.
            if (model.banType == BanType.Forever)
            {
                model.deblockingTime = System.DateTime.MinValue;
            }
            #region 初始化数据

            // Creator IP and time are filled from the current request and clock; they are not form
            // fields.
            model.addIp = IPUrlHelper.GetIP();
            model.addTime = TimeHelper.Now;
            #endregion
            // The service returns the new ID; zero or a negative value is treated as a failed
            // insert.
            model.ID = PageIpSecurityServices.Insert(model);
            if (model.ID <= 0)
            {
                result.Set(false, (int)ErrorType.SystemError, "操作失败！");
                return result;
            }
            RemoveCache(new List<string>() { model.ipAddress });
            result.Set(true, (int)ErrorType.IsSuccess, "操作成功！", model);
            return result;
        }
        /// <summary>
        /// 更新"Update"操作
        /// </summary>
        /// <param name="model">PageIpSecurity</param>
        /// <returns></returns>
        public static ResultModel Update(PageIpSecurity model)
        {
            ResultModel result = new ResultModel(Command);
            // Same null guard as Insert, but reported with code 2000 instead of HandleError.
            if (model == null)
            {
                result.Set(false, 2000, "获取信息失败！");
                return result;
            }
            #region 数据验证
            result = GetFormValidator("1").Check(model);
            if (!result.success)
            {  
                return result;
            }
            result.Set(Command);
            #endregion
            #region 重复判断
            // A match on the record being edited (same ID) is allowed, so saving without changing
            // the IP passes, while taking an IP held by another row returns 2001.
            var tempModel = GetModelbyIpAddress(model.ipAddress);
            if (tempModel != null && tempModel.ID != model.ID)
            {
                result.Set(false, 2001, "该IP地址已存在！");
                return result;
            }
            #endregion
            // The stored row is loaded because it, not the incoming model, is the object written
            // back below.
            tempModel = GetModelbyId(model.ID);
            if (tempModel == null)
            {
                result.Set(false, 2003, "未找到该信息！");
                return result;
            }
            // Applies the validator's fields from model to tempModel, the object saved by the
            // service call that follows.
            UI.SetChangeValue(tempModel, model, GetFormValidator("1").GetFormValidatorItemArray());
            if (model.banType == BanType.Forever)
            {
                model.deblockingTime = System.DateTime.MinValue;
            }
            if (PageIpSecurityServices.Update(tempModel) == false)
            {
                result.Set(false, 2002, "操作失败！");
                return result;
            }

            RemoveCache(new List<string>() { model.ipAddress });

            // The returned data is the saved tempModel, not the incoming model.
            result.Set(true, 2001, "操作成功！", tempModel);
            return result;
        }
        /// <summary>
        /// 删除"Delete"操作
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns></returns>
        public static ResultModel DeletebyId(long id)
        {
            ResultModel result = new ResultModel(Command);
            // A missing row is reported as success (code 3001, data 0), so repeating a delete for
            // the same ID does not fail.
            var model = GetModelbyId(id);
            if (model == null)
            {
                result.Set(true, 3001, "操作成功！该数据已删除！", 0);
                return result;
            }

            if (PageIpSecurityServices.DeletebyId(id) == false)
            {
                result.Set(false, 3003, "操作失败！");
                return result;
            }
            // The row loaded before the delete supplies the IP for cache removal, since it cannot
            // be read afterwards.
            RemoveCache(new List<string>() { model.ipAddress });

            result.Set(true, 3002, "操作成功！");

            return result;
        }
        /// <summary>
        /// 批量删除"Delete"操作
        /// </summary>
        /// <param name="idlist">编号集合</param>
        /// <returns></returns>
        public static ResultModel DeleteList(IList<long> idlist)
        {
            ResultModel result = new ResultModel(Command);
            // Null or empty input and IDs matching no rows both return 3000, so the service delete
            // runs only when at least one listed ID exists.
            if (idlist == null || idlist.Count == 0)
            {
                result.Set(false, 3000, "请选择要删除的信息！");
                return result;
            }
            // Rows are fetched before deletion to collect their IPs for cache removal; the full
            // idlist, including IDs that matched nothing, is still passed to the service delete.
            var templist = PageIpSecurityManager.GetAllList(0, m => idlist.Contains(m.ID));
            if (templist == null || templist.Count == 0)
            {
                result.Set(false, 3000, "请选择要删除的信息！");
                return result;
            }
            if (PageIpSecurityServices.DeleteList(idlist) == false)
            {
                result.Set(false, 3005, "操作失败！");
                return result;
            }
            List<string> iplist = new List<string>();
            foreach (var item in templist)
            {
                iplist.Add(item.ipAddress);
            }
            RemoveCache(iplist);
            result.Set(true, 3004, "操作成功！");
            return result;
        }
        /// <summary>
        /// 删除"Delete"过期操作
        /// </summary>
        /// <returns></returns>
        public static ResultModel DeleteListByOverTime()
        {
            ResultModel result = new ResultModel(Command);
            // Now is read once so the whole selection uses a single cut-off; a TimeLimit ban whose
            // deblocking time equals dt counts as expired because the test is <=.
            var dt = TimeHelper.Now;
            var templist = PageIpSecurityManager.GetAllList(0, m =>m.banType==BanType.TimeLimit && m.deblockingTime <= dt);
            if (templist == null || templist.Count == 0)
            {
                result.Set(true, 6000, "无需要清理的内容！");
                return result;
            }
            List<string> iplist = new List<string>();
            foreach (var item in templist)
            {
                iplist.Add(item.ipAddress);
            }
            // The delete is keyed by IP address rather than ID, removing every row whose IP is
            // among the expired rows' IPs.
            if (PageIpSecurityServices.DeleteList(m => iplist.Contains(m.ipAddress)) == false)
            {
                result.Set(false, 6005, "操作失败！");
                return result;
            }
            RemoveCache(iplist);
            // The reported count is the number of expired rows found before the delete, not a
            // count returned by the service.
            result.Set(true, 6004, "成功清理" + templist.Count + "条记录！");
            return result;
        }
        #endregion

        #region Z04.03 读取操作(改查)
        /// <summary>
        /// 获取"GetModel"对象操作
        /// </summary>
        /// <param name="ID">编号</param>
        /// <returns></returns>
        public static PageIpSecurity GetModelbyId(long ID)
        {
            return PageIpSecurityServices.GetModelbyId(ID);
        }
        public static PageIpSecurity GetModelbyIpAddress(string ipAddress)
        {
            // Asks for at most one row ordered by ID with isDesc left false, so if several rows
            // share the address the lowest ID is returned; null when none match.
            var list = GetAllList(1, model => model.ipAddress == ipAddress, m => m.ID);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }
        #region MySystemDataServiceBase
        /// <summary>
        /// 获得对象集合(多条件分页排序方式)"GetList"操作
        /// </summary>
        /// <param name="pageSize">每页行数</param>
        /// <param name="pageIndex">所在页</param>
        /// <param name="doCount">返回记录总数</param>
        /// <param name="linqOrder">排序条件</param>
        /// <param name="isDesc">是否倒序</param>
        /// <param name="linqWhere">搜索条件</param>
        /// <returns></returns>
        public static IList<PageIpSecurity> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<Func<PageIpSecurity, object>> linqOrder = null, bool isDesc = false, Expression<Func<PageIpSecurity, bool>> linqWhere = null)
        {
            // These overloads pass straight through to PageIpSecurityServices; the write paths
            // above use the count-based form with count 0 and a filter.
            return PageIpSecurityServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }
        /// <summary>
        /// 获得对象集合(多条件分页排序方式)"GetList"操作
        /// </summary>
        /// <param name="pageSize">每页行数</param>
        /// <param name="pageIndex">所在页</param>
        /// <param name="doCount">返回记录总数</param>
        /// <param name="linqOrder">排序条件</param>
        /// <param name="linqWhere">搜索条件</param>
        /// <returns></returns>
        public static IList<PageIpSecurity> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<PageIpSecurity, object>>, bool> linqOrder, Expression<Func<PageIpSecurity, bool>> linqWhere = null)
        {
            return PageIpSecurityServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }

        /// <summary>
        /// 获得对象集合(不分页、排序方式)"GetRndList"操作
        /// </summary>
        /// <param name="count">行数</param>
        /// <param name="linqWhere">搜索条件</param>
        /// <returns></returns>
        public static IList<PageIpSecurity> GetAllList(int count = 0, Expression<Func<PageIpSecurity, bool>> linqWhere = null, Expression<Func<PageIpSecurity, object>> linqOrder = null, bool isDesc = false)
        {
            return PageIpSecurityServices.GetAllList(count, linqWhere, linqOrder, isDesc);
        }

        /// <summary>
        /// 获得对象集合(不分页，多条件排序方式)"GetList"操作
        /// </summary>
        /// <param name="count">行数</param>
        /// <param name="linqWhere">搜索条件</param>
        /// <param name="linqOrder">排序条件</param>
        /// <returns></returns>
        public static IList<PageIpSecurity> GetAllList(int count, Expression<Func<PageIpSecurity, bool>> linqWhere, Dictionary<Expression<Func<PageIpSecurity, object>>, bool> linqOrder)
        {
            return PageIpSecurityServices.GetAllList(count, linqWhere, linqOrder);
        }

        /// <summary>
        /// 得到记录数"COUNT"操作
        /// </summary> 
        /// <param name="linqWhere">搜索条件</param>
        /// <returns></returns>
        public static long GetCount(Expression<Func<PageIpSecurity, bool>> linqWhere = null)
        {
            return PageIpSecurityServices.GetCount(linqWhere);
        }
        #endregion
        /// <summary>
        /// 获取当前处于封禁中的IP地址列表（带缓存）
        /// </summary>
        /// <returns></returns>
        public static IList<string> GetDictionary()
        {
            // The key sits inside the prefix RemoveCache clears, so every insert, update or delete
            // here forces a rebuild on the next call.
            var key = Command + "_IPBan";
            IList<string> iplist = (IList<string>)CacheHelper.Get(key);
            if (iplist == null)
            {
                var dt = TimeHelper.Now;
                // Active means any non-TimeLimit ban plus TimeLimit bans whose deblocking time is
                // after now, ordered by addTime then ID with true for both; the time test runs
                // only when the list is built, so a ban that lapses while cached stays listed
                // until the entry is removed.
                var templist = PageIpSecurityManager.GetAllList(0, m => m.banType!=BanType.TimeLimit || m.deblockingTime>dt, new Dictionary<Expression<Func<PageIpSecurity, object>>, bool> { { m => m.addTime, true }, { m => m.ID, true } });
                iplist = new List<string>();
                if (templist != null)
                {
                    foreach (var model in templist)
                    {
                        // Skips repeated addresses so each IP appears once even when several rows
                        // hold it.
                        if(!iplist.Contains(model.ipAddress))
                        iplist.Add(model.ipAddress);
                    }
                }

                // An empty list is cached as well, so a table without active bans is not queried
                // again on each call.
                CacheHelper.Set(key, iplist);
            }
            return iplist;

        }
        #endregion
        #endregion

    }
}
