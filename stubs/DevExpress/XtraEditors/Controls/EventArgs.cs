// Stand-in for DevExpress (not the real library): event arguments and handlers of the editors.
using System;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Controls
{
    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; private set; }
        public object NewValue { get; set; }
    }

    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    public class CustomDisplayTextEventArgs : EventArgs
    {
        public CustomDisplayTextEventArgs(object value, string displayText)
        {
            Value = value;
            DisplayText = displayText;
        }

        public object Value { get; private set; }
        public string DisplayText { get; set; }
    }

    public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);

    public class ConvertEditValueEventArgs : EventArgs
    {
        public ConvertEditValueEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void ConvertEditValueEventHandler(object sender, ConvertEditValueEventArgs e);

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button)
        {
            Button = button;
        }

        public EditorButton Button { get; private set; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class OpenLinkEventArgs : EventArgs
    {
        public OpenLinkEventArgs(object editValue)
        {
            EditValue = editValue;
        }

        public object EditValue { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void OpenLinkEventHandler(object sender, OpenLinkEventArgs e);

    public class BaseContainerValidateEditorEventArgs : EventArgs
    {
        public BaseContainerValidateEditorEventArgs(object value)
        {
            Value = value;
            Valid = true;
        }

        public object Value { get; set; }
        public bool Valid { get; set; }
        public string ErrorText { get; set; }
    }

    public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);

    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(string errorText, Exception exception)
        {
            ErrorText = errorText;
            Exception = exception;
        }

        public string ErrorText { get; set; }
        public Exception Exception { get; private set; }
        /// <summary>
        /// This stub leaves ExceptionMode at its first value, Default, unless a handler sets it;
        /// DevExpress starts it at DisplayError, so there an unhandled invalid value shows its
        /// message by default.
        /// </summary>
        public ExceptionMode ExceptionMode { get; set; }
        public string WindowCaption { get; set; }
    }

    public delegate void InvalidValueExceptionEventHandler(object sender, InvalidValueExceptionEventArgs e);

    public class InvalidValueExceptionEventArgs : ExceptionEventArgs
    {
        public InvalidValueExceptionEventArgs(string errorText, Exception exception, object value) : base(errorText, exception)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }

    public class CloseUpEventArgs : EventArgs
    {
        public CloseUpEventArgs(object value, bool acceptValue = true)
        {
            Value = value;
            AcceptValue = acceptValue;
        }

        public object Value { get; set; }
        public bool AcceptValue { get; set; }
    }

    public delegate void CloseUpEventHandler(object sender, CloseUpEventArgs e);

    public class ClosedEventArgs : EventArgs
    {
        public ClosedEventArgs(PopupCloseMode closeMode)
        {
            CloseMode = closeMode;
        }

        public PopupCloseMode CloseMode { get; private set; }
    }

    public delegate void ClosedEventHandler(object sender, ClosedEventArgs e);

    public enum PopupCloseMode { Normal, Cancel, Immediate, ButtonClick, CloseUpKey }

    public class QueryResultValueEventArgs : EventArgs
    {
        public object Value { get; set; }
    }

    public delegate void QueryResultValueEventHandler(object sender, QueryResultValueEventArgs e);

    public class QueryDisplayTextEventArgs : EventArgs
    {
        public QueryDisplayTextEventArgs(object editValue, string displayText)
        {
            EditValue = editValue;
            DisplayText = displayText;
        }

        public object EditValue { get; private set; }
        public string DisplayText { get; set; }
    }

    public delegate void QueryDisplayTextEventHandler(object sender, QueryDisplayTextEventArgs e);
}
