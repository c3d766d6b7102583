// The app's host on this machine, doing the part of its Android head: it creates the App and acts
// as the screen. After the start and after each command it shows the page now shown and the alerts
// raised since; it takes one command a line from standard input:
//   NAME=VALUE    types into the Entry NAME, chooses the Picker item VALUE, or sets the DatePicker's date (yyyy-MM-dd)
//   NAME          taps the Button or ImageButton NAME
//   refresh NAME  pulls the ListView NAME to refresh
//   tab TITLE     shows that tab
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace Consola
{
    static class Program
    {
        /// <summary>
        /// The App must be created before the first Mostrar, because Pagina reads
        /// Application.Current.MainPage; the App instance itself is not kept here.
        /// </summary>
        static void Main()
        {
            new cyroTia.App();
            Mostrar();
            // The loop ends when standard input ends and ReadLine returns null, so a piped script
            // runs to its end and the program exits.
            for (string linea; (linea = Console.ReadLine()) != null;)
            {
                // With redirected input, the command is not echoed by a terminal, so it is printed
                // here to keep each command next to the screen it produces.
                if (Console.IsInputRedirected)
                {
                    Console.WriteLine("> " + linea);
                }
                Ejecutar(linea.Trim());
                Mostrar();
            }
        }

        // The page inside the NavigationPage, a TabbedPage's too.
        static Page Pagina => Application.Current.MainPage is NavigationPage navegacion ? navegacion.CurrentPage : Application.Current.MainPage;

        /// <summary>
        /// When Pagina is a TabbedPage, this is its current tab; otherwise it is Pagina itself, so
        /// commands and listing work the same with or without tabs.
        /// </summary>
        static Page Mostrada => Pagina is TabbedPage menu ? menu.CurrentPage : Pagina;

        static void Mostrar()
        {
            Console.WriteLine($"== {Pagina.Title} ==");
            if (Pagina is TabbedPage menu)
            {
                // Each tab's title is listed, with the current one in brackets, for example "tabs:
                // A | [B]".
                Console.WriteLine("tabs: " + string.Join(" | ", menu.LogicalChildren.OfType<Page>().Select(p => p == menu.CurrentPage ? $"[{p.Title}]" : p.Title)));
            }
            Listar(Mostrada);
            // Alerts is a static list shared by all pages; clearing it after printing makes each
            // alert appear once, after the command that raised it.
            Page.Alerts.ForEach(a => Console.WriteLine($"ALERT {a.Title}: {a.Message} [{a.Cancel}]"));
            Page.Alerts.Clear();
            Console.WriteLine();
        }

        static void Listar(Element padre)
        {
            // Hidden elements are skipped together with their whole subtree, since the recursion
            // only happens inside this loop.
            foreach (var elemento in padre.LogicalChildren.OfType<VisualElement>().Where(e => e.IsVisible))
            {
                string estado = Estado(elemento);
                // Elements with no state, such as layouts and images, print no line, but their
                // children are still listed.
                if (estado != null)
                {
                    // The name and its following space are left out when the element has no
                    // x:Name; " (disabled)" marks an element that commands will refuse.
                    Console.WriteLine($"  {elemento.StyleId}{(elemento.StyleId == null ? "" : " ")}{elemento.GetType().Name}: {estado}{(elemento.IsEnabled ? "" : " (disabled)")}");
                }
                Listar(elemento);
            }
        }

        static string Estado(Element elemento)
        {
            switch (elemento)
            {
                case Label label:
                    return label.Text;
                case Entry entry:
                    // An empty Entry shows its placeholder in parentheses, to tell it apart from
                    // typed text.
                    return string.IsNullOrEmpty(entry.Text) ? $"({entry.Placeholder})" : entry.Text;
                case Button button:
                    // ImageButton derives from Button, so it is also matched here.
                    return button.Text ?? "";
                case Picker picker:
                    return $"{picker.Title} [{string.Join(", ", picker.Items)}] -> {picker.SelectedItem ?? "-"}";
                case DatePicker datePicker:
                    return datePicker.Date.ToString("yyyy-MM-dd");
                case ListView listView:
                    // Each item prints on its own indented line, with its public property values
                    // joined by " | "; a null ItemsSource prints nothing after the colon.
                    return string.Concat(listView.ItemsSource?.Cast<object>().Select(item =>
                        "\n    " + string.Join(" | ", item.GetType().GetProperties().Select(p => p.GetValue(item)))) ?? new string[0]);
                default:
                    return null;
            }
        }

        static void Ejecutar(string orden)
        {
            if (orden.StartsWith("tab "))
            {
                var pestana = Pagina.LogicalChildren.OfType<Page>().FirstOrDefault(p => p.Title == orden.Substring(4));
                if (pestana == null)
                {
                    Console.WriteLine("no such tab");
                    return;
                }
                ((TabbedPage)Pagina).CurrentPage = pestana;
                return;
            }
            bool refrescar = orden.StartsWith("refresh ");
            // For example, "Correo=a@b=c" gives nombre "Correo" and valor "a@b=c", while "Enviar"
            // gives valor null, which means a tap.
            string[] partes = orden.Split(new[] { '=' }, 2);
            string nombre = refrescar ? orden.Substring(8) : partes[0];
            string valor = partes.Length == 2 ? partes[1] : null;
            // Only the shown page, or its current tab, is searched, so elements on other tabs must
            // be reached with a tab command first.
            var elemento = Mostrada.FindByName<VisualElement>(nombre);
            if (elemento == null || !elemento.IsVisible || !elemento.IsEnabled)
            {
                Console.WriteLine(elemento == null ? $"{nombre}: no such element here" : $"{nombre}: hidden or disabled, refused");
                return;
            }
            // The cases are tried in order, and a guard that fails falls through to default: a
            // Picker value not in its Items, a date not in yyyy-MM-dd form, or a Button given a
            // value.
            switch (elemento)
            {
                case ListView listView when refrescar:
                    listView.SendRefreshing();
                    break;
                case Button button when valor == null && !refrescar:
                    button.SendClicked();
                    break;
                // "NAME=" gives an empty valor, which clears the Entry.
                case Entry entry when valor != null:
                    entry.Text = valor;
                    break;
                case Picker picker when picker.Items.Contains(valor):
                    picker.SelectedItem = valor;
                    break;
                case DatePicker datePicker when DateTime.TryParseExact(valor, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var fecha):
                    datePicker.Date = fecha;
                    break;
                default:
                    Console.WriteLine($"{orden}: not a command for {elemento.GetType().Name} {nombre}");
                    break;
            }
        }
    }
}
