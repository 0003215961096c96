// Stand-in for DevExpress (not the real library): the DevExpress.Utils enums the suite uses.
namespace DevExpress.Utils
{
    /// <summary>
    /// Plain enum declarations giving the DevExpress.Utils option names the code refers to; each
    /// enum's first member is zero.
    /// </summary>
    public enum DefaultBoolean { Default, True, False }

    public enum HorzAlignment { Default, Near, Center, Far }

    public enum VertAlignment { Default, Top, Center, Bottom }

    public enum WordWrap { Default, Wrap, NoWrap }

    public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }

    public enum HKeyPrefix { Default, None, Show, Hide }

    public enum FormatType { None, Numeric, DateTime, Custom }

    public enum Locations { Default, Left, Top, Right, Bottom }

    public enum GroupElementLocation { Default, BeforeText, AfterText }

    public enum ToolTipLocation { Default, BottomLeft, BottomCenter, BottomRight, TopLeft, TopCenter, TopRight, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom }

    public enum ToolTipType { Default, Standard, SuperTip, Flyout }

    public enum ToolTipIconType { None, Application, Asterisk, Error, Exclamation, Hand, Information, Question, Warning, WindLogo }
}
