/*
 * Maps the CRON_TRIGGERS entity to a table whose name ScheduleEFTable.GetTableName derives from
 * the entity's class name.
 */
using Lanravia.MySystemData;
using System.Data.Entity;
using System.Linq.Expressions;
using QuartzNet.Entity;

namespace Lanravia.QuartzModel.DAL
{
    public class CRON_TRIGGERSServices : MySystemDataServiceBase<Models.CRON_TRIGGERS>
    {
        public static string TableName()
        {
            return ScheduleEFTable.GetTableName(typeof(Models.CRON_TRIGGERS).Name);
        }

        public override void ModelCreating(DbModelBuilder builder)
        {
            // Uses the same TableName() result, so changing the lookup changes both together.
            builder.Entity<Models.CRON_TRIGGERS>().ToTable(TableName());
        }
    }
}
