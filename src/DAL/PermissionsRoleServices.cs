/*
 * Maps the PermissionsRole entity to its table and gives static helpers to insert, update, delete
 * and look up roles by ID. ModelCreating configures the key, the column defaults and a unique
 * index on Name. Status defaults to false and QuanXian and Comment take the long-text column type.
 * Writes go through the shared MySystemDataServiceBase.WriteContext and reads through the
 * inherited GetAllList. Each write helper passes on the context's success flag, except Insert,
 * which turns that flag into an ID or -1.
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
    /// 权限角色
    /// </summary>
    public class PermissionsRoleServices : MySystemDataServiceBase<PermissionsRole>
    {
        /// <summary>
        /// 获取SQL表名称
        /// </summary>
        /// <returns></returns>
        public static string TableName()
        {
            // Lower-cases the class name, giving "permissionsrole". The table name follows any
            // rename of the model class.
            return typeof(PermissionsRole).Name.ToLower();
        }

        /// <summary>
        /// 模型创建
        /// </summary>
        /// <param name="builder"></param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            //设置表名
            builder.Entity<PermissionsRole>().ToTable(TableName());
            //设置主键
            builder.Entity<PermissionsRole>().HasKey(m => m.ID);
            // ID 设置
            builder.Entity<PermissionsRole>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();
            // 角色名称 设置
            builder.Entity<PermissionsRole>().Property(m => m.Name).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            // Builds a unique index on Name, so a schema created from this configuration rejects a
            // second role with the same name. An Insert or Update that repeats an existing name
            // fails at the database.
            builder.Entity<PermissionsRole>().HasIndex(m => m.Name).IsUnique();
            // 启用 设置
            builder.Entity<PermissionsRole>().Property(m => m.Status).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);
            // 后台权限 设置
            builder.Entity<PermissionsRole>().Property(m => m.QuanXian).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            // 备注 设置
            builder.Entity<PermissionsRole>().Property(m => m.Comment).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            // 添加时间 设置
            builder.Entity<PermissionsRole>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            // 添加IP 设置
            builder.Entity<PermissionsRole>().Property(m => m.AddIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            // 登录时间 设置
            builder.Entity<PermissionsRole>().Property(m => m.LastTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            // 登录IP 设置
            builder.Entity<PermissionsRole>().Property(m => m.LastIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
        }

        #region 查询列表

        /// <summary>
        /// 获取数据表列，以设置后台默认排序，由给程序员更改
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, bool> GetDataColumn()
        {
            // The keys mirror the properties configured in ModelCreating, with ID the only one set
            // to true. They must be kept in step by hand when the model changes.
            return new Dictionary<string, bool>() { { "ID", true }, { "Name", false }, { "Status", false }, { "QuanXian", false }, { "Comment", false }, { "AddTime", false }, { "AddIp", false }, { "LastTime", false }, { "LastIp", false } };
        }
        #endregion
        #region 添加
        /// <summary>
        /// 添加，成功返回ID，失败返回-1
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static long Insert(PermissionsRole model)
        {
            // Uses the shared static write context, as every write helper in this class does.
            bool bl = MySystemDataServiceBase.WriteContext.InsertEntity(model);
            // Returns the model's ID value after a successful insert and -1 when InsertEntity
            // reports false.
            return bl ? model.ID : -1;
        }

        #endregion

        #region 修改
        /// <summary>
        /// 修改，成功返回true，失败返回false
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool Update(PermissionsRole model)
        {
            // Updates the whole model. Changing Name to one another role already uses runs into
            // the unique index.
            bool bl = MySystemDataServiceBase.WriteContext.UpdateEntity(model);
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
            // Matches on the primary key, so at most one role is affected.
            bool bl = MySystemDataServiceBase.WriteContext.DeleteEntity<PermissionsRole>(model => model.ID == id);
            return bl;
        }

        /// <summary>
        /// 根据IDlist批量删除已存在的实体
        /// </summary>
        /// <param name="idlist"></param>
        /// <returns></returns>
        public static bool DeleteList(IList<long> idlist)
        {
            // An empty idlist makes the predicate false for every role, so nothing matches.
            bool bl = MySystemDataServiceBase.WriteContext.DeleteEntity<PermissionsRole>(model => idlist.Contains(model.ID));
            return bl;
        }
        #endregion


        #region 查询实体
        /// <summary>
        /// 根据ID查询已存在的实体
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public static PermissionsRole GetModelbyId(long Id)
        {
            // Filters on the primary key, so at most one row qualifies. The other arguments are
            // passed unchanged to the inherited GetAllList.
            IList<PermissionsRole> list = GetAllList(1, model => model.ID == Id, model => model.ID, false);
            // A null result and an empty result both end in returning null.
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }





        #endregion



    }
}
