/*
 * Holds one program the installer can offer to launch: its checkbox state, label, path, arguments
 * and elevation flag, plus the name of the bundle variable it came from. Unless it is the main
 * program, its AutomationId becomes the English text of a multilingual string.
 */
namespace IxtaTia.Models
{
    public class ExeProgram
    {
        public bool IsVisibleToUser { get; private set; } = true;
        public string GeneratedFromVariable { get; set; }
        public bool IsChecked { get; set; }
        public bool RunAsAdministrator { get; private set; }
        public string CheckBoxText { get; private set; }
        public string Path { get; set; }
        public string ExeParameters { get; private set; }
        public string AutomationId { get; private set; }

        public ExeProgram(bool isVisibleToUser, bool isChecked, bool runAsAdministrator, string checkBoxText, string path, string exeParameters, string automationId, string generatedFromVariable, bool isMainProgram = false)
        {
            IsVisibleToUser = isVisibleToUser;
            IsChecked = isChecked;
            RunAsAdministrator = runAsAdministrator;
            CheckBoxText = checkBoxText;
            Path = path;
            ExeParameters = exeParameters;
            AutomationId = automationId;
            GeneratedFromVariable = generatedFromVariable;

            UpdateAutomationId(isMainProgram);
        }

        /// <summary>
        /// A non-main AutomationId must be in the language-coded format that
        /// BundleTranslationResolver parses. ProgramsStore passes isMainProgram true for its
        /// placeholder, so that program's "default" value is never parsed.
        /// </summary>
        public void UpdateAutomationId(bool isMainProgram)
        {
            if (!isMainProgram)
            {
                //For main checkbox we'll use AutomationId from BA, it should be in English
                AutomationId = BundleTranslationResolver.ResolveTranslation(AutomationId, true);
            }
        }
    }
}
