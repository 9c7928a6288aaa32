/*
 * Extension methods that write a DateTime in two fixed text layouts, read one of them back, and
 * move a date to the first or last second of its day. FromLissDateTime parses the exact layout
 * that ToLissDateTime writes, reading each field at a fixed character offset.
 */
using System;

namespace LISSDataManager1V0.Utilities
{
    public static class DateTimeUtils
    {
        public static string ToLissDateTime(this DateTime date)
        {
            return date.ToString("yyyyMMdd'T'HH':'mm':'ss");
        }

        public static DateTime FromLissDateTime(this string dateStr)
        {
            // Needs the 17 characters of yyyyMMddTHH:mm:ss. Shorter input, or any field that isn't
            // numeric, gives DateTime.MinValue. Offsets 8, 11 and 14 hold the separators and are
            // never read. A month of 13 passes TryParse, but then the DateTime constructor throws.
            if (dateStr.Length < 17) return DateTime.MinValue;
            var year = 0;
            var month = 0;
            var day = 0;
            var hour = 0;
            var minute = 0;
            var second = 0;
            if (int.TryParse(dateStr.Substring(0, 4), out year) && int.TryParse(dateStr.Substring(4, 2), out month) &&
                int.TryParse(dateStr.Substring(6, 2), out day) && int.TryParse(dateStr.Substring(9, 2), out hour) &&
                int.TryParse(dateStr.Substring(12, 2), out minute) &&
                int.TryParse(dateStr.Substring(15, 2), out second))
            {
                return new DateTime(year, month, day, hour, minute, second);
            }

            return DateTime.MinValue;
        }

        public static string ToCALLANIXDateTime(this DateTime date)
        {
            return date.Year + "/" + PadNumber(date.Month) + "/" + PadNumber(date.Day);
        }

        public static DateTime ToAM(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
        }

        public static DateTime ToPM(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, date.Day, 23, 59, 59);
        }

        /// <summary>
        /// Pads 0 to 9 with a leading zero, so 3 becomes "03"; negative values and values of 10 or
        /// more are returned unchanged.
        /// </summary>
        private static string PadNumber(int number )
        {
            return (number < 10 && number > -1) ? "0" + number : number.ToString();
        }
    }
}
