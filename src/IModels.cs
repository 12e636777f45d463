/*
 * Gives models read and write access to their own public properties by name, matched without
 * regard to case, plus copies made through a JSON round trip. Set and CopyToModel send each value
 * through ConvertValue, which deals with null, Nullable, enum, same-type and IConvertible cases
 * and passes the rest to NoConvertibleChange. ConvertValue logs and rethrows errors, while Set and
 * CopyToModel log a failed write and carry on.
 */
using System;
using System.Globalization;
using System.Numerics;
using System.Reflection;

namespace Lanravia
{
    /// <summary>
    /// Adds an admin id and name to the model base, defaulting to 0 and an empty string instead of
    /// null.
    /// </summary>
    [Serializable]
    public abstract class IAdminModels : IModels
    {
        public long AdminId { get; set; } = 0;

        public String AdminName { get; set; } = string.Empty;

    }

    [Serializable]
    public abstract class IModels
    {
        /// <summary>
        /// Writes this object to JSON and parses it back. With no target type given, the result is
        /// whatever JsonHelper.StringToJson produces, not necessarily this model's class.
        /// </summary>
        public object Clone()
        {
            return JsonHelper.StringToJson(JsonHelper.ToJsonString(this));
        }

        public T Clone<T>()
        {
            return JsonHelper.StringToJson<T>(JsonHelper.ToJsonString(this));
        }

        /// <summary>
        /// A blank name, or one with no matching property, is ignored. Example: Set("adminid", "5")
        /// on an IAdminModels finds AdminId, ConvertValue turns "5" into long 5, and it is stored.
        /// Conversion or setter errors are caught and logged, and the property keeps its old value.
        /// </summary>
        public void Set(string ColumnName, object value)
        {
            if (!string.IsNullOrWhiteSpace(ColumnName))
            {
                PropertyInfo p = this.GetType().GetProperty(ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (p != null)
                {
                    try
                    {
                        p.SetValue(this, ConvertValue(value, p.PropertyType), null);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.DeBug(ex.Lanravia_ToJsonString());
                    }
                }
            }
        }

        /// <summary>
        /// Unboxes straight to T without conversion: an int property read as Get&lt;long&gt; throws
        /// InvalidCastException and gives defaultValue. An unknown name, a null value, or two
        /// properties differing only in case also give defaultValue.
        /// </summary>
        public T Get<T>(string ColumnName, T defaultValue = default(T))
        {
            T typeValue = defaultValue;
            try
            {
                var p = this.GetType().GetProperty(ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);

                if (p != null)
                {
                    typeValue = (T)p.GetValue(this, null);

                }
            }
            catch
            {
                typeValue = defaultValue;
            }
            if ((object)typeValue == null)
            {
                typeValue = defaultValue;
            }
            return (T)typeValue;
        }

        /// <summary>
        /// When isToInt is false, the raw value is returned. When it is true, enums come back as
        /// int, DateTime and non-null DateTime? values as TimeHelper.FormatTime output, and
        /// everything else unchanged. Any exception gives null.
        /// </summary>
        public object Get(string ColumnName, bool isToInt = false)
        {
            object typeValue = null;
            try
            {
                var p = this.GetType().GetProperty(ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);

                if (p != null)
                {
                    if (isToInt)
                    {
                        if (p.PropertyType.IsEnum)
                        {
                            // Unboxing to int works only for enums whose underlying type is int;
                            // any other enum throws, and the method returns null.
                            typeValue = (int)p.GetValue(this, null);
                        }
                        else if (p.PropertyType == typeof(DateTime?))
                        {
                            if (p.GetValue(this, null) == null)
                            {
                                typeValue = null;
                            }
                            else
                            {
                                typeValue = TimeHelper.FormatTime(p.GetValue(this, null));
                            }
                        }
                        else if (p.PropertyType == typeof(DateTime))
                        {
                            typeValue = TimeHelper.FormatTime(p.GetValue(this, null));
                        }
                        else
                        {
                            typeValue = p.GetValue(this, null);
                        }
                    }
                    else
                    {
                        typeValue = p.GetValue(this, null);
                    }
                }
            }
            catch
            {
                typeValue = null;
            }
            return typeValue;
        }

        /// <summary>
        /// Goes through the target's public instance properties and reads same-named values from
        /// this model through Get, so names match without regard to case. A property this model
        /// lacks receives null, which reflection stores as the default for value types. A failure
        /// on one property is logged and skipped, so the copy can be partial.
        /// </summary>
        public T CopyToModel<T>(T otherModel)
        {
            var ps = otherModel.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            foreach (var p in ps)
            {
                try
                {
                    p.SetValue(otherModel, ConvertValue(Get(p.Name, false), p.PropertyType), null);
                }
                catch (Exception ex)
                {
                    LogHelper.DeBug(ex.Lanravia_ToJsonString());
                }
            }
            return otherModel;
        }


        /// <summary>
        /// The first matching case wins: null or DBNull gives null; a null target type returns the
        /// value as is; Nullable&lt;T&gt; is unwrapped and empty text becomes null; enums go to
        /// SetHelper.GetEnum; a value already of the target type passes through; IConvertible pairs
        /// use ChangeType with invariant culture, so "3.5" always becomes 3.5; anything else goes
        /// to NoConvertibleChange. So "" to int? gives null, while "" to int throws
        /// FormatException, which is logged and rethrown.
        /// </summary>
        public static object ConvertValue(object value, Type valueType)
        {
            object typeValue = null;
            try
            {
                if (value == null || value == DBNull.Value)
                {
                    typeValue = null;
                }
                else if (valueType == null)
                {
                    typeValue = value;
                }
                else
                {
                    if (valueType.IsGenericType && valueType.GetGenericTypeDefinition() == typeof(Nullable<>))
                    {
                        valueType = Nullable.GetUnderlyingType(valueType);

                        if (valueType != typeof(string))
                        {
                            if (string.IsNullOrEmpty(value + ""))
                            {
                                value = null;
                            }
                        }
                    }
                    if (value == null)
                    {
                        typeValue = null;
                    }
                    else if (valueType.IsEnum)
                    {
                        typeValue = SetHelper.GetEnum(valueType, value);
                    }
                    else if (valueType == value.GetType())
                    {
                        typeValue = value;
                    }
                    else if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(valueType))
                    {
                        typeValue = Convert.ChangeType(value, valueType, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        typeValue = NoConvertibleChange(value, valueType);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.DeBug(value + "             --------------" + valueType);
                LogHelper.DeBug(ex.Message);
                throw;
            }
            return typeValue;
        }

        /// <summary>
        /// 不可转换的类型
        /// </summary>
        /// <param name="value"></param>
        /// <param name="changeType"></param>
        /// <returns></returns>
        private static object NoConvertibleChange(object value, Type changeType)
        {
            // Reached when the value or the target type is not IConvertible, and each branch
            // parses the value's text. Example: a BigInteger 5 bound for int arrives here, becomes
            // "5", and int.Parse returns 5. These Parse calls use the current culture, unlike the
            // invariant ChangeType path.
            if (value == null)
            {
                return null;
            }

            if (changeType == typeof(string))
            {
                return value + "";
            }



            if (changeType == typeof(Boolean))
            {
                if (value.GetType() == typeof(string))
                {
                    return bool.Parse(value + "");
                }
                else
                {
                    return Convert.ToBoolean(value);
                }
            }

            if (changeType == typeof(Int16))
            {
                return Int16.Parse(value + "");
            }

            if (changeType == typeof(UInt16))
            {
                return UInt16.Parse(value + "");
            }

            if (changeType == typeof(int))
            {
                return int.Parse(value + "");
            }

            if (changeType == typeof(UInt32))
            {
                return UInt32.Parse(value + "");
            }

            if (changeType == typeof(long))
            {
                return long.Parse(value + "");
            }

            if (changeType == typeof(UInt64))
            {
                return UInt64.Parse(value + "");
            }

            if (changeType == typeof(float))
            {
                return float.Parse(value + "");
            }

            if (changeType == typeof(double))
            {
                return double.Parse(value + "");
            }

            if (changeType == typeof(DateTime))
            {
                return DateTime.Parse(value + "");
            }


            if (changeType == typeof(DateTimeOffset))
            {
                return DateTimeOffset.Parse(value + "");
            }


            if (changeType == typeof(decimal))
            {
                return decimal.Parse(value + "");
            }

            if (changeType == typeof(char))
            {
                return char.Parse(value + "");
            }

            if (changeType == typeof(SByte))
            {
                return SByte.Parse(value + "");
            }

            if (changeType == typeof(Byte))
            {
                return Byte.Parse(value + "");
            }

            if (changeType == typeof(Guid))
            {
                return Guid.Parse(value + "");
            }

            if (changeType == typeof(TimeSpan))
            {
                return TimeSpan.Parse(value + "");
            }

            if (changeType == typeof(BigInteger))
            {
                return BigInteger.Parse(value + "");
            }

            if (changeType == typeof(Uri))
            {
                // A Uri passes through; any other value is read as relative or absolute URI text.
                return value is Uri ? value : new Uri(value + "", UriKind.RelativeOrAbsolute);
            }

            // A cast, not a conversion: any value other than a byte array throws
            // InvalidCastException.
            if (changeType == typeof(byte[]))
            {
                return (byte[])value;
            }

            if (changeType == typeof(DBNull))
            {
                return null;
            }

            // Any other target type gets the value unchanged, so a mismatch shows up only when the
            // caller assigns it.
            return value;
        }
    }
}
