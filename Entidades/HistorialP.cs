/*
 * Plain data holder with a date and three text fields, all read and set through public properties.
 */
using System;

namespace Entidades
{
    public class HistorialP
    {
        public DateTime Fecha { get; set; }
        public string Nombre_me { get; set; }
        public string Nombre_ser { get; set; }
        public string Hora_estado { get; set; }
    }
}
