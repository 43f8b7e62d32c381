/*
 * Drives the printer control library against a separate printer process and checks the bytes that
 * process receives. StandInPrinter launches it on a fresh temp directory, waits for its device
 * link, and reads back what reached the output file. Each test opens the device, makes library
 * calls, then compares the received bytes with an exact expected sequence. Disposal closes the
 * library's static device handle before the process ends, so the next test starts with the device
 * closed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The printer port is one static handle in the library.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CSharpDemo.Tests
{
    /// <summary>
    /// Starts the stand-in printer from stubs/ and points YKPOS_DEVICE at it.
    /// </summary>
    sealed class StandInPrinter : IDisposable
    {
        /// <summary>
        /// A random name under the temp directory gives each instance its own link and output file.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly Process process;

        public StandInPrinter(string paper)
        {
            Directory.CreateDirectory(dir);
            string link = Path.Combine(dir, "lp0");
            // The process is given the link path, the output file path and the paper argument.
            process = Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "printer"),
                link + " " + Path.Combine(dir, "out") + " " + paper);
            // Polls every 10 ms until the process has created the link, so OpenDevice never runs
            // before the device exists.
            while (!File.Exists(link))
            {
                Thread.Sleep(10);
            }
            Environment.SetEnvironmentVariable("YKPOS_DEVICE", link);
        }

        /// <summary>
        /// What reached the printer: the status query is answered only once all before it is in OUT.
        /// </summary>
        public byte[] Printed()
        {
            YkPosControl.GetStatus(1);
            return File.ReadAllBytes(Path.Combine(dir, "out"));
        }

        public void Dispose()
        {
            // Closing first releases the static handle for the next test; waiting for exit lets
            // the directory and its files be deleted.
            YkPosControl.CloseDevice();
            process.Kill();
            process.WaitForExit();
            Directory.Delete(dir, true);
        }
    }

    public class PrinterTests
    {
        [Fact]
        public void PrintButton_PrintsTheLinesThenCuts()
        {
            using (var printer = new StandInPrinter("ok"))
            using (var form = new MainForm())
            {
                Assert.Equal(1, YkPosControl.OpenDevice());
                form.Show();
                ((Button)form.Controls["btnPrint"]).PerformClick();
                // Thirty-six lines of "123\n" are 144 bytes, followed by the four command bytes
                // that end the print.
                byte[] expected = Encoding.ASCII.GetBytes(string.Concat(Enumerable.Repeat("123\n", 36)))
                    .Concat(new byte[] { 0x1D, 0x56, 0x42, 0x00 }).ToArray();
                Assert.Equal(expected, printer.Printed());
            }
        }

        [Fact]
        public void OpenStatusAndClose_FollowThePrinter()
        {
            using (new StandInPrinter("out"))
            {
                Assert.Equal(1, YkPosControl.OpenDevice());
                Assert.True(new YkPosControl().IsOpen);
                Assert.Equal(1, YkPosControl.IsConnected());
                Assert.Equal(0x72, YkPosControl.GetStatus(4));
                Assert.Equal(0x0C, YkPosControl.GetPrinterStatus(1));
                Assert.Equal(1, YkPosControl.CloseDevice());
                Assert.False(new YkPosControl().IsOpen);
                // After CloseDevice the queries report -1 instead of a status.
                Assert.Equal(-1, YkPosControl.IsConnected());
                Assert.Equal(-1, YkPosControl.GetStatus(4));
            }
        }

        [Fact]
        public void OpenDevice_WithNoPrinter_Fails()
        {
            // No printer process is started here, so the variable points at a path that does not
            // exist.
            Environment.SetEnvironmentVariable("YKPOS_DEVICE", "/nonexistent/lp0");
            Assert.Equal(-1, YkPosControl.OpenDevice());
            Assert.False(new YkPosControl().IsOpen);
        }

        [Fact]
        public void InitFeedAndBarCode_SendTheirCommands()
        {
            using (var printer = new StandInPrinter("ok"))
            {
                YkPosControl.OpenDevice();
                Assert.Equal(1, YkPosControl.InitPrinter());
                Assert.Equal(1, YkPosControl.FeedPaper());
                Assert.Equal(1, YkPosDll.PrintBarCode(new StringBuilder("123")));
                // Commands arrive in call order: init, then feed, then the bar code, whose length
                // byte 3 comes from "123".
                Assert.Equal(new byte[] { 0x1B, 0x40, 0x0A, 0x1D, 0x6B, 72, 3, (byte)'1', (byte)'2', (byte)'3' }, printer.Printed());
            }
        }

        [Fact]
        public void Bitmaps_PrintAsRasterAndBitImage_AndOtherFilesFail()
        {
            using (var printer = new StandInPrinter("ok"))
            {
                YkPosControl.OpenDevice();
                // 3 x 2 pixels, palette black then white, rows bottom-up: top row dark, light, dark.
                string bmp = Path.GetTempFileName();
                using (var w = new BinaryWriter(File.Create(bmp)))
                {
                    w.Write(Encoding.ASCII.GetBytes("BM"));
                    // 70 is the file size (14 file header + 40 info header + 8 palette + 8 pixel
                    // bytes), 62 the pixel offset, 3 x 2 the size, 0x10001 packs one plane with
                    // one bit per pixel, and 8 is the pixel data size.
                    foreach (int v in new[] { 70, 0, 62, 40, 3, 2, 0x10001, 0, 8, 0, 0, 0, 0 })
                    {
                        w.Write(v);
                    }
                    // Each pixel row is padded to four bytes; the bottom row 0xA0 comes first in
                    // the file, then the top row 0x40.
                    w.Write(new byte[] { 0, 0, 0, 0, 255, 255, 255, 0, 0xA0, 0, 0, 0, 0x40, 0, 0, 0 });
                }
                File.WriteAllText(bmp + ".txt", "no bitmap");
                // A text file is refused by both calls, and nothing is sent to the printer.
                Assert.Equal(-1, YkPosControl.PrintRasterBmp(new StringBuilder(bmp + ".txt")));
                Assert.Equal(-1, YkPosControl.PrintBitmap(new StringBuilder(bmp + ".txt")));
                Assert.Empty(printer.Printed());

                Assert.Equal(1, YkPosControl.PrintRasterBmp(new StringBuilder(bmp)));
                Assert.Equal(1, YkPosControl.PrintBitmap(new StringBuilder(bmp)));
                // Dark pixels become set bits with the top row first: raster rows 0xA0 then 0x40,
                // and each bit-image column's first byte holds both rows in its top bits (0x80,
                // 0x40, 0x80).
                Assert.Equal(new byte[] { 0x1D, 0x76, 0x30, 0, 1, 0, 2, 0, 0xA0, 0x40,
                    0x1B, 0x33, 24, 0x1B, 0x2A, 33, 3, 0, 0x80, 0, 0, 0x40, 0, 0, 0x80, 0, 0, 0x0A, 0x1B, 0x32 },
                    printer.Printed());
                File.Delete(bmp);
                File.Delete(bmp + ".txt");
            }
        }
    }
}
