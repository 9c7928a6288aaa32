/*
 * Merges imported rooms into the existing list keyed on Code, mutating mainList in place and
 * returning the counts. A match whose RoomKey, Name, Capacity, Site or Notes differs has all of
 * these copied from the import and is marked changed; otherwise it is only marked unchanged.
 * Imports with no matching Code are collected and appended once every import is compared, then the
 * whole list is sorted by Type.
 */
using LISSDataManager1V0.ImportTypes.Liss;
using LISSDataManager1V0.ImportTypes.Tds;
using System.Collections.Generic;

namespace LISSDataManager1V0.Comparers.Tds
{
    public class TdsRoomDataComparer
    {
        public static ComparerResult MergeDataLists(List<TdsRoomImportModel> mainList, List<TdsRoomImportModel> newList)
        {
            var result = new ComparerResult()
            {
                unchangedItems = mainList.Count
            };
            List<TdsRoomImportModel> newItems = new List<TdsRoomImportModel>();
            foreach (var newItem in newList)
            {
                bool isNew = true;
                bool isChanged = false;
                foreach (var mainItem in mainList)
                {
                    // The break ends the scan at the first existing room with this Code, so later
                    // rows sharing it are never examined or updated.
                    if (mainItem.Code == newItem.Code)
                    {
                        isNew = false;
                        // A matched row is neither saved nor deleted unless it differs.
                        mainItem.Type = ListItemStatus.UNCHANGED;
                        if (mainItem.RoomKey != newItem.RoomKey ||
                            mainItem.Name != newItem.Name ||
                            mainItem.Capacity != newItem.Capacity ||
                            mainItem.Site != newItem.Site ||
                            mainItem.Notes != newItem.Notes)
                        {
                            //update the variables of the record being changed
                            mainItem.RoomKey = newItem.RoomKey;
                            mainItem.Code = newItem.Code;
                            mainItem.Name = newItem.Name;
                            mainItem.Capacity = newItem.Capacity;
                            mainItem.Site = newItem.Site;
                            mainItem.Notes = newItem.Notes;

                            mainItem.Type = ListItemStatus.CHANGED;
                            isChanged = true;
                        }
                        break;
                    }
                }
                // New rooms are kept aside so they are not compared against later imports; a Code
                // repeated in newList is therefore added once per occurrence.
                if (isNew)
                {
                    newItems.Add(newItem);
                    result.newItems++;
                }
                // Moving one from unchanged to changed keeps unchanged plus changed equal to the
                // starting count: four rooms with one edited give 3 and 1.
                if (isChanged)
                {
                    result.changedItems++;
                    result.unchangedItems--;
                }
            }
            mainList.AddRange(newItems);
            // Orders by Type's numeric value; List.Sort is unstable, so rows of equal Type may be
            // reordered.
            mainList.Sort(delegate (TdsRoomImportModel a, TdsRoomImportModel b)
            {
                return a.Type - b.Type;
            });
            return result;
        }
    }
}
