/*
 * One shop as the API lists it for the chosen city.
 */
namespace ElraTra.Models
{
    public class Dados
    {
        public string NomeLoja { get; set; }
        public string UrlSite { get; set; }
        public string LogoTopoSite { get; set; }
    }
}
