/*
 * Measurement modes 0–4; StopWatchForm.SetMode shows Mode_Unitialised as a blank label.
 */
namespace ZendaLor.DataEntities
{
    public enum TimeMeasureMode
    {
        Mode_Unitialised = 0, 
        Mode_Opening = 1,
        Mode_Open=2 ,
        Mode_Closing = 3,
        Mode_Closed = 4
    }
}
