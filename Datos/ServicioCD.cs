/*
 * Lists every SERVICIO row as a Servicio, using a connection opened for this call.
 */
using System;
using System.Data.SqlClient;
using Entidades;
using System.Collections.Generic;

namespace Datos
{
    public class ServicioCD : Conexion
    {

        public List<Servicio> ListarServicio()
        {
            List<Servicio> servicios = new List<Servicio>();
            using (connection = new SqlConnection(cadenaConexion))
            {
                connection.Open();
                using (command = new SqlCommand())
                {
                    command.Connection = connection;
                    command.CommandType = System.Data.CommandType.Text;
                    // Reads by position: id int, name string, cost decimal, diagnosis string. Any
                    // null in these columns makes the getter throw.
                    command.CommandText = "select * from SERVICIO";
                    SqlDataReader objDatos = command.ExecuteReader();
                    while (objDatos.Read())
                    {
                        servicios.Add(new Servicio()
                        {
                            Id_servicio = objDatos.GetInt32(0),
                            Nombre_servicio = objDatos.GetString(1),
                            Costo_servicio = Convert.ToDouble(objDatos.GetDecimal(2)),
                            Diagnostico = objDatos.GetString(3)
                        });
                    }
                }
            }
            // An empty table gives an empty list.
            return servicios;
        }
    }
}
