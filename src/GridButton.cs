/*
 * Describes one toolbar button of a grid: the name, caption, target URL, CSS class, separator and
 * button kind it is built with, plus the controller the button points at. Name, caption and URL
 * are fixed by the constructor, while class, separator, kind and controller can still be set
 * afterwards. The controller comes either from the caller or from the button kind, depending on
 * which constructor is used.
 */
using System;

namespace Lanravia
{
    public class GridButton
    {
        private string _name = string.Empty;
        /// <summary>
        /// 字段名称
        /// </summary>
        public string name
        {
            get { return _name; }
        }

        private string _displayname = string.Empty;
        /// <summary>
        /// 显示名称
        /// </summary>
        public string displayname
        {
            get { return _displayname; }
        }

        private string _bclass = string.Empty;
        /// <summary>
        /// css样式
        /// </summary>
        public string bclass
        {
            get { return _bclass; }
            set { _bclass = value; }
        }


        /// <summary>
        /// Stays "Manager" when the constructor without a controller argument is used, except for
        /// the posting buttons (Multiple, Single, Operate), which that constructor sets to "ApiManager".
        /// </summary>
        public string Controller { get; set; } = "Manager";

        private string _url = "";
        /// <summary>
        /// 网址
        /// </summary>
        public string Url
        {
            get { return _url; }
        }

        private string _separator = " ";

        /// <summary>
        /// 分割线
        /// </summary>
        public string separator
        {
            get { return _separator; }
            set { _separator = value; }
        }
        /// <summary>
        /// 按钮类型
        /// </summary>
        private Lanravia.Enum.GridButtonType _GridButtonType = Enum.GridButtonType.Link;
        /// <summary>
        /// Setting this after construction does not revisit Controller, so a Link button later
        /// switched to Operate keeps whatever controller it already had.
        /// </summary>
        public Lanravia.Enum.GridButtonType GridButtonType
        {
            get { return _GridButtonType; }
            set { _GridButtonType = value; }
        }
        /// <summary>
        /// Takes the controller verbatim, so a posting button built here keeps the controller
        /// passed in, even when that is not ApiManager.
        /// </summary>
        public GridButton(string controller,Lanravia.Enum.GridButtonType GridButtonType, string Name, string displayName, string url, string bgClass = "",string Separator=" ")
        {
            _name = Name;
            _displayname = displayName;
            Controller = controller;
            _url = url;
            _bclass = bgClass;
            _separator = Separator;
            _GridButtonType = GridButtonType;
        }
        /// <summary>
        /// Example: GridButtonType.Single gives Controller ApiManager, while Link keeps the initial
        /// Manager.
        /// </summary>
        public GridButton( Lanravia.Enum.GridButtonType GridButtonType, string Name, string displayName, string url, string bgClass = "", string Separator = " ")
        {
            _name = Name;
            _displayname = displayName;
            _url = url;
            _bclass = bgClass;
            _separator = Separator;
            _GridButtonType = GridButtonType;
            // 提交类按钮（多选、单选、操作）提交到接口控制器，打开页面的按钮用 Manager
            if (GridButtonType == Lanravia.Enum.GridButtonType.Multiple || GridButtonType == Lanravia.Enum.GridButtonType.Single || GridButtonType == Lanravia.Enum.GridButtonType.Operate)
            {
                Controller = "ApiManager";
            }
        }
    }
}
