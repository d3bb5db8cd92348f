/*
 * Holds an integer index and an integer value for one configuration parameter.
 */
using System;

namespace DalraVel.DalraVel_Proto.SEND_PAYLOAD
{
    internal class CfgParamPayload
    {
        public int Index { get; set; }
        public int Value { get; set; }
    }

}
