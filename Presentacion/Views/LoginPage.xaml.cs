/*
 * Login screen that checks both fields are filled and that a connection is available, then asks
 * UsuarioLN to verify the credentials. On success it fills the shared user cache, swaps the app's
 * main page for the menu inside a NavigationPage, and writes the identifier to the "datos" file.
 * Creating the page resets that file to a ten-zero string. Failures show text in the label or an
 * alert.
 */
using Entidades;
using Logica;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace cyroTia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        UsuarioLN user = new UsuarioLN();

        public LoginPage()
        {
            InitializeComponent();
            lb.IsVisible = false;
            // Runs on every page creation, so any identifier stored by an earlier login is
            // overwritten.
            General.escribirArchivo("datos","0000000000");
        }

        private async void btnEntrar_Clicked(object sender, EventArgs e)
        {

            try
            {
                if (string.IsNullOrEmpty(txtUsuario.Text))
                {
                    lb.Text = "Ingrese su correo electrónico";
                    lb.IsVisible = true;
                    return;
                }
                if (string.IsNullOrEmpty(txtContrasena.Text))
                {
                    lb.Text = "Ingrese su contraseña";
                    lb.IsVisible = true;
                    return;
                }
                // The credential check only runs while this connectivity singleton reports a
                // connection; otherwise only an alert appears.
                if (blog.qualario.com.ErrorConexion.Instance.IsConnected==true)
                {
                    if (user.ComprobarLogin(txtUsuario.Text, txtContrasena.Text) == true)
                    {

                        Indicador.Color = Color.FromRgb(158, 145, 140);
                        Indicador.IsRunning = true;
                        Datos.CacheUsuario.Cedula = txtUsuario.Text;
                        Datos.CacheUsuario.Contrasena = txtContrasena.Text;
                        Datos.CacheUsuario.Roles = 2;
                        // Replacing MainPage removes this page from view, but the following lines
                        // still run and clear its fields.
                        Application.Current.MainPage = new NavigationPage(new Presentacion.Views.MenuPage());
                        Logica.General.escribirArchivo("datos", Datos.CacheUsuario.Cedula);
                        limpiar();
                        lb.IsVisible = false;

                    }
                    else
                    {
                        lb.Text = "Datos incorrectos. Verifique sus datos y vuelva a intentar.";
                        limpiar();
                        lb.IsVisible = true;

                    }


                }
                else
                {
                    await DisplayAlert("Alerta", "Revise su conexion a internet", "Aceptar");

                }
            }
            catch (Exception)
            {
                await DisplayAlert("Mensaje", "Ocurrió un error inesperado", "Aceptar");

            }

        }

        public void limpiar()
        {
            txtUsuario.Text = "";
            txtContrasena.Text = "";

        }

        /// <summary>
        /// Casting Parent assumes this page sits directly inside a NavigationPage; otherwise the
        /// cast throws.
        /// </summary>
        private void btnRegistrar_Clicked(object sender, EventArgs e)
        {
            ((NavigationPage)this.Parent).PushAsync(new Presentacion.Views.RegistrarPage());
        }

    }
}
