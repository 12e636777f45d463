/*
 * Maps the FontParamConfig entity to its database table and provides static insert, update, delete
 * and by-id lookup for it. ModelCreating takes the table name from TableName and sets the ID key
 * plus each column's required flag, length cap and default. GetDataColumn lists the same column
 * set, with ID as the only entry flagged true. The write methods all go through the shared
 * MySystemDataServiceBase.WriteContext, while GetModelbyId reads through the inherited GetAllList.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.Entity;
using Lanravia.MySystemData;
namespace Lanravia.DAL
{
    /// <summary>
    /// 字体配置 数据层
    /// </summary>
    public class FontParamConfigServices : MySystemDataServiceBase<FontParamConfig>
    {
        /// <summary>
        /// 获取表名
        /// </summary>
        /// <returns>返回表名</returns>
        public static string TableName() { return typeof(FontParamConfig).Name.ToLower(); }

        /// <summary>
        /// EF框架代码优先对表的配置
        /// </summary>
        /// <param name="builder">Fluent Api配置表</param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            // TableName lowercases the type name, so the table is "fontparamconfig", and renaming
            // the class also renames the table it maps to.
            builder.Entity<FontParamConfig>().ToTable(TableName());
            builder.Entity<FontParamConfig>().HasKey(m => m.ID);
            // EF6 offers IsUnicode only on string property configurations, so the key and the two
            // time columns go through the MySystemDataServiceInit wrapper instead of chaining
            // .IsUnicode as the text columns do.
            MySystemDataServiceInit.IsUnicode(builder.Entity<FontParamConfig>().Property(m => m.ID), MyDataHelperAbstract.IsUnicode).IsRequired();
            // Each text column chains unicode, required and a length cap before its default is
            // attached: 50 characters for the name and the two IP columns, 200 for each of the
            // five font file paths.
            MySystemDataServiceInit.HasDefaultValue(builder.Entity<FontParamConfig>().Property(m => m.FontName).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50), ColumnType_LimitText);
            MySystemDataServiceInit.HasDefaultValue(builder.Entity<FontParamConfig>().Property(m => m.FontEOTPath).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200), ColumnType_LimitText);
            MySystemDataServiceInit.HasDefaultValue(builder.Entity<FontParamConfig>().Property(m => m.FontTTFPath).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200), ColumnType_LimitText);
            MySystemDataServiceInit.HasDefaultValue(builder.Entity<FontParamConfig>().Property(m => m.FontWOFFPath).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200), ColumnType_LimitText);
            MySystemDataServiceInit.HasDefaultValue(builder.Entity<FontParamConfig>().Property(m => m.FontWOFF2Path).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200), ColumnType_LimitText);
            MySystemDataServiceInit.HasDefaultValue(builder.Entity<FontParamConfig>().Property(m => m.FontSVGPath).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200), ColumnType_LimitText);
            // BodyFontFamily is the only text column here with no HasMaxLength, and it takes
            // ColumnType_LongText where the others take ColumnType_LimitText.
            MySystemDataServiceInit.HasDefaultValue(builder.Entity<FontParamConfig>().Property(m => m.BodyFontFamily).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired(), ColumnType_LongText);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<FontParamConfig>().Property(m => m.AddTime), MyDataHelperAbstract.IsUnicode).IsRequired(), ColumnType_DateTime);
            MySystemDataServiceInit.HasDefaultValue(builder.Entity<FontParamConfig>().Property(m => m.AddIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50), ColumnType_LimitText);
            MySystemDataServiceInit.HasDefaultValue(MySystemDataServiceInit.IsUnicode(builder.Entity<FontParamConfig>().Property(m => m.LastTime), MyDataHelperAbstract.IsUnicode).IsRequired(), ColumnType_DateTime);
            MySystemDataServiceInit.HasDefaultValue(builder.Entity<FontParamConfig>().Property(m => m.LastIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50), ColumnType_LimitText);
        }
        #region 属性列

        /// <summary>
        /// Maps each column name to a flag that is true only for ID, the same property HasKey marks
        /// above.
        /// </summary>
        public static Dictionary<string, bool> GetDataColumn()
        {
            // Properties are picked with lambda selectors, so removing or renaming a property on
            // FontParamConfig breaks the build here rather than leaving a stale entry.
            Dictionary<string, bool> columnlist = new Dictionary<string, bool>()
            .AddProperty<FontParamConfig>(m => m.ID, true)
            .AddProperty<FontParamConfig>(m => m.FontName, false)
            .AddProperty<FontParamConfig>(m => m.FontEOTPath, false)
            .AddProperty<FontParamConfig>(m => m.FontTTFPath, false)
            .AddProperty<FontParamConfig>(m => m.FontWOFFPath, false)
            .AddProperty<FontParamConfig>(m => m.FontWOFF2Path, false)
            .AddProperty<FontParamConfig>(m => m.FontSVGPath, false)
            .AddProperty<FontParamConfig>(m => m.BodyFontFamily, false)
            .AddProperty<FontParamConfig>(m => m.AddTime, false)
            .AddProperty<FontParamConfig>(m => m.AddIp, false)
            .AddProperty<FontParamConfig>(m => m.LastTime, false)
            .AddProperty<FontParamConfig>(m => m.LastIp, false)
            ;
            return columnlist;
        }
        #endregion
        #region 增、删、改
        /// <summary>
        /// 增加一条记录
        /// </summary>
        /// <param name="model">Model</param>
        /// <returns>返回新增的Id，失败返回-1</returns>
        public static long Insert(FontParamConfig model)
        {
            // InsertEntity reports success as a bool; on true the method returns model.ID as it
            // stands after the call, so the returned id is only meaningful if the write context
            // fills it in during the insert.
            bool b = MySystemDataServiceBase.WriteContext.InsertEntity(model);
            if (b)
            { return model.ID; }
            else { return -1; }
        }
        /// <summary>
        /// 编辑记录
        /// </summary>
        /// <param name="model">Model</param>
        /// <returns>返回是否成功的操作</returns>
        public static bool Update(FontParamConfig model)
        {
            // The result is whatever UpdateEntity reports; this method adds no checks of its own
            // before handing the model over.
            return MySystemDataServiceBase.WriteContext.UpdateEntity(model);
        }
        /// <summary>
        /// 删除单条记录
        /// </summary>
        /// <param name="id">id</param>
        /// <returns>返回是否成功的操作</returns>
        public static bool DeletebyId(long id)
        {
            // Deletes by predicate rather than by a loaded entity, and passes DeleteEntity's bool
            // straight back.
            return MySystemDataServiceBase.WriteContext.DeleteEntity<FontParamConfig>(model => model.ID == id);
        }
        /// <summary>
        /// 按主键批量删除
        /// </summary>
        /// <param name="idlist">主键列表</param>
        /// <returns>返回是否成功的操作</returns>
        public static bool DeleteList(IList<long> idlist)
        {
            // The predicate captures idlist and tests each row's ID for membership, so an empty
            // list matches no row.
            return MySystemDataServiceBase.WriteContext.DeleteEntity<FontParamConfig>(model => idlist.Contains(model.ID));
        }
        #endregion
        #region 单表查询
        /// <summary>
        /// 按主键查询
        /// </summary>
        /// <param name="Id">Id</param>
        /// <returns>返回满足条件的Model</returns>
        public static FontParamConfig GetModelbyId(long Id)
        {
            // Only the first element of what GetAllList returns for the id predicate is used; any
            // further matches are ignored.
            IList<FontParamConfig> modellist = GetAllList(1, model => model.ID == Id);
            if (modellist != null && modellist.Count > 0)
            {
                return modellist[0];
            }
            else
            {
                // Null covers both no matching row and a null list from GetAllList, so callers
                // must check before use.
                return null;
            }
        }

        #endregion
    }
}
