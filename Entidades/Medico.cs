/*
 * Plain data holder for a doctor: two numeric ids followed by personal text fields, with no
 * validation.
 */
namespace Entidades
{
    public class Medico
    {
        public int Id_medico { get; set; }
        /// <summary>
        /// Names a department by its number; nothing here checks that such a department exists.
        /// </summary>
        public int Id_departamento { get; set; }
        public string Cedula_usuario { get; set; }
        public string Nombre_medico { get; set; }
        public string Apellido_medico { get; set; }
        public string Direccion_medico { get; set; }
        public string Telefono_medico { get; set; }
        public string Sexo_medico { get; set; }
    }
}
