/*
 * Parses and validates the JSON list that a rate-message form control posts, and emits the script
 * fragment that reads its value. GetListValue and CheckValue both deserialize with
 * JsonHelper.StringToJson into RateMessageListModel items. A blank string is an empty list for
 * GetListValue and counts as valid for CheckValue.
 */
using System;
using System.Collections.Generic;

namespace Lanravia
{
    public abstract partial class UIContextBase
    {
        public partial class RateMessageList : ControlBase
        {
            public static IList<RateMessageListModel> GetListValue(string val)
            {
                List<RateMessageListModel> data = new List<RateMessageListModel>();
                if (!String.IsNullOrWhiteSpace(val))
                {
                    try
                    {
                        data = JsonHelper.StringToJson<List<RateMessageListModel>>(val);
                    }
                    catch (Exception)
                    {
                        // A thrown parse error yields an empty list rather than propagating to the
                        // caller.
                        data = new List<RateMessageListModel>();
                    }
                }
                return data;
            }

            public override bool CheckValue(string value)
            {
                bool ret = true;
                if (!String.IsNullOrWhiteSpace(value))
                {
                    try
                    {
                        List<RateMessageListModel> data = JsonHelper.StringToJson<List<RateMessageListModel>>(value);
                        if (data != null)
                        {
                            foreach (RateMessageListModel item in data)
                            {
                                // One entry with a blank NickName fails the whole value, and later
                                // entries cannot set ret back to true.
                                if (String.IsNullOrWhiteSpace(item.NickName))
                                {
                                    ret = false;
                                }
                            }
                        }
                    }
                    catch (Exception)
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
                // Produces one object-literal entry plus a newline, with the first formId.Length
                // characters cut off Name. For example, Name "f1rate" with formId "f1" gives the
                // key "rate".
                return String.Format("\"{0}\":{1}.val(){2}", this.Name.Substring((formId ?? "").Length), this.GetJqueryElement(), Environment.NewLine);
            }

            public static UIContextBase.RateMessageList Simple(string name)
            {
                return new UIContextBase.RateMessageList(name);
            }
        }
    }
}
