/*
 * Serves captcha images: each action makes a four-character code of numbers and letters, draws it
 * with a bundled font and stores it in session under the given name plus "code".
 */
using System.Web;
using System.Web.Mvc;
using System.Drawing;
using Lanravia.Enum;
using System.ComponentModel;

namespace Lanravia.Controllers
{
    /// <summary>
    /// 公共方法
    /// </summary>
    public class PublicController : Controller
    {

        [Description("验证码")]
        public ActionResult ValidateCode(string name, int width = 0, int height = 0)
        {
            // A blank name becomes "validate", so the code is stored as "validatecode".
            if (string.IsNullOrWhiteSpace(name))
                name = "validate";
            int codelen = 4;
            // A width or height of 1 or less falls back to 4 × 20 = 80 pixels wide and 24 high.
            if (width <= 1)
                width = codelen * 20;
            if (height <= 1)
                height = 24;
            string der = FileHelper.MapPath("~/Content/fonts/SOURCEHANSANSCN-REGULAR.TTF");
            string code = "";
            var ve = VerificationCodeHelper.BuilderPng(Color.Transparent, out code, VerificationCodeChar.NumberLetter, codelen, width, height, der);
            SessionHelper.Set(name + "code", code, 5);
            return ve;
        }


        [Description("验证码")]
        public ActionResult YzCode(string name, int width = 0, int height = 0)
        {
            if (string.IsNullOrWhiteSpace(name))
                name = "validate";
            int codelen = 4;
            if (width <= 1)
                width = codelen * 20;
            if (height <= 1)
                height = 24;
            string der = FileHelper.MapPath("~/Content/fonts/SOURCEHANSANSCN-REGULAR.TTF");
            string code = "";
            // Unlike ValidateCode, this draws a GIF on a light grey (240, 240, 240) background
            // instead of a transparent PNG.
            var ve = VerificationCodeHelper.BuilderGif(Color.FromArgb(240, 240, 240), out code, VerificationCodeChar.NumberLetter, codelen, width, height, der);
            SessionHelper.Set(name + "code", code, 5);
            return ve;
        }

        public class PublicModel
        {
            public string Title
            {
                get; set;
            }
            public HtmlString ScriptCss
            {
                get; set;
            }
            public HtmlString Content
            {
                get; set;
            }
        }
	}
}
