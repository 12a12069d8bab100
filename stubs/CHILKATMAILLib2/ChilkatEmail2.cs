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
        int SaveRelatedItem(int index, string directory);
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

        public int LoadEml(string path)
        {
            message = MimeMessage.Load(path);
            return 1;
        }

        public string GetTo(int index) { return message.To.Mailboxes.ElementAt(index).ToString(); }
        public string GetCC(int index) { return message.Cc.Mailboxes.ElementAt(index).ToString(); }
        public string GetBcc(int index) { return message.Bcc.Mailboxes.ElementAt(index).ToString(); }

        public int SaveAllAttachments(string directory)
        {
            foreach (MimePart attachment in message.Attachments.OfType<MimePart>())
                Save(attachment, directory);
            return 1;
        }

        public string GetRelatedFilename(int index)
        {
            return NameOf(RelatedItems()[index]);
        }

        public int SaveRelatedItem(int index, string directory)
        {
            Save(RelatedItems()[index], directory);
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

        private static void Save(MimePart part, string directory)
        {
            using (FileStream file = File.Create(Path.Combine(directory, NameOf(part))))
                part.Content.DecodeTo(file);
        }
    }
}
