/*
 * STAND-IN for Interop.Domino, the COM interop of the Lotus Notes client, a host program that is not
 * on this machine. It holds only the members that NsfWriter and ExportOSTtoPSTData call.
 * A database is an XML file on disk, readable as text: its title, folders, access entries and every
 * saved document with its items, rich text (text and attachments, content in base64), MIME parts
 * and the folders it was put in. Relative database names resolve against the data directory, the
 * folder that holds notes.ini, and GetEnvironmentString reads that notes.ini.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Domino
{
    public enum EMBED_TYPE { EMBED_ATTACHMENT = 1454 }

    public enum ACLLEVEL { ACLLEVEL_READER = 2 }

    public enum EOL_TYPE { EOL_ANY = 5 }

    public enum MIME_ENCODING { ENC_NONE = 1725 }

    public interface NotesSession
    {
        bool ConvertMime { get; set; }
        void Initialize(string password);
        string GetEnvironmentString(string name, bool isSystem);
        NotesDatabase GetDatabase(string server, string fileName, bool createOnFail);
        NotesDbDirectory GetDbDirectory(string server);
        NotesStream CreateStream();
    }

    public class NotesSessionClass : NotesSession
    {
        private string dataDirectory;
        private readonly Dictionary<string, string> environment = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// This stub only stores the flag and nothing here converts MIME, whereas in Notes it
        /// decides whether MIME items are turned into rich text when they are read.
        /// </summary>
        public bool ConvertMime { get; set; }

        public void Initialize(string password)
        {
            // The password is ignored, and notes.ini must be in the program's base directory,
            // which also becomes the data directory; a missing notes.ini throws
            // FileNotFoundException.
            dataDirectory = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string line in File.ReadAllLines(Path.Combine(dataDirectory, "notes.ini")))
            {
                int equals = line.IndexOf('=');
                if (equals > 0)
                    environment[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
            }
        }

        /// <summary>Values set by a user carry a '$' before their name in notes.ini; system values don't.</summary>
        public string GetEnvironmentString(string name, bool isSystem)
        {
            string value;
            return environment.TryGetValue(isSystem ? name : "$" + name, out value) ? value : "";
        }

        public NotesDatabase GetDatabase(string server, string fileName, bool createOnFail)
        {
            // The server argument is ignored, so every database is a local file. A missing file
            // with createOnFail false throws from the constructor, where Notes returns a database
            // object that is not open.
            return new NotesDatabase(dataDirectory, fileName, createOnFail);
        }

        public NotesDbDirectory GetDbDirectory(string server)
        {
            return new NotesDbDirectory(dataDirectory);
        }

        public NotesStream CreateStream()
        {
            return new NotesStream();
        }
    }

    public class NotesDbDirectory
    {
        private readonly string dataDirectory;

        internal NotesDbDirectory(string dataDirectory)
        {
            this.dataDirectory = dataDirectory;
        }

        public NotesDatabase OpenDatabase(string fileName, bool failover)
        {
            return new NotesDatabase(dataDirectory, fileName, false);
        }
    }

    public class NotesDatabase
    {
        private readonly string dataDirectory;
        private readonly string filePath;
        internal readonly XElement Root;

        /// <summary>Opens the database file; a missing one is created only when createOnFail is set.</summary>
        internal NotesDatabase(string dataDirectory, string fileName, bool createOnFail)
        {
            this.dataDirectory = dataDirectory;
            filePath = Path.Combine(dataDirectory, fileName);
            if (!File.Exists(filePath) && createOnFail)
                new XElement("database").Save(filePath);
            if (!File.Exists(filePath))
                throw new FileNotFoundException("Database " + fileName + " has not been opened yet", filePath);
            Root = XElement.Load(filePath);
        }

        public string Title
        {
            get { return (string)Root.Attribute("title") ?? ""; }
            set { Root.SetAttributeValue("title", value); Store(); }
        }

        public NotesDocument CreateDocument()
        {
            return new NotesDocument(this);
        }

        public void EnableFolder(string folderName)
        {
            if (!HasFolder(folderName))
            {
                Root.Add(new XElement("folder", new XAttribute("name", folderName)));
                Store();
            }
        }

        /// <summary>Copies the design (title and folders) into a new database; documents stay behind.</summary>
        public NotesDatabase CreateCopy(string server, string fileName, int maxSizeInBytes)
        {
            new XElement("database", Root.Attributes(), Root.Elements("folder")).Save(Path.Combine(dataDirectory, fileName));
            return new NotesDatabase(dataDirectory, fileName, false);
        }

        public NotesDatabase CreateFromTemplate(string server, string fileName, bool inherit, int maxSizeInBytes)
        {
            // The inherit and maxSizeInBytes arguments are ignored, so this does the same as
            // CreateCopy.
            return CreateCopy(server, fileName, maxSizeInBytes);
        }

        public void GrantAccess(string name, ACLLEVEL level)
        {
            Root.Add(new XElement("access", new XAttribute("name", name), new XAttribute("level", level)));
            Store();
        }

        internal bool HasFolder(string folderName)
        {
            return Root.Elements("folder").Any(folder => (string)folder.Attribute("name") == folderName);
        }

        internal void Store()
        {
            Root.Save(filePath);
        }
    }

    public class NotesDocument
    {
        private readonly NotesDatabase database;
        internal readonly XElement Element = new XElement("document");

        internal NotesDocument(NotesDatabase database)
        {
            this.database = database;
        }

        /// <summary>Adds an item; an item of the same name already there stays, as in Notes.</summary>
        public void AppendItemValue(string name, object value)
        {
            string type = value is DateTime ? "datetime" : value is string || value is string[] ? "text" : "number";
            XElement item = new XElement("item", new XAttribute("name", name), new XAttribute("type", type));
            foreach (object single in value as string[] ?? new[] { value })
                item.Add(new XElement("value", single is DateTime ? ((DateTime)single).ToString("yyyy-MM-dd HH:mm:ss") : Convert.ToString(single, CultureInfo.InvariantCulture)));
            Element.Add(item);
        }

        public void ReplaceItemValue(string name, object value)
        {
            Element.Elements("item").Where(item => (string)item.Attribute("name") == name).Remove();
            AppendItemValue(name, value);
        }

        public NotesRichTextItem CreateRichTextItem(string name)
        {
            XElement item = new XElement("richtext", new XAttribute("name", name));
            Element.Add(item);
            return new NotesRichTextItem(item);
        }

        public NotesMIMEEntity CreateMIMEEntity(string name)
        {
            XElement entity = new XElement("mime", new XAttribute("name", name));
            Element.Add(entity);
            return new NotesMIMEEntity(entity);
        }

        /// <summary>This stand-in knows no forms, so there is nothing to compute.</summary>
        public bool ComputeWithForm(bool doDataTypes, bool raiseError)
        {
            return true;
        }

        /// <summary>A new document gets the next note id and joins the database; then the file is written.</summary>
        public bool Save(bool force, bool createResponse, bool markRead)
        {
            // The force, createResponse and markRead flags are ignored. A new document's note id
            // is one more than the number of documents already saved, so the fourth document saved
            // gets 4.
            if (Element.Parent == null)
            {
                Element.SetAttributeValue("noteid", database.Root.Elements("document").Count() + 1);
                database.Root.Add(Element);
            }
            database.Store();
            return true;
        }

        public void PutInFolder(string folderName, bool createOnFail)
        {
            if (createOnFail)
                database.EnableFolder(folderName);
            else if (!database.HasFolder(folderName))
                throw new InvalidOperationException("Folder " + folderName + " does not exist");
            Element.Add(new XElement("infolder", folderName));
            database.Store();
        }
    }

    public class NotesRichTextItem
    {
        private readonly XElement item;

        internal NotesRichTextItem(XElement item)
        {
            this.item = item;
        }

        public void AppendText(string text)
        {
            item.Add(new XElement("text", text));
        }

        /// <summary>Reads the file whole into the item; a missing file throws, as in Notes.</summary>
        public NotesEmbeddedObject EmbedObject(EMBED_TYPE type, string className, string source, string name)
        {
            // Every embed type is stored as an attachment, and the className and name arguments
            // are ignored.
            item.Add(new XElement("attachment", new XAttribute("name", Path.GetFileName(source)), Convert.ToBase64String(File.ReadAllBytes(source))));
            return new NotesEmbeddedObject();
        }
    }

    public class NotesEmbeddedObject
    {
    }

    public class NotesStream
    {
        internal readonly StringBuilder Text = new StringBuilder();

        public int WriteText(string text, EOL_TYPE eol)
        {
            Text.Append(text);
            return text.Length;
        }

        public void Close()
        {
        }
    }

    public class NotesMIMEEntity
    {
        private readonly XElement entity;

        internal NotesMIMEEntity(XElement entity)
        {
            this.entity = entity;
        }

        public NotesMIMEHeader CreateHeader(string name)
        {
            XElement header = new XElement("header", new XAttribute("name", name));
            entity.Add(header);
            return new NotesMIMEHeader(header);
        }

        public void SetContentFromText(NotesStream stream, string contentType, MIME_ENCODING encoding)
        {
            entity.Add(new XElement("content", new XAttribute("type", contentType), stream.Text.ToString()));
        }
    }

    public class NotesMIMEHeader
    {
        private readonly XElement header;

        internal NotesMIMEHeader(XElement header)
        {
            this.header = header;
        }

        public bool SetHeaderVal(string value)
        {
            header.Value = value;
            return true;
        }
    }
}
