/*
 * Reads every DEPARTAMENTO row into a list of Departamento objects, opening and disposing its own
 * connection on each call.
 */
using System;
using System.Data.SqlClient;
using Entidades;
using System.Collections.Generic;

namespace Datos
{
    public class DepartamentoCD : Conexion
    {

        public List<Departamento> ListarDepartamento()
        {
            try
            {
                List<Departamento> departamentos = new List<Departamento>();

                using (connection = new SqlConnection(cadenaConexion))
                {
                    connection.Open();

                    using (command = new SqlCommand())
                    {
                        command.Connection = connection;
                        command.CommandType = System.Data.CommandType.Text;
                        // select * is read by position, so the table's first three columns must be
                        // an int id followed by two non-null strings, or GetInt32/GetString throw.
                        command.CommandText = "select * from DEPARTAMENTO";

                        SqlDataReader objDatos = command.ExecuteReader();

                        while (objDatos.Read())
                        {
                            departamentos.Add(new Departamento()
                            {
                                Id_departamento = objDatos.GetInt32(0),
                                Nombre_departamento = objDatos.GetString(1),
                                Extension = objDatos.GetString(2)

                            });

                        }

                    }
                }

                // An empty table gives an empty list rather than null.
                return departamentos;

            }
            catch (Exception)
            {
                // Rethrows the caught exception unchanged, so callers get the original error and
                // stack trace.
                throw;
            }
        }
    }
}
