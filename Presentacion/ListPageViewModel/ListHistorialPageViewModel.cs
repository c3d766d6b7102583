/*
 * Loads the history records for one identifier and sorts them oldest first. It then rebuilds them
 * as display rows with text fields, inserting each at the front so the bound list shows the newest
 * first.
 */
using Entidades;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Presentacion.ListViewModel;
using Logica;

namespace Presentacion.ListPageViewModel
{
    public class ListHistorialPageViewModel
    {
        public ObservableCollection<ListHistorialViewModel> HistorialList { get; set; }
        List<HistorialP> listHistorial;


        public ListHistorialPageViewModel(String cedula)
        {            
             // Built once in the constructor; nothing here refreshes the collection afterwards.
             listHistorial = new HistorialLN().ListarHistorial(cedula).OrderBy(x => x.Fecha).ToList();
             HistorialList = new ObservableCollection<ListHistorialViewModel>();
            for (int i = 0; i < listHistorial.Count; i++)
            {
                // Front insertion reverses the ascending sort: records dated 01/01 then 05/01 end
                // up as 05/01, 01/01.
                HistorialList.Insert(0, new ListHistorialViewModel{FechaH = listHistorial[i].Fecha.ToString("dd/MM/yyyy"), NombreM = listHistorial[i].Nombre_me,ServicioH = listHistorial[i].Nombre_ser,HoraE = listHistorial[i].Hora_estado  });

            }
        }
    }
}
