using Lanravia;
using Lanravia.Enum;
using Lanravia.Models;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Lanravia
{
    /// <summary>
    /// 栏目
    /// </summary>
    [Serializable]
    public class WebInfoChannelType : IModels
    {
        /// <summary>
        /// ID
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// 模块名称标题
        /// </summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// 控制器名
        /// </summary>
        public string ControllerName { get; set; } = string.Empty;

        /// <summary>
        /// 方法名
        /// </summary>
        public string ActionName { get; set; } = string.Empty;

        /// <summary>
        /// 是否加入左侧菜单
        /// </summary>
        [NotMapped]
        public bool IsSetSystemMenu { get; set; } = true;

        /// <summary>
        /// 是否开放前台列表
        /// </summary>
        [NotMapped]
        public bool IsSetArticleParam { get; set; } = true;

        /// <summary>
        /// 关联网站ID
        /// </summary>
        public long TargetWebInfoId { get; set; }

        /// <summary>
        /// 生成文件时使用的razor文件
        /// </summary>
        public long RazorCshtmlId { get; set; }

        /// <summary>
        /// 子级栏目使用的razor
        /// </summary>
        public long ChildRazorCshtmlId { get; set; }

        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime AddTime { get; set; } = TimeHelper.Now;

        /// <summary>
        /// 添加者IP
        /// </summary>
        public string AddIp { get; set; } = string.Empty;

        /// <summary>
        /// 最后修改时间
        /// </summary>
        public DateTime LastTime { get; set; } = TimeHelper.Now;

        /// <summary>
        /// 最后修改IP
        /// </summary>
        public string LastIp { get; set; } = string.Empty;

        /// <summary>
        /// 允许修改自定义内容
        /// </summary>
        public bool IsArticleUseOrder { get; set; } 

        /// <summary>
        /// 自定义内容不匹配的错误提示
        /// </summary>
        public bool IsArticleOrderErrorTips { get; set; } 

        /// <summary>
        /// 是否为独立栏目
        /// </summary>
        [NotMapped]
        public bool IsStandAloneChannel { get; set; }

        /// <summary>
        /// 是否为服务时间和服务电话栏目
        /// </summary>
        [NotMapped]
        public bool IsSetArticleAbout { get; set; }

        /// <summary>
        /// 是否为产品栏目
        /// </summary>
        [NotMapped]
        public bool IsSetProduct { get; set; }

        /// <summary>
        /// 是否为资讯内容
        /// </summary>
        [NotMapped]
        public bool IsSetArticleCorrelation { get; set; }

        /// <summary>
        /// 关联网站
        /// </summary>
        public virtual WebInfo TargetWebInfo { get; set; }
    }
}
