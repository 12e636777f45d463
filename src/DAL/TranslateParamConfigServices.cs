/*
 * Maps the TranslateParamConfig entity, which holds a Mode together with an AppId, Secret and
 * Comment, onto a table and provides static helpers to insert, update, delete and fetch rows by
 * ID. ModelCreating sets the table name, the ID key, per-column limits and a unique index on Mode.
 * The helpers write through WriteContext and read through the inherited GetAllList. GetDataColumn
 * lists the column names with only ID flagged true.
 */
using Lanravia.MySystemData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;


namespace Lanravia.DAL
{
	public class TranslateParamConfigServices : MySystemData.MySystemDataServiceBase<TranslateParamConfig>
	{
		/// <summary>
		/// Lowercases the type name, so this entity maps to the table translateparamconfig.
		/// </summary>
		public static string TableName()
		{
			return typeof(TranslateParamConfig).Name.ToLower();
		}
		public override void ModelCreating(System.Data.Entity.DbModelBuilder builder)
		{
			// 设置表名
			builder.Entity<TranslateParamConfig>().ToTable(TranslateParamConfigServices.TableName());

			// 主键
			builder.Entity<TranslateParamConfig>().HasKey(m => m.ID);

			var p_ID = builder.Entity<TranslateParamConfig>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();

			var p_Mode = builder.Entity<TranslateParamConfig>().Property(m => m.Mode).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);

			// The unique index lets each Mode value appear in at most one row, so a Mode
			// identifies a single parameter set, and any write that repeats an existing Mode
			// conflicts with the index.
			builder.Entity<TranslateParamConfig>().HasIndex(m => m.Mode).IsUnique();

			// AppId and Secret are required and capped at 100 characters each.
			var p_AppId = builder.Entity<TranslateParamConfig>().Property(m => m.AppId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);

			var p_Secret = builder.Entity<TranslateParamConfig>().Property(m => m.Secret).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);

			// Comment has no length cap set here, unlike the other text columns.
			var p_Comment = builder.Entity<TranslateParamConfig>().Property(m => m.Comment).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);

			var p_AddTime = builder.Entity<TranslateParamConfig>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);

			var p_AddIp = builder.Entity<TranslateParamConfig>().Property(m => m.AddIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);

			var p_LastTime = builder.Entity<TranslateParamConfig>().Property(m => m.LastTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);

			var p_LastIp = builder.Entity<TranslateParamConfig>().Property(m => m.LastIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);

		}
		/// <summary>
		/// 获取数据表头参数
		/// </summary>
		/// <returns></returns>
		public static Dictionary<string, bool> GetDataColumn()
		{
			return new Dictionary<string, bool> {
				{ "ID", true },
				{ "Mode", false },
				{ "AppId", false },
				{ "Secret", false },
				{ "Comment", false },
				{ "AddTime", false },
				{ "AddIp", false },
				{ "LastTime", false },
				{ "LastIp", false }, };
		}

		/// <summary>
		/// 插入实体对象，返回主键
		/// </summary>
		public static long Insert(TranslateParamConfig model)
		{
			// On success the model's ID is returned; -1 signals that InsertEntity reported
			// failure.
			if (WriteContext.InsertEntity<TranslateParamConfig>(model)) { return model.ID; }
			return -1;
		}

		/// <summary>
		/// 更新实体对象
		/// </summary>
		/// <param name="model"></param>
		/// <returns></returns>
		public static bool Update(TranslateParamConfig model)
		{
			return WriteContext.UpdateEntity<TranslateParamConfig>(model);
		}

		/// <summary>
		/// 删除指定对象
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static bool DeletebyId(long id)
		{
			// Deletes by predicate rather than by a loaded entity, so an ID with no row simply
			// matches nothing.
			return WriteContext.DeleteEntity<TranslateParamConfig>(model => model.ID == id);
		}

		/// <summary>
		/// 删除指定对象集合
		/// </summary>
		public static bool DeleteList(IList<long> idlist)
		{
			// All IDs go into a single predicate; an empty list matches no rows.
			return WriteContext.DeleteEntity<TranslateParamConfig>(model => idlist.Contains(model.ID));
		}

		/// <summary>
		/// 主键查询
		/// </summary>
		/// <param name="Id"></param>
		/// <returns></returns>
		public static TranslateParamConfig GetModelbyId(long Id)
		{
			// Returns the first row of the ID-filtered list, or null when the list is null or
			// empty; an ID selector is passed as the third argument where the other service passes
			// null.
			var templist = GetAllList(1, model => model.ID == Id, model => model.ID, false);
			if (templist != null && templist.Count > 0) { return templist[0]; }
			return null;
		}
	}
}
