/*
 * Maps ChannelConfig records to a database table named after the lowercased type name and offers
 * static calls to add, bulk add, update, delete and look up those records. ModelCreating sets each
 * column's required flag, maximum length, enum column type and default value. Writes go through
 * WriteContext, while GetModelbyId reads through GetAllList. GetDataColumn lists the mapped
 * property names and flags only ID as true.
 */
using System.Data.Entity;
using Lanravia.MySystemData;
using Lanravia.Enum;
using System.Collections.Generic;
using System.Data.Entity.ModelConfiguration.Configuration;
using System;
using System.Linq.Expressions;
using System.Linq;

namespace Lanravia.DAL
{
    public class ChannelConfigServices : MySystemDataServiceBase<ChannelConfig>
    {
        #region 表名
        /// <summary>
        /// Derives the table name from the entity type, so ChannelConfig becomes "channelconfig";
        /// renaming the class renames the table.
        /// </summary>
        public static string TableName()
        {
            return typeof(ChannelConfig).Name.ToLower();
        }
        #endregion

        #region 模型配置
        public override void ModelCreating(DbModelBuilder builder)
        {
            // The table name comes from TableName, so the mapping and any other caller of
            // TableName agree on the same name.
            builder.Entity<ChannelConfig>().ToTable(TableName());
            // ID is the primary key, which is what the ID-based delete and lookup methods below
            // filter on.
            builder.Entity<ChannelConfig>().HasKey(m => m.ID);
            builder.Entity<ChannelConfig>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();
            builder.Entity<ChannelConfig>().Property(m => m.WebInfoChannelTypeId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            // Name and Title are capped at 100 characters, while Param and DefaultValue get no
            // length cap and take the long-text default instead.
            builder.Entity<ChannelConfig>().Property(m => m.Name).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<ChannelConfig>().Property(m => m.Title).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            // DoNetControl, FormValidType and ValidList are the properties stored with the enum
            // column type, each defaulting to 0.
            builder.Entity<ChannelConfig>().Property(m => m.DoNetControl).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(0);
            builder.Entity<ChannelConfig>().Property(m => m.Pid).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<ChannelConfig>().Property(m => m.Param).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<ChannelConfig>().Property(m => m.DefaultValue).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<ChannelConfig>().Property(m => m.OnShow).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(500).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<ChannelConfig>().Property(m => m.IsDisplay).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(true);
            builder.Entity<ChannelConfig>().Property(m => m.IsDisabled).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);
            builder.Entity<ChannelConfig>().Property(m => m.IsRequired).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);
            builder.Entity<ChannelConfig>().Property(m => m.FormValidType).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(0);
            builder.Entity<ChannelConfig>().Property(m => m.MinLength).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<ChannelConfig>().Property(m => m.MaxLength).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<ChannelConfig>().Property(m => m.LengthError).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(500).HasDefaultValue(ColumnType_LimitText);
            // ValidList is the only property in this mapping that is not marked IsRequired.
            builder.Entity<ChannelConfig>().Property(m => m.ValidList).IsUnicode(MyDataHelperAbstract.IsUnicode).HasEnumColumnType().HasDefaultValue(0);
            builder.Entity<ChannelConfig>().Property(m => m.ValidError).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(500).HasDefaultValue(ColumnType_LimitText);
            // AddTime takes a date-time default and AddIp is capped at 50 characters.
            builder.Entity<ChannelConfig>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<ChannelConfig>().Property(m => m.AddIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
        }
        #endregion

        #region GetDataColumn
        public static Dictionary<string, bool> GetDataColumn()
        {
            // Keys must match the property names mapped in ModelCreating, so a new property needs
            // an entry here as well; only ID carries true.
            return new Dictionary<string, bool>()
            {
                { "ID",true},{ "WebInfoChannelTypeId",false},{ "Name",false},{ "Title",false},{ "DoNetControl",false},{ "Pid",false},{ "Param",false},{ "DefaultValue",false},{ "OnShow",false},{ "IsDisplay",false},{ "IsDisabled",false},{ "IsRequired",false},{ "FormValidType",false},{ "MinLength",false},{ "MaxLength",false},{ "LengthError",false},{ "ValidList",false},{ "ValidError",false},{ "AddTime",false},{ "AddIp",false}
            };
        }
        #endregion

        #region 增加
        /// <summary>
        /// Returns the model's ID after a successful insert and -1 when InsertEntity reports
        /// failure, so callers should test for -1 before using the value.
        /// </summary>
        public static long Insert(ChannelConfig model)
        {
            if (WriteContext.InsertEntity(model))
            {
                return model.ID;
            }
            else
            {
                return -1;
            }
        }
        #endregion

        #region 批量增加
        public static bool InsertList(IList<ChannelConfig> model)
        {
            // Passes the whole list in one call and returns only the overall success flag, with no
            // IDs.
            return WriteContext.InsertListEntity(model);
        }
        #endregion

        #region 修改
        public static bool Update(ChannelConfig model)
        {
            return WriteContext.UpdateEntity(model);
        }
        #endregion

        #region 删除数据 by ID
        public static bool DeletebyId(long id)
        {
            // Deletes by a predicate on the key, so at most one row matches a given id.
            return WriteContext.DeleteEntity((ChannelConfig model) => model.ID == id);
        }
        #endregion

        #region 批量删除数据 by IdList
        public static bool DeleteList(IList<long> idlist)
        {
            // The predicate tests membership in idlist; an empty list matches no rows.
            return WriteContext.DeleteEntity((ChannelConfig model) => idlist.Contains(model.ID));
        }
        #endregion

		#region GetModelbyId
        public static ChannelConfig GetModelbyId(long Id)
        {
            // Filters on the key and orders by ID, so at most one row can match; the first element
            // is taken and null is returned when the result is null or empty.
            var models = GetAllList(1, (model => model.ID == Id), (model => model.ID), false);
            if (models != null && models.Count > 0)
            {
                return models[0];
            }
            return null;
        }
        #endregion

    }
}
