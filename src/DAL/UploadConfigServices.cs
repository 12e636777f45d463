/*
 * Maps the UploadConfig entity onto its database table and provides static helpers to read,
 * insert, update and delete its rows. ModelCreating names the table through TableName, sets ID as
 * the key and marks every column required, giving text columns a maximum length and each non-key
 * column a default. GetModelbyId reads through the inherited GetAllList. Insert, Update,
 * DeletebyId and DeleteList all write through the base class's shared WriteContext. GetDataColumn
 * separately lists the column names, flagging only ID.
 */
namespace Lanravia.DAL
{
    using Lanravia.MySystemData;
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq.Expressions;

    /// <summary>
    /// Works only on UploadConfig: the generic base is closed over that entity, and the override
    /// below supplies its table mapping.
    /// </summary>
    public class UploadConfigServices : MySystemDataServiceBase<UploadConfig>
    {
        /// <summary>
        /// Builds a fresh dictionary on every call, keyed by column name, with true only for ID,
        /// the same column ModelCreating sets as the key. Keys use the default case-sensitive
        /// comparer, so a lookup must match these spellings exactly, including the lower-case first
        /// letters of the last four entries.
        /// </summary>
        public static Dictionary<string, bool> GetDataColumn()
        {
            // A collection initializer calls Add for each pair, so a repeated name here would
            // throw ArgumentException at run time. A new column needs a distinct key here as well
            // as its own line in ModelCreating.
            return new Dictionary<string, bool> { 
                { 
                    "ID",
                    true
                },
                { 
                    "UploadMode",
                    false
                },
                { 
                    "StaticUploadMode",
                    false
                },
                { 
                    "IsUseServerUpload",
                    false
                },
                { 
                    "StartLimitDownSize",
                    false
                },
                { 
                    "DownLoadLimitSize",
                    false
                },
                { 
                    "SqlSize",
                    false
                },
                { 
                    "ImgSize",
                    false
                },
                { 
                    "IconSize",
                    false
                },
                { 
                    "RarSize",
                    false
                },
                { 
                    "FlashSize",
                    false
                },
                { 
                    "MediaSize",
                    false
                },
                { 
                    "FileSize",
                    false
                },
                { 
                    "FontFileSize",
                    false
                },
                { 
                    "ApkSize",
                    false
                },
                { 
                    "JarSize",
                    false
                },
                { 
                    "OtherSize",
                    false
                },
                { 
                    "ExcelSize",
                    false
                },
                { 
                    "WordSize",
                    false
                },
                { 
                    "UserPhotoSize",
                    false
                },
                { 
                    "UserPhotoMonthLimit",
                    false
                },
                { 
                    "UserFileSize",
                    false
                },
                { 
                    "UserFileMonthLimit",
                    false
                },
                { 
                    "UserFileDayLimit",
                    false
                },
                { 
                    "UserEvaluateImageMonthLimit",
                    false
                },
                { 
                    "UserEvaluateImageDayLimit",
                    false
                },
                { 
                    "UserWorkorderImageMonthLimit",
                    false
                },
                { 
                    "UserWorkorderImageDayLimit",
                    false
                },
                { 
                    "UserWorkorderVideoMonthLimit",
                    false
                },
                { 
                    "UserWorkorderVideoDayLimit",
                    false
                },
                { 
                    "UserImageSizeLimit",
                    false
                },
                { 
                    "UserVideoSizeLimit",
                    false
                },
                { 
                    "addTime",
                    false
                },
                { 
                    "addIp",
                    false
                },
                { 
                    "lastTime",
                    false
                },
                { 
                    "lastIp",
                    false
                }
            };
        }

        /// <summary>
        /// Returns the first row whose ID equals Id, or null when nothing matches. For example,
        /// asking for Id 7 when no row has ID 7 yields null rather than an exception, so callers
        /// must null-check the result.
        /// </summary>
        public static UploadConfig GetModelbyId(long Id)
        {
            // Built as an expression tree rather than a compiled delegate, so GetAllList receives
            // a predicate it can inspect. Id is captured from the enclosing method.
            Expression<Func<UploadConfig, bool>> predicate = model => model.ID == Id;
            // A typed null variable is passed instead of a bare null literal, so the argument's
            // type stays fixed as an ordering selector over UploadConfig.
            Expression<Func<UploadConfig, object>> keyOrders = null;
            IList<UploadConfig> allList = MySystemDataServiceBase<UploadConfig>.GetAllList(1, predicate, keyOrders, false);
            // Both checks are needed: the list may be null or empty, and indexing an empty list
            // would throw ArgumentOutOfRangeException.
            if ((allList != null) && (allList.Count > 0))
            {
                return allList[0];
            }
            return null;
        }

        /// <summary>
        /// Configures how UploadConfig maps to its table when the Entity Framework model is built,
        /// one property per statement. Every column is required. Text columns get a maximum length,
        /// and each non-key column gets a default passed to
        /// MySystemDataServiceInit.HasDefaultValue. IsUnicode belongs to Entity Framework's string
        /// property configuration, so text columns call it directly, while numeric, boolean and
        /// date columns go through the MySystemDataServiceInit.IsUnicode helper before being
        /// chained on.
        /// </summary>
        public override void ModelCreating(DbModelBuilder builder)
        {
            // Uses TableName so the mapped table name and any other use of TableName stay
            // identical.
            builder.Entity<UploadConfig>().ToTable(TableName());
            // ID is the key that GetModelbyId, DeletebyId and DeleteList filter on.
            builder.Entity<UploadConfig>().HasKey(m => m.ID);
            // The key column is marked required but, unlike every other column, gets no default
            // value.
            MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.ID), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired();
            // UploadMode holds at most 100 characters. Its default is ColumnType_LimitText, the
            // same value used for the other length-limited text columns.
            MySystemDataServiceInit.HasDefaultValue(builder.Entity<UploadConfig>().Property(m => m.UploadMode).IsUnicode(new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired().HasMaxLength(100), ColumnType_LimitText);
            MySystemDataServiceInit.HasDefaultValue(builder.Entity<UploadConfig>().Property(m => m.StaticUploadMode).IsUnicode(new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired().HasMaxLength(100), ColumnType_LimitText);
            // The boolean switch defaults to false.
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.IsUseServerUpload), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), false);
            // From here through UserVideoSizeLimit each numeric size or limit column repeats one
            // pattern: required, default 0. Adding a similar column means one more line in this
            // style plus its name in GetDataColumn.
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.StartLimitDownSize), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), 0);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.DownLoadLimitSize), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), 0);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.SqlSize), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), 0);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.ImgSize), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), 0);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.IconSize), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), 0);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.RarSize), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), 0);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.FlashSize), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), 0);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.MediaSize), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), 0);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.FileSize), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), 0);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.FontFileSize), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), 0);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.ApkSize), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), 0);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.JarSize), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), 0);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.OtherSize), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), 0);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.ExcelSize), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), 0);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.WordSize), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), 0);
            // The per-user photo, file, evaluation-image and workorder image and video columns
            // below follow the same required, default-0 pattern as the size columns above.
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.UserPhotoSize), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), 0);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.UserPhotoMonthLimit), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), 0);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.UserFileSize), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), 0);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.UserFileMonthLimit), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), 0);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.UserFileDayLimit), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), 0);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.UserEvaluateImageMonthLimit), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), 0);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.UserEvaluateImageDayLimit), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), 0);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.UserWorkorderImageMonthLimit), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), 0);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.UserWorkorderImageDayLimit), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), 0);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.UserWorkorderVideoMonthLimit), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), 0);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.UserWorkorderVideoDayLimit), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), 0);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.UserImageSizeLimit), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), 0);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.UserVideoSizeLimit), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), 0);
            // Both timestamp columns take ColumnType_DateTime as their default rather than a
            // literal value.
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.AddTime), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), ColumnType_DateTime);
            // Both IP address columns are limited to 50 characters and default to
            // ColumnType_LimitText, like the mode columns.
            MySystemDataServiceInit.HasDefaultValue(builder.Entity<UploadConfig>().Property(m => m.AddIp).IsUnicode(new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired().HasMaxLength(50), ColumnType_LimitText);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<UploadConfig>().Property(m => m.LastTime), new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired(), ColumnType_DateTime);
            MySystemDataServiceInit.HasDefaultValue(builder.Entity<UploadConfig>().Property(m => m.LastIp).IsUnicode(new bool?(MyDataHelperAbstract.IsUnicode)).IsRequired().HasMaxLength(50), ColumnType_LimitText);
        }

        /// <summary>
        /// Returns model.ID as it stands after InsertEntity reports success, and -1 when
        /// InsertEntity returns false. Callers can therefore treat -1 as the failure result,
        /// distinct from any stored ID.
        /// </summary>
        public static long Insert(UploadConfig model)
        {
            return (MySystemDataServiceBase.WriteContext.InsertEntity(model) ? model.ID : -1L);
        }

        /// <summary>
        /// Lower-cases the entity type's name, giving "uploadconfig". ModelCreating uses this as
        /// the table name, so renaming the class would also rename the table it maps to.
        /// </summary>
        public static string TableName()
        {
            return typeof(UploadConfig).Name.ToLower();
        }

        /// <summary>
        /// Passes WriteContext's boolean result straight through, so false is the only failure
        /// signal the caller gets.
        /// </summary>
        public static bool Update(UploadConfig model)
        {
            return MySystemDataServiceBase.WriteContext.UpdateEntity(model);
        }

        /// <summary>
        /// Deletes every row matching the predicate. Because ID is the mapped key, that is at most
        /// one row.
        /// </summary>
        public static bool DeletebyId(long id)
        {
            return MySystemDataServiceBase.WriteContext.DeleteEntity<UploadConfig>(model => (model.ID == id));
        }

        public static bool DeleteList(IList<long> idlist)
        {
            // Removes each row whose ID appears in idlist, so an empty list matches no row.
            // Repeated IDs in the list still match each row only once.
            return MySystemDataServiceBase.WriteContext.DeleteEntity<UploadConfig>(model => idlist.Contains(model.ID));
        }
    }
}
