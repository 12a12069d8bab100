/*
 * Exercises NsfWriter's database creation, folder naming, contact and journal writes, and a write
 * that must fail, then reads back the stored XML through Files. Each test gets a fresh scratch
 * folder after Setup.Reset, and Dispose resets again. Untouched snapshots a template file in the
 * test host folder, runs the failing write, compares the file, and restores it whether or not the
 * check passes, so one failure cannot spoil the other tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Entity;
using PrinoVex.Migration;
using Xunit;

namespace EMLToNSFConverter.Tests
{
    /// <summary>NsfWriter's other public calls, read back from what the Domino stand-in stored.</summary>
    public class NsfWriterTests : IDisposable
    {
        private readonly string folder;

        public NsfWriterTests()
        {
            Setup.Reset();
            folder = Gui.TempFolder();
        }

        public void Dispose()
        {
            Setup.Reset();
        }

        [Fact]
        public void CreateNsfFileThenAFolderPathWithoutEncodedBackslashes()
        {
            string nsf = Path.Combine(folder, "Archive.nsf");
            NsfWriter writer = new NsfWriter();
            Assert.True(writer.CreateNSFFile(nsf, "Archive"));
            // The call takes no path and acts on the database just created by this writer. Leading
            // and trailing backslashes are dropped and %5C is removed outright, giving
            // "InboxWork".
            writer.createFolderHasPath("\\Inbox%5CWork\\");
            XElement database = Files.Nsf(nsf);
            Assert.Equal("Archive", (string)database.Attribute("title"));
            Assert.Equal(new[] { "InboxWork" }, database.Elements("folder").Select(element => (string)element.Attribute("name")));
        }

        [Fact]
        public void ADestinationThatCannotBeCreatedLeavesEachTemplateUntouched()
        {
            string missing = Path.Combine(folder, "missing");
            // Each destination sits under a folder that is never created, so every write is
            // expected to fail without changing its template.
            Untouched("mail.ntf", () => new NsfWriter().writeMailToNsf(new Mail { strFolderName = "Inbox", strSubject = "Lost" }, Path.Combine(missing, "Mail.nsf"), "0", "Mail"));
            Untouched("pernames.ntf", () => new NsfWriter().writeContactsToNsf(new Contacts { strFolderPath = "Contacts", strFirstName = "Ann" }, Path.Combine(missing, "names.nsf"), "0"));
            Untouched("journal.ntf", () => new NsfWriter().writeJourToNsf(new Journal { strFolderPath = "Journal", strSubject = "Lost" }, Path.Combine(missing, "journal.nsf"), "0"));
        }

        /// <summary>Runs the write, checks that the stand-in's template kept its content, and restores it.</summary>
        private static void Untouched(string template, Action write)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, template);
            string before = File.ReadAllText(path);
            try
            {
                write();
                Assert.Equal(before, File.ReadAllText(path));
            }
            finally
            {
                // The restore also runs when the write throws or the assertion fails.
                File.WriteAllText(path, before);
            }
        }

        [Fact]
        public void ContactsBecomePersonOrGroupDocumentsAndOnesWithoutFolderAreSkipped()
        {
            string nsf = Path.Combine(folder, "names.nsf");
            NsfWriter writer = new NsfWriter();
            // The folder path becomes "Contacts_Friends_Work_": the leading backslash is dropped,
            // and %5C, %2F and %25 each become an underscore.
            writer.writeContactsToNsf(new Contacts { strFolderPath = "\\Contacts%5CFriends%2FWork%25", strFirstName = "Ann", strLastName = "Lee", strEmailAddress1 = "ann@example.com", strCellPhoneNumber = "555" }, nsf, "0");
            writer.writeContactsToNsf(new Contacts { strFolderPath = "Lists", boolIsDist = true, strGroupName = "Team", strMemberList = "ann@example.com;bob@example.com" }, nsf, "1");
            // This contact has no folder path, so it is skipped, which leaves two documents.
            writer.writeContactsToNsf(new Contacts { strFirstName = "Nobody" }, nsf, "2");
            XElement database = Files.Nsf(nsf);
            // A names database gets this title without the caller passing one.
            Assert.Equal("Converted Names NSF", (string)database.Attribute("title"));
            Assert.Equal(2, database.Elements("document").Count());
            // boolIsDist chooses between a Group document and a Person document.
            XElement person = Files.Document(database, "Form", "Person");
            Assert.Equal(new[] { "Lee" }, Files.Values(person, "LastName"));
            Assert.Equal(new[] { "ann@example.com" }, Files.Values(person, "MailAddress"));
            Assert.Equal(new[] { "555" }, Files.Values(person, "CellPhoneNumber"));
            Assert.Equal(new[] { "Contacts_Friends_Work_" }, Files.Folders(person));
            XElement group = Files.Document(database, "Form", "Group");
            Assert.Equal(new[] { "Team" }, Files.Values(group, "ListName"));
            // The member list stays one value, semicolons included; it is not split into
            // addresses.
            Assert.Equal(new[] { "ann@example.com;bob@example.com" }, Files.Values(group, "Members"));
            Assert.Equal(new[] { "Lists" }, Files.Folders(group));
        }

        [Fact]
        public void AJournalEntryKeepsItsItemsAndAttachment()
        {
            string note = Path.Combine(folder, "minutes.txt");
            File.WriteAllText(note, "agreed");
            Journal journal = new Journal { strFolderPath = "Journal%5C2026", strSubject = "Meeting", strBody = "We met.", strCatagories = "Work", dtStart = new DateTime(2026, 3, 4, 5, 6, 7) };
            // The attachment is given as a file path in the list, and that file is deleted after
            // the write.
            journal.obj_ArrayList.Add(note);
            new NsfWriter().writeJourToNsf(journal, Path.Combine(folder, "journal.nsf"), "0");
            XElement entry = Files.Nsf(Path.Combine(folder, "journal.nsf")).Elements("document").Single();
            Assert.Equal(new[] { "Meeting" }, Files.Values(entry, "Subject"));
            Assert.Equal("We met.", Files.Text(entry, "Body"));
            Assert.Equal(new[] { "Work" }, Files.Values(entry, "Categories"));
            // The start date is stored as text in yyyy-MM-dd HH:mm:ss form.
            Assert.Equal(new[] { "2026-03-04 05:06:07" }, Files.Values(entry, "StartDate"));
            Assert.Equal("agreed", Files.Attachments(entry)["minutes.txt"]);
            // Here %5C becomes an underscore, as it does for contacts.
            Assert.Equal(new[] { "Journal_2026" }, Files.Folders(entry));
            Assert.False(File.Exists(note));
        }
    }
}
