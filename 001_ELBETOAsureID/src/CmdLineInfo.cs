using System;
using ELBETO.AsureID.AppData;


internal static class CmdLineInfo
{
    internal static string Applet = string.Empty;
    internal static string UserName = string.Empty;
    internal static string Password = string.Empty;
    internal static string Template = string.Empty;
    internal static string KeyValue = string.Empty;
    internal static bool CommandLinePresent = false;
    internal static bool UserNameFound = false;
    internal static bool PasswordFound = false;

    /// <summary>
    /// Fills the static fields from the arguments. Nothing is reset first, so a second call keeps
    /// the values and flags from the first. It throws when the user name or password option is
    /// missing, and CommandLinePresent then stays false.
    /// </summary>
    internal static void ParseArguments(string[] Arguments)
    {
        string equalsToken = ELBETO.AsureID.Properties.Resources.CommandLineEqualsToken;
        string templateToken = ELBETO.AsureID.Properties.Resources.CommandLineOptionTemplate + equalsToken;
        string appletToken = ELBETO.AsureID.Properties.Resources.CommandLineOptionApplet + equalsToken;
        string usernameToken = ELBETO.AsureID.Properties.Resources.CommandLineOptionUserName + equalsToken;
        string passwordToken = ELBETO.AsureID.Properties.Resources.CommandLineOptionPassword + equalsToken;
        string keyValueToken = ELBETO.AsureID.Properties.Resources.CommandLineOptionKeyValue + equalsToken;

        // Option names match as case-insensitive prefixes in the current culture. The first
        // matching option wins, arguments that match none are ignored, and a repeated option keeps
        // its last value.
        foreach (string Argument in Arguments)
        {
            // if argument begins with our 'template' token then the string following '=' char is the requested template name
            if (templateToken.Length <= Argument.Length && String.Equals(Argument.Substring(0, templateToken.Length), templateToken, StringComparison.CurrentCultureIgnoreCase))
            {
                // Only the first equals token splits the argument, so a value may contain more of
                // them.
                Template = Argument.Substring(Argument.IndexOf(equalsToken) + 1);
            }
            // if argument begins with our 'applet' token then the string following '=' char is the requested applet name
            else if (appletToken.Length <= Argument.Length && String.Equals(Argument.Substring(0, appletToken.Length), appletToken, StringComparison.CurrentCultureIgnoreCase))
            {
                Applet = Argument.Substring(Argument.IndexOf(equalsToken) + 1);
            }
            // if argument begins with our 'username' token then the string following '=' char is the requested user name
            else if (usernameToken.Length <= Argument.Length && String.Equals(Argument.Substring(0, usernameToken.Length), usernameToken, StringComparison.CurrentCultureIgnoreCase))
            {
                UserName = Argument.Substring(Argument.IndexOf(equalsToken) + 1);
                // Set even when the value is empty, so an argument with nothing after the equals
                // token still passes the check below.
                UserNameFound = true;
            }
            // if argument begins with our 'password' token the the string following '=' char is the requested password
            else if (passwordToken.Length <= Argument.Length && String.Equals(Argument.Substring(0, passwordToken.Length), passwordToken, StringComparison.CurrentCultureIgnoreCase))
            {
                Password = Argument.Substring(Argument.IndexOf(equalsToken) + 1);
                PasswordFound = true;
            }
            // if argument begins with our 'keyvalue' token then the string following '=' char is the Key field value for the name change
            else if (keyValueToken.Length <= Argument.Length && String.Equals(Argument.Substring(0, keyValueToken.Length), keyValueToken, StringComparison.CurrentCultureIgnoreCase))
            {
                KeyValue = Argument.Substring(Argument.IndexOf(equalsToken) + 1);
            }
        }
        // If the user name and password was not found in the command line, we should throw the respective exceptions.
        if (!UserNameFound) throw new ArgumentNullException("UserName", "User Name is required");
        if (!PasswordFound) throw new ArgumentNullException("Password", "Password is required");
        
        // If the optional arguments are exist, let's start process the request in the respective form.
        CommandLinePresent = true;
    }
}
