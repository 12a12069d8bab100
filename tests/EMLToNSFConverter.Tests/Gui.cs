/*
 * Test helpers. Gui.Run runs a test body on its own STA thread; Gui.Show runs a form's message loop
 * while a test acts on it. Dialogs answers the modal dialogs that open meanwhile, as a user would.
 * Setup puts the registry, the program's config and its first-run marker into a known state.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using EMLToNSF_Converter;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EMLToNSFConverter.Tests
{
    internal static class Gui
    {
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
        /// <summary>Under the home folder, where the folder dialog can reach them.</summary>
        public static readonly string Scratch = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "eml2nsf-tests");

        static Gui()
        {
            // The stand-ins of regsvr32.exe and IExplore.exe are found on PATH.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(Root, "stubs/bin") + ":" + Environment.GetEnvironmentVariable("PATH"));
        }

        /// <summary>What the stand-ins on PATH were asked since the last Setup.Reset.</summary>
        public static string[] StubCalls()
        {
            string calls = Environment.GetEnvironmentVariable("STUB_CALLS");
            return File.Exists(calls) ? File.ReadAllLines(calls) : new string[0];
        }

        public static void Run(Action body)
        {
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                try { body(); }
                catch (Exception e) { failure = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(TimeSpan.FromMinutes(3)))
                throw new TimeoutException("The screen did not finish");
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }

        /// <summary>Starts the main window as Launcher does and acts on it once it is shown.</summary>
        public static frmMain Main(Action<frmMain> whileShown)
        {
            frmMain main = new frmMain();
            main.Shown += (sender, e) =>
            {
                try { whileShown(main); }
                finally { if (!main.IsDisposed) main.Close(); }
            };
            Application.Run(main);
            return main;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void Click(object owner, string buttonField)
        {
            Field<Button>(owner, buttonField).PerformClick();
        }

        /// <summary>Clicks a tool bar button or a menu entry.</summary>
        public static void Choose(object owner, string itemField)
        {
            Field<ToolStripItem>(owner, itemField).PerformClick();
        }

        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                    yield return grandChild;
            }
        }

        /// <summary>Waits up to 30 s for what a program started on its own should have done.</summary>
        public static bool WaitFor(Func<bool> done)
        {
            for (int tries = 0; tries < 300 && !done(); tries++)
                Thread.Sleep(100);
            return done();
        }

        public static string TempFolder()
        {
            string folder = Path.Combine(Scratch, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }

    internal static class Setup
    {
        public static readonly string Marker = Path.Combine(Application.StartupPath, "LNPrerequisite.txt");

        static Setup()
        {
            // Mono loads appSettings once per process, so the frmMain constructor sees IsFirstRun as
            // first read; a test that wants no first run writes the marker instead.
            Config(true, "");
            Assert.Equal("true", ConfigurationManager.AppSettings["IsFirstRun"]);
            ErrorLogger.ErrorLogger.ConfigureLogging();
        }

        /// <summary>
        /// A new machine: no Notes, no COM classes, a first run ahead, no scratch folders, and a new
        /// record of the stand-ins' calls.
        /// </summary>
        public static void Reset()
        {
            // Once System.Web is loaded into a domain other than a program's first one, Mono reads
            // no appSettings there; tests that convert HTML run in a domain of their own.
            Assert.DoesNotContain(AppDomain.CurrentDomain.GetAssemblies(), assembly => assembly.GetName().Name == "System.Web");
            File.Delete(Marker);
            NotesProgramFolder(null);
            ComClass("Lotus.NotesSession", false);
            ComClass("Outlook.Application", false);
            Config(true, "");
            if (Directory.Exists(Gui.Scratch))
                Directory.Delete(Gui.Scratch, true);
            // EmlReader saves attachments under the test host's folder, and the writer removes them.
            string attachments = Path.Combine(Application.StartupPath, "Temp");
            if (Directory.Exists(attachments) && !Directory.EnumerateFileSystemEntries(attachments).Any())
                Directory.Delete(attachments);
            Environment.SetEnvironmentVariable("STUB_CALLS", Path.Combine(Path.GetTempPath(), "stub-calls-" + Guid.NewGuid().ToString("N") + ".log"));
        }

        /// <summary>Writes the config that the converter reads and writes in this test host.</summary>
        public static void Config(bool isFirstRun, string lotusNotesPath)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings["IsFirstRun"].Value = isFirstRun ? "true" : "false";
            config.AppSettings.Settings["LotusNotesPath"].Value = lotusNotesPath;
            config.Save(ConfigurationSaveMode.Modified);
        }

        public static string Setting(string key)
        {
            return ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings[key].Value;
        }

        /// <summary>Sets or, given null, removes the Notes program folder that the installer records.</summary>
        public static void NotesProgramFolder(string folder)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\Lotus\\Notes\\Installer"))
            {
                if (folder != null)
                    key.SetValue("PROGDIR", folder);
                else
                    key.DeleteValue("PROGDIR", false);
            }
        }

        /// <summary>Registers or, given null, removes a COM class with its CurVer value.</summary>
        public static void ComClass(string progId, bool registered, string curVer = null)
        {
            Registry.ClassesRoot.DeleteSubKeyTree(progId, false);
            if (registered)
                using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(progId + "\\CurVer"))
                    if (curVer != null)
                        key.SetValue("", curVer);
        }
    }

    /// <summary>
    /// Answers the topmost modal dialog of this thread: an alert with Answer (its text is kept), the
    /// Notes path dialog by Browse (when Folder is set and the box is empty) and then Save, a folder
    /// dialog by choosing Folder, a file dialog by typing Files and clicking Open.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        public readonly List<string> Alerts = new List<string>();
        public DialogResult Answer = DialogResult.OK;
        public string Folder;
        public string Files;
        private readonly HashSet<Form> acting = new HashSet<Form>();
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };

        public Dialogs()
        {
            timer.Tick += (sender, e) => Tick();
            timer.Start();
        }

        private void Tick()
        {
            Form form = Application.OpenForms.Cast<Form>().LastOrDefault(open => open.Modal);
            if (form == null || acting.Contains(form))
                return;
            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            if (text != null)
            {
                Alerts.Add((string)text.GetValue(form));
                form.DialogResult = Answer;
                return;
            }
            acting.Add(form);
            form.BeginInvoke((Action)(() =>
            {
                try { Act(form); }
                finally { acting.Remove(form); }
            }));
        }

        private void Act(Form form)
        {
            LotusNotesPath notesPath = form as LotusNotesPath;
            TreeView folders = Gui.All(form).OfType<TreeView>().FirstOrDefault();
            ComboBox fileName = Gui.All(form).OfType<ComboBox>().FirstOrDefault(box => box.DropDownStyle == ComboBoxStyle.DropDown);
            if (notesPath != null)
                Press(form, notesPath.LotusNotesPathTextBox.Text == "" && Folder != null ? "Browse" : "Save");
            else if (folders != null)
            {
                folders.GetType().GetProperty("SelectedPath").SetValue(folders, Folder);
                Press(form, "OK");
            }
            else if (fileName != null)
            {
                fileName.Text = Files;
                Press(form, "Open");
            }
        }

        private static void Press(Form form, string text)
        {
            Gui.All(form).OfType<Button>().First(button => button.Text.Replace("&", "") == text).PerformClick();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
