/*
 * Maps the UploadFileLog entity to a table named after its lowercased class name and offers static
 * helpers for inserting, updating, deleting and fetching log rows by ID. ModelCreating configures
 * the key, the column lengths and defaults, and a non-unique index on AdminId. GetDataColumn
 * returns the column names as string literals, which must stay in step with the model's
 * properties. Writes go through the inherited WriteContext, and reads go through the inherited
 * GetAllList.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;

using System.Linq;

using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;
using Lanravia.MySystemData;
using MySql.Data.MySqlClient;

using Lanravia.Models;



namespace Lanravia.DAL
{
    /// <summary>
    ///  UploadFileLogServices
    /// </summary>
    public class UploadFileLogServices : MySystemDataServiceBase<UploadFileLog>
    {
 

        #region 表名以及配置$

        /// <summary>
        /// 表名.
        /// </summary>
        public static string TableName()
        {
            // Lowercases the class name, so UploadFileLog becomes the table name uploadfilelog,
            // which ModelCreating passes to ToTable.
            return typeof(Models.UploadFileLog).Name.ToLower();
        }
        /// <summary>
        /// 创建索引.
        /// </summary>
        /// <param name="builder"></param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            // Binds the entity to its table and makes ID the primary key, which the ID lookups and
            // deletes below filter on.
            builder.Entity<Models.UploadFileLog>().ToTable(TableName());
            builder.Entity<Models.UploadFileLog>().HasKey(m => m.ID);

            builder.Entity<Models.UploadFileLog>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();
            builder.Entity<Models.UploadFileLog>().Property(m => m.UploadMode).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            // AdminId is required and falls back to 0 when no value is supplied.
            builder.Entity<Models.UploadFileLog>().Property(m => m.AdminId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<Models.UploadFileLog>().Property(m => m.AdminName).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<Models.UploadFileLog>().Property(m => m.Name).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            // UploadType is stored through the enum column helper, with 0 as its fallback value.
            builder.Entity<Models.UploadFileLog>().Property(m => m.UploadType).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(0);
            builder.Entity<Models.UploadFileLog>().Property(m => m.OldFileName).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<Models.UploadFileLog>().Property(m => m.FilePath).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(500).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<Models.UploadFileLog>().Property(m => m.FileExt).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            // Size is required and defaults to 0.
            builder.Entity<Models.UploadFileLog>().Property(m => m.Size).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<Models.UploadFileLog>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<Models.UploadFileLog>().Property(m => m.AddIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            // The index on AdminId is not unique, so one admin can own many log rows while lookups
            // by admin still use the index.
            builder.Entity<Models.UploadFileLog>().HasIndex(m => m.AdminId);
        }

        /// <summary>
        /// 获取表的字段.
        /// </summary>
        public static Dictionary<string, bool> GetDataColumn()
        {
            // The keys are hand-written strings, so renaming a model property also needs a change
            // here; ID is the only entry flagged true, matching the key set in ModelCreating.
            return new Dictionary<string, bool>()
            {
                {"ID",true} ,
                {"UploadMode",false} ,
                {"AdminId",false} ,
                {"AdminName",false} ,
                {"Name",false} ,
                {"UploadType",false} ,
                {"OldFileName",false} ,
                {"FilePath",false} ,
                {"FileExt",false} ,
                {"Size",false} ,
                {"AddTime",false} ,
                {"AddIp",false} 
            };
        }

        /// <summary>
        /// 插入数据.
        /// </summary>
        public static long Insert(Models.UploadFileLog model)
        {
            // Returns the model's ID only when InsertEntity reports success, and returns -1 to
            // tell callers the insert failed.
            if (WriteContext.InsertEntity(model))
            {
                return model.ID;
            }
            return -1;
        }
        /// <summary>
        /// 更新数据.
        /// </summary>
        public static bool Update(Models.UploadFileLog model)
        {
            return WriteContext.UpdateEntity(model);
        }

        /// <summary>
        /// 删除数据.
        /// </summary>
        public static bool DeletebyId(long id)
        {
            // Deletes through a predicate on ID, so an ID with no matching row affects nothing.
            return WriteContext.DeleteEntity<Models.UploadFileLog>(model => model.ID == id);
        }

        public static bool DeleteList(IList<long> idlist)
        {
            // Matches only rows whose ID appears in idlist, so an empty list matches no rows.
            return WriteContext.DeleteEntity<Models.UploadFileLog>(model => idlist.Contains(model.ID));
        }

        #endregion


  
        #region 公布方法$

        /// <summary>
        /// 根据ID获取UploadFileLog模型
        /// </summary>
        public static Models.UploadFileLog GetModelbyId(long Id)
        {
            // Asks GetAllList for rows with this ID, passing a count of 1 and ordering by ID, then
            // returns the first row, or null when the result is null or empty.
            var list = GetAllList(1, m => m.ID == Id, model => model.ID);
            return list != null && list.Count > 0 ? list[0] : null;
        }

        #endregion
    }
}
