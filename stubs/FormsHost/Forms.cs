// Stand-in for the phone platform that Xamarin.Forms draws on, which is not rebuilt here: plain
// platform services, a 400x800 portrait screen, and each page and alert printed, not drawn.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        private static bool iniciado;

        public static void Init()
        {
            if (iniciado)
            {
                return;
            }
            iniciado = true;
            Device.PlatformServices = new ServicosDaPlataforma();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, RecursosDoSistema>();
            // Each alert is printed and answered false at once, where a real platform shows a
            // dialog and waits for the user.
            MessagingCenter.Subscribe<Page, AlertArguments>(typeof(Forms), Page.AlertSignalName, (page, alerta) =>
            {
                Console.WriteLine("alert: " + alerta.Title + ": " + alerta.Message);
                alerta.SetResult(false);
            });
        }

        public static void LoadApplication(Application application)
        {
            Application.Current = application;
            application.ModalPushed += (sender, e) => Mostrar(e.Modal);
            application.ModalPopped += (sender, e) => e.Modal.SendDisappearing();
            application.SendStart();
            Mostrar(application.MainPage);
        }

        private static void Mostrar(Page page)
        {
            Console.WriteLine("page: " + page.GetType().Name);
            page.IsPlatformEnabled = true;
            page.Layout(new Rectangle(0, 0, 400, 800));
            page.SendAppearing();
        }

        private class RecursosDoSistema : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        private class ServicosDaPlataforma : IPlatformServices
        {
            public bool IsInvokeRequired => false;

            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public string RuntimePlatform => Device.Android;

            /// <summary>
            /// Runs the action at once on the calling thread, unlike a real platform, which queues
            /// it on the UI thread.
            /// </summary>
            public void BeginInvokeOnMainThread(Action action) => action();

            public Ticker CreateTicker() => throw new NotSupportedException();

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public string GetHash(string input) => input;

            public string GetMD5Hash(string input) => input;

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;

            public Color GetNamedColor(string name) => Color.Default;

            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

            public void OpenUriAction(Uri uri)
            {
            }

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ =>
                {
                    // The callback runs on a thread-pool thread, not on the UI thread as it would
                    // on a real platform.
                    if (!callback())
                    {
                        timer.Dispose();
                    }
                }, null, interval, interval);
            }

            public void QuitApplication()
            {
            }

            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(40, 20));
        }
    }
}
