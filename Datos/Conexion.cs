/*
 * Base class for the data-access classes: holds one fixed SQL Server connection string plus
 * connection and command fields that each subclass method reassigns.
 */
using System.Data.SqlClient;
using Entidades;

namespace Datos
{
    public class Conexion
    {

        protected SqlConnection connection;
        protected SqlCommand command;
        protected readonly string cadenaConexion = "Server = tcp:sqlserver.example,1433;Initial Catalog = PelneNor; Persist Security Info=False;User ID = app_user; Password=YOUR_PASSWORD; MultipleActiveResultSets=False;Encrypt=True;TrustServerCertificate=False;Connection Timeout = 30";
    }
}
