/*
 * Drives the selection screen inside the test process through the Gui helpers. Each test writes an
 * empty file at Setup.Marker before it starts. OnSelection opens the main window, clicks
 * openButton and hands the test the selection control together with a Dialogs object. The test
 * sets that object's Folder and Files to decide what the dialogs answer, and reads what was shown
 * from its Alerts. After an export, the Nsf, Document, Values, Text and Attachments helpers read
 * the written database back so its documents and items can be checked.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using EMLToNSF_Converter;
using Xunit;

namespace EMLToNSFConverter.Tests
{
    /// <summary>The selection screen, opened from the main window: its list, Browse and Export.</summary>
    public class SelectionTests : IDisposable
    {
        public SelectionTests()
        {
            Setup.Reset();
            File.WriteAllText(Setup.Marker, "");
        }

        public void Dispose()
        {
            Setup.Reset();
        }

        /// <summary>Opens the selection screen and acts on it; the dialogs start by choosing folder.</summary>
        private static Dialogs OnSelection(string folder, Action<Dialogs, frmMain, SelectionUserControl> act)
        {
            // Kept outside the run so the caller can still read the alerts after Gui.Run returns.
            Dialogs answered = null;
            Gui.Run(() =>
            {
                using (Dialogs dialogs = new Dialogs { Folder = folder })
                {
                    answered = dialogs;
                    Gui.Main(form =>
                    {
                        Gui.Choose(form, "openButton");
                        // The selection control is taken as the first control in MainPanel once
                        // openButton has been clicked.
                        act(dialogs, form, (SelectionUserControl)form.MainPanel.Controls[0]);
                    });
                }
            });
            return answered;
        }

        private static string[] Listed(SelectionUserControl selection)
        {
            // Each item's text is the mail's full path, which is what the tests compare against.
            return selection.lstView_emlfiles.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
        }

        [Fact]
        public void AddEmlsAddFolderRemoveAndRemoveAllKeepTheList()
        {
            string inbox = Path.Combine(Gui.TempFolder(), "Inbox");
            string a = Files.Plain(inbox, "a.eml", "A"), b = Files.Plain(inbox, "b.eml", "B"), c = Files.Plain(inbox, "c.eml", "C");
            // A non-eml file in the folder must not be listed: the list after Add Folder holds
            // only a, b and c.
            File.WriteAllText(Path.Combine(inbox, "notes.txt"), "not a mail");
            string empty = Gui.TempFolder();
            OnSelection(null, (dialogs, form, selection) =>
            {
                // Several files are given as quoted paths separated by a space.
                dialogs.Files = "\"" + a + "\" \"" + b + "\"";
                Gui.Click(selection, "btnAddEML");
                Assert.Equal(new[] { a, b }, Listed(selection));
                dialogs.Folder = inbox;
                // Only c is new. a and b each raise an "already added" alert, and the test matches
                // those alerts word for word, spacing included.
                Gui.Click(selection, "btnAddFolder");
                Assert.Equal(new[] { a, b, c }, Listed(selection));
                Assert.Contains(a + "  file is already added in the list.", dialogs.Alerts);
                Assert.Contains(b + "  file is already added in the list.", dialogs.Alerts);
                dialogs.Folder = empty;
                Gui.Click(selection, "btnAddFolder");
                Assert.Contains(" " + empty + " Folder does not contain any eml files.", dialogs.Alerts);
                // Remove with nothing selected only alerts, so the list keeps all three files.
                Gui.Click(selection, "btnRemove");
                Assert.Contains("Please select the files from the list to remove.", dialogs.Alerts);
                Assert.Equal(3, Listed(selection).Length);
                // Selecting index 1 (b) means Remove leaves a and c.
                selection.lstView_emlfiles.Items[1].Selected = true;
                Gui.Click(selection, "btnRemove");
                Assert.Equal(new[] { a, c }, Listed(selection));
                Gui.Click(selection, "btnRemoveAll");
                Assert.Empty(Listed(selection));
                // Once the list is empty, both remove buttons are disabled.
                Assert.False(Gui.Field<Button>(selection, "btnRemove").Enabled);
                Assert.False(Gui.Field<Button>(selection, "btnRemoveAll").Enabled);
            });
        }

        [Fact]
        public void BrowseAndExportWriteEveryListedMailIntoTheNsf()
        {
            string inbox = Path.Combine(Gui.TempFolder(), "Inbox");
            Files.Plain(inbox, "plain.eml", "Plain");
            Files.Plain(inbox, "second.eml", "Second");
            Files.WithAttachment(inbox, "report.eml", "report.txt", "quarterly numbers");
            string destination = Gui.TempFolder();
            string nsf = Path.Combine(destination, "Converted.nsf");
            Dialogs answers = OnSelection(inbox, (dialogs, form, selection) =>
            {
                Gui.Click(selection, "btnAddFolder");
                selection.txtNsfName.Text = "Converted";
                dialogs.Folder = destination;
                // Browse fills txtDestination with the folder the dialog answered.
                Gui.Click(selection, "btnBrowse");
                Assert.Equal(destination, selection.txtDestination.Text);
                Gui.Click(selection, "btnExport");
                // After Export, the selection screen has been removed from MainPanel.
                Assert.Empty(form.MainPanel.Controls);
            });
            // The count includes the mail with the attachment, so three mails give "3".
            Assert.Contains("3 email(s) exported to " + nsf, answers.Alerts);
            XElement database = Files.Nsf(nsf);
            Assert.Equal("Converted", (string)database.Attribute("title"));
            Assert.Equal(3, database.Elements("document").Count());
            // Every document is filed under "Inbox", the name of the folder the mails were added
            // from.
            Assert.All(database.Elements("document"), document => Assert.Equal(new[] { "Inbox" }, Files.Folders(document)));
            XElement plain = Files.Document(database, "Subject", "Plain");
            Assert.Equal(new[] { "\"Bob\" <bob@example.com>", "carl@example.com", "" }, Files.Values(plain, "SendTo"));
            Assert.Equal(new[] { "dora@example.com", "" }, Files.Values(plain, "CopyTo"));
            Assert.Equal(new[] { "eve@example.com", "" }, Files.Values(plain, "BlindCopyTo"));
            Assert.Equal(new[] { "Ann Sender<ann@example.com>" }, Files.Values(plain, "From"));
            Assert.Equal(new[] { "Memo" }, Files.Values(plain, "Form"));
            // The expected date is 10:00 UTC turned into the machine's local time, so the check
            // holds in any time zone.
            Assert.Equal(new[] { new DateTime(2026, 12, 1, 10, 0, 0, DateTimeKind.Utc).ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss") }, Files.Values(plain, "DeliveredDate"));
            Assert.Equal("Hello Plain", Files.Text(plain, "Body").Trim());
            // Attachments are keyed by file name, and each value is the attached text.
            Assert.Equal("quarterly numbers", Files.Attachments(Files.Document(database, "Subject", "Report"))["report.txt"]);
        }

        [Fact]
        public void TheDemoExportsTheFirstFiftyOfFiftyOneMails()
        {
            string inbox = Path.Combine(Gui.TempFolder(), "Inbox");
            for (int i = 0; i < 51; i++)
                Files.Plain(inbox, i.ToString("00") + ".eml", "Mail " + i);
            string destination = Gui.TempFolder();
            Dialogs answers = OnSelection(inbox, (dialogs, form, selection) =>
            {
                Gui.Click(selection, "btnAddFolder");
                selection.txtNsfName.Text = "Demo";
                dialogs.Folder = destination;
                Gui.Click(selection, "btnBrowse");
                Gui.Click(selection, "btnExport");
            });
            Assert.Contains("Demo Version will Consider First 5 PST Files and Extract 5 Attachments per File.", answers.Alerts);
            // Of the 51 listed mails, the demo writes 50 documents.
            Assert.Equal(50, Files.Nsf(Path.Combine(destination, "Demo.nsf")).Elements("document").Count());
        }
    }
}
