/*
 * Reads MIME message files from the folders checked in a tree and writes each one as a document
 * into a new Notes database built from a template. Each document is filed into a Notes folder
 * named after its tree path below the root. The Export click starts LoadData on a
 * BackgroundWorker, so every control change made from there goes through Invoke. Browse supplies
 * savePath, which getDestinationPath turns into the new database's path. Cancel and form closing
 * set isKillThread, which LoadData polls before each folder and each file. Other helpers build a
 * MIME file from address strings, turn HTML into text, find tree nodes by path and write bytes to
 * disk.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Domino;
using LumiSoft.Net.Mime;

namespace EMLtoNSFConverter
{
    public partial class ExportOSTtoPSTData : System.Windows.Forms.Form
    {
        /// <summary>
        /// Folder chosen through Browse, null until then. C# string concatenation treats null as
        /// empty, so before a choice getDestinationPath and getPSTPath build a path that starts
        /// with the separator string.
        /// </summary>
        string savePath;
        /// <summary>
        /// Set once in the constructor; button2Export_Click runs the export only while this is
        /// non-empty.
        /// </summary>
        string NameSpaceServers;
        Mime mu;
        Thread exportThread;
        ThreadStart exportThreadStart;
        string folderName;
        int isFolderContent;
        string StackPath;
        string exportPath;
        /// <summary>
        /// Stop flag: 1 asks LoadData to stop. btncncl_Click and ExportOSTtoPSTData_FormClosing
        /// write it on the UI thread, and the worker reads it before each folder and each file.
        /// button2Export_Click resets it to 0 when a run starts.
        /// </summary>
        int isKillThread = 0;
        int isFinishExport;
        string decodeString;
        StreamWriter logFileWriter;
        /// <summary>
        /// Full path of the database created by the latest LoadData run, taken from
        /// getDestinationPath just before CreateFromTemplate.
        /// </summary>
        string nsfFilePath;

        public System.Windows.Forms.TreeView treeView { get; set; }
        /// <summary>
        /// Compared with AesUtil.ai("48"). Any other value brings up a message when Export is
        /// clicked and caps each folder at 30 exported files in LoadData.
        /// </summary>
        public string SoftwareAs { get; set; }
        /// <summary>
        /// getDestinationPath overwrites this with a fixed value, so a value set from outside lasts
        /// only until LoadData builds the database path; getPSTPath uses whatever it holds at that
        /// moment.
        /// </summary>
        public string DestinationStoreName { get; set; }
        public string SourceOSTPath { get; set; }
        /// <summary>
        /// Entries whose TreeNode is checked are exported. The first entry's TreeNode.FullPath is
        /// taken as the root and removed from every other path to name the Notes folder, so the
        /// list must be non-empty and start with the root.
        /// </summary>
        public List<clsFolderList> FolderList { get; set; }
        /// <summary>
        /// Prefix for the temporary files that attachments are written to before they are embedded.
        /// It is joined to the file name with nothing in between, so it must end with a directory
        /// separator.
        /// </summary>
        public string tempPath { get; set; }

        public ExportOSTtoPSTData()
        {
            // Controls must exist first: the click handlers and LoadData read button2Export.Text
            // and update the labels and progress bar.
            InitializeComponent();
            // Whether this comes out empty decides whether Export can run at all; when it is
            // empty, every Export click just closes the form.
            NameSpaceServers = AesUtil.ai("0");
            folderName = "";
            // folderName stays "" and is what LoadData passes to getDestinationPath.
            nsfFilePath = "";
        }

        private void button2Export_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears any stop request left from earlier; a flag still at 1 would make the new
                // run return at its first folder.
                isKillThread = 0;
                // Both tests must pass to export. If NameSpaceServers is empty, or the button text
                // differs from the fixed value, the click falls through to the else branch and
                // closes the dialog.
                if (NameSpaceServers != "" && button2Export.Text == AesUtil.ai("10"))
                {
                    // Only a message; the export still starts, and LoadData applies the 30-file
                    // per-folder cap under the same condition.
                    if (SoftwareAs != AesUtil.ai("48"))
                    {
                        System.Windows.Forms.MessageBox.Show(AesUtil.ai("60"));
                    }
                    try
                    {
                        // Runs LoadData off the UI thread so the dialog keeps responding. A new
                        // worker is made on each click, and LoadData disables the button as its
                        // first step.
                        System.ComponentModel.BackgroundWorker oThread = new System.ComponentModel.BackgroundWorker();
                        oThread.DoWork += new System.ComponentModel.DoWorkEventHandler(LoadData);
                        oThread.RunWorkerAsync();
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    // Closing raises FormClosing, which sets isKillThread as well.
                    this.Close();
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Worker-thread body of the export. It opens a template, creates the target database from
        /// it, then walks FolderList and each checked folder's files, turning every matching file
        /// into a Notes document. A failure on one file or folder is logged and counted so the rest
        /// carry on. If anything failed, one exception carrying the count is thrown at the end and
        /// shown instead of the success message. Stopping through isKillThread returns without
        /// re-enabling the button or showing any message.
        /// </summary>
        public void LoadData(object sender, System.ComponentModel.DoWorkEventArgs doWorkEventArgs)
        {
            string emailTo;
            string emailFrom;
            string emailCC;
            string emailBCC;
            // Sums per-file and per-folder failures; a folder that fails as a whole adds only 1,
            // however many files it held.
            int failedCount = 0;
            try
            {
                emailTo = "";
                emailFrom = "";
                emailCC = "";
                emailBCC = "";

                // Started by a BackgroundWorker, so InvokeRequired is normally true and
                // exportPSTStart disables the button on the UI thread; the else branch covers a
                // direct call from the UI thread.
                if (button2Export.InvokeRequired)
                    button2Export.Invoke(new System.Windows.Forms.MethodInvoker(exportPSTStart));
                else
                {
                    button2Export.Enabled = false;
                }
                // Local Notes session. GetDbDirectory with an empty server name points at the
                // local machine, so the template and the new database are both local.
                NotesSession oSession = new NotesSessionClass();
                oSession.Initialize("");
                NotesDbDirectory oDir = null;
                NotesDatabase oDb = null;
                NotesDatabase oDbTemplate = null;
                oDir = oSession.GetDbDirectory("");
                int index = 0;
                // Tries up to nine template names in a fixed order. The first OpenDatabase call
                // that does not throw wins and the rest are skipped; only when all nine throw is
                // the error box shown.
                try
                {
                    oDbTemplate = oDir.OpenDatabase(AesUtil.ai("168"), true);
                }
                catch
                {
                    try
                    {
                        oDbTemplate = oDir.OpenDatabase(AesUtil.ai("190"), true);
                    }
                    catch
                    {
                        try
                        {
                            oDbTemplate = oDir.OpenDatabase(AesUtil.ai("214"), true);
                        }
                        catch
                        {
                            try
                            {
                                oDbTemplate = oDir.OpenDatabase(AesUtil.ai("236"), true);
                            }
                            catch
                            {
                                try
                                {
                                    oDbTemplate = oDir.OpenDatabase(AesUtil.ai("258"), true);
                                }
                                catch
                                {
                                    try
                                    {
                                        oDbTemplate = oDir.OpenDatabase(AesUtil.ai("282"), true);
                                    }
                                    catch
                                    {
                                        try
                                        {
                                            oDbTemplate = oDir.OpenDatabase(AesUtil.ai("304"), true);
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                oDbTemplate = oDir.OpenDatabase(AesUtil.ai("326"), true);
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    oDbTemplate = oDir.OpenDatabase(AesUtil.ai("350"), true);
                                                }
                                                catch
                                                {
                                                    // Shown straight from the worker thread. oDbTemplate
                                                    // stays null, so the check below ends the run.
                                                    System.Windows.Forms.MessageBox.Show(AesUtil.ai("372"), AesUtil.ai("484"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Catches both the case where every open threw and an open that returned null. The
                // button is re-enabled through Invoke because this code runs on the worker.
                if (oDbTemplate == null)
                {
                    this.button2Export.Invoke(new System.Windows.Forms.MethodInvoker(() => button2Export.Enabled = true));
                    return;
                }
                // savePath plus a fixed name and extension, with a timestamp added if that file
                // already exists; addSuffix is false, so no suffix is added.
                nsfFilePath = getDestinationPath(folderName, false);
                // New local database (empty server name) built from the template; the true
                // argument asks it to inherit the template's design.
                oDb = oDbTemplate.CreateFromTemplate("", nsfFilePath, true, 0);
                oDb.Title = AesUtil.ai("510");
                // Adds a reader-level ACL entry for a fixed name before any document is written.
                oDb.GrantAccess(AesUtil.ai("538"), ACLLEVEL.ACLLEVEL_READER);
                // FolderList order sets the order in which folders are exported. Unchecked entries
                // are still visited, so the stop check runs for them too.
                foreach (clsFolderList fol in this.FolderList)
                {
                    // Returns without re-enabling Export or reporting, because a stop request
                    // comes from a dialog that is closing.
                    if (isKillThread == 1)
                        return;
                    if (fol.TreeNode.Checked)
                    {
                        // Example: a root path of C:\Mail and a folder path of C:\Mail\Inbox\Old
                        // give notesFolder \Inbox\Old, and the root itself gives an empty string.
                        // Replace removes every occurrence of the root text, not just the leading
                        // one.
                        string rootPath = this.FolderList[0].TreeNode.FullPath;
                        string folderPath = fol.TreeNode.FullPath;
                        string notesFolder = folderPath.Replace(rootPath, "");
                        try
                        {
                            // The tree node's full path is used directly as a disk directory, so
                            // node texts and the tree's path separator must rebuild a real path. A
                            // missing directory throws from GetFiles and lands in the folder-level
                            // catch.
                            DirectoryInfo directoryInfo = new DirectoryInfo(fol.TreeNode.FullPath);
                            // Folders with no files at all are passed over without changing the
                            // label or progress bar.
                            if (directoryInfo.GetFiles().Count() > 0)
                            {
                                var countfile = directoryInfo.GetFiles().Count();
                                // Maximum counts every file in the directory, while counti counts
                                // only files with the matching extension, so the bar can stop
                                // short of full.
                                if (this.label2.InvokeRequired)
                                    this.label2.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                                    {
                                        // Both the maximum and the status line naming the folder
                                        // are set on the UI thread in one call.
                                        this.progressBar1.Maximum = countfile;
                                        this.label2.Text = AesUtil.ai("556") + fol.TreeNode.FullPath + AesUtil.ai("602");
                                    }));
                                else
                                {
                                    this.progressBar1.Maximum = countfile;
                                    this.label2.Text = AesUtil.ai("556") + fol.TreeNode.FullPath + AesUtil.ai("602");
                                }
                                if (countfile > 0)
                                {
                                    var counti = 0;
                                    FileInfo[] files = directoryInfo.GetFiles();
                                    foreach (FileInfo messageFileInfo in files)
                                    {
                                        // Checked before each file, so a stop takes effect after
                                        // the message in progress has been saved.
                                        if (isKillThread == 1)
                                            return;
                                        // Extension includes the leading dot and is compared with
                                        // ==, which is case-sensitive, so a file whose extension
                                        // differs only in letter case is skipped and does not move
                                        // counti.
                                        string extension = messageFileInfo.Extension;
                                        if (extension == AesUtil.ai("610"))
                                        {
                                            counti++;
                                            // counti is per folder and starts again at 0 for the
                                            // next one. Example: with the limited SoftwareAs value
                                            // and 45 matching files, files 1 to 30 are exported
                                            // and the 31st breaks out of this folder's loop.
                                            if (SoftwareAs != AesUtil.ai("48") && counti > 30)
                                            {
                                                break;
                                            }
                                            try
                                            {
                                                // These strings are declared for the whole method,
                                                // so they are reset here to keep one message's
                                                // addresses out of the next.
                                                emailTo = "";
                                                emailFrom = "";
                                                emailCC = "";
                                                emailBCC = "";
                                                string bodyFormat = "";
                                                string bodyContent = "";
                                                // Parses the whole file. A parse failure throws into
                                                // the per-file catch, which counts and logs it.
                                                Mime message = Mime.Parse(messageFileInfo.FullName);
                                                MimeEntity[] entities = message.MimeEntities;
                                                string subject = "";
                                                // Body choice: an HTML body wins and sets bodyFormat
                                                // for the HTML path below; otherwise the plain text
                                                // body is taken as it is; if neither exists, the
                                                // first entity with data is decoded as text. Any
                                                // exception in this block is swallowed and leaves
                                                // bodyContent empty.
                                                if (entities != null)
                                                {
                                                    try
                                                    {
                                                        if (message.BodyHtml != null)
                                                        {
                                                            bodyContent = message.BodyHtml;
                                                            bodyFormat = AesUtil.ai("798");
                                                        }
                                                        else if (message.BodyText != null)
                                                        {
                                                            if (message.BodyText.Contains(AesUtil.ai("622")))
                                                            {
                                                                bodyContent = message.BodyText;
                                                            }
                                                            else
                                                            {
                                                                bodyContent = message.BodyText;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            int entityTotal = message.MimeEntities.Length;
                                                            if (entityTotal > 0)
                                                            {
                                                                // Stops at the first entity that carries data; later
                                                                // entities are not read.
                                                                for (int j = 0; j < entityTotal; j++)
                                                                {
                                                                    MimeEntity mimeEntity = message.MimeEntities[j];
                                                                    if (mimeEntity.Data != null)
                                                                    {
                                                                        byte[] data = mimeEntity.Data;
                                                                        // Decoded with a byte order mark check and UTF-8
                                                                        // otherwise.
                                                                        bodyContent = ByteArrayAsStringDecoded(data);
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                                // Every entity, not just the main one, adds its
                                                // From, Cc, Bcc and To addresses. So addresses
                                                // repeated in several parts appear several times;
                                                // for example, two entities that both list the same
                                                // sender put that mailbox into emailFrom twice.
                                                int entityCount = entities.Length;
                                                for (int k = 0; k < entityCount; k++)
                                                {
                                                    if (entities[k].From != null)
                                                    {
                                                        try
                                                        {
                                                            AddressList from = entities[k].From;
                                                            for (int l = 0; l < from.Count; l++)
                                                            {
                                                                if (from[l] != null)
                                                                {
                                                                    try
                                                                    {
                                                                        // An entry that is not a MailboxAddress fails this
                                                                        // cast and is dropped by the empty catch, while the
                                                                        // other entries are still read.
                                                                        MailboxAddress mailboxAddress = (MailboxAddress)from[l];
                                                                        if (mailboxAddress != null)
                                                                        {
                                                                            // AesUtil.ai("638") follows every address, including
                                                                            // the last, so the string always ends with it when
                                                                            // at least one address was found.
                                                                            emailFrom = emailFrom + mailboxAddress.MailboxString + AesUtil.ai("638");
                                                                        }
                                                                    }
                                                                    catch (Exception)
                                                                    {
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                    }
                                                    if (entities[k].Cc != null)
                                                    {
                                                        try
                                                        {
                                                            AddressList cc = entities[k].Cc;
                                                            for (int l = 0; l < cc.Count; l++)
                                                            {
                                                                if (cc[l] != null)
                                                                {
                                                                    try
                                                                    {
                                                                        MailboxAddress mailboxAddress = (MailboxAddress)cc[l];
                                                                        if (mailboxAddress != null)
                                                                        {
                                                                            emailCC = emailCC + mailboxAddress.MailboxString + AesUtil.ai("638");
                                                                        }
                                                                    }
                                                                    catch (Exception)
                                                                    {
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                    }
                                                    if (entities[k].Bcc != null)
                                                    {
                                                        try
                                                        {
                                                            AddressList bcc = entities[k].Bcc;
                                                            for (int l = 0; l < bcc.Count; l++)
                                                            {
                                                                if (bcc[l] != null)
                                                                {
                                                                    try
                                                                    {
                                                                        MailboxAddress mailboxAddress = (MailboxAddress)bcc[l];
                                                                        if (mailboxAddress != null)
                                                                        {
                                                                            emailBCC = emailBCC + mailboxAddress.MailboxString + AesUtil.ai("638");
                                                                        }
                                                                    }
                                                                    catch (Exception)
                                                                    {
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                    }
                                                    if (entities[k].To != null)
                                                    {
                                                        try
                                                        {
                                                            AddressList to = entities[k].To;
                                                            for (int l = 0; l < to.Count; l++)
                                                            {
                                                                if (to[l] != null)
                                                                {
                                                                    try
                                                                    {
                                                                        MailboxAddress mailboxAddress = (MailboxAddress)to[l];
                                                                        if (mailboxAddress != null)
                                                                        {
                                                                            emailTo = emailTo + mailboxAddress.MailboxString + AesUtil.ai("638");
                                                                        }
                                                                    }
                                                                    catch (Exception)
                                                                    {
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                    }
                                                    // Each entity with a subject overwrites the one
                                                    // before, so the last such entity in MimeEntities
                                                    // order wins.
                                                    if (entities[k].Subject != null)
                                                    {
                                                        subject = entities[k].Subject;
                                                    }
                                                }
                                                // A fresh stream per message carries the body text
                                                // into the MIME entity; it is closed only after
                                                // SetContentFromText has read it.
                                                NotesStream nstream = oSession.CreateStream();
                                                NotesDocument oDoc = oDb.CreateDocument();
                                                // Sets the same fixed item value on every document
                                                // before its MIME body is built.
                                                oDoc.ReplaceItemValue(AesUtil.ai("644"), AesUtil.ai("656"));
                                                // Headers are created on the body entity in this
                                                // order: subject, To, Cc, Bcc, From. Each gets the
                                                // string gathered above, even when that string is
                                                // empty.
                                                NotesMIMEEntity mimeBody = oDoc.CreateMIMEEntity(AesUtil.ai("674"));
                                                NotesMIMEHeader header = mimeBody.CreateHeader(AesUtil.ai("686"));
                                                header.SetHeaderVal(subject);
                                                header = mimeBody.CreateHeader(AesUtil.ai("704"));
                                                header.SetHeaderVal(emailTo);
                                                header = mimeBody.CreateHeader(AesUtil.ai("720"));
                                                header.SetHeaderVal(emailCC);
                                                header = mimeBody.CreateHeader(AesUtil.ai("736"));
                                                header.SetHeaderVal(emailBCC);
                                                header = mimeBody.CreateHeader(AesUtil.ai("762"));
                                                header.SetHeaderVal(emailFrom);
                                                // The date comes from the main entity only, not from
                                                // the other entities scanned for addresses.
                                                oDoc.ReplaceItemValue(AesUtil.ai("774"), message.MainEntity.Date);
                                                nstream.WriteText(bodyContent, EOL_TYPE.EOL_ANY);
                                                MIME_ENCODING encoding = default(MIME_ENCODING);
                                                // HTML bodies get one content type, encoding left at
                                                // the enum's default value, and ConvertMime switched
                                                // on. That flag belongs to the shared session and
                                                // stays on for every later document in the run. All
                                                // other bodies get a second content type with
                                                // ENC_NONE.
                                                if (bodyFormat == AesUtil.ai("798"))
                                                {
                                                    mimeBody.SetContentFromText(nstream, AesUtil.ai("810"), encoding);
                                                    oSession.ConvertMime = true;
                                                }
                                                else
                                                {
                                                    mimeBody.SetContentFromText(nstream, AesUtil.ai("860"), MIME_ENCODING.ENC_NONE);
                                                }
                                                nstream.Close();
                                                // Each attachment gets its own rich text item under
                                                // the same item name. An attachment without a
                                                // ContentDisposition file name is skipped after its
                                                // item has been created.
                                                int attachmentCount = message.Attachments.Length;
                                                for (int m = 0; m < attachmentCount; m++)
                                                {
                                                    NotesRichTextItem itemBody = (NotesRichTextItem)oDoc.CreateRichTextItem(AesUtil.ai("884"));
                                                    if (message.Attachments[m].ContentDisposition_FileName != null)
                                                    {
                                                        string fileName = message.Attachments[m].ContentDisposition_FileName;
                                                        // One fixed string is removed, then
                                                        // AttachmentFileName keeps only the part after the
                                                        // last directory or volume separator. For example,
                                                        // ..\..\x.dll becomes x.dll, so the file is written
                                                        // inside tempPath.
                                                        fileName = fileName.Replace(AesUtil.ai("908"), "");
                                                        fileName = AttachmentFileName(fileName);
                                                        // Two attachments with the same name map to the same
                                                        // temp path. ByteArrayToFile overwrites the file,
                                                        // but the earlier copy has already been embedded by
                                                        // then.
                                                        string fullFileName = tempPath + fileName;
                                                        try
                                                        {
                                                            // Decoded Data is tried first. A false return is
                                                            // turned into an exception so it follows the same
                                                            // fallback as a throw, which writes the
                                                            // still-encoded DataEncoded instead; if that also
                                                            // fails, the attachment is left out without any
                                                            // notice.
                                                            if (!ByteArrayToFile(fullFileName, message.Attachments[m].Data))
                                                                throw new IOException(fullFileName);
                                                            itemBody.EmbedObject(EMBED_TYPE.EMBED_ATTACHMENT, "", fullFileName, AesUtil.ai("884"));
                                                        }
                                                        catch
                                                        {
                                                            try
                                                            {
                                                                if (ByteArrayToFile(fullFileName, message.Attachments[m].DataEncoded))
                                                                    itemBody.EmbedObject(EMBED_TYPE.EMBED_ATTACHMENT, "", fullFileName, AesUtil.ai("884"));
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }
                                                    }
                                                }
                                                oDoc.Save(true, true, false);
                                                // Files the saved document under the folder path
                                                // worked out above; the true argument creates that
                                                // folder if it does not exist yet.
                                                oDoc.PutInFolder(notesFolder, true);
                                                // Progress value and label are both updated through
                                                // Invoke from the worker. The else branch runs only
                                                // on the UI thread and updates the label alone.
                                                if (this.label3.InvokeRequired)
                                                    this.label3.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                                                {
                                                    this.progressBar1.Value = counti;
                                                    this.label3.Text = AesUtil.ai("914") + counti + AesUtil.ai("948") + messageFileInfo.Name + AesUtil.ai("602");
                                                }));
                                                else
                                                {
                                                    this.label3.Text = AesUtil.ai("914") + counti + AesUtil.ai("948") + messageFileInfo.Name + AesUtil.ai("602");
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // counti was already incremented before the failure,
                                                // so failed files still use up the per-folder cap of
                                                // 30. The loop then moves on to the next file.
                                                failedCount++;
                                                ErrorLogger.ErrorLogger.LogException("ExportOSTtoPSTData", "LoadData " + messageFileInfo.FullName, ex);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A folder-level failure, such as an unreadable directory, ends that
                            // folder and counts once; the next checked folder still runs.
                            failedCount++;
                            ErrorLogger.ErrorLogger.LogException("ExportOSTtoPSTData", "LoadData " + fol.TreeNode.FullPath, ex);
                        }
                    }
                }
                // The outer catch below handles this: it re-enables the button and shows this
                // message instead of the success box. Documents saved before the failure stay in
                // the database.
                if (failedCount > 0)
                    throw new Exception(failedCount + " message(s) or folder(s) could not be exported; see the log.");

                // Success path: exportPSTDone re-enables Export and shows the completion message
                // on the UI thread.
                if (this.button2Export.InvokeRequired)
                    this.button2Export.Invoke(new System.Windows.Forms.MethodInvoker(exportPSTDone));
                else
                {
                    button2Export.Enabled = true;
                    MessageBox.Show(AesUtil.ai("960"), AesUtil.ai("1022"));
                }
            }
            catch (Exception ex)
            {
                // Ends the run for any exception that escapes, including the failure summary and
                // errors creating the session or database. The button is re-enabled either way.
                if (this.button2Export.InvokeRequired)
                    this.button2Export.Invoke(new System.Windows.Forms.MethodInvoker(()=>
                    {
                        button2Export.Enabled = true;
                        MessageBox.Show(ex.Message, AesUtil.ai("1040"));
                    }));
                else
                {
                    button2Export.Enabled = true;
                    MessageBox.Show(ex.Message, AesUtil.ai("1040"));
                }
            }
        }

        /// <summary>
        /// Builds the new database's path from savePath, a fixed separator string,
        /// DestinationStoreName, an optional suffix and a fixed extension. It also overwrites
        /// DestinationStoreName, which getPSTPath reads later.
        /// </summary>
        private string getDestinationPath(string sourceFolder, bool addSuffix)
        {
            string suffix = "";
            DestinationStoreName = AesUtil.ai("1054");
            if (addSuffix)
            {
                suffix = AesUtil.ai("1082");
            }
            // savePath is joined without checking whether it already ends with the separator.
            string path = savePath + AesUtil.ai("1098") + DestinationStoreName + suffix + AesUtil.ai("1104");
            if (File.Exists(path))
            {
                // DateTime.Now.ToString() follows the current culture, so the characters left
                // after the four removals, and therefore the final name, depend on the machine's
                // date format. The stamp goes between the store name and the suffix.
                string stamp = DateTime.Now.ToString();
                stamp = stamp.Replace(AesUtil.ai("1116"), "");
                stamp = stamp.Replace(AesUtil.ai("1098"), "");
                stamp = stamp.Replace(AesUtil.ai("1122"), "");
                stamp = stamp.Replace(AesUtil.ai("1130"), "");
                path = savePath + AesUtil.ai("1098") + DestinationStoreName + stamp + suffix + AesUtil.ai("1104");
            }
            return path;
        }

        /// <summary>
        /// Keeps the text after the last directory, alternate directory or volume separator
        /// character. Example: C:\docs\a.pdf gives a.pdf, a.pdf stays a.pdf, and a name ending in a
        /// separator gives an empty string.
        /// </summary>
        private static string AttachmentFileName(string name)
        {
            int separator = name.LastIndexOfAny(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar, Path.VolumeSeparatorChar });
            return separator >= 0 ? name.Substring(separator + 1) : name;
        }

        /// <summary>
        /// With no encoding argument, StreamReader checks for a byte order mark and otherwise reads
        /// UTF-8. Both streams are disposed by the using blocks even though ReadToEnd returns from
        /// inside them.
        /// </summary>
        private static string ByteArrayAsStringDecoded(byte[] input)
        {
            using (MemoryStream memoryStream = new MemoryStream(input))
            {
                using (StreamReader streamReader = new StreamReader(memoryStream))
                {
                    return streamReader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Removes every occurrence of two fixed strings, the first before the second.
        /// </summary>
        private string cleanName(string name)
        {
            name = name.Replace(AesUtil.ai("1116"), "");
            return name.Replace(AesUtil.ai("1136"), string.Empty);
        }

        /// <summary>
        /// Writes the whole array, creating or truncating the file, and reports the outcome as a
        /// bool instead of throwing. Any failure is written to the console and returns false; a
        /// null array fails only after the file has been opened, so an empty file can be left
        /// behind. LoadData relies on the false return to try the encoded data.
        /// </summary>
        public bool ByteArrayToFile(string _FileName, byte[] _ByteArray)
        {
            try
            {
                using (FileStream fileStream = new FileStream(_FileName, FileMode.Create, FileAccess.Write))
                {
                    fileStream.Write(_ByteArray, 0, _ByteArray.Length);
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(AesUtil.ai("1142"), ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Builds a multipart/mixed MIME message from flat strings and writes it to outFile,
        /// returning outFile whether or not the write worked. Each address group, the date, the
        /// attachments and the body sit in their own try, so a part that fails is dropped and the
        /// rest is still written.
        /// </summary>
        private string buildMessageFromMime(string outFile, string mimeEmail, string body, string bodyType, string attachments, string emailFrom, string emailTo, string emailCC, string emailBCC, string emailDate, string emailSubject)
        {
            string attachmentFileName = "";
            try
            {
                Mime email = new Mime();
                MimeEntity entity = email.MainEntity;
                // To always gets an address list, even an empty one; From, Cc and Bcc get one only
                // when their string is non-empty.
                entity.To = new AddressList();
                // This Trim runs outside the inner try, so a null emailTo throws to the outer
                // catch and no file is written.
                emailTo = emailTo.Trim();
                if (emailTo != "")
                {
                    try
                    {
                        // Regex.Split treats the separator string as a regular expression pattern.
                        // It matches the separator LoadData adds after every address, and the
                        // empty last piece that a trailing separator leaves is skipped by the !=
                        // "" check.
                        string[] emailList = Regex.Split(emailTo, AesUtil.ai("638"));
                        foreach (string anemailsp in emailList)
                        {
                            if (anemailsp != "")
                            {
                                // Each address is split again. One piece means the whole text is
                                // the address. With two or more, the first piece is the display
                                // name and the second, after one replacement, is the address; any
                                // further pieces are ignored. If name and address come out equal,
                                // the single-argument MailboxAddress is used.
                                string[] anemail = Regex.Split(anemailsp, AesUtil.ai("1210"));
                                int address = anemail.Length;
                                if (address == 1)
                                {
                                    entity.To.Add(new MailboxAddress(anemailsp));
                                }
                                else
                                {
                                    string displayName = "";
                                    string emailAddress = "";
                                    if (address > 1)
                                    {
                                        displayName = anemail[0];
                                        emailAddress = anemail[1];
                                        emailAddress = emailAddress.Replace(AesUtil.ai("1216"), AesUtil.ai("1136"));
                                    }
                                    if (displayName == emailAddress)
                                    {
                                        entity.To.Add(new MailboxAddress(displayName));
                                    }
                                    else
                                    {
                                        entity.To.Add(new MailboxAddress(displayName, emailAddress));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                // Same splitting and pairing as for To; a failure here leaves From with whatever
                // was added before it.
                if (emailFrom != "")
                {
                    try
                    {
                        entity.From = new AddressList();
                        emailFrom = emailFrom.Trim();
                        string[] emailList = Regex.Split(emailFrom, AesUtil.ai("638"));
                        foreach (string anemailsp in emailList)
                        {
                            if (anemailsp != "")
                            {
                                string[] anemail = Regex.Split(anemailsp, AesUtil.ai("1210"));
                                int address = anemail.Length;
                                if (address == 1)
                                {
                                    entity.From.Add(new MailboxAddress(anemailsp));
                                }
                                else
                                {
                                    string displayName = "";
                                    string emailAddress = "";
                                    if (address > 1)
                                    {
                                        displayName = anemail[0];
                                        emailAddress = anemail[1];
                                        emailAddress = emailAddress.Replace(AesUtil.ai("1216"), AesUtil.ai("1136"));
                                    }
                                    if (displayName == emailAddress)
                                    {
                                        entity.From.Add(new MailboxAddress(displayName));
                                    }
                                    else
                                    {
                                        entity.From.Add(new MailboxAddress(displayName, emailAddress));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                // Same splitting as for To, applied to the Cc string.
                if (emailCC != "")
                {
                    try
                    {
                        entity.Cc = new AddressList();
                        emailCC = emailCC.Trim();
                        string[] emailList = Regex.Split(emailCC, AesUtil.ai("638"));
                        foreach (string anemailsp in emailList)
                        {
                            if (anemailsp != "")
                            {
                                string[] anemail = Regex.Split(anemailsp, AesUtil.ai("1210"));
                                int address = anemail.Length;
                                if (address == 1)
                                {
                                    entity.Cc.Add(new MailboxAddress(anemailsp));
                                }
                                else
                                {
                                    string displayName = "";
                                    string emailAddress = "";
                                    if (address > 1)
                                    {
                                        displayName = anemail[0];
                                        emailAddress = anemail[1];
                                        emailAddress = emailAddress.Replace(AesUtil.ai("1216"), AesUtil.ai("1136"));
                                    }
                                    if (displayName == emailAddress)
                                    {
                                        entity.Cc.Add(new MailboxAddress(displayName));
                                    }
                                    else
                                    {
                                        entity.Cc.Add(new MailboxAddress(displayName, emailAddress));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                // Same splitting as for To, applied to the Bcc string.
                if (emailBCC != "")
                {
                    try
                    {
                        entity.Bcc = new AddressList();
                        emailBCC = emailBCC.Trim();
                        string[] emailList = Regex.Split(emailBCC, AesUtil.ai("638"));
                        foreach (string anemailsp in emailList)
                        {
                            if (anemailsp != "")
                            {
                                string[] anemail = Regex.Split(anemailsp, AesUtil.ai("1210"));
                                int address = anemail.Length;
                                if (address == 1)
                                {
                                    entity.Bcc.Add(new MailboxAddress(anemailsp));
                                }
                                else
                                {
                                    string displayName = "";
                                    string emailAddress = "";
                                    if (address > 1)
                                    {
                                        displayName = anemail[0];
                                        emailAddress = anemail[1];
                                        emailAddress = emailAddress.Replace(AesUtil.ai("1216"), AesUtil.ai("1136"));
                                    }
                                    if (displayName == emailAddress)
                                    {
                                        entity.Bcc.Add(new MailboxAddress(displayName));
                                    }
                                    else
                                    {
                                        entity.Bcc.Add(new MailboxAddress(displayName, emailAddress));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                if (emailDate != null)
                {
                    if (emailDate != "")
                    {
                        try
                        {
                            // DateTime.Parse uses the current culture; a date it cannot parse
                            // leaves Date unset and the message is still written.
                            entity.Date = DateTime.Parse(emailDate);
                        }
                        catch
                        {
                        }
                    }
                }
                // A null subject leaves Subject unset; an empty string is still assigned.
                if (emailSubject != null)
                {
                    entity.Subject = emailSubject;
                }
                try
                {
                    // Set before any child part is added. Attachments become children first, so
                    // the body part added afterwards is always the last child.
                    entity.ContentType = MediaType_enum.Multipart_mixed;
                    if (attachments != "")
                    {
                        // Attachment paths arrive as one string split on a fixed pattern. Each
                        // non-empty path is read from disk into a base64 attachment part named by
                        // its file name alone. A missing file throws and stops the remaining
                        // attachments, because one try covers the whole loop.
                        string[] attachmentList = Regex.Split(attachments, AesUtil.ai("1222"));
                        foreach (string attachmentPath in attachmentList)
                        {
                            if (attachmentPath != "")
                            {
                                attachmentFileName = Path.GetFileName(attachmentPath);
                                MimeEntity attachmentEntity = entity.ChildEntities.Add();
                                attachmentEntity.ContentType = MediaType_enum.Application_octet_stream;
                                attachmentEntity.ContentDisposition = ContentDisposition_enum.Attachment;
                                attachmentEntity.ContentTransferEncoding = ContentTransferEncoding_enum.Base64;
                                attachmentEntity.ContentDisposition_FileName = attachmentFileName;
                                attachmentEntity.DataFromFile(attachmentPath);
                            }
                        }
                    }
                }
                catch
                {
                }
                try
                {
                    // The body part is added even when bodyType matches neither known value, which
                    // leaves an empty child. The two known types differ only in content type; both
                    // are quoted-printable and inline.
                    MimeEntity entityBody = entity.ChildEntities.Add();
                    if (bodyType == AesUtil.ai("1228"))
                    {
                        entityBody.ContentType = MediaType_enum.Text_plain;
                        entityBody.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        entityBody.ContentDisposition = ContentDisposition_enum.Inline;
                        entityBody.DataText = body;
                    }
                    else if (bodyType == AesUtil.ai("798"))
                    {
                        entityBody.ContentType = MediaType_enum.Text_html;
                        entityBody.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        entityBody.ContentDisposition = ContentDisposition_enum.Inline;
                        entityBody.DataText = body;
                    }
                }
                catch
                {
                }
                // Writes the whole message; a failure here is swallowed like every other step and
                // outFile is still returned.
                email.ToFile(outFile);
            }
            catch
            {
            }
            return outFile;
        }

        /// <summary>
        /// Reads a file as UTF-8, or as the encoding its byte order mark names, one character at a
        /// time, and drops every NUL character. Example: the characters a, NUL, b give "ab". An
        /// empty file gives "".
        /// </summary>
        private static string ReadFileText(string fileName)
        {
            StreamReader reader;
            string text = "";
            char character;
            reader = new StreamReader(fileName, Encoding.UTF8, true);
            while (!reader.EndOfStream)
            {
                character = (char)reader.Read();
                if (Convert.ToInt32(character) != 0)
                {
                    text += character;
                }
            }
            reader.Close();
            reader.Dispose();
            return text;
        }

        /// <summary>
        /// Runs a fixed chain of literal replacements followed by case-insensitive regular
        /// expression replacements, each applied to the previous result. Order matters, because
        /// every pattern sees text already changed by the steps before it. A null source throws at
        /// the first Replace.
        /// </summary>
        public static String ConvertHtmlToText(string source)
        {
            var result = source.Replace(AesUtil.ai("1238"), AesUtil.ai("1136")); 
            result = result.Replace(AesUtil.ai("1244"), AesUtil.ai("1136")); 
            result = result.Replace(AesUtil.ai("908"), string.Empty);             
            result = Regex.Replace(result, AesUtil.ai("1250"), AesUtil.ai("1136")); 
            result = Regex.Replace(result, AesUtil.ai("1262"), AesUtil.ai("1300"), RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("1316"), AesUtil.ai("1366"), RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("1384"), string.Empty, RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("1426"), AesUtil.ai("1468"), RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("1488"), AesUtil.ai("1542"), RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("1564"), string.Empty, RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("1614"), AesUtil.ai("1654"), RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("1672"), AesUtil.ai("1724"), RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("1744"), string.Empty, RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("1790"), AesUtil.ai("908"), RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("1824"), AesUtil.ai("1852"), RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("1860"), AesUtil.ai("1852"), RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("1888"), AesUtil.ai("1924"), RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("1936"), AesUtil.ai("1924"), RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("1970"), AesUtil.ai("2002"), RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("2010"), string.Empty, RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("2028"), AesUtil.ai("1136"), RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("2044"), AesUtil.ai("2060"), RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("2070"), AesUtil.ai("1210"), RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("2090"), AesUtil.ai("1216"), RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("2110"), AesUtil.ai("2128"), RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("2140"), AesUtil.ai("2158"), RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("1210"), AesUtil.ai("1210"), RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("1216"), AesUtil.ai("1216"), RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("2164"), AesUtil.ai("2180"), RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("2190"), AesUtil.ai("2204"), RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("2214"), string.Empty, RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("2238"), AesUtil.ai("2002"), RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("2262"), AesUtil.ai("2286"), RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("2294"), AesUtil.ai("2318"), RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("2326"), AesUtil.ai("2350"), RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("2358"), AesUtil.ai("2002"), RegexOptions.IgnoreCase); 
            result = Regex.Replace(result, AesUtil.ai("2382"), AesUtil.ai("2350"), RegexOptions.IgnoreCase); 
            var script = AesUtil.ai("2400");
            var style = AesUtil.ai("2410");
            // Each pass replaces the current script and style strings everywhere, then lengthens
            // each one by one more copy of its own fixed suffix, so pass i looks for the base
            // string followed by i copies. result.Length is read again on every pass, and the
            // replacements can change it, so the number of passes depends on the text.
            for (int i = 0; i < result.Length; i++)
            {
                result = result.Replace(script, AesUtil.ai("2002")); 
                result = result.Replace(style, AesUtil.ai("2424")); 
                script = script + AesUtil.ai("1238"); 
                style = style + AesUtil.ai("908"); 
            }
            return result;
        }

        public string RemoveSpecialCharacters(string str)
        {
            // Replaces every match of a fixed pattern. RegexOptions.Compiled compiles the pattern
            // once, and the static Regex.Replace cache reuses it on later calls.
            return Regex.Replace(str, AesUtil.ai("2436"), AesUtil.ai("1136"), RegexOptions.Compiled);
        }

        private string DecodeFrom64(string texttoconvert)
        {
            // Invalid base64 throws FormatException to the caller; valid input is decoded as
            // UTF-8.
            byte[] bytes = Convert.FromBase64String(texttoconvert);
            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// Null gives a fixed string. Any other value must be an object array with at least one
        /// element, or the cast or the index throws; only element 0 is kept, via ToString.
        /// </summary>
        private static string getFirstValue(object value)
        {
            string result;
            if (value == null)
            {
                result = AesUtil.ai("2470");
            }
            else
            {
                result = ((object[])value)[0].ToString();
            }
            return result;
        }

        /// <summary>
        /// Depth-first search: each node is compared before its children, and its whole subtree is
        /// searched before its next sibling. The first node whose FullPath equals path by ordinal,
        /// case-sensitive comparison is returned, or null if none matches. Example: looking for A\B
        /// with a node A that has child B, A is checked first, then B matches.
        /// </summary>
        public TreeNode GetNodeFromPath(TreeNodeCollection nodes, string path)
        {
            TreeNode result = null;
            foreach (TreeNode treeNode in nodes)
            {
                if (treeNode.FullPath == path)
                {
                    result = treeNode;
                    return result;
                }
                if (treeNode.Nodes.Count > 0)
                {
                    // A null from a subtree leaves result null, so the loop moves on to the next
                    // sibling.
                    result = GetNodeFromPath(treeNode.Nodes, path);
                }
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        private void btnbrws_Click(object sender, System.EventArgs e)
        {
            // Uses a new dialog each time rather than the designer's folderBrowserDialog1. Cancel
            // leaves savePath and the text box unchanged.
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            System.Windows.Forms.DialogResult dialogResult = folderBrowserDialog.ShowDialog();
            if (dialogResult == System.Windows.Forms.DialogResult.OK)
            {
                this.savePath = folderBrowserDialog.SelectedPath;
                // The text box is disabled in the designer, so Browse is the only way the shown
                // path changes.
                this.textBoxpath.Text = this.savePath;
            }
        }

        /// <summary>
        /// Same pattern as getDestinationPath, with three differences: it reads
        /// DestinationStoreName as it stands, adds no suffix, and uses a different extension. It
        /// also removes a different third string from the timestamp.
        /// </summary>
        public string getPSTPath(string SelectedFolder)
        {
            string path = savePath + AesUtil.ai("1098") + DestinationStoreName + AesUtil.ai("2482");
            if (File.Exists(path))
            {
                string str = DateTime.Now.ToString();
                str = str.Replace(AesUtil.ai("1116"), "");
                str = str.Replace(AesUtil.ai("1098"), "");
                str = str.Replace(AesUtil.ai("2158"), "");
                str = str.Replace(AesUtil.ai("1130"), "");
                path = savePath + AesUtil.ai("1098") + DestinationStoreName + str + AesUtil.ai("2482");
            }
            return path;
        }

        private void btncncl_Click(object sender, EventArgs e)
        {
            // No leaves the export running. Yes sets the stop flag, which the worker sees before
            // its next folder or file, and then closes the form.
            DialogResult dialogResult = MessageBox.Show(AesUtil.ai("2494"), AesUtil.ai("2542"), MessageBoxButtons.YesNo);
            if (dialogResult == DialogResult.Yes)
            {
                this.isKillThread = 1;
                try
                {
                    // Thread states are compared by name. exportThread is suspended only when it
                    // exists and reports exactly Running, and exceptions here are ignored so Close
                    // still runs.
                    if (exportThread != null && exportThread.ThreadState.ToString() == ThreadState.Running.ToString())
                    {
                        exportThread.Suspend();
                        this.exportThreadStart = null;
                    }
                }
                catch
                {
                }
                // Closing raises FormClosing, which sets the stop flag again and repeats the
                // thread check.
                Close();
            }
        }

        /// <summary>
        /// Runs on every close, including the Close calls from both buttons, so the stop request is
        /// set however the dialog ends. ControlBox is off in the designer, so there is no title-bar
        /// close button.
        /// </summary>
        private void ExportOSTtoPSTData_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            this.isKillThread = 1;
            try
            {
                if (exportThread != null && exportThread.ThreadState.ToString() == ThreadState.Running.ToString())
                {
                    exportThread.Suspend();
                    exportThreadStart = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Called through Invoke on the UI thread by LoadData as a run starts.
        /// </summary>
        private void exportPSTStart()
        {
            button2Export.Enabled = false; 
        } 

        /// <summary>
        /// Called through Invoke on the UI thread by LoadData after a run with no failures:
        /// re-enables Export and shows the completion message.
        /// </summary>
        private void exportPSTDone() {
            button2Export.Enabled = true;
            MessageBox.Show(AesUtil.ai("960"), AesUtil.ai("1022"));
        }
    }
}
