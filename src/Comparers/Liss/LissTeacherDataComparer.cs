/*
 * Merges imported teachers into the existing list keyed on TeacherCode, mutating mainList in
 * place. Only FirstName and Surname are compared; when either differs both are copied over and the
 * row becomes changed. Imports with no matching code are appended after all comparisons, and the
 * list is then sorted by Type.
 */
using LISSDataManager1V0.ImportTypes.Liss;
using System.Collections.Generic;

namespace LISSDataManager1V0.Comparers.Liss
{
    public class LissTeacherDataComparer
    {
        public static ComparerResult MergeDataLists(List<LissTeacherImportItem> mainList, List<LissTeacherImportItem> newList)
        {
            var result = new ComparerResult()
            {
                unchangedItems = mainList.Count
            };
            List<LissTeacherImportItem> newItems = new List<LissTeacherImportItem>();
            foreach (var newItem in newList)
            {
                bool isNew = true;
                bool isChanged = false;
                // Every import rescans mainList from its start, so the cost grows with the product
                // of the two list sizes.
                foreach (var mainItem in mainList)
                {
                    if (mainItem.TeacherCode == newItem.TeacherCode)
                    {
                        isNew = false;
                        // A matched row is neither saved nor deleted unless it differs.
                        mainItem.Type = ListItemStatus.UNCHANGED;
                        if (mainItem.FirstName != newItem.FirstName ||
                            mainItem.Surname != newItem.Surname)
                        {
                            //update existing record
                            mainItem.FirstName = newItem.FirstName;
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
                // unchangedItems began as mainList.Count, so each changed match moves one from it:
                // five existing teachers with two renamed give 3 unchanged, 2 changed.
                if (isChanged)
                {
                    result.changedItems++;
                    result.unchangedItems--;
                }
            }
            mainList.AddRange(newItems);
            // Unstable sort on Type's numeric value; rows of equal Type may change order.
            mainList.Sort(delegate (LissTeacherImportItem a, LissTeacherImportItem b)
            {
                return a.Type - b.Type;
            });
            return result;
        }
    }
}
