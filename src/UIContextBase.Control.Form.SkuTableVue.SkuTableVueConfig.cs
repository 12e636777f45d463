/*
 * Describes the layout of a SKU table: header columns in Thead, and body cell definitions in Tbody
 * with their validation rules, cell type and options. The generic subclasses let callers name the
 * bound field with a lambda over a SkuTableVueModel type. GetExpressionMemberName turns that
 * lambda body into the name stored in Field or field. The non-generic classes have parameterless
 * constructors and settable properties with defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Lanravia
{
    partial class UIContextBase
    {
        [Serializable]
        public class SkuTableVueConfig
        {
            /// <summary>
            /// Resolves a field name from an expression. A member access gives its member name, a
            /// conversion is unwrapped and resolved recursively, a parameter gives the parameter
            /// name, and anything else gives an empty string. For example, for m =&gt; m.Price with
            /// an int Price the body is a conversion of m.Price to object, which unwraps to
            /// "Price".
            /// </summary>
            public static string GetExpressionMemberName(Expression expression)
            {
                expression.GetType();
                if (expression is MemberExpression)
                {
                    return (expression as MemberExpression).Member.Name;
                }
                if (expression is UnaryExpression)
                {
                    return GetExpressionMemberName((expression as UnaryExpression).Operand);
                }
                if (expression is ParameterExpression)
                {
                    return (expression as ParameterExpression).Name;
                }
                return "";
            }

            public List<SkuTableThead> Thead { get; set; } = new List<SkuTableThead>();

            public List<SkuTableTbody> Tbody { get; set; } = new List<SkuTableTbody>();

            [Serializable]
            public class SkuTableThead<T> : SkuTableThead where T : SkuTableVueModel
            {
                /// <summary>
                /// Field comes from the lambda; for example, m =&gt; m.Stock gives "Stock". A
                /// lambda body that resolves to nothing gives an empty Field.
                /// </summary>
                public SkuTableThead(Expression<Func<T, object>> lam, string title, bool isBatch)
                    : base(GetExpressionMemberName(lam.Body), title, isBatch)
                {
                }
            }
            [Serializable]
            public class SkuTableThead
            {
                public string Title { get; set; } = String.Empty;

                public string Field { get; set; } = String.Empty;

                public SkuTableThead()
                {
                }
                public SkuTableThead(string field, string title, bool isBatch) : this()
                {
                    this.Field = field;
                    this.Title = title;
                    this.IsBatch = isBatch;
                }

                public bool IsBatch { get; set; }
            }
            public enum SkuTableTbodyVerify : int
            {
                required = 0,
                number = 1,
                identity = 6,
            }
            public enum SkuTableTbodyType : int
            {
                input = 0,
                image = 1,
                Switch = 3,
                Number = 4,
                Decimal = 5,
            }
            [Serializable]
            public class SkuTableTbody<T> : SkuTableTbody where T : SkuTableVueModel
            {
                /// <summary>
                /// Image cell: the type defaults to image and crop options are attached, while
                /// value stays null.
                /// </summary>
                public SkuTableTbody(Expression<Func<T, object>> lam, List<SkuTableTbodyVerify> verify, ImageCropOption crop, string reqtext, int maxlength = 200, SkuTableTbodyType type = SkuTableTbodyType.image)
                    : base(GetExpressionMemberName(lam.Body), verify, crop, reqtext, maxlength, type)
                {

                }
                /// <summary>
                /// Text-like cell with an initial string value. The type defaults to input and
                /// maxlength to 500.
                /// </summary>
                public SkuTableTbody(Expression<Func<T, object>> lam, string value, List<SkuTableTbodyVerify> verify, string reqtext, int maxlength = 500, SkuTableTbodyType type = SkuTableTbodyType.input)
                    : base(GetExpressionMemberName(lam.Body), value, verify, reqtext, maxlength, type)
                {

                }
                /// <summary>
                /// Switch cell with a bool initial value. Its maxlength keeps the property default
                /// of 500.
                /// </summary>
                public SkuTableTbody(Expression<Func<T, object>> lam, bool value, List<SkuTableTbodyVerify> verify, string reqtext, SkuTableTbodyType type = SkuTableTbodyType.Switch)
                    : base(GetExpressionMemberName(lam.Body), value, verify, reqtext, type)
                {

                }
            }
            [Serializable]
            public class SkuTableTbodyOption
            {
                public SkuTableTbodyOption()
                {
                }
                public SkuTableTbodyOption(string key, string value)
                {
                    this.key = key;
                    this.value = value;
                }
                public string key { get; set; }
                public string value { get; set; }
            }
            [Serializable]
            public class SkuTableTbody
            {
                public List<SkuTableTbodyVerify> verify { get; set; } = new List<SkuTableTbodyVerify>();
                public string reqtext { get; set; } = String.Empty;
                public int maxlength { get; set; } = 500;
                public List<SkuTableTbodyOption> option { get; set; } = new List<SkuTableTbodyOption>();
                public SkuTableVueConfig.SkuTableTbodyType type { get; set; }

                public SkuTableTbody()
                {
                }

                public SkuTableTbody(string field, List<SkuTableTbodyVerify> verify, ImageCropOption crop, string reqtext, int maxlength = 200, SkuTableTbodyType type = SkuTableTbodyType.image)
                {
                    this.type = type;
                    this.field = field;
                    // The caller's list is stored as is, so passing null replaces the empty
                    // default with null.
                    this.verify = verify;
                    this.reqtext = reqtext;
                    this.Crop = crop;
                }
                public SkuTableTbody(string field, bool value, List<SkuTableTbodyVerify> verify, string reqtext, SkuTableTbodyType type = SkuTableTbodyType.Switch)
                {
                    this.type = type;
                    this.field = field;
                    // bool.ToString gives "True" or "False"; lowering yields "true" or "false",
                    // the JSON and JavaScript literal spelling.
                    this.value = value.ToString().ToLower();
                    this.verify = verify;
                    this.reqtext = reqtext;
                }
                public SkuTableTbody(string field, string value, List<SkuTableTbodyVerify> verify, string reqtext, int maxlength = 500, SkuTableTbodyType type = SkuTableTbodyType.input)
                {
                    this.type = type;
                    this.field = field;
                    this.value = value;
                    this.verify = verify;
                    this.reqtext = reqtext;
                    this.maxlength = maxlength;
                }

                public string field { get; set; }
                public string value { get; set; }
                public ImageCropOption Crop { get; set; }
            }
        }
    }
}
