/*
 * Before its own controls are built, the constructor finds the Notes program folder from the
 * config file, the registry or a prompt. It copies support libraries into that folder, registers
 * one of them with regsvr32, then shows a splash and runs a prerequisite check. After loading, the
 * form swaps two screens in MainPanel: a welcome control kept in a field for the whole run, and a
 * selection control made afresh each time Open is used. Home and Open enable and disable each
 * other, so only one screen is shown at a time. Other handlers open web pages or the help PDF, and
 * closing may ask for confirmation and then end processes named after this assembly.
 */
using EMLToNSF_Converter;
using Microsoft.Win32;
using PrinoVex.Gadgets;
using PrinoVex.UIFramework;
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace EMLToNSF_Converter
{
    public partial class frmMain : Form
    {
        private System.ComponentModel.IContainer components;
        internal MenuStrip mainMenu;
        private ToolStripMenuItem fileMenuItem;
        private ToolStripMenuItem helpMenuItem;
        private TableLayoutPanel mainTableLayoutPanel;
        private Panel toolBarPanel;
        internal ToolStrip toolBar;
        private ToolStripButton homeButton;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton openButton;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton supportButton;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton buyButton;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton helpButton;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton exitButton;
        /// <summary>
        /// Host for the current screen; ShowSelection and HomeButton_Click clear it before adding
        /// the next control, so it holds one screen at a time.
        /// </summary>
        public Panel MainPanel;
        private ToolStripMenuItem openMenuItem;
        private ToolStripMenuItem exitMenuItem;
        private ToolStripMenuItem supportMenuItem;
        private ToolStripMenuItem helpContentsMenuItem;
        private ToolStripMenuItem buyOnlineMenuItem;
        private ToolStripMenuItem aboutMenuItem;
        private ToolStripMenuItem productPageMenuItem;
        private ToolStripMenuItem prerequisitesMenuItem;
        private ToolStripMenuItem registerMenuItem;
        /// <summary>
        /// Created once by ShowWelcome during Load and reused by HomeButton_Click, so it is null
        /// until the form has loaded; clearing MainPanel takes it off the panel without disposing
        /// it.
        /// </summary>
        private WelCome welcomeControl;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public frmMain()
        {
            components = null;
            welcomeControl = null;
            // Setup failures are only logged, so the splash, InitializeComponent and title logic
            // below still run and the window opens even when the Notes setup throws.
            try
            {
                string environmentVariable;
                // The marker beside the executable is written once a non-empty Notes path has been
                // found and registration attempted; while it exists, the whole setup block is
                // skipped on later starts.
                string markerPath = System.Windows.Forms.Application.StartupPath + "\\LNPrerequisite.txt";
                FileInfo fileInfo = new FileInfo(markerPath);
                
                ErrorLogger.ErrorLogger.ConfigureLogging();
                try
                {
                    // The inner try keeps a failure in this logging from stopping setup. "AMD64"
                    // gives IndexOf 3 and logs 64bit, "x86" gives -1 and logs 32bit, and a missing
                    // variable logs neither line.
                    environmentVariable = System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");
                    ErrorLogger.ErrorLogger.LogInformation("MACHINE INFORMATION");
                    ErrorLogger.ErrorLogger.LogInformation("OS VERSION" + System.Environment.OSVersion);
                    if (!string.IsNullOrEmpty(environmentVariable))
                    {
                        if (environmentVariable.IndexOf("64") > 0)
                        {
                            ErrorLogger.ErrorLogger.LogInformation("Windows operating system 64bit \n");
                        }
                        else
                        {
                            ErrorLogger.ErrorLogger.LogInformation("Windows operating system 32bit \n");
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    ErrorLogger.ErrorLogger.LogInformation(ex.Message ?? "");
                }
                if (!fileInfo.Exists)
                {
                    // ToUpper makes the flag case-insensitive, so "True" and "TRUE" both match. A
                    // missing IsFirstRun key throws here, and the outer catch then logs it and
                    // skips the rest of setup.
                    string upper = ConfigurationManager.AppSettings["IsFirstRun"].ToUpper();
                    if (upper == "TRUE")
                    {
                        // Registry.GetValue gives null here both when the key and when the value
                        // is absent, and null sends control to the prompt branch.
                        object programFolder = Registry.GetValue("HKEY_CURRENT_USER\\Software\\Lotus\\Notes\\Installer", "PROGDIR", null);
                        if (programFolder != null)
                        {
                            // The path and IsFirstRun=false are written to the executable's config
                            // file in one save, so the flag turns false in the same write that
                            // stores the registry path.
                            Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                            configuration.AppSettings.Settings["LotusNotesPath"].Value = programFolder.ToString();
                            configuration.AppSettings.Settings["IsFirstRun"].Value = "false";
                            configuration.Save(ConfigurationSaveMode.Modified);
                            // The cached appSettings section is refreshed, but Mono's refresh
                            // reloads nothing, so the read of LotusNotesPath below goes to the
                            // saved file itself.
                            ConfigurationManager.RefreshSection("appSettings");
                        }
                        else
                        {
                            // The modal dialog's text box value is stored as-is, even when empty,
                            // and IsFirstRun is set to false either way.
                            LotusNotesPath lotusNotesPath = new LotusNotesPath();
                            lotusNotesPath.ShowDialog();
                            Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                            configuration.AppSettings.Settings["LotusNotesPath"].Value = lotusNotesPath.LotusNotesPathTextBox.Text;
                            configuration.AppSettings.Settings["IsFirstRun"].Value = "false";
                            configuration.Save(ConfigurationSaveMode.Modified);
                            ConfigurationManager.RefreshSection("appSettings");
                        }
                    }
                    // The path is read from the saved file rather than from cached appSettings, so
                    // a value written just above is seen in this run. The marker is created after
                    // RegisterLotusCom whatever it returns.
                    string path = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["LotusNotesPath"].Value;
                    if (!string.IsNullOrEmpty(path))
                    {
                        this.RegisterLotusCom(path);
                        fileInfo.Create().Close();
                    }
                }
            }
            catch (System.Exception ex)
            {
                ErrorLogger.ErrorLogger.LogException("frmMain::", "frmmain()", ex);
            }
            // Splash and the startup prerequisite check run before InitializeComponent, so they
            // happen before this form's controls exist; the buy controls touched below need
            // InitializeComponent to have run first.
            this.ShowSplash();
            this.InitializeComponent();
            // The title gets a Full or Demo suffix after the version. Buying is enabled here only
            // for the demo, and FrmMain_Load disables it for the full version, so both places set
            // the buy controls.
            if (Util.IsFullVersion())
            {
                this.Text = AppResources.AppStrings.Title + " " + AppResources.AppStrings.AssemblyVersion + " - Full Version";
            }
            else
            {
                this.Text = AppResources.AppStrings.Title + " " + AppResources.AppStrings.AssemblyVersion + " - Demo Version";
                this.buyButton.Enabled = true;
                this.buyOnlineMenuItem.Enabled = true;
            }
        }

        private void ShowSplash()
        {
            try
            {
                // The splash is shown modeless, forced to full opacity and painted before the
                // fixed wait below.
                Spash spash = new Spash();
                spash.Show();
                spash.Opacity = 1.0;
                spash.Update();
                Application.DoEvents();
                // The UI thread sleeps for a fixed 3000 ms, so the splash is painted once by
                // DoEvents and then receives no further messages until it closes.
                Thread.Sleep(3000);
                spash.Close();
                // The startup check runs only after the splash has closed; true marks it as the
                // startup call, while the Prerequisites menu passes false.
                this.CheckPrerequisites(true);
            }
            catch (System.Exception ex)
            {
                ErrorLogger.ErrorLogger.LogException("frmoutlookToMbox", "FormMain_load", ex);
            }
        }
        private void CheckPrerequisites(bool onStartup)
        {
            try
            {
                // One call asks for file system access, Notes and NLSXBE to be checked, and
                // onStartup is passed through unchanged.
                Util.CheckPrerequisite(new Requisite()
                {
                    AccessToFileSystem = true,
                    LotusNotes = true,
                    NLSXBE = true
                }, onStartup);
               System.Windows.Forms. Application.DoEvents();
            }
            catch (System.Exception ex)
            {
                ErrorLogger.ErrorLogger.LogException("FrmMain::", "checkPrerequisite", ex);
            }
        }

        private void FrmMain_Load(object sender, System.EventArgs e)
        {
            bool isFullVersion;
            // In the demo, a notice is shown before the welcome screen appears; the full version
            // turns the buy button and menu item off. The welcome screen is added last in either
            // case.
            if (!Util.IsFullVersion())
                Util.ShowAlert(AppResources.AppStrings.VersionedTitle, AppResources.AppStrings.DemoNotice);
            isFullVersion = Util.IsFullVersion();
            if (isFullVersion)
            {
                try
                {
                    buyButton.Enabled = false;
                    buyOnlineMenuItem.Enabled = false;
                }
                catch (System.Exception)
                {
                }
            }
            ShowWelcome(sender, e);
        }

        private void ShowWelcome(object sender, System.EventArgs e)
        {
            try
            {
                // Only FrmMain_Load calls this, so the link handlers are attached once; the
                // control it builds is kept in welcomeControl for Home to re-add.
                welcomeControl = new WelCome();
                welcomeControl.FirstLink = AppResources.AppStrings.Description;
                welcomeControl.FirstLinkText = "Convert EML(s) to Lotus Notes(.NSF) file.";
                welcomeControl.SecondLinkText = "Read about EML to NSF Converter and its usage.";
                welcomeControl.Dock = DockStyle.Fill;
                // The product link opens the selection screen like Open does, and the help link
                // opens the PDF guide.
                welcomeControl.SendProductLinkEvent += new WelCome.SendEventHandler(this.WelcomeControl_SendProductLinkEvent);
                welcomeControl.SendHelpLinkEvent += new WelCome.SendEventHandler(this.WelcomeControl_SendHelpLinkEvent);
                MainPanel.Controls.Add(welcomeControl);
                // Home is disabled while the welcome screen is showing. ShowSelection and
                // HomeButton_Click switch it back and forth.
                homeButton.Enabled = false;
            }
            catch (System.Exception ex)
            {
                ErrorLogger.ErrorLogger.LogException("FrmMain::", "mnu_support_Click", ex);
            }
        }

        private void ShowSelection()
        {
            // A new selection control is created on every open. Home disposes the earlier one when
            // it takes it off the panel.
            SelectionUserControl selectionUserControl = new SelectionUserControl(this);
            // Home is enabled and both Open entries are disabled, so a second selection control
            // can't be stacked while one is shown; HomeButton_Click reverses all three. Clearing
            // the panel removes the welcome control without disposing it.
            homeButton.Enabled = true;
            openMenuItem.Enabled = false;
            MainPanel.Controls.Clear();
            MainPanel.Controls.Add(selectionUserControl);
            openButton.Enabled = false;
        }

        private void WelcomeControl_SendProductLinkEvent(object sender, LinkEventArgs e)
        {
            try
            {
                ShowSelection();
            }
            catch (System.Exception ex)
            {
                ErrorLogger.ErrorLogger.LogException("FrmMain", "WelCome_SendProductLinkEvent", ex);
            }
        }

        private void WelcomeControl_SendHelpLinkEvent(object sender, LinkEventArgs e)
        {
            try
            {
                // Help errors are caught inside ShowHelp as well, so this outer catch only sees
                // failures before that call.
                ShowHelp();
            }
            catch (System.Exception ex)
            {
                ErrorLogger.ErrorLogger.LogException("ObjWelCome_SendHelpLinkEvent", "FrmMain_Load", ex);
            }
        }

        private void ShowHelp()
        {
            try
            {
                // A failure to open the PDF is logged, not shown to the user.
                Help.ShowHelp(this, "Help.pdf");
            }
            catch (System.Exception ex)
            {
                ErrorLogger.ErrorLogger.LogException("ObjWelCome_SendHelpLinkEvent", "showHelp", ex);
            }
        }

        private void SupportButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The support page is opened by starting the browser executable with the address
                // as its argument; if the browser isn't found, Process.Start throws and the
                // failure is only logged. SupportMenuItem_Click does the same.
                Process.Start("IExplore.exe", "http://messenger.providesupport.com/messenger/example-support.html");
            }
            catch (System.Exception ex)
            {
                ErrorLogger.ErrorLogger.LogException("FrmMain::", "mnu_support_Click", ex);
            }
        }

        private void SupportMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                Process.Start("IExplore.exe", "http://messenger.providesupport.com/messenger/example-support.html");
            }
            catch (System.Exception ex)
            {
                ErrorLogger.ErrorLogger.LogException("FrmMain::", "supportToolStripMenuItem_Click", ex);
            }
        }

        private void ExitMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Close raises FrmMain_FormClosing, which can cancel it; ExitButton_Click takes
                // the same path without its own try.
                Close();
            }
            catch (System.Exception ex)
            {
                ErrorLogger.ErrorLogger.LogException("FrmMain::", "exitToolStripMenuItem_Click", ex);
            }
        }

        private void OpenMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                ShowSelection();
            }
            catch (System.Exception ex)
            {
                ErrorLogger.ErrorLogger.LogException("FrmMain::", "exitToolStripMenuItem_Click", ex);
            }
        }

        private void FrmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void AboutMenuItem_Click(object sender, System.EventArgs e)
        {
            // No try here, unlike the other menu handlers, so an exception from ShowAboutUs is not
            // logged by this form.
            Util.ShowAboutUs(AppResources.AppStrings.ProductName, AppResources.AppStrings.Company, "www.vendor.example");
        }

        private void BuyOnlineMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Opens the same order page as BuyButton_Click; the constructor and Load decide
                // whether this entry is enabled.
                Process.Start("IExplore.exe", "http://www.vendor.example/eml-to-nsf-converter/order-now.html");
            }
            catch (System.Exception ex)
            {
                ErrorLogger.ErrorLogger.LogException("FrmMain::", "buyOnlineToolStripMenuItem_Click", ex);
            }
        }

        private void ProductPageMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Same browser launch as the other link handlers, pointed at the product page.
                Process.Start("IExplore.exe", "http://www.vendor.example/eml-to-nsf-converter");
            }
            catch (System.Exception ex)
            {
                ErrorLogger.ErrorLogger.LogException("FrmMain::", "buyOnlineToolStripMenuItem_Click", ex);
            }
        }

        private void HelpContentsMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Mono's ShowHelp does nothing when given a HelpNavigator, so the guide is opened plainly.
                Help.ShowHelp(this, "Help.pdf");
            }
            catch (System.Exception ex)
            {
                ErrorLogger.ErrorLogger.LogException("FrmMain::", "contentsToolStripMenuItem_Click", ex);
            }
        }

        private void BuyButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                Process.Start("IExplore.exe", "http://www.vendor.example/eml-to-nsf-converter/order-now.html");
            }
            catch (System.Exception ex)
            {
                ErrorLogger.ErrorLogger.LogException("FrmMain::", "mnu_buy_Click", ex);
            }
        }

        private void HelpButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Mono's ShowHelp does nothing when given a HelpNavigator, so the guide is opened plainly.
                Help.ShowHelp(this, "Help.pdf");
            }
            catch (System.Exception ex)
            {
                ErrorLogger.ErrorLogger.LogException("FrmMain::", "mnu_help_Click", ex);
            }
        }

        private void ExitButton_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void HomeButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Reverses ShowSelection: Open and its menu entry come back, Home is disabled
                // until another screen is opened.
                openButton.Enabled = true;
                homeButton.Enabled = false;
                // The welcome control is re-added, not recreated, so the text and handlers set in
                // ShowWelcome are kept. The selection screen it replaces is disposed.
                foreach (SelectionUserControl selection in MainPanel.Controls.OfType<SelectionUserControl>().ToList())
                    selection.Dispose();
                MainPanel.Controls.Clear();
                MainPanel.Controls.Add(welcomeControl);
                openMenuItem.Enabled = true;
            }
            catch (System.Exception ex)
            {
                ErrorLogger.ErrorLogger.LogException("MainForm", "doSplash", ex);
            }
        }

        private void OpenButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                ShowSelection();
            }
            catch (System.Exception ex)
            {
                ErrorLogger.ErrorLogger.LogException("MainForm", " mnu_open_Click", ex);
            }
        }

        private void MainPanel_Paint(object sender, PaintEventArgs e)
        {
        }

        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Confirmation and process cleanup happen only when Util reports Outlook
                // installed; otherwise the form closes without asking. The prompt text comes from
                // the CANCEL_PREV app setting.
                if (Util.IsOutlookInstalled())
                {
                    if (Util.ShowAlert(AppResources.AppStrings.VersionedTitle, ConfigurationManager.AppSettings["CANCEL_PREV"], Choice.YESNO) == DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }
                    // GetName().Name is the simple assembly name, without path or extension, and
                    // processes matching it are handed to Util.FindAndKillProcess after the user
                    // answers Yes.
                    string name = Assembly.GetExecutingAssembly().GetName().Name;
                    Util.FindAndKillProcess(name);
                }
            }
            catch (System.Exception ex)
            {
                // An exception here is logged and the close goes ahead, since e.Cancel is set only
                // on a No answer.
                ErrorLogger.ErrorLogger.LogException("MainForm", "doSplash", ex);
            }
        }

        private void PrerequisitesMenuItem_Click(object sender, System.EventArgs e)
        {
            // Called from the menu, the check gets false, unlike the startup call made from
            // ShowSplash.
            this.CheckPrerequisites(false);
        }

        private void RegisterMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Read from the file, as the cached appSettings may predate a save in this run.
                KeyValueConfigurationCollection settings = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings;
                // A missing IsFirstRun key throws here, and the catch below logs it without
                // registering anything.
                string upper = settings["IsFirstRun"].Value.ToUpper();
                // Only on a first run is the user asked for the Notes folder. The dialog's Save
                // stores the choice, and the path below is read from what is stored.
                if (upper == "TRUE")
                {
                    LotusNotesPath lotusNotesPath = new LotusNotesPath();
                    lotusNotesPath.ShowDialog();
                }
                string path = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["LotusNotesPath"].Value;
                // Registration runs on every use of this menu, not only the first, and no marker
                // file is written here. The success alert shows only when RegisterLotusCom returns
                // true; a failure shows nothing, as its errors are only logged.
                if (!string.IsNullOrEmpty(path) && this.RegisterLotusCom(path))
                {
                    Util.ShowAlert(AppResources.AppStrings.VersionedTitle, "Lotus COM registered successfully.", Choice.OK);
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            catch (System.Exception ex)
            {
                ErrorLogger.ErrorLogger.LogException("frmMain::", "registerToolStripMenuItem_Click()", ex);
            }
        }

        private bool RegisterLotusCom(string lotusNotesPath)
        {
            try
            {
                ErrorLogger.ErrorLogger.LogInformation("------------- Copying the DLL ------------------------- ");
                // Each file is copied from the executable's folder into the Notes folder only if
                // it exists there, overwriting any earlier copy, so a missing file is skipped and
                // registration still goes ahead.
                string startupPath = System.Windows.Forms.Application.StartupPath;
                ErrorLogger.ErrorLogger.LogInformation("App Path1::" + startupPath);
                ErrorLogger.ErrorLogger.LogInformation("Root Path1::" + lotusNotesPath);
                if (System.IO.File.Exists(System.IO.Path.Combine(startupPath, "ChilkatRelDll.lib")))
                    System.IO.File.Copy(System.IO.Path.Combine(startupPath, "ChilkatRelDll.lib"), System.IO.Path.Combine(lotusNotesPath, "ChilkatRelDll.lib"), true);
                ErrorLogger.ErrorLogger.LogInformation("App Path2::" + startupPath);
                ErrorLogger.ErrorLogger.LogInformation("Root Path2::" + lotusNotesPath);
                if (File.Exists(System.IO.Path.Combine(startupPath, "CkBaseRelDll.lib")))
                    File.Copy(System.IO.Path.Combine(startupPath, "CkBaseRelDll.lib"), System.IO.Path.Combine(lotusNotesPath, "CkBaseRelDll.lib"), true);
                ErrorLogger.ErrorLogger.LogInformation("App Path2::" + startupPath);
                ErrorLogger.ErrorLogger.LogInformation("Root Path2::" + lotusNotesPath);
                if (System.IO.File.Exists(System.IO.Path.Combine(startupPath, "lcppn.dll")))
                    System.IO.File.Copy(System.IO.Path.Combine(startupPath, "lcppn.dll"), System.IO.Path.Combine(lotusNotesPath, "lcppn.dll"), true);
                // The writer library copy has its own try, so a failed copy is logged and
                // registration is still tried on whatever copy already sits in the Notes folder.
                try
                {
                    if (System.IO.File.Exists(System.IO.Path.Combine(startupPath, "PrinoVexLNWriter.dll")))
                        System.IO.File.Copy(System.IO.Path.Combine(startupPath, "PrinoVexLNWriter.dll"), System.IO.Path.Combine(lotusNotesPath, "PrinoVexLNWriter.dll"), true);
                    ErrorLogger.ErrorLogger.LogInformation("App Path::" + startupPath);
                    ErrorLogger.ErrorLogger.LogInformation("Root Path::" + lotusNotesPath);
                }
                catch (System.Exception ex)
                {
                    ErrorLogger.ErrorLogger.LogException("MainForm Class ::", " RegisterLNCOM() :: ", ex);
                }
                ErrorLogger.ErrorLogger.LogInformation("LN Path::" + lotusNotesPath);
                // The result is regsvr32's outcome for the copy in the Notes folder; an exception
                // in the unguarded copies above returns false without registering.
                if (this.RegisterComDll(System.IO.Path.Combine(lotusNotesPath, "PrinoVexLNWriter.dll")))
                    return true;
            }
            catch (System.Exception ex)
            {
                ErrorLogger.ErrorLogger.LogException("MainForm Class ::", "RegisterLNCOM() :: ", ex);
                return false;
            }
            return false;
        }

        private bool RegisterComDll(string dllPath)
        {
            try
            {
                // Path.Combine returns dllPath unchanged when it is rooted, so for a Notes path
                // C:\Notes the arguments become /s "C:\Notes\<library>.dll", with quotes that keep
                // spaces intact; a relative Notes path is resolved under the startup folder
                // instead.
                string fullPath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, dllPath);
                ErrorLogger.ErrorLogger.LogInformation("Dll Name::" + dllPath);
                // /s runs regsvr32 silently, so it shows no message box and only its exit code
                // reports the outcome.
                string arguments = "/s \"" + fullPath + "\"";
                Process process = new Process();
                process.StartInfo.FileName = "regsvr32.exe";
                process.StartInfo.Arguments = arguments;
                // UseShellExecute must be false for CreateNoWindow and output redirection to
                // apply, so no console window appears.
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.Start();
                // This blocks the UI thread until regsvr32 exits. True means that it exited with
                // code 0, that is, registration worked.
                process.WaitForExit();
                bool registered = process.ExitCode == 0;
                process.Close();
                return registered;
            }
            catch (System.Exception ex)
            {
                ErrorLogger.ErrorLogger.LogException("frmMain::", "RegisterCOMdll()", ex);
                // Failure to start or wait on regsvr32 is logged and returned as false, the same
                // result as a non-zero exit code.
                return false;
            }
        }
    }
}
