/*
 * Builds the client script entry that reads this Excel upload control's value, and offers a
 * shorthand factory that wraps the constructor.
 */
using Lanravia.Enum;
using System;

namespace Lanravia
{
    public abstract partial class UIContextBase
    {

        /// <summary>
        /// 上传控件 .xls .xlst
        /// </summary>
        public partial class UploaderExcel : ControlBase
        {
            public override string JsGetValue(string formId = "")
            {
                // Cuts formId.Length characters off the front of Name without checking that they
                // match formId; a null formId cuts nothing.
                return string.Format("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId ?? "")?.Length ?? 0), GetJqueryElement());
            }

            public static UploaderExcel Simple(string name)
            {
                return new UploaderExcel(name);
            }
        }
    }
}
