/*
 * Collects named SQL parameter values, where the first value added under a name wins, and hands
 * out copies of them.
 */
using System.Collections.Generic;

namespace Lanravia
{
    /// <summary>
    /// SQL参数集合（同名参数保留第一个值）
    /// </summary>
    public class MyDataParameter
    {
        private readonly Dictionary<string, object> _params = new Dictionary<string, object>();

        public MyDataParameter()
        {
        }

        /// <summary>
        /// 参数个数
        /// </summary>
        public int Count
        {
            get { return _params.Count; }
        }

        /// <summary>
        /// 添加参数，已存在同名参数时不覆盖
        /// </summary>
        public MyDataParameter Add(string name, object value)
        {
            // Example: Add("id", 1).Add("id", 2) keeps id = 1. Returning this allows such
            // chaining.
            if (!_params.ContainsKey(name))
            {
                _params.Add(name, value);
            }
            return this;
        }

        /// <summary>
        /// 转成参数字典
        /// </summary>
        public Dictionary<string, object> ToParams()
        {
            // Returns a copy, so changes made by the caller do not reach this collection.
            return new Dictionary<string, object>(_params);
        }
    }
}
