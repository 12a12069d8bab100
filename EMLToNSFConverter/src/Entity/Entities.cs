/*
 * Plain mutable records, one class per kind of item, each holding one item's fields as public
 * fields with no behaviour, so code that fills them and code that reads them share state only
 * through these instances. Every string starts as an empty string rather than null, every number
 * as zero and every attachment list as a fresh, empty ArrayList owned by its instance, so a reader
 * can compare, concatenate or append without null checks. Dates that are never set stay at
 * DateTime.MinValue in Calendar, Task and Mail. Journal instead takes the clock time at
 * construction, so an unset date there looks like a real one.
 */
using System;
using System.Collections;

namespace Entity
{
    public class Calendar
    {
        /// <summary>
        /// Paths start empty and nothing here checks that they name an existing location.
        /// </summary>
        public string strFolderPath="";
        public string strSourcePath = "";
        public string strDestPath = "";
        public int intAppointmentType = 0;
        public string strBody = "";
        /// <summary>
        /// DateTime.MinValue marks a date that has not been filled, so a reader can compare against
        /// it to tell a missing date from a real one.
        /// </summary>
        public DateTime dtCalenderDateTime = DateTime.MinValue;
        public string strCategories = "";
        public string strChair = "";
        public string strConfidentail = "";
        public string strBusyPriority = "";
        public string strSubject = "";
        public string strFrom = "";
        public string strForm = "";
        public string strLocation = "";
        public string strResources = "";

        public string strAltFYINames = "";
        public string strAltOptionalNames = "";
        public string strAltRequiredNames = "";
        public string strCopyTo = "";
        public string strSendTo = "";
        public string strBlindCopyTo = "";

        /// <summary>
        /// Start and end are independent fields and nothing keeps the end at or after the start.
        /// </summary>
        public DateTime dtStartDateTime = DateTime.MinValue;
        public DateTime dtEndDateTime = DateTime.MinValue;
        public string strdispAlarms = "";
        public string strAlarmSet = "";
        public int intAlarmOffset = 0;
        public string strdispAppointmentType = "";
        public string strDispDuration = "";
        
        /// <summary>
        /// Non-generic list, so any object type can be added and readers must cast each element;
        /// each Calendar gets its own list, never a shared one.
        /// </summary>
        public ArrayList obj_arrAttachmentPath=new ArrayList();
        /// <summary>
        /// A count held as text, which starts empty rather than "0".
        /// </summary>
        public string strCalCnt = "";
        public int intInterval = 0;

        /// <summary>
        /// All recurrence dates default to MinValue, the same unset marker as the other dates in
        /// this class.
        /// </summary>
        public DateTime dtReccurenceEndTime = DateTime.MinValue;
        public DateTime dtReccInEndTime = DateTime.MinValue;
        public DateTime dtPatternStartDate = DateTime.MinValue;
        public DateTime dtPatternEndDate = DateTime.MinValue;
        public DateTime dtStartTime = DateTime.MinValue;
        /// <summary>
        /// These recurrence numbers start at zero and are stored exactly as assigned, with no range
        /// checks.
        /// </summary>
        public int intDayofMonth = 0;
        public int intDayOfWeekMask = 0;
        public int intInstance = 0;
        public int intOccurrences = 0;
        public string strDescription = "";
        public string strRepeatForUnit = "";
        public int intRepeats = 0;
    }
}
namespace Entity
{
    public class Task
    {
        public string strSubject = "";
        public string strBody = "";
        public string strFolderName = "";
        public string strTaskCount = "";
        public string strDemoTaskCount = "";
        public string strReqAttendies = "";
        /// <summary>
        /// An unset start or end holds DateTime.MinValue, which marks the date as missing.
        /// </summary>
        public DateTime dtStartDate = DateTime.MinValue;
        public DateTime dtEndDate = DateTime.MinValue;
        public int iImportance = 0;
        public int iSensitivity = 0;
        /// <summary>
        /// Defaults to a non-recurring task until something sets it.
        /// </summary>
        public bool isRecurring = false;
        
        /// <summary>
        /// A fresh, untyped list per Task, so attachments never leak between instances.
        /// </summary>
        public ArrayList obj_arrTaskAttachPath = new ArrayList();

        public string strSrceFilePath = "";
    }
}
namespace Entity
{
    public class Mail
    {
        public string strTo = "";
        public string strCC = "";
        public string strBCC = "";
        public string strFromAddress = "";
        public string strSubject = "";
        public string strRecievedByName = "";
        public string strBody = "";
        public string strFolderName = "";
        public string strFileName = "";

        public string strMailCount = "";
        public string strDemoMailCount = "";
        /// <summary>
        /// Received, created, sent and flag-due times all default to MinValue, the unset marker
        /// also used by Calendar.
        /// </summary>
        public DateTime dtRecievedTime = DateTime.MinValue;
        public int iImportance = 0;
        public int iFlagStatus = 0;
        public DateTime dtCreatedTime = DateTime.MinValue;
        public int iSensitivity=0;
        public bool bOriginatorDeliveryReportRequested=false;
        /// <summary>
        /// Both flags default to false until something sets them.
        /// </summary>
        public bool bIsUnread=false;
        public DateTime dtSentOn=DateTime.MinValue;
        public DateTime dtFlagDueDate=DateTime.MinValue;
        public ArrayList obj_arrAttachmentPath=new ArrayList();
    }
}
namespace Entity
{
    public class Journal
    {
        public string strSubject = "";
        public string strBody = "";
        public string strCatagories = "";
        /// <summary>
        /// Takes the clock time at construction, so a journal entry with no start set still carries
        /// a plausible date.
        /// </summary>
        public DateTime dtStart = DateTime.Now;
        /// <summary>
        /// Untyped list created per instance, like the attachment lists in the other classes.
        /// </summary>
        public ArrayList obj_ArrayList = new ArrayList();
        public string strJourCount = "";
        public string strDestPath = "";
        public string strFolderPath = "";
        public string strSourcePath = "";
        public string strType = "";

    }
}
namespace Entity
{
    public class Contacts
    {
        public string strFolderPath = "";
        public string strSourcePath = "";
        public string strDestPath = "";

        /// <summary>
        /// A new contact starts with this flag false, and the group fields further down stay empty
        /// unless something fills them.
        /// </summary>
        public bool boolIsDist = false;
        
        public string strContactCount = "";

        public string strFirstName = "";
        public string strMiddleName = "";
        public string strLastName = "";
        public string strInternetFreeBusyAddress = "";
        public string strEmailAddress1 = "";
        public string strEmailAddress2 = "";
        public string strEmailAddress3 = "";

        public string strAssistantTelNumber = "";
        public string strOtherTelNumber = "";
        public string strISDNTelNumber = "";
        public string strBody = "";

        public string strCompanyName = "";
        public string strNickName = "";
        public string strJobTitle = "";
        public string strDepartment = "";
        public string strOfficeLocation = "";
        public string strBuisnessTelNumber = "";
        public string strBuisness2TelNumber = "";
        public string strBuisnessFax = "";
        public string strBuisnessAddressCity = "";
        public string strBuisnessAddressCountry = "";
        public string strBuisnessAddressPostalCode = "";
        public string strBuisnessAddressState = "";
        public string strBuisnessAddressStreet = "";

        public string strCellPhoneNumber = "";
        public string strHomeFaxNumber = "";
        public string strHomeAddressCity = "";
        public string strHomeAddressCountry = "";
        public string strHomeAddressPostalCode = "";
        public string strHomeAddressState = "";
        public string strHomeAddressStreet = "";
        public string strHomeTelephoneNumber = "";
        public string strHome2TelNumber = "";

        public string strOtherAddressCity = "";
        public string strOtherAddressCountry = "";
        public string strOtherAddressPostalCode = "";
        public string strOtherAddressState = "";
        public string strOtherAddressStreet = "";
        
        public string strPagerNumber = "";
        public string strGroupName = "";
        public string strMemberList = "";
        public string strMemberEmailAddresses = "";

        /// <summary>
        /// Each contact owns its own empty list, so adding to it never affects another contact.
        /// </summary>
        public ArrayList obj_arrContactAttchPath = new ArrayList();
    }
}
