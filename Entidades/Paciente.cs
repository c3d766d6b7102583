/*
 * Plain data holder for a patient, created either empty and then filled through its properties, or
 * in one call that sets every field.
 */
namespace Entidades
{
    public class Paciente
    {
        public int Id_paciente { get; set; }
        public string Cedula_usuario { get; set; }
        public string Nombre_paciente { get; set; }
        public string Apellido_paciente { get; set; }
        public string Direccion_paciente { get; set; }
        public string Telefono_paciente { get; set; }
        public string Sexo_paciente { get; set; }

        /// <summary>
        /// Declaring the full constructor removes the implicit parameterless one, so this one is
        /// needed for new Paciente() and for object initializers.
        /// </summary>
        public Paciente()
        {
        }

        /// <summary>
        /// Copies each argument into the property of the same name, in order, with no null or
        /// format checks.
        /// </summary>
        public Paciente(int id_paciente, string cedula_usuario, string nombre_paciente, string apellido_paciente,
            string direccion_paciente, string telefono_paciente, string sexo_paciente)
        {
            Id_paciente = id_paciente;
            Cedula_usuario = cedula_usuario;
            Nombre_paciente = nombre_paciente;
            Apellido_paciente = apellido_paciente;
            Direccion_paciente = direccion_paciente;
            Telefono_paciente = telefono_paciente;
            Sexo_paciente = sexo_paciente;
        }
    }
}
