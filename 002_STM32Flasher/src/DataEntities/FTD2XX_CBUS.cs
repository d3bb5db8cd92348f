namespace STM32_Flasher.DataEntities
{
    /// <summary>
    /// Available CBUS pins on the FTDI USB-RS chip.
    /// </summary>
    public enum FTD2XX_CBUS
    {
        CBUS0 = 0x01,
        CBUS1 = 0x02,
        CBUS2 = 0x04,
        CBUS3 = 0x08
    }
}
