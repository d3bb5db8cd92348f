/*
 * Wraps a received status payload by copying its ID, priority, colour code, text and display time,
 * and adds a Paragraph string that defaults to a square bullet.
 */
using DalraVel.DalraVel_Proto.RECV_PAYLOAD;

namespace DalraVel_ConfigurationTool.DataEntities
{
    public class PushMessage : PushStatusMessagePayload
    {
        public PushMessage(PushStatusMessagePayload psmp)
        {
            this.ID = psmp.ID;
            this.Priority = psmp.Priority;
            this.CollorCode = psmp.CollorCode;
            this.Text = psmp.Text;
            this.DisplayTime = psmp.DisplayTime;

        }

        public string Paragraph { get; set; } = "■";
    }
}
