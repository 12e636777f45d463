/*
 * Stores language pack entries (each holds a code, its default text and its translation for one
 * command and one language) and gives static helpers to insert, update, delete and read them
 * through WriteContext and the inherited GetAllList. ModelCreating maps the entity to a lowercase
 * table, sets the key, the column rules and the indexes. A unique index on LangCommandId,
 * TranslateLanguage and Code lets a code appear only once per command and language. UpdateAll
 * builds one hand-made update statement that copies a translation onto the rows that share a
 * language and a default text, then runs it through ExecuteNonQuery.
 */
using Lanravia.Data;
using Lanravia.Enum;
using Lanravia.Models;
using Lanravia.MySystemData;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Lanravia.DAL
{
    /// <summary>
    /// 语言汇总数据库操作类
    /// </summary>
    public class LangPackCollectServices : MySystemDataServiceBase<LangPackCollect>
    {
        /// <summary>
        /// 获取表名
        /// </summary>
        /// <returns></returns>
        public static String TableName()
        {
            // The table name is the entity type name in lower case, "langpackcollect", and
            // ModelCreating uses this same method, so the mapping and any caller that needs the
            // name stay in step.
            return typeof(LangPackCollect).Name.ToLower();
        }

        /// <summary>
        /// 初始化模型
        /// </summary>
        /// <param name="builder"></param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            //表名
            builder.Entity<LangPackCollect>().ToTable(TableName());

            //主键
            builder.Entity<LangPackCollect>().HasKey(m => m.ID);
            // ID is the required primary key, and the single-row delete and read helpers below
            // filter on it.
            builder.Entity<LangPackCollect>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();

            //数据列
            builder.Entity<LangPackCollect>().Property(m => m.LangCommandId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            // TranslateLanguage is a long, so its default is written as 0L to match the column
            // type; UpdateAll filters on this column with a long value.
            builder.Entity<LangPackCollect>().Property(m => m.TranslateLanguage).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0L);
            // Code is capped at 100 characters and is the last column of the unique index, so the
            // same code may repeat only under another command or language.
            builder.Entity<LangPackCollect>().Property(m => m.Code).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<LangPackCollect>().Property(m => m.DefaultValue).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<LangPackCollect>().Property(m => m.TranslateValue).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<LangPackCollect>().Property(m => m.isNeedTranslate).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);
            builder.Entity<LangPackCollect>().Property(m => m.IsHtml).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);
            builder.Entity<LangPackCollect>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<LangPackCollect>().Property(m => m.LastTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);

            //索引
            builder.Entity<LangPackCollect>().HasIndex(m => new { m.LangCommandId, m.TranslateLanguage, m.Code }).IsUnique();
            // These single-column indexes serve filters on LangCommandId, Code or LastTime alone,
            // next to the unique composite index above.
            builder.Entity<LangPackCollect>().HasIndex(m => m.LangCommandId);
            builder.Entity<LangPackCollect>().HasIndex(m => m.Code);
            builder.Entity<LangPackCollect>().HasIndex(m => m.LastTime);
        }

        /// <summary>
        /// 获取数据列
        /// </summary>
        /// <returns></returns>
        public static Dictionary<String, Boolean> GetDataColumn()
        {
            // Maps each column name to a flag; only ID is set to true, and ID is the column that
            // ModelCreating makes the key.
            Dictionary<String, Boolean> returnValue = new Dictionary<String, Boolean>();

            returnValue[nameof(LangPackCollect.ID)] = true;
            returnValue[nameof(LangPackCollect.LangCommandId)] = false;
            returnValue[nameof(LangPackCollect.TranslateLanguage)] = false;
            returnValue[nameof(LangPackCollect.Code)] = false;
            returnValue[nameof(LangPackCollect.DefaultValue)] = false;
            returnValue[nameof(LangPackCollect.TranslateValue)] = false;
            returnValue[nameof(LangPackCollect.isNeedTranslate)] = false;
            returnValue[nameof(LangPackCollect.IsHtml)] = false;
            returnValue[nameof(LangPackCollect.AddTime)] = false;
            returnValue[nameof(LangPackCollect.LastTime)] = false;

            return returnValue;
        }

        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static Int64 Insert(LangPackCollect model)
        {
            // Returns the model's ID when InsertEntity reports success and -1 when it does not, so
            // callers must test for -1.
            Boolean isInsert = WriteContext.InsertEntity<LangPackCollect>(model);
            return isInsert ? model.ID : -1;
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static Boolean Update(LangPackCollect model)
        {
            return WriteContext.UpdateEntity<LangPackCollect>(model);
        }
        /// <summary>
        /// Passes the whole list to UpdateListEntity in one call and returns only its single
        /// success flag.
        /// </summary>
        public static Boolean UpdateList(IList<LangPackCollect> list)
        {
            return WriteContext.UpdateListEntity<LangPackCollect>(list);
        }

        //这个是 协助 更新数据库的 语言包的 
        //translateLanguage ,defaultValue  都是分别是 数据库里的 LangCommand 语言  和传上来的 defaultvalue (语言包默认值)
        public static Boolean UpdateAll(Boolean isEditAll, string defaultValue, long translateLanguage, String translateValue)
        {
            // Any exception raised while the statement is built or run is caught and reported as
            // false, so a caller cannot tell a failure from a statement that did nothing.
            try
            {
                // Null arguments become empty strings, so the where clause compares against "" and
                // never against null. An empty defaultValue therefore matches rows whose
                // DefaultValue is empty.
                defaultValue = defaultValue ?? "";
                translateValue = translateValue ?? "";

                #region Sql执行
                List<DataExeHelper> dataExeHelperList = new List<DataExeHelper>();

                DataExeHelper dataExeHelperOther;
                // Both branches set TranslateValue and clear isNeedTranslate. They differ only in
                // the rows they touch. Example: language 3 has two rows with default "Save", and
                // only one of them is flagged as needing translation. With isEditAll set, both
                // rows get the new value. Without it, only the flagged row does.
                if (isEditAll)
                {
                    // Item carries the new TranslateValue and isNeedTranslate = false for the set
                    // clause. updateParam names the two columns to write, and IDColumn forms the
                    // where clause from the language and the default text.
                    dataExeHelperOther = WriteContext.GetUpdate<LangPackCollect>(
                        tableName: TableName(),
                        Item: new LangPackCollect
                        {
                            TranslateLanguage = translateLanguage,
                            DefaultValue = defaultValue,
                            TranslateValue = translateValue,
                            isNeedTranslate = false
                        },
                        updateParam: new List<DataExeUpdateParam>
                        {
                            //字段,参数形式,参数
                            new DataExeUpdateParam(nameof(LangPackCollect.TranslateValue), DataFieldParamAs.FieldPlaceholder, WriteContext.GetPlaceholder(nameof(LangPackCollect.TranslateValue))),
                            new DataExeUpdateParam(nameof(LangPackCollect.isNeedTranslate), DataFieldParamAs.FieldPlaceholder, WriteContext.GetPlaceholder(nameof(LangPackCollect.isNeedTranslate)))
                        },
                        IDColumn: new List<DataExeWhereParam>
                        {
                            //搜索条件,参数形式,参数
                            new DataExeWhereParam(nameof(LangPackCollect.TranslateLanguage), DataFieldParamAs.FieldPlaceholder, translateLanguage),
                            new DataExeWhereParam(nameof(LangPackCollect.DefaultValue), DataFieldParamAs.FieldPlaceholder, defaultValue)
                        }
                        );
                    dataExeHelperList.Add(dataExeHelperOther);
                }
                else //not isEditAll
                {
                    // The extra where term uses DataFieldParamAs.SQL with a custom placeholder
                    // instead of a field value, so its parameter is not taken from Item and has to
                    // be added by hand after GetUpdate.
                    dataExeHelperOther = WriteContext.GetUpdate<LangPackCollect>(
                        tableName: TableName(),
                        Item: new LangPackCollect
                        {
                            TranslateLanguage = translateLanguage,
                            DefaultValue = defaultValue,
                            TranslateValue = translateValue,
                            isNeedTranslate = false
                        },
                        updateParam: new List<DataExeUpdateParam>
                        {
                            //字段,参数形式,参数
                            new DataExeUpdateParam(nameof(LangPackCollect.TranslateValue), DataFieldParamAs.FieldPlaceholder, WriteContext.GetPlaceholder(nameof(LangPackCollect.TranslateValue))),
                            new DataExeUpdateParam(nameof(LangPackCollect.isNeedTranslate), DataFieldParamAs.FieldPlaceholder, WriteContext.GetPlaceholder(nameof(LangPackCollect.isNeedTranslate)))
                        },
                        IDColumn: new List<DataExeWhereParam>
                        {
                            //搜索条件,参数形式,参数
                            new DataExeWhereParam(nameof(LangPackCollect.TranslateLanguage), DataFieldParamAs.FieldPlaceholder, translateLanguage),
                            new DataExeWhereParam(nameof(LangPackCollect.isNeedTranslate), DataFieldParamAs.SQL, WriteContext.GetPlaceholder("WhereIsNeedTranslate")),
                            new DataExeWhereParam(nameof(LangPackCollect.DefaultValue), DataFieldParamAs.FieldPlaceholder, defaultValue)
                        }
                        );
                    // Binds the WhereIsNeedTranslate placeholder to true, which limits the update
                    // to rows still flagged as needing translation.
                    dataExeHelperOther.ParameterArray.Add(WriteContext.GetPlaceholder("WhereIsNeedTranslate"), true);
                    dataExeHelperList.Add(dataExeHelperOther);
                }

                // ExecuteNonQuery returns a pair, and only its Key, the success flag, is passed
                // back; the Value part is ignored.
                var back = WriteContext.ExecuteNonQuery(dataExeHelperList);
                return back.Key;
                #endregion
            }
            catch (Exception e)
            {
                return false;
            }
        }
        /// <summary>
        /// Each pair couples a Boolean with an entity, and InsertOrUpdateListEntity reads that
        /// Boolean; the whole list gets one success flag.
        /// </summary>
        public static Boolean InsertOrUpdate(IList<KeyValuePair<Boolean, LangPackCollect>> list)
        {
            return WriteContext.InsertOrUpdateListEntity<LangPackCollect>(list);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static Boolean DeletebyId(Int64 id)
        {
            return WriteContext.DeleteEntity<LangPackCollect>(model => model.ID == id);
        }
        public static Boolean DeleteList(IList<Int64> idlist)
        {
            // The predicate keeps rows whose ID is in idlist, so an empty list matches no rows.
            return WriteContext.DeleteEntity<LangPackCollect>(model => idlist.Contains(model.ID));
        }

        /// <summary>
        /// 读取
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public static LangPackCollect GetModelbyId(Int64 Id)
        {
            // Passes 1 together with a filter and an ordering on ID. Because ID is the key, at
            // most one row can match in any case.
            IList<LangPackCollect> modelList = GetAllList(1, model => model.ID == Id, model => model.ID);

            // A null or empty result gives null, so callers must check for null rather than expect
            // an exception.
            if (modelList != null && modelList.Count > 0)
            {
                return modelList[0];
            }
            else
            {
                return null;
            }
        }
    }
}
