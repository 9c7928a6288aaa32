/*
 * Merges imported students into the existing list keyed on StudentId, editing mainList in place
 * and returning counts. A matched student has six name, form, house, roll group and gender fields
 * overwritten when any differs, which marks it changed and moves one count from unchanged to
 * changed. Unmatched imports are collected and appended only after every import has been compared,
 * so they are never matched by later imports and a StudentId repeated in newList is added once per
 * occurrence.
 */
using LISSDataManager1V0.ImportTypes.Liss;
using System.Collections.Generic;

namespace LISSDataManager1V0.Comparers.Liss
{
    public class LissStudentDataComparer
    {
        public static ComparerResult MergeDataLists(List<LissStudentImportItem> mainList, List<LissStudentImportItem> newList)
        {
            var result = new ComparerResult()
            {
                unchangedItems = mainList.Count
            };
            List<LissStudentImportItem> newItems = new List<LissStudentImportItem>();
            foreach (var newItem in newList)
            {
                bool isNew = true;
                bool isChanged = false;
                foreach (var mainItem in mainList)
                {
                    // The break below means only the first existing row with a given StudentId is
                    // considered.
                    if (mainItem.StudentId == newItem.StudentId)
                    {

                        isNew = false;
                        // A matched row is neither saved nor deleted unless it differs.
                        mainItem.Type = ListItemStatus.UNCHANGED;
                        // A null imported Gender is compared as "", the value it is stored as.
                        if (mainItem.FirstName != newItem.FirstName ||
                            mainItem.Form != newItem.Form ||
                            (mainItem.Gender ?? "") != (newItem.Gender ?? "") ||
                            mainItem.House != newItem.House ||
                            mainItem.RollGroup != newItem.RollGroup ||
                            mainItem.Surname != newItem.Surname)
                        {
                            //update existing record
                            mainItem.FirstName = newItem.FirstName;
                            mainItem.Form = newItem.Form;
                            mainItem.Gender = newItem.Gender ?? "";
                            mainItem.House = newItem.House;
                            mainItem.RollGroup = newItem.RollGroup;
                            mainItem.Surname = newItem.Surname;

                            //mark it as changed
                            mainItem.Type = ListItemStatus.CHANGED;
                            isChanged = true;
                        }
                        break;
                    }
                }
                if (isNew)
                {
                    newItems.Add(newItem);
                    result.newItems++;
                }
                // Existing students missing from newList keep whatever Type they already had and
                // stay counted as unchanged.
                if (isChanged)
                {
                    result.changedItems++;
                    result.unchangedItems--;
                }
            }
            mainList.AddRange(newItems);
            // Sorts by Type's numeric value; the sort is unstable, so equal-Type rows may be
            // reordered.
            mainList.Sort(delegate (LissStudentImportItem a, LissStudentImportItem b)
            {
                return a.Type - b.Type;
            });
            return result;
        }
    }
}
