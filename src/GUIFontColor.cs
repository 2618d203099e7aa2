/*
 * Holds inline color markup codes of the form "[#RRGGBBAA]", plus the "[#]" suffix, and converts
 * between them and other color forms. ConvertColor turns a code into a Unity Color, and
 * ConvertFrom(Color) turns a Color back into a code. ConvertFrom(SeaClientColorType) maps the enum
 * onto the static strings. ReBuildFormat uses both ConvertFrom overloads to insert a text's own
 * base color code into a format string that uses the {0}–{4} placeholders.
 */
using UnityEngine;

/// <summary>
/// 文字上色使用
/// </summary>
public class GUIFontColor
{
    //前缀串
    public static string HightLight         =    "[#BC9303FF]";      //金黄色

    public static string White              =    "[#FFFFFFFF]";      //白色
    public static string MilkyWhite         =    "[#FEFEFEFF]";      //奶白色
    public static string OffWhite           =    "[#B6B4B0FF]";      //灰白色
    public static string Black              =    "[#000000FF]";      //黑色

    public static string PureRed            =    "[#FF0000FF]";      //红色
    public static string PureGreen          =    "[#00FF00FF]";      //绿色
    public static string PureBlue           =    "[#00C0FFFF]";      //蓝色
    public static string Gray               =    "[#625F2CFF]";      //灰色
    public static string Orange             =    "[#FFA500FF]";      //橙色
    public static string Purple             =    "[#D016F2FF]";      //紫色
    public static string Yellow             =    "[#FFEA00FF]";      //黄色
    public static string Yellowish          =    "[#FF8A00FF]";      //黄色

    public static string Color1H            =    "[#F4DA9FFF]";      //Color1H
    public static string Color2H            =    "[#BC9543FF]";      //Color2H
    public static string Color5H            =    "[#59D200FF]";      //Color5H
    public static string LightBlue          =    "[#147DFFFF]";      //亮蓝色
    public static string BloodRed           =    "[#FF1C0CFF]";      //血红色
    public static string Color9H            =    "[#E243FFFF]";      //Color9H
    public static string Color10H           =    "[#4493FFFF]";      //Color10H
    public static string Color11H           =    "[#DC4747FF]";      //Color11H
    public static string Color12H           =    "[#E8D38CFF]";      //Color12H
    public static string Color13H           =    "[#E0B457FF]";      //Color13H
    public static string Color14H           =    "[#FFF8C0FF]";      //Color14H
    public static string Color15H           =    "[#51AB81FF]";      //Color15H
    public static string Color16H           =    "[#FFF075FF]";      //Color16H
    public static string Color17H           =    "[#8A8DFDFF]";      //Color17H
    public static string NothingColor       =    "[#FDFDCC0D]";      //默认字体颜色，在文字上色中设置为默认字体颜色

    //新添加的字体颜色
    public static string NewColor1H         =    "[#E9E6D8FF]";      //普通字体颜色
    public static string NewColor2H         =    "[#68C829FF]";      //绿色
    public static string NewColor3H         =    "[#789EEDFF]";      //屏蔽字蓝色
    public static string NewColor4H         =    "[#FA74EFFF]";      //粉红色
    public static string NewColor5H         =    "[#EEDA10FF]";      //黄色
    public static string NewColor6H         =    "[#FF9141FF]";      //橘色
    public static string NewColor7H         =    "[#789EEDFF]";      //连接蓝色
    public static string NewColor8H         =    "[#F26262FF]";      //红色
    public static string NewColor9H         =    "[#68C829FF]";      //绿色
    public static string NewColor10H        =    "[#68C829FF]";      //绿色
    public static string NewColor11H        =    "[#FF9141FF]";      //Npc 称号颜色
    public static string NewColor12H        =    "[#909090FF]";      //提示消息置灰色

    public static string NewColorWhite      =    "[#FFFFFFFF]";      //白色

    //后缀串
    public static string NewColorEnd        =    "[#]";              //末端

    /// <summary>
    /// 将"#e1d2c3d4"类型的颜色码转换为对应的Color值
    /// </summary>
    /// <param name="str">字符串颜色码</param>
    /// <returns>转换后的颜色值</returns>
    public static Color ConvertColor(string str)
    {
        char[] Charstr = str.ToCharArray();

        // Channels are read as two hex digits at offsets 2, 4, 6 and 8, so the input needs two
        // leading characters such as "[#" and must be at least ten characters long, or Substring
        // throws; "[#FF000080]" gives r = 255/255 = 1, g = b = 0 and a = 128/255 ≈ 0.502.
        float num1 = (float)(Engine.Utility.StrParser.ParseHexInt(str.Substring(2, 2), 0)) * 1.0f / 255;
        float num2 = (float)(Engine.Utility.StrParser.ParseHexInt(str.Substring(4, 2), 0)) * 1.0f / 255;
        float num3 = (float)(Engine.Utility.StrParser.ParseHexInt(str.Substring(6, 2), 0)) * 1.0f / 255;
        float num4 = (float)(Engine.Utility.StrParser.ParseHexInt(str.Substring(8, 2), 0)) * 1.0f / 255;

        return new Color(num1, num2, num3, num4);
    }

    public static string ConvertFrom(Color col)
    {
        string strCol = "[#";

        // Each channel is scaled by 255 and truncated rather than rounded, then written as
        // uppercase hex, so 0.5 becomes 127 and "7F"; only channels in the 0–1 range keep two
        // digits each, which the fixed offsets in ConvertColor rely on.
        strCol += ((int)(col.r * 255)).ToString("X2");
        strCol += ((int)(col.g * 255)).ToString("X2");
        strCol += ((int)(col.b * 255)).ToString("X2");
        strCol += ((int)(col.a * 255)).ToString("X2");

        strCol += "]";

        return strCol;
    }

    /// <summary>
    /// Returns the current value of the static field whose name matches the enum value;
    /// NothingColor itself, and any value not listed below, yields NothingColor.
    /// </summary>
    public static string ConvertFrom(SeaClientColorType seaColType)
    {
        if (SeaClientColorType.NothingColor == seaColType)
        {
            return NothingColor;
        }
        else if (SeaClientColorType.NewColor1H == seaColType)
        {
            return NewColor1H;
        }
        else if (SeaClientColorType.NewColor2H == seaColType)
        {
            return NewColor2H;
        }
        else if (SeaClientColorType.NewColor3H == seaColType)
        {
            return NewColor3H;
        }
        else if (SeaClientColorType.NewColor4H == seaColType)
        {
            return NewColor4H;
        }
        else if (SeaClientColorType.NewColor5H == seaColType)
        {
            return NewColor5H;
        }
        else if (SeaClientColorType.NewColor6H == seaColType)
        {
            return NewColor6H;
        }
        else if (SeaClientColorType.NewColor7H == seaColType)
        {
            return NewColor7H;
        }
        else if (SeaClientColorType.NewColor8H == seaColType)
        {
            return NewColor8H;
        }
        else if (SeaClientColorType.NewColor9H == seaColType)
        {
            return NewColor9H;
        }
        else if (SeaClientColorType.NewColor10H == seaColType)
        {
            return NewColor10H;
        }
        else if (SeaClientColorType.NewColor11H == seaColType)
        {
            return NewColor11H;
        }
        else if (SeaClientColorType.NewColor12H == seaColType)
        {
            return NewColor12H;
        }
        else if (SeaClientColorType.NewColorWhite == seaColType)
        {
            return NewColorWhite;
        }

        return NothingColor;
    }

    /// <summary>
    /// Rewrites a format string so the text's own color code comes before every literal segment,
    /// which puts the text back in its base color after each placeholder.
    /// </summary>
    public static string ReBuildFormat(SpriteText destText, string sFormat)
    {
        string[] split1 = { "{0}", "{1}", "{2}", "{3}", "{4}" };

        string separator = string.Empty;

        // A text whose SeaColor is NothingColor uses its Unity color instead, converted by
        // ConvertFrom(Color).
        if (SeaClientColorType.NothingColor == destText.SeaColor)
        {
            separator = ConvertFrom(destText.color);
        }
        else
        {
            separator = ConvertFrom(destText.SeaColor);
        }

        // 分隔
        string[] s = sFormat.Split(split1, System.StringSplitOptions.None);
        // Split and this regex match the same five tokens from left to right, so s always has
        // exactly one more entry than holes, and holes[i] is the placeholder that followed s[i].
        System.Text.RegularExpressions.MatchCollection holes = System.Text.RegularExpressions.Regex.Matches(sFormat, "\\{[0-4]\\}");

        // Only a leading "{0}" counts here; a format that starts with another placeholder takes
        // the general branch with an empty first segment.
        bool beginWithTwo = sFormat.IndexOf(split1[0]) == 0;

        //过程
        sFormat = string.Empty;

        for (int i = 0; i < s.Length; i++)
        {
            // On the last pass no match is left, so "{0}" is appended as a three-character filler,
            // which the Remove below strips.
            string hole = i < holes.Count ? holes[i].Value : split1[0];
            if (beginWithTwo && i == 0)
            {
                // s[0] is empty in this case, so the leading placeholder stays ahead of the first
                // color code.
                sFormat += hole + separator + s[i];
            }
            else
            {
                sFormat += separator + s[i] + hole;
            }
        }

        // Traced with prefix P and format "Hi {0}!", the passes give P + "Hi " + "{0}" and P + "!"
        // + "{0}"; dropping the filler leaves "PHi {0}P!", and an empty format becomes just P.
        sFormat = sFormat.Remove(sFormat.Length - 3);

        return sFormat;
    }
}
