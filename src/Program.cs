/*
 * Runs the Windows Forms message loop with MainForm as the application's main window.
 */
using System;
using System.Windows.Forms;

namespace CSharpDemo
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
