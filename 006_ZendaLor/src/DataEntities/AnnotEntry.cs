/*
 * Holds one annotation: its AnnotEntryType and a free-form Data string.
 */
namespace ZendaLor.DataEntities
{
    class AnnotEntry
    {
        public AnnotEntryType Type { get; set; }
        public string Data { get; set; }
    }
}
