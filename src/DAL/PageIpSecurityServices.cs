/*
 * Maps the PageIpSecurity entity for Entity Framework and wraps its basic data access in static
 * helpers. ModelCreating names the table through TableName, makes ID the key, configures each
 * column, and marks banType with HasEnumColumnType. It also builds two separate single-column
 * indexes, on ipAddress and on clientId. GetDataColumn lists the same eight columns. The write
 * methods pass the entity or an ID predicate to the shared WriteContext and return its result, and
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
    public class PageIpSecurityServices : MySystemDataServiceBase<Lanravia.Models.PageIpSecurity>
    {
        /// <summary>
        /// Lower-cases the entity type name, so PageIpSecurity maps to the table pageipsecurity.
        /// Renaming the model class changes the table name that ModelCreating uses.
        /// </summary>
        public static string TableName()
        {
            Type MyType = typeof(Lanravia.Models.PageIpSecurity);
            return MyType.Name.ToLower();
        }

        public override void ModelCreating(DbModelBuilder builder)
        {
            #region 表结构设置

            builder.Entity<Lanravia.Models.PageIpSecurity>().ToTable(TableName());
            #region 主键设置
            builder.Entity<Lanravia.Models.PageIpSecurity>().HasKey(m => m.ID);
            
            builder.Entity<Lanravia.Models.PageIpSecurity>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();
            #endregion

            builder.Entity<Lanravia.Models.PageIpSecurity>().Property(m => m.ipAddress).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);

            builder.Entity<Lanravia.Models.PageIpSecurity>().Property(m => m.banType).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(0);

            // deblockingTime is the only property here configured without IsRequired.
            builder.Entity<Lanravia.Models.PageIpSecurity>().Property(m => m.deblockingTime).IsUnicode(MyDataHelperAbstract.IsUnicode).HasDefaultValue(ColumnType_DateTime);

            builder.Entity<Lanravia.Models.PageIpSecurity>().Property(m => m.clientId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);

            builder.Entity<Lanravia.Models.PageIpSecurity>().Property(m => m.comment).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);

            builder.Entity<Lanravia.Models.PageIpSecurity>().Property(m => m.addTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);

            builder.Entity<Lanravia.Models.PageIpSecurity>().Property(m => m.addIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            
            // These are two independent indexes, not one composite index, so a filter on either
            // column alone can use its own index.
            builder.Entity<Lanravia.Models.PageIpSecurity>().HasIndex(m => m.ipAddress);
            builder.Entity<Lanravia.Models.PageIpSecurity>().HasIndex(m => m.clientId);
            #endregion
        }

        /// <summary>
        /// Returns column names in mapping order, with true only for ID, the key set in
        /// ModelCreating. Each call returns a newly built dictionary.
        /// </summary>
        public static Dictionary<string, bool> GetDataColumn()
        {
            Dictionary<string, bool> dataColumns = new Dictionary<string, bool>();
            dataColumns.Add("ID", true);
            dataColumns.Add("ipAddress", false);
            dataColumns.Add("banType", false);
            dataColumns.Add("deblockingTime", false);
            dataColumns.Add("clientId", false);
            dataColumns.Add("comment", false);
            dataColumns.Add("addTime", false);
            dataColumns.Add("addIp", false);

            return dataColumns;
        }

        /// <summary>
        /// Returns model.ID as it stands after a successful InsertEntity, or -1 when InsertEntity
        /// reports failure.
        /// </summary>
        public static long Insert(Lanravia.Models.PageIpSecurity model)
        {
            if (MySystemDataServiceBase.WriteContext.InsertEntity(model))
                return model.ID;

            return -1;
        }

        public static bool Update(Lanravia.Models.PageIpSecurity model)
        {
            return MySystemDataServiceBase.WriteContext.UpdateEntity(model);
        }

        public static bool DeletebyId(long id)
        {
            return MySystemDataServiceBase.WriteContext.DeleteEntity<Lanravia.Models.PageIpSecurity>(model => model.ID == id);
        }

        public static bool DeleteList(IList<long> idlist)
        {
            // Removes all rows whose ID is in idlist in a single DeleteEntity call. An empty list
            // matches nothing.
            return MySystemDataServiceBase.WriteContext.DeleteEntity<Lanravia.Models.PageIpSecurity>(model => idlist.Contains(model.ID));
        }

        public static Lanravia.Models.PageIpSecurity GetModelbyId(long Id)
        {
            // Calls GetAllList with 1, an exact-ID filter and ID ordering. Since ID is the key, a
            // null or empty result yields null, and otherwise the single match is returned.
            IList<Lanravia.Models.PageIpSecurity> modelList = GetAllList(1, model => model.ID == Id, model => model.ID, false);

            if (modelList != null && modelList.Count > 0)
                return modelList[0];

            return null;
        }
    }
}
