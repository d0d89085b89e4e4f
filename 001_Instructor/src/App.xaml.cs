using System;
using System.IO;
using Xamarin.Forms;

namespace Instructor
{
    public partial class App : Application
    {
        static InstructorDatabase database;

        /// <summary>
        /// Opened once, when first used, on Instructor.db3 in the local application data folder.
        /// </summary>
        public static InstructorDatabase Database
        {
            get
            {
                if (database == null)
                {
                    // The folder is created when it is missing.
                    var folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
                    database = new InstructorDatabase(Path.Combine(folder, "Instructor.db3"));
                }
                return database;
            }
        }

        /// <summary>
        /// Set by MainPage to its navigation stack.
        /// </summary>
        public static INavigation Navigation { get; set; }

        public App()
        {
            InitializeComponent();
            MainPage = new NavigationPage(new MainPage());
        }
    }
}
