/*
 * Reads and writes bundle string variables through the bootstrapper engine. At construction it
 * reads the BOOTSTRAPPER_ENABLE_VARIABLE_RESOLVER variable once, and
 * BootstrapperVariableEvaluator.IsTrue on it decides whether later reads expand bracketed
 * references. Get returns a new name and value object and Set writes its value back, so changing a
 * returned variable has no effect on the engine until it is passed to Set.
 */
using System;
using System.Text.RegularExpressions;

namespace IxtaTia.Models
{
    public class BootstrapperVariablesStore 
    {
        private readonly BootstrapperModel _bootstrapperModel;

        private const string VAR_BOOTSTRAPPER_RESOLVER = "BOOTSTRAPPER_ENABLE_VARIABLE_RESOLVER";

        private readonly bool _resolveVariable;

        public BootstrapperVariablesStore(BootstrapperModel bootstrapperModel)
        {
            _bootstrapperModel = bootstrapperModel;

            // This read happens while _resolveVariable still holds its default false, so the
            // flag's own value is never expanded.
            var bundleVariable = Get(VAR_BOOTSTRAPPER_RESOLVER);
            _resolveVariable = BootstrapperVariableEvaluator.IsTrue(bundleVariable);
        }

        public IBootstrapperVariable Get(string name)
        {
            var value = TryGetInitialValue(name);
            return new BootstrapperVariable(name, value);
        }

        public void Set(IBootstrapperVariable variable)
        {
            SetBootstrapperVariable(variable.Name, variable.Value);
        }

        /// <summary>
        /// Unknown names throw ArgumentException. With resolving on, each bracketed name in the
        /// value is replaced by that variable's raw value one level deep, and brackets inside
        /// substituted text are not expanded again. Example: A = "[B]\x" and B = "C:" give "C:\x".
        /// </summary>
        public string GetVariableValue(string name)
        {
            if (!_bootstrapperModel.Engine.StringVariables.Contains(name))
                throw new ArgumentException(string.Format("Unknown bootstrapper variable name '{0}'. Make sure is is available in bootstrapper project!", name));

            var variableValue = _bootstrapperModel.Engine.StringVariables[name];

            if (_resolveVariable)
            {
                var regex = new Regex(@"\[(.*?)\]", RegexOptions.IgnoreCase);
                if (regex.IsMatch(variableValue))
                {
                    foreach (var match in regex.Matches(variableValue))
                    {
                        // Strips the surrounding brackets, so "[B]" becomes "B".
                        var value = _bootstrapperModel.Engine.StringVariables[match.ToString().Substring(1, match.ToString().Length - 2)];
                        variableValue = variableValue.Replace(match.ToString(), value);
                    }
                }
            }

            return variableValue;
        }

        private void SetBootstrapperVariable(string name, string value)
        {
            if (_bootstrapperModel.Engine.StringVariables.Contains(name))
                _bootstrapperModel.Engine.StringVariables[name] = value;
            else
                _bootstrapperModel.Engine.Log(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Error,
                    string.Format("Cannot set bootstrapper variable {0}. Make sure is is available in bootstrapper project!", name));
        }

        /// <summary>
        /// Any failure, an unknown name included, is logged and turned into an empty string, so Get
        /// does not throw for a missing variable.
        /// </summary>
        private string TryGetInitialValue(string varName)
        {
            try
            {
                return GetVariableValue(varName);
            }
            catch (Exception ex)
            {
                _bootstrapperModel.Engine.Log(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Error, ex.Message);
            }
            return String.Empty;
        }
    }

    internal class BootstrapperVariable : IBootstrapperVariable
    {
        public BootstrapperVariable(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public string Value { get; set; }
    }
}
