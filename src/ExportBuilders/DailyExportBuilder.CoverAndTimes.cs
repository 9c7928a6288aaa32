/*
 * Maps period and yard-duty replacement records to short teacher and cover type strings, and turns
 * time-of-day text and day counts into dates. The time parser reads "h:mm:ss AM/PM" text onto a
 * given date. The period start and end builders use that parser to sort periods by clock time,
 * then format the earliest start or latest finish for export, or return an empty string when there
 * are no periods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LISSDataManager1V0.Utilities;
using LISSDataManager1V0.XMLSerialisation.DO;
using LISSDataManager1V0.XMLSerialisation.TD;

namespace LISSDataManager1V0.ExportBuilders
{
    public partial class DailyExportBuilder
    {
        internal static string BuildReplacementTeacherType(PeriodReplacement rep)
        {
            // Only a NotRequired value of exactly "true" gives "no-cover"; any other value falls
            // through to the replacement teacher code.
            return (rep.NotRequired == "true") ? "no-cover" : RegexString.ToAlphaOnlyString(rep.ReplacementTeacherCode);
        }

        internal static string BuildReferenceTeacherType(PeriodReplacement rep)
        {
            return RegexString.ToAlphaOnlyString(rep.ReferenceTeacherCode);
        }

        internal static string BuildYardDutyReplacementTeacherType(YardDutyReplacement rep)
        {
            return (rep.NotRequired == "true") ? "no-cover" : RegexString.ToAlphaOnlyString(rep.ReplacementTeacherCode);
        }
        internal static string BuildReplacementCoverType(PeriodReplacement rep)
        {
            // Any InLieu text other than "0", including an empty string, gives "inlieu" before
            // Count and Load are compared.
            if (rep.InLieu != "0")
            {
                return "inlieu";
            }
            // Count and Load are compared as ordinal strings, so "5" and "05" differ and give
            // "underload"; only identical text gives "extra".
            return String.Compare(rep.Count, rep.Load, StringComparison.Ordinal) == 0 ? "extra" : "underload";
        }

        internal static string BuildYardDutyReplacementCoverType(YardDutyReplacement rep)
        {
            return String.Compare(rep.Count, rep.Load, StringComparison.Ordinal) == 0 ? "extra" : "underload";
        }

        internal static string BuildYardDutyReferenceTeacherType(YardDutyReplacement rep)
        {
            return RegexString.ToAlphaOnlyString(rep.ReferenceTeacherCode);
        }

        private static DateTime BuildCALLANIXDateTimeFromTime(DateTime date, string timeStr)
        {
            string[] parts = timeStr.Split(':');

            // Text without exactly two colons leaves the date unchanged.
            if (parts.Length != 3) { return date; }

            int hours = int.Parse(parts[0]);
            int minutes = int.Parse(parts[1]);
            // The third part holds two seconds digits, then a separator, then the suffix; "1:05:30
            // PM" gives 13:05:30, and only PM hours other than 12 are moved on by 12.
            int seconds = int.Parse(parts[2].Substring(0, 2));
            if (parts[2].Substring(3)=="PM" && hours != 12)
            {
                hours = 12 + hours;
            } 

            date = date.Add(new TimeSpan(hours, minutes, seconds));

            return date;

        }

        private static DateTime DelphiDaysToDate(string delphiDateStr)
        {
            var days = int.Parse(delphiDateStr);
            // The day count is added to 30 December 1899, so "1" gives 31 December 1899.
            var delphiStart = new DateTime(1899, 12, 30);
            return delphiStart.AddDays(days);
        }

        private static string BuildPeriodStartDate(DateTime date, List<Period> periods)
        {
            if (periods == null) { return String.Empty; }
            if (!periods.Any()) { return String.Empty; }

            // Every start time is parsed onto the same date, so the first entry after the
            // ascending sort holds the earliest start.
            var sortedPeriods = periods.OrderBy(x => BuildCALLANIXDateTimeFromTime(date, x.StartTime)).ToList();

            var earliestStart = BuildCALLANIXDateTimeFromTime(date, sortedPeriods[0].StartTime);
            return DateTimeUtils.ToLissDateTime(earliestStart);
        }

        private static string BuildPeriodEndDate(DateTime date, List<Period> periods)
        {
            if (periods == null) { return String.Empty; }
            if (!periods.Any()) { return String.Empty; }

            var sortedPeriods= periods.OrderBy(x => BuildCALLANIXDateTimeFromTime(date, x.FinishTime)).ToList();

            // After the ascending sort by finish time, the last entry holds the latest finish.
            var latestFinish = BuildCALLANIXDateTimeFromTime(date, sortedPeriods[sortedPeriods.Count - 1].FinishTime);
            return DateTimeUtils.ToLissDateTime(latestFinish);
        }               
    }
}
