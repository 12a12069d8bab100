/*
 * STAND-IN for CHILKATMAILLib2, the Chilkat mail COM interop, which is not served here. It holds only
 * the members that EmlReader calls and hands the reading of the .eml file on to MimeKit. Related
 * items are the inline parts that are neither an attachment nor the text or HTML body.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MimeKit;

namespace CHILKATMAILLib2
{
    public interface ChilkatEmail2
    {
        int NumTo { get; }
        int NumCC { get; }
        int NumBcc { get; }
        string fromName { get; }
        string FromAddress { get; }
        string subject { get; }
        DateTime LocalDate { get; }
        string Body { get; }
        int NumRelatedItems { get; }
        int LoadEml(string path);
        string GetTo(int index);
        string GetCC(int index);
        string GetBcc(int index);
        int SaveAllAttachments(string directory);
        string GetRelatedFilename(int index);
        int SaveRelatedItem(int index, string path);
        int HasHtmlBody();
        string GetPlainTextBody();
        string GetHtmlBody();
    }

    public class ChilkatEmail2Class : ChilkatEmail2
    {
        private MimeMessage message;

        public int NumTo { get { return message.To.Mailboxes.Count(); } }
        public int NumCC { get { return message.Cc.Mailboxes.Count(); } }
        public int NumBcc { get { return message.Bcc.Mailboxes.Count(); } }
        public string fromName { get { return message.From.Mailboxes.Select(sender => sender.Name).FirstOrDefault() ?? ""; } }
        public string FromAddress { get { return message.From.Mailboxes.Select(sender => sender.Address).FirstOrDefault() ?? ""; } }
        public string subject { get { return message.Subject ?? ""; } }
        public DateTime LocalDate { get { return message.Date.LocalDateTime; } }
        public string Body { get { return message.TextBody ?? message.HtmlBody ?? ""; } }
        public int NumRelatedItems { get { return RelatedItems().Count; } }

        /// <summary>Gives 1 once the file is read, 0 when it cannot be.</summary>
        public int LoadEml(string path)
        {
            try
            {
                message = MimeMessage.Load(path);
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public string GetTo(int index) { return message.To.Mailboxes.ElementAt(index).ToString(); }
        public string GetCC(int index) { return message.Cc.Mailboxes.ElementAt(index).ToString(); }
        public string GetBcc(int index) { return message.Bcc.Mailboxes.ElementAt(index).ToString(); }

        public int SaveAllAttachments(string directory)
        {
            foreach (MimePart attachment in message.Attachments.OfType<MimePart>())
                Save(attachment, directory);
            // In this stub this always returns 1, even when there are no attachments, and a failed
            // write throws out of File.Create or DecodeTo; the Chilkat method reports failure by
            // returning 0.
            return 1;
        }

        public string GetRelatedFilename(int index)
        {
            return NameOf(RelatedItems()[index]);
        }

        public int SaveRelatedItem(int index, string path)
        {
            Save(RelatedItems()[index], path);
            return 1;
        }

        public int HasHtmlBody() { return message.HtmlBody != null ? 1 : 0; }
        public string GetPlainTextBody() { return message.TextBody; }
        public string GetHtmlBody() { return message.HtmlBody; }

        private List<MimePart> RelatedItems()
        {
            return message.BodyParts.OfType<MimePart>()
                .Where(part => !part.IsAttachment && !part.ContentType.IsMimeType("text", "plain") && !part.ContentType.IsMimeType("text", "html"))
                .ToList();
        }

        private static string NameOf(MimePart part)
        {
            return Path.GetFileName(part.FileName ?? part.ContentId ?? "attachment");
        }

        /// <summary>Saves into a folder under the part's own name, or to a file path.</summary>
        private static void Save(MimePart part, string path)
        {
            using (FileStream file = File.Create(Directory.Exists(path) ? Path.Combine(path, NameOf(part)) : path))
                part.Content.DecodeTo(file);
        }
    }
}
