/*
 * Exposes insert, list and update operations for patients, each delegating unchanged to the one
 * PacienteCD instance created with the PacienteLN object.
 */
using Datos;
using Entidades;
using System.Collections.Generic;

namespace Logica
{
    public class PacienteLN
    {
        private PacienteCD pacienteCD = new PacienteCD();

        /// <summary>
        /// The bool comes straight from PacienteCD; no checks happen at this layer.
        /// </summary>
        public bool IngresarPaciente(Paciente p)
        {
            return pacienteCD.IngresarPaciente(p);
        }

        public List<Paciente> ListarPaciente()
        {
            return pacienteCD.ListarPaciente();
        }

        public bool ActualizarPaciente(Paciente p)
        {
            return pacienteCD.ActualizarPaciente(p);
        }

    }
}
