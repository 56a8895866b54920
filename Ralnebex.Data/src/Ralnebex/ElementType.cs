/*
 * Element kinds that Json.NET serializes as their names, not numbers, through StringEnumConverter.
 * Members after Character continue implicitly from 13, running from MultiMediaVideo at 14 to
 * SxsgControl at 21. Inserting one more there would collide with the explicit BaseElement = 22.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ralnebex
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ElementType
    {
        Text = 0,
        Shape = 1,
        Sheet = 2,
        Mind = 3,
        Statistic = 4,
        Warehouse = 5,
        Extension = 6,
        Canvas = 7,
        Swf = 8,
        Math = 9,
        Equation = 10,
        AFTQuestion = 11,
        Pinyin = 12,
        Character = 13,
        MultiMediaVideo,
        MultiMediaImage,
        PPT,
        Document,
        LEBU,
        Cartoon,
        TeachingDrawingBoardCard,
        SxsgControl,
        BaseElement = 22,
        DicCard = 23,

    }

}
