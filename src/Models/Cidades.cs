/*
 * A city record: Descricao gives "Campinas - SP", or only the name when UF is empty.
 */
namespace ElraTra.Models
{
    public class Cidades
    {
        public int Id { get; set; }
        public string Cidade { get; set; }
        public string UF { get; set; }

        public string Descricao => string.IsNullOrEmpty(UF) ? Cidade : Cidade + " - " + UF;
    }
}
