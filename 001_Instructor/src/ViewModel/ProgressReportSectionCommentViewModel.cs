using Instructor.Model;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Instructor.ViewModel
{
    /// <summary>
    /// The note of one progress report section for one student.
    /// </summary>
    public class ProgressReportSectionCommentViewModel : INotifyPropertyChanged
    {
        private readonly string _sectionName;
        private readonly int _studentId;

        public ProgressReportSectionCommentViewModel(string sectionName, int studentId)
        {
            _sectionName = sectionName;
            _studentId = studentId;
        }

        public ProgessReportSectionNote SectionNote { get; set; }

        /// <summary>
        /// Loads the stored note, or else starts a new one for this section and student.
        /// </summary>
        public async Task GetSectionNote()
        {
            SectionNote = await App.Database.GetSectionNote(_sectionName, _studentId)
                ?? new ProgessReportSectionNote { StudentId = _studentId, SectionName = _sectionName };
        }

        public void Refresh()
        {
            OnPropertyChanged("SectionNote");
        }

        public async void Save(INavigation navigation)
        {
            await App.Database.AddUpdateSectionNote(SectionNote);
            await navigation.PopAsync();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
