using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Net.Http;
using System.Threading.Tasks;
using ElraTra.Models;
using ElraTra.ViewModels;
using Newtonsoft.Json;

namespace ElraTra.Classes
{
    public static class Aplicativo
    {
        public static string LocalLiteDB;
        public static MainPageViewModel vm;
        public static Cidades Cidade;
        public static string UrlApi = "https://shop.example/api/";

        private static readonly HttpClient http = new HttpClient();

        /// <summary>
        /// Fills the list with what the API answers on UrlApi + caminho; when the call fails the
        /// list stays as it was.
        /// </summary>
        public static async Task CarregarLista<T>(ObservableCollection<T> lista, string caminho)
        {
            try
            {
                var itens = JsonConvert.DeserializeObject<T[]>(await http.GetStringAsync(UrlApi + caminho));
                lista.Clear();
                foreach (var item in itens)
                {
                    lista.Add(item);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
            }
        }
    }
}
