/*
 * Maps RazorCshtml entities to a lower-case table and gives callers static helpers to insert,
 * update, delete and fetch rows. ModelCreating sets the key, the column limits, a sortTime index
 * and a required, cascading link from each row to a WebInfo row through WebInfoId. Writes go
 * through WriteContext and single-row reads go through GetAllList, both from the base class, and
 * their results come back as an ID, a flag or an entity.
 */
using Lanravia.Models;
using Lanravia.MySystemData;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

#region 字段管理服务层

namespace Lanravia.DAL
{
    public class RazorCshtmlServices : MySystemDataServiceBase<Models.RazorCshtml>
    {
        /// <summary>  
        /// 得到数据库对应表名字  
        /// </summary>  
        /// <returns></returns>  
        public static string TableName()
        {
            // RazorCshtml maps to the table "razorcshtml".
            return typeof(Models.RazorCshtml).Name.ToLower();
        }

        //操作创建数据库，以及某些字段操作
        public override void ModelCreating(DbModelBuilder builder)
        {
            builder.Entity<Models.RazorCshtml>().ToTable(TableName()); //设置表名
            builder.Entity<Models.RazorCshtml>().HasKey(m => m.ID);//设置主键

            builder.Entity<Models.RazorCshtml>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();//区分大小写
            builder.Entity<Models.RazorCshtml>().Property(m => m.WebInfoId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);//区分大小写
            // Title allows 30 characters and Name allows 50, the same limit as addIP and lastIP
            // below.
            builder.Entity<Models.RazorCshtml>().Property(m => m.Title).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(30).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<Models.RazorCshtml>().Property(m => m.Name).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<Models.RazorCshtml>().Property(m => m.isPageHtml).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);

            builder.Entity<Models.RazorCshtml>().Property(m => m.addTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<Models.RazorCshtml>().Property(m => m.addIP).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<Models.RazorCshtml>().Property(m => m.sortTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<Models.RazorCshtml>().Property(m => m.lastTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<Models.RazorCshtml>().Property(m => m.lastIP).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<Models.RazorCshtml>().HasIndex(m => m.sortTime);//建立索引,便于分页查询

            // Deleting a WebInfo row cascades to its RazorCshtml rows. The foreign key here is
            // WebInfoId with a capital W, while KindTemplate uses webinfoId, so each mapping must
            // name its own entity's property.
            builder.Entity<Models.RazorCshtml>().HasRequired(x => x.WebInfo).WithMany().HasForeignKey(f => f.WebInfoId).WillCascadeOnDelete(true); //1对多，一对多2设置
        }

        //列定义，是否允许查询，如果您的表没有该类型列，必须定义为false
        public static Dictionary<string, bool> GetDataColumn()
        {            
            // The keys match this entity's property casing, for example "WebInfoId". Lookups are
            // case-sensitive, so the spelling "webinfoId" from KindTemplateServices would not be
            // found here.
            return new Dictionary<string, bool>() {
                { "ID", true},
                { "WebInfoId", false },
                { "Title", false },
                { "Name", false },
                { "isPageHtml", false },
                { "addTime", false },
                { "addIP", false },
                { "sortTime", false },
                { "lastTime", false },
                { "lastIP", false },
            };
        }

        /// <summary>
        /// 添加一条数据,返回插入的ID
        /// </summary>
        public static Int64 Insert(Models.RazorCshtml model)
        {
            if (WriteContext.InsertEntity(model))
            {
                // After a successful insert, the model's own ID is returned; -1 means InsertEntity
                // reported failure.
                return model.ID;
            }
            return -1;
        }

        /// <summary>
        /// 插入同类关联数据
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool Insert(IList<Models.RazorCshtml> list)
        {
            // Success is reported for the list as a whole; no per-row result or ID comes back.
            return WriteContext.InsertListEntity(list);
        }
                
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public static bool Update(Models.RazorCshtml model)
        {
            return WriteContext.UpdateEntity(model);
        }

        /// <summary>
        /// 提供对单表的实体的删除的方法。
        /// </summary>
        public static bool DeletebyId(Int64 id)
        {
            // The match is by primary key, so no more than one row is affected.
            return WriteContext.DeleteEntity<Models.RazorCshtml>(model => model.ID == id);
        }


        /// <summary>
        /// 批量删除
        /// </summary>
        public static bool DeleteList(IList<Int64> idlist)
        {
            // The predicate selects every row whose ID is in idlist; IDs with no row are ignored,
            // and an empty list matches nothing.
            return WriteContext.DeleteEntity<Models.RazorCshtml>(model => idlist.Contains(model.ID));
        }


        /// <summary>
        /// 提供对单表的实体数据查询的方法。
        /// </summary>
        public static Models.RazorCshtml GetModelbyId(Int64 Id)
        {
            IList<Models.RazorCshtml> list = GetAllList(1, model => model.ID == Id, model => model.ID, false);
            // The first row of the result is returned; a null or empty list gives null, so callers
            // must check for null before using the entity.
            return list != null && list.Count > 0 ? list[0] : null;
        }


    }
}
#endregion
