/*
 * Migration settings for MySqlDataContext: schema changes are applied automatically, even when
 * they lose data, and history rows are stored under the "MySqlDataContext" key.
 */
using System.Data.Entity.Migrations;

namespace Lanravia
{
    /// <summary>
    /// MySqlDataContext  的自动迁移 迁移数据表表结构的时候 使用自动迁移
    /// 
    /// </summary>
    internal sealed class MySqlDataContextMigrationsConfiguration : DbMigrationsConfiguration<MySqlDataContext>
    {
        public MySqlDataContextMigrationsConfiguration()
        {
            AutomaticMigrationsEnabled = true;

            AutomaticMigrationDataLossAllowed = true;
            ContextKey = "MySqlDataContext";
        }
    }
}
