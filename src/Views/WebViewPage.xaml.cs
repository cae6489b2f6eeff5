/*
 * Shows the given URL in the page's webView, with a button that pushes a new MainPage modally on
 * every click.
 */
using System;
using Xamarin.Forms;

namespace ElraTra.Views
{
    public partial class WebViewPage : ContentPage
    {
        public WebViewPage(string url)
        {
            InitializeComponent();
            webView.Source = url;
        }

        async void BotaoLojas_Clicked(object sender, EventArgs e)
        {
            // The shop directory opens over the web shop.
            await Navigation.PushModalAsync(new MainPage());
        }
    }
}
