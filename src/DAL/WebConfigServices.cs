/*
 * Maps the WebConfig entity to its database table and offers static insert, update, delete and
 * lookup helpers for it. ModelCreating receives the model builder and sets the table name from
 * TableName, the ID key and per-column rules: required flags, length caps and default values.
 * GetDataColumn builds a separate dictionary over the same list of properties. A property added to
 * the entity therefore needs an entry in both ModelCreating and GetDataColumn. The write helpers
 * go through WriteContext, while GetModelbyId reads through GetAllList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;

using System.Data.SqlClient;
using Z.EntityFramework.Extensions;
using Lanravia.MySystemData;

namespace Lanravia.DAL
{
    public class WebConfigServices : Lanravia.MySystemData.MySystemDataServiceBase<WebConfig>
    {
         #region 表映射
        /// <summary>
        /// Lower-cases the CLR type name, so WebConfig maps to the table webconfig, and renaming
        /// the class also renames the table it reads and writes.
        /// </summary>
        public static string TableName()
        {
                return typeof(WebConfig).Name.ToLower();
        }


        /// <summary>
        /// Every property chain repeats the IsUnicode setting from MyDataHelperAbstract and
        /// IsRequired. Columns defaulted to ColumnType_LimitText also get a HasMaxLength cap. Flags
        /// default to false, ShowTipsTime to 0, and the two time columns to ColumnType_DateTime.
        /// </summary>
        public override void ModelCreating(DbModelBuilder builder)
        {
            #region 2017-09-28新增加

            //指定表名
            builder.Entity<WebConfig>().ToTable(TableName());
            //主键
            builder.Entity<WebConfig>().HasKey(m => m.ID);


            //非默认自增主键
            builder.Entity<WebConfig>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();

      // Length caps differ per column: Title 100; Favicon, IPRedirectMode and HttpsDomain 200;
      // PushMode 100; DefaultPage, AddIp and LastIp 50.
      builder.Entity<WebConfig>().Property(m => m.Title).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired()
       .HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);

      builder.Entity<WebConfig>().Property(m => m.Favicon).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired()
       .HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);

      builder.Entity<WebConfig>().Property(m => m.LangFrom).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired()
       .HasDefaultValue(false);

      builder.Entity<WebConfig>().Property(m => m.IPRedirectMode).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired()
       .HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);

      builder.Entity<WebConfig>().Property(m => m.DefaultPage).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired()
       .HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);

      builder.Entity<WebConfig>().Property(m => m.PushMode).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired()
       .HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);

      builder.Entity<WebConfig>().Property(m => m.ShowTipsTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired()
       .HasDefaultValue(0);

      builder.Entity<WebConfig>().Property(m => m.IsCheckIFrame).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired()
       .HasDefaultValue(false);

      builder.Entity<WebConfig>().Property(m => m.RequireHttps).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired()
       .HasDefaultValue(false);

      builder.Entity<WebConfig>().Property(m => m.HttpsDomain).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired()
       .HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);

      builder.Entity<WebConfig>().Property(m => m.IsSelectTree).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired()
       .HasDefaultValue(false);

      builder.Entity<WebConfig>().Property(m => m.isDeBug).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired()
       .HasDefaultValue(false);

      builder.Entity<WebConfig>().Property(m => m.IsLogEFSql).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired()
       .HasDefaultValue(false);

      builder.Entity<WebConfig>().Property(m => m.IsShowIPAddress).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired()
       .HasDefaultValue(false);

      builder.Entity<WebConfig>().Property(m => m.IsJobLogMysql).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired()
       .HasDefaultValue(false);

      // Unlike the other columns, this enum property is marked with HasEnumColumnType before its
      // default of CustomUrlRedirectMode.None is set.
      builder.Entity<WebConfig>().Property(m => m.CustomUrlRedirectMode).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(Lanravia.Enum.CustomUrlRedirectMode.None);

      builder.Entity<WebConfig>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired()
       .HasDefaultValue(ColumnType_DateTime);

      builder.Entity<WebConfig>().Property(m => m.AddIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired()
       .HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);

      builder.Entity<WebConfig>().Property(m => m.LastTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired()
       .HasDefaultValue(ColumnType_DateTime);

      builder.Entity<WebConfig>().Property(m => m.LastIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired()
       .HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);

     #endregion 2017-09-28新增加
        }
        #endregion 表映射

        /// <summary>
        /// Builds one dictionary entry per listed property, in the same order as ModelCreating.
        /// Only ID is passed the extra true argument; every other property uses AddProperty's
        /// default.
        /// </summary>
        public static Dictionary<string, bool> GetDataColumn()
        {
            Dictionary<string, bool> fieldDic = new Dictionary<string, bool>();
      // fieldDic is reassigned from each AddProperty call, so the dictionary returned by the last
      // call is the one this method hands back.
      fieldDic = PropertyHelper.AddProperty<WebConfig>(fieldDic, m => m.ID, true);
      fieldDic = PropertyHelper.AddProperty<WebConfig>(fieldDic, m => m.Title);
      fieldDic = PropertyHelper.AddProperty<WebConfig>(fieldDic, m => m.Favicon);
      fieldDic = PropertyHelper.AddProperty<WebConfig>(fieldDic, m => m.LangFrom);
      fieldDic = PropertyHelper.AddProperty<WebConfig>(fieldDic, m => m.IPRedirectMode);
      fieldDic = PropertyHelper.AddProperty<WebConfig>(fieldDic, m => m.DefaultPage);
      fieldDic = PropertyHelper.AddProperty<WebConfig>(fieldDic, m => m.PushMode);
      fieldDic = PropertyHelper.AddProperty<WebConfig>(fieldDic, m => m.ShowTipsTime);
      fieldDic = PropertyHelper.AddProperty<WebConfig>(fieldDic, m => m.IsCheckIFrame);
      fieldDic = PropertyHelper.AddProperty<WebConfig>(fieldDic, m => m.RequireHttps);
      fieldDic = PropertyHelper.AddProperty<WebConfig>(fieldDic, m => m.HttpsDomain);
      fieldDic = PropertyHelper.AddProperty<WebConfig>(fieldDic, m => m.IsSelectTree);
      fieldDic = PropertyHelper.AddProperty<WebConfig>(fieldDic, m => m.isDeBug);
      fieldDic = PropertyHelper.AddProperty<WebConfig>(fieldDic, m => m.IsLogEFSql);
      fieldDic = PropertyHelper.AddProperty<WebConfig>(fieldDic, m => m.IsShowIPAddress);
      fieldDic = PropertyHelper.AddProperty<WebConfig>(fieldDic, m => m.IsJobLogMysql);
      fieldDic = PropertyHelper.AddProperty<WebConfig>(fieldDic, m => m.CustomUrlRedirectMode);
      fieldDic = PropertyHelper.AddProperty<WebConfig>(fieldDic, m => m.AddTime);
      fieldDic = PropertyHelper.AddProperty<WebConfig>(fieldDic, m => m.AddIp);
      fieldDic = PropertyHelper.AddProperty<WebConfig>(fieldDic, m => m.LastTime);
      fieldDic = PropertyHelper.AddProperty<WebConfig>(fieldDic, m => m.LastIp);

            return fieldDic;
        }

        /// <summary>
        /// On success this returns whatever ID the model holds after InsertEntity has run. On
        /// failure it returns -1, so callers must test for -1 before treating the result as a key.
        /// </summary>
        public static long Insert(WebConfig model)
        {
            bool isOK = WriteContext.InsertEntity<WebConfig>(model);
            if (isOK)
            {
                return model.ID;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Passes the whole model to UpdateEntity and returns its bool result unchanged.
        /// </summary>
        public static bool Update(WebConfig model)
        {
            return WriteContext.UpdateEntity<WebConfig>(model);
        }

        /// <summary>
        /// Deletes by a predicate on ID rather than by passing a loaded entity, and returns
        /// WriteContext's bool result.
        /// </summary>
        public static bool DeletebyId(long id)
        {
            return WriteContext.DeleteEntity<WebConfig>(model => model.ID == id);
        }

        public static bool DeleteList(IList<long> idlist)
        {
            // The id list is captured in the predicate and membership is tested with Contains. An
            // empty list gives a predicate that matches no rows.
            return WriteContext.DeleteEntity<WebConfig>(model => idlist.Contains(model.ID));
        }

        /// <summary>
        /// Queries GetAllList with 1 and an ID filter, then takes the first element. A null or
        /// empty result comes back as null, so callers must null-check it.
        /// </summary>
        public static WebConfig GetModelbyId(long Id)
        {
            IList<WebConfig> list = GetAllList(1, model => model.ID == Id);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }



    }
}
