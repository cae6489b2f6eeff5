/*
 * Holds the cities for the picker. Running ItensCommand replaces Itens with the API's "cidades"
 * answer, or leaves Itens unchanged when the call fails.
 */
using System.Collections.ObjectModel;
using ElraTra.Classes;
using ElraTra.Models;
using Xamarin.Forms;

namespace ElraTra.ViewModels
{
    public class CidadesViewModel
    {
        public ObservableCollection<Cidades> Itens { get; } = new ObservableCollection<Cidades>();

        public Command ItensCommand { get; }

        public CidadesViewModel()
        {
            ItensCommand = new Command(async () => await Aplicativo.CarregarLista(Itens, "cidades"));
        }
    }
}
