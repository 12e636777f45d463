/*
 * Maps the EmailLog entity to a database table and offers static calls to add, change, remove and
 * fetch its rows. ModelCreating is the one instance member: it overrides the base class hook and
 * configures a DbModelBuilder. Every other method is static and reaches the database through the
 * inherited WriteContext or GetAllList. TableName feeds the mapping, and GetDataColumn lists the
 * same twelve properties that ModelCreating configures.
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
    /// Inherits WriteContext, GetAllList and the ColumnType_ constants used below from
    /// MySystemDataServiceBase, closed over EmailLog.
    /// </summary>
    public class EmailLogServices : MySystemDataServiceBase<EmailLog>
    {
        /// <summary>
		/// 表名
		/// </summary>
        public static string TableName()
        {
            // The table name is the entity type name in lower case, so EmailLog maps to emaillog,
            // and renaming the class renames the table.
            return typeof(EmailLog).Name.ToLower();
        }

        /// <summary>
        /// 表创建
        /// </summary>
        /// <param name="builder"></param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            // Each call reopens builder.Entity<EmailLog>() and adds one rule. The rules cover the
            // table name, the primary key ID, and then, per property, the Unicode flag from
            // MyDataHelperAbstract.IsUnicode, the required flag, any length limit and a default.
            builder.Entity<EmailLog>().ToTable(TableName());
            builder.Entity<EmailLog>().HasKey(m => m.ID);
            builder.Entity<EmailLog>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();
            // ToEmail is capped at 200 characters and Title at 1000, while CC, Body, ImgList,
            // FileList and Msg get no length limit.
            builder.Entity<EmailLog>().Property(m => m.ToEmail).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<EmailLog>().Property(m => m.CC).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<EmailLog>().Property(m => m.Title).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(1000).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<EmailLog>().Property(m => m.Body).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<EmailLog>().Property(m => m.Charset).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<EmailLog>().Property(m => m.ImgList).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<EmailLog>().Property(m => m.FileList).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            // IsHtml and Status take false as their default, whereas the text and date columns
            // take a base class ColumnType_ constant.
            builder.Entity<EmailLog>().Property(m => m.IsHtml).HasDefaultValue(false).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();
            builder.Entity<EmailLog>().Property(m => m.Status).HasDefaultValue(false).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();
            builder.Entity<EmailLog>().Property(m => m.Msg).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<EmailLog>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            // A plain, non-unique index on ToEmail, so several rows may share one address.
            builder.Entity<EmailLog>().HasIndex(m => m.ToEmail);
        }

        /// <summary>
        /// 数据库字段名称
        /// </summary>
        public static Dictionary<string, bool> GetDataColumn()
        {
            // ID is the only property added with true; every other property is added without the
            // second argument.
            return new Dictionary<string, bool>().AddProperty<EmailLog>(m => m.ID, true).AddProperty<EmailLog>(m => m.ToEmail).AddProperty<EmailLog>(m => m.CC).AddProperty<EmailLog>(m => m.Title).AddProperty<EmailLog>(m => m.Body).AddProperty<EmailLog>(m => m.Charset).AddProperty<EmailLog>(m => m.ImgList).AddProperty<EmailLog>(m => m.FileList).AddProperty<EmailLog>(m => m.IsHtml).AddProperty<EmailLog>(m => m.Status).AddProperty<EmailLog>(m => m.Msg).AddProperty<EmailLog>(m => m.AddTime);
        }

        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static long Insert(EmailLog model)
        {
            // The returned ID is whatever the model carries after InsertEntity returns true.
            if (WriteContext.InsertEntity(model))
            {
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
        public static bool Update(EmailLog model)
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
            return WriteContext.DeleteEntity<EmailLog>(model => model.ID == id);
        }

        /// <summary>
        /// 根据id批量删除
        /// </summary>
        /// <param name="idlist"></param>
        public static bool DeleteList(IList<long> idlist)
        {
            // idlist is captured by the expression, so an empty list makes the predicate false for
            // every row.
            return WriteContext.DeleteEntity<EmailLog>(model => idlist.Contains(model.ID));
        }

        /// <summary>
        /// 获取数据——单条信息（根据编号）
        /// </summary>
        /// <param name="Id">编号</param>
        /// <returns></returns>
        public static EmailLog GetModelbyId(long Id)
        {
            // Passes 1 and the ID filter to GetAllList and returns element 0, or null when the
            // result is null or empty.
            var sitelist = GetAllList(1, model => model.ID == Id);
            if (sitelist != null && sitelist.Count > 0)
            {
                return sitelist[0];
            }
            return null;
        }
    }
}
