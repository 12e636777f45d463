/*
 * Maps the WebInfoChannelType entity to its table and offers static insert, update, delete and
 * lookup helpers over the shared WriteContext. ModelCreating fixes column lengths, defaults and
 * the required link to a target web info record. GetDataColumn lists the same columns for a data
 * grid. The delete methods also remove the ChannelConfig rows that point at the deleted types, but
 * only after the type delete has returned true.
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
    public class WebInfoChannelTypeServices : MySystemDataServiceBase<WebInfoChannelType>
    {
        /// <summary>
        /// Lower-cased type name, "webinfochanneltype"; changing the class name changes the mapped
        /// table.
        /// </summary>
        public static string TableName()
        {
            return typeof(WebInfoChannelType).Name.ToLower();
        }

        #region 数据库

        /// <summary>
        /// All columns share the MyDataHelperAbstract.IsUnicode setting. Name, ControllerName and
        /// ActionName are limited to 100, and the IP columns to 50. AddTime/AddIp and
        /// LastTime/LastIp each pair a time with an IP address, and all four have defaults.
        /// </summary>
        public override void ModelCreating(DbModelBuilder builder)
        {
            builder.Entity<WebInfoChannelType>().ToTable(TableName());
            builder.Entity<WebInfoChannelType>().HasKey(m => m.ID);
            builder.Entity<WebInfoChannelType>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();

            // TargetWebInfoId, RazorCshtmlId and ChildRazorCshtmlId are required and get no
            // default value, unlike the text, flag and time columns.
            builder.Entity<WebInfoChannelType>().Property(m => m.TargetWebInfoId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();
            builder.Entity<WebInfoChannelType>().Property(m => m.Name).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebInfoChannelType>().Property(m => m.RazorCshtmlId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();
            builder.Entity<WebInfoChannelType>().Property(m => m.ChildRazorCshtmlId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();
            builder.Entity<WebInfoChannelType>().Property(m => m.ControllerName).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebInfoChannelType>().Property(m => m.ActionName).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebInfoChannelType>().Property(m => m.IsArticleUseOrder).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);
            builder.Entity<WebInfoChannelType>().Property(m => m.IsArticleOrderErrorTips).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);
            builder.Entity<WebInfoChannelType>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<WebInfoChannelType>().Property(m => m.AddIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebInfoChannelType>().Property(m => m.LastTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<WebInfoChannelType>().Property(m => m.LastIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);


            // Every type must reference one TargetWebInfo, and cascade delete removes the type
            // when that record is deleted.
            builder.Entity<WebInfoChannelType>().HasRequired(x => x.TargetWebInfo).WithMany().HasForeignKey(f => f.TargetWebInfoId).WillCascadeOnDelete(true);
        }

        /// <summary>
        /// DataGrid数据列,bool为是否可以排序，false时排序无效
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, bool> GetDataColumn()
        {
            // The 13 keys are the mapped properties in mapping order, and only ID is marked
            // sortable.
            return new Dictionary<string, bool>
            {
                { "ID" , true },
                { "TargetWebInfoId" , false },
                { "Name" , false },
                { "RazorCshtmlId" , false },
                { "ChildRazorCshtmlId" , false },
                { "ControllerName" , false },
                { "ActionName" , false },
                { "IsArticleUseOrder" , false },
                { "IsArticleOrderErrorTips" , false },
                { "AddTime" , false },
                { "AddIp" , false },
                { "LastTime" , false },
                { "LastIp" , false }
            };
        }

        #endregion

        #region 增删改
        /// <summary>
        /// Returns the model's ID when InsertEntity succeeds, otherwise -1.
        /// </summary>
        public static Int64 Insert(WebInfoChannelType model)
        {
            return WriteContext.InsertEntity(model) ? model.ID : -1;
        }
        public static bool InsertList(IList<WebInfoChannelType> list)
        {
            return WriteContext.InsertListEntity(list);
        }

        public static bool Update(WebInfoChannelType model)
        {
            return WriteContext.UpdateEntity(model);
        }

        /// <summary>
        /// Because &amp;&amp; short-circuits, the ChannelConfig rows with this WebInfoChannelTypeId
        /// are deleted only if the type delete returns true. The result is true only when both
        /// deletes return true.
        /// </summary>
        public static bool DeletebyId(Int64 id)
        {
            return WriteContext.DeleteEntity<WebInfoChannelType>(model => model.ID == id)
                   && MySystemDataServiceBase<ChannelConfig>.DeleteList(m => m.WebInfoChannelTypeId == id);
        }

        /// <summary>
        /// Uses the same two-step order for many IDs: the types in idlist go first, then the
        /// ChannelConfig rows whose WebInfoChannelTypeId is in idlist, which run only if the first
        /// step returned true.
        /// </summary>
        public static bool DeleteList(IList<Int64> idlist)
        {
            return WriteContext.DeleteEntity<WebInfoChannelType>(model => idlist.Contains(model.ID))
                   && MySystemDataServiceBase<ChannelConfig>.DeleteList(m => idlist.Contains(m.WebInfoChannelTypeId));
        }

        /// <summary>
        /// Returns the first row GetAllList yields for this ID, or null when the list is null or
        /// empty.
        /// </summary>
        public static WebInfoChannelType GetModelbyId(Int64 Id)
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
