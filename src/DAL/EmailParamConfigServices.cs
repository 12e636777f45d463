/*
 * Maps the EmailParamConfig entity to a database table and offers static create, update, delete
 * and lookup methods for its rows. ModelCreating receives an Entity Framework DbModelBuilder and
 * declares the table name, the key, which columns are required, their length limits and their
 * defaults. GetDataColumn lists the same column names with a primary-key flag. Nothing links it to
 * ModelCreating, so the two must be kept in step by hand. Insert, Update and both deletes go
 * through WriteContext, while GetModelbyId reads through the inherited GetAllList. These methods
 * report failure as -1, false or null.
 */
using System;
using System.Data.Entity;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using static Lanravia.MySystemData.MySystemDataServiceInit;
using MySystemDataBase = Lanravia.MySystemData.MySystemDataServiceBase;
namespace Lanravia.DAL
{
    /// <summary>
    /// 邮箱配置表

    ///EmailParamConfigServices类继承自MySystemDataServiceBase，用于实现EmailParamConfig表的服务器端增，删，改，查操作
    /// </summary>
	public class EmailParamConfigServices : Lanravia.MySystemData.MySystemDataServiceBase<EmailParamConfig>
    {

        /// <summary>
        /// Hides the base TableName with new, so the result depends on whether it is called through
        /// this class or through the base. The result is the entity type name in lower case, for
        /// example "emailparamconfig".
        /// </summary>
        public new static string TableName()
        {
            return typeof(EmailParamConfig).Name.ToLower();
        }

        public override void ModelCreating(DbModelBuilder builder)
        {
            // Uses TableName() so that the mapped table and the name this class reports always
            // match.
            builder.Entity<EmailParamConfig>().ToTable(TableName());
            // ID is the only key column, so the deletes and GetModelbyId below can each match at
            // most one row per ID.
            builder.Entity<EmailParamConfig>().HasKey(m => m.ID);
            builder.Entity<EmailParamConfig>().Property(m => m.ID).IsUnicode(IsUnicode).IsRequired();
            // String column lengths differ: 200 for the email and password columns, 100 for
            // SmtpPost, 30 for SmtpName and 50 for the IP columns. Strings longer than these
            // limits do not fit the mapped columns.
            builder.Entity<EmailParamConfig>().Property(m => m.EmailMode).IsUnicode(IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<EmailParamConfig>().Property(m => m.SuperEmail).IsUnicode(IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<EmailParamConfig>().Property(m => m.SmtpPost).IsUnicode(IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            // Numeric columns default to 0 and boolean columns to false. Every mapped column is
            // marked required.
            builder.Entity<EmailParamConfig>().Property(m => m.SmtpPort).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<EmailParamConfig>().Property(m => m.SmtpName).IsUnicode(IsUnicode).IsRequired().HasMaxLength(30).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<EmailParamConfig>().Property(m => m.SmtpEmail).IsUnicode(IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<EmailParamConfig>().Property(m => m.SmtpPass).IsUnicode(IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<EmailParamConfig>().Property(m => m.EnableSsl).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(false);
            builder.Entity<EmailParamConfig>().Property(m => m.DefaultCredentials).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(false);
            builder.Entity<EmailParamConfig>().Property(m => m.regTemplateID).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<EmailParamConfig>().Property(m => m.forgetTemplateID).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<EmailParamConfig>().Property(m => m.EditEmailTemplateID).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<EmailParamConfig>().Property(m => m.wenjuanTemplateID).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<EmailParamConfig>().Property(m => m.ContactTemplateID).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<EmailParamConfig>().Property(m => m.CreatTemplateID).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<EmailParamConfig>().Property(m => m.PayTemplateID).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<EmailParamConfig>().Property(m => m.ShipTemplateID).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<EmailParamConfig>().Property(m => m.RefundTemplateID).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            // Comment has no HasMaxLength call and takes ColumnType_LongText, unlike the limited
            // text columns above.
            builder.Entity<EmailParamConfig>().Property(m => m.Comment).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<EmailParamConfig>().Property(m => m.SpaceTime).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<EmailParamConfig>().Property(m => m.LimitDayCount).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<EmailParamConfig>().Property(m => m.LimitMonthCount).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<EmailParamConfig>().Property(m => m.IPLimitDayCount).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<EmailParamConfig>().Property(m => m.IPLimitMonthCount).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<EmailParamConfig>().Property(m => m.status).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(false);
            // AddTime and LastTime take ColumnType_DateTime as their default instead of a literal
            // value.
            builder.Entity<EmailParamConfig>().Property(m => m.AddTime).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<EmailParamConfig>().Property(m => m.AddIp).IsUnicode(IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<EmailParamConfig>().Property(m => m.LastTime).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<EmailParamConfig>().Property(m => m.LastIp).IsUnicode(IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
        }

        /// <summary>
        /// 获取实体类对应的数据库中的字段和是否主键
        /// </summary>
        /// <returns>
        /// key：字段名
        /// value：是否主键
        /// </returns>
        public static Dictionary<string, bool> GetDataColumn()
        {
            // Builds a new dictionary on each call, so callers may change the result without
            // affecting later calls. Dictionary.Add throws on a duplicate key, so a column name
            // repeated below would make every call fail.
            Dictionary<string, bool> lstColumn = new Dictionary<string, bool>();
            // ID is the only entry flagged true, matching the single HasKey in ModelCreating.
            lstColumn.Add("ID", true);
            lstColumn.Add("EmailMode", false);
            lstColumn.Add("SuperEmail", false);
            lstColumn.Add("SmtpPost", false);
            lstColumn.Add("SmtpPort", false);
            lstColumn.Add("SmtpName", false);
            lstColumn.Add("SmtpEmail", false);
            lstColumn.Add("SmtpPass", false);
            lstColumn.Add("EnableSsl", false);
            lstColumn.Add("DefaultCredentials", false);
            lstColumn.Add("regTemplateID", false);
            lstColumn.Add("forgetTemplateID", false);
            lstColumn.Add("EditEmailTemplateID", false);
            lstColumn.Add("wenjuanTemplateID", false);
            lstColumn.Add("ContactTemplateID", false);
            lstColumn.Add("CreatTemplateID", false);
            lstColumn.Add("PayTemplateID", false);
            lstColumn.Add("ShipTemplateID", false);
            lstColumn.Add("RefundTemplateID", false);
            lstColumn.Add("Comment", false);
            lstColumn.Add("SpaceTime", false);
            lstColumn.Add("LimitDayCount", false);
            lstColumn.Add("LimitMonthCount", false);
            lstColumn.Add("IPLimitDayCount", false);
            lstColumn.Add("IPLimitMonthCount", false);
            lstColumn.Add("status", false);
            lstColumn.Add("AddTime", false);
            lstColumn.Add("AddIp", false);
            lstColumn.Add("LastTime", false);
            lstColumn.Add("LastIp", false);
            return lstColumn;
        }
        /// <summary>
        /// 插入教员教学系统-邮箱配置表表一行数据
        /// </summary>
        /// <param name="model">实体类</param>
        /// <returns>返回插入数据的编号</returns>
        public static long Insert(EmailParamConfig model)
        {
            // InsertEntity reports success as a bool. The value returned is whatever model.ID
            // holds after that call.
            if (WriteContext.InsertEntity(model))
            {
                return model.ID;
            }
            // -1 is returned whenever InsertEntity reports failure, whatever value model.ID holds.
            return -1;
        }
        /// <summary>
        /// 更新教员教学系统-邮箱配置表表一行数据
        /// </summary>
        /// <param name="model">一行数据的实体类</param>
        /// <returns>bool</returns>
        public static bool Update(EmailParamConfig model)
        {
            // Passes WriteContext's result straight back, so the caller sees the same success
            // flag.
            return WriteContext.UpdateEntity(model);
        }
        /// <summary>
        /// 按照编号删除教员教学系统-邮箱配置表表一行数据
        /// </summary>
        /// <param name="id">教员教学系统-邮箱配置表表编号</param>
        /// <returns>bool</returns>
        public static bool DeletebyId(long id)
        {
            // The lambda captures id and is passed as a predicate, so only the row whose key
            // equals id matches.
            return WriteContext.DeleteEntity<EmailParamConfig>(model => model.ID == id);
        }
        /// <summary>
        /// 按照编号数组删除教员教学系统-邮箱配置表表一行数据
        /// </summary>
        /// <param name="idlist">教员教学系统-邮箱配置表表编号数组</param>
        /// <returns>bool</returns>
        public static bool DeleteList(IList<long> idlist)
        {
            // Matches every row whose ID appears in idlist. A repeated ID in the list matches the
            // same row once, and an empty list matches no rows.
            return WriteContext.DeleteEntity<EmailParamConfig>(model => idlist.Contains(model.ID));
        }
        /// <summary>
        /// 按照编号获取教员教学系统-邮箱配置表表一行数据
        /// </summary>
        /// <param name="Id">教员教学系统-邮箱配置表表编号</param>
        /// <returns>教员教学系统-邮箱配置表实体</returns>
        public static EmailParamConfig GetModelbyId(long Id)
        {
            // Queries with a predicate on the key. Because ID is the key, at most one row matches,
            // and only the first element of the result is used.
            IList<EmailParamConfig> emailparamconfiglist = GetAllList(1, model => model.ID == Id, null, false);
            // A null result and an empty list are both treated as not found.
            if (emailparamconfiglist != null && emailparamconfiglist.Count > 0)
            {
                return emailparamconfiglist[0];
            }
            else
            {
                // Callers must check for null, because a missing ID does not throw here.
                return null;
            }
        }
    }
}
