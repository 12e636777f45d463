/*
 * Maps the SearchKeys entity to its table and exposes static reads, writes, a bulk upsert and a
 * click counter. The mapping puts a unique index on Title and plain indexes on the columns used to
 * filter and sort. Writes go through WriteContext and reads through ReadContext. Every read, count
 * and expression delete receives the identity pre-operation from Include, so query shaping is
 * controlled in one place. Excel upserts a batch keyed by ID through BulkMerge, and UpdateClicks
 * raises Count in a single raw SQL statement built from TableName.
 */
using Lanravia.Models;
using Lanravia.MySystemData;
using System;
using System.Collections.Generic;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using MySql.Data.MySqlClient;
using Z.EntityFramework.Extensions;

namespace Lanravia.DAL
{
	public class SearchKeysServices : MySystemDataServiceBase<SearchKeys>
	{		public static string TableName()
		{
            // Yields searchkeys, which UpdateClicks also uses to build its SQL, so the mapped
            // table and the raw statement name the same table.
            return typeof(SearchKeys).Name.ToLower();
		}

		public override void ModelCreating(DbModelBuilder builder)
		{
            #region System.Data.Entity.DbModelBuilder

            builder.Entity<SearchKeys>().ToTable(SearchKeysServices.TableName());
            builder.Entity<SearchKeys>().HasKey(m => m.ID);
            builder.Entity<SearchKeys>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();

			builder.Entity<SearchKeys>().Property(m => m.WebInfoId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);

			// Title, AddIp and LastIp are limited to 50 characters, and every mapped property is
			// required.
			builder.Entity<SearchKeys>().Property(m => m.Title).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(MySystemDataServiceBase<SearchKeys>.ColumnType_LimitText);

			builder.Entity<SearchKeys>().Property(m => m.Count).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);

			builder.Entity<SearchKeys>().Property(m => m.IsTop).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);

			builder.Entity<SearchKeys>().Property(m => m.Status).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);

			builder.Entity<SearchKeys>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(MySystemDataServiceBase<SearchKeys>.ColumnType_DateTime);

			builder.Entity<SearchKeys>().Property(m => m.AddIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(MySystemDataServiceBase<SearchKeys>.ColumnType_LimitText);

			builder.Entity<SearchKeys>().Property(m => m.SortTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(MySystemDataServiceBase<SearchKeys>.ColumnType_DateTime);

			builder.Entity<SearchKeys>().Property(m => m.LastTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(MySystemDataServiceBase<SearchKeys>.ColumnType_DateTime);

			builder.Entity<SearchKeys>().Property(m => m.LastIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(MySystemDataServiceBase<SearchKeys>.ColumnType_LimitText);

            // Because of the unique index, any insert, update or merge that gives a second row an
            // existing Title fails at the database.
            builder.Entity<SearchKeys>().HasIndex(x => x.Title).IsUnique();
            builder.Entity<SearchKeys>().HasIndex(x => x.WebInfoId);
            builder.Entity<SearchKeys>().HasIndex(x => x.Status);
            builder.Entity<SearchKeys>().HasIndex(x => x.SortTime);
            builder.Entity<SearchKeys>().HasIndex(x => x.Count);
            #endregion
        }

        public static Dictionary<string, bool> GetDataColumn()
		{
			Dictionary<string, bool> colList = new Dictionary<string, bool>();

			// ID is the only entry flagged true, matching the key in ModelCreating; Add throws on
			// a repeated name.
			colList.Add("ID", true);
			colList.Add("WebInfoId", false);
			colList.Add("Title", false);
			colList.Add("Count", false);
			colList.Add("IsTop", false);
			colList.Add("Status", false);
			colList.Add("AddTime", false);
			colList.Add("AddIp", false);
			colList.Add("SortTime", false);
			colList.Add("LastTime", false);
			colList.Add("LastIp", false);
			return colList;
		}
		/// <summary>
		/// 插入数据
		/// </summary>
		public static long Insert(SearchKeys model)
		{
			// The ID is read after InsertEntity reports success, so it reflects the key the entity
			// holds then; -1 marks a failed insert.
			if (WriteContext.InsertEntity(model))
			{
				return model.ID;
			}
			return -1;
		}
		/// <summary>
		/// 插入多个数据
		/// </summary>
		public static bool InsertList(IList<SearchKeys> list)
		{
			return WriteContext.InsertListEntity(list);
		}
		/// <summary>
		/// 将多条数据导入数据库
		/// </summary>
		public static bool Excel(List<SearchKeys> list)
		{
			// A null or empty list counts as success without touching the database. Otherwise true
			// is returned once BulkMerge returns, and any exception it raises propagates to the
			// caller.
			bool flag = false;
			if (list != null && list.Count > 0)
			{
				// Rows are matched on ID. A list item whose ID exists gets only the listed columns
				// updated, and an unknown ID is inserted. For example, 4,500 items with a batch
				// size of 2,000 go out as batches of 2,000, 2,000 and 500.
				WriteContext.BulkMerge(list
					, options =>
					{
						// Values from the database are not mapped back onto the list items, so the
						// items do not pick up generated keys from the merge.
						options.AutoMapOutputDirection = false;
						//批处理大小
						options.BatchSize = 2000;
						// Makes the merge run on the class's own write context instead of one
						// created by the library.
						options.ContextFactory = context => WriteContext;
						//不存在执行插入
						options.InsertIfNotExists = true;
						//指定更新主键
						options.ColumnPrimaryKeyExpression = c => new { c.ID };
						//指定更新的列
                        options.ColumnInputExpression = c => new { c.WebInfoId, c.Title, c.Count, c.IsTop, c.Status, c.AddTime, c.AddIp, c.SortTime, c.LastTime, c.LastIp };
					});
				flag = true;
			}
			else
			{
				flag = true;
			}
			return flag;
		}
		/// <summary>
		/// 更新数据
		/// </summary>
		public static bool Update(SearchKeys model)
		{
			return WriteContext.UpdateEntity(model);
		}
		/// <summary>
		/// 更新多条数据
		/// </summary>
		public static bool UpdateList(IList<SearchKeys> list)
		{
			return WriteContext.UpdateListEntity(list);
		}
		/// <summary>
		/// 删除数据
		/// </summary>
		public static bool DeletebyId(long id)
		{
			return WriteContext.DeleteEntity<SearchKeys>(model => model.ID == id);
		}

		/// <summary>
		/// 删除数据
		/// </summary>
		public static bool DeleteList(IList<long> idlist)
		{
			// Deletes every row whose ID appears in idlist, so an empty list removes nothing.
			return WriteContext.DeleteEntity<SearchKeys>(model => idlist.Contains(model.ID));
		}

        public static SearchKeys GetModelbyIdAsNoTracking(long Id)
        {
            // Skips Include and calls a GetDataEntity overload directly with the ID selector and
            // true; null is returned when no row matches.
            var List = ReadContext.GetDataEntity<SearchKeys>(1, model => model.ID == Id, model => model.ID, true);
            if (List != null && List.Count > 0)
                return List[0];
            return null;
        }
		public static SearchKeys GetModelbyId(long Id)
		{
			// Goes through this class's GetAllList, so Include is applied, ordering by ID with the
			// default isDesc of false.
			var List = GetAllList(1, model => model.ID == Id, model => model.ID);
			if (List != null && List.Count > 0)
				return List[0];
			return null;
		}

		public static PreOperation<SearchKeys> Include()
		{
			// Returns the query unchanged. Every read, count and expression delete in this class
			// passes this delegate, so adding eager loads or filters here changes all of them
			// together.
			return (IQueryable<SearchKeys> list) =>
			{
				return list;
			};
		}
		/// <summary>
		/// 根据实体删除
		/// </summary>
		public static bool DeleteList(Expression<Func<SearchKeys, bool>> expression)
		{
			// Removes every row the expression matches, so a condition true for all rows empties
			// the table.
			return WriteContext.DeleteEntity<SearchKeys>(expression, Include());
		}

		/// <summary>
		/// 取出符合条件的数据记录数
		/// </summary>
		/// <param name="linqWhere">linq查询条件</param>
		public static long GetCount(Expression<Func<SearchKeys, bool>> linqWhere = null)
		{
			return ReadContext.CountEntity(linqWhere, Include());
		}
		/// <summary>
		/// 取前面指定条数数据
		/// </summary>
		/// <param name="pageSize">每页大小</param>
		/// <param name="pageIndex">当前页码</param>
		/// <param name="doCount">符合查询条件数据的总记录数</param>
		/// <param name="keySelector">排序的条件</param>
		/// <param name="isDesc">排序方式</param>
		/// <param name="linqWhere">linq查询条件</param>
		public static IList<SearchKeys> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<Func<SearchKeys, object>> keySelector = null, bool isDesc = false, Expression<Func<SearchKeys, bool>> linqWhere = null)
		{
			// The callee's out argument overwrites this zero; afterwards doCount holds the total
			// number of matching rows, not the length of the returned page.
			doCount = 0;
			return ReadContext.GetDataPageEntity(pageSize, pageIndex, out doCount, keySelector, isDesc, linqWhere, Include());
		}

		/// <summary>
		/// 取前面指定条数数据
		/// </summary>
		/// <param name="pageSize">每页大小</param>
		/// <param name="pageIndex">当前页码</param>
		/// <param name="doCount">符合查询条件数据的总记录数</param>
		/// <param name="linqOrder">排序方式字段:true=倒序，false=正序</param>
		/// <param name="linqWhere">linq查询条件</param>
		public static IList<SearchKeys> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<SearchKeys, object>>, bool> linqOrder, Expression<Func<SearchKeys, bool>> linqWhere = null)
		{
			// Same paging as above, but each dictionary entry pairs a sort selector with its
			// direction instead of a single selector and isDesc.
			doCount = 0;
			return ReadContext.GetDataPageEntity(pageSize, pageIndex, out doCount, linqOrder, linqWhere, Include());
		}


		/// <summary>
		/// 取前面指定条数数据
		/// </summary>
		/// <param name="count">取数据量</param>
		/// <param name="linqWhere">linq查询条件</param>
		/// <param name="keySelector">排序的条件</param>
		/// <param name="isDesc">排序方式</param>
		public static IList<SearchKeys> GetAllList(int count = 0, Expression<Func<SearchKeys, bool>> linqWhere = null, Expression<Func<SearchKeys, object>> keySelector = null, bool isDesc = false)
		{
			return ReadContext.GetDataEntity(count, linqWhere, Include(), keySelector, isDesc);
		}

		/// <summary>
		/// 取前面指定条数数据
		/// </summary>
		/// <param name="count">取数据量</param>
		/// <param name="linqWhere">linq查询条件</param>
		/// <param name="linqOrder">排序方式字段:true=倒序，false=正序</param>
		public static IList<SearchKeys> GetAllList(int count, Expression<Func<SearchKeys, bool>> linqWhere, Dictionary<Expression<Func<SearchKeys, object>>, bool> linqOrder)
		{
			return ReadContext.GetDataEntity(count, linqWhere, Include(), linqOrder);
		}
		/// <summary>
		/// 点击数量
		/// </summary>
		public static long UpdateClicks(long Id)
		{
			//更新数据
			string strSql = string.Format("update {0} as a set ", TableName());
            // The increment happens inside one UPDATE, so concurrent clicks each add 1 instead of
            // overwriting a value read earlier. For Id 42 the text becomes "update searchkeys as a
            // set  Count =Count+1  where id=42".
            strSql += " Count =Count+1 ";
			strSql += " where id=" + Id.ToString();
            // An Id with no matching row changes nothing; the result of ExecuteSqlCommand is
            // passed back unchanged.
            return WriteContext.ExecuteSqlCommand(strSql);
		}
	}
}
