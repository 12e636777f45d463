/*
 * Maps KindTemplate entities to a lower-case table and gives callers static insert, update, delete
 * and lookup helpers. ModelCreating sets the key, column rules, a sortTime index and a required,
 * cascading link to WebInfo through webinfoId. Writes go to WriteContext and reads go to
 * GetAllList, both from the base class, and their results come back as an ID, a flag or a single
 * entity.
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
    public class KindTemplateServices : MySystemDataServiceBase<Models.KindTemplate>
    {
        /// <summary>  
        /// 得到数据库对应表名字  
        /// </summary>  
        /// <returns></returns>  
        public static string TableName()
        {
            // The table name is the type name in lower case, so KindTemplate maps to
            // "kindtemplate"; renaming the class changes the table that ModelCreating configures.
            return typeof(Models.KindTemplate).Name.ToLower();
        }

        //操作创建数据库，以及某些字段操作
        public override void ModelCreating(DbModelBuilder builder)
        {
            builder.Entity<Models.KindTemplate>().ToTable(TableName()); //设置表名
            builder.Entity<Models.KindTemplate>().HasKey(m => m.ID);//设置主键

            builder.Entity<Models.KindTemplate>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();//区分大小写
            builder.Entity<Models.KindTemplate>().Property(m => m.webinfoId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);//区分大小写
            // Title holds at most 20 characters, while addIP and lastIP below allow 50.
            builder.Entity<Models.KindTemplate>().Property(m => m.Title).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(20).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<Models.KindTemplate>().Property(m => m.Css).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<Models.KindTemplate>().Property(m => m.Html).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<Models.KindTemplate>().Property(m => m.Status).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);

            builder.Entity<Models.KindTemplate>().Property(m => m.addTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<Models.KindTemplate>().Property(m => m.addIP).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<Models.KindTemplate>().Property(m => m.sortTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<Models.KindTemplate>().Property(m => m.lastTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<Models.KindTemplate>().Property(m => m.lastIP).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<Models.KindTemplate>().HasIndex(m => m.sortTime);//建立索引,便于分页查询

            // Each template must refer to an existing WebInfo through webinfoId. WithMany() with
            // no argument gives WebInfo no collection of templates, and the cascade makes deleting
            // a WebInfo row delete its templates in the database as well.
            builder.Entity<Models.KindTemplate>().HasRequired(x => x.WebInfo).WithMany().HasForeignKey(f => f.webinfoId).WillCascadeOnDelete(true); //1对多，一对多2设置
        }

        //列定义，是否允许查询，如果您的表没有该类型列，必须定义为false
        public static Dictionary<string, bool> GetDataColumn()
        {            
            // Only ID is marked true. The keys use the exact property casing, and a Dictionary
            // built without a comparer looks keys up case-sensitively, so a lookup of "WebInfoId"
            // would find nothing here.
            return new Dictionary<string, bool>() {
                { "ID", true},
                { "webinfoId", false },
                { "Title", false },
                { "Css", false },
                { "Html", false },
                { "Status", false },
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
        public static Int64 Insert(Models.KindTemplate model)
        {
            // On success this returns whatever ID the model holds once InsertEntity has run; on
            // failure it returns -1 as the marker.
            if (WriteContext.InsertEntity(model))
            {
                return model.ID;
            }
            return -1;
        }

        /// <summary>
        /// 插入同类关联数据
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool Insert(IList<Models.KindTemplate> list)
        {
            // The batch form reports only success or failure and returns no IDs.
            return WriteContext.InsertListEntity(list);
        }
                
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public static bool Update(Models.KindTemplate model)
        {
            return WriteContext.UpdateEntity(model);
        }

        /// <summary>
        /// 提供对单表的实体的删除的方法。
        /// </summary>
        public static bool DeletebyId(Int64 id)
        {
            return WriteContext.DeleteEntity<Models.KindTemplate>(model => model.ID == id);
        }


        /// <summary>
        /// 批量删除
        /// </summary>
        public static bool DeleteList(IList<Int64> idlist)
        {
            // One predicate covers the whole batch: a row matches when its ID is in idlist. An
            // empty list therefore matches no rows, and a duplicate ID still matches its row only
            // once.
            return WriteContext.DeleteEntity<Models.KindTemplate>(model => idlist.Contains(model.ID));
        }


        /// <summary>
        /// 提供对单表的实体数据查询的方法。
        /// </summary>
        public static Models.KindTemplate GetModelbyId(Int64 Id)
        {
            IList<Models.KindTemplate> list = GetAllList(1, model => model.ID == Id, model => model.ID, false);
            // Takes the first entry, or null when GetAllList returns null or an empty list, so an
            // unknown ID gives null instead of an exception.
            return list != null && list.Count > 0 ? list[0] : null;
        }

    }
}
#endregion
