/*
 * Drives frmMain as a user would. Each test runs on an STA thread through Gui.Run, shows the
 * window with Gui.Main and acts inside its Shown handler, while a Dialogs timer answers modal
 * dialogs. Results are checked after the message loop ends, through the alert texts Dialogs
 * collected, the saved settings, the first-run marker and the call record of the programs found on
 * PATH. The constructor resets the machine and makes a scratch folder that serves as the Notes
 * folder; Dispose resets again.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AppResources;
using EMLToNSF_Converter;
using PrinoVex.UIFramework;
using Xunit;

namespace EMLToNSFConverter.Tests
{
    /// <summary>The main window's jobs, each from where a user starts it.</summary>
    public class MainWindowTests : IDisposable
    {
        private readonly string notesFolder;

        public MainWindowTests()
        {
            Setup.Reset();
            notesFolder = Gui.TempFolder();
        }

        public void Dispose()
        {
            Setup.Reset();
        }

        [Fact]
        public void StartsAsTheDemoOnTheWelcomeScreenAndLogs()
        {
            // After Reset this is a first run with no Notes path. Folder is left null, so Dialogs
            // saves the Notes path dialog empty.
            Gui.Run(() =>
            {
                using (Dialogs dialogs = new Dialogs())
                {
                    Control screen = null;
                    bool buyEnabled = false;
                    frmMain main = Gui.Main(form =>
                    {
                        // Read while the window is shown, since Gui.Main closes it once this
                        // handler returns.
                        screen = form.MainPanel.Controls[0];
                        buyEnabled = Gui.Field<ToolStripItem>(form, "buyButton").Enabled && Gui.Field<ToolStripItem>(form, "buyOnlineMenuItem").Enabled;
                    });
                    Assert.IsType<WelCome>(screen);
                    Assert.Equal(AppStrings.Title + " " + AppStrings.AssemblyVersion + " - Demo Version", main.Text);
                    Assert.True(buyEnabled);
                    Assert.Contains(AppStrings.DemoNotice, dialogs.Alerts);
                    // The Notes path dialog was saved empty: registration is skipped and retried next start.
                    Assert.False(File.Exists(Setup.Marker));
                    Assert.DoesNotContain(Gui.StubCalls(), call => call.StartsWith("regsvr32.exe"));
                }
            });
            // The log is read only after Gui.Run has joined the thread, when the startup logging
            // has finished.
            Assert.Contains("MACHINE INFORMATION", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EMLToNSFConverter.log")));
        }

        [Fact]
        public void FirstRunTakesTheNotesFolderFromTheDialogAndRegisters()
        {
            Gui.Run(() =>
            {
                // With Folder set, Dialogs presses Browse on the empty path box and selects
                // notesFolder in the folder dialog. On a later tick the box is no longer empty, so
                // it presses Save.
                using (Dialogs dialogs = new Dialogs { Folder = notesFolder })
                    Gui.Main(form => { });
            });
            Assert.Equal(notesFolder, Setup.Setting("LotusNotesPath"));
            Assert.Equal("false", Setup.Setting("IsFirstRun"));
            // Registration runs silently on the DLL in the folder the user chose.
            Assert.Contains("regsvr32.exe /s " + Path.Combine(notesFolder, "PrinoVexLNWriter.dll"), Gui.StubCalls());
            Assert.True(File.Exists(Setup.Marker));
        }

        [Fact]
        public void PrerequisitesNameWhatIsMissing()
        {
            // Recording the program folder before startup leaves only the COM class missing at
            // first.
            Setup.NotesProgramFolder(notesFolder);
            Gui.Run(() =>
            {
                using (Dialogs dialogs = new Dialogs())
                {
                    Gui.Main(form =>
                    {
                        // On startup the COM class was missing; now it is registered as well.
                        Setup.ComClass("Lotus.NotesSession", true);
                        Gui.Choose(form, "prerequisitesMenuItem");
                    });
                    // Because PROGDIR was set, the startup alert names only the missing class and
                    // has no Notes folder line.
                    Assert.Contains(dialogs.Alerts, alert => alert.Contains("Lotus.NotesSession") && !alert.Contains("Lotus Notes:"));
                    Assert.Contains("All prerequisites are in place.", dialogs.Alerts);
                }
            });
        }

        [Fact]
        public void OpenShowsTheSelectionScreenAndHomeTheWelcomeScreen()
        {
            Gui.Run(() =>
            {
                using (Dialogs dialogs = new Dialogs())
                    Gui.Main(form =>
                    {
                        Gui.Choose(form, "openButton");
                        // Single fails if the old screen stays in the panel next to the new one.
                        Assert.IsType<SelectionUserControl>(form.MainPanel.Controls.Cast<Control>().Single());
                        Gui.Choose(form, "homeButton");
                        WelCome welcome = Assert.IsType<WelCome>(form.MainPanel.Controls.Cast<Control>().Single());
                        // Follow raises the link's click without a mouse, as a user click would.
                        Follow(welcome.lnkFirst);
                        Assert.IsType<SelectionUserControl>(form.MainPanel.Controls[0]);
                        Gui.Choose(form, "homeButton");
                        // The menu entry must lead to the same screen as the tool bar button.
                        Gui.Choose(form, "openMenuItem");
                        Assert.IsType<SelectionUserControl>(form.MainPanel.Controls[0]);
                    });
            });
        }

        [Fact]
        public void HelpOpensTheGuideFromEachStart()
        {
            string viewer = Path.Combine(notesFolder, "viewer");
            // The script appends its arguments to a .log file beside itself; chmod makes it
            // executable. The test expects help to open through the program this variable names.
            File.WriteAllText(viewer, "#!/bin/sh\necho \"$@\" >> \"$0.log\"\n");
            System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
            Gui.Run(() =>
            {
                using (Dialogs dialogs = new Dialogs())
                    Gui.Main(form =>
                    {
                        Gui.Choose(form, "helpButton");
                        Gui.Choose(form, "helpContentsMenuItem");
                        Follow(((WelCome)form.MainPanel.Controls[0]).lnkSecond);
                    });
            });
            // The viewer runs on its own, so its record is waited for.
            Gui.WaitFor(() => File.Exists(viewer + ".log") && File.ReadAllLines(viewer + ".log").Length >= 3);
            // Three starts are expected, from the tool bar button, the menu entry and the welcome
            // link, each ending with the guide's file name.
            Assert.Equal(3, File.ReadAllLines(viewer + ".log").Count(line => line.EndsWith("Help.pdf")));
        }

        [Fact]
        public void SupportBuyAndProductPageStartTheBrowser()
        {
            Gui.Run(() =>
            {
                using (Dialogs dialogs = new Dialogs())
                    Gui.Main(form =>
                    {
                        // Five items are chosen: two lead to support, two to ordering and one to
                        // the product page.
                        foreach (string item in new[] { "supportButton", "supportMenuItem", "buyButton", "buyOnlineMenuItem", "productPageMenuItem" })
                            Gui.Choose(form, item);
                    });
            });
            // The browser runs as a separate process, so the test waits until all five calls are
            // recorded before counting.
            Gui.WaitFor(() => Gui.StubCalls().Count(call => call.StartsWith("IExplore.exe")) >= 5);
            string[] calls = Gui.StubCalls();
            // Each support entry and each buy entry opens its page once, hence the counts of two.
            Assert.Equal(2, calls.Count(call => call == "IExplore.exe http://messenger.providesupport.com/messenger/example-support.html"));
            Assert.Equal(2, calls.Count(call => call == "IExplore.exe http://www.vendor.example/eml-to-nsf-converter/order-now.html"));
            Assert.Contains("IExplore.exe http://www.vendor.example/eml-to-nsf-converter", calls);
        }

        [Fact]
        public void AboutNamesProductCompanyAndWebAddress()
        {
            Gui.Run(() =>
            {
                using (Dialogs dialogs = new Dialogs())
                {
                    Gui.Main(form => Gui.Choose(form, "aboutMenuItem"));
                    // The about box is the last alert opened in this run.
                    string about = dialogs.Alerts.Last();
                    Assert.Contains(AppStrings.ProductName, about);
                    Assert.Contains(AppStrings.Company, about);
                    Assert.Contains("www.vendor.example", about);
                }
            });
        }

        [Fact]
        public void RegisterRegistersTheWriterAgain()
        {
            // With IsFirstRun false and the marker present, startup does no registration, so the
            // recorded regsvr32 call can only come from the menu entry.
            Setup.Config(false, notesFolder);
            File.WriteAllText(Setup.Marker, "");
            Gui.Run(() =>
            {
                using (Dialogs dialogs = new Dialogs())
                {
                    Gui.Main(form => Gui.Choose(form, "registerMenuItem"));
                    Assert.Contains("Lotus COM registered successfully.", dialogs.Alerts);
                }
            });
            Assert.Contains("regsvr32.exe /s " + Path.Combine(notesFolder, "PrinoVexLNWriter.dll"), Gui.StubCalls());
        }

        [Fact]
        public void ExitClosesUnlessTheOutlookQuestionIsAnsweredNo()
        {
            // A registered Outlook.Application makes exit ask for confirmation; Answer No is given
            // to that question.
            Setup.ComClass("Outlook.Application", true);
            Gui.Run(() =>
            {
                using (Dialogs dialogs = new Dialogs { Answer = DialogResult.No })
                {
                    bool keptOpen = false;
                    frmMain main = Gui.Main(form =>
                    {
                        Gui.Choose(form, "exitButton");
                        // Checked right after the No answer, while the window should still be
                        // open.
                        keptOpen = !form.IsDisposed && form.Visible;
                        Setup.ComClass("Outlook.Application", false);
                        // With the class removed, exit asks nothing and closes the window.
                        Gui.Choose(form, "exitMenuItem");
                    });
                    Assert.True(keptOpen);
                    Assert.Contains("Are you sure you want to exit?", dialogs.Alerts);
                    // The window is already disposed here, so the finally in Gui.Main skips Close.
                    Assert.True(main.IsDisposed);
                }
            });
        }

        /// <summary>
        /// Calls the protected OnLinkClicked through reflection with the first link. This raises
        /// LinkClicked as a click on the label would.
        /// </summary>
        private static void Follow(LinkLabel link)
        {
            typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
        }
    }
}
