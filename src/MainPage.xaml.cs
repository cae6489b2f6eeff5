/*
 * Runs the app's main page: the constructor creates the view model, shares it through
 * Aplicativo.vm, binds it and wires the search bar. Each time the page appears, it reloads the
 * banner and the unfiltered client list, and opens the city popup while the city still holds its
 * placeholder text. Size changes show the banner only in portrait and resize the iOS header.
 * Picking a shop opens its site in the browser, and tapping opens the city popup, with IsBusy
 * stopping these two handlers from running twice at once.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;
using ElraTra.ViewModels;
using Rg.Plugins.Popup.Services;
using ElraTra.Views;
using ElraTra.Controlls;
using System.Threading.Tasks;
using ElraTra.Classes;
using Acr.UserDialogs;
using ElraTra.Models;
using Xamarin.Essentials;

namespace ElraTra
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [DesignTimeVisible(false)]
    public partial class MainPage : ContentPage
    {
        bool ajustandoLayout;

        public MainPage()
        {
            InitializeComponent();
            Shell.SetNavBarIsVisible(this, false);
            var vm = new MainPageViewModel();
            // The other handlers read the view model through Aplicativo.vm rather than
            // BindingContext, so it must be stored here before they run.
            Aplicativo.vm = vm;
            BindingContext = vm;
            SearchBarCliente();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Both loads are queued on the main thread and not awaited, so OnAppearing reaches the
            // city check before they finish.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Aplicativo.vm.ExecuteLoadBannerCommand();
            });
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Clears the filter left by an earlier search, so returning to the page lists
                // every client again.
                Aplicativo.vm.FiltroCliente = "";
                await Aplicativo.vm.ExecuteLoadClientesCommand();
            });
            if (Aplicativo.Cidade.Cidade.Equals("Qual sua cidade?"))
            {
                await PopupNavigation.Instance.PushAsync(new CidadesPage(), true);
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            // Guards against re-entry while layout runs; kept apart from IsBusy, which the tap
            // handlers hold, so a size change during a tap still lays the page out.
            if (ajustandoLayout)
            {
                return;
            }
            ajustandoLayout = true;
            base.OnSizeAllocated(width, height);
            // For example, 400x800 is portrait: the iOS header is 160 high and the banner is
            // shown; at 800x400 the header is 135 and the banner is hidden.
            bool isVertical = height > width;
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                Topo.HeightRequest = isVertical ? 160 : 135;
                imageLogo.Margin = isVertical ? new Thickness(0, 40, 0, 10) : new Thickness(0, 15, 0, 10);
            }
            Aplicativo.vm.ExibirBanner = isVertical;
            Aplicativo.vm.NotificarExibirBanner();
            ajustandoLayout = false;
        }

        void SearchBarCliente()
        {
            searchBarClientes.SearchCommand = new Command(async () =>
            {
                UserDialogs.Instance.Loading();
                await Task.Delay(500);
                Aplicativo.vm.FiltroCliente = searchBarClientes.Text;
                await Aplicativo.vm.ExecuteLoadClientesCommand();
                // Only the box is cleared; the filter stays in FiltroCliente until OnAppearing
                // resets it.
                searchBarClientes.Text = string.Empty;
                UserDialogs.Instance.Loading().Hide();
            });
        }

        async void CollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsBusy || e.CurrentSelection.Count == 0)
            {
                return;
            }
            IsBusy = true;
            var dados = e.CurrentSelection.FirstOrDefault() as Dados;
            ((CollectionView)sender).SelectedItem = null;
            try
            {
                // A null UrlSite throws here and lands in the catch, so a shop without a
                // usable site shows the "coming soon" alert instead of crashing.
                if(!dados.UrlSite.Contains("http"))
                {
                    dados.UrlSite = "https://" + dados.UrlSite;
                }
                await Browser.OpenAsync(dados.UrlSite);
            }
            catch (Exception)
            {
                await DisplayAlert("elratra", "Em breve esta loja estará disponível.", "OK");
            }
            finally
            {
                IsBusy = false;
            }
        }

        async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            await PopupNavigation.Instance.PushAsync(new CidadesPage(), true);
            IsBusy = false;
        }
    }
}
