using System;

namespace LISSDataManager1V0.Annotations
{
    /// <summary>
    /// Specify how method changes the contents of the collection
    /// </summary>
    [Flags]
    public enum CollectionAccessType
    {
        /// <summary>
        /// Flag values combine with bitwise OR.
        /// </summary>
        None = 0,

        Read = 1,

        ModifyExistingContent = 2,

        /// <summary>
        /// Includes the ModifyExistingContent bit, giving the value 6.
        /// </summary>
        UpdatedContent = 4 | ModifyExistingContent
    }
}
