/*
 * Maps the EmailTemplate entity to a table and offers static calls to add, change, remove and
 * fetch templates by ID. The DbModelBuilder override sets the table, key and column rules. The
 * static methods go through the inherited WriteContext or GetAllList, and GetDataColumn names the
 * five mapped properties as literal strings.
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
    /// MySystemDataServiceBase, closed over EmailTemplate.
    /// </summary>
    public class EmailTemplateServices : MySystemDataServiceBase<EmailTemplate>
    {
        /// <summary>
		/// 表名
		/// </summary>
        public static string TableName()
        {
            // The table name is the lower-cased type name, giving emailtemplate.
            return typeof(EmailTemplate).Name.ToLower();
        }

        /// <summary>
        /// 表创建
        /// </summary>
        /// <param name="builder"></param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            builder.Entity<EmailTemplate>().ToTable(TableName());
            builder.Entity<EmailTemplate>().HasKey(m => m.ID);
            builder.Entity<EmailTemplate>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();
            // TemplateName and addIp are limited to 50 characters, while TemplateContent has no
            // limit.
            builder.Entity<EmailTemplate>().Property(m => m.TemplateName).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<EmailTemplate>().Property(m => m.TemplateContent).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<EmailTemplate>().Property(m => m.addTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<EmailTemplate>().Property(m => m.addIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
        }

        /// <summary>
        /// 数据库字段名称
        /// </summary>
        public static Dictionary<string, bool> GetDataColumn()
        {
            // The keys are typed by hand, so they must match the property names exactly, including
            // the lower-case addTime and addIp. The collection initializer calls Add, so a
            // repeated key would throw when the method runs. ID is the only key set to true.
            return new Dictionary<string, bool>()
            {
                   { "ID", true },
                   {"TemplateName",false},
                   {"TemplateContent",false},
                   { "addTime",false },
                   {"addIp",false}
            };
        }

        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static long Insert(EmailTemplate model)
        {
            if (WriteContext.InsertEntity(model))
            {
                // ID is read from the model after InsertEntity returns true; -1 means it returned
                // false.
                return model.ID;
            }
            return -1;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool Update(EmailTemplate model)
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
            return WriteContext.DeleteEntity<EmailTemplate>(model => model.ID == id);
        }

        /// <summary>
        /// 根据id批量删除
        /// </summary>
        /// <param name="idlist"></param>
        public static bool DeleteList(IList<long> idlist)
        {
            // An empty idlist makes the predicate false for every row.
            return WriteContext.DeleteEntity<EmailTemplate>(model => idlist.Contains(model.ID));
        }

        /// <summary>
        /// 获取数据——单条信息（根据编号）
        /// </summary>
        /// <param name="Id">编号</param>
        /// <returns></returns>
        public static EmailTemplate GetModelbyId(long Id)
        {
            // Takes the first element of GetAllList(1, filter) and returns null when the result is
            // null or empty.
            var sitelist = GetAllList(1, model => model.ID == Id);
            if (sitelist != null && sitelist.Count > 0)
            {
                return sitelist[0];
            }
            return null;
        }
    }
}
