/*
 * Groups saved configuration values: three identifying strings plus the list of saved items.
 */
using System.Collections.Generic;

namespace DalraVel_ConfigurationTool.DataEntities
{
    public class SavedConfig
    {
        public string io { get; set; }
        public string main { get; set; }
        public string orderNumber { get; set; }
        public List<SavedItem> items { get; set; }
    }
}
