/*
 * Carries one subject record for import. Several setters replace a null with a fixed default:
 * empty BOSCode, false CorrespondingLines, "N" Gender, 0 for MaxClassSize and UnitValue, and 1 for
 * NoOfSubgrids. Assigning null therefore never stores null in those fields. Only Edit raises
 * PropertyChanged, and new instances start with Type as ListItemStatus.NEW and Edit true.
 */
using LISSDataManager1V0.Annotations;
using LISSDataManager1V0.ImportTypes.Liss;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LISSDataManager1V0.ImportTypes.Tds
{
    public class TdsSubjectImportModel : INotifyPropertyChanged
    {
        /// <summary>
        /// These backing fields start null, so their properties still return null until a setter
        /// runs; the defaults apply only on assignment.
        /// </summary>
        private string _BosCode;
        private bool? _CorrespondingLines;
        private bool _edit;
        private int? _unitValue;
        private int? _noOfSubgrids;
        private int? _maxClassSize;
        private string _gender;

        public bool? AllowGenderBreaches { get; set; }
        public bool? AllowPrerequisiteBreaches { get; set; }
        public string BOSCode
        {
            get { return _BosCode; }
            set { _BosCode = value ?? ""; }
        }
        public string Code { get; set; }
        public bool? CorrespondingLines
        {
            get { return _CorrespondingLines; }
            // A null assignment becomes false, so this bool? can return null only before its first
            // assignment.
            set { _CorrespondingLines = value ?? false; }
        }
        public int? CreatedBy { get; set; }
        public DateTime? CreatedOn { get; set; }
        public string Description { get; set; }
        public int? EditedBy { get; set; }
        public DateTime? EditedOn { get; set; }
        public string Gender
        {
            get { return _gender; }
            set { _gender = value ?? "N"; }
        }
        public int? GroupOrderNo { get; set; }
        public int? ID { get; set; }
        public int? MaxClassSize
        {
            get { return _maxClassSize; }
            set { _maxClassSize = value ?? 0; }
        }
        public string Name { get; set; }
        public int? NoOfSubgrids
        {
            get { return _noOfSubgrids; }
            // Only null is replaced. Example: assigning null stores 1, while assigning 0 stores 0.
            set { _noOfSubgrids = value ?? 1; }
        }
        public int? OrderNo { get; set; }
        public int? RecycledBy { get; set; }
        public DateTime? RecycledOn { get; set; }
        public int? SchoolID { get; set; }
        public bool? Status { get; set; }
        public int? Subgrid { get; set; }
        public string SubjectKey { get; set; }
        public string SubjectValue { get; set; }
        public int? UnitValue
        {
            get { return _unitValue; }
            set { _unitValue = value ?? 0; }
        }

        /// <summary>
        /// Plain int holding a ListItemStatus value, with no change notification.
        /// </summary>
        public int Type { get; set; }

        public TdsSubjectImportModel()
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
