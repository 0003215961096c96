using System;
using System.Windows.Forms;
using ELBETO.AsureID.CardData;

namespace ELBETO.AsureID.Common
{
    /// <summary>
    /// The icon a <see cref="DetailMessageBox"/> shows; the names of <see cref="MessageBoxIcon"/>.
    /// </summary>
    public enum DetailMessageBoxIcon
    {
        None,
        Application,
        Asterisk,
        Error,
        Exclamation,
        Hand,
        Information,
        Question,
        Warning
    }

    /// <summary>
    /// The pictures a site may replace by dropping an image into its override folder
    /// (<see cref="Global.GetOverrideImage"/>). The wizards name the same three pictures in several
    /// ways; those names are aliases of the picture they mean.
    /// </summary>
    public enum ImageOverrideType
    {
        SplashScreen,
        WizardSidebar,
        WizardHeader,
        /// <summary>The main form's background when no applet is open (no override folder).</summary>
        AppletBackograund,
        SideBarImage = WizardSidebar,
        WizardImage = WizardSidebar,
        CompactDatabaseWizardSideBarImage = WizardSidebar,
        HeaderImage = WizardHeader,
        WizardHeaderImage = WizardHeader,
        WizardHeaderIcon = WizardHeader,
        WizardIcon = WizardHeader,
        CompactDatabaseWizardHeaderImage = WizardHeader
    }

    /// <summary>
    /// Access levels stored as integers on a user (DataEntryAuthLevel, iClassSeAuthLevel):
    /// 0 is no access and 1 full (administrator) access.
    /// </summary>
    public enum DevAuthLevel
    {
        None = 0,
        Admin = 1
    }

    /// <summary>
    /// Raised by <see cref="Controls.Options.SettingsUtils.SaveDefaultImageFormatSetting"/>.
    /// </summary>
    public class ImageFormatChangedEventArgs : EventArgs
    {
        public ImageFormatChangedEventArgs(DataSource.ImageFormat newFormat)
        {
            NewFormat = newFormat;
        }

        public DataSource.ImageFormat NewFormat { get; private set; }
    }

    /// <summary>
    /// A tree node tag that supplies the image index of its node.
    /// </summary>
    public interface IImageIndexor
    {
        int ImageIndex { get; }
    }

    /// <summary>
    /// A tag that carries the id of a card application.
    /// </summary>
    public interface IApplicationContainer
    {
        uint AppID { get; set; }
    }
}

namespace ELBETO.AsureID.Common.Controls
{
    /// <summary>
    /// How a <see cref="ButtonLabelControl"/> wraps its caption and description.
    /// </summary>
    public enum ButtonLabelStyle
    {
        SingleLineWithEllipses,
        MultilineNoEllipses,
        EtchedLabel
    }

    /// <summary>
    /// An encoder chooser shown in the data entry's encoder selection form.
    /// </summary>
    public interface IEncoderSelectControl
    {
        Control ActiveControl { get; }

        /// <summary>Stores the chosen encoder on the template.</summary>
        void SelectActiveEncoder();
    }

    /// <summary>
    /// A vision profile chooser.
    /// </summary>
    public interface IVisionProfileSelectControl
    {
        Control ActiveControl { get; }
    }
}

namespace ELBETO.AsureID.Common.Controls.WizardControls
{
    /// <summary>
    /// A connection page that asks for a user name and password.
    /// </summary>
    public interface IAuth
    {
        string UserName { get; set; }
        string Password { get; set; }
    }
}
