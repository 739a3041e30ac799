/*
 * Opens the window only when this process is the first to create the named mutex; a second launch
 * finds it already owned, shows a notice and returns without a window. The mutex is released once
 * the message loop ends.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace IEPelbetor
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            bool createNew;
            System.Threading.Mutex mutex = new System.Threading.Mutex(true, "com.galdebex.iecarppvs", out createNew);
            if (createNew)
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new iecarpp());
                mutex.ReleaseMutex();
            }
            else
            {
                MessageBox.Show("已经启动了一个程序，请先退出！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Application.Exit();
            }
        }
    }
}
