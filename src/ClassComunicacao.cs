using System;
using System.IO.Ports;
using System.Media;

namespace appUseEasySettings
{
    public class ClassComunicacao
    {
        // O comando do último pacote recebido que passou na verificação
        public int IComando;
        // Som de sucesso; sucesso.wav é um marcador em silêncio, pois nenhum som veio com o código
        public SoundPlayer spSucess = new SoundPlayer(typeof(ClassComunicacao).Assembly.GetManifestResourceStream("appUseEasySettings.sucesso.wav"));

        // A soma dos bytes bTPacote[0..iTamanho-1] em 7 bits: nunca é 128, o fim do pacote
        public int CalcCRC(int[] bTPacote, int iTamanho)
        {
            int iSoma = 0;
            for (int iPos = 0; iPos < iTamanho; iPos++)
                iSoma += bTPacote[iPos];
            return iSoma & 127;
        }

        // Abre a porta quando fechada e envia o pacote, um byte por valor. Nada no código diz quais
        // são os modos de transmissão, então iModoTransmissao não muda o envio.
        public void EnviaCalibracaoGlobalCom(SerialPort sp, int iModoTransmissao, int[] bTPacote)
        {
            if (!sp.IsOpen)
                sp.Open();

            byte[] bFrame = new byte[bTPacote.Length];
            for (int iPos = 0; iPos < bTPacote.Length; iPos++)
                bFrame[iPos] = (byte)bTPacote[iPos];
            sp.Write(bFrame, 0, bFrame.Length);
        }

        // 1 quando bFrame[0..iTamanho-1] é um pacote bom: header, número de bytes, CRC e 128 no fim
        public int VerificaPacote(byte[] bFrame, int iHeader, int iTamanho)
        {
            if (iTamanho < 5 || bFrame[0] != iHeader || bFrame[2] != iTamanho - 5 || bFrame[iTamanho - 1] != 128)
                return 0;
            if (bFrame[iTamanho - 2] != CalcCRC(Array.ConvertAll(bFrame, b => (int)b), iTamanho - 2))
                return 0;

            IComando = bFrame[1];
            return 1;
        }
    }
}
