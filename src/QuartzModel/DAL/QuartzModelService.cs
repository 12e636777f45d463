using Lanravia.MySystemData;
using Lanravia.QuartzModel.Models;
using QuartzNet.Entity;
using System.Data.Entity;
using System.Linq.Expressions;

namespace Lanravia.QuartzModel.DAL
{
    /// <summary>
    /// 模型数据服务帮助
    /// </summary>
    public class LOCKSServices : MySystemDataServiceBase<LOCKS>
    {
        /// <summary>
        /// 获取表名
        /// </summary>
        public static string TableName()
        {
            // The lookup key is the entity's type name (here "LOCKS"), so renaming the entity
            // class changes which table name ScheduleEFTable returns.
            return ScheduleEFTable.GetTableName(typeof(LOCKS).Name);
        }
        /// <summary>
        /// ModelCreating
        /// 该函数 可在分库分表中用到，根据部分参数 来确定表名
        /// </summary>
        /// <param name="builder">modelBuilder</param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            // Maps the entity to the name from ScheduleEFTable rather than EF's default table
            // naming, so model building and TableName() always agree.
            builder.Entity<LOCKS>().ToTable(TableName());
        }
    }
    /// <summary>
    /// 模型数据服务帮助
    /// </summary>
    public class PAUSED_TRIGGER_GRPSServices : MySystemDataServiceBase<PAUSED_TRIGGER_GRPS>
    {
        /// <summary>
        /// 获取表名
        /// </summary>
        public static string TableName()
        {
            // As with LOCKS, the key is the class name "PAUSED_TRIGGER_GRPS". The class name must
            // stay in step with ScheduleEFTable's keys.
            return ScheduleEFTable.GetTableName(typeof(PAUSED_TRIGGER_GRPS).Name);
        }
        /// <summary>
        /// ModelCreating
        /// 该函数 可在分库分表中用到，根据部分参数 来确定表名
        /// </summary>
        /// <param name="builder">modelBuilder</param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            // Overrides the default EF table name with the configured one.
            builder.Entity<PAUSED_TRIGGER_GRPS>().ToTable(TableName());
        }
    }
    /// <summary>
    /// 模型数据服务帮助
    /// </summary>
    public class SCHEDULER_STATEServices : MySystemDataServiceBase<SCHEDULER_STATE>
    {
        /// <summary>
        /// 获取表名
        /// </summary>
        public static string TableName()
        {
            // The key is the class name "SCHEDULER_STATE".
            return ScheduleEFTable.GetTableName(typeof(SCHEDULER_STATE).Name);
        }
        /// <summary>
        /// ModelCreating
        /// 该函数 可在分库分表中用到，根据部分参数 来确定表名
        /// </summary>
        /// <param name="builder">modelBuilder</param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            builder.Entity<SCHEDULER_STATE>().ToTable(TableName());
        }
    }
    /// <summary>
    /// 模型数据服务帮助
    /// </summary>
    public class SIMPLE_TRIGGERSServices : MySystemDataServiceBase<SIMPLE_TRIGGERS>
    {
        /// <summary>
        /// 获取表名
        /// </summary>
        public static string TableName()
        {
            // The key is the class name "SIMPLE_TRIGGERS".
            return ScheduleEFTable.GetTableName(typeof(SIMPLE_TRIGGERS).Name);
        }
        /// <summary>
        /// ModelCreating
        /// 该函数 可在分库分表中用到，根据部分参数 来确定表名
        /// </summary>
        /// <param name="builder">modelBuilder</param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            builder.Entity<SIMPLE_TRIGGERS>().ToTable(TableName());
        }
    }
    /// <summary>
    /// 模型数据服务帮助
    /// </summary>
    public class SIMPROP_TRIGGERSServices : MySystemDataServiceBase<SIMPROP_TRIGGERS>
    {
        /// <summary>
        /// 获取表名
        /// </summary>
        public static string TableName()
        {
            // The key is the class name "SIMPROP_TRIGGERS".
            return ScheduleEFTable.GetTableName(typeof(SIMPROP_TRIGGERS).Name);
        }
        /// <summary>
        /// ModelCreating
        /// 该函数 可在分库分表中用到，根据部分参数 来确定表名
        /// </summary>
        /// <param name="builder">modelBuilder</param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            builder.Entity<SIMPROP_TRIGGERS>().ToTable(TableName());
        }
    }
    /// <summary>
    /// 模型数据服务帮助
    /// </summary>
    public class TRIGGERSServices : MySystemDataServiceBase<TRIGGERS>
    {
        /// <summary>
        /// 获取表名
        /// </summary>
        public static string TableName()
        {
            // The key is the class name "TRIGGERS". Each service class repeats this pattern, so a
            // new scheduler entity needs its own TableName and ModelCreating pair.
            return ScheduleEFTable.GetTableName(typeof(TRIGGERS).Name);
        }
        /// <summary>
        /// ModelCreating
        /// 该函数 可在分库分表中用到，根据部分参数 来确定表名
        /// </summary>
        /// <param name="builder">modelBuilder</param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            builder.Entity<TRIGGERS>().ToTable(TableName());
        }
    }
}
