/*
 * Starts the main window unless another process with the same name and executable path is already
 * running. In that case it tries to restore that process's window instead of opening a second
 * copy.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Reflection;

namespace renviRel
{
    static class Program
    {
        /// <summary>
        /// Value passed to ShowWindow to restore a window to its normal size and position.
        /// </summary>
        const int WS_SHOWNORMAL = 1;
        [DllImport("User32.dll", EntryPoint = "ShowWindow")]
        public static extern int ShowWindow(IntPtr hwnd, int nCmdShow);
        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        public static extern IntPtr FindWindow(string className, string titleName);
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            /*多进程处理方式  开始*/
            Process instance = RunningInstance();    //判断程序是否已启动，如启动则不再启动新的程序（多进程）
            if (instance == null)
            {
                Application.Run(new Main());
            }
            else
            {
                //处理已运行条件
                HandleRunningInstance(instance);
            }
            /*多进程处理方式  结束*/
        }

        /// <summary>
        /// Matches first by process name and then by full module path, so a same-named program
        /// started from another folder does not count. The current process is skipped by Id.
        /// </summary>
        private static Process RunningInstance()
        {
            Process current = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName(current.ProcessName);

            //Loop through the running processes in with the same name
            foreach (Process process in processes)
            {
                //Ignore the current process
                if (process.Id != current.Id)
                {
                    // Forward slashes become backslashes so the assembly location has the same
                    // form as the module file name.
                    if (Assembly.GetExecutingAssembly().Location.Replace("/", @"\") == process.MainModule.FileName)
                    {
                        //Return the other process instance.
                        return process;
                    }
                }
            }

            //No other instance was found, return null.
            return null;
        }

        private static void HandleRunningInstance(Process instance)
        {
            // Looks the window up by title, using the process name and no class name; a zero
            // handle means no match, and nothing is shown.
            IntPtr hwnd = FindWindow(null, instance.ProcessName);
            if (hwnd.ToInt32() != 0)
            {
                ShowWindow(hwnd, WS_SHOWNORMAL);
            }
        }
    }
}
