// STAND-IN: reemplaza a FTD2XX_NET (envoltorio administrado D2XX de FTDI) y a la placa de relays detrás.
// La placa es un archivo de esta máquina, nombrado por la variable de entorno FTD2XX_PLACA;
// cada byte escrito a la placa se agrega al final de ese archivo.
using System;
using System.IO;

namespace FTD2XX_NET
{
    public class FTDI
    {
        public enum FT_STATUS { FT_OK, FT_DEVICE_NOT_FOUND, FT_DEVICE_NOT_OPENED }

        private string archivoPlaca = null; //null mientras la placa no esté abierta

        /// <summary>
        /// Abre la placa del indice 0, si FTD2XX_PLACA nombra su archivo
        /// </summary>
        public FT_STATUS OpenByIndex(uint index)
        {
            string archivo = Environment.GetEnvironmentVariable("FTD2XX_PLACA");
            if (index != 0 || String.IsNullOrEmpty(archivo))
            {
                return FT_STATUS.FT_DEVICE_NOT_FOUND;
            }
            archivoPlaca = archivo;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS SetBaudRate(uint BaudRate)
        {
            // The baud rate is ignored here, unlike FTD2XX_NET, which sets it on the opened
            // device.
            return estadoApertura();
        }

        public FT_STATUS SetBitMode(byte Mask, byte BitMode)
        {
            return estadoApertura();
        }

        /// <summary>
        /// Agrega los primeros numBytesToWrite bytes del buffer al archivo de la placa
        /// </summary>
        public FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
        {
            if (archivoPlaca == null)
            {
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            }
            using (FileStream placa = new FileStream(archivoPlaca, FileMode.Append))
            {
                placa.Write(dataBuffer, 0, numBytesToWrite);
            }
            numBytesWritten = (uint)numBytesToWrite;
            return FT_STATUS.FT_OK;
        }

        private FT_STATUS estadoApertura()
        {
            return archivoPlaca == null ? FT_STATUS.FT_DEVICE_NOT_OPENED : FT_STATUS.FT_OK;
        }
    }
}
