/*
 * Multi-select list control in which some options may be marked disabled, so a posted
 * comma-separated value that contains a disabled option is rejected. SetParam takes one of three
 * sources (a disable-aware option list, a dictionary or a string) and records the choice in
 * FunMode. CheckValue enforces the disabled rule only in ChosenDisableList mode. JsGetValue builds
 * the matching comma-separated value on the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lanravia
{
    public abstract partial class UIContextBase
    {
        public class SelectListCreatDisable : ControlBase
        {
            /// <summary>
            /// Records which SetParam overload ran last. The constructor starts it as String.
            /// </summary>
            private Lanravia.Enum.FunMode _FunMode;

            public Lanravia.Enum.FunMode FunMode
            {
                get { return this._FunMode; }
                protected set { this._FunMode = value; }
            }

            public SelectListCreatDisable(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                this.doNetControl = Lanravia.Enum.DoNetControl.SelectListCreatDisable;
                this._FunMode = Lanravia.Enum.FunMode.String;
            }

            /// <summary>
            /// Only this mode makes CheckValue look at Disabled flags. Either other overload
            /// switches FunMode away, so the list is then ignored even if it is still set.
            /// </summary>
            public override ControlBase SetParam(IList<ChosenDisableModel> chosenDisableList)
            {
                this.ChosenDisableList = chosenDisableList;
                this.DictionaryList = null;
                this._FunMode = Lanravia.Enum.FunMode.ChosenDisableList;
                return this;
            }

            public override ControlBase SetParam(Dictionary<string, string> dictionaryList)
            {
                this.DictionaryList = dictionaryList;
                this.ChosenDisableList = null;
                this.Param = null;
                this._FunMode = Lanravia.Enum.FunMode.Dictionary;
                return this;
            }

            public override ControlBase SetParam(string param)
            {
                this.Param = param;
                this.DictionaryList = null;
                this._FunMode = Lanravia.Enum.FunMode.String;
                return this;
            }

            public override bool CheckValue(string value)
            {
                bool ret = true;
                // Blank input always passes, so an empty selection is valid whatever is disabled.
                if (String.IsNullOrWhiteSpace(value))
                {
                    ret = true;
                }
                else
                {
                    // Commas are added at both ends so only whole items match. Example: value
                    // "12,3" and disabled option "2" give ",12,3,", which does not contain ",2,",
                    // so it passes.
                    if (this._FunMode == Lanravia.Enum.FunMode.ChosenDisableList && this.ChosenDisableList != null && this.ChosenDisableList.Count > 0 && this.ChosenDisableList.Any(m => m.Disabled && ("," + value + ",").Contains("," + m.Value + ",")))
                    {
                        ret = false;
                    }
                }
                return ret;
            }

            public override bool UpdateValue()
            {
                return true;
            }

            public override string JsGetValue(string formId = "")
            {
                // Emits a function that joins the selected option values with commas, skipping
                // empty values and the string "undefined", then drops the leading comma. For
                // example, selecting options 3, "" and 7 gives "3,7", the comma-separated form
                // that CheckValue matches against.
                return "\"" + this.Name.Substring((formId ?? "").Length) + "\":function(){" + Environment.NewLine +
"    var s = \"\";" + Environment.NewLine +
"    " + this.GetJqueryElement() + ".find(\"option:selected\").each(function(){" + Environment.NewLine +
"        if ($(this).val() != \"undefined\" &&$(this).val() != \"\"){" + Environment.NewLine +
"            s = s + \",\" +$(this).val();" + Environment.NewLine +
"         }" + Environment.NewLine +
"    });" + Environment.NewLine +
"    if (s != \"\")" + Environment.NewLine +
"    {" + Environment.NewLine +
"        s = s.substr(1);" + Environment.NewLine +
"    }" + Environment.NewLine +
"    return s;" + Environment.NewLine +
" }";
            }

            public override string JsSetDefaultValue(string value)
            {
                // Defaults go through the base class's plural JsSetDefaultValues, not the
                // single-value variant.
                return base.JsSetDefaultValues(value);
            }
            #region 静态方法

            public static UIContextBase.SelectListCreatDisable Simple(string name)
            {
                return new UIContextBase.SelectListCreatDisable(name);
            }

            #endregion 静态方法
        }
    }
}
