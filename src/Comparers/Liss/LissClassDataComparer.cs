using LISSDataManager1V0.ImportTypes.Liss;
using System.Collections.Generic;
using System.Linq;

namespace LISSDataManager1V0.Comparers.Liss
{
    public class LissClassDataComparer
    {
        public static ComparerResult MergeDataLists(List<LissClassImportItem> mainList, List<LissClassImportItem> newList)
        {
            var result = new ComparerResult()
            {
                unchangedItems = mainList.Count
            };
            List<LissClassImportItem> newItems = new List<LissClassImportItem>();
            foreach (var newItem in newList)
            {
                // Only a ClassCode absent from mainList counts as new; existing classes are never
                // updated or flagged changed, so they all stay counted as unchanged.
                if (mainList.All(mainItem => mainItem.ClassCode != newItem.ClassCode))
                {
                    newItems.Add(newItem);
                    result.newItems++;
                }
            }
            // New classes go at the front; no Type sort is applied here.
            mainList.InsertRange(0, newItems);
            return result;
        }
    }
}
