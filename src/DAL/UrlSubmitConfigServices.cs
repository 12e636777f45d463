/*
 * Maps the UrlSubmitConfig entity to a table and offers static helpers to insert, update, delete
 * and look up its rows. Each row holds a ConfigMode, Token, SiteDomain and Status flag, with add
 * and last-change stamps. ModelCreating sets the table name, the ID key and the column lengths,
 * and declares no unique index, so several rows may share a ConfigMode or SiteDomain. A local
 * two-argument GetAllList narrows the inherited query to a row count and a filter, and
 * GetModelbyId reads through it.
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
    /// UrlSubmitConfigServices
    /// </summary>
    public class UrlSubmitConfigServices : MySystemDataServiceBase<UrlSubmitConfig>
    {
        /// <summary>
        /// 数据表名：小写的类名，如果是生成的SQL脚本，在前面插入：__Web.
        /// </summary>
        /// <returns>数据表名</returns>
        public static string TableName()
        {
            // Lowercasing turns UrlSubmitConfig into the table name urlsubmitconfig.
            return typeof(UrlSubmitConfig).Name.ToLower();
        }

        /// <summary>
        /// 配置EF表结构
        /// </summary>
        /// <param name="builder">数据库环境类</param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            builder.Entity<UrlSubmitConfig>().ToTable(TableName()); //生成的表名

            builder.Entity<UrlSubmitConfig>().HasKey(m => m.ID); //主键
            builder.Entity<UrlSubmitConfig>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();

            // ConfigMode, Token and SiteDomain each allow up to 200 characters, so a longer token
            // or domain cannot be stored.
            builder.Entity<UrlSubmitConfig>().Property(m => m.ConfigMode).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().
                    HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<UrlSubmitConfig>().Property(m => m.Token).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().
                    HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<UrlSubmitConfig>().Property(m => m.SiteDomain).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().
                    HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            // Status is a required flag whose column default is false.
            builder.Entity<UrlSubmitConfig>().Property(m => m.Status).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().
									HasDefaultValue (false);
            builder.Entity<UrlSubmitConfig>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().
                    HasDefaultValue (ColumnType_DateTime);
            // AddIp and LastIp allow 50 characters each.
            builder.Entity<UrlSubmitConfig>().Property(m => m.AddIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().
                    HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<UrlSubmitConfig>().Property(m => m.LastTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().
                    HasDefaultValue (ColumnType_DateTime);
            builder.Entity<UrlSubmitConfig>().Property(m => m.LastIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().
                    HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);

        }

        /// <summary>
        /// 初始化需要用到的字段及是否升序
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, bool> GetDataColumn()
        {
            // Keys must match the entity's property names exactly, including the casing of AddIp
            // and LastIp, because they are literal strings; only ID carries true.
            return new Dictionary<string, bool>() {
                {"ID",  true },
				{"ConfigMode",  false },
				{"Token",  false },
				{"SiteDomain",  false },
				{"Status",  false },
				{"AddTime",  false },
				{"AddIp",  false },
				{"LastTime",  false },
				{"LastIp",  false }
		};
        }

        /// <summary>
        /// 插入数据，并且返回主键值，失败返回-1
        /// </summary>
        /// <param name="model">提交的数据</param>
        /// <returns></returns>
        public static Int64 Insert(UrlSubmitConfig model)
        {
            bool isok = WriteContext.InsertEntity(model);
            if (isok)
            {
                // The returned key is read from the model after InsertEntity, so it is whatever ID
                // the insert left on the object.
                return model.ID;
            }
            else
            {
                // Failure is reported as -1, a value no stored row uses as its ID.
                return -1;
            }
        }
        /// <summary>
        /// 修改数据
        /// </summary>
        /// <param name="model">提交的数据</param>
        /// <returns></returns>
        public static bool Update(UrlSubmitConfig model)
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
            return WriteContext.DeleteEntity<UrlSubmitConfig>(model => model.ID == id);
        }
        /// <summary>
        /// 根据ID列表删除数据
        /// </summary>
        /// <param name="idlist">删除列表ID</param>
        /// <returns></returns>
        public static bool DeleteList(IList<Int64> idlist)
        {
            // Rows whose ID appears in the captured list are deleted in one call; an empty list
            // matches no row.
            return WriteContext.DeleteEntity<UrlSubmitConfig>(m => idlist.Contains(m.ID));
        }

        /// <summary>
        /// 根据ID获取数据
        /// </summary>
        /// <param name="Id">要查的ID</param>
        /// <returns></returns>
        public static UrlSubmitConfig GetModelbyId(Int64 Id)
        {
            // Named arguments call the two-argument overload below, which asks for no ordering; ID
            // is the key, so a limit of one still returns the single matching row.
            IList<UrlSubmitConfig> getlist = UrlSubmitConfigServices.GetAllList(top: 1, predicate: model => model.ID == Id);
            if (getlist != null && getlist.Count > 0)
            {
                return getlist[0];
            }
            // Reached when GetAllList returns null or an empty list.
            return null;
        }

        /// <summary>
        /// 根据条件获取前top条数据
        /// </summary>
        /// <param name="top">返回记录数量</param>
        /// <param name="predicate">条件</param>
        /// <returns></returns>
        public static IList<UrlSubmitConfig> GetAllList(int top, Expression<Func<UrlSubmitConfig, bool>> predicate)
        {
            // Fills the rest of the inherited query with null as the ordering expression and false
            // as the last flag, so callers pass only a row count and a filter.
            return GetAllList(top, predicate, null, false);
        }
    }
}
