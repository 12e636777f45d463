/*
 * Maps the PermissionsLog entity to a database table and offers static helpers to insert, update,
 * delete and look up its rows. ModelCreating names the table, makes ID the key, sets each column's
 * unicode flag, required flag, maximum length and default, and indexes AdminId. Writes go through
 * the shared WriteContext on MySystemDataServiceBase, and the lookup reuses the inherited
 * GetAllList.
 */
using Lanravia.MySystemData;
using Lanravia.Models;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Configuration;
using System.Linq;
using System.Linq.Expressions;

namespace Lanravia.DAL
{
    /// <summary>
    /// 权限日志，统一对该表进行CURD操作
    /// </summary>
    public class PermissionsLogServices : MySystemDataServiceBase<PermissionsLog>
    { 	
        public static string TableName()
        {
            // The table name is the lowercased type name, so "PermissionsLog" becomes
            // "permissionslog"; ModelCreating uses this value, so renaming the class renames the
            // mapped table.
            return typeof(PermissionsLog).Name.ToLower();
        }
 
        public override void ModelCreating(DbModelBuilder builder)
        {
            builder.Entity<PermissionsLog>().ToTable(TableName());
            // ID is the only key, and Insert and GetModelbyId both work through it.
            builder.Entity<PermissionsLog>().HasKey(m => m.ID);
            //ID
            builder.Entity<PermissionsLog>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();
            //PermissionsLogType
            builder.Entity<PermissionsLog>().Property(m => m.PermissionsLogType).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            //AdminId
            builder.Entity<PermissionsLog>().Property(m => m.AdminId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            //AdminName
            builder.Entity<PermissionsLog>().Property(m => m.AdminName).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            //Name
            builder.Entity<PermissionsLog>().Property(m => m.Name).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            //Description
            builder.Entity<PermissionsLog>().Property(m => m.Description).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            //Data
            builder.Entity<PermissionsLog>().Property(m => m.Data).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            //AddTime
            builder.Entity<PermissionsLog>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            //AddIp
            builder.Entity<PermissionsLog>().Property(m => m.AddIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            // The index on AdminId serves lookups by the acting administrator.
            builder.Entity<PermissionsLog>().HasIndex(m => m.AdminId);
        }

        public static Dictionary<string, bool> GetDataColumn()
        {
            // ID is the only column flagged true, matching the key set in ModelCreating; each
            // other column is listed with false.
            return new Dictionary<string, bool>
            {
                { "ID", true},
                { "PermissionsLogType", false},
                { "AdminId", false},
                { "AdminName", false},
                { "Name", false},
                { "Description", false},
                { "Data", false},
                { "AddTime", false},
                { "AddIp", false},
            };
        }

        public static long Insert(PermissionsLog model)
        {
            // On success this returns model.ID as it stands after InsertEntity; on failure it
            // returns -1, a value callers can test for.
            return MySystemDataServiceBase.WriteContext.InsertEntity(model) ? model.ID : -1L;
        }

        public static bool Update(PermissionsLog model)
        {
            return MySystemDataServiceBase.WriteContext.UpdateEntity(model);
        }

        /// <summary>
        /// 根据主键删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool DeletebyId(long id)
        {
            return MySystemDataServiceBase.WriteContext.DeleteEntity<PermissionsLog>(model => model.ID == id);
        }
 
        /// <summary>
        /// 根据Id列表删除
        /// </summary>
        /// <param name="idlist"></param>
        /// <returns></returns>
        public static bool DeleteList(IList<long> idlist)
        {
            // The id list is captured in the predicate, so a row matches only when its ID is in
            // the list; an empty list matches no rows.
            return MySystemDataServiceBase.WriteContext.DeleteEntity<PermissionsLog>(model => idlist.Contains(model.ID));
        }

        /// <summary>
        /// 根据主键返回Model
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public static PermissionsLog GetModelbyId(long Id)
        {
            // The filter is on the key, so at most one row can match and the first element is the
            // wanted record.
            var list = GetAllList(1, model => model.ID == Id, model => model.ID, false);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            // Null covers both a null list and an empty one, meaning no row has that ID.
            return null;
        }
    }
}
