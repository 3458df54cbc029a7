/*
 * Prints, for the result name in the first argument, its message from both failure tables, then
 * each send request type's prefix, then the hour count of the date in the second argument and that
 * count turned back into a date.
 */
using System;
using System.Globalization;
using WebHandler;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Console.WriteLine("Service code: " + WebAssistanceData.GetFailedEventMessage(args[0], WebAssistanceData.DictionaryType.Servicecode));
            Console.WriteLine("SMS: " + WebAssistanceData.GetFailedEventMessage(args[0], WebAssistanceData.DictionaryType.SmsServiceCode));
            foreach (WebAssistanceData.SendRequestType requestType in Enum.GetValues(typeof(WebAssistanceData.SendRequestType)))
            {
                Console.WriteLine(requestType + " prefix: " + WebAssistanceData.GetPrefix(requestType));
            }
            // The invariant culture makes the date parse the same way on every machine.
            int hours = WebAssistanceData.ConvertDateTimeToHours(DateTime.Parse(args[1], CultureInfo.InvariantCulture));
            Console.WriteLine("Hours: " + hours);
            Console.WriteLine("Back to date: " + WebAssistanceData.ConvertHoursToDateTime(hours).ToString("s", CultureInfo.InvariantCulture));
        }
    }
}
