// Stand-in for the shop platform's web API, which can't be reached here: it serves the cities,
// banners and shops of dados.json beside it, filtering the shops as the platform does.
using System.Text.Json;

var dados = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "dados.json"))).RootElement;
var app = WebApplication.Create(args);

app.MapGet("/cidades", () => dados.GetProperty("cidades"));
app.MapGet("/banners", () => dados.GetProperty("banners"));
app.MapGet("/clientes", (string cidade, string uf, string? filtro) =>
    dados.GetProperty("clientes").EnumerateArray()
        .Where(c => c.GetProperty("cidade").GetString() == cidade && c.GetProperty("uf").GetString() == uf)
        .Where(c => string.IsNullOrEmpty(filtro)
            || c.GetProperty("nomeLoja").GetString()!.Contains(filtro, StringComparison.OrdinalIgnoreCase)
            || c.GetProperty("segmento").GetString()!.Contains(filtro, StringComparison.OrdinalIgnoreCase))
        .Select(c => new
        {
            nomeLoja = c.GetProperty("nomeLoja").GetString(),
            urlSite = c.TryGetProperty("urlSite", out var url) ? url.GetString() : null,
            logoTopoSite = c.GetProperty("logoTopoSite").GetString()
        }));

app.Run();
