/*
 * Describes one saved control value; KnownType lets a BitArray be serialized in the object-typed
 * rawValue field.
 */
using System.Runtime.Serialization;

namespace DalraVel_ConfigurationTool.DataEntities
{

    [KnownType(typeof(System.Collections.BitArray))]
    public class SavedItem
    {
        public string name { get; set; }
        public int index { get; set; }
        public object rawValue { get; set; }
        public SavedItemType type { get; set; }
    }
}
