/*
 * A SearchBar subclass that adds no members of its own.
 */
using Xamarin.Forms;

namespace ElraTra.Controlls
{
    public class SearchBarCuston : SearchBar
    {
    }
}
