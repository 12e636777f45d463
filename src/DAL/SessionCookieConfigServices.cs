/*
 * Maps the SessionCookieConfig entity to its database table and provides static insert, update,
 * delete and by-id lookup for it. ModelCreating names the table through TableName and sets the ID
 * key plus each column's required flag and default value. GetDataColumn lists the same columns by
 * name, with ID as the only one flagged true. The write methods go through the shared
 * MySystemDataServiceBase.WriteContext, and the lookup goes through the inherited GetAllList.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.Entity;
using Lanravia.MySystemData;
namespace Lanravia.DAL
{
    /// <summary>
    /// 系统Session、Cookie设置 数据层
    /// </summary>
    public class SessionCookieConfigServices : MySystemDataServiceBase<SessionCookieConfig>
    {
        /// <summary>
        /// 获取表名
        /// </summary>
        /// <returns>返回表名</returns>
        public static string TableName() { return typeof(SessionCookieConfig).Name.ToLower(); }

        /// <summary>
        /// EF框架代码优先对表的配置
        /// </summary>
        /// <param name="builder">Fluent Api配置表</param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            // The table name is the lowercased type name, "sessioncookieconfig", so renaming the
            // class also renames the table.
            builder.Entity<SessionCookieConfig>().ToTable(TableName());
            builder.Entity<SessionCookieConfig>().HasKey(m => m.ID);
            // Every non-text column here uses the MySystemDataServiceInit.IsUnicode wrapper,
            // because EF6 defines IsUnicode only for string properties; UserLoginUrl and the two
            // IP columns chain .IsUnicode directly instead.
            MySystemDataServiceInit.IsUnicode(builder.Entity<SessionCookieConfig>().Property(m => m.ID), MyDataHelperAbstract.IsUnicode).IsRequired();
            // The flag columns default to false and the two expiry columns to 0. These are passed
            // as literal values, while the text and time columns take ColumnType_ constants.
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<SessionCookieConfig>().Property(m => m.IsSession), MyDataHelperAbstract.IsUnicode).IsRequired(), false);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<SessionCookieConfig>().Property(m => m.HttpOnly), MyDataHelperAbstract.IsUnicode).IsRequired(), false);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<SessionCookieConfig>().Property(m => m.IsSecure), MyDataHelperAbstract.IsUnicode).IsRequired(), false);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<SessionCookieConfig>().Property(m => m.SessionInfoExpires), MyDataHelperAbstract.IsUnicode).IsRequired(), 0);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<SessionCookieConfig>().Property(m => m.IsCookies), MyDataHelperAbstract.IsUnicode).IsRequired(), false);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<SessionCookieConfig>().Property(m => m.CookieInfoExpires), MyDataHelperAbstract.IsUnicode).IsRequired(), 0);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<SessionCookieConfig>().Property(m => m.IsAdminSigle), MyDataHelperAbstract.IsUnicode).IsRequired(), false);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<SessionCookieConfig>().Property(m => m.IsUserSigle), MyDataHelperAbstract.IsUnicode).IsRequired(), false);
            // UserLoginUrl is capped at 200 characters, and AddIp and LastIp below at 50.
            MySystemDataServiceInit.HasDefaultValue(builder.Entity<SessionCookieConfig>().Property(m => m.UserLoginUrl).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200), ColumnType_LimitText);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<SessionCookieConfig>().Property(m => m.IsRememberAccount), MyDataHelperAbstract.IsUnicode).IsRequired(), false);
            // AddTime/AddIp and LastTime/LastIp are configured as identical pairs, each required
            // with the same defaults, so a change to one pair usually needs the same change to the
            // other.
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<SessionCookieConfig>().Property(m => m.AddTime), MyDataHelperAbstract.IsUnicode).IsRequired(), ColumnType_DateTime);
            MySystemDataServiceInit.HasDefaultValue(builder.Entity<SessionCookieConfig>().Property(m => m.AddIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50), ColumnType_LimitText);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<SessionCookieConfig>().Property(m => m.LastTime), MyDataHelperAbstract.IsUnicode).IsRequired(), ColumnType_DateTime);
            MySystemDataServiceInit.HasDefaultValue(builder.Entity<SessionCookieConfig>().Property(m => m.LastIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50), ColumnType_LimitText);
        }
        #region 属性列

        /// <summary>
        /// The keys are string literals, so a renamed or removed property leaves a stale key here
        /// with no compile error; the set has to be kept in step with ModelCreating by hand.
        /// </summary>
        public static Dictionary<string, bool> GetDataColumn()
        {
            // The collection initializer calls Add for each pair, so a repeated key would throw
            // ArgumentException every time this method runs.
            Dictionary<string, bool> columnlist = new Dictionary<string, bool>()
            {
                { "ID", true },
                { "IsSession", false },
                { "HttpOnly", false },
                { "IsSecure", false },
                { "SessionInfoExpires", false },
                { "IsCookies", false },
                { "CookieInfoExpires", false },
                { "IsAdminSigle", false },
                { "IsUserSigle", false },
                { "UserLoginUrl", false },
                { "IsRememberAccount", false },
                { "AddTime", false },
                { "AddIp", false },
                { "LastTime", false },
                { "LastIp", false }
            };
            return columnlist;
        }
        #endregion
        #region 增、删、改
        /// <summary>
        /// 增加一条记录
        /// </summary>
        /// <param name="model">Model</param>
        /// <returns>返回新增的Id，失败返回-1</returns>
        public static long Insert(SessionCookieConfig model)
        {
            // On a true result the method returns model.ID as it stands after InsertEntity, so the
            // id is only meaningful if the write context sets it during the insert; a false result
            // gives -1.
            bool b = MySystemDataServiceBase.WriteContext.InsertEntity(model);
            if (b)
            { return model.ID; }
            else { return -1; }
        }
        /// <summary>
        /// 编辑记录
        /// </summary>
        /// <param name="model">Model</param>
        /// <returns>返回是否成功的操作</returns>
        public static bool Update(SessionCookieConfig model)
        {
            // Success is exactly what UpdateEntity reports, with no checks added here.
            return MySystemDataServiceBase.WriteContext.UpdateEntity(model);
        }
        /// <summary>
        /// 删除单条记录
        /// </summary>
        /// <param name="id">id</param>
        /// <returns>返回是否成功的操作</returns>
        public static bool DeletebyId(long id)
        {
            // Removes rows matching the id predicate and passes DeleteEntity's bool straight back.
            return MySystemDataServiceBase.WriteContext.DeleteEntity<SessionCookieConfig>(model => model.ID == id);
        }
        /// <summary>
        /// 按主键批量删除
        /// </summary>
        /// <param name="idlist">主键列表</param>
        /// <returns>返回是否成功的操作</returns>
        public static bool DeleteList(IList<long> idlist)
        {
            // The predicate captures idlist and tests each row's ID against it, so an empty list
            // deletes nothing.
            return MySystemDataServiceBase.WriteContext.DeleteEntity<SessionCookieConfig>(model => idlist.Contains(model.ID));
        }
        #endregion
        #region 单表查询
        /// <summary>
        /// 按主键查询
        /// </summary>
        /// <param name="Id">Id</param>
        /// <returns>返回满足条件的Model</returns>
        public static SessionCookieConfig GetModelbyId(long Id)
        {
            // Only the first element returned for the id predicate is used; any further matches
            // are ignored.
            IList<SessionCookieConfig> modellist = GetAllList(1, model => model.ID == Id);
            if (modellist != null && modellist.Count > 0)
            {
                return modellist[0];
            }
            else
            {
                // Null stands for both no matching row and a null list from GetAllList, so callers
                // must check it before reading settings.
                return null;
            }
        }

        #endregion
    }
}
