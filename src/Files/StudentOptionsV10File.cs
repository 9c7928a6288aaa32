/*
 * Loads a student options JSON file into a JObject and exchanges student records with LISS import
 * items. OpenFile or OpenFileAsync parses the file into StudentData, which every other method
 * reads or changes in place. BuildLissStudentImportItemsList turns the "Students" array into
 * import items. SaveLissStudentDataToFile and DeleteLissStudentDataFromFile then apply the flagged
 * items back to that same array and pass the whole object to SaveJsonData, so a load must come
 * first.
 */
using LISSDataManager1V0.ImportTypes.Liss;
using LISSDataManager1V0.Utilities;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace LISSDataManager1V0.Files
{
    public class StudentOptionsV10File : CALLANIXFile
    {
        public StudentOptionsV10File(string path) : base(path)
        {
            // Filename comes from the base class, so the description reflects the path given to
            // the constructor.
            Description = "Student Options V10 File - " + Filename;
        }

        /// <summary>
        /// Stays null until a parse succeeds, and keeps its old value when a later load fails.
        /// </summary>
        public JObject StudentData { get; private set; }

        public override void OpenFile()
        {
            // A missing file is not an error here: the method returns quietly and StudentData is
            // left as it was.
            if (!File.Exists(Path)) return;

            BuildStudentFileData();
        }

        public override async void OpenFileAsync(Action<string, string, Action> errorHandler, Action callback)
        {
            if (!File.Exists(Path)) return;

            // The busy signal is raised before the work starts. It is cleared afterwards even on
            // failure, because the exception is caught inside the task.
            OnFileOpening?.Invoke(true);

            await Task.Run(() =>
            {
                try
                {
                    BuildStudentFileData();
                }
                catch (Exception ex)
                {
                    // The catch runs on a worker thread, so logging and the error handler are
                    // moved onto the UI dispatcher. The callback is handed to the handler rather
                    // than called here.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        Logger.LogException(ex, "");
                        errorHandler.Invoke("Failed to load Student Options data.", ex.ToString(), callback);
                    }));
                }
            });

            OnFileOpening?.Invoke(false);
        }

        private void BuildStudentFileData()
        {
            // Read and parse errors are logged and passed on, so OpenFileAsync reports them to its
            // error handler. StudentData then stays unchanged.
            try
            {
                var json = "";
                using (var sr = new StreamReader(Path))
                {
                    json = sr.ReadToEnd();
                }

                StudentData = JObject.Parse(json);
            }
            catch (Exception ex)
            {
                Logger.LogString("Unable to read SO V10 JSON File", "");
                Logger.LogException(ex, "");
                throw;
            }
        }

        /// <summary>
        /// Builds a LissStudentImportItem list based on the Student items in the SO file
        /// </summary>
        public List<LissStudentImportItem> BuildLissStudentImportItemsList()
        {
            // Covers both a never-loaded file (null StudentData) and a JSON object with no
            // "Students" key; both give an empty list.
            if (StudentData?["Students"] == null) return new List<LissStudentImportItem>();

            return StudentData?["Students"]
                .Select(dataItem => new LissStudentImportItem
                {
                    StudentId = dataItem["StudentCode"].Value<string>(),
                    FirstName = dataItem["FirstName"].Value<string>(),
                    PreferedName = dataItem["PreferredName"].Value<string>(),
                    Surname = dataItem["LastName"].Value<string>(),
                    Form = dataItem["YearLevel"].Value<string>(),
                    RollGroup = dataItem["RollClass"].Value<string>(),
                    House = dataItem["House"].Value<string>(),
                    Gender = dataItem["Gender"].Value<string>(),
                    Type = ListItemStatus.DELETED
                })
                .ToList();
        }

        /// <summary>
        /// Saves the edited and new LISS student items to the SO file
        /// </summary>
        /// <param name="data">The LISS student items to save</param>
        public void SaveLissStudentDataToFile(List<LissStudentImportItem> data)
        {
            // Only items both marked CHANGED and flagged Edit are written back. Anything else in
            // the list is ignored.
            var editList = data.Where(x => x.Type == ListItemStatus.CHANGED && x.Edit).ToList();
            // Makes sure the array exists, so the loop and the append below have something to work
            // on even for an empty file.
            if (!StudentData.ContainsKey("Students"))
            {
                StudentData.Add("Students", new JArray());
            }

            foreach (var dataBlock in StudentData["Students"])
            {
                foreach (var editItem in editList)
                {
                    // Each JSON block is compared with every edit item. If two edit items share a
                    // StudentId, the later one's values overwrite the earlier ones.
                    if (dataBlock["StudentCode"].Value<string>() != editItem.StudentId) continue;

                    dataBlock["FirstName"] = editItem.FirstName;
                    dataBlock["LastName"] = editItem.Surname;
                    dataBlock["YearLevel"] = editItem.Form;
                    dataBlock["RollClass"] = editItem.RollGroup;
                    dataBlock["House"] = editItem.House;
                    dataBlock["Gender"] = editItem.Gender;
                }
            }

            var studentsList = StudentData["Students"] as JArray;

            // New students get a fresh GUID as CloudId and fixed default values for the fields
            // LISS does not supply. They are appended after the existing entries in list order.
            var newItemsList = data
                .Where(x => x.Type == ListItemStatus.NEW && x.Edit)
                .Select(y => JToken.FromObject(new
                {
                    CloudId = Guid.NewGuid().ToString(),
                    StudentCode = y.StudentId,
                    FirstName = y.FirstName,
                    PreferredName = y.PreferedName,
                    LastName = y.Surname,
                    YearLevel = y.Form,
                    RollClass = y.RollGroup,
                    House = y.House,
                    Gender = y.Gender,
                    Notes = "",
                    AcademicSupport = 0,
                    Origin = "0",
                    OriginDate = "",
                    EncryptedPosition = "",
                    ExternalId = "",
                    IsValid = true,
                    AIOTransmit = "",
                    Role = "",
                    LastModifiedBy = "",
                    IDData = "",
                    UploadStatus = 0,
                    Attachments = new JArray(),
                }))
                .ToList();

            foreach (var item in newItemsList)
            {
                studentsList.Add(item);
            }

            SaveJsonData(StudentData);
        }

        /// <summary>
        /// Deletes the selected imported LISS student items from the SO file.
        /// </summary>
        /// <param name="data">The LISS student items to delete</param>
        public void DeleteLissStudentDataFromFile(List<LissStudentImportItem> data)
        {
            // Only items still DELETED and flagged Edit are deleted.
            var deletable = data.Where(x => x.Type == ListItemStatus.DELETED && x.Edit).Select(y => y.StudentId).ToList();

            // Replaces the array with a filtered copy. For example, with deletable ["A"] and
            // blocks A, B, A, only B remains, because every block with a matching code is dropped.
            StudentData["Students"] = new JArray(StudentData["Students"].Where(x => !deletable.Contains(x["StudentCode"].Value<string>())));

            SaveJsonData(StudentData);
        }
    }
}
