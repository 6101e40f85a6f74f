using System;
using FTD2XX_NET;

namespace ClaseLogica_CRM
{
    /// <summary>
    /// Drives up to four relays through one FTDI device. Each relay is set or cleared by rewriting
    /// a single output byte.
    /// </summary>
    public class PlacaRelay
    {
        //http://www.codeproject.com/Articles/33161/Control-USB-Relay-Board-By-VB-NET-FTDI-D2XX-Onlin 
        public FTDI placaFtdi = new FTDI(); //A placa compativel
        /// <summary>
        /// Only element 0 is ever sent. It mirrors the state of every relay, one bit per relay, so
        /// each change must start from the previous value.
        /// </summary>
        private byte[] bytesEnviados = new byte[2];
        private uint bytesEscritos = 0;

        /// <summary>
        /// Inicializa la placa de Relays
        /// </summary>
        /// <returns></returns>
        public Boolean inicializarPlaca()
        {
            System.Console.WriteLine("Clase: ClaseLogica_CRM. Funcion: inicializarPlaca. Inicializa Placa de Relays");
            Boolean retorna = false;

            //Abrir puerto indice 0 (por ahora no se envia ningun dato mas que confirme su funcionamiento)
            FTDI.FT_STATUS status = placaFtdi.OpenByIndex(0);
            if (status != FTDI.FT_STATUS.FT_OK)
            {
                retorna = false;
                System.Console.BackgroundColor = System.ConsoleColor.Red;
                System.Console.WriteLine("ERROR: Al iniciar Placa en el indice: 0. Cód de Error: " + status.ToString());
                return retorna;
            }

            //Configurando Velocidad
            status = placaFtdi.SetBaudRate(921600);
            if (status != FTDI.FT_STATUS.FT_OK)
            {
                retorna = false;
                System.Console.BackgroundColor = System.ConsoleColor.Red;
                System.Console.WriteLine("ERROR: Al iniciar Placa. Configurando velocidad(Baudrate). Cód de Error: " + status.ToString());
                return retorna;
            }

            //Modo de Operación
            status = placaFtdi.SetBitMode(0xFF, 0x4);
            if (status != FTDI.FT_STATUS.FT_OK)
            {
                retorna = false;
                System.Console.BackgroundColor = System.ConsoleColor.Red;
                System.Console.WriteLine("ERROR: Al iniciar Placa. Configurando BitMode. Cód de Error: " + status.ToString());
                return retorna;
            }

            // Resets the shadow byte so that later writes start with every relay bit off. The byte
            // itself is not sent here.
            bytesEnviados[0] = 0x00;
            retorna = true;
            return retorna;
        }


        /// <summary>
        /// Mando a Cerrar un Relay pasado como parametro
        /// </summary>
        /// <param name="pNroRelay"></param>
        public Boolean abrirRelay(int pNroRelay)
        {
            System.Console.BackgroundColor = System.ConsoleColor.Blue;
            System.Console.ForegroundColor = System.ConsoleColor.White;
            System.Console.WriteLine("Clase: ClaseLogica_CRM. Funcion: abrirRelay.");
            Boolean retorna = false;

            // Relays use bits 1, 3, 5 and 7. OR sets one bit and keeps the others, so with relays
            // 1 and 3 on the byte is 0x02 | 0x20 = 0x22.
            switch (pNroRelay)
            {
                case 1:
                    bytesEnviados[0] = (byte)(bytesEnviados[0] | 0x02); //NC 1 CERRAR RELAY #incluyendoElBit1Del PIN1
                    break;
                case 2:
                    bytesEnviados[0] = (byte)(bytesEnviados[0] | 0x08); //NC 2 CERRAR RELAY #incluyendoElBit1Del PIN1
                    break;
                case 3:
                    bytesEnviados[0] = (byte)(bytesEnviados[0] | 0x20); //NC 3 CERRAR RELAY #incluyendoElBit1Del PIN1
                    break;
                case 4:
                    bytesEnviados[0] = (byte)(bytesEnviados[0] | 0x80); //NC 4 CERRAR RELAY #incluyendoElBit1Del PIN1
                    break;
                default:
                    System.Console.WriteLine("Nro. Relay Inválido: " + pNroRelay);
                    return retorna;
            }
            // Sends the whole byte, so relays that were already set stay set.
            FTDI.FT_STATUS status = placaFtdi.Write(bytesEnviados, 1, ref bytesEscritos); //ENVIA BYTE AL PUERTO
            if (status == FTDI.FT_STATUS.FT_OK)
            {
                retorna = true;
            }
            return retorna;
        }

        /// <summary>
        /// Mando a Cerrar un Relay pasado como parametro
        /// </summary>
        /// <param name="pNroRelay"></param>
        public void cerrarRelay(int pNroRelay)
        {
            System.Console.BackgroundColor = System.ConsoleColor.Blue;
            System.Console.ForegroundColor = System.ConsoleColor.White;
            System.Console.WriteLine("Clase: ClaseLogica_CRM. Funcion: cerrarRelay.");
            switch (pNroRelay)
            {
                case 1:
                    // Each mask is the complement of the matching bit. For example, 0x22 & 0xFD =
                    // 0x20 clears relay 1 and leaves relay 3 on.
                    bytesEnviados[0] = (byte)(bytesEnviados[0] & 0xFD); //abrir relay #incluyendoElBit1Del PIN PRENDIDO
                    break;
                case 2:
                    bytesEnviados[0] = (byte)(bytesEnviados[0] & 0xF7); //abrir relay #incluyendoElBit1Del PIN PRENDIDO
                    break;
                case 3:
                    bytesEnviados[0] = (byte)(bytesEnviados[0] & 0xDF); //cerrar relay #incluyendoElBit1Del PIN PRENDIDO
                    break;
                case 4:
                    bytesEnviados[0] = (byte)(bytesEnviados[0] & 0x7F); //cerrar relay #incluyendoElBit1Del PIN PRENDIDO
                    break;
                default:
                    System.Console.WriteLine("Nro. Relay Inválido: " + pNroRelay);
                    return;
            }
            // The write status is not returned, so a failed write cannot be seen by the caller.
            placaFtdi.Write(bytesEnviados, 1, ref bytesEscritos); //ENVIA BYTE AL PUERTO
        }
    }
}
