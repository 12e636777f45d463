/*
 * Maps the SearchConfig entity to its table and offers static insert, update, delete and
 * single-row lookup calls over it. ModelCreating takes the table name from TableName and sets the
 * key and column rules. Writes go through the shared WriteContext, and the lookup goes through the
 * base class GetAllList. GetDataColumn lists the same eight columns and flags only ID, which is
 * also the key.
 */
using Lanravia.MySystemData;
using System;
using System.Collections.Generic;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using MySql.Data.MySqlClient;

namespace Lanravia.DAL
{
	public class SearchConfigServices : MySystemDataServiceBase<SearchConfig>
	{		public static string TableName()
		{
            // Lower-cases the type name, so the table is searchconfig; renaming the class renames
            // the table with it.
            return typeof(SearchConfig).Name.ToLower();
		}

		public override void ModelCreating(DbModelBuilder builder)
		{
            #region System.Data.Entity.DbModelBuilder

            builder.Entity<SearchConfig>().ToTable(SearchConfigServices.TableName());
            builder.Entity<SearchConfig>().HasKey(m => m.ID);
            builder.Entity<SearchConfig>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();

			// Every mapped property is marked required, and AddIp and LastIp below are capped at
			// 50 characters.
			builder.Entity<SearchConfig>().Property(m => m.IsRecord).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);

			builder.Entity<SearchConfig>().Property(m => m.DefaultStatus).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);

			builder.Entity<SearchConfig>().Property(m => m.MinCount).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);

			builder.Entity<SearchConfig>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(MySystemDataServiceBase<SearchConfig>.ColumnType_DateTime);

			builder.Entity<SearchConfig>().Property(m => m.AddIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(MySystemDataServiceBase<SearchConfig>.ColumnType_LimitText);

			builder.Entity<SearchConfig>().Property(m => m.LastTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(MySystemDataServiceBase<SearchConfig>.ColumnType_DateTime);

			builder.Entity<SearchConfig>().Property(m => m.LastIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(MySystemDataServiceBase<SearchConfig>.ColumnType_LimitText);

			#endregion
        }

        public static Dictionary<string, bool> GetDataColumn()
		{
			Dictionary<string, bool> colList = new Dictionary<string, bool>();

			// Names must stay unique, because Dictionary.Add throws ArgumentException on a
			// repeated key; ID is the only entry flagged true, matching the key set in
			// ModelCreating.
			colList.Add("ID", true);
			colList.Add("IsRecord", false);
			colList.Add("DefaultStatus", false);
			colList.Add("MinCount", false);
			colList.Add("AddTime", false);
			colList.Add("AddIp", false);
			colList.Add("LastTime", false);
			colList.Add("LastIp", false);
			return colList;
		}
		/// <summary>
		/// 插入数据
		/// </summary>
		public static long Insert(SearchConfig model)
		{
			// The ID is read from the model after InsertEntity reports success, so the caller gets
			// whatever key the entity holds at that point; -1 marks a failed insert.
			if (WriteContext.InsertEntity(model))
			{
				return model.ID;
			}
			return -1;
		}
		/// <summary>
		/// 更新数据
		/// </summary>
		public static bool Update(SearchConfig model)
		{
			return WriteContext.UpdateEntity(model);
		}
		/// <summary>
		/// 删除数据
		/// </summary>
		public static bool DeletebyId(long id)
		{
			return WriteContext.DeleteEntity<SearchConfig>(model => model.ID == id);
		}

		/// <summary>
		/// 删除数据
		/// </summary>
		public static bool DeleteList(IList<long> idlist)
		{
			// Deletes every row whose ID appears in idlist, so an empty list removes nothing.
			return WriteContext.DeleteEntity<SearchConfig>(model => idlist.Contains(model.ID));
		}


		public static SearchConfig GetModelbyId(long Id)
		{
			// Asks for at most one row matching the ID, with no ordering; null comes back when the
			// result is null or empty.
			var list = GetAllList(1, model => model.ID == Id, null, false);
			if (list != null && list.Count > 0)
				return list[0];
			return null;
		}
	}
}
