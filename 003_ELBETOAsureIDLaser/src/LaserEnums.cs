namespace ELBETO.AsureID.Laser
{
    /// <summary>
    /// Result of a complete engrave job (EngraveCard, SendLayoutToLaser).
    /// </summary>
    public enum LaserEngraveResult
    {
        Success,
        UnknownFailure,
        UserCancelled,
        BuildXmlLayoutFailure,
        FailureAutoPosition,
        FailureCardFeed,
        FailureObjectOutOfBounds,
        FailureSocketTimeout
    }

    /// <summary>
    /// Result of a card movement in the engraver's transport (feed, rotate, eject).
    /// </summary>
    public enum LaserTransportOperationResult
    {
        Success,
        Failure,
        UserCancel
    }

    /// <summary>
    /// The engraver's machine state ("machinestatus" reply, laserstatus attribute).
    /// </summary>
    public enum LaserDeviceStatus
    {
        Unknown,
        Error,
        Initializing,
        Warming,
        Busy,
        Ready,
        Waiting,
        Fault,
        InitRequired,
        Standby,
        Interlock
    }

    /// <summary>
    /// The engraver's marking interface state.
    /// </summary>
    public enum LaserInterfaceStatus
    {
        Unknown,
        Error,
        Ready,
        Marking,
        Fault,
        InitRequired
    }

    /// <summary>
    /// The engraver's card transport state.
    /// </summary>
    public enum LaserTransportStatus
    {
        Unknown,
        Ready,
        Waiting,
        CardJam,
        Fault,
        InitRequired
    }

    /// <summary>
    /// The first interlock or fault the engraver reports.
    /// </summary>
    public enum LaserInterlockStatus
    {
        Unknown,
        OK,
        AbsoluteThermalFault,
        RelativeThermalFault,
        CurrentDriverCurrentFault,
        CurrentDriverInterlockFault,
        CurrentDriverPowerFault,
        CurrentDriverTemperatureFault,
        Interlock1,
        FrontDoorOpen
    }

    /// <summary>
    /// Axis a card turns on: CLI (changeable laser image) or MLI (multiple laser image).
    /// </summary>
    public enum LaserRotationAxis
    {
        CLI,
        MLI
    }

    /// <summary>
    /// Which sides an engrave job marks.
    /// </summary>
    public enum LaserEngraveMode
    {
        FrontOnly,
        FrontAndBack,
        ReverseFrontAndBack
    }

    /// <summary>
    /// Which laser objects a layout holds.
    /// </summary>
    public enum LaserElementType
    {
        All,
        TextOnly,
        ImagesOnly
    }

    /// <summary>
    /// Orientation of a laser card layout.
    /// </summary>
    public enum LaserCardOrientation
    {
        Landscape,
        Portrait
    }

    /// <summary>
    /// Result of storing a vision system pattern on the engraver.
    /// </summary>
    public enum CreateVisionProfileResult
    {
        Success,
        TelnetCommandError,
        UnknownError
    }

    /// <summary>
    /// Scan direction of a laser image.
    /// </summary>
    public enum ScanDir
    {
        Horizontal,
        Vertical
    }

    /// <summary>
    /// How a laser image is marked.
    /// </summary>
    public enum ImageMode
    {
        Grayscale,
        Dithered
    }
}
