/*
 * Treats a bootstrapper variable as true when its lowercased value contains "true", "1" or "yes"
 * anywhere; a null or empty value is false.
 */
using System.Collections.Generic;
using System.Linq;

namespace IxtaTia.Models
{
    internal class BootstrapperVariableEvaluator
    {
        private static readonly List<string> TRUE_VALUES = new List<string> { "true", "1", "yes" };

        public static bool IsTrue(IBootstrapperVariable variable)
        {
            if (!string.IsNullOrEmpty(variable.Value))
            {
                var lowCaseValue = variable.Value.ToLower();

                // This is a substring match, so values such as "10" or "Yes please" also count as
                // true.
                return TRUE_VALUES.Any(s => lowCaseValue.Contains(s));
            }
            return false;
        }
    }
}
