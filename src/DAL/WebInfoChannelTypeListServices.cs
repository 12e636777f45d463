/*
 * Maps the WebInfoChannelTypeList entity to its database table and wraps the shared write context
 * for creating, changing, deleting and reading single rows. ModelCreating sets the table name,
 * key, column lengths, defaults and the required link to a parent WebInfoChannelType.
 * GetDataColumn describes the same columns for a data grid. The static data methods pass straight
 * through to WriteContext or the base GetAllList; Insert turns the success flag into an ID or -1.
 */
using Lanravia.Enum;
using Lanravia.MySystemData;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Lanravia.DAL
{
    public class WebInfoChannelTypeListServices : MySystemDataServiceBase<WebInfoChannelTypeList>
    {
        /// <summary>
        /// The table name is the type name lower-cased, "webinfochanneltypelist", so renaming the
        /// class also renames the table that ModelCreating maps.
        /// </summary>
        public static string TableName()
        {
            return typeof(WebInfoChannelTypeList).Name.ToLower();
        }

        #region 数据库

        /// <summary>
        /// Every column takes MyDataHelperAbstract.IsUnicode, so one setting controls Unicode
        /// storage for the whole table. Names, titles and length bounds are capped at 100, display
        /// and error texts at 500, and the IP address at 50.
        /// </summary>
        public override void ModelCreating(DbModelBuilder builder)
        {
            builder.Entity<WebInfoChannelTypeList>().ToTable(TableName());
            builder.Entity<WebInfoChannelTypeList>().HasKey(m => m.ID);
            builder.Entity<WebInfoChannelTypeList>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();
            builder.Entity<WebInfoChannelTypeList>().Property(m => m.WebInfoChannelTypeId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<WebInfoChannelTypeList>().Property(m => m.Name).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebInfoChannelTypeList>().Property(m => m.Title).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            // DoNetControl, FormValidType and ValidList go through HasEnumColumnType and default
            // to 0.
            builder.Entity<WebInfoChannelTypeList>().Property(m => m.DoNetControl).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(0);
            builder.Entity<WebInfoChannelTypeList>().Property(m => m.Pid).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<WebInfoChannelTypeList>().Property(m => m.Param).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<WebInfoChannelTypeList>().Property(m => m.DefaultValue).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<WebInfoChannelTypeList>().Property(m => m.OnShow).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(500).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebInfoChannelTypeList>().Property(m => m.IsDisabled).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);
            builder.Entity<WebInfoChannelTypeList>().Property(m => m.IsRequired).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);
            builder.Entity<WebInfoChannelTypeList>().Property(m => m.FormValidType).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(0);
            // A maximum length of 100 is applied to MinLength and MaxLength, so they are mapped as
            // text columns, not numbers.
            builder.Entity<WebInfoChannelTypeList>().Property(m => m.MinLength).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebInfoChannelTypeList>().Property(m => m.MaxLength).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebInfoChannelTypeList>().Property(m => m.LengthError).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(500).HasDefaultValue(ColumnType_LimitText);
            // ValidList is the only column in this mapping that is not marked IsRequired.
            builder.Entity<WebInfoChannelTypeList>().Property(m => m.ValidList).IsUnicode(MyDataHelperAbstract.IsUnicode).HasEnumColumnType().HasDefaultValue(0);
            builder.Entity<WebInfoChannelTypeList>().Property(m => m.ValidError).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(500).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebInfoChannelTypeList>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<WebInfoChannelTypeList>().Property(m => m.AddIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);

            // Each list row must belong to one WebInfoChannelType through WebInfoChannelTypeId.
            // Cascade delete has the database remove the rows when their parent type is deleted,
            // and WebInfoChannelTypeServices deletes no list rows itself.
            builder.Entity<WebInfoChannelTypeList>().HasRequired(x => x.WebInfoChannelType).WithMany().HasForeignKey(f => f.WebInfoChannelTypeId).WillCascadeOnDelete(true);
        }

        /// <summary>
        /// DataGrid数据列,bool为是否可以排序，false时排序无效
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, bool> GetDataColumn()
        {
            // The keys are the same 19 properties mapped above, in the same order, and only ID
            // carries true.
            return new Dictionary<string, bool>
            {
                { "ID" , true },
                { "WebInfoChannelTypeId" , false },
                { "Name" , false },
                { "Title" , false },
                { "DoNetControl" , false },
                { "Pid" , false },
                { "Param" , false },
                { "DefaultValue" , false },
                { "OnShow" , false },
                { "IsDisabled" , false },
                { "IsRequired" , false },
                { "FormValidType" , false },
                { "MinLength" , false },
                { "MaxLength" , false },
                { "LengthError" , false },
                { "ValidList" , false },
                { "ValidError" , false },
                { "AddTime" , false },
                { "AddIp" , false }
            };
        }

        #endregion

        #region 增删改
        /// <summary>
        /// Returns model.ID, read from the object passed in, when InsertEntity reports success, and
        /// -1 otherwise.
        /// </summary>
        public static Int64 Insert(WebInfoChannelTypeList model)
        {
            return WriteContext.InsertEntity(model) ? model.ID : -1;
        }
        /// <summary>
        /// Gives back one overall flag for the whole list and, unlike Insert, no IDs.
        /// </summary>
        public static bool InsertList(IList<WebInfoChannelTypeList> model)
        {
            return WriteContext.InsertListEntity(model);
        }

        public static bool Update(WebInfoChannelTypeList model)
        {
            return WriteContext.UpdateEntity(model);
        }
        public static bool UpdateList(IList<WebInfoChannelTypeList> model)
        {
            return WriteContext.UpdateListEntity(model);
        }

        public static bool DeletebyId(Int64 id)
        {
            return WriteContext.DeleteEntity<WebInfoChannelTypeList>(model => model.ID == id);
        }

        /// <summary>
        /// idlist is captured in the predicate, so an empty list matches no rows.
        /// </summary>
        public static bool DeleteList(IList<Int64> idlist)
        {
            return WriteContext.DeleteEntity<WebInfoChannelTypeList>(model => idlist.Contains(model.ID));
        }

        /// <summary>
        /// Filters GetAllList by ID and returns the first row, or null when the result is null or
        /// empty, so an unknown ID yields null rather than an exception.
        /// </summary>
        public static WebInfoChannelTypeList GetModelbyId(Int64 Id)
        {
            var modellist = GetAllList(1, model => model.ID == Id, model => model.ID, false);
            if (modellist != null && modellist.Count > 0)
            {
                return modellist[0];
            }

            return null;
        }
        #endregion
    }
}
