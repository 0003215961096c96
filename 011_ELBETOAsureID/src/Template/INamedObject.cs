/*
 * Declares a settable field name and an event reporting its string changes.
 */
using System;

namespace ELBETO.AsureID.Template
{
    public interface INamedObject
    {
        string FieldName { get; set; }

        event EventHandler<ObjectChangedEventArgs<string>> FieldNameChanged;
    }
}
