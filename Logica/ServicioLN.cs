/*
 * Returns the service list by delegating to a ServicioCD instance held for the lifetime of each
 * ServicioLN.
 */
using System.Collections.Generic;
using Entidades;
using Datos;

namespace Logica
{
    public class ServicioLN
    {
        private ServicioCD serCD = new ServicioCD();

        public List<Servicio> ListarServicio()
        {
            return serCD.ListarServicio();
        }

       
       
    }
}
