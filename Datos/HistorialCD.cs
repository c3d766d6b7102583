/*
 * Builds a patient's appointment history by joining TURNO with MEDICO, PACIENTE and SERVICIO,
 * filtered by the patient's cedula. It returns one HistorialP per appointment, with the text
 * labels already formatted by SQL.
 */
using System;
using System.Data.SqlClient;
using Entidades;
using System.Collections.Generic;

namespace Datos
{
    public class HistorialCD : Conexion
    {

        public List<HistorialP> ListarHistorial(string cedula)
        {
            try
            {
                List<HistorialP> turnosFut = new List<HistorialP>();

                using (connection = new SqlConnection(cadenaConexion))
                {
                    connection.Open();

                    using (command = new SqlCommand())
                    {
                        command.Connection = connection;
                        command.CommandType = System.Data.CommandType.Text;
                        // Columns 2–4 are built in SQL. Under SQL Server's default null
                        // concatenation, a null name, service, hora or estado makes the whole
                        // column null, and GetString then throws. Example: hora '08:30' yields
                        // 'Hora: 08:30        Estado:' followed directly by the estado text.
                        command.CommandText = "SELECT TURNO.fecha, 'Medico: '+MEDICO.nombre_medico+' '+MEDICO.apellido_medico,'Servicio: '+SERVICIO.nombre_servicio,'Hora: '+TURNO.hora+'        Estado:'+TURNO.estado FROM MEDICO INNER JOIN TURNO ON MEDICO.id_medico = TURNO.id_medico INNER JOIN PACIENTE ON TURNO.id_paciente = PACIENTE.id_paciente INNER JOIN SERVICIO ON TURNO.id_servicio = SERVICIO.id_servicio where PACIENTE.cedula_usuario = @cedula_usuario";
                        // The cedula is sent as a parameter value, and a cedula with no
                        // appointments gives an empty list.
                        command.Parameters.AddWithValue("@cedula_usuario", cedula);
                        SqlDataReader objDatos = command.ExecuteReader();

                        while (objDatos.Read())
                        {
                            turnosFut.Add(new HistorialP()
                            {
                                Fecha = objDatos.GetDateTime(0),
                                Nombre_me = objDatos.GetString(1),
                                Nombre_ser = objDatos.GetString(2),
                                Hora_estado = objDatos.GetString(3)
                            });

                        }

                    }
                }

                return turnosFut;

            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
