/*
 * Form control whose validation is delegated to a pluggable ISkuTableVueHelper. SetParam takes the
 * helper either as an object or as a type name, which it resolves through AssemblyHelper and
 * instantiates. CheckValue rejects blank input and otherwise parses with Helper.GetValue and
 * checks with Helper.Verify, so a helper must be set before validation.
 */
using System;

namespace Lanravia
{
    partial class UIContextBase
    {
        public class SkuTableVue : ControlBase
        {
            public SkuTableVue(string name)
            : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                this.doNetControl = Lanravia.Enum.DoNetControl.SkuTableVue;
            }

            public UIContextBase.ISkuTableVueHelper Helper { get; private set; }
            public virtual ControlBase SetParam(UIContextBase.ISkuTableVueHelper skuTableHelper)
            {
                // Records the helper's full type name in Param, the same form that the string
                // overload resolves back into a type.
                this.Param = skuTableHelper.GetType().FullName;
                this.Helper = skuTableHelper;
                return this;
            }

            public override ControlBase SetParam(string param)
            {
                this.Param = param;
                // Activator.CreateInstance needs a public parameterless constructor on the named
                // type, and the cast throws for a type not derived from ISkuTableVueHelper.
                this.Helper = (UIContextBase.ISkuTableVueHelper)Activator.CreateInstance(AssemblyHelper.GetAssemblyType(this.Param));
                return this;
            }
            public override bool CheckValue(string value)
            {
                bool ret = true;
                // Blank input fails here, whereas the other list controls accept it.
                if (String.IsNullOrWhiteSpace(value))
                {
                    ret = false;
                }
                else
                {
                    ret = this.Helper.Verify(this.Helper.GetValue(value));
                }
                return ret;
            }

            public override bool UpdateValue()
            {
                return true;
            }

            public override string JsGetValue(string formId = "")
            {
                return String.Format("\"{0}\":{1}.val(){2}", this.Name.Substring((formId ?? "").Length), this.GetJqueryElement(), Environment.NewLine);
            }

            public static UIContextBase.SkuTableVue Simple(string name)
            {
                return new UIContextBase.SkuTableVue(name);
            }
        }
    }
}
