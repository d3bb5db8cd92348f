using System.IO.Ports;
using System.Security;
using DalraVel;
using DalraVel.Enums;
using DalraVel.DalraVel_Proto;
using DalraVel.DataEntities;

namespace DalraVel
{
    /// <summary>
    /// DalraVel protokol za RS-232 preko .NET ugradjenog SerialPort odjeljka.
    /// </summary>
    class DalraVel_SerialPort
    {
    }
}
