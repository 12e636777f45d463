// Stands in for the EF6 provider of MySql.Data (package MySql.Data.EntityFramework, not served here):
// provider services, manifest, connection factory, dependency resolver and manifest token resolver,
// on top of MySql.Data's ADO.NET MySqlClientFactory. Written from the callers and EF6's public API.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.DependencyResolution;
using System.IO;
using System.Linq;
using System.Xml;
using MySql.Data.MySqlClient;

namespace MySql.Data.EntityFramework
{
    /// <summary>Invariant name under which the provider is registered.</summary>
    public static class MySqlProviderInvariantName
    {
        public const string ProviderName = "MySql.Data.MySqlClient";
    }

    /// <summary>Turns EF command trees into MySQL commands; creates and checks databases.</summary>
    public class MySqlProviderServices : DbProviderServices
    {
        public static readonly MySqlProviderServices Instance = new MySqlProviderServices();
        internal const string Token = "8.0";

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            // The token is fixed here and no connection is opened, unlike MySql.Data's provider
            // services, which open a connection to the server, read its version and return a token
            // derived from that version.
            return Token;
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            // The token is ignored and the one shared manifest is returned for any value, whereas
            // MySql.Data builds a manifest for the token it is given.
            return MySqlProviderManifest.Instance;
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var gen = new MySqlSqlGenerator(!(commandTree is DbQueryCommandTree));
            var cmd = new MySqlCommand(gen.Generate(commandTree));
            foreach (var p in commandTree.Parameters)
            {
                cmd.Parameters.Add(new MySqlParameter { ParameterName = p.Key, DbType = MySqlSqlGenerator.GetDbType(p.Value) });
            }
            foreach (var p in gen.Parameters)
            {
                cmd.Parameters.Add(p);
            }
            return CreateCommandDefinition(cmd);
        }

        /// <summary>Connection string of the server without the database.</summary>
        private static string ServerConnectionString(DbConnection connection, out string database)
        {
            var b = new MySqlConnectionStringBuilder(connection.ConnectionString);
            database = string.IsNullOrEmpty(b.Database) ? connection.Database : b.Database;
            b.Database = "";
            return b.ConnectionString;
        }

        private static object ExecuteOnServer(DbConnection connection, int? timeout, string sql, bool scalar)
        {
            string database;
            using (var conn = new MySqlConnection(ServerConnectionString(connection, out database)))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = string.Format(sql, database.Replace("`", "``"));
                    cmd.Parameters.AddWithValue("@db", database);
                    if (timeout.HasValue) cmd.CommandTimeout = timeout.Value;
                    return scalar ? cmd.ExecuteScalar() : cmd.ExecuteNonQuery();
                }
            }
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            return Convert.ToInt64(ExecuteOnServer(connection, commandTimeout, "SELECT COUNT(*) FROM information_schema.SCHEMATA WHERE SCHEMA_NAME = @db", true)) > 0;
        }

        /// <summary>Creates the empty database; the tables come from the migration generator.</summary>
        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            // The storeItemCollection argument is ignored, so only an empty schema is created;
            // MySql.Data's provider also generates and runs the script that creates the tables
            // from that collection.
            ExecuteOnServer(connection, commandTimeout, "CREATE DATABASE IF NOT EXISTS `{0}` CHARACTER SET utf8mb4", false);
        }

        protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            ExecuteOnServer(connection, commandTimeout, "DROP DATABASE IF EXISTS `{0}`", false);
        }
    }

    /// <summary>Store types of MySQL that the mappings use.</summary>
    internal sealed class MySqlProviderManifest : DbXmlEnabledProviderManifest
    {
        public static readonly MySqlProviderManifest Instance = new MySqlProviderManifest();

        private const string Xml = @"<?xml version='1.0' encoding='utf-8'?>
<ProviderManifest Namespace='MySql' xmlns='http://schemas.microsoft.com/ado/2006/04/edm/providermanifest'>
  <Types>
    <Type Name='bool' PrimitiveTypeKind='Boolean' />
    <Type Name='tinyint' PrimitiveTypeKind='Byte' />
    <Type Name='smallint' PrimitiveTypeKind='Int16' />
    <Type Name='int' PrimitiveTypeKind='Int32' />
    <Type Name='bigint' PrimitiveTypeKind='Int64' />
    <Type Name='float' PrimitiveTypeKind='Single' />
    <Type Name='double' PrimitiveTypeKind='Double' />
    <Type Name='decimal' PrimitiveTypeKind='Decimal'>
      <FacetDescriptions>
        <Precision Minimum='1' Maximum='65' DefaultValue='18' Constant='false' />
        <Scale Minimum='0' Maximum='30' DefaultValue='2' Constant='false' />
      </FacetDescriptions>
    </Type>
    <Type Name='datetime' PrimitiveTypeKind='DateTime'>
      <FacetDescriptions><Precision Minimum='0' Maximum='6' DefaultValue='0' Constant='false' /></FacetDescriptions>
    </Type>
    <Type Name='date' PrimitiveTypeKind='DateTime'>
      <FacetDescriptions><Precision Minimum='0' Maximum='0' DefaultValue='0' Constant='true' /></FacetDescriptions>
    </Type>
    <Type Name='time' PrimitiveTypeKind='Time'>
      <FacetDescriptions><Precision Minimum='0' Maximum='6' DefaultValue='0' Constant='false' /></FacetDescriptions>
    </Type>
    <Type Name='guid' PrimitiveTypeKind='Guid' />
    <Type Name='varchar' PrimitiveTypeKind='String'>
      <FacetDescriptions>
        <MaxLength Minimum='1' Maximum='65535' DefaultValue='255' Constant='false' />
        <Unicode DefaultValue='true' Constant='true' />
        <FixedLength DefaultValue='false' Constant='true' />
      </FacetDescriptions>
    </Type>
    <Type Name='char' PrimitiveTypeKind='String'>
      <FacetDescriptions>
        <MaxLength Minimum='1' Maximum='255' DefaultValue='1' Constant='false' />
        <Unicode DefaultValue='true' Constant='true' />
        <FixedLength DefaultValue='true' Constant='true' />
      </FacetDescriptions>
    </Type>
    <Type Name='longtext' PrimitiveTypeKind='String'>
      <FacetDescriptions>
        <MaxLength DefaultValue='2147483647' Constant='true' />
        <Unicode DefaultValue='true' Constant='true' />
        <FixedLength DefaultValue='false' Constant='true' />
      </FacetDescriptions>
    </Type>
    <Type Name='varbinary' PrimitiveTypeKind='Binary'>
      <FacetDescriptions>
        <MaxLength Minimum='1' Maximum='65535' DefaultValue='255' Constant='false' />
        <FixedLength DefaultValue='false' Constant='true' />
      </FacetDescriptions>
    </Type>
    <Type Name='longblob' PrimitiveTypeKind='Binary'>
      <FacetDescriptions>
        <MaxLength DefaultValue='2147483647' Constant='true' />
        <FixedLength DefaultValue='false' Constant='true' />
      </FacetDescriptions>
    </Type>
  </Types>
</ProviderManifest>";

        private MySqlProviderManifest()
            : base(XmlReader.Create(new StringReader(Xml)))
        {
        }

        private PrimitiveType Store(string name)
        {
            return StoreTypeNameToStorePrimitiveType[name];
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var name = storeType.EdmType.Name.ToLowerInvariant();
            var edm = PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind);
            Facet f;
            switch (name)
            {
                case "varchar":
                case "char":
                    {
                        int max = storeType.Facets.TryGetValue("MaxLength", false, out f) && f.Value is int ? (int)f.Value : 255;
                        return TypeUsage.CreateStringTypeUsage(edm, true, name == "char", max);
                    }
                case "longtext":
                    return TypeUsage.CreateStringTypeUsage(edm, true, false);
                case "varbinary":
                    {
                        int max = storeType.Facets.TryGetValue("MaxLength", false, out f) && f.Value is int ? (int)f.Value : 255;
                        return TypeUsage.CreateBinaryTypeUsage(edm, false, max);
                    }
                case "longblob":
                    return TypeUsage.CreateBinaryTypeUsage(edm, false);
                case "decimal":
                    {
                        byte p = storeType.Facets.TryGetValue("Precision", false, out f) && f.Value is byte ? (byte)f.Value : (byte)18;
                        byte s = storeType.Facets.TryGetValue("Scale", false, out f) && f.Value is byte ? (byte)f.Value : (byte)2;
                        return TypeUsage.CreateDecimalTypeUsage(edm, p, s);
                    }
                case "datetime":
                case "date":
                    return TypeUsage.CreateDateTimeTypeUsage(edm, null);
                case "time":
                    return TypeUsage.CreateTimeTypeUsage(edm, null);
                default:
                    return TypeUsage.CreateDefaultTypeUsage(edm);
            }
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var kind = ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind;
            Facet f;
            int? max = edmType.Facets.TryGetValue("MaxLength", false, out f) && !f.IsUnbounded && f.Value is int ? (int?)f.Value : null;
            bool fixedLen = edmType.Facets.TryGetValue("FixedLength", false, out f) && f.Value is bool && (bool)f.Value;
            switch (kind)
            {
                case PrimitiveTypeKind.Boolean: return TypeUsage.CreateDefaultTypeUsage(Store("bool"));
                case PrimitiveTypeKind.Byte: return TypeUsage.CreateDefaultTypeUsage(Store("tinyint"));
                case PrimitiveTypeKind.Int16: return TypeUsage.CreateDefaultTypeUsage(Store("smallint"));
                case PrimitiveTypeKind.Int32: return TypeUsage.CreateDefaultTypeUsage(Store("int"));
                case PrimitiveTypeKind.Int64: return TypeUsage.CreateDefaultTypeUsage(Store("bigint"));
                case PrimitiveTypeKind.Single: return TypeUsage.CreateDefaultTypeUsage(Store("float"));
                case PrimitiveTypeKind.Double: return TypeUsage.CreateDefaultTypeUsage(Store("double"));
                case PrimitiveTypeKind.Guid: return TypeUsage.CreateDefaultTypeUsage(Store("guid"));
                case PrimitiveTypeKind.Decimal:
                    {
                        byte p = edmType.Facets.TryGetValue("Precision", false, out f) && f.Value is byte ? (byte)f.Value : (byte)18;
                        byte s = edmType.Facets.TryGetValue("Scale", false, out f) && f.Value is byte ? (byte)f.Value : (byte)2;
                        return TypeUsage.CreateDecimalTypeUsage(Store("decimal"), p, s);
                    }
                case PrimitiveTypeKind.DateTime:
                case PrimitiveTypeKind.DateTimeOffset:
                    return TypeUsage.CreateDateTimeTypeUsage(Store("datetime"), null);
                case PrimitiveTypeKind.Time:
                    return TypeUsage.CreateTimeTypeUsage(Store("time"), null);
                case PrimitiveTypeKind.String:
                    if (max.HasValue && max.Value <= (fixedLen ? 255 : 65535))
                    {
                        return TypeUsage.CreateStringTypeUsage(Store(fixedLen ? "char" : "varchar"), true, fixedLen, max.Value);
                    }
                    return TypeUsage.CreateStringTypeUsage(Store("longtext"), true, false);
                case PrimitiveTypeKind.Binary:
                    if (max.HasValue && max.Value <= 65535)
                    {
                        return TypeUsage.CreateBinaryTypeUsage(Store("varbinary"), false, max.Value);
                    }
                    return TypeUsage.CreateBinaryTypeUsage(Store("longblob"), false);
            }
            throw new NotSupportedException("MySQL provider: no store type for " + kind);
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            // Every information type throws in this stub, unlike MySql.Data's manifest, which
            // returns XML readers for the store schema definition and mapping.
            throw new ProviderIncompatibleException("MySQL provider: no " + informationType);
        }

        public override bool SupportsEscapingLikeArgument(out char escapeCharacter)
        {
            escapeCharacter = '~';
            return true;
        }

        public override string EscapeLikeArgument(string argument)
        {
            return argument.Replace("~", "~~").Replace("%", "~%").Replace("_", "~_");
        }

        public override bool SupportsInExpression()
        {
            return true;
        }
    }

    /// <summary>Connections for a connection string (or a database name on localhost).</summary>
    public class MySqlConnectionFactory : IDbConnectionFactory
    {
        public DbConnection CreateConnection(string nameOrConnectionString)
        {
            if (nameOrConnectionString.IndexOf('=') < 0)
            {
                nameOrConnectionString = "Server=localhost;Database=" + nameOrConnectionString;
            }
            return new MySqlConnection(nameOrConnectionString);
        }
    }

    /// <summary>The manifest does not depend on the server version, so no connection is opened.</summary>
    public class MySqlManifestTokenResolver : IManifestTokenResolver
    {
        public string ResolveManifestToken(DbConnection connection)
        {
            return MySqlProviderServices.Token;
        }
    }

    /// <summary>Tells EF the invariant name, factory and services of MySql.Data.</summary>
    public class MySqlDependencyResolver : IDbDependencyResolver
    {
        private sealed class InvariantName : IProviderInvariantName
        {
            public string Name { get { return MySqlProviderInvariantName.ProviderName; } }
        }

        public object GetService(Type type, object key)
        {
            if (type == typeof(IProviderInvariantName) && key is MySqlClientFactory)
            {
                return new InvariantName();
            }
            if (MySqlProviderInvariantName.ProviderName.Equals(key as string))
            {
                if (type == typeof(DbProviderFactory)) return MySqlClientFactory.Instance;
                if (type == typeof(DbProviderServices)) return MySqlProviderServices.Instance;
            }
            return null;
        }

        public IEnumerable<object> GetServices(Type type, object key)
        {
            var s = GetService(type, key);
            return s == null ? Enumerable.Empty<object>() : new[] { s };
        }
    }
}
