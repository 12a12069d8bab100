/*
 * Test data: .eml files written by the tests, and the reading back of a database that the Domino
 * stand-in stored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace EMLToNSFConverter.Tests
{
    /// <summary>
    /// Writers and readers come in pairs. The Eml family writes raw mail text into a folder for the
    /// reader under test. Nsf and the lookups after it parse the XML database a write produced, so
    /// tests can assert on items, rich text, attachments and folder links by name.
    /// </summary>
    internal static class Files
    {
        /// <summary>
        /// Creates the folder first, so a test can pass a path that does not exist yet; an existing
        /// file of that name is overwritten.
        /// </summary>
        public static string Eml(string folder, string name, string headers, string body)
        {
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, name);
            // The caller's headers must each end in CRLF, because the extra CRLF added after them
            // is the blank line that ends the header block.
            File.WriteAllText(path, "From: Ann Sender <ann@example.com>\r\nDate: Tue, 01 Dec 2026 10:00:00 +0000\r\nMIME-Version: 1.0\r\n" + headers + "\r\n" + body);
            return path;
        }

        /// <summary>
        /// The To line holds one display-name address and one bare address, so the reader sees both
        /// forms. The subject is also put in the body, so subject "Plain" gives the body "Hello
        /// Plain".
        /// </summary>
        public static string Plain(string folder, string name, string subject)
        {
            return Eml(folder, name, "To: Bob <bob@example.com>, carl@example.com\r\nCc: dora@example.com\r\nBcc: eve@example.com\r\nSubject: " + subject + "\r\nContent-Type: text/plain\r\n", "Hello " + subject + "\r\n");
        }

        /// <summary>
        /// Gives the HTML-to-text step a title, a style rule, a script that writes markup, an
        /// escaped ampersand and a br inside a div; MailTests checks how each of them comes out.
        /// </summary>
        public static string HtmlOnly(string folder, string name)
        {
            return Eml(folder, name, "To: bob@example.com\r\nSubject: Html\r\nContent-Type: text/html\r\n",
                "<html><head><title>t</title><style>p {color: red}</style></head><body><p>First &amp; one</p><script>document.write(\"<b>x</b>\");</script><div>Second<br>Third</div></body></html>\r\n");
        }

        /// <summary>
        /// The part uses multipart/mixed with boundary b1: a text part, then a base64 part named
        /// fileName. The content is encoded as UTF-8 before base64, so Attachments decodes it back
        /// to the same string.
        /// </summary>
        public static string WithAttachment(string folder, string name, string fileName, string content)
        {
            return Eml(folder, name, "To: bob@example.com\r\nSubject: Report\r\nContent-Type: multipart/mixed; boundary=\"b1\"\r\n",
                "--b1\r\nContent-Type: text/plain\r\n\r\nSee the report.\r\n--b1\r\nContent-Type: application/octet-stream\r\nContent-Disposition: attachment; filename=\"" + fileName + "\"\r\nContent-Transfer-Encoding: base64\r\n\r\n"
                + Convert.ToBase64String(Encoding.UTF8.GetBytes(content)) + "\r\n--b1--\r\n");
        }

        /// <summary>
        /// Loads a snapshot of the whole database, so call it only after every write under test has
        /// finished.
        /// </summary>
        public static XElement Nsf(string path)
        {
            return XElement.Load(path);
        }

        /// <summary>
        /// Single throws when no document, or more than one, has the value in that item, so a
        /// lookup also asserts that the match is unique.
        /// </summary>
        public static XElement Document(XElement nsf, string item, string value)
        {
            return nsf.Elements("document").Single(document => Values(document, item).Contains(value));
        }

        /// <summary>
        /// Collects the value children of every item with that name, in document order. A missing
        /// item gives an empty list, not null.
        /// </summary>
        public static List<string> Values(XElement document, string item)
        {
            return document.Elements("item").Where(element => (string)element.Attribute("name") == item).SelectMany(element => element.Elements("value")).Select(value => value.Value).ToList();
        }

        /// <summary>
        /// Joins the text children of all rich text fields with that name, with no separator; if
        /// none match, the result is an empty string.
        /// </summary>
        public static string Text(XElement document, string richText)
        {
            return string.Concat(document.Elements("richtext").Where(element => (string)element.Attribute("name") == richText).Elements("text").Select(text => text.Value));
        }

        /// <summary>
        /// Keys are the name attributes across all rich text fields, so two attachments with the
        /// same name make ToDictionary throw. Content is decoded from base64, then from UTF-8,
        /// mirroring WithAttachment.
        /// </summary>
        public static Dictionary<string, string> Attachments(XElement document)
        {
            return document.Elements("richtext").Elements("attachment").ToDictionary(attachment => (string)attachment.Attribute("name"), attachment => Encoding.UTF8.GetString(Convert.FromBase64String(attachment.Value)));
        }

        /// <summary>
        /// Lists the folder names the document is filed in, one per infolder element.
        /// </summary>
        public static List<string> Folders(XElement document)
        {
            return document.Elements("infolder").Select(folder => folder.Value).ToList();
        }
    }
}
