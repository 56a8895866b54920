namespace Cynebex
{
    /// <summary>
    /// 元素类型
    /// </summary>
    [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum ElementType
    {
        /// <summary>
        /// 文本元素
        /// </summary>
        Text, 
        /// <summary>
        /// 图形元素
        /// </summary>
        Shape, 
        /// <summary>
        /// 表格元素
        /// </summary>
        Sheet, 
        /// <summary>
        /// 思维导图元素
        /// </summary>
        Mind, 
        /// <summary>
        /// 统计图元素
        /// </summary>
        Statistic, 
        /// <summary>
        /// 仓库元素
        /// </summary>
        Warehouse, 
        /// <summary>
        /// 扩展元素
        /// </summary>
        Extension, 
        /// <summary>
        /// 画板元素
        /// </summary>
        Canvas, 
        /// <summary>
        /// swf元素
        /// </summary>
        Swf, 
        /// <summary>
        /// 几何公式
        /// </summary>
        Math,
        /// <summary>
        /// 数学公式
        /// </summary>
        Equation,
        /// <summary>
        /// 自适应习题
        /// </summary>
        AFTQuestion,
        /// <summary>
        /// 拼音控件
        /// </summary>
        Pinyin,
        /// <summary>
        /// 部件元素
        /// </summary>
        Character,
        /// <summary>
        /// 多媒体视频
        /// </summary>
        MultiMediaVideo,
        /// <summary>
        /// 多媒体图片
        /// </summary>
        MultiMediaImage,
        /// <summary>
        /// ppt页面
        /// </summary>
        PPT,
        /// <summary>
        /// 文档
        /// </summary>
        Document,
        /// <summary>
        /// 乐步控件
        /// </summary>
        LEBU,
        /// <summary>
        /// 卡通人物
        /// </summary>
        Cartoon,
        /// <summary>
        /// 教学卡片
        /// </summary>
        TeachingDrawingBoardCard,
        /// <summary>
        /// 神象生鼓控件
        /// </summary>
        SxsgControl,

        
        /// <summary>
        /// Entries are serialized by name through StringEnumConverter, so renaming a member breaks
        /// saved data while reordering does not.
        /// </summary>
        BaseElement,
        /// <summary>
        /// 词典卡片
        /// </summary>
        DicCard,
        FromText,
        ToText,
        TTS,
        TTSTransfer,
        Deformation,
        Explode,
        RotateAbout,
    }
}
