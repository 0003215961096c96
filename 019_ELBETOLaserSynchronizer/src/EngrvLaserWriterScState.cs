namespace ELBETO.Laser.Synchronizer
{
    /// <summary>
    /// Laser writer handshake states; eIDLE is zero, so a new instance starts idle.
    /// </summary>
    public enum EngrvLaserWriterScState : int
    {
        //wait for the card and sketch
        eIDLE = 0,

        //wait for the engraver or laser writer to become free
        eWAITING_FOR_READY = 1,

        //feed card to the engraver (docked to output hopper position = 12 o'clock position)
        eFEEDING_CARD = 2,

        //wait for the EngraverDone indication from the printer
        eWAITING_FOR_DONE_MSG = 3,

        //Eject the card from ERM to nChamber
        eEJECT_CARD_FROM_LASER = 4,

        //State to hold the card at ERM exit to nChamber in case of ECD errors
        ePOSSIBLE_CARD_IN_LASER_WRITER = 5,

        //ERM power up the card from ECM to nChamber
        eLASER_POWER_UP = 6,

        //Reject the card if the card stuck at ECM to nChamber
        eCARD_KICKED_BACK_ERROR = 7,

        //Eject the card from ERM to nChamber and hold it for bidirection
        eEJECT_CARD_FROM_LASER_AND_HOLD = 8,

        //State to hold the card in shuttler to LW bidirection job
        eHOLDING_CARD_ON_SHUTTLE = 9,

        //LWEngage If there are more jobs they will be sent to the LaserWriter from the queue
        eBEGIN_LASER_PROCESS = 10,

        //An error occurred during the process handling any errors in the system
        eERROR_STATE = 11,

        // Wait for the quill f81 to write the card
        eWAITING_FOR_QUILL_BOARD = 12,

        // Eject the card in either output hopper
        eEJECT_OUT_OF_OUTPUT_HOPPER = 13,

    }
}
