/*
 * Declares the entry points of YkPosdll.dll with the stdcall convention and wraps them in static
 * methods that return the native int unchanged. Text and paths travel as StringBuilder, marshalled
 * as null-terminated ANSI strings. Several wrappers supply fixed argument values that callers
 * never see. The library is loaded on the first call. If it or an entry point is missing, that
 * call throws DllNotFoundException or EntryPointNotFoundException instead of returning a negative
 * code.
 */
using System.Text;
using System.Runtime.InteropServices;


namespace CSharpDemo
{
    /// <summary>
    /// YkOpenDevice is the only import declared public, so every other native call has to go
    /// through a wrapper below.
    /// </summary>
    class YkPosDll
    {
        /// <summary>
        /// 打开打印机
        /// </summary>
        /// <param name="iport">端口参数</param>
        /// <param name="baud">波特率</param>
        /// <returns>打开成功返回1，失败返回负值</returns>
        [DllImport("YkPosdll.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int YkOpenDevice(int iport, int baud);

        /// <summary>
        /// 关闭打印机
        /// </summary>
        /// <returns>1,关闭打印机 小于 0 则没有关闭打印机</returns>
        [DllImport("YkPosdll.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int YkCloseDevice();

        /// <summary>
        /// 检查连接
        /// </summary>
        /// <returns>成功返回1,失败返回负值</returns>
        [DllImport("YkPosdll.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int YkIsConnected();

        /// <summary>
        /// 设置打印机
        /// </summary>
        /// <returns>成功返回1,失败返回负值</returns>
        [DllImport("YkPosdll.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int YkInitPrinter();

        /// <summary>
        /// 打印字符
        /// </summary>
        /// <param name="pstr">指向字符串的指针,字符串应为很ASII字符，以0结束</param>
        /// <returns>成功返回1,失败返回负值</returns>
        [DllImport("YkPosdll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int YkPrintStr([MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder pstr);

        /// <summary>
        ///  走纸
        /// </summary>
        /// <returns>成功返回1,失败返回负值(大于75000步将返回失败)</returns>
        [DllImport("YkPosdll.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int YkFeedPaper();

        /// <summary>
        /// 获取状态(实时命令)
        /// </summary>
        /// <param name="n">命令参数为以下值: 1 打印机ID指令 2 打印机类型指令 3 打印机状态指令 4 手动走纸指令 </param>
        /// <returns>成功返回1,失败返回负值</returns>
        [DllImport("YkPosdll.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int YkGetStatus(byte n);
        /// <summary>
        /// 获取打印机状态
        /// </summary>
        /// <returns>成功返回1,失败返回负值</returns>
        [DllImport("YkPosdll.dll", CallingConvention = CallingConvention.StdCall)] 
        private static extern int YkGetPrinterStatus(byte n);

        /// <summary>
        /// 打印BMP位图数据
        /// </summary>
        /// <param name="pBmpFile">BMP文件路径</param>
        /// <returns>成功返回1,失败返回负值</returns>
        [DllImport("YkPosdll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int YkPrintRasterBmp([MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder pBmpFile);

        
        /// <summary>
        /// Takes a BMP path plus an int m; its only caller, PrintBitmap, always passes 33.
        /// </summary>
        [DllImport("YkPosdll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int YkPrintBitmap([MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder pBmpFile, int m);

        /// <summary>
        /// 打印条码
        /// </summary>
        [DllImport("YkPosdll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int YkPrintBarCode(int m, int n, [MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder barcode);

        /// <summary>
        /// 切纸
        /// </summary>
        [DllImport("YkPosdll.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int YkCutPaper(int m, int n);

        /// <summary>
        /// 打开打印机
        /// </summary>
        public static int OpenDevice()
        {
            int retval;
            // Port and baud are fixed at 13 and 0 and passed through as they are, so reaching the
            // printer differently means editing these numbers. YkPosControl marks the device open
            // only when this returns 1.
            retval = YkOpenDevice(13, 0);
            return retval;

        }

        /// <summary>
        /// 关闭打印机
        /// </summary>
        public static int CloseDevice()
        {
            int retval;
            // A negative result is passed back without checks, and YkPosControl then keeps its
            // open flag set.
            retval = YkCloseDevice();
            return retval;
        }

        /// <summary>
        /// 检查连接
        /// </summary>
        /// <returns>成功返回1,失败返回负值</returns>
        public static int IsConnected()
        {
            int retval;
            retval = YkIsConnected();
            return retval;
        }

        /// <summary>
        /// 设置打印机
        /// </summary>
        /// <returns>成功返回1,失败返回负值</returns>
        public static int InitPrinter()
        {
            int retval;
            retval = YkInitPrinter();
            return retval;
        }

        /// <summary>
        /// 打印字符
        /// </summary>
        /// <param name="pstr">打印字符串</param>
        /// <returns>成功返回1,失败返回负值</returns>
        public static int PrintStr([MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder pstr)
        {
            int retval;
            // The text is converted to ANSI and null-terminated at the call, so an embedded null
            // character ends what the native side reads. MainForm passes repeated lines of 123 and
            // then calls CutPaper.
            retval = YkPrintStr(pstr);
            return retval;
        }

        /// <summary>
        /// 打印BMP图片
        /// </summary>
        /// <param name="pBmpFile">BMP图片存放路径</param>
        /// <returns>成功返回1,失败返回负值</returns>
        public static int PrintRasterBmp([MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder pBmpFile)
        {
            int retval;
            // The path goes out as an ANSI string, and the native result comes back unchanged.
            retval = YkPrintRasterBmp(pBmpFile);
            return retval;
        }

        /// <summary>
        /// 打印BMP图片
        /// </summary>
        public static int PrintBitmap([MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder pBmpFile)
        {
            int retval;
            // 33 is sent as the second native argument on every call, so callers cannot choose it.
            retval = YkPrintBitmap(pBmpFile,33);
            return retval;
        }

        /// <summary>
        /// 走纸
        /// </summary>
        /// <returns>成功返回1,失败返回负值(大于75000步将返回失败)</returns>
        public static int FeedPaper()
        {
            int retval;
            retval = YkFeedPaper();
            return retval;
        }

        /// <summary>
        /// 获取状态(实时命令)
        /// </summary>
        /// <param name="n">命令参数为以下值: 1 打印机ID指令 2 打印机类型指令 3 打印机状态指令 4 手动走纸指令</param>
        public static int GetStatus(byte n)
        {
            int retval;
            // n is forwarded unchanged. MainForm queries 1 to 4 and masks each result. It treats
            // only a positive fourth result as a reading: any bit of 0x60 reports paper out, and
            // any bit of 0x0C reports paper nearly out.
            retval = YkGetStatus(n);
            return retval;
        }
        /// <summary>
        /// 获取打印机状态
        /// </summary>
        public static int GetPrinterStatus(byte n)
        {
            int retval;
            retval = YkGetPrinterStatus(n);
            return retval;
        }

        /// <summary>
        /// 打印条码
        /// </summary>
        public static int PrintBarCode([MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder barcode)
        { 
            int retval;
            // Length counts managed characters, which equals the ANSI bytes sent only when each
            // character converts to one byte. A null barcode throws here, before any native call.
            int n = barcode.Length;
            // 72 is a fixed first argument, so callers supply only the barcode text.
            retval = YkPrintBarCode(72, n, barcode);
            return retval; 
        }

        /// <summary>
        /// 切纸
        /// </summary>
        public static int CutPaper()
        {
            int retval;
            // Both cut arguments are fixed at 66 and 0. MainForm calls this right after PrintStr
            // and ignores both return codes.
            retval = YkCutPaper(66, 0);
            return retval;
        }

    }
}
