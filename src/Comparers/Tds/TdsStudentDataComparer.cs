/*
 * Merges imported students into the existing list keyed on Code, mutating mainList in place. Each
 * import scans mainList linearly for the first row with the same Code; if any of sixteen compared
 * fields differs, all of them are copied across and the row is marked changed, otherwise it is
 * marked unchanged. Imports with no matching Code are collected and appended only after every
 * import has been compared, and the merged list is then sorted by Type. The returned counts start
 * with every existing row as unchanged.
 */
using LISSDataManager1V0.ImportTypes.Liss;
using LISSDataManager1V0.ImportTypes.Tds;
using System.Collections.Generic;

namespace LISSDataManager1V0.Comparers.Tds
{
    public class TdsStudentDataComparer
    {
        public static ComparerResult MergeDataLists(List<TdsStudentImportModel> mainList, List<TdsStudentImportModel> newList)
        {
            var result = new ComparerResult()
            {
                unchangedItems = mainList.Count
            };
            List<TdsStudentImportModel> newItems = new List<TdsStudentImportModel>();
            foreach (var newItem in newList)
            {
                bool isNew = true;
                bool isChanged = false;
                foreach (var mainItem in mainList)
                {
                    // Only the first existing row with this Code is examined, because the break
                    // below stops the scan.
                    if (mainItem.Code == newItem.Code)
                    {
                        isNew = false;
                        // A matched row is neither saved nor deleted unless it differs.
                        mainItem.Type = ListItemStatus.UNCHANGED;
                        // Code itself is not compared, since it already matched; a difference in
                        // any one field, such as YearLevel alone, is enough to rewrite the whole
                        // record.
                        if (mainItem.FirstName != newItem.FirstName ||
                            mainItem.Gender != newItem.Gender ||
                            mainItem.LastName != newItem.LastName ||
                            mainItem.MiddleName != newItem.MiddleName ||
                            mainItem.PreferredName != newItem.PreferredName ||
                            mainItem.BOSCode != newItem.BOSCode ||
                            mainItem.Email != newItem.Email ||
                            mainItem.HomeGroup != newItem.HomeGroup ||
                            mainItem.House != newItem.House ||
                            mainItem.RollClass != newItem.RollClass ||
                            mainItem.Set != newItem.Set ||
                            mainItem.SpareField1 != newItem.SpareField1 ||
                            mainItem.SpareField2 != newItem.SpareField2 ||
                            mainItem.SpareField3 != newItem.SpareField3 ||
                            mainItem.StudentKey != newItem.StudentKey ||
                            mainItem.YearLevel != newItem.YearLevel)
                        {
                            //update existing record
                            mainItem.Code = newItem.Code;
                            mainItem.StudentKey = newItem.StudentKey;
                            mainItem.FirstName = newItem.FirstName;
                            mainItem.PreferredName = newItem.PreferredName;
                            mainItem.MiddleName = newItem.MiddleName;
                            mainItem.LastName = newItem.LastName;
                            mainItem.Gender = newItem.Gender;
                            mainItem.Email = newItem.Email;
                            mainItem.HomeGroup = newItem.HomeGroup;
                            mainItem.House = newItem.House;
                            mainItem.RollClass = newItem.RollClass;
                            mainItem.YearLevel = newItem.YearLevel;
                            mainItem.BOSCode = newItem.BOSCode;
                            mainItem.Set = newItem.Set;
                            mainItem.SpareField1 = newItem.SpareField1;
                            mainItem.SpareField2 = newItem.SpareField2;
                            mainItem.SpareField3 = newItem.SpareField3;

                            //mark it as changed
                            mainItem.Type = ListItemStatus.CHANGED;
                            isChanged = true;
                        }
                        break;
                    }
                }
                // Adding to a side list rather than mainList means a later import cannot match
                // this one, so a Code repeated in newList is added once per occurrence.
                if (isNew)
                {
                    newItems.Add(newItem);
                    result.newItems++;
                }
                // unchangedItems began as mainList.Count and loses one per changed match: six
                // existing students with two edited and one new import give 4 unchanged, 2
                // changed, 1 new.
                if (isChanged)
                {
                    result.changedItems++;
                    result.unchangedItems--;
                }
            }
            // Existing rows absent from newList are left in place with whatever Type they already
            // had.
            mainList.AddRange(newItems);
            // Sorts on Type's numeric value; the sort is unstable, so rows of equal Type may
            // change relative order.
            mainList.Sort(delegate (TdsStudentImportModel a, TdsStudentImportModel b)
            {
                return a.Type - b.Type;
            });
            return result;
        }
    }
}
