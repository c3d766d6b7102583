namespace Presentacion.Views
{
	using System;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	
	
	[global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class Historial : global::Xamarin.Forms.ContentPage
	{
		
		public Historial()
		{
			this.InitializeComponent();
			this.BindingContext = new Presentacion.ListPageViewModel.ListHistorialPageViewModel(Datos.CacheUsuario.Cedula);
		}
		
		private void ListView_Refreshing(object sender, System.EventArgs e)
		{
			lista.RefreshCommand = new Command(() =>
		{
			this.BindingContext = new Presentacion.ListPageViewModel.ListHistorialPageViewModel(Datos.CacheUsuario.Cedula);
		});
			
			lista.IsRefreshing = false;
		}
	}
}
