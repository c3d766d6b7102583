/*
 * Forwards turno insert, listing and check calls to a single TurnoCD instance per TurnoLN, adding
 * no validation of its own.
 */
using Datos;
using Entidades;
using System;
using System.Collections.Generic;

namespace Logica
{
    public class TurnoLN
    {
        private TurnoCD turCD = new TurnoCD();

        public bool IngresarTurno(Turnos p)
        {
            return turCD.IngresarTurno(p);
        }

        public List<Turnos> ListarTurno()
        {
            return turCD.ListarTurno();
        }
        /// <summary>
        /// The date, the hour (as a string) and the doctor id pass to TurnoCD unchanged.
        /// </summary>
        public bool ComprobarTurno(DateTime fecha, string hora, int id_med)
        {
            return turCD.ComprobarTurno(fecha, hora, id_med);
        }
     

    }
}
