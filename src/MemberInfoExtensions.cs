using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Lanravia
{
    public static class MemberInfoExtensions
    {
        /// <summary>
        /// Get attribute.
        /// </summary>
        /// <typeparam name="TAttribute"></typeparam>
        /// <param name="info"></param>
        /// <returns></returns>
        public static TAttribute Lanravia_GetAttribute<TAttribute>(this MemberInfo info) where TAttribute : System.Attribute
        {
            // Returns the first matching attribute, or null when there is none.
            return info.Lanravia_GetAttributes<TAttribute>().FirstOrDefault();
        }

        /// <summary>
        /// Returns all cached attributes applied by the provided attribute type.
        /// </summary>
        /// <typeparam name="TAttribute">The attribute type.</typeparam>
        /// <param name="info">The MemberInfo.</param>
        /// <returns>An enumeration of the matching attributes.</returns>
        public static IEnumerable<TAttribute> Lanravia_GetAttributes<TAttribute>(this MemberInfo info) where TAttribute : System.Attribute
        {
            // OfType keeps only instances assignable to TAttribute.
            return info.Lanravia_FastGetCustomAttributes(typeof(TAttribute)).OfType<TAttribute>();
        }

        /// <summary>
        /// Returns all cached attributes applied by the provided attribute type.
        /// </summary>
        /// <typeparam name="TAttribute">The attribute type.</typeparam>
        /// <param name="info">The MemberInfo.</param>
        /// <param name="inherit">Delegates to MemberInfo.GetCustomAttributes</param>
        /// <returns>An enumeration of the matching attributes.</returns>
        public static IEnumerable<TAttribute> Lanravia_GetAttributes<TAttribute>(this MemberInfo info, bool inherit) where TAttribute : System.Attribute
        {
            return info.Lanravia_FastGetCustomAttributes(typeof(TAttribute), inherit).OfType<TAttribute>();
        }

        public static string Lanravia_GetEnumDescription(this MemberInfo value)
        {
            var name = value.Name;

            if (name == null)
            {
                return value.Name;
            }

            var attr = value.Lanravia_GetAttribute<DescriptionAttribute>();
            return attr != null ? attr.Description : name;
        }

        /// <summary>
        /// Falls back from the Description text to the member name, then to ToString.
        /// </summary>
        public static string Lanravia_GetDescription(this MemberInfo value)
        {
            var attr = value.Lanravia_GetAttribute<DescriptionAttribute>();

            if (attr != null)
            {
                return attr.Description;
            }

            if (!string.IsNullOrWhiteSpace(value.Name))
            {
                return value.Name;
            }

            return value.ToString();
        }
    }
}
