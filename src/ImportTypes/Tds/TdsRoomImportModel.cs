/*
 * Carries one room record with nullable fields for every attribute except Type, plus an Edit flag
 * that raises PropertyChanged. A new instance starts with Type set to ListItemStatus.NEW and Edit
 * true. The other properties are plain auto-properties, so changing them notifies no one.
 */
using LISSDataManager1V0.Annotations;
using LISSDataManager1V0.ImportTypes.Liss;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LISSDataManager1V0.ImportTypes.Tds
{
    public class TdsRoomImportModel : INotifyPropertyChanged
    {
        private bool _edit;

        /// <summary>
        /// Nullable, so an unset capacity, identifier or audit stamp reads as null rather than zero
        /// or DateTime.MinValue.
        /// </summary>
        public int? Capacity { get; set; }
        public string Code { get; set; }
        public int? CreatedBy { get; set; }
        public DateTime? CreatedOn { get; set; }
        public int? EditedBy { get; set; }
        public DateTime? EditedOn { get; set; }
        public int? ID { get; set; }
        public string Name { get; set; }
        public string Notes { get; set; }
        public int? Number { get; set; }
        public int? RecycledBy { get; set; }
        public DateTime? RecycledOn { get; set; }
        public string RoomKey { get; set; }
        public int? SchoolID { get; set; }
        public int? Site { get; set; }
        /// <summary>
        /// Plain int holding a ListItemStatus value, with no change notification.
        /// </summary>
        public int Type { get; set; }

        public TdsRoomImportModel()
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
