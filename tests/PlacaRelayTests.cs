/*
 * Tests drive PlacaRelay against the FTDI class, which appends every byte written to the board to
 * the file named by FTD2XX_PLACA, so assertions read that file back. Each test starts with an
 * empty temp file, and Dispose clears the variable and deletes the file.
 */
using System;
using System.IO;
using ClaseLogica_CRM;
using Xunit;

namespace ClaseLogica_CRM.Tests
{
    //Una sola clase: la variable FTD2XX_PLACA es de todo el proceso
    public class PlacaRelayTests : IDisposable
    {
        private readonly string archivoPlaca = Path.GetTempFileName();

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("FTD2XX_PLACA", null);
            File.Delete(archivoPlaca);
        }

        private PlacaRelay placaConectada()
        {
            Environment.SetEnvironmentVariable("FTD2XX_PLACA", archivoPlaca);
            PlacaRelay placa = new PlacaRelay();
            // Fails the test here if the board can't be opened, so later assertions never run
            // against an unopened board.
            Assert.True(placa.inicializarPlaca());
            return placa;
        }

        [Fact]
        public void sinPlacaNoInicializaNiEscribe()
        {
            // Without the variable OpenByIndex reports no device, so initialization fails and
            // opening a relay returns false.
            Environment.SetEnvironmentVariable("FTD2XX_PLACA", null);
            PlacaRelay placa = new PlacaRelay();
            Assert.False(placa.inicializarPlaca());
            Assert.False(placa.abrirRelay(1));
        }

        [Fact]
        public void abreYCierraCadaRelayConservandoLosDemas()
        {
            PlacaRelay placa = placaConectada();
            for (int nroRelay = 1; nroRelay <= 4; nroRelay++)
            {
                Assert.True(placa.abrirRelay(nroRelay));
            }
            for (int nroRelay = 1; nroRelay <= 4; nroRelay++)
            {
                placa.cerrarRelay(nroRelay);
            }
            // Each write keeps earlier relays: relay 1 gives 0x02, relay 2 adds 0x08 making 0x0A,
            // and closing clears bits in the same order down to 0x00.
            Assert.Equal(new byte[] { 0x02, 0x0A, 0x2A, 0xAA, 0xA8, 0xA0, 0x80, 0x00 }, File.ReadAllBytes(archivoPlaca));
        }

        [Fact]
        public void relayFueraDeRangoNoEscribe()
        {
            PlacaRelay placa = placaConectada();
            Assert.False(placa.abrirRelay(0));
            Assert.False(placa.abrirRelay(5));
            placa.cerrarRelay(0);
            placa.cerrarRelay(5);
            // Relay numbers 0 and 5 must write nothing, so the file stays empty.
            Assert.Empty(File.ReadAllBytes(archivoPlaca));
        }
    }
}
