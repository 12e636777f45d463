/*
 * Wraps an Entity Framework 6 DbContext around a MySQL database and gives callers two ways to
 * reach it. The first is a set of generic LINQ helpers over DbSet<T>: counts, sums, distinct and
 * grouped lists, top-N, skip, random and paged reads, and inserts, updates or deletes that are
 * saved at once. The second is a raw SQL layer. Its Get* builders turn column dictionaries or
 * DataExeWhereParam lists into DataExeHelper statements, MyParamToDbParameter turns their
 * parameters into DbParameters, and the Execute* methods run them, often in a transaction that
 * checks row counts. Every catch block reads the shared IsDebug and IsThrow flags. Model building
 * reads the static m_Mappings list.
 */
using Lanravia.Data;
using Lanravia.Enum;
using MySqlConnector;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Z.EntityFramework.Extensions;
#pragma warning disable 414, 3021

namespace Lanravia
{
    /// <summary>
    /// Every public method handles failure the same way. It resets its result to a failure value
    /// (0, -1, null or false), logs the exception through DeBug when IsDebug is on, and rethrows it
    /// with its stack when IsThrow is on. The attribute makes EF6 load MySqlCustomEFConfiguration
    /// as the configuration for this context type.
    /// </summary>
    [DbConfigurationType(typeof(MySqlCustomEFConfiguration))]
    public sealed class MySqlDataContext : DbContext
    {

        /// <summary>
        /// The constructor sets it to true and only SetIsThrow changes it afterwards. Every catch
        /// block reads it through IsThrow to decide between rethrowing and returning the failure
        /// value.
        /// </summary>
        private bool _isThrow;

        /// <summary>
        /// conn goes straight to the DbContext base constructor. m is stored in the static
        /// m_Mappings field, so each new context replaces the list that every other instance and
        /// the next model build will see.
        /// </summary>
        internal MySqlDataContext(string conn, IList<MyDataHelperAbstract> m) :
            base(conn)
        {
            // Lazy loading and proxy creation are turned off. Queries therefore return plain
            // instances of the entity classes, and navigation properties are filled only when the
            // query itself asks for them.
            Configuration.LazyLoadingEnabled = false;
            Configuration.ProxyCreationEnabled = false;
            // With automatic change detection off, EF does not scan tracked entities before
            // SaveChanges. The write methods below rely on setting each entry's State themselves,
            // not on property edits being picked up.
            this.Configuration.AutoDetectChangesEnabled = false;
            // Both flags start on, so any failure in this context is logged and rethrown until a
            // caller turns them off with SetIsDebug or SetIsThrow.
            _isDebug = true;
            _isThrow = true;
            m_Mappings = m;

        }

        /// <summary>
        /// EF6 runs this once per context type, when the model is first needed, and caches the
        /// result. Whatever m_Mappings holds at that moment shapes the model for the rest of the
        /// application domain.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {

            // Without the pluralizing convention, table names equal entity class names: an entity
            // class Article maps to table Article, not Articles.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
            // Registers every EntityTypeConfiguration and ComplexTypeConfiguration class found in
            // this context's own assembly, so entity mappings placed there need no manual
            // registration.
            modelBuilder.Configurations.AddFromAssembly(typeof(MySqlDataContext).Assembly);
            Database.SetInitializer<MySqlDataContext>(new MySqlDataContextCreateDatabaseIfNotExists());
            Database.SetInitializer<MySqlDataContext>(new MigrateDatabaseToLatestVersion<MySqlDataContext, MySqlDataContextMigrationsConfiguration>());

            if (m_Mappings != null)
            {


                // Each registered helper gets the same modelBuilder in list order. A helper can
                // add configuration on top of what the assembly scan registered.
                foreach (var m2 in m_Mappings)
                {
                    try
                    {
                        m2.ModelCreating(modelBuilder);

                    }
                    catch (Exception)
                    {

                    }
                }

            }

        }


        /// <summary>
        /// 导入数据库
        /// </summary>
        /// <returns></returns>
        public bool ConnCreate()
        {

            // The method returns true when the database already existed or was just created. It
            // returns false when creation was refused or when the import setup raised an
            // exception.
            bool status = false;
            // An existing database is left untouched: no script is imported and the method returns
            // true straight away.
            if (!Database.Exists())
            {

                // CreateIfNotExists returns false when it created nothing. The method then returns
                // false without trying an import.
                if (Database.CreateIfNotExists())
                {
                    try
                    {
                    
                        // The script is looked up under the application's App_Data folder. When it
                        // is absent, the new database stays empty but status still becomes true.
                        var sqlPath = FileHelper.MapPath("~/App_Data/Default.sql");
                        if (FileHelper.IsExist(sqlPath, false))
                        {

                            TaskHelper.Run(() =>
                            {


                                // The import builds its own connection from
                                // DataHelper.ConnectionString, not from this context's connection.
                                // Its settings can then be changed for a long-running script
                                // without touching the context.
                                var conn2 = new MySqlConnectionStringBuilder(DataHelper.ConnectionString);
                                // 20 * 60 gives 1200 seconds. That same value becomes the
                                // connection timeout, the default command timeout and, a few lines
                                // below, the command's own timeout, so a large script is not cut
                                // off at the usual short limits.
                                conn2.ConnectionTimeout = 20 * 60;
                                // Lets zero date values in the imported data be read back without
                                // a conversion error.
                                conn2.AllowZeroDateTime = true;
                                conn2.DefaultCommandTimeout = conn2.ConnectionTimeout;
                                // Forces the four-byte UTF-8 character set so characters outside
                                // the basic multilingual plane in the script keep their value.
                                conn2.CharacterSet = "utf8mb4";
                                using (var newconn = new MySqlConnection(conn2.ToString()))
                                {
                                    using (var newcmd = new MySqlCommand())
                                    {
                                        // ConnectionTimeout is an unsigned value in the builder,
                                        // so it is cast to int to fit CommandTimeout.
                                        newcmd.CommandTimeout = (int)conn2.ConnectionTimeout;

                                        // MySqlBackup executes the script's statements through
                                        // newcmd. The command must therefore be bound to an open
                                        // connection before ImportFromFile is called.
                                        using (var newmb = new MySqlBackup(newcmd))
                                        {



                                            // The connection is assigned and opened in this order
                                            // because ImportFromFile needs a usable command. The
                                            // using blocks dispose the backup helper, the command
                                            // and the connection even if the import throws.
                                            newcmd.Connection = newconn;
                                            newconn.Open();
                                            newmb.ImportFromFile(sqlPath);
                                            newconn.Close();

                                        }


                                    }


                                }

                                // Clears the cache held by WebConfigManager after the import has
                                // run, inside the same lambda, so it happens only once the script
                                // has been processed.
                                WebConfigManager.RemoveCache(false, true);

                            });
                        }

                        status = true;

                    }
                    catch (Exception ex)
                    {
                        // This catch logs only the message and turns the error into false. Unlike
                        // the other methods, it does not consult IsThrow.
                        LogHelper.DeBug("导入数据库出错：" + ex.Message);
                        status = false;
                    }

                }
                else
                {
                    return false;
                }

            }
            else
            {

                return true;
            }

            return status;
        }

        #region 实体SQL

        #region 方法
        /// <summary>
        /// Adds up one long column over the rows of T that pass linqWhere, or over all rows when
        /// linqWhere is null.
        /// </summary>
        public long SumEntity<T>(Expression<Func<T, long>> sum, Expression<Func<T, bool>> linqWhere = null) where T : class
        {

            long retSum = 0;
            try
            {
                DbSet<T> dbset = this.Set<T>();


                if (linqWhere != null)
                {
                    // Each value is cast to long? before Sum. SQL SUM over zero rows yields NULL,
                    // and the nullable cast maps that to null and then to 0 instead of throwing.
                    // Example: values 5, 7 and 9 give 21; no matching row gives 0.
                    retSum = dbset.Where(linqWhere).Select(sum).Sum(x => (long?)x) ?? 0;
                }
                else
                {
                    retSum = dbset.Select(sum).Sum(x => (long?)x) ?? 0;
                }




            }
            catch (Exception ex)
            {
                // A failed query that is not rethrown also reports 0.
                retSum = 0;
                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }
                if (IsThrow)
                {
                    throw;
                }
            }
            return retSum;



        }

        /// <summary>
        /// Decimal counterpart of the long SumEntity. It follows the same rules: null linqWhere
        /// sums every row, and an empty match gives 0m through the nullable cast.
        /// </summary>
        public decimal SumEntity<T>(Expression<Func<T, decimal>> sum, Expression<Func<T, bool>> linqWhere = null) where T : class
        {


            decimal retSum = 0m;
            try
            {
                DbSet<T> dbset = this.Set<T>();
                if (linqWhere != null)
                {
                    // Example: amounts 1.50, 2.25 and 3.00 sum to 6.75 in the database. Only the
                    // single total is transferred, not the rows.
                    retSum = dbset.Where(linqWhere).Select(sum).Sum(x => (decimal?)x) ?? 0m;
                }
                else
                {
                    retSum = dbset.Select(sum).Sum(x => (decimal?)x) ?? 0m;
                }




            }
            catch (Exception ex)
            {
                retSum = 0;
                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }
                if (IsThrow)
                {
                    throw;
                }
            }
            return retSum;



        }

        /// <summary>
        /// Counts the rows of T that match linqWhere, or all rows when it is null. LongCount runs
        /// as a COUNT in the database, so no entities are loaded or tracked.
        /// </summary>
        public long CountEntity<T>(Expression<Func<T, bool>> linqWhere = null) where T : class
        {

            long count = 0;
            try
            {
                DbSet<T> dbset = this.Set<T>();


                if (linqWhere != null)
                {
                    // LongCount returns a 64-bit result, so tables with more than int.MaxValue
                    // matching rows are still counted correctly.
                    count = dbset.Where(linqWhere).LongCount();
                }
                else
                {
                    count = dbset.LongCount();
                }




            }
            catch (Exception ex)
            {
                count = 0;
                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }
                if (IsThrow)
                {
                    throw;
                }
            }
            return count;



        }


        /// <summary>
        /// 查询总数(带去重复功能)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TKey">分组字段类型</typeparam>
        /// <param name="distinctKeySelector">分组字段</param>
        /// <param name="linqWhere">筛选条件</param>
        /// <returns>总条数</returns>
        public long DistinctCountEntity<T, TKey>(Expression<Func<T, TKey>> distinctKeySelector, Expression<Func<T, bool>> linqWhere = null) where T : class
        {

            long count = 0;
            try
            {


                // Counts distinct values of distinctKeySelector among the rows that pass
                // linqWhere.
                IQueryable<T> iq = this.Set<T>().AsQueryable();

                if (linqWhere != null)
                {
                    iq = iq.Where(linqWhere);
                }

                // Grouping by the key and counting the groups gives the number of distinct keys:
                // keys 1, 1 and 2 form two groups, so the result is 2. This returns from inside
                // the try, so count only serves the failure path.
                return iq.GroupBy(distinctKeySelector).LongCount();



            }
            catch (Exception ex)
            {
                count = 0;
                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }
                if (IsThrow)
                {
                    throw;
                }
            }
            return count;



        }

        /// <summary>
        /// 查询总数
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="linqWhere">筛选条件</param>
        /// <param name="preOperation">添加常用过滤条件</param>
        /// <returns>总条数</returns>
        public long CountEntity<T>(Expression<Func<T, bool>> linqWhere, PreOperation<T> preOperation) where T : class
        {

            long count = 0;
            try
            {
                // preOperation receives the whole DbSet and returns the query to start from. Its
                // conditions are therefore combined with linqWhere, which is applied on top. A
                // null preOperation starts from the full set.
                IQueryable<T> iq = null;
                if (preOperation == null)
                {
                    iq = this.Set<T>();
                }
                else
                {
                    iq = preOperation.Invoke(this.Set<T>());
                }

                if (linqWhere != null)
                {
                    // Both filters become one WHERE clause of a single COUNT query.
                    count = iq.Where(linqWhere).LongCount();
                }
                else
                {
                    count = iq.LongCount();
                }




            }
            catch (Exception ex)
            {
                count = 0;
                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }
                if (IsThrow)
                {
                    throw;
                }
            }
            return count;



        }

        /// <summary>
        /// 去重复分组
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TKey">类型</typeparam>
        /// <typeparam name="TSelect">返回类型</typeparam>
        /// <param name="distinctKeySelector">分组字段</param>
        /// <param name="linqWhere">筛选条件</param>
        /// <param name="keySelector">返回字段</param>
        /// <returns>列表</returns>
        public IList<TSelect> GetDistinctEntity<T, TKey, TSelect>(Expression<Func<T, TKey>> distinctKeySelector, Expression<Func<T, bool>> linqWhere, Expression<Func<IGrouping<TKey, T>, TSelect>> keySelector) where T : class
        {
            // Returns one TSelect per distinct value of distinctKeySelector, built from that
            // value's group by keySelector. On a failure that is not rethrown it returns null.
            try
            {
                IQueryable<T> iq = this.Set<T>().AsQueryable();
                if (linqWhere != null)
                {
                    iq = iq.Where(linqWhere);
                }


                // keySelector receives each IGrouping, so it can read g.Key or aggregate over the
                // group. For example, g => new { g.Key, Total = g.Count() } yields each key with
                // its row count.
                return iq.GroupBy(distinctKeySelector).Select(keySelector).ToList();



            }
            catch (Exception ex)
            {
                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }
                if (IsThrow)
                {
                    throw;
                }
            }
            return null;

        }

        /// <summary>
        /// 获取分组实体结果
        /// </summary>
        /// <typeparam name="T">对象类型</typeparam>
        /// <typeparam name="TS">返回类型</typeparam>
        /// <param name="linqWhere">筛选条件</param>
        /// <param name="groupBy">分组条件</param>
        /// <returns>存储结果</returns>
        public IList<TS> GetGroupEntity<T, TS>(Expression<Func<T, TS>> groupBy, Expression<Func<T, bool>> linqWhere, bool isDesc = false) where T : class
        {
            // Returns the distinct values of the groupBy expression among the rows passing
            // linqWhere.
            IList<TS> iList = null;
            try
            {

                IQueryable<T> iq = this.Set<T>().AsQueryable();
                if (linqWhere != null)
                {
                    iq = iq.Where(linqWhere);
                }


                // Grouping by groupBy and keeping only each group's Key gives one entry per
                // distinct value. The rows themselves are never loaded.
                var iqGroup = iq.GroupBy(groupBy);

                if (iqGroup != null)
                {
                    iList = iqGroup.Select(m => m.Key).ToList();
                }

            }
            catch (Exception ex)
            {

                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }
                iList = null;
                if (IsThrow)
                {
                    throw;
                }
            }
            return iList;
        }


        /// <summary>
        /// Groups the filtered rows by keySelector and builds one TResult per group with
        /// resultSelector. Without linqOrder, count limits the groups in the database. With
        /// linqOrder, all groups are loaded and sorted in memory, because linqOrder is a plain
        /// delegate that cannot be translated to SQL, and count is applied after the sort.
        /// </summary>
        public IList<TResult> GetGroupByList<T, TKey, TResult>(int count, Expression<Func<T, bool>> linqWhere, Expression<Func<T, TKey>> keySelector, Expression<Func<TKey, IEnumerable<T>, TResult>> resultSelector, Func<TResult, object> linqOrder, bool isDesc = false) where T : class
          where TResult : class
        {

            IList<TResult> iList = null;
            try
            {
            
                IQueryable<T> iq = this.Set<T>().AsQueryable();
                if (linqWhere != null)
                {
                    iq = iq.Where(linqWhere);
                }

                var iList2 = iq.GroupBy(keySelector, resultSelector);



                // Limiting in SQL is done only when no in-memory order follows. Cutting the groups
                // down before the sort would keep an arbitrary subset instead of the top entries.
                // count 0 or less means no limit.
                if (count > 0 && linqOrder == null)
                {
                    iList2 = iList2.Take(count);
                }


                if (iList2 != null)
                {
                    iList = iList2.ToList();
                }






                if (linqOrder != null)
                {
                    // isDesc chooses the direction of the in-memory sort and has no effect when
                    // linqOrder is null.
                    if (isDesc)
                    {
                        iList = iList == null ? null : iList.OrderByDescending(linqOrder).ToList();
                    }
                    else
                    {
                        iList = iList == null ? null : iList.OrderBy(linqOrder).ToList();

                    }
                    // Example: twelve groups, count 5 and isDesc true keep the five groups with
                    // the highest linqOrder value.
                    if (count > 0 && iList != null && iList.Count > count)
                    {
                        iList = iList.Take(count).ToList();
                    }
                }

            }
            catch (Exception ex)
            {

                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }
                iList = null;
                if (IsThrow)
                {
                    throw;
                }
            }

            return iList;

        }

        /// <summary>
        /// Filters with linqWhere, orders by keySelector through Lanravia_OrderBy, then takes count
        /// rows. Because the order is applied before Take, the rows kept are the first ones in that
        /// order. A count of 0 or less loads every matching row.
        /// </summary>
        public IList<T> GetDataEntity<T>(int count, Expression<Func<T, bool>> linqWhere, Expression<Func<T, object>> keySelector, bool isDesc = false) where T : class
        {

            IList<T> iList = null;
            try
            {
                IQueryable<T> iq = this.Set<T>().AsQueryable();
                if (linqWhere != null)
                {
                    iq = iq.Where(linqWhere);
                }



                // isDesc is passed through to Lanravia_OrderBy together with the sort key.
                iq = iq.Lanravia_OrderBy(keySelector, isDesc);


                if (count > 0)
                {
                    iq = iq.Take(count);
                }


                if (iq != null)
                {
                    iList = iq.ToList();
                }


            }
            catch (Exception ex)
            {
                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }
                iList = null;
                if (IsThrow)
                {
                    throw;
                }
            }

            return iList;

        }


        /// <summary>
        /// 获取过滤实体数据
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="count">取多少条</param>
        /// <param name="linqWhere">过滤条件</param>
        /// <param name="preOperation">添加常用过滤条件</param>
        /// <param name="keySelector">过滤排序字段</param>
        /// <param name="isDesc">是否倒序</param>
        /// <returns>数据</returns>
        public IList<T> GetDataEntity<T>(int count, Expression<Func<T, bool>> linqWhere, PreOperation<T> preOperation, Expression<Func<T, object>> keySelector, bool isDesc = false) where T : class
        {

            IList<T> iList = null;
            try
            {
                // When preOperation is set, its query is the starting point, and linqWhere,
                // ordering and Take are all added on top of it.
                IQueryable<T> iq;
                if (preOperation == null)
                {
                    iq = this.Set<T>();
                }
                else
                {
                    iq = preOperation.Invoke(this.Set<T>());
                }


                if (linqWhere != null)
                {
                    iq = iq.Where(linqWhere);
                }



                // Ordering comes after both filters and before Take. For example, count 10 with
                // isDesc true returns the ten highest keySelector values among the rows left by
                // preOperation and linqWhere.
                iq = iq.Lanravia_OrderBy(keySelector, isDesc);


                if (count > 0)
                {
                    iq = iq.Take(count);
                }

                if (iq != null)
                {
                    iList = iq.ToList();
                }


            }
            catch (Exception ex)
            {
                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }
                iList = null;
                if (IsThrow)
                {
                    throw;
                }
            }

            return iList;

        }






        /// <summary>
        /// 获取过滤实体数据
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="count">取多少条</param>
        /// <param name="linqWhere">过滤条件</param>
        /// <param name="linqOrder">过滤排序字段</param>
        /// <returns>数据</returns>
        public IList<T> GetDataEntity<T>(int count, Expression<Func<T, bool>> linqWhere, Dictionary<Expression<Func<T, object>>, bool> linqOrder) where T : class
        {

            IList<T> iList = null;
            try
            {
                IQueryable<T> iq = this.Set<T>().AsQueryable();
                if (linqWhere != null)
                {
                    iq = iq.Where(linqWhere);
                }

                // The dictionary holds several sort expressions, each paired with a bool.
                // Lanravia_OrderBy turns the whole dictionary into the query's ordering, which
                // allows multi-column sorts.
                iq = iq.Lanravia_OrderBy(linqOrder);


                // Take runs after the multi-column order, so count 0 or less returns every row
                // that passes linqWhere.
                if (count > 0)
                {
                    iq = iq.Take(count);
                }


                if (iq != null)
                {
                    iList = iq.ToList();
                }





            }
            catch (Exception ex)
            {
                iList = null;

                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }
                if (IsThrow)
                {
                    throw;
                }
            }

            return iList;

        }

        /// <summary>
        /// 获取过滤实体数据（特别注意此方法为跳过过滤，慎用）
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="skipCount">跳过多少条</param>
        /// <param name="count">取多少条</param>
        /// <param name="linqWhere">过滤条件</param>
        /// <param name="linqOrder">过滤排序字段</param>
        /// <returns>数据</returns>
        public IList<T> GetSkipDataEntity<T>(int skipCount, int count, Expression<Func<T, bool>> linqWhere, Dictionary<Expression<Func<T, object>>, bool> linqOrder) where T : class
        {

            IList<T> iList = null;
            try
            {
                // Returns a window of the filtered, ordered rows.
                IQueryable<T> iq = this.Set<T>().AsQueryable();
                if (linqWhere != null)
                {
                    iq = iq.Where(linqWhere);
                }


                // The order has to be applied before Skip, because LINQ to Entities in EF6 accepts
                // Skip only on sorted input and throws otherwise.
                iq = iq.Lanravia_OrderBy(linqOrder);

                // Example: skipCount 20 and count 10 return rows 21 to 30 of the ordered result.
                // skipCount 0 skips nothing, and count 0 or less takes every remaining row.
                if (skipCount > 0)
                {
                    iq = iq.Skip(skipCount);
                }

                if (count > 0)
                {
                    iq = iq.Take(count);
                }


                if (iq != null)
                {
                    iList = iq.ToList();
                }





            }
            catch (Exception ex)
            {
                iList = null;

                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }
                if (IsThrow)
                {
                    throw;
                }
            }

            return iList;

        }

        /// <summary>
        /// 获取过滤实体数据
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="count">取多少条</param>
        /// <param name="linqWhere">过滤条件</param>
        /// <param name="preOperation">添加常用过滤条件</param>
        /// <param name="linqOrder">过滤排序字段</param>
        /// <returns>数据</returns>
        public IList<T> GetDataEntity<T>(int count, Expression<Func<T, bool>> linqWhere, PreOperation<T> preOperation, Dictionary<Expression<Func<T, object>>, bool> linqOrder) where T : class
        {

            IList<T> iList = null;
            try
            {
                IQueryable<T> iq;
                if (preOperation == null)
                {
                    // With no preOperation the query starts from the full DbSet.
                    iq = this.Set<T>();
                }
                else
                {
                    iq = preOperation.Invoke(this.Set<T>());
                }


                if (linqWhere != null)
                {
                    iq = iq.Where(linqWhere);
                }


                // Works like the dictionary-ordered overload without preOperation, but starts from
                // the query preOperation returns.
                iq = iq.Lanravia_OrderBy(linqOrder);


                if (count > 0)
                {
                    iq = iq.Take(count);
                }

                if (iq != null)
                {
                    iList = iq.ToList();
                }





            }
            catch (Exception ex)
            {
                iList = null;

                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }
                if (IsThrow)
                {
                    throw;
                }
            }

            return iList;

        }

        /// <summary>
        /// 获取过滤实体数据（特别注意此方法为跳过过滤，慎用）
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="skipCount">跳过多少条</param>
        /// <param name="count">取多少条</param>
        /// <param name="linqWhere">过滤条件</param>
        /// <param name="preOperation">添加常用过滤条件</param>
        /// <param name="linqOrder">过滤排序字段</param>
        /// <returns>数据</returns>
        public IList<T> GetSkipDataEntity<T>(int skipCount, int count, Expression<Func<T, bool>> linqWhere, PreOperation<T> preOperation, Dictionary<Expression<Func<T, object>>, bool> linqOrder) where T : class
        {

            IList<T> iList = null;
            try
            {
                // Combines the preOperation start query with the skip window. The rows to skip are
                // counted after both filters and the ordering have been applied.
                IQueryable<T> iq;
                if (preOperation == null)
                {
                    iq = this.Set<T>();
                }
                else
                {
                    iq = preOperation.Invoke(this.Set<T>());
                }


                if (linqWhere != null)
                {
                    iq = iq.Where(linqWhere);
                }


                iq = iq.Lanravia_OrderBy(linqOrder);

                // Example: skipCount 40 and count 20 return rows 41 to 60 after preOperation,
                // linqWhere and the ordering.
                if (skipCount > 0)
                {
                    iq = iq.Skip(skipCount);
                }

                if (count > 0)
                {
                    iq = iq.Take(count);
                }


                if (iq != null)
                {
                    iList = iq.ToList();
                }





            }
            catch (Exception ex)
            {
                iList = null;

                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }
                if (IsThrow)
                {
                    throw;
                }
            }

            return iList;

        }






        /// <summary>
        /// 给EF添加一个MySql随机因子
        /// </summary>
        /// <returns></returns>
        [DbFunction("MySql", "RAND")]
        public static double NewId()
        {

            // Inside a LINQ to Entities query the DbFunction attribute makes EF emit MySQL's
            // RAND() in place of this call. The body only runs when NewId is called directly in
            // C#, and then returns a random double from NumberHelper.
            return NumberHelper.Rnddom().NextDouble();

        }


        /// <summary>
        /// 获取随机实体数据
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="count">取多少条</param>
        /// <param name="linqWhere">过滤条件</param>
        /// <returns>数据</returns>
        public IList<T> GetRndDataEntity<T>(int count, Expression<Func<T, bool>> linqWhere) where T : class
        {
            IList<T> iList = null;
            try
            {
                // Returns up to count rows chosen at random from those passing linqWhere.
                IQueryable<T> iq = this.Set<T>().AsQueryable();

                if (linqWhere != null)
                {
                    iq = iq.Where(linqWhere);
                }


                // Ordering by RAND() shuffles every filtered row in the database, and Take then
                // keeps the first count of them. The whole filtered set is sorted on each call.
                iq = iq.OrderBy(a => NewId());

                // count 0 or less returns all filtered rows in random order.
                if (count > 0)
                {

                    iq = iq.Take(count);
                }


                if (iq != null)
                {
                    iList = iq.ToList();
                }


            }
            catch (Exception ex)
            {
                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }
                iList = null;
                if (IsThrow)
                {
                    throw;
                }
            }

            return iList;

        }
        /// <summary>
        /// 获取随机实体数据
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="count">取多少条</param>
        /// <param name="linqWhere">过滤条件</param>
        /// <param name="preOperation">添加常用过滤条件</param>
        /// <returns>数据</returns>
        public IList<T> GetRndDataEntity<T>(int count, Expression<Func<T, bool>> linqWhere, PreOperation<T> preOperation) where T : class
        {

            IList<T> iList = null;
            try
            {
                IQueryable<T> iq;
                if (preOperation == null)
                {
                    iq = this.Set<T>();
                }
                else
                {
                    iq = preOperation.Invoke(this.Set<T>());
                }



                if (linqWhere != null)
                {
                    iq = iq.Where(linqWhere);
                }


                iq = iq.OrderBy(a => Guid.NewGuid());

                if (count > 0)
                {

                    iq = iq.Take(count);
                }


                if (iq != null)
                {
                    iList = iq.ToList();
                }


            }
            catch (Exception ex)
            {
                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }
                iList = null;
                if (IsThrow)
                {
                    throw;
                }
            }

            return iList;

        }

        /// <summary>
        /// 获取分页实体数据
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="pageSize">每页大小</param>
        /// <param name="pageIndex">第几页</param>
        /// <param name="linqWhere">过滤条件</param>
        /// <param name="keySelector">过滤排序字段</param>
        /// <param name="isDesc">是否倒序</param>
        /// <param name="doCount">总数</param>
        /// <returns>数据</returns>
        public IList<T> GetDataPageEntity<T>(int pageSize, int pageIndex, out long doCount, string keySelector, bool isDesc = false, Expression<Func<T, bool>> linqWhere = null) where T : class
        {

            IList<T> iList = null;
            // doCount is an out parameter, so it must be set before any path can leave the method.
            // It stays 0 when the query fails and the exception is not rethrown.
            doCount = 0;
            try
            {

                IQueryable<T> iq = this.Set<T>().AsQueryable();
                if (linqWhere != null)
                {
                    iq = iq.Where(linqWhere);
                }
                if (iq != null)
                {

                    // Here the sort key is given as text, and the string overload of
                    // Lanravia_OrderBy applies it with isDesc.
                    iq = iq.Lanravia_OrderBy(keySelector, isDesc);

                    if (iq != null)
                    {
                        // ToPaginationList gets the ordered query with pageIndex and pageSize and
                        // reports the total match count through doCount.
                        iList = iq.ToPaginationList(pageIndex, pageSize, out doCount);
                    }
                }

            }
            catch (Exception ex)
            {
                iList = null;

                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }
                if (IsThrow)
                {
                    throw;
                }
            }

            return iList;

        }

        /// <summary>
        /// 获取分页实体数据
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="pageSize">每页大小</param>
        /// <param name="pageIndex">第几页</param>
        /// <param name="linqWhere">过滤条件</param>
        /// <param name="keySelector">过滤排序字段</param>
        /// <param name="isDesc">是否倒序</param>
        /// <param name="doCount">总数</param>
        /// <returns>数据</returns>
        public IList<T> GetDataPageEntity<T>(int pageSize, int pageIndex, out long doCount, Expression<Func<T, object>> keySelector,
            bool isDesc = false,
            Expression<Func<T, bool>> linqWhere = null) where T : class
        {

            IList<T> iList = null;
            doCount = 0;
            try
            {
                IQueryable<T> iq = this.Set<T>().AsQueryable();
                if (linqWhere != null)
                {
                    iq = iq.Where(linqWhere);
                }
                if (iq != null)
                {
                    // Same paging flow as the string-keyed overload, with the sort key given as an
                    // expression so it is checked at compile time.
                    iq = iq.Lanravia_OrderBy(keySelector, isDesc);

                    if (iq != null)
                    {
                        iList = iq.ToPaginationList(pageIndex, pageSize, out doCount);
                    }
                }

            }
            catch (Exception ex)
            {

                iList = null;
                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }
                if (IsThrow)
                {
                    throw;
                }
            }

            return iList;

        }

        /// <summary>
        /// 获取分页实体数据
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="pageSize">每页大小</param>
        /// <param name="pageIndex">第几页</param>
        /// <param name="linqWhere">过滤条件</param>
        /// <param name="preOperation">添加常用过滤条件</param>
        /// <param name="keySelector">过滤排序字段</param>
        /// <param name="isDesc">是否倒序</param>
        /// <param name="doCount">总数</param>
        /// <returns>数据</returns>
        public IList<T> GetDataPageEntity<T>(int pageSize, int pageIndex, out long doCount, Expression<Func<T, object>> keySelector,
            bool isDesc,
            Expression<Func<T, bool>> linqWhere,
            PreOperation<T> preOperation) where T : class
        {

            IList<T> iList = null;
            doCount = 0;
            try
            {
                // preOperation's query is the base for the filter, the order and the page, so
                // doCount counts only rows that pass both preOperation and linqWhere.
                IQueryable<T> iq;
                if (preOperation == null)
                {
                    iq = this.Set<T>();
                }
                else
                {
                    iq = preOperation.Invoke(this.Set<T>());
                }


                if (linqWhere != null)
                {
                    iq = iq.Where(linqWhere);
                }
                if (iq != null)
                {
                    iq = iq.Lanravia_OrderBy(keySelector, isDesc);
                    // ToPaginationList runs on the ordered query, so the rows on each page follow
                    // keySelector and isDesc.
                    iList = iq.ToPaginationList(pageIndex, pageSize, out doCount);
                }

            }
            catch (Exception ex)
            {

                iList = null;

                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }
                if (IsThrow)
                {
                    throw;
                }
            }

            return iList;

        }

        /// <summary>
        /// 获取分页实体数据
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="pageSize">每页大小</param>
        /// <param name="pageIndex">第几页</param>
        /// <param name="linqWhere">过滤条件</param>
        /// <param name="linqOrder">过滤排序字段</param>
        /// <param name="doCount">总数</param>
        /// <returns>数据</returns>
        public IList<T> GetDataPageEntity<T>(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<T, object>>, bool> linqOrder, Expression<Func<T, bool>> linqWhere = null) where T : class
        {

            IList<T> iList = null;
            doCount = 0;
            try
            {
                IQueryable<T> iq = this.Set<T>().AsQueryable();
                if (linqWhere != null)
                {
                    iq = iq.Where(linqWhere);
                }
                if (iq != null)
                {
                    // Several sort expressions from the dictionary are applied before paging, so
                    // later keys break ties between rows that are equal on earlier ones.
                    iq = iq.Lanravia_OrderBy(linqOrder);

                    iList = iq.ToPaginationList(pageIndex, pageSize, out doCount);
                }

            }
            catch (Exception ex)
            {

                iList = null;

                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }
                if (IsThrow)
                {
                    throw;
                }
            }

            return iList;

        }

        /// <summary>
        /// 获取分页实体数据
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="pageSize">每页大小</param>
        /// <param name="pageIndex">第几页</param>
        /// <param name="linqWhere">过滤条件</param>
        /// <param name="preOperation">添加常用过滤条件</param>
        /// <param name="linqOrder">过滤排序字段</param>
        /// <param name="doCount">总数</param>
        /// <returns>数据</returns>
        public IList<T> GetDataPageEntity<T>(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<T, object>>, bool> linqOrder, Expression<Func<T, bool>> linqWhere, PreOperation<T> preOperation) where T : class
        {

            IList<T> iList = null;
            doCount = 0;
            try
            {
                // Combines the preOperation start query with dictionary ordering and paging. It is
                // the most general of the paged overloads.
                IQueryable<T> iq;
                if (preOperation == null)
                {
                    iq = this.Set<T>();
                }
                else
                {
                    iq = preOperation.Invoke(this.Set<T>());
                }

                if (linqWhere != null)
                {
                    iq = iq.Where(linqWhere);
                }

                if (iq != null)
                {
                    iq = iq.Lanravia_OrderBy(linqOrder);

                    // doCount receives the total across all pages, not the number of rows returned
                    // on this page.
                    iList = iq.ToPaginationList(pageIndex, pageSize, out doCount);
                }

            }
            catch (Exception ex)
            {

                iList = null;
                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }
                if (IsThrow)
                {
                    throw;
                }
            }

            return iList;

        }



        /// <summary>
        /// 添加操作(添加后立即保存)
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="model">实体对象</param>
        /// <returns>保存状态</returns>

        public bool InsertEntity<T>(T model) where T : class
        {


            bool status = false;
            try
            {
                // Marking the entry Added schedules an INSERT for model on the next save. Since
                // automatic change detection is off, this explicit state is what SaveChanges acts
                // on.
                this.Entry(model).State = EntityState.Added;
                // SaveChanges returns the number of rows written, so status is true when the
                // database accepted at least one row.
                status = SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                status = false;
                // 保存失败的实体不留在本线程的上下文里，免得之后的保存再次失败
                foreach (var entry in ChangeTracker.Entries().ToList()) entry.State = EntityState.Detached;

                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }
                if (IsThrow)
                {
                    throw;
                }
            }
            return status;


        }

        /// <summary>
        /// 添加规则设置多条记录，一条记录保存（建议使用）
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="list">实体对象列表</param>
        /// <returns>保存状态</returns>

        public bool InsertListEntity<T>(IList<T> list) where T : class
        {


            bool status = false;
            try
            {

                // A null list adds nothing, but SaveChanges still runs and saves whatever this
                // context already had pending.
                if (list != null)
                {
                    foreach (var model in list)
                    {
                        this.Entry(model).State = EntityState.Added;
                    }

                }




                // All entities in list are written by one SaveChanges call, which EF runs in a
                // single transaction: either every row is inserted or, when one fails, none are.
                status = SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                status = false;
                // Every tracked entry is detached, not only those from list. The context is then
                // empty, and a later save does not try these rows again.
                foreach (var entry in ChangeTracker.Entries().ToList()) entry.State = EntityState.Detached;

                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }
                if (IsThrow)
                {
                    throw;
                }
            }
            return status;


        }

        /// <summary>
        /// 修改操作(修改后立即保存)
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="model">实体对象</param>
        /// <returns>保存状态</returns>

        public bool UpdateEntity<T>(T model) where T : class
        {

            bool status = false;
            try
            {
                // State Modified marks every mapped property as changed, so the UPDATE writes all
                // of model's columns and finds the row by its key. If no row has that key, EF
                // raises DbUpdateConcurrencyException, which lands in the catch.
                this.Entry(model).State = EntityState.Modified;
                status = SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                status = false;
                foreach (var entry in ChangeTracker.Entries().ToList()) entry.State = EntityState.Detached;

                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }
                if (IsThrow)
                {
                    throw;
                }
            }
            return status;


        }

        /// <summary>
        /// 修改规则设置多条记录，一条记录保存
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="list">实体对象列表</param>
        /// <returns>保存状态</returns>

        public bool UpdateListEntity<T>(IList<T> list) where T : class
        {

            // The initial true is always replaced, either by the SaveChanges result or by false in
            // the catch.
            bool status = true;
            try
            {

                if (list != null)
                {
                    foreach (var model in list)
                    {
                        // Each entity is updated in full, as in UpdateEntity. All of them are
                        // saved together in the single SaveChanges below.
                        this.Entry(model).State = EntityState.Modified;
                    }

                }
                status = SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                status = false;
                // Detaches all tracked entries so a failed batch leaves nothing behind for the
                // next save on this context.
                foreach (var entry in ChangeTracker.Entries().ToList()) entry.State = EntityState.Detached;

                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }
                if (IsThrow)
                {
                    throw;
                }
            }
            return status;


        }

        /// <summary>
        /// 批量添加与批量更新操作(执行后立即保存)
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="list">实体对象列表键值对中布尔值false表示修改，true表示添加</param>
        /// <returns>保存状态</returns>
        public bool InsertOrUpdateListEntity<T>(IList<KeyValuePair<bool, T>> list) where T : class
        {

            bool status = false;
            try
            {
                // A null or empty list does no database work and counts as success, unlike
                // InsertListEntity, which still calls SaveChanges.
                if (list != null && list.Count > 0)
                {
                    foreach (var model in list)
                    {
                        if (model.Key)
                        {
                            this.Entry(model.Value).State = EntityState.Added;
                        }
                        else
                        {
                            this.Entry(model.Value).State = EntityState.Modified;
                        }
                    }
                    // Example: entries (true, a) and (false, b) give one INSERT for a and one
                    // UPDATE for b in the same SaveChanges transaction. status is true when the
                    // returned row count is above 0.
                    status = SaveChanges() > 0;
                }
                else
                {
                    status = true;
                }

            }
            catch (Exception ex)
            {
                status = false;
                foreach (var entry in ChangeTracker.Entries().ToList()) entry.State = EntityState.Detached;
                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }

                if (IsThrow)
                {
                    throw;
                }
            }
            return status;
        }

        /// <summary>
        /// 删除方法(直接在数据库执行删除)
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="expression">删除条件</param>
        /// <returns>保存状态</returns>

        public bool DeleteEntity<T>(Expression<Func<T, bool>> expression) where T : class
        {

            bool status = true;
            try
            {
                // DeleteFromQuery from Z.EntityFramework.Extensions turns the filtered query into
                // one DELETE run in the database, without loading entities or using the change
                // tracker. It returns the number of deleted rows, so status is true even when no
                // row matched.
                status = this.Set<T>().Where(expression).DeleteFromQuery() >= 0;

            }
            catch (Exception ex)
            {
                status = false;

                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }
                if (IsThrow)
                {
                    throw;
                }
            }
            return status;
        }

        /// <summary>
        ///  删除方法(直接在数据库执行删除)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="expression"></param>
        /// <param name="preOperation">添加常用过滤条件</param>
        /// <returns></returns>
        public bool DeleteEntity<T>(Expression<Func<T, bool>> expression, PreOperation<T> preOperation) where T : class
        {

            bool status = true;
            try
            {
                // preOperation's conditions and expression end up in the same DELETE statement, so
                // only rows passing both are removed.
                status = preOperation.Invoke(this.Set<T>()).Where(expression).DeleteFromQuery() >= 0;

            }
            catch (Exception ex)
            {
                status = false;

                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }
                if (IsThrow)
                {
                    throw;
                }
            }
            return status;
        }
        #endregion

        #endregion
        #region 实体SQL

        #region 实体管理
        /// <summary>
        /// Starts as true and the constructor sets it to true again. After that only SetIsDebug
        /// changes it. The catch blocks read it through IsDebug to decide whether to log.
        /// </summary>
        private bool _isDebug = true;


        public bool IsDebug
        {
            get { return _isDebug; }
        }

        public bool IsThrow
        {
            get { return _isThrow; }
        }

        /// <summary>
        /// 设置当出错时，是否中断执行，并且抛出错误
        /// </summary>
        /// <param name="isThrow">是否抛出错误</param>
        public MySqlDataContext SetIsThrow(bool isThrow = true)
        {
            // Returns this so the call can be chained. For example,
            // context.SetIsThrow(false).CountEntity<T>() yields 0 on failure instead of throwing.
            _isThrow = isThrow;
            return this;
        }

        /// <summary>
        /// Static and public, so all instances share one list. Every constructor call overwrites
        /// it, and OnModelCreating reads it to let each helper add its own model configuration.
        /// </summary>
        public static IList<MyDataHelperAbstract> m_Mappings;


        /// <summary>
        /// 记录调式日志
        /// </summary>
        /// <param name="log"></param>
        public static void DeBug(string log)
        {
            // Null or empty text is not passed on to LogHelper.
            if (!string.IsNullOrEmpty(log))
            {
                LogHelper.DeBug(log);
            }

        }

        /// <summary>
        /// 开启调试日志
        /// </summary>
        /// <param name="isDebug"></param>
        public MySqlDataContext SetIsDebug(bool isDebug = true)
        {
            // Returns this for chaining, in the same way as SetIsThrow. With false, failures are
            // no longer logged, but they are still rethrown while IsThrow is on.
            _isDebug = isDebug;
            return this;
        }

        /// <summary>
        /// 记录调式信息日志
        /// </summary>
        /// <param name="e">错误对象</param>

        public static void DeBug(Exception e)
        {
            // Only Message, StackTrace and Source are written, as formatted JSON. Inner exceptions
            // are not included in the log entry.
            if (e != null)
            {
                LogHelper.DeBug(JsonHelper.FormatJsonString(JsonHelper.ToJsonString(new
                {
                    Message = e.Message,
                    StackTrace = e.StackTrace,
                    Source = e.Source
                })));
            }


        }


        #endregion


        #region SQL操作
        #region ☆Sql构造函数☆

        /// <summary>
        /// 获取实体得Insert语句
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="tableName">表名</param>
        /// <param name="Item">实体类</param>
        /// <param name="DataColumn">键值对</param>
        /// <param name="paramName">保存标识</param>
        /// <returns></returns>
        public DataExeHelper GetInsert<T>(string tableName, IModels Item, Dictionary<string, bool> DataColumn,string paramName ="") where T : class
        {

            // Uses DataExeCompare.More with 0. When the statement later runs through
            // ExecuteNonQuery, the identity it returns must be greater than 0 for the step to
            // count as a success.
            return GetInsert<T>(tableName, Item, DataColumn,DataExeCompare.More,0, paramName);
        }

        public DataExeHelper GetUpdate<T>(string tableName, IModels Item, Dictionary<string, bool> DataColumn) where T : class
        {


            // Defaults to More with 0, so a run through ExecuteNonQuery succeeds only when at
            // least one row was changed.
            return GetUpdate<T>(tableName, Item, DataColumn, DataExeCompare.More, 0, "");
        }

        public DataExeHelper GetUpdate<T>(string tableName, IModels Item, List<DataExeUpdateParam> updateParam, List<DataExeWhereParam> IDColumn) where T : class
        {
 

            // Same defaults as the dictionary overload: more than zero changed rows is required
            // when the statement runs through ExecuteNonQuery.
            return GetUpdate<T>(tableName, Item, updateParam,IDColumn, DataExeCompare.More,0, "");
        }

        public DataExeHelper GetView(long count, string tableName, string getFields,
           string orderBy, string strWhere, MyDataParameter MyDataParameter)
        {



            // count becomes the page size with page index 1, so count 10 produces limit 0,10. A
            // count of 0 or less drops the limit and returns every matching row.
            return GetView(count, 1, tableName, getFields, orderBy, strWhere, MyDataParameter);
        }

        public DataExeHelper GetView(long count, string tableName, string getFields,
            string orderBy, List<DataExeWhereParam> IDColumn)
        {



            // Same paging rule as the overload above, but the where text and its parameters come
            // from IDColumn.
            return GetView(count,1,tableName, getFields, orderBy, IDColumn);
        }

        public DataExeHelper GetDelete(string tableName, List<DataExeWhereParam> IDColumn, long count = 0)
        {
            // count becomes the comparison value. With More, the delete succeeds only when more
            // than count rows are removed, so the default 0 requires at least one.
            return GetDelete(tableName, IDColumn, DataExeCompare.More, count);
        }

        public DataExeHelper GetDeletelist(string tableName, string IdKey, string KeyList, long count = 0)
        {
            // Uses the same More comparison against count as GetDelete.
            return GetDeletelist(tableName, IdKey, KeyList, DataExeCompare.More, count);
        }



   

        #endregion

        #region ☆Sql操作函数☆

        /// <summary>
        /// 执行MySql插入操作，并返回ID
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="tableName">表名</param>
        /// <param name="Item">实体类</param>
        /// <param name="DataColumn">键值对</param>
        /// <returns></returns>
        public long ExecuteSqlInsert<T>(string tableName, IModels Item, Dictionary<string, bool> DataColumn) where T : class
        {

            // The INSERT text ends with a SELECT of @@IDENTITY. The first value read back is
            // therefore the new row's auto-increment id, read on the same connection inside the
            // transaction of ExecuteSqlInsert<long>.
            DataExeHelper dataExeHelper = this.GetInsert<T>(tableName, Item, DataColumn,"");
            // T is fixed to long here, so the string-based ExecuteSqlInsert reads the SIGNED
            // identity cast in the SQL straight into the result.
            var EntityID = this.ExecuteSqlInsert<long>(dataExeHelper.Sql, dataExeHelper.ParameterArray);

            return EntityID;
        }

        public KeyValuePair<bool,object> ExecuteSqlInsert<T>(string tableName, IModels Item, Dictionary<string, bool> DataColumn, DataExeCompare dataExeCompare, long compareValue) where T : class
        {

            DataExeHelper dataExeHelper = this.GetInsert<T>(tableName, Item, DataColumn, dataExeCompare, compareValue, "");
            // Example: More with compareValue 0 commits only when the returned id is above 0. The
            // pair holds that status and the id.
            return ExecuteNonQuery(dataExeHelper);
        }

        /// <summary>
        /// 执行MySql命令操作
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="tableName">表名</param>
        /// <param name="Item">实体类</param>
        /// <param name="DataColumn">键值对</param>
        /// <returns></returns>
        public long ExecuteSqlUpdate<T>(string tableName, IModels Item, Dictionary<string, bool> DataColumn) where T : class
        {
            DataExeHelper dataExeHelper = this.GetUpdate<T>(tableName, Item, DataColumn);
            // The result is the affected row count from ExecuteSqlCommand, or -1 on a failure that
            // is not rethrown. No comparison is applied.
            return ExecuteSqlCommand(dataExeHelper.Sql, dataExeHelper.ParameterArray);
        }

        /// <summary>
        /// 执行MySql命令操作
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="tableName">表名</param>
        /// <param name="Item">实体类</param>
        /// <param name="updateParam">修改字段</param>
        /// <param name="IDColumn">筛选条件</param>
        /// <returns></returns>
        public long ExecuteSqlUpdate<T>(string tableName, IModels Item, List<DataExeUpdateParam> updateParam, List<DataExeWhereParam> IDColumn) where T : class
        {
            DataExeHelper dataExeHelper = this.GetUpdate<T>(tableName, Item, updateParam, IDColumn);
            // Each update item's Value is written verbatim into SET, so expressions such as a
            // column plus one run in the database.
            return ExecuteSqlCommand(dataExeHelper.Sql, dataExeHelper.ParameterArray);
        }

        public KeyValuePair<bool, object> ExecuteSqlUpdate<T>(string tableName, IModels Item, Dictionary<string, bool> DataColumn, DataExeCompare dataExeCompare, long compareValue) where T : class
        {

            // Example: Equal with compareValue 1 commits only when exactly one row changed. Any
            // other count rolls the update back and returns false with the count.
            DataExeHelper dataExeHelper = this.GetUpdate<T>(tableName, Item, DataColumn, dataExeCompare,compareValue,"");
            return ExecuteNonQuery(dataExeHelper);
        }

        public KeyValuePair<bool, object> ExecuteSqlUpdate<T>(string tableName, IModels Item, List<DataExeUpdateParam> updateParam, List<DataExeWhereParam> IDColumn, DataExeCompare dataExeCompare, long compareValue) where T : class
        {

            DataExeHelper dataExeHelper = this.GetUpdate<T>(tableName, Item, updateParam, IDColumn, dataExeCompare, compareValue, "");
            // Runs the list-based UPDATE through the checked single-statement path, so the
            // comparison decides between commit and rollback.
            return ExecuteNonQuery(dataExeHelper);
        }


        public IList<T> ExecuteSqlView<T>(long count, string tableName, string getFields,
           string orderBy, string strWhere, MyDataParameter MyDataParameter) where T : class
        {


            // strWhere is placed after where 1=1, so it has to begin with and. Its placeholders
            // must be present in MyDataParameter.
            DataExeHelper dataExeHelper = GetView(count, tableName, getFields, orderBy, strWhere, MyDataParameter);
            return this.ExecuteSqlQuery<T>(dataExeHelper.Sql, dataExeHelper.ParameterArray);
        }

        public IList<T> ExecuteSqlView<T>(long count, string tableName, string getFields,
          string orderBy, List<DataExeWhereParam> IDColumn) where T : class
        {


            DataExeHelper dataExeHelper = GetView(count,tableName, getFields, orderBy, IDColumn);
            // The where text and its parameters are built from IDColumn by GetView, so no raw
            // where text is needed.
            return this.ExecuteSqlQuery<T>(dataExeHelper.Sql, dataExeHelper.ParameterArray);
        }

        public long ExecuteSqlCount(string tableName, string strWhere,
           MyDataParameter MyDataParameter)
        {

            var dataExeHelper = GetCount(tableName, strWhere, MyDataParameter);
            // Runs the count through ExecuteSqlScalar<long>, so a failure that is not rethrown
            // yields 0, the default for long.
            return this.ExecuteSqlScalar<long>(dataExeHelper.Sql, dataExeHelper.ParameterArray);
        }

        public long ExecuteSqlCount(string tableName, List<DataExeWhereParam> IDColumn)
        {

            DataExeHelper dataExeHelper = GetCount(tableName, IDColumn);
            // Conditions from IDColumn become both the where text and its parameters. An empty
            // list counts every row.
            return this.ExecuteSqlScalar<long>(dataExeHelper.Sql, dataExeHelper.ParameterArray);
        }

        public long ExecuteSqlDelete(string tableName, List<DataExeWhereParam> IDColumn)
        {

            // With an empty or null IDColumn, GetDelete produces a delete without a where clause,
            // which removes every row of tableName.
            DataExeHelper dataExeHelper = GetDelete(tableName, IDColumn, 0);
            return ExecuteSqlCommand(dataExeHelper.Sql, dataExeHelper.ParameterArray);
        }

        public long ExecuteSqlDeletelist(string tableName, string IdKey, string KeyList)
        {

            // KeyList is sent as one parameter and matched with find_in_set. The text 3,5,8
            // deletes the rows whose IdKey is 3, 5 or 8. A blank IdKey deletes every row.
            DataExeHelper dataExeHelper = GetDeletelist(tableName, IdKey, KeyList,0);
            return ExecuteSqlCommand(dataExeHelper.Sql, dataExeHelper.ParameterArray);
        }

        public KeyValuePair<bool, object> ExecuteSqlDelete(string tableName, List<DataExeWhereParam> IDColumn, DataExeCompare dataExeCompare, long count)
        {

            var dataExeHelper = GetDelete(tableName, IDColumn, dataExeCompare, count);
            // The number of deleted rows is compared with count through dataExeCompare. A failed
            // check rolls the delete back.
            return ExecuteNonQuery(dataExeHelper);
        }

        public KeyValuePair<bool, object> ExecuteSqlDeletelist(string tableName, string IdKey, string KeyList, DataExeCompare dataExeCompare, long count)
        {

            var dataExeHelper = GetDeletelist(tableName, IdKey, KeyList, dataExeCompare, count);
            // Checked counterpart of ExecuteSqlDeletelist: the rows matched by find_in_set are
            // deleted only when the row count passes dataExeCompare.
            return ExecuteNonQuery(dataExeHelper);
        }





        /// <summary>
        /// MySql查询
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="sql">Sql语句</param>
        /// <param name="para">参数</param>
        /// <returns>返回结果</returns>
        public IList<T> ExecuteSqlQuery<T>(string sql, MyDataParameter para = null) where T : class
        {
            IList<T> iList = null;
            try
            {

                if (para != null)
                {
                    var MyParam = this.MyParamToDbParameter(para);





                    // Database.SqlQuery maps result columns to T's properties by name and does not
                    // track the results. ToList runs the query at once, so errors surface inside
                    // this try.
                    iList = this.Database.SqlQuery<T>(sql, MyParam.ToArray()).ToList();
                }
                else
                {
                    iList = this.Database.SqlQuery<T>(sql).ToList();
                }




            }
            catch (Exception ex)
            {
                iList = null;

                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }
                if (IsThrow)
                {
                    throw;
                }
            }
            return iList;


        }

        /// <summary>
        /// 执行SQL语句
        /// </summary>
        /// <param name="sql">Sql语句</param>
        /// <param name="para">参数</param>
        /// <returns>返回结果</returns>
        public long ExecuteSqlCommand(string sql, MyDataParameter para = null)
        {

            long status = 0;
            try
            {


                if (para != null)
                {
                    var MyParam = this.MyParamToDbParameter(para);
                    // The return value is the number of affected rows. EF6 wraps the command in
                    // its own transaction when none is open.
                    status = this.Database.ExecuteSqlCommand(sql, MyParam.ToArray());
                }
                else
                {
                    status = this.Database.ExecuteSqlCommand(sql);
                }




            }
            catch (Exception ex)
            {
                // -1 marks a failure when the exception is not rethrown, which sets it apart from
                // a statement that simply affected no rows.
                status = -1;
                if (IsDebug)
                {
                    MySqlDataContext.DeBug(ex);
                }
                if (IsThrow)
                {
                    throw;
                }
            }
            return status;


        }

        /// <summary>
        /// 执行MySql 添加操作
        /// </summary>
        /// <typeparam name="T">对应类型</typeparam>
        /// <param name="strSql">写MySql语句对应类型实体查询语句</param>
        /// <param name="para">参数</param>
        /// <returns>类型</returns>
        public T ExecuteSqlInsert<T>(string strSql, MyDataParameter para = null)
        {
            T ret = default(T);



            // The query runs in a transaction on the context's connection. The commit follows only
            // after the first row has been read, so an INSERT and its identity SELECT succeed or
            // fail together.
            using (var scope = this.Database.BeginTransaction())
            {
                try
                {
                    // A null para becomes an empty parameter list, so statements without
                    // parameters also work.
                    var MyParam = this.MyParamToDbParameter(para);
                    ret = this.Database.SqlQuery<T>(strSql, MyParam.ToArray()).FirstOrDefault();

                    scope.Commit();

                }
                catch (Exception ex)
                {
                    ret = default(T);
                    // The transaction is rolled back before the exception is logged or rethrown.
                    // Leaving the using block then disposes it.
                    scope.Rollback();
                    if (IsDebug)
                    {
                        MySqlDataContext.DeBug(ex);
                    }
                    if (IsThrow)
                    {
                        throw;
                    }
                }


            }

            return ret;



        }

        /// <summary>
        /// MySql单个数据查询语句输出
        /// </summary>
        /// <param name="strSql">MySql语句</param>
        /// <param name="para">参数</param>
        /// <returns>返回获取第一条记录第一个字段</returns>
        public long ExecuteSqlScalar(string strSql, MyDataParameter para)
        {
            long ret = 0;

            using (var scope = this.Database.BeginTransaction())
            {
                try
                {
                    var MyParam = this.MyParamToDbParameter(para);
                    // FirstOrDefault gives 0 when no row comes back, so 0 covers both an empty
                    // result and a real zero. -1 signals a failure that was not rethrown.
                    ret = this.Database.SqlQuery<long>(strSql, MyParam.ToArray()).FirstOrDefault();

                    scope.Commit();

                }
                catch (Exception ex)
                {
                    ret = -1;
                    scope.Rollback();
                    if (IsDebug)
                    {
                        MySqlDataContext.DeBug(ex);
                    }
                    if (IsThrow)
                    {
                        throw;
                    }
                }


            }

            return ret;



        }

        /// <summary>
        /// 执行MySql查询出一条数据,并转换成类型
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="strSql">写MySql语句对应类型实体查询语句</param>
        /// <param name="para">参数</param>
        /// <returns>类型</returns>
        public T ExecuteSqlScalar<T>(string strSql, MyDataParameter para)
        {
            T ret = default(T);



            using (var scope = this.Database.BeginTransaction())
            {
                try
                {
                    var MyParam = this.MyParamToDbParameter(para);
                    // Generic form of the scalar read. When no row comes back, or on a failure
                    // that is not rethrown, the result is default(T).
                    ret = this.Database.SqlQuery<T>(strSql, MyParam.ToArray()).FirstOrDefault();

                    scope.Commit();

                }
                catch (Exception ex)
                {
                    ret = default(T);
                    scope.Rollback();
                    if (IsDebug)
                    {
                        MySqlDataContext.DeBug(ex);
                    }
                    if (IsThrow)
                    {
                        throw;
                    }
                }


            }

            return ret;


        }



        #endregion
        #region ☆MySql分页☆

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="pageSize">每页大小</param>
        /// <param name="pageIndex">第几页</param>
        /// <param name="tableName">表名</param>
        /// <param name="getFields">获取字段名</param>
        /// <param name="doCount">总数</param>
        /// <param name="orderby">排序</param>
        /// <param name="strWhere">查询条件</param>
        /// <param name="para">MySql参数</param>
        /// <returns>获取数据列表</returns>
        public IList<T> GetDataSetPageSql<T>(long pageSize, long pageIndex, string tableName, string getFields, out long doCount, string orderby, string strWhere, MyDataParameter para) where T : class,new()
        {
            doCount = 0;
            IList<T> dataSet = new List<T>();
            using (var scope = this.Database.BeginTransaction())
            {
                try
                {
                    // A null orderby becomes empty text, which GetView treats as no ordering.
                    orderby = (orderby ?? "").Trim();

                    // An empty field list selects all columns.
                    if (string.IsNullOrWhiteSpace(getFields))
                    {
                        getFields = " * ";
                    }


                    // The total is counted first, with the same where text and parameters as the
                    // page query.
                    DataExeHelper dataExeHelper = this.GetCount(tableName, strWhere, para);
                    DbParameter[] parameterArray = this.MyParamToDbParameter(dataExeHelper.ParameterArray).ToArray();
                    doCount = this.Database.SqlQuery<long>(dataExeHelper.Sql, parameterArray).FirstOrDefault();


                    // When nothing matches, no page query runs and the method returns null.
                    if (doCount > 0)
                    {
                        long countPage = 0;

                        // The page count is doCount divided by pageSize, rounded up. For doCount
                        // 23 and pageSize 10, 23 % 10 is 3, so countPage is 2 + 1 = 3.
                        if (doCount % pageSize == 0)
                        {
                            countPage = doCount / pageSize;
                        }
                        else
                        {
                            countPage = (doCount / pageSize) + 1;
                        }

                        if (countPage == 0)
                        {
                            countPage = 1;
                        }
                        // pageIndex is clamped into 1 to countPage: with three pages, a request
                        // for page 5 returns page 3, and page 0 returns page 1.
                        if (pageIndex < 1)
                        {
                            pageIndex = 1;
                        }
                        if (pageIndex > countPage)
                        {
                            pageIndex = countPage;
                        }

                        // For page 3 with size 10, GetView builds limit 20,10.
                        DataExeHelper dataExeHelper2 = this.GetView(pageSize, pageIndex, tableName, getFields, orderby, strWhere, para);
                        dataSet = this.Database.SqlQuery<T>(dataExeHelper2.Sql, parameterArray).ToList();

                    }

                    // The count and the page query are committed together, so both read within one
                    // transaction.
                    scope.Commit();

                }
                catch (Exception ex)
                {

                    scope.Rollback();
                    if (IsDebug)
                    {
                        MySqlDataContext.DeBug(ex);
                    }
                    if (IsThrow)
                    {
                        throw;
                    }
                }



            }

            // An empty page and a failed run that is not rethrown both return null, not an empty
            // list.
            if (dataSet != null && dataSet.Count > 0)
            {
                return dataSet;
            }

            return null;
        }

        #endregion

        #region ☆MySql事务操作☆

        /// <summary>
        /// 执行MySql命令，返回受影响行数(批量执行sql语句)，事物管理
        /// </summary>
        /// <param name="SQLStringList">Sql语句列表集合</param>
        /// <returns>返回受影响行数</returns>

        public KeyValuePair<bool,MyDictionary<string,object>> ExecuteNonQuery(IList<DataExeHelper> SQLStringList)
        {
            bool status = true;
            // Collects the values that statements publish under SetParamName. It is returned to
            // the caller together with the overall status.
            MyDictionary<string, object> ds = new MyDictionary<string, object>();
            using (var scope = this.Database.BeginTransaction())
            {

                // Debug text for the statement currently running. It is reset for each statement
                // when IsDebug is on, and exception details are appended to it on failure.
                string msg = "";
                try
                {

                    // Holds values published by earlier statements. Every later statement receives
                    // all of them as extra parameters, so an INSERT's new id can feed a following
                    // statement.
                    MyDictionary<string, object> param = new MyDictionary<string, object>();
                    foreach (var li in SQLStringList)
                    {
                        // Once a statement fails its check, the loop stops before running the next
                        // one.
                        if (!status)
                        {
                            break;
                        }
                        if (IsDebug)
                        {
                            msg = li.Sql + Environment.NewLine;

                            if (li.ParameterArray != null)
                            {
                                msg += JsonHelper.ToFormatJsonString(li.ParameterArray.ToParams()) + Environment.NewLine;
                            }
                        }


                        List<DbParameter> myParam = new List<DbParameter>();
                        if (param != null)
                        {
                            // Published values are added to each statement's own ParameterArray.
                            // The DataExeHelper objects passed in are therefore changed and keep
                            // these parameters afterwards.
                            if (li.ParameterArray == null)
                            {
                                li.ParameterArray = new MyDataParameter();
                            }
                            foreach (var m in param)
                            {
                                li.ParameterArray.Add(m.Key, m.Value);
                            }
                        }
                        myParam = this.MyParamToDbParameter(li.ParameterArray);


                        if (li.DataExeOption == DataExeOption.ExecuteNonQuery)
                        {
                            // ExecuteNonQuery statements are checked against their affected row
                            // count.
                            long count = this.Database.ExecuteSqlCommand(li.Sql, myParam.ToArray());
                            // Equal needs count == li.Count, More needs count > li.Count, and
                            // NotEqual needs count != li.Count. Any other comparison value leaves
                            // status as it is. Example: More with Count 0 fails when an UPDATE
                            // touches no row.
                            if (li.DataExeCompare == DataExeCompare.Equal)
                            {
                                if (count != li.Count)
                                {
                                    status = false;
                                }
                            }
                            else if (li.DataExeCompare == DataExeCompare.More)
                            {
                                if (count <= li.Count)
                                {
                                    status = false;
                                }
                            }
                            else if (li.DataExeCompare == DataExeCompare.NotEqual)
                            {
                                if (count == li.Count)
                                {
                                    status = false;
                                }
                            }

                            if (status)
                            {
                                // A statement with a SetParamName stores its count under that
                                // name, both for the statements after it and in the dictionary
                                // returned to the caller.
                                if (!string.IsNullOrEmpty(li.SetParamName))
                                {
                                    if (param == null)
                                    {
                                        param = new MyDictionary<string, object>();
                                    }
                                    param.Lanravia_AddOrCover(li.SetParamName, (object)count);
                                    ds.Lanravia_AddOrCover(li.SetParamName, (object)count);
                                }


                            }
                            else if (IsDebug)
                            {
                                // On a failed check the actual count is recorded in the debug text
                                // before the finally block logs it.
                                msg += "执行ExecuteNonQuery结果：" + count + Environment.NewLine;
                            }

                        }
                        else if (li.DataExeOption == DataExeOption.ExecuteScalarLong)
                        {
                            // Reads the first column of the first row, or 0 when no row comes
                            // back, and checks it in the same way. GetInsert produces this kind,
                            // so the check applies to the new identity.
                            long count = this.Database.SqlQuery<long>(li.Sql, myParam.ToArray()).FirstOrDefault();
                            if (li.DataExeCompare == DataExeCompare.Equal)
                            {
                                if (count != li.Count)
                                {
                                    status = false;
                                }
                            }
                            else if (li.DataExeCompare == DataExeCompare.More)
                            {
                                if (count <= li.Count)
                                {
                                    status = false;
                                }
                            }
                            else if (li.DataExeCompare == DataExeCompare.NotEqual)
                            {
                                if (count == li.Count)
                                {
                                    status = false;
                                }
                            }

                            if (status)
                            {
                                if (!string.IsNullOrEmpty(li.SetParamName))
                                {
                                    if (param == null)
                                    {
                                        param = new MyDictionary<string, object>();
                                    }
                                    param.Lanravia_AddOrCover(li.SetParamName, (object)count);
                                    ds.Lanravia_AddOrCover(li.SetParamName, (object)count);
                                }


                            }
                            else if (IsDebug)
                            {
                                msg += "执行ExecuteScalarLong结果：" + count + Environment.NewLine;
                            }
                        }
                        else if (li.DataExeOption == DataExeOption.ExecuteScalarObject)
                        {
                            // ExecuteScalarObject results are checked only by DataExeCompareFun
                            // when one is set. Without it any value, null included, passes.
                            var ob = this.Database.SqlQuery<object>(li.Sql, myParam.ToArray()).FirstOrDefault();
                            if (li.DataExeCompareFun != null)
                            {
                                if (!li.DataExeCompareFun(ob))
                                {
                                    status = false;
                                }
                            }

                            if (status)
                            {
                                if (!string.IsNullOrEmpty(li.SetParamName))
                                {
                                    if (param == null)
                                    {
                                        param = new MyDictionary<string, object>();
                                    }
                                    param.Lanravia_AddOrCover(li.SetParamName, ob);
                                    ds.Lanravia_AddOrCover(li.SetParamName, ob);
                                }


                            }
                            else if (IsDebug)
                            {
                                msg += "执行ExecuteScalarObject结果：" + ob + Environment.NewLine;
                            }



                        }

                    }




                }
                catch (Exception e)
                {

                    // The exception details are appended to msg whether or not IsDebug is on, so
                    // the Exception raised in the finally block carries them.
                    msg = msg + e.Message + Environment.NewLine;
                    msg = msg + e.StackTrace + Environment.NewLine;
                    msg = msg + e.Source + Environment.NewLine;
                    msg = msg + e.TargetSite + Environment.NewLine;
                    status = false;
                }
                finally
                {
                    // The finally block settles the transaction. Any failed check or exception
                    // rolls back every statement run so far; otherwise all of them commit
                    // together.
                    if (!status)
                    {
                        scope.Rollback();
                        if (IsDebug)
                        {
                            MySqlDataContext.DeBug(msg);
                        }

                        if (IsThrow)
                        {
                            // With IsThrow on, the failure is raised as a new Exception whose
                            // message is msg. The original exception is not attached as its inner
                            // exception.
                            throw new Exception(msg);
                        }


                    }
                    else
                    {
                        scope.Commit();
                    }



                }
            }


            return new KeyValuePair<bool, MyDictionary<string, object>>(status, ds);

        }




        /// <summary>
        /// Runs one DataExeHelper in its own transaction with the same checks as the list version.
        /// The returned pair holds the status and the value read: a row count, a scalar long or an
        /// object. SetParamName plays no part here.
        /// </summary>
        public KeyValuePair<bool, object> ExecuteNonQuery(DataExeHelper li)
        {
            bool status = true;
            object ob = null;

            using (var scope = this.Database.BeginTransaction())
            {
                try
                {
                    var myParam = this.MyParamToDbParameter(li.ParameterArray);

                    if (li.DataExeOption == DataExeOption.ExecuteNonQuery)
                    {
                        // Example: an UPDATE with Equal and Count 1 that changes two rows sets
                        // status to false, so the finally block rolls it back. ob still reports 2.
                        long count = this.Database.ExecuteSqlCommand(li.Sql, myParam.ToArray());
                        if (li.DataExeCompare == DataExeCompare.Equal)
                        {
                            if (count != li.Count)
                            {
                                status = false;
                            }
                        }
                        else if (li.DataExeCompare == DataExeCompare.More)
                        {
                            if (count <= li.Count)
                            {
                                status = false;
                            }
                        }
                        else if (li.DataExeCompare == DataExeCompare.NotEqual)
                        {
                            if (count == li.Count)
                            {
                                status = false;
                            }
                        }
                        // The raw value goes back to the caller even when the check failed, so the
                        // caller can see why.
                        ob = count;

                    }
                    else if (li.DataExeOption == DataExeOption.ExecuteScalarLong)
                    {
                        long count = this.Database.SqlQuery<long>(li.Sql, myParam.ToArray()).FirstOrDefault();
                        if (li.DataExeCompare == DataExeCompare.Equal)
                        {
                            if (count != li.Count)
                            {
                                status = false;
                            }
                        }
                        else if (li.DataExeCompare == DataExeCompare.More)
                        {
                            if (count <= li.Count)
                            {
                                status = false;
                            }
                        }
                        else if (li.DataExeCompare == DataExeCompare.NotEqual)
                        {
                            if (count == li.Count)
                            {
                                status = false;
                            }
                        }
                        ob = count;

                    }
                    else if (li.DataExeOption == DataExeOption.ExecuteScalarObject)
                    {
                        // Without DataExeCompareFun any object, null included, counts as success.
                        var AObj = this.Database.SqlQuery<object>(li.Sql, myParam.ToArray()).FirstOrDefault();
                        if (li.DataExeCompareFun != null)
                        {
                            if (!li.DataExeCompareFun(AObj))
                            {
                                status = false;
                            }
                        }
                        ob = AObj;


                    }

                }
                catch (Exception ex)
                {
                    status = false;
                    if (IsDebug)
                    {
                        MySqlDataContext.DeBug(ex);
                    }
                    if (IsThrow)
                    {
                        // When the exception is rethrown, the finally block still runs first and
                        // rolls back, because status was already set to false.
                        throw;
                    }
                }
                finally
                {
                    if (status == false)
                    {
                        scope.Rollback();

                    }
                    else
                    {
                        scope.Commit();

                    }



                }
            }


            return new KeyValuePair<bool, object>(status, ob);
        }

        #endregion
        #endregion
        #region ☆Sql参数☆
        /// <summary>
        /// 列参数替换
        /// </summary>
        /// <param name="Column">列名</param>
        /// <returns>列名参数替换</returns>
        public string GetPlaceholder(string Column)
        {
            // Example: Column Title gives @Title. Callers use this same text in the SQL and as the
            // parameter name, so the two always match.
            string ret = "@" + Column;
            return ret;
        }

        /// <summary>
        /// 供SQL语句使用的字段名，带`标识
        /// </summary>
        /// <param name="Column">列名</param>
        /// <returns>获取列名`标识</returns>
        public string GetFields(string Column)
        {
            // Backticks let MySQL accept column names that are reserved words. For example, Order
            // becomes `Order`.
            string ret = "`" + Column + "`";

            return ret;
        }

        /// <summary>
        /// SQL语句字段名处理
        /// </summary>
        /// <param name="DataColumn">键值对</param>
        /// <returns>SQL语句字段名处理</returns>
        public string GetFields(Dictionary<string, bool> DataColumn)
        {

            // Keys are joined with commas in the dictionary's enumeration order, and the bool
            // values play no part here. Example: keys Id and Name give `Id`,`Name`; a null or
            // empty dictionary gives * .
            string strSql = "";

            if (DataColumn != null && DataColumn.Count > 0)
            {
                int nIndex = 0;
                foreach (var key in DataColumn)
                {
                    if (nIndex > 0)
                    {
                        strSql += ",";
                    }
                    strSql += this.GetFields(key.Key);


                    nIndex++;
                }

            }
            else
            {
                strSql = " * ";
            }




            return (strSql);
        }

        /// <summary>
        /// 筛选
        /// </summary>
        /// <param name="cp"></param>
        /// <returns></returns>
        public string ConvertCompare(DataExeWhereParam cp)
        {
            // Builds one where fragment starting with and, to follow a where 1=1 prefix. Key goes
            // in as written, without backticks. ky holds the right-hand side: @Key for
            // FieldPlaceholder, or Value's text for Value and SQL. Example: Key Status with
            // FieldPlaceholder and Equal gives " and Status = @Status".
            string strSql = "";


            string ky = "";
            if (cp.dataFieldAs == DataFieldParamAs.FieldPlaceholder)
            {
                ky = this.GetPlaceholder(cp.Key);
            }
            else if (cp.dataFieldAs == DataFieldParamAs.Value)
            {
                ky = cp.Value.ToString();
            }
            else if (cp.dataFieldAs == DataFieldParamAs.SQL)
            {
                ky = cp.Value.ToString();
            }

            // A CompareType that no case matches returns an empty string, so that condition adds
            // nothing to the where text.
            switch (cp.CompareType)
            {
                case DataFieldCompareType.MoreThan:
                    {
                        strSql = " and " + cp.Key + " > " + ky;
                        break;
                    }
                case DataFieldCompareType.MoreThanEqual:
                    {
                        strSql = " and " + cp.Key + " >= " + ky;
                        break;
                    }

                case DataFieldCompareType.Equal:
                    {
                        strSql = " and " + cp.Key + " = " + ky;
                        break;
                    }

                case DataFieldCompareType.LessThan:
                    {
                        strSql = " and " + cp.Key + " < " + ky;
                        break;
                    }

                case DataFieldCompareType.LessThanEqual:
                    {
                        strSql = " and " + cp.Key + " <= " + ky;
                        break;
                    }

                // Example: Key Title with FieldPlaceholder and Like gives " and Title like
                // @Title". Any % signs have to be part of the parameter value.
                case DataFieldCompareType.Like:
                    {
                        strSql = " and " + cp.Key + " like " + ky;
                        break;
                    }
                // BeLike swaps the sides: ky is the text being tested, and Key holds the pattern
                // it is matched against.
                case DataFieldCompareType.BeLike:
                    {
                        strSql = " and " + ky + " like " + cp.Key;
                        break;
                    }
                // With the Value mode and Value 1,2,3, this gives " and Id in (1,2,3)" for Key Id.
                // A single placeholder would hold only one value inside the parentheses.
                case DataFieldCompareType.In:
                    {
                        strSql = " and " + cp.Key + " in (" + ky + ")";
                        break;
                    }
                case DataFieldCompareType.NotIn:
                    {
                        strSql = " and " + cp.Key + " not in (" + ky + ")";
                        break;
                    }
                // BeIn and NotBeIn insert Value's text directly and ignore dataFieldAs. They place
                // Key after in, so Key has to be a parenthesised list or subquery.
                case DataFieldCompareType.BeIn:
                    {
                        strSql = " and (" + cp.Value + ") in " + cp.Key;
                        break;
                    }
                case DataFieldCompareType.NotBeIn:
                    {
                        strSql = " and (" + cp.Value + ") not in " + cp.Key;
                        break;
                    }
                // find_in_set(Key, ky) is true when Key's value appears in the comma-separated
                // list ky. BeFind_In_Set swaps the roles, so the column holds the list.
                case DataFieldCompareType.Find_In_Set:
                    {
                        strSql = " and find_in_set(" + cp.Key + " ," + ky + ")";
                        break;
                    }
                case DataFieldCompareType.BeFind_In_Set:
                    {
                        strSql = " and find_in_set(" + ky + " ," + cp.Key + ")";
                        break;
                    }
                // The Exists forms wrap ky as a subquery. When Key is not blank, callers still add
                // an @Key parameter, which the subquery text may refer to.
                case DataFieldCompareType.Exists:
                    {
                        strSql = " and exists(" + ky + ")";
                        break;
                    }

                case DataFieldCompareType.NotExists:
                    {
                        strSql = " and not exists(" + ky + ")";
                        break;
                    }
                case DataFieldCompareType.SQL:
                    {
                        // The SQL compare type emits ky with only a leading space and no and, so
                        // the raw text must supply its own connector.
                        strSql = " " + ky;
                        break;
                    }





            }




            return strSql;


        }




        /// <summary>
        /// 插入内容
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tableName"></param>
        /// <param name="Item"></param>
        /// <param name="DataColumn"></param>
        /// <returns></returns>
        public DataExeHelper GetInsert<T>(string tableName, IModels Item, Dictionary<string, bool> DataColumn, DataExeCompare dataExeCompare, long compareValue, string paramName = "")
        {


            // Columns flagged true are left out of the INSERT; only columns flagged false get a
            // value.
            MyDataParameter MyDataParameter = new MyDataParameter();
            string Column = "";
            string InsertParam = "";

            if (DataColumn != null && DataColumn.Count > 0)
            {

                int nIndex = 0;
                foreach (var key in DataColumn)
                {
                    if (!key.Value)
                    {
                        if (nIndex > 0)
                        {
                            Column += ",";
                            InsertParam += ",";
                        }
                        Column += this.GetFields(key.Key);
                        InsertParam += this.GetPlaceholder(key.Key);
                        if (Item != null)
                        {
                            // Values come from Item.Get. With Item null, the placeholders stay in
                            // the SQL but no parameters are added for them.
                            MyDataParameter.Add(this.GetPlaceholder(key.Key), Item.Get(key.Key, true));
                        }
                        nIndex++;
                    }
                }

            }

            

            // Example: tableName News with Id true, Title false and Body false gives insert into
            // News (`Title`,`Body`) values (@Title,@Body);select CAST(@@IDENTITY AS SIGNED);. It
            // runs as ExecuteScalarLong, so the new id is read back.
            return new DataExeHelper(string.Format("insert into {0} ({1}) values ({2});select CAST(@@IDENTITY AS SIGNED);", tableName, Column, InsertParam), MyDataParameter, DataExeOption.ExecuteScalarLong, dataExeCompare, compareValue, paramName);

        }




        /// <summary>
        /// 修改
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tableName"></param>
        /// <param name="Item"></param>
        /// <param name="DataColumn"></param>
        /// <returns></returns>
        public DataExeHelper GetUpdate<T>(string tableName, IModels Item, Dictionary<string, bool> DataColumn, DataExeCompare dataExeCompare, long compareValue, string paramName = "")
        {

            MyDataParameter MyDataParameter = new MyDataParameter();
            string Column = "";
            Dictionary<string, string> DicWhere = new Dictionary<string, string>();
            if (DataColumn != null && DataColumn.Count > 0)
            {
                int nIndex = 0;
                foreach (var key in DataColumn)
                {
                    // A false flag puts the column in SET; a true flag turns it into a where
                    // condition.
                    if (!key.Value)
                    {
                        if (nIndex > 0)
                        {
                            Column += ",";
                        }
                        Column += this.GetFields(key.Key) + "=" + this.GetPlaceholder(key.Key);
                        if (Item != null)
                        {
                            MyDataParameter.Add(this.GetPlaceholder(key.Key), Item.Get(key.Key, true));
                        }
                        nIndex++;
                    }
                    else
                    {

                        // Key columns become where conditions with the same placeholder names as
                        // SET would use. Since dictionary keys are unique, no column appears in
                        // both parts.
                        DicWhere.Add(key.Key, " and " + this.GetFields(key.Key) + " = " + this.GetPlaceholder(key.Key));
                    }
                }

            }

            if (DicWhere == null || DicWhere.Count == 0)
            {
                // With no column flagged true, the UPDATE has no where clause and touches every
                // row of the table.
                return new DataExeHelper(string.Format("update  {0} as a set {1} ", tableName, Column), MyDataParameter, DataExeOption.ExecuteNonQuery, dataExeCompare, compareValue,paramName);
            }
            else
            {
                // Example: Title false and Id true on News give update  News as a set
                // `Title`=@Title  where 1=1  and `Id` = @Id, with both values read from Item.
                string strWhere = " where 1=1 ";
                foreach (var key in DicWhere)
                {
                    MyDataParameter.Add(this.GetPlaceholder(key.Key), Item.Get(key.Key, true));
                    strWhere += key.Value;
                }
                return new DataExeHelper(string.Format("update  {0} as a set {1} {2} ", tableName, Column, strWhere), MyDataParameter, DataExeOption.ExecuteNonQuery, dataExeCompare, compareValue,paramName);

            }


        }

        public DataExeHelper GetUpdate<T>(string tableName, IModels Item, List<DataExeUpdateParam> updateParam, List<DataExeWhereParam> IDColumn, DataExeCompare dataExeCompare, long compareValue, string paramName = "")
        {

            MyDataParameter MyDataParameter = new MyDataParameter();
            string Column = "";
            Dictionary<string, string> DicWhere = new Dictionary<string, string>();
            if (updateParam != null && updateParam.Count > 0)
            {
                int nIndex = 0;
                foreach (var key in updateParam)
                {

                    if (nIndex > 0)
                    {
                        Column += ",";
                    }
                    // Example: Key Hits with Value `Hits`+1 gives `Hits`=`Hits`+1. Value @Hits
                    // would instead take the @Hits parameter filled from Item on the next line.
                    Column += this.GetFields(key.Key) + "=" + key.Value;

                    if (Item != null)
                    {
                        MyDataParameter.Add(this.GetPlaceholder(key.Key), Item.Get(key.Key, true));
                    }
                    nIndex++;

                }

            }
            if (IDColumn == null || IDColumn.Count == 0)
            {
                // With no IDColumn the UPDATE has no where clause and changes every row.
                return new DataExeHelper(string.Format("update {0} as a set {1} ", tableName, Column), MyDataParameter, DataExeOption.ExecuteNonQuery, dataExeCompare, compareValue, paramName);
            }
            else
            {
                string strWhere = " where 1=1 ";
                if (IDColumn != null && IDColumn.Count > 0)
                {
                    foreach (var key in IDColumn)
                    {
                        strWhere += ConvertCompare(key);
                        if (!string.IsNullOrWhiteSpace(key.Key))
                        {
                            MyDataParameter.Add(this.GetPlaceholder(key.Key), key.Value);
                        }
                    }
                }

                return new DataExeHelper(string.Format("update {0} as a set {1} {2} ", tableName, Column, strWhere), MyDataParameter, DataExeOption.ExecuteNonQuery, dataExeCompare, compareValue, paramName);

            }


        }

        /// <summary>
        /// 查询语句
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="tableName"></param>
        /// <param name="getFields"></param>
        /// <param name="orderBy"></param>
        /// <param name="strWhere"></param>
        /// <param name="MyDataParameter"></param>
        /// <returns></returns>

        public DataExeHelper GetView(long pageSize, long pageIndex, string tableName, string getFields,
            string orderBy, string strWhere, MyDataParameter MyDataParameter)
        {
            // This method adds the order by prefix itself, so callers pass only the column list,
            // for example a.Id desc.
            if (!string.IsNullOrWhiteSpace(orderBy))
            {
                orderBy = " order by " + orderBy;
            }

            if (pageSize > 0 && pageIndex > 0)
            {
                // limitStart is the zero-based offset. pageSize 20 and pageIndex 3 give 20 * 2 =
                // 40, and MySQL's limit 40,20 returns rows 41 to 60.
                long limitStart = pageSize * (pageIndex - 1);
                if (string.IsNullOrWhiteSpace(strWhere))
                {
                    return new DataExeHelper(string.Format("select {3}  from {2} as a {4} limit {1},{0}", pageSize, limitStart, tableName, getFields, orderBy), MyDataParameter, DataExeOption.ExecuteNonQuery);
                }
                else
                {
                    // strWhere goes after where 1=1 and has to begin with and. Its parameters are
                    // expected in MyDataParameter.
                    return new DataExeHelper(string.Format("select {3}  from {2} as a where 1=1 {4} {5} limit {1},{0}", pageSize, limitStart, tableName, getFields, strWhere, orderBy), MyDataParameter, DataExeOption.ExecuteNonQuery);

                }

            }
            else
            {
                // A pageSize or pageIndex of 0 or less drops the limit clause, so every matching
                // row is returned.
                if (string.IsNullOrWhiteSpace(strWhere))
                {
                    return new DataExeHelper(string.Format("select {1}  from {0} as a {2}", tableName, getFields, orderBy), MyDataParameter, DataExeOption.ExecuteNonQuery);
                }
                else
                {
                    return new DataExeHelper(string.Format("select {1}  from {0} as a where 1=1 {2} {3}", tableName, getFields, strWhere, orderBy), MyDataParameter, DataExeOption.ExecuteNonQuery);
                }
            }
        }


        /// <summary>
        /// 分页查询语句
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="tableName"></param>
        /// <param name="getFields"></param>
        /// <param name="orderBy"></param>
        /// <param name="IDColumn"></param>
        /// <returns></returns>
        public DataExeHelper GetView(long pageSize, long pageIndex, string tableName, string getFields,
            string orderBy, List<DataExeWhereParam> IDColumn)
        {
            if (!string.IsNullOrWhiteSpace(orderBy))
            {
                orderBy = " order by " + orderBy;
            }

            string strWhere = "";
            MyDataParameter dic = new MyDataParameter();
            // Conditions and parameters come from IDColumn through ConvertCompare. A condition
            // with a blank Key adds SQL text but no parameter.
            if (IDColumn != null && IDColumn.Count > 0)
            {
                foreach (var key in IDColumn)
                {
                    strWhere += ConvertCompare(key);
                    if (!string.IsNullOrWhiteSpace(key.Key))
                    {
                        dic.Add(this.GetPlaceholder(key.Key), key.Value);
                    }
                }
            }

            // Paging follows the same rule as the string-where overload: both values must be
            // positive for a limit clause to be added.
            if (pageSize > 0 && pageIndex > 0)
            {
                long limitStart = pageSize * (pageIndex - 1);
                if (string.IsNullOrWhiteSpace(strWhere))
                {
                    return new DataExeHelper(string.Format("select {3}  from {2} as a {4} limit {1},{0}", pageSize, limitStart, tableName, getFields, orderBy), dic, DataExeOption.ExecuteNonQuery);
                }
                else
                {
                    return new DataExeHelper(string.Format("select {3}  from {2} as a where 1=1 {4} {5} limit {1},{0}", pageSize, limitStart, tableName, getFields, strWhere, orderBy), dic, DataExeOption.ExecuteNonQuery);

                }

            }
            else
            {
                if (string.IsNullOrWhiteSpace(strWhere))
                {
                    return new DataExeHelper(string.Format("select {1}  from {0} as a {2}", tableName, getFields, orderBy), dic, DataExeOption.ExecuteNonQuery);
                }
                else
                {
                    return new DataExeHelper(string.Format("select {1}  from {0} as a where 1=1 {2} {3}", tableName, getFields, strWhere, orderBy), dic, DataExeOption.ExecuteNonQuery);
                }
            }
        }

        /// <summary>
        /// 统计总数语句
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="strWhere"></param>
        /// <param name="MyDataParameter"></param>
        /// <returns></returns>


        public DataExeHelper GetCount(string tableName, string strWhere,
           MyDataParameter MyDataParameter)
        {

            // Without where text the count runs without the a alias. With it, strWhere follows
            // where 1=1 and may refer to columns as a.Name.
            if (string.IsNullOrWhiteSpace(strWhere))
            {
                return new DataExeHelper(string.Format("select count(1)  from {0}", tableName), MyDataParameter, DataExeOption.ExecuteNonQuery);
            }
            else
            {
                return new DataExeHelper(string.Format("select count(1)  from {0} as a where 1=1 {1}", tableName, strWhere), MyDataParameter, DataExeOption.ExecuteNonQuery);
            }
        }

        public DataExeHelper GetCount(string tableName,

          List<DataExeWhereParam> IDColumn)
        {


            if (IDColumn == null || IDColumn.Count == 0)
            {
                // No conditions means no parameters, so the helper is built with only the SQL
                // text.
                return new DataExeHelper(string.Format("select count(1)  from {0}", tableName));
            }
            else
            {
                string strWhere = "";
                MyDataParameter dic = new MyDataParameter();
                if (IDColumn != null && IDColumn.Count > 0)
                {

                    foreach (var key in IDColumn)
                    {
                        // Each condition is appended in list order, and all of them are joined by
                        // and.
                        strWhere += ConvertCompare(key);
                        if (!string.IsNullOrWhiteSpace(key.Key))
                        {
                            dic.Add(this.GetPlaceholder(key.Key), key.Value);
                        }
                    }

                }
                return new DataExeHelper(string.Format("select count(1)  from {0} as a where 1=1 {1}", tableName, strWhere), dic, DataExeOption.ExecuteNonQuery);
            }



        }



        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="IDColumn"></param>
        /// <returns></returns>
        public DataExeHelper GetDelete(string tableName, List<DataExeWhereParam> IDColumn, DataExeCompare dataExeCompare, long count)
        {



            // Example: one DataExeWhereParam with Key Id, FieldPlaceholder, Equal and Value 5
            // gives delete from T where 1=1  and Id = @Id, with @Id set to 5.
            if (IDColumn == null || IDColumn.Count == 0)
            {
                // With no conditions the statement deletes every row. count and dataExeCompare
                // still decide whether the transaction commits when the statement runs through
                // ExecuteNonQuery.
                return new DataExeHelper(string.Format("delete from {0}", tableName), null, DataExeOption.ExecuteNonQuery, dataExeCompare, count);
            }
            else
            {

                string strWhere = "";
                MyDataParameter dic = new MyDataParameter();
                if (IDColumn != null && IDColumn.Count > 0)
                {
                    foreach (var key in IDColumn)
                    {
                        strWhere += ConvertCompare(key);
                        if (!string.IsNullOrWhiteSpace(key.Key))
                        {
                            dic.Add(this.GetPlaceholder(key.Key), key.Value);
                        }
                    }
                }
                return new DataExeHelper(string.Format("delete from {0} where 1=1 {1}", tableName, strWhere), dic, DataExeOption.ExecuteNonQuery, dataExeCompare, count);
            }
        }



        public DataExeHelper GetDeletelist(string tableName, string IdKey, string KeyList, DataExeCompare dataExeCompare, long count)
        {


            if (string.IsNullOrWhiteSpace(IdKey))
            {
                return new DataExeHelper(string.Format("delete from {0}", tableName), null, DataExeOption.ExecuteNonQuery, dataExeCompare, count);
            }
            else
            {
                MyDataParameter dic = new MyDataParameter();

                // The parameter name is IdKey followed by list, for example @Idlist for IdKey Id,
                // which keeps it apart from a parameter named after the column itself.
                dic.Add(this.GetPlaceholder(IdKey + "list"), KeyList);


                // IdKey is inserted unquoted as the column name. KeyList travels as one string
                // parameter holding the comma-separated ids.
                return new DataExeHelper(string.Format("delete from {0} where find_in_set({1} ,{2})", tableName, IdKey, this.GetPlaceholder(IdKey + "list")), dic, DataExeOption.ExecuteNonQuery, dataExeCompare, count);
            }



        }



        #endregion


        #region MyDataParameter转DbParameter集合
        /// <summary>
        /// Turns each key/value pair from para.ToParams() into a MySqlParameter of the MySql.Data
        /// client, keeping the name as given; placeholders already include the @. A null para gives
        /// an empty list, so every Execute method can pass the result to EF without a null check.
        /// </summary>
        public List<DbParameter> MyParamToDbParameter(MyDataParameter para)
        {

            List<DbParameter> MyParam = new List<DbParameter>();
            if (para != null)
            {
                var list = para.ToParams();

                foreach (var li in list)
                {
                    MyParam.Add(new MySql.Data.MySqlClient.MySqlParameter(li.Key, li.Value));
                }
            }
            return MyParam;


        }
        #endregion




        #endregion



    }
}
