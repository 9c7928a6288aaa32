/*
 * Carries one teacher record. It has personal and login fields shaped like those of
 * TdsStudentImportModel, followed by load, limit, availability and priority fields. Apart from
 * Type, Edit and the strings and byte array, every property is nullable, so an absent value stays
 * null. Only Edit raises PropertyChanged; the rest are auto-properties with no checks. A new
 * instance starts with Type as ListItemStatus.NEW and Edit true.
 */
using LISSDataManager1V0.Annotations;
using LISSDataManager1V0.ImportTypes.Liss;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LISSDataManager1V0.ImportTypes.Tds
{
    public class TdsTeacherImportModel : INotifyPropertyChanged
    {
        private bool _edit;

        public int? CreatedBy { get; set; }
        public DateTime? CreatedOn { get; set; }
        public int? EditedBy { get; set; }
        public DateTime? EditedOn { get; set; }
        public string FirstName { get; set; }
        public string FullName { get; set; }
        public string Gender { get; set; }
        public int? ID { get; set; }
        public string LastName { get; set; }
        public string MiddleName { get; set; }
        public string PreferredName { get; set; }
        public int? RecycledBy { get; set; }
        public DateTime? RecycledOn { get; set; }
        public bool? Status { get; set; }
        public string Title { get; set; }
        public string Password { get; set; }
        public string PasswordSalt { get; set; }
        public byte[] ProfilePictureFile { get; set; }
        public int? UserID { get; set; }
        public string Username { get; set; }
        public string WorkTitle { get; set; }
        /// <summary>
        /// The load and limit figures carry no range or cross-field checks. Negative values, or a
        /// FinalLoad above OverallLimit, are stored as given.
        /// </summary>
        public int? ActualLoad { get; set; }
        public string Code { get; set; }
        public bool? ConsecutivePeriods { get; set; }
        public int? CycleLimit { get; set; }
        public int? DaysUnavailable { get; set; }
        public int? DefaultEmailID { get; set; }
        public bool? Eligible { get; set; }
        public string Email { get; set; }
        public int? FinalLoad { get; set; }
        public int? MaxYDLoad { get; set; }
        public int? Number { get; set; }
        public int? Order { get; set; }
        public int? OverallLimit { get; set; }
        public bool? PeriodsOff { get; set; }
        public int? PeriodsUnavailable { get; set; }
        public int? PersonID { get; set; }
        public int? Priority { get; set; }
        public int? ProposedAllotment { get; set; }
        public int? ProposedLoad { get; set; }
        public string SpareField1 { get; set; }
        public string SpareField2 { get; set; }
        public string SpareField3 { get; set; }
        public int? TeacherID { get; set; }
        public string TeacherKey { get; set; }
        /// <summary>
        /// The only floating-point field here; every other count is int?.
        /// </summary>
        public double? Uncounted { get; set; }


        /// <summary>
        /// Plain int set from ListItemStatus.NEW in the constructor, without change notification.
        /// </summary>
        public int Type { get; set; }

        public TdsTeacherImportModel()
        {
            Type = ListItemStatus.NEW;
            Edit = true;
        }

        /// <summary>
        /// The equality guard means setting Edit to its current value raises nothing.
        /// </summary>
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

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
