/*
 * Shows a popup list of cities, loaded through the view model's command each time the page
 * appears. Picking one copies its city and state into the record from App.db.FindOne(), saves it
 * and publishes it to Aplicativo's shared state. The popup then closes and the client list
 * reloads.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ElraTra.ViewModels;
using ElraTra.Models;
using ElraTra.Classes;
using Acr.UserDialogs;
using LiteDB;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Animations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElraTra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CidadesPage : PopupPage
    {
        CidadesViewModel vm;
        public CidadesPage()
        {
            InitializeComponent();

            BindingContext = vm = new CidadesViewModel();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            vm.ItensCommand.Execute(null);
        }

        private async void collectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsBusy)
                return;

            // IsBusy blocks re-entry, so a second selection during this handler returns at once.
            IsBusy = true;

            var current = e.CurrentSelection.FirstOrDefault() as Cidades;
            ((CollectionView)sender).SelectedItem = null;

            UserDialogs.Instance.Loading(
                title: "");

            await Task.Delay(500);

            // Any failure here is swallowed, such as a null current or a null stored record, and
            // the popup still closes and clients still reload.
            try
            {
                Cidades cl = App.db.FindOne();
                cl.Cidade = current.Cidade;
                cl.UF = current.UF;
                App.db.Update(cl);

                Aplicativo.Cidade = cl;
                Aplicativo.vm.CidadeSelecionada = cl.Descricao;
            } catch (Exception) { }

            await PopupNavigation.Instance.PopAsync(true);

            await Aplicativo.vm.ExecuteLoadClientesCommand();

            UserDialogs.Instance.Loading("").Hide();

            IsBusy = false;
        }

        /// <summary>
        /// Closes the popup without changing the city.
        /// </summary>
        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync(true);
        }
    }
}
