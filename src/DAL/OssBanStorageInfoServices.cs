/*
 * Maps the OssBanStorageInfo entity to its table and provides static helpers to read, write and
 * delete its rows. ModelCreating sets the table name, the ID key, per-column settings and a unique
 * index on ban type plus hash. GetDataColumn lists the same columns by name. Writes go through the
 * WriteContext that comes from the base class, and the single-row lookup uses the inherited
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
    ///  OssBanStorageInfoServices
    /// </summary>
    public class OssBanStorageInfoServices : MySystemDataServiceBase<OssBanStorageInfo>
    {


        #region 表名以及配置$

        /// <summary>
        /// 表名.
        /// </summary>
        public static string TableName()
        {
            // Lowercases the entity's class name, so OssBanStorageInfo becomes the table name
            // ossbanstorageinfo, which ModelCreating then uses.
            return typeof(Models.OssBanStorageInfo).Name.ToLower();
        }
        /// <summary>
        /// 创建索引.
        /// </summary>
        /// <param name="builder"></param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            // Binds the entity to the lowercase table and makes ID the primary key, which the ID
            // lookups and deletes below filter on.
            builder.Entity<Models.OssBanStorageInfo>().ToTable(TableName());
            builder.Entity<Models.OssBanStorageInfo>().HasKey(m => m.ID);

            builder.Entity<Models.OssBanStorageInfo>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();
            // Ban type is stored through the enum column helper and falls back to OssBanType.Hash值
            // when no value is given.
            builder.Entity<Models.OssBanStorageInfo>().Property(m => m.BanType).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(Lanravia.Enum.OssBanType.Hash值);
            // Hash is capped at 200 characters and, together with BanType, forms the unique index
            // set at the end of this method.
            builder.Entity<Models.OssBanStorageInfo>().Property(m => m.Hash).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200).HasColumnType(ColumnType_LimitText);
            builder.Entity<Models.OssBanStorageInfo>().Property(m => m.IsAutoDelete).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);
            // DateTime.Now is read once when ModelCreating runs, so the default is a fixed moment
            // one year before that call, not one year before each insert.
            builder.Entity<Models.OssBanStorageInfo>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(DateTime.Now.AddYears(-1)).HasColumnType("datetime");
            builder.Entity<Models.OssBanStorageInfo>().Property(m => m.AddIP).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasColumnType(ColumnType_LimitText);
            // Gets the same kind of one-year-back default as AddTime, taken from a separate read
            // of the clock.
            builder.Entity<Models.OssBanStorageInfo>().Property(m => m.LastTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(DateTime.Now.AddYears(-1)).HasColumnType("datetime");
            builder.Entity<Models.OssBanStorageInfo>().Property(m => m.LastIP).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasColumnType(ColumnType_LimitText);

             // The index is unique on the pair, so one hash may appear under several ban types,
             // but a second row with the same BanType and Hash is rejected by the database.
             builder.Entity<Models.OssBanStorageInfo>().HasIndex(m => new { m.BanType, m.Hash }).IsUnique();
        }

        /// <summary>
        /// 获取表的字段.
        /// </summary>
        public static Dictionary<string, bool> GetDataColumn()
        {
            // Lists every mapped property by name, and ID is the only entry flagged true, matching
            // the key set in ModelCreating.
            return new Dictionary<string, bool>().AddProperty<Models.OssBanStorageInfo>(m => m.ID, true)
                .AddProperty<Models.OssBanStorageInfo>(m => m.BanType, false)
                .AddProperty<Models.OssBanStorageInfo>(m => m.Hash, false)
                .AddProperty<Models.OssBanStorageInfo>(m => m.IsAutoDelete, false)
                .AddProperty<Models.OssBanStorageInfo>(m => m.AddTime, false)
                .AddProperty<Models.OssBanStorageInfo>(m => m.AddIP, false)
                .AddProperty<Models.OssBanStorageInfo>(m => m.LastTime, false)
                .AddProperty<Models.OssBanStorageInfo>(m => m.LastIP, false);
        }

        /// <summary>
        /// 插入数据.
        /// </summary>
        public static long Insert(Models.OssBanStorageInfo model)
        {
            // Returns the model's ID only when InsertEntity reports success, and returns -1 to
            // tell callers that the insert failed.
            if (WriteContext.InsertEntity(model))
            {
                return model.ID;
            }
            return -1;
        }
        /// <summary>
        /// 更新数据.
        /// </summary>
        public static bool Update(Models.OssBanStorageInfo model)
        {
            return WriteContext.UpdateEntity(model); 
        }

        /// <summary>
        /// 批量更新数据.
        /// </summary>
        public static bool UpdateList(IList<Models.OssBanStorageInfo> list)
        {
            return WriteContext.UpdateListEntity<Models.OssBanStorageInfo>(list); 
        }


        /// <summary>
        /// 批量 插入或 更新
        /// </summary>
        public static bool InsertOrUpdate(IList<KeyValuePair<bool, Models.OssBanStorageInfo>> list)
        {
            // Each pair couples a bool with an entity, and the whole list goes to WriteContext in
            // one call that yields a single success flag.
            return WriteContext.InsertOrUpdateListEntity(list);
        }

        /// <summary>
        /// 删除数据.
        /// </summary>
        public static bool DeletebyId(long id)
        {
            // Deletes by predicate rather than by loaded entity, so an ID with no row matches
            // nothing.
            return WriteContext.DeleteEntity<Models.OssBanStorageInfo>(model => model.ID == id);
        }

        public static bool DeleteList(IList<long> idlist)
        {
            // Matches only rows whose ID appears in idlist, so an empty list matches no rows.
            return WriteContext.DeleteEntity<Models.OssBanStorageInfo>(model => idlist.Contains(model.ID));
        }
         
        #endregion



        #region 公布方法$

        /// <summary>
        /// 根据ID获取OssBanStorageInfo模型
        /// </summary>
        public static Models.OssBanStorageInfo GetModelbyId(long Id)
        {
            // Asks GetAllList for rows with this ID, passing a count of 1 and ordering by ID, then
            // returns the first row, or null when the result is null or empty.
            var list = GetAllList(1, model => model.ID == Id, model => model.ID);
            return list != null && list.Count > 0 ? list[0] : null;
        }

        #endregion
    }
}
