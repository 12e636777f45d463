/*
 * Manages client-ID blocking rules: it builds the admin list grid and edit form, runs create,
 * update and delete operations, and answers at request time whether a client ID may pass. Insert
 * and Update validate against the same form definition that renders the page, enforce one rule per
 * clientId, normalize the ban fields, then persist through PageClientIdSecurityServices. Each
 * successful write calls RemoveCache, so the next GetDictionary reloads the active rules and
 * CheckFireWall sees the change. When a blocked client ID is seen, CheckFireWall also queues a
 * background step that records the caller's IP as a PageIpSecurity ban.
 */
using Lanravia.BLL;
using Lanravia.DAL;
using Lanravia.Enum;
using Lanravia.Models;
using System;

namespace Lanravia.BLL
{
    public class PageClientIdSecurityManager
    {
        /// <summary>
        /// Shared prefix for the grid name, the menu permission keys checked in GetGrid (Command +
        /// "Edit", "Add", "Delete"), the form validator name and the cache key Command + "_" used
        /// by GetDictionary and RemoveCache.
        /// </summary>
        static string Command = "PageClientIdSecurity";
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <returns></returns>
        public static UIContextBase.FlexiGrid GetGrid()
        {
            // Both label maps are built once and captured by the column lambdas below, which look
            // up each row's enum name and show "" when it has no label.
            var bantypeList = GetBanTypeList();
            var operlist = GetIpOperateList();
            // The deblocking-time column is left blank for Forever bans, because Insert and Update
            // store DateTime.MinValue there and formatting it would show a meaningless date.
            var grid = UIContextBase.SimpleGrid(Command + "List").SetUsePager(true)
               .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<PageClientIdSecurity>(m => m.ID), false, "left", 50, false, false))
               .AddGridColumn(new GridColumn("客户端ID", "clientId", GridServiceFun.Creat<PageClientIdSecurity>(m => m.clientId), false, "left", 120, false, false))
               .AddGridColumn(new GridColumn("封禁方式", "banType", GridServiceFun.Creat<PageClientIdSecurity>(m => bantypeList.Lanravia_GetOrDefault(m.banType.ToString(), "")), false, "left", 80, false, false))
               .AddGridColumn(new GridColumn("解封时间", "deblockingTime", GridServiceFun.Creat<PageClientIdSecurity>(m => m.banType == BanType.Forever ? "" : m.deblockingTime.FormatTime()), false, "center", 120, false, false))
               .AddGridColumn(new GridColumn("IP处理", "childIpOperate", GridServiceFun.Creat<PageClientIdSecurity>(m => operlist.Lanravia_GetOrDefault(m.childIpOperate.ToString(), "")), false, "left", 60, false, false))
               .AddGridColumn(new GridColumn("IP封禁时间", "ipMinute", GridServiceFun.Creat<PageClientIdSecurity>(m => m.ipMinute), false, "left", 100, false, false))
               .AddGridColumn(new GridColumn("说明", "comment", GridServiceFun.Creat<PageClientIdSecurity>(m => m.comment), false, "left", 150, false, false))
               .AddGridColumn(new GridColumn("添加时间", "addTime", GridServiceFun.Creat<PageClientIdSecurity>(m => m.addTime.FormatTime()), false, "left", 120, false, false));


            // Edit, add and delete buttons are added only when a signed-in admin passes the
            // matching menu check, so with no principal the grid is read-only and keeps only the
            // search fields.
            var identity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (identity != null && identity.UserModel != null)
            {
                if (AdminHelper.CheckMenus(identity.UserModel, Command + "Edit").success)
                {
                    grid.AddGridColumnButton(new GridColumnButton(GridColumnButtonType.OpenUrl, "修改", "Edit_ID", GridServiceFun.Creat<PageClientIdSecurity>(m => m.ID), "edit", Command + "Edit?id={id}", "", false, "center", 60, false, false));
                }
                if (AdminHelper.CheckMenus(identity.UserModel, Command + "Add").success)
                {
                    grid.AddGridButton(new GridButton(GridButtonType.OpenUrl, "Add", "添加", Command + "Add", "add", " "));
                }
                if (AdminHelper.CheckMenus(identity.UserModel, Command + "Delete").success)
                {
                    // A multi-select button that posts the chosen IDs to the delete action, the
                    // same shape of input that DeleteList takes.
                    grid.AddGridButton(new GridButton("ApiManager", GridButtonType.Multiple, "Delete", "删除", Command + "Delete", "delete", " "));
                }
            }
            // The search keys clientId, starTime and endTime are spelled as shown and have to
            // match the names the list action reads.
            grid.AddGridSearch(new GridSearch(DoNetControl.TextBox, false, "clientId", "客户端ID", "", 0, "", ""));
            grid.AddGridSearch(new GridSearch(DoNetControl.DateTimeBox, true, "starTime", "开始时间", "", 0, "", ""));
            grid.AddGridSearch(new GridSearch(DoNetControl.DateTimeBox, true, "endTime", "结束时间", "", 0, "", ""));

            return grid;
        }
        /// <summary>
        /// 发布时的验证程序
        /// </summary>
        /// <returns></returns>
        public static UIContextBase.FormValidator GetFormValidator(string groupName)
        {
            // This definition is used for more than the page: Insert and Update call Check on it
            // with group "1", and Update passes its item array to SetChangeValue. Adding, removing
            // or renaming an item here therefore changes both server-side validation and which
            // posted fields Update applies.
            var F = UIContextBase.SimpleFormValidator("基本信息", Command + "GetFormValidator").SetGroup(groupName)
               .AddFormValidatorItem(op =>
               {
                   // clientId must be 1 to 100 characters. It is also the dictionary key that
                   // CheckFireWall looks up.
                   op.Creat("客户端ID", "clientId", DoNetControl.TextBox).SetDefaultValue("").SetOnShow("请输入客户端ID", "请输入客户端ID", "客户端ID不能留空").SetInputValidator(new InputValidator(FormValidType.Size, "1", "100", "客户端ID请输入1-100字符", true, true));
               })
               .AddFormValidatorItem(op =>
               {
                   op.Creat("封禁方式", "banType", DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(GetBanTypeList()).SetOnShow("请选择封禁方式", "请选择封禁方式", "请选择封禁方式").SetInputValidator(new InputValidator(FormValidType.Size, "1", "", "请选择封禁方式", true, true));
               })
               .AddFormValidatorItem(op =>
               {
                   // A minimum size of 0 makes the unblock time optional. For Forever bans Insert
                   // and Update overwrite it with DateTime.MinValue anyway.
                   op.Creat("解封时间", "deblockingTime", DoNetControl.DateTimeBox).SetDefaultValue("").SetOnShow("请输入解封时间", "请输入解封时间", "").SetInputValidator(new InputValidator(FormValidType.Size, "0", "100", "请输入正确格式的时间", true, true));
               })
               .AddFormValidatorItem(op =>
               {
                   op.Creat("IP处理方式", "childIpOperate", DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(GetIpOperateList()).SetOnShow("请选择对使用该客户端ID访问的IP的处理方式", "请选择IP处理方式", "请选择IP处理方式").SetInputValidator(new InputValidator(FormValidType.Size, "1", "", "请选择IP处理方式", true, true));
               })
               .AddFormValidatorItem(op =>
               {
                   // ipMinute is checked as a number from 0 to int.MaxValue. CheckFireWall adds it
                   // as minutes, so 30 gives an IP ban lasting 30 minutes from the moment the
                   // client ID is seen.
                   op.Creat("IP封禁时间", "ipMinute", DoNetControl.IntBox).SetDefaultValue("").SetOnShow("请输入IP封禁时间,单位分钟", "请输入IP封禁时间", "请输入IP封禁时间").SetInputValidator(new InputValidator(FormValidType.Number, "0", int.MaxValue + "", "IP封禁时间应在0-2147483647之间", true, true));
               })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("备注", "comment", DoNetControl.TextArea).SetDefaultValue("").SetOnShow("请输入备注", "请输入备注", "").SetInputValidator(new InputValidator(FormValidType.Size, "0", "200", "备注请输入200个以内的字符", true, true));
                });
            return F;
        }
        /// <summary>
        /// 获取封禁方式列表
        /// </summary>
        /// <returns></returns>
        public static System.Collections.Generic.Dictionary<string, string> GetBanTypeList()
        {
            // Keys are enum names (BanType.Forever + "" gives "Forever"). They match
            // m.banType.ToString() in the grid and are the values the select posts back.
            var res = new System.Collections.Generic.Dictionary<string, string>();
            res.Add(BanType.Forever + "", "永久封禁");
            res.Add(BanType.TimeLimit + "", "时限封禁");

            return res;
        }
        /// <summary>
        /// 获取IP处理方式列表
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, string> GetIpOperateList()
        {
            // Same scheme as GetBanTypeList, with a third choice, None, for which CheckFireWall
            // records no IP ban.
            var res = new System.Collections.Generic.Dictionary<string, string>();
            res.Add(ChildIpOperate.Forever + "", "永久封禁");
            res.Add(ChildIpOperate.TimeLimit + "", "时限封禁");
            res.Add(ChildIpOperate.None + "", "不处理");
            return res;
        }

        public static void RemoveCache()
        {
            // GetDictionary caches under exactly Command + "_", so removing by that prefix makes
            // its next call reload the rules from the data layer.
            CacheHelper.RemoveStart(Command + "_");
        }

        /// <summary>
        /// 插入信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static ResultModel Insert(PageClientIdSecurity model)
        {
            ResultModel result = new ResultModel(Command);
            if (model == null)
            {
                result.Set(false, (int)ErrorType.HandleError, "获取信息失败！");
                return result;
            }

            // The validator's own result is returned unchanged on failure. On success the object
            // is reused and reset on the next line before the remaining checks.
            result = GetFormValidator("1").Check(model, false);
            if (!result.success)
            {
                //验证失败
                return result;
            }
            result.Set(Command);
            // Only one rule may exist per clientId, because GetDictionary keeps a single entry per
            // key. A second insert of "abc" fails here with code 1001.
            if (GetModelbyClientId(model.clientId) != null)
            {
                result.Set(false, 1001, "该客户端ID已存在！");
                return result;
            }

            // Forever bans have no end time. MinValue also keeps them out of the deblockingTime
            // test in GetDictionary's filter, which applies only to TimeLimit rules.
            if (model.banType == BanType.Forever)
            {
                model.deblockingTime = DateTime.MinValue;
            }
            // ipMinute is meaningful only for TimeLimit IP handling, so None and Forever both
            // store 0.
            if (model.childIpOperate == ChildIpOperate.None)
            {
                model.ipMinute = 0;
            }
            else if (model.childIpOperate == ChildIpOperate.Forever)
            {
                model.ipMinute = 0;
            }
            // addIp and addTime are always set on the server, whatever the posted model contains.
            model.addIp = IPUrlHelper.GetIP();
            model.addTime = TimeHelper.Now;

            // The data layer returns the new key, and any value above 0 counts as a successful
            // insert.
            model.ID = PageClientIdSecurityServices.Insert(model);
            if (model.ID > 0)
            {
                RemoveCache();
                result.Set(true, (int)ErrorType.IsSuccess, "操作成功！", model);
            }
            else
            {
                result.Set(false, (int)ErrorType.SystemError, "操作失败！");
            }

            return result;
        }
        /// <summary>
        /// 修改信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static ResultModel Update(PageClientIdSecurity model)
        {
            ResultModel result = new ResultModel(Command);
            if (model == null)
            {
                result.Set(false, 2000, "获取信息失败！");
                return result;
            }

            result = GetFormValidator("1").Check(model, false);
            if (!result.success)
            {
                //验证失败
                return result;
            }
            result.Set(Command);
            // Matching its own record is allowed. Record 5 keeping "abc" passes because
            // oldmodel.ID equals 5, while record 6 changing to "abc" is rejected with 2001.
            PageClientIdSecurity oldmodel = GetModelbyClientId(model.clientId);
            if (oldmodel != null && oldmodel.ID != model.ID)
            {
                result.Set(false, 2001, "该客户端ID已存在！");
                return result;
            }


            // The stored row is reloaded and the posted values are merged onto it, so fields
            // outside the form, such as addTime and addIp, keep their stored values.
            oldmodel = GetModelbyId(model.ID);
            if (oldmodel == null)
            {
                result.Set(false, 2003, "未找到该信息！");
                return result;
            }

            oldmodel.SetChangeValue(model, GetFormValidator("1").GetFormValidatorItemArray(), null);
            

            // The normalization runs after the merge, so it applies to the combined values.
            // Switching a rule from TimeLimit to Forever clears its old unblock time.
            if (oldmodel.banType == BanType.Forever)
            {
                oldmodel.deblockingTime = DateTime.MinValue;
            }
            if (oldmodel.childIpOperate == ChildIpOperate.None)
            {
                oldmodel.ipMinute = 0;
            }
            else if (oldmodel.childIpOperate == ChildIpOperate.Forever)
            {
                oldmodel.ipMinute = 0;
            }

            // The cache is cleared only when the data layer reports success. A failed update
            // leaves the cached rules as they were.
            if (PageClientIdSecurityServices.Update(oldmodel))
            {
                RemoveCache();
                result.Set(true, 2001, "操作成功！", oldmodel);
            }
            else
            {
                result.Set(false, 2002, "操作失败！");
            }

            return result;
        }
        /// <summary>
        /// 删除指定信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ResultModel DeletebyId(long id)
        {
            ResultModel result = new ResultModel(Command);
            // No existence check is made first, so the outcome is exactly the data layer's
            // boolean.
            if (PageClientIdSecurityServices.DeletebyId(id))
            {
                RemoveCache();
                result.Set(true, 3002, "操作成功！");
            }
            else
            {
                result.Set(false, 3003, "操作失败！");
            }
            return result;
        }
        /// <summary>
        /// 删除多个信息
        /// </summary>
        /// <param name="idlist"></param>
        /// <returns></returns>
        public static ResultModel DeleteList(System.Collections.Generic.IList<long> idlist)
        {
            ResultModel result = new ResultModel(Command);
            // A null or empty selection is rejected with 3000 before the data layer is called.
            if (idlist == null || idlist.Count == 0)
            {
                result.Set(false, 3000, "请选择要删除的信息！");
            }
            else if (PageClientIdSecurityServices.DeleteList(idlist))
            {
                RemoveCache();
                result.Set(true, 0, "操作成功！");
            }
            else
            {
                result.Set(false, 3003, "操作失败！");
            }
            return result;
        }
        /// <summary>
        /// 获取指定信息
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static PageClientIdSecurity GetModelbyId(long ID)
        {
            return PageClientIdSecurityServices.GetModelbyId(ID);
        }
        /// <summary>
        /// 按客户端ID获取信息
        /// </summary>
        /// <param name="clientId"></param>
        /// <returns></returns>
        public static PageClientIdSecurity GetModelbyClientId(string clientId)
        {
            // Fetches at most one row with an exact clientId match, ordered by ID with isDesc
            // false, so if duplicates exist the row returned is the first in ascending ID order.
            // It returns null when nothing matches.
            var list = GetAllList(1, model => model.clientId == clientId, model => model.ID, false);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="doCount"></param>
        /// <param name="linqOrder"></param>
        /// <param name="isDesc"></param>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static System.Collections.Generic.IList<PageClientIdSecurity> GetAllList(int pageSize, int pageIndex, out long doCount, System.Linq.Expressions.Expression<Func<PageClientIdSecurity, object>> linqOrder = null, bool isDesc = false, System.Linq.Expressions.Expression<Func<PageClientIdSecurity, bool>> linqWhere = null)
        {
            // Paged pass-through to the generic data service, with one sort key and an isDesc
            // flag. doCount receives the total count reported by that service.
            return MySystemData.MySystemDataServiceBase<PageClientIdSecurity>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="doCount"></param>
        /// <param name="linqWhere"></param>
        /// <param name="linqOrder"></param>
        /// <returns></returns>
        public static System.Collections.Generic.IList<PageClientIdSecurity> GetAllList(int pageSize, int pageIndex, out long doCount, System.Collections.Generic.Dictionary<System.Linq.Expressions.Expression<System.Func<PageClientIdSecurity, object>>, bool> linqOrder, System.Linq.Expressions.Expression<Func<PageClientIdSecurity, bool>> linqWhere = null)
        {
            // Same paging, but with several sort keys, each paired with a flag, in the dictionary
            // form GetDictionary uses.
            return MySystemData.MySystemDataServiceBase<PageClientIdSecurity>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="count"></param>
        /// <param name="linqWhere"></param>
        /// <param name="linqOrder"></param>
        /// <param name="isDesc"></param>
        /// <returns></returns>
        public static System.Collections.Generic.IList<PageClientIdSecurity> GetAllList(int count = 0, System.Linq.Expressions.Expression<Func<PageClientIdSecurity, bool>> linqWhere = null, System.Linq.Expressions.Expression<Func<PageClientIdSecurity, object>> linqOrder = null, bool isDesc = false)
        {
            // Unpaged pass-through with a row limit. GetModelbyClientId calls it with 1.
            return MySystemData.MySystemDataServiceBase<PageClientIdSecurity>.GetAllList(count, linqWhere, linqOrder, isDesc);
        }
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="count"></param>
        /// <param name="linqWhere"></param>
        /// <param name="linqOrder"></param>
        /// <returns></returns>
        public static System.Collections.Generic.IList<PageClientIdSecurity> GetAllList(int count, System.Linq.Expressions.Expression<Func<PageClientIdSecurity, bool>> linqWhere, System.Collections.Generic.Dictionary<System.Linq.Expressions.Expression<System.Func<PageClientIdSecurity, object>>, bool> linqOrder)
        {
            // Unpaged pass-through with several sort keys. GetDictionary calls it with count 0 and
            // no paging.
            return MySystemData.MySystemDataServiceBase<PageClientIdSecurity>.GetAllList(count, linqWhere, linqOrder);
        }
        /// <summary>
        /// 获取总数
        /// </summary>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static long GetCount(System.Linq.Expressions.Expression<Func<PageClientIdSecurity, bool>> linqWhere = null)
        {
            // Count-only pass-through using the same filter form as the list methods.
            return MySystemData.MySystemDataServiceBase<PageClientIdSecurity>.GetCount(linqWhere);
        }


        /// <summary>
        /// 获取字典
        /// </summary>
        /// <returns></returns>
        public static System.Collections.Generic.Dictionary<string, PageClientIdSecurity> GetDictionary()
        {
            // The cached dictionary holds only the rules that were active when it was loaded. It
            // is rebuilt only when CacheHelper.Get returns null, for example after RemoveCache.
            var res = (System.Collections.Generic.Dictionary<string, PageClientIdSecurity>)CacheHelper.Get(Command + "_");
            if (res == null)
            {
                // now is captured once, so every row is tested against the same instant.
                var now = TimeHelper.Now;
                // A row is active if its ban type is not TimeLimit, or if its unblock time is
                // still later than now. A TimeLimit rule ending at 09:00 is skipped on a load at
                // 10:00, while Forever rules are always loaded.
                var list = PageClientIdSecurityManager.GetAllList(0, m => m.banType != BanType.TimeLimit||m.deblockingTime>now, new System.Collections.Generic.Dictionary<System.Linq.Expressions.Expression<Func<PageClientIdSecurity, object>>, bool>() {
                        {m => m.addTime ,true },
                        {m => m.ID ,true }
                });

                res = new System.Collections.Generic.Dictionary<string, PageClientIdSecurity>();
                if (list != null)
                {
                    foreach (var m in list)
                    {
                        // When a clientId appears more than once, the first row in the addTime/ID
                        // ordering wins, and later rows are ignored rather than throwing on a
                        // duplicate key.
                        if (res.ContainsKey(m.clientId) == false)
                        {
                            res.Add(m.clientId, m);
                        }
                    }
                    // The result is cached only when the data layer returned a list. After a null
                    // list an empty, uncached dictionary is returned and the next call queries
                    // again.
                    CacheHelper.Set(Command + "_", res);
                }
            }
            return res;
        }

        /// <summary>
        /// 检测防火墙封锁情况
        /// </summary>
        /// <param name="client_id"></param>
        /// <returns></returns>
        public static bool CheckFireWall(string client_id)
        {
            // The return value is true when the client ID may pass (no active rule) and false when
            // it is blocked.
            bool res = false;
            // A null client ID is treated as "" so the dictionary lookup cannot throw.
            client_id = client_id ?? "";
            var list = GetDictionary();
            if (list.ContainsKey(client_id))
            {
                // IP recording runs in TaskHelper.Run, so the block decision is returned without
                // waiting for the IP lookup or the insert.
                TaskHelper.Run(() =>
                {
                    var childitem = list[client_id];
                    if (childitem.childIpOperate != ChildIpOperate.None)
                    {
                        var List = PageIpSecurityManager.GetDictionary();
                        var ip = IPUrlHelper.GetIP();
                        // An IP already present in the IP-security lookup is not inserted again,
                        // so repeated requests from one address add only one row.
                        if (List.Contains(ip) == false)
                        {
                            var mp = new PageIpSecurity();
                            mp.ipAddress = ip;
                            mp.clientId = client_id;
                            mp.comment = childitem.comment;
                            if (childitem.childIpOperate == ChildIpOperate.Forever)
                            {
                                mp.banType = BanType.Forever;
                                // Forever IP bans store 1900-01-01 as their unblock time, unlike
                                // client-ID rules, which use DateTime.MinValue.
                                mp.deblockingTime = new DateTime(1900, 1, 1);
                            }
                            else
                            {
                                mp.banType = BanType.TimeLimit;
                                // The IP ban ends ipMinute minutes after this moment. With
                                // ipMinute 0, which the form allows, the unblock time equals now.
                                mp.deblockingTime = TimeHelper.Now.AddMinutes(childitem.ipMinute);
                            }
                            PageIpSecurityManager.Insert(mp);
                        }
                    }
                });
            }
            else
            {
                // No active rule was found for the client ID, so the request is allowed and no IP
                // is recorded.
                res = true;
            }
            return res;
        }
    }
}
