/*
 * Covers reading an .eml into a Mail and filing it into an XML database. Each test starts from
 * Setup.Reset, then takes an Inbox path and a Mail.nsf path under two fresh scratch folders;
 * neither exists until a write creates it. Dispose resets the machine again. The HTML test runs
 * the read in a separate AppDomain. The inbox path goes in and the body comes out through domain
 * data slots, because the callback DoCallBack runs is a static method that cannot capture locals.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Entity;
using MailReader;
using PrinoVex.Migration;
using Xunit;

namespace EMLToNSFConverter.Tests
{
    /// <summary>The rules under Export: EmlReader reads a mail, NsfWriter.writeMailToNsf files it.</summary>
    public class MailTests : IDisposable
    {
        private readonly string inbox;
        private readonly string nsf;

        public MailTests()
        {
            Setup.Reset();
            // Only the parent folder is created here; Files.Eml creates Inbox on its first write.
            inbox = Path.Combine(Gui.TempFolder(), "Inbox");
            nsf = Path.Combine(Gui.TempFolder(), "Mail.nsf");
        }

        public void Dispose()
        {
            Setup.Reset();
        }

        /// <summary>
        /// Every read uses the folder name "Inbox" and true, whichever file it is given.
        /// </summary>
        private static Mail Read(string eml)
        {
            return new EmlReader().ReadMail(eml, "Inbox", true);
        }

        /// <summary>
        /// Static and parameterless because DoCallBack takes a cross-domain delegate; both input
        /// and result cross the domain boundary as strings.
        /// </summary>
        private static void ReadHtmlOnly()
        {
            AppDomain.CurrentDomain.SetData("body", Read(Files.HtmlOnly((string)AppDomain.CurrentDomain.GetData("inbox"), "html.eml")).strBody);
        }

        [Fact]
        public void AnHtmlOnlyBodyBecomesLinesOfTextWithoutScriptOrStyle()
        {
            // HtmlToText loads System.Web, which would empty the appSettings of this test domain.
            AppDomain domain = AppDomain.CreateDomain("Html", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.SetData("inbox", inbox);
                domain.DoCallBack(ReadHtmlOnly);
                // Splitting on \n and trimming \r lets either line ending compare equal. The blank
                // entry after the first paragraph and the trailing empty entry are part of the
                // expected layout.
                Assert.Equal(new[] { "First & one", "", "Second", "Third", "" }, ((string)domain.GetData("body")).Split('\n').Select(line => line.TrimEnd('\r')));
            }
            finally
            {
                // Unloading in finally drops the loaded System.Web even when the assertion fails;
                // otherwise Setup.Reset's check in this domain would fail.
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void AnAttachmentIsEmbeddedWithItsContentAndItsTemporaryCopyRemoved()
        {
            Mail mail = Read(Files.WithAttachment(inbox, "report.eml", "report.txt", "quarterly numbers"));
            // Single asserts that exactly one attachment was saved. Its path is kept to check
            // afterwards that the write deleted it.
            string saved = (string)mail.obj_arrAttachmentPath.Cast<object>().Single();
            Assert.Equal("See the report.", mail.strBody.Trim());
            new NsfWriter().writeMailToNsf(mail, nsf, "0", "Mail");
            // The attachment is found by its file name and decoded back to the original content.
            Assert.Equal("quarterly numbers", Files.Attachments(Files.Nsf(nsf).Elements("document").Single())["report.txt"]);
            Assert.False(File.Exists(saved));
        }

        [Fact]
        public void AnInlineItemKeepsAFileOfTheSameNameInTempAndAMissingEmlGivesNoMail()
        {
            string temp = Path.Combine(Application.StartupPath, "Temp");
            Directory.CreateDirectory(temp);
            // An existing file with the inline item's name is planted so the test can check that
            // the reader does not overwrite it.
            File.WriteAllText(Path.Combine(temp, "logo.png"), "old");
            try
            {
                Read(Files.Eml(inbox, "logo.eml", "To: bob@example.com\r\nSubject: Logo\r\nContent-Type: multipart/related; boundary=\"b1\"\r\n",
                    "--b1\r\nContent-Type: text/plain\r\n\r\nSee the logo.\r\n--b1\r\nContent-Type: image/png\r\nContent-Disposition: inline; filename=\"logo.png\"\r\n\r\nnew\r\n--b1--\r\n"));
                Assert.Equal("old", File.ReadAllText(Path.Combine(temp, "logo.png")));
                // The second copy gets "(1)" before its extension instead of replacing the older
                // file.
                Assert.Equal("new", File.ReadAllText(Path.Combine(temp, "logo(1).png")));
            }
            finally
            {
                // Only the files are removed, so Setup.Reset can delete the now empty Temp folder
                // itself.
                foreach (string file in Directory.GetFiles(temp))
                    File.Delete(file);
            }
            // A path with no file yields null rather than an exception.
            Assert.Null(Read(Path.Combine(inbox, "missing.eml")));
        }

        [Fact]
        public void AMailWithoutRecipientsHasNoAddressItemsAndASecondMailJoinsTheSameNsf()
        {
            Mail lonely = Read(Files.Eml(inbox, "note.eml", "Subject: Note to self\r\nContent-Type: text/plain\r\n", "Remember\r\n"));
            Assert.Equal("", lonely.strTo);
            NsfWriter writer = new NsfWriter();
            writer.writeMailToNsf(lonely, nsf, "0", "Mail");
            // Writing a second mail to the same path with index "1" adds a document instead of
            // replacing the first, hence the count of two.
            writer.writeMailToNsf(Read(Files.Plain(inbox, "plain.eml", "Plain")), nsf, "1", "Mail");
            XElement database = Files.Nsf(nsf);
            Assert.Equal(2, database.Elements("document").Count());
            XElement note = Files.Document(database, "Subject", "Note to self");
            Assert.Empty(Files.Values(note, "SendTo").Concat(Files.Values(note, "CopyTo")).Concat(Files.Values(note, "BlindCopyTo")));
            // The display name and the angle-bracketed address are joined without the space that
            // the header had.
            Assert.Equal(new[] { "Ann Sender<ann@example.com>" }, Files.Values(note, "From"));
            Assert.NotEmpty(Files.Values(Files.Document(database, "Subject", "Plain"), "SendTo"));
        }
    }
}
