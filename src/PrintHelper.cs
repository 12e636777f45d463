/*
 * Builds ASP.NET MVC results that send a file, JSON, XML or a text response, and assembles
 * complete HTML notice pages that show a title, a message, an optional icon and an optional timed
 * redirect. Each die* method wraps its input in a FileContentResult, JsonResult or ContentResult.
 * The notice builders return strings that are finally passed to dieText, which serves them as
 * text/html. There are two notice styles: PrintTipsHtml wraps whatever body markup the caller
 * supplies, such as PrintTipsBody's fragment, while PrintFastTips fills a PrintFastTipsModel
 * through a callback and wraps PrintFastTipsBody's output itself. When a URL is given, each style
 * can redirect in two ways: a meta refresh tag in the head and a script in the body that runs once
 * per second.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.IO;
using System.Web.Mvc;
using Lanravia.Enum;

namespace Lanravia
{
    /// <summary>
    /// 打印助手
    /// </summary>
    public class PrintHelper
    {
        #region 输出文本文件

        /// <summary>
        /// 输出文本文件
        /// </summary>
        /// <param name="path"></param>
        /// <param name="fileName"></param>
        /// <param name="ContentType"></param>
        /// <returns></returns>
        public static ActionResult dieFile(
            string path,
            string fileName = null,
            string ContentType = "application/octet-stream",
            bool clear = true)
        {
            // File.ReadAllBytes reads the whole file into memory before the result exists, so a
            // missing file or an unreadable path throws here, when the method is called, rather
            // than later when MVC writes the response. The path passes through FileHelper.MapPath
            // before it is read, and the bytes are served under ContentType, which defaults to
            // application/octet-stream.
            ActionResult actionResult = new FileContentResult(System.IO.File.ReadAllBytes(FileHelper.MapPath(path)), ContentType);
            // A non-blank name becomes FileDownloadName, which makes MVC add a Content-Disposition
            // attachment header so the browser saves the bytes under that name. A null, empty or
            // whitespace name adds no such header. The cast cannot fail because actionResult was
            // just assigned a FileContentResult.
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                ((FileContentResult)actionResult).FileDownloadName = fileName;
            }
            // The returned result already holds the bytes, so nothing reads the disk again when
            // MVC executes it.
            return actionResult;
        }

        #endregion

        #region 输出文本文件

        /// <summary>
        /// 输出文本文件
        /// </summary>
        /// <param name="str"></param>
        /// <param name="fileName"></param>
        /// <param name="ContentType"></param>
        /// <returns></returns>
        public static ActionResult dieFile(
            byte[] str,
            string fileName = null,
            string ContentType = "application/octet-stream",
            bool clear = true)
        {
            // This overload works like the path overload, but the caller supplies the bytes, so
            // there is no file-system access. The caller's array is handed straight to
            // FileContentResult with the chosen content type.
            ActionResult actionResult = new FileContentResult(str, ContentType);
            // Blank names are skipped here by the same rule as in the path overload, so only a
            // real name produces a download prompt.
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                ((FileContentResult)actionResult).FileDownloadName = fileName;
            }
            return actionResult;
        }

        #endregion

        #region 输出JSON对象

        /// <summary>
        /// 输出JSON对象
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static ActionResult dieJson(object str, bool clear = true)
        {
            // GET requests are allowed, as for the other die* results.
            return new JsonResult()
            {
                ContentType = "application/json;charset=utf-8",
                Data = str,
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }

        #endregion

        #region 输出纯文本

        /// <summary>
        /// 输出纯文本
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static ActionResult dieText(string str, bool clear = true)
        {
            // Despite the method's name, the content type is text/html with UTF-8, so browsers
            // render the string as markup. PrintTips and PrintFastTips rely on this to display the
            // pages they build.
            return new ContentResult()
            {
                ContentType = "text/html;charset=utf-8",
                Content = str
            };
        }

        #endregion

        #region 输出Xml数据

        /// <summary>
        /// 输出Xml数据
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static ActionResult dieXml(string str, bool clear = true)
        {
            // The string is sent unchanged as text/xml with UTF-8. It is not parsed, so it is
            // never checked for well-formed XML here.
            return new ContentResult()
            {
                ContentType = "text/xml;charset=utf-8",
                Content = str
            };
        }

        #endregion

        #region 消息提示打印

        /// <summary>
        /// 消息提示打印
        /// </summary>
        /// <param name="title"></param>
        /// <param name="body"></param>
        /// <param name="url"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static ActionResult PrintTips(string title, string body, string url = "", long timeout = 0)
        {
            // Builds the full page with PrintTipsHtml and serves it through dieText, so the
            // response is text/html. The title, body, url and timeout are passed through
            // unchanged.
            return dieText(PrintTipsHtml(title, body, url, timeout));
        }

        /// <summary>
        /// 消息提示打印的html体
        /// </summary>
        /// <param name="title"></param>
        /// <param name="body"></param>
        /// <param name="url"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static string PrintTipsHtml(string title, string body, string url = "", long timeout = 0)
        {

            // The head is built one line at a time. The title is HTML-encoded, so a title such as
            // "A<B" is written as "A&lt;B" and appears as text instead of breaking the title
            // element.
            var str = new System.Text.StringBuilder()
            .AppendLine("<!DOCTYPE html>")
            .AppendLine("<html>")
            .AppendLine("<head>")
            .AppendLine("    <meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />")
            .AppendLine("    <title>" + HttpUtility.HtmlEncode(title) + "</title>");
            // Any non-blank url adds a meta refresh, whatever the timeout. With timeout 0 the
            // content becomes "0;URL=…" and the browser navigates at once. PrintFastTips, by
            // contrast, adds the tag only when its timeout is positive.
            if (!string.IsNullOrWhiteSpace(url))
            {
                // The url is attribute-encoded, so a double quote in it cannot end the content
                // attribute early. The long timeout is written in decimal; for example, timeout 5
                // and url /home give content="5;URL=/home", and the refresh fires after 5 seconds.
                str.AppendLine("    <meta http-equiv=\"refresh\" content=\"" + timeout + ";URL=" + HttpUtility.HtmlAttributeEncode(url) + "\" />");
            }
            // body is inserted as raw markup inside the form, so a fragment from PrintTipsBody
            // keeps its style block, its divs and its countdown script. Nothing in this method
            // encodes body.
            str.AppendLine("</head>")
            .AppendLine("<body>")
            .AppendLine("    <form id=\"form1\">")
            .AppendLine(body)
            .AppendLine("    </form>")
            .AppendLine("</body>")
            .AppendLine("</html>");
            // Each AppendLine ends with Environment.NewLine, so the returned page has one tag per
            // line, with body's own text in the middle.
            return str.ToString();
        }

        /// <summary>
        /// 消息提示打印的body体
        /// </summary>
        /// <param name="title"></param>
        /// <param name="body"></param>
        /// <param name="url"></param>
        /// <param name="timeout"></param>
        /// <param name="helloWord"></param>
        /// <param name="sendName"></param>
        /// <returns></returns>
        public static string PrintTipsBody(PrintTipsType printtipstype, string title, string body, string url = "", long timeout = 0, string helloWord = "", string sendName = "")
        {
            // PrintTipsBody returns only a fragment: a style block followed by nested divs. It has
            // no html, head or body tags, so it needs a wrapper such as PrintTipsHtml or PrintTips
            // to become a full page.
            var str = new System.Text.StringBuilder();
            // Append adds no line breaks, so the whole fragment comes out as a single line of
            // text.
            str.Append("    <style type=\"text/css\">");
            str.Append("       html{ margin:0 auto; padding:0;}");
            // Centres the content on a light-grey page with a 12px base font. These rules are
            // global, so they also affect the page that wraps the fragment.
            str.Append("       body{margin:0 auto;padding:0;font-size:12px;color:#000;font-family:'宋体';text-align:center;vertical-align:middle;background:#ececec;}");
            // The question class puts an embedded GIF at the left of its element and adds 40px of
            // left padding so the text clears the icon. The min-height keeps a short message as
            // tall as the icon.
            str.Append("       .question{ background:url(data:image/gif;base64,R0lGODlhIwAjANU/APHx8fu0BfmTA+Pf2ey2evbWsvzZCPvKB+O7j/rp1viJA+idTuHQvevr6+Hh4OiHKvPEkPmiNPu4Bfj4+O2lV//58fqsBPSZOPqiBP3rCfqlBPqoBPz8/O59EOqWNfiWEvmXA/u9BfmfBPiGA/SzDPKLCviOBO2RKfmZBPeEEvqpE/mcA/WeDveBA/SrCvOTDO2FDvKmDfmaBO2LHfy9NvCUDvi+CeSQP/eiB+bl5P77+PW4DPuwBPvABf///////yH5BAEAAD8ALAAAAAAjACMAAAb/wJ9wSCwaj8ikMAGhXE6wx4UCSSivusKjtjsYMmDDgVR7FHxXY+ES+xrEvd7B6yZdCmmhjxDzxuMSPYGAcm8xBGhKFQskcCESjyGSkJCTXiQUFUk6FDsGPZKSAaGipCEBPQY7FDpIBI2noaOjpbSxowaYRwVtEr48EsC/wb7EwsQGMXhEOic2xcPQPAHU0cXAByetQxAuB9PU0+ABNOU01BYB4+JjEEQPB+gB6fIbFT74Khrg6fTzBw+GFGBxSh41aht43MPHIiG/gwdZWPnRjYfFhA55JMSw0AcLGRYuarQ40oU7DhRs7NtncSUPC/bweRQhwgJLHi55hFjAgcMJ/wk2LQgVqmGoho4fVmjAMJToUAknOEyYEYApU6FWYXKUmRTFhqsWsqbrMGECDA0b0orYsFatBhBITYhAu7Yt2w0aYJTtgDbthhV+08oQ0TEFiLlpAQdWOqPsCRkaIkOGLBmDAKQKRGDQMDkyZ84nyi7AgQJDaQymU2NYESHChQgmQAgQcTr1aRw3yhJggQEE6t++MYhYAaKFAgWxZQj4jTo4BhYEyjKoMXs2zerDZSAVYGKFdRHYRbxgMIEDgAcoVnhfr17AChMdX7QA0Z69dxQPAPQEgOCFevvqxVaYCQLIUN9/K5SAgH4/TJDDCQWaIIOEMkwIggKtXXDBCC0IAM7ChCBWqMAJOUwghHn9xQYCCLGpKMAICrQAowkKsLiijSbUAAGDQkzQwAIl3HjhigIU2YIJSBZZo5AKlEBBAyYOYZ4DN5SgpAAKFPnilldmqWQJNzjA4xA+DlDlCFqiiWaRaqb5YgkLDADlET46ACSBbGqZp54tOClnlEZI1UAOCHhQgglt5rmmCR14gEAOUHKQhKA5OIDAAzAceuQISDIaBQIOQFpeGhMAMKgDDBCwgAeYzuDBAgQwEGoDAACahlSm5lCpA7z2Omutkh4RBAA7) left center no-repeat; padding-left:40px;padding-top:10px; min-height:35px;}");
            // The error class uses the same layout with a different embedded GIF. A paragraph gets
            // this class when printtipstype lowercases to "error".
            str.Append("       .error{background:url(data:image/gif;base64,R0lGODlhIwAjANU/AOkzM+DDw+w9PfWEhPrX1/NdXfBOTuloaPioqOvr6+Pi4vFVVfn4+O5FRfbDw/JZWfe0tPFRUfzn5+cpKeWZme1AQOHd3faQkPFsbP38/PZ6evR0dO9JSew6OuhUVPHx8f7y8us3N/mWlvf39+iOju9MTPRiYvRkZOd5efKYmOVgYP/6+udLS95wcN2kpOtNTelGRug2NvNhYeNHR/NnZ+Y9Peo+Pvefn+9cXPd/f+ji4utKSuFYWOWpqf///////yH5BAEAAD8ALAAAAAAjACMAAAb/wJ9wSCwaj8ikUHI74F4xGO5wkyivGQirsbmIEBDE7UJrsCCZq9GxwN0Ql9zmRNtschcxbeFQCzMXOAMiNCeGDyeIh3QigSRpSiAHGBcaJiYPmJeamZcPGhcYGCBJKzQYAzSbmqudmw80oTQrSAMYOTILMru6ury5u8C6oShHEDg5BcoLBczLzcrQztA5D31EDDsY0c/c093RzBo7DEQIOBsR0erqyuzrBe3x8Rs0CEQsGg8PEfz7DwYA/gsYcF/AfvsiaGAxxEGJRAb/PVhgIF2EBQtKyMBwkaLEfSUICEmxYKBAjCUcrMjBoUQDHARA0ODQIKPJBSl+ZMBAo0RG/4w/U/rwsWJDiAUEhoLAwcFAUIw0VGTI8CKXT6ALmiIYSnRA0qEEaBq4eFXXiwwMKjzgEIFthLYRGjS4wbUuAQEAGpSA6/ZBDAYMYux92yBuBAMlKghIUdcHgRATOghw+dZwib8jahjYvLkB5xIcQlSQUBfDBAAdGlTg3NmAjREjXugt4bI26AovvnI1hVoATdq1G7yAfYBDBeMckh+vEEE36aErMACo0AD58eQqRjAgUf16cuS6CUy4sFuGgOrIkzcgAThABerU5VLvoCGDYwATxg91gBq+avkBMJDBBzPI1cB556kWwwYExJDfaSlAAMCEihl43gwfTPUBBfEdaPCgYhNOGEIIIQIQQgepGdhACBRk+AMDOsDwXgcV0PheCHidKACOqJ0omo0VhACDDuXo9IELAgBJI40C7Ljje06KNmONAvTgohAjJNACkEG+p9iTXoLp5YkoJDACEQNawINkUTbZZpM44ghnBzxYcOUQDCSgZggxuNlnn03+6acAMYSgggUJFFlElha0cCKKHcQAKYqSTmoiCoieeUQGWSrgggcnooYaiqJCCoAHLihgJiSbdmoBBTOMSGIHPZIYwgwUWKDqCKwmwcAHCSigQAAkHOBBDVF4cAAJAQibwAeKqsEpsMIKa8G11ar6Aa9IBAEAOw==) left center no-repeat;padding-left:40px;padding-top:10px; min-height:35px;}");
            // The success class uses the same layout again with its own embedded GIF. It is
            // selected for PrintTipsType.Success.
            str.Append("       .success{background:url(data:image/gif;base64,R0lGODlhIwAjANU/AKvSNdfoVPz9/PPz87PWObnPRHy5IdTbxOPtzNzpwJHEKp7MMIzBKKLNMdTkr7zLkJvKLuLi4MPYlJq4Ruzs7JSzOavEZIW+JfL36OrzYsfUpKG8VMfhjHu2IsLdQ5XGSIO0JqbQM/j494O9JJa5LrbYa7TXfprCLnW1IarSb4m+KqvFPJbHLKa+YH+7IrLNQoi/Jn25LYG8I42vK4qwKoeyKIe1J6O/Na3CcrHIbrrOf7DUN4e6J+v02/r89////yH5BAEAAD8ALAAAAAAjACMAAAb/wJ9wSCwaj8ikECPJbSazySYnwSivAseGVAgEMmBvgTRxCK7GxOb1DXjehLen/dok0EKBZOX1EP6AgXFeKxJnSj4WXR47jY6PkHMFFj5JAooBBJCbmwQBk4dGOl0ApaanqKmfOkcJfKmwsaUBK3dEPhMesrAhvakeE5VDGgUevcfIycrJHgUaRLnL0g0cPSULCw0NyMBDCDc72uLj5NoYPj4I2OQ7NwhCEi/l8w3YHALoDiwQ2eMvEj8uEcBGsKBBCC/Q+cDwQcE+gwQsCBAwYQeEixgzZmSRQKGECw41QtgxQYCICg1EXmTBsmUJhT1UwHC4L2ODCiJEzFjQsieL/wUcWCgY2kNhihEzfbKEMCNnBaVCFTjw0SMFDBMKExgYwWAoVJwiJkQdSvaDQh8JzqH7YOBCV7JwWUzI2eIEXLImRJz12MGF27tkT7TI+eAEg8OIGcD4MPUshhgdZMBITPnEg5wHSFA+DEOGgQ8IFJpAYUDyZsQkDogQQGGCTBiwY49wYaBDCgw9UJBGGrs3DBUTKEwc8ICEbxgXLsw2gCLGB9IuRlw4DpvEgwFnRESowCO59+QjZNA2QL609O/eeVSIICLPAA0kRsifP1+8i/suZNDfT0ID9iEiUICDDTIUaKCB+N134II24EBBe0MIMEAEG9iQ4IUYYmjDBhH8R21EgBTaUN6IJJZowIYRPHgEiDjUAIKJMIJQAw4pQmiESRREoMEEIHQAY3kdgDCBBjWGciOIETwwAQ09duDkkyDQMMEDERSJhggD5BjBAQ+0sEEFM1SwQQsPHFAlBQPYiIZJWVbp5ptnpmkkEUEAADs=) left center no-repeat;padding-left:40px;padding-top:10px; min-height:35px;}");
            // Ends the style block. If a page contains two of these fragments, the rules are
            // emitted twice, and the later copy wins for identical selectors.
            str.Append("    </style>");
            // Outer grey frame with 35px padding on every side. Its min-width of 470px stops
            // narrow windows from squeezing the card below it.
            str.Append("        <div style=\"width:auto !important;width:100%;min-width:470px;height:auto !important;background:#ececec;padding:35px 35px 35px 35px;text-align:center;Border-radius:5px;-moz-border-radius:5px; -webkit-border-radius:5px;\">");
            // White card, centred and left-aligned, up to 600px wide and at least 450px tall, with
            // a 14px font for all nested text.
            str.Append("           <div style=\"background:#fff;min-width:400px;width:90%;max-width:600px;height:auto !important;height:450px;min-height:450px;margin:0 auto;text-align:left;Border-radius:5px;-moz-border-radius:5px; -webkit-border-radius:5px;font-size:14px; font-family:'lucida Grande',Verdana;line-height:1.5;\">");

            // Blue title bar with only its top corners rounded, so it sits flush against the top
            // of the card's rounded edge.
            str.Append("               <div style=\"background:#518bcb;padding:4px 6px;border-top-left-radius:5px;Border-top-right-radius:5px;-moz-border-radius-topleft:5px;-moz-border-radius-topright:5px;-webkit-border-top-left-radius:5px;-webkit-border-top-right-radius:5px;\">");
            // Inner bar that holds the heading. The darker bottom border separates it from the
            // content area below.
            str.Append("\t               <div style=\"zoom:1;padding:15px 35px 10px; overflow:hidden; background:#518bcb; border-bottom:1px solid #467ec3;\">");
            // The title is HTML-encoded here as in PrintTipsHtml, so it always displays as plain
            // text in the white heading.
            str.Append("\t\t                <h1 style=\"color:#fff; font-size:16px;line-height:25px; font-weight:bold; margin:0 0 0 -10px;\">" + HttpUtility.HtmlEncode(title) + "</h1>");
            str.Append("\t\t                <div sytle=\"clear:left;\"></div>");
            str.Append("\t               </div>");
            str.Append("               </div>");

            // None gets no class, so its body paragraph carries no icon.
            string clothstyle = "";
            // Every type except None becomes a class named after its enum member in lower case.
            // For example, PrintTipsType.Error yields " class=\"error\" ", which matches the
            // .error rule above and shows that icon.
            if (printtipstype != PrintTipsType.None)
            {
                // This relies on enum member names matching CSS class names. Info, for instance,
                // becomes class "info", which has no rule in this style block, so it shows no
                // icon. The surrounding spaces keep the attribute apart from the style attribute
                // that comes before it in the p tag.
                clothstyle = " class=\"" + printtipstype.ToString().ToLower() + "\" ";
            }
            // Content area. Its 60px bottom padding leaves room above the right-aligned signature
            // block that closes the card.
            str.Append("             <div style=\"padding:35px 35px 60px 35px;color:#313131;line-height:20px;font-size:14px;\">\t");
            // The greeting heading is written only when helloWord is non-blank, and its text is
            // inserted as given.
            if (!string.IsNullOrWhiteSpace(helloWord))
            {
                str.Append("                   <h2 style=\"font-size:12px;font-weight:bold;margin:5px 0;\">" + helloWord + "</h2>");
            }
            // The message paragraph carries the icon class chosen above. body goes in as given, so
            // inline markup inside it is rendered.
            str.Append("                   <p style=\"margin:20px 0;\" " + clothstyle + ">" + body + "</p>");
            str.Append("                   <br>");
            // The countdown block depends only on url being non-blank. timeout is not checked, so
            // timeout 0 shows "0" and redirects on the first tick of the script.
            if (!string.IsNullOrWhiteSpace(url))
            {
                // The notice puts the starting timeout in a span with id "timeout", which the
                // script rewrites each second. The link's href is attribute-encoded, so the user
                // can follow the url by hand.
                str.Append("\t           <p class=\"btn\" style=\"margin:20px 0;font-size:12px;text-align:center;\">系统会在<span id=\"timeout\">" + timeout + "</span>秒内自动跳转，<a href=\"" + HttpUtility.HtmlAttributeEncode(url) + "\">如果没有自动跳转请点击此处!</a></p>");
                // The script is written inline in the fragment, because the fragment has no head
                // of its own to hold it.
                str.Append("<script type=\"text/javascript\" language=\"javascript\">");
                // The long timeout becomes a JavaScript number literal, so the script counts down
                // from the same value that the notice shows.
                str.Append("    var timeout=" + timeout + ";");
                // The callback runs every 1000 ms. The interval is never cleared, so it keeps
                // running until the browser leaves the page.
                str.Append("    setInterval(function(){");
                // The redirect check comes before the display update and the decrement. With
                // timeout=3, ticks one to three show 3, 2 and 1; the fourth tick, about 4 seconds
                // in, finds 0 and navigates. Negative values also pass <=0, so later ticks set
                // location again until the page unloads.
                str.Append("    \tif(timeout<=0){");
                // JavaScriptStringEncode escapes quotes and backslashes in the url, so it stays
                // inside the double-quoted string literal.
                str.Append("\t        window.location.href=\"" + HttpUtility.JavaScriptStringEncode(url) + "\";");
                str.Append("\t    }");
                // Writes the current value into the span before the decrement, so the span shows
                // the number the check has just tested.
                str.Append("\t    window.document.getElementById(\"timeout\").innerHTML=timeout;");
                // Counts down by one per tick. After the redirect tick the value keeps going below
                // zero, because nothing stops the interval.
                str.Append("\t    timeout=timeout-1;");
                str.Append("    },1000);");
                str.Append("</script>");
            }
            str.Append("                   <br>");
            // Right-aligned grey signature area. It is always emitted and stays empty when
            // sendName is blank.
            str.Append("\t               <div style=\"padding-top:20px;text-align:right;color:#999;line-height:18px;font-size:14px;\">");
            // The sender name and the date appear together only when sendName is non-blank.
            // Without a sender, no date is shown either.
            if (!string.IsNullOrWhiteSpace(sendName))
            {
                str.Append("\t                    <p style=\"margin:5px 0;\">" + sendName + "</p>");
                // The date comes from TimeHelper.Now in yyyy/MM/dd format. In a .NET custom
                // format, "/" is the current culture's date separator, so a culture that uses "-"
                // prints the date with dashes.
                str.Append("\t                    <p style=\"margin:5px 0;\">" + TimeHelper.Now.ToString("yyyy/MM/dd") + "</p>");
            }
            // Closes the signature area, the content area, the card and the outer frame, in the
            // reverse of the order they were opened. The title-bar divs were already closed in
            // their own block.
            str.Append("\t               </div>");
            str.Append("               </div>");
            str.Append("           </div>");
            str.Append("        </div>");


            // Returns the fragment as one unbroken line, ready to be passed as body to
            // PrintTipsHtml or PrintTips.
            return str.ToString();

        }

        /// <summary>
        /// 快速的消息提示打印的body体
        /// </summary>
        /// <param name="printtipstype"></param>
        /// <param name="title"></param>
        /// <param name="body"></param>
        /// <param name="url"></param>
        /// <param name="timeout"></param>
        /// <param name="copyrightName"></param>
        /// <param name="copyrightUrl"></param>
        /// <returns></returns>
        public static string PrintFastTipsBody(PrintTipsType printtipstype, string title, string body, string url = "", long timeout = 0 , string copyrightName = "", string copyrightUrl = "")
        {
            // Convenience overload that copies each positional argument onto a fresh model and
            // delegates to the callback overload. GoHomeText, JumpNowText and AutoJumpText keep
            // their built-in defaults because no parameter sets them.
            return PrintFastTipsBody(
                x =>
                {
                    // Each Set method assigns its property and returns the same instance, so the
                    // calls chain. Their order does not matter because each one sets a different
                    // property.
                    x.SetPrintTipsType(printtipstype)
                     .SetTitle(title)
                     .SetBody(body)
                     .SetUrl(url)
                     .SetTimeout(timeout)
                     .SetCopyrightName(copyrightName)
                     .SetCopyrightUrl(copyrightUrl);
                });
        }

        /// <summary>
        /// 快速的消息提示打印的body体
        /// </summary>
        /// <param name="option"></param>
        /// <returns></returns>
        public static string PrintFastTipsBody(Action<PrintFastTipsModel> option)
        {
            // A new model starts with its declared defaults: empty strings, Timeout 0, and the
            // built-in button and countdown texts. The callback then overrides whatever it
            // chooses.
            var model = new PrintFastTipsModel();
            // A null option is allowed and renders the defaults alone. With no Url, the result has
            // no countdown and no jump button, only the home button.
            if (option != null)
            {
                // The callback changes the same instance that is rendered next. An exception
                // thrown inside it passes straight to the caller, and nothing is rendered.
                option(model);
            }
            // Rendering is delegated to the model overload, so every entry point produces the same
            // markup for the same settings.
            return PrintFastTipsBody(model);
        }

        /// <summary>
        /// 快速的消息提示打印的body体
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static string PrintFastTipsBody(PrintFastTipsModel model)
        {
            // A null model skips everything and returns an empty string: no style block and no
            // markup.
            var str = new System.Text.StringBuilder();
            if (model != null)
            {
                // Verbatim strings with doubled quotes hold the CSS for the card, heading,
                // countdown line and buttons, plus breakpoints at 768px and 480px that shrink the
                // body padding and the heading. The .success, .error and .info .btn rules recolour
                // buttons inside an element with that class.
                str.Append(@"<style type=""text/css"">")
                  .Append(@"*{box-sizing:border-box;margin:0;padding:0;font-family:宋体;-webkit-font-smoothing:antialiased}")
                  .Append(@"body{padding:70px 0;background:#edf1f4;font-weight:400;font-size:1pc;-webkit-text-size-adjust:none;color:#333}")
                  .Append(@"a{outline:0;color:#3498db;text-decoration:none;cursor:pointer}")
                  .Append(@".system-message{margin:20px 5%;padding:40px 20px;background:#fff;box-shadow:1px 1px 1px hsla(0,0%,39%,.1);text-align:center}")
                  .Append(@".system-message h1{margin:0;margin-bottom:9pt;color:#444;font-weight:400;font-size:40px}")
                  .Append(@".system-message .jump,.system-message .image{margin:20px 0;padding:0;padding:10px 0;font-weight:400}")
                  .Append(@".system-message .jump{font-size:14px}")
                  .Append(@".system-message .jump a{color:#333}")
                  .Append(@".system-message p{font-size:9pt;line-height:20px}")
                  .Append(@".system-message .btn{")
                  .Append(@"display:inline-block;")
                  .Append(@"margin:5px 10px;")
                  .Append(@"padding:0px 15px;")
                  .Append(@"width:auto;min-width:138px;")
                  .Append(@"height:32px;")
                  .Append(@"border:1px solid #44a0e8;")
                  .Append(@"border-radius:30px;")
                  .Append(@"color:#44a0e8;")
                  .Append(@"text-align:center;")
                  .Append(@"font-size:16px;")
                  .Append(@"line-height:32px;vertical-align: middle;")
                  .Append(@"}")
                  .Append(@".success .btn{border-color:#69bf4e;color:#69bf4e}")
                  .Append(@".error .btn{border-color:#ff8992;color:#ff8992}")
                  .Append(@".info .btn{border-color:#3498db;color:#3498db}")
                  .Append(@".copyright p{width:100%;color:#919191;text-align:center;font-size:10px}")
                  .Append(@".system-message .btn-grey{border-color:#bbb;color:#bbb}")
                  .Append(@".clearfix:after{clear:both;display:block;visibility:hidden;height:0;content:'.'}")
                  .Append(@"@media(max-width:768px){body{padding:20px 0}}")
                  .Append(@"@media(max-width:480px){.system-message h1{font-size:30px}}")
                  .Append(@"</style>");
                // img stays empty for any type without a case below, such as None. In that case
                // the image div is emitted with no picture in it.
                string img = "";
                // Chooses one of three embedded SVG data URIs by PrintTipsType. The value goes
                // straight into an img src, so the page needs no separate image request.
                switch (model.PrintTipsType)
                {
                    case PrintTipsType.Error:
                        // Icon shown for PrintTipsType.Error.
                        img = "data:image/svg+xml;base64,PD94bWwgdmVyc2lvbj0iMS4wIiBlbmNvZGluZz0iVVRGLTgiIHN0YW5kYWxvbmU9Im5vIj8+Cjxzdmcgd2lkdGg9IjEwMDBweCIgaGVpZ2h0PSIxMDAwcHgiIHZpZXdCb3g9IjAgMCAxMDAwIDEwMDAiIHZlcnNpb249IjEuMSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIiB4bWxuczp4bGluaz0iaHR0cDovL3d3dy53My5vcmcvMTk5OS94bGluayI+CiAgICA8IS0tIEdlbmVyYXRvcjogU2tldGNoIDMuNy4xICgyODIxNSkgLSBodHRwOi8vd3d3LmJvaGVtaWFuY29kaW5nLmNvbS9za2V0Y2ggLS0+CiAgICA8dGl0bGU+R3JvdXAgMzwvdGl0bGU+CiAgICA8ZGVzYz5DcmVhdGVkIHdpdGggU2tldGNoLjwvZGVzYz4KICAgIDxkZWZzPjwvZGVmcz4KICAgIDxnIGlkPSJQYWdlLTIiIHN0cm9rZT0ibm9uZSIgc3Ryb2tlLXdpZHRoPSIxIiBmaWxsPSJub25lIiBmaWxsLXJ1bGU9ImV2ZW5vZGQiPgogICAgICAgIDxnIGlkPSJHcm91cC0zIj4KICAgICAgICAgICAgPHBhdGggZD0iTTgxMS43NjY2MDYsMjk2LjYwNzAyOSBDNzI1LjUxNjQwNCwyOTYuNjA3MDI5IDY1NS42NTc2NDMsMjI2Ljc0ODI2OSA2NTUuNjU3NjQzLDE0MC40OTgwNjYgQzY1NS42NTc2NDMsMTAxLjY2NTk2MSA2NzAuMzkwNDI2LDY2LjU0MTQ0NSA2OTMuOTA0MzM5LDM5LjIyMjM3NjkgQzYzNC4wOTUwOTIsMTMuOTUyMjM4OSA1NjguNDMxNzYsMCA0OTkuNTQ4NjgxLDAgQzIyMy42MjYwODksMCAwLDIyMy43MjM2NTcgMCw0OTkuNTQ4NjggQzAsNzc1LjQ3MTI3MSAyMjMuNjI2MDg5LDk5OS4wOTczNjEgNDk5LjU0ODY4MSw5OTkuMDk3MzYxIEM3NzUuNDcxMjczLDk5OS4wOTczNjEgOTk5LjA5NzM2Miw3NzUuNDcxMjcyIDk5OS4wOTczNjEsNDk5LjU0ODY4IEM5OTkuMDk3MzYxLDQwNS45ODA4NzEgOTcyLjg1MTU0MSwzMTguNjU3NDIgOTI4LjA2Nzc4MywyNDMuNzI1MTE3IEM4OTkuNDgwMzI5LDI3NS45MjI1OTEgODU4LjIwOTAyMiwyOTYuNjA3MDI4IDgxMS43NjY2MDYsMjk2LjYwNzAyOSBaIiBpZD0iU2hhcGUiIGZpbGw9IiNGRkM0QzgiPjwvcGF0aD4KICAgICAgICAgICAgPHBhdGggZD0iTTIzOC42NzUyOTEsNzY3LjI1NjkxNiBDMjMyLjQ2ODcxNyw3ODAuNDcwNzYgMjM4LjE0ODQ0NCw3OTYuMjIyMTkzIDI1MS4zNTU2NTUsODAyLjQwNDEzMSBDMjY0LjQ3ODUzMyw4MDguNTYyMzc5IDI4MC4yMjE0MzgsODAyLjkzMTkyNyAyODYuNDU1NDkxLDc4OS43NzMwNDEgQzI4OS4wOTkyMDcsNzg0LjI0OTY2NCAzNTIuMzI5NTEzLDY1NC45NDE2MDkgNDk5LjA5ODQxNCw2NTQuOTQxNjA5IEM2NTkuMjQwMzUxLDY1NC45NDE2MDkgNzA4Ljg2OTI1Nyw3ODQuMTcxMDE1IDcxMC45MjkyNzEsNzg5LjY2NTAxOCBDNzE1Ljk3NDEyNiw4MDMuMzMxOCA3MzEuMDgxMjEyLDgxMC4zMDg3NDggNzQ0Ljc4Nzc5Miw4MDUuMzkyNzYyIEM3NTguNDQ2MDQ2LDgwMC4zOTYyMzIgNzY1LjUyMjQ4OCw3ODUuMzMxNzg2IDc2MC41ODA5MTcsNzcxLjY0MTMxNiBDNzU5Ljk0OTgzNyw3NjkuOTgwMjI4IDY5Ny4xMzgzNTcsNjAyLjExMjc2NCA0OTkuMDk4NDEzLDYwMi4xMTI3NjQgQzMxOC4yMDI4MjksNjAyLjExMjc2NCAyNDEuODIwMjcxLDc2MC41MTk3MDMgMjM4LjY3NTI5MSw3NjcuMjU2OTE2IiBpZD0iU2hhcGUiIGZpbGw9IiNGRjg5OTIiPjwvcGF0aD4KICAgICAgICAgICAgPGcgaWQ9Ikdyb3VwIiB0cmFuc2Zvcm09InRyYW5zbGF0ZSgyNjcuMzg4ODEzLCAzNDAuNTc5MTgxKSIgZmlsbD0iI0ZGODk5MiI+CiAgICAgICAgICAgICAgICA8cGF0aCBkPSJNNjcuODM0NzY4MiwxMzUuNjQ2MTQ5IEMxMDUuMjk4ODc2LDEzNS42NDYxNDkgMTM1LjY2OTUzNiwxMDUuMjgwNzI1IDEzNS42Njk1MzYsNjcuODIzMDc0NyBDMTM1LjY2OTUzNiwzMC4zNjU0MjQ5IDEwNS4yOTg4NzYsMCA2Ny44MzQ3NjgyLDAgQzMwLjM3MDY2MDIsMCAwLDMwLjM2NTQyNDkgMCw2Ny44MjMwNzQ3IEMwLDEwNS4yODA3MjUgMzAuMzcwNjYwMiwxMzUuNjQ2MTQ5IDY3LjgzNDc2ODIsMTM1LjY0NjE0OSBaIiBpZD0iT3ZhbC0xIj48L3BhdGg+CiAgICAgICAgICAgICAgICA8ZWxsaXBzZSBpZD0iT3ZhbC0xLUNvcHkiIGN4PSIzOTYuNzAzNDkiIGN5PSI2Ny44MjMwNzQ3IiByeD0iNjcuODM0NzY4MiIgcnk9IjY3LjgyMzA3NDciPjwvZWxsaXBzZT4KICAgICAgICAgICAgPC9nPgogICAgICAgICAgICA8ZyBpZD0iR3JvdXAtMiIgdHJhbnNmb3JtPSJ0cmFuc2xhdGUoNjcxLjMxNDc0MSwgMC4wMDAwMDApIj4KICAgICAgICAgICAgICAgIDxwYXRoIGQ9Ik0xNDAuNTgyOTcyLDAgQzYzLjAxNjMzMSwwIDAuMDg0OTA2MjM3Myw2Mi45MzE0MjU3IDAuMDg0OTA1MjYxNCwxNDAuNDk4MDY2IEMwLjA4NDkwNDI4NTYsMjE4LjA2NDcwNiA2My4wMTYzMzEsMjgwLjk5NjEzMiAxNDAuNTgyOTcyLDI4MC45OTYxMzMgQzIxOC4xNDk2MTMsMjgwLjk5NjEzNCAyODEuMDgxMDM4LDIxOC4wNjQ3MDcgMjgxLjA4MTAzOCwxNDAuNDk4MDY2IEMyODEuMDgxMDM4LDYyLjkzMTQyNDggMjE4LjE0OTYxMiwwIDE0MC41ODI5NzIsMCBMMTQwLjU4Mjk3MiwwIFoiIGlkPSJTaGFwZSIgZmlsbD0iI0ZGODk5MiI+PC9wYXRoPgogICAgICAgICAgICAgICAgPHBhdGggZD0iTTE0MC44NzgwOSwyMjcuMDM0MzMxIEMxMzIuOTM0MzA3LDIyNy4wMzQzMzEgMTI2LjQ5NDAyNCwyMjAuNjA4MjQgMTI2LjQ5NDAyNCwyMTIuNjgwNzUgQzEyNi40OTQwMjQsMjA0Ljc1MjI3OCAxMzIuOTM0MzA3LDE5OC4zMjUyMDMgMTQwLjg3ODA5LDE5OC4zMjUyMDMgQzE0OC44MjE4NzIsMTk4LjMyNTIwMyAxNTUuMjYyMTU1LDIwNC43NTIyNzggMTU1LjI2MjE1NSwyMTIuNjgwNzUgQzE1NS4yNjIxNTUsMjIwLjYwODI0IDE0OC44MjE4NzIsMjI3LjAzNDMzMSAxNDAuODc4MDksMjI3LjAzNDMzMSBMMTQwLjg3ODA5LDIyNy4wMzQzMzEgWiIgaWQ9IlBhdGgiIGZpbGw9IiNGRkZGRkYiPjwvcGF0aD4KICAgICAgICAgICAgICAgIDxwYXRoIGQ9Ik0xNDAuODc4MDksMTc5LjE4NjIyMiBDMTMyLjkzNDMwNywxNzkuMTg2MjIyIDEyNi40OTQwMjQsMTcyLjc2MDEzMSAxMjYuNDk0MDI0LDE2NC44MzE2NTggTDEyNi40OTQwMjQsNjkuMTM1NDQwMyBDMTI2LjQ5NDAyNCw2MS4yMDc5NTA4IDEzMi45MzQzMDcsNTQuNzgwODc2NSAxNDAuODc4MDksNTQuNzgwODc2NSBDMTQ4LjgyMTg3Miw1NC43ODA4NzY1IDE1NS4yNjIxNTUsNjEuMjA3OTUwOCAxNTUuMjYyMTU1LDY5LjEzNTQ0MDMgTDE1NS4yNjIxNTUsMTY0LjgzMTY1OCBDMTU1LjI2MjE1NSwxNzIuNzYwMTMxIDE0OC44MjE4NzIsMTc5LjE4NjIyMiAxNDAuODc4MDksMTc5LjE4NjIyMiBaIiBpZD0iUGF0aCIgZmlsbD0iI0ZGRkZGRiI+PC9wYXRoPgogICAgICAgICAgICA8L2c+CiAgICAgICAgPC9nPgogICAgPC9nPgo8L3N2Zz4=";
                        break;
                    case PrintTipsType.Success:
                        // Icon shown for PrintTipsType.Success.
                        img = "data:image/svg+xml;base64,PD94bWwgdmVyc2lvbj0iMS4wIiBlbmNvZGluZz0iVVRGLTgiIHN0YW5kYWxvbmU9Im5vIj8+Cjxzdmcgd2lkdGg9IjEwMDBweCIgaGVpZ2h0PSIxMDAwcHgiIHZpZXdCb3g9IjAgMCAxMDAwIDEwMDAiIHZlcnNpb249IjEuMSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIiB4bWxuczp4bGluaz0iaHR0cDovL3d3dy53My5vcmcvMTk5OS94bGluayI+CiAgICA8IS0tIEdlbmVyYXRvcjogU2tldGNoIDMuNy4xICgyODIxNSkgLSBodHRwOi8vd3d3LmJvaGVtaWFuY29kaW5nLmNvbS9za2V0Y2ggLS0+CiAgICA8dGl0bGU+R3JvdXAgMjwvdGl0bGU+CiAgICA8ZGVzYz5DcmVhdGVkIHdpdGggU2tldGNoLjwvZGVzYz4KICAgIDxkZWZzPjwvZGVmcz4KICAgIDxnIGlkPSJQYWdlLTEiIHN0cm9rZT0ibm9uZSIgc3Ryb2tlLXdpZHRoPSIxIiBmaWxsPSJub25lIiBmaWxsLXJ1bGU9ImV2ZW5vZGQiPgogICAgICAgIDxnIGlkPSJHcm91cC0yIj4KICAgICAgICAgICAgPHBhdGggZD0iTTkyOC40MjQwNDksMjQzLjgxODY3OSBDODk5LjgyNTYyMiwyNzYuMDI4NTEyIDg1OC41Mzg0NzEsMjk2LjcyMDg5IDgxMi4wNzgyMjcsMjk2LjcyMDg5MSBDNzI1Ljc5NDkxNSwyOTYuNzIwODkxIDY1NS45MDkzMzcsMjI2LjgzNTMxMyA2NTUuOTA5MzM3LDE0MC41NTIgQzY1NS45MDkzMzcsMTAxLjcwNDk4OSA2NzAuNjQ3Nzc2LDY2LjU2Njk4ODkgNjk0LjE3MDcxNSwzOS4yMzc0MzM2IEM2MzQuMzM4NTA5LDEzLjk1NzU5NDkgNTY4LjY0OTk2OSw1LjY4NDM0MTg5ZS0xNCA0OTkuNzQwNDQ3LDUuNjg0MzQxODllLTE0IEMyMjMuNzExOTM0LDUuNjg0MzQxODllLTE0IDAsMjIzLjgwOTU0IDAsNDk5Ljc0MDQ0NyBDMCw3NzUuNzY4OTU5IDIyMy43MTE5MzQsOTk5LjQ4MDg5NCA0OTkuNzQwNDQ3LDk5OS40ODA4OTQgQzc3NS43Njg5NjEsOTk5LjQ4MDg5NCA5OTkuNDgwODk1LDc3NS43Njg5NiA5OTkuNDgwODk0LDQ5OS43NDA0NDcgQzk5OS40ODA4OTQsNDA2LjEzNjcxOCA5NzMuMjI1LDMxOC43Nzk3NDYgOTI4LjQyNDA0OSwyNDMuODE4Njc5IEw5MjguNDI0MDQ5LDI0My44MTg2NzkgWiIgaWQ9IlNoYXBlIiBmaWxsPSIjRTNGQ0Q5Ij48L3BhdGg+CiAgICAgICAgICAgIDxwYXRoIGQ9Ik04MTIuMDc4MjI3LDAuMTk1MjExMTY2IEM3MzQuNDgxODA5LDAuMTk1MjExMTY2IDY3MS41MjYyMjYsNjMuMTUwNzk1IDY3MS41MjYyMjUsMTQwLjc0NzIxMSBDNjcxLjUyNjIyNCwyMTguMzQzNjI4IDczNC40ODE4MDksMjgxLjI5OTIxMiA4MTIuMDc4MjI3LDI4MS4yOTkyMTMgQzg4OS42NzQ2NDQsMjgxLjI5OTIxNCA5NTIuNjMwMjI3LDIxOC4zNDM2MjkgOTUyLjYzMDIyNywxNDAuNzQ3MjExIEM5NTIuNjMwMjI3LDYzLjE1MDc5NCA4ODkuNjc0NjQzLDAuMTk1MjExMTY2IDgxMi4wNzgyMjcsMC4xOTUyMTExNjYgTDgxMi4wNzgyMjcsMC4xOTUyMTExNjYgWiBNODk0LjM1OTcxLDEwMi4xOTMwMTcgTDc5Ni45NDkzNjUsMTk5LjYwMzM2MiBDNzkxLjM4NTg0OCwyMDUuMTY2ODc5IDc4Mi4zMDg1MzEsMjA1LjE2Njg3OSA3NzYuODQyNjIxLDE5OS42MDMzNjIgTDcyOS43OTY3NDIsMTUyLjU1NzQ4NCBDNzI0LjIzMzIyNiwxNDYuOTkzOTY4IDcyNC4yMzMyMjYsMTM3LjkxNjY1MSA3MjkuNzk2NzQyLDEzMi40NTA3MzkgQzczNS4zNjAyNTksMTI2Ljg4NzIyMyA3NDQuNDM3NTc2LDEyNi44ODcyMjMgNzQ5LjkwMzQ4NywxMzIuNDUwNzM5IEw3ODEuNTI3Njg4LDE2NC4wNzQ5MzkgQzc4NC40NTU4NTQsMTY3LjAwMzEwNiA3ODkuMjM4NTI2LDE2Ny4wMDMxMDYgNzkyLjE2NjY5MywxNjQuMDc0OTM5IEw4NzQuMTU1MzYsODIuMDg2MjcyMiBDODc5LjcxODg3Nyw3Ni41MjI3NTU1IDg4OC43OTYxOTMsNzYuNTIyNzU1NSA4OTQuMjYyMTA1LDgyLjA4NjI3MjIgQzg5OS45MjMyMjcsODcuNTUyMTgyOSA4OTkuOTIzMjI3LDk2LjYyOTQ5OTcgODk0LjM1OTcxLDEwMi4xOTMwMTcgTDg5NC4zNTk3MSwxMDIuMTkzMDE3IFoiIGlkPSJTaGFwZSIgZmlsbD0iIzlBRDM4OCI+PC9wYXRoPgogICAgICAgICAgICA8ZyBpZD0iR3JvdXAiIHRyYW5zZm9ybT0idHJhbnNsYXRlKDIyMi41MzY0MTMsIDM0MC43MDk5MjMpIiBmaWxsPSIjOUFEMzg4Ij4KICAgICAgICAgICAgICAgIDxlbGxpcHNlIGlkPSJPdmFsLTEiIGN4PSIxMTIuODE1ODU0IiBjeT0iNjcuODQ5MTEwNyIgcng9IjY3Ljg2MDgwODYiIHJ5PSI2Ny44NDkxMTA3Ij48L2VsbGlwc2U+CiAgICAgICAgICAgICAgICA8ZWxsaXBzZSBpZD0iT3ZhbC0xLUNvcHkiIGN4PSI0NDEuODEwODIyIiBjeT0iNjcuODQ5MTEwNyIgcng9IjY3Ljg2MDgwODYiIHJ5PSI2Ny44NDkxMTA3Ij48L2VsbGlwc2U+CiAgICAgICAgICAgICAgICA8cGF0aCBkPSJNMi42OTM5MDc4LDI5Ny42NDEwMDEgQy0zLjgzODA1MzI3LDI4My43MDk5NjMgMi4xMzk0MzkzMiwyNjcuMTAzNjA2IDE2LjAzOTA1MjksMjYwLjU4NjEzNyBDMjkuODQ5OTExOSwyNTQuMDkzNjQ0IDQ2LjQxODE1NTIsMjYwLjAyOTY5NCA1Mi45NzkwMzU2LDI3My45MDI3OTEgQzU1Ljc2MTM1MTQsMjc5LjcyNTk1NSAxMjIuMzA2NTc0LDQxNi4wNTIzMjcgMjc2Ljc2OTk5Miw0MTYuMDUyMzI3IEM0NDUuMzA3NTQxLDQxNi4wNTIzMjcgNDk3LjUzODI5NywyNzkuODA4ODczIDQ5OS43MDYzMDgsMjc0LjAxNjY3NyBDNTA1LjAxNTY0NSwyNTkuNjA4MTE4IDUyMC45MTQ3MzcsMjUyLjI1MjQ5IDUzNS4zMzk4OTksMjU3LjQzNTI5NiBDNTQ5LjcxNDIwMiwyNjIuNzAzMDE3IDU1Ny4xNjE2MzQsMjc4LjU4NTEgNTUxLjk2MDk5NiwyOTMuMDE4NjMzIEM1NTEuMjk2ODMsMjk0Ljc2OTg3OCA0ODUuMTkyMzkxLDQ3MS43NDg1MDcgMjc2Ljc2OTk5MSw0NzEuNzQ4NTA3IEM4Ni4zOTA3NjE1LDQ3MS43NDg1MDcgNi4wMDM3NjY3LDMwNC43NDM4ODIgMi42OTM5MDc4LDI5Ny42NDEwMDEgWiIgaWQ9IlNoYXBlIj48L3BhdGg+CiAgICAgICAgICAgIDwvZz4KICAgICAgICA8L2c+CiAgICA8L2c+Cjwvc3ZnPg==";
                        break;
                    case PrintTipsType.Info:
                        // Icon shown for PrintTipsType.Info.
                        img = "data:image/svg+xml;base64,PD94bWwgdmVyc2lvbj0iMS4wIiBlbmNvZGluZz0iVVRGLTgiIHN0YW5kYWxvbmU9Im5vIj8+Cjxzdmcgd2lkdGg9IjEwMDBweCIgaGVpZ2h0PSIxMDAwcHgiIHZpZXdCb3g9IjAgMCAxMDAwIDEwMDAiIHZlcnNpb249IjEuMSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIiB4bWxuczp4bGluaz0iaHR0cDovL3d3dy53My5vcmcvMTk5OS94bGluayI+CiAgICA8IS0tIEdlbmVyYXRvcjogU2tldGNoIDMuNy4xICgyODIxNSkgLSBodHRwOi8vd3d3LmJvaGVtaWFuY29kaW5nLmNvbS9za2V0Y2ggLS0+CiAgICA8dGl0bGU+R3JvdXAgMzwvdGl0bGU+CiAgICA8ZGVzYz5DcmVhdGVkIHdpdGggU2tldGNoLjwvZGVzYz4KICAgIDxkZWZzPjwvZGVmcz4KICAgIDxnIGlkPSJQYWdlLTMiIHN0cm9rZT0ibm9uZSIgc3Ryb2tlLXdpZHRoPSIxIiBmaWxsPSJub25lIiBmaWxsLXJ1bGU9ImV2ZW5vZGQiPgogICAgICAgIDxnIGlkPSJHcm91cC0zIj4KICAgICAgICAgICAgPHBhdGggZD0iTTgxMS43NjY2MDYsMjk2LjYwNzAyOSBDNzI1LjUxNjQwNCwyOTYuNjA3MDI5IDY1NS42NTc2NDMsMjI2Ljc0ODI2OSA2NTUuNjU3NjQzLDE0MC40OTgwNjYgQzY1NS42NTc2NDMsMTAxLjY2NTk2MSA2NzAuMzkwNDI2LDY2LjU0MTQ0NSA2OTMuOTA0MzM5LDM5LjIyMjM3NjkgQzYzNC4wOTUwOTIsMTMuOTUyMjM4OSA1NjguNDMxNzYsMCA0OTkuNTQ4NjgxLDAgQzIyMy42MjYwODksMCAwLDIyMy43MjM2NTcgMCw0OTkuNTQ4NjggQzAsNzc1LjQ3MTI3MSAyMjMuNjI2MDg5LDk5OS4wOTczNjEgNDk5LjU0ODY4MSw5OTkuMDk3MzYxIEM3NzUuNDcxMjczLDk5OS4wOTczNjEgOTk5LjA5NzM2Miw3NzUuNDcxMjcyIDk5OS4wOTczNjEsNDk5LjU0ODY4IEM5OTkuMDk3MzYxLDQwNS45ODA4NzEgOTcyLjg1MTU0MSwzMTguNjU3NDIgOTI4LjA2Nzc4MywyNDMuNzI1MTE3IEM4OTkuNDgwMzI5LDI3NS45MjI1OTEgODU4LjIwOTAyMiwyOTYuNjA3MDI4IDgxMS43NjY2MDYsMjk2LjYwNzAyOSBaIiBpZD0iU2hhcGUiIGZpbGw9IiNBNURCRkYiPjwvcGF0aD4KICAgICAgICAgICAgPGcgaWQ9Ikdyb3VwLTIiIHRyYW5zZm9ybT0idHJhbnNsYXRlKDY3MS4zMTQ3NDEsIDAuMDAwMDAwKSI+CiAgICAgICAgICAgICAgICA8cGF0aCBkPSJNMTQwLjU4Mjk3MiwwIEM2My4wMTYzMzEsMCAwLjA4NDkwNjIzNzMsNjIuOTMxNDI1NyAwLjA4NDkwNTI2MTQsMTQwLjQ5ODA2NiBDMC4wODQ5MDQyODU2LDIxOC4wNjQ3MDYgNjMuMDE2MzMxLDI4MC45OTYxMzIgMTQwLjU4Mjk3MiwyODAuOTk2MTMzIEMyMTguMTQ5NjEzLDI4MC45OTYxMzQgMjgxLjA4MTAzOCwyMTguMDY0NzA3IDI4MS4wODEwMzgsMTQwLjQ5ODA2NiBDMjgxLjA4MTAzOCw2Mi45MzE0MjQ4IDIxOC4xNDk2MTIsMCAxNDAuNTgyOTcyLDAgTDE0MC41ODI5NzIsMCBaIiBpZD0iU2hhcGUiIGZpbGw9IiM1RUI3RjMiPjwvcGF0aD4KICAgICAgICAgICAgICAgIDxwYXRoIGQ9Ik0xNDAuODc4MDksMjI3LjAzNDMzMSBDMTMyLjkzNDMwNywyMjcuMDM0MzMxIDEyNi40OTQwMjQsMjIwLjYwODI0IDEyNi40OTQwMjQsMjEyLjY4MDc1IEMxMjYuNDk0MDI0LDIwNC43NTIyNzggMTMyLjkzNDMwNywxOTguMzI1MjAzIDE0MC44NzgwOSwxOTguMzI1MjAzIEMxNDguODIxODcyLDE5OC4zMjUyMDMgMTU1LjI2MjE1NSwyMDQuNzUyMjc4IDE1NS4yNjIxNTUsMjEyLjY4MDc1IEMxNTUuMjYyMTU1LDIyMC42MDgyNCAxNDguODIxODcyLDIyNy4wMzQzMzEgMTQwLjg3ODA5LDIyNy4wMzQzMzEgTDE0MC44NzgwOSwyMjcuMDM0MzMxIFoiIGlkPSJQYXRoIiBmaWxsPSIjRkZGRkZGIj48L3BhdGg+CiAgICAgICAgICAgICAgICA8cGF0aCBkPSJNMTQwLjg3ODA5LDE3OS4xODYyMjIgQzEzMi45MzQzMDcsMTc5LjE4NjIyMiAxMjYuNDk0MDI0LDE3Mi43NjAxMzEgMTI2LjQ5NDAyNCwxNjQuODMxNjU4IEwxMjYuNDk0MDI0LDY5LjEzNTQ0MDMgQzEyNi40OTQwMjQsNjEuMjA3OTUwOCAxMzIuOTM0MzA3LDU0Ljc4MDg3NjUgMTQwLjg3ODA5LDU0Ljc4MDg3NjUgQzE0OC44MjE4NzIsNTQuNzgwODc2NSAxNTUuMjYyMTU1LDYxLjIwNzk1MDggMTU1LjI2MjE1NSw2OS4xMzU0NDAzIEwxNTUuMjYyMTU1LDE2NC44MzE2NTggQzE1NS4yNjIxNTUsMTcyLjc2MDEzMSAxNDguODIxODcyLDE3OS4xODYyMjIgMTQwLjg3ODA5LDE3OS4xODYyMjIgWiIgaWQ9IlBhdGgiIGZpbGw9IiNGRkZGRkYiPjwvcGF0aD4KICAgICAgICAgICAgPC9nPgogICAgICAgICAgICA8cGF0aCBkPSJNMzI1LjMxNDc0NCwzMDguNDc0MDU2IEMzMTguMTIxNTk1LDMwMS4yODAzMTkgMzA2LjQ1MzgzMiwzMDEuMjgwMzE5IDI5OS4yNjc3NDMsMzA4LjQ3NDA1NiBDMjkyLjA3MTY1MywzMTUuNjY4MzgyIDI5Mi4wNzE2NTMsMzI3LjMzMDg1IDI5OS4yNjc3NDMsMzM0LjUyNzUyOCBMMzI1LjMxNDc0NCwzNjAuNTc0NTI5IEMzMzIuNTEwODM0LDM2Ny43Njk0NDMgMzQ0LjE2ODU5NiwzNjcuNzY5NDQzIDM1MS4zNjUyNzUsMzYwLjU3NDUyOSBDMzU4LjU1ODQyNCwzNTMuMzg0MzIyIDM1OC41NTg0MjQsMzQxLjcyMzYxOSAzNTEuMzY1Mjc1LDMzNC41Mjc1MjggTDMyNS4zMTQ3NDQsMzA4LjQ3NDA1NiBMMzI1LjMxNDc0NCwzMDguNDc0MDU2IEwzMjUuMzE0NzQ0LDMwOC40NzQwNTYgWiBNNjc1LjMxNjQyNywzMDguNDc0MDU2IEw2NDkuMjY4MjUsMzM0LjUyNzUyOCBDNjQyLjA3MzkyNCwzNDEuNzIzNjE5IDY0Mi4wNzM5MjQsMzUzLjM4NDMyMiA2NDkuMjY4MjUsMzYwLjU3NDUyOSBDNjU2LjQ1NDMzOSwzNjcuNzY5NDQzIDY2OC4xMTkxNiwzNjcuNzY5NDQzIDY3NS4zMTY0MjcsMzYwLjU3NDUyOSBMNzAxLjM2MjI1MSwzMzQuNTI3NTI4IEM3MDguNTYwMTA3LDMyNy4zMzE0MzggNzA4LjU2MDEwNywzMTUuNjY4OTcxIDcwMS4zNjIyNTEsMzA4LjQ3NDA1NiBDNjk0LjE3MDg2NywzMDEuMjgzODQ5IDY4Mi41MTA3NTMsMzAxLjI4Mzg0OSA2NzUuMzE2NDI3LDMwOC40NzQwNTYgTDY3NS4zMTY0MjcsMzA4LjQ3NDA1NiBMNjc1LjMxNjQyNywzMDguNDc0MDU2IFogTTI3OS4yNjQzNTMsNDU0LjI2MjU0NyBMMjQyLjQyMjAzOSw0NTQuMjYyNTQ3IEMyMzIuMjQ5MTQ4LDQ1NC4yNjI1NDcgMjI0LDQ2Mi41MDk5MzEgMjI0LDQ3Mi42ODI4MjEgQzIyNCw0ODIuODU4NjUzIDIzMi4yNDg1Niw0OTEuMTA0ODYgMjQyLjQyMjAzOSw0OTEuMTA0ODYgTDI3OS4yNjQzNTMsNDkxLjEwNDg2IEMyODkuNDM3MjQzLDQ5MS4xMDQ4NiAyOTcuNjgzNDUsNDgyLjg1ODY1MyAyOTcuNjgzNDUsNDcyLjY4MjgyMSBDMjk3LjY4MzQ1LDQ2Mi41MTA1MTkgMjg5LjQzNzI0Myw0NTQuMjYyNTQ3IDI3OS4yNjQzNTMsNDU0LjI2MjU0NyBMMjc5LjI2NDM1Myw0NTQuMjYyNTQ3IEwyNzkuMjY0MzUzLDQ1NC4yNjI1NDcgWiBNNzU4LjIwOTcyLDQ1NC4yNjI1NDcgTDcyMS4zNjc5OTUsNDU0LjI2MjU0NyBDNzExLjE5NTY5Myw0NTQuMjYyNTQ3IDcwMi45NDY1NDQsNDYyLjUwOTkzMSA3MDIuOTQ2NTQ0LDQ3Mi42ODI4MjEgQzcwMi45NDY1NDQsNDgyLjg1ODY1MyA3MTEuMTk1NjkzLDQ5MS4xMDQ4NiA3MjEuMzY3OTk1LDQ5MS4xMDQ4NiBMNzU4LjIwOTcyLDQ5MS4xMDQ4NiBDNzY4LjM4MjAyMiw0OTEuMTA0ODYgNzc2LjYzNDExMyw0ODIuODU4NjUzIDc3Ni42MzQxMTMsNDcyLjY4MjgyMSBDNzc2LjYzNDExMyw0NjIuNTEwNTE5IDc2OC4zODIwMjMsNDU0LjI2MjU0NyA3NTguMjA5NzIsNDU0LjI2MjU0NyBMNzU4LjIwOTcyLDQ1NC4yNjI1NDcgTDc1OC4yMDk3Miw0NTQuMjYyNTQ3IFogTTQ4MS44OTU2MDUsMjQyLjQyMTQ1MSBMNDgxLjg5NTYwNSwyNzkuMjYyNTg4IEM0ODEuODk1NjA1LDI4OS40MzY2NTUgNDkwLjE0MDYzNSwyOTcuNjgxNjg1IDUwMC4zMTM1MjYsMjk3LjY4MTY4NSBDNTEwLjQ4NjQxNywyOTcuNjgxNjg1IDUxOC43Mzc5MTksMjg5LjQzNjY1NSA1MTguNzM3OTE5LDI3OS4yNjI1ODggTDUxOC43Mzc5MTksMjQyLjQyMTQ1MSBDNTE4LjczNzkxOSwyMzIuMjQ4NTYgNTEwLjQ4NjQxNywyMjQgNTAwLjMxMzUyNiwyMjQgQzQ5MC4xNDA2MzUsMjI0IDQ4MS44OTU2MDUsMjMyLjI0ODU2IDQ4MS44OTU2MDUsMjQyLjQyMTQ1MSBMNDgxLjg5NTYwNSwyNDIuNDIxNDUxIEw0ODEuODk1NjA1LDI0Mi40MjE0NTEgWiBNMzcxLjM2ODA3Nyw1MDAuMzE0NzAzIEMzNzEuMzY4MDc3LDQyOS4xMDA5MzggNDI5LjA5NjgyLDM3MS4zNjgwNzcgNTAwLjMxMzUyNiwzNzEuMzY4MDc3IEM1NzEuNTMzMTc0LDM3MS4zNjgwNzcgNjI5LjI2NDI3LDQyOS4xMDA5MzggNjI5LjI2NDI3LDUwMC4zMTQ3MDMgQzYyOS4yNjQyNyw1NzEuNTMwODIyIDU3MS41MzI1ODYsNjI5LjI2NTQ0NyA1MDAuMzEzNTI2LDYyOS4yNjU0NDcgQzQyOS4wOTY4Miw2MjkuMjY2MDM2IDM3MS4zNjgwNzcsNTcxLjUzMDgyMiAzNzEuMzY4MDc3LDUwMC4zMTQ3MDMgTDM3MS4zNjgwNzcsNTAwLjMxNDcwMyBMMzcxLjM2ODA3Nyw1MDAuMzE0NzAzIFogTTMzNC41Mjc1MjgsNTAwLjMxNDcwMyBDMzM0LjUyNzUyOCw1OTEuODg1NDI4IDQwOC43NDk4NjIsNjY2LjExMjQ2NyA1MDAuMzEzNTI2LDY2Ni4xMTI0NjcgQzU5MS44ODE4OTcsNjY2LjExMjQ2NyA2NjYuMTA0ODE5LDU5MS44ODU0MjcgNjY2LjEwNDgxOSw1MDAuMzE0NzAzIEM2NjYuMTA0ODE5LDQwOC43NDg2ODUgNTkxLjg4MTg5NywzMzQuNTI2OTQgNTAwLjMxMzUyNiwzMzQuNTI2OTQgQzQwOC43NDkyNzMsMzM0LjUyNzUyOCAzMzQuNTI3NTI4LDQwOC43NDkyNzMgMzM0LjUyNzUyOCw1MDAuMzE0NzAzIEwzMzQuNTI3NTI4LDUwMC4zMTQ3MDMgTDMzNC41Mjc1MjgsNTAwLjMxNDcwMyBaIE00NjMuNDczNTY2LDc1OC4yMTU2MDMgQzQ2My40NzM1NjYsNzY4LjM4MTQzNCA0NzEuNzIyMTI2LDc3Ni42MzcwNTQgNDgxLjg5NTYwNSw3NzYuNjM3MDU0IEw1MTguNzM3OTE5LDc3Ni42MzcwNTQgQzUyOC45MTEzOTgsNzc2LjYzNzA1NCA1MzcuMTU5OTU4LDc2OC4zODIwMjIgNTM3LjE1OTk1OCw3NTguMjE1NjAzIEM1MzcuMTU5OTU4LDc0OC4wMzYyNDEgNTI4LjkxMTM5OCw3MzkuNzkzNTY0IDUxOC43Mzc5MTksNzM5Ljc5MzU2NCBMNDgxLjg5NTYwNSw3MzkuNzkzNTY0IEM0NzEuNzIyNzE1LDczOS43OTM1NjQgNDYzLjQ3MzU2Niw3NDguMDM2MjQxIDQ2My40NzM1NjYsNzU4LjIxNTYwMyBMNDYzLjQ3MzU2Niw3NTguMjE1NjAzIEw0NjMuNDczNTY2LDc1OC4yMTU2MDMgWiBNNDI2LjYzMzAxOCw3MDIuOTUzNjA0IEM0MjYuNjMzMDE4LDcxMy4xMTgyNTkgNDM0Ljg3OTIyNSw3MjEuMzczODc4IDQ0NS4wNTIxMTUsNzIxLjM3Mzg3OCBMNTU1LjU3OTA1Niw3MjEuMzczODc4IEM1NjUuNzUxOTQ3LDcyMS4zNzM4NzggNTc0LjAwMDUwNyw3MTMuMTE4ODQ3IDU3NC4wMDA1MDcsNzAyLjk1MzYwNCBDNTc0LjAwMDUwNyw2OTIuNzcxODg5IDU2NS43NTE5NDcsNjg0LjUyODYyNCA1NTUuNTc5MDU2LDY4NC41Mjg2MjQgTDQ0NS4wNTIxMTUsNjg0LjUyODYyNCBDNDM0Ljg3ODYzNiw2ODQuNTI4MDM1IDQyNi42MzMwMTgsNjkyLjc3MTg4OSA0MjYuNjMzMDE4LDcwMi45NTM2MDQgTDQyNi42MzMwMTgsNzAyLjk1MzYwNCBMNDI2LjYzMzAxOCw3MDIuOTUzNjA0IFoiIGlkPSJTaGFwZSIgZmlsbD0iIzVFQjdGMyI+PC9wYXRoPgogICAgICAgIDwvZz4KICAgIDwvZz4KPC9zdmc+";
                        break;
                }

                // Opens the message card and its image slot. The slot div is written whether or
                // not an icon follows.
                str.Append("<div class=\"system-message error\">")
                  .Append("<div class=\"image\">");
                // The icon is drawn 150px wide with an empty alt. The img tag is skipped when img
                // is blank, so an unlisted type never shows a broken image.
                if (!string.IsNullOrWhiteSpace(img))
                    str.AppendFormat("<img src=\"{0}\" alt=\"\" width=\"150\" />", img);

                // Body is the visible h1 heading and is inserted without encoding. Title is not
                // used anywhere in this fragment; only PrintFastTips puts it in the page's title
                // tag.
                str.Append("</div>")
                  .AppendFormat("<h1>{0}</h1>", model.Body);

                // The countdown needs both a non-blank Url and a positive Timeout, so the default
                // Timeout of 0, or any negative value, shows no countdown.
                if (!string.IsNullOrWhiteSpace(model.Url) && model.Timeout > 0)
                {
                    // A null AutoJumpText counts as empty, and "{timeout}" becomes a span with id
                    // timeout holding the starting value. With Timeout=3, ticks one to three show
                    // 3, 2 and 1; the fourth tick sees exactly 0, navigates and shows 0. After
                    // that the value is negative, so no further redirects or updates happen. A
                    // text without the placeholder produces no span for the script to update.
                    str.Append("<p class=\"jump\">" + (model.AutoJumpText ?? "").Replace("{timeout}",string.Format("<span id=\"timeout\">{0}</span>",model.Timeout)) + "</p>")
                      .Append("<script type=\"text/javascript\" language=\"javascript\">")
                      .Append("var timeout=" + model.Timeout + ";")
                      .Append("setInterval(function(){")
                      .Append("if(timeout==0){")
                      .Append("window.location.href=\"" + HttpUtility.JavaScriptStringEncode(model.Url) + "\";")
                      .Append("}")
                      .Append("if(timeout>=0){")
                      .Append("window.document.getElementById(\"timeout\").innerHTML=timeout;")
                      .Append("}")
                      .Append("timeout=timeout-1;")
                      .Append("},1000);")
                      .Append("</script>");
                }
                // The home button always links to the site root "/" and shows GoHomeText as given.
                str.Append("<p class=\"clearfix\">")
                   .Append("<a href=\"/\" class=\"btn btn-grey\">" + model.GoHomeText + "</a>");
                // The jump-now button needs only a non-blank Url, not a positive Timeout. So
                // Timeout 0 with a Url gives a manual link with no countdown; the href is
                // attribute-encoded.
                if (!string.IsNullOrWhiteSpace(model.Url))
                    str.Append("<a href=\"" + HttpUtility.HtmlAttributeEncode(model.Url) + "\" class=\"btn btn-primary\">" + model.JumpNowText + "</a>");

                // Closes the button row and the message card that was opened with the image slot.
                str.Append("</p>")
                   .Append("</div>");

                if (!string.IsNullOrWhiteSpace(model.CopyrightName))
                {
                    str.Append("<div class=\"copyright\">")
                       .Append("<p>Powered by <a href=\"" + LinkHelper.GetLinkUrl(model.CopyrightUrl) + "\">" + model.CopyrightName + "</a></p>")
                       .Append("</div>");
                }
            }
            // Returns the fragment, which is empty only when model was null.
            return str.ToString();
        }

        /// <summary>
        /// 快速的消息提示打印
        /// </summary>
        /// <param name="option"></param>
        /// <returns></returns>
        public static ActionResult PrintFastTips(Action<PrintFastTipsModel> option)
        {
            // The model is built and configured here once and then passed directly to the model
            // overload of PrintFastTipsBody. The callback therefore runs once per page, not once
            // for the head and again for the body.
            var model = new PrintFastTipsModel();
            if (option != null)
            {
                option(model);
            }
            // Title appears only in the head's title tag, HTML-encoded. Unlike PrintTipsHtml, this
            // uses Append, so the page has no line breaks.
            var str = new System.Text.StringBuilder()
            .Append("<!DOCTYPE html>")
            .Append("<html>")
            .Append("<head>")
            .Append("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />")
            .Append("<title>" + HttpUtility.HtmlEncode(model.Title) + "</title>");
            // Uses the same condition as the countdown in PrintFastTipsBody, so the meta refresh
            // and the script are emitted together or not at all. With Timeout=3, the meta refresh
            // navigates at 3 seconds, before the script's redirect on its fourth tick.
            if (!string.IsNullOrWhiteSpace(model.Url) && model.Timeout>0)
            {
                // The url is attribute-encoded as in PrintTipsHtml, and the long Timeout is
                // written in decimal in front of ";URL=".
                str.Append("<meta http-equiv=\"refresh\" content=\"" + model.Timeout + ";URL=" + HttpUtility.HtmlAttributeEncode(model.Url) + "\" />");
            }
            // The fragment from PrintFastTipsBody, including its style block and script, is placed
            // inside the form in the page body.
            str.Append("</head>")
            .Append("<body>")
            .Append("<form id=\"form1\">")
            .Append(PrintFastTipsBody(model));

            // Closes the form, body and html elements opened above, completing a standalone
            // document.
            str.Append("</form>")
            .Append("</body>")
            .Append("</html>");


            // Served through dieText, so the response is text/html encoded as UTF-8.
            return dieText(str.ToString());
        }

        #endregion

        /// <summary>
        /// 快速的消息提示打印的消息设置模型
        /// </summary>
        [Serializable]
        public class PrintFastTipsModel
        {
            /// <summary>
            /// 消息类型
            /// </summary>
            public PrintTipsType PrintTipsType { get;set; }

            /// <summary>
            /// 消息类型
            /// </summary>
            /// <param name="printTipsType"></param>
            /// <returns></returns>
            public PrintFastTipsModel SetPrintTipsType(PrintTipsType printTipsType) { PrintTipsType = printTipsType; return this; }

            /// <summary>
            /// 标题
            /// </summary>
            public string Title { get; set; } = string.Empty;

            /// <summary>
            /// 标题
            /// </summary>
            /// <param name="title"></param>
            /// <returns></returns>
            public PrintFastTipsModel SetTitle(string title) { Title = title; return this; }

            /// <summary>
            /// 提示内容
            /// </summary>
            public string Body { get; set; } = string.Empty;

            /// <summary>
            /// 提示内容
            /// </summary>
            /// <param name="body"></param>
            /// <returns></returns>
            public PrintFastTipsModel SetBody(string body) { Body = body; return this; }

            /// <summary>
            /// 跳转链接
            /// </summary>
            public string Url { get; set; } = string.Empty;

            /// <summary>
            /// 跳转链接
            /// </summary>
            /// <param name="url"></param>
            /// <returns></returns>
            public PrintFastTipsModel SetUrl(string url) { Url = url; return this; }

            /// <summary>
            /// 自动跳转的时间，如果为0则不跳转。
            /// </summary>
            public long Timeout { get; set; } = 0;

            /// <summary>
            /// 自动跳转的时间，如果为0则不跳转。
            /// </summary>
            /// <param name="timeout"></param>
            /// <returns></returns>
            public PrintFastTipsModel SetTimeout(long timeout) { Timeout = timeout; return this; }

            /// <summary>
            /// 版权名称
            /// </summary>
            public string CopyrightName { get; set; } = string.Empty;

            /// <summary>
            /// 版权名称
            /// </summary>
            /// <param name="copyrightName"></param>
            /// <returns></returns>
            public PrintFastTipsModel SetCopyrightName(string copyrightName) { CopyrightName = copyrightName; return this; }

            /// <summary>
            /// 版权链接
            /// </summary>
            public string CopyrightUrl { get; set; } = string.Empty;

            /// <summary>
            /// 版权链接
            /// </summary>
            /// <param name="copyrightUrl"></param>
            /// <returns></returns>
            public PrintFastTipsModel SetCopyrightUrl(string copyrightUrl) { CopyrightUrl = copyrightUrl; return this; }

            /// <summary>
            /// 返回主页的文字
            /// </summary>
            public string GoHomeText { get; set; } = "返回首页";

            /// <summary>
            /// 返回主页的文字
            /// </summary>
            /// <param name="goHomeText"></param>
            /// <returns></returns>
            public PrintFastTipsModel SetGoHomeText(string goHomeText) { GoHomeText = goHomeText; return this; }

            /// <summary>
            /// 立即跳转的文字
            /// </summary>
            public string JumpNowText { get; set; } = "立即跳转";

            /// <summary>
            /// 立即跳转的文字
            /// </summary>
            /// <param name="jumpNowText"></param>
            /// <returns></returns>
            public PrintFastTipsModel SetJumpNowText(string jumpNowText) { JumpNowText = jumpNowText; return this; }

            /// <summary>
            /// 自动跳转倒计时的文本
            /// </summary>
            public string AutoJumpText { get; set; } = "页面将在 {timeout} 秒后自动跳转";

            /// <summary>
            /// 自动跳转倒计时的文本
            /// </summary>
            /// <param name="autoJumpText"></param>
            /// <returns></returns>
            public PrintFastTipsModel SetAutoJumpText(string autoJumpText) { AutoJumpText = autoJumpText; return this; }
        }
    }
}
