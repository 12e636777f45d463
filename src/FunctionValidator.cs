/*
 * Pairs script text, wrapped as a function taking val, with a server-side delegate for one field.
 * The constructor wraps the text and stores the delegate. Check runs the delegate against the
 * model. When the delegate returns false, Check passes false, a key ending in "_function_onerror"
 * and the stored message to the ResultModel.
 */
using Lanravia.Enum;

namespace Lanravia
{
    /// <summary>
    /// 自定义function验证
    /// </summary>
    public class FunctionValidator
    {
        /// <summary>
        /// 模型
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public delegate bool FunctionExecute(IModels model);

        private FunctionExecute _functionExecute;
        /// <summary>
        /// 控件名
        /// </summary>
        public string name
        {
            get
            {
                return _name;
            }
        }
        /// <summary>
        /// 方法
        /// </summary>
        public string fun
        {
            get { return _fun; }
            set { _fun = value; }
        }
        /// <summary>
        /// 提示
        /// </summary>
        public string onerror
        {
            get { return _onerror; }
            set { _onerror = value; }
        }

        /// <summary>
        /// Replacing or clearing this delegate changes what Check does. A null delegate makes Check
        /// skip the server-side test.
        /// </summary>
        public FunctionExecute functionExecute
        {
            get { return _functionExecute; }
            set { _functionExecute = value; }
        }


        private string _name = string.Empty;
        private string _fun = string.Empty;

        private string _onerror = string.Empty;

        /// <summary>
        /// 自定义验证
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="Fun"></param>
        /// <param name="onError"></param>
        /// <param name="functionExecute"></param>
        public FunctionValidator(string Name, string Fun, string onError, FunctionExecute functionExecute)
        {
            // For Fun "return val>0;" this produces "function(val){return val>0;}". Assigning fun
            // afterwards stores the text as given, without this wrapping.
            _fun = "function(val){" + Fun + "}";
            _name = Name;
            _onerror = onError;
            _functionExecute = functionExecute;
        }

        /// <summary>
        /// 验证
        /// </summary>
        /// <param name="rt"></param>
        /// <param name="name"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public ResultModel Check(ResultModel rt, string name, IModels model)
        {
            if (this != null)
            {
                // The check is gated on the name given to the constructor, but the error key uses
                // the name passed to Check.
                if (!string.IsNullOrEmpty(this.name) && functionExecute != null && !functionExecute(model))
                {
                    rt.Set(false, name + "_function_onerror", this.onerror);
                }
            }
            return rt;
        }
    }
}
