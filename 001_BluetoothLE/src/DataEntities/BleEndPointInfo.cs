/*
 * Holds one BLE endpoint's settings as plain strings: a name, source and destination MAC, the
 * GAT_UUID value and the RX and TX characteristic identifiers.
 */
using Windows.Devices.Bluetooth.GenericAttributeProfile;

namespace BluetoothLE.DataEntities
{
    public class BleEndPointInfo
    {
        #region Public Fields 

        /// <summary>
        /// No format or validity is checked on any of these values.
        /// </summary>
        public string Characteristics_RX { get; set; }
        public string Characteristics_TX { get; set; }
        public string GAT_UUID { get; set; }
        public string MAC_Dst { get; set; }
        public string MAC_Src { get; set; }
        public string Name { get; set; }
        #endregion Public Fields 
    }
}
