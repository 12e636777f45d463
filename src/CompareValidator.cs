/*
 * Checks one form field against another field of the same model. The constructor stores the other
 * field's ID, a relation, a data type and an error message. Check reads both values from IModels
 * by name and hands them to the private static Compare, which converts them to decimal, DateTime
 * or string according to the data type and then applies the relation. When the relation does not
 * hold, Check passes false, a key built from the field name and the stored message to the supplied
 * ResultModel, then returns that same object.
 */
using System;
using Lanravia.Enum;

namespace Lanravia
{
    /// <summary>
    /// 对比验证
    /// </summary>
    public class CompareValidator
    {
        private Operateor _operateor;

        /// <summary>
        /// 对比的字段ID
        /// </summary>
        public string desid
        {
            get { return _desid; }
            set { _desid = value; }
        }
        /// <summary>
        /// 关系
        /// </summary>
        public Operateor operateor
        {
            get { return _operateor; }
            set { _operateor = value; }
        }
        /// <summary>
        /// 数据格式
        /// </summary>
        public DataType datatype
        {
            get { return _datatype; }
            set { _datatype = value; }
        }
        /// <summary>
        /// 提示
        /// </summary>
        public string onerror
        {
            get { return _onerror; }
            set { _onerror = value; }
        }

        
        private string _desid = string.Empty;
        private DataType _datatype = DataType.String;
        private string _onerror = string.Empty;

        /// <summary>
        /// 对比验证
        /// </summary>
        /// <param name="desId">对比的字段ID</param>
        /// <param name="onError">验证失败后的提示</param>
        /// <param name="operaTeor">关系</param>
        /// <param name="dataType">数据格式</param>
        public CompareValidator(string desId, string onError, Operateor operaTeor = Operateor.Equal, DataType dataType = DataType.String)
        {
            // Every argument is kept as given. An empty desId switches Check off entirely, and
            // onError becomes the only message this validator can report. The field initializers
            // below are always overwritten here.
            _desid = desId;
            _operateor = operaTeor;
            _datatype = dataType;
            _onerror = onError;
        }

        #region 方法
        /// <summary>
        /// 验证
        /// </summary>
        /// <param name="rt"></param>
        /// <param name="name"></param>
        /// <param name="model">模型</param>
        /// <returns></returns>
        public ResultModel Check(ResultModel rt, string name, IModels model)
        {
            if (this != null)
            {
                // The current field is the left operand and the desid field is the right one, so
                // GreaterThan means this field must exceed the other. Both lookups pass false as
                // the second argument to model.Get.
                if (!string.IsNullOrEmpty(this.desid) && !Compare(model.Get(name,false), this.datatype, this.operateor, model.Get(this.desid, false)))
                {
                    // The key is the field name plus "_compare_onerror", for example
                    // "age_compare_onerror" for a field named age.
                    rt.Set(false, name + "_compare_onerror", this.onerror);
                }
            }
            // The same rt instance comes back whether or not a failure was added, so several
            // validators can be applied to one result in turn.
            return rt;
        }

        /// <summary>
        /// 对比验证
        /// </summary>
        /// <param name="v1">第1个值</param>
        /// <param name="datatype">数据类型</param>
        /// <param name="operatetor">关系</param>
        /// <param name="v2">第2个值</param>
        /// <returns></returns>
        private static bool Compare(object v1, DataType datatype, Operateor operatetor, object v2)
        {
            // Starting at true means that an operator none of the branches below handles lets the
            // comparison pass.
            bool bo = true;
            try
            {
                // Number compares as decimal. With GreaterThan, "5" against "3" gives 5 > 3, which
                // is true. A text such as "abc" throws in Convert.ToDecimal and lands in the
                // catch, giving false. A null value converts to 0.
                if (datatype == DataType.Number)
                {
                    if (operatetor == Operateor.Equal)
                    {
                        bo = (System.Convert.ToDecimal(v1) == System.Convert.ToDecimal(v2));
                    }
                    else if (operatetor == Operateor.GreaterThan)
                    {
                        bo = (System.Convert.ToDecimal(v1) > System.Convert.ToDecimal(v2));
                    }
                    else if (operatetor == Operateor.GreaterThanEqual)
                    {
                        bo = (System.Convert.ToDecimal(v1) >= System.Convert.ToDecimal(v2));
                    }
                    else if (operatetor == Operateor.LessThan)
                    {
                        bo = (System.Convert.ToDecimal(v1) < System.Convert.ToDecimal(v2));
                    }
                    else if (operatetor == Operateor.LessThanEqual)
                    {
                        bo = (System.Convert.ToDecimal(v1) <= System.Convert.ToDecimal(v2));
                    }
                    else if (operatetor == Operateor.NotEqual)
                    {
                        bo = (System.Convert.ToDecimal(v1) != System.Convert.ToDecimal(v2));
                    }
                }
                else if (datatype == DataType.Date || datatype == DataType.DateTime)
                {
                    // Date and DateTime share one branch and compare the full DateTime, time of
                    // day included. A null value converts to DateTime.MinValue.
                    if (operatetor == Operateor.Equal)
                    {
                        bo = (System.Convert.ToDateTime(v1) == System.Convert.ToDateTime(v2));
                    }
                    else if (operatetor == Operateor.GreaterThan)
                    {
                        bo = (System.Convert.ToDateTime(v1) > System.Convert.ToDateTime(v2));
                    }
                    else if (operatetor == Operateor.GreaterThanEqual)
                    {
                        bo = (System.Convert.ToDateTime(v1) >= System.Convert.ToDateTime(v2));
                    }
                    else if (operatetor == Operateor.LessThan)
                    {
                        bo = (System.Convert.ToDateTime(v1) < System.Convert.ToDateTime(v2));
                    }
                    else if (operatetor == Operateor.LessThanEqual)
                    {
                        bo = (System.Convert.ToDateTime(v1) <= System.Convert.ToDateTime(v2));
                    }
                    else if (operatetor == Operateor.NotEqual)
                    {
                        bo = (System.Convert.ToDateTime(v1) != System.Convert.ToDateTime(v2));
                    }
                }
                else
                {
                    // Any other data type, String by default, compares text with string.Compare,
                    // which uses the current culture. Null becomes an empty string. For LessThan,
                    // "apple" against "banana" returns -1, so the check holds.
                    if (operatetor == Operateor.Equal)
                    {
                        bo = (string.Compare(System.Convert.ToString(v1), System.Convert.ToString(v2)) == 0);
                    }
                    else if (operatetor == Operateor.GreaterThan)
                    {
                        bo = (string.Compare(System.Convert.ToString(v1), System.Convert.ToString(v2)) == 1);
                    }
                    else if (operatetor == Operateor.GreaterThanEqual)
                    {
                        bo = (string.Compare(System.Convert.ToString(v1), System.Convert.ToString(v2)) > -1);
                    }
                    else if (operatetor == Operateor.LessThan)
                    {
                        bo = (string.Compare(System.Convert.ToString(v1), System.Convert.ToString(v2)) == -1);
                    }
                    else if (operatetor == Operateor.LessThanEqual)
                    {
                        bo = (string.Compare(System.Convert.ToString(v1), System.Convert.ToString(v2)) < 1);
                    }
                    else if (operatetor == Operateor.NotEqual)
                    {
                        bo = (string.Compare(System.Convert.ToString(v1), System.Convert.ToString(v2)) != 0);
                    }
                }
            }
            catch
            {
                // A conversion that throws in any branch makes the comparison fail, so Check
                // reports the error instead of letting the exception escape.
                bo = false;
            }
            return bo;

        }
        #endregion
    }
}
