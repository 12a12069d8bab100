/*
 * Writes mail, calendar, task, contact, group and journal entities into a Domino NSF database, one
 * item per call. Each public write method loads a Notes session, then opens the destination
 * database or creates it as a copy of a template. It then creates a document, sets items on it,
 * embeds and deletes attachment files, saves the document and files it into a folder. The session
 * field objLotesNotesSession and the current database field objDefMailFile_Domino are shared
 * across calls. The create methods set the database field, and the assigning* methods call
 * EnableFolder through it, so a create call must precede each document write. Every failure is
 * logged through m_objLogFile and swallowed, so callers learn of failures only from boolean
 * results or from the log.
 */
using System;
using System.IO;
using System.Configuration;
using System.Windows.Forms;
using log4net;
using Entity;
using Microsoft.Win32;
using System.Reflection;
using System.Runtime.InteropServices;

namespace PrinoVex.Migration
{
    public partial class NsfWriter
    {
        /// <summary>
        /// Shared logger for every method. Exceptions are written here as the function label, the
        /// message and the stack trace, and are never rethrown.
        /// </summary>
        public ILog m_objLogFile = LogManager.GetLogger("NsfWriter class");

        //Variables
        private string m_strLotusNotesVersion = "";
        /// <summary>
        /// m_strDefaultMailTemplate receives the environment string read when a new NSF is created.
        /// m_strFolderName and m_strIndexString hold the folder path of the item being written.
        /// replaceCharacters reads m_strIndexString, so a write method must set it first, and each
        /// call overwrites the previous item's value.
        /// </summary>
        private string m_strDefaultMailTemplate = "",m_strFolderName="",m_strIndexString="";

        //instance variables
        private Domino.NotesSession objLotesNotesSession = null;

        //default openned database handle
        private Domino.NotesDatabase objDefMailFile_Domino = null;

        /// <summary>
        /// Assigned only by CreateNSFFile. Its non-null value is what CreateNSFFile reports as
        /// success, and createFolderHasPath enables folders through it.
        /// </summary>
        private Domino.NotesDatabase m_objNSFDatabase = null;        

        /// <summary>
        /// Set on the first successful session load so that the "Able to load the assemblies" info
        /// line is logged once per instance.
        /// </summary>
        bool bLoadAssembly = false;
        bool bLoadConstructors = false;


#region "Initializing"

        /// <summary>
        /// Turns a folder path into a folder name and enables that folder in m_objNSFDatabase.
        /// CreateNSFFile must have run first, because the folder goes into m_objNSFDatabase and the
        /// document comes from objDefMailFile_Domino. Any failure is logged with the function name
        /// only.
        /// </summary>
        public void createFolderHasPath(string p_strFolderPath)
        {
            try
            {
                string strFolderPath = "";
                string strfinalFolderPath = p_strFolderPath;
                // Trims backslashes from both ends only, and stores the result in the shared
                // m_strIndexString, replacing whatever an earlier write left there. Example:
                // "\Inbox\Work\" becomes "Inbox\Work".
                m_strIndexString = strfinalFolderPath.Trim('\\');
                // Occurrences of %5C are removed, not replaced. "Inbox%5CWork" becomes
                // "InboxWork", while a real backslash in "Inbox\Work" is kept and still separates
                // nesting levels.
                strFolderPath = m_strIndexString.Replace("%5C", "");
                // Created in objDefMailFile_Domino. If no create method has set that field yet,
                // this line throws and the catch below only logs.
                Domino.NotesDocument objFolderDoc = objDefMailFile_Domino.CreateDocument();
                assigningFolder(objFolderDoc, strFolderPath);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("Function:: NsfWriter->  createFolderHasPath");
            }
        }

        /// <summary>
        /// Calls EnableFolder on the database opened by CreateNSFFile. An exception is logged and
        /// swallowed, so the caller cannot tell whether the folder now exists.
        /// </summary>
        private void assigningFolder(Domino.NotesDocument objFolderDoc, string a_strFolderName)
        {
            try
            {            
                    m_objNSFDatabase.EnableFolder(a_strFolderName);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("Function:: NsfWriter->  assigningPropertiesToMailDoc");
            }
        }

        /// <summary>
        /// Writes one mail per call. It loads a session, opens or creates the destination NSF,
        /// derives the folder name and hands a new document to assigningPropertiesToMailDoc. Both
        /// the session and the database are obtained again on every call.
        /// </summary>
        public void writeMailToNsf(Mail p_objMail, string p_strDestinationPath, string p_strMailCount, string P_strNSFFileName)
        {
            string strFolderPath = "" ;            
            try
            {
                // Reads the registry and creates a session again on each call. A null result makes
                // createNSF throw inside its own try and return null.
                Domino.NotesSession objLotesNotesSession_Domino = loadDominoAssembly(p_strDestinationPath);
                // Besides returning the database, createNSF stores it in the objDefMailFile_Domino
                // field. That field is what assigningPropertiesToMailDoc uses for EnableFolder.
                // The local here has the same name and refers to the same object.
                Domino.NotesDatabase objDefMailFile_Domino = createNSF(p_strDestinationPath, objLotesNotesSession_Domino, P_strNSFFileName);
                m_strFolderName = p_objMail.strFolderName;
                // Outer backslashes are trimmed. Example: "\($Sent)\" becomes "($Sent)". A null
                // strFolderName throws here, and the catch logs it before any document is created.
                m_strIndexString = m_strFolderName.Trim('\\');
                // Same %5C removal as createFolderHasPath, so mail folder names lose the sequence.
                // The contact and journal paths turn it into an underscore instead.
                strFolderPath = m_strIndexString.Replace("%5C", "");               
                
                // When createNSF returned null this throws, the catch logs it, and nothing is
                // written for this mail.
                Domino.NotesDocument objMailDoc = objDefMailFile_Domino.CreateDocument();

                // The result is true only when the document was saved and filed without an
                // exception outside the per-attachment handler.
                bool bFlag = assigningPropertiesToMailDoc(objMailDoc, p_objMail, strFolderPath);
                if (bFlag == true)
                {
                    // Parses the count string. A non-numeric value throws FormatException, which
                    // the catch below logs after the document has already been saved.
                    p_strMailCount = (Convert.ToInt32(p_strMailCount) + 1).ToString();
                }
            }
            catch (Exception exx)
            {
                m_objLogFile.Error("Function:: NsfWriter->WriteMailToNsf");
                m_objLogFile.Error("Message: " + exx.Message);
                m_objLogFile.Error("StackTrace : " + System.Environment.NewLine + exx.StackTrace);
            }
        }
        /// <summary>
        /// Opens the destination NSF, or creates it from the default mail template, and keeps it in
        /// m_objNSFDatabase for createFolderHasPath. It returns true when a database handle was
        /// obtained, even if an exception was logged along the way.
        /// </summary>
        public bool CreateNSFFile(string p_strDestinationPath, string P_strNSFFileName)
        {
            try
            {
                // The destination path argument is passed along, but the session load itself
                // depends only on the registry and the interop files.
                Domino.NotesSession objLotesNotesSession_Domino = loadDominoAssembly(p_strDestinationPath);
                // createNSF also sets objDefMailFile_Domino, so after this call both fields point
                // at the same database.
                m_objNSFDatabase = createNSF(p_strDestinationPath, objLotesNotesSession_Domino, P_strNSFFileName);
            }
            catch (Exception exx)
            {
                m_objLogFile.Error("Function:: NsfWriter->WriteMailToNsf");
                m_objLogFile.Error("Message: " + exx.Message);
                m_objLogFile.Error("StackTrace : " + System.Environment.NewLine + exx.StackTrace);
            }
            // Success means only that a database handle was obtained.
            if (m_objNSFDatabase != null)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Turns the percent sequences %5C, %25 and %2F in m_strIndexString into underscores.
        /// Example: "Contacts%5CWork%2FHome" becomes "Contacts_Work_Home". When m_strIndexString is
        /// null, the first Replace throws, the error is logged and an empty string is returned.
        /// </summary>
        private string replaceCharacters()
        {
            string ReplaceIndexStr = "";
            try
            {
                // %5C is replaced first, then %25. So "%255C" does not match %5C (the '5' before
                // "5C" is not '%'), and the %25 step turns it into "_5C".
                ReplaceIndexStr = m_strIndexString.Replace("%5C", "_");
                // The Contains check only skips a no-op Replace; the result is the same without
                // it.
                if (ReplaceIndexStr.Contains("%25"))
                    ReplaceIndexStr = ReplaceIndexStr.Replace("%25", "_");

                if (ReplaceIndexStr.Contains("%2F"))
                    ReplaceIndexStr = ReplaceIndexStr.Replace("%2F", "_");
            }
            catch (Exception exx)
            {
                m_objLogFile.Error("Function:: NsfWriter->replaceCharacters");
                m_objLogFile.Error("String replace = " + ReplaceIndexStr);
                m_objLogFile.Error("Message: " + exx.Message);
                m_objLogFile.Error("StackTrace : " + System.Environment.NewLine + exx.StackTrace);
            }
            return ReplaceIndexStr;
        }

        /// <summary>
        /// Builds a document with the Task form from a Task entity. Subject is skipped when empty.
        /// Start and due dates are written only when set. Importance 0 maps to "3", 2 maps to "1",
        /// and every other value writes no item. Attachments are embedded and their source files
        /// deleted. The document is then saved and filed into p_strFolderName. Returns false if any
        /// step outside the attachment loop throws.
        /// </summary>
        private bool assigningPropertiesToTaskDoc(Domino.NotesDocument objTaskDoc, Entity.Task p_objTask, string p_strFolderName)
        {
            try
            {
                Domino.NotesRichTextItem objRTI = null;

                // The helper returns the same document it was given, so the reassignment does not
                // swap objects.
                objTaskDoc = assigningPropertiesToMail(objTaskDoc, "Subject", p_objTask.strSubject);
                Domino.NotesRichTextItem objBody = objTaskDoc.CreateRichTextItem("Body");
                
                // AppendText receives strBody as is; an empty body still produces an empty Body
                // item because CreateRichTextItem already ran.
                objBody.AppendText(p_objTask.strBody);
                objTaskDoc = assigningPropertiesToMail(objTaskDoc, "Form", "Task");

                // DateTime.MinValue marks a date as missing, so only set dates are written.
                if (p_objTask.dtStartDate != DateTime.MinValue)
                {
                    objTaskDoc.AppendItemValue("StartDate", p_objTask.dtStartDate);
                }

                if (p_objTask.dtEndDate != DateTime.MinValue)
                {
                    objTaskDoc.AppendItemValue("DueDate", p_objTask.dtEndDate);
                }

                // A negative importance skips the switch entirely, and values of 1 or 3 and above
                // match no case, so no Importance item is written for them.
                if (p_objTask.iImportance >= 0)
                {
                    switch (p_objTask.iImportance)
                    {
                        case 0:
                            objTaskDoc.AppendItemValue("Importance", "3");
                            break;
                        case 2:
                            objTaskDoc.AppendItemValue("Importance", "1");
                            break;
                    }
                }

                if (p_objTask.obj_arrTaskAttachPath.Count > 0)
                {
                    // Every attachment goes into one rich-text item named Attachment, created only
                    // when there is at least one path.
                    objRTI = objTaskDoc.CreateRichTextItem("Attachment");
                    for (int p = 0; p < p_objTask.obj_arrTaskAttachPath.Count; p++)
                    {
                        try
                        {
                            // The source file is deleted only after EmbedObject returns. A failed
                            // embed jumps to the inner catch with the file left on disk, and the
                            // loop continues with the next path.
                            objRTI.EmbedObject(Domino.EMBED_TYPE.EMBED_ATTACHMENT, "", p_objTask.obj_arrTaskAttachPath[p].ToString(), "Attachment");
                            if (File.Exists(p_objTask.obj_arrTaskAttachPath[p].ToString()))
                                File.Delete(p_objTask.obj_arrTaskAttachPath[p].ToString());
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Error("Function:: Exception in processing the attachments of mail");
                            m_objLogFile.Error("Function:: NsfWriter->AssigningPropertiesToCalendarDoc");
                            m_objLogFile.Error("Message: " + ex.Message);
                            m_objLogFile.Error("StackTrace : " + System.Environment.NewLine + ex.StackTrace);
                        }
                    }
                }
                
                // Saved before PutInFolder so the document exists in the database when it is
                // filed.
                objTaskDoc.Save(false, false, true);
                // EnableFolder goes through the shared field, so that field must still point at
                // the database this document was created in.
                objDefMailFile_Domino.EnableFolder(p_strFolderName);
                // The true argument asks Domino to create the folder if it is missing. The folder
                // was also enabled on the line above.
                objTaskDoc.PutInFolder(p_strFolderName, true);               
                
                return true;
            }
            catch (Exception exx)
            {
                m_objLogFile.Error("Function:: NsfWriter->assigningPropertiesToTaskDoc");
                m_objLogFile.Error("Message: " + exx.Message);
                m_objLogFile.Error("StackTrace : " + System.Environment.NewLine + exx.StackTrace);
                return false;               
            }
            
        }

        /// <summary>
        /// Builds an Appointment document from a Calendar entity. It sets sender and recipients,
        /// confidentiality, busy priority, attendee lists, dates, the alarm and recurrence items.
        /// It then embeds attachments, computes the form, saves and files the document, and
        /// releases the COM objects it used. Returns false when a step outside the attachment loop
        /// throws.
        /// </summary>
        private bool assigningPropertiesToCalendarDoc(Domino.NotesDocument objCalendarDoc, Entity.Calendar p_objCalendar, string p_strFolderName)
        {
            Domino.NotesRichTextItem objRTI = null;
            Domino.NotesEmbeddedObject objEO = null;
            try
            {
                objCalendarDoc = assigningPropertiesToMail(objCalendarDoc, "Subject", p_objCalendar.strSubject);
                objCalendarDoc = assigningPropertiesToMail(objCalendarDoc, "SendTo",p_objCalendar.strSendTo);
                Domino.NotesRichTextItem objBody = objCalendarDoc.CreateRichTextItem("Body");
                objBody.AppendText(p_objCalendar.strBody);
                objCalendarDoc = assigningPropertiesToMail(objCalendarDoc, "From", p_objCalendar.strFrom);
                objCalendarDoc = assigningPropertiesToMail(objCalendarDoc, "CopyTo", p_objCalendar.strCopyTo);
                objCalendarDoc = assigningPropertiesToMail(objCalendarDoc, "BlindCopyTo", p_objCalendar.strBlindCopyTo);
                objCalendarDoc = assigningPropertiesToMail(objCalendarDoc, "Form", "Appointment");
                objCalendarDoc = assigningPropertiesToMail(objCalendarDoc, "Type", "Appointment");
                // A non-empty strConfidentail value goes into OrgConfidential. Otherwise the
                // document is given $PublicAccess "1", so exactly one of the two items is written.
                if (!string.IsNullOrEmpty(p_objCalendar.strConfidentail))
                {
                    objCalendarDoc = assigningPropertiesToMail(objCalendarDoc, "OrgConfidential", p_objCalendar.strConfidentail);
                }
                else
                {
                    objCalendarDoc = assigningPropertiesToMail(objCalendarDoc, "$PublicAccess", "1");                
                }
                // Skipped by the helper when strBusyPriority is null or empty.
                objCalendarDoc = assigningPropertiesToMail(objCalendarDoc, "$BusyPriority", p_objCalendar.strBusyPriority);
                
                // Attendee strings are split on ';' with empty entries kept. "a;b" gives
                // ["a","b"], and "a;" gives ["a",""], so a trailing separator adds an empty value
                // to each item.
                if (p_objCalendar.strResources != null && p_objCalendar.strResources != "")
                {
                    string[] FYIAttendees = p_objCalendar.strResources.Split(';');
                    objCalendarDoc = assigningPropertiesToMail(objCalendarDoc, "AltFYINames", FYIAttendees);
                    objCalendarDoc = assigningPropertiesToMail(objCalendarDoc, "FYIAttendees", FYIAttendees);
                    objCalendarDoc = assigningPropertiesToMail(objCalendarDoc, "INetFYINames", FYIAttendees);
                    objCalendarDoc = assigningPropertiesToMail(objCalendarDoc, "tmpFYIAttendees", FYIAttendees);
                    // Writes back into the caller's Calendar object. Any non-empty attendee list
                    // forces type 3 whatever value the entity arrived with.
                    p_objCalendar.intAppointmentType = 3;
                }
                if (p_objCalendar.strAltRequiredNames != null && p_objCalendar.strAltRequiredNames != "")
                {
                    string[] RequiredAttendees = p_objCalendar.strAltRequiredNames.Split(';');
                    objCalendarDoc = assigningPropertiesToMail(objCalendarDoc, "RequiredAttendees", RequiredAttendees);
                    objCalendarDoc = assigningPropertiesToMail(objCalendarDoc, "AltRequiredNames", RequiredAttendees);
                    objCalendarDoc = assigningPropertiesToMail(objCalendarDoc, "INetRequiredNames", RequiredAttendees);
                    objCalendarDoc = assigningPropertiesToMail(objCalendarDoc, "tmpRequiredAttendees", RequiredAttendees);
                    p_objCalendar.intAppointmentType = 3;
                }
                if (p_objCalendar.strAltOptionalNames != null && p_objCalendar.strAltOptionalNames != "")
                {
                    string[] OptionalAttendees = p_objCalendar.strAltOptionalNames.Split(';');
                    objCalendarDoc = assigningPropertiesToMail(objCalendarDoc, "AltOptionalNames", OptionalAttendees);
                    objCalendarDoc = assigningPropertiesToMail(objCalendarDoc, "INetOptionalNames", OptionalAttendees);
                    objCalendarDoc = assigningPropertiesToMail(objCalendarDoc, "tmpOptionalAttendees", OptionalAttendees);
                    p_objCalendar.intAppointmentType = 3;
                }
                // Written after all three attendee checks so that a forced type 3 is what the
                // document records.
                objCalendarDoc.AppendItemValue("AppointmentType", p_objCalendar.intAppointmentType.ToString());
                objCalendarDoc = assigningPropertiesToMail(objCalendarDoc, "Location", p_objCalendar.strLocation);
                objCalendarDoc = assigningPropertiesToMail(objCalendarDoc, "Categories", p_objCalendar.strCategories);
                // The start value is written to CalendarDateTime, STARTDATETIME, STARTDATE and
                // StartTime, and the end value to EndDateTime, EndDate and EndTime. These dates
                // are written even when they hold DateTime.MinValue.
                objCalendarDoc.AppendItemValue("CalendarDateTime", p_objCalendar.dtStartDateTime);
                objCalendarDoc.AppendItemValue("STARTDATETIME", p_objCalendar.dtStartDateTime);
                objCalendarDoc.AppendItemValue("EndDateTime", p_objCalendar.dtEndDateTime);
                objCalendarDoc.AppendItemValue("STARTDATE", p_objCalendar.dtStartDateTime);
                objCalendarDoc.AppendItemValue("EndDate", p_objCalendar.dtEndDateTime);
                objCalendarDoc.AppendItemValue("StartTime", p_objCalendar.dtStartDateTime);
                objCalendarDoc.AppendItemValue("EndTime", p_objCalendar.dtEndDateTime);
                objCalendarDoc = assigningPropertiesToMail(objCalendarDoc, "$Alarm", p_objCalendar.strAlarmSet);
                // The offset is written as a number, and $AlarmUnit is fixed to "M" for every
                // appointment.
                objCalendarDoc.AppendItemValue("$AlarmOffset", p_objCalendar.intAlarmOffset);
                objCalendarDoc.AppendItemValue("$AlarmUnit", "M");
                // setRecurrance catches its own exceptions, so a recurrence failure leaves partial
                // Repeat items on the document, and the save below still runs.
                setRecurrance(ref objCalendarDoc, p_objCalendar);
                

                if (p_objCalendar.obj_arrAttachmentPath.Count > 0)
                {
                    objRTI = objCalendarDoc.CreateRichTextItem("Attachment");
                    for (int p = 0; p < p_objCalendar.obj_arrAttachmentPath.Count; p++)
                    {
                        try
                        {
                            // objEO keeps only the object returned by the most recent successful
                            // embed; it stays null when there are no attachments.
                            objEO = objRTI.EmbedObject(Domino.EMBED_TYPE.EMBED_ATTACHMENT, "", p_objCalendar.obj_arrAttachmentPath[p].ToString(), "Attachment");
                            if (File.Exists(p_objCalendar.obj_arrAttachmentPath[p].ToString()))
                                File.Delete(p_objCalendar.obj_arrAttachmentPath[p].ToString());
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Error("Function:: Exception in processing the attachments of mail");
                            m_objLogFile.Error("Function:: NsfWriter->AssigningPropertiesToCalendarDoc");
                            m_objLogFile.Error("Message: " + ex.Message);
                            m_objLogFile.Error("StackTrace : " + System.Environment.NewLine + ex.StackTrace);
                        }
                    }
                }
                
                // Runs the form's formulas before saving. With the second argument false, a
                // validation failure does not throw here.
                objCalendarDoc.ComputeWithForm(true, false);
                objCalendarDoc.Save(false,false,true);
                objDefMailFile_Domino.EnableFolder(p_strFolderName);
                objCalendarDoc.PutInFolder(p_strFolderName, true);

                // Releases the runtime wrapper for the document once it is saved and filed; the
                // document must not be used through objCalendarDoc after this.
                Marshal.ReleaseComObject(objCalendarDoc);
                // This releases the wrapper held in the shared database field. The next write
                // therefore has to reopen the database through a create method, which each public
                // write method does.
                Marshal.ReleaseComObject(objDefMailFile_Domino);
                if (objEO != null)
                    Marshal.ReleaseComObject(objEO);
                if (objRTI != null)
                    Marshal.ReleaseComObject(objRTI);
                return true;
            }
            catch (Exception exx)
            {
                m_objLogFile.Error("Function:: NsfWriter->AssigningPropertiesToMailDoc");
                m_objLogFile.Error("Message: " + exx.Message);
                m_objLogFile.Error("StackTrace : " + System.Environment.NewLine + exx.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Writes the recurrence items for an appointment. Both RepeatForUnit and RepeatUnit get
        /// strRepeatForUnit. Weekly ("W"), day-of-month ("MD") and day-of-week-in-month ("MP")
        /// units each add a RepeatAdjust item, and other units add none. An exception stops the
        /// remaining items, is logged, and leaves the items already appended on the document.
        /// </summary>
        private void setRecurrance(ref Domino.NotesDocument objMailDoc, Entity.Calendar p_objCalendar)
        {
            try
            {
                objMailDoc.AppendItemValue("Repeats", p_objCalendar.intRepeats.ToString());
                objMailDoc.AppendItemValue("OrgRepeats", "1");
                objMailDoc.AppendItemValue("RepeatForUnit", p_objCalendar.strRepeatForUnit);
                objMailDoc.AppendItemValue("RepeatUnit", p_objCalendar.strRepeatForUnit);
                objMailDoc.AppendItemValue("RepeatInterval", p_objCalendar.intInterval.ToString());
                objMailDoc.AppendItemValue("RepeatHow", "U");

                // For a weekly unit, RepeatAdjust becomes a multi-value list of weekday indices
                // taken from the mask. Example: 42 gives ["1","3","5"].
                if (p_objCalendar.strRepeatForUnit == "W")
                {
                    determineRecurrence(p_objCalendar.intDayOfWeekMask, ref objMailDoc);
                }

                if (p_objCalendar.strRepeatForUnit == "MD")
                {
                    // Example: intDayofMonth 15 writes RepeatAdjust "15".
                    objMailDoc.AppendItemValue("RepeatAdjust", p_objCalendar.intDayofMonth.ToString());
                }

                if (p_objCalendar.strRepeatForUnit == "MP")
                {
                    int iDayCount = 0;
                    // iDayCount is not needed here, because CalculateWeeklyBDAy picks a single
                    // day.
                    int[] iaDays = getWeekDay(p_objCalendar.intDayOfWeekMask, out iDayCount);
                    string Day = CalculateWeeklyBDAy(iaDays);

                    // Day is empty when no bit 0–6 of the mask is set. It is null when
                    // CalculateWeeklyBDAy caught an exception. In both cases no RepeatAdjust item
                    // is written.
                    if (!string.IsNullOrEmpty(Day))
                    {
                        // Example: intInstance 2 and mask 4 give flags with index 2 set, Day "2",
                        // and RepeatAdjust "2.2". With several bits set, only the highest index is
                        // used.
                        string FinalResult = p_objCalendar.intInstance.ToString() + "." + Day;
                        objMailDoc.AppendItemValue("RepeatAdjust", FinalResult);
                    }
                }

                objMailDoc.AppendItemValue("RepeatStartDate", p_objCalendar.dtPatternStartDate);
                objMailDoc.AppendItemValue("RepeatEndDates", p_objCalendar.dtPatternEndDate);
                objMailDoc.AppendItemValue("RepeatUntil", p_objCalendar.dtPatternEndDate);
                // RepeatFor is written as a number, while Repeats and RepeatInterval above are
                // written as strings.
                objMailDoc.AppendItemValue("RepeatFor", p_objCalendar.intOccurrences);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("Function:: NsfWriter->setRecurrance");
                m_objLogFile.Error("Message: " + ex.Message);
                m_objLogFile.Error("StackTrace : " + System.Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns the index of the last flag equal to 1 as a string, because each later case
        /// overwrites the earlier result. Example: [1,0,1,0,0,0,0] gives "2". An array with no flag
        /// set gives "", and entries past index 6 match no case and are ignored.
        /// </summary>
        private string CalculateWeeklyBDAy(int[] iaDays)
        {
            string result = "";

            try
            {
                for (int iDayofMonth = 0; iDayofMonth < iaDays.Length; iDayofMonth++)
                {
                    switch (iDayofMonth)
                    {
                        case 0:
                            result = (iaDays[iDayofMonth] == 1) ? "0" : result;
                            break;

                        case 1:
                            result = (iaDays[iDayofMonth] == 1) ? "1" : result;
                            break;

                        case 2:
                            result = (iaDays[iDayofMonth] == 1) ? "2" : result;
                            break;

                        case 3:
                            result = (iaDays[iDayofMonth] == 1) ? "3" : result;
                            break;

                        case 4:
                            result = (iaDays[iDayofMonth] == 1) ? "4" : result;
                            break;

                        case 5:
                            result = (iaDays[iDayofMonth] == 1) ? "5" : result;
                            break;

                        case 6:
                            result = (iaDays[iDayofMonth] == 1) ? "6" : result;
                            break;
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("CalendarCreater class -> CalculateWeeklyBDAy() : " + ex.Message);
                m_objLogFile.Error("CalendarCreater class -> CalculateWeeklyBDAy() : " + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Collects the indices of flags equal to 1, in ascending order, into an array of length
        /// iCount, then appends it as one multi-value RepeatAdjust item. Example: [0,1,0,1,0,1,0]
        /// with iCount 3 gives ["1","3","5"]. iCount must be at least the number of set flags. A
        /// smaller count throws IndexOutOfRangeException, which is logged, and no item is appended.
        /// A zero count appends an empty array.
        /// </summary>
        private void determineWeekDay(int[] iaDays, ref Domino.NotesDocument objMailDoc, int iCount)
        {

            // Slots are filled from the front by j. A larger iCount leaves null entries at the end
            // of the array.
            string[] strDayString = new string[iCount];
            int j = 0;
            try
            {
                for (int iDayofMonth = 0; iDayofMonth < iaDays.Length; iDayofMonth++)
                {
                    switch (iDayofMonth)
                    {
                        case 0:
                            if (iaDays[iDayofMonth] == 1)
                            {
                                strDayString[j] = "0";
                                j++;
                            }
                            break;

                        case 1:
                            if (iaDays[iDayofMonth] == 1)
                            {
                                strDayString[j] = "1";
                                j++;
                            }
                            break;

                        case 2:
                            if (iaDays[iDayofMonth] == 1)
                            {
                                strDayString[j] = "2";
                                j++;
                            }
                            break;

                        case 3:
                            if (iaDays[iDayofMonth] == 1)
                            {
                                strDayString[j] = "3";
                                j++;
                            }
                            break;

                        case 4:
                            if (iaDays[iDayofMonth] == 1)
                            {
                                strDayString[j] = "4";
                                j++;
                            }
                            break;

                        case 5:
                            if (iaDays[iDayofMonth] == 1)
                            {
                                strDayString[j] = "5";
                                j++;
                            }
                            break;

                        case 6:
                            if (iaDays[iDayofMonth] == 1)
                            {
                                strDayString[j] = "6";
                                j++;
                            }
                            break;
                    }
                }
                objMailDoc.AppendItemValue("RepeatAdjust", strDayString);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("CalendarCreater class -> CalculateWeeklyBDAy() : " + ex.Message);
                m_objLogFile.Error("CalendarCreater class -> CalculateWeeklyBDAy() : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Joins getWeekDay and determineWeekDay. It passes getWeekDay's count on as the array
        /// size, so the weekday list always has exactly as many slots as set flags.
        /// </summary>
        private void determineRecurrence(int p_intMask, ref Domino.NotesDocument objMailDoc)
        {
            try
            {
                int iDayCount = 0;
                int[] iaDays = getWeekDay(p_intMask, out iDayCount);
                determineWeekDay(iaDays, ref objMailDoc, iDayCount);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("CalendarCreater class -> determineRecurrence() : " + ex.Message);
                m_objLogFile.Error("CalendarCreater class -> determineRecurrence() : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Maps bits 0–6 of the mask to seven 0/1 flags and counts them. Higher bits are ignored.
        /// Example: 65 (1 + 64) gives [1,0,0,0,0,0,1] and a count of 2. A mask of -1 sets all seven
        /// flags.
        /// </summary>
        private int[] getWeekDay(int p_iMask, out int iResultCount)
        {
            iResultCount = 0;
            int[] iResultArray = new int[7];
            try
            {
                if ((1 & p_iMask) == 1)
                {
                    iResultArray[0] = 1;
                    iResultCount = iResultCount + 1;
                }
                if ((2 & p_iMask) == 2)
                {
                    iResultArray[1] = 1;
                    iResultCount = iResultCount + 1;
                }
                if ((4 & p_iMask) == 4)
                {
                    iResultArray[2] = 1;
                    iResultCount = iResultCount + 1;
                }
                if ((8 & p_iMask) == 8)
                {
                    iResultArray[3] = 1;
                    iResultCount = iResultCount + 1;
                }
                if ((16 & p_iMask) == 16)
                {
                    iResultArray[4] = 1;
                    iResultCount = iResultCount + 1;
                }
                if ((32 & p_iMask) == 32)
                {
                    iResultArray[5] = 1;
                    iResultCount = iResultCount + 1;
                }
                if ((64 & p_iMask) == 64)
                {
                    iResultArray[6] = 1;
                    iResultCount = iResultCount + 1;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("CalendarCreater class -> getWeekDay() : " + ex.Message);
                m_objLogFile.Error("CalendarCreater class -> getWeekDay() : " + ex.StackTrace);
            }
            return iResultArray;
        }

        private void createCalenderDoc(Entity.Mail p_objMail)
        {
        }

        /// <summary>
        /// Builds a Memo document from a Mail entity. It sets recipients, body, sender, priority
        /// and sensitivity items, then computes the form. It then chooses which date items to add
        /// from the last folder segment, embeds and deletes attachments, saves and files the
        /// document, and releases the COM objects. Returns false when a step outside the attachment
        /// loop throws.
        /// </summary>
        private bool assigningPropertiesToMailDoc(Domino.NotesDocument objMailDoc, Entity.Mail p_objMail, string p_strFolderName)
        {
            Domino.NotesRichTextItem objRTI = null;
            Domino.NotesEmbeddedObject objEO = null;
            try
            {
                objMailDoc = assigningPropertiesToMail(objMailDoc, "Subject", p_objMail.strSubject);
                if (!string.IsNullOrEmpty(p_objMail.strTo))
                {
                    // Recipient lists are split on ';' with empty entries kept. "a@x;b@y;" gives
                    // three values, the last one empty.
                    string[] strSendTo = p_objMail.strTo.Split(';');
                    objMailDoc = assigningPropertiesToMail(objMailDoc, "SendTo", strSendTo);
                }

                if (!string.IsNullOrEmpty(p_objMail.strBCC))
                {
                    string[] strBlindCopyTo = p_objMail.strBCC.Split(';');
                    objMailDoc = assigningPropertiesToMail(objMailDoc, "BlindCopyTo", strBlindCopyTo);
                }

                if (!string.IsNullOrEmpty(p_objMail.strCC))
                {
                    string[] strCopyTo = p_objMail.strCC.Split(';');
                    objMailDoc = assigningPropertiesToMail(objMailDoc, "CopyTo", strCopyTo);
                }

                Domino.NotesRichTextItem objBody = objMailDoc.CreateRichTextItem("Body");


                objBody.AppendText(p_objMail.strBody);
                
                objMailDoc = assigningPropertiesToMail(objMailDoc, "From", p_objMail.strFromAddress);
                objMailDoc = assigningPropertiesToMail(objMailDoc, "Form", "Memo");
                objMailDoc = assigningPropertiesToMail(objMailDoc, "Type", "Memo");

                // Importance 0 writes DeliveryPriority "L". Importance 2 writes "H" and also
                // Importance "1". Any other value writes neither item.
                if (p_objMail.iImportance >= 0)
                {
                    switch (p_objMail.iImportance)
                    {
                        case 0:
                            objMailDoc.AppendItemValue("DeliveryPriority", "L");
                            break;
                        case 2:
                            objMailDoc.AppendItemValue("DeliveryPriority", "H");
                            objMailDoc.AppendItemValue("Importance", "1");
                            break;
                    }
                }

                // Sensitivity 1, 2 and 3 all write the same two items, while 0 or a negative value
                // writes neither.
                if (p_objMail.iSensitivity >= 0)
                {
                    switch (p_objMail.iSensitivity)
                    {
                        case 1:
                            objMailDoc.AppendItemValue("$KeepPrivate", "1");
                            objMailDoc.AppendItemValue("OrgConfidential", "1");
                            break;
                        case 2:
                            objMailDoc.AppendItemValue("$KeepPrivate", "1");
                            objMailDoc.AppendItemValue("OrgConfidential", "1");
                            break;
                        case 3:
                            objMailDoc.AppendItemValue("$KeepPrivate", "1");
                            objMailDoc.AppendItemValue("OrgConfidential", "1");
                            break;
                    }
                }

                // The form is computed before the date items below are appended, so those dates
                // are not part of the form computation.
                objMailDoc.ComputeWithForm(true, false);

                // strFolderName is split here without trimming. "Inbox\($Sent)" ends in "($Sent)"
                // and matches "($SENT)" after ToUpper, while "Inbox\" ends in an empty segment and
                // no date item is written at all. A null folder name throws and the method returns
                // false.
                string[] strBrokenFolderPath = p_objMail.strFolderName.Split('\\');

                if (!string.IsNullOrEmpty(strBrokenFolderPath[strBrokenFolderPath.Length - 1]))
                {
                    switch (strBrokenFolderPath[strBrokenFolderPath.Length - 1].ToUpper())
                    {
                        case "($SENT)":
                            objMailDoc.AppendItemValue("PostedDate", p_objMail.dtSentOn);
                            break;

                        case "($DRAFTS)":
                            objMailDoc.AppendItemValue("DocCreatedDate", p_objMail.dtCreatedTime);
                            objMailDoc.AppendItemValue("DisplayDate", p_objMail.dtCreatedTime);
                            break;

                        case "($TRASH)":
                            if(p_objMail.dtSentOn!=DateTime.MinValue)
                                objMailDoc.AppendItemValue("PostedDate", p_objMail.dtSentOn);
                            if (p_objMail.dtRecievedTime != DateTime.MinValue)
                            {
                                objMailDoc.AppendItemValue("DeliveredDate", p_objMail.dtRecievedTime);
                            }
                            break;

                        // For ordinary folders, DeliveredDate is written even when it holds
                        // DateTime.MinValue, while PostedDate is added only when set.
                        default:
                            objMailDoc.AppendItemValue("DeliveredDate", p_objMail.dtRecievedTime);
                            if (p_objMail.dtSentOn != DateTime.MinValue)
                                objMailDoc.AppendItemValue("PostedDate", p_objMail.dtSentOn);
                            break;
                    }
                }

                // Each attachment is embedded and its source file deleted. An exception on one
                // path is logged and the loop moves on, so one bad file does not stop the
                // document.
                if (p_objMail.obj_arrAttachmentPath.Count > 0)
                {
                    objRTI = objMailDoc.CreateRichTextItem("Attachment");
                    for (int p = 0; p < p_objMail.obj_arrAttachmentPath.Count; p++)
                    {
                        try
                        {
                            objEO = objRTI.EmbedObject(Domino.EMBED_TYPE.EMBED_ATTACHMENT, "", p_objMail.obj_arrAttachmentPath[p].ToString(), "Attachment");
                            if (File.Exists(p_objMail.obj_arrAttachmentPath[p].ToString()))
                                File.Delete(p_objMail.obj_arrAttachmentPath[p].ToString());
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Error("Function:: Exception in processing the attachments of mail");
                            m_objLogFile.Error("Function:: NsfWriter->AssigningPropertiesToMailDoc");
                            m_objLogFile.Error("Message: " + ex.Message);
                            m_objLogFile.Error("StackTrace : " + System.Environment.NewLine + ex.StackTrace);
                        }
                    }
                }
                
                // Saved before filing, and before the wrappers below are released.
                objMailDoc.Save(false, false, true);
                objDefMailFile_Domino.EnableFolder(p_strFolderName);
                objMailDoc.PutInFolder(p_strFolderName, true);
                
                // After these releases, objMailDoc and the shared objDefMailFile_Domino field must
                // not be used until a create method reopens the database.
                Marshal.ReleaseComObject(objMailDoc);
                Marshal.ReleaseComObject(objDefMailFile_Domino);
                if (objEO != null)
                    Marshal.ReleaseComObject(objEO);
                if (objRTI != null)
                    Marshal.ReleaseComObject(objRTI);
                
                return true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("Function:: NsfWriter->AssigningPropertiesToMailDoc");
                m_objLogFile.Error("Message: " + ex.Message);
                m_objLogFile.Error("StackTrace : " + System.Environment.NewLine + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Appends a single text item only when the value is non-empty, so optional entity fields
        /// leave no item behind. The document is returned for reassignment, and a failure is logged
        /// without stopping the caller's sequence of assignments.
        /// </summary>
        private Domino.NotesDocument assigningPropertiesToMail(Domino.NotesDocument objMailDoc, string a_strPropertyName, string a_strValue)
        {
            try
            {
                if (!string.IsNullOrEmpty(a_strValue))
                    objMailDoc.AppendItemValue(a_strPropertyName, a_strValue);
            }
            catch (Exception exx)
            {
                m_objLogFile.Error("Function:: NsfWriter->assigningPropertiesToMail");
                m_objLogFile.Error("Message: " + exx.Message);
                m_objLogFile.Error("StackTrace : " + System.Environment.NewLine + exx.StackTrace);
            }
            return objMailDoc;
        }

        /// <summary>
        /// Appends the array as one multi-value item with no emptiness check, so an empty array or
        /// one holding empty strings is still written.
        /// </summary>
        private Domino.NotesDocument assigningPropertiesToMail(Domino.NotesDocument objMailDoc, string a_strPropertyName, string[] a_astrValue)
        {
            try
            {                
                objMailDoc.AppendItemValue(a_strPropertyName, a_astrValue);
            }
            catch (Exception exx)
            {
                m_objLogFile.Error("Function:: NsfWriter->assigningPropertiesToMail");
                m_objLogFile.Error("Message: " + exx.Message);
                m_objLogFile.Error("StackTrace : " + System.Environment.NewLine + exx.StackTrace);
            }
            return objMailDoc;
        }
        
        /// <summary>
        /// Releases the document, the shared database field and an embedded object, in that order.
        /// If one call throws, for example on a null objEO, the rest are skipped and the error is
        /// logged.
        /// </summary>
        private void releasingResource(Domino.NotesDocument objDoc, Domino.NotesEmbeddedObject objEO)
        {
            try
            {
                Marshal.ReleaseComObject(objDoc);
                Marshal.ReleaseComObject(objDefMailFile_Domino);
                Marshal.ReleaseComObject(objEO);
            }
            catch (Exception exx)
            {
                m_objLogFile.Error("Function:: NsfWriter->ReleasingResources");
                m_objLogFile.Error("Message: " + exx.Message);
                m_objLogFile.Error("StackTrace : " + System.Environment.NewLine + exx.StackTrace);
            }
        }

        /// <summary>
        /// Reads the installed version into m_strLotusNotesVersion, then creates and initializes a
        /// session from the matching interop assembly. Returns null when either step throws.
        /// Returns whatever LoadLtsNtsSession yields when that method caught its own error, which
        /// can be null or an earlier session.
        /// </summary>
        private Domino.NotesSession loadDominoAssembly(string p_strDestinationPath)
        {
            Domino.NotesSession LotusNotesSession = null;
            try
            {
                // Must run before LoadLtsNtsSession, because that method's assembly switch reads
                // the field set here.
                m_strLotusNotesVersion = findLotusNotesVersion();
                LotusNotesSession = LoadLtsNtsSession();

                if (!bLoadAssembly)
                {
                    bLoadAssembly = true;
                    m_objLogFile.Info("Able to load the assemblies:::");
                }
                return LotusNotesSession;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("Function:: NsfWriter->WriteToNsf");
                m_objLogFile.Error("Message: " + ex.Message);
                m_objLogFile.Error("StackTrace : " + System.Environment.NewLine + ex.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// When the destination file is missing, reads the DefaultMailTemplate environment value
        /// from the session and opens that database. It then copies it to the destination path,
        /// titles the copy with P_strNSFFileName and makes the copy the current database. When the
        /// file exists, it opens it instead. A null session throws at the first call, and the catch
        /// stores null in the field.
        /// </summary>
        private Domino.NotesDatabase createNSF(string p_strDestinationPath, Domino.NotesSession objLotesNotesSession, string P_strNSFFileName)
        {
            Domino.NotesDatabase objNSFDestination_Domino = null;
            try
            {
                // Existence of the destination file alone decides between copying the template and
                // opening the file.
                if (!System.IO.File.Exists(p_strDestinationPath))
                {
                    m_objLogFile.Debug("Start");
                    m_strDefaultMailTemplate = objLotesNotesSession.GetEnvironmentString("DefaultMailTemplate", true);
                    m_objLogFile.Debug("GetEnvironmentString =" + m_strDefaultMailTemplate);
                    m_objLogFile.Debug("LotesNotesSession =" + objLotesNotesSession);
                    // The empty server name opens the template locally; Trim removes stray spaces
                    // around the configured file name.
                    objDefMailFile_Domino = objLotesNotesSession.GetDatabase("", m_strDefaultMailTemplate.Trim(), false);
                    m_objLogFile.Debug("GetDatabase SUCCESS");
                    m_objLogFile.Debug("GetDatabase" + objDefMailFile_Domino);
                        // The copy is created at the destination path, and the template stays
                        // unchanged.
                        objNSFDestination_Domino = objDefMailFile_Domino.CreateCopy("", p_strDestinationPath, 13369344);
                        m_objLogFile.Debug("CreateCopy");
                        objNSFDestination_Domino.Title = P_strNSFFileName;
                        // From here on the shared field points at the new copy, not at the
                        // template.
                        objDefMailFile_Domino = objNSFDestination_Domino;
                        m_objLogFile.Debug("SUCCESS");
                }else
                    objDefMailFile_Domino = objLotesNotesSession.GetDatabase("", p_strDestinationPath, false);

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("Function:: NsfWriter->CreateNSF");
                m_objLogFile.Error("Message: " + ex.Message);
                m_objLogFile.Error("StackTrace : " + System.Environment.NewLine + ex.StackTrace);
                objDefMailFile_Domino = objNSFDestination_Domino;
            }

            // Returns the shared field, not the local copy. If the template lookup or the copy
            // throws, it holds the copy or else null, so nothing is written into the template.
            return objDefMailFile_Domino;
        }

        /// <summary>
        /// Returns the first value stored under the HKEY_CLASSES_ROOT key Lotus.NotesSession\CurVer
        /// as a string, for example "Lotus.NotesSession.7.0". Returns null when the key does not
        /// exist or has no values, and null after a logged exception when a value cannot be read.
        /// </summary>
        private string findLotusNotesVersion()
        {
            string strLotusNotesLocation = null;
            String keyName = "Lotus.NotesSession\\CurVer";
            Microsoft.Win32.RegistryKey key;
            string[] names;
            try
            {
                key = Registry.ClassesRoot.OpenSubKey(keyName);
                if (key == null)
                {
                    return strLotusNotesLocation;
                }
                	names = key.GetValueNames();
                    
                    // The loop breaks after the first name, so only the first value returned by
                    // GetValueNames is used.
                    foreach (string name in names)
                    {
                        strLotusNotesLocation = key.GetValue(name).ToString();
                        break;
                    }
                    key.Close();
        	}
            catch(Exception exx)
            {
                m_objLogFile.Error("Function:: NsfWriter->WriteToNsf");
                m_objLogFile.Error("Message: " + exx.Message);
                m_objLogFile.Error("StackTrace : " + System.Environment.NewLine + exx.StackTrace);
            }
            return strLotusNotesLocation;

        }

        /// <summary>
        /// Loads Interop.Domino.dll from a version folder under the application base directory.
        /// Versions 6.5, 6.53 and 7.0 have their own folders, and any other or null version uses
        /// Default. It then finds the NotesSessionClass type, creates an instance, initializes it
        /// and stores it in objLotesNotesSession.
        /// </summary>
        private Domino.NotesSession LoadLtsNtsSession()
        {		
		try
			{
                Assembly assemblyToReadTypesFrom = null;
            
                switch(m_strLotusNotesVersion)
				{
                    case "Lotus.NotesSession.6.5":
                        assemblyToReadTypesFrom = Assembly.LoadFrom(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory , @"Assembly\6.5\Interop.Domino.dll"));
						break;

                    case "Lotus.NotesSession.6.53":
                        assemblyToReadTypesFrom = Assembly.LoadFrom(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Assembly\6.53\Interop.Domino.dll"));
						break;

                    case "Lotus.NotesSession.7.0":
                        assemblyToReadTypesFrom = Assembly.LoadFrom(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Assembly\7.0\Interop.Domino.dll"));
						break;

                    default:
                        assemblyToReadTypesFrom = Assembly.LoadFrom(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Assembly\Default\Interop.Domino.dll"));
                        break;
                }
                
                // GetTypes loads every type in the assembly. A missing file or a type that fails
                // to load throws here and is caught below.
                Type[] typeArrayOfTypesInThisAssembly = assemblyToReadTypesFrom.GetTypes();
                Type tempType = null;
                string strPassword = null;
                foreach(Type currentType in typeArrayOfTypesInThisAssembly)
                {
                    // Matched on the simple type name only, and the first match wins. If there is
                    // none, tempType stays null and CreateInstance throws, which the catch below
                    // logs.
                    if(currentType.Name == "NotesSessionClass")
                    {
                        tempType = currentType;
                        break;
                    }
                }
                m_objLogFile.Debug("session start");
                objLotesNotesSession = (Domino.NotesSession)Activator.CreateInstance(tempType);
                m_objLogFile.Debug("LotesNotesSession = "+objLotesNotesSession);
                // strPassword is never assigned, so Initialize is always called with null.
                objLotesNotesSession.Initialize(strPassword);
                m_objLogFile.Debug("LotesNotesSession successfull and password ="+strPassword);
                return objLotesNotesSession;
            }
		catch(Exception exx)
		{
            m_objLogFile.Error("Function:: NsfWriter->LoadLtsNtsSession");
            m_objLogFile.Error("Message: " + exx.Message);
            m_objLogFile.Error("StackTrace : " + System.Environment.NewLine + exx.StackTrace);
            // Returns the field as it stands: a session from an earlier successful call, or null
            // if none was created.
            return objLotesNotesSession;
		}
 }


        /// <summary>
        /// Writes one contact or group. strFolderPath must be non-empty, otherwise the method logs
        /// and returns without creating a document. Its folder name comes from replaceCharacters.
        /// Example: "\Contacts%5CFriends\" becomes "Contacts_Friends". boolIsDist selects the group
        /// writer, and false selects the person writer.
        /// </summary>
        public void writeContactsToNsf(Entity.Contacts p_objContacts, string p_strDestinationPath, string p_strContactsCount)
        {
            string _strFolderPath = "";
            try
            {
                Domino.NotesSession objLotesNotesSession_Domino = loadDominoAssembly(p_strDestinationPath);
                // createAddressBookNSF opens databases through the objLotesNotesSession field that
                // the line above has just set.
                Domino.NotesDatabase objDefMailFile_Domino = createAddressBookNSF(p_strDestinationPath, objLotesNotesSession_Domino);
                if (!string.IsNullOrEmpty(p_objContacts.strFolderPath))
                {
                    m_strFolderName = p_objContacts.strFolderPath;
                    string strfinalFolderPath = m_strFolderName.Trim('\\');
                    // replaceCharacters reads this field, so it must be assigned before the call.
                    m_strIndexString = strfinalFolderPath;
                    _strFolderPath = replaceCharacters();
                }
                else
                {
                    m_objLogFile.Error("Function:: NsfWriter->writeContactsToNsf");
                    m_objLogFile.Error("Folder name p_objContacts.strFolderPath is null, folder no created.");
                    return;
                }
                // When createAddressBookNSF returned null this throws, the catch logs it, and no
                // document is written.
                Domino.NotesDocument objContactDoc = objDefMailFile_Domino.CreateDocument();
                if(p_objContacts.boolIsDist == false)
                    assigningPropertiesToContactDoc(objContactDoc, p_objContacts, _strFolderPath);
                else
                    assigningPropertiesToContactGroupDoc(objContactDoc, p_objContacts, _strFolderPath);
            }
            catch (Exception ex)
            {
                
                m_objLogFile.Error("NsfWriter class -> writeContactsToNsf() : " + ex.Message);
                m_objLogFile.Error("NsfWriter class -> writeContactsToNsf() : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds a Group document. ListName and DisplayName take the group name, FirstName takes
        /// the name plus " Group", and Members takes strMemberList as one unsplit string. Example:
        /// "Team" gives FirstName "Team Group". A null or empty name still writes FirstName "
        /// Group", because the concatenation is never empty.
        /// </summary>
        private bool assigningPropertiesToContactGroupDoc(Domino.NotesDocument objDoc, Entity.Contacts p_objContacts, string p_strFolderName)
        {
            try
            {
                objDoc = assigningPropertiesToMail(objDoc, "Type", "Group");
                objDoc = assigningPropertiesToMail(objDoc, "Form", "Group");
                objDoc = assigningPropertiesToMail(objDoc, "ListName", p_objContacts.strGroupName);
                objDoc = assigningPropertiesToMail(objDoc, "FirstName", p_objContacts.strGroupName + " Group");
                objDoc = assigningPropertiesToMail(objDoc, "DisplayName", p_objContacts.strGroupName);
                objDoc = assigningPropertiesToMail(objDoc, "Members", p_objContacts.strMemberList);

                // Saved, then the folder is enabled, then the document is filed, the same order as
                // the other writers except the person contact.
                objDoc.Save(false, false, true);
                objDefMailFile_Domino.EnableFolder(p_strFolderName);
                objDoc.PutInFolder(p_strFolderName, true);

                return true;
            }
            catch (Exception ex)
            {
                
                    m_objLogFile.Error("NsfWriter class -> assigningPropertiesToContactGroupDoc() : " + ex.Message);
                    m_objLogFile.Error("NsfWriter class -> assigningPropertiesToContactGroupDoc() : " + ex.StackTrace);

                    return false;
                
            }
        }

        /// <summary>
        /// Writes one journal entry. It loads a session, opens or creates the journal NSF, derives
        /// the folder name through replaceCharacters, and builds the document. An empty
        /// strFolderPath makes it log and return before any document is created.
        /// </summary>
        public void writeJourToNsf(Entity.Journal p_objJournal, string p_strDestinationPath, string p_strJourCount)
        {
            string _strFolderPath = "";
            try
            {
                Domino.NotesSession objLotesNotesSession_Domino = loadDominoAssembly(p_strDestinationPath);
                Domino.NotesDatabase objDefMailFile_Domino = createJournalNSF(p_strDestinationPath, objLotesNotesSession_Domino);
                if (!string.IsNullOrEmpty(p_objJournal.strFolderPath))
                {
                    m_strFolderName = p_objJournal.strFolderPath;
                    string strfinalFolderPath = m_strFolderName.Trim('\\');
                    m_strIndexString = strfinalFolderPath;
                    _strFolderPath = replaceCharacters();
                }
                else
                {
                    m_objLogFile.Error("Function:: NsfWriter->writeJourToNsf");
                    m_objLogFile.Error("Folder name p_objJournal.strFolderName is null.Folder not created.");
                    return;
                }
                Domino.NotesDocument objJourDoc = objDefMailFile_Domino.CreateDocument();
                assigningPropertiesToJournalDoc(objJourDoc, p_objJournal, _strFolderPath);
            }
            catch (Exception ex)
            {
                
                m_objLogFile.Error("NsfWriter class -> writeContactsToNsf() : " + ex.Message);
                m_objLogFile.Error("NsfWriter class -> writeContactsToNsf() : " + ex.StackTrace);
                
            }
        }

        /// <summary>
        /// When the destination file is missing, reads the template file name from the
        /// DefaultJournalFileName app setting and opens it. It then copies it to the destination
        /// path, titles the copy "Converted Journal NSF" and makes the copy the current database.
        /// When the file exists, it opens it instead. Failures are logged, and the field is set to
        /// the copy made so far, or to null.
        /// </summary>
        private Domino.NotesDatabase createJournalNSF(string p_strDestinationPath, Domino.NotesSession objLotesNotesSession)
        {
            Domino.NotesDatabase objNSFDestination_Domino = null;
            try
            {
                if (!System.IO.File.Exists(p_strDestinationPath))
                {
                    
                    // A missing DefaultJournalFileName setting makes ToString throw, and the
                    // method ends with a null database.
                    string strFileName = ConfigurationSettings.AppSettings["DefaultJournalFileName"].ToString();
                    // The JOURNAL environment value is stored in m_strDefaultMailTemplate, but the
                    // database opened next comes from the configured file name.
                    m_strDefaultMailTemplate = objLotesNotesSession.GetEnvironmentString("JOURNAL", true);
                    // Opened through the session field, not the parameter. When called from
                    // writeJourToNsf both are the same object.
                    objDefMailFile_Domino = this.objLotesNotesSession.GetDatabase("", strFileName, false);
                    objNSFDestination_Domino = objDefMailFile_Domino.CreateCopy("", p_strDestinationPath, 13369344);
                    objNSFDestination_Domino.Title = "Converted Journal NSF";
                    objDefMailFile_Domino = objNSFDestination_Domino;

                    string myPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);

                }
                else
                    objDefMailFile_Domino = this.objLotesNotesSession.GetDatabase("", p_strDestinationPath, false);

            }
            catch (Exception ex)
            {
                
                m_objLogFile.Error("NsfWriter class -> createJournalNSF() : " + ex.Message);
                m_objLogFile.Error("NsfWriter class -> createJournalNSF() : " + ex.StackTrace);
                objDefMailFile_Domino = objNSFDestination_Domino;
            }

            return objDefMailFile_Domino;
        }

        /// <summary>
        /// Builds a journal document with Subject and Categories when non-empty, a rich-text Body,
        /// and an unconditional StartDate. It embeds and deletes each attachment in obj_ArrayList,
        /// then saves and files the document. Returns false if a step outside the attachment loop
        /// throws.
        /// </summary>
        private bool assigningPropertiesToJournalDoc(Domino.NotesDocument objJourDoc, Entity.Journal p_objJournal, string p_strFolderName)
        {
            Domino.NotesRichTextItem objRTI = null;
            try
            {
                objJourDoc = assigningPropertiesToMail(objJourDoc, "Subject", p_objJournal.strSubject);
                Domino.NotesRichTextItem objBody = objJourDoc.CreateRichTextItem("Body");
                objBody.AppendText(p_objJournal.strBody);
                objJourDoc = assigningPropertiesToMail(objJourDoc, "Categories", p_objJournal.strCatagories);
                // Written even when dtStart is DateTime.MinValue, unlike the task dates.
                objJourDoc.AppendItemValue("StartDate", p_objJournal.dtStart);

                if (p_objJournal.obj_ArrayList.Count > 0)
                {
                    objRTI = objJourDoc.CreateRichTextItem("Attachment");
                    for (int p = 0; p < p_objJournal.obj_ArrayList.Count; p++)
                    {
                        try
                        {
                            objRTI.EmbedObject(Domino.EMBED_TYPE.EMBED_ATTACHMENT, "", p_objJournal.obj_ArrayList[p].ToString(), "Attachment");
                            if (File.Exists(p_objJournal.obj_ArrayList[p].ToString()))
                                File.Delete(p_objJournal.obj_ArrayList[p].ToString());
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Error("Function:: Exception in processing the attachments of journal");
                            m_objLogFile.Error("Function:: NsfWriter->assigningPropertiesToJournalDoc");
                            m_objLogFile.Error("Message: " + ex.Message);
                            m_objLogFile.Error("StackTrace : " + System.Environment.NewLine + ex.StackTrace);
                        }
                    }
                }

                objJourDoc.Save(false, false, true);
                objDefMailFile_Domino.EnableFolder(p_strFolderName);
                objJourDoc.PutInFolder(p_strFolderName, true);
                return true;
            }
            catch (Exception exx)
            {
                m_objLogFile.Error("NsfWriter class -> assigningPropertiesToJournalDoc() : " + exx.Message);
                m_objLogFile.Error("NsfWriter class -> assigningPropertiesToJournalDoc() : " + exx.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Builds a Person document by copying name, organization, phone, address and e-mail fields
        /// from the Contacts entity. Each field is skipped when empty. It then embeds and deletes
        /// attachments, enables the folder, saves and files the document. Returns false if a step
        /// outside the attachment loop throws.
        /// </summary>
        private bool assigningPropertiesToContactDoc(Domino.NotesDocument objContactDoc, Entity.Contacts p_objContacts, string p_strFolderName)
        {
            Domino.NotesRichTextItem objRTI = null;
            try
            {              
                    // The numbered Info lines mark progress. The last number logged before an
                    // error shows which assignment was reached.
                    m_objLogFile.Info("1");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "Form", "Person");
                    m_objLogFile.Info("2");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "FirstName", p_objContacts.strFirstName);
                    m_objLogFile.Info("3");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "MiddleInitial", p_objContacts.strMiddleName);
                    m_objLogFile.Info("4");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "LastName", p_objContacts.strLastName);
                    m_objLogFile.Info("5");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "AltFullName", p_objContacts.strNickName);
                    m_objLogFile.Info("6");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "Comment", p_objContacts.strBody);
                    m_objLogFile.Info("7");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "Department", p_objContacts.strDepartment);
                    m_objLogFile.Info("8");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "CompanyName", p_objContacts.strCompanyName);
                    m_objLogFile.Info("9");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "JobTitle", p_objContacts.strJobTitle);
                    m_objLogFile.Info("10");
                    // The contact's InternetAddress item is taken from strInternetFreeBusyAddress,
                    // not from the e-mail address fields below.
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "InternetAddress", p_objContacts.strInternetFreeBusyAddress);
                    m_objLogFile.Info("11");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "PhoneNumber_6", p_objContacts.strPagerNumber);
                    m_objLogFile.Info("12");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "OfficePhoneNumber", p_objContacts.strBuisnessTelNumber);
                    m_objLogFile.Info("13");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "OfficePhoneNumber2", p_objContacts.strBuisness2TelNumber);
                    m_objLogFile.Info("14");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "OfficeFaxPhoneNumber", p_objContacts.strBuisnessFax);
                    m_objLogFile.Info("15");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "OfficeCity", p_objContacts.strBuisnessAddressCity);
                    m_objLogFile.Info("16");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "OfficeZip", p_objContacts.strBuisnessAddressPostalCode);
                    m_objLogFile.Info("17");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "OfficeState", p_objContacts.strBuisnessAddressState);
                    m_objLogFile.Info("18");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "OfficeStreetAddress", p_objContacts.strBuisnessAddressStreet);
                    m_objLogFile.Info("19");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "OfficeCountry", p_objContacts.strBuisnessAddressCountry);
                    m_objLogFile.Info("20");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "PhoneNumber", p_objContacts.strHomeTelephoneNumber);
                    m_objLogFile.Info("21");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "HomePhoneNumber2", p_objContacts.strHome2TelNumber);
                    m_objLogFile.Info("22");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "HomeFaxPhoneNumber", p_objContacts.strHomeFaxNumber);
                    m_objLogFile.Info("23");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "City", p_objContacts.strHomeAddressCity);
                    m_objLogFile.Info("24");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "Country", p_objContacts.strHomeAddressCountry);
                    m_objLogFile.Info("25");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "Zip", p_objContacts.strHomeAddressPostalCode);
                    m_objLogFile.Info("26");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "State", p_objContacts.strHomeAddressState);
                    m_objLogFile.Info("27");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "StreetAddress", p_objContacts.strHomeAddressStreet);
                    m_objLogFile.Info("28");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "OtherCity", p_objContacts.strOtherAddressCity);
                    m_objLogFile.Info("29");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "OtherCountry", p_objContacts.strOtherAddressCountry);
                    m_objLogFile.Info("30");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "OtherZip", p_objContacts.strOtherAddressPostalCode);
                    m_objLogFile.Info("31");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "OtherState", p_objContacts.strOtherAddressState);
                    m_objLogFile.Info("32");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "OtherStreetAddress", p_objContacts.strOtherAddressStreet);
                    m_objLogFile.Info("33");
                    // The first e-mail address fills MailAddress. The second and third fill
                    // dspEmail1 and dspEmail2 and are also written to MiscPhone1 and MiscPhone2
                    // below.
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "MailAddress", p_objContacts.strEmailAddress1);
                    m_objLogFile.Info("34");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "dspEmail1", p_objContacts.strEmailAddress2);
                    m_objLogFile.Info("35");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "dspEmail2", p_objContacts.strEmailAddress3);
                    m_objLogFile.Info("36");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "MiscPhone1", p_objContacts.strEmailAddress2);
                    m_objLogFile.Info("37");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "MiscPhone2", p_objContacts.strEmailAddress3);
                    m_objLogFile.Info("38");
                    objContactDoc = assigningPropertiesToMail(objContactDoc, "CellPhoneNumber", p_objContacts.strCellPhoneNumber);
                    m_objLogFile.Info("39");

                    // Each path is embedded, then the source file is deleted if it still exists. A
                    // failure on one path is logged, and the loop goes on.
                    if (p_objContacts.obj_arrContactAttchPath.Count > 0)
                    {
                        m_objLogFile.Info("40");
                        objRTI = objContactDoc.CreateRichTextItem("Attachment");
                        for (int p = 0; p < p_objContacts.obj_arrContactAttchPath.Count; p++)
                        {
                            try
                            {
                                m_objLogFile.Info("41");
                                objRTI.EmbedObject(Domino.EMBED_TYPE.EMBED_ATTACHMENT, "", p_objContacts.obj_arrContactAttchPath[p].ToString(), "Attachment");
                                m_objLogFile.Info("42");
                                if (File.Exists(p_objContacts.obj_arrContactAttchPath[p].ToString()))
                                    File.Delete(p_objContacts.obj_arrContactAttchPath[p].ToString());
                                m_objLogFile.Info("43");
                            }
                            catch (Exception ex)
                            {
                                
                                m_objLogFile.Error("Function:: Exception in processing the attachments of mail");
                                m_objLogFile.Error("Function:: NsfWriter->AssigningPropertiesToMailDoc");
                                m_objLogFile.Error("Message: " + ex.Message);
                                m_objLogFile.Error("StackTrace : " + System.Environment.NewLine + ex.StackTrace);
                            }
                        }
                    }
                    
                    m_objLogFile.Info("44");
                    // Unlike the other writers, this method enables the folder before saving, and
                    // the third Save argument is false here rather than true.
                    objDefMailFile_Domino.EnableFolder(p_strFolderName);
                    objContactDoc.Save(false, false, false);
                    m_objLogFile.Info("45");
                    m_objLogFile.Info("46");
                    objContactDoc.PutInFolder(p_strFolderName,true);
                    m_objLogFile.Info("47");
                    return true;
            }
            catch (Exception exx)
            {
                
                m_objLogFile.Error("NsfWriter class -> assigningPropertiesToContactDoc() : " + exx.Message);
                m_objLogFile.Error("NsfWriter class -> assigningPropertiesToContactDoc() : " + exx.StackTrace);

                return false;
            }
        }

        /// <summary>
        /// When the destination file is missing, reads the template file name from the
        /// DefaultContacFileName app setting and opens it through the session field. It then copies
        /// it to the destination path, titles the copy "Converted Names NSF" and makes the copy the
        /// current database. When the file exists, it opens it instead. A missing setting or failed
        /// copy is logged, and the field falls back to the copy made so far, or to null.
        /// </summary>
        private Domino.NotesDatabase createAddressBookNSF(string p_strDestinationPath, Domino.NotesSession objLotesNotesSession)
        {
            Domino.NotesDatabase objNSFDestination_Domino = null;
            try
            {
                if (!System.IO.File.Exists(p_strDestinationPath))
                {
                    string strFileName = ConfigurationSettings.AppSettings["DefaultContacFileName"].ToString();
                    // The NAMES environment value is only stored in m_strDefaultMailTemplate; the
                    // database opened next comes from the configured file name.
                    m_strDefaultMailTemplate = objLotesNotesSession.GetEnvironmentString("NAMES", true);
                    objDefMailFile_Domino = this.objLotesNotesSession.GetDatabase("", strFileName, false);
                    objNSFDestination_Domino = objDefMailFile_Domino.CreateCopy("", p_strDestinationPath, 13369344);
                    objNSFDestination_Domino.Title = "Converted Names NSF";
                    objDefMailFile_Domino = objNSFDestination_Domino;
                }
                else
                    objDefMailFile_Domino = this.objLotesNotesSession.GetDatabase("", p_strDestinationPath, false);

            }
            catch (Exception exx)
            {
                m_objLogFile.Error("NsfWriter class -> loadDominoAssembly() : " + exx.Message);
                m_objLogFile.Error("NsfWriter class -> loadDominoAssembly() : " + exx.StackTrace);
                objDefMailFile_Domino = objNSFDestination_Domino;
            }

            return objDefMailFile_Domino;
        }
#endregion

    }
}
