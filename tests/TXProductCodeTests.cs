/*
 * Drives the send button end to end. Each test links the form's serial port to a simulated device
 * through a socat pseudo-terminal pair, and a background thread on the device end logs every frame
 * and writes back what the test's reply function builds. Clica presses the button while a timer
 * closes each message box and collects its caption, so the captions count the sends. Recebidos
 * returns the logged frames once the line has settled. VerificaPacote is also checked on its own.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace appUseEasySettings.Tests
{
    // The button's job through the window, with a socat pair in place of the cable and a device of a
    // few lines on the other end that records each frame and answers it.
    public class TXProductCodeTests
    {
        // The reply whole, or in two pieces as it can reach the program over the line
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void MttpCodeIsSentAcceptedAndShown(bool bEmDuasPartes)
        {
            // Eco(101) returns each frame under header 210 with command 101. With bEmDuasPartes
            // the reply goes out in two halves 20 ms apart, and the same results are expected.
            using (Dispositivo dispositivo = new Dispositivo(Eco(101), bEmDuasPartes))
            using (FormAppUseEasySettings2 form = AbreJanela(dispositivo, 14))
            {
                PreencheCampos(form, "MTTP_A=1 MTTP_B=2 MTTP_C=3 MTTP_D=4 MTTP_E=5");

                Assert.Equal(new[] { "Informação" }, Clica(form));
                // The frame is 14 bytes long, so the count byte is 14 - 5 = 9. The first 12 bytes
                // sum to 339, and 339 & 127 = 83 is the CRC; 128 ends the frame.
                Assert.Equal(new[] { "200 101 9 14 1 2 3 4 5 0 0 0 83 128" }, dispositivo.Recebidos());
                Assert.Equal("12345", form.lblCodigoProduto.Text);
            }
        }

        // Each family's frame: count byte, field order, RTU hex, MRE letters, CRC and end marker;
        // and the code shown once the device accepts it.
        [Theory]
        [InlineData(43, "MTP_A=07", "200 101 7 43 7 0 0 0 0 0 102 128", "7")]
        [InlineData(51, "MNO_A=9", "200 101 8 51 9 0 0 0 0 0 0 113 128", "9")]
        [InlineData(61, "MNT_A=1 MNT_B=2 MNT_C=3 MNT_D=4 MNT_E=10", "200 101 7 61 1 2 3 4 10 0 5 128", "123410")]
        [InlineData(71, "TIIE_A=1 TIIE_B=2 TIIE_C=3 TIIE_D=4 TIIE_E=5", "200 101 9 71 3 1 2 4 5 0 0 0 12 128", "12345")]
        [InlineData(81, "TIIE_A=1 TIIE_B=2 TIIE_C=3 TIIE_D=4 TIIE_E=5", "200 101 9 81 3 1 2 4 5 0 0 0 22 128", "12345")]
        [InlineData(72, "IPTE_A=1 IPTE_B=2 IPTE_C=3", "200 101 7 72 1 2 3 0 0 0 2 128", "12")]
        [InlineData(92, "MNU_A=1 MNU_B=2 MNU_C=3 MNU_D=4", "200 101 7 92 1 2 3 4 0 0 26 128", "1234")]
        [InlineData(100, "DVR_A=1 DVR_B=2 DVR_C=3 DVR_D=4 DVR_E=5 DVR_F=6 DVR_G=7 DVR_H=8", "200 101 9 100 5 4 2 6 8 3 1 7 62 128", "12345678")]
        [InlineData(110, "IPTP_A=6", "200 101 7 110 6 0 0 0 0 0 40 128", "6")]
        [InlineData(120, "EP_A=1 EP_B=2 EP_C=3 EP_D=4 EP_E=5 EP_F=6 EP_G=7", "200 101 8 120 1 2 3 4 5 6 7 73 128", "1237465")]
        [InlineData(122, "EP_A=1 EP_B=2 EP_C=3 EP_D=4 EP_E=5 EP_F=6 EP_G=7", "200 101 8 122 1 2 3 4 5 6 7 75 128", "1237465")]
        [InlineData(151, "MRE_A=AZ012345 MRE_B=1 MRE_C=2 MRE_D=3 MRE_E=4 MRE_F=5 MRE_G=6", "200 101 15 151 10 35 0 1 2 3 4 5 1 2 3 4 5 6 36 128", "AZ012345123456")]
        [InlineData(152, "RTU_A=1F RTU_B=A RTU_C=0 RTU_D=0123ABCD", "200 101 12 152 31 10 0 0 1 2 3 10 11 12 13 46 128", "1FA00123ABCD")]
        [InlineData(161, "RIN_A=4", "200 101 6 161 4 0 0 0 0 88 128", "4")]
        [InlineData(170, "RTULite_A=1 RTULite_B=2 RTULite_C=3", "200 101 12 170 1 3 2 0 0 0 0 0 0 0 0 105 128", "123")]
        [InlineData(180, "EPU_A=1 EPU_B=2 EPU_C=3 EPU_E=5 EPU_F=6 EPU_G=7", "200 101 7 180 1 2 3 5 6 7 0 128", "1357")]
        public void EachFamilySendsItsFrameAndShowsItsCode(int iEquipamento, string sCampos, string sPacote, string sCodigo)
        {
            // In the rows above, fields go out in a per-family order: DVR A..H = 1..8 is sent as 5
            // 4 2 6 8 3 1 7. RTU hex splits into digit values, so 1F is sent as 31. MRE_A sends A
            // as 10 and Z as 35, and MTP_A 07 goes out and shows as 7.
            using (Dispositivo dispositivo = new Dispositivo(Eco(101)))
            using (FormAppUseEasySettings2 form = AbreJanela(dispositivo, iEquipamento))
            {
                PreencheCampos(form, sCampos);

                Assert.Equal(new[] { "Informação" }, Clica(form));
                Assert.Equal(new[] { sPacote }, dispositivo.Recebidos());
                // The shown code need not follow the frame's order or include every field: EP
                // shows 1237465, and EPU leaves out B and F.
                Assert.Equal(sCodigo, form.lblCodigoProduto.Text);
                // Only MTP opens the calibration panel
                Assert.Equal(iEquipamento == 43, form.pnlCalibracao.Visible);
            }
        }

        [Fact]
        public void HardwareVersionAnswerShowsTheVersion()
        {
            // Command 105 in the reply marks it as a hardware version rather than a product code.
            using (Dispositivo dispositivo = new Dispositivo(Eco(105)))
            using (FormAppUseEasySettings2 form = AbreJanela(dispositivo, 14))
            {
                PreencheCampos(form, "MTTP_A=1 MTTP_B=2");

                Assert.Equal(new[] { "Informação" }, Clica(form));
                // Only one frame is sent: the version reply is accepted, and the window fills the
                // version label instead of the product code.
                Assert.Single(dispositivo.Recebidos());
                Assert.Equal("2.1", form.lblVersaoHardware.Text);
                Assert.Equal("", form.lblCodigoProduto.Text);
            }
        }

        // A reply that fails the check (header, count, CRC, end, or a lone NAK) warns and sends
        // again, three times in all, then the port is closed. Type 71 without 31 variables sends
        // the one-element frame.
        [Theory]
        [InlineData(14, "200 101 9 14 0 0 0 0 0 0 0 0 68 128", "200 101 9 14 0 0 0 0 0 0 0 0 68 128")]
        [InlineData(14, "200 101 9 14 0 0 0 0 0 0 0 0 68 128", "210 101 8 14 0 0 0 0 0 0 0 0 77 128")]
        [InlineData(14, "200 101 9 14 0 0 0 0 0 0 0 0 68 128", "210 101 9 14 0 0 0 0 0 0 0 0 79 128")]
        [InlineData(14, "200 101 9 14 0 0 0 0 0 0 0 0 68 128", "210 101 9 14 0 0 0 0 0 0 0 0 78 127")]
        [InlineData(71, "0", "21")]
        public void BadReplyWarnsAndRetriesThreeTimes(int iEquipamento, string sPacote, string sResposta)
        {
            // Every frame gets the same fixed reply. In the rows above, header 200 is the request
            // itself, and count 8 disagrees with 14 - 5 = 9. The bytes 210 101 9 14 sum to 334,
            // and 334 & 127 = 78, so a CRC of 79 fails. The fourth row has the right CRC but ends
            // in 127.
            using (Dispositivo dispositivo = new Dispositivo(pacote => Bytes(sResposta)))
            using (FormAppUseEasySettings2 form = AbreJanela(dispositivo, iEquipamento))
            {
                // This lowers AbreJanela's 31. The expected type-14 frames stay the same, while
                // type 71 sends the one-byte frame 0, which the device ends at its read-timeout
                // gap.
                form.iNumberOfVariablesInGreetingTransmission = 30;

                Assert.Equal(new[] { "Atenção", "Atenção", "Atenção" }, Clica(form));
                Assert.Equal(new[] { sPacote, sPacote, sPacote }, dispositivo.Recebidos());
                Assert.False(form.sp.IsOpen);
                Assert.Equal("", form.lblCodigoProduto.Text);
            }
        }

        [Fact]
        public void VerificaPacoteTakesTheCommandOnlyFromAGoodFrame()
        {
            ClassComunicacao cm = new ClassComunicacao();

            // 210 + 105 + 9 + 14 = 338, and 338 & 127 = 82, so the frame passes and its command
            // byte 105 is stored.
            Assert.Equal(1, cm.VerificaPacote(Bytes("210 105 9 14 0 0 0 0 0 0 0 0 82 128"), 210, 14));
            Assert.Equal(105, cm.IComando);
            // The CRC is 79 where 78 is due, so the frame is rejected. IComando keeps 105 because
            // a failed check returns before assigning it.
            Assert.Equal(0, cm.VerificaPacote(Bytes("210 101 9 14 0 0 0 0 0 0 0 0 79 128"), 210, 14));
            Assert.Equal(105, cm.IComando);
        }

        static FormAppUseEasySettings2 AbreJanela(Dispositivo dispositivo, int iEquipamento)
        {
            FormAppUseEasySettings2 form = new FormAppUseEasySettings2();
            form.sp.PortName = dispositivo.PortaPrograma;
            form.iEquipamento = iEquipamento;
            // With 31, type 71 sends its full frame; the retry test lowers this to 30 to get the
            // one-byte frame.
            form.iNumberOfVariablesInGreetingTransmission = 31;
            form.Show();
            return form;
        }

        // "MTTP_A=1 MTTP_B=2" sets lblProductCodeMTTP_A and lblProductCodeMTTP_B
        static void PreencheCampos(FormAppUseEasySettings2 form, string sCampos)
        {
            foreach (string sCampo in sCampos.Split(' '))
            {
                string[] partes = sCampo.Split('=');
                // Internal designer fields count as NonPublic for reflection. A key with no
                // matching field leaves campo null, and the next line throws.
                FieldInfo campo = typeof(FormAppUseEasySettings2).GetField("lblProductCode" + partes[0], BindingFlags.Instance | BindingFlags.NonPublic);
                ((TextBox)campo.GetValue(form)).Text = partes[1];
            }
        }

        // Clicks the button and closes each message box it shows, returning their captions
        static List<string> Clica(FormAppUseEasySettings2 form)
        {
            List<string> titulos = new List<string>();
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                // When the click shows a modal box, PerformClick doesn't return until the box
                // closes. Timer ticks still run inside the box's message loop, so this handler
                // closes the boxes and lets the click finish.
                timer.Tick += (s, e) =>
                {
                    // Every open form other than the window counts as a box. ToList copies them
                    // first because closing a form changes OpenForms.
                    foreach (Form caixa in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                    {
                        titulos.Add(caixa.Text.Trim());
                        caixa.Close();
                    }
                };
                timer.Start();
                form.btnTXProductCode.PerformClick();
            }
            return titulos;
        }

        // The device's answer to a good frame: 210, the command, the frame's own bytes, CRC and 128
        static Func<byte[], byte[]> Eco(byte bComando)
        {
            return pacote =>
            {
                byte[] resposta = (byte[])pacote.Clone();
                resposta[0] = 210;
                resposta[1] = bComando;
                // This is the CRC over all but the last two bytes, kept to 7 bits. Echoing the
                // 14-byte MTTP frame gives 210 + 101 + 9 + 14 + 15 = 349, and 349 & 127 = 93.
                resposta[resposta.Length - 2] = (byte)(resposta.Take(resposta.Length - 2).Sum(b => b) & 127);
                return resposta;
            };
        }

        static byte[] Bytes(string sBytes)
        {
            return sBytes.Split(' ').Select(byte.Parse).ToArray();
        }

        sealed class Dispositivo : IDisposable
        {
            readonly string pasta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            readonly Process socat;
            readonly SerialPort spDispositivo;
            public readonly string PortaPrograma;
            readonly List<string> recebidos = new List<string>();

            public Dispositivo(Func<byte[], byte[]> responde, bool bEmDuasPartes = false)
            {
                Directory.CreateDirectory(pasta);
                PortaPrograma = Path.Combine(pasta, "com");
                string portaDispositivo = Path.Combine(pasta, "dispositivo");
                // socat makes two raw pseudo-terminals with echo off, joined so that bytes written
                // to one come out of the other, and links them at the two paths.
                socat = Process.Start("socat", "pty,raw,echo=0,link=" + PortaPrograma + " pty,raw,echo=0,link=" + portaDispositivo);
                // socat starts asynchronously, so the ports can't be opened until both links
                // exist.
                while (!File.Exists(PortaPrograma) || !File.Exists(portaDispositivo))
                    Thread.Sleep(20);
                spDispositivo = new SerialPort(portaDispositivo) { ReadTimeout = 200 };
                spDispositivo.Open();
                new Thread(() => Atende(responde, bEmDuasPartes)) { IsBackground = true }.Start();
            }

            // A frame ends at 128, or at a quiet gap of the read timeout; closing the port ends it
            void Atende(Func<byte[], byte[]> responde, bool bEmDuasPartes)
            {
                List<byte> pacote = new List<byte>();
                // The loop runs until Dispose closes the port; the resulting read exception falls
                // to the outer catch and ends the thread.
                try
                {
                    while (true)
                    {
                        try
                        {
                            pacote.Add((byte)spDispositivo.ReadByte());
                            if (pacote.Last() != 128)
                                continue;
                        }
                        catch (TimeoutException)
                        {
                            // A timeout with nothing buffered is an idle line; with bytes
                            // buffered, those bytes are taken as a frame.
                            if (pacote.Count == 0)
                                continue;
                        }
                        lock (recebidos)
                            recebidos.Add(string.Join(" ", pacote));
                        byte[] resposta = responde(pacote.ToArray());
                        int iParte = 0;
                        if (bEmDuasPartes)
                        {
                            // Half, rounded down, goes first: a 14-byte reply is written as 7
                            // bytes, a 20 ms pause, then the other 7.
                            iParte = resposta.Length / 2;
                            spDispositivo.Write(resposta, 0, iParte);
                            Thread.Sleep(20);
                        }
                        spDispositivo.Write(resposta, iParte, resposta.Length - iParte);
                        pacote.Clear();
                    }
                }
                catch (Exception)
                {
                }
            }

            // The frames got so far, once the line has been quiet for longer than a frame's gap,
            // so that a stray byte sent after a frame shows up as a frame of its own
            public string[] Recebidos()
            {
                // 500 ms is more than twice the 200 ms gap, so a frame ended only by the timeout
                // has been logged.
                Thread.Sleep(500);
                lock (recebidos)
                    return recebidos.ToArray();
            }

            public void Dispose()
            {
                spDispositivo.Close();
                socat.Kill();
                socat.WaitForExit();
                Directory.Delete(pasta, true);
            }
        }
    }
}
