using System.ComponentModel;

namespace Lanravia.Enum
{
    /// <summary>
    /// 拖拽控件类型
    /// </summary>
    public enum DoNetControl
    {
        /// <summary>
        /// Default is 0, labelled as a hidden field, and is what an unset DoNetControl holds.
        /// Values 0 to 12 are fixed explicitly.
        /// </summary>
        [Description("默认控件(隐藏域)")]
        Default = 0,
        [Description("文本框")]
        TextBox = 1,
        [Description("密码框")]
        PassWord = 2,
        [Description("整数框")]
        IntBox = 3,
        [Description("小数框")]
        FloatBox = 4,
        /// <summary>
        /// DateTimeBox 5 and DateBox 6; the year and year-month pickers are separate kinds, 38 and
        /// 39.
        /// </summary>
        [Description("日期时间选择器")]
        DateTimeBox = 5,
        [Description("日期选择器")]
        DateBox = 6,
        /// <summary>
        /// TextArea is 7; TextAreaEval 30 and TextAreaCodeMirror 42 are distinct kinds, not modes
        /// of it.
        /// </summary>
        [Description("多行文本框")]
        TextArea = 7,
        /// <summary>
        /// KindEditor is 8. Its list forms are KindEditorList 71 and TitleKindEditorList 88, and
        /// UEditor is a separate kind at 65.
        /// </summary>
        [Description("富文本框")]
        KindEditor = 8,
        /// <summary>
        /// CheckBox 9 and CheckBoxList 10 are distinct from CheckBoxTableList, which is 24.
        /// </summary>
        [Description("复选框")]
        CheckBox = 9,
        [Description("复选列表")]
        CheckBoxList = 10,
        /// <summary>
        /// DropDownList is 11. The Chosen selects are separate kinds: ChosenSelect 18, ChosenList
        /// 22, ChosenSelectAjax 45.
        /// </summary>
        [Description("下拉框")]
        DropDownList = 11,
        /// <summary>
        /// Below here, members without an initializer take the previous value plus one, so
        /// UploaderImage is 13 and BaiduMap 27. WaterMarkList = 29, TextImageEditorList = 70 and
        /// UploaderWoffFile = 80 restart the count, leaving 28, 68-69 and 77-79 unused. Worked
        /// positions: RadioList 32, UploaderPDF 33, WeiXinTextArea 48, SkuTable 67, SkuTableVue 76
        /// and SingleImageAndTexts 100. Inserting or reordering a member shifts every later
        /// implicit one up to the next explicit value. Two inserts before BaiduMap would make it
        /// 29, the same value as WaterMarkList. A member appended at the end takes 101.
        /// </summary>
        [Description("验证码")]
        CheckCode = 12,
        /// <summary>
        /// 上传图片
        /// </summary>
        [Description("上传图片")]
        UploaderImage,
        /// <summary>
        /// 上传文件
        /// </summary>
        [Description("上传文件")]
        UploaderFile,
        /// <summary>
        /// 上传flash
        /// </summary>
        [Description("上传flash")]
        UploaderFlash,
        /// <summary>
        /// 上传图片多选
        /// </summary>
        [Description("上传图片列表")]
        UploaderImageList,
        /// <summary>
        /// 上传图片+文本
        /// </summary>
        [Description("上传图片+文本")]
        UploaderImageText,
        /// <summary>
        /// Chosen下拉框
        /// </summary>
        [Description("Chosen下拉框")]
        ChosenSelect,
        /// <summary>
        /// 文本控件
        /// </summary>
        [Description("文本字段")]
        Literal,
        /// <summary>
        /// 上传jar文件
        /// </summary>
        [Description("上传JAR")]
        UploaderJar,
        /// <summary>
        /// 上传Apk文件
        /// </summary>
        [Description("上传APK")]
        UploaderAPK,
        /// <summary>
        /// Chosen下拉列表
        /// </summary>
        [Description("Chosen下拉列表")]
        ChosenList,
        /// <summary>
        /// 上传Favicon
        /// </summary>
        [Description("上传Favicon")]
        UploaderFavicon,
        /// <summary>
        /// 菜单选择列表
        /// </summary>
        [Description("菜单选择")]
        CheckBoxTableList,
        /// <summary>
        /// Chosen下拉框
        /// </summary>
        [Description("Chosen下拉框(可禁用)")]
        ChosenSelectDisable,
        /// <summary>
        /// 上传多媒体文件
        /// </summary>
        [Description("上传媒体文件")]
        UploaderMedia,
        /// <summary>
        /// 百度地图
        /// </summary>
        [Description("百度经纬度")]
        BaiduMap,
        /// <summary>
        /// 水印上传
        /// </summary>
        [Description("上传水印")]
        WaterMarkList = 29,
        /// <summary>
        /// 多行文本框(换行替换)
        /// </summary>
        [Description("多行文本框(自动转换换行)")]
        TextAreaEval = 30,
        /// <summary>
        /// 多选异步下拉列表
        /// </summary>
        [Description("多选异步下拉列表")]
        ChosenListAjax = 31,
        /// <summary>
        /// 单选按钮
        /// </summary>
        [Description("单选列表")]
        RadioList = 32,
        /// <summary>
        /// 上传PDF
        /// </summary>
        [Description("上传PDF文件")]
        UploaderPDF,
        /// <summary>
        /// 上传双文字图片列表
        /// </summary>
        [Description("上传图片列表双文字")]
        UploaderImageText2,
        /// <summary>
        /// 上传视频列表
        /// </summary>
        [Description("上传视频列表")]
        UploaderVideoList,
        /// <summary>
        /// 开关
        /// </summary>
        [Description("开关")]
        Switch,
        /// <summary>
        /// 上传PDF
        /// </summary>
        [Description("上传PDF列表")]
        UploaderPDFTextList,
        /// <summary>
        /// 年选择器
        /// </summary>
        [Description("年选择器")]
        YearBox,
        /// <summary>
        /// 年月选择器
        /// </summary>
        [Description("年月选择器")]
        YearMonthBox,
        /// <summary>
        /// 上传excel文件
        /// </summary>
        [Description("上传Excel文件")]
        UploaderExcel,

        /// <summary>
        /// 上传sql文件
        /// </summary>
        [Description("上传Sql脚本")]
        UploaderSql,

        /// <summary>
        /// 代码编辑框
        /// </summary>
        [Description("代码编辑框")]
        TextAreaCodeMirror,

        /// <summary>
        /// 上传word列表
        /// </summary>
        [Description("上传Word列表")]
        UploaderWordTextList,

        /// <summary>
        /// 上传Word文件
        /// </summary>
        [Description("上传Word文件")]
        UploaderWord,

        /// <summary>
        /// 单选异步下拉列表
        /// </summary>
        [Description("单选异步下拉列表")]
        ChosenSelectAjax,

        /// <summary>
        /// html图片显示框
        /// </summary>
        [Description("显示图片")]
        ShowImage,

        /// <summary>
        /// 超链接
        /// </summary>
        [Description("超链接")]
        ShowLink,

        /// <summary>
        /// 微信文本框
        /// </summary>
        [Description("微信文本框")]
        WeiXinTextArea,

        /// <summary>
        /// 微信上传图片
        /// </summary>
        [Description("微信上传图片")]
        WeiXinUploaderImage,

        /// <summary>
        /// 微信上传缩略图
        /// </summary>
        [Description("微信上传缩略图")]
        WeiXinUploaderThumbImage,

        /// <summary>
        /// 微信上传视频
        /// </summary>
        [Description("微信上传视频")]
        WeiXinUploaderVideo,
        /// <summary>
        /// 微信上传语音
        /// </summary>
        [Description("微信上传语音")]
        WeiXinUploaderVoice,

        /// <summary>
        /// 微信选择或上传图片
        /// </summary>
        [Description("微信选择或上传视频")]
        WeiXinSelectUploaderImage,
        /// <summary>
        /// 微信选择或上传视频
        /// </summary>
        [Description("微信选择或上传视频")]
        WeiXinSelectUploaderVideo,


        /// <summary>
        /// 微信选择或上传语音
        /// </summary>
        [Description("微信选择或上传语音")]
        WeiXinSelectUploaderVoice,

        /// <summary>
        /// 微信选择媒体素材(图片 视频 语音但非图文)
        /// </summary>
        [Description("微信选择素材(非图文)")]
        WeiXinSelectUploaderMidea,

        /// <summary>
        /// 微信选择或上传缩略图
        /// </summary>
        [Description("微信选择或上传缩略图")]
        WeiXinSelectUploaderThumb,


        /// <summary>
        /// 微信选择音乐素材
        /// </summary>
        [Description("微信选择音乐素材")]
        WeiXinSelectUploaderMusic,

        /// <summary>
        /// 微信富文本框
        /// </summary>
        [Description("微信富文本框")]
        WeiXinKindEditor,

        /// <summary>
        /// 微信图文选择器
        /// </summary>
        [Description("微信图文选择器")]
        WeiXinSelectUploaderNews,

        /// <summary>
        /// 单选输入框
        /// </summary>
        [Description("下拉单选输入框")]
        SelectCreatDisable,

        /// <summary>
        /// 上传文件组
        /// </summary>
        [Description("上传文件列表")]
        UploaderFileList,

        /// <summary>
        /// 颜色选择器
        /// </summary>
        [Description("颜色选择器")]
        ColorPicker,

        /// <summary>
        /// 组装型图片链接
        /// </summary>
        [Description("上传图片标题链接")]
        UploaderImageTextLink,

        /// <summary>
        /// 新UEditor富文本框
        /// </summary>
        [Description("UEditor富文本框")]
        UEditor,

        /// <summary>
        /// 图标选择器
        /// </summary>
        [Description("图标选择器")]
        IconPicker,
        /// <summary>
        /// SKU Table
        /// </summary>
        [Description("Sku表格")]
        SkuTable,

        /// <summary>
        /// 固定新闻类型编辑器
        /// </summary>
        [Description("固定新闻编辑列表")]
        TextImageEditorList=70,

        /// <summary>
        /// 富文本框列表
        /// </summary>
        [Description("富文本框列表")]
        KindEditorList,

        /// <summary>
        /// Chosen下拉列表
        /// </summary>
        [Description("Chosen下拉列表(可禁用)")]
        ChosenListDisable,

        /// <summary>
        /// 问答题
        /// </summary>
        [Description("问答题列表")]
        QuestionsAndAnswersEditorList,

        /// <summary>
        /// 图片加载中的双文字
        /// </summary>
        [Description("双文字列表")]
        DoubleTextList,

        /// <summary>
        /// 模拟评分列表
        /// </summary>
        [Description("模拟评分列表")]
        RateMessageList,
        /// <summary>
        /// SKU Table
        /// </summary>
        [Description("SKU表格(VUE)")]
        SkuTableVue,

        /// <summary>
        /// 字体文件上传
        /// </summary>
        [Description("上传Woff文件")]
        UploaderWoffFile = 80,
        /// <summary>
        /// 字体文件上传
        /// </summary>
        [Description("上传Woff2文件")]
        UploaderWoff2File,
        /// <summary>
        /// 字体文件上传
        /// </summary>
        [Description("上传Ttf文件")]
        UploaderTtfFile,
        /// <summary>
        /// 字体文件上传
        /// </summary>
        [Description("上传Eot文件")]
        UploaderEotFile,
        /// <summary>
        /// 字体文件上传
        /// </summary>
        [Description("上传Svg文件")]
        UploaderSvgFile,


        /// <summary>
        /// 上传图片标题描述链接
        /// </summary>
        [Description("上传图片标题描述链接列表")]
        UploaderImageTextDesLink,

        /// <summary>
        /// 表格标题选择列表多选
        /// </summary>
        [Description("表格标题列表多选")]
        TableTitleValueList,
        /// <summary>
        /// 表格标题选择列表单选
        /// </summary>
        [Description("表格标题列表单选")]
        TableTitleValueSelect,

        /// <summary>
        /// 富文本框列表
        /// </summary>
        [Description("标题富文本框列表")]
        TitleKindEditorList,
        /// <summary>
        /// 三文字
        /// </summary>
        [Description("上传图片列表三文字")]
        UploaderImageText3,
        /// <summary>
        /// 带标题描述的文本列表
        /// </summary>
        [Description("文本标题描述列表")]
        TextTextAreaList,

        /// <summary>
        /// 上传文件组
        /// </summary>
        [Description("上传文件标题列表")]
        UploaderFileTextList,
        /// <summary>
        /// 上传excel文件
        /// </summary>
        [Description("上传Excel标题列表")]
        UploaderExcelTextList,
        /// <summary>
        /// 上传多媒体文件
        /// </summary>
        [Description("上传媒体文件标题列表")]
        UploaderMediaTextList,
        /// <summary>
        /// 表格数据编辑器
        /// </summary>
        [Description("表格数据")]
        TableRowList,
        /// <summary>
        /// 多选输入框
        /// </summary>
        [Description("下拉多选输入框")]
        SelectListCreatDisable,

        /// <summary>
        /// 16进制数字补全文本框
        /// </summary>
        [Description("Hex补全文本框")]
        HexSignAppendText,


        /// <summary>
        /// 两张图片三行文字
        /// </summary>
        [Description("双图片多文字")]
        DoubleImageAndTexts,
        /// <summary>
        /// 图片+多行文本
        /// </summary>
        [Description("上传图片多行文本框")]
        UploaderImageTextArea,

        /// <summary>
        /// 文本控件(不编码)   
        /// </summary>
        [Description("文本字段(不编码)")]
        LiteralNotEncoded,

        /// <summary>
        /// 单图片三行文本
        /// </summary>
        [Description("单图片多文字")]
        SingleImageAndTexts,
    }
}
