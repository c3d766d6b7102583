/*
 * Plain data holder for a department: numeric id, name and extension.
 */
namespace Entidades
{
    public class Departamento
    {
        public int Id_departamento { get; set; }
        public string Nombre_departamento { get; set; }
        public string Extension { get; set; }
    }
}
