/*
 * STAND-IN for the LumiSoft.Net Mime classes that ExportOSTtoPSTData calls; the library is not
 * served here. Only the called members are held, and the parsing and writing of messages is handed
 * on to MimeKit. Addresses and the subject live on the main entity, as the caller expects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Kit = MimeKit;

namespace LumiSoft.Net.Mime
{
    public enum MediaType_enum { Text_plain, Text_html, Application_octet_stream, Multipart_mixed }

    public enum ContentDisposition_enum { NotSpecified, Attachment, Inline }

    public enum ContentTransferEncoding_enum { QuotedPrintable, Base64 }

    public class Mime
    {
        public Mime()
        {
            MainEntity = new MimeEntity();
        }

        public MimeEntity MainEntity { get; private set; }
        public string BodyText { get; private set; }
        public string BodyHtml { get; private set; }

        /// <summary>The main entity and all entities below it, depth first.</summary>
        public MimeEntity[] MimeEntities
        {
            get { return MainEntity.WithDescendants().ToArray(); }
        }

        public MimeEntity[] Attachments
        {
            get { return MimeEntities.Where(entity => entity.ContentDisposition == ContentDisposition_enum.Attachment).ToArray(); }
        }

        public static Mime Parse(string fileName)
        {
            Kit.MimeMessage message = Kit.MimeMessage.Load(fileName);
            Mime mime = new Mime { BodyText = message.TextBody, BodyHtml = message.HtmlBody };
            mime.MainEntity.From = AddressList.Of(message.From);
            mime.MainEntity.To = AddressList.Of(message.To);
            mime.MainEntity.Cc = AddressList.Of(message.Cc);
            mime.MainEntity.Bcc = AddressList.Of(message.Bcc);
            mime.MainEntity.Subject = message.Subject;
            mime.MainEntity.Date = message.Date.LocalDateTime;
            mime.MainEntity.Read(message.Body);
            return mime;
        }

        public void ToFile(string fileName)
        {
            Kit.MimeMessage message = new Kit.MimeMessage();
            message.From.AddRange(AddressList.ToKit(MainEntity.From));
            message.To.AddRange(AddressList.ToKit(MainEntity.To));
            message.Cc.AddRange(AddressList.ToKit(MainEntity.Cc));
            message.Bcc.AddRange(AddressList.ToKit(MainEntity.Bcc));
            message.Subject = MainEntity.Subject ?? "";
            if (MainEntity.Date != DateTime.MinValue)
                message.Date = MainEntity.Date;
            message.Body = MainEntity.ToKit();
            message.WriteTo(fileName);
        }
    }

    public class MimeEntity
    {
        public MimeEntity()
        {
            ChildEntities = new MimeEntityCollection();
        }

        public AddressList From { get; set; }
        public AddressList To { get; set; }
        public AddressList Cc { get; set; }
        public AddressList Bcc { get; set; }
        public string Subject { get; set; }
        public DateTime Date { get; set; }
        public MediaType_enum ContentType { get; set; }
        public ContentDisposition_enum ContentDisposition { get; set; }
        public ContentTransferEncoding_enum ContentTransferEncoding { get; set; }
        public string ContentDisposition_FileName { get; set; }
        public MimeEntityCollection ChildEntities { get; private set; }

        /// <summary>The decoded content.</summary>
        public byte[] Data { get; private set; }

        /// <summary>The content as it stands in the message, still transfer-encoded.</summary>
        public byte[] DataEncoded { get; private set; }

        public string DataText
        {
            // This stub always encodes as UTF-8 and has no getter for this property, while
            // LumiSoft's DataText can also be read.
            set { Data = Encoding.UTF8.GetBytes(value); }
        }

        public void DataFromFile(string fileName)
        {
            Data = File.ReadAllBytes(fileName);
        }

        internal IEnumerable<MimeEntity> WithDescendants()
        {
            return new[] { this }.Concat(ChildEntities.SelectMany(child => child.WithDescendants()));
        }

        internal void Read(Kit.MimeEntity entity)
        {
            Kit.Multipart multipart = entity as Kit.Multipart;
            if (multipart != null)
            {
                // Any multipart, including alternative or related ones, is read as
                // Multipart_mixed, and ToKit writes it back as multipart/mixed; LumiSoft keeps the
                // actual subtype.
                ContentType = MediaType_enum.Multipart_mixed;
                foreach (Kit.MimeEntity child in multipart)
                    ChildEntities.Add().Read(child);
            }
            Kit.MimePart part = entity as Kit.MimePart;
            if (part != null && part.Content != null)
            {
                // ContentType is never set for a leaf part, so it stays Text_plain, the enum's
                // first value, and ToKit writes the part back as text/plain whatever type it had.
                ContentDisposition = part.IsAttachment ? ContentDisposition_enum.Attachment : part.ContentDisposition != null ? ContentDisposition_enum.Inline : ContentDisposition_enum.NotSpecified;
                ContentDisposition_FileName = part.FileName;
                MemoryStream decoded = new MemoryStream();
                part.Content.DecodeTo(decoded);
                Data = decoded.ToArray();
                MemoryStream encoded = new MemoryStream();
                part.Content.Stream.Position = 0;
                part.Content.Stream.CopyTo(encoded);
                DataEncoded = encoded.ToArray();
            }
        }

        internal Kit.MimeEntity ToKit()
        {
            if (ContentType == MediaType_enum.Multipart_mixed)
            {
                Kit.Multipart multipart = new Kit.Multipart("mixed");
                foreach (MimeEntity child in ChildEntities)
                    multipart.Add(child.ToKit());
                return multipart;
            }
            string mediaType = ContentType == MediaType_enum.Text_plain ? "text/plain" : ContentType == MediaType_enum.Text_html ? "text/html" : "application/octet-stream";
            Kit.MimePart part = new Kit.MimePart(Kit.ContentType.Parse(mediaType))
            {
                Content = new Kit.MimeContent(new MemoryStream(Data ?? new byte[0])),
                ContentTransferEncoding = ContentTransferEncoding == ContentTransferEncoding_enum.Base64 ? Kit.ContentEncoding.Base64 : Kit.ContentEncoding.QuotedPrintable,
            };
            if (ContentDisposition != ContentDisposition_enum.NotSpecified)
                part.ContentDisposition = new Kit.ContentDisposition(ContentDisposition == ContentDisposition_enum.Attachment ? Kit.ContentDisposition.Attachment : Kit.ContentDisposition.Inline);
            if (ContentDisposition_FileName != null)
                part.FileName = ContentDisposition_FileName;
            return part;
        }
    }

    public class MimeEntityCollection : List<MimeEntity>
    {
        public MimeEntity Add()
        {
            MimeEntity entity = new MimeEntity();
            base.Add(entity);
            return entity;
        }
    }

    public class AddressList : List<MailboxAddress>
    {
        internal static AddressList Of(Kit.InternetAddressList addresses)
        {
            AddressList list = new AddressList();
            list.AddRange(addresses.Mailboxes.Select(mailbox => new MailboxAddress(mailbox.Name ?? "", mailbox.Address)));
            return list;
        }

        internal static IEnumerable<Kit.InternetAddress> ToKit(AddressList list)
        {
            return (list ?? new AddressList()).Select(mailbox => new Kit.MailboxAddress(mailbox.DisplayName, mailbox.EmailAddress));
        }
    }

    public class MailboxAddress
    {
        public MailboxAddress(string emailAddress) : this("", emailAddress)
        {
        }

        public MailboxAddress(string displayName, string emailAddress)
        {
            DisplayName = displayName;
            EmailAddress = emailAddress;
        }

        public string DisplayName { get; private set; }
        public string EmailAddress { get; private set; }

        public string MailboxString
        {
            get { return DisplayName == "" ? EmailAddress : "\"" + DisplayName + "\" <" + EmailAddress + ">"; }
        }
    }
}
