/*
 * Booking page for an appointment. The constructor fills the doctor, service and hour pickers and
 * blocks past dates. Choosing a doctor shows that doctor's department. Weekend dates are reset to
 * today. The schedule button checks that every picker has a choice and that the slot is free, then
 * builds a new `Turnos` with status "Pendiente" and clears the form. Doctors and services are
 * matched back to records by their displayed text, so the picker labels must keep the format they
 * were built with.
 */
using Datos;
using Entidades;
using Logica;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Presentacion.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Turno : ContentPage
	{
        /// <summary>
        /// These logic objects live for the whole page and are reused by the event handlers. Other
        /// logic classes are created fresh on each call.
        /// </summary>
        TurnoLN turno = new TurnoLN();
        PacienteLN paciente = new PacienteLN();
        DepartamentoLN dep = new DepartamentoLN();
		public Turno ()
		{
			// Must run first, because it creates the pickers that the fill methods add items to.
			InitializeComponent ();
            llenar_PickHora();
            llenar_PickMedico();
            llenar_PickServicio();
            pickFecha.MinimumDate = DateTime.Now;
		}
        public void llenar_PickMedico()
        {
            MedicoLN MedicoLN = new MedicoLN();
            List<Medico> get_medicos = MedicoLN.ListarMedico();
            for (int x = 0; x < get_medicos.Count; x++)
            {
                pickMedico.Items.Add(get_medicos[x].Nombre_medico + " " + get_medicos[x].Apellido_medico);
            }
        }
        public void llenar_PickServicio()
        {
            ServicioLN ServicioLN = new ServicioLN();
            List<Servicio> get_servicios = ServicioLN.ListarServicio();
            for (int x = 0; x < get_servicios.Count; x++)
            {
                pickServicio.Items.Add(get_servicios[x].Nombre_servicio);
            }
        }
        public void llenar_PickHora()
        {
            // Fixed slots 40 minutes apart. The list skips from 11:20 to 12:40 and from 13:20 to
            // 14:40. The chosen string is stored as-is as the appointment hour.
            pickHora.Items.Add("08:00");
            pickHora.Items.Add("08:40");
            pickHora.Items.Add("09:20");
            pickHora.Items.Add("10:00");
            pickHora.Items.Add("10:40");
            pickHora.Items.Add("11:20");
            pickHora.Items.Add("12:40");
            pickHora.Items.Add("13:20");
            pickHora.Items.Add("14:40");
            pickHora.Items.Add("15:20");
        }
        private Medico obtenerMedico()
        {
            if (pickMedico.SelectedItem != null)
            {
                // Splits the label built in `llenar_PickMedico`. The first two words become the
                // first name and the next two the surname, so "Ana Maria Perez Lopez" gives "Ana
                // Maria" and "Perez Lopez". Returns null when nothing is selected or no doctor
                // matches exactly.
                string[] str = pickMedico.SelectedItem.ToString().Split(' ');

                string nombre = str[0] + " " + str[1];
                string apellido = str[2] + " " + str[3];

                return new MedicoLN().ListarMedico().Find(x =>
                x.Nombre_medico.Equals(nombre) && x.Apellido_medico.Equals(apellido));
            }
            return null;
        }

        private void txtDepartamento_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void pickMedico_SelectedIndexChanged(object sender, EventArgs e)
        {
            Medico med = obtenerMedico();

            // When the selection is cleared, for example by `vaciarDatos`, the department box is
            // emptied.
            if (med != null)
            {
                Departamento departamento = dep.ListarDepartamento().Find(x => x.Id_departamento== med.Id_departamento);
                txtDepartamento.Text = departamento.Nombre_departamento;
            }
            else
            {
                txtDepartamento.Text = "";
            }  
        }

        private void btnAgendar_Clicked(object sender, EventArgs e)
        {
            Medico med = obtenerMedico();
            // The date is not checked because the date picker always holds a value.
            if (ComprobarCampos())
            {
                // Only books when the logic layer reports no existing appointment for this date,
                // hour and doctor.
                if (turno.ComprobarTurno(pickFecha.Date, pickHora.SelectedItem.ToString(),med.Id_medico) == false)
                {
                    Servicio ser = new ServicioLN().ListarServicio().Find(x
                        => x.Nombre_servicio.Equals(pickServicio.SelectedItem.ToString()));

                    Paciente pac = paciente.ListarPaciente().Find(x => x.Cedula_usuario.Equals(CacheUsuario.Cedula));

                    // The new id is one more than the largest existing id. Ids 3 and 7 give 8, and
                    // an empty list gives 0 + 1 = 1. The patient is looked up by the cedula cached
                    // for the logged-in user.
                    if (turno.IngresarTurno(new Turnos(turno.ListarTurno().Select(x => x.Id_turno).DefaultIfEmpty(0).Max() + 1, pac.Id_paciente, med.Id_medico, ser.Id_servicio, pickFecha.Date, pickHora.SelectedItem.ToString(), "Pendiente")))
                    {
                        DisplayAlert("Mensaje", "Turno agendado. Puede revisar sus turnos en el historial.", "Aceptar");
                        vaciarDatos();
                    }
                    else
                    {
                        DisplayAlert("Mensaje", "Fallo al agendar el turno, revise sus datos.", "Aceptar");
                    }
                }
                else
                {
                    DisplayAlert("Mensaje", "Ya existe turno en esa hora", "Aceptar");
                }
            }
            else
            {
                DisplayAlert("Mensaje", "Ingrese los datos", "Aceptar");
            }
        }

        private bool ComprobarCampos()
        {
            return pickMedico.SelectedIndex != -1 && pickServicio.SelectedIndex != -1 &&
                pickHora.SelectedIndex!= -1;
        }

        private void pickFecha_DateSelected(object sender, DateChangedEventArgs e)
        {
            // The picked weekend date is replaced with today and an alert is shown, so the page
            // never keeps a Saturday or Sunday.
            if (e.NewDate.DayOfWeek == DayOfWeek.Saturday || e.NewDate.DayOfWeek == DayOfWeek.Sunday)
            {
                pickFecha.Date = DateTime.Now;
                DisplayAlert("Mensaje", "Días no disponibles", "Aceptar");
            }
        }
        private void vaciarDatos()
        {
            // Clearing the doctor fires `pickMedico_SelectedIndexChanged`, which empties the
            // department text.
            pickMedico.SelectedItem = null;
            pickServicio.SelectedItem = null;
            pickFecha.Date = DateTime.Now;
            pickHora.SelectedItem = null;
        }

        private void btnCancelar_Clicked(object sender, EventArgs e)
        {
            vaciarDatos();
        }
    }
}
