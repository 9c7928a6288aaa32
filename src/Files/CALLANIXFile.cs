/*
 * Abstract base for a file on disk. It records the file's path, name and a FileType derived from
 * the extension, and can back up or overwrite that file. Subclasses supply the opening logic. Both
 * save methods overwrite the file at Path in full, so BackupExistingFile has to run first if the
 * previous contents are to be kept.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using LISSDataManager1V0.XMLSerialisation.TD;
using Newtonsoft.Json.Linq;

namespace LISSDataManager1V0.Files
{
    public abstract class CALLANIXFile
    {
        public abstract void OpenFile();

        public abstract void OpenFileAsync(Action<string, string, Action> errorHandler, Action callback);

        public Action<bool> OnFileOpening { get; set; }

        public string Path { get; protected set; }
        public string Filename { get; protected set; }
        public DateTime StartDate { get; protected set; }
        public DateTime FinishDate { get; protected set; }
        public string Description { get; protected set; }
        public FileType FileType { get; protected set; }

        protected CALLANIXFile(string path)
        {
            Path = path;
            Filename = System.IO.Path.GetFileName(path);
            // The extension is lowercased first, so ".TFX" matches the same as ".tfx". Any other
            // extension, or none, matches no case and leaves FileType at its default enum value.
            switch (System.IO.Path.GetExtension(path)
                .ToLower())
            {
                case ".dof9":
                    FileType = FileType.DailyOrganiser;
                    break;
                case ".tdf9":
                    FileType = FileType.TimetableDevelopment;
                    break;
                case ".tfx":
                    FileType = FileType.TimetableDevelopmentV10;
                    break;
                case ".sof9":
                    FileType = FileType.StudentOptions;
                    break;
                case ".sfx":
                    FileType = FileType.StudentOptionsV10;
                    break;
            }
        }

        public void BackupExistingFile()
        {
            var path = System.IO.Path.GetDirectoryName(Path);
            // The backup sits beside the original, named timestamp, underscore, full filename,
            // then ".bkup", on a 24-hour clock.
            var newPath = $"{path}\\{DateTime.Now.ToString("yyyyMMddHHmmss")}_{Filename}.bkup";
            // File.Copy is called without overwrite, so a second backup of the same file within
            // the same second targets an existing name and throws an IOException.
            File.Copy(Path, newPath);
        }
        
        public void SaveData(object dataSet, Type dataType)
        {
            // Only these two data types are serialised; for any other dataType the method returns
            // without writing anything and without raising an error.
            if (dataType == typeof(TimetableDevelopmentData) || dataType == typeof(XMLSerialisation.SO.StudentOptionsData))
            {
                var serializer = new XmlSerializer(dataType);
                using (var stringWriter = new Utf8StringWriter())
                {
                    using (var writer = XmlWriter.Create(stringWriter))
                    {
                        serializer.Serialize(writer, dataSet);

                        File.WriteAllText(Path, stringWriter.ToString());
                    }
                }
            }
        }

        public void SaveJsonData(JToken data)
        {
            // JToken.ToString writes indented JSON, and WriteAllText replaces any existing content
            // at Path.
            File.WriteAllText(Path, data.ToString());
        }
    }
}
