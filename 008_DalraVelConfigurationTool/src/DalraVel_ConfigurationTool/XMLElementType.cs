namespace DalraVel_ConfigurationTool
{
    /// <summary>
    /// Indexes of Constants.XMLMainFormTexts that are asked of MultiLang (int values, as its lookup takes them)
    /// </summary>
    static class XMLElementType
    {
        public const int FormText = 0;
        public const int QrCommissionLabel = 27;
        public const int Close = 35;
    }

    /// <summary>
    /// Indexes of Constants.XMLMessages that are asked of MultiLang
    /// </summary>
    static class XMLMessageType
    {
        public const int CommissioningWarning = 1125;
    }
}
