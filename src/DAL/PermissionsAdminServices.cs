/*
 * Reads and writes PermissionsAdmin rows, and maps the entity to a table named after its
 * lowercased type name with a unique user name index and a required role link. Insert, the
 * two-argument Update and both id-based deletes build DataExeHelper commands and pass them
 * together to a single WriteContext.ExecuteNonQuery call. The other update and the expression
 * delete go through entity methods. Every read goes through ReadContext with the Include()
 * operation, so each admin comes back with its PermissionsRole loaded. ClearLoginKey runs raw SQL
 * against the same table name.
 */
using Lanravia.Data;
using Lanravia.Enum;
using Lanravia.Models;
using Lanravia.MySystemData;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq.Expressions;

namespace Lanravia.DAL
{
    /// <summary>
    /// PermissionsAdmin
    /// </summary>
    public class PermissionsAdminServices : MySystemDataServiceBase<PermissionsAdmin>
    {
        /// <summary>
        /// Lowercases the type name, giving "permissionsadmin"; the mapping, the command builders
        /// and the raw SQL in ClearLoginKey all call this, so they always target the same table.
        /// </summary>
        public static string TableName() { return typeof(PermissionsAdmin).Name.ToLower(); }

        public override void ModelCreating(DbModelBuilder builder)
        {

            #region
            builder.Entity<PermissionsAdmin>().ToTable(TableName());
            builder.Entity<PermissionsAdmin>().HasKey(m => m.ID);
            builder.Entity<PermissionsAdmin>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();
            // UserName is capped at 50 characters, and the unique index on the next line makes the
            // database reject a second row with the same user name.
            builder.Entity<PermissionsAdmin>().Property(m => m.UserName).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<PermissionsAdmin>().HasIndex(m => m.UserName).IsUnique();
            builder.Entity<PermissionsAdmin>().Property(m => m.UserPass).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<PermissionsAdmin>().Property(m => m.ProfilePhoto).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(150).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<PermissionsAdmin>().Property(m => m.Email).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<PermissionsAdmin>().Property(m => m.Name).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<PermissionsAdmin>().Property(m => m.Status).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue((object)false);
            builder.Entity<PermissionsAdmin>().Property(m => m.PermissionsRoleId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue((object)0);//默认0，关连角色ID
            builder.Entity<PermissionsAdmin>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime); ;
            builder.Entity<PermissionsAdmin>().Property(m => m.AddIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText); ;
            builder.Entity<PermissionsAdmin>().Property(m => m.ExTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime); ;
            builder.Entity<PermissionsAdmin>().Property(m => m.ExIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText); ;
            builder.Entity<PermissionsAdmin>().Property(m => m.LastTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime); ;
            builder.Entity<PermissionsAdmin>().Property(m => m.LastIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            // Unlike the other string columns, PermissionsOrganizationList gets no maximum length
            // and uses the long-text default.
            builder.Entity<PermissionsAdmin>().Property(m => m.PermissionsOrganizationList).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<PermissionsAdmin>().Property(m => m.LoginKey).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText); 
            #endregion

            #region
            // Each admin must reference one role through PermissionsRoleId, and deleting a role
            // cascades to delete its admins; WithMany() gives the role no collection of admins.
            builder.Entity<PermissionsAdmin>().HasRequired(x => x.PermissionsRole).WithMany().HasForeignKey(f => f.PermissionsRoleId).WillCascadeOnDelete(true);
            #endregion
        }

        #region DataColumn

        /// <summary>
        /// DataColumn
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, bool> GetDataColumn()
        {
            // Passed to GetInsert and GetUpdate as the set of columns to handle, with the key
            // flagged true; names match the entity's property names.
            return new Dictionary<string, bool>
            {
                //需要处理的字段，true为为主键，必须在the first
                {"ID",true},
                //需要处理的字段。
                {"UserName",false},
                {"UserPass",false},
                {"ProfilePhoto",false},
                {"Email",false},
                {"Name",false},
                {"Status",false},
                {"PermissionsRoleId",false},
                {"PermissionsOrganizationList",false},
                {"LoginKey",false},
                {"AddTime",false},
                {"AddIp",false},
                {"ExTime",false},
                {"ExIp",false},
                {"LastTime",false},
                {"LastIp",false}
            };
        }

        #endregion

        #region Add

        /// <summary>
        /// 添加数据，返回Id
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static long Insert(PermissionsAdmin model)
        {
            List<DataExeHelper> dataExeHelpers = new List<DataExeHelper>();
            // GetPlaceholder("AdminId") names the slot for the generated key; GetInsert keeps it
            // as paramInsert.SetParamName, which is read back below.
            var paramInsert = MySystemDataServiceBase.WriteContext.GetInsert<PermissionsAdmin>(TableName(), model, GetDataColumn(), MySystemDataServiceBase.WriteContext.GetPlaceholder("AdminId"));
            dataExeHelpers.Add(paramInsert);

            // Key is the success flag and Value holds the named results of the batch.
            var keyvalue = MySystemDataServiceBase.WriteContext.ExecuteNonQuery(dataExeHelpers);
            if (keyvalue.Key)
            {
                // Reads the new id stored under the placeholder name, passing 0 as the default; a
                // failed batch returns -1 instead, so callers can tell the two cases apart.
                return keyvalue.Value.GetLongValue(paramInsert.SetParamName, 0L);
            }
            return -1L;
        }
        #endregion

        #region Edit
        /// <summary>
        /// 编辑数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public new static bool Update(PermissionsAdmin model)
        {
            // Hides the base Update with new and saves the tracked entity, without the column map
            // used by the overload below.
            return MySystemDataServiceBase.WriteContext.UpdateEntity(model);
        }

        /// <summary>
        /// 编辑数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool Update(PermissionsAdmin model, long yuserId)
        {
            List<DataExeHelper> dataExeHelpers = new List<DataExeHelper>();
            // Builds one update command from the column map, so only listed columns are handled;
            // the method returns the success flag, not a row count.
            dataExeHelpers.Add(MySystemDataServiceBase.WriteContext.GetUpdate<PermissionsAdmin>(TableName(), model, GetDataColumn()));

            var keyvalue = MySystemDataServiceBase.WriteContext.ExecuteNonQuery(dataExeHelpers);
            return keyvalue.Key;
        }
        #endregion

        #region Delete

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public new static bool DeletebyId(long id, long yuserId)
        {
            List<DataExeHelper> dataExeHelpers = new List<DataExeHelper>();

            // Matches rows whose ID equals id; the final 0 is passed to GetDelete as is.
            var deleteCommand = MySystemDataServiceBase.WriteContext.GetDelete(TableName(), new List<DataExeWhereParam>
            {
                new DataExeWhereParam(nameof(PermissionsAdmin.ID),DataFieldCompareType.Equal,DataFieldParamAs.Value,id)
            }, 0);
            // The delete's result is stored under the "AdminCount" placeholder, but only the
            // success flag is returned.
            deleteCommand.SetParamName = MySystemDataServiceBase.WriteContext.GetPlaceholder("AdminCount");
            dataExeHelpers.Add(deleteCommand);

            var keyvalue = MySystemDataServiceBase.WriteContext.ExecuteNonQuery(dataExeHelpers);
            return keyvalue.Key;
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="idlist"></param>
        /// <returns></returns>
        public new static bool DeleteList(IList<long> idlist, IList<long> userlist)
        {
            List<DataExeHelper> dataExeHelpers = new List<DataExeHelper>();
            // A null or empty idlist adds no commands, and the empty list is still passed to
            // ExecuteNonQuery.
            if (idlist != null && idlist.Count > 0)
            {
                // One delete command per id, all sent in the same ExecuteNonQuery call; ids {3, 7}
                // give two commands.
                foreach (var id in idlist)
                {
                    var deleteCommand = MySystemDataServiceBase.WriteContext.GetDelete(TableName(), new List<DataExeWhereParam>
                    {
                        new DataExeWhereParam(nameof(PermissionsAdmin.ID),DataFieldCompareType.Equal,DataFieldParamAs.Value,id)
                    }, 0);
                    dataExeHelpers.Add(deleteCommand);

                }
            }

            var keyvalue = MySystemDataServiceBase.WriteContext.ExecuteNonQuery(dataExeHelpers);

            return keyvalue.Key;
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        public static bool DeleteList(IList<long> idlist)
        {
            // Forwards with a null userlist.
            return DeleteList(idlist, null);
        }


        #endregion

        #region Find

        #region 

        /// <summary>
        /// 根据实体编号查询
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public static PermissionsAdmin GetModelbyId(long Id)
        {
            // Asks for at most one row with this ID, ordered by ID ascending; returns null when
            // nothing matches or the list is null.
            var list = GetAllList(1, model => model.ID == Id, model => model.ID, false);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

        /// <summary>
        /// 根据实体UserName查询
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public static PermissionsAdmin GetModelbyUserName(string userName)
        {
            // The unique index on UserName means at most one row can match.
            var list = GetAllList(1, model => model.UserName == userName, model => model.ID, false);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

        /// <summary>
        /// 关联查询
        /// </summary>
        /// <returns></returns>
        public static PreOperation<PermissionsAdmin> Include()
        {
            // Returns a delegate that adds eager loading of PermissionsRole to a query; every read
            // in this class and the expression delete pass it in.
            return list =>
            {
                return list.Include(model => model.PermissionsRole);
            };
        }
        #endregion

        #region Delete LinqWhere List

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        public static bool DeleteList(Expression<Func<PermissionsAdmin, bool>> expression)
        {
            // Deletes through the entity context with the role include applied.
            return MySystemDataServiceBase.WriteContext.DeleteEntity(expression, Include());
        }

        #endregion

        #region GetCount

        /// <summary>
        /// 查询记录总数
        /// </summary>
        /// <param name="linqWhere">查询表达式</param>
        /// <returns></returns>
        public static long GetCount(Expression<Func<PermissionsAdmin, bool>> linqWhere = null)
        {
            // linqWhere defaults to null and is passed through unchanged with the role include.
            return MySystemDataServiceBase.ReadContext.CountEntity(linqWhere, Include());
        }

        #endregion

        #region GetAllList
        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="pageSize">一页条数</param>
        /// <param name="pageIndex">页数</param>
        /// <param name="doCount">总数</param>
        /// <param name="keySelector">排序表达式（默认写：m => m.@ID）</param>
        /// <param name="isDesc">顺序/倒序</param>
        /// <param name="linqWhere">查询条件</param>
        /// <returns></returns>
        public static IList<PermissionsAdmin> GetAllList(int pageSize, int pageIndex, out long doCount,
            Expression<Func<PermissionsAdmin, object>> keySelector = null, bool isDesc = false
            , Expression<Func<PermissionsAdmin, bool>> linqWhere = null)
        {
            // The out parameter is set to 0 first; GetDataPageEntity then writes the total through
            // the same out argument.
            doCount = 0;
            return MySystemDataServiceBase.ReadContext.GetDataPageEntity(pageSize, pageIndex, out doCount, keySelector, isDesc, linqWhere, Include());
        }

        /// <summary>
        /// limitall
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="doCount"></param>
        /// <param name="linqOrder"></param>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static IList<PermissionsAdmin> GetAllList(int pageSize, int pageIndex, out long doCount,
            Dictionary<Expression<Func<PermissionsAdmin, object>>, bool> linqOrder
            , Expression<Func<PermissionsAdmin, bool>> linqWhere = null)
        {
            doCount = 0;
            // Each sort expression in linqOrder is paired with a bool and handed to
            // GetDataPageEntity as is.
            return MySystemDataServiceBase.ReadContext.GetDataPageEntity(pageSize, pageIndex, out doCount, linqOrder, linqWhere, Include());
        }

        /// <summary>
        /// 获取实体数据集合
        /// </summary>
        /// <param name="count">条数（0则是ALL）</param>
        /// <param name="linqWhere">条件</param>
        /// <returns></returns>
        public static IList<PermissionsAdmin> GetAllList(int count = 0,
            Expression<Func<PermissionsAdmin, bool>> linqWhere = null, Expression<Func<PermissionsAdmin, object>> keySelector = null,
            bool isDesc = false)
        {
            // GetModelbyId and GetModelbyUserName call this with count 1 and order by ID
            // ascending.
            return MySystemDataServiceBase.ReadContext.GetDataEntity(count, linqWhere, Include(), keySelector, isDesc);
        }
        /// <summary>
        /// 获取实体数据集合
        /// </summary>
        /// <param name="count">条数（0则是ALL）</param>
        /// <param name="linqWhere">查询条件</param>
        /// <param name="linqOrder">排序表达式</param>
        /// <returns></returns>
        public static IList<PermissionsAdmin> GetAllList(int count,
            Expression<Func<PermissionsAdmin, bool>> linqWhere,
            Dictionary<Expression<Func<PermissionsAdmin, object>>, bool> linqOrder)
        {
            // Same as above, with several sort expressions each paired with a bool.
            return MySystemDataServiceBase.ReadContext.GetDataEntity(count, linqWhere, Include(), linqOrder);
        }


        #endregion
        #endregion

        #region Other

        /// <summary>
        /// 清空登录认证信息
        /// </summary>
        /// <returns></returns>
        public static long ClearLoginKey()
        {
            // The alias "a" is declared but not referenced in the rest of the statement.
            var sqlCommand = "update " + TableName() + " as a set ";
            sqlCommand += " LoginKey ='' ";
            // Blanks LoginKey on every row whose id is greater than 0.
            sqlCommand += " where id>0";

            // Returns ExecuteSqlCommand's result, with null passed for the parameters since the
            // statement has none.
            return MySystemDataServiceBase.WriteContext.ExecuteSqlCommand(sqlCommand, null);
        }

        #endregion
    }
}
