/*
 * Helpers shared by the screens: the alerts, the check for another running copy, the licence check,
 * the prerequisites check, About, the Outlook check and the ending of processes by name.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using AppResources;

namespace PrinoVex.Gadgets
{
    public enum Choice { OK, YESNO }

    public enum IconType { ERROR, INFORMATION }

    /// <summary>
    /// Which prerequisites CheckPrerequisite looks at: write access to the program's folder, the
    /// Lotus Notes client, and its COM class Lotus.NotesSession.
    /// </summary>
    public class Requisite
    {
        public bool AccessToFileSystem;
        public bool LotusNotes;
        public bool NLSXBE;
    }

    public static class Util
    {
        /// <summary>Held open, and locked, for as long as this copy runs.</summary>
        private static FileStream instanceLock;

        /// <summary>
        /// Each running copy locks one file of the user's. Mono names other programs' processes
        /// after the runtime, so looking for this program's process name would find no other copy.
        /// </summary>
        public static bool checkPrevInstance()
        {
            string lockFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Process.GetCurrentProcess().ProcessName + ".lock");
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(lockFile));
                instanceLock = new FileStream(lockFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                instanceLock.Lock(0, 1);
                return false;
            }
            catch (IOException)
            {
                return true;
            }
        }

        public static DialogResult ShowAlert(string title, string message)
        {
            return ShowAlert(title, message, Choice.OK);
        }

        public static DialogResult ShowAlert(string title, string message, Choice choice)
        {
            return Show(title, message, choice, choice == Choice.YESNO ? MessageBoxIcon.Question : MessageBoxIcon.Information);
        }

        public static DialogResult ShowAlert(string caption, string title, string message, Choice choice, IconType icon)
        {
            return Show(caption + " - " + title, message, choice, icon == IconType.ERROR ? MessageBoxIcon.Error : MessageBoxIcon.Information);
        }

        private static DialogResult Show(string caption, string message, Choice choice, MessageBoxIcon icon)
        {
            return MessageBox.Show(message, caption, choice == Choice.YESNO ? MessageBoxButtons.YesNo : MessageBoxButtons.OK, icon);
        }

        /// <summary>
        /// The licence check. This build has no activation, so every copy runs as the demo.
        /// </summary>
        public static bool IsFullVersion()
        {
            return false;
        }

        /// <summary>
        /// Shows one alert naming every missing prerequisite. When asked from the menu rather than
        /// on startup, it also says when all of them are in place.
        /// </summary>
        public static bool CheckPrerequisite(Requisite requisite, bool onStartup)
        {
            List<string> missing = new List<string>();
            if (requisite.AccessToFileSystem && !CanWrite(Application.StartupPath))
                missing.Add("Write access to the folder " + Application.StartupPath);
            if (requisite.LotusNotes && !IsLotusNotesInstalled())
                missing.Add("Lotus Notes: it is not installed or its folder is not set");
            if (requisite.NLSXBE && !IsRegistered("Lotus.NotesSession"))
                missing.Add("The Lotus Notes COM class Lotus.NotesSession is not registered");
            if (missing.Count > 0)
                ShowAlert(AppStrings.Company, AppStrings.VersionedTitle, "The following prerequisites are missing:\n- " + string.Join("\n- ", missing), Choice.OK, IconType.ERROR);
            else if (!onStartup)
                ShowAlert(AppStrings.VersionedTitle, "All prerequisites are in place.");
            return missing.Count == 0;
        }

        private static bool CanWrite(string folder)
        {
            try
            {
                string probe = Path.Combine(folder, Path.GetRandomFileName());
                File.WriteAllText(probe, "");
                File.Delete(probe);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static bool IsLotusNotesInstalled()
        {
            string configured = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["LotusNotesPath"].Value;
            return Registry.GetValue("HKEY_CURRENT_USER\\Software\\Lotus\\Notes\\Installer", "PROGDIR", null) != null
                || (!string.IsNullOrEmpty(configured) && Directory.Exists(configured));
        }

        private static bool IsRegistered(string progId)
        {
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(progId))
                return key != null;
        }

        public static void ShowAboutUs(string productName, string company, string webAddress)
        {
            ShowAlert("About " + productName, productName + " " + AppStrings.AssemblyVersion + "\n" + AppStrings.Description + "\n\n" + company + "\n" + webAddress);
        }

        public static bool IsOutlookInstalled()
        {
            return IsRegistered("Outlook.Application");
        }

        public static void FindAndKillProcess(string processName)
        {
            foreach (Process process in Process.GetProcessesByName(processName))
                process.Kill();
        }
    }
}
