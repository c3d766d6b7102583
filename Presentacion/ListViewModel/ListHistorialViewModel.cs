/*
 * Holds one history row as preformatted strings ready for display binding.
 */
namespace Presentacion.ListViewModel
{
    public class ListHistorialViewModel
    {
        public string FechaH { get; set; }
        public string NombreM { get; set; }
        public string ServicioH { get; set; }
        public string HoraE { get; set; }
    }
}
