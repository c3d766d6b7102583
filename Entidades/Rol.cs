/*
 * Plain data holder for a role: numeric id, name and detail text.
 */
namespace Entidades
{
    public class Rol
    {
        public int Id_rol { get; set; }
        public string Nombre_rol { get; set; }
        public string Detalle_rol { get; set; }
    }
}
