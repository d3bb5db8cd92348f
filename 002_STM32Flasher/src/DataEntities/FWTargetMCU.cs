namespace STM32_Flasher.DataEntities
{
    /// <summary>
    /// Available flashing target MCUs.
    /// </summary>
    public enum FWTargetMCU
    {
        Unknown = 0,
        uC429 = 1,
        uC051 = 2
    }
}
