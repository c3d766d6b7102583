/*
 * Handles data access for USUARIO: inserting a user, checking a login and listing all users.
 * VerificarLogin also writes the matched row into the static CacheUsuario, which is shared
 * process-wide state. Callers should read that cache only after VerificarLogin returns true.
 */
using Entidades;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace Datos
{
    public class UsuarioCD : Conexion
    {
        public Boolean IngresarUsuario(Usuario u)
        {
            try
            {
                using (connection = new SqlConnection(cadenaConexion))
                {
                    connection.Open();
                    using (command = new SqlCommand())
                    {
                        command.Connection = connection;
                        command.CommandType = System.Data.CommandType.Text;
                        // There is no column list, so the values must follow USUARIO's column
                        // order of cedula, role id and password.
                        command.CommandText = "Insert into USUARIO values (@cedula_usuario,@id_rol,@contrasena)";
                        command.Parameters.AddWithValue("@Cedula_usuario", u.Cedula);
                        command.Parameters.AddWithValue("@id_rol", u.Roles);
                        command.Parameters.AddWithValue("@contrasena", u.Contrasena);

                        // Returns true when the row was inserted. A key or constraint violation
                        // throws rather than returning false.
                        return command.ExecuteNonQuery() > 0;

                    }
                }
            }
            catch (Exception)
            {
                // Rethrows unchanged, keeping the original stack trace.
                throw;
            }
        }
        public Boolean VerificarLogin(string ced, string contrasena)
        {
            using (connection = new SqlConnection(cadenaConexion))
            {
                connection.Open();

                using (command = new SqlCommand())
                {
                    command.Connection = connection;
                    command.CommandType = System.Data.CommandType.Text;
                    // Only rows with id_rol 2 match, so users with any other role fail this login
                    // even with correct credentials.
                    command.CommandText = "select * from USUARIO where cedula_usuario=@cedula_usuario and contrasena=@contrasena and id_rol=2";
                    command.Parameters.AddWithValue("@cedula_usuario", ced);
                    command.Parameters.AddWithValue("@contrasena", contrasena);

                    SqlDataReader objDatos = command.ExecuteReader();
                    // If several rows match, the loop leaves the last one in the cache. With no
                    // match, the cache keeps whatever it held before.
                    if (objDatos.HasRows)
                    {
                        while (objDatos.Read())
                        {
                            CacheUsuario.Cedula = objDatos.GetString(0);
                            CacheUsuario.Roles = objDatos.GetInt32(1);
                            CacheUsuario.Contrasena = objDatos.GetString(2);
                        }

                    }
                    // HasRows is still valid after reading, so this reports whether any row
                    // matched.
                    return objDatos.HasRows;

                }
            }
        }

        public List<Usuario> ListarUsuario()
        {
            List<Usuario> u = new List<Usuario>();
            using (connection = new SqlConnection(cadenaConexion))
            {
                connection.Open();
                using (command = new SqlCommand())
                {
                    command.Connection = connection;
                    command.CommandType = System.Data.CommandType.Text;
                    command.CommandText = "Select * From USUARIO";
                    // Reads by position (cedula, role id, password), in the same order
                    // IngresarUsuario inserts them.
                    SqlDataReader objDatos = command.ExecuteReader();
                    while (objDatos.Read())
                    {
                        u.Add(new Usuario()
                        {
                            Cedula = objDatos.GetString(0),
                            Roles = objDatos.GetInt32(1),
                            Contrasena = objDatos.GetString(2),

                        });
                    }
                }
            }
            // An empty table gives an empty list.
            return u;

        }

    }

}
