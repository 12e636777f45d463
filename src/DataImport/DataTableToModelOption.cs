/*
 * Builds per-column options that turn a DataTable cell value into a model property value during an
 * import. Each Creat overload takes a different converter delegate shape and wraps it in the
 * single DataTableToModelOptionDataToValue<TValue> form (row number, column name, value, required
 * flag, ref error string) that DataTableToModelOption stores. Callers hold options as
 * DataTableToModelOptionBase<TModel>. They read DataTableColumn for the source column and
 * DataColumnName for the target property, then call GetValue. GetValue returns the converted value
 * as object and appends any message to the caller's error string.
 */
using System;
using System.Linq.Expressions;

namespace Lanravia.DataImport
{
    /// <summary>
    /// The overload used is chosen by the delegate type of dataToValue; every overload returns the
    /// same DataTableToModelOption&lt;TModel, TValue&gt; type.
    /// </summary>
    public class DataTableToModelOption
    {
        /// <summary>
        /// 创建数据转换选项
        /// </summary>
        /// <typeparam name="TModel">模型类型</typeparam>
        /// <typeparam name="TValue">返回值类型</typeparam>
        /// <param name="filedSelect">属性选择</param>
        /// <param name="dataTableColumn">数据源来自DataTable 的列名</param>
        /// <param name="isRequired">是否是必填项</param>
        /// <param name="dataToValue">数据转换为属性值的函数</param>
        /// <returns></returns>
        public static DataTableToModelOptionBase<TModel> Creat<TModel, TValue>(Expression<Func<TModel, TValue>> filedSelect, string dataTableColumn, bool isRequired, DataTableToModelOptionDataToValue<TValue> dataToValue) where TModel : class
        {
            // This delegate already has the stored shape, so it is passed through unwrapped.
            return new DataTableToModelOption<TModel, TValue>(filedSelect, dataTableColumn, isRequired, dataToValue);
        }
        /// <summary>
        /// 创建数据转换选项
        /// </summary>
        /// <typeparam name="TModel">模型类型</typeparam>
        /// <typeparam name="TValue">返回值类型</typeparam>
        /// <param name="filedSelect">属性选择</param>
        /// <param name="dataTableColumn">数据源来自DataTable 的列名</param>
        /// <param name="isRequired">是否是必填项</param>
        /// <param name="dataToValue">数据转换为属性值的函数</param>
        /// <returns></returns>
        public static DataTableToModelOptionBase<TModel> Creat<TModel, TValue>(Expression<Func<TModel, TValue>> filedSelect, string dataTableColumn, bool isRequired, DataTableToModelOptionDataToValueThree<TValue> dataToValue) where TModel : class
        {
            // Adapts a converter that returns (value, message): the required flag is forwarded,
            // and the message is appended with +=; if error starts as null, the concatenation
            // simply yields the message.
            TValue dataToValue1(int rowNumber, string columnName, object val, bool isRequried, ref string error)
            {
                var (value, tipMsg) = dataToValue(rowNumber, columnName, val, isRequried);
                error += tipMsg;
                return value;
            }
            return new DataTableToModelOption<TModel, TValue>(filedSelect, dataTableColumn, isRequired, dataToValue1);
        }
        /// <summary>
        /// 创建数据转换选项(数据类型简单类型 isRequired固定值=true  || false)
        /// </summary>
        /// <typeparam name="TModel">模型类型</typeparam>
        /// <typeparam name="TValue">返回值类型</typeparam>
        /// <param name="filedSelect">属性选择</param>
        /// <param name="dataTableColumn">数据源来自DataTable 的列名</param>
        /// <param name="isRequired">是否是必填项</param>
        /// <param name="dataToValue">数据转换为属性值的函数</param>
        /// <returns></returns>
        public static DataTableToModelOptionBase<TModel> Creat<TModel, TValue>(Expression<Func<TModel, TValue>> filedSelect, string dataTableColumn, bool isRequired, DataTableToModelOptionDataToValueSimple<TValue> dataToValue) where TModel : class
        {
            // The required check uses the factory's captured isRequired, not the isRequried
            // argument later passed to GetValue. For example, a null cell in row 3 of a required
            // column adds "3行" + column + "列数据为必填项<br>" to error and returns default(TValue)
            // without calling the converter.
            TValue dataToValue1(int rowNumber, string columnName, object val, bool isRequried, ref string error) {
                //判断是否为必填
                if (isRequired) {
                    // Only null or an empty ToString() counts as missing; a whitespace-only value
                    // passes on to the converter.
                    if (val == null || string.IsNullOrEmpty(val != null ? val.ToString() : ""))
                    {
                        error += string.Format("{0}行{1}列数据为必填项<br>", rowNumber, columnName);
                        return default(TValue);
                    }
                }
                // Non-empty values, and all values of optional columns, reach a converter that is
                // never told the required flag.
                var (value, tipMsg) = dataToValue(rowNumber, columnName, val);
                error += tipMsg;
                return value;
            };
            return new DataTableToModelOption<TModel, TValue>(filedSelect, dataTableColumn, isRequired, dataToValue1);
        }
        /// <summary>
        /// 创建数据转换选项
        /// </summary>
        /// <typeparam name="TModel">模型类型</typeparam>
        /// <typeparam name="TValue">返回值类型</typeparam>
        /// <param name="filedSelect">属性选择</param>
        /// <param name="dataTableColumn">数据源来自DataTable 的列名</param>
        /// <param name="isRequired">是否是必填项</param>
        /// <param name="dataToValue">数据转换为属性值的函数</param>
        /// <returns></returns>
        public static DataTableToModelOptionBase<TModel> Creat<TModel, TValue>(Expression<Func<TModel, TValue>> filedSelect, string dataTableColumn, bool isRequired, DataTableToModelOptionDataToRightValue<TValue> dataToValue) where TModel : class
        {
            // This converter returns only a value, so the option never adds error text and ignores
            // the required flag; isRequired is only recorded on the option.
            TValue dataToValue1(int rowNumber, string columnName, object val, bool isRequried, ref string error)
            {
                return dataToValue(rowNumber, columnName, val);
            };
            return new DataTableToModelOption<TModel, TValue>(filedSelect, dataTableColumn, isRequired, dataToValue1);
        }

    }
    /// <summary>
    /// 数据转换到模型对应属性的配置选项(基类)
    /// </summary>
    /// <typeparam name="TModel"></typeparam>
    public abstract class DataTableToModelOptionBase<TModel> where TModel : class
    {
        /// <summary>
        /// 获取返回值
        /// </summary>
        /// <param name="val"></param>
        /// <param name="error">输出错误信息</param>
        /// <returns></returns>
        public abstract object GetValue(int rowNumber,string columnName, object val,bool isRequried,ref string error);
        /// <summary>
        /// 属性名
        /// </summary>
        public virtual string DataColumnName
        {
            // The base declares no setter, so here this yields null; DataTableToModelOption
            // overrides it to read the name from the property selector.
            get;
        }
        /// <summary>
        /// 数据库对应列名
        /// </summary>
        public virtual string DataTableColumn
        {
            get;
            // Only derived classes can assign this, which DataTableToModelOption does in its
            // constructor.
            protected set;
        }
        /// <summary>
        /// 是否是必填项
        /// </summary>
        public virtual bool IsRequired
        {
            get;
            protected set;
        }
    }

    /// <summary>
    /// 数据转换到模型对应属性的配置选项
    /// </summary>
    /// <typeparam name="TModel"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    public class DataTableToModelOption<TModel, TValue> : DataTableToModelOptionBase<TModel> where TModel : class
    {
        /// <summary>
        /// 实例化一个数据转换选项
        /// </summary>
        /// <param name="filedSelect">属性选择</param>
        /// <param name="dataTableColumn">数据源来自DataTable 的列名</param>
        /// <param name="isRequired">是否是必填项</param>
        /// <param name="dataToValue">数据转换为属性值的函数</param>
        public DataTableToModelOption(Expression<Func<TModel, TValue>> filedSelect, string dataTableColumn, bool isRequired, DataTableToModelOptionDataToValue<TValue> dataToValue)
        {
            FiledSelect = filedSelect;
            DataTableColumn = dataTableColumn;
            IsRequired = isRequired;
            DataToValue = dataToValue;
        }

        /// <summary>
        /// 属性选择
        /// </summary>
        public Expression<Func<TModel, TValue>> FiledSelect { get; private set; }

        public override string DataColumnName
        {
            get
            {
                // Computed from FiledSelect on each read rather than stored.
                return FiledSelect.GetPropertyName();
            }
        }
        /// <summary>
        /// 数据转换为属性值的函数
        /// </summary>
        public DataTableToModelOptionDataToValue<TValue> DataToValue { get; private set; }

        /// <summary>
        /// 获取返回值
        /// </summary>
        /// <param name="val"></param>
        /// <param name="error">输出错误信息</param>
        /// <returns></returns>
        public override object GetValue(int rowNumber, string columnName, object val, bool isRequried, ref string error)
        {
            // The typed result is boxed to object so options with different TValue can be held
            // together as the base type. Error is passed by ref so that the wrapped converter
            // appends to the caller's string.
            return DataToValue(rowNumber, columnName, val, isRequried, ref error);
        }
    }
}
