/*
 * Holds the shared message shapes, enums and helpers for a request layer that sends over SMS or
 * the web. Most nested classes are plain field or property holders, and several derive from
 * another to add fields, such as WebServiceRequest over SmsServiceRequest or RequestData over
 * BaseRequestData over LoginData. The static constructor fills two lookup tables from
 * eActionResult to Defs text before any member of the class is used, and the two
 * GetFailedEventMessage overloads read them by enum value or by name. GetPrefix picks one of two
 * prefixes by transport, and the two hour conversions count whole hours from the midnight that
 * starts 1 Jan 2013.
 */
using System;
using System.Net;
using System.Web;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net.Mail;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.ComponentModel;
using System.Runtime.CompilerServices;




namespace WebHandler
{
    public static class WebAssistanceData
    {
        /// <summary>
        /// Pairing and leave-location members run from 0 to 6; the rest start again at 50, so Login
        /// is 51 and EventsLogList is 62.
        /// </summary>
        public enum eActions
        {
            PairingData = 0,
            PairingRequest,
            PairingResponse,
            ServiceCodeRequest,
            ServiceCodeResponse,
            LeaveLocationRequest,
            LeaveLocationResponse,

            /// <summary>
            /// The explicit 50 leaves a gap after LeaveLocationResponse (6), so a numeric value
            /// from 7 to 49 matches no member.
            /// </summary>
            None = 50,
            Login,
            Service,
            KeyHoldersList,
            SitesList,
            Polling,
            MessagingConsoleDisconnected,
            SpeedTest,
            UserGroupsList,
            ClustersList,
            ServerTimeMismatch,
            WorkOrders,
            EventsLogList
        }

        /// <summary>
        /// The values are fixed explicitly, so reordering members does not change their numbers.
        /// GetPrefix puts SMS and SMSApp in one group and Web, App or any other value in the other.
        /// </summary>
        public enum SendRequestType
        {
            SMS = 0,
            Web = 1,
            SMSApp = 2,
            App = 3,
        }

        public enum requestDestination
        {
            /// <summary>
            /// A DescriptionAttribute is metadata read through reflection; renaming a member leaves
            /// its page string unchanged, and nothing in this class reads these strings.
            /// </summary>
            [Description("CommEngine.aspx")]
            AddOn = 0,
            [Description("WebEngine.aspx")]
            WebEngine
        }

        /// <summary>
        /// Chooses which failure table GetFailedEventMessage reads; SmsServiceCode is 0 and
        /// Servicecode is 1.
        /// </summary>
        public enum DictionaryType
        {
            SmsServiceCode,
            Servicecode
        }

        /// <summary>
        /// Returned by GetPrefix for SMS and SMSApp; startTagFull is the same text followed by two
        /// slashes.
        /// </summary>
        private const string startTag = "knl:";
        private const string startTagFull = "knl://";
        /// <summary>
        /// Zero point for the hour conversions. Its Kind is Unspecified, and it sits at midnight,
        /// so hour 0 is the very start of the day.
        /// </summary>
        private static DateTime minDateTime = new DateTime(2013, 1, 1); 
        private static CookieContainer cookieContainer = new CookieContainer();

        public class PairingData
        {
            public long PhoneNo;
            public string KeyHolderFirstName;
            public string KeyHolderLastName;
            public string Token;
            /// <summary>
            /// Uses the same SendRequestType values that GetPrefix groups into SMS and non-SMS.
            /// </summary>
            public SendRequestType Comm; 
            public string TargetId;
        }

        public class PairingRequest
        {
            public long PhoneNo;
            public long Index;
            public string Token;
        }

        public class PairingResponse
        {
            public string LMID;
            public long PhoneNo;
            public eActionResult Result;
        }

        public class SmsServiceRequest
        {
            public Byte RequestId;
            public string LogNo3;
            public long I;
            public double Longitude4;
            public double Latitude4;
            public int Radius3;
        }

        /// <summary>
        /// A web request carries every SMS request field plus LMID and PhoneNo. PhoneNo here is a
        /// string, while PairingData and PairingRequest hold it as a long.
        /// </summary>
        public class WebServiceRequest : SmsServiceRequest
        {
            public string LMID;
            public string PhoneNo;
        }

        public class BaseServiceResponse
        {
            public Byte ResponseId;
            public eActionResult Result;
            public int Code;
            public int Start;
            public double Longitude2;
            public double Latitude2;
            public int Radius2;
        }

        /// <summary>
        /// The SMS form ends with a byte EndH; the web form below ends with an int End instead.
        /// Both share every field of BaseServiceResponse.
        /// </summary>
        public class SmsServiceResponse : BaseServiceResponse
        {
            public Byte EndH;
        }

        public class WebServiceResponse : BaseServiceResponse
        {
            public int End;
        }

        public class SmsLeaveLocationReport
        {
            public long Index;
            public string LogNo2;
            public double Longitude3;
            public double Latitude3;
        }

        /// <summary>
        /// Adds LMID and a string PhoneNo to the SMS leave-location report, in the same pattern as
        /// WebServiceRequest.
        /// </summary>
        public class WebLeaveLocationReport : SmsLeaveLocationReport
        {
            public string LMID;
            public string PhoneNo;
        }

        public class LeaveLocationSiteData
        {
            public double Latitude;
            public double Longitude;
            public int Radius;
        }

        public class LeaveLocationResponse
        {
            public eActionResult Result;
        }

        public class WorkOrder
        {
            public string Name { get; set; }
            public string Remarks { get; set; }
            public bool Always { get; set; }
            public bool ForAllLockingUnits { get; set; }
            public bool DisableWhenACodeRequested { get; set; }
            public List<WorkOrderDefinition> WODs { get; set; }
            public List<Lock> Locks { get; set; }
            public List<KeyHolder> KeyHolders { get; set; }
            public List<Cluster> Clusters { get; set; }
            public WOActions Action { get; set; }
            public ActionResult Result { get; set; }
        }

        public class WorkOrderDefinition
        {
            public int ID { get; set; }
            public bool Active { get; set; }
            public DateTime? StartDate { get; set; }
            public DateTime? EndDate { get; set; }
            public int DailyStartTime { get; set; }
            public int DailyEndTime { get; set; }

            public ActionResult Result { get; set; }
        }

        public class Lock
        {
            public string Name { get; set; }
            public string LogNo { get; set; }

            public ActionResult Result { get; set; }

            public eLinkUnlink Action { get; set; }
        }

        public class KeyHolder
        {
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public ActionResult Result { get; set; }
            public eLinkUnlink Action { get; set; }
        }

        public class Cluster
        {
            public string Name { get; set; }
            public ActionResult Result { get; set; }
            public eLinkUnlink Action { get; set; }
        }

        public class SMSData
        {
            public string PhoneNo;
            public string Text;
        }

        public class SmsRequest
        {
            public String username;
            public String password;
            public List<SMSData> smsData;
        }

        public class PoliingData
        {
            public String message;
            public String objectId;
        }

        public class LoginData
        {
            public string username;
            public string password;
            public string URL;
        }

        public class cServiceCodeData : LoginData
        {
            public string keyHolderFirstName;
            public string keyHolderLastName;
            public string LogNo;
            public string luName;
            public string phoneNumber;

            public string year;
            public string month;
            public string day;
            public string hour;
            public string minute;

            public string Latitude;
            public string Longitude;
        }

        //SMS
        public class ExtendedServiceCodeData : cServiceCodeData
        {
            public string LMID;
            public string IMEI; 

            public SendRequestType requestType;

            public string action;
            public requestDestination destination;
            public string key;

            public byte RequestID;


            public string Token;
            public SendRequestType Comm;
            public string targetId;
        }

        public class BaseRequestData : LoginData
        {
            public SendRequestType requestType;
            public string action;
            public requestDestination destination;
            public string key;
    
            public string customRequestParameters;
        }

        /// <summary>
        /// Three levels deep: LoginData gives credentials and URL, BaseRequestData adds transport,
        /// action, destination and key, and this class adds a payload object, a cookie string and a
        /// timeout.
        /// </summary>
        public class RequestData : BaseRequestData
        {
            public object customData;
            public string cookie;
            public int timeout;
        }

        public class ServiceResult
        {
            public String Code;
            public DateTime Start;
            public DateTime End;
        }

        public class ServiceCodeResult
        {
            public String Code;
            public int Start;
            public int End;
        }

        public class TimeServiceData
        {
            public bool IsServerTimeMismatch { get; set; }
            public long LastCorrectTime { get; set; }
            public long IncorrectTime { get; set; }
            public string URL { get; set; }
            public string Name { get; set; }
            public string Content { get; set; }
            public string FileName { get; set; }

        }

        /// <summary>
        /// None is 0, so an instance whose Action was never set reads as None.
        /// </summary>
        public enum eLinkUnlink
        {
            None = 0,
            Link,
            Unlink
        }

        /// <summary>
        /// None is 0, so a new WorkOrder reads as having no action until one is assigned.
        /// </summary>
        public enum WOActions
        {
            None = 0,
            Create,
            Modify,
            Delete
        }

        public enum eActionResult
        {
            /// <summary>
            /// ItemNotFound is 0, so it is the default value, and an unset Result field in any
            /// response class reads as ItemNotFound, not None.
            /// </summary>
            ItemNotFound = 0,

            /// <summary>
            /// None is left out of both failure tables, so looking it up returns an empty string.
            /// </summary>
            None,
            LockNameNotFound,
            PhoneNumberNotAuthorized,
            NoSuchAccessDefinition,
            MultipleAccessDefinitions,
            AccessDefinitionNotServiceOrUnsynced,
            CannotIssueMoreServiceCode,

            AnyOtherError,
            NoGroupMatching,
            LogNoNotFound,
            InvalidUserName,
            KeyHolderNotFound,
            InvalidDate,
            DateOutOfRange,
            InsufficientLicense,
            LoginFailed,
            LocknameOrLognoNotFound,
            OutOfLocationArea,
            KeyHolderNotOnSchedule,
            ParingNeeded,
            KeyHolderNotOnWorkOrder,
            MultipleKeyHolders
        }

        /// <summary>
        /// Filled by the static constructor. They are public and writable, so any caller can add,
        /// remove or replace entries and change what both GetFailedEventMessage overloads return.
        /// </summary>
        public static Dictionary<eActionResult, string> serviceCodeFailedData;

        public static Dictionary<eActionResult, string> smsServiceCodeFailedData;

        /// <summary>
        /// The runtime runs this once, before the first access to any static member, so both tables
        /// are ready before the lookups run. A collection initializer calls Add, which throws
        /// ArgumentException on a repeated key, and a throw here surfaces as
        /// TypeInitializationException on every later use of the class.
        /// </summary>
        static WebAssistanceData()
        {
            serviceCodeFailedData = new Dictionary<eActionResult, string>()
													 {
														 {
															 eActionResult.AccessDefinitionNotServiceOrUnsynced, Defs.AccessDefinitionNotServiceOrUnsynced
															 },
														 {
															 eActionResult.AnyOtherError, Defs.AnyOtherError
															 },
														 {
															 eActionResult.CannotIssueMoreServiceCode, Defs.CannotIssueMoreServiceCode
															 },
														 {
															 eActionResult.DateOutOfRange, Defs.DateOutOfRange
															 },
														 {
															 eActionResult.InsufficientLicense, Defs.InsufficientLicense
															 },
														 {
															 eActionResult.InvalidDate, Defs.InvalidDate
															 },
														 {
															 eActionResult.InvalidUserName, Defs.InvalidUserName
															 },
														 {
															 eActionResult.KeyHolderNotFound, Defs.KeyHolderNotFound
															 },
														 {
															 eActionResult.KeyHolderNotOnSchedule, Defs.KeyHolderNotOnSchedule
															 },
														 {
															 eActionResult.KeyHolderNotOnWorkOrder, Defs.KeyHolderNotOnWorkOrder
															 },
														 {
															 eActionResult.LocknameOrLognoNotFound, Defs.LocknameOrLognoNotFound
															 },
														 {
															 eActionResult.LoginFailed, Defs.LoginFailed
															 },
														 {
															 eActionResult.LogNoNotFound, Defs.LogNoNotFound
															 },
														 {
															 eActionResult.LockNameNotFound, Defs.LockNameNotFound
															 },
														 {
															 eActionResult.MultipleKeyHolders, Defs.MultipleKeyHolders
															 },
														 {
															 eActionResult.NoGroupMatching, Defs.NoGroupMatching
															 },
														 {
															 eActionResult.NoSuchAccessDefinition, Defs.NoSuchAccessDefinition
															 },
														 {
															 eActionResult.ItemNotFound, Defs.ItemNotFound
															 },
														 {
															 eActionResult.MultipleAccessDefinitions, Defs.MultipleAccessDefinitions
															 },
														 {
															 eActionResult.OutOfLocationArea, Defs.OutOfLocationArea
															 },
														 {
															 eActionResult.PhoneNumberNotAuthorized, Defs.PhoneNumberNotAuthorized
															 },
														 {
															 eActionResult.ParingNeeded, Defs.ParingNeeded
															 }
													 };

            // Holds the same 22 keys, each with the same Defs entry as serviceCodeFailedData, only
            // in another order. With the tables as written, either DictionaryType gives the same
            // text. Adding a new eActionResult member to only one table makes the two lookups
            // differ for that value.
            smsServiceCodeFailedData = new Dictionary<eActionResult, string>()
													 {
														 {
															 eActionResult.AnyOtherError, Defs.AnyOtherError
															 },
														 {
															 eActionResult.DateOutOfRange, Defs.DateOutOfRange
															 },
														 {
															 eActionResult.InvalidDate, Defs.InvalidDate
															 },
														 {
															 eActionResult.InvalidUserName, Defs.InvalidUserName
															 },
														 {
															 eActionResult.KeyHolderNotFound, Defs.KeyHolderNotFound
															 },
														 {
															 eActionResult.KeyHolderNotOnSchedule, Defs.KeyHolderNotOnSchedule
															 },
														 {
															 eActionResult.KeyHolderNotOnWorkOrder, Defs.KeyHolderNotOnWorkOrder
															 },
														 {
															 eActionResult.LogNoNotFound, Defs.LogNoNotFound
															 },
														 {
															 eActionResult.LockNameNotFound, Defs.LockNameNotFound
															 },
														 {
															 eActionResult.MultipleKeyHolders, Defs.MultipleKeyHolders
															 },
														 {
															 eActionResult.NoGroupMatching, Defs.NoGroupMatching
															 },
														 {
															 eActionResult.NoSuchAccessDefinition, Defs.NoSuchAccessDefinition
															 },
														 {
															 eActionResult.ItemNotFound, Defs.ItemNotFound
															 },
														 {
															 eActionResult.MultipleAccessDefinitions, Defs.MultipleAccessDefinitions
															 },
														 {
															 eActionResult.PhoneNumberNotAuthorized, Defs.PhoneNumberNotAuthorized
															 },
														 {
															 eActionResult.CannotIssueMoreServiceCode, Defs.CannotIssueMoreServiceCode
															 },
														 {
															 eActionResult.AccessDefinitionNotServiceOrUnsynced, Defs.AccessDefinitionNotServiceOrUnsynced
															 },
														 {
															 eActionResult.InsufficientLicense, Defs.InsufficientLicense
															 },
														 {
															 eActionResult.LoginFailed, Defs.LoginFailed
															 },
														 {
															 eActionResult.LocknameOrLognoNotFound, Defs.LocknameOrLognoNotFound
															 },
														 {
															 eActionResult.OutOfLocationArea, Defs.OutOfLocationArea
															 },
														 {
															 eActionResult.ParingNeeded, Defs.ParingNeeded
															 }
													 };
        }

        /// <summary>
        /// NoInlining, set on every method here, keeps each method a real call with its own frame
        /// in stack traces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ActionResult SendRequest(WebAssistanceData.LoginData data)
        {
            return new ActionResult();
        }

        
        /// <summary>
        /// Returns the Defs text for failedEvent from the chosen table. Example: KeyHolderNotFound
        /// with Servicecode returns Defs.KeyHolderNotFound, while None returns an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetFailedEventMessage(eActionResult failedEvent, DictionaryType dictionaryType)
        {
            String message = "";
            Dictionary<eActionResult, string> dictionary = null;
            // dictionaryType must be one of the two members. Any other value cast to
            // DictionaryType leaves dictionary null, and the ContainsKey call below then throws
            // NullReferenceException.
            if (dictionaryType == DictionaryType.Servicecode)
            {
                dictionary = serviceCodeFailedData;
            }
            else if (dictionaryType == DictionaryType.SmsServiceCode)
            {
                dictionary = smsServiceCodeFailedData;
            }
            // Checking ContainsKey first avoids the KeyNotFoundException the indexer would throw
            // for a value with no entry.
            if(dictionary.ContainsKey(failedEvent))
            {
                message = dictionary[failedEvent];
            }
            return message; //If the Key is Not Found in the Dictionary, return an empty string
        }

        /// <summary>
        /// Same lookup as the overload above, but by the member name as a string, so text that is
        /// not a member name gives an empty string, not an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetFailedEventMessage(string failedEventName, DictionaryType dictionaryType)
        {
            string message = "";
            Dictionary<eActionResult, string> dictionary = null;
            if (dictionaryType == DictionaryType.Servicecode)
            {
                dictionary = serviceCodeFailedData;
            }
            else if(dictionaryType == DictionaryType.SmsServiceCode)
            {
                dictionary = smsServiceCodeFailedData;
            }
            // If the parse fails, failedEvent holds the default ItemNotFound but is never read.
            eActionResult failedEvent;

            // The generic TryParse is case-sensitive, so "loginfailed" fails. It also accepts
            // numeric text: "16" parses to LoginFailed. An undefined number like "99" parses but
            // has no entry, and null fails the parse. A name that fails to parse returns before
            // the table is touched, so an invalid dictionaryType throws only when the name parses.
            if (Enum.TryParse<eActionResult>(failedEventName, out failedEvent))
            {
                if (dictionary.ContainsKey(failedEvent))
                {
                    message = dictionary[failedEvent];
                }
            }
            return message; //If the Key is Not Found in the Dictionary, return an empty string
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetPrefix(SendRequestType requestType)
        {
            // Any value that is not SMS or SMSApp falls to the full prefix, including a number
            // cast to SendRequestType that matches no member.
            return requestType == SendRequestType.SMS || requestType == SendRequestType.SMSApp ? WebAssistanceData.startTag : WebAssistanceData.startTagFull;
        }

        /// <summary>
        /// Counts hours from minDateTime: 0 gives 1 Jan 2013 00:00, 25 gives 2 Jan 2013 01:00, and
        /// -1 gives 31 Dec 2012 23:00. AddHours throws ArgumentOutOfRangeException when the result
        /// falls outside the DateTime range, as int.MaxValue does, since it lands far past year
        /// 9999.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime ConvertHoursToDateTime(int timeStamp)
        {
            return minDateTime.AddHours(timeStamp);
        }

        /// <summary>
        /// Reverses ConvertHoursToDateTime. DateTime subtraction compares ticks only and ignores
        /// Kind, so a UTC value and a local value with the same clock reading give the same count.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int ConvertDateTimeToHours(DateTime dateValue)
        {
            // The difference keeps any minutes and seconds, so the cast below truncates toward
            // zero rather than rounding. Example: 2 Jan 2013 01:59 gives 25.98 hours, returned as
            // 25. A date before minDateTime gives a negative count, truncated toward zero, so a
            // time 30 minutes earlier returns 0, the same as minDateTime.
            // Casting TotalHours to int only holds about 245,000 years of hours, which covers
            // every DateTime value, so the cast does not overflow for a real date. A round trip
            // through ConvertHoursToDateTime gives back the input only when it falls on a whole
            // hour.
            return (int)(dateValue - minDateTime).TotalHours;
        }
    }
}
