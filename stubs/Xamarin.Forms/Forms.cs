// Stand-in for Xamarin.Forms (NuGet serves no version of it): the pages and controls that this app
// uses, with the members that it calls and those that the console host and the tests need to act as
// the screen. They hold state and draw nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Xamarin.Forms
{
    public class Application
    {
        public Application() => Current = this;

        public static Application Current { get; private set; }

        // What the screen shows.
        public Page MainPage { get; set; }
    }

    public class Element
    {
        object bindingContext;

        // Property name -> path of each {Binding path} that the .xaml gives this element.
        internal readonly Dictionary<string, string> Bindings = new Dictionary<string, string>();

        public Element Parent { get; set; }

        // Its x:Name.
        public string StyleId { get; set; }

        // What the .xaml puts inside it, in order.
        public List<Element> LogicalChildren { get; } = new List<Element>();

        // Passes down to the children; each binding takes its value from it when it is set.
        public object BindingContext
        {
            get => bindingContext;
            set
            {
                bindingContext = value;
                // Each binding is copied once, when the context is set; unlike Xamarin.Forms,
                // later changes to the source's properties never reach the element.
                foreach (var binding in Bindings)
                {
                    var fuente = value?.GetType().GetProperty(binding.Value);
                    if (fuente != null)
                    {
                        GetType().GetProperty(binding.Key).SetValue(this, fuente.GetValue(value));
                    }
                }
                LogicalChildren.ForEach(hijo => hijo.BindingContext = value);
            }
        }

        /// <summary>
        /// This is a depth-first search of the tree by StyleId, whereas Xamarin.Forms looks the
        /// name up in the page's name scope.
        /// </summary>
        public T FindByName<T>(string name) where T : Element =>
            StyleId == name ? this as T : LogicalChildren.Select(hijo => hijo.FindByName<T>(name)).FirstOrDefault(e => e != null);
    }

    public class VisualElement : Element
    {
        public bool IsEnabled { get; set; } = true;
        public bool IsVisible { get; set; } = true;
    }

    public class Page : VisualElement
    {
        // Every alert raised, for the screen to show.
        public static readonly List<(string Title, string Message, string Cancel)> Alerts = new List<(string, string, string)>();

        public string Title { get; set; }

        /// <summary>
        /// Unlike Xamarin.Forms, which shows a dialog and completes the task when it is dismissed,
        /// this stub only records the alert in the static list and completes at once.
        /// </summary>
        public Task DisplayAlert(string title, string message, string cancel)
        {
            Alerts.Add((title, message, cancel));
            return Task.CompletedTask;
        }
    }

    public class ContentPage : Page
    {
    }

    // Its tabs are its children.
    public class TabbedPage : Page
    {
        Page currentPage;

        public Page CurrentPage
        {
            get => currentPage ?? LogicalChildren.OfType<Page>().FirstOrDefault();
            set => currentPage = value;
        }
    }

    public class NavigationPage : Page
    {
        readonly List<Page> pila = new List<Page>();

        public NavigationPage(Page root) => PushAsync(root);

        public Page CurrentPage => pila.Last();

        public Task PushAsync(Page page)
        {
            page.Parent = this;
            pila.Add(page);
            return Task.CompletedTask;
        }

        public Task PopToRootAsync()
        {
            pila.RemoveRange(1, pila.Count - 1);
            return Task.CompletedTask;
        }
    }

    public class View : VisualElement
    {
    }

    public class StackLayout : View
    {
    }

    public class Grid : View
    {
    }

    public class ScrollView : View
    {
    }

    public class Image : View
    {
    }

    public class Label : View
    {
        public string Text { get; set; }
    }

    public class Entry : View
    {
        public string Text { get; set; }
        public string Placeholder { get; set; }
    }

    public class TextChangedEventArgs : EventArgs
    {
    }

    public class Button : View
    {
        public string Text { get; set; }

        public event EventHandler Clicked;

        // A tap on the screen.
        public void SendClicked() => Clicked?.Invoke(this, EventArgs.Empty);
    }

    public class ImageButton : Button
    {
    }

    public class ActivityIndicator : View
    {
        public bool IsRunning { get; set; }
        public Color Color { get; set; }
    }

    public struct Color
    {
        public int R { get; private set; }
        public int G { get; private set; }
        public int B { get; private set; }

        /// <summary>
        /// The components are kept as the ints given, whereas Xamarin.Forms stores them as doubles
        /// from 0 to 1.
        /// </summary>
        public static Color FromRgb(int r, int g, int b) => new Color { R = r, G = g, B = b };
    }

    public class Picker : View
    {
        int selectedIndex = -1;

        public string Title { get; set; }
        public IList<string> Items { get; } = new List<string>();

        public event EventHandler SelectedIndexChanged;

        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                if (selectedIndex != value)
                {
                    selectedIndex = value;
                    SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public object SelectedItem
        {
            get => selectedIndex < 0 ? null : Items[selectedIndex];
            set => SelectedIndex = value == null ? -1 : Items.IndexOf(value.ToString());
        }
    }

    // Its dates keep only the day.
    public class DatePicker : View
    {
        DateTime date = DateTime.Today, minimumDate = new DateTime(1900, 1, 1);

        public event EventHandler<DateChangedEventArgs> DateSelected;

        public DateTime MinimumDate
        {
            get => minimumDate;
            set
            {
                minimumDate = value.Date;
                Date = date;
            }
        }

        // Never before MinimumDate.
        public DateTime Date
        {
            get => date;
            set
            {
                var anterior = date;
                date = value.Date < minimumDate ? minimumDate : value.Date;
                if (date != anterior)
                {
                    DateSelected?.Invoke(this, new DateChangedEventArgs(anterior, date));
                }
            }
        }
    }

    public class DateChangedEventArgs : EventArgs
    {
        public DateChangedEventArgs(DateTime oldDate, DateTime newDate)
        {
            OldDate = oldDate;
            NewDate = newDate;
        }

        public DateTime OldDate { get; }
        public DateTime NewDate { get; }
    }

    public class ListView : View
    {
        public IEnumerable ItemsSource { get; set; }
        public bool IsRefreshing { get; set; }
        public ICommand RefreshCommand { get; set; }

        public event EventHandler Refreshing;

        // A pull to refresh: the command runs as the Refreshing handlers leave it.
        public void SendRefreshing()
        {
            IsRefreshing = true;
            Refreshing?.Invoke(this, EventArgs.Empty);
            RefreshCommand?.Execute(null);
        }
    }

    public class Command : ICommand
    {
        readonly Action execute;

        public Command(Action execute) => this.execute = execute;

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => execute();
    }
}
