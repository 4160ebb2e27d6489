// Stand-in for the device at the serial port, for trying the program where no device is at hand.
// It reads each frame up to the 128 end marker (a frame that stops without it, after a short quiet
// gap, is a bad one), checks header 200, count byte = length - 5, its sum-to-7-bits CRC at
// length - 2 and 128 last, and answers a good frame with [210, command, the same bytes, CRC, 128],
// where the command is the frame's own unless another is given (105: the hardware version).
// A frame it can't accept gets one NAK byte (21).
// Use: mono DispositivoSimulado.exe <port> [command]
using System;
using System.Collections.Generic;
using System.IO.Ports;

namespace appUseEasySettings.Stubs
{
    static class DispositivoSimulado
    {
        static void Main(string[] args)
        {
            int iComando = args.Length > 1 ? Convert.ToInt32(args[1]) : 0;
            SerialPort sp = new SerialPort(args[0]);
            sp.ReadTimeout = 200;
            sp.Open();

            List<byte> lPacote = new List<byte>();
            while (true)
            {
                try
                {
                    lPacote.Add((byte)sp.ReadByte());
                    if (lPacote[lPacote.Count - 1] != 128)
                        continue;
                }
                catch (TimeoutException)
                {
                    if (lPacote.Count == 0)
                        continue;
                }

                byte[] bPacote = lPacote.ToArray();
                lPacote.Clear();
                Console.WriteLine("recebido: " + string.Join(" ", bPacote));
                byte[] bResposta = new byte[] { 21 };
                int n = bPacote.Length;
                if (n >= 5 && bPacote[0] == 200 && bPacote[2] == n - 5 && bPacote[n - 2] == Soma7Bits(bPacote, n - 2) && bPacote[n - 1] == 128)
                {
                    bResposta = bPacote;
                    bResposta[0] = 210;
                    if (iComando != 0)
                        bResposta[1] = (byte)iComando;
                    bResposta[n - 2] = Soma7Bits(bResposta, n - 2);
                }
                Console.WriteLine("resposta: " + string.Join(" ", bResposta));
                sp.Write(bResposta, 0, bResposta.Length);
            }
        }

        static byte Soma7Bits(byte[] bPacote, int n)
        {
            int iSoma = 0;
            for (int i = 0; i < n; i++)
                iSoma += bPacote[i];
            return (byte)(iSoma & 127);
        }
    }
}
