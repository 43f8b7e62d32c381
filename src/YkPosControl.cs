/*
 * Forwards each printer operation to YkPosDll and returns its result unchanged. The only addition
 * is an open flag, which OpenDevice and CloseDevice update from the native return code. Every
 * method is static, so callers such as MainForm use the class without creating an instance.
 */
using System.Text;

namespace CSharpDemo
{
    class YkPosControl
    {
        /// <summary>
        /// This flag is shared by all callers and starts false. It reflects only calls made through
        /// this class, not a state read from the printer.
        /// </summary>
        private static bool bIsOpen = false;
        public bool IsOpen { get { return bIsOpen; } }

        /// <summary>
        /// 打开打印机
        /// </summary>
        /// <returns>成功返回1，失败返回负值</returns>
        public static int OpenDevice()
        {
            int retval;
            retval = YkPosDll.OpenDevice();
            // Only an exact 1 counts as success; any other value leaves the flag as it was.
            if (retval == 1)
            {
                bIsOpen = true;
            }
            return retval;
        }

        public static int CloseDevice()
        {
            int retval;
            retval = YkPosDll.CloseDevice();
            // A close that returns anything but 1 leaves the flag true if it was set.
            if (retval == 1)
            {
                bIsOpen = false;
            }
            return retval;
        }

        public static int InitPrinter()
        {
            return YkPosDll.InitPrinter();
        }

        public static int PrintStr(System.Text.StringBuilder pstr)
        {
            return YkPosDll.PrintStr(pstr);
        }

        public static int IsConnected()
        {
            return YkPosDll.IsConnected();
        }

        public static int FeedPaper()
        {
            return YkPosDll.FeedPaper();
        }

        public static int GetStatus(byte n)
        {
            return YkPosDll.GetStatus(n);
        }

        public static int GetPrinterStatus(byte n)
        {
            return YkPosDll.GetPrinterStatus(n);
        }

        public static int PrintRasterBmp(System.Text.StringBuilder pBmpFile)
        {
            return YkPosDll.PrintRasterBmp(pBmpFile);
        }

        public static int PrintBitmap(System.Text.StringBuilder pBmpFile)
        {
            return YkPosDll.PrintBitmap(pBmpFile);
        }
        public static int CutPaper()
        {
            return YkPosDll.CutPaper();
        }
    }
}
