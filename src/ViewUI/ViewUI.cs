using System.Collections.Generic;
using Lanravia.Enum;
using System.Web.Mvc;

namespace Lanravia.ViewUI
{
    /// <summary>
    /// 页面展示数据
    /// </summary>
    public abstract class ViewUI
    {
        /// <summary>
        /// 需要加载脚本
        /// </summary>
        public abstract Dictionary<string, ScriptType> RequiredScript();

        /// <summary>
        /// 将值转换为html
        /// </summary>
        public abstract override string ToString();
    }
}
