/*
 * Plain data holder for a service: id, name, double cost and diagnosis text.
 */
namespace Entidades
{
    public class Servicio
    {
        public int Id_servicio { get; set; }
        public string Nombre_servicio { get; set; }
        public double Costo_servicio { get; set; }
        public string Diagnostico { get; set; }
    }
}
