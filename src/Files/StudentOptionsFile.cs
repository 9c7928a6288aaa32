/*
 * Loads an XML student options document into a StudentOptionsData tree and turns its students and
 * subjects into row lists for the Liss and Tds import views. It also merges edited rows back into
 * that same tree. OpenFile or OpenFileAsync must run first so that StudentData is set. The Build
 * methods then project each record into a row tagged DELETED, replacing missing fields with
 * defaults. The Save and Delete methods pick only rows whose Edit flag is set, match them to
 * records by student or subject code, change the in-memory tree and pass the whole tree to the
 * base SaveData.
 */
using LISSDataManager1V0.ImportTypes.Liss;
using LISSDataManager1V0.ImportTypes.Tds;
using LISSDataManager1V0.Utilities;
using LISSDataManager1V0.XMLSerialisation.SO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Xml.Serialization;

namespace LISSDataManager1V0.Files
{
    public class StudentOptionsFile : CALLANIXFile
    {
        /// <summary>
        /// The base constructor runs before this body, so Filename is already available for the
        /// description.
        /// </summary>
        public StudentOptionsFile(string path) : base(path)
        {
            Description = "Student Options File - " + this.Filename;
        }

        /// <summary>
        /// Stays null until a file is opened, and only BuildStudentFileData assigns it. The Save
        /// and Delete methods dereference it directly, so one of the Open methods must have run
        /// first.
        /// </summary>
        public StudentOptionsData StudentData { get; private set; } 

        /// <summary>
        /// Because this is async void, callers cannot await it and exceptions are not returned to
        /// them. Progress is reported through OnFileOpening(true) before the load and
        /// OnFileOpening(false) after it, and a missing file returns before either is raised.
        /// </summary>
        public override async void OpenFileAsync(Action<string, string, Action> errorHandler,Action callback)
        {
            if (!File.Exists(this.Path))
                return;

            OnFileOpening?.Invoke(true);

            // Deserialisation runs on a thread-pool thread, and the code after the await resumes
            // on the captured context.
            await Task.Run(() =>
            {
                try
                {
                    BuildStudentFileData();
                }
                catch (Exception ex)
                {
                    //Need dispatcher as we are on a different thread.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        Logger.LogException(ex, "");
                        // The callback is handed to the error handler unchanged. On success this
                        // method never invokes it.
                        errorHandler.Invoke("Failed to load Student Options data.", ex.ToString(),callback);
                    }));

                    // This return leaves only the lambda, so the outer method still raises
                    // OnFileOpening(false) after a failure.
                    return;
                }

            });

            OnFileOpening?.Invoke(false);
        }

        /// <summary>
        /// Synchronous variant: any exception from reading or deserialising propagates to the
        /// caller, and a missing file leaves StudentData unchanged.
        /// </summary>
        public override void OpenFile()
        {
            if (!File.Exists(this.Path))
                return;

            BuildStudentFileData();
        }
        private void BuildStudentFileData()
        {
            // Assigned before deserialising, so if Deserialize throws, StudentData holds this
            // empty object rather than the previously loaded data.
            this.StudentData = new StudentOptionsData();

            XmlSerializer serializer = new XmlSerializer(typeof(StudentOptionsData));

            using (StreamReader sr = new StreamReader(this.Path))
            {
                // The whole file is read into a string first, so the StreamReader and its file
                // handle are released when the using block ends.
                StringReader reader = new StringReader(sr.ReadToEnd());

                this.StudentData = (StudentOptionsData)serializer.Deserialize(reader);
            }
        }

        public List<LissStudentImportItem> BuildLissStudentImportItemsList()
        {
            // A file without a students section, or with an empty one that deserialised to null,
            // yields an empty list instead of throwing.
            if (StudentData?.Students?.Student == null)
                return new List<LissStudentImportItem>();
            
            // Every row starts tagged DELETED, and a null record or field becomes an empty string,
            // so no row carries null text.
            return StudentData?.Students.Student.Select(dataItem => new LissStudentImportItem()
            {
                StudentId = dataItem?.StudentCode ?? "",
                FirstName = dataItem?.FirstName ?? "",
                PreferedName = dataItem?.PreferredName ?? "",
                Surname = dataItem?.LastName ?? "",
                Form = dataItem?.YearLevel ?? "",
                RollGroup = dataItem?.RollClass ?? "",
                House = dataItem?.House ?? "",
                Gender = dataItem?.Gender ?? "",
                Type = ListItemStatus.DELETED,
            }).ToList();
        }


        /// <summary>
        /// LockLessons uses bool.Parse: "true" or "True" gives true and a missing Lock gives false.
        /// Any other text, such as "yes" or "", throws FormatException out of the whole projection.
        /// </summary>
        public List<TdsStudentImportModel> BuildTdsStudentImportItemsList()
        {
            if (StudentData?.Students?.Student == null)
                return new List<TdsStudentImportModel>();

            return StudentData?.Students.Student.Select(dataItem => new TdsStudentImportModel()
            {
                FirstName = dataItem?.FirstName ?? "",
                Gender = dataItem?.Gender ?? "",
                LastName = dataItem?.LastName ?? "",
                MiddleName = dataItem?.MiddleName ?? "",
                PreferredName = dataItem?.PreferredName ?? "",
                BOSCode = dataItem?.BOSCode ?? "",
                Code = dataItem?.StudentCode ?? "",
                Email = dataItem?.Email ?? "",
                HomeGroup = dataItem?.HomeGroup ?? "",
                House = dataItem?.House ?? "",
                LockLessons = bool.Parse(dataItem?.Lock ?? "false"),
                RollClass = dataItem?.RollClass ?? "",
                Set = dataItem?.WCSet ?? "",
                SpareField1 = dataItem?.SpareField1 ?? "",
                SpareField2 = dataItem?.SpareField2 ?? "",
                SpareField3 = dataItem?.SpareField3 ?? "",
                StudentKey = dataItem?.StudentID ?? "",
                YearLevel = dataItem?.YearLevel ?? "",
                Type = ListItemStatus.DELETED,
            }).ToList();
        }

        /// <summary>
        /// Numeric fields use int.Parse, so Units "3" gives 3 and a missing value gives 0. An empty
        /// or non-numeric value throws FormatException, as does a CorrespondingLines value other
        /// than true or false.
        /// </summary>
        public List<TdsSubjectImportModel> BuildTdsSubjectImportItemsList()
        {
            if (StudentData?.Subjects?.Subject == null)
                return new List<TdsSubjectImportModel>();

            return StudentData?.Subjects.Subject.Select(dataItem => new TdsSubjectImportModel()
            {
                SubjectKey = dataItem?.SubjectID ?? "",
                Code = dataItem?.SubjectCode ?? "",
                Name = dataItem?.SubjectName ?? "",
                Gender = dataItem?.Gender ?? "",
                UnitValue = int.Parse(dataItem?.Units ?? "0"),
                CorrespondingLines = bool.Parse(dataItem?.CorrespondingLines ?? "false"),
                MaxClassSize = int.Parse(dataItem?.ClassSizeMaximum ?? "0"),
                BOSCode = dataItem?.BOSCode ?? "",
                NoOfSubgrids = int.Parse(dataItem?.Subgrids ?? "0"),
                Type = ListItemStatus.DELETED,
            }).ToList();
        }



        #region Liss Files

        /// <summary>
        /// Requires StudentData to be loaded. The two checks below build any missing Students
        /// container so that edits and additions have a list to work on.
        /// </summary>
        public void SaveLissStudentDataToFile(List<LissStudentImportItem> data)
        {
            //Create a new tree of the studentData, incase this is new data.
            if(this.StudentData.Students == null)
                this.StudentData.Students = new Students();
            if(this.StudentData.Students?.Student == null)
                this.StudentData.Students.Student = new List<Student>();

            //Apply any edited changes first
            var editedList = data.Where(x => x.Type == ListItemStatus.CHANGED && x.Edit).ToList();
            // Every record is compared with every edited row. Records sharing a StudentCode are
            // all updated, and if two edited rows share a StudentId the later one wins because it
            // is applied last.
            foreach (var item in this.StudentData.Students.Student)
            {
                foreach (var itemUpdate in editedList)
                {
                    if(item.StudentCode == itemUpdate.StudentId)
                    {
                        // Only these six fields are copied on edit. PreferredName and the
                        // remaining fields keep their file values.
                        item.FirstName = itemUpdate.FirstName;
                        item.LastName = itemUpdate.Surname;
                        item.YearLevel = itemUpdate.Form;
                        item.RollClass = itemUpdate.RollGroup;
                        item.House = itemUpdate.House;
                        item.Gender = itemUpdate.Gender;   
                    }
                }
            }

            //Add any completely new items.
            this.StudentData.Students.Student.AddRange(data.Where(x => x.Type ==ListItemStatus.NEW && x.Edit).Select(y=> new Student()
            {
                //Liss files doesnt have student key set before import.
                StudentID = Guid.NewGuid().ToString(),

                Units = "0",
                Options = "0",

                StudentCode = y.StudentId,
                FirstName = y.FirstName,
                PreferredName = y.PreferedName,
                LastName = y.Surname,
                YearLevel = y.Form,
                RollClass = y.RollGroup,
                House = y.House,
                Gender = y.Gender,
                HomeGroup = "",
                WCSet = "",
                BOSCode = "",
                Lock = "true",
                Email = "",
                MiddleName = "",
                SpareField1 = "",
                SpareField2 = "",
                SpareField3 = "",
            }).ToList());

            // Rows that are NEW and have Edit set are appended before this call. Each gets a fresh
            // GUID as StudentID, Units and Options set to "0", Lock set to "true" and empty
            // strings for the fields a Liss row does not have.
            SaveData(this.StudentData, typeof(StudentOptionsData));
        }

        /// <summary>
        /// Removes every record whose StudentCode equals the StudentId of a DELETED row with Edit
        /// set, including duplicates. Students.Student must already exist.
        /// </summary>
        public void DeleteLissStudentDataFromFile(List<LissStudentImportItem> data)
        {
            var deletable = data.Where(x => x.Type == ListItemStatus.DELETED && x.Edit).Select(y => y.StudentId).ToList();
            this.StudentData.Students.Student.RemoveAll(x=>deletable.Contains(x.StudentCode));
            SaveData(this.StudentData, typeof(StudentOptionsData));
        }

        #endregion


        #region Tds Files

        /// <summary>
        /// Same merge as the Liss path, but rows are matched on Code and far more fields are
        /// copied.
        /// </summary>
        public void SaveTdsStudentDataToFile(List<TdsStudentImportModel> data)
        {
            //Create a new tree of the studentData, incase this is new data.
            if (this.StudentData.Students == null)
                this.StudentData.Students = new Students();
            if (this.StudentData.Students?.Student == null)
                this.StudentData.Students.Student = new List<Student>();

            //Apply any edited changes first
            var editedList = data.Where(x => x.Type == ListItemStatus.CHANGED && x.Edit).ToList();
            foreach (var item in this.StudentData.Students.Student)
            {
                foreach (var itemUpdate in editedList)
                {
                    // Because a match requires equal codes, the StudentCode assignment below
                    // leaves the code unchanged. A row whose Code differs from every record is not
                    // applied as an edit.
                    if (item.StudentCode == itemUpdate.Code)
                    {
                        //StudentId, Code
                        item.StudentID = itemUpdate.StudentKey;
                        item.StudentCode = itemUpdate.Code;
                        item.FirstName = itemUpdate.FirstName;
                        item.PreferredName = itemUpdate.PreferredName;
                        item.MiddleName = itemUpdate.MiddleName;
                        item.LastName = itemUpdate.LastName;
                        item.Gender = itemUpdate.Gender;
                        item.Email = itemUpdate.Email;
                        item.HomeGroup = itemUpdate.HomeGroup;
                        item.House = itemUpdate.House;
                        item.RollClass = itemUpdate.RollClass;
                        item.YearLevel = itemUpdate.YearLevel;
                        item.BOSCode = itemUpdate.BOSCode;

                        //Extra
                        item.WCSet = itemUpdate.Set;
                        item.SpareField1 = itemUpdate.SpareField1;
                        item.SpareField2 = itemUpdate.SpareField2;
                        item.SpareField3 = itemUpdate.SpareField3;
                    }
                }
            }

            //Add any completely new items.
            this.StudentData.Students.Student.AddRange(data.Where(x => x.Type == ListItemStatus.NEW && x.Edit).Select(y => new Student()
            {
                //Same fields as liss
                StudentID = y.StudentKey,
                StudentCode = y.Code,
                FirstName = y.FirstName,
                PreferredName = y.PreferredName,
                MiddleName = y.MiddleName,
                LastName = y.LastName,
                Gender = y.Gender,
                Email = y.Email,
                HomeGroup = y.HomeGroup,
                House = y.House,
                RollClass = y.RollClass,
                YearLevel = y.YearLevel,
                BOSCode = y.BOSCode,

                //Extra
                WCSet = y.Set,
                SpareField1 = y.SpareField1,
                SpareField2 = y.SpareField2,
                SpareField3 = y.SpareField3,

                //Unused Fields
                Units = "0",
                Options = "0",
                Lock = "true",

            }).ToList());

            // Appended NEW rows take their StudentID from StudentKey rather than a new GUID. Lock
            // is always "true", whatever LockLessons holds.
            SaveData(this.StudentData, typeof(StudentOptionsData));
        }

        /// <summary>
        /// Deletion is keyed on the row's Code against StudentCode. Every matching record is
        /// removed and the tree is saved.
        /// </summary>
        public void DeleteTdsStudentDataFromFile(List<TdsStudentImportModel> data)
        {
            var deletable = data.Where(x => x.Type == ListItemStatus.DELETED && x.Edit).Select(y => y.Code).ToList();
            this.StudentData.Students.Student.RemoveAll(x => deletable.Contains(x.StudentCode));
            SaveData(this.StudentData, typeof(StudentOptionsData));
        }

        /// <summary>
        /// Requires StudentData to be loaded. A missing Subjects container or list is created
        /// before merging.
        /// </summary>
        public void SaveTdsSubjectDataToFile(List<TdsSubjectImportModel> data)
        {
            //Create a new tree of the studentData, incase this is new data.
            if (this.StudentData.Subjects == null)
                this.StudentData.Subjects = new Subjects();
            if (this.StudentData.Subjects?.Subject == null)
                this.StudentData.Subjects.Subject = new List<Subject>();

            //Apply any edited changes first
            var editedList = data.Where(x => x.Type == ListItemStatus.CHANGED && x.Edit).ToList();
            foreach (var item in this.StudentData.Subjects.Subject)
            {
                foreach (var itemUpdate in editedList)
                {
                    // Matching is on SubjectCode, which is never reassigned, so the code works as
                    // the stable key for subject edits.
                    if (item.SubjectCode == itemUpdate.Code)
                    {
                        item.SubjectID = itemUpdate.SubjectKey;
                        item.SubjectName = itemUpdate.Name;
                        item.Gender = itemUpdate.Gender;
                        // Numbers are written back as text: UnitValue 3 becomes "3".
                        // CorrespondingLines true becomes "True", which bool.Parse reads back as
                        // true on the next load.
                        item.Units = itemUpdate.UnitValue.ToString();
                        item.Subgrids = itemUpdate.NoOfSubgrids.ToString();
                        item.CorrespondingLines = itemUpdate.CorrespondingLines.ToString();
                        item.ClassSizeMaximum = itemUpdate.MaxClassSize.ToString();
                        item.BOSCode = itemUpdate.BOSCode;
                    }
                }
            }

            //Add any completely new items.
            this.StudentData.Subjects.Subject.AddRange(data.Where(x => x.Type == ListItemStatus.NEW && x.Edit).Select(y => new Subject()
            {
                SubjectCode = y.Code,
                SubjectID = y.SubjectKey,
                SubjectName = y.Name,
                Gender = y.Gender,
                Units = y.UnitValue.ToString(),
                Subgrids = y.NoOfSubgrids.ToString(),
                CorrespondingLines = y.CorrespondingLines.ToString(),
                ClassSizeMaximum = y.MaxClassSize.ToString(),
                BOSCode = y.BOSCode,

            }).ToList());

            // NEW rows with Edit set were appended just above with every field taken from the row,
            // and the whole tree is then saved.
            SaveData(this.StudentData, typeof(StudentOptionsData));
        }

        public void DeleteTdsSubjectDataFromFile(List<TdsSubjectImportModel> data)
        {
            var deletable = data.Where(x => x.Type == ListItemStatus.DELETED && x.Edit).Select(y => y.Code).ToList();
            // Removes all subjects whose SubjectCode matches a DELETED row with Edit set.
            // Subjects.Subject must already exist.
            this.StudentData.Subjects.Subject.RemoveAll(x => deletable.Contains(x.SubjectCode));
            SaveData(this.StudentData, typeof(StudentOptionsData));
        }


        #endregion

    }
}
