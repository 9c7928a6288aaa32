/*
 * Merges an imported room list into an existing one keyed on RoomCode, mutating mainList in place.
 * Each imported room is looked up linearly; a match has its name and capacity overwritten if
 * either differs, while an unmatched room is appended after the loop. The counts start with every
 * existing room as unchanged and move one to changed per differing match, so three existing rooms,
 * one altered and one new import give 2 unchanged, 1 changed, 1 new.
 */
using LISSDataManager1V0.ImportTypes.Liss;
using System.Collections.Generic;

namespace LISSDataManager1V0.Comparers.Liss
{
    public class LissRoomDataComparer
    {
        public static ComparerResult MergeDataLists(List<LissRoomImportItem> mainList, List<LissRoomImportItem> newList)
        {
            var result = new ComparerResult()
            {
                unchangedItems = mainList.Count
            };
            List<LissRoomImportItem> newItems = new List<LissRoomImportItem>();
            foreach (var newItem in newList)
            {
                bool isNew = true;
                bool isChanged = false;
                foreach (var mainItem in mainList)
                {
                    if (mainItem.RoomCode == newItem.RoomCode)
                    {
                        isNew = false;
                        // A matched row is neither saved nor deleted unless it differs.
                        mainItem.Type = ListItemStatus.UNCHANGED;
                        if (mainItem.RoomName != newItem.RoomName ||
                            mainItem.Capacity != newItem.Capacity)
                        {
                            //update existing record
                            mainItem.RoomName = newItem.RoomName;
                            mainItem.Capacity = newItem.Capacity;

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
                if (isChanged)
                {
                    result.changedItems++;
                    result.unchangedItems--;
                }
            }
            mainList.AddRange(newItems);
            // Orders rows by the numeric value of Type; List.Sort is unstable, so rows of equal
            // Type may change relative order.
            mainList.Sort(delegate (LissRoomImportItem a, LissRoomImportItem b)
            {
                return a.Type - b.Type;
            });
            return result;
        }
    }
}
