/*
 * Extends SerialPort with a request/response exchange that STMDataLogger drives: DataLoggerOn and
 * DataLoggerOff hand spExchangeData to it as the I/O callback. The exchange flushes both port
 * buffers and writes the request. It then polls for bytes into a fixed buffer until the first byte
 * of the end pattern appears after the first byte of the start pattern, or until a timeout passes.
 * Each port failure is rethrown as a plain Exception whose message carries the original one.
 * spExchangeData1 follows the same steps through a temporary buffer.
 */
using FTD2XX_NET;
using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Threading;

namespace ZendaLor.Managers
{
    class SerialPortEx : SerialPort
    {
        /// <summary>
        /// The result is whatever STMDataLogger returns for the exchange it runs through
        /// spExchangeData.
        /// </summary>
        public Boolean DataLoggerOn()
        {
            return STMDataLogger.DataLoggerOn(new STMDataLogger.ioExchangeData(spExchangeData));
        }

        public Boolean DataLoggerOff()
        {
            return STMDataLogger.DataLoggerOff(new STMDataLogger.ioExchangeData(spExchangeData));
        }

        /// <summary>
        /// The reply buffer is a fixed 256 bytes; positions past what was received stay zero.
        /// </summary>
        private void spExchangeData(Byte[] tx, int txlen, out Byte[] rx, Byte[] startpattern, Byte[] endpattern)
        {
            rx = new Byte[256];

            int nRead = 0;
            int iBytesAvailable = 0;
            int iTotalBytesRead = 0;
            Stopwatch sw;
            int iStartPattern;

            try
            {
                // Clearing both buffers first keeps stale bytes from an earlier exchange out of
                // this reply.
                DiscardInBuffer();
                DiscardOutBuffer();
            }
            catch (Exception e)
            {
                throw new Exception("Failed to flush buffers (SP_STATUS " + e.Message + ")");
            }

            try
            {
                // kick off the transmission
                Write(tx, 0, txlen);
            }
            catch (Exception e)
            {
                throw new Exception("SP_STATUS " + e.Message + ")");
            }

            nRead = 0;
            iBytesAvailable = 0;
            iTotalBytesRead = 0;

            // start a timer to monitor how long it has been since we last had data
            sw = new Stopwatch();
            // The stopwatch is started once after the write and never restarted, so the timeout
            // limits the whole exchange, not the gap since the last byte.
            sw.Restart();
            iStartPattern = -1;

            // this is never null inside an instance method, so the loop ends only by return or by
            // an exception.
            while (this != null)
            {
                // get any available data
                try
                {
                    iBytesAvailable = BytesToRead;
                }
                catch (Exception e1)
                {
                    throw new Exception("Failed to get bytes available (SP_STATUS " + e1.Message + ")");
                }

                // dont read past end of buffer
                if (iBytesAvailable + iTotalBytesRead > rx.Length)
                {
                    // Caps the read at the free space: with 250 bytes held and 20 waiting, only 6
                    // are read. Once the buffer is full nothing more is read, and the loop waits
                    // for the end byte or the timeout.
                    iBytesAvailable = rx.Length - iTotalBytesRead;
                }


                // read some more
                try
                {
                    nRead = iBytesAvailable > 0 ? Read(rx, iTotalBytesRead, iBytesAvailable) : 0;//read data from input buffer; Mono's Read waits for data even for 0 bytes
                }
                catch (Exception e)
                {
                    throw new Exception("Failed to read data (SP_STATUS " + e.Message + ")");
                }

                if (iStartPattern == -1)
                {
                    // Only startpattern[0] is searched, starting at the offset the new bytes were
                    // just written to.
                    iStartPattern = Array.IndexOf<Byte>(rx, startpattern[0], iTotalBytesRead);
                }
                else
                {
                    // This is checked only on a pass after the one that found the start. Only
                    // endpattern[0] is searched, from the start position onward, and finding it
                    // returns with rx as filled so far.
                    int iEndPattern = Array.IndexOf<Byte>(rx, endpattern[0], iStartPattern);
                    if (iEndPattern != -1)
                    {
                        return;
                    }
                }

                // check for timeout
                if (sw.ElapsedMilliseconds > Constants.USBReceiveTimeout) // passed the timeout
                {
                    throw new Exception("TODO: DalraVel read timeout");
                }
                // if we didn't get any more data, lets wait for a bit!
                if (iBytesAvailable == 0)
                {
                    // Sleeps 10 ms only when nothing was waiting, so a steady stream is read
                    // without pauses.
                    Thread.Sleep(10);
                }

                // The offset advances after the checks, so the next start search begins where the
                // next read will write.
                iTotalBytesRead = iTotalBytesRead + nRead;
            }
        }

        /// <summary>
        /// Reads each batch into a fresh 4096-byte buffer and copies it into a 1024-byte reply. A
        /// copy that would pass the end throws and is reported as an RX buffer overflow, after rx
        /// is printed as hex pairs such as "02-1A-00".
        /// </summary>
        private void spExchangeData1(Byte[] tx, int txlen, out Byte[] rx, Byte[] startpattern, Byte[] endpattern)
        {
            rx = new Byte[1024];

            int nRead = 0;
            int iBytesAvailable = 0;
            int iTotalBytesRead = 0;
            Stopwatch sw;
            int iStartPattern;

            try
            {
                DiscardInBuffer();
                DiscardOutBuffer();
            }
            catch (Exception e)
            {
                throw new Exception("Failed to flush buffers (SP_STATUS " + e.Message + ")");
            }

            try
            {
                // kick off the transmission
                Write(tx, 0, txlen);
            }
            catch (Exception e)
            {
                throw new Exception("SP_STATUS " + e.Message + ")");
            }

            nRead = 0;
            iBytesAvailable = 0;
            iTotalBytesRead = 0;

            // start a timer to monitor how long it has been since we last had data
            sw = new Stopwatch();
            sw.Restart();
            iStartPattern = -1;

            while (this != null)
            {
                Byte[] rxTmp = new Byte[4096];

                // get any available data
                try
                {
                    iBytesAvailable = BytesToRead;
                }
                catch (Exception e1)
                {
                    throw new Exception("Failed to get bytes available (SP_STATUS " + e1.Message + ")");
                }

                // dont read past end of buffer
                if (iBytesAvailable > rxTmp.Length)
                {
                    // Limits a batch only to the temporary buffer; the 1024-byte limit is enforced
                    // by the copy below.
                    iBytesAvailable = rxTmp.Length;
                }


                // read some more
                try
                {
                    nRead = Read(rxTmp, 0, iBytesAvailable);//read data from input buffer
                }
                catch (Exception e)
                {
                    throw new Exception("Failed to read data (SP_STATUS " + e.Message + ")");
                }

                // copy data to main buffer
                try
                {
                    Array.Copy(rxTmp, 0, rx, iTotalBytesRead, nRead);
                }
                catch
                {
                    Console.WriteLine(BitConverter.ToString(rx));
                    throw new Exception("RX buffer overflow");
                }

                if (iStartPattern == -1)
                {
                    // Uses the same start-byte search as spExchangeData.
                    iStartPattern = Array.IndexOf<Byte>(rx, startpattern[0], iTotalBytesRead);
                }
                else
                {
                    int iEndPattern = Array.IndexOf<Byte>(rx, endpattern[0], iStartPattern);
                    Console.WriteLine(BitConverter.ToString(rx));
                    return;
                }

                // check for timeout
                if (sw.ElapsedMilliseconds > Constants.USBReceiveTimeout) // passed the timeout
                {
                    Console.WriteLine(BitConverter.ToString(rx));
                    throw new Exception("TODO: DalraVel read timeout");
                }
                // if we didn't get any more data, lets wait for a bit!
                if (iBytesAvailable == 0)
                {
                    Thread.Sleep(10);
                }

                iTotalBytesRead = iTotalBytesRead + nRead;
            }
        }
    }
}
