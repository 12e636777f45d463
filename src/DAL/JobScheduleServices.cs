/*
 * Maps the JobSchedule entity, the stored definition of a scheduled job, to its table and offers
 * static insert, update, delete and lookup-by-ID helpers over it. ModelCreating sets the table
 * name, the key, twenty column rules and indexes on JobName and JobGroup through the Entity
 * Framework model builder. Insert, Update and the two delete methods go through the shared
 * WriteContext, while GetModelbyId reads through the inherited GetAllList. GetDataColumn lists
 * exactly the twenty members that ModelCreating configures, in the same order, with only the key
 * flagged true. Any column added, renamed or removed has to be changed in both places so the two
 * stay in step.
 */
using System.Collections.Generic;
using Lanravia.Models;
using Lanravia;
using Lanravia.Enum;
using Lanravia.MySystemData;

namespace Lanravia.DAL
{
    public class JobScheduleServices : MySystemData.MySystemDataServiceBase<Models.JobSchedule>
    {
        /// <summary>
        /// Uses the lowercased class name, so "JobSchedule" becomes "jobschedule"; renaming the
        /// model class also renames the table.
        /// </summary>
        public static string TableName()
        {
            return typeof(Models.JobSchedule).Name.ToLower();
        }

        public override void ModelCreating(System.Data.Entity.DbModelBuilder builder)
        {
            builder.Entity<Models.JobSchedule>().ToTable(TableName());
            builder.Entity<Models.JobSchedule>().HasKey(m => m.ID);
            builder.Entity<Models.JobSchedule>().Property(m => m.ID).IsUnicode(IsUnicode).IsRequired();
            builder.Entity<Models.JobSchedule>().Property(m => m.JobName).IsUnicode(IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<Models.JobSchedule>().Property(m => m.JobGroup).IsUnicode(IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            // JobStatus, JobType, JobHttpType and TriggerType all go through HasEnumColumnType
            // with a default of 0, so a row saved without a value gets the enum member whose value
            // is 0.
            builder.Entity<Models.JobSchedule>().Property(m => m.JobStatus).IsUnicode(IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(0);
            builder.Entity<Models.JobSchedule>().Property(m => m.Cron).IsUnicode(IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<Models.JobSchedule>().Property(m => m.JobType).IsUnicode(IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(0);
            // ClassNameOrUrl allows 200 characters, four times the 50 allowed for JobName,
            // JobGroup and Cron, and is the longest length-limited column here.
            builder.Entity<Models.JobSchedule>().Property(m => m.ClassNameOrUrl).IsUnicode(IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<Models.JobSchedule>().Property(m => m.JobHttpType).IsUnicode(IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(0);
            // ParamData and, in the log table, Content are the only text columns given no maximum
            // length.
            builder.Entity<Models.JobSchedule>().Property(m => m.ParamData).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<Models.JobSchedule>().Property(m => m.Remark).IsUnicode(IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<Models.JobSchedule>().Property(m => m.RunTimes).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<Models.JobSchedule>().Property(m => m.BeginTime).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            // EndTime is the only column here that is not required and has a null default, so a
            // schedule may be stored with no end time.
            builder.Entity<Models.JobSchedule>().Property(m => m.EndTime).IsUnicode(IsUnicode).IsRequired(false).HasDefaultValue(null);
            builder.Entity<Models.JobSchedule>().Property(m => m.TriggerType).IsUnicode(IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(0);
            builder.Entity<Models.JobSchedule>().Property(m => m.IntervalSecond).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            // IsRecordLog defaults to true, so a schedule saved without setting it is treated as
            // one whose runs should be logged.
            builder.Entity<Models.JobSchedule>().Property(m => m.IsRecordLog).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(true);
            builder.Entity<Models.JobSchedule>().Property(m => m.addTime).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<Models.JobSchedule>().Property(m => m.addIp).IsUnicode(IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<Models.JobSchedule>().Property(m => m.lastTime).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<Models.JobSchedule>().Property(m => m.lastIp).IsUnicode(IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            // JobName and JobGroup are indexed separately rather than as one composite index, so
            // each can be used on its own in a filter.
            builder.Entity<Models.JobSchedule>().HasIndex(m => m.JobName);
            builder.Entity<Models.JobSchedule>().HasIndex(m => m.JobGroup);
        }

        /// <summary>
        /// Keys are the twenty mapped member names in ModelCreating order; ID alone is true,
        /// matching the key set by HasKey.
        /// </summary>
        public static Dictionary<string, bool> GetDataColumn()
        {
            return new Dictionary<string, bool>
            {
                { "ID",true },
                { "JobName",false },
                { "JobGroup",false },
                { "JobStatus",false },
                { "Cron",false },
                { "JobType",false },
                { "ClassNameOrUrl",false },
                { "JobHttpType",false },
                { "ParamData",false },
                { "Remark",false },
                { "RunTimes",false },
                { "BeginTime",false },
                { "EndTime",false },
                { "TriggerType",false },
                { "IntervalSecond",false },
                { "IsRecordLog",false },
                { "addTime",false },
                { "addIp",false },
                { "lastTime",false },
                { "lastIp",false }
            };
        }

        /// <summary>
        /// Gives back the ID held by the model once InsertEntity reports success, and -1 when it
        /// reports failure, so callers must test for -1 before using the result as a key.
        /// </summary>
        public static long Insert(Models.JobSchedule model)
        {
            if (WriteContext.InsertEntity(model))
            {
                return model.ID;
            }
            else
            {
                return -1;
            }
        }

        public static bool Update(Models.JobSchedule model)
        {
            return WriteContext.UpdateEntity(model);
        }

        public static bool DeletebyId(long id)
        {
            // Deletes through a predicate on the key, so an ID that matches no row leaves the
            // table unchanged.
            return WriteContext.DeleteEntity((Models.JobSchedule model) => model.ID == id);
        }

        public static bool DeleteList(IList<long> idlist)
        {
            // The predicate matches rows whose ID is in idlist, so an empty list matches no rows;
            // duplicate IDs in the list match the same row only once.
            return WriteContext.DeleteEntity((Models.JobSchedule model) => idlist.Contains(model.ID));
        }

        public static Models.JobSchedule GetModelbyId(long Id)
        {
            // Filters on the exact ID and orders by ID; because the key is unique, at most one row
            // can match, and a null or empty list from GetAllList becomes a null return.
            var LstModel = GetAllList(1, (Models.JobSchedule model) => model.ID == Id, (Models.JobSchedule model) => model.ID, false);
            if (LstModel != null && LstModel.Count > 0)
            {
                return LstModel[0];
            }
            else
            {
                return null;
            }
        }
    }
}
