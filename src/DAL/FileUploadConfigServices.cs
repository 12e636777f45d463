/*
 * Maps the FileUploadConfig entity to a table whose UploadMode column is unique, and offers static
 * calls to add, change, remove and fetch its rows by ID. ModelCreating configures the
 * DbModelBuilder, while the static methods use the inherited WriteContext and GetAllList.
 * GetDataColumn lists, by literal name, the same eleven properties that ModelCreating configures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Lanravia.MySystemData;
using System.Data.Entity;

namespace Lanravia.DAL
{
    /// <summary>
    /// Inherits WriteContext, GetAllList and the ColumnType_ constants from
    /// MySystemDataServiceBase, closed over FileUploadConfig.
    /// </summary>
    public class FileUploadConfigServices : MySystemDataServiceBase<FileUploadConfig>
    {
        /// <summary>
		/// 表名
		/// </summary>
        public static string TableName()
        {
            // The table name is the lower-cased type name, giving fileuploadconfig.
            return typeof(FileUploadConfig).Name.ToLower();
        }

        /// <summary>
        /// 表创建
        /// </summary>
        /// <param name="builder"></param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            // Each call reopens builder.Entity<FileUploadConfig>() and adds one rule: the table
            // name, then the primary key ID, then per-property Unicode, required, length and
            // default settings.
            builder.Entity<FileUploadConfig>().ToTable(TableName());
            builder.Entity<FileUploadConfig>().HasKey(m => m.ID);
            builder.Entity<FileUploadConfig>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();
            builder.Entity<FileUploadConfig>().Property(m => m.UploadMode).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            // A unique index, so the database rejects a second row whose UploadMode is already
            // stored; the index on ToEmail in EmailLogServices allows repeats.
            builder.Entity<FileUploadConfig>().HasIndex(m => m.UploadMode).IsUnique();
            // BucketName, RootUrl, AccessKey, SecretKey and PointZone are each capped at 100
            // characters, like UploadMode.
            builder.Entity<FileUploadConfig>().Property(m => m.BucketName).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<FileUploadConfig>().Property(m => m.RootUrl).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<FileUploadConfig>().Property(m => m.AccessKey).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<FileUploadConfig>().Property(m => m.SecretKey).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<FileUploadConfig>().Property(m => m.PointZone).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            // Two time-and-IP pairs follow, AddTime/AddIp and LastTime/LastIp. The dates take the
            // base class DateTime default, and the IP text is capped at 50 characters.
            builder.Entity<FileUploadConfig>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<FileUploadConfig>().Property(m => m.AddIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<FileUploadConfig>().Property(m => m.LastTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<FileUploadConfig>().Property(m => m.LastIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
        }

        /// <summary>
        /// 数据库字段名称
        /// </summary>
        public static Dictionary<string, bool> GetDataColumn()
        {
            // The keys are literal strings that must match the property names. A duplicate key
            // would make the initializer's Add throw, and only ID is set to true.
            return new Dictionary<string, bool>()
            {
                   { "ID", true },
                   {"UploadMode",false},
                   {"BucketName",false},
                   {"RootUrl",false},
                   {"AccessKey",false},
                   {"SecretKey",false},
                   {"PointZone",false},
                   { "AddTime",false },
                   {"AddIp",false},
                   { "LastTime",false },
                   {"LastIp",false}
            };
        }

        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static long Insert(FileUploadConfig model)
        {
            if (WriteContext.InsertEntity(model))
            {
                // The ID is read from the model once InsertEntity returns true. An insert rejected
                // for a repeated UploadMode reaches the caller only through whatever InsertEntity
                // reports.
                return model.ID;
            }
            // -1 signals that InsertEntity returned false.
            return -1;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool Update(FileUploadConfig model)
        {
            return WriteContext.UpdateEntity(model);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool DeletebyId(long id)
        {
            // Deletes the rows whose ID equals id, passing the predicate to
            // WriteContext.DeleteEntity.
            return WriteContext.DeleteEntity<FileUploadConfig>(model => model.ID == id);
        }

        /// <summary>
        /// 根据id批量删除
        /// </summary>
        /// <param name="idlist"></param>
        public static bool DeleteList(IList<long> idlist)
        {
            // idlist is captured by the expression, so an empty list makes the predicate false for
            // every row.
            return WriteContext.DeleteEntity<FileUploadConfig>(model => idlist.Contains(model.ID));
        }

        /// <summary>
        /// 获取数据——单条信息（根据编号）
        /// </summary>
        /// <param name="Id">编号</param>
        /// <returns></returns>
        public static FileUploadConfig GetModelbyId(long Id)
        {
            // Unlike the other lookups, this one passes model => model.ID as a third argument to
            // GetAllList. It then returns element 0, or null when the result is null or empty.
            var sitelist = GetAllList(1, model => model.ID == Id, model => model.ID);
            if (sitelist != null && sitelist.Count > 0)
            {
                return sitelist[0];
            }
            return null;
        }
    }
}
