/*
 * Handles data access for PACIENTE rows: inserting a patient, listing all patients and updating a
 * patient's contact data. Each method opens its own connection, reassigns the inherited connection
 * and command fields, runs one SQL statement, and disposes both before returning. The write
 * methods report success as whether at least one row was affected.
 */
using System;
using System.Data.SqlClient;
using Entidades;
using System.Collections.Generic;

namespace Datos
{
    public class PacienteCD : Conexion
    {
        public Boolean IngresarPaciente(Paciente p)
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
                        // The insert lists no column names, so the seven values must match the
                        // table's column order, and the id is supplied by the caller rather than
                        // generated here.
                        command.CommandText = "insert into PACIENTE values (@id_paciente, @cedula_usuario, @nombre_paciente,@apellido_paciente, @direccion_paciente, @telefono_paciente, @sexo_paciente) ";
                        command.Parameters.AddWithValue("@id_paciente", p.Id_paciente);
                        command.Parameters.AddWithValue("@cedula_usuario", p.Cedula_usuario);
                        command.Parameters.AddWithValue("@nombre_paciente", p.Nombre_paciente);
                        command.Parameters.AddWithValue("@apellido_paciente", p.Apellido_paciente);
                        command.Parameters.AddWithValue("@direccion_paciente", p.Direccion_paciente);
                        command.Parameters.AddWithValue("@telefono_paciente", p.Telefono_paciente);
                        command.Parameters.AddWithValue("@sexo_paciente", p.Sexo_paciente);

                        // Example: a successful single-row insert affects 1 row, so this returns
                        // true. A duplicate key or constraint violation surfaces as a SqlException
                        // rather than false.
                        return command.ExecuteNonQuery() > 0;
                    }
                }
            }
            catch (Exception)
            {
                // Rethrows unchanged, preserving the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Reads every patient by column position, so columns 1–6 must be non-null strings or
        /// GetString throws.
        /// </summary>
        public List<Paciente> ListarPaciente()
        {
            List<Paciente> p = new List<Paciente>();
            using (connection = new SqlConnection(cadenaConexion))
            {
                connection.Open();
                using (command = new SqlCommand())
                {
                    command.Connection = connection;
                    command.CommandType = System.Data.CommandType.Text;
                    command.CommandText = "Select * From PACIENTE";
                    SqlDataReader objDatos = command.ExecuteReader();
                    while (objDatos.Read())
                    {
                        p.Add(new Paciente()
                        {
                            Id_paciente = objDatos.GetInt32(0),
                            Cedula_usuario = objDatos.GetString(1),
                            Nombre_paciente = objDatos.GetString(2),
                            Apellido_paciente = objDatos.GetString(3),
                            Direccion_paciente = objDatos.GetString(4),
                            Telefono_paciente = objDatos.GetString(5),
                            Sexo_paciente = objDatos.GetString(6)

                        });
                    }
                }
            }
            // An empty table gives an empty list.
            return p;
        }

        public Boolean ActualizarPaciente(Paciente p)
        {
            using (connection = new SqlConnection(cadenaConexion))
            {
                connection.Open();
                using (command = new SqlCommand())
                {
                    command.Connection = connection;
                    command.CommandType = System.Data.CommandType.Text;
                    // Rows are matched by cedula_usuario, not by id, so every patient sharing that
                    // cedula is updated. The id, cedula and sexo columns are left untouched.
                    command.CommandText = "update PACIENTE set nombre_paciente= @nombre_paciente, apellido_paciente=@apellido_paciente, direccion_paciente=@direccion_paciente,telefono_paciente=@telefono_paciente where cedula_usuario=@cedula_usuario";
                    command.Parameters.AddWithValue("@cedula_usuario", p.Cedula_usuario);
                    command.Parameters.AddWithValue("@nombre_paciente", p.Nombre_paciente);
                    command.Parameters.AddWithValue("@apellido_paciente", p.Apellido_paciente);
                    command.Parameters.AddWithValue("@direccion_paciente", p.Direccion_paciente);
                    command.Parameters.AddWithValue("@telefono_paciente", p.Telefono_paciente);

                    // Returns false when no patient has that cedula, and true when one or more
                    // rows were updated.
                    return command.ExecuteNonQuery() > 0;
                }

            }
        }

    }

}
