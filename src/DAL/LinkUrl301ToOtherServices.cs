/*
 * Maps the LinkUrl301ToOther entity to a table through Entity Framework and offers static helpers
 * to insert, update, delete and look up its rows. ModelCreating takes the table name from
 * TableName and sets the ID key, the column lengths and a unique index on OldUrl. Writes go
 * through the inherited WriteContext and reads through the inherited GetAllList, with every row
 * addressed by ID. Insert reports failure as -1, and GetModelbyId reports a missing row as null.
 */
using Lanravia.Models;
using Lanravia.MySystemData;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Lanravia.DAL
{
    /// <summary>
    /// LinkUrl301ToOtherServices
    /// </summary>
    public class LinkUrl301ToOtherServices : MySystemDataServiceBase<LinkUrl301ToOther>
    {
        /// <summary>
        /// 数据表名：小写的类名，如果是生成的SQL脚本，在前面插入：__Web.
        /// </summary>
        /// <returns>数据表名</returns>
        public static string TableName()
        {
            // The type name is lowercased, so LinkUrl301ToOther becomes the table name
            // linkurl301toother.
            return typeof(LinkUrl301ToOther).Name.ToLower();
        }

        /// <summary>
        /// 配置EF表结构
        /// </summary>
        /// <param name="builder">数据库环境类</param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            builder.Entity<LinkUrl301ToOther>().ToTable(TableName()); //生成的表名

            // ID is the key that DeletebyId, DeleteList and GetModelbyId all match on.
            builder.Entity<LinkUrl301ToOther>().HasKey(m => m.ID); //主键
            builder.Entity<LinkUrl301ToOther>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();

            builder.Entity<LinkUrl301ToOther>().Property(m => m.OldUrl).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().
                    HasMaxLength(300).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<LinkUrl301ToOther>().Property(m => m.Is301).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().
									HasDefaultValue (false);
			builder.Entity<LinkUrl301ToOther>().Property(m => m.NewUrl).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().
                    HasMaxLength(300).HasDefaultValue(ColumnType_LimitText);
			
            builder.Entity<LinkUrl301ToOther>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().
                    HasDefaultValue (ColumnType_DateTime);
            builder.Entity<LinkUrl301ToOther>().Property(m => m.AddIP).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().
                    HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);

            // Only one row may hold a given OldUrl, so the database rejects a second row with the
            // same OldUrl; Insert returns -1 for it only if InsertEntity reports that rejection as
            // false.
            builder.Entity<LinkUrl301ToOther>().HasIndex(m => m.OldUrl).IsUnique();
        }

        /// <summary>
        /// 初始化需要用到的字段及是否升序
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, bool> GetDataColumn()
        {
			// The innermost call runs first and starts from an empty dictionary, so properties
			// reach AddProperty in the order ID, OldUrl, Is301, NewUrl, AddTime, AddIP; each call
			// gets the dictionary returned by the call inside it, and only ID is passed true
			// explicitly.
			return PropertyHelper.AddProperty<LinkUrl301ToOther>( PropertyHelper.AddProperty<LinkUrl301ToOther>( PropertyHelper.AddProperty<LinkUrl301ToOther>( PropertyHelper.AddProperty<LinkUrl301ToOther>( PropertyHelper.AddProperty<LinkUrl301ToOther>( PropertyHelper.AddProperty<LinkUrl301ToOther>(new Dictionary<string, bool>() , m => m.ID, true) , m => m.OldUrl) , m => m.Is301) , m => m.NewUrl) , m => m.AddTime) , m => m.AddIP) ;
        }

		/// <summary>
		/// 插入数据，并且返回主键值，失败返回-1
		/// </summary>
		/// <param name="model">提交的数据</param>
		/// <returns></returns>
		public static Int64 Insert(LinkUrl301ToOther model)
        {
			bool isok = WriteContext.InsertEntity(model);
			if (isok)
			{
				// ID is read from the model after the insert, so the returned key is whatever
				// value InsertEntity left on the object.
				return model.ID;
			}
			else
			{ 
				return -1;
			}
        }
        /// <summary>
        /// 修改数据
        /// </summary>
        /// <param name="model">提交的数据</param>
        /// <returns></returns>
		public static bool Update(LinkUrl301ToOther model)
        {
			return WriteContext.UpdateEntity(model);
        }
        /// <summary>
        /// 根据ID删除数据
        /// </summary>
        /// <param name="id">ID值</param>
        /// <returns></returns>
		public static bool DeletebyId(Int64 id)
        {
            return WriteContext.DeleteEntity<LinkUrl301ToOther>(model => model.ID == id);
        }
        /// <summary>
        /// 根据ID列表删除数据
        /// </summary>
        /// <param name="idlist">删除列表ID</param>
        /// <returns></returns>
		public static bool DeleteList(IList<Int64> idlist)
		{
            // The list is captured inside the predicate, so only rows whose ID is in it match; an
            // empty list matches no row.
            return WriteContext.DeleteEntity<LinkUrl301ToOther>(m => idlist.Contains(m.ID));
        }
        
        /// <summary>
        /// 根据ID获取数据
        /// </summary>
        /// <param name="Id">要查的ID</param>
        /// <returns></returns>
		public static LinkUrl301ToOther GetModelbyId(Int64 Id)
        {
            // Asks for at most one row whose ID equals Id, ordered by ID; because ID is the key,
            // there is at most one match anyway.
            IList<LinkUrl301ToOther> getlist = LinkUrl301ToOtherServices.GetAllList(1, model => model.ID == Id, model => model.ID, false);
			if (getlist != null && getlist.Count > 0)
			{
				return getlist[0];
			}
			// Reached both when GetAllList returns null and when it returns an empty list.
			return null;
		}
	}
}
