/*
 * Adds a free-text Message to the FTDI connection status event data.
 */
using FTD2XX_NET;
using FTDI_Handler;

namespace DalraVel
{
    public class ConnectionStatusEventArgs : FTDIHandler_ConnectionStatusEventArgs
    {
        public string Message { get; set; }
    }
}
