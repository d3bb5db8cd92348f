/*
 * Sets the baud rate of an opened FTDI device and reports whether the call returned FT_OK.
 */
using FTD2XX_NET;

namespace FTDI_Handler
{
    public static class FTD2XX_Wrapper
    {
        public static bool SetBAUDRate(FTDI ftdi, uint baud)
        {
            return ftdi.SetBaudRate(baud) == FTDI.FT_STATUS.FT_OK;
        }
    }
}
