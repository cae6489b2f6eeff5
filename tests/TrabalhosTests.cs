/*
 * Drives the app end to end. Each test starts it on a new temporary folder, opens the shop
 * directory from the web page, and acts on controls found by name. It then polls until the
 * asynchronous loads from the local API show up. Console output is captured so that browser
 * openings and alerts printed by the Forms host can be checked as text.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ElraTra.Classes;
using ElraTra.Controlls;
using ElraTra.Models;
using ElraTra.ViewModels;
using ElraTra.Views;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

namespace ElraTra.Testes
{
    /// <summary>
    /// The app's jobs, run as the start runs them, against the API stand-in that tests/run.sh
    /// serves. They share the app's static state, so they stay in this one class.
    /// </summary>
    public class TrabalhosTests
    {
        /// <summary>
        /// Collects everything written to Console during one test. xUnit creates a new instance for
        /// each test, so each test starts with empty output.
        /// </summary>
        private readonly StringWriter saida = new StringWriter();

        public TrabalhosTests()
        {
            Console.SetOut(saida);
            Aplicativo.UrlApi = "http://127.0.0.1:5080/";
            // Popups left open by an earlier test would stay on the shared singleton stack.
            // Emptying it lets ListaDeCidades expect exactly one popup.
            while (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync();
            }
            // Init returns early after its first call, so running it before every test is
            // harmless.
            Forms.Init();
        }

        private static string NovaPasta()
        {
            // A fresh folder on each call gives each start its own database file with no stored
            // city.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        }

        private static WebViewPage Iniciar(string pasta)
        {
            Forms.LoadApplication(new App(pasta));
            return (WebViewPage)Application.Current.MainPage;
        }

        private static MainPage AbrirLojas(WebViewPage web)
        {
            // The click handler pushes MainPage modally, and the host's ModalPushed handler then
            // lays it out and sends Appearing before the stack is read.
            web.FindByName<Button>("botaoLojas").SendClicked();
            return (MainPage)web.Navigation.ModalStack.Last();
        }

        private static async Task<MainPage> AbrirLojasDeCampinas()
        {
            var web = Iniciar(NovaPasta());
            // Stored before the shop page opens, so MainPageViewModel's constructor finds Campinas
            // instead of storing the placeholder. The API answers three Campinas shops.
            App.db.Insert(new Cidades { Id = 1, Cidade = "Campinas", UF = "SP" });
            var page = AbrirLojas(web);
            await Esperar(() => Lojas(page).Length == 3);
            return page;
        }

        private static async Task Esperar(Func<bool> condicao)
        {
            // Polls every 50 ms and fails after 200 tries, which is about 10 seconds.
            for (var i = 0; !condicao(); i++)
            {
                Assert.True(i < 200, "timed out");
                await Task.Delay(50);
            }
        }

        private static string[] Lojas(MainPage page)
        {
            return ((MainPageViewModel)page.BindingContext).Itens.Select(d => d.NomeLoja).ToArray();
        }

        private static async Task<CollectionView> ListaDeCidades()
        {
            // Single fails unless exactly one popup is open, the city picker.
            var cidades = ((CidadesPage)PopupNavigation.Instance.PopupStack.Single()).FindByName<CollectionView>("collectionView");
            await Esperar(() => cidades.ItemsSource.Cast<Cidades>().Count() == 3);
            return cidades;
        }

        /// <summary>
        /// Fires the view's first gesture recognizer, which must be a TapGestureRecognizer, as a
        /// user's tap would.
        /// </summary>
        private static void Tocar(View view)
        {
            ((TapGestureRecognizer)view.GestureRecognizers[0]).SendTapped(view);
        }

        [Fact]
        public void Inicio_MostraALojaNaWebEAbreOBanco()
        {
            var pasta = NovaPasta();
            var web = Iniciar(pasta);

            var fonte = (UrlWebViewSource)web.FindByName<WebView>("webView").Source;
            Assert.Equal("https://shop.example?origem=mobile", fonte.Url);
            // A new folder holds no city yet, because only opening the shop page stores one.
            Assert.Null(App.db.FindOne());
            Assert.True(File.Exists(Path.Combine(pasta, "elratra.db")));
            // The exclusive open afterwards checks that Dispose released the database file.
            App.db.Dispose();
            File.Open(Path.Combine(pasta, "elratra.db"), FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        }

        [Fact]
        public async Task Lojas_NaPrimeiraVezGuardaOPedidoEAbreASelecaoDeCidade()
        {
            var page = AbrirLojas(Iniciar(NovaPasta()));

            // The first opening stores the placeholder and shows it as the label, and the
            // placeholder is what opens the picker.
            Assert.Equal("Qual sua cidade?", App.db.FindOne().Cidade);
            Assert.Equal("Qual sua cidade?", page.FindByName<Label>("NomeCidade").Text);
            var cidades = await ListaDeCidades();
            Assert.Equal(new[] { "Campinas - SP", "Londrina - PR", "Recife - PE" }, cidades.ItemsSource.Cast<Cidades>().Select(c => c.Descricao));
            await Esperar(() => ((MainPageViewModel)page.BindingContext).Banners.Count == 2);
        }

        [Fact]
        public async Task EscolherCidade_GuardaAListaELembraNoProximoInicio()
        {
            var pasta = NovaPasta();
            var page = AbrirLojas(Iniciar(pasta));
            var cidades = await ListaDeCidades();

            // Selecting Campinas should close the popup, store the city and reload the shops. The
            // wait covers all of these, since they happen asynchronously.
            cidades.SelectedItem = cidades.ItemsSource.Cast<Cidades>().First();

            await Esperar(() => PopupNavigation.Instance.PopupStack.Count == 0 && Lojas(page).Length == 3);
            Assert.Equal(new[] { "Sol Nascente", "Bom Preço", "Vida Plena" }, Lojas(page));
            Assert.Equal("SP", App.db.FindOne().UF);
            Assert.Equal("Campinas - SP", page.FindByName<Label>("NomeCidade").Text);

            // A second start on the same folder reads Campinas back from the database, so no
            // picker opens.
            page = AbrirLojas(Iniciar(pasta));
            Assert.Equal("Campinas - SP", page.FindByName<Label>("NomeCidade").Text);
            Assert.Empty(PopupNavigation.Instance.PopupStack);
        }

        [Fact]
        public async Task TocarNaCidade_AbreEFechaASelecao()
        {
            var page = await AbrirLojasDeCampinas();

            Tocar((View)page.FindByName<Label>("NomeCidade").Parent);
            var cidadesPage = (CidadesPage)PopupNavigation.Instance.PopupStack.Single();
            // Tapping the second child of the grid that holds the logo must close the picker.
            Tocar(((Grid)cidadesPage.FindByName<Image>("imageLogo").Parent).Children[1]);

            Assert.Empty(PopupNavigation.Instance.PopupStack);
        }

        [Fact]
        public async Task Busca_FiltraPorNomeOuSegmentoEVoltaTudoAoReaparecer()
        {
            var page = await AbrirLojasDeCampinas();
            var busca = page.FindByName<SearchBarCuston>("searchBarClientes");

            // The filter matches names or segments regardless of case, and only Sol Nascente
            // matches. The box is cleared once the search is done, which is what the wait watches
            // for.
            busca.Text = "PADARIA";
            busca.SearchCommand.Execute(null);

            await Esperar(() => busca.Text == "");
            Assert.Equal(new[] { "Sol Nascente" }, Lojas(page));
            // Disappearing and then Appearing must reload the unfiltered list of three shops.
            page.SendDisappearing();
            page.SendAppearing();
            await Esperar(() => Lojas(page).Length == 3);
        }

        [Fact]
        public async Task EscolherLoja_AbreOSiteOuAvisaUmaVez()
        {
            var page = await AbrirLojasDeCampinas();
            var lista = page.FindByName<CollectionView>("Clientes_CollectionView");
            var itens = ((MainPageViewModel)page.BindingContext).Itens.ToArray();

            // Selecting the first two shops opens their sites in this order with no alert.
            // Selecting the third must print exactly one alert.
            lista.SelectedItem = itens[0];
            lista.SelectedItem = itens[1];
            Assert.Contains("browser: https://solnascente.example" + Environment.NewLine + "browser: https://bompreco.example", saida.ToString());
            Assert.DoesNotContain("alert:", saida.ToString());

            lista.SelectedItem = itens[2];
            Assert.Single(saida.ToString().Split(Environment.NewLine), l => l == "alert: elratra: Em breve esta loja estará disponível.");
        }

        [Fact]
        public void Girar_MostraOBannerSoEmPe()
        {
            var page = AbrirLojas(Iniciar(NovaPasta()));

            // An 800x400 landscape layout hides the banner and a 400x800 portrait layout shows it.
            // A busy page in landscape keeps it hidden too.
            page.Layout(new Rectangle(0, 0, 800, 400));
            Assert.False(Aplicativo.vm.ExibirBanner);
            page.Layout(new Rectangle(0, 0, 400, 800));
            Assert.True(Aplicativo.vm.ExibirBanner);

            page.IsBusy = true;
            page.Layout(new Rectangle(0, 0, 800, 400));
            Assert.False(Aplicativo.vm.ExibirBanner);
        }

        [Fact]
        public async Task SemApi_AsListasFicamComoEstavam()
        {
            var page = await AbrirLojasDeCampinas();
            // Nothing normally listens on loopback port 9, so the search request fails and the
            // three shops already loaded stay.
            Aplicativo.UrlApi = "http://127.0.0.1:9/";
            var busca = page.FindByName<SearchBarCuston>("searchBarClientes");

            busca.Text = "PADARIA";
            busca.SearchCommand.Execute(null);

            await Esperar(() => busca.Text == "");
            Assert.Equal(3, Lojas(page).Length);
        }

        [Fact]
        public async Task EscolherCidadeSemRegistro_AindaFechaASelecao()
        {
            AbrirLojas(Iniciar(NovaPasta()));
            var cidades = await ListaDeCidades();
            // Points the database at a new, empty file. The chosen city then has no stored record,
            // yet the picker must still close while the label keeps the placeholder.
            Aplicativo.LocalLiteDB = Path.Combine(NovaPasta(), "elratra.db");
            App.db = new Repositorio();

            cidades.SelectedItem = cidades.ItemsSource.Cast<Cidades>().First();

            await Esperar(() => PopupNavigation.Instance.PopupStack.Count == 0);
            Assert.Equal("Qual sua cidade?", Aplicativo.vm.CidadeSelecionada);
        }
    }
}
