/*
 * Shows the logged-in user's patient record in read-only entries and lets the user edit and save
 * the name, surname, address and phone. Editar unlocks those four entries and swaps the button
 * set. Guardar validates the entries and sends a rebuilt patient to PacienteLN. Both Guardar and
 * Cancelar return the page to read-only mode.
 */
using Datos;
using Entidades;
using Logica;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Presentacion.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Yo : ContentPage
    {
        /// <summary>
        /// Patient loaded at construction; its id and sex are reused when building the updated
        /// record.
        /// </summary>
        Paciente pc;
        public Yo()
        {
            InitializeComponent();
            // Writes the same value to the "dato" file that logout writes.
            General.escribirArchivo("dato", "0000000000");
            btnGuardar.IsVisible = false;
            btnCancelar.IsVisible = false;
            deshabilitar_entry();
            llenarCampos();
        }

        private void llenarCampos()
        {
            // Picks the first patient whose Cedula_usuario equals CacheUsuario.Cedula; such a
            // patient must exist, since pc is read right after.
            pc = new PacienteLN().ListarPaciente().Find(x => x.Cedula_usuario.Equals(CacheUsuario.Cedula));

            txtCedula.Text = pc.Cedula_usuario;
            txtNombre.Text = pc.Nombre_paciente;
            txtApellido.Text = pc.Apellido_paciente;
            txtDireccion.Text = pc.Direccion_paciente;
            txtTelefono.Text = pc.Telefono_paciente;
        }

        private void deshabilitar_entry()
        {
            txtNombre.IsEnabled = false;
            txtApellido.IsEnabled = false;
            txtDireccion.IsEnabled = false;
            txtTelefono.IsEnabled = false;
        }

        private Paciente crearPaciente()
        {
            // Id and sex come from the loaded patient, so an update never changes them.
            return new Paciente(pc.Id_paciente, txtCedula.Text, txtNombre.Text, txtApellido.Text, txtDireccion.Text, txtTelefono.Text, pc.Sexo_paciente);
        }

        private Boolean comprobarCampos()
        {
            // A field is rejected only when its text is exactly empty; spaces alone pass.
            return !(txtNombre.Text.Equals("") || txtApellido.Text.Equals("") || txtDireccion.Text.Equals("") || txtTelefono.Text.Equals(""));
        }

        private void habilitar_entry()
        {
            txtNombre.IsEnabled = true;
            txtApellido.IsEnabled = true;
            txtDireccion.IsEnabled = true;
            txtTelefono.IsEnabled = true;
        }

        private void btnEditar_Clicked(object sender, EventArgs e)
        {
            habilitar_entry();
            btnGuardar.IsVisible = true;
            btnCancelar.IsVisible = true;
            btnEditar.IsVisible = false;
        }

        private void btnGuardar_Clicked(object sender, EventArgs e)
        {
            if (comprobarCampos())
            {
                if (new PacienteLN().ActualizarPaciente(crearPaciente()))
                {
                    DisplayAlert("Mensaje", "Datos editados correctamente", "Aceptar");
                }
                else
                {
                    DisplayAlert("Mensaje", "Error al editar los campos", "Aceptar");
                }
            }
            else
            {
                DisplayAlert("Mensaje", "Complete los datos a editar", "Aceptar");
            }
            // Runs after success, failure or failed validation alike; the entries keep the text
            // the user typed.
            btnGuardar.IsVisible = false;
            btnCancelar.IsVisible = false;
            btnEditar.IsVisible = true;
            deshabilitar_entry();
        }

        private void btnCancelar_Clicked(object sender, EventArgs e)
        {
            deshabilitar_entry();
            btnGuardar.IsVisible = false;
            btnCancelar.IsVisible = false;
            btnEditar.IsVisible = true;
        }
        private void btnCerrarSesion_Clicked(object sender, EventArgs e)
        {
            General.escribirArchivo("dato", "0000000000");
            // Replaces the whole navigation stack, so Back cannot return to this page.
            Application.Current.MainPage = new NavigationPage(new cyroTia.Views.LoginPage());
        }
    }
}
