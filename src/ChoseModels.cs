/*
 * Holds the data shapes that form controls exchange with the server, plus one abstract API base
 * class. A map location is rebuilt from JSON, and each coordinate is kept only when it lies within
 * range. The list models implement IModels and carry the values of upload, image, table, question
 * and editor controls, while the option classes carry those controls' settings. For the
 * remote-search select, an HTTP POST reaches the virtual GetChosenSelectAjaxList. That method
 * fills defaults when the body is missing and forwards to the abstract overload a subclass
 * supplies, which returns a ResultModel. The watermark model builds its own form validator.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lanravia
{
    #region 百度地图的填值
    /// <summary>
    /// 百度地图的json值
    /// </summary>
    [Serializable()]
    public class BaiduMapValue
    {
        /// <summary>
        /// The address starts as an empty string and both coordinates start as null, so an instance
        /// built without usable JSON reports no location rather than a zero point.
        /// </summary>
        private string _address = "";
        /// <summary>
        /// A null latitude or longitude means the coordinate was never set, or the JSON
        /// constructor's range check rejected it.
        /// </summary>
        private decimal? _lat;
        private decimal? _lng;
        /// <summary>
        /// 详细地址
        /// </summary>
        public string address
        {
            get { return _address; }
            set { _address = value; }
        }

        /// <summary>
        /// 纬度
        /// </summary>
        public decimal? lat
        {
            get { return _lat; }
            set { _lat = value; }
        }

        /// <summary>
        /// 经度
        /// </summary>
        public decimal? lng
        {
            get { return _lng; }
            set { _lng = value; }
        }

        /// <summary>
        /// Leaves the address empty and both coordinates null.
        /// </summary>
        public BaiduMapValue()
        { }
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="Address">详细地址</param>
        /// <param name="Lat">纬度</param>
        /// <param name="Lng">经度</param>
        public BaiduMapValue(string Address, decimal? Lat, decimal? Lng)
        {
            // Unlike the JSON constructor, this one stores the values exactly as given, so an
            // out-of-range latitude such as 120 or a null address is kept.
            _address = Address;
            _lat = Lat;
            _lng = Lng;
        }
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="val">json值</param>
        public BaiduMapValue(string val)
        {
            // Both bounds are inclusive: latitude must lie in -90..90 and longitude in -180..180.
            // So 90 and -180 are accepted, while 90.01 is not.
            decimal minLat = -90;
            decimal maxLag = 90;

            decimal minLng = -180;
            decimal maxLng = 180;
            // A null, empty or whitespace-only string skips parsing, which leaves the address
            // empty and both coordinates null.
            if (!string.IsNullOrWhiteSpace(val))
            {
                try
                {
                    // The JSON is parsed into a temporary instance whose fields are then copied
                    // over one by one, so the checks below decide what this instance keeps.
                    var info = JsonHelper.StringToJson<BaiduMapValue>(val);
                    // The address is copied as parsed, without any check.
                    _address = info.address;
                    // Each coordinate is judged on its own: {"lat":95,"lng":116.4} keeps lng as
                    // 116.4 but sets lat to null, so callers cannot assume both are set together.
                    if (info.lat != null && (info.lat >= minLat && info.lat <= maxLag))
                    {
                        _lat = info.lat;
                    }
                    else
                    {
                        // A missing or out-of-range value becomes null; it is not clamped to the
                        // nearest bound.
                        _lat = null;
                    }
                    if (info.lng != null && (info.lng >= minLng && info.lng <= maxLng))
                    {
                        _lng = info.lng;
                    }
                    else
                    {
                        _lng = null;
                    }

                }
                catch (Exception)
                {
                    // Any exception inside the block, such as malformed JSON, clears both
                    // coordinates. The address keeps whatever it held when the exception was
                    // thrown, which is the initial empty string if parsing itself failed.
                    _lat = null;
                    _lng = null;
                }
            }
        }
    }
    #endregion
    
    #region 多选选中模型
    /// <summary>
    /// 多选选中模型
    /// </summary>
    public class CheckTableList
    {
        /// <summary>
        /// Every string field of this row starts as an empty string and IsChecked starts false, so
        /// a new row returns no nulls until a caller assigns one.
        /// </summary>
        private string _ID = string.Empty;
        /// <summary>
        /// ID
        /// </summary>
        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        private string _Title = string.Empty;
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }
        private string _ParentId = string.Empty;
        /// <summary>
        /// 父级ID
        /// </summary>
        public string ParentId
        {
            get { return _ParentId; }
            set { _ParentId = value; }
        }
        private bool _IsChecked = false;
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked
        {
            get { return _IsChecked; }
            set { _IsChecked = value; }
        }
    }
    #endregion
   
    #region 禁用子项模型
    /// <summary>
    /// 禁用带子项的BOX
    /// </summary>
    public class ChosenDisableModel
    {
        /// <summary>
        /// Title, Value and Disabled describe one selectable entry. The strings start empty and
        /// Disabled starts false.
        /// </summary>
        private string _Title = string.Empty;
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }
        private string _Value = string.Empty;
        public string Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
        private bool _Disabled = false;
        public bool Disabled
        {
            get { return _Disabled; }
            set { _Disabled = value; }
        }
        public ChosenDisableModel()
        {
        }
        /// <summary>
        /// Copies the three arguments directly, with no trimming or null checks.
        /// </summary>
        public ChosenDisableModel(string title, string value, bool disabled)
        {
            _Title = title;
            _Value = value;
            _Disabled = disabled;
        }
    }
    #endregion
    #region 双图对应信息列表
    /// <summary>
    /// 双图对应信息列表
    /// </summary>
    [Serializable()]
    public class DoubleImageAndTextsListOption : ImageCropOption
    {
        /// <summary>
        /// 已选中图片宽
        /// </summary>
        public int SelectedWidth { get; set; }
        /// <summary>
        /// 已选中图片高
        /// </summary>
        public int SelectedHeight { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public List<DoubleImageAndTextsListItemOption> Texts { get; set; }
    }

    /// <summary>
    /// 双图对应信息列表：标题配置信息
    /// </summary>
    [Serializable()]
    public class DoubleImageAndTextsListItemOption
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; } = string.Empty;
        /// <summary>
        /// MaxLength and IsTextArea are settings for one text input of the control; nothing in this
        /// class enforces the length.
        /// </summary>
        public int MaxLength { get; set; }
        public bool IsTextArea { get; set; }
    }
    #region 模型
    /// <summary>
    /// 双图对应信息列表:模型
    /// </summary>
    public class DoubleImageAndTextsListModel : IModels
    {
        /// <summary>
        /// 图片
        /// </summary>
        public string Image { get; set; } = string.Empty;

        /// <summary>
        /// 已选中图片
        /// </summary>
        public string SelectedImage { get; set; } = string.Empty;

        /// <summary>
        /// 标题
        /// </summary>
        public List<string> Texts { get; set; }
    }
    #endregion
    #endregion
    #region 自动完成ajax模型数据
    /// <summary>
    /// 返回模型
    /// </summary>
    [Serializable()]
    public class ChosenSelectAjaxResultModel
    {
        /// <summary>
        /// 总条目
        /// </summary>
        public long total { get; set; }

        /// <summary>
        /// 每页显示多少条
        /// </summary>
        public long pageSize { get; set; }

        /// <summary>
        /// 数据
        /// </summary>
        public IList<ChosenSelectAjaxModel> data { get; set; }
    }

    /// <summary>
    /// 条目模型
    /// </summary>
    [Serializable()]
    public class ChosenSelectAjaxModel
    {
        /// <summary>
        /// 值
        /// </summary>
        public string value { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool selected { get; set; }

        /// <summary>
        /// 是否禁用
        /// </summary>
        public bool disabled { get; set; }
    }

    /// <summary>
    /// 搜索模型
    /// </summary>
    [Serializable()]
    public class GetChosenSelectAjaxModel
    {
        /// <summary>
        /// 页码
        /// </summary>
        public int page { get; set; }

        /// <summary>
        /// 关键词
        /// </summary>
        public string keyWord { get; set; }

        /// <summary>
        /// 已选择内容
        /// </summary>
        public IList<ChosenSelectAjaxModel> selected { get; set; }
    }
    #endregion

    #region 自动完成ajax模型数据-方法父类
    /// <summary>
    /// 自动完成ajax模型数据-方法父类
    /// </summary>
    public abstract class IChosenSelectAjaxHelper : Lanravia.Models.MyApiController
    {
        /// <summary>
        /// 获取要授权url地址的URl和名称
        /// </summary>
        public abstract KeyValuePair<string, string> GetRegUrl();
        /// <summary>
        /// 用于执行时所传做的类型值，方便拼接地址
        /// </summary>
        public string ApiParams { get; set; } = "";
        /// <summary>
        /// 获取API访问地址
        /// </summary>
        public abstract string GetApiUrl();
        /// <summary>
        /// 获取远程搜索数据
        /// </summary>
        /// <param name="webId">管理网站ID</param>
        /// <param name="keyWord">搜索关键词</param>
        /// <param name="selected">已选择项</param>
        /// <param name="page">页码</param>
        /// <param name="limit">每次获取多少条</param>
        public abstract ResultModel GetChosenSelectAjaxList(long webId, string keyWord = "", IList<ChosenSelectAjaxModel> selected = null, int page = 1, int limit = 10);
        /// <summary>
        /// 判断ID集合是否存在
        /// </summary>
        /// <param name="IdList">多个ID用逗号号隔开</param>
        public abstract bool HasItems(string IdList);
        /// <summary>
        /// 判断业务是否存在
        /// </summary>
        /// <param name="ID">ID</param>
        public abstract bool HasItem(string ID);
        /// <summary>
        /// 获取多个标题
        /// </summary>
        /// <param name="IdList">ID集合</param>
        public abstract IList<ChosenSelectAjaxModel> GetTitleSelectedList(string IdList);

        /// <summary>
        /// 获取类型
        /// </summary>
        public static KeyValuePair<string, string> GetTypeAndParam(string paramStr)
        {
            // Splits on both '?' and '/' and keeps the first segment as the key and the last as
            // the value. For example, "news?5" gives ("news", "5"), "a/b/c" gives ("a", "c") and
            // drops the middle segment, and "news" gives ("news", ""). A null input is treated as
            // an empty string.
            string[] ss = (paramStr ?? "").Split('?', '/');
            // Splitting an empty string still returns one empty segment, so null or "" reach the
            // single-segment branch and give ("", "").
            if (ss.Length > 1)
            {
                return new KeyValuePair<string, string>(ss[0], ss[ss.Length - 1]);
            }
            else if (ss.Length == 1)
            {
                return new KeyValuePair<string, string>(ss[0], "");
            }
            else
            {
                return new KeyValuePair<string, string>("", "");
            }
        }

        /// <summary>
        /// 设置视图页中所需参数
        /// </summary>
        public void SetApiParams(string param)
        {
            // Has the same effect as assigning ApiParams directly; the value stays on this
            // controller instance.
            ApiParams = param;
        }

        /// <summary>
        /// 获取远程搜索数据
        /// </summary>
        /// <param name="webId">当前管理网站ID</param>
        /// <param name="search">搜索关键词</param>
        [System.Web.Http.HttpPost, Lanravia.Models.ApiAdminValidate("", false)]
        public virtual ResultModel GetChosenSelectAjaxList(long webId, [System.Web.Http.FromBody] GetChosenSelectAjaxModel search)
        {
            // Only a missing body gets the defaults of page 1 and an empty keyword. A body that
            // omits page still arrives with page 0, because int defaults to zero, and that 0 is
            // passed on unchanged.
            if (search == null)
            {
                search = new GetChosenSelectAjaxModel() { page = 1, keyWord = "" };
            }
            // Forwards to the abstract overload without a limit, so the default of 10 items
            // applies. For example, a body {"page":2,"keyWord":"ab"} becomes
            // GetChosenSelectAjaxList(webId, "ab", selected, 2, 10), with selected taken from the
            // body.
            return GetChosenSelectAjaxList(webId, search.keyWord, search.selected, search.page);
        }
    }
    #endregion
    #region 图片裁剪参数模型
    /// <summary>
    /// 图片裁剪参数模型
    /// </summary>
    [Serializable()]
    public class ImageCropOption
    {
        /// <summary>
        /// 宽
        /// </summary>
        public int Width { get; set; }
        /// <summary>
        /// 高
        /// </summary>
        public int Height { get; set; }
        /// <summary>
        /// 是否允许缩放图片
        /// </summary>
        public bool Scale { get; set; } = true;
        /// <summary>
        /// 图片改变提示用户编辑标题的对应名字
        /// 输入文本的信息，用此值当作下标从Request["ImgName"][0].ToDictionary(x => x.Key, x => x.Value)中获取对应的键值对
        /// </summary>
        public string TitleKey { get; set; } = string.Empty;
        /// <summary>
        /// 是否允许超出尺寸或稍小于尺寸
        /// </summary>
        public bool IsOver { get; set; }
        /// <summary>
        /// 是否含有文件扩展名
        /// </summary>
        public bool IsHasFileExtension { get; set; }
    }
    /// <summary>
    /// 图片列表裁剪参数模型
    /// </summary>
    [Serializable()]
    public class ImageTextListCropOption
    {
        /// <summary>
        /// 宽
        /// </summary>
        public int Width { get; set; }
        /// <summary>
        /// 高
        /// </summary>
        public int Height { get; set; }
        /// <summary>
        /// 是否允许缩放图片
        /// </summary>
        public bool Scale { get; set; } = true;

        /// <summary>
        /// 标题最大长度
        /// </summary>
        public int TitleMaxLength { get; set; }
    }
    /// <summary>
    /// 图片裁剪参数模型3个输入框
    /// </summary>
    [Serializable()]
    public class ImageCropOption3
    {
        /// <summary>
        /// 宽
        /// </summary>
        public int Width { get; set; }
        /// <summary>
        /// 高
        /// </summary>
        public int Height { get; set; }
        /// <summary>
        /// 是否允许缩放图片
        /// </summary>
        public bool Scale { get; set; } = true;
        /// <summary>
        /// 图片1用户改变提示用户编辑标题的对应名字
        /// 输入文本的信息，用此值当作下标从Request["ImgName"][0].ToDictionary(x => x.Key, x => x.Value)中获取对应的键值对
        /// </summary>
        public string Title1 { get; set; } = string.Empty;
        /// <summary>
        /// 图片2用户改变提示用户编辑标题的对应名字
        /// 输入文本的信息，用此值当作下标从Request["ImgName"][0].ToDictionary(x => x.Key, x => x.Value)中获取对应的键值对
        /// </summary>
        public string Title2 { get; set; } = string.Empty;
        /// <summary>
        /// 图片3用户改变提示用户编辑标题的对应名字
        /// 输入文本的信息，用此值当作下标从Request["ImgName"][0].ToDictionary(x => x.Key, x => x.Value)中获取对应的键值对
        /// </summary>
        public string Title3 { get; set; } = string.Empty;
    }
    /// <summary>
    /// 图片裁剪参数模型--图片文本
    /// </summary>
    [Serializable()]
    public class TextImageCropOption
    {
        /// <summary>
        /// 宽
        /// </summary>
        public int Width { get; set; }
        /// <summary>
        /// 高
        /// </summary>
        public int Height { get; set; }
        /// <summary>
        /// 是否允许缩放图片
        /// </summary>
        public bool Scale { get; set; } = true;

        /// <summary>
        /// 编辑器改变的字段
        /// </summary>
        public string EditorField { get; set; } = "";

        /// <summary>
        /// 值改变的字段
        /// </summary>
        public string ChangeField { get; set; } = "";
    }

    #endregion
    #region 其它控件的选项与列表值模型
    /// <summary>
    /// 上传文件后设置标题的选项
    /// </summary>
    public class UploadFileOption
    {
        /// <summary>
        /// 上传后写入文件名的控件ID
        /// </summary>
        public string TitleKey { get; set; } = string.Empty;
        /// <summary>
        /// 是否覆盖已有值
        /// </summary>
        public bool IsOver { get; set; }
        /// <summary>
        /// 是否保留扩展名
        /// </summary>
        public bool IsHasFileExtension { get; set; }
    }

    /// <summary>
    /// 文件+标题列表的选项
    /// </summary>
    public class UploaderFileTextListOption : UploadFileOption
    {
        /// <summary>
        /// 标题最大长度(0不限制)
        /// </summary>
        public int TitleMaxLength { get; set; }
    }

    /// <summary>
    /// 图片(文件)+标题
    /// </summary>
    public class ImageTextListModel : IModels
    {
        public string Image { get; set; } = string.Empty;
        public string Title { get; set; } = string.Empty;
    }

    /// <summary>
    /// 图片+标题+描述
    /// </summary>
    public class ImageText2ListModel : IModels
    {
        public string Image { get; set; } = string.Empty;
        public string Title { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
    }

    /// <summary>
    /// 图片+标题+链接
    /// </summary>
    public class UploaderImageLinkListModel : IModels
    {
        public string Image { get; set; } = string.Empty;
        public string Title { get; set; } = string.Empty;
        public string Url { get; set; } = string.Empty;
    }

    /// <summary>
    /// 视频+标题+视频地址(页面以Description提交)
    /// </summary>
    public class UploaderVideoListModel : IModels
    {
        public string Image { get; set; } = string.Empty;
        public string Title { get; set; } = string.Empty;
        /// <summary>
        /// Newtonsoft.Json reads and writes this property under the name "Description", so a
        /// submitted Description field fills Url and serialized output uses Description, not Url.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Description")]
        public string Url { get; set; } = string.Empty;
    }

    /// <summary>
    /// 图片+3个文本
    /// </summary>
    public class UploaderImageText3ListModel : IModels
    {
        public string Image { get; set; } = string.Empty;
        public string Text1 { get; set; } = string.Empty;
        public string Text2 { get; set; } = string.Empty;
        public string Text3 { get; set; } = string.Empty;
    }

    /// <summary>
    /// 图片+描述
    /// </summary>
    public class UploaderImageTextAreaListModel : IModels
    {
        public string Image { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
    }

    /// <summary>
    /// 图片+标题+描述+链接
    /// </summary>
    public class UploaderImageTextDesLinkListModel : IModels
    {
        public string Image { get; set; } = string.Empty;
        public string Title { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string Url { get; set; } = string.Empty;
    }

    /// <summary>
    /// 表格列(标题+类型+值)
    /// </summary>
    public class TableTitleValueListModel : IModels
    {
        public string Title { get; set; } = string.Empty;
        public Lanravia.Enum.TableListModelType Type { get; set; }
        public Lanravia.Enum.TableListValueType ValueType { get; set; }
        /// <summary>
        /// Values has no initializer, so it stays null until assigned, unlike the string fields,
        /// which start empty; check it before iterating.
        /// </summary>
        public List<string> Values { get; set; }
    }

    /// <summary>
    /// 表格行(标题+类型+值)
    /// </summary>
    public class TableRowListModel : IModels
    {
        public string Title { get; set; } = string.Empty;
        public Lanravia.Enum.TableRowListModelType Type { get; set; }
        /// <summary>
        /// As in the column model, Values starts null while Title starts as an empty string.
        /// </summary>
        public List<string> Values { get; set; }
    }

    /// <summary>
    /// 评价
    /// </summary>
    public class RateMessageListModel : IModels
    {
        public int Index { get; set; }
        public string NickName { get; set; } = string.Empty;
        public string Content { get; set; } = string.Empty;
        public int Value { get; set; }
    }

    /// <summary>
    /// 题目(判断题/选择题)
    /// </summary>
    public class QuestionsAndAnswersEditorListModel : IModels
    {
        public int Index { get; set; }
        /// <summary>
        /// Values has no initializer and stays null until assigned, whichever Type the question
        /// has.
        /// </summary>
        public Lanravia.Enum.QuestionsAndAnswersEditorMode Type { get; set; }
        public string Title { get; set; } = string.Empty;
        /// <summary>
        /// 选择题选项(选项,是否正确)
        /// </summary>
        public List<Tuple<string, bool>> Values { get; set; }
        /// <summary>
        /// 判断题答案
        /// </summary>
        public bool Value { get; set; }
    }

    /// <summary>
    /// 标题+描述
    /// </summary>
    public class DoubleTextListModel : IModels
    {
        public string Title { get; set; } = string.Empty;
        public string Value { get; set; } = string.Empty;
    }

    /// <summary>
    /// 图文编辑项
    /// </summary>
    public class TextImageEditorListModel : IModels
    {
        public Lanravia.Enum.TextImageEditorMode Type { get; set; }
        public string Value { get; set; } = string.Empty;
    }

    /// <summary>
    /// 标题+多行文本
    /// </summary>
    public class TextTextAreaListModel : IModels
    {
        public string Title { get; set; } = string.Empty;
        public string Content { get; set; } = string.Empty;
    }

    /// <summary>
    /// 标题+编辑器内容
    /// </summary>
    public class TitleKindEditorListModel : IModels
    {
        public string Title { get; set; } = string.Empty;
        public string Content { get; set; } = string.Empty;
    }

    /// <summary>
    /// 单图多文本控件的选项
    /// </summary>
    public class SingleImageAndTextsListOption : ImageCropOption
    {
        /// <summary>
        /// Texts has no initializer, so a new option object holds a null list. Each item sets one
        /// text input's title, length limit and whether that input is a text area.
        /// </summary>
        public List<SingleImageAndTextsListItemOption> Texts { get; set; }
    }

    /// <summary>
    /// 单图多文本控件的文本项选项
    /// </summary>
    public class SingleImageAndTextsListItemOption
    {
        public string Title { get; set; } = string.Empty;
        public int MaxLength { get; set; }
        public bool IsTextArea { get; set; }
    }

    /// <summary>
    /// 单图多文本的值
    /// </summary>
    public class SingleImageAndTextsListModel : IModels
    {
        public string Image { get; set; } = string.Empty;
        /// <summary>
        /// Texts starts null, unlike Image, which starts as an empty string.
        /// </summary>
        public List<string> Texts { get; set; }
    }

    /// <summary>
    /// Sku表格行的基类(规格组合+是否选中)
    /// </summary>
    public class SkuTableVueModel : IModels
    {
        /// <summary>
        /// Keys starts as an empty dictionary, so entries can be added without a null check;
        /// Checked starts false.
        /// </summary>
        public Dictionary<string, string> Keys { get; set; } = new Dictionary<string, string>();
        public bool Checked { get; set; }
    }

    /// <summary>
    /// 水印项
    /// </summary>
    public class WaterMarkListModel : IModels
    {
        /// <summary>
        /// Sizes and coordinates are nullable decimals, so a missing value is null rather than
        /// zero; moveable is an int, not a bool.
        /// </summary>
        public Lanravia.Enum.WaterMarkItemType itemType { get; set; }
        public decimal? width { get; set; }
        public decimal? height { get; set; }
        public decimal? coordX { get; set; }
        public decimal? coordY { get; set; }
        public string markUrl { get; set; } = string.Empty;
        public int moveable { get; set; }

        /// <summary>
        /// 水印项的验证器
        /// </summary>
        public static UIContextBase.FormValidator GetUpdate(string groupName)
        {
            // Builds a validator titled 水印 under the key WaterMarkListModel_GetUpdate and places
            // it in the given group. It adds one FloatBox field with a number check for each of
            // width, height, coordX and coordY, and those keys are the same strings as this
            // class's property names. Width and height pass "0" as the second InputValidator
            // argument, where the coordinates pass an empty string.
            return UIContextBase.SimpleFormValidator("水印", "WaterMarkListModel_GetUpdate").SetGroup(groupName)
                .AddFormValidatorItem(op => { op.Creat("相对宽度", "width", Lanravia.Enum.DoNetControl.FloatBox).SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Number, "0", "", "请输入正确的相对宽度")); })
                .AddFormValidatorItem(op => { op.Creat("相对高度", "height", Lanravia.Enum.DoNetControl.FloatBox).SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Number, "0", "", "请输入正确的相对高度")); })
                .AddFormValidatorItem(op => { op.Creat("x坐标", "coordX", Lanravia.Enum.DoNetControl.FloatBox).SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Number, "", "", "请输入正确的x坐标")); })
                .AddFormValidatorItem(op => { op.Creat("y坐标", "coordY", Lanravia.Enum.DoNetControl.FloatBox).SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Number, "", "", "请输入正确的y坐标")); });
        }
    }
    #endregion
}
