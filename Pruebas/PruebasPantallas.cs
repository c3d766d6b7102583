/*
 * Drives the screens end to end as a user would. Each step writes the no-session value, builds a
 * new App, finds controls by their XAML names on the current page or tab, and raises clicks and
 * refreshes on them. The helpers build on each other: Iniciar opens login, Registrar and Entrar
 * start from it, and Agendar and Pestana act on the menu after a successful login. Results are
 * read from labels, from the last recorded alert and from the business classes' database listings.
 */
using System;
using System.Linq;
using cyroTia;
using Datos;
using Logica;
using Presentacion.ListViewModel;
using Presentacion.Views;
using Xamarin.Forms;
using Xunit;

// La app guarda su estado en estáticos (CacheUsuario, Application.Current): una prueba a la vez.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Pruebas
{
    // Cada trabajo de las pantallas, a través de new App() y sus páginas como la app las une,
    // contra la base que inició el comando del README.
    public class PruebasPantallas : IDisposable
    {
        /// <summary>
        /// Always a Monday 2 to 8 days ahead, because DayOfWeek runs from Sunday 0 to Saturday 6.
        /// On a Wednesday (3) it adds 5, and on a Sunday (0) it adds 8. Lunes.AddDays(5) is
        /// therefore a Saturday, which AgendarTurno uses for the rejected-day case.
        /// </summary>
        static readonly DateTime Lunes = DateTime.Today.AddDays(8 - (int)DateTime.Today.DayOfWeek);

        /// <summary>
        /// Iniciar keeps no reference to the App it builds, so this depends on Application.Current
        /// being the last App built. The cast holds because App always wraps its page in a
        /// NavigationPage.
        /// </summary>
        static Page Pantalla => ((NavigationPage)Application.Current.MainPage).CurrentPage;

        /// <summary>
        /// On the tabbed menu the search runs only inside the selected tab. Right after login that
        /// is the first tab, which holds the scheduling pickers, and other tabs need Pestana first.
        /// </summary>
        static T Control<T>(string nombre) where T : Element =>
            (Pantalla is TabbedPage menu ? menu.CurrentPage : Pantalla).FindByName<T>(nombre);

        /// <summary>
        /// Throws NullReferenceException when no control of that name is on the screen being
        /// searched.
        /// </summary>
        static void Escribir(string nombre, string texto) => Control<Entry>(nombre).Text = texto;

        /// <summary>
        /// Raises the button's Clicked event as a tap would, and fails the same way as Escribir
        /// when the name is missing.
        /// </summary>
        static void Tocar(string nombre) => Control<Button>(nombre).SendClicked();

        /// <summary>
        /// Last() throws when no alert has been recorded yet.
        /// </summary>
        static string UltimaAlerta => Page.Alerts.Last().Message;

        // La app abierta en la página de login.
        static void Iniciar()
        {
            // Overwrites any session left by a previous test, so the new App opens LoginPage.
            General.escribirArchivo("datos", "0000000000");
            new App();
        }

        /// <summary>
        /// Fills every registration field with fixed data except the id, so the outcome depends
        /// only on the cedula: new, repeated or invalid.
        /// </summary>
        static void Registrar(string cedula)
        {
            Iniciar();
            // Moves from the login page to the registration page, whose controls the following
            // lines fill.
            Tocar("btnRegistrar");
            Escribir("txtCedula", cedula);
            Escribir("txtNombre", "Ana Maria");
            Escribir("txtApellido", "Paz Rios");
            Escribir("txtContrasena", "clave");
            Escribir("txtDireccion", "Av. Quito 10");
            Escribir("txtTelefono", "0991111111");
            Control<Picker>("pickSexo").SelectedItem = "Femenino";
            Tocar("BtnGuardar");
        }

        /// <summary>
        /// Starts from a fresh login page each time, so the label checked afterwards reflects only
        /// this attempt.
        /// </summary>
        static void Entrar(string cedula, string contrasena)
        {
            Iniciar();
            Escribir("txtUsuario", cedula);
            Escribir("txtContrasena", contrasena);
            Tocar("btnEntrar");
        }

        /// <summary>
        /// Single throws when no tab, or more than one tab, carries that title.
        /// </summary>
        static void Pestana(string titulo)
        {
            var menu = (TabbedPage)Pantalla;
            menu.CurrentPage = menu.LogicalChildren.OfType<Page>().Single(p => p.Title == titulo);
        }

        /// <summary>
        /// The order is doctor, service, date, hour, then the tap. Setting the date alone can
        /// already raise an alert, as the Saturday case in AgendarTurno shows.
        /// </summary>
        static void Agendar(string medico, string servicio, DateTime fecha, string hora)
        {
            Control<Picker>("pickMedico").SelectedItem = medico;
            Control<Picker>("pickServicio").SelectedItem = servicio;
            Control<DatePicker>("pickFecha").Date = fecha;
            Control<Picker>("pickHora").SelectedItem = hora;
            Tocar("btnAgendar");
        }

        // Ninguna sesión queda abierta para la app que se inicie después.
        public void Dispose() => General.escribirArchivo("datos", "0000000000");

        [Fact]
        public void IniciarSesion()
        {
            // Registers first so that a user with this cedula and password exists.
            Registrar("1700000027");

            Entrar("", "clave");
            Assert.Equal("Ingrese su correo electrónico", Control<Label>("lb").Text);

            // A wrong password keeps the login page and makes the error label visible.
            Entrar("1700000027", "otra");
            Assert.Equal("Datos incorrectos. Verifique sus datos y vuelva a intentar.", Control<Label>("lb").Text);
            Assert.True(Control<Label>("lb").IsVisible);

            // On success the menu becomes the screen, and the cedula is written to "datos", where
            // App reads it at the next start.
            Entrar("1700000027", "clave");
            Assert.IsType<MenuPage>(Pantalla);
            Assert.Equal("1700000027", General.leerArchivo("datos"));
        }

        [Fact]
        public void Registrarse()
        {
            // This cedula passes the identity check. 1700000018 further down differs only in its
            // last digit and fails.
            Registrar("1700000019");
            Assert.Equal("Datos guardados, ya puede iniciar sesion", UltimaAlerta);
            Assert.IsType<cyroTia.Views.LoginPage>(Pantalla);
            // One registration creates two rows: a user with role 2, and a patient linked to it
            // through Cedula_usuario.
            Assert.Contains(new UsuarioLN().ListarUsuario(), u => u.Cedula == "1700000019" && u.Roles == 2 && u.Contrasena == "clave");
            Assert.Contains(new PacienteLN().ListarPaciente(), p => p.Cedula_usuario == "1700000019" && p.Nombre_paciente == "Ana Maria" && p.Sexo_paciente == "Femenino");

            Registrar("1700000019");
            Assert.Equal("Este usuario ya existe", UltimaAlerta);

            // After the rejection the registration page stays on screen, so the next lines edit
            // the same form.
            Registrar("1700000018");
            Assert.Equal("Cedula no válida", UltimaAlerta);

            // The cedula in the form is still the invalid one, yet the alert is about empty
            // fields. This shows the empty-field check runs before the cedula check.
            Escribir("txtNombre", "");
            Tocar("BtnGuardar");
            Assert.Equal("Llene los campos vacios", UltimaAlerta);
        }

        [Fact]
        public void AgendarTurno()
        {
            // Each test uses its own cedula so its rows don't collide with other tests' rows in
            // the shared database.
            Registrar("1700000035");
            Entrar("1700000035", "clave");

            // Choosing a doctor fills the department entry before anything is saved.
            Control<Picker>("pickMedico").SelectedItem = "Carlos Andres Perez Mora";
            Assert.Equal("Cardiologia", Control<Entry>("txtDepartamento").Text);

            Agendar("Carlos Andres Perez Mora", "Consulta general", Lunes, "08:00");
            Assert.Equal("Turno agendado. Puede revisar sus turnos en el historial.", UltimaAlerta);
            // A successful booking clears the form, which the empty department entry shows.
            Assert.Equal("", Control<Entry>("txtDepartamento").Text);
            // A turn stores ids rather than cedulas, so the patient id is looked up by cedula.
            // Doctor and service id 1 are expected to be the doctor and service chosen above.
            int paciente = new PacienteLN().ListarPaciente().Single(p => p.Cedula_usuario == "1700000035").Id_paciente;
            Assert.Contains(new TurnoLN().ListarTurno(), t => t.Id_paciente == paciente && t.Id_medico == 1 && t.Id_servicio == 1
                && t.Fecha == Lunes && t.Hora == "08:00" && t.Estado == "Pendiente");

            // The same doctor, date and hour with a different service is refused, so the slot
            // check does not take the service into account.
            Agendar("Carlos Andres Perez Mora", "Radiografia", Lunes, "08:00");
            Assert.Equal("Ya existe turno en esa hora", UltimaAlerta);

            // Cancel clears the selections, so booking right after it hits the missing-data alert.
            Tocar("btnCancelar");
            Tocar("btnAgendar");
            Assert.Equal("Ingrese los datos", UltimaAlerta);

            // A Saturday raises the alert as soon as it is set, and the picker falls back to
            // today.
            Control<DatePicker>("pickFecha").Date = Lunes.AddDays(5);
            Assert.Equal("Días no disponibles", UltimaAlerta);
            Assert.Equal(DateTime.Today, Control<DatePicker>("pickFecha").Date);
        }

        [Fact]
        public void VerHistorial()
        {
            Registrar("1700000043");
            Entrar("1700000043", "clave");
            // Two bookings with the same doctor on consecutive days. The later date must be listed
            // first.
            Agendar("Maria Jose Lopez Vega", "Control pediatrico", Lunes, "09:20");
            Agendar("Maria Jose Lopez Vega", "Consulta general", Lunes.AddDays(1), "10:00");

            Pestana("HISTORIAL");
            var lista = Control<ListView>("lista");
            // The list stays empty until it is refreshed; showing the tab does not load it.
            Assert.Empty(lista.ItemsSource);

            // The refresh loads this patient's turns, newest date first, with each row's text
            // already prefixed ("Medico: ", "Servicio: ") and the date formatted as dd/MM/yyyy.
            lista.SendRefreshing();
            var turnos = lista.ItemsSource.Cast<ListHistorialViewModel>().ToList();
            Assert.Equal(2, turnos.Count);
            Assert.Equal(Lunes.AddDays(1).ToString("dd/MM/yyyy"), turnos[0].FechaH);
            Assert.Equal("Medico: Maria Jose Lopez Vega", turnos[0].NombreM);
            Assert.Equal("Servicio: Consulta general", turnos[0].ServicioH);
            Assert.Equal("Hora: 10:00        Estado:Pendiente", turnos[0].HoraE);
            Assert.Equal(Lunes.ToString("dd/MM/yyyy"), turnos[1].FechaH);
        }

        [Fact]
        public void EditarMisDatos()
        {
            Registrar("1700000050");
            Entrar("1700000050", "clave");
            Pestana("Yo");
            // The tab is filled from the signed-in patient, and the cedula entry is disabled.
            Assert.Equal("1700000050", Control<Entry>("txtCedula").Text);
            Assert.Equal("Paz Rios", Control<Entry>("txtApellido").Text);
            Assert.False(Control<Entry>("txtCedula").IsEnabled);

            Tocar("btnEditar");
            Escribir("txtTelefono", "0987654321");
            Tocar("btnGuardar");
            Assert.Equal("Datos editados correctamente", UltimaAlerta);
            // The new phone number is checked in the database, not only on screen.
            Assert.Contains(new PacienteLN().ListarPaciente(), p => p.Cedula_usuario == "1700000050" && p.Telefono_paciente == "0987654321");

            Tocar("btnEditar");
            Escribir("txtNombre", "");
            Tocar("btnGuardar");
            // An empty field gets this tab's own message, which differs from the registration
            // form's.
            Assert.Equal("Complete los datos a editar", UltimaAlerta);

            // Logging out brings back the login page.
            Tocar("btnCerrarSesion");
            Assert.IsType<cyroTia.Views.LoginPage>(Pantalla);
        }

        [Fact]
        public void AbrirConSesionGuardada()
        {
            Registrar("1700000068");
            // Any value other than "0000000000" counts as a saved session. App then goes straight
            // to the menu and copies the value into CacheUsuario.
            General.escribirArchivo("datos", "1700000068");
            new App();
            Assert.IsType<MenuPage>(Pantalla);
            Assert.Equal("1700000068", CacheUsuario.Cedula);
        }

        /// <summary>
        /// Called statically, without building a page. Each valid id is paired with one that
        /// differs in a single digit and fails: the tenth digit for the ten-digit id and the first
        /// thirteen-digit id, and the ninth digit for the second thirteen-digit id.
        /// </summary>
        [Fact]
        public void VerificaIdentificacion_CedulaYRuc()
        {
            Assert.True(RegistrarPage.VerificaIdentificacion("1710034065"));
            Assert.False(RegistrarPage.VerificaIdentificacion("1710034066"));
            Assert.True(RegistrarPage.VerificaIdentificacion("1791234561001"));
            Assert.False(RegistrarPage.VerificaIdentificacion("1791234562001"));
            Assert.True(RegistrarPage.VerificaIdentificacion("1761234510001"));
            Assert.False(RegistrarPage.VerificaIdentificacion("1761234520001"));
        }
    }
}
