/*
 * Maps the JOB_DETAILS entity to a table named by ScheduleEFTable.GetTableName from the entity's
 * class name.
 */
using Lanravia.MySystemData;
using System.Data.Entity;
using System.Linq.Expressions;
using QuartzNet.Entity;

namespace Lanravia.QuartzModel.DAL
{
    public class JOB_DETAILSServices : MySystemDataServiceBase<Models.JOB_DETAILS>
    {
        public static string TableName()
        {
            return ScheduleEFTable.GetTableName(typeof(Models.JOB_DETAILS).Name);
        }

        public override void ModelCreating(DbModelBuilder builder)
        {
            // Relies on TableName() rather than a literal, so both stay the same name.
            builder.Entity<Models.JOB_DETAILS>().ToTable(TableName());
        }
    }
}
