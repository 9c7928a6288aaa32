using LISSDataManager1V0.ImportTypes.Liss;
using LISSDataManager1V0.ImportTypes.Tds;
using System.Collections.Generic;

namespace LISSDataManager1V0.Comparers.Tds
{
    /// <summary>
    /// Merges imported teachers into the existing list keyed on Code, mutating mainList in place.
    /// Each import scans mainList for the first row with the same Code, then compares fourteen
    /// fields covering names, availability, load figures, email and spare fields. Any difference
    /// copies every one of them across and marks the row changed, while an identical match is
    /// marked unchanged. Imports with no matching Code are collected and appended after all
    /// comparisons, and the list is finally sorted by Type.
    /// </summary>
    public class TdsTeacherDataComparer
    {
        public static ComparerResult MergeDataLists(List<TdsTeacherImportModel> mainList, List<TdsTeacherImportModel> newList)
        {
            var result = new ComparerResult()
            {
                unchangedItems = mainList.Count
            };
            List<TdsTeacherImportModel> newItems = new List<TdsTeacherImportModel>();
            foreach (var newItem in newList)
            {
                bool isNew = true;
                bool isChanged = false;
                foreach (var mainItem in mainList)
                {
                    // The break means later existing rows sharing this Code are never compared or
                    // updated.
                    if (mainItem.Code == newItem.Code)
                    {
                        isNew = false;
                        // A matched row is neither saved nor deleted unless it differs.
                        mainItem.Type = ListItemStatus.UNCHANGED;
                        // A single differing field, such as FinalLoad alone, is enough to rewrite
                        // the whole record and count it once as changed.
                        if (mainItem.TeacherKey != newItem.TeacherKey ||
                            mainItem.FirstName != newItem.FirstName ||
                            mainItem.MiddleName != newItem.MiddleName ||
                            mainItem.LastName != newItem.LastName ||
                            mainItem.DaysUnavailable != newItem.DaysUnavailable ||
                            mainItem.PeriodsUnavailable != newItem.PeriodsUnavailable ||
                            mainItem.ProposedLoad != newItem.ProposedLoad ||
                            mainItem.ActualLoad != newItem.ActualLoad ||
                            mainItem.FinalLoad != newItem.FinalLoad ||
                            mainItem.ConsecutivePeriods != newItem.ConsecutivePeriods ||
                            mainItem.Email != newItem.Email ||
                            mainItem.SpareField1 != newItem.SpareField1 ||
                            mainItem.SpareField2 != newItem.SpareField2 ||
                            mainItem.SpareField3 != newItem.SpareField3)
                        {
                            //update existing record
                            mainItem.TeacherKey = newItem.TeacherKey;
                            mainItem.Code = newItem.Code;
                            mainItem.FirstName = newItem.FirstName;
                            mainItem.MiddleName = newItem.MiddleName;
                            mainItem.LastName = newItem.LastName;
                            mainItem.DaysUnavailable = newItem.DaysUnavailable;
                            mainItem.PeriodsUnavailable = newItem.PeriodsUnavailable;
                            mainItem.ProposedLoad = newItem.ProposedLoad;
                            mainItem.ActualLoad = newItem.ActualLoad;
                            mainItem.FinalLoad = newItem.FinalLoad;
                            mainItem.ConsecutivePeriods = newItem.ConsecutivePeriods;
                            mainItem.Email = newItem.Email;
                            mainItem.SpareField1 = newItem.SpareField1;
                            mainItem.SpareField2 = newItem.SpareField2;
                            mainItem.SpareField3 = newItem.SpareField3;

                            mainItem.Type = ListItemStatus.CHANGED;
                            isChanged = true;
                        }
                        break;
                    }
                }
                // New teachers are kept in a side list so later imports never match them; a Code
                // repeated in newList is added once per occurrence.
                if (isNew)
                {
                    newItems.Add(newItem);
                    result.newItems++;
                }
                // unchangedItems began at mainList.Count, so eight teachers with one edited and
                // two new imports give 7 unchanged, 1 changed, 2 new.
                if (isChanged)
                {
                    result.changedItems++;
                    result.unchangedItems--;
                }
            }
            // Existing teachers missing from newList stay in the list with their previous Type.
            mainList.AddRange(newItems);
            // Orders rows by Type's numeric value; the sort is unstable, so rows of equal Type may
            // change relative order.
            mainList.Sort(delegate (TdsTeacherImportModel a, TdsTeacherImportModel b)
            {
                return a.Type - b.Type;
            });
            return result;
        }
    }
}
