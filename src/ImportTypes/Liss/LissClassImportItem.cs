/*
 * Represents one class row for import, keeping ValidDates in step with its start and end dates and
 * exposing a check on the class code. Setting StartDate or EndDate recomputes ValidDates before
 * announcing its own change, so listeners see ValidDates change first. ClassCode is a plain
 * auto-property and raises no notification, unlike the other settable properties.
 */
using LISSDataManager1V0.Annotations;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace LISSDataManager1V0.ImportTypes.Liss
{
    public class LissClassImportItem : INotifyPropertyChanged
    {
        private DateTime _startDate;
        private DateTime _endDate;
        private string _campus;
        private bool _validDates;
        private bool _edit;
        private int _quickEditIndex;

        public LissClassImportItem()
        {
            Edit = true;
        }

        //Class Code
        public string ClassCode { get; set; }

        //Start date of Term
        public DateTime StartDate
        {
            get { return _startDate; }

            set
            {
                if (value == _startDate) return;
                _startDate = value;
                // Recomputed before OnPropertyChanged, so a handler reacting to StartDate already
                // reads the updated ValidDates.
                updateDateState();
                OnPropertyChanged();
            }
        }

        //End date of Term
        public DateTime EndDate
        {
            get { return _endDate; }

            set
            {
                if (value == _endDate) return;
                _endDate = value;
                updateDateState();
                OnPropertyChanged();
            }
        }

        //Campus if provided
        public string Campus
        {
            get { return _campus; }
            set
            {
                if (value == _campus) return;
                _campus = value;
                OnPropertyChanged();
            }
        }

        //Flag for the start date not being after the end date
        public bool ValidDates
        {
            get { return _validDates; }
            set
            {
                if (value == _validDates) return;
                _validDates = value;
                OnPropertyChanged();
            }
        }
      
        //Update the period state
        private void updateDateState()
        {
            // Only the date parts are compared, so a start later in the day than the end on the
            // same date still counts as valid. This runs only from the date setters, so ValidDates
            // keeps its default false until one of them is assigned.
            ValidDates = (StartDate.Date.Ticks <= EndDate.Date.Ticks);
        }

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

        /// <summary>
        /// True when the class code, minus anything from its last space onward, holds only regex
        /// word characters. Example: "10ENG 1" is cut at index 5 to "10ENG" and passes, while "10
        /// ENG A" is cut to "10 ENG", whose space fails the match. An empty remainder, as from "
        /// A", also passes because the pattern allows zero characters.
        /// </summary>
        public bool HasValidCode
        {
            get
            {
                var regMatch = new Regex("^[\\w]*$");
                var classCode = ClassCode;
                if (ClassCode.LastIndexOf(' ') >= 0) classCode=ClassCode.Substring(0, ClassCode.LastIndexOf(' '));
                return regMatch.IsMatch(classCode);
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
