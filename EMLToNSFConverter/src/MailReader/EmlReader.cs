/*
 * Reads a single .eml file through the Chilkat mail component and fills a Mail object with its
 * addresses, dates, subject, body, attachment paths and folder name. Attachments and inline items
 * are written to a Temp folder under the application's startup path, and the attachment list is
 * then built from whatever files that folder holds. The folder name comes either straight from the
 * caller or from the message path cut at the log file name the constructor stores. ParseEmlDate is
 * a separate lookup that returns only a mail's local date as text.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using Entity;

namespace MailReader
{
    internal class EmlReader
    {
        /// <summary>
        /// File name part of the path given to the constructor. ReadMail uses it to cut the folder
        /// name out of a message path when blnFolder is false.
        /// </summary>
        string logFileName;

        /// <summary>
        /// Keeps only the text after the last backslash, e.g. "C:\\exp\\box.txt" gives "box.txt".
        /// With no backslash, LastIndexOf gives -1, so the whole string is kept. A null argument
        /// throws.
        /// </summary>
        public EmlReader(string txtFileName)
        {
            logFileName = txtFileName.Substring(txtFileName.LastIndexOf("\\") + 1);
        }

        /// <summary>
        /// With logFileName null, ReadMail searches for "\" alone, because concatenating null adds
        /// nothing, so the folder name starts at the first backslash.
        /// </summary>
        public EmlReader()
        {
            logFileName = null;
        }
        
        #region Get Converted Mail Date
        /// <summary>
        /// Get Converted Mail Date
        /// </summary>
        /// <param name="path">strig value of path</param>
        /// <returns>String value of converted mail date</returns>
        public String ParseEmlDate(String path)
        {
            // Stays null when loading or reading the date throws, so callers get null rather than
            // an exception.
            String mailDate = null;
            try
            {
                CHILKATMAILLib2.ChilkatEmail2 mail = new CHILKATMAILLib2.ChilkatEmail2Class();
                mail.LoadEml(path);
                mailDate = mail.LocalDate.ToString();
            }
            catch (Exception ex)
            {
                ErrorLogger.ErrorLogger.LogException("MailPropertyFider", "ParseEmlDate", ex);
            }
            return mailDate;
        }        
        #endregion

        #region Read eml
        /// <summary>
        /// Reads an eml file and store the mail properties and attachments in a list
        /// </summary>
        /// <param name="strEmlfile">the eml file path</param>
        /// <returns>Value object of mail which holds properties and attachments</returns>
        public Mail ReadMail(String strEmlfile, string strMsgName, bool blnFolder)
        {
            // Declared outside the try so the outer catch covers every step, from loading through
            // the folder name.
            CHILKATMAILLib2.ChilkatEmail2 email = null;
            string attachPath = null;
            ArrayList dirfiles = null;

            //Create mail object
            Mail objMail = new Mail();
            try
            {
                ErrorLogger.ErrorLogger.LogInformation("processing eml-----" + strEmlfile);
                
                // Shared extraction folder for attachments and inline items. A failure to create
                // it is only logged, and processing goes on.
                attachPath = Application.StartupPath + "\\Temp";
                if (!Directory.Exists(attachPath))
                {
                    try
                    {
                        Directory.CreateDirectory(attachPath);
                    }
                    catch (Exception ex)
                    {
                        ErrorLogger.ErrorLogger.LogException("MailPropertyFider", "Reademl", ex);
                    }
                }
                email = new CHILKATMAILLib2.ChilkatEmail2Class();

                // Load eml file; a file that cannot be loaded gives no mail
                if (email.LoadEml(strEmlfile) != 1)
                {
                    ErrorLogger.ErrorLogger.LogInformation("eml not loaded-----" + strEmlfile);
                    return null;
                }

                #region To,CC,BCC,FromAddress,LocalDate,Subject,RecievedByName,SentOn
                int iTocnt = email.NumTo;
                for (int i = 0; i < iTocnt; i++)
                {
                    try
                    {
                        // Each address is followed by ";", e.g. two recipients give "a@x;b@y;". A
                        // failed read skips that address only, and the loop goes on.
                        objMail.strTo = objMail.strTo + email.GetTo(i) + ";";
                    }
                    catch (Exception ex)
                    {
                        ErrorLogger.ErrorLogger.LogException("MailPropertyFider", "Reademl", ex);
                    }
                }

                int iCCcnt = email.NumCC;
                for (int i = 0; i < iCCcnt; i++)
                {
                    try
                    {
                        objMail.strCC = objMail.strCC + email.GetCC(i) + ";";
                    }
                    catch (Exception ex)
                    {
                        ErrorLogger.ErrorLogger.LogException("MailPropertyFider", "Reademl", ex);
                    }
                }

                int iBCCcnt = email.NumBcc;
                for (int i = 0; i < iBCCcnt; i++)
                {
                    try
                    {
                        objMail.strBCC = objMail.strBCC + email.GetBcc(i) + ";";
                    }
                    catch (Exception ex)
                    {
                        ErrorLogger.ErrorLogger.LogException("MailPropertyFider", "Reademl", ex);
                    }
                }

                //Get property FromAddress
                try
                {
                    // Builds "Name<address>" with no space before the bracket.
                    objMail.strFromAddress = email.fromName + "<" + email.FromAddress + ">";
                }
                catch (Exception ex)
                {
                    ErrorLogger.ErrorLogger.LogException("MailPropertyFider", "Reademl", ex);
                }
                //Get property LocalDate
                try
                {
                    // Received time and SentOn below are both set from the same LocalDate value.
                    objMail.dtRecievedTime = email.LocalDate;
                }
                catch (Exception ex)
                {
                    ErrorLogger.ErrorLogger.LogException("MailPropertyFider", "Reademl", ex);
                    ErrorLogger.ErrorLogger.LogInformation("set local date");
                }
                try
                {
                    //Get Property Subject
                    objMail.strSubject = email.subject;
                    ErrorLogger.ErrorLogger.LogInformation("Subject" + objMail.strSubject);
                }
                catch (Exception ex)
                {
                    ErrorLogger.ErrorLogger.LogException("MailPropertyFider", "Reademl", ex);
                    ErrorLogger.ErrorLogger.LogInformation("Subject");
                }
                try
                {
                    //Get Property RecievedByName
                    objMail.strRecievedByName = email.fromName;
                }
                catch (Exception ex)
                {
                    ErrorLogger.ErrorLogger.LogException("MailPropertyFider", "Reademl", ex);
                    ErrorLogger.ErrorLogger.LogInformation("Recived by name");
                }
                try
                {
                    //Get Property SentOn
                    objMail.dtSentOn = email.LocalDate;
                }
                catch (Exception ex)
                {
                    ErrorLogger.ErrorLogger.LogException("MailPropertyFider", "Reademl", ex);
                }
                #endregion

                //Save Attachments
                email.SaveAllAttachments(attachPath);


                //Save Inline Attachments
                for (int i = 0; i <= (email.NumRelatedItems - 1); i++)
                {
                    string path = email.GetRelatedFilename(i);
                    string newString = null;
                    // If no file of that name exists yet, the Temp folder path itself is what
                    // SaveRelatedItem receives.
                    string newDocpath = attachPath;
                    if (System.IO.File.Exists(attachPath + "\\" + path))
                    {
                        int intFileCounter = 1;
                        string orgfilepath = attachPath + "\\" + path;
                        newDocpath = orgfilepath;
                        string strFileName = System.IO.Path.GetFileNameWithoutExtension(orgfilepath);
                        // Tries name(1).ext, then name(2).ext, and so on until a free name is
                        // found. For example, if "logo.png" and "logo(1).png" both exist, the item
                        // is saved as "logo(2).png".
                        while (System.IO.File.Exists(newDocpath))
                        {
                            try
                            {
                                newString = null;
                                newDocpath = null;
                                newString = strFileName + "(" + intFileCounter + ")" + System.IO.Path.GetExtension(orgfilepath);
                                newDocpath = System.IO.Path.Combine(attachPath, newString);
                                intFileCounter++;
                            }
                            catch (Exception ex)
                            {
                                ErrorLogger.ErrorLogger.LogException("MailPropertyFider", "Reademl inner", ex);
                            }
                        }
                    }
                    email.SaveRelatedItem(i, newDocpath);
                }

                //Save attachments as array
                string[] files = System.IO.Directory.GetFiles(attachPath, "*.*", System.IO.SearchOption.AllDirectories);
                dirfiles = new ArrayList();
                for (int i = 0; i < files.Length; i++)
                {
                    try
                    {
                        dirfiles.Add(files[i]);
                    }
                    catch (Exception ex)
                    {
                        ErrorLogger.ErrorLogger.LogException("MailPropertyFider", "Reademl", ex);
                    }
                }
                objMail.obj_arrAttachmentPath = dirfiles;

                //Get Email body
                try
                {
                    // With an HTML body, the plain-text part is used when present. Only when it is
                    // null is the HTML converted to text. Without HTML, Body is used as is.
                    if (email.HasHtmlBody() == 1)
                    {
                        if (email.GetPlainTextBody() == null)
                        {
                            try
                            {
                                // The extracted text replaces the HTML, so strBody never holds
                                // markup on this path. If conversion fails, strBody is left unset.
                                HtmlToText.HtmlToText converter = new HtmlToText.HtmlToText();
                                objMail.strBody = converter.ExtractText(email.GetHtmlBody());
                            }
                            catch (Exception ex)
                            {
                                ErrorLogger.ErrorLogger.LogException("MailPropertyFider", "Reademl", ex);
                            }
                        }
                        else
                        {
                            objMail.strBody = email.GetPlainTextBody();
                        }
                    }
                    else
                    {
                        objMail.strBody = email.Body;
                    }
                }
                catch (Exception ex)
                {
                    ErrorLogger.ErrorLogger.LogException("MailProperty", "Reademl", ex);
                }

                // When true, strMsgName is taken as the folder name unchanged.
                if (blnFolder)
                {
                    objMail.strFolderName = strMsgName;
                }
                else
                {
                    // Keeps the path from "\" plus logFileName onward. For example,
                    // "D:\\exp\\box.txt\\Inbox\\m.eml" with "box.txt" gives
                    // "\\box.txt\\Inbox\\m.eml", and the trim then gives "box.txt\\Inbox\\m.eml".
                    // If there is no match, Substring(-1) throws, and the outer catch leaves the
                    // folder name unset.
                    string folderstr = strMsgName.Substring(strMsgName.IndexOf(@"\" + logFileName));
                    // Trim removes backslashes only at the two ends, not inner separators.
                    objMail.strFolderName = folderstr.Trim('\\');
                }
            }
            catch (Exception ex)
            {
                // Logs any failure not caught by an inner handler. The method still returns the
                // Mail, with only the fields set before the failure.
                ErrorLogger.ErrorLogger.LogException("MailPropertyFider", "Reademl", ex);
            }

            return objMail;
        }
        #endregion
    }
}
