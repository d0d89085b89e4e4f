/*
 * Backs a lesson booking form: it holds a Lesson, keeps the picked start and end times apart from
 * its dates, and loads students from App.Database sorted by first name. Save merges the start date
 * with the picked times, copies the chosen student's name and id, and sets a color. It then stores
 * the lesson and texts the student only if the lesson starts in the future and ends after it
 * starts. DeleteLessonAsync removes a stored lesson and texts a cancellation, then pops the page.
 * Setters raise PropertyChanged so bound controls update, and Refresh does this in bulk whenever
 * Lesson is set.
 */
using Instructor.Classes;
using Instructor.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Instructor.ViewModel
{
    public class CreateLessonViewModel : INotifyPropertyChanged
    {
        private readonly ILessonTimesFunctions _lessonsTimesFunctions;
        private readonly IColourSelector _colorSelector;
        private Lesson _lesson;
        private TimeSpan _startTime;
        private TimeSpan _endTime;
        private List<Student> studentsList;
        private Student selectedStudent;

        public CreateLessonViewModel(Lesson lesson, ILessonTimesFunctions lessonsTimesFunctions, IColourSelector colorSelector)
        {
            _lessonsTimesFunctions = lessonsTimesFunctions;
            _colorSelector = colorSelector;
            // Lesson must be set first, because the two times below and SetStudentsList read it.
            Lesson = lesson;
            StarTime = lesson.StartDateTime.TimeOfDay;
            EndTime = lesson.EndDateTime.TimeOfDay;
            // SetStudentsList is async void, so the constructor returns before the list and
            // selected student arrive; their property-change events update the bindings later.
            SetStudentsList();
            AddPriceAmount = new Command<string>(AddPriceAmountCommand);
        }

        private void AddPriceAmountCommand(string amount) 
        {
            // double.Parse throws on text that is not a number in the current culture.
            var val = double.Parse(amount);

            var newPrice = Lesson.Price + val;

            // Caps the price at 100: with a price of 95, adding 5 gives 100 and is kept, while
            // adding 10 gives 105 and is ignored.
            if (newPrice <= 100)
            {
                Price = newPrice;
            }

        } 

        public ICommand AddPriceAmount { get; set; }

        public async void SetStudentsList()
        {
            List<Student> students = await App.Database.GetStudentsAsync();
            Students = students.OrderBy(x => x.FirstName).ToList();
            SelectedStudent = Students.Find(x => x.Id == Lesson.StudentId);
            
        }

        public Lesson Lesson 
        {
            get => _lesson;
            set 
            {
                _lesson = value;
                Refresh();
            }
        }

        public double Price
        {
            // Rounding applies only to what is read; the stored price keeps full precision, so
            // 12.3456 reads as 12.35.
            get => Math.Round(_lesson.Price,2);
            set
            {
                _lesson.Price = value;
                OnPropertyChanged("Price");
            }
        }

        public List<Student> Students
        {
            get => studentsList;
            set
            {
                studentsList = value;
                OnPropertyChanged("Students");
            }
        }


        public DateTime StartDate
		{
			get => Lesson.StartDateTime;
			set
			{
				Lesson.StartDateTime = value;
				OnPropertyChanged("StartDate");
			}
		}

		public async Task<bool> Save()
		{
			if (selectedStudent != null)
			{
				Lesson.StartDateTime = getStartDateTime();
				// Both ends take the start date's day, so the lesson ends on the day it starts,
				// whatever EndDate holds.
				Lesson.EndDateTime = getEndDateTime();

				// The name and id are copied from the database record rather than from the entry
				// in the picker's list.
				Student student = await App.Database.GetStudent(selectedStudent.Id);

				Lesson.StudentName = student.FirstName;
				Lesson.StudentId = student.Id;
				Lesson.IntColor = await _colorSelector.GetColorInt();


                // The Lesson fields above are already overwritten even when validation fails.
                if (await ValidateAndSave(student))
                {
                    return true;
                }
			}

            return false;
		}

        private async Task<bool> ValidateAndSave(Student student)
        {
            // For example, a start at 10:00 and an end at 09:30 on the same future day fails, so
            // nothing is saved and no SMS is sent.
            if (Lesson.StartDateTime > DateTime.Now && Lesson.EndDateTime > Lesson.StartDateTime)
            {
                await App.Database.AddUpdateLessonAsync(Lesson);
                SendStudentSMS(student);
                return true;
            }

            return false;
        }

        private void SendStudentSMS(Student student)
        {
            var smsClient = new SmsClient();
            var message = $"Hi {student.FirstName}, your lesson has been booked on  {_lessonsTimesFunctions.GetLessonTimeForDisplay(Lesson)} for {_lessonsTimesFunctions.GetDuration(Lesson)}";
            smsClient.SendSMS(student.PhoneNumber, message);
        }

        internal async void DeleteLessonAsync(INavigation navigation)
        {
			Student student = await App.Database.GetStudent(Lesson.StudentId);

			// An Id of 0 marks a lesson that was never stored: nothing is deleted or texted, but
			// the page still pops.
			if (Lesson.Id != 0)
			{
				await App.Database.DeleteLessonAsync(Lesson);
                // The date picker keeps only the date, so the text takes the time from the pickers.
                Lesson.StartDateTime = getStartDateTime();
                SendStudentCancellationSMS(student);
			}

			await navigation.PopAsync();
		}

        private void SendStudentCancellationSMS(Student student)
        {
			var smsClient = new SmsClient();
			var message = $"Hi {student.FirstName}, your lesson on {_lessonsTimesFunctions.GetLessonTimeForDisplay(Lesson)} has been cancelled";
			smsClient.SendSMS(student.PhoneNumber, message);
		}

        private DateTime getStartDateTime()
        {
			int year = Lesson.StartDateTime.Year;
			int month = Lesson.StartDateTime.Month;
			int day = Lesson.StartDateTime.Day;

			int hour = _startTime.Hours;
			int minutes = _startTime.Minutes;

			// Seconds are zeroed; a start stored at 08:00 with 14:30 picked becomes 14:30:00 on
			// the same day.
			return new DateTime(year, month, day, hour, minutes, 0);
		}

        private DateTime getEndDateTime()
        {
            int year = Lesson.StartDateTime.Year;
            int month = Lesson.StartDateTime.Month;
            int day = Lesson.StartDateTime.Day;

            int hour = _endTime.Hours;
            int minutes = _endTime.Minutes;

            return new DateTime(year, month, day, hour, minutes, 0);
        }

        public DateTime EndDate
        {
            get => Lesson.EndDateTime;

            set
            {
                Lesson.EndDateTime = value; OnPropertyChanged("EndDate");
            }
        }

        public TimeSpan StarTime
        {
            get => _startTime;
            set { _startTime = value; OnPropertyChanged("StarTime"); }
        }

        public TimeSpan EndTime
        {
            get => _endTime;
            set { _endTime = value; OnPropertyChanged("EndTime"); }
        }

        public Student SelectedStudent
        {
            get => selectedStudent;
            set
            {
                selectedStudent = value; OnPropertyChanged("SelectedStudent");
            }
        }

        /// <summary>
        /// Called after Lesson is replaced so bindings reread the dates, times and students; Price
        /// and SelectedStudent are not included.
        /// </summary>
        public void Refresh()
        {
            OnPropertyChanged("EndTime");
            OnPropertyChanged("StarTime");
            OnPropertyChanged("EndDate");
            OnPropertyChanged("StartDate");
            OnPropertyChanged("Students");


        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            // The local copy stops a handler that unsubscribes after the null check from causing a
            // call on null.
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
