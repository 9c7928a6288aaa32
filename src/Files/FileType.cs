namespace LISSDataManager1V0.Files
{
    /// <summary>
    ///     Supported File types. Example File name: StudentsOptions_202107141614.xml
    /// </summary>
    public enum FileType
    {
        /// <summary>
        ///     Student Options <br />
        ///     Prefixed by StudentOptions
        /// </summary>
        StudentOptions,

        /// <summary>
        /// No explicit values, so the numbers follow declaration order; inserting a member shifts
        /// every later value.
        /// </summary>
        StudentOptionsV10,

        /// <summary>
        ///     Timetable Development <br />
        ///     Prefixed by TimetableDevelopment
        /// </summary>
        TimetableDevelopment,

        TimetableDevelopmentV10,

        DailyOrganiser,

        /// <summary>
        /// Kept last, so adding a member before it changes its value.
        /// </summary>
        Invalid
    }
}
