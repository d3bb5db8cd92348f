/*
 * Plot series tag: an idx, an AxisName and an X_AxisName.
 */
namespace ZendaLor.DataEntities
{
    public class SeriesTagContainer
    {
        public uint idx { get; set; }
        public string AxisName { get; set; }
        public string X_AxisName { get; set; }
    }
}
