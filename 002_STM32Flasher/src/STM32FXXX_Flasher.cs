/*
 * Flashes a firmware image into an STM32 microcontroller through its serial bootloader, using an
 * FTDI USB-UART chip whose CBUS pins drive the target's reset line and the pin pattern that starts
 * it in boot mode. A caller constructs it with the image and an open FTDI device, calls Init to
 * choose the baud list and pin assignment and configure the port, then calls UploadFirmwareAsync,
 * which runs uploadFirmware on a background thread. Each attempt resets the target into the
 * bootloader, trying baud rates in list order, and queries its command list. It then optionally
 * erases all flash, writes the image chunk by chunk, reads it back, compares it, and resets the
 * target into normal run. Progress and results arrive only through the UploadStatus event, raised
 * on the worker thread, and a failed attempt moves to the next baud rate while tries remain.
 */
using FTD2XX_NET;
using STM32_Flasher;
using STM32_Flasher.DataEntities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace STM32_Flasher
{ 
    public class STM32FXXX_Flasher
    {
        /// <summary>
        /// Image written from Constants.STM32_StartAddress; its length also sizes the read-back
        /// buffer and the speeds in the summary.
        /// </summary>
        private byte[] _newFirmware;
        private FTD2XX_NET.FTDI _ftdi;

        /// <summary>
        /// Filled by stmGetAvailableCommands from the bootloader's GET reply; readMemory,
        /// writeMemory and globalErase consult it, so GET must run before any of them, as
        /// eraseAndWrite does.
        /// </summary>
        private List<STCmds> _availableCommands;
        /// <summary>
        /// One stopwatch restarted for the erase, write and read phases in turn, so those phases
        /// must stay sequential.
        /// </summary>
        private Stopwatch _sw = new Stopwatch();
        /// <summary>
        /// Bootloader version as "major.minor", taken from the GET reply and shown in the erase
        /// message.
        /// </summary>
        private string _version;

        /// <summary>
        /// Baud candidates for the target chosen in Init; array order is the order in which
        /// enterBootMode and reduceBaud step through them.
        /// </summary>
        private Constants.BAUDRATE[] _uartPossibleBauds;
        /// <summary>
        /// Starts at the largest entry, is overwritten by enterBootMode with each baud it tries,
        /// and is moved one entry on by reduceBaud after a failed attempt.
        /// </summary>
        public Constants.BAUDRATE OprationBaudRate { get; private set; }

        /// <summary>
        /// How manu times to reduce the operation baud rate, if the MCU doesn't respond at the configured one 
        /// </summary>
        public int NumberOfTries { get; set; } = 1;
        /// <summary>
        /// Background thread, so it does not keep the process alive once the foreground threads
        /// end.
        /// </summary>
        private Thread _uploadThread;
  

        // STAT
        private TimeSpan _tsErase;
        private TimeSpan _tsWrite;
        private TimeSpan _tsRead;
  
        /// <summary>
        /// CBUS bit wired to the target's reset pin, chosen in Init; exitBootMode and
        /// stmEnterBootMode clear and then set it to pulse reset.
        /// </summary>
        private byte NRST;
        /// <summary>
        /// Base CBUS pin pattern driven when the target leaves boot mode and when it is switched
        /// back to default.
        /// </summary>
        private byte RSTMask = 5;
        /// <summary>
        /// Extra CBUS bit ORed into every pin pattern while the target is being flashed: 0 for
        /// uC429, CBUS3 for uC051.
        /// </summary>
        private byte targetSW;

        /// <summary>
        /// Only stores the image and device; no I/O happens until Init.
        /// </summary>
        public STM32FXXX_Flasher(byte[] newFirmware, FTD2XX_NET.FTDI ftdi)
        {
            _ftdi = ftdi;
            _newFirmware = newFirmware;
        }

        /// <summary>
        /// Must be called before UploadFirmwareAsync; it picks target-specific settings and
        /// configures the FTDI port, throwing STBootException on any driver error, so a return is
        /// always true.
        /// </summary>
        public bool Init(FWTargetMCU targetUC)
        {
            FTDI.FT_STATUS ftErrorCondition = new FTDI.FT_STATUS();
            // Each target has its own baud list, reset pin and select bit.
            switch (targetUC)
            {
                case FWTargetMCU.uC429:
                    _uartPossibleBauds = Constants.UCMAIN_UART_BAUD;
                    NRST = (byte)FTD2XX_CBUS.CBUS0;
                    targetSW = 0x0;
                    break;
                case FWTargetMCU.uC051:
                    _uartPossibleBauds = Constants.UCIO_UART_BAUD;
                    NRST = (byte)FTD2XX_CBUS.CBUS2;
                    targetSW = (byte)FTD2XX_CBUS.CBUS3;
                    break;
                default:
                    break;
            }
            // The first attempt starts at the fastest rate in the list.
            OprationBaudRate = _uartPossibleBauds.Max();

            // 8 data bits, even parity and one stop bit, the frame format the STM32 serial
            // bootloader uses.
            ftErrorCondition = _ftdi.SetDataCharacteristics(FTDI.FT_DATA_BITS.FT_BITS_8,
                FTDI.FT_STOP_BITS.FT_STOP_BITS_1, FTDI.FT_PARITY.FT_PARITY_EVEN);
            if (ftErrorCondition != FTDI.FT_STATUS.FT_OK)
            {
                throw new STBootException(string.Format(STBootExceptionMsgs.FTDISetDataCharacteristics, ftErrorCondition.ToString()));
            }

            // Read timeout 1500 ms and write timeout 500 ms; ftdiSetReadTimeout later changes the
            // read timeout for each phase.
            ftErrorCondition = _ftdi.SetTimeouts(1500, 500);
            if (ftErrorCondition != FTDI.FT_STATUS.FT_OK)
            {
                throw new STBootException(string.Format(STBootExceptionMsgs.FTDISetTimeouts, ftErrorCondition.ToString()));
            }
            // A 2 ms latency timer makes the chip hand over short replies, such as single ACK
            // bytes, without waiting long.
            ftErrorCondition = _ftdi.SetLatency(2);
            if (ftErrorCondition != FTDI.FT_STATUS.FT_OK)
            {
                throw new STBootException(string.Format(STBootExceptionMsgs.FTDISetLatency, ftErrorCondition.ToString()));

            }
            // Drops any bytes already received so they are not mistaken for bootloader replies.
            ftErrorCondition = _ftdi.Purge(FTDI.FT_PURGE.FT_PURGE_RX);
            if (ftErrorCondition != FTDI.FT_STATUS.FT_OK)
            {
                throw new STBootException(string.Format(STBootExceptionMsgs.FTDIFlushTxRx, ftErrorCondition.ToString()));
            }

            // One-second pause after configuring before the caller may start an upload.
            System.Threading.Thread.Sleep(1 * 1000);
            return true;

        }

        /// <summary>
        /// Returns at once; results come only through the UploadStatus event, raised on the new
        /// thread, so UI handlers must marshal back themselves.
        /// </summary>
        public void UploadFirmwareAsync()
        {
            _uploadThread = new Thread(() => uploadFirmware());
            _uploadThread.IsBackground = true;
            _uploadThread.Start();
        }

        /// <summary>
        /// Returns the ProductName from the executing assembly's version resource, not the
        /// bootloader version.
        /// </summary>
        public string GetVersion()
        {
            return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductName;
        }

        private int emptyChunkCount;
        /// <summary>
        /// Chunks handled by writeMemory, skipped ones included; reset at the start of
        /// eraseAndWrite and reported in the summary.
        /// </summary>
        private uint chunkcount;
        /// <summary>
        /// Chunks writeMemory left out because they were all 0xFF.
        /// </summary>
        private uint chunkskipcount;

        /// <summary>
        /// Runs on the upload thread: one pass of enter boot mode, erase and write, exit boot mode
        /// per try, stopping at the first success.
        /// </summary>
        private void uploadFirmware()
        {
            // One args object is reused for every event raised here, so a handler that keeps the
            // reference sees later changes.
            var uploadStatus = new UploadStatusEventArgs();

            // NumberOfTries is counted down in place: with 3 the loop runs with 2, 1 and 0 left,
            // and it ends at -1, so it must be set again before another upload.
            while (--NumberOfTries >= 0)
            {
                try
                {
                    uploadStatus.UploadStatus = UploadStatusType.UploadInProgress;
                    uploadStatus.Message = "Enter SystemBootMemory mode ..";
                    OnUploadStatusChanged(uploadStatus);

                    // Leaves OprationBaudRate at the baud the bootloader answered on, which all
                    // later commands use.
                    enterBootMode();

                    eraseAndWrite();

                    uploadStatus.UploadStatus = UploadStatusType.UploadInProgress;
                    uploadStatus.Message = "Exit SystemBootMemory mode ..";
                    OnUploadStatusChanged(uploadStatus);

                    exitBootMode();
                    // Drops targetSW from the pins once the target runs its new firmware.
                    switchTargetToDefault();

                    // Speed is image length over phase seconds: 65536 bytes written in 2 s gives
                    // 32768 Bytes/s.
                    uploadStatus.Message = "Upload new firmware is successfully completed. Summary:" + Environment.NewLine + Environment.NewLine
                                         + "==================================================" + Environment.NewLine
                                         + "Total firmware size: " + _newFirmware.Length + " Bytes" + Environment.NewLine
                                         + "Number of chunks: " + chunkcount + Environment.NewLine
                                         + "Chunk size: " + Constants.STM32_ChunkSize + Environment.NewLine
                                         + "Number of skipped chunks: " + chunkskipcount + Environment.NewLine
                                         + "Erase time: "
                                         + _tsErase.ToString(@"mm\:ss\.FFF") + Environment.NewLine + "Write =>" + Environment.NewLine
                                         + "Mode: " + Enum.GetName(typeof(FWWriteMode), Constants.WriteMode)
                                         + "; Time: " + _tsWrite.ToString(@"mm\:ss\.FFF")
                                         + "; Speed: " + (_newFirmware.Length / _tsWrite.TotalSeconds).ToString("0") + " Bytes/s)" + Environment.NewLine
                                         + "Read =>" + Environment.NewLine + "Mode: " + Enum.GetName(typeof(FWReadMode), Constants.Readmode)
                                         + "; Time: " + _tsRead.ToString(@"mm\:ss\.FFF")
                                         + "; Speed: " + (_newFirmware.Length / _tsRead.TotalSeconds).ToString("0") + " Bytes/s)" + Environment.NewLine
                                         + "==================================================";

                    uploadStatus.UploadStatus = UploadStatusType.UploadCompleted;
                    OnUploadStatusChanged(uploadStatus);
                    // Success ends the retry loop.
                    break;
                }
                catch (Exception ex)
                {
                    uploadStatus.UploadStatus = UploadStatusType.UploadInProgress;
                    uploadStatus.Message = "Exit SystemBootMemory mode ..";
                    OnUploadStatusChanged(uploadStatus);

                    // Reset the target out of the bootloader even after an error, so it does not
                    // stay in boot mode.
                    exitBootMode(); //exit boot mode anyway


                    // Tries remain: report a retry with the error text and fall to a slower baud.
                    if (NumberOfTries > 0)
                    {
                        uploadStatus.UploadStatus = UploadStatusType.UploadRetry;
                        uploadStatus.Message = ex.Message;
                        OnUploadStatusChanged(uploadStatus);

                        // The next attempt starts at the next list entry; at the last entry the
                        // baud stays unchanged.
                        reduceBaud();
                    }
                    else
                    {
                        // No tries left: release the target select pattern and report the failure
                        // with the last error text.
                        switchTargetToDefault();
                        uploadStatus.UploadStatus = UploadStatusType.UploadFailed;
                        uploadStatus.Message = ex.Message;
                        OnUploadStatusChanged(uploadStatus);
                    }
                }
            }

        }

        /// <summary>
        /// Moves OprationBaudRate one entry on in the list: with four entries and the current one
        /// at index 1 it becomes index 2; at the last index nothing changes and false is returned.
        /// </summary>
        private bool reduceBaud()
        {
            var currentIndex = Array.IndexOf(_uartPossibleBauds, OprationBaudRate);
            if (currentIndex + 1 < _uartPossibleBauds.Length)
            {
                OprationBaudRate = _uartPossibleBauds[currentIndex + 1];
                return true;
            }
            else
                return false;
        }


        /// <summary>
        /// Runs inside boot mode: GET, optional global erase, write, read-back and compare, timing
        /// each phase and raising progress events.
        /// </summary>
        private void eraseAndWrite()
        {
            var uploadStatus = new UploadStatusEventArgs();
            chunkcount = 0;
            chunkskipcount = 0;
            // Must come first, since erase, write and read all check the command list it fills.
            stmGetAvailableCommands();


            uploadStatus.UploadStatus = UploadStatusType.UploadInProgress;
            // Progress -1 marks the erase phase, which has no partial steps to report.
            uploadStatus.Progress = -1;
            uploadStatus.Message = "Bootloader Ver. " + _version + Environment.NewLine + "Erasing old flash content..";
            OnUploadStatusChanged(uploadStatus);

            _sw.Restart();
            // The erase reply comes only after the whole flash is erased, so the read timeout is
            // raised to 20 s for it.
            ftdiSetReadTimeout(20 * 1000);
            // Without global erase no erase command is sent and _tsErase measures almost nothing.
            if (Constants.STM32_GlobalErase)
            {
                globalErase();
            }

            _tsErase = _sw.Elapsed;


            // Back to a 200 ms read timeout for chunk-sized replies.
            ftdiSetReadTimeout(200);
            uploadStatus.UploadStatus = UploadStatusType.UploadInProgress;
            uploadStatus.Progress = 0;
            uploadStatus.Message = "Flashing memory ..";
            OnUploadStatusChanged(uploadStatus);

            _sw.Restart();
            // All-0xFF chunks are skipped, which relies on the flash reading 0xFF there; the full
            // compare below catches any region that differs.
            writeMemory(Constants.STM32_StartAddress, _newFirmware, 0, _newFirmware.Length, true);
            _tsWrite = _sw.Elapsed;

            uploadStatus.UploadStatus = UploadStatusType.UploadInProgress;
            uploadStatus.Message = "Verifying flash memory content..";
            uploadStatus.Progress = 50;
            OnUploadStatusChanged(uploadStatus);

            _sw.Restart();
            // Read back into a fresh buffer the size of the image.
            byte[] temp = new byte[_newFirmware.Length];
            readMemory(Constants.STM32_StartAddress, temp, 0, _newFirmware.Length);
            _tsRead = _sw.Elapsed;
            _sw.Stop();

            // Byte-for-byte compare; a mismatch throws, and uploadFirmware treats it like any
            // other failed attempt.
            if (!_newFirmware.SequenceEqual(temp))
            {
                throw new Exception("The new firmware content does not match the source");
            }

        }

        private void checkEmptyChunks(uint address, byte[] buf, int offset, int size)
        {
            int done = 0;
            int oldSize = size;
            var uploadStatus = new UploadStatusEventArgs();

            while (size > 0)
            {
                int req = Math.Min(size, (int)Constants.STM32_ChunkSize);

                byte[] temp = new byte[req];
                Array.Copy(buf, offset, temp, 0, req);

                if (temp.All(o => o.Equals((byte)0xff)))
                {
                    emptyChunkCount++;
                }

                size -= req;
                offset += req;
                address += (uint)req;
                done += req;

                uploadStatus.UploadStatus = UploadStatusType.UploadInProgress;
                uploadStatus.Progress = ((done * 100) / oldSize) / 2;
                OnUploadStatusChanged(uploadStatus);

            }
        }

        /// <summary>
        /// Tries the bootloader handshake at each baud from the current one to the end of the list
        /// and returns at the first that answers.
        /// </summary>
        private void enterBootMode()
        {
            var uploadStatus = new UploadStatusEventArgs();
            // 200 ms read timeout for the short handshake reply.
            ftdiSetReadTimeout(200);

            int indexOfCurrentBaud = Array.IndexOf(_uartPossibleBauds, OprationBaudRate);
            // Copies the tail of the list: with four entries and the current one at index 1,
            // indexes 1, 2 and 3 are tried in order.
            foreach (var baud in (new List<Constants.BAUDRATE>(_uartPossibleBauds)).GetRange(indexOfCurrentBaud, _uartPossibleBauds.Length - indexOfCurrentBaud).ToArray())
            {
                // Stored before the try, so after a return it holds the baud that answered.
                OprationBaudRate = baud;

                uploadStatus.UploadStatus = UploadStatusType.UploadInProgress;
                uploadStatus.Message = string.Format("Try handshake at: {0} Baud", baud.ToString());
                OnUploadStatusChanged(uploadStatus);
                ftdiSetBAUDRate((uint)(baud));

                try
                {
                    stmEnterBootMode();
                    uploadStatus.UploadStatus = UploadStatusType.UploadInProgress;
                    uploadStatus.Message ="Ok!";
                    OnUploadStatusChanged(uploadStatus);
                    return;
                }
                catch (Exception ex)
                {
                    // Last entry failed too: the error goes up to uploadFirmware.
                    if (baud == _uartPossibleBauds.Last())
                    {
                        throw ex;
                    }
                    else
                    {
                        uploadStatus.UploadStatus = UploadStatusType.UploadInProgress;
                        uploadStatus.Message = ex.Message + Environment.NewLine;
                        OnUploadStatusChanged(uploadStatus);
                        // Resets the target before trying the next baud so the bootloader starts
                        // afresh.
                        exitBootMode();
                    }

                }
            }
        }

        /// <summary>
        /// &amp; binds tighter than |, so this drives targetSW plus RSTMask with the NRST bit
        /// cleared, waits 200 ms, then sets it again: a reset pulse without CBUS1.
        /// </summary>
        private void exitBootMode()
        {
            ftdiSetCBUSPins((byte)(targetSW | RSTMask & (~NRST)));
            System.Threading.Thread.Sleep(200);
            ftdiSetCBUSPins((byte)(targetSW | RSTMask));
        }

        /// <summary>
        /// Drives RSTMask alone, so the targetSW bit is released.
        /// </summary>
        private void switchTargetToDefault()
        {
            ftdiSetCBUSPins((byte)(0 | RSTMask));


        }

        /// <summary>
        /// Reads size bytes from address into buf at offset in chunks of at most STM32_ChunkSize,
        /// using normal or burst reads per Constants.Readmode.
        /// </summary>
        private void readMemory(uint address, byte[] buf, int offset, int size)
        {
            int done = 0;
            int oldSize = size;
            var uploadStatus = new UploadStatusEventArgs();

            // READ must be in the GET list, so stmGetAvailableCommands must have run first.
            if (!_availableCommands.Contains(STCmds.READ))
            {
                throw new STBootException(String.Format(STBootExceptionMsgs.STMCMDNotSupported, STCmds.READ));
            }

            while (size > 0)
            {
                // The last chunk may be shorter: 1000 bytes with a chunk size of 256 give 256,
                // 256, 256 and 232.
                int req = Math.Min(size, (int)Constants.STM32_ChunkSize);
                byte[] temp = new byte[req];

                switch (Constants.Readmode)
                {
                    case FWReadMode.NORMAL:
                        stmRead(address, temp);
                        break;
                    case FWReadMode.BURST:
                        stmBurstRead(address, temp);
                        break;
                    default:
                        break;
                }

                Array.Copy(temp, 0, buf, offset, req);

                size -= req;
                offset += req;
                address += (uint)req;
                done += req;

                uploadStatus.UploadStatus = UploadStatusType.UploadInProgress;
                // Read-back fills the second half of the bar: 128 of 1024 bytes gives (12800 /
                // 1024) / 2 = 6 in integer math, so 56.
                uploadStatus.Progress = 50 + ((done * 100) / oldSize) / 2;
                OnUploadStatusChanged(uploadStatus);
            }
        }

        /// <summary>
        /// Writes size bytes from buf at offset to address chunk by chunk per Constants.WriteMode;
        /// with ffbytes_optimisation chunks made only of 0xFF are skipped, and address still
        /// advances past them.
        /// </summary>
        private void writeMemory(uint address, byte[] buf, int offset, int size, bool ffbytes_optimisation)
        {
            int done = 0;
            int oldSize = size;
            var uploadStatus = new UploadStatusEventArgs();
            // WRITE must be in the GET list, so stmGetAvailableCommands must have run first.
            if (!_availableCommands.Contains(STCmds.WRITE))
            {
                throw new STBootException(String.Format("Command not supported ({0})", STCmds.WRITE));
            }

            while (size > 0)
            {
                int req = Math.Min(size, (int)Constants.STM32_ChunkSize);
                byte[] temp = new byte[req];
                Array.Copy(buf, offset, temp, 0, req);
                // A chunk is sent if it holds any byte other than 0xFF, or always when the
                // optimisation is off.
                if (!temp.All(o => o.Equals((byte)0xff)) || !ffbytes_optimisation)
                {
                    switch (Constants.WriteMode)
                    {
                        case FWWriteMode.NORMAL:
                            stmWrite(address, temp);
                            break;
                        case FWWriteMode.BURST:
                            stmBurstWrite(address, temp);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    chunkskipcount++;
                }

                size -= req;
                offset += req;
                address += (uint)req;
                done += req;
                // Counts every chunk, skipped or written.
                chunkcount++;

                uploadStatus.UploadStatus = UploadStatusType.UploadInProgress;
                // Writing fills the first half of the bar, 0 to 50.
                uploadStatus.Progress = ((done * 100) / oldSize) / 2;
                OnUploadStatusChanged(uploadStatus);
            }
        }
        /// <summary>
        /// Uses the ERASE command if the bootloader lists it, otherwise EXT_ERASE, and throws if it
        /// lists neither.
        /// </summary>
        private void globalErase()
        {
            if (_availableCommands.Contains(STCmds.ERASE))
            {
                stmEraseSpecial(STEraseMode.GLOBAL);
            }
            else if (_availableCommands.Contains(STCmds.EXT_ERASE))
            {
                stmExtendedEraseSpecial(STExtendedEraseMode.GLOBAL);
            }
            else
            {
                throw new STBootException(STBootExceptionMsgs.STMEraseNotSupportded);
            }
        }

        /// <summary>
        /// Holds the target in reset with CBUS1 set, releases reset so it starts with that pattern,
        /// then sends the INIT byte for the bootloader handshake.
        /// </summary>
        private void stmEnterBootMode()
        {
            // First pattern: targetSW and CBUS1 with the NRST bit clear.
            if (!ftdiSetCBUSPins((byte)(targetSW | (byte)FTD2XX_CBUS.CBUS1)))
            {
                throw new STBootException(STBootExceptionMsgs.FTDISetttingCBUS);
            }
            Thread.Sleep(200);
            // Setting the NRST bit releases reset while CBUS1 stays set.
            if (!ftdiSetCBUSPins((byte)(targetSW | NRST | (byte)FTD2XX_CBUS.CBUS1)))
            {
                throw new STBootException(STBootExceptionMsgs.FTDISetttingCBUS);
            }
            // 700 ms for the target to start its bootloader, then any bytes received during reset
            // are discarded.
            Thread.Sleep(700);
            ftdiFlushBuffer();


            byte[] stmTxData = new byte[1];
            byte[] stmRxData = new byte[2];
            // A lone INIT byte without checksum; the STM32 bootloader measures this first byte to
            // fix its baud rate.
            stmTxData[0] = (byte)STCmds.INIT;
            var res = ftdiExchangeData(stmTxData, 1, stmRxData, 30);
            if (res != STBootCommExitCodes.SUCCESS)
            {
                throw new STBootException(string.Format(STBootExceptionMsgs.FTDIExchangeDataFTDI, res));
            }

            if (stmRxData[0] != (byte)STResps.ACK & stmRxData[1] != (byte)STResps.ACK)
            {
                throw new STBootException(STBootExceptionMsgs.FTDINoAck);
            }

            // 200 ms pause after the handshake before the next command.
            Thread.Sleep(200);
        }

        /// <summary>
        /// Sends command, address and length in one write and reads three ACKs followed by the data
        /// in one read, saving the waits between stages.
        /// </summary>
        private void stmBurstRead(uint address, byte[] data)
        {
            STBootCommExitCodes res;

            //Stage1 - Read cmd
            byte[] stmTxData = new byte[9];
            byte[] stmRxData = new byte[data.Length + 3];

            stmTxData[0] = (byte)STCmds.READ;
            // The checksum of a single byte is its complement, because computeChecksum starts from
            // 0xFF.
            stmTxData[1] = computeChecksum(stmTxData, 0, 1);

            // Address goes most significant byte first.
            stmTxData[2] = (byte)((address >> 24) & 0x000000FF);
            stmTxData[3] = (byte)((address >> 16) & 0x000000FF);
            stmTxData[4] = (byte)((address >> 8) & 0x000000FF);
            stmTxData[5] = (byte)(address & 0x000000FF);
            // The complement undoes the 0xFF start, leaving the plain XOR of the address bytes:
            // 0x08000000 gives 08^00^00^00 = 0x08.
            stmTxData[6] = (byte)~computeChecksum(stmTxData, 2, 4);

            //maximum 256 bytes to read
            // if count 255 -> 256 bytes
            stmTxData[7] = (byte)((data.Length) - 1);

            stmTxData[8] = computeChecksum(stmTxData, 7, 1);

            // The reply buffer is data.Length + 3: three ACKs, then the data.
            res = ftdiExchangeData(stmTxData, 9, stmRxData, 2000);
            if (res != STBootCommExitCodes.SUCCESS)
            {
                throw new STBootException(string.Format(STBootExceptionMsgs.FTDIExchangeDataFTDI, res));
            }
            if ((stmRxData[0] != (byte)STResps.ACK) | (stmRxData[1] != (byte)STResps.ACK) | (stmRxData[2] != (byte)STResps.ACK))
            {
                throw new STBootException(STBootExceptionMsgs.FTDINoAck);
            }
            // Skips the three ACKs and copies only the data.
            Array.Copy(stmRxData, 3, data, 0, data.Length);
        }

        /// <summary>
        /// Four-stage READ: command, address and length, each answered by one ACK, then the data
        /// read on its own.
        /// </summary>
        private void stmRead(uint address, byte[] data)
        {
            STBootCommExitCodes res;

            //Stage1 - Read cmd
            byte[] stmTxData = new byte[2];
            byte[] stmRxData = new byte[1];

            stmTxData[0] = (byte)STCmds.READ;
            stmTxData[1] = computeChecksum(stmTxData, 0, 1);

            res = ftdiExchangeData(stmTxData, 2, stmRxData, 1500);
            if (res != STBootCommExitCodes.SUCCESS)
            {
                throw new STBootException(string.Format(STBootExceptionMsgs.FTDIExchangeDataFTDI, res));
            }

            if (stmRxData[0] != (byte)STResps.ACK)
            {
                throw new STBootException(STBootExceptionMsgs.FTDINoAck);
            }

            //Stage2 - Address cmd
            stmTxData = new byte[5];
            stmRxData = new byte[1];
            stmTxData[0] = (byte)((address >> 24) & 0x000000FF);
            stmTxData[1] = (byte) ((address >> 16) & 0x000000FF);
            stmTxData[2] = (byte) ((address >> 8)&0x000000FF);
            stmTxData[3] = (byte)(address & 0x000000FF);
            stmTxData[4] = (byte)~computeChecksum(stmTxData, 0, 4);

            res = ftdiExchangeData(stmTxData, 5, stmRxData, 50);
            if (res != STBootCommExitCodes.SUCCESS)
            {
                throw new STBootException(string.Format(STBootExceptionMsgs.FTDIExchangeDataFTDI, res));
            }

            if (stmRxData[0] != (byte)STResps.ACK)
            {
                throw new STBootException(STBootExceptionMsgs.FTDINoAck);
            }

            //Stage3 - N+1, checksum
            stmTxData = new byte[2];
            stmRxData = new byte[1];
            // N-1 again: a 232-byte chunk is sent as 231, with its complement as checksum.
            stmTxData[0] = (byte)((data.Length) - 1);
            stmTxData[1] = computeChecksum(stmTxData, 0, 1);

            res = ftdiExchangeData(stmTxData, 2, stmRxData, 100);
            if (res != STBootCommExitCodes.SUCCESS)
            {
                throw new STBootException(string.Format(STBootExceptionMsgs.FTDIExchangeDataFTDI, res));
            }
            if (stmRxData[0] != (byte)STResps.ACK)
            {
                throw new STBootException(STBootExceptionMsgs.FTDINoAck);
            }

            //Stage4 - Read response
            res = ftdiExchangeData(stmTxData, 0, data, 2000);
            // The call above wrote nothing and read data.Length bytes straight into data.
            if (res != STBootCommExitCodes.SUCCESS)
            {
                throw new STBootException(string.Format(STBootExceptionMsgs.FTDIExchangeDataFTDI, res));
            }
        }

        private void stmSleepWrite(uint address, byte[] data)
        {
            STBootCommExitCodes res;
            byte[] stmTxData = new byte[data.Length + 9];
            byte[] stmRxData = new byte[2];

            stmTxData[0] = (byte)STCmds.WRITE;
            stmTxData[1] = computeChecksum(stmTxData, 0, 1);

            stmTxData[2] = (byte)((address >> 24) & 0x000000FF);
            stmTxData[3] = (byte)((address >> 16) & 0x000000FF);
            stmTxData[4] = (byte)((address >> 8) & 0x000000FF);
            stmTxData[5] = (byte)(address & 0x000000FF);
            stmTxData[6] = (byte)~computeChecksum(stmTxData, 2, 4);

            stmTxData[7] = (byte)((data.Length) - 1);
            Array.Copy(data, 0, stmTxData, 8, data.Length);
            stmTxData[data.Length + 8] = (byte)~computeChecksum(stmTxData, 7, data.Length + 1);
            res = ftdiExchangeData(stmTxData, data.Length + 9, stmRxData, 2000);
            if (res != STBootCommExitCodes.SUCCESS)
            {
                throw new STBootException(string.Format(STBootExceptionMsgs.FTDIExchangeDataFTDI, res));
            }

            if (stmRxData[0] != (byte)STResps.ACK | stmRxData[1] != (byte)STResps.ACK)
            {
                throw new STBootException(STBootExceptionMsgs.FTDINoAck);
            }

            Thread.Sleep(35);
        }
        /// <summary>
        /// Sends command, address, length, data and checksum in one write and expects three ACKs,
        /// one per stage.
        /// </summary>
        private void stmBurstWrite(uint address, byte[] data)
        {
            STBootCommExitCodes res;
            byte[] stmTxData1 = new byte[data.Length + 9];
            byte[] stmRxData1 = new byte[3];

            stmTxData1[0] = (byte)STCmds.WRITE;
            stmTxData1[1] = computeChecksum(stmTxData1, 0, 1);

            stmTxData1[2] = (byte)((address >> 24) & 0x000000FF);
            stmTxData1[3] = (byte)((address >> 16) & 0x000000FF);
            stmTxData1[4] = (byte)((address >> 8) & 0x000000FF);
            stmTxData1[5] = (byte)(address & 0x000000FF);
            stmTxData1[6] = (byte)~computeChecksum(stmTxData1, 2, 4);

            // Length byte is N-1, so a 256-byte chunk is sent as 255.
            stmTxData1[7] = (byte)((data.Length) - 1);
            Array.Copy(data, 0, stmTxData1, 8, data.Length);
            // The complement undoes the 0xFF start, so this is the XOR of the length byte and
            // every data byte.
            stmTxData1[data.Length + 8] = (byte)~computeChecksum(stmTxData1, 7, data.Length + 1);

            res = ftdiExchangeData(stmTxData1, data.Length + 9, stmRxData1, 2000);
            if (res != STBootCommExitCodes.SUCCESS)
            {
                throw new STBootException(string.Format(STBootExceptionMsgs.FTDIExchangeDataFTDI, res));
            }

            // All three ACKs must be present; otherwise the chunk fails and the attempt ends.
            if ((stmRxData1[0] != (byte)STResps.ACK) | (stmRxData1[1] != (byte)STResps.ACK) | (stmRxData1[2] != (byte)STResps.ACK))
            {
                throw new STBootException(STBootExceptionMsgs.FTDINoAck);
            }
        }

        /// <summary>
        /// Three-stage WRITE: command, address, then length, data and checksum, each stage waiting
        /// for one ACK before the next is sent.
        /// </summary>
        private void stmWrite(uint address, byte[] data)
        {
            STBootCommExitCodes res;
            byte[] stmTxData = new byte[2];
            byte[] stmRxData = new byte[1];

            stmTxData[0] = (byte)STCmds.WRITE;
            stmTxData[1] = computeChecksum(stmTxData, 0, 1);

            res = ftdiExchangeData(stmTxData, 2, stmRxData, 30);
            if (res != STBootCommExitCodes.SUCCESS)
            {
                throw new STBootException(string.Format(STBootExceptionMsgs.FTDIExchangeDataFTDI, res));
            }

            if (stmRxData[0] != (byte)STResps.ACK)
            {
                throw new STBootException(STBootExceptionMsgs.FTDINoAck);
            }

            stmTxData = new byte[5];
            stmRxData = new byte[1];

            stmTxData[0] = (byte)((address >> 24) & 0x000000FF);
            stmTxData[1] = (byte)((address >> 16) & 0x000000FF);
            stmTxData[2] = (byte)((address >> 8) & 0x000000FF);
            stmTxData[3] = (byte)(address & 0x000000FF);
            stmTxData[4] = (byte)~computeChecksum(stmTxData, 0, 4);

            res = ftdiExchangeData(stmTxData, 5, stmRxData, 50);
            if (res != STBootCommExitCodes.SUCCESS)
            {
                throw new STBootException(string.Format(STBootExceptionMsgs.FTDIExchangeDataFTDI, res));
            }

            if (stmRxData[0] != (byte)STResps.ACK)
            {
                throw new STBootException(STBootExceptionMsgs.FTDINoAck);
            }

            stmTxData = new byte[data.Length + 2];
            stmRxData = new byte[1];

            // N-1 length byte, then the data, then the XOR of both (the complement undoes the 0xFF
            // start).
            stmTxData[0] = (byte)((data.Length) - 1);
            data.CopyTo(stmTxData, 1);
            stmTxData[data.Length + 1] = (byte)~computeChecksum(stmTxData, 0, data.Length + 1);

            res = ftdiExchangeData(stmTxData, data.Length + 2, stmRxData, 2000);
            if (res != STBootCommExitCodes.SUCCESS)
            {
                throw new STBootException(string.Format(STBootExceptionMsgs.FTDIExchangeDataFTDI, res));
            }
            if (stmRxData[0] != (byte)STResps.ACK)
            {
                throw new STBootException(STBootExceptionMsgs.FTDINoAck);
            }
        }

        /// <summary>
        /// Two-stage extended erase: the EXT_ERASE command, then a 16-bit mode code with checksum;
        /// the erase runs under the 20 s read timeout set by eraseAndWrite.
        /// </summary>
        private void stmExtendedEraseSpecial(STExtendedEraseMode mode)
        {
            STBootCommExitCodes res;
            byte[] stmTxData = new byte[2];
            byte[] stmRxData = new byte[1];

            stmTxData[0] = (byte)STCmds.EXT_ERASE;
            stmTxData[1] = computeChecksum(stmTxData, 0, 1);

            res = ftdiExchangeData(stmTxData, 2, stmRxData, 30);
            if (res != STBootCommExitCodes.SUCCESS)
            {
                throw new STBootException(string.Format(STBootExceptionMsgs.FTDIExchangeDataFTDI, res));
            }

            if (stmRxData[0] != (byte)STResps.ACK)
            {
                throw new STBootException(STBootExceptionMsgs.FTDINoAck);
            }

            stmTxData = new byte[3];
            stmRxData = new byte[1];

            // The mode code is sent most significant byte first.
            stmTxData[0] = (byte)((int)mode >> 8);
            stmTxData[1] = (byte)((int)mode);
            // XOR of the two mode bytes.
            stmTxData[2] = (byte)~computeChecksum(stmTxData, 0, 2);

            res = ftdiExchangeData(stmTxData, 3, stmRxData, 20000);
            if (res != STBootCommExitCodes.SUCCESS)
            {
                throw new STBootException(string.Format(STBootExceptionMsgs.FTDIExchangeDataFTDI, res));
            }

            if (stmRxData[0] != (byte)STResps.ACK)
            {
                throw new STBootException(STBootExceptionMsgs.FTDINoAck);
            }
        }

        /// <summary>
        /// Sends ERASE and the mode byte, each with its complement, in one write, then waits for
        /// two ACKs.
        /// </summary>
        private void stmEraseSpecial(STEraseMode mode)
        {

            STBootCommExitCodes res;
            byte[] stmTxData = new byte[4];
            byte[] stmRxData = new byte[2];

            stmTxData[0] = (byte)STCmds.ERASE;
            stmTxData[1] = computeChecksum(stmTxData, 0, 1);
            stmTxData[2] = (byte)(mode);
            stmTxData[3] = computeChecksum(stmTxData, 2, 1);
            res = ftdiExchangeData(stmTxData, 4, stmRxData, 15000);
            if (res != STBootCommExitCodes.SUCCESS)
            {
                throw new STBootException(string.Format(STBootExceptionMsgs.FTDIExchangeDataFTDI, res));
            }

            if (stmRxData[0] != (byte)STResps.ACK || stmRxData[1] != (byte)STResps.ACK)
            {
                throw new STBootException(STBootExceptionMsgs.FTDINoAck);
            }

        }

        /// <summary>
        /// Sends GET, takes the bootloader version, and rebuilds _availableCommands from the reply.
        /// </summary>
        private void stmGetAvailableCommands()
        {
            _availableCommands = new List<STCmds>();
            byte[] stmTxData = new byte[2];
            // 15 bytes: the reply is read up to this length and bytes 3 to 14 are taken as command
            // codes.
            byte[] stmRxData = new byte[15];

            stmTxData[0] = (byte)STCmds.GET;
            stmTxData[1] = computeChecksum(stmTxData, 0, 1);

            STBootCommExitCodes res = ftdiExchangeData(stmTxData, stmTxData.Length, stmRxData, 50);
            if (res != STBootCommExitCodes.SUCCESS)
            {
                throw new STBootException(string.Format(STBootExceptionMsgs.FTDIExchangeDataFTDI, res));
            }

            // Version byte split into nibbles: 0x31 becomes "3.1".
            _version = (stmRxData[2] >> 4) + "." + (stmRxData[2] & 0x0f);

            // Adds twelve command codes from bytes 3 to 14 in reply order.
            for (int i = 3; i < 15; i++)
            {
                _availableCommands.Add((STCmds)stmRxData[i]);
            }
        }


        /// <summary>
        /// Sets the port baud rate, throws on a driver error, then waits 100 ms.
        /// </summary>
        private void ftdiSetBAUDRate(uint baud)
        {
            FTDI.FT_STATUS ftErrorCondition = new FTDI.FT_STATUS();
            ftErrorCondition = _ftdi.SetBaudRate(baud);
            if (ftErrorCondition != FTDI.FT_STATUS.FT_OK)
            {
                throw new STBootException(string.Format(STBootExceptionMsgs.FTDISetBaudRate, ftErrorCondition.ToString()));
            }
            Thread.Sleep(100);
        }

        /// <summary>
        /// In CBUS bit-bang mode (0x20) the high nibble marks all four CBUS pins as outputs and the
        /// low nibble gives their levels, so only the low four bits of cbus matter.
        /// </summary>
        private bool ftdiSetCBUSPins(byte cbus)
        {
            byte mask = (byte)(0xf0 | cbus);

            if (_ftdi.SetBitMode(mask, 0x20) != FTDI.FT_STATUS.FT_OK)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes txlen bytes of tx, then reads up to rx.Length bytes; the FTDI Read also returns
        /// OK when the read timeout ends a short reply, leaving the unfilled bytes of a fresh
        /// buffer at zero, so callers see a missing ACK.
        /// </summary>
        private STBootCommExitCodes ftdiExchangeData(byte[] tx, int txlen, byte[] rx, int wait = 0)
        {
            uint ftdiWrite = 0, ftdiRead = 0;

            if (_ftdi.Write(tx, txlen, ref ftdiWrite) != FTDI.FT_STATUS.FT_OK)
            {
                return STBootCommExitCodes.WRITE;
            }

            if (_ftdi.Read(rx, (uint)rx.Length, ref ftdiRead) != FTDI.FT_STATUS.FT_OK)
            {
                return STBootCommExitCodes.READ;
            }

            return STBootCommExitCodes.SUCCESS;
        }
        /// <summary>
        /// Discards received bytes, throwing STBootException if the driver fails.
        /// </summary>
        private void ftdiFlushBuffer()
        {
            if (_ftdi.Purge(FTDI.FT_PURGE.FT_PURGE_RX)!= FTDI.FT_STATUS.FT_OK)
            {
                throw new STBootException(STBootExceptionMsgs.FTDIFlushTxRx);
            }
        }
        /// <summary>
        /// Sets the given read timeout with a fixed 150 ms write timeout.
        /// </summary>
        private void ftdiSetReadTimeout(uint timeout)
        {
            if (_ftdi.SetTimeouts(timeout,150)!= FTDI.FT_STATUS.FT_OK)
            {
                throw new STBootException(STBootExceptionMsgs.FTDISetTimeouts);
            }
        }

        /// <summary>
        /// XOR of count bytes from offset, starting from 0xFF: for one byte 0x11 the result is
        /// 0xEE, its complement.
        /// </summary>
        private byte computeChecksum(byte[] data, Int32 offset, int count)
        {
            Byte result = 0xff;
            for (int i = offset; i < count + offset; i++)
            {
                result ^= data[i];
            }
            return result;
        }

        /// <summary>
        /// Raised on the upload thread for every status and progress change.
        /// </summary>
        public event EventHandler<UploadStatusEventArgs> UploadStatus;
        public class UploadStatusEventArgs : EventArgs
        {
            public UploadStatusType UploadStatus { get; set; }
            public String Message { get; set; }
            /// <summary>
            /// Percent done: 0 to 50 while writing, 50 to 100 while reading back, -1 during erase.
            /// </summary>
            public int Progress { get; set; }
        }

        public enum UploadStatusType
        {
            UploadCompleted,
            UploadInProgress,
            UploadRetry,
            UploadFailed
        }

        /// <summary>
        /// Copies the delegate to a local first, so a handler removed between the null check and
        /// the call cannot cause a null call.
        /// </summary>
        protected virtual void OnUploadStatusChanged(UploadStatusEventArgs e)
        {
            EventHandler<UploadStatusEventArgs> eventHandler = UploadStatus;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        /// <summary>
        /// Each byte becomes a dash and two lowercase hex digits: {0x0A, 0xFF} gives "-0a-ff".
        /// </summary>
        public static string ByteArrayToString(byte[] ba)
        {
            System.Text.StringBuilder hex = new System.Text.StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
                hex.AppendFormat("-{0:x2}", b);
            return hex.ToString();
        }
    }
}
