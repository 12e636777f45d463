/*
 * Required-value validation attribute whose constructor makes the caller choose whether empty
 * strings pass.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Lanravia
{
    /// <summary>
    /// 必填(不可为null)，可指定是否允许空字符串
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false)]
    public class MyRequiredAttribute : RequiredAttribute
    {
        /// <param name="allowEmptyStrings">是否允许空字符串</param>
        public MyRequiredAttribute(bool allowEmptyStrings)
        {
            // When false, an empty string fails validation just like null; when true, only null
            // fails.
            AllowEmptyStrings = allowEmptyStrings;
        }
    }
}
