/*
 * Renders paging controls as HTML strings for server-side pages, with label lookups for three
 * language settings. Each Print variant first turns the caller's URL into a template through
 * GetRedirectUrl. It then computes the page count, redirects requests past the last page, picks a
 * window of numbered buttons around the current page, and appends style, summary text,
 * previous/next and page links to one StringBuilder, replacing the literal {pageIndex} with each
 * target page. The Get*Template methods supply the labels and summary that the short Print
 * overload passes on, and SetColor carries the colours PrintUlColor writes into its CSS.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;

namespace Lanravia
{
    /// <summary>
    /// Every member is static and keeps no state between calls. Each call builds its markup only
    /// from its arguments and the current request.
    /// </summary>
    public class PageListHelper
    {
        /// <summary>
        /// Returns the summary line whose {count}, {pagesize}, {pagecurrent} and {pagecount}
        /// placeholders the Print methods fill in. Zh_Tw and En have their own texts, and every
        /// other language value falls through to the last branch.
        /// </summary>
        public static string GetTextTemplate(Lanravia.Enum.Language lang)
        {
            string showText = "";
            if (lang == Enum.Language.Zh_Tw)
            {
                showText = "共{count}條記錄，每頁{pagesize}條，當前{pagecurrent}/{pagecount}頁。";
            }
            else if (lang == Enum.Language.En)
            {
                showText = "Total {count} records,each page have {pagesize} records,this is {pagecurrent}/{pagecount} page.";

            }
            else
            {
                showText = "共{count}条记录，每页{pagesize}条，当前{pagecurrent}/{pagecount}页。";
            }
            return showText;
        }
        /// <summary>
        /// Label placed before the page dropdown. It uses the same three-way choice as
        /// GetTextTemplate, so any language value not listed takes the last branch.
        /// </summary>
        public static string GetSelectTemplate(Lanravia.Enum.Language lang)
        {
            string showText = "";
            if (lang == Enum.Language.Zh_Tw)
            {
                showText = "轉到&nbsp;&nbsp;";
            }
            else if (lang == Enum.Language.En)
            {
                showText = "Go to&nbsp;&nbsp;";

            }
            else
            {
                showText = "转到&nbsp;&nbsp;";
            }
            return showText;
        }
        /// <summary>
        /// Returns the same strings as GetSelectTemplate for each language, for use as the label of
        /// the page-number textbox.
        /// </summary>
        public static string GetTextBoxTemplate(Lanravia.Enum.Language lang)
        {
            string showText = "";
            if (lang == Enum.Language.Zh_Tw)
            {
                showText = "轉到&nbsp;&nbsp;";
            }
            else if (lang == Enum.Language.En)
            {
                showText = "Go to&nbsp;&nbsp;";

            }
            else
            {
                showText = "转到&nbsp;&nbsp;";
            }
            return showText;
        }
        /// <summary>
        /// Label for the previous-page item. The short Print overload passes it in place of the
        /// default "&lt;".
        /// </summary>
        public static string GetPrevTemplate(Lanravia.Enum.Language lang)
        {
            string prev = "";
            if (lang == Enum.Language.Zh_Tw)
            {
                prev = "上一頁";
            }
            else if (lang == Enum.Language.En)
            {
                prev = "Prev";

            }
            else
            {
                prev = "上一页";
            }
            return prev;
        }
        /// <summary>
        /// Label for the next-page item. The short Print overload passes it in place of the default
        /// "&gt;".
        /// </summary>
        public static string GetNextTemplate(Lanravia.Enum.Language lang)
        {
            string next = "";
            if (lang == Enum.Language.Zh_Tw)
            {
                next = "下一頁";
            }
            else if (lang == Enum.Language.En)
            {
                next = "Next";

            }
            else
            {
                next = "下一页";
            }
            return next;
        }



        /// <summary>
        /// Produces the link template the Print methods use. A non-blank strUrl is returned as
        /// given plus strEnd, so a caller-supplied URL must already contain {pageIndex} for the
        /// page links to differ. A blank strUrl inside a request is rebuilt from the current page
        /// and its query string.
        /// </summary>
        public static string GetRedirectUrl(string strUrl, string strEnd = "", string NotReq = "")
        {
            // With no HttpContext a blank strUrl stays blank, so the result is only strEnd.
            if (string.IsNullOrWhiteSpace(strUrl) && HttpContext.Current != null)
            {
                strUrl = IPUrlHelper.GetCurrentPage() + "?";
                // Example: for ?cat=5&page=3 the loop keeps cat and drops page, giving
                // GetCurrentPage() + "?cat=5&". The final append then makes it
                // "...?cat=5&page={pageIndex}".
                foreach (var qs in HttpContext.Current.Request.QueryString.AllKeys)
                {
                    // NotReq lists keys to exclude, each wrapped in ampersands, as in "&sort&id&".
                    // A key is skipped only when "&key&" occurs in that list, so the list needs a
                    // leading and a trailing ampersand. Empty or null keys and the page key itself
                    // are always dropped, so the old page number is not carried along next to the
                    // placeholder.
                    if (!string.IsNullOrEmpty(qs) && qs != "page" && NotReq.IndexOf("&" + qs.Trim() + "&") == -1)
                    {
                        // Keys and values are percent-encoded, and a null value becomes an empty
                        // string. Each pair ends with "&", so the page pair can be appended
                        // directly after the loop.
                        strUrl += Uri.EscapeDataString(qs) + "=" + Uri.EscapeDataString(HttpContext.Current.Request.QueryString[qs] ?? string.Empty) + "&";
                    }
                }

                strUrl += "page={pageIndex}";
            }
            // strEnd is added on both paths, after the page parameter when the URL was rebuilt.
            if (!string.IsNullOrEmpty(strEnd))
            {
                strUrl += strEnd;
            }
            return strUrl;
        }

        /// <param name="showText">￥{count}条记录，每页{pagesize}条，当前{pagecurrent}/{pagecount}页。</param>
        public static string Print(string strUrl, long count, long pageCurrent, long pagesize = 15, int buttonSize = 9, Lanravia.Enum.Language lang = Enum.Language.Zh_Cn)
        {
            // Fills the summary, previous and next labels from the language lookups. It passes
            // null for textbox, dropdown, style and current-link class, so the output uses the
            // built-in PageShow style and has no jump controls.
            return Print(strUrl, count, pageCurrent, pagesize, buttonSize, GetTextTemplate(lang), GetPrevTemplate(lang), GetNextTemplate(lang), null, null, null, null);
        }

        /// <param name="showText">￥{count}条记录，每页{pagesize}条，当前{pagecurrent}/{pagecount}页。</param>
        public static string Print(string strUrl, long count, long pageCurrent, long pagesize, int buttonSize, string showText, string strPrev = "<", string strNext = ">", string strTextBox = null, string strSelect = null, string strStyle = null, string currentClass = null)
        {
            StringBuilder ucHTML = new StringBuilder();


            // Empty strEnd and NotReq mean that only the page key is dropped when the URL is
            // rebuilt.
            strUrl = GetRedirectUrl(strUrl, "", "");



            long pageCount = 0;

            // Ceiling division. Count 31 with pagesize 15 leaves remainder 1, so pageCount is 2 +
            // 1 = 3, while count 30 gives exactly 2. A pagesize of zero throws
            // DivideByZeroException here.
            if (count % pagesize == 0)
            {
                pageCount = count / pagesize;
            }
            else
            {
                pageCount = (count / pagesize) + 1;
            }
            // A page past the end sends the browser to the last page, e.g. page 7 of 3 redirects
            // with {pageIndex} set to 3. With no records pageCount is still 0, so this branch is
            // skipped. HttpContext.Current must be present whenever this branch runs.
            if (pageCurrent > pageCount && pageCount != 0)
            {
                HttpContext.Current.Response.Redirect(strUrl.Replace("{pageIndex}", pageCount.ToString()));
            }
            // This runs after the redirect check, so an empty result renders as page 1 of 1
            // instead of redirecting to page 0.
            if (pageCount == 0)
            {
                pageCount = 1;
            }


            // With no class given, the name PageShow is used and a style block keyed to it is
            // emitted before the markup. A caller-supplied class gets no CSS, so its rules must
            // come from the page.
            if (string.IsNullOrEmpty(strStyle))
            {
                strStyle = "PageShow";

                // Every rule is prefixed with the chosen class, so the block only styles this
                // pager's elements.
                ucHTML.AppendLine("<style type=\"text/css\">");
                ucHTML.AppendLine("." + strStyle + "{display:flex;justify-content:center;width:100%}");
                ucHTML.AppendLine("." + strStyle + " ul{display:flex;align-items:center;flex-flow:wrap;justify-content:center}");
                ucHTML.AppendLine("." + strStyle + " ul li{font-size:.14px;margin-right:10px}");
                ucHTML.AppendLine("." + strStyle + " ul li a{text-align:center;display:block;width:30px;height:30px;line-height:30px;color:#797979;font-size:14px}");
                ucHTML.AppendLine("." + strStyle + " ul li.current a{color:#ab8221}");
                ucHTML.AppendLine("." + strStyle + " ul " + strStyle + "_prev{border:1px solid #e4e4e4}");
                ucHTML.AppendLine("." + strStyle + " ul " + strStyle + "_next{border:1px solid #e4e4e4}");
                ucHTML.AppendLine("." + strStyle + " ul " + strStyle + "_textbox{text-align:center;width:auto;height:30px;line-height:30px;border:none;margin-right:0}");
                ucHTML.AppendLine("." + strStyle + " ul " + strStyle + "_textbox input{width:40px;text-align:center;height:30px;line-height:30px;font-size:18px;vertical-align:baseline;border:1px solid #e4e4e4}");
                ucHTML.AppendLine("." + strStyle + " ul " + strStyle + "_textbox .front{width:60px;font-size:14px}");
                ucHTML.AppendLine("." + strStyle + " ul " + strStyle + "_textbox .after{width:40px;font-size:.14px;margin-left:2px;font-size:16px}");

                // Opens a media query for screens up to 800px wide. Its closing brace is the
                // AppendLine("}") after the following rules, so those rules apply only on narrow
                // screens.
                ucHTML.AppendLine("@media screen and (max-width: 800px){"
                            + ".fenye2 ul li a{width:25px;height:25px;display:flex;align-items:center;justify-content:center}");

                ucHTML.AppendLine("." + strStyle + " ul li{width:25px;height:25px;line-height:25px;font-size:16px}");

                ucHTML.AppendLine("." + strStyle + " ul " + strStyle + "_textbox .front{font-size:16px;width:50px}");

                ucHTML.AppendLine("." + strStyle + " ul . " + strStyle + "_textbox .after{font-size:16px}");

                ucHTML.AppendLine("." + strStyle + " ul " + strStyle + "_textbox{width:auto;height:25px;line-height:25px;font-size:16px}");

                ucHTML.AppendLine("." + strStyle + " ul " + strStyle + "_textbox input{width:25px;height:25px;line-height:25px;font-size:16px}");

                ucHTML.AppendLine("}");
                ucHTML.AppendLine("</style>");
            }


            ucHTML.AppendFormat(
              "<div class=\"{0}\">", strStyle);


            ucHTML.Append("<ul>");



            // The summary is appended as raw markup right after the opening ul, with each
            // placeholder replaced. Placeholders the text does not contain are simply not there to
            // replace.
            if (!string.IsNullOrEmpty(showText))
            {
                showText = showText.Replace("{count}", count.ToString());
                showText = showText.Replace("{pagesize}", pagesize.ToString());
                showText = showText.Replace("{pagecurrent}", pageCurrent.ToString());
                showText = showText.Replace("{pagecount}", pageCount.ToString());
                ucHTML.Append(showText);
            }
            // On page 1 the previous item is still rendered, but with the disabled class and a
            // javascript:void(0) link instead of a page URL.
            if (pageCurrent != 1)
            {
                ucHTML.Append("<li class='" + strStyle + "_prev'><a href='" + strUrl.Replace("{pageIndex}", (pageCurrent - 1).ToString()) + "'> " + strPrev + "</a></li>");
            }
            else
            {
                ucHTML.Append("<li class='" + strStyle + "_prev disabled'><a href='javascript:void(0);'> " + strPrev + "</a></li>");

            }


            // A buttonSize of 0 or less leaves out the numbered buttons and the first/last
            // shortcuts. Only previous/next and the optional jump controls remain.
            if (buttonSize > 0)
            {
                long minPage = 1;
                long maxPage = 1;
                if (buttonSize < 1)
                {
                    buttonSize = 5;
                }

                // The window uses half = buttonSize / 2 in integer division, which is 4 for 9.
                // With pageCount 8 and buttonSize 9, 8 < 10, so every page 1..8 is listed.
                if (pageCount < (buttonSize + 1))
                {
                    minPage = 1;
                    maxPage = pageCount;
                }
                else
                {
                    // Near the start the window is fixed to 1..buttonSize: page 3 of 50 gives 3 -
                    // 4 < 1, so pages 1..9.
                    if (pageCurrent - buttonSize / 2 < 1)
                    {
                        minPage = 1;
                        maxPage = buttonSize;
                    }
                    else if (pageCurrent + buttonSize / 2 > pageCount)
                    {
                        // Near the end the window runs to the last page: page 48 of 50 gives 48 +
                        // 4 > 50, so minPage = 50 - 9 = 41 and pages 41..50 are listed.
                        minPage = pageCount - buttonSize;
                        maxPage = pageCount;
                    }
                    else
                    {
                        // Otherwise the window is centred on the current page: page 25 of 50 lists
                        // 21..29.
                        minPage = pageCurrent - buttonSize / 2;
                        maxPage = pageCurrent + buttonSize / 2;
                    }
                }


                // A window starting at 2 gets a plain link to page 1. One starting later gets page
                // 1 plus an ellipsis item for the gap, e.g. 1 ... 21..29.
                if (minPage == 2)
                {
                    ucHTML.Append("<li class='" + strStyle + "_li'><a href='" + strUrl.Replace("{pageIndex}", "1") + "'>1</a></li>");
                }
                else if (minPage != 1)
                {
                    ucHTML.Append("<li class='" + strStyle + "_li'><a href='" + strUrl.Replace("{pageIndex}", "1") + "'>1</a></li>");
                    ucHTML.Append("<li class='" + strStyle + "_lue'><span>...</span></li>");
                }



                for (long i = minPage; i <= maxPage; i++)
                {
                    // The current page gets the current class and a dead link, and currentClass,
                    // which is null from the short overload, is written on its anchor.
                    if (pageCurrent == i)
                    {
                        ucHTML.Append("<li class='" + strStyle + "_li current'><a href='javascript:void(0);' class='" + currentClass + "'>" + i.ToString() + "</a></li>");
                    }
                    else
                    {
                        ucHTML.Append("<li class='" + strStyle + "_li'><a href='" + strUrl.Replace("{pageIndex}", i.ToString()) + "'>" + i.ToString() + "</a></li>");
                    }
                }

                // This mirrors the leading logic. A window ending one before the last page adds
                // only the last-page link, and a window ending earlier adds an ellipsis and then
                // the last page.
                if (maxPage == pageCount - 1)
                {
                    ucHTML.Append("<li class='" + strStyle + "_li'><a href='" + strUrl.Replace("{pageIndex}", pageCount.ToString()) + "'>" + pageCount.ToString() + "</a></li>");

                }
                else if (maxPage != pageCount)
                {
                    ucHTML.Append("<li class='" + strStyle + "_lue'><span>...</span></li>");
                    ucHTML.Append("<li class='" + strStyle + "_li'><a class='" + strStyle + "_li' href='" + strUrl.Replace("{pageIndex}", pageCount.ToString()) + "'>" + pageCount.ToString() + "</a></li>");
                }
            }



            // On the last page the next item is disabled. After the clamp above, this also covers
            // an empty result viewed as page 1.
            if (pageCurrent != pageCount)
            {
                ucHTML.Append("<li class='" + strStyle + "_next'><a href='" + strUrl.Replace("{pageIndex}", (pageCurrent + 1).ToString()) + "'>" + strNext + " </a></li>");
            }
            else
            {
                ucHTML.Append("<li class='" + strStyle + "_next disabled'><a href='javascript:void(0);'>" + strNext + " </a></li>");

            }

            // The dropdown lists every page from 1 to pageCount with the current one selected. On
            // change, the browser replaces {pageIndex} in the template with the chosen value and
            // navigates there.
            if (!string.IsNullOrEmpty(strSelect))
            {
                ucHTML.Append("<li class='" + strStyle + "_selecttext'>" + strSelect);

                ucHTML.Append("<select onchange=\"javascript:window.location.href='" + strUrl + "'.replace('{pageIndex}',this.value);\">");
                for (int i = 1; i < pageCount + 1; i++)
                {
                    ucHTML.AppendFormat("<option value='{0}'", i);
                    if (i == pageCurrent)
                    {
                        ucHTML.Append(" selected=\"selected\"");
                    }
                    ucHTML.AppendFormat(">&nbsp;&nbsp;{0}</option>", i);
                }
                ucHTML.Append("</select></li>");
            }
            // The jump textbox starts with the current page. Paste, key-up and blur strip every
            // non-digit, blur restores the original value if the box is left empty, and a changed
            // value navigates through the URL template.
            if (!string.IsNullOrEmpty(strTextBox))
            {
                // With a {textbox} placeholder, the label is split around the input: text before
                // it stays in the front span and text after it goes into the after span. For
                // example, "Go to {textbox} page" gives front "Go to ", the input, and then after
                // " page".
                if (strTextBox.IndexOf("{textbox}") > -1)
                {
                    ucHTML.Append("<li class='" + strStyle + "_textbox'><span class='front'>" + strTextBox.Replace("{textbox}", string.Format("</span><input type=\"text\" value=\"{0}\" {1} /><span class='after'>", pageCurrent,
                                    " onafterpaste=\"javascript:this.value=this.value.replace(/\\D/g,'');\" onKeyUp=\"javascript:this.value=this.value.replace(/\\D/g,'');\" onblur=\"javascript:this.value=this.value.replace(/\\D/g,'');if(this.value==''){this.value=this.defaultValue;}else if(this.value!=this.defaultValue){window.location.href='" +
                                    strUrl + "'.replace('{pageIndex}',this.value);};\" ")) + "</span></li>");
                }
                else
                {
                    // Without the placeholder, the whole label goes in one span before the input.
                    ucHTML.Append("<li class='" + strStyle + "_textbox'><span>" + strTextBox + "</span>");
                    ucHTML.AppendFormat("<input type=\"text\" value=\"{0}\" {1} />", pageCurrent
                        , " onafterpaste=\"javascript:this.value=this.value.replace(/\\D/g,'');\"" +
                          " onKeyUp=\"javascript:this.value=this.value.replace(/\\D/g,'');\"" +

                        " onblur=\"javascript:this.value=this.value.replace(/\\D/g,'');" +
                            "if(this.value==''){this.value=this.defaultValue;}" +
                            "else if(this.value!=this.defaultValue){" +
                                 "window.location.href='" + strUrl + "'.replace('{pageIndex}',this.value);" +
                            "};\" ");

                    ucHTML.Append("</li>");
                }
            }


            ucHTML.Append("</ul>");
            ucHTML.Append("</div>");
            return ucHTML.ToString();
        }




        /// <param name="showText">￥{count}条记录，每页{pagesize}条，当前{pagecurrent}/{pagecount}页。</param>
        public static string PrintUl(string strUrl, long count, long pageCurrent, long pagesize, int buttonSize, string showText, string prev, string next, string strStyle, Lanravia.Enum.Language lang)
        {
            // Forwards to the bool overload with the summary placed before the page items.
            return PrintUl(strUrl, count, pageCurrent, pagesize, buttonSize, showText, prev, next, strStyle, true);
        }
        /// <summary>
        /// Renders the pager as one ul of li items, using the same page count, redirect and window
        /// rules as Print. isTextLeft decides whether the summary goes before the previous item or
        /// after the next item. This form has no dropdown or textbox.
        /// </summary>
        public static string PrintUl(string strUrl, long count, long pageCurrent, long pagesize, int buttonSize, string showText, string strPrev = "<", string strNext = ">", string strStyle = null, bool isTextLeft = true)
        {
            StringBuilder ucHTML = new StringBuilder();
            strUrl = GetRedirectUrl(strUrl, "", "");



            long pageCount = 0;

            // Same ceiling division as Print, so pagesize must be non-zero.
            if (count % pagesize == 0)
            {
                pageCount = count / pagesize;
            }
            else
            {
                pageCount = (count / pagesize) + 1;
            }
            // Same redirect for pages past the end and the same clamp to one page for an empty
            // result as Print.
            if (pageCurrent > pageCount && pageCount != 0)
            {
                HttpContext.Current.Response.Redirect(strUrl.Replace("{pageIndex}", pageCount.ToString()));
            }
            if (pageCount == 0)
            {
                pageCount = 1;
            }

            long minPage = 1;
            long maxPage = 1;
            // Here a buttonSize below 1 becomes 5, so this method always shows numbered buttons,
            // unlike Print, where 0 hides them.
            if (buttonSize < 1)
            {
                buttonSize = 5;
            }

            // Same window rules as Print. With buttonSize 5 (half 2), page 10 of 20 lists 8..12.
            if (pageCount < (buttonSize + 1))
            {
                minPage = 1;
                maxPage = pageCount;
            }
            else
            {
                if (pageCurrent - buttonSize / 2 < 1)
                {
                    minPage = 1;
                    maxPage = buttonSize;
                }
                else if (pageCurrent + buttonSize / 2 > pageCount)
                {
                    minPage = pageCount - buttonSize;
                    maxPage = pageCount;
                }
                else
                {
                    minPage = pageCurrent - buttonSize / 2;
                    maxPage = pageCurrent + buttonSize / 2;
                }
            }

            // The default Pagination style is one fixed CSS string. A custom class needs its own
            // CSS, and the li classes below derive from the same name with suffixes such as _prev
            // and _li.
            if (string.IsNullOrEmpty(strStyle))
            {
                strStyle = "Pagination";
                ucHTML.Append("<style type=\"text/css\">");
                ucHTML.Append(".Pagination{float:none;display:inline-block;padding-left:0;margin:10px auto;border-radius:4px}.Pagination>li{display:inline}.Pagination>li>a,.Pagination>li>span{position:relative;float:left;padding:6px 12px;margin-left:-1px;line-height:1.42857143;color:#337ab7;text-decoration:none;background-color:#fff;border:1px solid #ddd}.Pagination>li:first-child>a,.Pagination>li:first-child>span{margin-left:0;border-top-left-radius:4px;border-bottom-left-radius:4px}.Pagination>li:last-child>a,.Pagination>li:last-child>span{border-top-right-radius:4px;border-bottom-right-radius:4px}.Pagination>li>a:hover,.Pagination>li>span:hover,.Pagination>li>a:focus,.Pagination>li>span:focus{z-index:2;color:#23527c;background-color:#eee;border-color:#ddd}.Pagination>.active>a,.Pagination>.active>span,.Pagination>.active>a:hover,.Pagination>.active>span:hover,.Pagination>.active>a:focus,.Pagination>.active>span:focus{z-index:3;color:#fff;cursor:default;background-color:#337ab7;border-color:#337ab7}.Pagination>.disabled>span,.Pagination>.disabled>span:hover,.Pagination>.disabled>span:focus,.Pagination>.disabled>a,.Pagination>.disabled>a:hover,.Pagination>.disabled>a:focus{color:#777;cursor:not-allowed;background-color:#fff;border-color:#ddd}");
                ucHTML.Append("</style>");
            }

            ucHTML.AppendFormat(
                "<ul class=\"{0}\">", strStyle);

            if (isTextLeft && !string.IsNullOrEmpty(showText))
            {
                showText = showText.Replace("{count}", count.ToString());
                showText = showText.Replace("{pagesize}", pagesize.ToString());
                showText = showText.Replace("{pagecurrent}", pageCurrent.ToString());
                showText = showText.Replace("{pagecount}", pageCount.ToString());
                ucHTML.Append(showText);
            }
            // Prev is a link except on page 1, where it becomes a span in a disabled item, so the
            // default CSS greys it out and nothing is clickable.
            if (pageCurrent != 1)
            {
                ucHTML.Append("<li class='" + strStyle + "_prev'><a href='" + strUrl.Replace("{pageIndex}", (pageCurrent - 1).ToString()) + "'>" + strPrev + "</a></li>");
            }
            else
            {
                ucHTML.Append("<li class='" + strStyle + "_next disabled'><span>" + strPrev + "</span></li>");

            }

            // Same first-page shortcut as Print. Here the ellipsis item carries the disabled class
            // so it renders like an inactive button.
            if (minPage == 2)
            {
                ucHTML.Append("<li class='" + strStyle + "_li'><a href='" + strUrl.Replace("{pageIndex}", "1") + "'>1</a></li>");
            }
            else if (minPage != 1)
            {
                ucHTML.Append("<li class='" + strStyle + "_li'><a href='" + strUrl.Replace("{pageIndex}", "1") + "'>1</a></li>" +
                    "<li class='" + strStyle + "_li disabled'><span>...</span></li>");
            }

            for (long i = minPage; i <= maxPage; i++)
            {
                if (pageCurrent == i)
                {
                    // The current page is a span in an li with the active class, which the default
                    // CSS highlights.
                    ucHTML.Append("<li class='" + strStyle + "_li active'><span>" + i.ToString() + "</span></li>");
                }
                else
                {
                    ucHTML.Append("<li class='" + strStyle + "_li'><a href='" + strUrl.Replace("{pageIndex}", i.ToString()) + "'>" + i.ToString() + "</a></li>");
                }
            }

            // Same last-page shortcut as Print, again with the ellipsis rendered as a disabled
            // item.
            if (maxPage == pageCount - 1)
            {
                ucHTML.Append("<li class='" + strStyle + "_li'><a href='" + strUrl.Replace("{pageIndex}", pageCount.ToString()) + "'>" + pageCount.ToString() + "</a></li>");

            }
            else if (maxPage != pageCount)
            {
                ucHTML.Append("<li class='" + strStyle + "_li disabled'><span>...</span></li>" +
                    "<li class='" + strStyle + "_li'><a href='" + strUrl.Replace("{pageIndex}", pageCount.ToString()) + "'>" + pageCount.ToString() + "</a></li>");
            }

            if (pageCurrent != pageCount)
            {
                ucHTML.Append("<li class='" + strStyle + "_li'><a href='" + strUrl.Replace("{pageIndex}", (pageCurrent + 1).ToString()) + "'>" + strNext + "</a></li>");
            }
            else
            {
                ucHTML.Append("<li class='" + strStyle + "_li disabled'><span>" + strNext + "</span></li>");

            }
            // Trailing summary for isTextLeft false. Exactly one of the two summary blocks runs
            // for a non-empty showText.
            if (!isTextLeft && !string.IsNullOrEmpty(showText))
            {
                showText = showText.Replace("{count}", count.ToString());
                showText = showText.Replace("{pagesize}", pagesize.ToString());
                showText = showText.Replace("{pagecurrent}", pageCurrent.ToString());
                showText = showText.Replace("{pagecount}", pageCount.ToString());
                ucHTML.Append(showText);
            }
            ucHTML.Append("</ul>");
            return ucHTML.ToString();

        }


        public static string PrintU2(string strUrl, long count, long pageCurrent, long pagesize, int buttonSize, string showText, string prev, string next, string strStyle, Lanravia.Enum.Language lang)
        {
            // Forwards to the bool overload with the summary placed before the page items.
            return PrintU2(strUrl, count, pageCurrent, pagesize, buttonSize, showText, prev, next, strStyle, true);

        }
        /// <summary>
        /// Same as PrintUl except that only the window of pages is listed, with no first-page,
        /// last-page or ellipsis items. Its default style floats the list right with a 20px
        /// vertical margin.
        /// </summary>
        public static string PrintU2(string strUrl, long count, long pageCurrent, long pagesize, int buttonSize, string showText, string strPrev = "<", string strNext = ">", string strStyle = null, bool isTextLeft = true)
        {
            StringBuilder ucHTML = new StringBuilder();
            strUrl = GetRedirectUrl(strUrl, "", "");



            long pageCount = 0;

            // Ceiling division again, so pagesize must be non-zero, followed by the same redirect
            // and empty-result clamp.
            if (count % pagesize == 0)
            {
                pageCount = count / pagesize;
            }
            else
            {
                pageCount = (count / pagesize) + 1;
            }
            if (pageCurrent > pageCount && pageCount != 0)
            {
                HttpContext.Current.Response.Redirect(strUrl.Replace("{pageIndex}", pageCount.ToString()));
            }
            if (pageCount == 0)
            {
                pageCount = 1;
            }

            long minPage = 1;
            long maxPage = 1;
            // A buttonSize below 1 becomes 5, so a window is always drawn.
            if (buttonSize < 1)
            {
                buttonSize = 5;
            }

            // Same window choice as the other variants. Page 48 of 50 with buttonSize 9 lists
            // 41..50.
            if (pageCount < (buttonSize + 1))
            {
                minPage = 1;
                maxPage = pageCount;
            }
            else
            {
                if (pageCurrent - buttonSize / 2 < 1)
                {
                    minPage = 1;
                    maxPage = buttonSize;
                }
                else if (pageCurrent + buttonSize / 2 > pageCount)
                {
                    minPage = pageCount - buttonSize;
                    maxPage = pageCount;
                }
                else
                {
                    minPage = pageCurrent - buttonSize / 2;
                    maxPage = pageCurrent + buttonSize / 2;
                }
            }

            // The default CSS matches PrintUl's apart from the float and margin of the list.
            if (string.IsNullOrEmpty(strStyle))
            {
                strStyle = "Pagination";
                ucHTML.Append("<style type=\"text/css\">");
                ucHTML.Append(".Pagination{float:right;display:inline-block;padding-left:0;margin:20px 0;border-radius:4px}.Pagination>li{display:inline}.Pagination>li>a,.Pagination>li>span{position:relative;float:left;padding:6px 12px;margin-left:-1px;line-height:1.42857143;color:#337ab7;text-decoration:none;background-color:#fff;border:1px solid #ddd}.Pagination>li:first-child>a,.Pagination>li:first-child>span{margin-left:0;border-top-left-radius:4px;border-bottom-left-radius:4px}.Pagination>li:last-child>a,.Pagination>li:last-child>span{border-top-right-radius:4px;border-bottom-right-radius:4px}.Pagination>li>a:hover,.Pagination>li>span:hover,.Pagination>li>a:focus,.Pagination>li>span:focus{z-index:2;color:#23527c;background-color:#eee;border-color:#ddd}.Pagination>.active>a,.Pagination>.active>span,.Pagination>.active>a:hover,.Pagination>.active>span:hover,.Pagination>.active>a:focus,.Pagination>.active>span:focus{z-index:3;color:#fff;cursor:default;background-color:#337ab7;border-color:#337ab7}.Pagination>.disabled>span,.Pagination>.disabled>span:hover,.Pagination>.disabled>span:focus,.Pagination>.disabled>a,.Pagination>.disabled>a:hover,.Pagination>.disabled>a:focus{color:#777;cursor:not-allowed;background-color:#fff;border-color:#ddd}");
                ucHTML.Append("</style>");
            }

            ucHTML.AppendFormat(
                "<ul class=\"{0}\">", strStyle);

            if (isTextLeft && !string.IsNullOrEmpty(showText))
            {
                showText = showText.Replace("{count}", count.ToString());
                showText = showText.Replace("{pagesize}", pagesize.ToString());
                showText = showText.Replace("{pagecurrent}", pageCurrent.ToString());
                showText = showText.Replace("{pagecount}", pageCount.ToString());
                ucHTML.Append(showText);
            }
            // Previous and next both use the plain _li class, and on page 1 the previous item is a
            // span in a disabled item.
            if (pageCurrent != 1)
            {
                ucHTML.Append("<li class='" + strStyle + "_li'><a href='" + strUrl.Replace("{pageIndex}", (pageCurrent - 1).ToString()) + "'>" + strPrev + "</a></li>");
            }
            else
            {
                ucHTML.Append("<li class='" + strStyle + "_li disabled'><span>" + strPrev + "</span></li>");

            }


            // Only pages minPage..maxPage are linked. Pages outside the window are reached by
            // stepping with previous and next or by the window moving.
            for (long i = minPage; i <= maxPage; i++)
            {
                if (pageCurrent == i)
                {
                    ucHTML.Append("<li class='" + strStyle + "_li active'><span>" + i.ToString() + "</span></li>");
                }
                else
                {
                    ucHTML.Append("<li class='" + strStyle + "_li'><a href='" + strUrl.Replace("{pageIndex}", i.ToString()) + "'>" + i.ToString() + "</a></li>");
                }
            }

            // On the last page the next item becomes a disabled span.
            if (pageCurrent != pageCount)
            {
                ucHTML.Append("<li class='" + strStyle + "_li'><a href='" + strUrl.Replace("{pageIndex}", (pageCurrent + 1).ToString()) + "'>" + strNext + "</a></li>");
            }
            else
            {
                ucHTML.Append("<li class='" + strStyle + "_li disabled'><span>" + strNext + "</span></li>");

            }
            // Summary after the items when isTextLeft is false.
            if (!isTextLeft && !string.IsNullOrEmpty(showText))
            {
                showText = showText.Replace("{count}", count.ToString());
                showText = showText.Replace("{pagesize}", pagesize.ToString());
                showText = showText.Replace("{pagecurrent}", pageCurrent.ToString());
                showText = showText.Replace("{pagecount}", pageCount.ToString());
                ucHTML.Append(showText);
            }
            ucHTML.Append("</ul>");
            return ucHTML.ToString();

        }

        /// <param name="showText">￥{count}条记录，每页{pagesize}条，当前{pagecurrent}/{pagecount}页。</param>
        public static string PrintUlColor(string strUrl, long count, long pageCurrent, long pagesize, int buttonSize, string showText, string strPrev, string strNext, SetColor normalColor, SetColor disabledColor, SetColor activeColor, SetColor hoverColor,string margin = "0px 0px 0px -1px", string padding = "6px 12px")
        {
            // Blank or whitespace labels fall back to "<" and ">".
            strPrev = string.IsNullOrWhiteSpace(strPrev) ? "<" : strPrev;
            strNext = string.IsNullOrWhiteSpace(strNext) ? ">" : strNext;

            // A null colour falls back to a preset: normal and disabled use a white background
            // with blue text, and active and hover use white text on blue.
            normalColor = normalColor ?? new SetColor() { BgColor = "#fff", FontColor = "#337ab7", BorderColor = "#ddd" };
            disabledColor = disabledColor ?? new SetColor() { BgColor = "#fff", FontColor = "#337ab7", BorderColor = "#ddd" };
            activeColor = activeColor ?? new SetColor() { BgColor = "#337ab7", FontColor = "#fff", BorderColor = "#337ab7" };
            hoverColor = hoverColor ?? new SetColor() { BgColor = "#337ab7", FontColor = "#fff", BorderColor = "#337ab7" };


            StringBuilder ucHTML = new StringBuilder();
            strUrl = GetRedirectUrl(strUrl, "", "");



            long pageCount = 0;

            // Same ceiling division, redirect and empty-result clamp as the other variants;
            // pagesize must be non-zero.
            if (count % pagesize == 0)
            {
                pageCount = count / pagesize;
            }
            else
            {
                pageCount = (count / pagesize) + 1;
            }
            if (pageCurrent > pageCount && pageCount != 0)
            {
                HttpContext.Current.Response.Redirect(strUrl.Replace("{pageIndex}", pageCount.ToString()));
            }
            if (pageCount == 0)
            {
                pageCount = 1;
            }

            long minPage = 1;
            long maxPage = 1;
            // A buttonSize below 1 becomes 5, then the usual window rules pick minPage and
            // maxPage.
            if (buttonSize < 1)
            {
                buttonSize = 5;
            }

            if (pageCount < (buttonSize + 1))
            {
                minPage = 1;
                maxPage = pageCount;
            }
            else
            {
                if (pageCurrent - buttonSize / 2 < 1)
                {
                    minPage = 1;
                    maxPage = buttonSize;
                }
                else if (pageCurrent + buttonSize / 2 > pageCount)
                {
                    minPage = pageCount - buttonSize;
                    maxPage = pageCount;
                }
                else
                {
                    minPage = pageCurrent - buttonSize / 2;
                    maxPage = pageCurrent + buttonSize / 2;
                }
            }

            // The class is always Pagination and the style block is always written, because the
            // colour, margin and padding arguments reach the page only through this CSS.
            string strStyle = "Pagination";
            ucHTML.Append("<style type=\"text/css\">");
            // margin and padding are pasted in as CSS values. The default margin "0px 0px 0px
            // -1px" pulls each button one pixel left so adjacent borders overlap, and the
            // first-child rule resets that margin to 0 for the first item.
            ucHTML.AppendLine(".Pagination{float:none;display:inline-block;padding-left:0;margin:0px auto;border-radius:4px}")
                  .AppendLine(".Pagination>li{display:inline}")
                  .AppendLine(".Pagination>li>a,.Pagination>li>span{padding:" + padding + ";margin:" + margin + ";background-color:" + normalColor.BgColor + ";color:" + normalColor.FontColor + ";border:1px solid " + normalColor.BorderColor + ";position:relative;float:left;line-height:1.42857143;text-decoration:none;}")
                  .AppendLine(".Pagination>li:first-child>a,.Pagination>li:first-child>span{margin-left:0;border-top-left-radius:4px;border-bottom-left-radius:4px}")
                  .AppendLine(".Pagination>li:last-child>a,.Pagination>li:last-child>span{border-top-right-radius:4px;border-bottom-right-radius:4px}")
                  .AppendLine(".Pagination>li>a:hover,.Pagination>li>span:hover,.Pagination>li>a:focus,.Pagination>li>span:focus{background-color:" + hoverColor.BgColor + ";color:" + hoverColor.FontColor + ";border:1px solid " + hoverColor.BorderColor + ";z-index:2;}")
                  .AppendLine(".Pagination>.active>a,.Pagination>.active>span,.Pagination>.active>a:hover,.Pagination>.active>span:hover,.Pagination>.active>a:focus,.Pagination>.active>span:focus{background-color:" + activeColor.BgColor + ";color:" + activeColor.FontColor + ";border:1px solid " + activeColor.BorderColor + ";cursor:default;z-index:3;}")
                  .AppendLine(".Pagination>.disabled>span,.Pagination>.disabled>span:hover,.Pagination>.disabled>span:focus,.Pagination>.disabled>a,.Pagination>.disabled>a:hover,.Pagination>.disabled>a:focus{background-color:" + disabledColor.BgColor + ";color:" + disabledColor.FontColor + ";border:1px solid " + disabledColor.BorderColor + ";cursor:not-allowed;}");
            ucHTML.Append("</style>");

            ucHTML.AppendFormat(
                "<ul class=\"{0}\">", strStyle);

            // The summary always goes before the items, since this method has no isTextLeft
            // option.
            if (!string.IsNullOrEmpty(showText))
            {
                showText = showText.Replace("{count}", count.ToString());
                showText = showText.Replace("{pagesize}", pagesize.ToString());
                showText = showText.Replace("{pagecurrent}", pageCurrent.ToString());
                showText = showText.Replace("{pagecount}", pageCount.ToString());
                ucHTML.Append(showText);
            }
            // Page 1 gets a disabled span in place of the previous link.
            if (pageCurrent != 1)
            {
                ucHTML.Append("<li class='" + strStyle + "_prev'><a href='" + strUrl.Replace("{pageIndex}", (pageCurrent - 1).ToString()) + "'>" + strPrev + "</a></li>");
            }
            else
            {
                ucHTML.Append("<li class='" + strStyle + "_next disabled'><span>" + strPrev + "</span></li>");

            }

            // Same first-page shortcut and ellipsis as PrintUl.
            if (minPage == 2)
            {
                ucHTML.Append("<li class='" + strStyle + "_li'><a href='" + strUrl.Replace("{pageIndex}", "1") + "'>1</a></li>");
            }
            else if (minPage != 1)
            {
                ucHTML.Append("<li class='" + strStyle + "_li'><a href='" + strUrl.Replace("{pageIndex}", "1") + "'>1</a></li>" +
                    "<li class='" + strStyle + "_li disabled'><span>...</span></li>");
            }

            for (long i = minPage; i <= maxPage; i++)
            {
                if (pageCurrent == i)
                {
                    ucHTML.Append("<li class='" + strStyle + "_li active'><span>" + i.ToString() + "</span></li>");
                }
                else
                {
                    ucHTML.Append("<li class='" + strStyle + "_li'><a href='" + strUrl.Replace("{pageIndex}", i.ToString()) + "'>" + i.ToString() + "</a></li>");
                }
            }

            // Same last-page shortcut and ellipsis as PrintUl.
            if (maxPage == pageCount - 1)
            {
                ucHTML.Append("<li class='" + strStyle + "_li'><a href='" + strUrl.Replace("{pageIndex}", pageCount.ToString()) + "'>" + pageCount.ToString() + "</a></li>");

            }
            else if (maxPage != pageCount)
            {
                ucHTML.Append("<li class='" + strStyle + "_li disabled'><span>...</span></li>" +
                    "<li class='" + strStyle + "_li'><a href='" + strUrl.Replace("{pageIndex}", pageCount.ToString()) + "'>" + pageCount.ToString() + "</a></li>");
            }
            // On the last page the next item becomes a disabled span.
            if (pageCurrent != pageCount)
            {
                ucHTML.Append("<li class='" + strStyle + "_li'><a href='" + strUrl.Replace("{pageIndex}", (pageCurrent + 1).ToString()) + "'>" + strNext + "</a></li>");
            }
            else
            {
                ucHTML.Append("<li class='" + strStyle + "_li disabled'><span>" + strNext + "</span></li>");

            }
            ucHTML.Append("</ul>");
            return ucHTML.ToString();
        }
    }

    /// <summary>
    /// Colour trio for PrintUlColor's CSS. The initializers give the values kept by the
    /// parameterless constructor.
    /// </summary>
    public class SetColor
    {
        public string BgColor { get; set; } = "#fff";
        public string FontColor { get; set; } = "#000";
        public string BorderColor { get; set; } = "#fff";
        /// <summary>
        /// The two-argument form reuses the background as the border colour, so the border matches
        /// the fill.
        /// </summary>
        public SetColor(string bgColor, string color)
        {
            BgColor = bgColor;
            FontColor = color;
            BorderColor = bgColor;
        }
        public SetColor(string bgColor, string color, string borderColor)
        {
            BgColor = bgColor;
            FontColor = color;
            BorderColor = borderColor;
        }
        public SetColor() { }
    }
}
