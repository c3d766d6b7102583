/*
 * Delegates role listing to a RolCD instance created alongside each RolLN.
 */
using Datos;
using Entidades;
using System.Collections.Generic;

namespace Logica
{
    public class RolLN
    {
        private RolCD roCD = new RolCD();

        public List<Rol> ListarRol()
        {
            return roCD.ListarRol();
        }

    }
}
