using LISSDataManager1V0.Annotations;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LISSDataManager1V0.ImportTypes.Liss
{
    /// <summary>
    /// What the student, teacher and room rows of the import grids share: the row's status and the
    /// tick that selects it. Rows start as NEW with Edit set, as server rows do; rows read from a
    /// file set their own Type.
    /// </summary>
    public abstract class LissImportItem : INotifyPropertyChanged
    {
        private bool _edit;

        protected LissImportItem()
        {
            Type = ListItemStatus.NEW;
            Edit = true;
        }

        /// <summary>
        /// ListItemStatus of the row.
        /// </summary>
        public int Type { get; set; }

        // Flags a line for adding or deleting. Set by and used by the Window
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
        /// Sets every text property from the value that read gives for its name. The server's
        /// JSON rows and XML-RPC structs use the property names as member names.
        /// </summary>
        protected void CopyText(Func<string, string> read)
        {
            foreach (var property in GetType().GetProperties())
            {
                if (property.PropertyType == typeof(string) && property.CanWrite)
                    property.SetValue(this, read(property.Name));
            }
        }

        /// <summary>
        /// Sets every text property from the same-named property of a JSON model.
        /// </summary>
        protected void CopyText(object model)
        {
            CopyText(name => model.GetType().GetProperty(name)?.GetValue(model) as string);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
