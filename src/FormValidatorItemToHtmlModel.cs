/*
 * Holds one form control's HTML along with its name, title, tip mode and tip-box ID. All of these
 * are set once by the constructor and read back through getters, and no public member can change
 * them afterwards.
 */
using Lanravia;
using Lanravia.Enum;
using System;

namespace Lanravia
{
    /// <summary>
    /// 表单验证项转换为html的模型
    /// </summary>
    public class FormValidatorItemToHtmlModel
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get
            {
                return _Title;
            }
            // This setter is private, so Title stays fixed after construction. The constructor
            // writes _Title directly rather than going through this setter.
            private set
            {
                _Title = value;
            }
        }
        /// <summary>
        /// 控件的Name
        /// </summary>
        public string name
        {
            get { return _Name; }
        }

        /// <summary>
        /// 控件的对应的html内容
        /// </summary>
        public string ControlHtml
        {
            get { return _ControlHtml; }
        }

        /// <summary>
        /// 提示框的ID
        /// </summary>
        public string TipsId
        {
            get { return _TipsId; }
        }

        /// <summary>
        /// 提示模式
        /// </summary>
        public Lanravia.Enum.FormTipMode Mode
        {
            get { return _Mode; }
        }


        private string _Title = string.Empty;
        private string _Name = string.Empty;
        private string _ControlHtml = string.Empty;
        private string _TipsId = string.Empty;
        /// <summary>
        /// This field has no initializer, so the enum's default value stands until the constructor
        /// assigns the mode passed in.
        /// </summary>
        private FormTipMode _Mode;
        /// <summary>
        /// 控件
        /// </summary>
        /// <param name="controlHtml">控件的html内容</param>
        /// <param name="name">别名,用于对应提示框</param>
        /// <param name="title">控件标题</param>
        /// <param name="mode">提示模式</param>
        /// <param name="tipsId">提示框的ID</param>
        public FormValidatorItemToHtmlModel(string controlHtml, string name, string title, FormTipMode mode, string tipsId)
        {
            // Arguments are stored without checks, so a null argument replaces the empty-string
            // default of its field.
            _ControlHtml = controlHtml;
            _Name = name;
            _Title = title;
            _TipsId = tipsId;
            _Mode = mode;
        }
    }
}
