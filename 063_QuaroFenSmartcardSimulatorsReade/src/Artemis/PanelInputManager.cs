/*
 * Forwards red and green LED, beeper and hold-control-line settings from managed callers to native
 * code. It keeps no state and registers no callbacks, so each call takes effect only through the
 * native setter it invokes.
 */
namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    public class PanelInputManager
    {
        public PanelInputManager()
        {
            // do nothing
        }

        public void SetRedLedState(LedState state)
        {

            ArtemisNativeMethods.LowLevelPanelInputSetRedLedState(state);
        }

        public void SetGreenLedState(LedState state)
        {
            ArtemisNativeMethods.LowLevelPanelInputSetGreenLedState(state);
        }

        public void SetBeeperState(BeeperState beeperState)
        {
            ArtemisNativeMethods.LowLevelPanelInputSetBeeperState(beeperState);
        }

        public void SetHoldControlLineState(HoldControlLineState holdControlLineState)
        {
            ArtemisNativeMethods.LowLevelPanelInputSetHoldControlLineState(holdControlLineState);
        }
    }
}
