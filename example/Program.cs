// Ejemplo: inicializa la placa, abre los relays pasados como argumentos y luego los cierra en el mismo orden
using ClaseLogica_CRM;

PlacaRelay placa = new PlacaRelay();
if (!placa.inicializarPlaca())
{
    return 1;
}
foreach (string nroRelay in args)
{
    // int.Parse throws on a non-numeric argument, before any relay is closed.
    System.Console.WriteLine("Relay " + nroRelay + ": " + placa.abrirRelay(int.Parse(nroRelay)));
}
foreach (string nroRelay in args)
{
    placa.cerrarRelay(int.Parse(nroRelay));
}
return 0;
