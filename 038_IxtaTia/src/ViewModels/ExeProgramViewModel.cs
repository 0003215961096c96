/*
 * Wraps one ExeProgram model for binding as a checkbox, passing its settings through unchanged.
 * Setting IsChecked updates the model and also writes "checked" or "unchecked" into the second
 * ';'-separated field of the bootstrapper variable named at construction. The variable is read and
 * written back through VariablesStore on each change.
 */
using System;
using System.Linq;
using IxtaTia.Models;

namespace IxtaTia.ViewModels
{
    public class ExeProgramViewModel : ViewModelBase
    {
        private ExeProgram _program;
        private BootstrapperModel _bootstrapperModel;
        /// <summary>
        /// Name of the bootstrapper variable whose second field mirrors the checkbox state.
        /// </summary>
        private string _generatedFromWixVariable;

        public bool IsVisibleToUser
        {
            get { return _program.IsVisibleToUser; }
        }

        public bool RunAsAdministrator
        {
            get { return _program.RunAsAdministrator; }
        }

        public string CheckBoxText
        {
            get { return _program.CheckBoxText; }
        }

        public string Path
        {
            get { return _program.Path; }
        }

        public string ExeParameters
        {
            get { return _program.ExeParameters; }
        }

        public string AutomationId
        {
            get
            {
                return _program.AutomationId;
            }
        }

        public bool IsChecked
        {
            get
            {
                return _program.IsChecked;
            }
            set
            {
                // The model is updated first, then the variable; the getter reads only the model.
                _program.IsChecked = value;
                SetCheckValueToWixVariable(value);
            }
        }

        private void SetCheckValueToWixVariable(bool isChecked)
        {
            if (isChecked)
            {
                SetCheckValue("checked");
                return;
            }
            SetCheckValue("unchecked");
        }

        private void SetCheckValue(string option)
        {
            // Variable is fetched anew on each change, so the write uses its current stored value.
            var variableToChange = _bootstrapperModel.VariablesStore.Get(_generatedFromWixVariable);
            // An empty or null value is left alone; nothing is written to the store.
            if (!String.IsNullOrEmpty(variableToChange.Value))
            {
                // The value is split on ';' and its second field replaced, e.g. "a;unchecked;c"
                // with option "checked" becomes "a;checked;c"; other fields keep their text and
                // order.
                var values = variableToChange.Value.Split(';');
                values[1] = option;
                variableToChange.Value = String.Join(";", values);
                _bootstrapperModel.VariablesStore.Set(variableToChange);
            }
        }

        public ExeProgramViewModel(ExeProgram program, BootstrapperModel bootstrapperModel, string generatedFromWixVariable)
        {
            _program = program;
            _bootstrapperModel = bootstrapperModel;
            _generatedFromWixVariable = generatedFromWixVariable;
        }
    }
}
