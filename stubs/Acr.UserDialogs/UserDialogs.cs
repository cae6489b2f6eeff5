// Stand-in for the Acr.UserDialogs library, which NuGet does not serve here: the loading dialog
// that src/ shows and hides. Nothing is drawn.
namespace Acr.UserDialogs
{
    public class UserDialogs
    {
        public static UserDialogs Instance { get; } = new UserDialogs();

        public LoadingDialog Loading(string title = null)
        {
            return new LoadingDialog();
        }
    }

    public class LoadingDialog
    {
        public void Hide()
        {
        }
    }
}
