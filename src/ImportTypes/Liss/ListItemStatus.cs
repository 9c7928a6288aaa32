namespace LISSDataManager1V0.ImportTypes.Liss
{
    /// <summary>
    /// The state of an import row, kept in the items' Type. Server rows keep the default NEW, the
    /// comparers mark matched rows whose values differ as CHANGED and the other matched rows as
    /// UNCHANGED, and rows read from a file start as DELETED until a server row matches them.
    /// Only NEW, CHANGED and DELETED rows are saved to or deleted from the file.
    /// </summary>
    public static class ListItemStatus
    {
        public const int NEW = 0;
        public const int CHANGED = 1;
        public const int DELETED = 2;
        public const int UNCHANGED = 3;
    }
}
