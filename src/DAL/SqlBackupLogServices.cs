/*
 * Maps the SqlBackupLog entity to its table and provides static helpers to insert, update, delete
 * and look up its rows by ID. ModelCreating sets the table name, key, required flags, lengths and
 * defaults. Writes go through WriteContext and the lookup through GetAllList, both inherited from
 * MySystemDataServiceBase, and GetDataColumn names the eleven columns the mapping configures.
 */
using Lanravia.Models;
using Lanravia.MySystemData;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace Lanravia.DAL
{
    /// <summary>
    /// 数据-SQL备份日志
    /// </summary>
    public class SqlBackupLogServices : MySystemDataServiceBase<SqlBackupLog>
    {
        /// <summary>
        /// Lowercases the type name, which gives "sqlbackuplog" as the table name.
        /// </summary>
        public static string TableName()
        {
            Type type = typeof(SqlBackupLog);
            return type.Name.ToLower();
        }

        /// <summary>
        /// All columns are required; text limits are 50 for Title and AddIp and 500 for FilePath,
        /// and Message has no length set.
        /// </summary>
        public override void ModelCreating(DbModelBuilder builder)
        {
            builder.Entity<SqlBackupLog>().ToTable(TableName());
            // Because ID is the key, the delete-by-ID and lookup helpers below touch at most one
            // row.
            builder.Entity<SqlBackupLog>().HasKey(m => m.ID);

            builder.Entity<SqlBackupLog>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();
            // SqlBackupType and Status are both stored through HasEnumColumnType, with 自动备份 and
            // 正在执行 as their respective defaults.
            builder.Entity<SqlBackupLog>().Property(m => m.SqlBackupType).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(Enum.SqlBackupType.自动备份);
            builder.Entity<SqlBackupLog>().Property(m => m.Title).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<SqlBackupLog>().Property(m => m.FilePath).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(500).HasDefaultValue(ColumnType_LimitText);
            // MaxSqlLength, Size and Time all take 0 as their default value.
            builder.Entity<SqlBackupLog>().Property(m => m.MaxSqlLength).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<SqlBackupLog>().Property(m => m.Size).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<SqlBackupLog>().Property(m => m.Time).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<SqlBackupLog>().Property(m => m.Status).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(Enum.SqlBackupStatus.正在执行);
            builder.Entity<SqlBackupLog>().Property(m => m.Message).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);

            builder.Entity<SqlBackupLog>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<SqlBackupLog>().Property(m => m.AddIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
        }

        /// <summary>
        /// The list is written out by hand, so a column added in ModelCreating does not appear here
        /// unless it is added to this list too; ID is the only entry flagged true.
        /// </summary>
        public static Dictionary<string, bool> GetDataColumn()
        {
            return new Dictionary<string, bool>() {
                { "ID"   ,true  }
                , { "SqlBackupType" , false }
                , { "Title" , false }
                , { "FilePath" , false }
                , { "MaxSqlLength" , false }
                , { "Size" , false }
                , { "Time" , false }
                , { "Status" , false }
                , { "Message" , false }
                , { "AddTime" , false }
                , { "AddIp" , false }
            };
        }

        /// <summary>
        /// -1 is the failure value; on success, the returned ID is read back from the model after
        /// InsertEntity.
        /// </summary>
        public static Int64 Insert(SqlBackupLog model)
        {
            bool rst = WriteContext.InsertEntity(model);
            if (rst == true)
                return model.ID;
            return -1;
        }

        public static bool Update(SqlBackupLog model)
        {
            return WriteContext.UpdateEntity(model);
        }

        public static bool DeletebyId(Int64 id)
        {
            return WriteContext.DeleteEntity<SqlBackupLog>(model => model.ID == id);
        }

        /// <summary>
        /// Deletes every row whose ID is in the list; an empty list removes nothing.
        /// </summary>
        public static bool DeleteList(IList<Int64> idlist)
        {
            return WriteContext.DeleteEntity<SqlBackupLog>(model => idlist.Contains(model.ID));
        }

        /// <summary>
        /// Returns null when GetAllList gives null or no rows for the ID filter; otherwise returns
        /// the first row.
        /// </summary>
        public static SqlBackupLog GetModelbyId(Int64 Id)
        {
            IList<SqlBackupLog> modellist = GetAllList(1, model => model.ID == Id, model => model.ID, false);
            if (modellist != null && modellist.Count > 0)
            {
                return modellist[0];
            }
            else
                return null;
        }
    }
}
