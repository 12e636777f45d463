/*
 * Form controls whose submitted value is a single string that encodes a list or map, usually as
 * JSON, such as typed table cells, image lists, titled text lists and file or image uploads with
 * captions. A control is first configured through SetParam, from a JSON option object or from an
 * evaluated expression. CheckValue then validates a submitted string against that configuration,
 * so SetParam must run before CheckValue for any non-default rules to apply. The static
 * GetListValue methods parse stored strings into typed lists and return an empty result instead of
 * throwing. JsGetValue emits a script fragment that reads the field's current value in the
 * browser.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Lanravia.Enum;

namespace Lanravia {
    public abstract partial class UIContextBase {
        /// <summary>
        /// Control configured by a list of column descriptors (CurrentDictionary), each with a
        /// Title, a Type and a ValueType. Its value is a JSON object that maps each column Title to
        /// a string. CheckValue checks every column's string against the type and value shape its
        /// descriptor declares.
        /// </summary>
        public class TableTitleValueSelect : ControlBase {
            /// <summary>
            /// Replaces the descriptor list directly and turns null into an empty list, so
            /// CheckValue can enumerate it without a null test. It returns this so calls can be
            /// chained after Simple.
            /// </summary>
            public virtual ControlBase SetParam(List<TableTitleValueListModel> currentDictionary) {
                CurrentDictionary = currentDictionary ?? new List<TableTitleValueListModel>();
                return this;
            }
            /// <summary>
            /// Stores the raw param, then tries to build the descriptor list by evaluating it with
            /// EvalHelper.Eval. A blank param, or an evaluation that throws, leaves the previous
            /// CurrentDictionary in place, so a failed call never clears a list set earlier.
            /// </summary>
            public override ControlBase SetParam(string param) {
                Param = param;
                //检查
                if (!string.IsNullOrWhiteSpace(param)) {
                    try {
                        // Any exception from evaluation is swallowed here. The null check below
                        // covers the case where evaluation succeeds but yields null.
                        CurrentDictionary = EvalHelper.Eval<List<TableTitleValueListModel>>("", Param);
                    } catch {
                        //ignore
                    }
                }
                // Restores the non-null invariant that CheckValue and callers of CurrentDictionary
                // rely on.
                if (CurrentDictionary == null) {
                    CurrentDictionary = new List<TableTitleValueListModel>();
                }
                return this;
            }
            /// <summary>
            /// Starts empty. With no descriptors the loop in CheckValue has nothing to check, so
            /// any value that parses, or fails to parse into an empty map, is accepted.
            /// </summary>
            public List<TableTitleValueListModel> CurrentDictionary { get; private set; } = new List<TableTitleValueListModel>();
            public TableTitleValueSelect(string name) : base(name) {
                // Tags the control kind so that code elsewhere can tell which kind of control this
                // instance is.
                doNetControl = DoNetControl.TableTitleValueSelect;
            }
            /// <summary>
            /// Parses a JSON object of string keys and string values. A blank input or a parse
            /// exception gives an empty dictionary. Whatever StringToJson returns for other input,
            /// null included, is passed through, which is why CheckValue tests the result for null.
            /// </summary>
            public static Dictionary<string, string> GetListValue(string val) {
                var entitys = new Dictionary<string, string>();
                if (!string.IsNullOrWhiteSpace(val)) {
                    try {
                        entitys = JsonHelper.StringToJson<Dictionary<string, string>>(val);
                    } catch (Exception) {
                        entitys = new Dictionary<string, string>();
                    }
                }
                return entitys;
            }
            /// <summary>
            /// Parses the value into a Title-to-string map, then visits each descriptor in order.
            /// ValueType picks how the string is cut: Single keeps it whole, Multiple splits on
            /// ',', MultipleSlash on '/', MultipleAnd on '+', and Range on '~' into exactly two
            /// parts. Each piece is checked against Type: Text20, Text100 and Text200 cap its
            /// length, while Int, Long and the Double types must parse. Types not listed pass
            /// unchecked. The first failure stops all checking.
            /// </summary>
            public override bool CheckValue(string value) {
                var res = true;
                try {
                    var currentDictionary = new Dictionary<string, string>();
                    currentDictionary = UIContextBase.TableTitleValueSelect.GetListValue(value);
                    // When the parsed map is null, no descriptor is examined and the value is
                    // accepted.
                    if (currentDictionary != null && this.CurrentDictionary != null) {
                        foreach (var p in this.CurrentDictionary) {
                            // Single values are read with "" as the fallback for a missing title.
                            // Text types accept "", but parsing "" as a number throws, so a
                            // numeric Single column absent from the value fails. For example, an
                            // Int column "Age" passes with {"Age":"12"} and fails with {}.
                            if (p.ValueType == TableListValueType.Single) {
                                if (p.Type == TableListModelType.Text20) {
                                    // res is assigned here rather than combined with earlier
                                    // results. This holds because the descriptor loop breaks as
                                    // soon as res becomes false, so a later true can never hide an
                                    // earlier failure.
                                    res = currentDictionary.GetStringValue(p.Title, "").Length <= 20;
                                } else if (p.Type == TableListModelType.Text100) {
                                    res = currentDictionary.GetStringValue(p.Title, "").Length <= 100;
                                } else if (p.Type == TableListModelType.Text200) {
                                    res = currentDictionary.GetStringValue(p.Title, "").Length <= 200;
                                } else if (p.Type == TableListModelType.Int) {
                                    try {
                                        // The parsed number is discarded; only whether parsing
                                        // throws matters. int.Parse rejects "3.5" and out-of-range
                                        // input such as "3000000000", which the Long branch
                                        // accepts.
                                        var val1 = int.Parse(currentDictionary.GetStringValue(p.Title, ""));
                                    } catch {
                                        res = false;
                                    }
                                } else if (p.Type == TableListModelType.Long) {
                                    try {
                                        var val1 = long.Parse(currentDictionary.GetStringValue(p.Title, ""));
                                    } catch {
                                        res = false;
                                    }
                                } else if (p.Type == TableListModelType.Double || p.Type == TableListModelType.Double1 || p.Type == TableListModelType.Double2) {
                                    try {
                                        var val1 = double.Parse(currentDictionary.GetStringValue(p.Title, ""));
                                    } catch {
                                        res = false;
                                    }
                                }
                            } else if (p.ValueType == TableListValueType.Multiple) {
                                var val = currentDictionary.GetStringValue(p.Title, "");
                                if (!string.IsNullOrEmpty(val)) {
                                    // Each comma-separated piece is checked on its own. Spaces are
                                    // not trimmed, so " 5" is measured with its leading space
                                    // counted in text length checks.
                                    var vals = val.Split(',');
                                    foreach (var v in vals) {
                                        if (p.Type == TableListModelType.Text20) {
                                            res = v.Length <= 20;
                                        } else if (p.Type == TableListModelType.Text100) {
                                            res = v.Length <= 100;
                                        } else if (p.Type == TableListModelType.Text200) {
                                            res = v.Length <= 200;
                                        } else if (p.Type == TableListModelType.Int) {
                                            try {
                                                int.Parse(v);
                                            } catch {
                                                res = false;
                                            }
                                        } else if (p.Type == TableListModelType.Long) {
                                            try {
                                                long.Parse(v);
                                            } catch {
                                                res = false;
                                            }
                                        } else if (p.Type == TableListModelType.Double || p.Type == TableListModelType.Double1 || p.Type == TableListModelType.Double2) {
                                            try {
                                                double.Parse(v);
                                            } catch {
                                                res = false;
                                            }
                                        }
                                        // Stops at the first bad piece. For text types a later
                                        // short piece would otherwise set res back to true and
                                        // hide the failure.
                                        if (res == false) {
                                            break;
                                        }
                                    }
                                }
                            } else if (p.ValueType == TableListValueType.MultipleSlash) {
                                // Same piece rules as Multiple, but split on '/'. For example, a
                                // Text20 column with "red/blue" checks "red" and "blue" separately
                                // against the 20-character cap.
                                var val = currentDictionary.GetStringValue(p.Title, "");
                                if (!string.IsNullOrEmpty(val)) {
                                    var vals = val.Split('/');
                                    foreach (var v in vals) {
                                        if (p.Type == TableListModelType.Text20) {
                                            res = v.Length <= 20;
                                        } else if (p.Type == TableListModelType.Text100) {
                                            res = v.Length <= 100;
                                        } else if (p.Type == TableListModelType.Text200) {
                                            res = v.Length <= 200;
                                        } else if (p.Type == TableListModelType.Int) {
                                            try {
                                                int.Parse(v);
                                            } catch {
                                                res = false;
                                            }
                                        } else if (p.Type == TableListModelType.Long) {
                                            try {
                                                long.Parse(v);
                                            } catch {
                                                res = false;
                                            }
                                        } else if (p.Type == TableListModelType.Double || p.Type == TableListModelType.Double1 || p.Type == TableListModelType.Double2) {
                                            try {
                                                double.Parse(v);
                                            } catch {
                                                res = false;
                                            }
                                        }
                                        if (res == false) {
                                            break;
                                        }
                                    }
                                }
                            } else if (p.ValueType == TableListValueType.MultipleAnd) {
                                // Same piece rules again, split on '+'. For example, a Long column
                                // with "10+20" checks "10" and "20", and both parse.
                                var val = currentDictionary.GetStringValue(p.Title, "");
                                if (!string.IsNullOrEmpty(val)) {
                                    var vals = val.Split('+');
                                    foreach (var v in vals) {
                                        if (p.Type == TableListModelType.Text20) {
                                            res = v.Length <= 20;
                                        } else if (p.Type == TableListModelType.Text100) {
                                            res = v.Length <= 100;
                                        } else if (p.Type == TableListModelType.Text200) {
                                            res = v.Length <= 200;
                                        } else if (p.Type == TableListModelType.Int) {
                                            try {
                                                int.Parse(v);
                                            } catch {
                                                res = false;
                                            }
                                        } else if (p.Type == TableListModelType.Long) {
                                            try {
                                                long.Parse(v);
                                            } catch {
                                                res = false;
                                            }
                                        } else if (p.Type == TableListModelType.Double || p.Type == TableListModelType.Double1 || p.Type == TableListModelType.Double2) {
                                            try {
                                                double.Parse(v);
                                            } catch {
                                                res = false;
                                            }
                                        }
                                        if (res == false) {
                                            break;
                                        }
                                    }
                                }
                            } else if (p.ValueType == TableListValueType.Range) {
                                // A non-empty Range must split into exactly two parts, and each
                                // part gets the same type check. With Type Int, "3~7" passes, "3~"
                                // gives "3" and "" and fails on the empty bound, and "1~2~3" has
                                // three parts and fails the count test. The two bounds are never
                                // compared with each other.
                                var val = currentDictionary.GetStringValue(p.Title, "");
                                if (!string.IsNullOrEmpty(val)) {
                                    var vals = val.Split('~');
                                    // The part count is tested before any part is parsed, so a
                                    // malformed range fails without its parts being checked.
                                    if (vals.Length != 2) {
                                        res = false;
                                    } else {
                                        foreach (var v in vals) {
                                            if (p.Type == TableListModelType.Text20) {
                                                res = v.Length <= 20;
                                            } else if (p.Type == TableListModelType.Text100) {
                                                res = v.Length <= 100;
                                            } else if (p.Type == TableListModelType.Text200) {
                                                res = v.Length <= 200;
                                            } else if (p.Type == TableListModelType.Int) {
                                                try {
                                                    int.Parse(v);
                                                } catch {
                                                    res = false;
                                                }
                                            } else if (p.Type == TableListModelType.Long) {
                                                try {
                                                    long.Parse(v);
                                                } catch {
                                                    res = false;
                                                }
                                            } else if (p.Type == TableListModelType.Double || p.Type == TableListModelType.Double1 || p.Type == TableListModelType.Double2) {
                                                try {
                                                    double.Parse(v);
                                                } catch {
                                                    res = false;
                                                }
                                            }
                                            if (res == false) {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            // Ends the descriptor loop at the first failing column, so the false
                            // result is what gets returned.
                            if (res == false) {
                                break;
                            }
                        }
                    }
                } catch (Exception) {
                    res = false;
                }
                return res;
            }
            /// <summary>
            /// Reports success unconditionally; this control does no conversion of its value after
            /// submission.
            /// </summary>
            public override bool UpdateValue() {
                // Do nothing
                return true;
            }
            /// <summary>
            /// Emits a fragment of the form "key":&lt;element&gt;.val() followed by a newline,
            /// where the element text comes from GetJqueryElement. The key is Name with its first
            /// formId.Length characters removed: Name "f1Tags" with formId "f1" gives "Tags". Only
            /// the prefix length is used, not its content. A null formId counts as "" and keeps the
            /// whole name, and a formId longer than Name makes Substring throw.
            /// </summary>
            public override string JsGetValue(string formId = "") {
                var sb = new StringBuilder();
                sb.AppendFormat("\"{0}\":{1}.val()" + Environment.NewLine, this.Name.Substring((formId ?? "").Length), GetJqueryElement());
                return sb.ToString();
            }
            /// <summary>
            /// Convenience factory that returns a new control with the given name, ready for a
            /// chained SetParam call.
            /// </summary>
            public static TableTitleValueSelect Simple(string name) {
                return new TableTitleValueSelect(name);
            }
        }

        /// <summary>
        ///     文件图片编辑器
        ///     json
        /// </summary>
        public class TextImageEditorList : ControlBase {
            /// <summary>
            /// Width and Height hold the crop size and are set only when SetParam parses an option.
            /// IsCrop records that such an option was applied.
            /// </summary>
            public int Width { get; set; }
            public int Height { get; set; }
            public bool IsCrop { get; set; }
            /// <summary>
            /// Parses a TextImageCropOption from JSON. On success it copies Width, Height, Scale,
            /// ChangeField and EditorField and sets IsCrop. A blank, invalid or null option leaves
            /// every field at its default, with IsCrop false. Unlike some other controls, the raw
            /// param is not stored.
            /// </summary>
            public override ControlBase SetParam(string param) {
                if (!string.IsNullOrWhiteSpace(param)) {
                    try {
                        var op = JsonHelper.StringToJson<TextImageCropOption>(param);
                        if (op != null) {
                            this.Width = op.Width;
                            this.Height = op.Height;
                            this.Scale = op.Scale;
                            this.ChangeField = op.ChangeField;
                            this.EditorField = op.EditorField;
                            this.IsCrop = true;
                        }
                    } catch { }
                }
                return this;
            }
            /// <summary>
            /// Fixed upload category that CheckValue passes to UploadHelper.CheckExtCan to decide
            /// which file extensions are allowed.
            /// </summary>
            public readonly UploadType UploadType = UploadType.image;
            /// <summary>
            /// Stays true unless a parsed crop option supplies its own Scale value.
            /// </summary>
            public bool Scale { get; set; } = true;   //压缩比例
            public string ChangeField { get; set; } = "";
            public string EditorField { get; set; } = "";
            public TextImageEditorList(string name) : base(name) {
                doNetControl = DoNetControl.TextImageEditorList;
            }
            /// <summary>
            /// Blank input or a parse exception gives an empty list. Otherwise the deserializer's
            /// result is returned as is.
            /// </summary>
            public static IList<TextImageEditorListModel> GetListValue(string val) {
                var entitys = new List<TextImageEditorListModel>();
                if (!string.IsNullOrWhiteSpace(val)) {
                    try {
                        entitys = JsonHelper.StringToJson<List<TextImageEditorListModel>>(val);
                    } catch (Exception) {
                        entitys = new List<TextImageEditorListModel>();
                    }
                }
                return entitys;
            }
            /// <summary>
            /// A blank value is accepted. Otherwise only entries in Image mode are inspected, and
            /// each must have a non-blank Value whose extension UploadHelper.CheckExtCan allows for
            /// the image category. Entries in other modes pass unchecked. There is no break, so
            /// later entries are still visited, but once res is false nothing sets it back to true.
            /// JSON that fails to parse gives false.
            /// </summary>
            public override bool CheckValue(string value) {
                var res = true;
                if (!string.IsNullOrWhiteSpace(value)) {
                    try {
                        var entitys = JsonHelper.StringToJson<List<TextImageEditorListModel>>(value);
                        if (entitys != null) {
                            foreach (var entity in entitys) {
                                if (entity.Type == TextImageEditorMode.Image) {
                                    if (string.IsNullOrWhiteSpace(entity.Value)) {
                                        res = false;
                                    } else {
                                        if (!UploadHelper.CheckExtCan(UploadType, UploadHelper.GetFileExts(entity.Value))) {
                                            res = false;
                                        }
                                    }
                                }
                            }
                        }
                    } catch (Exception) {
                        res = false;
                    }
                }
                return res;
            }
            public override bool UpdateValue() {
                // Do nothing
                return true;
            }
            /// <summary>
            /// Same key-and-value fragment as the other controls, built with string.Format instead
            /// of a StringBuilder.
            /// </summary>
            public override string JsGetValue(string formId = "") {
                return string
                    .Format("\"{0}\":{1}.val()" + Environment.NewLine, this.Name.Substring((formId ?? "").Length), GetJqueryElement());
            }
            public static TextImageEditorList Simple(string name) {
                return new TextImageEditorList(name);
            }
        }
        /// <summary>
        ///     文件内容列表
        ///     json
        /// </summary>
        public class TextTextAreaList : ControlBase {
            /// <summary>
            /// Ignores the param entirely and does not store it, so this control has no
            /// configuration to apply.
            /// </summary>
            public override ControlBase SetParam(string param) {
                return this;
            }
            public TextTextAreaList(string name) : base(name) {
                doNetControl = DoNetControl.TextTextAreaList;
            }
            /// <summary>
            /// Blank input or a parse exception gives an empty list of title-and-text entries.
            /// </summary>
            public static IList<TextTextAreaListModel> GetListValue(string val) {
                var entitys = new List<TextTextAreaListModel>();
                if (!string.IsNullOrWhiteSpace(val)) {
                    try {
                        entitys = JsonHelper.StringToJson<List<TextTextAreaListModel>>(val);
                    } catch (Exception) {
                        entitys = new List<TextTextAreaListModel>();
                    }
                }
                return entitys;
            }
            /// <summary>
            /// A blank value is accepted. Otherwise every entry needs a non-blank Title. For
            /// example, [{"Title":"A"},{"Title":" "}] fails because of the second entry. JSON that
            /// fails to parse also gives false.
            /// </summary>
            public override bool CheckValue(string value) {
                var res = true;
                if (!string.IsNullOrWhiteSpace(value)) {
                    try {
                        var entitys = JsonHelper.StringToJson<List<TextTextAreaListModel>>(value);
                        if (entitys != null) {
                            foreach (var entity in entitys) {
                                if (string.IsNullOrWhiteSpace(entity.Title)) {
                                    res = false;
                                }
                            }
                        }
                    } catch (Exception) {
                        res = false;
                    }
                }
                return res;
            }
            public override bool UpdateValue() {
                // Do nothing
                return true;
            }
            public override string JsGetValue(string formId = "") {
                return string
                    .Format("\"{0}\":{1}.val()" + Environment.NewLine, this.Name.Substring((formId ?? "").Length), GetJqueryElement());
            }
            public static TextTextAreaList Simple(string name) {
                return new TextTextAreaList(name);
            }
        }
        /// <summary>
        /// Control whose value is a JSON list of entries, each with a Title and a Content.
        /// </summary>
        public class TitleKindEditorList : ControlBase {
            /// <summary>
            /// Only records the raw param; no option object is parsed.
            /// </summary>
            public override ControlBase SetParam(string param) {
                Param = param;
                return this;
            }
            public TitleKindEditorList(string name) : base(name) {
                doNetControl = DoNetControl.TitleKindEditorList;
            }
            /// <summary>
            /// Keeps only entries where Title or Content is non-empty and copies just those two
            /// properties into new instances, so any other properties are left at their defaults.
            /// For example, [{"Title":"","Content":""},{"Title":"T"}] yields one entry. A
            /// whitespace-only Title counts as non-empty here. If parsing throws, any partly built
            /// list is replaced with an empty one.
            /// </summary>
            public static IList<TitleKindEditorListModel> GetListValue(string val) {
                var entitys = new List<TitleKindEditorListModel>();
                if (!string.IsNullOrWhiteSpace(val)) {
                    try {
                        var list = JsonHelper.StringToJson<List<TitleKindEditorListModel>>(val);
                        if (list != null) {
                            foreach (var item in list) {
                                if (!string.IsNullOrEmpty(item.Title) || !string.IsNullOrEmpty(item.Content)) {
                                    entitys.Add(new TitleKindEditorListModel {
                                        Title = item.Title,
                                        Content = item.Content
                                    });
                                }
                            }
                        }
                    } catch (Exception) {
                        entitys = new List<TitleKindEditorListModel>();
                    }
                }
                return entitys;
            }
            /// <summary>
            /// Only checks that the value parses as a list; the parsed result is discarded and no
            /// field rules are applied. An entry that GetListValue would drop still passes this
            /// check.
            /// </summary>
            public override bool CheckValue(string value) {
                var res = true;
                if (!string.IsNullOrWhiteSpace(value)) {
                    try {
                        var entitys = JsonHelper.StringToJson<List<TitleKindEditorListModel>>(value);
                    } catch (Exception) {
                        res = false;
                    }
                }
                return res;
            }
            public override bool UpdateValue() {
                // Do nothing
                return true;
            }
            public override string JsGetValue(string formId = "") {
                var sb = new StringBuilder();
                sb.AppendFormat("\"{0}\":{1}.val()" + Environment.NewLine, this.Name.Substring((formId ?? "").Length), GetJqueryElement());
                return sb.ToString();
            }
            public static TitleKindEditorList Simple(string name) {
                return new TitleKindEditorList(name);
            }
        }
        /// <summary>
        /// Upload control whose value is a JSON list of Url and Title entries. Title length rules
        /// come from UploadFileOption.
        /// </summary>
        public class UploaderExcelTextList : ControlBase {
            /// <summary>
            /// Replaces the whole option object when the JSON parses to a non-null option.
            /// Otherwise it keeps the current option, which is the default one unless set earlier.
            /// The raw param is not stored.
            /// </summary>
            public override ControlBase SetParam(string param) {
                if (!string.IsNullOrWhiteSpace(param)) {
                    try {
                        var op = JsonHelper.StringToJson<UploaderFileTextListOption>(param);
                        if (op != null) {
                            this.UploadFileOption = op;
                        }
                    } catch { }
                }
                return this;
            }
            /// <summary>
            /// Upload category used by CheckValue when it checks each Url's extension.
            /// </summary>
            public readonly UploadType UploadType = UploadType.file;
            /// <summary>
            /// Starts as a default instance so CheckValue can read TitleMaxLength even when
            /// SetParam was never called or failed.
            /// </summary>
            public UploaderFileTextListOption UploadFileOption { get; set; } = new UploaderFileTextListOption();
            public UploaderExcelTextList(string name) : base(name) {
                doNetControl = DoNetControl.UploaderExcelTextList;
            }
            public static IList<UploaderFileTextListModel> GetListValue(string val) {
                var entitys = new List<UploaderFileTextListModel>();
                if (!string.IsNullOrWhiteSpace(val)) {
                    try {
                        entitys = JsonHelper.StringToJson<List<UploaderFileTextListModel>>(val);
                    } catch (Exception) {
                        entitys = new List<UploaderFileTextListModel>();
                    }
                }
                return entitys;
            }
            /// <summary>
            /// A blank value is accepted. For each entry, the extension taken from Url must be
            /// allowed for the file category. Only when it is allowed is the Title length compared
            /// with TitleMaxLength, and only if that limit is positive. For example, a limit of 10
            /// rejects a 12-character title, and a limit of 0 means no limit. Parse errors give
            /// false.
            /// </summary>
            public override bool CheckValue(string value) {
                var res = true;
                if (!string.IsNullOrWhiteSpace(value)) {
                    try {
                        var entitys = JsonHelper.StringToJson<List<UploaderFileTextListModel>>(value);
                        if (entitys != null) {
                            foreach (var entity in entitys) {
                                if (!UploadHelper.CheckExtCan(UploadType, UploadHelper.GetFileExts(entity.Url))) {
                                    res = false;
                                } else if (this.UploadFileOption.TitleMaxLength > 0 && entity.Title.Length > this.UploadFileOption.TitleMaxLength) {
                                    res = false;
                                }
                            }
                        }
                    } catch (Exception) {
                        res = false;
                    }
                }
                return res;
            }
            public override bool UpdateValue() {
                // Do nothing
                return true;
            }
            public override string JsGetValue(string formId = "") {
                var sb = new StringBuilder();
                sb.AppendFormat("\"{0}\":{1}.val()" + Environment.NewLine, this.Name.Substring((formId ?? "").Length), GetJqueryElement());
                return sb.ToString();
            }
            public static UploaderExcelTextList Simple(string name) {
                return new UploaderExcelTextList(name);
            }
        }
        /// <summary>
        /// 文件+标题
        /// </summary>
        public class UploaderFileTextListModel : IModels {
            /// <summary>
            /// One uploaded file and its caption. Both strings default to empty, so a newly
            /// constructed instance has non-null values.
            /// </summary>
            public string Url { get; set; } = string.Empty;
            public string Title { get; set; } = string.Empty;
        }
        /// <summary>
        /// Its members match UploaderExcelTextList line for line; only the DoNetControl value set
        /// in the constructor differs. A change to the validation rules in one class needs to be
        /// made in the other as well.
        /// </summary>
        public class UploaderFileTextList : ControlBase {
            public override ControlBase SetParam(string param) {
                if (!string.IsNullOrWhiteSpace(param)) {
                    try {
                        var op = JsonHelper.StringToJson<UploaderFileTextListOption>(param);
                        if (op != null) {
                            this.UploadFileOption = op;
                        }
                    } catch { }
                }
                return this;
            }
            public readonly UploadType UploadType = UploadType.file;
            public UploaderFileTextListOption UploadFileOption { get; set; } = new UploaderFileTextListOption();
            public UploaderFileTextList(string name) : base(name) {
                doNetControl = DoNetControl.UploaderFileTextList;
            }
            public static IList<UploaderFileTextListModel> GetListValue(string val) {
                var entitys = new List<UploaderFileTextListModel>();
                if (!string.IsNullOrWhiteSpace(val)) {
                    try {
                        entitys = JsonHelper.StringToJson<List<UploaderFileTextListModel>>(val);
                    } catch (Exception) {
                        entitys = new List<UploaderFileTextListModel>();
                    }
                }
                return entitys;
            }
            /// <summary>
            /// Same rules as the Excel list: the Url extension must be allowed for the file
            /// category, and the Title must not exceed a positive TitleMaxLength. Once res is
            /// false, later entries cannot set it back to true.
            /// </summary>
            public override bool CheckValue(string value) {
                var res = true;
                if (!string.IsNullOrWhiteSpace(value)) {
                    try {
                        var entitys = JsonHelper.StringToJson<List<UploaderFileTextListModel>>(value);
                        if (entitys != null) {
                            foreach (var entity in entitys) {
                                if (!UploadHelper.CheckExtCan(UploadType, UploadHelper.GetFileExts(entity.Url))) {
                                    res = false;
                                } else if (this.UploadFileOption.TitleMaxLength > 0 && entity.Title.Length > this.UploadFileOption.TitleMaxLength) {
                                    res = false;
                                }
                            }
                        }
                    } catch (Exception) {
                        res = false;
                    }
                }
                return res;
            }
            public override bool UpdateValue() {
                // Do nothing
                return true;
            }
            public override string JsGetValue(string formId = "") {
                var sb = new StringBuilder();
                sb.AppendFormat("\"{0}\":{1}.val()" + Environment.NewLine, this.Name.Substring((formId ?? "").Length), GetJqueryElement());
                return sb.ToString();
            }
            public static UploaderFileTextList Simple(string name) {
                return new UploaderFileTextList(name);
            }
        }
        /// <summary>
        ///     文件
        ///     "title1":{title1} 
        ///     "title2":{title2}
        ///     "title3":{title3}
        ///     json
        /// </summary>
        public class UploaderImageText3 : ControlBase {
            /// <summary>
            /// Image list control where each entry has an Image and three text fields. Title1 to
            /// Title3 are the labels for those fields, and Width, Height and IsCrop come from a
            /// parsed crop option.
            /// </summary>
            public int Width { get; set; }
            public int Height { get; set; }
            public bool IsCrop { get; set; }
            /// <summary>
            /// Parses an ImageCropOption3. On success it copies Width, Height and Scale and sets
            /// IsCrop. A title is replaced only when the option gives a non-blank one, so an option
            /// that names just Title2 keeps the default labels for the other two. Invalid or blank
            /// input changes nothing.
            /// </summary>
            public override ControlBase SetParam(string param) {
                if (!string.IsNullOrWhiteSpace(param)) {
                    try {
                        var op = JsonHelper.StringToJson<ImageCropOption3>(param);
                        if (op != null) {
                            this.Width = op.Width;
                            this.Height = op.Height;
                            this.Scale = op.Scale;
                            this.IsCrop = true;
                            if (!string.IsNullOrWhiteSpace(op.Title1))
                                this.Title1 = op.Title1;
                            if (!string.IsNullOrWhiteSpace(op.Title2))
                                this.Title2 = op.Title2;
                            if (!string.IsNullOrWhiteSpace(op.Title3))
                                this.Title3 = op.Title3;
                        }
                    } catch { }
                }
                return this;
            }
            public readonly UploadType UploadType = UploadType.image;
            public bool Scale { get; set; } = true;   //压缩比例
            /// <summary>
            /// Default labels, kept unless SetParam receives a non-blank replacement for each.
            /// </summary>
            public string Title1 { get; set; } = "标题";
            public string Title2 { get; set; } = "描述";
            public string Title3 { get; set; } = "其他";
            public UploaderImageText3(string name) : base(name) {
                doNetControl = DoNetControl.UploaderImageText3;
            }
            public static IList<UploaderImageText3ListModel> GetListValue(string val) {
                var entitys = new List<UploaderImageText3ListModel>();
                if (!string.IsNullOrWhiteSpace(val)) {
                    try {
                        entitys = JsonHelper.StringToJson<List<UploaderImageText3ListModel>>(val);
                    } catch (Exception) {
                        entitys = new List<UploaderImageText3ListModel>();
                    }
                }
                return entitys;
            }
            /// <summary>
            /// A blank value is accepted. Otherwise only each entry's Image extension is checked
            /// against the image category; the three text fields are not validated. Parse errors
            /// give false.
            /// </summary>
            public override bool CheckValue(string value) {
                var res = true;
                if (!string.IsNullOrWhiteSpace(value)) {
                    try {
                        var entitys = JsonHelper.StringToJson<List<UploaderImageText3ListModel>>(value);
                        if (entitys != null) {
                            foreach (var entity in entitys) {
                                if (!UploadHelper.CheckExtCan(UploadType, UploadHelper.GetFileExts(entity.Image))) {
                                    res = false;
                                }
                            }
                        }
                    } catch (Exception) {
                        res = false;
                    }
                }
                return res;
            }
            public override bool UpdateValue() {
                // Do nothing
                return true;
            }
            public override string JsGetValue(string formId = "") {
                var sb = new StringBuilder();
                sb.AppendFormat("\"{0}\":{1}.val()" + Environment.NewLine, this.Name.Substring((formId ?? "").Length), GetJqueryElement());
                return sb.ToString();
            }
            public static UploaderImageText3 Simple(string name) {
                return new UploaderImageText3(name);
            }
        }
        /// <summary>
        ///     文件描述
        ///     json
        /// </summary>
        public class UploaderImageTextArea : ControlBase {
            /// <summary>
            /// Crop settings filled from an ImageCropOption by SetParam. IsCrop becomes true only
            /// when that option parses to a non-null object.
            /// </summary>
            public int Width { get; set; }
            public int Height { get; set; }
            public bool IsCrop { get; set; }
            /// <summary>
            /// Copies Width, Height and Scale from the parsed ImageCropOption and sets IsCrop.
            /// Blank, invalid or null input leaves the defaults untouched.
            /// </summary>
            public override ControlBase SetParam(string param) {
                if (!string.IsNullOrWhiteSpace(param)) {
                    try {
                        var op = JsonHelper.StringToJson<ImageCropOption>(param);
                        if (op != null) {
                            this.Width = op.Width;
                            this.Height = op.Height;
                            this.Scale = op.Scale;
                            this.IsCrop = true;
                        }
                    } catch { }
                }
                return this;
            }
            public readonly UploadType UploadType = UploadType.image;
            public bool Scale { get; set; } = true;   //压缩比例
            public UploaderImageTextArea(string name) : base(name) {
                doNetControl = DoNetControl.UploaderImageTextArea;
            }
            public static IList<UploaderImageTextAreaListModel> GetListValue(string val) {
                var entitys = new List<UploaderImageTextAreaListModel>();
                if (!string.IsNullOrWhiteSpace(val)) {
                    try {
                        entitys = JsonHelper.StringToJson<List<UploaderImageTextAreaListModel>>(val);
                    } catch (Exception) {
                        entitys = new List<UploaderImageTextAreaListModel>();
                    }
                }
                return entitys;
            }
            /// <summary>
            /// Accepts a blank value. Otherwise every entry's Image must have an extension allowed
            /// for the image category; other fields of the entry are not checked.
            /// </summary>
            public override bool CheckValue(string value) {
                var res = true;
                if (!string.IsNullOrWhiteSpace(value)) {
                    try {
                        var entitys = JsonHelper.StringToJson<List<UploaderImageTextAreaListModel>>(value);
                        if (entitys != null) {
                            foreach (var entity in entitys) {
                                if (!UploadHelper.CheckExtCan(UploadType, UploadHelper.GetFileExts(entity.Image))) {
                                    res = false;
                                }
                            }
                        }
                    } catch (Exception) {
                        res = false;
                    }
                }
                return res;
            }
            public override bool UpdateValue() {
                // Do nothing
                return true;
            }
            public override string JsGetValue(string formId = "") {
                var sb = new StringBuilder();
                sb.AppendFormat("\"{0}\":{1}.val()" + Environment.NewLine, this.Name.Substring((formId ?? "").Length), GetJqueryElement());
                return sb.ToString();
            }
            public static UploaderImageTextArea Simple(string name) {
                return new UploaderImageTextArea(name);
            }
        }
        /// <summary>
        ///     文件链接描述
        ///     json
        /// </summary>
        public class UploaderImageTextDesLink : ControlBase {
            /// <summary>
            /// Crop settings for an image list whose entries also carry text, filled from an
            /// ImageCropOption in SetParam.
            /// </summary>
            public int Width { get; set; }
            public int Height { get; set; }
            public bool IsCrop { get; set; }
            /// <summary>
            /// Same parsing as UploaderImageTextArea: on success it copies the size and Scale and
            /// sets IsCrop, and any failure leaves the defaults.
            /// </summary>
            public override ControlBase SetParam(string param) {
                if (!string.IsNullOrWhiteSpace(param)) {
                    try {
                        var op = JsonHelper.StringToJson<ImageCropOption>(param);
                        if (op != null) {
                            this.Width = op.Width;
                            this.Height = op.Height;
                            this.Scale = op.Scale;
                            this.IsCrop = true;
                        }
                    } catch { }
                }
                return this;
            }
            public readonly UploadType UploadType = UploadType.image;
            public bool Scale { get; set; } = true;   //压缩比例
            public UploaderImageTextDesLink(string name) : base(name) {
                doNetControl = DoNetControl.UploaderImageTextDesLink;
            }
            public static IList<UploaderImageTextDesLinkListModel> GetListValue(string val) {
                var entitys = new List<UploaderImageTextDesLinkListModel>();
                if (!string.IsNullOrWhiteSpace(val)) {
                    try {
                        entitys = JsonHelper.StringToJson<List<UploaderImageTextDesLinkListModel>>(val);
                    } catch (Exception) {
                        entitys = new List<UploaderImageTextDesLinkListModel>();
                    }
                }
                return entitys;
            }
            /// <summary>
            /// Only the Image extension of each entry is validated; its other fields are accepted
            /// as they are. A blank value passes, and unparseable JSON gives false.
            /// </summary>
            public override bool CheckValue(string value) {
                var res = true;
                if (!string.IsNullOrWhiteSpace(value)) {
                    try {
                        var entitys = JsonHelper.StringToJson<List<UploaderImageTextDesLinkListModel>>(value);
                        if (entitys != null) {
                            foreach (var entity in entitys) {
                                if (!UploadHelper.CheckExtCan(UploadType, UploadHelper.GetFileExts(entity.Image))) {
                                    res = false;
                                }
                            }
                        }
                    } catch (Exception) {
                        res = false;
                    }
                }
                return res;
            }
            public override bool UpdateValue() {
                // Do nothing
                return true;
            }
            public override string JsGetValue(string formId = "") {
                var sb = new StringBuilder();
                sb.AppendFormat("\"{0}\":{1}.val()" + Environment.NewLine, this.Name.Substring((formId ?? "").Length), GetJqueryElement());
                return sb.ToString();
            }
            public static UploaderImageTextDesLink Simple(string name) {
                return new UploaderImageTextDesLink(name);
            }
        }
        public partial class UploaderMediaTextList : ControlBase {
            /// <summary>
            /// Same option handling as the file text lists: UploadFileOption is replaced only when
            /// the param parses to a non-null option. Blank or invalid input leaves the current
            /// option in place.
            /// </summary>
            public override ControlBase SetParam(string param) {
                if (!string.IsNullOrWhiteSpace(param)) {
                    try {
                        var op = JsonHelper.StringToJson<UploaderFileTextListOption>(param);
                        if (op != null) {
                            this.UploadFileOption = op;
                        }
                    } catch { }
                }
                return this;
            }
        }
    }
}
