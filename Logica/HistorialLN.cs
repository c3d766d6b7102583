/*
 * Forwards history lookups by cedula to a HistorialCD instance held by each HistorialLN object.
 */
using System.Collections.Generic;
using Entidades;
using Datos;

namespace Logica
{
    public class HistorialLN
    {
        private HistorialCD historialCD = new HistorialCD();

        public List<HistorialP> ListarHistorial(string cedula)
        {
            return historialCD.ListarHistorial(cedula);
        }    
        }
}
