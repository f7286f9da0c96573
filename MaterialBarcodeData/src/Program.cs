/*
 * Entry point: checks the app settings, sets the integrated database mode flag and runs MBDForm as
 * the main window.
 */
using System;
using System.Windows.Forms;
using System.Configuration;

namespace MaterialBarcodeData
{
    static class Program
    {
        /// <summary>
        /// 應用程式的主進入點。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Exits with no window or message only when both connection string keys are absent;
            // either one is enough to continue.
            if (ConfigurationManager.AppSettings["MicroConnstring"] == null && ConfigurationManager.AppSettings["MainConnstring"] == null)
            {
                return;
            }

            if ((ConfigurationManager.AppSettings["IntegratedDbMode"]) != null)
            {
                // Only the exact value Y gives true, so y or Yes give false; a missing key leaves
                // the flag as it was.
                Common.Mtd.IntegratedDbMode = (ConfigurationManager.AppSettings["IntegratedDbMode"] == "Y" ? true : false);
            }
           

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MBDForm());
        }
    }
}
