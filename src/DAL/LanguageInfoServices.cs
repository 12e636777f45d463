/*
 * Stores the languages the system knows: a title, a culture name, codes for two translation
 * services, a status flag, and times and IPs for when a row was added and last changed. It also
 * offers static helpers to insert one row or a list, to update, to delete, and to read a row by
 * ID. ModelCreating maps the entity to a lowercase table and makes CultureName unique.
 * GetDataColumn builds the same kind of column-to-flag dictionary as the language pack service,
 * but with nested AddProperty calls.
 */
using Lanravia.Data;
using Lanravia.Enum;
using Lanravia.Models;
using Lanravia.MySystemData;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Lanravia.DAL
{
    /// <summary>
    /// 语言数据库操作类
    /// </summary>
    public class LanguageInfoServices : MySystemDataServiceBase<LanguageInfo>
    {
        /// <summary>
        /// 获取表名
        /// </summary>
        /// <returns></returns>
        public static String TableName()
        {
            // Gives "languageinfo", the entity type name in lower case, and ModelCreating uses it
            // as the table name.
            return typeof(LanguageInfo).Name.ToLower();
        }

        /// <summary>
        /// 初始化模型
        /// </summary>
        /// <param name="builder"></param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            //表名
            builder.Entity<LanguageInfo>().ToTable(TableName());

            //主键
            builder.Entity<LanguageInfo>().HasKey(m => m.ID);
            builder.Entity<LanguageInfo>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();

            //数据列
            builder.Entity<LanguageInfo>().Property(m => m.Title).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            // CultureName is capped at 20 characters and has a unique index, so two languages
            // cannot share a culture name.
            builder.Entity<LanguageInfo>().Property(m => m.CultureName).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(20).HasDefaultValue(ColumnType_LimitText);
            // BaiduCultureName and YoudaoCultureName are separate 20-character columns that hold
            // this language's codes for the Baidu and Youdao services, next to CultureName.
            builder.Entity<LanguageInfo>().Property(m => m.BaiduCultureName).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(20).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<LanguageInfo>().Property(m => m.YoudaoCultureName).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(20).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<LanguageInfo>().Property(m => m.Status).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);
            builder.Entity<LanguageInfo>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            // AddIP and LastIP are capped at 30 characters.
            builder.Entity<LanguageInfo>().Property(m => m.AddIP).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(30).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<LanguageInfo>().Property(m => m.LastTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<LanguageInfo>().Property(m => m.LastIP).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(30).HasDefaultValue(ColumnType_LimitText);

            //索引
            builder.Entity<LanguageInfo>().HasIndex(m => m.CultureName).IsUnique();
        }

        /// <summary>
        /// 获取数据列
        /// </summary>
        /// <returns></returns>
        public static Dictionary<String, Boolean> GetDataColumn()
        {
            // The calls run from the inside out, starting from an empty dictionary. ID is added
            // first and is the only entry given an explicit true; LastIP is added last, by the
            // outermost call.
            return PropertyHelper.AddProperty<LanguageInfo>(
                PropertyHelper.AddProperty<LanguageInfo>(
                PropertyHelper.AddProperty<LanguageInfo>(
                PropertyHelper.AddProperty<LanguageInfo>(
                PropertyHelper.AddProperty<LanguageInfo>(
                PropertyHelper.AddProperty<LanguageInfo>(
                PropertyHelper.AddProperty<LanguageInfo>(
                PropertyHelper.AddProperty<LanguageInfo>(
                PropertyHelper.AddProperty<LanguageInfo>(
                PropertyHelper.AddProperty<LanguageInfo>(new Dictionary<String, Boolean>(),
                    m => m.ID, true),
                    m => m.Title),
                    m => m.CultureName),
                    m => m.BaiduCultureName),
                    m => m.YoudaoCultureName),
                    m => m.Status),
                    m => m.AddTime),
                    m => m.AddIP),
                    m => m.LastTime),
                    m => m.LastIP);
        }

        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static Int64 Insert(LanguageInfo model)
        {
            // Returns the model's ID when the insert succeeds and -1 when it does not.
            Boolean isInsert = WriteContext.InsertEntity<LanguageInfo>(model);
            return isInsert ? model.ID : -1;
        }
        /// <summary>
        /// Inserts the whole list in one call and returns a single flag; unlike the single-row
        /// overload, it does not return the new IDs.
        /// </summary>
        public static Boolean Insert(IList<LanguageInfo> list)
        {
            return WriteContext.InsertListEntity<LanguageInfo>(list);
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static Boolean Update(LanguageInfo model)
        {
            return WriteContext.UpdateEntity<LanguageInfo>(model);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static Boolean DeletebyId(Int64 id)
        {
            // Deletes by a predicate on the key, so at most one row is removed.
            return WriteContext.DeleteEntity<LanguageInfo>(model => model.ID == id);
        }
        public static Boolean DeleteList(IList<Int64> idlist)
        {
            // Deletes every row whose ID is in idlist; an empty list matches no rows.
            return WriteContext.DeleteEntity<LanguageInfo>(model => idlist.Contains(model.ID));
        }

        /// <summary>
        /// 读取
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public static LanguageInfo GetModelbyId(Int64 Id)
        {
            // Filters and orders on the key ID, so at most one row comes back, whatever the first
            // argument allows.
            IList<LanguageInfo> modelList = GetAllList(1, model => model.ID == Id, model => model.ID);

            // Gives null when nothing is found, and callers have to handle that.
            if (modelList != null && modelList.Count > 0)
            {
                return modelList[0];
            }
            else
            {
                return null;
            }
        }
    }
}
