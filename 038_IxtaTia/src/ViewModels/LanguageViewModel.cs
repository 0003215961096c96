/*
 * Wraps a CultureInfo for the language list, showing and identifying it by EnglishName.
 */
using System.Globalization;

namespace IxtaTia.ViewModels
{
    public class LanguageViewModel : ViewModelBase
    {
        public LanguageViewModel(CultureInfo cultureInfo)
        {
            Culture = cultureInfo;
        }

        public CultureInfo Culture { get; private set; }

        public string Name
        {
            // English name, so entries read the same whatever the current UI language.
            get { return Culture.EnglishName; }
        }

        public string AutomationId
        {
            get { return Name; }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
