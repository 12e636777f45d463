/*
 * Maps the OssStorageMonitor entity to a database table and gives static insert, update, delete
 * and lookup helpers for it. ModelCreating sets the table name from TableName, the key and
 * per-column rules, and GetDataColumn lists the same 18 columns in the same order with only ID
 * flagged true. Every write goes through WriteContext from the base class, and the ID lookup goes
 * through the inherited GetAllList, so this class keeps no state of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity.ModelConfiguration.Configuration;
using Lanravia.Models;
using System.Data.Entity.Migrations;
using Lanravia.MySystemData;
using System.Data.Entity;

namespace Lanravia.DAL
{
	public class OssStorageMonitorServices : MySystemDataServiceBase<OssStorageMonitor>
	{
		#region 表名
		/// <summary>
		/// 返回表名
		/// </summary>
		/// <returns></returns>
		public static string TableName()
		{
			// The table name is the entity type's name in lower case, so OssStorageMonitor gives
			// "ossstoragemonitor"; ModelCreating relies on this, so renaming the class renames the
			// table.
			return typeof(OssStorageMonitor).Name.ToLower();
		}
		#endregion

		#region 重载点
		#region 实体配置构造
		/// <summary>
		/// 实体配置构造
		/// </summary>
		/// <param name="builder">实体构造</param>
		public override void ModelCreating(DbModelBuilder builder)
		{
			builder.Entity<OssStorageMonitor>().ToTable(TableName());

			// ID is the only key column; the ID-based delete and lookup methods below filter on
			// it.
			builder.Entity<OssStorageMonitor>().HasKey(m => m.ID);
			builder.Entity<OssStorageMonitor>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();
			// Text columns get a maximum length of 200 and ColumnType_LimitText as their default.
			// AddIp and LastIp are the exceptions, with a maximum length of 50.
			builder.Entity<OssStorageMonitor>().Property(m => m.UploadMode).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
			builder.Entity<OssStorageMonitor>().Property(m => m.Title).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
			builder.Entity<OssStorageMonitor>().Property(m => m.Marker).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
			// Numeric columns default to 0 and flag columns to false, so every column is required
			// and has a default.
			builder.Entity<OssStorageMonitor>().Property(m => m.Limit).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
			builder.Entity<OssStorageMonitor>().Property(m => m.MinSize).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
			builder.Entity<OssStorageMonitor>().Property(m => m.MaxSize).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
			builder.Entity<OssStorageMonitor>().Property(m => m.Prefix).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
			builder.Entity<OssStorageMonitor>().Property(m => m.IsDownload).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);
			builder.Entity<OssStorageMonitor>().Property(m => m.DownloadDir).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
			builder.Entity<OssStorageMonitor>().Property(m => m.RunStatus).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);
			builder.Entity<OssStorageMonitor>().Property(m => m.IntervalTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
			// The time columns NextTime, AddTime and LastTime take ColumnType_DateTime as their
			// default instead of a literal value.
			builder.Entity<OssStorageMonitor>().Property(m => m.NextTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
			builder.Entity<OssStorageMonitor>().Property(m => m.Status).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);
			builder.Entity<OssStorageMonitor>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
			builder.Entity<OssStorageMonitor>().Property(m => m.AddIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
			builder.Entity<OssStorageMonitor>().Property(m => m.LastTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
			builder.Entity<OssStorageMonitor>().Property(m => m.LastIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
		}
		#endregion

		#region 数据字段集合

		/// <summary>
		/// 数据字段集合
		/// </summary>
		/// <returns></returns>
		public static Dictionary<string, bool> GetDataColumn()
		{
			// Only ID is marked true; the other 17 properties are marked false. The entries follow
			// the same order as the mappings in ModelCreating, so a new column should be added in
			// both places.
			return new Dictionary<string, bool>()
				.AddProperty<OssStorageMonitor>(m => m.ID, true)
				.AddProperty<OssStorageMonitor>(m => m.UploadMode, false)
				.AddProperty<OssStorageMonitor>(m => m.Title, false)
				.AddProperty<OssStorageMonitor>(m => m.Marker, false)
				.AddProperty<OssStorageMonitor>(m => m.Limit, false)
				.AddProperty<OssStorageMonitor>(m => m.MinSize, false)
				.AddProperty<OssStorageMonitor>(m => m.MaxSize, false)
				.AddProperty<OssStorageMonitor>(m => m.Prefix, false)
				.AddProperty<OssStorageMonitor>(m => m.IsDownload, false)
				.AddProperty<OssStorageMonitor>(m => m.DownloadDir, false)
				.AddProperty<OssStorageMonitor>(m => m.RunStatus, false)
				.AddProperty<OssStorageMonitor>(m => m.IntervalTime, false)
				.AddProperty<OssStorageMonitor>(m => m.NextTime, false)
				.AddProperty<OssStorageMonitor>(m => m.Status, false)
				.AddProperty<OssStorageMonitor>(m => m.AddTime, false)
				.AddProperty<OssStorageMonitor>(m => m.AddIp, false)
				.AddProperty<OssStorageMonitor>(m => m.LastTime, false)
				.AddProperty<OssStorageMonitor>(m => m.LastIp, false)
;
		}
		#endregion
		#endregion

		#region 添加
		/// <summary>
		/// 添加
		/// </summary>
		/// <param name="model">实体类</param>
		/// <returns></returns>
		public static long Insert(OssStorageMonitor model)
		{
			// Returns model.ID as it stands after InsertEntity reports success, and returns -1
			// when InsertEntity reports failure, so callers must test for -1 before using the
			// result as an ID.
			if (WriteContext.InsertEntity(model))
				return model.ID;
			else
				return -1;
		}
		#endregion

		#region 更新
		/// <summary>
		/// 更新
		/// </summary>
		/// <param name="model"></param>
		/// <returns></returns>
		public static bool Update(OssStorageMonitor model)
		{
			// Passes the result of WriteContext.UpdateEntity straight back to the caller; no
			// checks are made here.
			return WriteContext.UpdateEntity(model);
		}
		/// <summary>
		/// 更新列表
		/// </summary>
		/// <param name="list">List列表</param>
		/// <returns></returns>
		public static bool UpdateList(IList<OssStorageMonitor> list)
		{
			// The whole list goes to WriteContext in one call, so the single bool returned covers
			// all entities together, not each one.
			return WriteContext.UpdateListEntity(list);
		}
		/// <summary>
		/// 存在就更新不存在就添加
		/// </summary>
		/// <param name="list"></param>
		/// <returns></returns>
		public static bool InsertOrUpdate(IList<KeyValuePair<bool, OssStorageMonitor>> list)
		{
			// Each pair holds a bool flag next to its entity, and the whole list is handed to
			// InsertOrUpdateListEntity without being read here.
			return WriteContext.InsertOrUpdateListEntity(list);
		}
		#endregion

		#region 删除
		/// <summary>
		/// 根据主键删除
		/// </summary>
		/// <param name="id">主键</param>
		/// <returns></returns>
		public static bool DeletebyId(long id)
		{
			// Deletes by a predicate on the key, so at most one row can match a given id.
			return WriteContext.DeleteEntity<OssStorageMonitor>(model => model.ID == id);
		}
		/// <summary>
		/// 根据id列表删除
		/// </summary>
		/// <param name="idlist">主键列表</param>
		/// <returns></returns>
		public static bool DeleteList(IList<long> idlist)
		{
			// Because the predicate tests idlist.Contains on each ID, an empty list matches no
			// rows.
			return WriteContext.DeleteEntity<OssStorageMonitor>(model => idlist.Contains(model.ID));
		}
		#endregion

		#region 根据CONDITION查询
		/// <summary>
		/// 根据主键查询
		/// </summary>
		/// <param name="Id">主键</param>
		/// <returns></returns>
		public static OssStorageMonitor GetModelbyId(long Id)
		{
			// Filters on the key and orders by ID, passing 1 and false to GetAllList; since ID is
			// the key, at most one row can match.
			var temp = GetAllList(1, model => model.ID == Id, model => model.ID, false);
			if (temp != null && temp.Count > 0)
			{
				// When the list has items, only its first item is returned.
				return temp[0];
			}
			// Returns null both when GetAllList returns null and when it returns an empty list, so
			// callers cannot tell these two cases apart.
			return null;
		}
		#endregion


	}
}
