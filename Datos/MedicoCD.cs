/*
 * Loads every MEDICO row into Medico objects over a connection opened and disposed within the
 * call.
 */
using System;
using System.Data.SqlClient;
using Entidades;
using System.Collections.Generic;

namespace Datos
{
    public class MedicoCD : Conexion
    {

        public List<Medico> ListarMedico()
        {
            try
            {
                List<Medico> medicos = new List<Medico>();

                using (connection = new SqlConnection(cadenaConexion))
                {
                    connection.Open();

                    using (command = new SqlCommand())
                    {
                        command.Connection = connection;
                        command.CommandType = System.Data.CommandType.Text;
                        // Columns are read by ordinal, so the table must keep this order: two
                        // ints, then six non-null strings. A null in any of them makes GetString
                        // throw and aborts the whole list.
                        command.CommandText = "select * from MEDICO";

                        SqlDataReader objDatos = command.ExecuteReader();

                        while (objDatos.Read())
                        {
                            // Id_departamento holds only the raw foreign key, and no department
                            // row is loaded.
                            medicos.Add(new Medico()
                            {
                                Id_medico = objDatos.GetInt32(0),
                                Id_departamento = objDatos.GetInt32(1),
                                Cedula_usuario = objDatos.GetString(2),
                                Nombre_medico = objDatos.GetString(3),
                                Apellido_medico = objDatos.GetString(4),
                                Direccion_medico = objDatos.GetString(5),
                                Telefono_medico = objDatos.GetString(6),
                                Sexo_medico = objDatos.GetString(7)

                            });

                        }

                    }
                }

                // Returns an empty list when the table has no rows.
                return medicos;

            }
            catch (Exception)
            {
                // Rethrows unchanged, so the try/catch does not alter the exception or its stack
                // trace.
                throw;
            }
        }
    }
}
