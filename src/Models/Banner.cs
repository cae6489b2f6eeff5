/*
 * One banner from the API's list, given by its image.
 */
namespace ElraTra.Models
{
    public class Banner
    {
        public string Imagem { get; set; }
    }
}
