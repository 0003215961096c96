/*
 * Helpers around Windows elevation: checking the OS major version and whether the current user is
 * in the Administrators role, probing write access to a registry key, putting the system shield
 * icon on a button, and relaunching the running executable with the runas verb.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraEditors;
using System.Diagnostics;
using Microsoft.Win32;
using System.Security;

using System.Security.Principal;
using System.Runtime;


public static class VistaSecurity
{
    internal static bool IsVistaOrHigher()
    {
        // True for OS major version 6 and above.
        return (Environment.OSVersion.Version.Major >= 6);
    }

    internal static bool IsAdmin()
    {
        WindowsIdentity identity = WindowsIdentity.GetCurrent();
        WindowsPrincipal principal = new WindowsPrincipal(identity);

        return (principal.IsInRole(WindowsBuiltInRole.Administrator));
    }

    internal static bool CanAcessRegistry()
    {
        bool CanAccessRegistry = false;

        try
        {
            RegistryKey RootKey = Registry.LocalMachine;
            // The key is opened for writing, so a denied request raises SecurityException. Any
            // call that does not throw it counts as access.
            RootKey.OpenSubKey(@"SOFTWARE\ELBETO Global\Asure ID", true);
            CanAccessRegistry = true;

        }
        catch (SecurityException)
        {
            CanAccessRegistry = false;
        }

        return (CanAccessRegistry);
    }

    //Technique for adding shield to pass update to the upgrade window
    internal static void AddShieldToButton(ref DevExpress.XtraEditors.SimpleButton b)
    {
        // The icon is square at half the button height, for example 24 by 24 on a 48-pixel button,
        // and sits left of the caption.
        Icon shieldIcon = new Icon(SystemIcons.Shield, new Size(b.Height / 2, b.Height / 2));
        b.Image = Bitmap.FromHicon(shieldIcon.Handle);
        b.ImageLocation = ImageLocation.MiddleLeft;
    }

    internal static void RestartElevated()
    {
        System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();

        startInfo.UseShellExecute = true;
        startInfo.WorkingDirectory = System.Environment.CurrentDirectory;
        startInfo.FileName = Application.ExecutablePath;
        startInfo.Verb = "runas";

        try
        {
            System.Diagnostics.Process.Start(startInfo);
        }
        catch (System.ComponentModel.Win32Exception)
        {
            return;
        }
        Application.Exit();
    }
}
