/*
 * Delegates user creation, login checks and listing to one UsuarioCD instance per UsuarioLN, with
 * no logic of its own.
 */
using System.Collections.Generic;
using Entidades;
using Datos;

namespace Logica
{
    public class UsuarioLN
    {
        private UsuarioCD usuarioCD = new UsuarioCD();

        public bool IngresarUsuario(Usuario u)
        {
            return usuarioCD.IngresarUsuario(u);
        }

        /// <summary>
        /// Maps onto UsuarioCD.VerificarLogin; the credentials are passed on exactly as received.
        /// </summary>
        public bool ComprobarLogin(string cedula, string contrasena)
        {
            return usuarioCD.VerificarLogin(cedula, contrasena);
        }

        public List<Usuario> ListarUsuario()
        {
            return usuarioCD.ListarUsuario();
        }
    }
}
