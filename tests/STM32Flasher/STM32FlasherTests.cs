/*
 * Runs the STM32 flasher end to end against STM32BootloaderPeer over the loopback FTDI device and
 * checks three helper classes on their own. Upload points FTD2XX_DEVICES at the peer, opens it by
 * serial number, starts the asynchronous upload and blocks until the status event reports
 * completion or failure, collecting every status on the way. The peer's settings (the erase
 * command, refused handshakes, a NACKed command, spoiled read-backs) choose which path through the
 * flasher each test takes. The environment variable is shared by the whole process, which is why
 * the assembly runs its tests one after the other.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using FTD2XX_NET;
using STM32_Flasher;
using STM32_Flasher.DataEntities;
using STM32_Flasher.Parsers;
using Tests.Helpers;
using Xunit;
using static STM32_Flasher.STM32FXXX_Flasher;

namespace Tests.STM32Flasher
{
    public class STM32FlasherTests
    {
        // 600 bytes: a chunk of data, an empty (0xFF) chunk that is skipped, and a short last chunk
        static byte[] Image()
        {
            var image = new byte[600];
            // A fixed seed gives the same image on every run, so a failure repeats the same way.
            new Random(1).NextBytes(image);
            for (int i = 256; i < 512; i++)
                image[i] = 0xFF;
            return image;
        }

        // Flashes the image through the stand-in to the peer; returns the status messages as they came.
        static List<(UploadStatusType Status, string Message)> Upload(STM32BootloaderPeer peer, byte[] image, out STM32FXXX_Flasher flasher, int tries = 1)
        {
            Environment.SetEnvironmentVariable("FTD2XX_DEVICES", peer.Device("FT01", "DalraVel"));
            var ftdi = new FTDI();
            Assert.Equal(FTDI.FT_STATUS.FT_OK, ftdi.OpenBySerialNumber("FT01"));
            var statuses = new List<(UploadStatusType, string)>();
            // The status event may fire on another thread, so the list is locked and the test
            // thread waits on this event instead of polling.
            var done = new ManualResetEventSlim();
            flasher = new STM32FXXX_Flasher(image, ftdi);
            flasher.NumberOfTries = tries;
            flasher.UploadStatus += (s, e) =>
            {
                lock (statuses) statuses.Add((e.UploadStatus, e.Message));
                if (e.UploadStatus == UploadStatusType.UploadCompleted || e.UploadStatus == UploadStatusType.UploadFailed)
                    done.Set();
            };
            flasher.Init(FWTargetMCU.uC429);
            flasher.UploadFirmwareAsync();
            // Twenty seconds bounds a hung upload; a timeout fails the test instead of blocking
            // the run.
            Assert.True(done.Wait(20000));
            ftdi.Close();
            return statuses;
        }

        [Theory]
        [InlineData(0x44)] // extended erase
        [InlineData(0x43)] // plain erase
        public void UploadErasesWritesAndReadsBackTheImage(byte erase)
        {
            using (var peer = new STM32BootloaderPeer { EraseCommand = erase })
            {
                byte[] image = Image();
                var statuses = Upload(peer, image, out var flasher);

                Assert.Equal(UploadStatusType.UploadCompleted, statuses.Last().Status);
                // The peer's flash starts as zeros and only an erase sets it to 0xFF, so the
                // skipped all-0xFF middle chunk compares equal only if the erase ran.
                Assert.Equal(image, peer.Flash.Take(image.Length));
                // The peer answers GET with the version byte 0x31, which the flasher reports as
                // 3.1.
                Assert.Contains(statuses, s => s.Message != null && s.Message.StartsWith("Bootloader Ver. 3.1"));
                Assert.Equal(Constants.BAUDRATE.Baud460800, flasher.OprationBaudRate);
            }
        }

        [Fact]
        public void RefusedHandshakeFallsBackToTheNextBaudRate()
        {
            using (var peer = new STM32BootloaderPeer { RefusedHandshakes = 1 })
            {
                var statuses = Upload(peer, Image(), out var flasher);

                Assert.Equal(UploadStatusType.UploadCompleted, statuses.Last().Status);
                Assert.Contains(statuses, s => s.Message == "Try handshake at: Baud230400 Baud");
                // One refused handshake moves the flasher one rate down, from 460800 to 230400,
                // and that rate stays for the rest of the upload.
                Assert.Equal(Constants.BAUDRATE.Baud230400, flasher.OprationBaudRate);
            }
        }

        [Fact]
        public void NackEndsInUploadFailed()
        {
            using (var peer = new STM32BootloaderPeer { RefusedCommand = 0x31 })
            {
                var statuses = Upload(peer, Image(), out _);

                // 0x31 is write memory; a NACK to it ends the upload with FTDINoAck as the last
                // status, and no completed status comes before it.
                Assert.Equal((UploadStatusType.UploadFailed, STBootExceptionMsgs.FTDINoAck), statuses.Last());
                Assert.DoesNotContain(statuses, s => s.Status == UploadStatusType.UploadCompleted);
            }
        }

        [Fact]
        public void RetryAfterASpoiledReadBackSummarisesOneTry()
        {
            using (var peer = new STM32BootloaderPeer { SpoiledReads = 1 })
            {
                var statuses = Upload(peer, Image(), out _, tries: 2);

                // The first read-back arrives with its first byte inverted, so the first try fails
                // and the second succeeds; the summary counts only that try, 3 chunks with 1
                // skipped, not both tries added up.
                Assert.Contains(statuses, s => s.Status == UploadStatusType.UploadRetry);
                Assert.Equal(UploadStatusType.UploadCompleted, statuses.Last().Status);
                Assert.Contains("Number of chunks: 3" + Environment.NewLine, statuses.Last().Message);
                Assert.Contains("Number of skipped chunks: 1" + Environment.NewLine, statuses.Last().Message);
            }
        }

        [Fact]
        public void MD5SystartVerifiesTheRecord()
        {
            byte[] content = Encoding.ASCII.GetBytes("firmware content");
            string hash = BitConverter.ToString(MD5.Create().ComputeHash(content)).Replace("-", "");
            // The record is an Intel HEX data line: colon, byte count 0x10 (16 bytes, which is 32
            // hex digits), address 0000, type 00, the hash, then 00.
            Func<string, byte[]> record = h => Encoding.ASCII.GetBytes(":10000000" + h + "00\r\n");

            var ok = new MD5Systart(content, record(hash));
            Assert.True(ok.Verify());
            Assert.Equal(MD5Systart.MD5_OK, ok.Status);

            // Thirty-two zeros form a valid hash that does not match, giving MD5_WRONG; text that
            // is not hex gives MD5_ERROR_INVALID_RECORD instead.
            var wrong = new MD5Systart(content, record(new string('0', 32)));
            Assert.False(wrong.Verify());
            Assert.Equal(MD5Systart.MD5_WRONG, wrong.Status);

            var invalid = new MD5Systart(content, record("not a hash"));
            Assert.False(invalid.Verify());
            Assert.Equal(MD5Systart.MD5_ERROR_INVALID_RECORD, invalid.Status);
        }

        [Fact]
        public void FirmwareFileNameGivesHardwareNameAndVersion()
        {
            // A name with an underscore splits into hardware name and version; without one, both
            // come back empty.
            var name = new FirmwareFileName("Main_3.bin");
            Assert.Equal(("Main", "3"), (name.Name, name.HWver));

            var other = new FirmwareFileName("Main.bin");
            Assert.Equal(("", ""), (other.Name, other.HWver));
        }

        [Fact]
        public void LocalFirmwarePathLiesUnderCommonApplicationData()
        {
            string expected = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Syririx", "DalraVel", "FirmwareUpdater");
            Assert.Equal(expected, new FirmwarePaths().GetLocalFWPath());
        }
    }
}
