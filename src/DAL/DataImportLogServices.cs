/*
 * Maps the DataImportLog entity to its database table and provides static helpers to insert,
 * update, delete and look up its rows. ModelCreating overrides a MySystemDataServiceBase hook: it
 * names the table through TableName and sets the key, required flags, lengths and defaults of
 * every column. Writes go through the inherited WriteContext, reads through the inherited
 * GetAllList, and GetDataColumn lists the twelve column names that ModelCreating configures.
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
    /// 数据-数据导入日志
    /// </summary>
    public class DataImportLogServices : MySystemDataServiceBase<DataImportLog>
    {
        /// <summary>
        /// Builds the table name by lowercasing the entity type name, so DataImportLog becomes
        /// "dataimportlog"; renaming the class therefore renames the table.
        /// </summary>
        public static string TableName()
        {
            Type type = typeof(DataImportLog);
            return type.Name.ToLower();
        }

        /// <summary>
        /// Every column is configured as required, and text columns get fixed maximum lengths: 200
        /// for TableModel, 50 for Title and AddIp, 500 for FilePath, while Message has no length
        /// set here.
        /// </summary>
        public override void ModelCreating(DbModelBuilder builder)
        {
            builder.Entity<DataImportLog>().ToTable(TableName());
            // ID is the key, so DeletebyId and GetModelbyId each match at most one row.
            builder.Entity<DataImportLog>().HasKey(m => m.ID);

            builder.Entity<DataImportLog>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();
            builder.Entity<DataImportLog>().Property(m => m.TableModel).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<DataImportLog>().Property(m => m.Title).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<DataImportLog>().Property(m => m.FilePath).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(500).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<DataImportLog>().Property(m => m.IsOnlyAdd).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);
            builder.Entity<DataImportLog>().Property(m => m.IsKeepIdentity).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);
            builder.Entity<DataImportLog>().Property(m => m.Count).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<DataImportLog>().Property(m => m.Time).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            // Status is stored through HasEnumColumnType and gets the 正在执行 member as its default.
            builder.Entity<DataImportLog>().Property(m => m.Status).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(Enum.DataImportStatus.正在执行);
            builder.Entity<DataImportLog>().Property(m => m.Message).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);

            builder.Entity<DataImportLog>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<DataImportLog>().Property(m => m.AddIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
        }

        /// <summary>
        /// Builds a new dictionary on each call, with one entry per configured column in mapping
        /// order; ID is the only entry flagged true.
        /// </summary>
        public static Dictionary<string, bool> GetDataColumn()
        {
            return new Dictionary<string, bool>() {
                { "ID"   ,true  }
                , { "TableModel" , false }
                , { "Title" , false }
                , { "FilePath" , false }
                , { "IsOnlyAdd" , false }
                , { "IsKeepIdentity" , false }
                , { "Count" , false }
                , { "Time" , false }
                , { "Status" , false }
                , { "Message" , false }
                , { "AddTime" , false }
                , { "AddIp" , false }
            };
        }

        /// <summary>
        /// Returns the model's ID when InsertEntity reports true and -1 otherwise, so callers
        /// should check for -1 before using the result as a key.
        /// </summary>
        public static Int64 Insert(DataImportLog model)
        {
            bool rst = WriteContext.InsertEntity(model);
            if (rst == true)
                return model.ID;
            return -1;
        }

        public static bool Update(DataImportLog model)
        {
            return WriteContext.UpdateEntity(model);
        }

        public static bool DeletebyId(Int64 id)
        {
            return WriteContext.DeleteEntity<DataImportLog>(model => model.ID == id);
        }

        /// <summary>
        /// With an empty list, Contains matches no rows, so nothing is deleted.
        /// </summary>
        public static bool DeleteList(IList<Int64> idlist)
        {
            return WriteContext.DeleteEntity<DataImportLog>(model => idlist.Contains(model.ID));
        }

        /// <summary>
        /// Returns the first element of the list GetAllList yields for the ID filter, or null when
        /// that list is null or empty, so callers need a null check.
        /// </summary>
        public static DataImportLog GetModelbyId(Int64 Id)
        {
            IList<DataImportLog> modellist = GetAllList(1, model => model.ID == Id, model => model.ID, false);
            if (modellist != null && modellist.Count > 0)
            {
                return modellist[0];
            }
            else
                return null;
        }
    }
}
