using System;

namespace LISSDataManager1V0.Models
{
    /// <summary>
    /// Remembers the last timetable file and its date window between runs.
    /// </summary>
    public class LastUsedFile : RegistryPersistedObject
    {
        /// <summary>
        /// Create a new object populated with the contents of the current settings (or defeault if not previoulsy saved)
        /// </summary>
        public LastUsedFile()
        {
            var registryKey = OpenKey();
            // An absent value reads as an empty path.
            _filePath = registryKey.GetValue("DO LISS Last Used File", "").ToString();
            
            // Dates are stored as tick counts. A saved start earlier than now is replaced by the
            // current time, so the window never starts in the past.
            _startDate = new DateTime(long.Parse(registryKey.GetValue("DO LISS Last Used Start", DateTime.Now.Ticks).ToString()));
            if (_startDate.Ticks < DateTime.Now.Ticks) _startDate = DateTime.Now;
            
            _finishDate = new DateTime(long.Parse(registryKey.GetValue("DO LISS Last Used Finish", DateTime.Now.Ticks).ToString()));
            // A finish before the start becomes one day after it: a start of 10 March 09:00 gives
            // a finish of 11 March 09:00.
            if(_finishDate.Ticks < _startDate.Ticks)  _finishDate = _startDate.AddDays(1);
            registryKey.Close();
        }

        #region Public Properties

        private string _filePath;
        /// <summary>
        /// Path to the last used file
        /// </summary>
        public string FilePath
        {
            get { return _filePath; }
            set
            {
                if (_filePath == value) return;
                _filePath = value;
                SetRegistryValue("DO LISS Last Used File", value);
            }
        }

        private DateTime _startDate;
        /// <summary>
        /// Start date of the last used file
        /// </summary>
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                if (_startDate == value) return;
                _startDate = value;
                // Stored as ticks in text so the constructor can read it back with long.Parse.
                SetRegistryValue("DO LISS Last Used Start", _startDate.Ticks.ToString());
            }
        }

        private DateTime _finishDate;
        /// <summary>
        /// Finish date of the last used file
        /// </summary>
        public DateTime FinishDate
        {
            get { return _finishDate; }
            set
            {
                if (_finishDate == value) return;
                _finishDate = value;
                SetRegistryValue("DO LISS Last Used Finish", _finishDate.Ticks.ToString());
            }
        }
        #endregion
    }
}
