/*
 * Shows a history page bound to a view model built from the cached user's Cedula; the refresh
 * handler installs a command that rebuilds that view model.
 */
namespace Presentacion.Views
{
	using System;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	using Presentacion.ListPageViewModel;
	
	
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Historial : ContentPage
	{
		
		public Historial()
		{
			InitializeComponent();
			BindingContext = new ListHistorialPageViewModel(Datos.CacheUsuario.Cedula);
		}
		
		private void ListView_Refreshing(object sender, EventArgs e)
		{
			lista.RefreshCommand = new Command(() =>
		{
			BindingContext = new ListHistorialPageViewModel(Datos.CacheUsuario.Cedula);
		});
			
			// Ends the refresh indicator right after the command is set.
			lista.IsRefreshing = false;
		}
	}
}
