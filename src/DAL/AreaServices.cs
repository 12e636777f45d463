/*
 * Maps the Area entity to its database table for Entity Framework Code First and offers static
 * insert, update, delete and lookup helpers over that table. ModelCreating receives the model
 * builder and names the table after the lowercased entity type. It sets ID as the key, configures
 * column lengths, required flags and defaults, and ties cityId to City with cascading delete.
 * Writes go through the inherited WriteContext and reads go through the inherited GetAllList.
 * GetDataColumn lists the column names, with a flag set only for the key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Linq.Expressions;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;
using Lanravia.Models;
using Lanravia.MySystemData;

namespace Lanravia.DAL
{
    public class AreaServices : MySystemDataServiceBase<Area>
    {
        /// <summary>
        /// 获取本服务的数据库表名
        /// </summary>
        /// <returns>返回数据库表名，已进行表名统一小写（有数据库的场合使用）.</returns>
        public static string TableName()
        {
            // Lowercasing the type name gives the table name, so Area maps to "area".
            // ModelCreating calls this same method, which keeps the mapping and any other caller
            // in step.
            return typeof(Area).Name.ToLower();
        }

        /// <summary>
        /// 与基类同名方法衔接，独立的数据库结构训，通过序列化生成数据库
        /// 使用EntityFramework#CodeFirst 功能
        /// </summary>
        /// <param name="builder">数据库构造器</param>
        public override void ModelCreating(System.Data.Entity.DbModelBuilder builder)
        {
            //本业务模型实体类对应的数据库表名
            builder.Entity<Area>().ToTable(AreaServices.TableName());

            //主键（不设置为主键则会自动添加个ID的主键）
            builder.Entity<Area>().HasKey(m => m.ID);

            //【字段设置】
            //说明：数据库设置中字符类型有两种编码，固定（char,nchar），可变（varchar,nvarchar）
            //char,nchar   IsUnicode(false)/IsUnicode()   样式:.HasMaxLength(100)
            //varchar,nvarchar  IsUnicode(false)/IsUnicode()
            //说明：在Clo.MySystemData.MySystemDataHelper.DataBaseType 数据库类型为Access时，不能设置int,int64（
            //      原因：Access数据库不支持此类型,与SQL Server仍有区分int64为bigint）
            builder.Entity<Area>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();//int
            builder.Entity<City>().Property(m => m.provinceId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);//int
            // cityId is non-null with default 0 because the required relationship configured after
            // these columns uses it as the foreign key to City. Deleting a City therefore deletes
            // its Areas through the cascade.
            builder.Entity<Area>().Property(m => m.cityId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);//int
            // Text columns here are capped at 50 characters. A longer title or IP string will not
            // fit the generated column.
            builder.Entity<Area>().Property(m => m.title).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);//nvarchar
            builder.Entity<Area>().Property(m => m.addTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);//datetime
            builder.Entity<Area>().Property(m => m.addIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);//nvarchar
            builder.Entity<Area>().Property(m => m.lastTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);//datetime
            builder.Entity<Area>().Property(m => m.lastIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);//nvarchar

            //外键关系
            builder.Entity<Area>().HasRequired(x => x.City).WithMany().HasForeignKey(f => f.cityId).WillCascadeOnDelete(true);
        }

        /// <summary>
        /// 获取数据表的列名定义
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, bool> GetDataColumn()
        {
            // Keys are property names. The flag is true only for ID, the property HasKey makes the
            // primary key, and false for every other column. A new dictionary is built on each
            // call, so callers may change it freely.
            return new Dictionary<string, bool>{
                {"ID",true},
                {"provinceId",false},
                {"cityId",false},
                {"title",false},
                {"addTime",false},
                {"addIp",false},
                {"lastTime",false},
                {"lastIp",false}
            };
        }

        /// <summary>
        /// 插入一条实体记录
        /// </summary>
        /// <param name="model">数据记录实体</param>
        /// <returns>返回插入数据记录的ID.（插入失败返回-1）</returns>
        public static int Insert(Area model)
        {
            // The returned value is read from the model after InsertEntity reports success, so
            // callers get whatever ID the model holds then. A false result yields -1 instead.
            if (WriteContext.InsertEntity(model))
            {
                return model.ID;
            }
            return -1;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="model">更新的数据记录实体</param>
        /// <returns>是否更新成功</returns>
        public static bool Update(Area model)
        {
            // The result of the base write context is passed straight through; this method adds no
            // checks of its own.
            return WriteContext.UpdateEntity(model);
        }

        /// <summary>
        /// 根据条件进行数据删除
        /// </summary>
        /// <param name="id">数据记录id</param>
        /// <returns>是否删除成功</returns>
        public static bool DeletebyId(long id)
        {
            // The long argument is compared with the entity's ID, which Insert returns as an int.
            // An id outside int range can therefore match no row.
            return WriteContext.DeleteEntity<Area>(model => model.ID == id);
        }

        /// <summary>
        /// 根据列表的键序列进行数据删除
        /// </summary>
        /// <param name="idlist">数据记录id列表</param>
        /// <returns>是否删除成功</returns>
        public static bool DeleteList(IList<long> idlist)
        {
            // Every row whose ID appears in idlist is removed in a single call. An empty list
            // matches no rows.
            return WriteContext.DeleteEntity<Area>(model => idlist.Contains(model.ID));
        }

        /// <summary>
        /// 通过ID,获取model
        /// </summary>
        /// <param name="Id">数据记录id</param>
        /// <returns>Area</returns>
        public static Area GetModelbyId(long Id)
        {
            // GetAllList is asked for rows matching the ID, ordered by ID. Because ID is the
            // primary key, at most one row can match.
            IList<Area> modelList = GetAllList(1, model => model.ID == Id, model => model.ID, false);
            // A null or empty result means no such record exists, and the method returns null
            // rather than throwing.
            if (modelList != null && modelList.Count > 0)
            {
                return modelList[0];
            }
            return null;
        }
    }
}
