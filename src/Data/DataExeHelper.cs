/*
 * Describes one SQL execution as data: DataExeHelper carries the SQL text, its parameter set, how
 * it is to be executed, an optional check on the outcome, and a parameter name tied to a newly
 * added row's ID. The check is given either as a compare type with a count or as a compare
 * function. Its constructors fill every setting, so anything not passed in gets a fixed default,
 * and ToParams turns the parameters into a name-to-value dictionary or null. DataExeUpdateParam
 * and DataExeWhereParam are small records fixed at construction through private setters, pairing a
 * field key with a value and a DataFieldParamAs marker. The where form also carries a comparison
 * that defaults to Equal.
 */
using Lanravia.Data;
using Lanravia.Enum;
using System;
using System.Collections.Generic;

namespace Lanravia.Data
{
    /// <summary>
    /// 数据操作帮助文件
    /// </summary>
    public class DataExeHelper
    {
        /// <summary>
        /// Starts as an empty string, but the constructors that take SQL text store whatever they
        /// are given, including null.
        /// </summary>
        private string _sql = string.Empty;
        /// <summary>
        /// SQL语句
        /// </summary>
        public string Sql
        {
            get { return _sql; }
            set { _sql = value; }
        }

        /// <summary>
        /// Initialized here, yet every constructor assigns it again; the property setter accepts
        /// null, which ToParams treats the same as an empty parameter set.
        /// </summary>
        private MyDataParameter _ParameterArray = new MyDataParameter();
        /// <summary>
        /// SQL参数
        /// </summary>
        public MyDataParameter ParameterArray
        {
            get { return _ParameterArray; }
            set { _ParameterArray = value; }
        }

        /// <summary>
        /// Every constructor sets this; those without an execution-type argument use
        /// ExecuteNonQuery.
        /// </summary>
        private Lanravia.Enum.DataExeOption _DataExeOption;
        /// <summary>
        /// 执行类型
        /// </summary>
        public Lanravia.Enum.DataExeOption DataExeOption
        {
            get { return _DataExeOption; }
            set { _DataExeOption = value; }
        }

        /// <summary>
        /// Works together with Count. Constructors that take a compare function leave this at None
        /// with Count 0, and constructors that take a compare type leave DataExeCompareFun null. A
        /// freshly constructed object therefore carries at most one of the two checks, though the
        /// public setters allow both to be set later.
        /// </summary>
        private Lanravia.Enum.DataExeCompare _DataExeCompare;
        /// <summary>
        /// 判断类型
        /// </summary>
        public Lanravia.Enum.DataExeCompare DataExeCompare
        {
            get { return _DataExeCompare; }
            set { _DataExeCompare = value; }
        }

        /// <summary>
        /// A long holding the number the compare type is judged against; it is 0 whenever no
        /// compare type is passed to the constructor.
        /// </summary>
        private long _count;
        /// <summary>
        /// 判断数量
        /// </summary>
        public long Count
        {
            get { return _count; }
            set { _count = value; }
        }

        /// <summary>
        /// Null unless one of the two constructors taking a MyDataExeCompareFun is used or the
        /// property is set afterwards.
        /// </summary>
        private MyDataExeCompareFun _DataExeCompareFun;
        /// <summary>
        /// 判断类型
        /// </summary>
        public MyDataExeCompareFun DataExeCompareFun
        {
            get { return _DataExeCompareFun; }
            set { _DataExeCompareFun = value; }
        }

        /// <summary>
        /// Empty unless it is passed to one of the two constructors with a ParamName argument or
        /// set afterwards.
        /// </summary>
        private string _SetParamName = string.Empty;
        /// <summary>
        /// 新增后获取ID的参数名
        /// </summary>
        public string SetParamName
        {
            get { return _SetParamName; }
            set { _SetParamName = value; }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public DataExeHelper()
        {
            // Gives the same defaults as the two-argument constructor called with empty SQL: a
            // fresh parameter set, ExecuteNonQuery, no compare, Count 0, no function and no
            // ParamName.
            Sql = string.Empty;
            ParameterArray = new MyDataParameter();
            DataExeOption = DataExeOption.ExecuteNonQuery;
            DataExeCompare = DataExeCompare.None;
            Count = 0;
            DataExeCompareFun = null;
            SetParamName = string.Empty;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="sqlstring">Sql语句</param>
        public DataExeHelper(string sqlstring) : this(sqlstring, null)
        {
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="sqlstring">Sql语句</param>
        /// <param name="ParameterList">参数列表</param>
        /// <param name="ExeSqlType">执行类型</param>
        public DataExeHelper(string sqlstring, MyDataParameter ParameterList, DataExeOption ExeSqlType) : this(sqlstring, ParameterList)
        {
            // Runs after the chained two-argument constructor, so only the execution type differs
            // from that constructor's defaults. Compare type, Count, function and ParamName stay
            // at their defaults.
            DataExeOption = ExeSqlType;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="sqlstring">Sql语句</param>
        /// <param name="ParameterList">参数列表</param>
        public DataExeHelper(string sqlstring, MyDataParameter ParameterList)
        {
            // Reached either directly or through the one-argument constructor, which passes a null
            // parameter list.
            Sql = sqlstring;
            // A null list is replaced by a new empty MyDataParameter, so ParameterArray is never
            // null right after construction.
            if (ParameterList != null)
            {
                ParameterArray = ParameterList;
            }
            else
            {
                ParameterArray = new MyDataParameter();
            }
            DataExeOption = Enum.DataExeOption.ExecuteNonQuery;
            DataExeCompare = Enum.DataExeCompare.None;
            Count = 0;
            DataExeCompareFun = null;
            SetParamName = string.Empty;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="sqlstring">Sql语句</param>
        /// <param name="ParameterList">参数列表</param>
        /// <param name="ExeSqlType">执行类型</param>
        /// <param name="SqlCompareType">判断类型</param>
        /// <param name="count">判断数量</param>
        public DataExeHelper(string sqlstring, MyDataParameter ParameterList, DataExeOption ExeSqlType, DataExeCompare SqlCompareType, long count)
        {
            // Uses the same null handling of the parameter list as the two-argument constructor.
            // It then stores the given compare type and count, leaving the compare function null
            // and ParamName empty.
            Sql = sqlstring;
            if (ParameterList != null)
            {
                ParameterArray = ParameterList;
            }
            else
            {
                ParameterArray = new MyDataParameter();
            }
            DataExeOption = ExeSqlType;
            DataExeCompare = SqlCompareType;
            Count = count;
            DataExeCompareFun = null;
            SetParamName = string.Empty;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="sqlstring">Sql语句</param>
        /// <param name="ParameterList">参数列表</param>
        /// <param name="ExeSqlType">执行类型</param>
        /// <param name="SqlCompareType">判断类型</param>
        /// <param name="count">判断数量</param>
        public DataExeHelper(string sqlstring, MyDataParameter ParameterList, DataExeOption ExeSqlType, DataExeCompare SqlCompareType, long count,string ParamName)
        {
            // Identical to the five-argument constructor except that ParamName is stored instead
            // of an empty string; a null ParamName is stored as null.
            Sql = sqlstring;
            if (ParameterList != null)
            {
                ParameterArray = ParameterList;
            }
            else
            {
                ParameterArray = new MyDataParameter();
            }
            DataExeOption = ExeSqlType;
            DataExeCompare = SqlCompareType;
            Count = count;
            DataExeCompareFun = null;
            SetParamName = ParamName;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="sqlstring">Sql语句</param>
        /// <param name="ParameterList">参数列表</param>
        /// <param name="ExeSqlType">执行类型</param>
        /// <param name="dataExeCompareFun">判断类型</param>
        public DataExeHelper(string sqlstring, MyDataParameter ParameterList, DataExeOption ExeSqlType, MyDataExeCompareFun dataExeCompareFun)
        {
            // Takes the outcome check as a function instead of a compare type, so the compare type
            // is forced to None and Count to 0.
            Sql = sqlstring;
            if (ParameterList != null)
            {
                ParameterArray = ParameterList;
            }
            else
            {
                ParameterArray = new MyDataParameter();
            }
            DataExeOption = ExeSqlType;
            DataExeCompare = DataExeCompare.None;
            Count = 0;
            DataExeCompareFun = dataExeCompareFun;
            SetParamName = string.Empty;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="sqlstring">Sql语句</param>
        /// <param name="ParameterList">参数列表</param>
        /// <param name="ExeSqlType">执行类型</param>
        /// <param name="dataExeCompareFun">判断类型</param>
        public DataExeHelper(string sqlstring, MyDataParameter ParameterList, DataExeOption ExeSqlType, MyDataExeCompareFun dataExeCompareFun,string ParamName)
        {
            // Same as the four-argument function constructor, except that the given ParamName is
            // also stored.
            Sql = sqlstring;
            if (ParameterList != null)
            {
                ParameterArray = ParameterList;
            }
            else
            {
                ParameterArray = new MyDataParameter();
            }
            DataExeOption = ExeSqlType;
            DataExeCompare = DataExeCompare.None;
            Count = 0;
            DataExeCompareFun = dataExeCompareFun;
            SetParamName = ParamName;
        }
        /// <summary>
        /// 转成一个参数对象
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, object> ToParams()
        {
            // Returns null rather than an empty dictionary when the parameter set is missing or
            // holds no entries, so callers must check for null. Otherwise the conversion is left
            // to MyDataParameter.ToParams.
            if (ParameterArray == null || ParameterArray.Count == 0)
            {
                return null;
            }
            return ParameterArray.ToParams();
        }
    }

    /// <summary>
    /// 数据更新运行参数
    /// </summary>
    public class DataExeUpdateParam
    {
        /// <summary>
        /// Key, marker and Value can only be set through the constructor, which writes the backing
        /// fields directly. A null key or value passed there replaces the empty-string default.
        /// </summary>
        private string _Key = string.Empty;
        /// <summary>
        /// KEY
        /// </summary>
        public string Key
        {
            get { return _Key; }
            private set { _Key = value; }
        }

        /// <summary>
        /// Has no initializer, so it holds exactly what the constructor passes.
        /// </summary>
        private DataFieldParamAs _dataFieldAs;
        /// <summary>
        /// 必须参数或者占位参数
        /// </summary>
        public DataFieldParamAs dataFieldAs
        {
            get { return _dataFieldAs; }
            private set { _dataFieldAs = value; }
        }

        /// <summary>
        /// Held as a string, unlike DataExeWhereParam.Value, which is an object.
        /// </summary>
        private string _Value = string.Empty;
        /// <summary>
        /// 值
        /// </summary>
        public string Value
        {
            get { return _Value; }
            private set { _Value = value; }
        }
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="key"></param>
        /// <param name="dataFieldAs"></param>
        /// <param name="value"></param>
        public DataExeUpdateParam(string key, DataFieldParamAs dataFieldAs, string value)
        {
            _Key = key;
            _dataFieldAs = dataFieldAs;
            _Value = value;
        }
    }
    /// <summary>
    /// 数据SQL参数
    /// </summary>
    public class DataExeWhereParam
    {
        /// <summary>
        /// As in DataExeUpdateParam, all four values are fixed by a constructor and cannot be
        /// changed from outside the class.
        /// </summary>
        private string _Key = string.Empty;
        /// <summary>
        /// KEY
        /// </summary>
        public string Key
        {
            get { return _Key; }
            private set { _Key = value; }
        }

        /// <summary>
        /// Declared as object but initialized to an empty string; every constructor overwrites it,
        /// so null can end up stored here.
        /// </summary>
        private object _Value = string.Empty;
        /// <summary>
        /// Value
        /// </summary>
        public object Value
        {
            get { return _Value; }
            private set { _Value = value; }
        }

        /// <summary>
        /// Stays Equal unless the four-argument constructor supplies another comparison.
        /// </summary>
        private DataFieldCompareType _CompareType = DataFieldCompareType.Equal;
        /// <summary>
        /// 字段比较类型
        /// </summary>
        public DataFieldCompareType CompareType
        {
            get { return _CompareType; }
            private set { _CompareType = value; }
        }

        private DataFieldParamAs _dataFieldAs;
        /// <summary>
        /// 必须参数或者占位参数
        /// </summary>
        public DataFieldParamAs dataFieldAs
        {
            get { return _dataFieldAs; }
            private set { _dataFieldAs = value; }
        }
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="key">条件字段</param>
        /// <param name="value">值</param>
        public DataExeWhereParam(string key, object value)
        {
            // The shortest form uses an Equal comparison with the FieldPlaceholder marker. For
            // example, new DataExeWhereParam(key, 5) describes key equal to 5 with the placeholder
            // marker.
            _Key = key;
            _CompareType = DataFieldCompareType.Equal;
            _dataFieldAs = DataFieldParamAs.FieldPlaceholder;
            _Value = value;
        }
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="key">条件字段</param>
        /// <param name="dataFieldAs">必须参数或者占位参数</param>
        /// <param name="value">值</param>
        public DataExeWhereParam(string key, DataFieldParamAs dataFieldAs, object value)
        {
            // Also uses an Equal comparison, but the caller chooses the marker.
            _Key = key;
            _CompareType = DataFieldCompareType.Equal;
            _dataFieldAs = dataFieldAs;
            _Value = value;
        }
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="key">条件字段</param>
        /// <param name="compareType">表达式</param>
        /// <param name="dataFieldAs">必须参数或者占位参数</param>
        /// <param name="value">值</param>
        public DataExeWhereParam(string key, DataFieldCompareType compareType,DataFieldParamAs dataFieldAs, object value)
        {
            // The full form, where the caller supplies every setting.
            _Key = key;
            _CompareType = compareType;
            _dataFieldAs = dataFieldAs;
            _Value = value;
        }
    }
}
