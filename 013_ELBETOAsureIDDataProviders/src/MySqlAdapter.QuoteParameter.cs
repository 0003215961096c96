/*
 * Turns a parameter name into MySQL placeholder form by replacing spaces and adding an @ prefix.
 */
using System;

namespace ELBETO.AsureID.Data.Providers
{
    internal partial class MySqlAdapter
    {
        /// <summary>
        /// Adds quotes to a database parameter name
        /// MySql blows up when trying to insert a space in a parameter name, so we're temporarily 
        /// replacing it with _SPACE_. We'll have to do this until we get a fix from MySql guys.
        /// </summary>
        /// <param name="parameterName"></param>
        /// <returns></returns>
        protected override string QuoteParameter(string parameterName)
        {
            if (parameterName.Contains(" "))
                parameterName = parameterName.Replace(" ", "_SPACE_");
            // For example, "First Name" becomes "@First_SPACE_Name"; every space is replaced, not
            // just the first one.
            return "@" + parameterName;
        }
    }
}
