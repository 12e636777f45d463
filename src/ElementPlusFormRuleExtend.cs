/*
 * Converts a FormValidator's per-field settings into the rule map an Element Plus form expects,
 * keyed by field name, with each field holding a list of required, regex, compare and range rules.
 * Regex and compare checks are emitted as JavaScript arrow-function source in the validator
 * property. RawStringConverter writes that property unquoted, so the serialized JSON carries a
 * live function rather than a string. Messages come from LangHelper.GetLang, keyed by the field
 * name plus a suffix for each rule kind. Every rule defaults to the 'blur' trigger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using static Lanravia.UIContextBase;

namespace Lanravia
{
    public static class ElementPlusFormRuleExtend
    {
        /// <summary>
        /// 转为ElementPlus验证器
        /// </summary>
        /// <param name="formValidator"></param>
        /// <param name="vueJson">生成Vue对象的Json</param>
        /// <param name="lang"></param>
        /// <returns></returns>
        public static Dictionary<string, IList<ElementPlusFormRule>> ToRules(this FormValidator formValidator, string vueJson, long lang)
        {
            // Stays empty when formValidator is null, so callers get an empty rule map rather than
            // null.
            var dic = new Dictionary<string, IList<ElementPlusFormRule>>();
            if (formValidator != null)
            {
                foreach (var it in formValidator.formValidatorArray)
                {
                    // Rules for one field are collected here in a fixed order: required, regex,
                    // compare, then range.
                    var list = new List<ElementPlusFormRule>();
                    //默认生成非空验证
                    if (it.empty == false)
                    {
                        // Type is 'number' only when the field's input validator is numeric; a
                        // missing input validator falls back to 'string'.
                        list.Add(new ElementPlusFormRuleRequired()
                        {
                            required = true,
                            type = it.inputValidator?.type == Enum.FormValidType.Number ? "number" : "string",
                            message = LangHelper.GetLang(lang, formValidator.Command, it.name + "_onempty", it.onempty, true),
                        });
                    }
                    if (it.regexValidator != null)
                    {
                        // Builds one JavaScript test per pattern, where value+'' turns the value
                        // into a string before testing. Enum patterns are first turned into
                        // pattern text by RegexHelper.GetRegexString. Patterns are pasted between
                        // slashes as they are, so they must already be valid JS regex literal
                        // bodies. For regexpString ["^\d+$", "^a"] this yields
                        // /^\d+$/.test(value+'') and /^a/.test(value+'').
                        var cond = it.regexValidator.datatype == Enum.RegexValidatorDataType.Enum ?
                             it.regexValidator.regexpEnum.Select(x => "/" + RegexHelper.GetRegexString(x) + "/.test(value+'')") :
                             it.regexValidator.regexpString.Select(x => "/" + x + "/.test(value+'')");
                        // And joins the tests with &&, so every pattern must match; any other
                        // compare type joins them with ||, so one match is enough. With the two
                        // patterns above, And gives /^\d+$/.test(value+'')&&/^a/.test(value+'').
                        if (it.regexValidator.comparetype == Enum.RegexValidatorCompareType.And)
                        {
                            // The generated validator calls callback() with no argument on success
                            // and with an Error carrying the translated message on failure, which
                            // is how Element Plus validators report their outcome.
                            list.Add(new ElementPlusFormRule()
                            {
                                validator = @"(rule, value, callback) => {
    if (" + string.Join("&&", cond) + @") {
        callback();
    } else {
        callback(new Error(""" + LangHelper.GetLang(lang, formValidator.Command, it.name + "_regex_onerror", it.regexValidator.onerror, true) + @"""));
    }
}",
                            });
                        }
                        else
                        {

                            // Same validator shape as the And branch; only the joining operator
                            // differs.
                            list.Add(new ElementPlusFormRule()
                            {
                                validator = @"(rule, value, callback) => {
    if (" + string.Join("||", cond) + @") {
        callback();
    } else {
        callback(new Error(""" + LangHelper.GetLang(lang, formValidator.Command, it.name + "_regex_onerror", it.regexValidator.onerror, true) + @"""));
    }
}",
                            });
                        }
                    }
                    if (it.compareValidator != null)
                    {
                        // Any operator value not listed falls back to ==.
                        var oper = it.compareValidator.operateor switch
                        {
                            Enum.Operateor.Equal => "==",
                            Enum.Operateor.NotEqual => "!=",
                            Enum.Operateor.GreaterThan => ">",
                            Enum.Operateor.GreaterThanEqual => ">=",
                            Enum.Operateor.LessThan => "<",
                            Enum.Operateor.LessThanEqual => "<=",
                            _ => "==",
                        };
                        // Compares against another field of the Vue object named by vueJson. For
                        // example, vueJson 'form', desid 'pwd' and Equal give the test
                        // value==form.pwd. The JS operators are loose, so == coerces types.
                        list.Add(new ElementPlusFormRule()
                        {
                            validator = @"(rule, value, callback) => {
    if (value" + oper + vueJson + "." + it.compareValidator.desid + @") {
        callback();
    } else {
        callback(new Error(""" + LangHelper.GetLang(lang, formValidator.Command, it.name + "_compare_onerror", it.compareValidator.onerror, true) + @"""));
    }
}",
                        });
                    }
                    if (it.inputValidator != null)
                    {
                        // Number and text both produce a range rule, and only the type string
                        // differs. For 'string', Element Plus reads min and max as length bounds.
                        if (it.inputValidator.type == Enum.FormValidType.Number)
                        {
                            // 0 and long.MaxValue are the defaults passed to GetLong for the lower
                            // and upper bound.
                            list.Add(new ElementPlusFormRuleRange()
                            {
                                type = "number",
                                min = it.inputValidator.min.GetLong(0),
                                max = it.inputValidator.max.GetLong(long.MaxValue),
                                message = LangHelper.GetLang(lang, formValidator.Command, it.name + "_input_emptyerror", it.inputValidator.onerror, true),
                            });
                        }
                        else
                        {
                            list.Add(new ElementPlusFormRuleRange()
                            {
                                type = "string",
                                min = it.inputValidator.min.GetLong(0),
                                max = it.inputValidator.max.GetLong(long.MaxValue),
                                message = LangHelper.GetLang(lang, formValidator.Command, it.name + "_input_emptyerror", it.inputValidator.onerror, true),
                            });
                        }
                    }
                    // Fields that produced no rules get no key at all, and a repeated field name
                    // overwrites the earlier entry's list.
                    if (list.Any())
                    {
                        dic[it.name] = list;
                    }
                }
            }
            return dic;
        }
    }
    /// <summary>
    /// ElementPlus表单验证
    /// </summary>
    [Serializable]
    public class ElementPlusFormRule
    {
        /// <summary>
        /// 原生的验证器
        /// eg: (rule, value, callback) => {}
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        [JsonConverter(typeof(RawStringConverter))]
        public string? validator { get; set; }

        /// <summary>
        /// 消息
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string? message { get; set; }

        /// <summary>
        /// 触发时机, 'blur' | 'change'
        /// </summary>
        public string? trigger { get; set; } = "blur";
    }
    [Serializable]
    public class ElementPlusFormRuleRequired : ElementPlusFormRule
    {
        /// <summary>
        /// 是否必填
        /// </summary>
        public bool required { get; set; } = true;
        /// <summary>
        /// 类型
        /// </summary>
        public string type { get; set; } = "string";

    }
    [Serializable]
    public class ElementPlusFormRuleRange : ElementPlusFormRule
    {

        /// <summary>
        /// 最小
        /// </summary>
        public long min { get; set; }
        /// <summary>
        /// 最大
        /// </summary>
        public long max { get; set; }
        /// <summary>
        /// 类型
        /// </summary>
        public string type { get; set; } = "string";
    }
    /// <summary>
    /// Writes a string property as raw JSON text instead of a quoted string, which is what lets
    /// validator hold executable JavaScript.
    /// </summary>
    public class RawStringConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string);
        }

        public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
        {
            // Null becomes the bare literal null.
            if (value == null)
            {
                writer.WriteRawValue("null");
                return;
            }
            // Empty or whitespace-only text is written as a quoted empty string, because raw empty
            // output would leave no value after the property name and break the JSON.
            if (string.IsNullOrWhiteSpace(value?.ToString()))
            {
                writer.WriteRawValue("\"\"");
                return;
            }
            // Any other text is emitted verbatim, so it must itself be valid at that position in
            // the output.
            writer.WriteRawValue(value.ToString());
        }

        /// <summary>
        /// Reading does not undo the raw write; it only returns the current token's value as a
        /// string, or null.
        /// </summary>
        public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
        {
            return reader.Value?.ToString();
        }
    }
}
