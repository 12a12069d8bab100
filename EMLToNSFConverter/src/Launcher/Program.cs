/*
 * Starts the application. If Util.checkPrevInstance reports another running copy, an error alert
 * is shown and Main returns before any form exists; otherwise frmMain runs the message loop.
 */
using System;
using System.Windows.Forms;
using PrinoVex.Gadgets;
using EMLToNSF_Converter;

namespace Launcher
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            if (Util.checkPrevInstance() == true)
            {
                Util.ShowAlert(AppResources.AppStrings.Company, AppResources.AppStrings.VersionedTitle, "Another instance of the same Application is running, please Close one and try again.", Choice.OK, IconType.ERROR);
                return;
            }
            Application.EnableVisualStyles();
            // Both settings must be applied before the first window is created, so they come
            // before frmMain is constructed.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMain());
        }
    }
}
