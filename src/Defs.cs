/*
 * Holds the fixed English texts reported for failed actions, one constant per failure. The tests
 * read these fields by reflection using each WebAssistanceData.eActionResult member name. So every
 * member other than None needs a field spelled exactly the same here. Renaming either side breaks
 * that lookup, because GetField then returns null and reading from it throws.
 */
namespace WebHandler
{
    public static class Defs
    {
        /// <summary>
        /// Constants are compiled into callers, so a changed text only shows up in assemblies
        /// rebuilt against this one.
        /// </summary>
        public const string AccessDefinitionNotServiceOrUnsynced = "The access definition is not a service definition or is not synchronized.";
        public const string AnyOtherError = "An error occurred.";
        public const string CannotIssueMoreServiceCode = "No more service codes can be issued.";
        public const string DateOutOfRange = "The date is out of range.";
        public const string InsufficientLicense = "The license is insufficient.";
        public const string InvalidDate = "The date is not valid.";
        public const string InvalidUserName = "The user name is not valid.";
        /// <summary>
        /// The tests expect the numeric name "0" to resolve to this message.
        /// </summary>
        public const string ItemNotFound = "The item was not found.";
        public const string KeyHolderNotFound = "The key holder was not found.";
        public const string KeyHolderNotOnSchedule = "The key holder is not on schedule.";
        public const string KeyHolderNotOnWorkOrder = "The key holder is not on the work order.";
        public const string LocknameOrLognoNotFound = "The lock name or LogNo was not found.";
        public const string LockNameNotFound = "The lock name was not found.";
        public const string LoginFailed = "Login failed.";
        public const string LogNoNotFound = "The LogNo was not found.";
        public const string MultipleAccessDefinitions = "More than one access definition matches.";
        public const string MultipleKeyHolders = "More than one key holder matches.";
        public const string NoGroupMatching = "No group matches.";
        public const string NoSuchAccessDefinition = "There is no such access definition.";
        public const string OutOfLocationArea = "The location is outside the allowed area.";
        public const string ParingNeeded = "Pairing is needed.";
        public const string PhoneNumberNotAuthorized = "The phone number is not authorized.";
    }
}
