/*
 * Picks the timetable structure whose terms cover a given calendar day, falling back to the
 * supplied default. Each call first logs the whole collection as JSON; if any item has null Terms,
 * or no term covers the day, the default is returned unchanged.
 */
using LISSDataManager1V0.ImportTypes.Liss;
using LISSDataManager1V0.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LISSDataManager1V0.Collections.Liss
{
    public class TtStructureCollection : List<LissTtStructureImportItem>
    {
        public string GetTtStructureKeyFromDateTime(DateTime date, string defaultStructure)
        {
            string structure = defaultStructure;
            Logger.LogString(JsonUtils.ToJson(this), "");
            if (this.All(x => x.Terms != null))
            {
                // Only the date part is compared and both ends are inclusive, so a term ending 10
                // Apr matches 10 Apr at 15:00; the first matching item in list order wins.
                var matchingStructure = this.Where(item =>
                    item.Terms.Any(x => x.StartDate.Date.Ticks <= date.Date.Ticks && x.EndDate.Date.Ticks >= date.Date.Ticks)).FirstOrDefault();
                if (matchingStructure != null)
                {
                    structure = matchingStructure.TtStructure;
                }
            }

            return structure;
        }
    }
}
