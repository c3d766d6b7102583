/*
 * Passes department listing requests straight through to a DepartamentoCD instance owned by each
 * DepartamentoLN object.
 */
using System.Collections.Generic;
using Entidades;
using Datos;

namespace Logica
{
    public class DepartamentoLN
    {
        private DepartamentoCD depaCD = new DepartamentoCD();

        public List<Departamento> ListarDepartamento()
        {
            return depaCD.ListarDepartamento();
        }
    }
}
