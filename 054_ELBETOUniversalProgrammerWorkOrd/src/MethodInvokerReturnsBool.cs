namespace ELBETO.UniversalProgrammer.WorkOrderControl
{
    /// <summary>
    /// This can be used to invoke a method on a control that returns 
    /// a bool value (equivalent of the System.Windows.Forms.MethodInvoker delegate.
    /// </summary>
    internal delegate bool MethodInvokerReturnsBool();
}
