/*
 * Plain data holder for a login: id string, numeric role and password text.
 */
namespace Entidades
{
    public class Usuario
    {
        public string Cedula { get; set; }
        public int Roles { get; set; }
        public string Contrasena { get; set; }
    }
}
