/*
 * Polls an FTDI device from a thread-pool timer and prints diagnostic status to the console. The
 * constructor creates the timer in a stopped state. Start runs the callback at once and then every
 * 200 ms, and Stop parks the timer again. The timer callback queries the COM port of the FTDI
 * object passed in by the caller. A second routine counts and lists every attached device and
 * reads the description.
 */
using STM32_Flasher;
using FTD2XX_NET;

using System;
using System.Threading;
using System.Collections;
using System.ComponentModel;

namespace DalraVel_FirmwareUpdater
{
    internal class DebugFTDI
    {
        private System.Threading.Timer? tmrDebug   = null;
        private FTDI _ftdi = new FTDI();
        private uint cnt = 0;


        public DebugFTDI(FTDI ftdi)
        {
            _ftdi = ftdi;
            // Timeout.Infinite as both due time and period creates the timer disabled, so nothing
            // runs until Start is called.
            tmrDebug = new Timer(this.checkComPort, null, Timeout.Infinite, Timeout.Infinite);
        }

        public void Start()
        {
            Console.WriteLine("DEBUGGER Started");
            // A due time of 0 runs the first check at once. The timer can start a new callback
            // while an earlier one is still running.
            this.tmrDebug.Change(0, 200);
        }

        public void Stop()
        {
            Console.WriteLine("DEBUGGER Stopped");
            // Both values set to Infinite suspend the timer without disposing it, so Start can
            // resume it later.
            this.tmrDebug.Change(Timeout.Infinite, Timeout.Infinite);
        }

        private void checkComPort(Object state)
        {

            FTD2XX_NET.FTDI.FT_STATUS ftStatus;
            string comPort;
            // GetCOMPort returns the port through an out parameter. The bars around it in the
            // output make an empty port name visible.
            ftStatus = _ftdi.GetCOMPort(out comPort);

            Console.WriteLine($"ftStatus: {ftStatus}; port |{comPort}|");

        }



        private void checkFTDI(Object state)
        {
            // Each call is numbered so that successive polls can be told apart in the output.
            this.cnt++; Console.WriteLine("N: " + this.cnt);
            FTD2XX_NET.FTDI.FT_STATUS ftStatus;
            uint ftdiDeviceCount;
            string detail;

            // Preset to zero, so a failed count call leaves it at zero and the device listing
            // below is skipped.
            ftdiDeviceCount = 0;
            ftStatus = _ftdi.GetNumberOfDevices(ref ftdiDeviceCount);
            if (ftStatus == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
            {
                Console.WriteLine("GetNumberOfDevices " + ftdiDeviceCount.ToString());
            }
            else
            {
                Console.WriteLine("GetNumberOfDevices FAILED");
            }

            if (ftdiDeviceCount > 0)
            {
                ArrayList ftdiDeviceList = new ArrayList();

                // Allocate storage for device info list
                FTDI.FT_DEVICE_INFO_NODE[] m_ftdiDeviceList = new FTDI.FT_DEVICE_INFO_NODE[ftdiDeviceCount];

                // Populate our device list				
                ftStatus = _ftdi.GetDeviceList(m_ftdiDeviceList);
                // The nodes are read only on FT_OK, and each is printed by index with ID, Flags
                // and LocId in hex.
                if (ftStatus == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                {
                    for (uint i = 0; i < ftdiDeviceCount; i++)
                    {
                        Console.WriteLine(string.Format("ftdiDeviceList[{0}]->Description: {1}", i.ToString(), m_ftdiDeviceList?[i]?.Description));
                        Console.WriteLine(string.Format("ftdiDeviceList[{0}]->SerialNumber: {1}", i.ToString(), m_ftdiDeviceList?[i]?.SerialNumber));
                        Console.WriteLine(string.Format("ftdiDeviceList[{0}]->ID: {1:x}", i.ToString(), m_ftdiDeviceList?[i]?.ID));
                        Console.WriteLine(string.Format("ftdiDeviceList[{0}]->Flags: {1:x}", i.ToString(), m_ftdiDeviceList?[i]?.Flags));
                        Console.WriteLine(string.Format("ftdiDeviceList[{0}]->ftHandle: {1}", i.ToString(), m_ftdiDeviceList?[i]?.ftHandle));
                        Console.WriteLine(string.Format("ftdiDeviceList[{0}]->Type: {1}", i.ToString(), m_ftdiDeviceList?[i]?.Type));
                        Console.WriteLine(string.Format("ftdiDeviceList[{0}]->LocId: {1:x}", i.ToString(), m_ftdiDeviceList?[i]?.LocId));
                        Console.WriteLine("===============================================================");
                    }
                }
                else
                {
                    Console.WriteLine("GetDeviceList FAILED " + ftStatus.ToString());
                }
            }

            ftStatus = 0;
            detail = String.Empty;
            // The description is read from the FTDI object itself, whatever the device count was.
            ftStatus = _ftdi.GetDescription(out detail);
            if (ftStatus == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
            {
                Console.WriteLine("GetDescription " + detail);
            }
            else
            {
                Console.WriteLine("GetDescription FAILED " + ftStatus.ToString());
            }

            Console.WriteLine(Environment.NewLine);

        }
    }
}
