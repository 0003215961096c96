/*
 * Describes a Windows Forms control that holds a memory map setup together with the instruction,
 * credential and data types it applies to.
 */
namespace ELBETO.UniversalProgrammer.Base
{
    public interface IMemoryMapControl
    {
        System.Windows.Forms.Control Control { get; }

        bool SkipMemMapForElbetoAccessApp { get; }

        WorkInstructionType InstructionType { get; set; }

        CredentialType CredentialType { get; set; }

        DataType DataType { get; set; }

        IMemoryMapConfig MemMapConfig { get; set; }
    }
}
