/*
 * Counts of unchanged, changed and new items a merge returns.
 */
namespace LISSDataManager1V0.Comparers
{
    public class ComparerResult
    {
        public int unchangedItems { get; set; }
        public int changedItems { get; set; }
        public int newItems { get; set; }
    }
}
