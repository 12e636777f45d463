/*
 * Maps the PermissionsOrganization entity to its table and gives static helpers to insert, update,
 * delete and look it up by ID. ModelCreating overrides the base-class hook and configures the key,
 * the required columns, the 50-character limits and the defaults. ParentId, LeftId, RightId,
 * Leveled, PId and Count default to 0, and the View, Edit and Delete scopes default to 全部数据.
 * Writes go through the shared MySystemDataServiceBase.WriteContext and reads through the
 * inherited GetAllList. Each write helper passes on the context's success flag, except the single
 * Insert, which turns that flag into an ID or -1.
 */
using Lanravia.Models;
using Lanravia.MySystemData;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Configuration;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace Lanravia.DAL
{
    /// <summary>
    /// 权限组织架构
    /// </summary>
    public class PermissionsOrganizationServices : MySystemDataServiceBase<PermissionsOrganization>
    {
        /// <summary>
        /// 获取SQL表名称
        /// </summary>
        /// <returns></returns>
        public static string TableName()
        {
            // Lower-cases the entity's class name, so PermissionsOrganization becomes
            // "permissionsorganization". Renaming the model class therefore renames the table that
            // ModelCreating maps to.
            return typeof(PermissionsOrganization).Name.ToLower();
        }

        /// <summary>
        /// 模型创建
        /// </summary>
        /// <param name="builder"></param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            //设置表名
            builder.Entity<PermissionsOrganization>().ToTable(TableName());
            //设置主键
            builder.Entity<PermissionsOrganization>().HasKey(m => m.ID);
            // ID 设置
            builder.Entity<PermissionsOrganization>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();
            // 父级 设置
            builder.Entity<PermissionsOrganization>().Property(m => m.ParentId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            // 左值 设置
            builder.Entity<PermissionsOrganization>().Property(m => m.LeftId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            // 右值 设置
            builder.Entity<PermissionsOrganization>().Property(m => m.RightId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            // 名称 设置
            builder.Entity<PermissionsOrganization>().Property(m => m.Title).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            // 查看权限 设置
            builder.Entity<PermissionsOrganization>().Property(m => m.View).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(Lanravia.Enum.OrganizationScope.全部数据);
            // 修改权限 设置
            builder.Entity<PermissionsOrganization>().Property(m => m.Edit).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(Lanravia.Enum.OrganizationScope.全部数据);
            // 删除权限 设置
            builder.Entity<PermissionsOrganization>().Property(m => m.Delete).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(Lanravia.Enum.OrganizationScope.全部数据);
            // 级别 设置
            builder.Entity<PermissionsOrganization>().Property(m => m.Leveled).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            // 父级Id 设置
            builder.Entity<PermissionsOrganization>().Property(m => m.PId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            // 统计下级 设置
            builder.Entity<PermissionsOrganization>().Property(m => m.Count).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            // 添加时间 设置
            builder.Entity<PermissionsOrganization>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            // 添加IP 设置
            builder.Entity<PermissionsOrganization>().Property(m => m.AddIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            // 登录时间 设置
            builder.Entity<PermissionsOrganization>().Property(m => m.LastTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            // 登录IP 设置
            builder.Entity<PermissionsOrganization>().Property(m => m.LastIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
        }

        #region 查询列表

        /// <summary>
        /// 获取数据表列，以设置后台默认排序，由给程序员更改
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, bool> GetDataColumn()
        {
            // The keys match the property names configured in ModelCreating, and ID is the only
            // entry set to true. A column added to the model needs a key here to be listed.
            return new Dictionary<string, bool>() { { "ID", true }, { "ParentId", false }, { "LeftId", false }, { "RightId", false }, { "Title", false }, { "View", false }, { "Edit", false }, { "Delete", false }, { "Leveled", false }, { "PId", false }, { "Count", false }, { "AddTime", false }, { "AddIp", false }, { "LastTime", false }, { "LastIp", false } };
        }
        #endregion
        #region 添加
        /// <summary>
        /// 添加，成功返回ID，失败返回-1
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static long Insert(PermissionsOrganization model)
        {
            // Writes through the shared static write context rather than an instance context,
            // which is why every helper in this class can be static.
            bool bl = MySystemDataServiceBase.WriteContext.InsertEntity(model);
            // On success the caller gets the ID value the model holds after InsertEntity returns
            // true; on false it gets -1.
            return bl ? model.ID : -1;
        }

        /// <summary>
        /// 批量添加
        /// </summary>
        /// <param name="list"></param>
        public static bool Insert(IList<PermissionsOrganization> list)
        {
            // The whole list is handed over in one call, so the caller gets a single flag for the
            // batch, not one per item.
            bool bl = MySystemDataServiceBase.WriteContext.InsertListEntity(list);
            return bl;
        }

        #endregion

        #region 修改
        /// <summary>
        /// 修改，成功返回true，失败返回false
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool Update(PermissionsOrganization model)
        {
            // Sends the whole model to the write context, so the caller should load it first (for
            // example through GetModelbyId) to avoid overwriting columns with unset values.
            bool bl = MySystemDataServiceBase.WriteContext.UpdateEntity(model);
            return bl;
        }

        /// <summary>
        /// 批量修改
        /// </summary>
        /// <param name="list"></param>
        public static bool Update(IList<PermissionsOrganization> list)
        {
            // As with batch insert, one flag covers every item in the list.
            bool bl = MySystemDataServiceBase.WriteContext.UpdateListEntity(list);
            return bl;
        }
        #endregion

        #region 删除
        /// <summary>
        /// 根据ID删除已存在的实体
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool DeletebyId(long id)
        {
            // Deletes by predicate on the primary key, so at most one entity can match.
            bool bl = MySystemDataServiceBase.WriteContext.DeleteEntity<PermissionsOrganization>(model => model.ID == id);
            return bl;
        }

        /// <summary>
        /// 根据IDlist批量删除已存在的实体
        /// </summary>
        /// <param name="idlist"></param>
        /// <returns></returns>
        public static bool DeleteList(IList<long> idlist)
        {
            // The list is captured into the predicate. An empty idlist makes the predicate false
            // for every entity, so nothing matches.
            bool bl = MySystemDataServiceBase.WriteContext.DeleteEntity<PermissionsOrganization>(model => idlist.Contains(model.ID));
            return bl;
        }
        #endregion


        #region 查询实体
        /// <summary>
        /// 根据ID查询已存在的实体
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public static PermissionsOrganization GetModelbyId(long Id)
        {
            // Filters on the primary key set in ModelCreating, so at most one row can qualify. The
            // row limit, the ID ordering and the false flag are passed unchanged to the inherited
            // GetAllList.
            IList<PermissionsOrganization> list = GetAllList(1, model => model.ID == Id, model => model.ID, false);
            // A null result and an empty result both fall through to return null, so callers need
            // only one null check.
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }





        #endregion



    }
}
