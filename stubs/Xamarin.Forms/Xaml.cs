// Stand-in for Xamarin.Forms.Xaml: builds a page from its .xaml at run time, as the
// InitializeComponent() that Xamarin.Forms.targets writes calls it.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Xamarin.Forms.Xaml
{
    public enum XamlCompilationOptions
    {
        Skip = 1,
        Compile = 2
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly | AttributeTargets.Module)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions)
        {
        }
    }

    public static class Extensions
    {
        static readonly XName Nombre = XName.Get("Name", "http://schemas.microsoft.com/winfx/2009/xaml");

        // Elements into the page's tree, named ones with their x:Name; an event attribute wired to the
        // page's handler of that name; other attributes set where the element has that property, a
        // {Binding path} kept for the BindingContext. Attributes and elements that the stand-in has
        // no member or type for (Grid.Row, colours, fonts, ItemTemplate, images) are passed over.
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, string xaml) where TXaml : Element
        {
            Cargar(view, XElement.Parse(xaml), view);
            return view;
        }

        static void Cargar(Element elemento, XElement xml, Element pagina)
        {
            const BindingFlags miembros = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (var atributo in xml.Attributes())
            {
                string nombre = atributo.Name.LocalName, valor = atributo.Value;
                if (atributo.Name == Nombre)
                {
                    elemento.StyleId = valor;
                }
                else if (atributo.IsNamespaceDeclaration || atributo.Name.Namespace != XNamespace.None || nombre.Contains("."))
                {
                }
                else if (elemento.GetType().GetEvent(nombre) is EventInfo evento)
                {
                    evento.AddEventHandler(elemento, Delegate.CreateDelegate(evento.EventHandlerType, pagina, pagina.GetType().GetMethod(valor, miembros)));
                }
                else if (elemento.GetType().GetProperty(nombre) is PropertyInfo propiedad)
                {
                    if (valor.StartsWith("{Binding "))
                    {
                        elemento.Bindings[nombre] = valor.Substring(9).TrimEnd('}').Trim();
                    }
                    else if (propiedad.PropertyType == typeof(string) || propiedad.PropertyType.IsPrimitive)
                    {
                        propiedad.SetValue(elemento, Convert.ChangeType(valor, propiedad.PropertyType, CultureInfo.InvariantCulture));
                    }
                }
            }
            foreach (var hijoXml in xml.Elements().Where(e => !e.Name.LocalName.Contains(".")))
            {
                string espacio = hijoXml.Name.NamespaceName;
                var tipo = espacio.StartsWith("clr-namespace:")
                    ? pagina.GetType().Assembly.GetType(espacio.Substring(14).Split(';')[0] + "." + hijoXml.Name.LocalName)
                    : typeof(Element).Assembly.GetType("Xamarin.Forms." + hijoXml.Name.LocalName);
                if (tipo != null)
                {
                    var hijo = (Element)Activator.CreateInstance(tipo);
                    hijo.Parent = elemento;
                    elemento.LogicalChildren.Add(hijo);
                    Cargar(hijo, hijoXml, pagina);
                }
            }
        }
    }
}
