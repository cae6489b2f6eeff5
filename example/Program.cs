using System;
using ElraTra;
using ElraTra.Classes;
using Xamarin.Forms;

namespace ElraTra.Exemplo
{
    /// <summary>
    /// The phone head's part: starts the platform, then the app on the user's personal folder.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Forms.Init();
            if (args.Length > 0)
            {
                Aplicativo.UrlApi = args[0];
            }
            Forms.LoadApplication(new App(Environment.GetFolderPath(Environment.SpecialFolder.Personal)));
        }
    }
}
