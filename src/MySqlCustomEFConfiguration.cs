/*
 * Sets Entity Framework 6 up to run on MySQL and changes the migration SQL it emits. The
 * DbConfiguration registers the MySQL provider parts, the custom SQL generator and the custom
 * history context under the MySQL provider name. During a migration, EF passes each operation to
 * the generator. Index, primary-key and foreign-key operations are written by hand, with schema
 * prefixes trimmed and names over 32 characters hashed. Column operations get their store types
 * and defaults changed before the base class writes them, and "dbo." is then removed from each
 * statement. The history context maps the migration history table with MySQL-sized columns.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure.DependencyResolution;
using System.Data.Entity.Migrations.History;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Linq;
using Lanravia.MySystemData;
using MySql.Data.EntityFramework;
using MySql.Data.MySqlClient;

namespace Lanravia
{

    /// <summary>
    /// mysql  dbcontext的配置
    /// </summary>
    internal sealed class MySqlCustomEFConfiguration : DbConfiguration
    {
        /// <summary>
        /// Every registration is keyed to MySqlProviderInvariantName.ProviderName, so it only
        /// applies to connections using that provider.
        /// </summary>
        public MySqlCustomEFConfiguration()
        {
            AddDependencyResolver(new MySqlDependencyResolver());
            SetProviderFactory(MySqlProviderInvariantName.ProviderName, new MySqlClientFactory());
            SetProviderServices(MySqlProviderInvariantName.ProviderName, new MySqlProviderServices());
            SetDefaultConnectionFactory(new MySqlConnectionFactory());
            // A factory is registered, so each migration run gets a new generator instance.
            SetMigrationSqlGenerator(MySqlProviderInvariantName.ProviderName, () => new MySqlCustomMigrationSQLGenerator());
            //如果有外键 则先要添加 HistoryConext的设置才能 生成数据表
            SetManifestTokenResolver(new MySqlManifestTokenResolver());
            SetHistoryContext(MySqlProviderInvariantName.ProviderName,
                (existingConnection, defaultSchema) => new MySqlCustomHistoryContext(existingConnection, defaultSchema));
           
        }
    }
    /// <summary>
    /// mysql Migrat sql生成器 去除架构生成
    /// </summary>
    internal sealed class MySqlCustomMigrationSQLGenerator : MySqlMigrationSqlGenerator
    {
        /// <summary>
        /// Lets the base class and the overrides below build all statements, then removes every
        /// "dbo." from each statement's SQL text.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<MigrationStatement> Generate(System.Collections.Generic.IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
        {

            var res = base.Generate(migrationOperations, providerManifestToken);
            foreach (var m in res)
            {
                m.Sql = m.Sql.Replace("dbo.", "");
            }
            return res;
        }

        /// <summary>
        /// Keeps only the table or object name for use inside backticks. For example, "dbo.Users"
        /// and "app.Users" both become "Users", and "Users" is returned unchanged.
        /// </summary>
        private string TrimSchemaPrefix(string table)
        {
            if (table.StartsWith("dbo."))
            {
                return table.Replace("dbo.", "");
            }
            else if (table.IndexOf(".") > -1)
            {
                return table.Substring(table.IndexOf(".") + 1);
            }
            return table;
        }
        /// <summary>
        /// Builds "CREATE [UNIQUE] index `name` on `table` (`c1`,`c2`)" by hand. The base output is
        /// not used.
        /// </summary>
        protected override MigrationStatement Generate(CreateIndexOperation op)
        {
            var stri = new System.Text.StringBuilder();
            stri = stri.Append("CREATE ");
            if (op.IsUnique)
            {
                stri.Append("UNIQUE ");
            }

            // mysql name 长度限制
            if (op.Name.Length > 32)
            {
                // Writes the hashed name back onto the operation, so later uses of op.Name see the
                // shortened value.
                op.Name = EncodingHelper.GetMd5(op.Name);
            }
            stri.AppendFormat("index  `{0}` on `{1}` (", op.Name, TrimSchemaPrefix(op.Table));

            stri.Append(string.Join(",", op.Columns.Select(c => "`" + c + "`")) + ") ");

            return new MigrationStatement()
            {
                Sql = stri.ToString()
            };
        }
        /// <summary>
        /// Emits "alter table `T` add primary key `name` (cols)". When the operation has no
        /// columns, the column list is left out.
        /// </summary>
        protected override MigrationStatement Generate(AddPrimaryKeyOperation op)
        {
            var stri = new System.Text.StringBuilder();
            stri.Append("alter table `" + TrimSchemaPrefix(op.Table) + "` add primary key ");
            // mysql name 长度限制
            if (op.Name.Length > 32)
            {
                op.Name = EncodingHelper.GetMd5(op.Name);
            }
            stri.Append(" `" + op.Name + "` ");
            if (op.Columns.Count > 0)
            {
                stri.Append("( " + string.Join(",", op.Columns.Select(c => "`" + c + "`")) + ") ");


            }
            return new MigrationStatement()
            {
                Sql = stri.ToString()
            };
        }
        /// <summary>
        /// The hashing rule here must match the one in the add-foreign-key override, so that a long
        /// constraint name is dropped under the same name it was created with.
        /// </summary>
        protected override MigrationStatement Generate(DropForeignKeyOperation op)
        {
            var stri = new System.Text.StringBuilder();
            // mysql name 长度限制
            if (op.Name.Length > 32)
            {
                op.Name = EncodingHelper.GetMd5(op.Name);
            }
            stri = stri.AppendFormat("alter table `{0}` drop foreign key `{1}`", TrimSchemaPrefix(op.DependentTable), TrimSchemaPrefix(op.Name));
            return new MigrationStatement()
            {
                Sql = stri.ToString()
            };
        }

        protected override MigrationStatement Generate(DropIndexOperation op)
        {
            var stri = new System.Text.StringBuilder();
            // mysql name 长度限制
            if (op.Name.Length > 32)
            {
                op.Name = EncodingHelper.GetMd5(op.Name);
            }
            stri = stri.AppendFormat("alter table `{0}` drop index `{1}`", TrimSchemaPrefix(op.Table), op.Name);
            return new MigrationStatement()
            {
                Sql = stri.ToString()
            };
        }
        /// <summary>
        /// Builds the foreign-key constraint by hand from the dependent and principal tables and
        /// columns, with all names backtick-quoted.
        /// </summary>
        protected override MigrationStatement Generate(AddForeignKeyOperation op)
        {
            var stri = new System.Text.StringBuilder();



            // mysql name 长度限制
            if (op.Name.Length > 32)
            {
                op.Name = EncodingHelper.GetMd5(op.Name);
            }

            stri.Append("alter table `" + TrimSchemaPrefix(op.DependentTable) + "` add constraint `" + TrimSchemaPrefix(op.Name) + "`  foreign key ");
            stri.Append("(" + string.Join(",", op.DependentColumns.Select(c => "`" + c + "`")) + ") ");

            stri.Append("references `" + TrimSchemaPrefix(op.PrincipalTable) + "` ( " + string.Join(",", op.PrincipalColumns.Select(c => "`" + c + "`")) + ") ");

            // Cascade delete also turns on cascade update. Without it, no referential action
            // clause is written.
            if (op.CascadeDelete)
            {
                stri.Append(" on update cascade on delete cascade ");
            }
            return new MigrationStatement()
            {
                Sql = stri.ToString()
            };
        }

        /// <summary>
        /// Adjusts the column models in place before the base generator renders the table, so the
        /// changed store types and defaults appear in the CREATE TABLE.
        /// </summary>
        protected override MigrationStatement Generate(CreateTableOperation op)
        {

            if (op.Columns != null)
            {
                for (int i = 0; i < op.Columns.Count; i++)
                {
                    SetColumnGenerate(op.Columns[i]);
                }
            }
            return base.Generate(op);
        }
        protected override MigrationStatement Generate(AddColumnOperation op)
        {
            SetColumnGenerate(op.Column);

            return base.Generate(op);
        }
        protected override MigrationStatement Generate(AlterColumnOperation op)
        {
            SetColumnGenerate(op.Column);
            return base.Generate(op);
        }
        /// <summary>
        /// Applies the per-column rules to each column in a sequence. A null sequence does nothing.
        /// </summary>
        private static void SetColumnGenerate(IEnumerable<ColumnModel> columns)
        {
            if (columns != null)
            {
                foreach (var it in columns)
                {
                    SetColumnGenerate(it);
                }
            }
        }
        /// <summary>
        /// Changes a column model in place: every column is marked Unicode, and the store type or
        /// default SQL is set by primitive type. Types not listed keep what EF gave them.
        /// </summary>
        private static void SetColumnGenerate(ColumnModel column)
        {
            //unicode

            column.IsUnicode = true;


            //varchar

            if (column.Type == PrimitiveTypeKind.String)
            {
                // A positive MaxLength gives a sized column, for example MaxLength 50 becomes
                // NVARCHAR(50) with default ''. A null or zero length becomes LONGTEXT with no
                // default.
                if ((column.MaxLength is int) && (column.MaxLength > 0))
                {
                    column.StoreType = "NVARCHAR(" + column.MaxLength + ")";
                    column.DefaultValueSql = "''";
                }
                else
                {
                    //longtext
                    column.StoreType = "LONGTEXT";
                }
            }
            else if (column.Type == PrimitiveTypeKind.Int16 || column.Type == PrimitiveTypeKind.Int32 || column.Type == PrimitiveTypeKind.Int64)
            {
                // Identity columns get no default value.
                if (!(column.IsIdentity))
                {
                    column.DefaultValueSql = "0";
                }
            }
            else if (column.Type == PrimitiveTypeKind.Double || column.Type == PrimitiveTypeKind.Single || column.Type == PrimitiveTypeKind.Decimal)
            {
                column.DefaultValueSql = "0";
            }
            else if (column.Type == PrimitiveTypeKind.Time)
            {
                column.DefaultValueSql = "'00:00:00'";
            }
            else if (column.Type == PrimitiveTypeKind.DateTime || column.Type == PrimitiveTypeKind.DateTimeOffset)
            {
                column.DefaultValueSql = "now()";
            }
            else if (column.Type == PrimitiveTypeKind.Boolean)
            {
                // Booleans are stored as TINYINT(1) with default '0'.
                column.StoreType = "TINYINT(1)";
                column.DefaultValueSql = "'0'";
            }
        }
        protected override string Generate(ColumnModel op)
        {
            return base.Generate(op);
        }
    }
    /// <summary>
    /// mysqlhistroy 表类型 的设置
    /// </summary>
    internal sealed class MySqlCustomHistoryContext : HistoryContext
    {
        public MySqlCustomHistoryContext(DbConnection existingConnection, string defaultSchema)
            : base(existingConnection, defaultSchema)
        {
        }


        /// <summary>
        /// Sets up the history table EF reads and writes to track which migrations have been
        /// applied. It is registered in the configuration through SetHistoryContext.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);
            // HistoryRow maps to this one table; MyHistoryRow is not mapped (see below).
            modelBuilder.Entity<HistoryRow>().ToTable("__migrationhistory__");
            // MigrationId alone is the key, capped at 150 characters.
            modelBuilder.Entity<HistoryRow>()
                .HasKey(h => new { MigrationId = h.MigrationId });

            modelBuilder.Entity<HistoryRow>().Property(m => m.MigrationId)
         .HasColumnName("MigrationId").IsUnicode().IsRequired().HasMaxLength(150).HasDefaultValue("");

            modelBuilder.Entity<HistoryRow>().Property(m => m.ContextKey)
            .HasColumnName("ContextKey").IsUnicode().IsRequired().HasMaxLength(300).HasDefaultValue("");

            modelBuilder.Entity<HistoryRow>().Property(m => m.Model)
                .HasColumnName("Model").IsUnicode(true).IsRequired();

            modelBuilder.Entity<HistoryRow>().Property(m => m.ProductVersion)
           .HasColumnName("ProductVersion").IsUnicode().IsRequired().HasMaxLength(32).HasDefaultValue("");


            // MyHistoryRow 不映射：它派生自 HistoryRow，EF6 不允许派生类型在同一表上另设主键
            modelBuilder.Ignore<MyHistoryRow>();


        }

    }

    /// <summary>
    /// mysql 的migrationhistory表的主键类型特殊处理
    /// </summary>
    public class MyHistoryRow : HistoryRow
    {

        /// <summary>
        /// Not part of the history model, because the history context ignores this type.
        /// </summary>
        public long ID { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.ForeignKey("MigrationId")]
        public virtual HistoryRow HistoryRow { get; set; }

    }

}
