// Stands in for Z.EntityFramework.Extensions (commercial, not served): BulkMerge, BulkInsert and
// DeleteFromQuery with the options the callers set, done with plain parameterized SQL on the same context.
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Z.EntityFramework.Extensions
{
    /// <summary>Options of a bulk operation.</summary>
    public class BulkOperation<T> where T : class
    {
        /// <summary>
        /// BatchSize and AutoMapOutputDirection are never read by Run. Rows go one statement at a
        /// time, and identity values the database generates are not copied back into the entities,
        /// unlike the library, which maps output values back by default.
        /// </summary>
        public int BatchSize { get; set; }
        public bool AutoMapOutputDirection { get; set; }
        public Func<DbContext, DbContext> ContextFactory { get; set; }
        public bool InsertIfNotExists { get; set; }
        public bool InsertKeepIdentity { get; set; }
        public Expression<Func<T, object>> ColumnPrimaryKeyExpression { get; set; }
        public Expression<Func<T, object>> ColumnInputExpression { get; set; }
    }

    public static class BulkExtensions
    {
        /// <summary>Rows whose key exists are updated, the others inserted.</summary>
        public static void BulkMerge<T>(this DbContext context, IEnumerable<T> entities, Action<BulkOperation<T>> options) where T : class
        {
            Run(context, entities, options, true);
        }

        /// <summary>Inserts the rows (with InsertIfNotExists only those whose key is new).</summary>
        public static void BulkInsert<T>(this DbContext context, IEnumerable<T> entities, Action<BulkOperation<T>> options) where T : class
        {
            Run(context, entities, options, false);
        }

        /// <summary>Deletes the rows the query selects, in the database; returns the row count.</summary>
        public static int DeleteFromQuery<T>(this IQueryable<T> query) where T : class
        {
            var objectQuery = ToObjectQuery(query);
            var context = objectQuery.Context;
            string table;
            var columns = Columns(context, typeof(T), out table);
            var key = context.MetadataWorkspace.GetItems<EntityType>(DataSpace.CSpace).Single(t => t.Name == typeof(T).Name).KeyMembers.Select(k => columns[k.Name]).ToList();
            var keyList = string.Join(", ", key.Select(Q));
            // Unlike the library, which works with several providers, this builds MySQL-only SQL
            // with backtick quoting and MySqlParameter objects.
            var sql = "DELETE FROM " + Q(table) + " WHERE (" + keyList + ") IN (SELECT " + keyList + " FROM (" + objectQuery.ToTraceString() + ") AS `z`)";
            var parameters = objectQuery.Parameters.Select(p => (object)new MySql.Data.MySqlClient.MySqlParameter(p.Name, p.Value ?? DBNull.Value)).ToArray();
            return context.ExecuteStoreCommand(sql, parameters);
        }

        private static ObjectQuery ToObjectQuery(IQueryable query)
        {
            var oq = query as ObjectQuery;
            if (oq != null) return oq;
            // DbQuery keeps its ObjectQuery in its internal query
            var internalQuery = query.GetType().GetProperty("InternalQuery", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(query, null);
            return (ObjectQuery)internalQuery.GetType().GetProperty("ObjectQuery", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(internalQuery, null);
        }

        private static string Q(string name)
        {
            return "`" + name.Replace("`", "``") + "`";
        }

        /// <summary>Property name -> column name of the table T maps to.</summary>
        private static Dictionary<string, string> Columns(ObjectContext context, Type type, out string table)
        {
            var mapping = context.MetadataWorkspace.GetItems<EntityContainerMapping>(DataSpace.CSSpace).Single();
            var setMapping = mapping.EntitySetMappings.First(s => s.EntityTypeMappings.Any(m => m.EntityType != null && m.EntityType.Name == type.Name));
            var fragment = setMapping.EntityTypeMappings.First().Fragments.Single();
            table = string.IsNullOrEmpty(fragment.StoreEntitySet.Table) ? fragment.StoreEntitySet.Name : fragment.StoreEntitySet.Table;
            return fragment.PropertyMappings.OfType<ScalarPropertyMapping>().ToDictionary(p => p.Property.Name, p => p.Column.Name);
        }

        private static List<string> Names<T>(Expression<Func<T, object>> e)
        {
            var body = e.Body is UnaryExpression ? ((UnaryExpression)e.Body).Operand : e.Body;
            if (body is NewExpression) return ((NewExpression)body).Members.Select(m => m.Name).ToList();
            if (body is MemberExpression) return new List<string> { ((MemberExpression)body).Member.Name };
            throw new NotSupportedException("column expression " + e);
        }

        private static object Value(object entity, string name)
        {
            var v = entity.GetType().GetProperty(name).GetValue(entity, null);
            if (v is System.Enum) v = Convert.ChangeType(v, System.Enum.GetUnderlyingType(v.GetType()));
            return v ?? DBNull.Value;
        }

        private static void Run<T>(DbContext context, IEnumerable<T> entities, Action<BulkOperation<T>> configure, bool update) where T : class
        {
            var options = new BulkOperation<T>();
            if (configure != null) configure(options);
            if (options.ContextFactory != null) context = options.ContextFactory(context);
            var objectContext = ((IObjectContextAdapter)context).ObjectContext;
            string table;
            var columns = Columns(objectContext, typeof(T), out table);
            var keys = options.ColumnPrimaryKeyExpression != null ? Names(options.ColumnPrimaryKeyExpression)
                : objectContext.MetadataWorkspace.GetItems<EntityType>(DataSpace.CSpace).Single(t => t.Name == typeof(T).Name).KeyMembers.Select(k => k.Name).ToList();
            var inputs = (options.ColumnInputExpression != null ? Names(options.ColumnInputExpression) : columns.Keys.ToList()).Where(n => !keys.Contains(n)).ToList();
            var where = string.Join(" AND ", keys.Select((k, i) => Q(columns[k]) + " = @k" + i));
            var insertCols = (options.InsertKeepIdentity ? keys.Concat(inputs) : inputs).ToList();
            var insertSql = "INSERT INTO " + Q(table) + " (" + string.Join(", ", insertCols.Select(n => Q(columns[n]))) + ") VALUES (" + string.Join(", ", insertCols.Select((n, i) => "@c" + i)) + ")";
            var updateSql = "UPDATE " + Q(table) + " SET " + string.Join(", ", inputs.Select((n, i) => Q(columns[n]) + " = @c" + i)) + " WHERE " + where;
            var existsSql = "SELECT COUNT(*) FROM " + Q(table) + " WHERE " + where;

            var ownTransaction = context.Database.CurrentTransaction == null ? context.Database.BeginTransaction() : null;
            try
            {
                // Unlike the library, which sends rows in batches, each entity costs a SELECT
                // COUNT(*) on its key and then one UPDATE or INSERT. A transaction is opened only
                // when the context has none, so inside a caller's transaction nothing here
                // commits.
                foreach (var entity in entities)
                {
                    var keyParams = keys.Select((k, i) => (object)new MySql.Data.MySqlClient.MySqlParameter("@k" + i, Value(entity, k))).ToArray();
                    bool exists = (update || options.InsertIfNotExists) && context.Database.SqlQuery<long>(existsSql, keyParams).First() > 0;
                    if (exists && update)
                    {
                        var p = inputs.Select((n, i) => (object)new MySql.Data.MySqlClient.MySqlParameter("@c" + i, Value(entity, n)))
                            .Concat(keys.Select((k, i) => (object)new MySql.Data.MySqlClient.MySqlParameter("@k" + i, Value(entity, k)))).ToArray();
                        context.Database.ExecuteSqlCommand(updateSql, p);
                    }
                    else if (!exists)
                    {
                        var p = insertCols.Select((n, i) => (object)new MySql.Data.MySqlClient.MySqlParameter("@c" + i, Value(entity, n))).ToArray();
                        context.Database.ExecuteSqlCommand(insertSql, p);
                    }
                }
                if (ownTransaction != null) ownTransaction.Commit();
            }
            finally
            {
                if (ownTransaction != null) ownTransaction.Dispose();
            }
        }
    }
}
