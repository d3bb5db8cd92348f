/*
 * Offers the same line reader and request-reply exchange as FTD2XX_NET_ExtV2, but as a subclass of
 * FTDI, so Read, Write and Purge act on this device object itself. Its exchange buffer holds 256
 * bytes, and it waits 10 ms when no data is available.
 */
using FTD2XX_NET;
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;

namespace ZendaLor.Managers
{
    public class FTDIE : FTDI
    {
        /// <summary>
        /// Starts as FT_OK, then holds the status of the last ReadLine or FlushBuffer.
        /// </summary>
        public FTDI.FT_STATUS FtStatus { get; set; } = FT_STATUS.FT_OK;

        /// <summary>
        /// Builds the line one ASCII character per single-byte read and leaves the '\n' out, so
        /// 'A','1','\n' gives "A1". A bad status ends the loop and throws a plain Exception.
        /// </summary>
        public string ReadLine()
        {
            string result = string.Empty;

            uint cbytes_to_read = 0;
            byte[] cb = new byte[1];

            FtStatus = FT_STATUS.FT_OK;

            do
            {
                FtStatus = Read(cb, (uint)cb.Length, ref cbytes_to_read);

                if (cb[0] == '\n')
                {
                    break;
                }

                result += Encoding.ASCII.GetString(cb);

            } while (FtStatus == FT_STATUS.FT_OK);

            if (FtStatus != FT_STATUS.FT_OK)
            {
                throw new System.Exception();
            }


            return result;
        }

        /// <summary>
        /// Clears only the receive side; the status goes to FtStatus and nothing is thrown.
        /// </summary>
        public void FlushBuffer()
        {
            FtStatus = FT_STATUS.FT_OK;

            FtStatus = Purge(FT_PURGE.FT_PURGE_RX);
        }

        public bool DataLoggerOn()
        {
            return STMDataLogger.DataLoggerOn(ftdiExchangeData);
        }
        public bool DataLoggerOff()
        {
            return STMDataLogger.DataLoggerOff(ftdiExchangeData);
        }

        /// <summary>
        /// Purges both directions, writes tx, then polls chunks of at most 4096 bytes into rx at
        /// the running total until the end pattern's first byte shows up after the start pattern's
        /// first byte. rx is a fixed 256 bytes returned whole, so a longer reply throws the
        /// overflow exception.
        /// </summary>
        private void ftdiExchangeData(byte[] tx, int txlen, out byte[] rx, byte[] startpattern, byte[] endpattern)
        {

            uint writtenBytes = 0;
            FT_STATUS status = FT_STATUS.FT_OK;
            rx = new byte[256];

            //Clear Rx and Tx buffers
            status = Purge((uint)(FT_PURGE.FT_PURGE_TX | FT_PURGE.FT_PURGE_RX));
            if (status != FT_STATUS.FT_OK) { throw new Exception("Failed to flush buffers (FT_STATUS " + status.ToString() + ")"); };

            //Write to dalravel
            status = Write(tx, txlen, ref writtenBytes);
            if (status != FT_STATUS.FT_OK) { throw new Exception("FT_STATUS " + status.ToString() + ")"); };

            //Read loop
            uint readBytesThisRead = 0; //number of bytes read in this read
            uint readBytesAvailable = 0; //number of bytes available for read
            uint readBytesTotal = 0; //total number of bytes read so far
            Stopwatch timer = new Stopwatch();
            timer.Restart();
            int startindex = -1;
            // this is never null inside an instance method, so only the break or an exception ends
            // the loop.
            while (this != null)
            {
                byte[] rxThisBuf = new byte[4096];


                status = GetRxBytesAvailable(ref readBytesAvailable);
                if (status != FT_STATUS.FT_OK) { throw new
                        Exception("Failed to get bytes available (FT_STATUS " + status.ToString() + ")"); };
                if (readBytesAvailable > rxThisBuf.Length) { readBytesAvailable = (uint)(rxThisBuf.Length); }

                //Read whatever is available now
                status = Read(rxThisBuf, readBytesAvailable, ref readBytesThisRead);
                if (status != FT_STATUS.FT_OK) { throw new Exception("Failed to read data (FT_STATUS " + status.ToString() + ")"); };

                //Copy and store in master rx array
                try
                {
                    Array.Copy(rxThisBuf, 0, rx, readBytesTotal, readBytesThisRead);
                }
                catch
                {
                    throw new Exception("RX buffer overflow");
                }

                //Is stop pattern contained?
                if (startindex == -1)
                {
                    // Searches only the bytes added this pass; later passes look for the end byte
                    // from the index found here.
                    startindex = Array.IndexOf(rx, startpattern[0], (int)readBytesTotal);
                }
                else
                {
                    if (Array.IndexOf(rx, endpattern[0], startindex) != -1)
                    {
                        break;
                    }
                }

                //Check that timeout has not elapsed
                if (timer.ElapsedMilliseconds > Constants.USBReceiveTimeout)
                {
                    // Timed from the write, this bounds the whole reply wait rather than one pass.
                    throw new Exception("DalraVel read timeout");     //Timeout
                }

                //No bytes read?
                if (readBytesAvailable == 0)
                {
                    // Sleeping only when nothing was available keeps a flowing reply from being
                    // slowed.
                    System.Threading.Thread.Sleep(10); //Wait 10ms for DalraVel board to catch up
                }

                //Increment receive index by number of bytes read
                readBytesTotal += readBytesThisRead;
            }

        }

        /// <summary>
        /// Checks the presence of a byte sequence in array
        /// </summary>
        /// <param name="searchthrough"></param>
        /// <param name="pattern"></param>
        /// <returns></returns>
        private static bool containsSequence(byte[] searchthrough, byte[] pattern)
        {
            // Returns true at the first offset where all pattern bytes match.
            for (int i = 0; i + pattern.Length < searchthrough.Length; i++)
            {
                bool removesme = true;
                for (int j = 0; j < pattern.Length; j++)
                {
                    if (searchthrough[i + j] != pattern[j])
                    {
                        removesme = false;
                        break;
                    }
                }
                if (removesme == true) { return true; }
            }
            return false;
        }
    }
}
