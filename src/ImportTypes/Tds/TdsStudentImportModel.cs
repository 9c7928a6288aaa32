/*
 * Carries one student record: names, login details, timetabling breach permissions and school
 * placement fields, most of them nullable. Only Edit raises PropertyChanged. Every other property
 * is a plain auto-property, except BOSCode, which wraps its value with a null check. A new
 * instance starts with Type as ListItemStatus.NEW and Edit true.
 */
using LISSDataManager1V0.Annotations;
using LISSDataManager1V0.ImportTypes.Liss;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LISSDataManager1V0.ImportTypes.Tds
{
    public class TdsStudentImportModel : INotifyPropertyChanged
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
        /// <summary>
        /// Password and PasswordSalt are plain strings with no handling in this class; whatever is
        /// assigned is returned unchanged.
        /// </summary>
        public string Password { get; set; }
        public string PasswordSalt { get; set; }
        /// <summary>
        /// Holds the image bytes by array reference, so later changes made to that same array show
        /// through this property.
        /// </summary>
        public byte[] ProfilePictureFile { get; set; }
        public int? UserID { get; set; }
        public string Username { get; set; }
        public string WorkTitle { get; set; }
        /// <summary>
        /// The four Allow...Breaches flags are three-state: null means no value was supplied, which
        /// is distinct from false.
        /// </summary>
        public bool? AllowGenderBreaches { get; set; }
        public bool? AllowMinPreferenceBreaches { get; set; }
        public bool? AllowPrerequisiteBreaches { get; set; }
        public bool? AllowUnitBreaches { get; set; }
        /// <summary>
        /// Initialised to empty and coalesced in the setter, so BOSCode never returns null, whether
        /// it was never assigned or was assigned null.
        /// </summary>
        private string _bosCode = string.Empty;
        public string BOSCode
        {
            get { return _bosCode; }
            set { _bosCode = value ?? string.Empty; }
        }
        public string Code { get; set; }
        public int? DefaultEmailID { get; set; }
        public string Email { get; set; }
        public string HomeGroup { get; set; }
        public string House { get; set; }
        public bool? LockLessons { get; set; }
        public int? Number { get; set; }
        public int? PersonID { get; set; }
        public string RollClass { get; set; }
        public string Set { get; set; }
        public string SpareField1 { get; set; }
        public string SpareField2 { get; set; }
        public string SpareField3 { get; set; }
        public int? StudentID { get; set; }
        public string StudentKey { get; set; }
        public int? UnitCutoff { get; set; }
        public int? UnitsToAssign { get; set; }
        public string YearLevel { get; set; }


        /// <summary>
        /// Set from ListItemStatus.NEW in the constructor; after that it holds whatever callers
        /// store, without notification.
        /// </summary>
        public int Type { get; set; }

        public TdsStudentImportModel()
        {
            Type = ListItemStatus.NEW;
            Edit = true;
        }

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
