/*
 * Merges imported subjects into the existing list keyed on Code, mutating mainList in place and
 * returning counts. A matched subject is compared on nine fields; if any differs, all nine are
 * copied from the import and the row is marked changed, otherwise it is marked unchanged. Imports
 * with no matching Code are held back and appended after the loop, and the combined list is sorted
 * by Type.
 */
using LISSDataManager1V0.ImportTypes.Liss;
using LISSDataManager1V0.ImportTypes.Tds;
using System.Collections.Generic;

namespace LISSDataManager1V0.Comparers.Tds
{
    public class TdsSubjectDataComparer
    {
        public static ComparerResult MergeDataLists(List<TdsSubjectImportModel> mainList, List<TdsSubjectImportModel> newList)
        {
            var result = new ComparerResult()
            {
                unchangedItems = mainList.Count
            };
            List<TdsSubjectImportModel> newItems = new List<TdsSubjectImportModel>();
            foreach (var newItem in newList)
            {
                bool isNew = true;
                bool isChanged = false;
                foreach (var mainItem in mainList)
                {
                    // The break ends the scan at the first existing subject with this Code, so
                    // only that row can be updated.
                    if (mainItem.Code == newItem.Code)
                    {
                        isNew = false;
                        // A matched row is neither saved nor deleted unless it differs.
                        mainItem.Type = ListItemStatus.UNCHANGED;
                        // Code is in this list, but a row reaches this test only when the Codes
                        // are already equal, so only the other eight fields decide the result.
                        if (mainItem.SubjectKey != newItem.SubjectKey ||
                            mainItem.Gender != newItem.Gender ||
                            mainItem.Code != newItem.Code ||
                            mainItem.Name != newItem.Name ||
                            mainItem.UnitValue != newItem.UnitValue ||
                            mainItem.CorrespondingLines != newItem.CorrespondingLines ||
                            mainItem.MaxClassSize != newItem.MaxClassSize ||
                            mainItem.BOSCode != newItem.BOSCode ||
                            mainItem.NoOfSubgrids != newItem.NoOfSubgrids)
                        {
                            //update existing record
                            mainItem.SubjectKey = newItem.SubjectKey;
                            mainItem.Gender = newItem.Gender;
                            mainItem.Code = newItem.Code;
                            mainItem.Name = newItem.Name;
                            mainItem.UnitValue = newItem.UnitValue;
                            mainItem.CorrespondingLines = newItem.CorrespondingLines;
                            mainItem.MaxClassSize = newItem.MaxClassSize;
                            mainItem.BOSCode = newItem.BOSCode;
                            mainItem.NoOfSubgrids = newItem.NoOfSubgrids;

                            mainItem.Type = ListItemStatus.CHANGED;
                            isChanged = true;
                        }
                        break;
                    }
                }
                // Unmatched imports are not added to mainList until the loop ends, so a Code
                // repeated in newList yields one new row per occurrence.
                if (isNew)
                {
                    newItems.Add(newItem);
                    result.newItems++;
                }
                // Counts start with every existing subject as unchanged: ten subjects with three
                // edited and two new imports give 7 unchanged, 3 changed, 2 new.
                if (isChanged)
                {
                    result.changedItems++;
                    result.unchangedItems--;
                }
            }
            mainList.AddRange(newItems);
            // Sorts by the numeric value of Type; List.Sort is unstable, so equal-Type rows may be
            // reordered.
            mainList.Sort(delegate (TdsSubjectImportModel a, TdsSubjectImportModel b)
            {
                return a.Type - b.Type;
            });
            return result;
        }
    }
}
