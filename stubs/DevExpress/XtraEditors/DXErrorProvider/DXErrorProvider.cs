// Stand-in for DevExpress (not the real library): error and validation providers, built on the WinForms ErrorProvider.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Default, Information, Warning, Critical, User1, User2, User3, User4, User5, User6, User7, User8, User9, Success }

    /// <summary>Shows an error icon with a message beside a control.</summary>
    public class DXErrorProvider : Component, ISupportInitialize
    {
        private static readonly List<WeakReference<DXErrorProvider>> providers = new List<WeakReference<DXErrorProvider>>();
        private readonly ErrorProvider provider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        private readonly Dictionary<Control, string> errors = new Dictionary<Control, string>();

        public DXErrorProvider()
        {
            lock (providers)
            {
                providers.Add(new WeakReference<DXErrorProvider>(this));
            }
        }

        public DXErrorProvider(IContainer container) : this()
        {
            container?.Add(this);
        }

        public DXErrorProvider(ContainerControl parentControl) : this()
        {
            ContainerControl = parentControl;
        }

        public ContainerControl ContainerControl { get => provider.ContainerControl; set => provider.ContainerControl = value; }
        public object DataSource { get => provider.DataSource; set => provider.DataSource = value; }
        public string DataMember { get => provider.DataMember; set => provider.DataMember = value; }
        public void BeginInit() { }
        public void EndInit() { }

        public bool HasErrors => errors.Values.Any(e => !string.IsNullOrEmpty(e));

        public void SetError(Control control, string errorText)
        {
            SetError(control, errorText, ErrorType.Default);
        }

        public void SetError(Control control, string errorText, ErrorType errorType)
        {
            if (string.IsNullOrEmpty(errorText) || errorType == ErrorType.None)
            {
                errors.Remove(control);
                provider.SetError(control, string.Empty);
                return;
            }
            errors[control] = errorText;
            // Every ErrorType other than None shows the one WinForms error icon in this stub, so
            // Warning, Information, Critical and the rest look alike; DevExpress draws a different
            // icon for each type.
            provider.SetError(control, errorText);
        }

        public string GetError(Control control) => errors.TryGetValue(control, out var text) ? text : string.Empty;

        public void SetIconAlignment(Control control, ErrorIconAlignment alignment) { provider.SetIconAlignment(control, alignment); }
        public void SetIconPadding(Control control, int padding) { provider.SetIconPadding(control, padding); }

        public void ClearErrors()
        {
            foreach (var control in errors.Keys.ToList())
            {
                provider.SetError(control, string.Empty);
            }
            errors.Clear();
        }

        public Control[] GetControlsWithError() => errors.Keys.ToArray();

        /// <summary>The provider whose container holds <paramref name="control"/>, if any (used by BaseEdit.ErrorText).</summary>
        internal static DXErrorProvider FindFor(Control control)
        {
            lock (providers)
            {
                foreach (var reference in providers)
                {
                    if (reference.TryGetTarget(out var candidate) && candidate.ContainerControl != null && candidate.ContainerControl.Contains(control))
                    {
                        return candidate;
                    }
                }
            }
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                provider.Dispose();
                lock (providers)
                {
                    providers.RemoveAll(r => !r.TryGetTarget(out var p) || p == this);
                }
            }
            base.Dispose(disposing);
        }
    }

    public enum ValidationMode { Default, Manual, Auto }

    public enum ConditionOperator { None, Equals, NotEquals, Between, NotBetween, Less, Greater, GreaterOrEqual, LessOrEqual, BeginsWith, EndsWith, Contains, NotContains, Like, NotLike, IsBlank, IsNotBlank, AnyOf, NotAnyOf }

    /// <summary>A rule a control's value must keep.</summary>
    public abstract class ValidationRuleBase
    {
        public string ErrorText { get; set; }
        public ErrorType ErrorType { get; set; } = ErrorType.Default;
        public bool CaseSensitive { get; set; }

        public abstract bool Validate(Control control, object value);
    }

    public class ValidationRule : ValidationRuleBase
    {
        public override bool Validate(Control control, object value) => true;
    }

    /// <summary>A rule comparing the value with one or two given values.</summary>
    public class ConditionValidationRule : ValidationRuleBase
    {
        public ConditionValidationRule() { }

        public ConditionValidationRule(string name, ConditionOperator op, object value1 = null, object value2 = null)
        {
            ConditionOperator = op;
            Value1 = value1;
            Value2 = value2;
        }

        public ConditionOperator ConditionOperator { get; set; }
        public object Value1 { get; set; }
        public object Value2 { get; set; }

        public override bool Validate(Control control, object value)
        {
            string text = Convert.ToString(value) ?? string.Empty;
            var comparison = CaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            switch (ConditionOperator)
            {
                case ConditionOperator.IsBlank: return text.Trim().Length == 0;
                case ConditionOperator.IsNotBlank: return text.Trim().Length > 0;
                case ConditionOperator.Equals: return string.Equals(text, Convert.ToString(Value1), comparison);
                case ConditionOperator.NotEquals: return !string.Equals(text, Convert.ToString(Value1), comparison);
                case ConditionOperator.BeginsWith: return text.StartsWith(Convert.ToString(Value1) ?? string.Empty, comparison);
                case ConditionOperator.EndsWith: return text.EndsWith(Convert.ToString(Value1) ?? string.Empty, comparison);
                case ConditionOperator.Contains: return text.IndexOf(Convert.ToString(Value1) ?? string.Empty, comparison) >= 0;
                case ConditionOperator.NotContains: return text.IndexOf(Convert.ToString(Value1) ?? string.Empty, comparison) < 0;
                // Between, NotBetween, Less, Greater, GreaterOrEqual, LessOrEqual, Like, NotLike,
                // AnyOf and NotAnyOf pass any value in this stub, where DevExpress compares the
                // value for each of them.
                default: return true;
            }
        }
    }

    /// <summary>Checks controls against their rules and marks the ones that fail.</summary>
    public class DXValidationProvider : Component, ISupportInitialize
    {
        private readonly Dictionary<Control, ValidationRuleBase> rules = new Dictionary<Control, ValidationRuleBase>();
        private readonly DXErrorProvider errorProvider = new DXErrorProvider();

        public DXValidationProvider() { }

        public DXValidationProvider(IContainer container) : this()
        {
            container?.Add(this);
        }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>
        /// ValidationMode is stored but nothing here reads it, so Auto mode never validates a
        /// control by itself; in DevExpress, Auto validates a control as it loses focus.
        /// </summary>
        public ValidationMode ValidationMode { get; set; }
        public ContainerControl ContainerControl { get => errorProvider.ContainerControl; set => errorProvider.ContainerControl = value; }

        public void SetValidationRule(Control control, ValidationRuleBase rule)
        {
            if (rule == null) rules.Remove(control); else rules[control] = rule;
        }

        public ValidationRuleBase GetValidationRule(Control control) => rules.TryGetValue(control, out var rule) ? rule : null;

        public bool Validate()
        {
            bool valid = true;
            foreach (var control in rules.Keys)
            {
                valid &= Validate(control);
            }
            return valid;
        }

        public bool Validate(Control control)
        {
            if (!rules.TryGetValue(control, out var rule))
            {
                return true;
            }
            object value = control is BaseEdit edit ? edit.EditValue : control.Text;
            bool ok = rule.Validate(control, value);
            errorProvider.SetError(control, ok ? null : rule.ErrorText, ok ? ErrorType.None : rule.ErrorType);
            return ok;
        }

        public IList<Control> GetInvalidControls() => rules.Keys.Where(c => !rules[c].Validate(c, c is BaseEdit edit ? edit.EditValue : c.Text)).ToList();

        public void RemoveControlError(Control control) { errorProvider.SetError(control, null); }
    }
}
