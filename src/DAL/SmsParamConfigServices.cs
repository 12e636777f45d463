/*
 * Maps the SmsParamConfig entity to its table and offers static insert, update, delete and ID
 * lookup calls over it. ModelCreating overrides the base class hook. It names the table through
 * TableName and sets each column's required flag, length and default, and adds a unique index on
 * Mode. GetDataColumn lists the same property names, with a flag set only for ID. The write
 * methods go through the inherited WriteContext, while GetModelbyId reads through the inherited
 * GetAllList.
 */
using Lanravia.MySystemData;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Lanravia.DAL
{
    public class SmsParamConfigServices : MySystemDataServiceBase<SmsParamConfig>
    {
        /// <summary>
        /// 获取表名
        /// </summary>
        /// <returns></returns>
        public static string TableName()
        {
            // Lowercases the CLR type name, so SmsParamConfig gives the table name smsparamconfig;
            // renaming the class also renames the table that ModelCreating maps to.
            return typeof(SmsParamConfig).Name.ToLower();
        }

        /// <summary>
        /// 修改数据库的相关配置
        /// </summary>
        /// <param name="builder"></param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            // The table name comes from TableName, so the mapping and any other caller of
            // TableName agree on one name.
            builder.Entity<SmsParamConfig>().ToTable(TableName());
            builder.Entity<SmsParamConfig>().HasKey(m => m.ID);
            builder.Entity<SmsParamConfig>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();
            // Mode, Url, Sn, Password and SignZh_cn share a 100-character limit, while the three
            // template code columns below allow only 50.
            builder.Entity<SmsParamConfig>().Property(m => m.Mode).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            // The unique index on Mode allows at most one row per Mode value, so the database
            // rejects a second row with the same Mode.
            builder.Entity<SmsParamConfig>().HasIndex(m => m.Mode).IsUnique();
            builder.Entity<SmsParamConfig>().Property(m => m.Url).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<SmsParamConfig>().Property(m => m.Sn).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<SmsParamConfig>().Property(m => m.Password).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<SmsParamConfig>().Property(m => m.SignZh_cn).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<SmsParamConfig>().Property(m => m.regTemplateCode).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<SmsParamConfig>().Property(m => m.forgetTemplateCode).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<SmsParamConfig>().Property(m => m.baoMingTemplateCode).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            // Comment has no HasMaxLength and takes ColumnType_LongText rather than
            // ColumnType_LimitText, unlike the bounded text columns above.
            builder.Entity<SmsParamConfig>().Property(m => m.Comment).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            // SpaceTime and the four mobile and IP day and month count columns below all default
            // to 0.
            builder.Entity<SmsParamConfig>().Property(m => m.SpaceTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<SmsParamConfig>().Property(m => m.MobileLimitDayCount).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<SmsParamConfig>().Property(m => m.MobileLimitMonthCount).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<SmsParamConfig>().Property(m => m.IPLimitDayCount).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<SmsParamConfig>().Property(m => m.IPLimitMonthCount).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            // Status defaults to true at the database level.
            builder.Entity<SmsParamConfig>().Property(m => m.Status).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(true);
            // The AddTime and LastTime columns default to ColumnType_DateTime, and the AddIp and
            // LastIp columns are capped at 50 characters.
            builder.Entity<SmsParamConfig>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<SmsParamConfig>().Property(m => m.AddIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<SmsParamConfig>().Property(m => m.LastTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<SmsParamConfig>().Property(m => m.LastIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
        }


        /// <summary>
        /// 获取所有列
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, bool> GetDataColumn()
        {
            // Keys are the entity's property names in mapping order. The bool is true only for ID,
            // the column that ModelCreating sets as the key.
            Dictionary<string, bool> dic = new Dictionary<string, bool>();
            dic.Add("ID", true);
            dic.Add("Mode", false);
            dic.Add("Url", false);
            dic.Add("Sn", false);
            dic.Add("Password", false);
            dic.Add("SignZh_cn", false);
            dic.Add("regTemplateCode", false);
            dic.Add("forgetTemplateCode", false);
            dic.Add("baoMingTemplateCode", false);
            dic.Add("Comment", false);
            dic.Add("SpaceTime", false);
            dic.Add("MobileLimitDayCount", false);
            dic.Add("MobileLimitMonthCount", false);
            dic.Add("IPLimitDayCount", false);
            dic.Add("IPLimitMonthCount", false);
            dic.Add("Status", false);
            dic.Add("AddTime", false);
            dic.Add("AddIp", false);
            dic.Add("LastTime", false);
            dic.Add("LastIp", false);
            return dic;
        }



        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static long Insert(SmsParamConfig model)
        {
            // ID is read from the same model instance after InsertEntity reports success.
            if (WriteContext.InsertEntity(model))
            {
                return model.ID;
            }
            // -1 marks a failed insert, so callers should test for -1 before using the returned
            // value as a key.
            return -1;
        }


        /// <summary>
        /// 更新数据库
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool Update(SmsParamConfig model)
        {
            return WriteContext.UpdateEntity(model);
        }

        /// <summary>
        /// 根据Id删除
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static bool DeletebyId(long id)
        {
            // The predicate selects rows whose ID equals id, and the result is whatever
            // DeleteEntity reports.
            return WriteContext.DeleteEntity<SmsParamConfig>(model => model.ID == id);
        }

        /// <summary>
        /// 根据Id集合删除
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static bool DeleteList(IList<long> idlist)
        {
            // One DeleteEntity call covers the whole list by matching rows whose ID appears in
            // idlist. Duplicate ids in the list match the same row only once.
            return WriteContext.DeleteEntity<SmsParamConfig>(model => idlist.Contains(model.ID));
        }

        /// <summary>
        /// 根据ID查询
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static SmsParamConfig GetModelbyId(long Id)
        {
            // Filters on ID and passes ID as the ordering selector. Because ID is the table key,
            // at most one row can match.
            IList<SmsParamConfig> list = GetAllList(1, model => model.ID == Id, model => model.ID);
            // A null result and an empty result both mean no row has that ID, and in both cases
            // the method returns null instead of throwing.
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            else
            {
                return null;
            }
        }
    }
}
