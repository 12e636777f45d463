/*
 * Maps the WebInfo entity onto a database table for Entity Framework 6 and wraps data access for
 * it in static insert, update, delete and lookup helpers. ModelCreating takes the DbModelBuilder,
 * names the table from TableName, sets ID as the key, and configures each column as required with
 * a unicode setting, an optional length limit and a default through MySystemDataServiceInit.
 * GetDataColumn repeats the same column names with a key flag, so adding or renaming a property
 * means editing both places. The write helpers all call WriteContext, while the single-row read
 * goes through GetAllList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Data.Entity.ModelConfiguration;
using System.Linq.Expressions;
using Lanravia.MySystemData;
using Lanravia.Models;


namespace Lanravia.DAL
{
    /// <summary>
    /// 表[WebInfo](数据仓储类)
    /// </summary>
    public class WebInfoServices : MySystemDataServiceBase<Lanravia.WebInfo>
    {
        /// <summary>
        /// 返回表名称
        /// </summary>
        public static string TableName()
        {
            // The table name is the lower-cased CLR type name, so type WebInfo maps to "webinfo".
            // Renaming the class therefore renames the table.
            return typeof(Lanravia.WebInfo).Name.ToLower();
        }


        /// <summary>
        /// 表模型创建,生成数据库使用
        /// </summary>
        public override void ModelCreating(DbModelBuilder builder)
        {
            //数据库表名
            builder.Entity<Lanravia.WebInfo>().ToTable(TableName());

            //主键
            builder.Entity<Lanravia.WebInfo>().HasKey(m => m.ID);
            // The key is configured before the other columns. It uses the same unicode flag as
            // every other column and is marked required.
            MySystemDataServiceInit.IsUnicode(builder.Entity<Lanravia.WebInfo>().Property(m => m.ID), MyDataHelperAbstract.IsUnicode).IsRequired();

            //枚举类型字段: CopyWebType
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.HasEnumColumnType(MySystemDataServiceInit.IsUnicode(builder.Entity<Lanravia.WebInfo>().Property(m => m.CopyWebType), MyDataHelperAbstract.IsUnicode).IsRequired()), 0);

            // String columns call IsUnicode and HasMaxLength directly on the EF6 string
            // configuration. Numeric, boolean and date columns such as this one have no fluent
            // IsUnicode, so they pass through the MySystemDataServiceInit.IsUnicode helper
            // instead. CopyWebInfoId defaults to the int literal 0.
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<Lanravia.WebInfo>().Property(m => m.CopyWebInfoId), MyDataHelperAbstract.IsUnicode).IsRequired(), 0);

            // Bounded string columns pair HasMaxLength with ColumnType_LimitText as the second
            // argument to HasDefaultValue. Name allows up to 200 characters, while WebPath,
            // SysPath, SmtpName, Theme, AddIp and LastIp allow 50.
            MySystemDataServiceInit.HasDefaultValue(builder.Entity<Lanravia.WebInfo>().Property(m => m.Name).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200), ColumnType_LimitText);

            MySystemDataServiceInit.HasDefaultValue(builder.Entity<Lanravia.WebInfo>().Property(m => m.WebPath).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50), ColumnType_LimitText);

            MySystemDataServiceInit.HasDefaultValue(builder.Entity<Lanravia.WebInfo>().Property(m => m.SysPath).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50), ColumnType_LimitText);

            // YuMing has no HasMaxLength and is paired with ColumnType_LongText, as are
            // FooterHtml, FooterScript and the two seo columns. Adding or removing a length limit
            // should keep this pairing consistent.
            MySystemDataServiceInit.HasDefaultValue(builder.Entity<Lanravia.WebInfo>().Property(m => m.YuMing).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired(), ColumnType_LongText);

            MySystemDataServiceInit.HasDefaultValue(builder.Entity<Lanravia.WebInfo>().Property(m => m.Logo).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200), ColumnType_LimitText);

            MySystemDataServiceInit.HasDefaultValue(builder.Entity<Lanravia.WebInfo>().Property(m => m.MobileLogo).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200), ColumnType_LimitText);

            MySystemDataServiceInit.HasDefaultValue(builder.Entity<Lanravia.WebInfo>().Property(m => m.SmtpName).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50), ColumnType_LimitText);

            MySystemDataServiceInit.HasDefaultValue(builder.Entity<Lanravia.WebInfo>().Property(m => m.Title).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200), ColumnType_LimitText);

            MySystemDataServiceInit.HasDefaultValue(builder.Entity<Lanravia.WebInfo>().Property(m => m.Theme).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50), ColumnType_LimitText);

            MySystemDataServiceInit.HasDefaultValue(builder.Entity<Lanravia.WebInfo>().Property(m => m.FooterHtml).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired(), ColumnType_LongText);

            MySystemDataServiceInit.HasDefaultValue(builder.Entity<Lanravia.WebInfo>().Property(m => m.FooterScript).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired(), ColumnType_LongText);

            MySystemDataServiceInit.HasDefaultValue(builder.Entity<Lanravia.WebInfo>().Property(m => m.seoKeywords).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired(), ColumnType_LongText);

            MySystemDataServiceInit.HasDefaultValue(builder.Entity<Lanravia.WebInfo>().Property(m => m.seoDescription).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired(), ColumnType_LongText);

            // Boolean columns get the literal false as their default.
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<Lanravia.WebInfo>().Property(m => m.status), MyDataHelperAbstract.IsUnicode).IsRequired(), false);

            // AddTime and LastTime pass ColumnType_DateTime rather than a literal value as their
            // default argument.
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<Lanravia.WebInfo>().Property(m => m.AddTime), MyDataHelperAbstract.IsUnicode).IsRequired(), ColumnType_DateTime);

            MySystemDataServiceInit.HasDefaultValue(builder.Entity<Lanravia.WebInfo>().Property(m => m.AddIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50), ColumnType_LimitText);

            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<Lanravia.WebInfo>().Property(m => m.LastTime), MyDataHelperAbstract.IsUnicode).IsRequired(), ColumnType_DateTime);

            MySystemDataServiceInit.HasDefaultValue(builder.Entity<Lanravia.WebInfo>().Property(m => m.LastIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50), ColumnType_LimitText);

            // DefaultTextLanguage and Language use the long literal 0L, unlike the int 0 used for
            // CopyWebType and CopyWebInfoId.
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<Lanravia.WebInfo>().Property(m => m.DefaultTextLanguage), MyDataHelperAbstract.IsUnicode).IsRequired(), 0L);

            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<Lanravia.WebInfo>().Property(m => m.Language), MyDataHelperAbstract.IsUnicode).IsRequired(), 0L);

            // The seven translate flags from MainTranslate to AlertTranslate are each required and
            // default to false.
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<Lanravia.WebInfo>().Property(m => m.MainTranslate), MyDataHelperAbstract.IsUnicode).IsRequired(), false);

            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<Lanravia.WebInfo>().Property(m => m.MainMenuTranslate), MyDataHelperAbstract.IsUnicode).IsRequired(), false);

            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<Lanravia.WebInfo>().Property(m => m.ListSearchTranslate), MyDataHelperAbstract.IsUnicode).IsRequired(), false);

            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<Lanravia.WebInfo>().Property(m => m.ListButtonTranslate), MyDataHelperAbstract.IsUnicode).IsRequired(), false);

            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<Lanravia.WebInfo>().Property(m => m.ListGridTranslate), MyDataHelperAbstract.IsUnicode).IsRequired(), false);

            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<Lanravia.WebInfo>().Property(m => m.AddEditTranslate), MyDataHelperAbstract.IsUnicode).IsRequired(), false);

            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<Lanravia.WebInfo>().Property(m => m.AlertTranslate), MyDataHelperAbstract.IsUnicode).IsRequired(), false);
        }





        /// <summary>
        /// 返回表列清单
        /// </summary>
        /// <returns>(列名,是否主键)</returns>
        public static Dictionary<string, bool> GetDataColumn()
        {
            // Each call builds a new dictionary with the same order as ModelCreating, and only ID
            // is flagged true. The collection initializer calls Add for each entry, so a repeated
            // column name would throw an ArgumentException when this method runs.
            return new Dictionary<string, bool>() { 
					{ "ID", true },
					{ "CopyWebType", false },
					{ "CopyWebInfoId", false },
					{ "Name", false },
					{ "WebPath", false },
					{ "SysPath", false },
					{ "YuMing", false },
					{ "Logo", false },
					{ "MobileLogo", false },
					{ "SmtpName", false },
					{ "Title", false },
					{ "Theme", false },
					{ "FooterHtml", false },
					{ "FooterScript", false },
					{ "seoKeywords", false },
					{ "seoDescription", false },
					{ "status", false },
					{ "AddTime", false },
					{ "AddIp", false },
					{ "LastTime", false },
					{ "LastIp", false },
					{ "DefaultTextLanguage", false },
					{ "Language", false },
					{ "MainTranslate", false },
					{ "MainMenuTranslate", false },
					{ "ListSearchTranslate", false },
					{ "ListButtonTranslate", false },
					{ "ListGridTranslate", false },
					{ "AddEditTranslate", false },
					{ "AlertTranslate", false }
			};
        }



        /// <summary>
        /// 插入数据,把插入后的ID值返回
        /// </summary>
        public static long Insert(Lanravia.WebInfo model)
        {
            // A successful InsertEntity returns whatever model.ID holds after the call. That ID is
            // only meaningful if the write context has filled it in.
            if (WriteContext.InsertEntity(model))
            {
                return model.ID;
            }
            // -1 is the failure result, so callers must check for it before using the value as a
            // key.
            return -1;
        }
        /// <summary>
        /// 根据数据Model更新数据,必须存在数据Model主键ID
        /// </summary>
        public static bool Update(Lanravia.WebInfo model)
        {
            // The model must carry an existing primary key, and the bool returned by UpdateEntity
            // is passed straight through.
            return WriteContext.UpdateEntity(model);
        }
        /// <summary>
        /// 根据Model列表更新数据,必须存在数据Model主键ID
        /// </summary>
        public static bool UpdateList(IList<Lanravia.WebInfo> list)
        {
            // The whole list is handed to UpdateListEntity in one call, and the result covers the
            // list as a whole rather than each model.
            return WriteContext.UpdateListEntity(list);
        }
        /// <summary>
        /// 根据主键ID删除数据
        /// </summary>
        public static bool DeletebyId(long id)
        {
            // The delete is expressed as a predicate on ID rather than by loading the entity
            // first, and the result comes from DeleteEntity.
            return WriteContext.DeleteEntity<Lanravia.WebInfo>(model => model.ID == id);
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="idlist">主键ID列表</param>
        /// <returns>删除结果</returns>
        public static bool DeleteList(IList<long> idlist)
        {
            // idlist is captured in the expression and checked with Contains against each row's
            // ID. An empty list matches no rows.
            return WriteContext.DeleteEntity<Lanravia.WebInfo>(model => idlist.Contains(model.ID));
        }


        /// <summary>
        /// 根据ID获取数据Model
        /// </summary>
        public static Lanravia.WebInfo GetModelbyId(long Id)
        {
            // GetAllList is called with a filter on ID, ordered by ID, with 1 and false as its
            // other arguments.
            var list = GetAllList(1, model => model.ID == Id, model => model.ID, false);
            if (list != null && list.Count > 0)
            {
                // IDs are keys, so at most one row can match and the first element is the match.
                return list[0];
            }
            // Returns null when no row has the ID or GetAllList returns null, so callers must
            // check before dereferencing.
            return null;
        }
    }
}
