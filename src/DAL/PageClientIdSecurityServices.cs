/*
 * Maps the PageClientIdSecurity entity for Entity Framework and wraps its basic data access in
 * static helpers. ModelCreating names the table through TableName, makes ID the key, sets Unicode,
 * required, length and default options per column, and indexes clientId. GetDataColumn lists the
 * same nine columns by name. Insert, Update and both delete methods pass the entity or an ID
 * predicate to the shared WriteContext of MySystemDataServiceBase and return its result.
 * GetModelbyId reads through the inherited GetAllList.
 */
using Lanravia.Enum;
using Lanravia.MySystemData;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Lanravia.DAL
{
    public class PageClientIdSecurityServices : MySystemDataServiceBase<Lanravia.Models.PageClientIdSecurity>
    {
        /// <summary>
        /// Lower-cases the entity type name, so PageClientIdSecurity maps to the table
        /// pageclientidsecurity. ModelCreating uses this name, so renaming the model class also
        /// renames the table.
        /// </summary>
        public static string TableName()
        {
            Type MyType = typeof(Lanravia.Models.PageClientIdSecurity);
            return MyType.Name.ToLower();
        }

        public override void ModelCreating(DbModelBuilder builder)
        {
            #region 表结构设置

            builder.Entity<Lanravia.Models.PageClientIdSecurity>().ToTable(TableName());
            #region 主键设置
            builder.Entity<Lanravia.Models.PageClientIdSecurity>().HasKey(m => m.ID);
            
            builder.Entity<Lanravia.Models.PageClientIdSecurity>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();
            #endregion

            builder.Entity<Lanravia.Models.PageClientIdSecurity>().Property(m => m.clientId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);

            builder.Entity<Lanravia.Models.PageClientIdSecurity>().Property(m => m.banType).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);

            // deblockingTime is the only property here configured without IsRequired.
            builder.Entity<Lanravia.Models.PageClientIdSecurity>().Property(m => m.deblockingTime).IsUnicode(MyDataHelperAbstract.IsUnicode).HasDefaultValue(ColumnType_DateTime);

            builder.Entity<Lanravia.Models.PageClientIdSecurity>().Property(m => m.childIpOperate).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);

            builder.Entity<Lanravia.Models.PageClientIdSecurity>().Property(m => m.ipMinute).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);

            builder.Entity<Lanravia.Models.PageClientIdSecurity>().Property(m => m.comment).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);

            builder.Entity<Lanravia.Models.PageClientIdSecurity>().Property(m => m.addTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);

            builder.Entity<Lanravia.Models.PageClientIdSecurity>().Property(m => m.addIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            
            // clientId is the only column that gets an index besides the key.
            builder.Entity<Lanravia.Models.PageClientIdSecurity>().HasIndex(m => m.clientId);
            #endregion
        }

        /// <summary>
        /// Returns column names in mapping order, with true only for ID, the column ModelCreating
        /// makes the key. Each call builds a new dictionary.
        /// </summary>
        public static Dictionary<string, bool> GetDataColumn()
        {
            Dictionary<string, bool> dataColumns = new Dictionary<string, bool>();
            dataColumns.Add("ID", true);
            dataColumns.Add("clientId", false);
            dataColumns.Add("banType", false);
            dataColumns.Add("deblockingTime", false);
            dataColumns.Add("childIpOperate", false);
            dataColumns.Add("ipMinute", false);
            dataColumns.Add("comment", false);
            dataColumns.Add("addTime", false);
            dataColumns.Add("addIp", false);

            return dataColumns;
        }

        /// <summary>
        /// Returns model.ID as it stands after a successful InsertEntity, or -1 when InsertEntity
        /// reports failure.
        /// </summary>
        public static long Insert(Lanravia.Models.PageClientIdSecurity model)
        {
            if (MySystemDataServiceBase.WriteContext.InsertEntity(model))
                return model.ID;

            return -1;
        }

        public static bool Update(Lanravia.Models.PageClientIdSecurity model)
        {
            return MySystemDataServiceBase.WriteContext.UpdateEntity(model);
        }

        public static bool DeletebyId(long id)
        {
            return MySystemDataServiceBase.WriteContext.DeleteEntity<Lanravia.Models.PageClientIdSecurity>(model => model.ID == id);
        }

        public static bool DeleteList(IList<long> idlist)
        {
            // Deletes every row whose ID appears in idlist in one DeleteEntity call. An empty list
            // gives a predicate that matches no row.
            return MySystemDataServiceBase.WriteContext.DeleteEntity<Lanravia.Models.PageClientIdSecurity>(model => idlist.Contains(model.ID));
        }

        public static Lanravia.Models.PageClientIdSecurity GetModelbyId(long Id)
        {
            // Calls GetAllList with 1, an exact-ID filter and ID ordering. Because ID is the key,
            // at most one row can match. A null or empty result becomes null.
            IList<Lanravia.Models.PageClientIdSecurity> modelList = GetAllList(1, model => model.ID == Id, model => model.ID, false);

            if (modelList != null && modelList.Count > 0)
                return modelList[0];

            return null;
        }
    }
}
