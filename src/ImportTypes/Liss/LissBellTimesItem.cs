/*
 * Holds one bell-times row (day number and name, period, timetable structure) as a bindable
 * object. Every setter stores the new value and raises PropertyChanged with its own name, but only
 * when the value actually differs, so a bound view refreshes once per real change. Rows start with
 * Edit set to true.
 */
using LISSDataManager1V0.Annotations;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LISSDataManager1V0.ImportTypes.Liss
{
    internal class LissBellTimesItem : INotifyPropertyChanged
    {
        private int _dayNumber;
        private string _dayName;
        private string _period;
        private string _ttStructure;
        private bool _edit;
        private int _quickEditIndex;

        // Flags a line for editing. Set by and used by the Window
        public bool Edit
        {
            get { return _edit; }
            set
            {
                if (value == _edit) return;
                _edit = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Assigning through the Edit property rather than the field makes the flag true from the
        /// start. PropertyChanged fires here too, though nothing can have subscribed yet.
        /// </summary>
        public LissBellTimesItem()
        {
            Edit = true;
        }

        //DayNumber
        public int DayNumber
        {
            get { return _dayNumber; }

            set
            {
                // The equality guard stops a repeated assignment of the same day number from
                // raising a change event. The string setters below use ordinal == comparison, so a
                // change of letter case alone does count as a change.
                if (value == _dayNumber) return;
                _dayNumber = value;
                OnPropertyChanged();
            }
        }

        //Day Name
        public string DayName
        {
            get { return _dayName; }
            set
            {
                if (value == _dayName) return;
                _dayName = value;
                OnPropertyChanged();
            }
        }

        //Period
        public string Period
        {
            get { return _period; }
            set
            {
                if (value == _period) return;
                _period = value;
                OnPropertyChanged();
            }
        }

        //Timetable structure
        public string TtStructure
        {
            get { return _ttStructure; }

            set
            {
                if (value == _ttStructure) return;
                _ttStructure = value;
                OnPropertyChanged();
            }
        }

        //Used for sorting
        public int QuickEditIndex
        {
            get { return _quickEditIndex; }

            set
            {
                if (value == _quickEditIndex) return;
                _quickEditIndex = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
