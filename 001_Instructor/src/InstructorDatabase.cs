/*
 * Stores an instructor's students, notes, lessons, progress reports and per-section report notes
 * in a local SQLite database through one async connection. The constructor creates the tables
 * before returning, so any method can be called right after construction. Save methods choose
 * insert or update by whether Id is 0. Lesson queries filter StartDateTime against the current
 * local time, each with its own window. Deleting a student first removes that student's lessons
 * that have not yet started.
 */
using Instructor.Model;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Instructor
{
    public class InstructorDatabase
    {
        readonly SQLiteAsyncConnection database;

        public InstructorDatabase(string dbPath)
        {
            database = new SQLiteAsyncConnection(dbPath);
            // Wait blocks the constructor until each table exists, so no query can run against a
            // missing table.
            database.CreateTableAsync<Student>().Wait();
            database.CreateTableAsync<Note>().Wait();
            database.CreateTableAsync<Lesson>().Wait();
            database.CreateTableAsync<ProgressReport>().Wait();
            database.CreateTableAsync<ProgessReportSectionNote>().Wait();
        }

        public Task<ProgessReportSectionNote> GetSectionNote(string sectionName, int studentId)
        {
            // Returns null when the student has no note for that section name; if several match,
            // only one comes back.
            return database.Table<ProgessReportSectionNote>().Where(i => i.StudentId == studentId && i.SectionName == sectionName).FirstOrDefaultAsync();
        }

        public Task<List<Lesson>> GetStudentLessonsAsync(int id)
        {
            // Keeps lessons that started up to two hours ago or later: at 14:00 a lesson starting
            // 12:30 is included, one starting 11:30 is not.
            var timeLimit = DateTime.Now.AddHours(-2);
            return database.Table<Lesson>().Where(x => x.StudentId == id && x.StartDateTime > timeLimit).ToListAsync();
        }

        internal Task<int> AddUpdateSectionNote(ProgessReportSectionNote sectionNote)
        {
            // An Id of 0 marks a note not yet stored, so it is inserted; any other Id updates the
            // row with that key.
            if(sectionNote.Id == 0)
            {
                return database.InsertAsync(sectionNote);
            } else
            {
                return database.UpdateAsync(sectionNote);
            }
        }

        // Student stuff
        public Task<List<Student>> GetStudentsAsync()
        {
            return database.Table<Student>().ToListAsync();
        }

        public Task<Student> GetStudent(int id)
        {
            return database.Table<Student>().Where(i => i.Id == id).FirstOrDefaultAsync();
        }

        public Task<int> SaveStudentAsync(Student student)
        {
            if (student.Id == 0)
                return database.InsertAsync(student);
            else
                return database.UpdateAsync(student);
        }

        public async Task<int> DeleteStudentAsync(Student student)
        {
            // Lessons are removed before the student row, while the student's Id is still
            // available to find them.
            await DeleteAllStudentLessons(student);
            return await database.DeleteAsync(student);
        }

        async Task DeleteAllStudentLessons(Student student)
        {
            // Narrows the query's two-hour window to lessons starting after now, so past lessons
            // and ones already under way are kept.
            var studentLessons = (await GetStudentLessonsAsync(student.Id)).Where(x => x.StartDateTime > DateTime.Now);
            foreach (var lesson in studentLessons)
            {
                await DeleteLessonAsync(lesson);
            }
        }

        // Student note stuff
        public Task<int> AddUpdateStudentNoteAsync(Note note)
        {
            if (note.Id == 0)
                return database.InsertAsync(note);
            else
                return database.UpdateAsync(note);
        }

        public Task<int> DeleteNoteAsync(Note note)
        {
            return database.DeleteAsync(note);
        }

        public Task<List<Note>> GetStudentNotesAsync(int studentId)
        {
            return database.Table<Note>().Where(x => x.StudentId == studentId).ToListAsync();
        }

        // Lesson stuff
        public Task<Lesson> GetStudentLesson(int lessonId)
        {
            return database.Table<Lesson>().Where(x => x.Id == lessonId).FirstOrDefaultAsync();
        }

        public Task<int> AddUpdateLessonAsync(Lesson lesson)
        {
            if (lesson.Id == 0)
                return database.InsertAsync(lesson);
            else
                return database.UpdateAsync(lesson);
        }

        public Task<int> DeleteLessonAsync(Lesson lesson)
        {
            return database.DeleteAsync(lesson);
        }

        public Task<List<Lesson>> GetAllLessonsForAllStudents()
        {
            // Lessons that started within the last hour are still listed: at 09:00 a lesson
            // starting 08:15 appears.
            DateTime fromDate = DateTime.Now.AddHours(-1);
            return database.Table<Lesson>().Where(x => x.StartDateTime > fromDate).ToListAsync();
        }

        public Task<List<Lesson>> GetAllLessons(int hours)
        {
            var dateTimeFrom = DateTime.Now;
            var dateTimeTo = DateTime.Now.AddHours(hours);

            // Both bounds are exclusive; with hours = 24 at 10:00 it covers up to 10:00 the next
            // day, and zero or negative hours match nothing.
            return database.Table<Lesson>().Where(x => x.StartDateTime > dateTimeFrom && x.StartDateTime < dateTimeTo).ToListAsync();
        }

        public Task<ProgressReport> GetProgressReportByStudentId(int id)
        {
            // Returns null when no report exists yet for the student.
            return database.Table<ProgressReport>().Where(x => x.StrudentId == id).FirstOrDefaultAsync();
        }

        public Task<int> CreateNewProgressReportForStudent(int id)
        {
            var progress = new ProgressReport()
            {
                StrudentId = id,
            };
            // The new report holds only the student id, leaving every other field at its default.
            return database.InsertAsync(progress);
        }

        public Task<int> SaveProgressReport(ProgressReport progressReport)
        {
            // Only updates, so the report must already be stored.
            return database.UpdateAsync(progressReport);
        }

        public Task<List<Lesson>> GetAllPastLessonsForStudent(Student student)
        {
            var dateTimeNow = DateTime.Now;
            return database.Table<Lesson>().Where(x => x.StartDateTime < dateTimeNow && x.StudentId == student.Id).ToListAsync();
        }

        public Task<List<Lesson>> GetPastLessons(int months)
        {
            var dateTimeNow = DateTime.Now;
            // With months = 3, matches lessons that started during the last three months, up to
            // now.
            var timeLimit = DateTime.Now.AddMonths(-months);
            return database.Table<Lesson>().Where(x => x.StartDateTime > timeLimit && x.StartDateTime < dateTimeNow).ToListAsync();
        }

        public async Task<Lesson> GetLastLesson()
        {
            // Reads every lesson into memory; no ordering is applied, so "last" is whatever the
            // table returns last.
            var lessons = await database.Table<Lesson>().ToListAsync();
            if(lessons.Count == 0)
            {
                // An empty table yields a new unsaved Lesson with default values rather than null.
                return new Lesson();
            }
            return lessons.LastOrDefault();
        }
    }
}
