/*
 * Two fixed two-character status strings, ACK and NACK.
 */
namespace ZendaLor.DataEntities
{
    class StatusReply
    {
        public const string ACK = "OK";
        public const string NACK = "F*";
    }
}
