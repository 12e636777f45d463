using System.Reflection;
using System.Text;

namespace Lanravia
{
    public static class MethodInfoExtensions
    {
        /// <summary>
        /// Gets the full name.
        /// </summary>
        /// <returns>The full name.</returns>
        /// <param name="info">Info.</param>
        public static string Lanravia_GetFullName(this MethodInfo info)
        {
            var name = new StringBuilder();

            // Nested types show '+' in FullName. Generic arguments and parameters are left out, so
            // overloads share one name, such as "Ns.Type.Method".
            name.Append(info.DeclaringType.FullName)
             .Append('.')
             .Append(info.Name);

            return name.ToString();
        }
    }
}
