/*
 * Builds HTML fragments for links and images, attribute-encoding the values placed inside
 * attributes. Attr handles plain attribute values, and JsAttr handles values embedded in
 * single-quoted script inside an attribute. The two image builders choose among four markup
 * shapes, depending on whether a normal image and a hover image are given. They add a client-side
 * DrawImage resize call only when both dimensions are positive.
 */
using System.Web;

namespace Lanravia
{
    /// <summary>
    /// 链接帮助类
    /// </summary>
    public class LinkHelper
    {
        /// <summary>
        /// Concatenating with "" turns null into an empty string before encoding.
        /// </summary>
        private static string Attr(object value)
        {
            return HttpUtility.HtmlAttributeEncode(value + "");
        }
        /// <summary>
        /// Escapes for a JavaScript string first, then for the HTML attribute that holds the
        /// script, so the browser undoes them in the reverse order.
        /// </summary>
        private static string JsAttr(string value)
        {
            return HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(value ?? ""));
        }
        /// <summary>
        /// An empty or null url becomes a no-op script link; any other value is returned as text
        /// without encoding.
        /// </summary>
        public static string GetLinkUrl(object url)
        {
            var _url = url + "";
            if (string.IsNullOrEmpty(_url))
            {
                return "javascript:void(0);";
            }
            return url + "";
        }
        public static string GetLinkUrl(string path,object url)
        {
            var _url = url + "";
            if (string.IsNullOrEmpty(_url))
            {
                return "javascript:void(0);";
            }
            return path+ (url + "");
        }
        /// <summary>
        /// With width 100 and height 80, onload calls DrawImage(this,100,80); a zero in either
        /// dimension omits it. With no images the tag is hidden. With only a hover image, src comes
        /// from the blank img and onerror hides the tag by visibility while keeping its pixel size.
        /// With only img, a failed load hides the tag. With both, mouse events swap src between
        /// image and img.
        /// </summary>
        public static string GetImage(string className,string img="",string image="", int width = 0, int height = 0, string qtips = "")
        {
            string drawImage = "";
            if (width > 0 && height > 0)
            {
                drawImage = $" onload=\"javascript:DrawImage(this,{width},{height});\" ";
            }

            if (string.IsNullOrWhiteSpace(img))
            {
                if (string.IsNullOrWhiteSpace(image))
                {
                    return string.Format("<img src=\"\" border=\"0\" class=\"{0}\" onerror=\"javascript:this.style.display='none';this.onerror=null;\" style=\"display:none;\" {1} qtipsrc=\"{2}\">", Attr(className), drawImage, Attr(qtips));
                }
                return string.Format("<img border=\"0\" class=\"{0}\" onerror=\"javascript:this.style.visibility='hidden';this.style.width='{1}';this.style.height='{2}';this.onerror=null;\" {3} src=\"{4}\" qtipsrc=\"{5}\">", Attr(className), width + "px", height + "px", drawImage, Attr(img), Attr(qtips));
            }
            if (string.IsNullOrWhiteSpace(image))
            {
                return string.Format("<img border=\"0\" class=\"{0}\" onerror=\"javascript:this.style.display='none';this.onerror=null;\" {1} src=\"{2}\" qtipsrc=\"{3}\">", Attr(className), drawImage, Attr(img), Attr(qtips));
            }
            // The format slots are out of order: {4} fills qtipsrc and {5} restores img on mouse
            // out, so check the indexes when editing.
            return string.Format("<img border=\"0\" class=\"{0}\" onerror=\"javascript:this.style.display='none';this.onerror=null;\" {1} src=\"{2}\" onMouseOver=\"javascript:this.src='{3}';\" onMouseOut=\"javascript:this.src='{5}';\" qtipsrc=\"{4}\">", Attr(className), drawImage, Attr(img), JsAttr(image), Attr(qtips), JsAttr(img));
        }
        /// <summary>
        /// 获取图片代码
        /// </summary>
        /// <param name="groupId">循环里的第几个创建一个group</param>
        /// <param name="img">初始图片地址</param>
        /// <param name="image">鼠标移入图片地址</param>
        /// <returns></returns>
        public static string GetMultisimImage(string groupId,string img = "", string image = "", int width = 0, int height = 0,string qtips="")
        {
            // Same four cases as GetImage, with a fixed followMultisimTips class and the group id
            // written as a groupid attribute.
            string drawImage = "";
            if (width > 0 && height > 0)
            {
                drawImage = $" onload=\"javascript:DrawImage(this,{width},{height});\" ";
            }

            if (string.IsNullOrWhiteSpace(img))
            {


                if (string.IsNullOrWhiteSpace(image))
                {
                    return string.Format("<img src=\"\" border=\"0\" class=\"followMultisimTips\" groupid=\"{0}\" onerror=\"javascript:this.style.display='none';this.onerror=null;\" style=\"display:none;\" {1} qtipsrc=\"{2}\">", Attr(groupId), drawImage, Attr(qtips)); ;
                }
                return string.Format("<img border=\"0\" class=\"followMultisimTips\" groupid=\"{0}\" onerror=\"javascript:this.style.visibility='hidden';this.style.width='{3}';this.style.height='{4}';this.onerror=null;\" {1} src=\"{5}\" qtipsrc=\"{2}\">", Attr(groupId), drawImage, Attr(qtips), width + "px", height + "px", Attr(img));
            }
            if (string.IsNullOrWhiteSpace(image))
            {
                return string.Format("<img border=\"0\" class=\"followMultisimTips\" groupid=\"{0}\" onerror=\"javascript:this.style.display='none';this.onerror=null;\" {1} src=\"{2}\" qtipsrc=\"{3}\">", Attr(groupId), drawImage, Attr(img), Attr(qtips));
            }
            return string.Format("<img border=\"0\" class=\"followMultisimTips\" groupid=\"{0}\" onerror=\"javascript:this.style.display='none';this.onerror=null;\" {1} src=\"{2}\" onMouseOver=\"javascript:this.src='{3}';\" onMouseOut=\"javascript:this.src='{5}';\" qtipsrc=\"{4}\">", Attr(groupId), drawImage, Attr(img), JsAttr(image), Attr(qtips), JsAttr(img));
        }
        /// <summary>
        /// An empty url gives a no-op link that keeps class and title but drops target. Otherwise
        /// path is prefixed when given, and the href, target, class and title values are
        /// attribute-encoded.
        /// </summary>
        public static string GetLink(string title,object url,string target="",string className="",string tips="",string path="")
        {
            var _url = url + "";
            if (string.IsNullOrEmpty(_url))
            {
                return string.Format("<a href=\"javascript:void(0);\"{2} title=\"{1}\">{0}</a>",title,Attr(tips),string.IsNullOrEmpty(className)? "" : (" class=\"" + Attr(className) + "\" ")); ;
            } 
            if(!string.IsNullOrEmpty(path))
            {
                url = path + (url+"");
            }
            return string.Format("<a href=\"{1}\"{2}{3} title=\"{4}\">{0}</a>", title,Attr(url), string.IsNullOrEmpty(target) ? "" : (" target=\"" + Attr(target) + "\" "), string.IsNullOrEmpty(className) ? "" : (" class=\"" +  Attr(className) + "\" "),Attr(tips));
        }
    }
}
