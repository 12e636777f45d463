/*
 * Holds the settings for an AJAX-based check of one field and runs the server-side part of that
 * check. Request options such as URL, data, method, response type, timeout, async flag, callbacks,
 * buttons and messages are only stored and exposed here. Check uses just the name, the AjaxExecute
 * delegate and onerror. When the check fails, Check passes false, a key ending in "_ajax_onerror"
 * and the message to the ResultModel, then returns that same object.
 */
using Lanravia.Enum;

namespace Lanravia
{
    /// <summary>
    /// ajax验证
    /// </summary>
    public class ajaxValidator
    {
        /// <summary>
        /// 执行
        /// </summary>
        /// <param name="name"></param>
        /// <param name="model">模型</param>
        /// <returns>成功否</returns>
        public delegate bool AjaxExecute(string name, IModels model);
        /// <summary>
        /// This is the server-side test run by Check; it receives the field name passed to Check
        /// and the model.
        /// </summary>
        private AjaxExecute _ajaxExecute;

        /// <summary>
        /// 字段名
        /// </summary>
        public string name
        {
            get
            {
                return _name;
            }
        }
        /// <summary>
        /// 请求类型
        /// </summary>
        public AjaxValidatorFormType type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// 请求地址
        /// </summary>
        public string url
        {
            get { return _url; }
            set { _url = value; }
        }
        /// <summary>
        /// 请求数据
        /// </summary>
        public string data
        {
            get { return _data; }
            set { _data = value; }
        }
        /// <summary>
        /// 返回数据类型
        /// </summary>
        public AjaxValidatorDataType datatype
        {
            get { return _datatype; }
            set { _datatype = value; }
        }
        /// <summary>
        /// 超时时间
        /// </summary>
        public int timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }
        /// <summary>
        /// 是否以异步方式发送
        /// </summary>
        public bool async
        {
            get { return _async; }
            set { _async = value; }
        }

        /// <summary>
        /// 请求成功时执行
        /// </summary>
        public string success
        {
            get { return _success; }
            set { _success = value; }
        }
        /// <summary>
        /// 请求失败时执行
        /// </summary>
        public string error
        {
            get { return _error; }
            set { _error = value; }
        }
        /// <summary>
        /// 请求发送之前执行
        /// </summary>
        public string beforesend
        {
            get { return _beforesend; }
            set { _beforesend = value; }
        }


        /// <summary>
        /// 执行按钮
        /// </summary>
        public string buttons
        {
            get { return _buttons; }
            set { _buttons = value; }
        }

        /// <summary>
        /// 正在加载中的提示信息
        /// </summary>
        public string onwait
        {
            get { return _onwait; }
            set { _onwait = value; }
        }

        /// <summary>
        /// 出错的提示信息
        /// </summary>
        public string onerror
        {
            get { return _onerror; }
            set { _onerror = value; }
        }

        /// <summary>
        /// Unlike in FunctionValidator, a null delegate here makes Check fail instead of skipping
        /// the test.
        /// </summary>
        public AjaxExecute ajaxExecute
        {
            get { return _ajaxExecute; }
            set { _ajaxExecute = value; }
        }

        private string _name = string.Empty;
        /// <summary>
        /// The constructor's own defaults for post, json and async true match these initializers.
        /// timeout is not a constructor parameter, so it stays 100000 unless the property is set.
        /// </summary>
        private AjaxValidatorFormType _type = AjaxValidatorFormType.post;
        private string _url = string.Empty;
        private string _data = string.Empty;
        private AjaxValidatorDataType _datatype = AjaxValidatorDataType.json;
        private int _timeout = 100000;
        private bool _async = true;
        private string _success = string.Empty;
        private string _error = string.Empty;
        private string _beforesend = string.Empty;
        private string _buttons = string.Empty;

        private string _onwait = string.Empty;
        private string _onerror = string.Empty;

        /// <summary>
        /// Ajax验证
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="Url"></param>
        /// <param name="Data"></param>
        /// <param name="Buttons"></param>
        /// <param name="Success"></param>
        /// <param name="onWait"></param>
        /// <param name="onError"></param>
        /// <param name="ajaxExecute"></param>
        /// <param name="Async"></param>
        /// <param name="dataType"></param>
        /// <param name="formtype"></param>
        /// <param name="beforeSend"></param>
        /// <param name="Error"></param>
        public ajaxValidator(string strName, string strurl, string strdata, string Buttons,string Success,string onWait, string onError, AjaxExecute ajaxExecute, bool Async = true, AjaxValidatorDataType dataType = AjaxValidatorDataType.json, AjaxValidatorFormType formtype = AjaxValidatorFormType.post, string beforeSend = "", string Error = "")
        {
            // Each argument is stored as given. An empty strName disables Check, and the callback
            // strings Success, Error and beforeSend are kept as text.
            _name = strName;
            _type = formtype;
            _url = strurl;
            _data = strdata;
            _datatype = dataType;
            _ajaxExecute = ajaxExecute;
            _async = Async;

            _buttons = Buttons;
            _beforesend = beforeSend;
            _success = Success;
            _error = Error;
            _onwait = onWait;
            _onerror = onError;
        }


        #region 方法

        /// <summary>
        /// 验证
        /// </summary>
        /// <param name="rt"></param>
        /// <param name="name"></param>
        /// <param name="model">模型</param>
        /// <returns></returns>
        public ResultModel Check(ResultModel rt, string name, IModels model)
        {
            if (this != null)
            {
                // With a non-empty name, the field fails when no delegate is set or when the
                // delegate returns false. With an empty name nothing is checked, whether or not a
                // delegate is set.
                if (!string.IsNullOrEmpty(this.name) && (ajaxExecute == null || !ajaxExecute(name,model)))
                {
                    // The key uses the name passed to Check, for example "email_ajax_onerror",
                    // which may differ from the name stored at construction.
                    rt.Set(false, name + "_ajax_onerror", this.onerror);
                }
            }
            // rt is returned without any Set call when the check passes or is skipped.
            return rt;
        }
        #endregion
    }
}
