// Stand-in for DevExpress (not the real library): enums of DevExpress.XtraEditors.
namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

    public enum LabelLineOrientation { Default, Horizontal, Vertical }

    public enum LineLocation { Default, Left, Top, Right, Bottom, Center }

    public enum LineStyle { Solid, Dash, Dot }

    public enum ImageLocation { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }

    public enum ImageAlignToText { None, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom, TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight }

    public enum HighlightStyle { Default, Standard, Skinned, Skinning }

    public enum HotTrackSelectMode { SelectItemOnHotTrack, SelectItemOnHotTrackEx, SelectItemOnClick }

    public enum NavigatorButtonType { Custom, First, PrevPage, Prev, Next, NextPage, Last, Append, Remove, Edit, EndEdit, CancelEdit }

    public enum SplitFixedPanel { None, Panel1, Panel2 }

    public enum SplitPanelVisibility { Both, Panel1, Panel2 }

    public enum ScrollBarVisibility { Auto, Visible, Hidden }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, SpinUp, SpinDown, SpinRight, SpinLeft, OK, Delete, Undo, Redo, Plus, Minus, DropDown, Search, Clear, Separator }

    public enum BorderStyles { Default, NoBorder, Flat, HotFlat, UltraFlat, Simple, Office2003, Style3D }

    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    public enum CheckStyles { Standard, Radio, Style1, Style2, Style3, Style4, Style5, Style6, Style7, Style8, Style9, Style10, Style11, Style12, Style13, Style14, Style15, Style16, UserDefined, Select }

    public enum PictureSizeMode { Clip, Stretch, Zoom, StretchHorizontal, StretchVertical, Squeeze }

    public enum ProgressViewStyle { Solid, Broken }

    public enum ExceptionMode { Default, DisplayError, ThrowException, NoAction, Ignore }

    public enum EditValueChangedFiringMode { Default, Buffered }

    public enum ShowDropDown { SingleClick, DoubleClick, Never }

    public enum PopupBorderStyles { Default, NoBorder, Simple, Flat, Style3D }

    public enum ResizeMode { Default, FrameResize, LiveResize }

    public enum PictureStoreMode { Default, Image, ByteArray }
}

namespace DevExpress.XtraEditors.Repository
{
    public enum CalendarView { Default, Classic, Vista, TouchUI }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom, TimeSpan }

    public enum AutoCompleteType { Default, None, Strong, Optimistic }
}
