/*
 * Maps the SimplifiedAndTraditionalConversion entity to a table and offers static helpers to
 * insert, update, delete and look up its rows. Each row pairs a DefaultValue with a TranslateValue
 * for one TranslateLanguage. ModelCreating sets the table name, the ID key, text lengths, datetime
 * column types and a unique index on the value and language pair. GetDataColumn lists the property
 * names, each with a flag. Writes pass through the inherited WriteContext and reads through the
 * inherited GetAllList, all addressed by ID.
 */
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
    /// SimplifiedAndTraditionalConversionServices
    /// </summary>
    public class SimplifiedAndTraditionalConversionServices : MySystemDataServiceBase<SimplifiedAndTraditionalConversion>
    {
        /// <summary>
        /// 数据表名：小写的类名，如果是生成的SQL脚本，在前面插入：__Web.
        /// </summary>
        /// <returns>数据表名</returns>
        public static string TableName()
        {
            // Lowercasing turns SimplifiedAndTraditionalConversion into the table name
            // simplifiedandtraditionalconversion.
            return typeof(SimplifiedAndTraditionalConversion).Name.ToLower();
        }

        /// <summary>
        /// 配置EF表结构
        /// </summary>
        /// <param name="builder">数据库环境类</param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            builder.Entity<SimplifiedAndTraditionalConversion>().ToTable(TableName()); //生成的表名

            builder.Entity<SimplifiedAndTraditionalConversion>().HasKey(m => m.ID); //主键
            builder.Entity<SimplifiedAndTraditionalConversion>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();

            // DefaultValue and TranslateValue are both capped at 50 characters, so a longer source
            // or translated text cannot be stored in a row.
            builder.Entity<SimplifiedAndTraditionalConversion>().Property(m => m.DefaultValue).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().
                    HasMaxLength(50).HasColumnType(ColumnType_LimitText);

            // The language column gets Enum.Language.En as its default and is stored through
            // HasEnumColumnType instead of a fixed text type.
            builder.Entity<SimplifiedAndTraditionalConversion>().Property(m => m.TranslateLanguage).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().
                HasDefaultValue(Enum.Language.En).HasEnumColumnType();
            builder.Entity<SimplifiedAndTraditionalConversion>().Property(m => m.TranslateValue).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().
                    HasMaxLength(50).HasColumnType(ColumnType_LimitText);

            builder.Entity<SimplifiedAndTraditionalConversion>().Property(m => m.SortTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().
                    HasDefaultValue (DateTime.Now).HasColumnType ("datetime");
            builder.Entity<SimplifiedAndTraditionalConversion>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().
                    HasDefaultValue (DateTime.Now).HasColumnType ("datetime");
            // The IP columns here allow 128 characters, more than the 50 used for the other
            // entities in this namespace.
            builder.Entity<SimplifiedAndTraditionalConversion>().Property(m => m.AddIP).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().
                    HasMaxLength(128).HasColumnType(ColumnType_LimitText);
            builder.Entity<SimplifiedAndTraditionalConversion>().Property(m => m.LastTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().
                    HasDefaultValue (DateTime.Now).HasColumnType ("datetime");
            builder.Entity<SimplifiedAndTraditionalConversion>().Property(m => m.LastIP).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().
                    HasMaxLength(128).HasColumnType(ColumnType_LimitText);

            // The index covers the pair, so a DefaultValue may appear once per TranslateLanguage:
            // the same text under En and under another language makes two allowed rows, while the
            // same text under En twice is rejected.
            builder.Entity<SimplifiedAndTraditionalConversion>().HasIndex(m => new { m.DefaultValue, m.TranslateLanguage}).IsUnique();

        }

        /// <summary>
        /// 初始化需要用到的字段及是否升序
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, bool> GetDataColumn()
        {
            // Keys are property names written as literal strings, so renaming a property on the
            // entity needs the same rename here; only ID carries true.
            return new Dictionary<string, bool>() {
                {"ID",  true },
				{"DefaultValue",  false },
				{"TranslateLanguage",  false },
				{"TranslateValue",  false },
				{"SortTime",  false },
				{"AddTime",  false },
				{"AddIP",  false },
				{"LastTime",  false },
				{"LastIP",  false }
		};
        }

        /// <summary>
        /// 插入数据，并且返回主键值，失败返回-1
        /// </summary>
        /// <param name="model">提交的数据</param>
        /// <returns></returns>
        public static Int64 Insert(SimplifiedAndTraditionalConversion model)
        {
            bool isok = WriteContext.InsertEntity(model);
            if (isok)
            {
                // The key is read back from the model after the insert, so the caller gets
                // whatever ID InsertEntity left on the object.
                return model.ID;
            }
            else
            {
                // -1 is never a real key here, so callers can test for it to detect a failed
                // insert.
                return -1;
            }
        }
        /// <summary>
        /// 修改数据
        /// </summary>
        /// <param name="model">提交的数据</param>
        /// <returns></returns>
        public static bool Update(SimplifiedAndTraditionalConversion model)
        {
            return WriteContext.UpdateEntity(model);
        }
        /// <summary>
        /// 根据ID删除数据
        /// </summary>
        /// <param name="id">ID值</param>
        /// <returns></returns>
        public static bool DeletebyId(Int64 id)
        {
            return WriteContext.DeleteEntity<SimplifiedAndTraditionalConversion>(model => model.ID == id);
        }
        /// <summary>
        /// 根据ID列表删除数据
        /// </summary>
        /// <param name="idlist">删除列表ID</param>
        /// <returns></returns>
        public static bool DeleteList(IList<Int64> idlist)
        {
            // Each ID in the list is matched against the table through the captured predicate; an
            // empty list deletes nothing.
            return WriteContext.DeleteEntity<SimplifiedAndTraditionalConversion>(m => idlist.Contains(m.ID));
        }

        /// <summary>
        /// 根据ID获取数据
        /// </summary>
        /// <param name="Id">要查的ID</param>
        /// <returns></returns>
        public static SimplifiedAndTraditionalConversion GetModelbyId(Int64 Id)
        {
            // Requests a single row with this ID, ordered by ID; since ID is the key, no second
            // match can exist for the ordering to choose between.
            IList<SimplifiedAndTraditionalConversion> getlist = SimplifiedAndTraditionalConversionServices.GetAllList(1, model => model.ID == Id, model => model.ID, false);
            if (getlist != null && getlist.Count > 0)
            {
                return getlist[0];
            }
            // Covers both a null result and an empty list, so callers check for null only.
            return null;
        }
    }
}
