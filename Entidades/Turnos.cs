/*
 * Plain data holder for an appointment that refers to a patient, a doctor and a service by numeric
 * id, and keeps a date, a time and a state.
 */
using System;

namespace Entidades
{
    public class Turnos
    {
        public int Id_turno { get; set; }
        public int Id_paciente { get; set; }
        public int Id_medico { get; set; }
        public int Id_servicio { get; set; }
        public DateTime Fecha { get; set; }
        /// <summary>
        /// The time is kept as text, such as "08:00", separate from Fecha.
        /// </summary>
        public string Hora { get; set; }
        public string Estado { get; set; }

        /// <summary>
        /// Needed next to the full constructor for new Turnos() and object initializers.
        /// </summary>
        public Turnos()
        {
        }

        public Turnos(int id_turno, int id_paciente, int id_medico, int id_servicio, DateTime fecha, string hora, string estado)
        {
            Id_turno = id_turno;
            Id_paciente = id_paciente;
            Id_medico = id_medico;
            Id_servicio = id_servicio;
            Fecha = fecha;
            Hora = hora;
            Estado = estado;
        }
    }
}
