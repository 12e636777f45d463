// Part of the stand-in for MySql.Data.EntityFramework: turns EF6 store command trees
// (queries, insert/update/delete) into MySQL SQL, walking them through EF6's public
// System.Data.Entity.Core.Common.CommandTrees classes.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Globalization;
using System.Linq;
using System.Text;
using MySql.Data.MySqlClient;

namespace MySql.Data.EntityFramework
{
    internal sealed class MySqlSqlGenerator
    {
        /// <summary>One SELECT under construction: clauses are merged while that keeps the meaning.</summary>
        private sealed class Sel
        {
            public string From;
            public bool IsTable;
            public Dictionary<string, string> InMap = new Dictionary<string, string>();
            public List<KeyValuePair<string, string>> Select;
            public List<string> Where = new List<string>();
            public string GroupBy, OrderBy, Limit, Skip;
            public bool Distinct, Grouped;

            public Dictionary<string, string> Map
            {
                get { return Select == null ? InMap : Select.ToDictionary(k => k.Key, k => k.Value); }
            }
            public bool Bare
            {
                get { return IsTable && Where.Count == 0 && Select == null && OrderBy == null && Limit == null && Skip == null && !Distinct && !Grouped; }
            }
        }

        private readonly bool _constantsAsParameters;
        private readonly Dictionary<string, Dictionary<string, string>> _vars = new Dictionary<string, Dictionary<string, string>>();
        private int _alias;
        public readonly List<MySqlParameter> Parameters = new List<MySqlParameter>();

        public MySqlSqlGenerator(bool constantsAsParameters)
        {
            _constantsAsParameters = constantsAsParameters;
        }

        public static string Quote(string name)
        {
            return "`" + name.Replace("`", "``") + "`";
        }

        public static string TableName(EntitySetBase set)
        {
            var es = set as EntitySet;
            return (es != null && !string.IsNullOrEmpty(es.Table)) ? es.Table : set.Name;
        }

        public string Generate(DbCommandTree tree)
        {
            if (tree is DbQueryCommandTree) return BuildSelect(Visit(((DbQueryCommandTree)tree).Query));
            if (tree is DbInsertCommandTree) return Insert((DbInsertCommandTree)tree);
            if (tree is DbUpdateCommandTree) return Update((DbUpdateCommandTree)tree);
            if (tree is DbDeleteCommandTree) return Delete((DbDeleteCommandTree)tree);
            // Function command trees, such as stored procedure calls, throw here. The library's
            // provider runs them as stored procedures.
            throw new NotSupportedException("MySQL provider: " + tree.GetType().Name);
        }

        #region DML
        private string BindTarget(DbExpressionBinding target)
        {
            var set = ((DbScanExpression)target.Expression).Target;
            _vars[target.VariableName] = set.ElementType.Members.OfType<EdmProperty>().ToDictionary(p => p.Name, p => Quote(p.Name));
            return Quote(TableName(set));
        }

        private string Returning(DbExpression returning, string table, string where)
        {
            if (returning == null) return "";
            var cols = Flatten(returning, "");
            return "; SELECT " + string.Join(", ", cols.Select(c => c.Value + " AS " + Quote(c.Key))) + " FROM " + table + " WHERE " + where;
        }

        private string Insert(DbInsertCommandTree tree)
        {
            var table = BindTarget(tree.Target);
            var cols = new List<string>();
            var vals = new List<string>();
            var set = new Dictionary<string, string>();
            foreach (DbSetClause c in tree.SetClauses)
            {
                var name = ((DbPropertyExpression)c.Property).Property.Name;
                var v = Scalar(c.Value);
                cols.Add(Quote(name));
                vals.Add(v);
                set[name] = v;
            }
            var sql = "INSERT INTO " + table + " (" + string.Join(", ", cols) + ") VALUES (" + string.Join(", ", vals) + ")";
            if (tree.Returning != null)
            {
                var keys = ((DbScanExpression)tree.Target.Expression).Target.ElementType.KeyMembers
                    .Select(k => Quote(k.Name) + " = " + (set.ContainsKey(k.Name) ? set[k.Name] : "LAST_INSERT_ID()"));
                sql += Returning(tree.Returning, table, string.Join(" AND ", keys));
            }
            return sql;
        }

        private string Update(DbUpdateCommandTree tree)
        {
            var table = BindTarget(tree.Target);
            var sets = tree.SetClauses.Cast<DbSetClause>().Select(c => Scalar(c.Property) + " = " + Scalar(c.Value)).ToList();
            if (sets.Count == 0)
            {
                var k = Quote(((DbScanExpression)tree.Target.Expression).Target.ElementType.KeyMembers[0].Name);
                sets.Add(k + " = " + k);
            }
            var where = Scalar(tree.Predicate);
            return "UPDATE " + table + " SET " + string.Join(", ", sets) + " WHERE " + where + Returning(tree.Returning, table, where);
        }

        private string Delete(DbDeleteCommandTree tree)
        {
            var table = BindTarget(tree.Target);
            return "DELETE FROM " + table + " WHERE " + Scalar(tree.Predicate);
        }
        #endregion

        #region relational
        private string NewAlias()
        {
            return "t" + (_alias++);
        }

        private void Bind(string name, Sel s)
        {
            _vars[name] = s.Map;
        }

        /// <summary>Makes s a derived table, so further clauses start a new SELECT.</summary>
        private Sel Wrap(Sel s)
        {
            var alias = NewAlias();
            var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var list = new List<KeyValuePair<string, string>>();
            var map = new Dictionary<string, string>();
            foreach (var c in s.Select ?? s.InMap.ToList())
            {
                var n = c.Key.Replace('.', '_');
                if (n.Length > 60) n = n.Substring(n.Length - 60);
                var baseName = n;
                for (int i = 1; !names.Add(n); i++) n = baseName + i;
                list.Add(new KeyValuePair<string, string>(n, c.Value));
                map[c.Key] = Quote(alias) + "." + Quote(n);
            }
            s.Select = list;
            return new Sel { From = "(" + BuildSelect(s) + ") AS " + Quote(alias), InMap = map };
        }

        private string BuildSelect(Sel s)
        {
            var sb = new StringBuilder("SELECT ");
            if (s.Distinct) sb.Append("DISTINCT ");
            var cols = s.Select ?? s.InMap.ToList();
            sb.Append(cols.Count == 0 ? "1" : string.Join(", ", cols.Select(c => c.Value + " AS " + Quote(c.Key))));
            if (s.From != null) sb.Append(" FROM ").Append(s.From);
            if (s.Where.Count > 0) sb.Append(" WHERE ").Append(string.Join(" AND ", s.Where));
            if (s.GroupBy != null) sb.Append(" GROUP BY ").Append(s.GroupBy);
            if (s.OrderBy != null) sb.Append(" ORDER BY ").Append(s.OrderBy);
            if (s.Limit != null) sb.Append(" LIMIT ").Append(s.Limit);
            if (s.Skip != null) sb.Append(s.Limit == null ? " LIMIT 18446744073709551615" : "").Append(" OFFSET ").Append(s.Skip);
            return sb.ToString();
        }

        private string Order(IList<DbSortClause> keys)
        {
            return string.Join(", ", keys.Select(k => Scalar(k.Expression) + (k.Ascending ? " ASC" : " DESC")));
        }

        private Sel Visit(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Scan:
                    {
                        var set = ((DbScanExpression)e).Target;
                        var alias = NewAlias();
                        return new Sel
                        {
                            From = Quote(TableName(set)) + " AS " + Quote(alias),
                            IsTable = true,
                            InMap = set.ElementType.Members.OfType<EdmProperty>().ToDictionary(p => p.Name, p => Quote(alias) + "." + Quote(p.Name))
                        };
                    }
                case DbExpressionKind.Filter:
                    {
                        var f = (DbFilterExpression)e;
                        var s = Visit(f.Input.Expression);
                        if (s.Limit != null || s.Skip != null || s.Distinct || s.Grouped) s = Wrap(s);
                        Bind(f.Input.VariableName, s);
                        s.Where.Add(Scalar(f.Predicate));
                        return s;
                    }
                case DbExpressionKind.Project:
                    {
                        var p = (DbProjectExpression)e;
                        var s = Visit(p.Input.Expression);
                        if (s.Distinct) s = Wrap(s);
                        Bind(p.Input.VariableName, s);
                        s.Select = Flatten(p.Projection, "");
                        return s;
                    }
                case DbExpressionKind.Sort:
                    {
                        var o = (DbSortExpression)e;
                        var s = Visit(o.Input.Expression);
                        if (s.Limit != null || s.Skip != null || s.Distinct) s = Wrap(s);
                        Bind(o.Input.VariableName, s);
                        s.OrderBy = Order(o.SortOrder);
                        return s;
                    }
                case DbExpressionKind.Skip:
                    {
                        var k = (DbSkipExpression)e;
                        var s = Visit(k.Input.Expression);
                        if (s.Limit != null || s.Skip != null || s.Distinct) s = Wrap(s);
                        Bind(k.Input.VariableName, s);
                        s.OrderBy = Order(k.SortOrder);
                        s.Skip = Scalar(k.Count);
                        return s;
                    }
                case DbExpressionKind.Limit:
                    {
                        var l = (DbLimitExpression)e;
                        var s = Visit(l.Argument);
                        if (s.Limit != null) s = Wrap(s);
                        s.Limit = Scalar(l.Limit);
                        return s;
                    }
                case DbExpressionKind.Distinct:
                    {
                        var s = Visit(((DbDistinctExpression)e).Argument);
                        if (s.Limit != null || s.Skip != null || s.Distinct) s = Wrap(s);
                        if (s.Select == null) s.Select = s.InMap.ToList();
                        s.Distinct = true;
                        return s;
                    }
                case DbExpressionKind.GroupBy:
                    {
                        var g = (DbGroupByExpression)e;
                        var s = Visit(g.Input.Expression);
                        if (s.Limit != null || s.Skip != null || s.Distinct || s.Grouped) s = Wrap(s);
                        _vars[g.Input.VariableName] = s.Map;
                        _vars[g.Input.GroupVariableName] = s.Map;
                        var row = (RowType)((CollectionType)g.ResultType.EdmType).TypeUsage.EdmType;
                        var list = new List<KeyValuePair<string, string>>();
                        var keys = new List<string>();
                        int i = 0;
                        foreach (var k in g.Keys)
                        {
                            var sql = Scalar(k);
                            keys.Add(sql);
                            list.Add(new KeyValuePair<string, string>(row.Properties[i++].Name, sql));
                        }
                        foreach (var a in g.Aggregates)
                        {
                            list.Add(new KeyValuePair<string, string>(row.Properties[i++].Name, Aggregate(a)));
                        }
                        s.Select = list;
                        s.GroupBy = keys.Count > 0 ? string.Join(", ", keys) : null;
                        s.OrderBy = null;
                        s.Grouped = true;
                        return s;
                    }
                case DbExpressionKind.InnerJoin:
                case DbExpressionKind.LeftOuterJoin:
                case DbExpressionKind.CrossJoin:
                    {
                        IList<DbExpressionBinding> inputs;
                        DbExpression cond = null;
                        if (e is DbJoinExpression)
                        {
                            var j = (DbJoinExpression)e;
                            inputs = new[] { j.Left, j.Right };
                            cond = j.JoinCondition;
                        }
                        else
                        {
                            inputs = ((DbCrossJoinExpression)e).Inputs;
                        }
                        var result = new Sel();
                        var from = new StringBuilder();
                        foreach (var b in inputs)
                        {
                            var s = Visit(b.Expression);
                            if (!s.Bare) s = Wrap(s);
                            Bind(b.VariableName, s);
                            foreach (var c in s.InMap) result.InMap[b.VariableName + "." + c.Key] = c.Value;
                            if (from.Length > 0)
                            {
                                from.Append(e.ExpressionKind == DbExpressionKind.LeftOuterJoin ? " LEFT OUTER JOIN " : e.ExpressionKind == DbExpressionKind.InnerJoin ? " INNER JOIN " : " CROSS JOIN ");
                            }
                            from.Append(s.From);
                        }
                        if (cond != null) from.Append(" ON ").Append(Scalar(cond));
                        result.From = from.ToString();
                        return result;
                    }
                case DbExpressionKind.NewInstance:
                    {
                        // a literal collection such as the single-row table
                        var rows = ((DbNewInstanceExpression)e).Arguments.Select(a => Flatten(a, "")).ToList();
                        var sql = string.Join(" UNION ALL ", rows.Select(r => "SELECT " + (r.Count == 0 ? "1 AS `X`" : string.Join(", ", r.Select(c => c.Value + " AS " + Quote(c.Key))))));
                        var alias = NewAlias();
                        return new Sel
                        {
                            From = "(" + sql + ") AS " + Quote(alias),
                            InMap = rows[0].ToDictionary(c => c.Key, c => Quote(alias) + "." + Quote(c.Key))
                        };
                    }
            }
            // Kinds not handled above throw, UnionAll among them. The library's generator turns
            // UnionAll into UNION ALL.
            throw new NotSupportedException("MySQL provider: " + e.ExpressionKind + " is not supported");
        }

        private string Aggregate(DbAggregate a)
        {
            var fa = a as DbFunctionAggregate;
            if (fa == null) throw new NotSupportedException("MySQL provider: group aggregate");
            var arg = fa.Arguments.Count > 0 ? Scalar(fa.Arguments[0]) : "1";
            if (fa.Distinct) arg = "DISTINCT " + arg;
            switch (fa.Function.Name)
            {
                case "Count":
                case "BigCount": return "COUNT(" + arg + ")";
                case "Sum": return Cast("SUM(" + arg + ")", fa.ResultType);
                case "Avg": return Cast("AVG(" + arg + ")", fa.ResultType);
                case "Max": return "MAX(" + arg + ")";
                case "Min": return "MIN(" + arg + ")";
            }
            throw new NotSupportedException("MySQL provider: aggregate " + fa.Function.Name);
        }

        /// <summary>Columns of a (possibly nested) row value: path -> SQL.</summary>
        private List<KeyValuePair<string, string>> Flatten(DbExpression e, string prefix)
        {
            var list = new List<KeyValuePair<string, string>>();
            var ni = e as DbNewInstanceExpression;
            if (ni != null && ni.ResultType.EdmType is StructuralType)
            {
                var props = ((StructuralType)ni.ResultType.EdmType).Members.OfType<EdmProperty>().ToList();
                for (int i = 0; i < ni.Arguments.Count; i++)
                {
                    list.AddRange(Flatten(ni.Arguments[i], prefix + props[i].Name + "."));
                }
                return list;
            }
            if (e.ResultType.EdmType is StructuralType)
            {
                string path;
                var map = Resolve(e, out path);
                var start = path.Length == 0 ? "" : path + ".";
                foreach (var c in map.Where(m => m.Key.StartsWith(start)))
                {
                    list.Add(new KeyValuePair<string, string>(prefix + c.Key.Substring(start.Length), c.Value));
                }
                return list;
            }
            list.Add(new KeyValuePair<string, string>(prefix.Length == 0 ? "C1" : prefix.TrimEnd('.'), Scalar(e)));
            return list;
        }

        private Dictionary<string, string> Resolve(DbExpression e, out string path)
        {
            var parts = new List<string>();
            while (e is DbPropertyExpression)
            {
                var p = (DbPropertyExpression)e;
                parts.Insert(0, p.Property.Name);
                e = p.Instance;
            }
            var v = e as DbVariableReferenceExpression;
            if (v == null || !_vars.ContainsKey(v.VariableName)) throw new NotSupportedException("MySQL provider: unbound " + e.ExpressionKind);
            path = string.Join(".", parts);
            return _vars[v.VariableName];
        }
        #endregion

        #region scalar
        private string Scalar(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Constant: return Constant(((DbConstantExpression)e).Value, e.ResultType);
                case DbExpressionKind.Null: return "NULL";
                case DbExpressionKind.ParameterReference: return "@" + ((DbParameterReferenceExpression)e).ParameterName;
                case DbExpressionKind.Property:
                case DbExpressionKind.VariableReference:
                    {
                        string path;
                        var map = Resolve(e, out path);
                        string sql;
                        if (map.TryGetValue(path, out sql)) return sql;
                        throw new NotSupportedException("MySQL provider: unknown column " + path);
                    }
                case DbExpressionKind.Equals: return Binary(e, " = ");
                case DbExpressionKind.NotEquals: return Binary(e, " <> ");
                case DbExpressionKind.LessThan: return Binary(e, " < ");
                case DbExpressionKind.LessThanOrEquals: return Binary(e, " <= ");
                case DbExpressionKind.GreaterThan: return Binary(e, " > ");
                case DbExpressionKind.GreaterThanOrEquals: return Binary(e, " >= ");
                case DbExpressionKind.And: return Binary(e, " AND ");
                case DbExpressionKind.Or: return Binary(e, " OR ");
                case DbExpressionKind.Not: return "(NOT " + Scalar(((DbNotExpression)e).Argument) + ")";
                case DbExpressionKind.IsNull: return "(" + Scalar(((DbIsNullExpression)e).Argument) + " IS NULL)";
                case DbExpressionKind.Plus: return Arith(e, " + ");
                case DbExpressionKind.Minus: return Arith(e, " - ");
                case DbExpressionKind.Multiply: return Arith(e, " * ");
                case DbExpressionKind.Divide: return Arith(e, IsInteger(e.ResultType) ? " DIV " : " / ");
                case DbExpressionKind.Modulo: return Arith(e, " % ");
                case DbExpressionKind.UnaryMinus: return "(-" + Scalar(((DbArithmeticExpression)e).Arguments[0]) + ")";
                case DbExpressionKind.Like:
                    {
                        var l = (DbLikeExpression)e;
                        return "(" + Scalar(l.Argument) + " LIKE " + Scalar(l.Pattern) + (l.Escape is DbNullExpression ? "" : " ESCAPE " + Scalar(l.Escape)) + ")";
                    }
                case DbExpressionKind.In:
                    {
                        var i = (DbInExpression)e;
                        if (i.List.Count == 0) return "(1 = 0)";
                        return "(" + Scalar(i.Item) + " IN (" + string.Join(", ", i.List.Select(Scalar)) + "))";
                    }
                case DbExpressionKind.Case:
                    {
                        var c = (DbCaseExpression)e;
                        var sb = new StringBuilder("(CASE");
                        for (int i = 0; i < c.When.Count; i++) sb.Append(" WHEN ").Append(Scalar(c.When[i])).Append(" THEN ").Append(Scalar(c.Then[i]));
                        sb.Append(" ELSE ").Append(Scalar(c.Else)).Append(" END)");
                        return sb.ToString();
                    }
                case DbExpressionKind.Cast: return Cast(Scalar(((DbCastExpression)e).Argument), e.ResultType);
                case DbExpressionKind.IsEmpty: return "(NOT EXISTS (" + BuildSelect(Visit(((DbIsEmptyExpression)e).Argument)) + "))";
                case DbExpressionKind.Element: return "(" + BuildSelect(Visit(((DbElementExpression)e).Argument)) + ")";
                case DbExpressionKind.Function: return Function((DbFunctionExpression)e);
            }
            throw new NotSupportedException("MySQL provider: " + e.ExpressionKind + " is not supported");
        }

        private string Binary(DbExpression e, string op)
        {
            var b = (DbBinaryExpression)e;
            return "(" + Scalar(b.Left) + op + Scalar(b.Right) + ")";
        }

        private string Arith(DbExpression e, string op)
        {
            return "(" + string.Join(op, ((DbArithmeticExpression)e).Arguments.Select(Scalar)) + ")";
        }

        private static bool IsInteger(TypeUsage t)
        {
            var p = t.EdmType as PrimitiveType;
            if (p == null) return false;
            switch (p.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16:
                case PrimitiveTypeKind.Int32:
                case PrimitiveTypeKind.Int64: return true;
            }
            return false;
        }

        private static string Cast(string sql, TypeUsage t)
        {
            var p = t.EdmType as PrimitiveType;
            if (p == null) return sql;
            switch (p.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16:
                case PrimitiveTypeKind.Int32:
                case PrimitiveTypeKind.Int64: return "CAST(" + sql + " AS SIGNED)";
                case PrimitiveTypeKind.Decimal: return "CAST(" + sql + " AS DECIMAL(65,10))";
                case PrimitiveTypeKind.Double:
                case PrimitiveTypeKind.Single: return "CAST(" + sql + " AS DOUBLE)";
                case PrimitiveTypeKind.String: return "CAST(" + sql + " AS CHAR)";
                case PrimitiveTypeKind.DateTime: return "CAST(" + sql + " AS DATETIME)";
                case PrimitiveTypeKind.Time: return "CAST(" + sql + " AS TIME)";
            }
            return sql;
        }

        private string Function(DbFunctionExpression f)
        {
            var a = f.Arguments.Select(Scalar).ToList();
            var name = f.Function.Name;
            if (f.Function.NamespaceName != "Edm")
            {
                return name + "(" + string.Join(", ", a) + ")";
            }
            switch (name)
            {
                case "Contains": return "(LOCATE(" + a[1] + ", " + a[0] + ") > 0)";
                case "StartsWith": return "(LEFT(" + a[0] + ", CHAR_LENGTH(" + a[1] + ")) = " + a[1] + ")";
                case "EndsWith": return "(RIGHT(" + a[0] + ", CHAR_LENGTH(" + a[1] + ")) = " + a[1] + ")";
                case "IndexOf": return "LOCATE(" + a[0] + ", " + a[1] + ")";
                case "Length": return "CHAR_LENGTH(" + a[0] + ")";
                case "ToLower": return "LOWER(" + a[0] + ")";
                case "ToUpper": return "UPPER(" + a[0] + ")";
                case "Trim": return "TRIM(" + a[0] + ")";
                case "LTrim": return "LTRIM(" + a[0] + ")";
                case "RTrim": return "RTRIM(" + a[0] + ")";
                case "Substring": return "SUBSTRING(" + string.Join(", ", a) + ")";
                case "Concat": return "CONCAT(" + string.Join(", ", a) + ")";
                case "Replace": return "REPLACE(" + string.Join(", ", a) + ")";
                case "Left": return "LEFT(" + a[0] + ", " + a[1] + ")";
                case "Right": return "RIGHT(" + a[0] + ", " + a[1] + ")";
                case "Reverse": return "REVERSE(" + a[0] + ")";
                case "Year":
                case "Month":
                case "Day":
                case "Hour":
                case "Minute":
                case "Second": return name.ToUpperInvariant() + "(" + a[0] + ")";
                case "DayOfYear": return "DAYOFYEAR(" + a[0] + ")";
                case "Millisecond": return "(MICROSECOND(" + a[0] + ") DIV 1000)";
                case "CurrentDateTime": return "NOW()";
                case "CurrentUtcDateTime": return "UTC_TIMESTAMP()";
                case "TruncateTime": return "CAST(DATE(" + a[0] + ") AS DATETIME)";
                case "AddYears": return "DATE_ADD(" + a[0] + ", INTERVAL " + a[1] + " YEAR)";
                case "AddMonths": return "DATE_ADD(" + a[0] + ", INTERVAL " + a[1] + " MONTH)";
                case "AddDays": return "DATE_ADD(" + a[0] + ", INTERVAL " + a[1] + " DAY)";
                case "AddHours": return "DATE_ADD(" + a[0] + ", INTERVAL " + a[1] + " HOUR)";
                case "AddMinutes": return "DATE_ADD(" + a[0] + ", INTERVAL " + a[1] + " MINUTE)";
                case "AddSeconds": return "DATE_ADD(" + a[0] + ", INTERVAL " + a[1] + " SECOND)";
                case "DiffYears": return "TIMESTAMPDIFF(YEAR, " + a[0] + ", " + a[1] + ")";
                case "DiffMonths": return "TIMESTAMPDIFF(MONTH, " + a[0] + ", " + a[1] + ")";
                case "DiffDays": return "DATEDIFF(" + a[1] + ", " + a[0] + ")";
                case "DiffHours": return "TIMESTAMPDIFF(HOUR, " + a[0] + ", " + a[1] + ")";
                case "DiffMinutes": return "TIMESTAMPDIFF(MINUTE, " + a[0] + ", " + a[1] + ")";
                case "DiffSeconds": return "TIMESTAMPDIFF(SECOND, " + a[0] + ", " + a[1] + ")";
                case "Abs": return "ABS(" + a[0] + ")";
                case "Ceiling": return "CEILING(" + a[0] + ")";
                case "Floor": return "FLOOR(" + a[0] + ")";
                case "Round": return "ROUND(" + string.Join(", ", a) + ")";
                case "Truncate": return "TRUNCATE(" + a[0] + ", " + a[1] + ")";
                case "Power": return "POWER(" + a[0] + ", " + a[1] + ")";
                case "NewGuid": return "UUID()";
                case "BitwiseAnd": return "(" + a[0] + " & " + a[1] + ")";
                case "BitwiseOr": return "(" + a[0] + " | " + a[1] + ")";
                case "BitwiseXor": return "(" + a[0] + " ^ " + a[1] + ")";
                case "BitwiseNot": return "(~" + a[0] + ")";
            }
            throw new NotSupportedException("MySQL provider: function " + name);
        }

        private string Constant(object value, TypeUsage type)
        {
            if (_constantsAsParameters)
            {
                var p = new MySqlParameter { ParameterName = "p" + Parameters.Count, DbType = GetDbType(type), Value = value ?? DBNull.Value };
                Parameters.Add(p);
                return "@" + p.ParameterName;
            }
            return Literal(value);
        }

        public static string Literal(object value)
        {
            if (value == null || value is DBNull) return "NULL";
            if (value is bool) return (bool)value ? "1" : "0";
            if (value is string) return "'" + ((string)value).Replace("\\", "\\\\").Replace("'", "''") + "'";
            if (value is DateTime) return "'" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture) + "'";
            if (value is DateTimeOffset) return "'" + ((DateTimeOffset)value).UtcDateTime.ToString("yyyy-MM-dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture) + "'";
            if (value is TimeSpan) return "'" + ((TimeSpan)value).ToString("c", CultureInfo.InvariantCulture) + "'";
            if (value is Guid) return "'" + value + "'";
            if (value is byte[]) return "0x" + (((byte[])value).Length == 0 ? "00" : BitConverter.ToString((byte[])value).Replace("-", ""));
            if (value is double) return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            if (value is float) return ((float)value).ToString("R", CultureInfo.InvariantCulture);
            if (value is System.Enum) value = Convert.ChangeType(value, System.Enum.GetUnderlyingType(value.GetType()));
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public static DbType GetDbType(TypeUsage type)
        {
            var p = type.EdmType as PrimitiveType;
            if (p == null) return DbType.Object;
            switch (p.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Binary: return DbType.Binary;
                case PrimitiveTypeKind.Boolean: return DbType.Boolean;
                case PrimitiveTypeKind.Byte: return DbType.Byte;
                case PrimitiveTypeKind.SByte: return DbType.SByte;
                case PrimitiveTypeKind.Int16: return DbType.Int16;
                case PrimitiveTypeKind.Int32: return DbType.Int32;
                case PrimitiveTypeKind.Int64: return DbType.Int64;
                case PrimitiveTypeKind.Decimal: return DbType.Decimal;
                case PrimitiveTypeKind.Double: return DbType.Double;
                case PrimitiveTypeKind.Single: return DbType.Single;
                case PrimitiveTypeKind.DateTime: return DbType.DateTime;
                case PrimitiveTypeKind.DateTimeOffset: return DbType.DateTimeOffset;
                case PrimitiveTypeKind.Time: return DbType.Time;
                case PrimitiveTypeKind.Guid: return DbType.Guid;
                case PrimitiveTypeKind.String: return DbType.String;
            }
            return DbType.Object;
        }
        #endregion
    }
}
