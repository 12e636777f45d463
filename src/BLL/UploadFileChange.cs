/*
 * Rewrites stored file references so they point at the path returned by
 * UploadHelper.JqueryUploaderRemote, for single paths, HTML fragments and serialized control
 * values. ChangeFilePath handles one path, and ChangeHtml collects img and background-image
 * sources from HTML and sends each one through the same remote call. Each private
 * ChangeDotNetControl_* method parses a control's stored string into its list model, passes every
 * file field to ChangeFilePath and splices each returned path back into the original string.
 * GetChangeControlFunction maps each control kind to one of these methods, and ChangeDotNetControl
 * dispatches through that map. The class keeps no state; every helper works only on the strings it
 * is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Lanravia.UIContextBase;

namespace Lanravia.BLL
{
    /// <summary>
    /// Base for one conversion run; a subclass supplies Change, and the static helpers below do the
    /// per-value rewriting that Change can build on.
    /// </summary>
    public abstract class UploadFileChange
    {
        /// <summary>
        /// Implemented by each subclass; it returns counts named success and fail, the same pair
        /// ChangeHtml reports as its first two fields.
        /// </summary>
        public abstract (long success, long fail) Change();
        /// <summary>
        /// Returns (true, new path) only when the remote call succeeds and its content carries a
        /// non-blank "filename"; in every other case it returns (false, filePath) unchanged, so
        /// callers can always use the path field. Example: "a.jpg" whose reply holds filename
        /// "x.jpg" gives (true, "x.jpg"), and a blank filename gives (false, "a.jpg").
        /// </summary>
        public static (bool success, string path) ChangeFilePath(string filePath, Lanravia.Enum.UploadType utype, long currentId)
        {
            bool success = false;
            string path = filePath;
            // The upload type is passed through so the remote call can treat the file as an image,
            // pdf, font and so on; currentId is used only in the failure log.
            ResultModel resultModel = UploadHelper.JqueryUploaderRemote(filePath, utype);
            if (resultModel.success)
            {
                // The reply content is read as a MyDictionary and only its "filename" entry is
                // used.
                string newFilePath = (resultModel.content as MyDictionary<string, object>).GetStringValue("filename");
                // A successful reply with an empty or whitespace filename is treated as a failure,
                // but it is not logged, unlike the else branch below.
                if (!string.IsNullOrWhiteSpace(newFilePath))
                {
                    path = newFilePath;
                    success = true;
                }
            }
            else
            {
                // Writes three separate debug entries: the source path, the id of the record being
                // converted and the remote message, so a failed file can be traced back to its
                // record.
                LogHelper.DeBug(filePath);
                LogHelper.DeBug(currentId.ToString());
                LogHelper.DeBug(resultModel.showMessage);
            }
            return (success, path);
        }
        /// <summary>
        /// Counts each distinct img src and each distinct background-image source separately:
        /// success when a new non-blank filename comes back, fail otherwise. Null or whitespace
        /// html returns (0, 0, html) and makes no remote calls.
        /// </summary>
        public static (long success, long fail, string newHtml) ChangeHtml(string html, long currentId)
        {
            long success = 0;
            long fail = 0;
            string newHtml = html;
            if (!string.IsNullOrWhiteSpace(html))
            {
                // Distinct stops a source used several times from being sent more than once; the
                // single Replace below then rewrites every occurrence. Example: two img tags both
                // pointing at "a.png" cause one call and success 1, and both tags end up on the
                // new path.
                IEnumerable<string> imgList = HtmlAgilityPackHelper.GetImgSrcList(html)?.Distinct();
                // The null-conditional on Distinct leaves imgList null when the helper returns
                // null, and that case skips the loop.
                if (imgList != null)
                {
                    foreach (var filePath in imgList)
                    {
                        // Sources from HTML are always sent with the image upload type, whatever
                        // their extension is.
                        ResultModel resultModel = UploadHelper.JqueryUploaderRemote(filePath, Lanravia.Enum.UploadType.image);
                        if (resultModel.success)
                        {
                            string newFilePath = (resultModel.content as MyDictionary<string, object>).GetStringValue("filename");
                            if (!string.IsNullOrWhiteSpace(newFilePath))
                            {
                                // The lists are taken from the original html, while replacements
                                // build up in newHtml, so earlier substitutions do not change
                                // which sources are found.
                                newHtml = newHtml.Replace(filePath, newFilePath);
                                success++;
                            }
                            else
                            {
                                // The reply succeeded but gave no filename; the source stays in
                                // newHtml and only the fail count goes up.
                                fail++;
                            }
                        }
                        else
                        {
                            LogHelper.DeBug(filePath);
                            LogHelper.DeBug(currentId.ToString());
                            LogHelper.DeBug(resultModel.showMessage);
                            // A failed call is logged the same way as in ChangeFilePath and
                            // counted; newHtml keeps the old source.
                            fail++;
                        }
                    }
                }
                // Background-image sources get the same handling as img sources, and their counts
                // are added to the same success and fail totals.
                IEnumerable<string> bgImgList = HtmlAgilityPackHelper.GetBgImgSrcList(html)?.Distinct();
                if (bgImgList != null)
                {
                    foreach (var filePath in bgImgList)
                    {
                        ResultModel resultModel = UploadHelper.JqueryUploaderRemote(filePath, Lanravia.Enum.UploadType.image);
                        if (resultModel.success)
                        {
                            string newFilePath = (resultModel.content as MyDictionary<string, object>).GetStringValue("filename");
                            if (!string.IsNullOrWhiteSpace(newFilePath))
                            {
                                newHtml = newHtml.Replace(filePath, newFilePath);
                                success++;
                            }
                            else
                            {
                                fail++;
                            }
                        }
                        else
                        {
                            LogHelper.DeBug(filePath);
                            LogHelper.DeBug(currentId.ToString());
                            LogHelper.DeBug(resultModel.showMessage);
                            fail++;
                        }
                    }
                }
            }
            // The counts cover distinct sources, not occurrences in the markup.
            return (success, fail, newHtml);
        }
        #region 修改dotNet控件
        /// <summary>
        /// Builds a fresh map from control kind to converter each time it is called. Each delegate
        /// takes (currentId, value) and passes them on in the (value, currentId) order the
        /// converters expect. Single-file uploaders go to ChangeDotNetControl_Value with the
        /// matching upload type, the three editor kinds go to ChangeDotNetControl_Html, and
        /// list-style controls go to their own parsers.
        /// </summary>
        public static Dictionary<Lanravia.Enum.DoNetControl, Func<long, string, (bool success, string value)>> GetChangeControlFunction()
        {
            // Control kinds that are not keys here have no converter, and ChangeDotNetControl
            // returns their value unchanged.
            return new Dictionary<Enum.DoNetControl, Func<long, string, (bool success, string value)>>()
            {
                { Lanravia.Enum.DoNetControl.UploaderAPK,(currentId, value)=> { return ChangeDotNetControl_Value(Lanravia.Enum.UploadType.apk, value, currentId); } },
                { Lanravia.Enum.DoNetControl.UploaderExcel,(currentId, value)=> { return ChangeDotNetControl_Value(Lanravia.Enum.UploadType.excel, value, currentId); } },
                { Lanravia.Enum.DoNetControl.UploaderFile,(currentId, value)=> { return ChangeDotNetControl_Value(Lanravia.Enum.UploadType.file, value, currentId); } },
                { Lanravia.Enum.DoNetControl.UploaderFlash,(currentId, value)=> { return ChangeDotNetControl_Value(Lanravia.Enum.UploadType.flash, value, currentId); } },
                { Lanravia.Enum.DoNetControl.UploaderImage,(currentId, value)=> { return ChangeDotNetControl_Value(Lanravia.Enum.UploadType.image, value, currentId); } },
                { Lanravia.Enum.DoNetControl.UploaderJar,(currentId, value)=> { return ChangeDotNetControl_Value(Lanravia.Enum.UploadType.jar, value, currentId); } },
                { Lanravia.Enum.DoNetControl.UploaderMedia,(currentId, value)=> { return ChangeDotNetControl_Value(Lanravia.Enum.UploadType.media, value, currentId); } },
                { Lanravia.Enum.DoNetControl.UploaderPDF,(currentId, value)=> { return ChangeDotNetControl_Value(Lanravia.Enum.UploadType.pdf, value, currentId); } },
                { Lanravia.Enum.DoNetControl.UploaderEotFile,(currentId, value)=> { return ChangeDotNetControl_Value(Lanravia.Enum.UploadType.Eot, value, currentId); } },
                { Lanravia.Enum.DoNetControl.UploaderSvgFile,(currentId, value)=> { return ChangeDotNetControl_Value(Lanravia.Enum.UploadType.Svg, value, currentId); } },
                { Lanravia.Enum.DoNetControl.UploaderTtfFile,(currentId, value)=> { return ChangeDotNetControl_Value(Lanravia.Enum.UploadType.Ttf, value, currentId); } },
                { Lanravia.Enum.DoNetControl.UploaderWoff2File,(currentId, value)=> { return ChangeDotNetControl_Value(Lanravia.Enum.UploadType.Woff2, value, currentId); } },
                { Lanravia.Enum.DoNetControl.UploaderWoffFile,(currentId, value)=> { return ChangeDotNetControl_Value(Lanravia.Enum.UploadType.Woff, value, currentId); } },
                { Lanravia.Enum.DoNetControl.UploaderWord,(currentId, value)=> { return ChangeDotNetControl_Value(Lanravia.Enum.UploadType.word, value, currentId); } },
                { Lanravia.Enum.DoNetControl.KindEditor,(currentId, value)=> { return ChangeDotNetControl_Html(value, currentId); } },
                { Lanravia.Enum.DoNetControl.KindEditorList,(currentId, value)=> { return ChangeDotNetControl_Html(value, currentId); } },
                { Lanravia.Enum.DoNetControl.TitleKindEditorList,(currentId, value)=> { return ChangeDotNetControl_Html(value, currentId); } },
                { Lanravia.Enum.DoNetControl.UploaderImageList,(currentId, value)=> { return ChangeDotNetControl_UploaderImageList(value, currentId); } },
                { Lanravia.Enum.DoNetControl.UploaderImageText,(currentId, value)=> { return ChangeDotNetControl_UploaderImageText(value, currentId); } },
                { Lanravia.Enum.DoNetControl.UploaderImageText2,(currentId, value)=> { return ChangeDotNetControl_UploaderImageText2(value, currentId); } },
                { Lanravia.Enum.DoNetControl.TextImageEditorList,(currentId, value)=> { return ChangeDotNetControl_TextImageEditorList(value, currentId); } },
                { Lanravia.Enum.DoNetControl.UploaderImageText3,(currentId, value)=> { return ChangeDotNetControl_UploaderImageText3(value, currentId); } },
                { Lanravia.Enum.DoNetControl.UploaderImageTextDesLink,(currentId, value)=> { return ChangeDotNetControl_UploaderImageTextDesLink(value, currentId); } },
                { Lanravia.Enum.DoNetControl.UploaderImageTextLink,(currentId, value)=> { return ChangeDotNetControl_UploaderImageTextLink(value, currentId); } },
                { Lanravia.Enum.DoNetControl.WaterMarkList,(currentId, value)=> { return ChangeDotNetControl_WaterMarkList(value, currentId); } },
                { Lanravia.Enum.DoNetControl.UploaderWordTextList,(currentId, value)=> { return ChangeDotNetControl_UploaderWordTextList(value, currentId); } },
                { Lanravia.Enum.DoNetControl.UploaderVideoList,(currentId, value)=> { return ChangeDotNetControl_UploaderVideoList(value, currentId); } },
                { Lanravia.Enum.DoNetControl.UploaderMediaTextList,(currentId, value)=> { return ChangeDotNetControl_UploaderMediaTextList(value, currentId); } },
                { Lanravia.Enum.DoNetControl.UploaderFileTextList,(currentId, value)=> { return ChangeDotNetControl_UploaderFileTextList(value, currentId); } },
                { Lanravia.Enum.DoNetControl.UploaderFileList,(currentId, value)=> { return ChangeDotNetControl_UploaderFileList(value, currentId); } },
                { Lanravia.Enum.DoNetControl.UploaderExcelTextList,(currentId, value)=> { return ChangeDotNetControl_UploaderExcelTextList(value, currentId); } },
                { Lanravia.Enum.DoNetControl.UploaderPDFTextList,(currentId, value)=> { return ChangeDotNetControl_UploaderPDFTextList(value, currentId); } },
                { Lanravia.Enum.DoNetControl.DoubleImageAndTexts,(currentId, value)=> { return ChangeDotNetControl_DoubleImageAndTexts(value, currentId); } }
            };
        }
        /// <summary>
        /// Each entry holds two images, Image and SelectedImage, and both are converted as images.
        /// success is true if any single replacement worked, and a null value comes back as "".
        /// </summary>
        private static (bool success, string value) ChangeDotNetControl_DoubleImageAndTexts(string value, long currentId)
        {
            bool success = false;
            string _value = value ?? "";
            if (!string.IsNullOrWhiteSpace(value))
            {
                string newValue = value;
                // The stored string is parsed only to find the paths; the result is the original
                // string with those paths replaced, so its format is kept as it was.
                IList<DoubleImageAndTextsListModel> list = UIContextBase.DoubleImageAndTexts.GetListValue(value);
                if (list != null && list.Count > 0)
                {
                    foreach (DoubleImageAndTextsListModel item in list)
                    {
                        var change = ChangeFilePath(item.Image, Lanravia.Enum.UploadType.image, currentId);
                        if (change.success)
                        {
                            // string.Replace swaps every occurrence of the old path, so an image
                            // shared by several entries is rewritten everywhere by the first entry
                            // that converts it.
                            newValue = newValue.Replace(item.Image, change.path);
                            success = true;
                        }
                        // change is reused for the second image; a failure on the first image does
                        // not stop the attempt on SelectedImage.
                        change = ChangeFilePath(item.SelectedImage, Lanravia.Enum.UploadType.image, currentId);
                        if (change.success)
                        {
                            newValue = newValue.Replace(item.SelectedImage, change.path);
                            success = true;
                        }
                    }
                }
                // A whitespace-only value skips this block and is returned exactly as given.
                _value = newValue;
            }
            return (success, _value);
        }
        /// <summary>
        /// Converts the Image field of each parsed entry with the pdf upload type; on this control
        /// the Image field holds the document path.
        /// </summary>
        private static (bool success, string value) ChangeDotNetControl_UploaderPDFTextList(string value, long currentId)
        {
            bool success = false;
            string _value = value ?? "";
            if (!string.IsNullOrWhiteSpace(value))
            {
                string newValue = value;
                // The parser is UploaderPDFTextList, but the entries share the ImageTextListModel
                // shape with the word and file lists.
                IList<ImageTextListModel> list = UIContextBase.UploaderPDFTextList.GetListValue(value);
                if (list != null && list.Count > 0)
                {
                    foreach (ImageTextListModel item in list)
                    {
                        var change = ChangeFilePath(item.Image, Lanravia.Enum.UploadType.pdf, currentId);
                        if (change.success)
                        {
                            newValue = newValue.Replace(item.Image, change.path);
                            success = true;
                        }
                    }
                }
                _value = newValue;
            }
            return (success, _value);
        }
        /// <summary>
        /// Converts the Url field of each entry with the excel upload type; entries that fail keep
        /// their old Url in the returned string.
        /// </summary>
        private static (bool success, string value) ChangeDotNetControl_UploaderExcelTextList(string value, long currentId)
        {
            bool success = false;
            string _value = value ?? "";
            if (!string.IsNullOrWhiteSpace(value))
            {
                string newValue = value;
                IList<UploaderFileTextListModel> list = UIContextBase.UploaderExcelTextList.GetListValue(value);
                if (list != null && list.Count > 0)
                {
                    foreach (UploaderFileTextListModel item in list)
                    {
                        // The Url of each UploaderFileTextListModel is the only field sent through
                        // ChangeFilePath.
                        var change = ChangeFilePath(item.Url, Lanravia.Enum.UploadType.excel, currentId);
                        if (change.success)
                        {
                            newValue = newValue.Replace(item.Url, change.path);
                            success = true;
                        }
                    }
                }
                _value = newValue;
            }
            return (success, _value);
        }
        /// <summary>
        /// Reads paths from the Image field of ImageTextListModel entries but sends them with the
        /// file upload type.
        /// </summary>
        private static (bool success, string value) ChangeDotNetControl_UploaderFileList(string value, long currentId)
        {
            bool success = false;
            string _value = value ?? "";
            if (!string.IsNullOrWhiteSpace(value))
            {
                string newValue = value;
                IList<ImageTextListModel> list = UIContextBase.UploaderFileList.GetListValue(value);
                if (list != null && list.Count > 0)
                {
                    foreach (ImageTextListModel item in list)
                    {
                        var change = ChangeFilePath(item.Image, Lanravia.Enum.UploadType.file, currentId);
                        if (change.success)
                        {
                            newValue = newValue.Replace(item.Image, change.path);
                            success = true;
                        }
                    }
                }
                _value = newValue;
            }
            return (success, _value);
        }
        /// <summary>
        /// Same as the excel text list, but parsed by UploaderFileTextList and uploaded with the
        /// file type.
        /// </summary>
        private static (bool success, string value) ChangeDotNetControl_UploaderFileTextList(string value, long currentId)
        {
            bool success = false;
            string _value = value ?? "";
            if (!string.IsNullOrWhiteSpace(value))
            {
                string newValue = value;
                IList<UploaderFileTextListModel> list = UIContextBase.UploaderFileTextList.GetListValue(value);
                if (list != null && list.Count > 0)
                {
                    foreach (UploaderFileTextListModel item in list)
                    {
                        var change = ChangeFilePath(item.Url, Lanravia.Enum.UploadType.file, currentId);
                        if (change.success)
                        {
                            newValue = newValue.Replace(item.Url, change.path);
                            success = true;
                        }
                    }
                }
                _value = newValue;
            }
            return (success, _value);
        }
        /// <summary>
        /// Converts each entry's Url with the media upload type; success is true if at least one
        /// Url was replaced.
        /// </summary>
        private static (bool success, string value) ChangeDotNetControl_UploaderMediaTextList(string value, long currentId)
        {
            bool success = false;
            string _value = value ?? "";
            if (!string.IsNullOrWhiteSpace(value))
            {
                string newValue = value;
                IList<UploaderFileTextListModel> list = UIContextBase.UploaderMediaTextList.GetListValue(value);
                if (list != null && list.Count > 0)
                {
                    foreach (UploaderFileTextListModel item in list)
                    {
                        var change = ChangeFilePath(item.Url, Lanravia.Enum.UploadType.media, currentId);
                        if (change.success)
                        {
                            newValue = newValue.Replace(item.Url, change.path);
                            success = true;
                        }
                    }
                }
                _value = newValue;
            }
            return (success, _value);
        }
        /// <summary>
        /// Only the Image field of each video entry is converted, and it is sent with the media
        /// upload type.
        /// </summary>
        private static (bool success, string value) ChangeDotNetControl_UploaderVideoList(string value, long currentId)
        {
            bool success = false;
            string _value = value ?? "";
            if (!string.IsNullOrWhiteSpace(value))
            {
                string newValue = value;
                IList<UploaderVideoListModel> list = UIContextBase.UploaderVideoList.GetListValue(value);
                if (list != null && list.Count > 0)
                {
                    foreach (UploaderVideoListModel item in list)
                    {
                        var change = ChangeFilePath(item.Image, Lanravia.Enum.UploadType.media, currentId);
                        if (change.success)
                        {
                            newValue = newValue.Replace(item.Image, change.path);
                            success = true;
                        }
                    }
                }
                _value = newValue;
            }
            return (success, _value);
        }
        /// <summary>
        /// Converts each entry's Image field with the word upload type.
        /// </summary>
        private static (bool success, string value) ChangeDotNetControl_UploaderWordTextList(string value, long currentId)
        {
            bool success = false;
            string _value = value ?? "";
            if (!string.IsNullOrWhiteSpace(value))
            {
                string newValue = value;
                IList<ImageTextListModel> list = UIContextBase.UploaderWordTextList.GetListValue(value);
                if (list != null && list.Count > 0)
                {
                    foreach (ImageTextListModel item in list)
                    {
                        var change = ChangeFilePath(item.Image, Lanravia.Enum.UploadType.word, currentId);
                        if (change.success)
                        {
                            newValue = newValue.Replace(item.Image, change.path);
                            success = true;
                        }
                    }
                }
                _value = newValue;
            }
            return (success, _value);
        }
        /// <summary>
        /// Only markUrl, the watermark picture path, is converted, as an image; the other fields
        /// are left in the string as they are.
        /// </summary>
        private static (bool success, string value) ChangeDotNetControl_WaterMarkList(string value, long currentId)
        {
            bool success = false;
            string _value = value ?? "";
            if (!string.IsNullOrWhiteSpace(value))
            {
                string newValue = value;
                IList<WaterMarkListModel> list = UIContextBase.WaterMarkList.GetListValue(value);
                if (list != null && list.Count > 0)
                {
                    foreach (WaterMarkListModel item in list)
                    {
                        var change = ChangeFilePath(item.markUrl, Lanravia.Enum.UploadType.image, currentId);
                        if (change.success)
                        {
                            newValue = newValue.Replace(item.markUrl, change.path);
                            success = true;
                        }
                    }
                }
                _value = newValue;
            }
            return (success, _value);
        }
        /// <summary>
        /// Converts the Image field of each link entry as an image; the link fields are not
        /// touched.
        /// </summary>
        private static (bool success, string value) ChangeDotNetControl_UploaderImageTextLink(string value, long currentId)
        {
            bool success = false;
            string _value = value ?? "";
            if (!string.IsNullOrWhiteSpace(value))
            {
                string newValue = value;
                IList<UploaderImageLinkListModel> list = UIContextBase.UploaderImageTextLink.GetListValue(value);
                if (list != null && list.Count > 0)
                {
                    foreach (UploaderImageLinkListModel item in list)
                    {
                        var change = ChangeFilePath(item.Image, Lanravia.Enum.UploadType.image, currentId);
                        if (change.success)
                        {
                            newValue = newValue.Replace(item.Image, change.path);
                            success = true;
                        }
                    }
                }
                _value = newValue;
            }
            return (success, _value);
        }
        /// <summary>
        /// Same steps as the image-text-link converter, using the UploaderImageTextDesLink parser
        /// and model.
        /// </summary>
        private static (bool success, string value) ChangeDotNetControl_UploaderImageTextDesLink(string value, long currentId)
        {
            bool success = false;
            string _value = value ?? "";
            if (!string.IsNullOrWhiteSpace(value))
            {
                string newValue = value;
                IList<UploaderImageTextDesLinkListModel> list = UIContextBase.UploaderImageTextDesLink.GetListValue(value);
                if (list != null && list.Count > 0)
                {
                    foreach (UploaderImageTextDesLinkListModel item in list)
                    {
                        var change = ChangeFilePath(item.Image, Lanravia.Enum.UploadType.image, currentId);
                        if (change.success)
                        {
                            newValue = newValue.Replace(item.Image, change.path);
                            success = true;
                        }
                    }
                }
                _value = newValue;
            }
            return (success, _value);
        }
        /// <summary>
        /// Converts each UploaderImageText3ListModel entry's Image field as an image.
        /// </summary>
        private static (bool success, string value) ChangeDotNetControl_UploaderImageText3(string value, long currentId)
        {
            bool success = false;
            string _value = value ?? "";
            if (!string.IsNullOrWhiteSpace(value))
            {
                string newValue = value;
                IList<UploaderImageText3ListModel> list = UIContextBase.UploaderImageText3.GetListValue(value);
                if (list != null && list.Count > 0)
                {
                    foreach (UploaderImageText3ListModel item in list)
                    {
                        var change = ChangeFilePath(item.Image, Lanravia.Enum.UploadType.image, currentId);
                        if (change.success)
                        {
                            newValue = newValue.Replace(item.Image, change.path);
                            success = true;
                        }
                    }
                }
                _value = newValue;
            }
            return (success, _value);
        }
        /// <summary>
        /// Entries hold either text or an image in Value; only entries whose Type is Image are sent
        /// for conversion.
        /// </summary>
        private static (bool success, string value) ChangeDotNetControl_TextImageEditorList(string value, long currentId)
        {
            bool success = false;
            string _value = value ?? "";
            if (!string.IsNullOrWhiteSpace(value))
            {
                string newValue = value;
                IList<TextImageEditorListModel> list = UIContextBase.TextImageEditorList.GetListValue(value);
                if (list != null && list.Count > 0)
                {
                    foreach (TextImageEditorListModel item in list)
                    {
                        // The type check stops text content from being sent to the remote call as
                        // a path.
                        if (item.Type == Lanravia.Enum.TextImageEditorMode.Image)
                        {
                            var change = ChangeFilePath(item.Value, Lanravia.Enum.UploadType.image, currentId);
                            if (change.success)
                            {
                                newValue = newValue.Replace(item.Value, change.path);
                                success = true;
                            }
                        }
                    }
                }
                _value = newValue;
            }
            return (success, _value);
        }
        /// <summary>
        /// Converts the Image field of each ImageText2ListModel entry as an image.
        /// </summary>
        private static (bool success, string value) ChangeDotNetControl_UploaderImageText2(string value, long currentId)
        {
            bool success = false;
            string _value = value ?? "";
            if (!string.IsNullOrWhiteSpace(value))
            {
                string newValue = value;
                IList<ImageText2ListModel> list = UIContextBase.UploaderImageText2.GetListValue(value);
                if (list != null && list.Count > 0)
                {
                    foreach (ImageText2ListModel item in list)
                    {
                        var change = ChangeFilePath(item.Image, Lanravia.Enum.UploadType.image, currentId);
                        if (change.success)
                        {
                            newValue = newValue.Replace(item.Image, change.path);
                            success = true;
                        }
                    }
                }
                _value = newValue;
            }
            return (success, _value);
        }
        /// <summary>
        /// Converts the Image field of each ImageTextListModel entry parsed by UploaderImageText,
        /// as an image.
        /// </summary>
        private static (bool success, string value) ChangeDotNetControl_UploaderImageText(string value, long currentId)
        {
            bool success = false;
            string _value = value ?? "";
            if (!string.IsNullOrWhiteSpace(value))
            {
                string newValue = value;
                IList<ImageTextListModel> list = UIContextBase.UploaderImageText.GetListValue(value);
                if (list != null && list.Count > 0)
                {
                    foreach (ImageTextListModel item in list)
                    {
                        var change = ChangeFilePath(item.Image, Lanravia.Enum.UploadType.image, currentId);
                        if (change.success)
                        {
                            newValue = newValue.Replace(item.Image, change.path);
                            success = true;
                        }
                    }
                }
                _value = newValue;
            }
            return (success, _value);
        }
        /// <summary>
        /// Used by every single-file uploader: the whole stored value is one path. Example: an
        /// UploaderPDF value "doc.pdf" returning "new.pdf" gives (true, "new.pdf"), and a failed
        /// call gives (false, "doc.pdf").
        /// </summary>
        private static (bool success, string value) ChangeDotNetControl_Value(Lanravia.Enum.UploadType type, string value, long currentId)
        {
            bool success = false;
            string _value = value ?? "";
            if (!string.IsNullOrWhiteSpace(value))
            {
                // type comes from the dictionary entry, so the same helper serves apk, excel,
                // fonts, media, word and the rest.
                var change = ChangeFilePath(value, type, currentId);
                if (change.success)
                {
                    // The result replaces the whole value instead of being spliced into it,
                    // because there is no surrounding text to keep.
                    _value = change.path;
                    success = true;
                }
            }
            return (success, _value);
        }
        /// <summary>
        /// The parsed list is plain path strings; each one is converted as an image and replaced
        /// wherever it appears in the stored value.
        /// </summary>
        private static (bool success, string value) ChangeDotNetControl_UploaderImageList(string value, long currentId)
        {
            bool success = false;
            string _value = value ?? "";
            if (!string.IsNullOrWhiteSpace(value))
            {
                string newValue = value ?? "";
                IList<string> list = UIContextBase.UploaderImageList.GetListValue(value);
                if (list != null && list.Count > 0)
                {
                    foreach (string item in list)
                    {
                        var change = ChangeFilePath(item, Lanravia.Enum.UploadType.image, currentId);
                        if (change.success)
                        {
                            newValue = newValue.Replace(item, change.path);
                            success = true;
                        }
                    }
                }
                _value = newValue;
            }
            return (success, _value);
        }
        /// <summary>
        /// Used by the editor controls, whose value is HTML. success is true whenever the value is
        /// non-blank, even if no source was found or every source failed, because ChangeHtml's
        /// counts are not checked.
        /// </summary>
        private static (bool success, string value) ChangeDotNetControl_Html(string value, long currentId)
        {
            bool success = false;
            string _value = value ?? "";
            if (!string.IsNullOrWhiteSpace(value))
            {
                // The counts from ChangeHtml are dropped here and only the rewritten HTML is kept.
                var change = ChangeHtml(value, currentId);
                _value = change.newHtml;
                success = true;
            }
            return (success, _value);
        }

        /// <summary>
        /// Entry point for one control value: it looks up the converter for the control kind and
        /// returns its (success, value). Kinds with no entry return (false, value), with null
        /// turned into "".
        /// </summary>
        public (bool success, string value) ChangeDotNetControl(Lanravia.Enum.DoNetControl doNetControl, string value, long currentId)
        {
            bool success = false;
            string _value = value ?? "";
            // The map is rebuilt on each call because GetChangeControlFunction always creates a
            // new dictionary.
            Dictionary<Lanravia.Enum.DoNetControl, Func<long, string, (bool success, string value)>> dictionary = GetChangeControlFunction();
            if (dictionary.ContainsKey(doNetControl))
            {
                // The raw value, which may be null, is passed on; each converter makes its own
                // null-to-"" substitution.
                return dictionary[doNetControl](currentId, value);
            }
            // Reached only for control kinds that have no converter in the map.
            return (success, _value);
        }
        #endregion
    }
}
