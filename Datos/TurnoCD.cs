/*
 * Handles data access for TURNO appointments: inserting one, asking a stored procedure whether a
 * date, hour and doctor combination returns rows, and listing all appointments. Each call opens
 * its own connection and reassigns the inherited connection and command fields, so those fields
 * only hold live objects during one method.
 */
using System;
using System.Data.SqlClient;
using Entidades;
using System.Collections.Generic;

namespace Datos
{
    public class TurnoCD : Conexion
    {
        public Boolean IngresarTurno(Turnos t)
        {
            using (connection = new SqlConnection(cadenaConexion))
            {
                connection.Open();
                using (command = new SqlCommand())
                {
                    command.Connection = connection;
                    command.CommandType = System.Data.CommandType.Text;
                    // There is no column list, so the seven values must follow the TURNO column
                    // order, and the id comes from the caller.
                    command.CommandText = "insert into TURNO values (@id_turno, @id_paciente, @id_medico,@id_servicio, @fecha, @hora, @estado) ";
                    command.Parameters.AddWithValue("@id_turno", t.Id_turno);
                    command.Parameters.AddWithValue("@id_paciente", t.Id_paciente);
                    command.Parameters.AddWithValue("@id_medico", t.Id_medico);
                    command.Parameters.AddWithValue("@id_servicio", t.Id_servicio);
                    command.Parameters.AddWithValue("@fecha", t.Fecha);
                    command.Parameters.AddWithValue("@hora", t.Hora);
                    command.Parameters.AddWithValue("@estado", t.Estado);

                    // Returns true when a row was inserted. Key or constraint violations throw a
                    // SqlException instead of returning false.
                    return command.ExecuteNonQuery() > 0;
                }
            }
        }


        /// <summary>
        /// hora is passed as a string, matching the string Hora column that ListarTurno reads.
        /// </summary>
        public Boolean ComprobarTurno(DateTime fecha, string hora, int id_med)
        {
            using (connection = new SqlConnection(cadenaConexion))
            {
                connection.Open();
                using (command = new SqlCommand())
                {
                    command.Connection = connection;
                    // Runs a stored procedure, so the parameter names must match the procedure's
                    // declared parameters.
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    command.CommandText = "PA_ValidarTurno";
                    command.Parameters.AddWithValue("@fecha", fecha);
                    command.Parameters.AddWithValue("@hora", hora);
                    command.Parameters.AddWithValue("@id_medico", id_med);

                    // Returns true when the procedure's first result set contains at least one
                    // row. The row contents are never read.
                    return command.ExecuteReader().HasRows;

                }
            }
        }


        public List<Turnos> ListarTurno()
        {
            List<Turnos> tu = new List<Turnos>();
            using (connection = new SqlConnection(cadenaConexion))
            {
                connection.Open();
                using (command = new SqlCommand())
                {
                    command.Connection = connection;
                    command.CommandType = System.Data.CommandType.Text;
                    // Columns are read by position: four ints, a date, then hora and estado as
                    // non-null strings.
                    command.CommandText = "Select * From TURNO";
                    SqlDataReader objDatos = command.ExecuteReader();
                    while (objDatos.Read())
                    {
                        tu.Add(new Turnos()
                        {
                            Id_turno = objDatos.GetInt32(0),
                            Id_paciente = objDatos.GetInt32(1),
                            Id_medico = objDatos.GetInt32(2),
                            Id_servicio = objDatos.GetInt32(3),
                            Fecha = objDatos.GetDateTime(4),
                            Hora = objDatos.GetString(5),
                            Estado = objDatos.GetString(6)

                        });
                    }
                }
            }
            return tu;

        }


    }



}
