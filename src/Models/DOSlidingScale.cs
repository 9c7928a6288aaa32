using System;

namespace LISSDataManager1V0.Models
{ 
    /// <summary>
    /// Keeps the date window as day offsets from today, so a saved window moves forward with the
    /// calendar instead of staying on fixed dates.
    /// </summary>
    public class DOSlidingScale : RegistryPersistedObject
    {
        // The key for use dates
        private const string USE_DATES_KEY = "DO LISS Use Dates";
        // The key for days before
        private const string DAYS_BEFORE_KEY = "DO LISS Days Before";
        // The key for days after
        private const string DAYS_AFTER_KEY = "DO LISS Days After";

        // The backing field for the UseDates property
        private bool _useDates;
        // The backing field for the DaysBefore property
        private int _daysBefore;
        // The backing field for the DaysAfter property
        private int _daysAfter;

        /// <summary>
        /// Open and read the registry persisted settings
        /// </summary>
        public DOSlidingScale()
        {
            // Missing values fall back to using dates and zero offsets. Values are stored as text
            // and parsed back, so a stored value that does not parse throws here.
            _useDates = bool.Parse(OpenKey().GetValue(USE_DATES_KEY, true).ToString());
            _daysBefore = int.Parse(OpenKey().GetValue(DAYS_BEFORE_KEY, 0).ToString());
            _daysAfter = int.Parse(OpenKey().GetValue(DAYS_AFTER_KEY, 0).ToString());
        }

        /// <summary>
        /// Should the sliding scale use dates or days?
        /// </summary>
        public bool UseDates
        {
            get { return _useDates; }
            set
            {
                // Equal values return early, so the registry is only written on a real change.
                if (_useDates == value) return;
                _useDates = value;
                SetRegistryValue(USE_DATES_KEY, _useDates.ToString());
            }
        }

        /// <summary>
        /// Days before today that the last edited period for the current file can be
        /// </summary>
        public int DaysBefore
        {
            get
            {
                return _daysBefore;
            }
            set
            {
                if (_daysBefore == value) return;
                _daysBefore = value;
                SetRegistryValue(DAYS_BEFORE_KEY, _daysBefore.ToString());
            }
        }

        /// <summary>
        /// Days after today that the last edited period for the current file can be
        /// </summary>
        public int DaysAfter
        {
            get
            {
                return _daysAfter;
            }
            set
            {
                if (_daysAfter == value) return;
                _daysAfter = value;
                SetRegistryValue(DAYS_AFTER_KEY, _daysAfter.ToString());
            }
        }

        /// <summary>
        /// The before date to work with when using dates
        /// </summary>
        public DateTime BeforeDate
        {
            get
            {
                // A negative offset gives a past date. An offset of -7 read on 10 March returns 3
                // March.
                return DateTime.Today.AddDays(_daysBefore);
            }
            set
            {
                // Keeps whole days only and cuts any fraction toward zero: a value 2.5 days ahead
                // stores 2. It goes through DaysBefore so the registry is updated.
                DaysBefore = (int)(value - DateTime.Today).TotalDays;
            }
        }

        /// <summary>
        /// The after date to work with when usign dates
        /// </summary>
        public DateTime AfterDate
        {
            get
            {
                return DateTime.Today.AddDays(_daysAfter);
            }
            set
            {
                // Same rule as BeforeDate: a date 3 days before today stores -3 in DaysAfter.
                DaysAfter = (int)(value - DateTime.Today).TotalDays;
            }
        }
    }
}
