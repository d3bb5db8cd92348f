namespace DalraVel_ConfigurationTool.AZT2020
{
    class StatusReply
    {
        public const string ACK  = "OK";  //Positiv acknowledgment
        public const string NACK = "F*";  //Negativ acknowledgment
    }
}
