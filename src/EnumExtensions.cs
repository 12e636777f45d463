/*
 * Extension methods on enums that read a member's Description attribute or any other attribute
 * type, and build dictionaries mapping member names to int values, int values to names, or int
 * values to members. Attribute lookups go through Lanravia_FastGetField and a
 * Lanravia_GetAttribute on the field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Lanravia
{
    public static class EnumExtensions
    {
        /// <summary>
        /// 获取enum项的描述(用 [Description]特性 修饰)
        /// </summary>
        /// <param name="value">项(不用输入enum的类型名)</param>
        /// <returns>enum项的描述</returns>
        public static string Lanravia_GetDescription(this System.Enum value)
        {
            // GetName returns null when the value matches no declared member, such as an undefined
            // number, and then the number itself is returned as text.
            string name = System.Enum.GetName(value.GetType(), value);
            if (name == null)
                return Convert.ToInt32(value).ToString();
            // A member without a Description attribute falls back to its declared name.
            DescriptionAttribute attribute = Lanravia_GetAttribute<DescriptionAttribute>(value);
            return attribute != null ? attribute.Description : name;
        }

        /// <summary>
        /// 获取enum项中特定类型的特性
        /// </summary>
        /// <typeparam name="T">Attribute类型的Enum项</typeparam>
        /// <param name="value">项(不用输入enum的类型名)</param>
        /// <returns>enum项中特定类型的特性</returns>
        public static T Lanravia_GetAttribute<T>(this System.Enum value) where T : Attribute
        {
            var enumType = value.GetType();
            // The member's field is found by name, then attribute T is read from that field.
            return enumType.Lanravia_FastGetField(System.Enum.GetName(enumType, value)).Lanravia_GetAttribute<T>();
        }

        /// <summary>
        /// 获取枚举的名称与值（Dictionary），key为枚举项名称
        /// </summary>
        /// <param name="value">枚举（不用输入enum的类型名）</param>
        /// <returns></returns>
        public static Dictionary<string, int> GetNameValueList(this System.Enum value)
        {
            var list = new Dictionary<string, int>();
            foreach (var item in System.Enum.GetNames(value.GetType()))
            {
                // Unboxing to int requires the enum's underlying type to be int; Add does not
                // collide because each name is listed once.
                list.Add(item, (int)System.Enum.Parse(value.GetType(), item, true));
            }
            return list;
        }

        /// <summary>
        /// 获取枚举的值与名称（Dictionary），key为枚举值
        /// </summary>
        /// <param name="value">枚举（不用输入enum的类型名）</param>
        /// <returns></returns>
        public static Dictionary<int, string> GetValueNameList(this System.Enum value)
        {
            var list = new Dictionary<int, string>();
            foreach (var item in System.Enum.GetNames(value.GetType()))
            {
                // The indexer overwrites, so when several names share one value the last name
                // returned by GetNames is kept.
                list[(int)System.Enum.Parse(value.GetType(), item, true)] = item;
            }
            return list;
        }

        /// <summary>
        /// 获取枚举项中的目标（Dictionary）Enum为枚举项
        /// </summary>
        /// <param name="value">枚举（不用输入enum的类型名）</param>
        /// <returns></returns>
        public static Dictionary<int, T> GetValueEnumList<T>(this T value) where T : struct, IComparable, IFormattable, IConvertible
        {
            var list = new Dictionary<int, T>();
            foreach (var item in System.Enum.GetNames(value.GetType()))
            {
                // Keys are unboxed as in the lists above; each entry's value is whatever
                // SetHelper.GetEnum returns for that name and the passed value.
                list[(int)System.Enum.Parse(value.GetType(), item, true)] = SetHelper.GetEnum<T>(item, value);
            }
            return list;
        }
    }
}
