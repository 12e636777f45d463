// Part of the stand-in for MySql.Data.EntityFramework: the Code First migration SQL generator
// (CREATE/ALTER/DROP statements and migration history rows) for MySQL, on EF6's MigrationSqlGenerator.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Linq;
using System.Text;

namespace MySql.Data.EntityFramework
{
    public class MySqlMigrationSqlGenerator : MigrationSqlGenerator
    {
        public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
        {
            var list = new List<MigrationStatement>();
            foreach (var op in migrationOperations)
            {
                if (op is CreateTableOperation) list.Add(Generate((CreateTableOperation)op));
                else if (op is AddColumnOperation) list.Add(Generate((AddColumnOperation)op));
                else if (op is AlterColumnOperation) list.Add(Generate((AlterColumnOperation)op));
                else if (op is DropColumnOperation) list.Add(Generate((DropColumnOperation)op));
                else if (op is CreateIndexOperation) list.Add(Generate((CreateIndexOperation)op));
                else if (op is DropIndexOperation) list.Add(Generate((DropIndexOperation)op));
                else if (op is AddForeignKeyOperation) list.Add(Generate((AddForeignKeyOperation)op));
                else if (op is DropForeignKeyOperation) list.Add(Generate((DropForeignKeyOperation)op));
                else if (op is AddPrimaryKeyOperation) list.Add(Generate((AddPrimaryKeyOperation)op));
                else if (op is DropPrimaryKeyOperation) list.Add(Generate((DropPrimaryKeyOperation)op));
                else if (op is DropTableOperation) list.Add(Generate((DropTableOperation)op));
                else if (op is RenameTableOperation) list.Add(Statement("RENAME TABLE " + Table(((RenameTableOperation)op).Name) + " TO " + Table(((RenameTableOperation)op).NewName)));
                else if (op is RenameColumnOperation)
                {
                    var r = (RenameColumnOperation)op;
                    list.Add(Statement("ALTER TABLE " + Table(r.Table) + " RENAME COLUMN " + Q(r.Name) + " TO " + Q(r.NewName)));
                }
                else if (op is SqlOperation) list.Add(new MigrationStatement { Sql = ((SqlOperation)op).Sql, SuppressTransaction = ((SqlOperation)op).SuppressTransaction });
                else if (op is HistoryOperation)
                {
                    foreach (var tree in ((HistoryOperation)op).CommandTrees)
                    {
                        list.Add(Statement(new MySqlSqlGenerator(false).Generate(tree)));
                    }
                }
                else if (op is MoveTableOperation || op is AlterTableOperation || op is UpdateDatabaseOperation)
                {
                    // no schemas in MySQL; annotations are not stored
                }
                else throw new NotSupportedException("MySQL migration: " + op.GetType().Name);
            }
            return list;
        }

        private static string Q(string name)
        {
            return MySqlSqlGenerator.Quote(name);
        }

        /// <summary>Table name without its schema ("dbo.area" gives `area`).</summary>
        private static string Table(string name)
        {
            var i = name.IndexOf('.');
            return Q(i >= 0 ? name.Substring(i + 1) : name);
        }

        private static string Columns(IEnumerable<string> cols)
        {
            return "(" + string.Join(", ", cols.Select(Q)) + ")";
        }

        private static MigrationStatement Statement(string sql)
        {
            return new MigrationStatement { Sql = sql };
        }

        protected virtual MigrationStatement Generate(CreateTableOperation op)
        {
            var sb = new StringBuilder("CREATE TABLE " + Table(op.Name) + " (");
            sb.Append(string.Join(", ", op.Columns.Select(Generate)));
            if (op.PrimaryKey != null && op.PrimaryKey.Columns.Count > 0)
            {
                sb.Append(", PRIMARY KEY " + Columns(op.PrimaryKey.Columns));
            }
            sb.Append(") ENGINE=InnoDB DEFAULT CHARSET=utf8mb4");
            return Statement(sb.ToString());
        }

        protected virtual MigrationStatement Generate(AddColumnOperation op)
        {
            return Statement("ALTER TABLE " + Table(op.Table) + " ADD " + Generate(op.Column));
        }

        protected virtual MigrationStatement Generate(AlterColumnOperation op)
        {
            return Statement("ALTER TABLE " + Table(op.Table) + " MODIFY " + Generate(op.Column));
        }

        protected virtual MigrationStatement Generate(DropColumnOperation op)
        {
            return Statement("ALTER TABLE " + Table(op.Table) + " DROP COLUMN " + Q(op.Name));
        }

        protected virtual MigrationStatement Generate(CreateIndexOperation op)
        {
            return Statement("CREATE " + (op.IsUnique ? "UNIQUE " : "") + "INDEX " + Q(op.Name) + " ON " + Table(op.Table) + " " + Columns(op.Columns));
        }

        protected virtual MigrationStatement Generate(DropIndexOperation op)
        {
            return Statement("DROP INDEX " + Q(op.Name) + " ON " + Table(op.Table));
        }

        protected virtual MigrationStatement Generate(AddForeignKeyOperation op)
        {
            return Statement("ALTER TABLE " + Table(op.DependentTable) + " ADD CONSTRAINT " + Q(op.Name) + " FOREIGN KEY " + Columns(op.DependentColumns)
                + " REFERENCES " + Table(op.PrincipalTable) + " " + Columns(op.PrincipalColumns) + (op.CascadeDelete ? " ON DELETE CASCADE" : ""));
        }

        protected virtual MigrationStatement Generate(DropForeignKeyOperation op)
        {
            return Statement("ALTER TABLE " + Table(op.DependentTable) + " DROP FOREIGN KEY " + Q(op.Name));
        }

        protected virtual MigrationStatement Generate(AddPrimaryKeyOperation op)
        {
            return Statement("ALTER TABLE " + Table(op.Table) + " ADD PRIMARY KEY " + Columns(op.Columns));
        }

        protected virtual MigrationStatement Generate(DropPrimaryKeyOperation op)
        {
            return Statement("ALTER TABLE " + Table(op.Table) + " DROP PRIMARY KEY");
        }

        protected virtual MigrationStatement Generate(DropTableOperation op)
        {
            return Statement("DROP TABLE " + Table(op.Name));
        }

        /// <summary>Column definition: name, store type, nullability, auto_increment, default.</summary>
        protected virtual string Generate(ColumnModel op)
        {
            var sb = new StringBuilder(Q(op.Name) + " " + ColumnType(op));
            sb.Append(op.IsNullable == false ? " NOT NULL" : " NULL");
            if (op.IsIdentity && (op.Type == PrimitiveTypeKind.Int16 || op.Type == PrimitiveTypeKind.Int32 || op.Type == PrimitiveTypeKind.Int64))
            {
                sb.Append(" AUTO_INCREMENT");
            }
            if (!string.IsNullOrWhiteSpace(op.DefaultValueSql))
            {
                sb.Append(" DEFAULT " + op.DefaultValueSql);
            }
            else if (op.DefaultValue != null)
            {
                sb.Append(" DEFAULT " + MySqlSqlGenerator.Literal(op.DefaultValue));
            }
            return sb.ToString();
        }

        private static string ColumnType(ColumnModel c)
        {
            var max = c.MaxLength;
            if (!string.IsNullOrWhiteSpace(c.StoreType))
            {
                var st = c.StoreType;
                if (st.IndexOf('(') < 0)
                {
                    var lower = st.ToLowerInvariant();
                    if ((lower == "varchar" || lower == "char" || lower == "varbinary" || lower == "nvarchar") && max.HasValue) return st + "(" + max + ")";
                    if (lower == "decimal") return st + "(" + (c.Precision ?? 18) + "," + (c.Scale ?? 2) + ")";
                    if (lower == "varchar" || lower == "nvarchar") return "longtext";
                    if (lower == "bool") return "tinyint(1)";
                    if (lower == "guid") return "char(36)";
                }
                return st;
            }
            switch (c.Type)
            {
                case PrimitiveTypeKind.Boolean: return "tinyint(1)";
                case PrimitiveTypeKind.Byte: return "tinyint unsigned";
                case PrimitiveTypeKind.SByte: return "tinyint";
                case PrimitiveTypeKind.Int16: return "smallint";
                case PrimitiveTypeKind.Int32: return "int";
                case PrimitiveTypeKind.Int64: return "bigint";
                case PrimitiveTypeKind.Single: return "float";
                case PrimitiveTypeKind.Double: return "double";
                case PrimitiveTypeKind.Decimal: return "decimal(" + (c.Precision ?? 18) + "," + (c.Scale ?? 2) + ")";
                case PrimitiveTypeKind.DateTime:
                case PrimitiveTypeKind.DateTimeOffset: return "datetime";
                case PrimitiveTypeKind.Time: return "time";
                case PrimitiveTypeKind.Guid: return "char(36)";
                case PrimitiveTypeKind.String:
                    if (max.HasValue && max.Value <= 65535 / 4) return (c.IsFixedLength == true && max.Value <= 255 ? "char(" : "varchar(") + max + ")";
                    return "longtext";
                case PrimitiveTypeKind.Binary:
                    if (max.HasValue && max.Value <= 65535) return (c.IsFixedLength == true && max.Value <= 255 ? "binary(" : "varbinary(") + max + ")";
                    return "longblob";
            }
            throw new NotSupportedException("MySQL migration: column type " + c.Type);
        }
    }
}
