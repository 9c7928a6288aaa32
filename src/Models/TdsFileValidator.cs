/*
 * Picks a file type and a matching data-file object from a path's extension, all in the
 * constructor. A missing file or a null path blanks the extension, so the default case sets
 * FileType.Invalid and leaves DataFile null.
 */
using System.IO;
using LISSDataManager1V0.Files;

namespace LISSDataManager1V0.Models
{
    public class TdsFileValidator
    {
        private readonly string _filePath;
        public FileType FileType { get; }

        public CALLANIXFile DataFile { get; private set; }

        public TdsFileValidator(string filePath)
        {
            _filePath = filePath;
            var extension = Path.GetExtension(_filePath);
        
            // Checked before the switch, so a path ending in a known extension still ends as
            // Invalid when the file does not exist. Only the last extension counts, so "a.b.tdf9"
            // is read as ".tdf9".
            if (!File.Exists(_filePath)) extension = string.Empty;

            // Matching ignores case, so ".SOF9" counts as ".sof9".
            switch (extension.ToLower())
            {
                case ".sof9":
                    FileType = FileType.StudentOptions;
                    DataFile = new StudentOptionsFile(_filePath);
                    break;
                case ".tdf9":
                    FileType = FileType.TimetableDevelopment;
                    // Both timetable file types receive the current time for both of their date
                    // arguments.
                    DataFile = new TimetableDevelopmentFile(_filePath, System.DateTime.Now, System.DateTime.Now);
                    break;
                case ".sfx":
                    FileType = FileType.StudentOptionsV10;
                    DataFile = new StudentOptionsV10File(_filePath);
                    break;
                case ".tfx":
                    FileType = FileType.TimetableDevelopmentV10;
                    DataFile = new TimetableDevelopmentV10File(_filePath, System.DateTime.Now, System.DateTime.Now);
                    break;
                default:
                    FileType = FileType.Invalid;
                    break;
            }
        }
    }
}
