namespace ELBETO.Laser.Synchronizer
{
    /// <summary>
    /// Protocol message IDs; an acknowledgement is the request ID plus 0x8000. For example eCONNECT
    /// 1 is acknowledged with 0x8001.
    /// </summary>
    internal enum SupervisorMsgType : int
    {
        // Turn on connection logic
        eCONNECT = 1,

        // Connection has been established
        eCONNECT_ACK = (eCONNECT + 0x8000),

        // Get the current status
        eGET_STATUS = 2,

        // eGET_STATUS_RESPONSE
        eSTATUS_RESPONSE = (eGET_STATUS + 0x8000),

        //  Status updates
        eCALLBACK_STATUS = 0x8003,

        // Printer is waiting for a card
        eREADY_FOR_CARD = 4,

        // Host will pass supervisor a card without BOL event
        eREADY_FOR_CARD_ACK = (eREADY_FOR_CARD + 0x8000),

        // Printer has the card
        eEJECTING_CARD = 5,

        // Host will pass supervisor a card without BOL event
        eEJECTING_CARD_ACK = (eEJECTING_CARD + 0x8000),

        // Engraver error
        eENGRAVER_ERROR = 6,

        // Host acknowledges the error
        eENGRAVER_ERROR_ACK = (eENGRAVER_ERROR + 0x8000),

        // Disconnect
        eDISCONNECT = 7,

        // Disconnect ack
        eDISCONNECT_ACK = (eDISCONNECT + 0x8000),

        // for System.  The previously fed card has completed engraving
        eENGRAVER_DONE = 8,

        //  System's response
        eENGRAVER_DONE_ACK = (eENGRAVER_DONE + 0x8000),

        // First time call, where nSize is the size of the return status buffer 
        //   and the return values in the data buffer are the error code, 
        //   error major, error minor, SW revision, 
        //   number of characters of error text to follow
        eGET_ERROR = 9,

        // Acknowledgement of eGET_ERROR, where nSize is the size of the error 
        //   buffer, and the return values in the data buffer provide the error 
        //   text.
        eERROR_ACK = (eGET_ERROR + 0x8000),

        // Indication of a machine error
        eCALLBACK_ERROR = 0x800A,

        // Job cancellation has taken place
        eCALLBACK_CANCEL = 0x800B,

        // GetInstalledOptions
        eGET_PRINTER_INFO = 12,

        // Get PrinterInfo Ack
        ePRINTER_INFO_ACK = (eGET_PRINTER_INFO + 0x8000),

        // Get Materials Info
        eGET_MATERIALS_INFO = 13,

        // Get Materials Info Ack
        e_MATERIALS_INFO_ACK = (eGET_MATERIALS_INFO + 0x8000),

        /// <summary>
        /// Request IDs 14 to 18 are consecutive; eSTOP_SHUTTLE_FEED_ROLLER 0x0F is 15.
        /// </summary>
        eDOCK_TO_LASER = 14,

        eDOCK_TO_LASER_ACK = (eDOCK_TO_LASER + 0x8000),

        eSTOP_SHUTTLE_FEED_ROLLER = 0x0F,

        eSTOP_SHUTTLE_FEED_ROLLER_ACK = (eSTOP_SHUTTLE_FEED_ROLLER + 0x8000),

        eEJECT_FROM_LASER_WRITER = 16,

        eEJECT_FROM_LASER_WRITER_ACK = (eEJECT_FROM_LASER_WRITER + 0x8000),

        eREJECT_FROM_LASER_WRITER = 17,

        eREJECT_FROM_LASER_WRITER_ACK = (eREJECT_FROM_LASER_WRITER + 0x8000),

        eEJECT_FROM_LASER_WRITER_HOLD = 18,

        eEJECT_FROM_LASER_WRITER_HOLD_ACK = (eEJECT_FROM_LASER_WRITER_HOLD + 0x8000)
    }
}
