/*
 * Picks the first screen from the saved session. The stored value "0000000000" means no session
 * and opens login. Any other value becomes CacheUsuario.Cedula and opens the tabbed menu.
 */
using Datos;
using Logica;
using Xamarin.Forms;

namespace cyroTia
{
    public class App : Application
    {
        public App()
        {
            // LoginPage guarda en "datos" la cédula de la sesión iniciada
            string cedula = General.leerArchivo("datos");
            if (cedula == "0000000000")
            {
                MainPage = new NavigationPage(new Views.LoginPage());
            }
            else
            {
                CacheUsuario.Cedula = cedula;
                MainPage = new NavigationPage(new Presentacion.Views.MenuPage());
            }
        }
    }
}
