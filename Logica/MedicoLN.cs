/*
 * Hands medico listing requests directly to a MedicoCD instance created with each MedicoLN.
 */
using Entidades;
using Datos;
using System.Collections.Generic;

namespace Logica
{
    public class MedicoLN
    {
        private MedicoCD medicoCD = new MedicoCD();

        public List<Medico> ListarMedico()
        {
            return medicoCD.ListarMedico();
        }

    }
}
