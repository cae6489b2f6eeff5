using ElraTra.Classes;
using ElraTra.Views;
using Xamarin.Forms;

namespace ElraTra
{
    public partial class App : Application
    {
        public static Repositorio db;

        public App(string dbPath)
        {
            InitializeComponent();
            // The database path must be set before any Repositorio is created, since its
            // constructor opens the file named here.
            Aplicativo.LocalLiteDB = dbPath + "/elratra.db";
            db = new Repositorio();
            // The origem=mobile query marks web visits coming from the app.
            MainPage = new WebViewPage("https://shop.example?origem=mobile");
        }

        protected override void OnStart()
        {
            // Handle when your app starts
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
