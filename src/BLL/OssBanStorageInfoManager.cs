/*
 * Business logic for a blacklist of stored objects, each identified by a ban type and a hash-like
 * text, with a flag for whether a matching file is deleted automatically or only warned about. The
 * grid and form validator describe the admin UI, and Insert and Update reuse the same validator to
 * check input before writing through DAL.OssBanStorageInfoServices. Each successful write calls
 * RemoveCache, which drops the per-type dictionaries that GetDictionary caches. A pair of BanType
 * and Hash is kept unique by the GetModelbyCode lookup in Insert and Update, and GetDictionary
 * relies on that uniqueness when it keys its result by Hash.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Collections;
using Lanravia.Models;
using Lanravia.Enum;

namespace Lanravia.BLL
{
    /// <summary>
    /// 其他存储对象黑名单 逻辑类。
    /// </summary>
    public class OssBanStorageInfoManager
    {
        /// <summary>
        /// Shared prefix for the grid name, the permission menu keys (Edit, Add, Delete), the page
        /// URLs and every cache key, so renaming it changes all of them together.
        /// </summary>
        private static string Command = "OssBanStorageInfo";

        /// <summary>
        /// 获取格子
        /// </summary>
        /// <returns></returns>
        public static UIContextBase.FlexiGrid GetGrid()
        {
            // Columns show raw values except IsAutoDelete, which renders "自动删除" for true and an
            // empty cell for false, and the two times, which go through TimeHelper.FormatTime.
            UIContextBase.FlexiGrid op = UIContextBase.SimpleGrid(Command + "List").SetUsePager(true)
                .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<OssBanStorageInfo>(delegate (OssBanStorageInfo m)
                {
                    return m.ID;
                }), false, "left", 50, false, false, ""))
                .AddGridColumn(new GridColumn("类型", "BanType", GridServiceFun.Creat<OssBanStorageInfo>(delegate (OssBanStorageInfo m)
                {
                    return m.BanType.ToString();
                }), false, "left", 100, false, false, ""))
                .AddGridColumn(new GridColumn("信息", "Hash", GridServiceFun.Creat<OssBanStorageInfo>(delegate (OssBanStorageInfo m)
                {
                    return m.Hash;
                }), false, "left", 260, false, false, ""))
                .AddGridColumn(new GridColumn("操作", "IsAutoDelete", GridServiceFun.Creat<OssBanStorageInfo>(delegate (OssBanStorageInfo m)
                {
                    return m.IsAutoDelete ? "自动删除" : "";
                }), false, "left", 80, false, false, ""))
                .AddGridColumn(new GridColumn("添加时间", "AddTime", GridServiceFun.Creat<OssBanStorageInfo>(delegate (OssBanStorageInfo m)
                {
                    return TimeHelper.FormatTime(m.AddTime);
                }), false, "left", 120, false, false, ""))
                .AddGridColumn(new GridColumn("添加IP", "AddIP", GridServiceFun.Creat<OssBanStorageInfo>(delegate (OssBanStorageInfo m)
                {
                    return m.AddIP;
                }), false, "left", 100, false, false, ""))
                .AddGridColumn(new GridColumn("更新时间", "LastTime", GridServiceFun.Creat<OssBanStorageInfo>(delegate (OssBanStorageInfo m)
                {
                    return TimeHelper.FormatTime(m.LastTime);
                }), false, "left", 120, false, false, ""))
                .AddGridColumn(new GridColumn("更新IP", "LastIP", GridServiceFun.Creat<OssBanStorageInfo>(delegate (OssBanStorageInfo m)
                {
                    return m.LastIP;
                }), false, "left", 100, false, false, ""));

            // Buttons are added only when a principal with a user model is present, and each one
            // only if CheckMenus grants the matching Command-suffixed menu; an anonymous caller
            // gets a read-only grid.
            AuthorizeIdentity<PermissionsAdmin> identity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (identity != null && identity.UserModel != null)
            {
                if (AdminHelper.CheckMenus(identity.UserModel, Command + "Edit").success)
                {
                    // The {id} placeholder in "OssBanStorageInfoEdit?id={id}" is filled from the
                    // ID returned by the delegate above.
                    op.AddGridColumnButton(new GridColumnButton(GridColumnButtonType.OpenUrl, "修改", "Edit_ID", GridServiceFun.Creat<OssBanStorageInfo>(delegate (OssBanStorageInfo m)
                    {
                        return m.ID;
                    }), "edit", Command + "Edit?id={id}", "", false, "center", 60, false, false));
                }
                if (AdminHelper.CheckMenus(identity.UserModel, Command + "Add").success)
                {
                    op.AddGridButton(new GridButton(GridButtonType.OpenUrl, "Add", "添加", Command + "Add", "add", " "));
                }
                if (AdminHelper.CheckMenus(identity.UserModel, Command + "Delete").success)
                {
                    op.AddGridButton(new GridButton("ApiManager", GridButtonType.Multiple, "Delete", "删除", Command + "Delete", "delete", " "));
                }
            }

            // The type filter offers the same options as the form, and the Hash filter is a text
            // box whose numeric argument is 100, matching the form's 1-100 character limit.
            op.AddGridSearch(new GridSearch(DoNetControl.ChosenSelect, false, "BanType", "类型", "", 0, GetOssBanTypeList(), ""))
               .AddGridSearch(new GridSearch(DoNetControl.TextBox, true, "Hash", "信息", "", 100, "", ""))
                ;

            return op;
        }

        /// <summary>
        /// 获取类型字典
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetOssBanTypeList()
        {
            // Both key and value of each entry are the item's Value, so the select submits the
            // same text it displays; two enum items sharing a Value would make ToDictionary throw.
            return EnumExtensions.GetValueNameList(OssBanType.Hash值).ToDictionary(x => x.Value, x => x.Value);
        }

        /// <summary>
        /// 获取验证器
        /// </summary>
        /// <param name="groupName">分组名</param>
        /// <returns></returns>
        public static UIContextBase.FormValidator GetFormValidator(string groupName)
        {
            // The same validator serves the form and the server-side checks in Insert and Update,
            // and in Update it also decides which fields are copied onto the stored record.
            UIContextBase.FormValidator op = UIContextBase.SimpleFormValidator("基本信息", Command + "GetFormValidator")
                .SetGroup(groupName)
                .AddFormValidatorItem(op0 =>
                    op0.Creat<OssBanStorageInfo>("类型", m => m.BanType, DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(GetOssBanTypeList()).SetOnShow("请选择类型", "请选择类型", "请选择类型").SetInputValidator(new InputValidator(FormValidType.Size, "1", long.MaxValue.ToString(), "请选择类型", true))
                )
                .AddFormValidatorItem(op0 =>
                    op0.Creat<OssBanStorageInfo>("信息", m => m.Hash, DoNetControl.TextBox).SetDefaultValue("").SetOnShow("请输入信息", "请输入信息", "信息不能留空").SetInputValidator(new InputValidator(FormValidType.Size, "1", "100", "信息请输入1-100字符", true))
                )
                .AddFormValidatorItem(op0 =>
                    op0.Creat<OssBanStorageInfo>("操作", m => m.IsAutoDelete, DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(GetIsAutoDeleteList()).SetOnShow("请选择发现对应文件后的操作", "请选择发现对应文件后的操作", "请选择发现对应文件后的操作").SetInputValidator(new InputValidator(FormValidType.Size, "1", "100", "请选择发现对应文件后的操作", true))
                )
                ;

            return op;
        }

        /// <summary>
        /// 获取操作字典
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetIsAutoDeleteList()
        {
            // Keys come from bool.ToString, so they are "False" and "True", which lets the select
            // bind directly to the boolean IsAutoDelete.
            return new Dictionary<string, string>() { { false.ToString(), "仅警告"}, { true.ToString(), "自动删除"} };
        }

        /// <summary>
        /// 清空缓存
        /// </summary>
        public static void RemoveCache()
        {
            // Clears every cached entry whose key starts with "OssBanStorageInfo_", which covers
            // all per-type dictionaries built by GetDictionary.
            CacheHelper.RemoveStart(Command + "_");
        }

        /// 新增
        public static ResultModel Insert(OssBanStorageInfo model)
        {
            ResultModel result = new ResultModel(Command);

            if (model == null)
            {
                result.Set(false, (int)ErrorType.HandleError, "获取信息失败！");
                return result;
            }

            // The validator's result replaces the one created above, so on failure its own codes
            // and messages are returned unchanged.
            result = GetFormValidator("1").Check(model, false);
            if (!result.success)
            {
                return result;
            }

            // Sets the reused result back to this command before the remaining checks write into
            // it.
            result.Set(Command);

            // Rejects a second record with the same type and hash; GetDictionary keys by Hash
            // within a type and would throw on duplicates.
            if (GetModelbyCode(model.BanType, model.Hash) != null)
            {
                result.Set(false, 10004, "该信息已存在！");
                return result;
            }

            model.AddTime = TimeHelper.Now;
            model.AddIP = IPUrlHelper.GetIP();
            // A new record starts with its last-update stamp equal to its creation stamp.
            model.LastTime = model.AddTime;
            model.LastIP = model.AddIP;

            // The DAL returns the new ID, and a value of zero or less is treated as a failed
            // insert.
            model.ID = DAL.OssBanStorageInfoServices.Insert(model);
            if (model.ID <= 0)
            {
                result.Set(false, 10003, "操作失败！");
                return result;
            }
            // The cache is cleared only after a successful write, so a failure leaves cached lists
            // untouched.
            RemoveCache();

            result.Set(true, 10002, "操作成功！", model);
            return result;
        }
        /// 修改
        public static ResultModel Update(OssBanStorageInfo model)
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
                return result;
            }

            result.Set(Command);

            // A match on the same type and hash is allowed only when it is this same record. For
            // example, editing ID 5 without changing its hash finds ID 5 itself and passes, but
            // finding ID 3 fails with 2001.
            OssBanStorageInfo modelOld = GetModelbyCode(model.BanType, model.Hash);
            if (modelOld != null && modelOld.ID != model.ID)
            {
                result.Set(false, 2001, "该信息已存在！");
                return result;
            }

            // The stored record is reloaded and updated instead of the submitted model, so fields
            // outside the form and the Add stamps keep their stored values.
            modelOld = GetModelbyId(model.ID);
            if (modelOld == null)
            {
                result.Set(false, 2004, "未找到该信息！");
                return result;
            }

            // Copies onto modelOld the values of the fields listed in the validator items.
            UI.SetChangeValue(modelOld, model, GetFormValidator("1").GetFormValidatorItemArray(), null, true);
            modelOld.LastTime = TimeHelper.Now;
            modelOld.LastIP = IPUrlHelper.GetIP();

            if (!DAL.OssBanStorageInfoServices.Update(modelOld))
            {
                result.Set(false, 2003, "操作失败！");
                return result;
            }
            RemoveCache();

            result.Set(true, 2002, "操作成功！", modelOld);
            return result;
        }

        /// 根据id删除
        public static ResultModel DeletebyId(long id)
        {
            ResultModel result = new ResultModel(Command);
            // No existence check is made first; whatever the DAL reports decides between codes
            // 3003 and 3002.
            if (!DAL.OssBanStorageInfoServices.DeletebyId(id))
            {
                result.Set(false, 3003, "操作失败！");
                return result;
            }
            RemoveCache();

            result.Set(true, 3002, "操作成功！");
            return result;
        }
        /// 根据id集合删除
        public static ResultModel DeleteList(IList<long> idlist)
        {
            ResultModel result = new ResultModel(Command);

            // A null or empty list returns code 3000 without calling the DAL.
            if (idlist == null || idlist.Count == 0)
            {
                result.Set(false, 3000, "请选择要删除的信息！");
                return result;
            }

            if (!DAL.OssBanStorageInfoServices.DeleteList(idlist))
            {
                result.Set(false, 3003, "操作失败！");
                return result;
            }
            RemoveCache();

            // Success here reports code 0, while DeletebyId reports 3002.
            result.Set(true, 0, "操作成功！");
            return result;
        }

        /// 根据ID获取实体
        public static OssBanStorageInfo GetModelbyId(long ID)
        {
            return DAL.OssBanStorageInfoServices.GetModelbyId(ID);
        }
        /// 根据检查码获取实体
        public static OssBanStorageInfo GetModelbyCode(Lanravia.Enum.OssBanType banType, string hash)
        {
            // Asks for at most one row matching both type and hash, ordered by ID ascending, so if
            // several match, the lowest ID is returned.
            IList<OssBanStorageInfo> list = GetAllList(1, where =>
                where.BanType == banType
                && where.Hash == hash
            , where => where.ID, false);

            if (list != null && list.Count > 0)
            {
                return list[0];
            }

            return null;
        }

        /// 获取所有列表
        public static IList<OssBanStorageInfo> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<Func<OssBanStorageInfo, object>> linqOrder = null, bool isDesc = false, Expression<Func<OssBanStorageInfo, bool>> linqWhere = null)
        {
            // Paged query; doCount receives the total matching count from the DAL.
            return DAL.OssBanStorageInfoServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }

        /// 获取所有列表
        public static IList<OssBanStorageInfo> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<OssBanStorageInfo, object>>, bool> linqOrder, Expression<Func<OssBanStorageInfo, bool>> linqWhere = null)
        {
            // Paged query with several sort keys, each mapped to its isDesc flag.
            return DAL.OssBanStorageInfoServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }

        /// 获取所有列表
        public static IList<OssBanStorageInfo> GetAllList(int count = 0, Expression<Func<OssBanStorageInfo, bool>> linqWhere = null, Expression<Func<OssBanStorageInfo, object>> linqOrder = null, bool isDesc = false)
        {
            // Unpaged query whose count argument limits how many rows are taken; GetDictionary
            // passes 0.
            return DAL.OssBanStorageInfoServices.GetAllList(count, linqWhere, linqOrder, isDesc);
        }
        /// 获取所有列表
        public static IList<OssBanStorageInfo> GetAllList(int count, Expression<Func<OssBanStorageInfo, bool>> linqWhere, Dictionary<Expression<Func<OssBanStorageInfo, object>>, bool> linqOrder)
        {
            // Unpaged variant that takes a dictionary of sort keys and their descending flags.
            return DAL.OssBanStorageInfoServices.GetAllList(count, linqWhere, linqOrder);
        }

        /// 获取总数
        public static long GetCount(Expression<Func<OssBanStorageInfo, bool>> linqWhere = null)
        {
            // Counts the rows matching linqWhere through the DAL.
            return DAL.OssBanStorageInfoServices.GetCount(linqWhere);
        }

        /// <summary>
        /// 获取检查信息
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, bool> GetDictionary(Lanravia.Enum.OssBanType banType)
        {
            // Cached per ban type under "OssBanStorageInfo_" plus the type name, e.g.
            // "OssBanStorageInfo_Hash值", and removed by RemoveCache after any write. The value
            // maps each Hash to its IsAutoDelete flag, and a null list from the DAL is cached as
            // an empty dictionary.
            Dictionary<string, bool> dictionary = CacheHelper.GetOrSet(Command + "_" + banType.ToString(), () =>
                GetAllList(0, where => where.BanType == banType, where => where.ID, false)?.ToDictionary(x => x.Hash, x => x.IsAutoDelete) ?? new Dictionary<string, bool>());
            return dictionary;
        }
    }
}
