/*
 * Process-wide static fields holding the user set by a successful login.
 */
namespace Datos
{
    public static class CacheUsuario
    {
        public static string Cedula { get; set; }
        public static int Roles { get; set; }
        public static string Contrasena { get; set; }



    }
}
