/*
 * Returns every ROL row as a Rol object, reading each over a connection opened and disposed within
 * the call.
 */
using Entidades;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace Datos
{
    public class RolCD : Conexion
    {
        public List<Rol> ListarRol()
        {
            List<Rol> roles = new List<Rol>();
            using (connection = new SqlConnection(cadenaConexion))
            {
                connection.Open();
                using (command = new SqlCommand())
                {
                    command.Connection = connection;
                    command.CommandType = System.Data.CommandType.Text;
                    // Reads by position: column 0 must be an int, and columns 1 and 2 non-null
                    // strings, otherwise the getters throw.
                    command.CommandText = "select * from ROL";
                    SqlDataReader objDatos = command.ExecuteReader();
                    while (objDatos.Read())
                    {
                        roles.Add(new Rol()
                        {
                            Id_rol = objDatos.GetInt32(0),
                            Nombre_rol = objDatos.GetString(1),
                            Detalle_rol = objDatos.GetString(2)
                        });
                    }
                }
            }
            // A table with no roles yields an empty list.
            return roles;
        }
    }
}
