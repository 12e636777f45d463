/*
 * Generic data access that per-entity services derive from: every static method forwards to the
 * inherited ReadContext or WriteContext, which in one request or call context are the same shared
 * MySqlDataContext. Overloads differ in how rows are limited (a count, a skip plus count, or a
 * page with an out total) and how they are ordered (an expression with a direction, a property
 * name string, or a dictionary pairing expressions with flags). They also differ in whether a
 * PreOperation hook is applied to the query. The static constructor reads
 * MySystemDataServiceInit.Mappings so the mappings are loaded before any query on a derived type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Lanravia.Enum;

namespace Lanravia.MySystemData
{
    /// <summary>
    /// 模型基础服务方法
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [Serializable] //所有的逻辑都是静态类调用
    public abstract class MySystemDataServiceBase<T> : MySystemDataServiceBase where T : class
    {
        /// <summary>
        /// Shared values for column configuration code: an empty string, null, the SQL minimum date
        /// time and its date part, and the column type name "DATE"; ColumnType_LongText below is
        /// likewise always null.
        /// </summary>
        public static string ColumnType_LimitText = "";
        public static string ColumnType_NUll = null;
        public static DateTime ColumnType_DateTime = TimeHelper.SqlDateTimeMin;
        public static DateTime ColumnType_Date_Value = TimeHelper.SqlDateTimeMin.Date;
        public static string ColumnType_Date = "DATE";

        public static string ColumnType_LongText { get => null; }

        /// <summary>
        /// 静态初始化，确保映射已加载
        /// </summary>
        static MySystemDataServiceBase()
        {
            // The value is discarded; reading Mappings is what forces MySystemDataServiceInit's
            // static constructor to run first.
            IList<MyDataHelperAbstract> tt = MySystemDataServiceInit.Mappings;
        }
        public static PreOperation<T> Include()
        {
            // Identity hook that returns the query unchanged, for calling the PreOperation
            // overloads when nothing should be added to the query.
            return new PreOperation<T>((IQueryable<T> list) =>
            {
                return list;
            });
        }

        /// <summary>
        /// 删除对象"Delete"操作
        /// </summary>
        /// <param name="expression">搜索条件</param>
        public static bool DeleteList(Expression<Func<T, bool>> expression)
        {
            // Deletes every row matching the predicate through the shared write context and
            // returns its success flag.
            return WriteContext.DeleteEntity<T>(expression);
        }
        /// <summary>
        /// 得到记录数"COUNT"操作
        /// </summary>
        /// <param name="linqWhere">搜索条件</param>
        /// <returns></returns>
        public static long GetCount(Expression<Func<T, bool>> linqWhere = null)
        {
            return ReadContext.CountEntity<T>(linqWhere);
        }
        public static long GetSum(Expression<Func<T, long>> sum, Expression<Func<T, bool>> linqWhere = null)
        {
            return ReadContext.SumEntity<T>(sum, linqWhere);
        }
        public static decimal GetSum(Expression<Func<T, decimal>> sum, Expression<Func<T, bool>> linqWhere = null)
        {
            return ReadContext.SumEntity<T>(sum, linqWhere);
        }
        /// <summary>
        /// Orders by the property named in keySelector, "ID" unless given; doCount receives the
        /// total from GetDataPageEntity while the list holds one page.
        /// </summary>
        public static IList<T> GetAllList(int pageSize, int pageIndex, out long doCount, string keySelector = "ID", bool isDesc = false, Expression<Func<T, bool>> linqWhere = null)
        {
            doCount = 0;
            return (IList<T>)ReadContext.GetDataPageEntity<T>(pageSize, pageIndex, out doCount, keySelector, isDesc, linqWhere);
        }

        public static IList<T> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<Func<T, object>> keySelector = null, bool isDesc = false, Expression<Func<T, bool>> linqWhere = null)
        {
            doCount = 0;
            return (IList<T>)ReadContext.GetDataPageEntity<T>(pageSize, pageIndex, out doCount, keySelector, isDesc, linqWhere);
        }
        public static IList<T> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<T, object>>, bool> linqOrder, Expression<Func<T, bool>> linqWhere = null)
        {
            doCount = 0;
            return (IList<T>)ReadContext.GetDataPageEntity<T>(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }

        /// <summary>
        /// Count, filter and ordering go straight to GetDataEntity; PageIpSecurityManager calls
        /// this form with count 0 and with count 1.
        /// </summary>
        public static IList<T> GetAllList(int count = 0, Expression<Func<T, bool>> linqWhere = null, Expression<Func<T, object>> keySelector = null, bool isDesc = false)
        {

            return ReadContext.GetDataEntity<T>(count, linqWhere,keySelector, isDesc);
        }
        public static IList<T> GetAllList(int count, Expression<Func<T, bool>> linqWhere, Dictionary<Expression<Func<T, object>>, bool> linqOrder)
        {

            return ReadContext.GetDataEntity<T>(count, linqWhere, linqOrder);
        }
        /// <summary>
        /// Skips skipCount rows and then takes count under the dictionary ordering, for offset
        /// reads that need not fall on page boundaries.
        /// </summary>
        public static IList<T> GetSkipAllList(int skipCount, int count, Expression<Func<T, bool>> linqWhere, Dictionary<Expression<Func<T, object>>, bool> linqOrder)
        {

            return ReadContext.GetSkipDataEntity<T>(skipCount, count, linqWhere, linqOrder);
        }
        /// <summary>
        /// Groups matching rows by distinctKeySelector and projects each group into TSelect through
        /// keySelector.
        /// </summary>
        public static IList<TSelect> GetDistinctEntity<TKey,TSelect>(Expression<Func<T, TKey>> distinctKeySelector, Expression<Func<T, bool>> linqWhere = null, Expression<Func<IGrouping<TKey, T>, TSelect>> keySelector = null)
        {
            return ReadContext.GetDistinctEntity<T,TKey,TSelect>(distinctKeySelector, linqWhere, keySelector);
        }
        /// <summary>
        /// Runs the SQL text as given, with the supplied parameters, and maps the rows to T on the
        /// read context.
        /// </summary>
        public static IList<T> ExecuteSqlQuery(string sql, MyDataParameter param)
        {
            return ReadContext.ExecuteSqlQuery<T>(sql, param);
        }

        /// <summary>
        /// 获得对象集合(不分页、排序方式)"GetRndList"操作
        /// </summary>
        /// <param name="count">行数</param>
        /// <param name="linqWhere">搜索条件</param>
        /// <returns></returns>
        public static IList<T> GetRndAllList(int count = 0, Expression<Func<T, bool>> linqWhere = null)
        {
            // Passes count and filter to GetRndDataEntity.
            return ReadContext.GetRndDataEntity<T>(count, linqWhere);
        }

        /// <summary>
        /// 删除对象"Delete"操作
        /// </summary>
        /// <param name="expression">搜索条件</param>
        public static bool DeleteList(Expression<Func<T, bool>> expression, PreOperation<T> Include)
        {
            // The PreOperation overloads mirror those above but hand the hook to the context,
            // which can reshape the query before it runs; Include() leaves it unchanged.
            return WriteContext.DeleteEntity<T>(expression, Include);
        }
        /// <summary>
        /// 得到记录数"COUNT"操作
        /// </summary>
        /// <param name="linqWhere">搜索条件</param>
        /// <param name="Include"></param>
        /// <returns></returns>
        public static long GetCount(Expression<Func<T, bool>> linqWhere, PreOperation<T> Include)
        {
            return ReadContext.CountEntity<T>(linqWhere, Include);
        }
        /// <summary>
        /// Counts distinct values of distinctKeySelector among rows matching linqWhere.
        /// </summary>
        public static long GetDistinctCount<TKey>(Expression<Func<T, TKey>> distinctKeySelector, Expression<Func<T, bool>> linqWhere = null)
        {
            return ReadContext.DistinctCountEntity<T, TKey>(distinctKeySelector, linqWhere);
        }
        public static IList<T> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<Func<T, object>> keySelector, bool isDesc, Expression<Func<T, bool>> linqWhere, PreOperation<T> Include)
        {
            doCount = 0;
            // Paged read with a single ordering expression, the filter and the PreOperation hook.
            return (IList<T>)ReadContext.GetDataPageEntity<T>(pageSize, pageIndex, out doCount, keySelector, isDesc, linqWhere, Include);
        }
        public static IList<T> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<T, object>>, bool> linqOrder, Expression<Func<T, bool>> linqWhere, PreOperation<T> Include)
        {
            doCount = 0;
            return (IList<T>)ReadContext.GetDataPageEntity<T>(pageSize, pageIndex, out doCount, linqOrder, linqWhere, Include);
        }

        public static IList<T> GetAllList(int count, Expression<Func<T, bool>> linqWhere, PreOperation<T> Include, Expression<Func<T, object>> keySelector = null, bool isDesc = false)
        {

            // Unpaged read like the earlier count overload, with the hook applied before the
            // ordering by keySelector.
            return ReadContext.GetDataEntity<T>(count, linqWhere, Include, keySelector, isDesc);
        }
        public static IList<T> GetAllList(int count, Expression<Func<T, bool>> linqWhere, PreOperation<T> Include, Dictionary<Expression<Func<T, object>>, bool> linqOrder)
        {

            return ReadContext.GetDataEntity<T>(count, linqWhere, Include, linqOrder);
        }
        public static IList<T> GetSkipAllList(int skipCount, int count, Expression<Func<T, bool>> linqWhere, PreOperation<T> Include, Dictionary<Expression<Func<T, object>>, bool> linqOrder)
        {
            // Same skip-and-take read as the earlier GetSkipAllList, with the PreOperation
            // applied.
            return ReadContext.GetSkipDataEntity<T>(skipCount, count, linqWhere, Include, linqOrder);
        }
    }
}
