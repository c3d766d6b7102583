using System;
using Android.App;
using Android.Content;
using Android.Net;
using Java.Net;
using System.Threading.Tasks;

namespace blog.qualario.com
{
    /// <summary>
    /// Single shared instance through Instance; the private constructor keeps other code from
    /// creating more.
    /// </summary>
    public class ErrorConexion
    {
        // Instancia estatica de clase
        public static ErrorConexion Instance = new ErrorConexion();
        private ErrorConexion()
        {
            // constructor privado para evitar instancias multiples
        }

        // Propiedad que verifica la conexion
        public bool IsConnected
        {
            // ActiveNetworkInfo is null when no network is active, so null counts as disconnected.
            // This says nothing about whether a given server answers.
            get
            {
                //Creo y pido una instancia a ConnectivityManager que pregunta el estado de conexion
                var connectivityManager = (ConnectivityManager)Application.Context.GetSystemService(Android.Content.Context.ConnectivityService);
                //Pido a mi connectivityManager la instancia de conexion activa.
                var networkInfo = connectivityManager.ActiveNetworkInfo;
                //return final
                return (networkInfo != null) && (networkInfo.IsConnected);
            }
        }
        //Metodo para verificar si existen datos disponibles
        public async Task<Boolean> IsRemoteReachable(String url)
        {
            // Any failure, including a malformed url, a refused connection or the 3000 ms connect
            // timeout, yields false instead of throwing. Only the connect step is checked; nothing
            // is read.
            try
            {
                // cargo el url 
                Java.Net.URL url1 = new Java.Net.URL(url);
                //Abro conexión con el servidor
                URLConnection urlConnection = url1.OpenConnection();
                //Establezco el tiempo en milisegundos para cancelar la conexión
                urlConnection.ConnectTimeout = 3000;
                //Abro conexión Async 
                await urlConnection.ConnectAsync();
                //hay datos
                return true;
            }
            catch (System.Exception)
            {
                //No hay datos disponibles en la fuente de datos
                return false;
            }
        }


    }
}
