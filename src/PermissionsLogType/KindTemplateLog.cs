/*
 * Registers one log type: RegistTo keys an entry by the string form of
 * KindTemplateLogType.KindTemplateList, labelled rich-text box template management.
 */
using System;

namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 富文本框模板管理
    /// </summary>
    [Serializable]
    public class KindTemplateLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { KindTemplateLogType.KindTemplateList.ToString(), "富文本框模板管理" },
            };
        }
    }

}
