/*
 * Maps the TranslateConfig entity onto a table and provides static helpers to insert, update,
 * delete and fetch rows by ID. ModelCreating receives the model builder and sets the table name
 * from TableName, the ID key and per-column limits. The static helpers write through WriteContext
 * and read through the inherited GetAllList.
 */
using Lanravia.MySystemData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;


namespace Lanravia.DAL
{
	public class TranslateConfigServices : MySystemData.MySystemDataServiceBase<TranslateConfig>
	{
		/// <summary>
		/// Derives the table name by lowercasing the entity type name, so TranslateConfig maps to
		/// translateconfig; ModelCreating uses this same method, which keeps the mapping and any
		/// other caller in agreement.
		/// </summary>
		public static string TableName()
		{
			return typeof(TranslateConfig).Name.ToLower();
		}
		public override void ModelCreating(System.Data.Entity.DbModelBuilder builder)
		{
			// 设置表名
			builder.Entity<TranslateConfig>().ToTable(TranslateConfigServices.TableName());

			// 主键
			builder.Entity<TranslateConfig>().HasKey(m => m.ID);

			var p_ID = builder.Entity<TranslateConfig>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();

			// Mode is required and capped at 100 characters; the two IP columns below are capped
			// at 50.
			var p_Mode = builder.Entity<TranslateConfig>().Property(m => m.Mode).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);

			var p_QPS = builder.Entity<TranslateConfig>().Property(m => m.QPS).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);

			var p_Status = builder.Entity<TranslateConfig>().Property(m => m.Status).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);

			var p_AddTime = builder.Entity<TranslateConfig>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);

			var p_AddIp = builder.Entity<TranslateConfig>().Property(m => m.AddIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);

			var p_LastTime = builder.Entity<TranslateConfig>().Property(m => m.LastTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);

			var p_LastIp = builder.Entity<TranslateConfig>().Property(m => m.LastIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);

		}
		/// <summary>
		/// 获取数据表头参数
		/// </summary>
		/// <returns></returns>
		public static Dictionary<string, bool> GetDataColumn()
		{
			// Keys are column names, and ID is the only entry set to true.
			return new Dictionary<string, bool> {
				{ "ID", true },
				{ "Mode", false },
				{ "QPS", false },
				{ "Status", false },
				{ "addTime", false },
				{ "addIp", false },
				{ "lastTime", false },
				{ "lastIp", false }, };
		}

		/// <summary>
		/// 插入实体对象，返回主键
		/// </summary>
		public static long Insert(TranslateConfig model)
		{
			// The ID is read from the model after a successful insert; a failed insert yields -1,
			// which callers must check for before using the result as a key.
			if (WriteContext.InsertEntity<TranslateConfig>(model)) { return model.ID; }
			return -1;
		}

		/// <summary>
		/// 更新实体对象
		/// </summary>
		/// <param name="model"></param>
		/// <returns></returns>
		public static bool Update(TranslateConfig model)
		{
			return WriteContext.UpdateEntity<TranslateConfig>(model);
		}

		/// <summary>
		/// 删除指定对象
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static bool DeletebyId(long id)
		{
			return WriteContext.DeleteEntity<TranslateConfig>(model => model.ID == id);
		}

		/// <summary>
		/// 删除指定对象集合
		/// </summary>
		public static bool DeleteList(IList<long> idlist)
		{
			// The whole ID list becomes one delete predicate, so an empty list matches no rows.
			return WriteContext.DeleteEntity<TranslateConfig>(model => idlist.Contains(model.ID));
		}

		/// <summary>
		/// 主键查询
		/// </summary>
		/// <param name="Id"></param>
		/// <returns></returns>
		public static TranslateConfig GetModelbyId(long Id)
		{
			// Looks the row up through the inherited list query filtered on ID and returns its
			// first element, or null when the list is null or empty.
			var templist = GetAllList(1, model => model.ID == Id, null, false);
			if (templist != null && templist.Count > 0) { return templist[0]; }
			return null;
		}
	}
}
