namespace ELBETO.AsureID.Common.Controls.iDirector
{
    /// <summary>
    /// Outcome of <see cref="iDirectorPropControl.SaveProperties"/>.
    /// </summary>
    public enum SavePropertiesResult
    {
        OK,
        ConfigChange,
        FailedInvalidValue,
        FailedUnkownError
    }
}
