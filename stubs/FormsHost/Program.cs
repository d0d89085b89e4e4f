// The start program: sets up the platform stand-in, creates App, shows its home page and prints
// what that page displays once its lessons have loaded.
using System;
using System.Collections.Generic;
using System.Linq;
using Instructor;
using Xamarin.Forms;

namespace FormsHost
{
    public static class Program
    {
        public static void Main()
        {
            Platform.Init();
            var app = new App();
            Platform.Start(app);
            var home = ((NavigationPage)app.MainPage).CurrentPage;
            // The home page's message is set once its lessons have loaded.
            var message = Screen.Find<Label>(home).First();
            if (!Platform.RunUntil(() => message.Text != null, TimeSpan.FromSeconds(30)))
                throw new TimeoutException("The home page's lessons did not load.");
            foreach (var line in Screen.Lines(home))
                Console.WriteLine(line);
        }
    }

    /// <summary>
    /// Reads a page as a screen would show it.
    /// </summary>
    public static class Screen
    {
        public static IEnumerable<T> Find<T>(Element element) where T : Element
        {
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                if (child is T found)
                    yield return found;
                foreach (var descendant in Find<T>(child))
                    yield return descendant;
            }
        }

        /// <summary>
        /// The page's title, then its visible buttons, labels and list rows in order.
        /// </summary>
        public static IEnumerable<string> Lines(Page page)
        {
            yield return page.Title;
            foreach (var element in Find<VisualElement>(page).Where(x => x.IsVisible))
            {
                if (element is Button button)
                    yield return $"[{button.Text}]";
                else if (element is Label label)
                    yield return label.Text;
                else if (element is ListView list && list.ItemsSource != null)
                {
                    foreach (var item in list.ItemsSource)
                    {
                        var cell = (TextCell)list.ItemTemplate.CreateContent();
                        cell.BindingContext = item;
                        yield return cell.Text;
                        yield return "    " + cell.Detail;
                    }
                }
            }
        }
    }
}
