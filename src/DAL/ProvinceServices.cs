/*
 * Maps Province to the lowercased-name table "province" with a required link to Country. It offers
 * insert, update, delete and single-row lookup. Writes go through WriteContext entity methods,
 * using a model or a predicate rather than command lists. The lookup reads through GetAllList.
 */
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
    /// Province
    /// </summary>
    public class ProvinceServices : MySystemDataServiceBase<Province>
    {

        public static string TableName() { return typeof(Province).Name.ToLower(); }

        public override void ModelCreating(DbModelBuilder builder)
        {
            #region
            builder.Entity<Province>().ToTable(TableName());
            builder.Entity<Province>().HasKey(m => m.ID);
            builder.Entity<Province>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();
            // countryId is required and has no default, so every row must set it explicitly.
            builder.Entity<Province>().Property(m => m.countryId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();
            builder.Entity<Province>().Property(m => m.title).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<Province>().Property(m => m.addTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<Province>().Property(m => m.addIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<Province>().Property(m => m.lastTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<Province>().Property(m => m.lastIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            #endregion

            #region
            // Each province must reference one country, and deleting that country cascades to
            // delete its provinces.
            builder.Entity<Province>().HasRequired(x => x.Country).WithMany().HasForeignKey(f => f.countryId).WillCascadeOnDelete(true);
            #endregion
        }

        #region DataColumn

        /// <summary>
        /// DataColumn
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, bool> GetDataColumn()
        {
            // Column names are lowercase except ID, matching the entity's property names; the key
            // entry comes first.
            return new Dictionary<string, bool>
            {
                //需要处理的字段，true为为主键，必须在the first
                {"ID",true},
                //需要处理的字段。
                {"countryId",false},
                {"title",false},
                //需要处理的字段。
                {"addTime",false},
                {"addIp",false},
                {"lastTime",false},
                {"lastIp",false}
            };
        }

        #endregion

        #region Add

        /// <summary>
        /// 添加数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static int Insert(Province model)
        {
            // On success returns model.ID as it stands on the model after InsertEntity; on failure
            // returns -1.
            if (MySystemDataServiceBase.WriteContext.InsertEntity(model))
            {
                return model.ID;
            }
            return -1;
        }

        #endregion

        #region Edit
        public static bool Update(Province model)
        {
            return MySystemDataServiceBase.WriteContext.UpdateEntity(model);
        }
        #endregion

        #region Delete

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool DeletebyId(long id)
        {
            // Deletes by predicate with no include operation, unlike the PermissionsAdmin deletes.
            return MySystemDataServiceBase.WriteContext.DeleteEntity<Province>(model => model.ID == id);
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="idlist"></param>
        /// <returns></returns>
        public static bool DeleteList(IList<long> idlist)
        {

            // Contains inside the expression is matched against the id list, so an empty list
            // matches no rows.
            return MySystemDataServiceBase.WriteContext.DeleteEntity<Province>(model => idlist.Contains(model.ID));
        }


        #endregion

        #region Find

        #region GetModelbyId

        /// <summary>
        /// 查询单条记录
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public static Province GetModelbyId(long Id)
        {
            // Asks for at most one row with this ID, ordered by ID ascending; returns null when
            // nothing matches.
            IList<Province> list = GetAllList(1, model => model.ID == Id, model => model.ID, false);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

        #endregion

        #endregion
    }
}
