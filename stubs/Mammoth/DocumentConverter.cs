// Stands in for Mammoth (.docx to HTML, served by no registry for net48): only
// DocumentConverter.ConvertToHtml(path).Value, which WordHelper calls. The reading is done by NPOI's XWPF:
// headings to h1-h6, numbered paragraphs to ol/ul, bold/italic/underline runs, hyperlinks, tables and
// embedded pictures (as data URIs).
using NPOI.XWPF.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace Mammoth
{
    public class Result<T>
    {
        public Result(T value, ISet<string> warnings)
        {
            Value = value;
            Warnings = warnings;
        }

        public T Value { get; private set; }

        public ISet<string> Warnings { get; private set; }
    }

    public class DocumentConverter
    {
        public Result<string> ConvertToHtml(string path)
        {
            var html = new StringBuilder();
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                var doc = new XWPFDocument(fs);
                string listTag = null;
                foreach (IBodyElement element in doc.BodyElements)
                {
                    var paragraph = element as XWPFParagraph;
                    string tag = paragraph != null && paragraph.GetNumID() != null ? (paragraph.GetNumFmt() == "bullet" ? "ul" : "ol") : null;
                    if (listTag != null && tag != listTag)
                        html.Append("</" + listTag + ">");
                    if (tag != null && tag != listTag)
                        html.Append("<" + tag + ">");
                    listTag = tag;
                    if (paragraph != null)
                        AppendParagraph(doc, paragraph, html, tag != null ? "li" : BlockTag(doc, paragraph));
                    else if (element is XWPFTable table)
                        AppendTable(doc, table, html);
                }
                if (listTag != null)
                    html.Append("</" + listTag + ">");
            }
            return new Result<string>(html.ToString(), new HashSet<string>());
        }

        private static string BlockTag(XWPFDocument doc, XWPFParagraph paragraph)
        {
            var style = paragraph.StyleID == null || doc.GetStyles() == null ? null : doc.GetStyles().GetStyle(paragraph.StyleID);
            string name = (style != null ? style.Name : paragraph.StyleID) ?? "";
            name = name.Replace(" ", "").ToLower();
            if (name.StartsWith("heading") && name.Length == 8 && name[7] >= '1' && name[7] <= '6')
                return "h" + name[7];
            return "p";
        }

        private static void AppendParagraph(XWPFDocument doc, XWPFParagraph paragraph, StringBuilder html, string tag)
        {
            var inner = new StringBuilder();
            foreach (XWPFRun run in paragraph.Runs)
            {
                var text = new StringBuilder(WebUtility.HtmlEncode(run.ToString() ?? ""));
                foreach (XWPFPicture picture in run.GetEmbeddedPictures())
                {
                    XWPFPictureData data = picture.GetPictureData();
                    if (data != null)
                        text.Append("<img src=\"data:" + data.GetPackagePart().ContentType + ";base64," + Convert.ToBase64String(data.Data) + "\" />");
                }
                if (text.Length == 0)
                    continue;
                if (run.IsBold)
                    text.Insert(0, "<strong>").Append("</strong>");
                if (run.IsItalic)
                    text.Insert(0, "<em>").Append("</em>");
                if (run.Underline != UnderlinePatterns.None)
                    text.Insert(0, "<u>").Append("</u>");
                var link = run is XWPFHyperlinkRun hyperlinkRun ? hyperlinkRun.GetHyperlink(doc) : null;
                if (link != null)
                    text.Insert(0, "<a href=\"" + WebUtility.HtmlEncode(link.URL) + "\">").Append("</a>");
                inner.Append(text);
            }
            if (inner.Length > 0 || tag != "p")
                html.Append("<" + tag + ">").Append(inner).Append("</" + tag + ">");
        }

        private static void AppendTable(XWPFDocument doc, XWPFTable table, StringBuilder html)
        {
            html.Append("<table>");
            foreach (XWPFTableRow row in table.Rows)
            {
                html.Append("<tr>");
                foreach (XWPFTableCell cell in row.GetTableCells())
                {
                    html.Append("<td>");
                    foreach (XWPFParagraph paragraph in cell.Paragraphs)
                        AppendParagraph(doc, paragraph, html, "p");
                    html.Append("</td>");
                }
                html.Append("</tr>");
            }
            html.Append("</table>");
        }
    }
}
