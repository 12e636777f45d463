/*
 * Applies up to three password rules to one field of a model. Check reads the field and the
 * comparison field as strings, with null becoming empty. It then runs each rule whose message is
 * set: the two fields must differ, the password must not be a run of consecutive characters, and
 * it must not repeat one character. The rules are independent, so several failures can be passed
 * to one ResultModel.
 */
using System;

namespace Lanravia
{
    /// <summary>
    /// 密码验证
    /// </summary>
    public class PasswordValidator
    {
        public string compareid
        {
            get { return _compareid; }
            set { _compareid = value; }
        }

        public string onerrorcomparesame
        {
            get { return _onerrorcomparesame; }
            set { _onerrorcomparesame = value; }
        }

        public string onerrorcontinuechar
        {
            get { return _onerrorcontinuechar; }
            set { _onerrorcontinuechar = value; }
        }

        public string onerrorsamechar
        {
            get { return _onerrorsamechar; }
            set { _onerrorsamechar = value; }
        }



        private string _compareid = string.Empty;
        private string _onerrorcomparesame = string.Empty;

        private string _onerrorcontinuechar = string.Empty;
        private string _onerrorsamechar = string.Empty;

        /// <summary>
        /// 密码验证
        /// </summary>
        /// <param name="compareId"></param>
        /// <param name="onerrorComparesame"></param>
        /// <param name="onerrorContinuechar"></param>
        /// <param name="onerrorSamechar"></param>
        public PasswordValidator(string compareId, string onerrorComparesame = "", string onerrorContinuechar = "", string onerrorSamechar = "")
        {
            this._compareid = compareId;
            this._onerrorcomparesame = onerrorComparesame;
            this._onerrorcontinuechar = onerrorContinuechar;
            this._onerrorsamechar = onerrorSamechar;
        }

        #region 方法
        /// <summary>
        /// 验证
        /// </summary>
        /// <param name="rt"></param>
        /// <param name="name">字段ID</param>
        /// <param name="model">模型</param>
        /// <returns></returns>
        public ResultModel Check(ResultModel rt, string name, IModels model)
        {
            if (this != null)
            {
                string tmpV1 = (model.Get(name, false)?.ToString() ?? "");
                string tmpV2 = (model.Get(compareid, false)?.ToString() ?? "");
                //不能与哪个值一样
                if (!string.IsNullOrEmpty(compareid) && !string.IsNullOrEmpty(onerrorcomparesame) && string.Compare(tmpV1, tmpV2) == 0)
                {
                    // Equality uses culture-aware string.Compare, so two empty fields count as
                    // equal and fail this rule.
                    rt.Set(false, name + "_psw_onerrorcomparesame", this.onerrorcomparesame);
                }

                //不能连续字符
                if (!string.IsNullOrEmpty(this.onerrorcontinuechar) && isContinuousChar(tmpV1))
                {
                    // isContinuousChar returns true for an empty password, so an empty password
                    // fails this rule when the message is set.
                    rt.Set(false, name + "_psw_onerrorcontinuechar", this.onerrorcontinuechar);
                }

                //不能重复字符
                if (!string.IsNullOrEmpty(this.onerrorsamechar) && isSameChar(tmpV1))
                {
                    // isSameChar also returns true for an empty password, so an empty password
                    // fails here too when this message is set.
                    rt.Set(false, name + "_psw_onerrorsamechar", this.onerrorsamechar);
                }
            }
            return rt;
        }

        /// <summary>
        /// 检测字符串是否由连续的字符组成 比如123，abc
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool isContinuousChar(string str)
        {
            // Lowercasing first makes "ABC" and "abc" behave alike. tmp holds the previous
            // character code, with 0 meaning there is none yet.
            str = str.ToLower();
            int tmp = 0;
            for (int i = 0; i < str.Length; i++)
            {
                // Each character must be exactly one code above the one before it. "abc" passes
                // (97, 98, 99), "abd" fails at d, and descending "cba" fails. Empty and
                // one-character strings return true.
                if (str[i] != tmp + 1 && tmp != 0)
                {
                    return false;
                }
                tmp = (int)str[i];
            }
            return true;
        }

        /// <summary>
        /// 检测字符串是否由同一个字符组成 比如aa，11
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool isSameChar(string str)
        {
            str = str.ToLower();
            int tmp = 0;
            for (int i = 0; i < str.Length; i++)
            {
                // Each character must equal the one before it. "aaa" and "AaA" (after lowercasing)
                // return true, while "aab" returns false at b. Empty and one-character strings
                // also return true.
                if (str[i] != tmp && tmp != 0)
                {
                    return false;
                }
                tmp = (int)str[i];
            }
            return true;
        }
        #endregion
    }
}
