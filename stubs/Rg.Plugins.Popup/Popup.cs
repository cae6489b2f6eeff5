// Stand-in for the Rg.Plugins.Popup library, which NuGet does not serve here: only the members
// that src/ uses. Nothing is drawn; PopupNavigation keeps the stack of open popups.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public ScaleAnimation Animation { get; set; }
    }
}

namespace Rg.Plugins.Popup.Animations
{
    public enum MoveAnimationOptions
    {
        Center,
        Left,
        Right,
        Top,
        Bottom
    }

    public class ScaleAnimation
    {
        public MoveAnimationOptions PositionIn { get; set; }
        public MoveAnimationOptions PositionOut { get; set; }
        public double ScaleIn { get; set; }
        public double ScaleOut { get; set; }
        public uint DurationIn { get; set; }
        public uint DurationOut { get; set; }
        public Easing EasingIn { get; set; }
        public Easing EasingOut { get; set; }
        public bool HasBackgroundAnimation { get; set; }
    }
}

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation
    {
        public static PopupNavigation Instance { get; } = new PopupNavigation();

        private readonly List<PopupPage> pilha = new List<PopupPage>();

        public IReadOnlyList<PopupPage> PopupStack => pilha;

        /// <summary>
        /// Completes at once with the page added and shown. The animate flag is ignored, where the
        /// library animates the popup in.
        /// </summary>
        public Task PushAsync(PopupPage page, bool animate = true)
        {
            pilha.Add(page);
            Console.WriteLine("popup: " + page.GetType().Name);
            page.SendAppearing();
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true)
        {
            var page = pilha[pilha.Count - 1];
            pilha.RemoveAt(pilha.Count - 1);
            page.SendDisappearing();
            return Task.CompletedTask;
        }
    }
}
