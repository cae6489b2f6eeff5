// Stand-in for the FFImageLoading.Forms library, which NuGet does not serve here: a plain Image.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
    }
}
