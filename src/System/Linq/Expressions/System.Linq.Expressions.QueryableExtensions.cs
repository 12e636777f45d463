/*
 * Sorts an IQueryable<T> by properties chosen at run time, given either by name or by a key
 * selector whose property name is recovered from the selector's printed text. The public extension
 * methods only forward to the private nested QueryableHelper<T>. That helper turns each name into
 * a single-property lambda over T and hands it, through dynamic dispatch, to Queryable.OrderBy,
 * OrderByDescending, ThenBy or ThenByDescending. Built lambdas are kept in a per-T cache that is
 * shared across threads under a lock. The dictionary overloads apply their entries in enumeration
 * order: the first is the primary sort and the rest break ties.
 */
using System.Collections.Generic;
namespace System.Linq.Expressions
{
    /// <summary> 
    /// IQueryable<T> 动态排序扩展类 
    /// </summary>  
    public static class QueryableExtensions
    {
        /// <summary> 
        /// IQueryable<T> 动态排序扩展类 
        /// </summary>  
        public static IQueryable<T> Lanravia_OrderBy<T>(this IQueryable<T> queryable, string propertyName) where T : class
        {
            // No direction is passed, so the sort is ascending; a blank name or a null source
            // comes back unchanged.
            return QueryableHelper<T>.OrderBy(queryable, propertyName, false);
        }
        /// <summary> 
        /// IQueryable<T> 动态排序扩展类 
        /// </summary>  
        public static IQueryable<T> Lanravia_OrderBy<T>(this IQueryable<T> queryable, System.Collections.Generic.Dictionary<string, bool> orderBy) where T : class
        {
            return QueryableHelper<T>.OrderBy(queryable, orderBy) ?? queryable;
        }
        /// <summary> 
        /// IQueryable<T> 动态排序扩展类 
        /// </summary>  
        public static IQueryable<T> Lanravia_OrderBy<T>(this IQueryable<T> queryable, string propertyName, bool isDesc) where T : class
        {
            return QueryableHelper<T>.OrderBy(queryable, propertyName, isDesc);
        }
        /// <summary> 
        /// IQueryable<T> 动态排序扩展类 
        /// </summary>  
        public static IQueryable<T> Lanravia_OrderBy<T, TKey>(this IQueryable<T> queryable, Expression<Func<T, TKey>> keySelector) where T : class
        {
            // Only the property name printed in the selector's body is used, so TKey does not
            // decide the key type of the resulting sort.
            return QueryableHelper<T>.OrderBy<TKey>(queryable, keySelector, false);
        }
        /// <summary> 
        /// IQueryable<T> 动态排序扩展类 
        /// </summary>  
        public static IQueryable<T> Lanravia_OrderBy<T, TKey>(this IQueryable<T> queryable, Dictionary<Expression<Func<T, TKey>>, bool> orderBy) where T : class
        {
            return QueryableHelper<T>.OrderBy<TKey>(queryable, orderBy) ?? queryable;
        }
        /// <summary> 
        /// IQueryable<T> 动态排序扩展类 
        /// </summary>  
        public static IQueryable<T> Lanravia_OrderBy<T, TKey>(this IQueryable<T> queryable, Expression<Func<T, TKey>> keySelector, bool isDesc) where T : class
        {
            return QueryableHelper<T>.OrderBy<TKey>(queryable, keySelector, isDesc);
        }

        /// <summary>
        /// Because the class is generic, each closed type such as QueryableHelper&lt;Foo&gt; has
        /// its own static cache, so names for different entity types never collide.
        /// </summary>
        private static class QueryableHelper<T> where T : class
        {
            /// <summary>
            /// Maps a property name, or a selector's printed body, to its built lambda. Only
            /// successful builds are stored, so a name that fails is rebuilt and logged on every
            /// call.
            /// </summary>
            private static Dictionary<string, LambdaExpression> cache = new Dictionary<string, LambdaExpression>();
            /// <summary>
            /// Checks the cache under the selector's printed body first. On a miss it derives a
            /// name from that text and defers to the string overload, which caches under the
            /// derived name.
            /// </summary>
            private static LambdaExpression GetLambdaExpression<TKey>(Expression<Func<T, TKey>> keySelector)
            {
                var name = keySelector.Body == null ? "" : keySelector.Body.ToString();

                lock (cache)
                {
                    if (cache.ContainsKey(name))
                        return cache[name];
                }
                // For x => x.Name the body prints "x.Name": Substring from the first dot gives
                // ".Name", Split keeps the text before any comma, and Trim('.') leaves "Name". A
                // boxed body printed as Convert(x.Age, Object) also ends as "Age". A body without
                // a dot makes IndexOf return -1 and Substring throw, and x.A.B yields "A.B", which
                // the name overload cannot resolve on T.
                var propertyName = name.Substring(name.IndexOf('.')).Split(',')[0].Trim('.').Trim('}').Trim(')');
                return GetLambdaExpression(propertyName);
            }

            public static IQueryable<T> OrderBy<TKey>(IQueryable<T> queryable, Expression<Func<T, TKey>> keySelector, bool isDesc)
            {
                if (keySelector == null)
                    return queryable;
                if (queryable == null)
                    return queryable;
                var lambdaExpression = GetLambdaExpression(keySelector);
                if (isDesc)
                    return Queryable.OrderByDescending(queryable, (dynamic)lambdaExpression);
                return Queryable.OrderBy(queryable, (dynamic)lambdaExpression);
            }

            public static IOrderedQueryable<T> OrderBy<TKey>(IQueryable<T> queryable, Dictionary<Expression<Func<T, TKey>>, bool> orderBy)
            {
                IOrderedQueryable<T> result = null;
                if (queryable != null)
                {
                    if (orderBy != null && orderBy.Count > 0)
                    {
                        var index = 0;
                        // The keys are expression objects, so two selectors with the same text are
                        // separate entries, and that property is then sorted on twice.
                        foreach (var kv in orderBy)
                        {
                            if (kv.Key != null)
                            {
                                var lambdaExpression = GetLambdaExpression(kv.Key);
                                if (index == 0)
                                {
                                    if (kv.Value)
                                        result = Queryable.OrderByDescending(queryable, (dynamic)lambdaExpression);
                                    else
                                        result = Queryable.OrderBy(queryable, (dynamic)lambdaExpression);
                                }
                                else
                                {
                                    if (kv.Value)
                                        result = Queryable.ThenByDescending(result, (dynamic)lambdaExpression);
                                    else
                                        result = Queryable.ThenBy(result, (dynamic)lambdaExpression);
                                }
                                // Only used keys are counted, so the first non-null selector
                                // starts the sort with OrderBy and later ones refine it with
                                // ThenBy, in the dictionary's enumeration order. If every key is
                                // null, null is returned and Lanravia_OrderBy keeps the source.
                                index++;
                            }
                        }
                    }
                    else
                    {
                        // With no sort keys, the source is returned unordered through a cast,
                        // which throws InvalidCastException unless the source already implements
                        // IOrderedQueryable<T>.
                        result = (IOrderedQueryable<T>)queryable;
                    }
                }
                return result;
            }

            public static IQueryable<T> OrderBy(IQueryable<T> queryable, string propertyName, bool isDesc)
            {
                if (string.IsNullOrWhiteSpace(propertyName))
                    return queryable;
                if (queryable == null)
                    return queryable;
                var lambdaExpression = GetLambdaExpression(propertyName);
                if (isDesc)
                    return Queryable.OrderByDescending(queryable, (dynamic)lambdaExpression);
                return Queryable.OrderBy(queryable, (dynamic)lambdaExpression);
            }
            public static IOrderedQueryable<T> OrderBy(IQueryable<T> queryable, Dictionary<string, bool> orderBy)
            {
                IOrderedQueryable<T> result = null;
                if (queryable != null && orderBy != null && orderBy.Count > 0)
                {
                    var index = 0;
                    foreach (var kv in orderBy)
                    {
                        if (!string.IsNullOrWhiteSpace(kv.Key))
                        {
                            var lambdaExpression = GetLambdaExpression(kv.Key);
                            if (index == 0)
                            {
                                if (kv.Value)
                                    result = Queryable.OrderByDescending(queryable, (dynamic)lambdaExpression);
                                else
                                    result = Queryable.OrderBy(queryable, (dynamic)lambdaExpression);
                            }
                            else
                            {
                                if (kv.Value)
                                    result = Queryable.ThenByDescending(result, (dynamic)lambdaExpression);
                                else
                                    result = Queryable.ThenBy(result, (dynamic)lambdaExpression);
                            }
                            // Blank names are skipped without taking the first position. If every
                            // name is blank, or the dictionary is null or empty, null is returned
                            // and Lanravia_OrderBy keeps the source.
                            index++;
                        }
                    }

                }

                return result;
            }
            private static LambdaExpression GetLambdaExpression(string propertyName)
            {
                // A null name is treated as empty; no property has that name, so the build below
                // fails and is logged.
                propertyName = propertyName == null ? "" : propertyName;
                lock (cache)
                {
                    if (cache.ContainsKey(propertyName))
                        return cache[propertyName];
                }
                // The lambda is built outside the lock, so two threads may build the same name at
                // once; the later write replaces an equivalent lambda.
                try
                {
                    // The untyped Expression.Lambda infers Func<T, TProp> from the property's
                    // type, which is the type the dynamic calls later bind against.
                    var param = Expression.Parameter(typeof(T));
                    // Expression.Property throws when T has no property of this name, and the
                    // catch turns that into a logged null.
                    var lambdaExpression = Expression.Lambda(Expression.Property(param, propertyName), param);
                    lock (cache)
                        cache[propertyName] = lambdaExpression;
                    return lambdaExpression;
                }
                catch (Exception ex)
                {
                    // The message, name, source and stack trace are logged as separate entries,
                    // and the caller then receives null as its lambda instead of an exception.
                    Lanravia.LogHelper.DeBug(ex.Message);
                    Lanravia.LogHelper.DeBug(propertyName);
                    Lanravia.LogHelper.DeBug(ex.Source);
                    Lanravia.LogHelper.DeBug(ex.StackTrace);
                    return null;
                }
            }
        }
    }
}
