/*
 * Holds the main page's state: the shop list and banners, both filled from the API through
 * Aplicativo.CarregarLista, and the text of the city label. Construction reads the stored city
 * from App.db, storing a placeholder first when there is none. It also sets Aplicativo.Cidade,
 * which the shop query reads afterwards.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ElraTra.Classes;
using ElraTra.Models;

namespace ElraTra.ViewModels
{
    public class MainPageViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<Dados> Itens { get; } = new ObservableCollection<Dados>();
        public ObservableCollection<Banner> Banners { get; } = new ObservableCollection<Banner>();
        /// <summary>
        /// Setting this plain property raises no change event, so call NotificarExibirBanner after
        /// setting it for bindings to see the new value.
        /// </summary>
        public bool ExibirBanner { get; set; }
        public string FiltroCliente { get; set; }

        private string cidadeSelecionada;
        public string CidadeSelecionada
        {
            get => cidadeSelecionada;
            set
            {
                cidadeSelecionada = value;
                OnPropertyChanged();
            }
        }

        public MainPageViewModel()
        {
            Aplicativo.Cidade = App.db.FindOne();
            if (Aplicativo.Cidade == null)
            {
                // The placeholder text makes MainPage open the city picker.
                Aplicativo.Cidade = new Cidades { Id = 1, Cidade = "Qual sua cidade?" };
                // Stored so that later starts read this record back instead of creating another.
                App.db.Insert(Aplicativo.Cidade);
            }
            CidadeSelecionada = Aplicativo.Cidade.Descricao;
        }

        public void NotificarExibirBanner()
        {
            OnPropertyChanged(nameof(ExibirBanner));
        }

        public Task ExecuteLoadBannerCommand()
        {
            return Aplicativo.CarregarLista(Banners, "banners");
        }

        public Task ExecuteLoadClientesCommand()
        {
            // For Campinas, SP and the filter "PADARIA" this asks for
            // clientes?cidade=Campinas&uf=SP&filtro=PADARIA. A null UF or filter is sent as an
            // empty value.
            return Aplicativo.CarregarLista(Itens, "clientes?cidade=" + Uri.EscapeDataString(Aplicativo.Cidade.Cidade)
                + "&uf=" + Uri.EscapeDataString(Aplicativo.Cidade.UF ?? "")
                + "&filtro=" + Uri.EscapeDataString(FiltroCliente ?? ""));
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
