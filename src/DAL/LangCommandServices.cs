/*
 * Maps LangCommand entities to a lower-case table in which Command must be unique, and wraps the
 * base class's write context and list query in static helpers. Unlike the other entity services,
 * it has no link to WebInfo and no sortTime index. The helpers return an ID, a success flag or a
 * single entity, or null when nothing is found.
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
    public class LangCommandServices : MySystemDataServiceBase<Models.LangCommand>
    {
        /// <summary>  
        /// 得到数据库对应表名字  
        /// </summary>  
        /// <returns></returns>  
        public static string TableName()
        {
            // LangCommand maps to the table "langcommand".
            return typeof(Models.LangCommand).Name.ToLower();
        }

        //操作创建数据库，以及某些字段操作
        public override void ModelCreating(DbModelBuilder builder)
        {
            builder.Entity<Models.LangCommand>().ToTable(TableName()); //设置表名
            builder.Entity<Models.LangCommand>().HasKey(m => m.ID);//设置主键
            builder.Entity<Models.LangCommand>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();//区分大小写

            // Command and Title each hold at most 100 characters.
            builder.Entity<Models.LangCommand>().Property(m => m.Command).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<Models.LangCommand>().Property(m => m.Title).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<Models.LangCommand>().Property(m => m.DefaultLanguage).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0L);
            builder.Entity<Models.LangCommand>().Property(m => m.addTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            // The unique index makes the database reject a second row with the same Command, so an
            // Insert or Update with a duplicate command fails in WriteContext rather than adding a
            // row.
            builder.Entity<Models.LangCommand>().HasIndex(m => m.Command).IsUnique();
        }

        //列定义，是否允许查询，如果您的表没有该类型列，必须定义为false
        public static Dictionary<string, bool> GetDataColumn()
        {            
            // Only ID is marked true; every other column here is marked false.
            return new Dictionary<string, bool>() {
                { "ID", true },
                { "Command", false },
                { "Title", false },
                { "DefaultLanguage", false },
                { "addTime", false },
            };
        }

        /// <summary>
        /// 添加一条数据,返回插入的ID
        /// </summary>
        public static Int64 Insert(Models.LangCommand model)
        {
            if (WriteContext.InsertEntity(model))
            {
                // A failed insert returns -1 rather than the model's ID.
                return model.ID;
            }
            return -1;
        }

        /// <summary>
        /// 插入同类关联数据
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool Insert(IList<Models.LangCommand> list)
        {
            return WriteContext.InsertListEntity(list);
        }
                
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public static bool Update(Models.LangCommand model)
        {
            return WriteContext.UpdateEntity(model);
        }

        /// <summary>
        /// 提供对单表的实体的删除的方法。
        /// </summary>
        public static bool DeletebyId(Int64 id)
        {
            // The predicate compares the primary key, so at most one row matches.
            return WriteContext.DeleteEntity<Models.LangCommand>(model => model.ID == id);
        }


        /// <summary>
        /// 批量删除
        /// </summary>
        public static bool DeleteList(IList<Int64> idlist)
        {
            // A row is deleted when its ID appears in idlist; an empty list matches nothing.
            return WriteContext.DeleteEntity<Models.LangCommand>(model => idlist.Contains(model.ID));
        }


        /// <summary>
        /// 提供对单表的实体数据查询的方法。
        /// </summary>
        public static Models.LangCommand GetModelbyId(Int64 Id)
        {
            IList<Models.LangCommand> list = GetAllList(1, model => model.ID == Id, model => model.ID, false);
            // Returns null both when GetAllList returns null and when it returns no rows.
            return list != null && list.Count > 0 ? list[0] : null;
        }

    }
}
#endregion
