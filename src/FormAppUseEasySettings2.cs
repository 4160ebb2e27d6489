/*
 * Builds a product-code frame for the equipment type set in the application config, sends it over
 * a serial port and reports the device's reply. The constructor reads the port name, the equipment
 * type and a variable count from app settings, and fills a letter table used to encode MRE codes.
 * On each of up to three attempts, the click handler lays out a frame for the configured type from
 * the on-screen labels, sends it through cm, and polls sp for a reply. It then checks the reply
 * with cm and, depending on cm.IComando, shows the code or hardware version before stopping.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using System.Configuration;


namespace appUseEasySettings
{
    public partial class FormAppUseEasySettings2 : Form
    {
        /// <summary>
        /// Read once in the constructor; every packet branch and every display branch in the click
        /// handler is chosen by comparing against this value.
        /// </summary>
        internal int iEquipamento;                                  //tipo do equipamento conectado
        /// <summary>
        /// Only consulted for type 71, where a value of 31 is required before that type gets a
        /// packet at all.
        /// </summary>
        internal int iNumberOfVariablesInGreetingTransmission;
        /// <summary>
        /// Passed unchanged to EnviaCalibracaoGlobalCom on every attempt; nothing in this form
        /// assigns it after initialization.
        /// </summary>
        int iModoTransmissao = 0;
        /// <summary>
        /// Holds the localized text of the last message box shown, fetched by key from
        /// ClassLanguages just before display.
        /// </summary>
        string sMsg;
        /// <summary>
        /// Shared helper used for the CRC, the send, the reply check, the success sound and the
        /// command code read after a reply.
        /// </summary>
        internal ClassComunicacao cm = new ClassComunicacao();
        /// <summary>
        /// Only PortName is set here, from config; every other port setting is left at the
        /// SerialPort default when this form creates it.
        /// </summary>
        internal SerialPort sp = new SerialPort();
        // As letras do código MRE, pela chave enviada: A = 10 ... Z = 35, depois do dígito 9
        Dictionary<int, string> dicMREType = new Dictionary<int, string>();

        /// <summary>
        /// Configuration must be in place before the form is used, because the click handler builds
        /// nothing useful without a known equipment type.
        /// </summary>
        public FormAppUseEasySettings2()
        {
            InitializeComponent();

            sp.PortName = ConfigurationManager.AppSettings["PortName"];
            // Convert.ToInt32 turns a missing key, which comes back as null, into 0, and throws
            // FormatException for non-numeric text; 0 matches no packet branch.
            iEquipamento = Convert.ToInt32(ConfigurationManager.AppSettings["Equipamento"]);
            iNumberOfVariablesInGreetingTransmission = Convert.ToInt32(ConfigurationManager.AppSettings["NumberOfVariablesInGreetingTransmission"]);

            // Keys run 10 to 35 with no repeats, so each uppercase letter appears once and the MRE
            // lookup finds at most one match, e.g. 'C' is stored under 12.
            for (int iLetra = 0; iLetra < 26; iLetra++)
                dicMREType.Add(10 + iLetra, ((char)('A' + iLetra)).ToString());
        }

        /// <summary>
        /// Called only after a successful code transmission for MTP types (43 or 44).
        /// </summary>
        private void makeOpenCalibrationPanel()
        {
            pnlCalibracao.Visible = true;
        }

        /// <summary>
        /// Makes up to three send-and-wait attempts, rebuilding the packet from the labels each
        /// time, and stops early once a reply passes VerificaPacote with command 101 or 105.
        /// </summary>
        private void btnTXProductCode_Click(object sender, EventArgs e)
        {
            // If iEquipamento matches no branch below, this one-element array holding 0 is what
            // gets sent on every attempt.
            int[] bTPacote = new int[1];
            // Each pass sends, waits up to about ten seconds and reads; only the break statements
            // under command 101 or 105 end it before the third pass.
            for (byte loop = 0; loop < 3; loop++)
            {
                //MTTP
                if (iEquipamento == 14 || iEquipamento == 15 || iEquipamento == 16 || iEquipamento == 17 || iEquipamento == 18 || iEquipamento == 19)
                {
                    // Every branch uses the same frame shape: 200, 101, a count, the equipment
                    // type, the code fields, zero padding, a CRC and a closing 128. The count is
                    // always the array length minus 5, here 14 − 5 = 9, so resizing a branch means
                    // changing both.
                    bTPacote = new int[14];
                    bTPacote[0] = 200;             //header
                    bTPacote[1] = 101;             //
                    bTPacote[2] = 9;               //numero de bytes do pacote
                    bTPacote[3] = iEquipamento;    //tipo do equipamento
                    // Convert.ToInt16 throws FormatException on empty or non-numeric label text
                    // and OverflowException outside −32768..32767; nothing here catches either, so
                    // a bad label aborts the whole click.
                    bTPacote[4] = Convert.ToInt16(lblProductCodeMTTP_A.Text);
                    bTPacote[5] = Convert.ToInt16(lblProductCodeMTTP_B.Text);
                    bTPacote[6] = Convert.ToInt16(lblProductCodeMTTP_C.Text);
                    bTPacote[7] = Convert.ToInt16(lblProductCodeMTTP_D.Text);
                    bTPacote[8] = Convert.ToInt16(lblProductCodeMTTP_E.Text);
                    //reservado
                    bTPacote[9] = 0;
                    bTPacote[10] = 0;
                    bTPacote[11] = 0;
                    //CRC
                    bTPacote[12] = cm.CalcCRC(bTPacote, 12);
                    bTPacote[13] = 128;            //endfram
                }
                //MTP
                if (iEquipamento == 43 || iEquipamento == 44)
                {
                    bTPacote = new int[12];
                    bTPacote[0] = 200;             //header
                    bTPacote[1] = 101;             //
                    bTPacote[2] = 7;               //numero de bytes do pacote
                    bTPacote[3] = iEquipamento;    //tipo do equipamento
                    bTPacote[4] = Convert.ToInt16(lblProductCodeMTP_A.Text);
                    //reservado
                    bTPacote[5] = 0;
                    bTPacote[6] = 0;
                    bTPacote[7] = 0;
                    bTPacote[8] = 0;
                    bTPacote[9] = 0;
                    //CRC
                    bTPacote[10] = cm.CalcCRC(bTPacote, 10);
                    bTPacote[11] = 128;            //endfram
                }
                //MNO
                if (iEquipamento == 51 || iEquipamento == 52)
                {
                    bTPacote = new int[13];
                    bTPacote[0] = 200;             //header
                    bTPacote[1] = 101;             //
                    bTPacote[2] = 8;               //numero de bytes do pacote
                    bTPacote[3] = iEquipamento;    //tipo do equipamento
                    bTPacote[4] = Convert.ToInt16(lblProductCodeMNO_A.Text);
                    //reservado
                    bTPacote[5] = 0;
                    bTPacote[6] = 0;
                    bTPacote[7] = 0;
                    bTPacote[8] = 0;
                    bTPacote[9] = 0;
                    bTPacote[10] = 0;
                    //CRC
                    bTPacote[11] = cm.CalcCRC(bTPacote, 11);
                    bTPacote[12] = 128;            //endfram
                }
                //MNT
                if (iEquipamento == 61 || iEquipamento == 62)
                {
                    bTPacote = new int[12];
                    bTPacote[0] = 200;             //header
                    bTPacote[1] = 101;             //
                    bTPacote[2] = 7;               //numero de bytes do pacote
                    bTPacote[3] = iEquipamento;    //tipo do equipamento
                    bTPacote[4] = Convert.ToInt16(lblProductCodeMNT_A.Text);
                    bTPacote[5] = Convert.ToInt16(lblProductCodeMNT_B.Text);
                    bTPacote[6] = Convert.ToInt16(lblProductCodeMNT_C.Text);
                    bTPacote[7] = Convert.ToInt16(lblProductCodeMNT_D.Text);
                    bTPacote[8] = Convert.ToInt16(lblProductCodeMNT_E.Text);
                    //reservado
                    bTPacote[9] = 0;
                    //CRC
                    bTPacote[10] = cm.CalcCRC(bTPacote, 10);
                    bTPacote[11] = 128;            //endfram
                }
                //TIIE (31 variáveis)
                if (iEquipamento == 71 && iNumberOfVariablesInGreetingTransmission == 31)
                {
                    // The field order here is C, A, B, D, E, not alphabetical; the success display
                    // below joins the same labels as A, B, C, D, E.
                    bTPacote = new int[14];
                    bTPacote[0] = 200;             //header
                    bTPacote[1] = 101;             //
                    bTPacote[2] = 9;               //numero de bytes do pacote
                    bTPacote[3] = iEquipamento;    //tipo do equipamento
                    bTPacote[4] = Convert.ToInt16(lblProductCodeTIIE_C.Text);
                    bTPacote[5] = Convert.ToInt16(lblProductCodeTIIE_A.Text);
                    bTPacote[6] = Convert.ToInt16(lblProductCodeTIIE_B.Text);
                    bTPacote[7] = Convert.ToInt16(lblProductCodeTIIE_D.Text);
                    bTPacote[8] = Convert.ToInt16(lblProductCodeTIIE_E.Text);
                    //reservado
                    bTPacote[9] = 0;
                    bTPacote[10] = 0;
                    bTPacote[11] = 0;
                    //CRC
                    bTPacote[12] = cm.CalcCRC(bTPacote, 12);
                    bTPacote[13] = 128;            //endfram
                }
                //IPTE
                if (iEquipamento == 72 || iEquipamento == 73)
                {
                    bTPacote = new int[12];
                    bTPacote[0] = 200;             //header
                    bTPacote[1] = 101;             //
                    bTPacote[2] = 7;               //numero de bytes do pacote
                    bTPacote[3] = iEquipamento;    //tipo do equipamento
                    bTPacote[4] = Convert.ToInt16(lblProductCodeIPTE_A.Text);
                    bTPacote[5] = Convert.ToInt16(lblProductCodeIPTE_B.Text);
                    bTPacote[6] = Convert.ToInt16(lblProductCodeIPTE_C.Text);
                    //reservado
                    bTPacote[7] = 0;
                    bTPacote[8] = 0;
                    bTPacote[9] = 0;
                    //CRC
                    bTPacote[10] = cm.CalcCRC(bTPacote, 10);
                    bTPacote[11] = 128;            //endfram
                }
                //TIIE
                if (iEquipamento == 81 || iEquipamento == 83 || iEquipamento == 84)
                {
                    // Same layout and label order as the 31-variable type 71 branch, for types 81,
                    // 83 and 84 with no variable-count condition.
                    bTPacote = new int[14];
                    bTPacote[0] = 200;             //header
                    bTPacote[1] = 101;             //
                    bTPacote[2] = 9;               //numero de bytes do pacote
                    bTPacote[3] = iEquipamento;    //tipo do equipamento
                    bTPacote[4] = Convert.ToInt16(lblProductCodeTIIE_C.Text);
                    bTPacote[5] = Convert.ToInt16(lblProductCodeTIIE_A.Text);
                    bTPacote[6] = Convert.ToInt16(lblProductCodeTIIE_B.Text);
                    bTPacote[7] = Convert.ToInt16(lblProductCodeTIIE_D.Text);
                    bTPacote[8] = Convert.ToInt16(lblProductCodeTIIE_E.Text);
                    //reservado
                    bTPacote[9] = 0;
                    bTPacote[10] = 0;
                    bTPacote[11] = 0;
                    //CRC
                    bTPacote[12] = cm.CalcCRC(bTPacote, 12);
                    bTPacote[13] = 128;            //endfram
                }
                //MNU
                if (iEquipamento == 92 || iEquipamento == 93)
                {
                    bTPacote = new int[12];
                    bTPacote[0] = 200;             //header
                    bTPacote[1] = 101;             //
                    bTPacote[2] = 7;               //numero de bytes do pacote
                    bTPacote[3] = iEquipamento;    //tipo do equipamento
                    bTPacote[4] = Convert.ToInt16(lblProductCodeMNU_A.Text);
                    bTPacote[5] = Convert.ToInt16(lblProductCodeMNU_B.Text);
                    bTPacote[6] = Convert.ToInt16(lblProductCodeMNU_C.Text);
                    bTPacote[7] = Convert.ToInt16(lblProductCodeMNU_D.Text);
                    //reservado
                    bTPacote[8] = 0;
                    bTPacote[9] = 0;
                    //CRC
                    bTPacote[10] = cm.CalcCRC(bTPacote, 10);
                    bTPacote[11] = 128;            //endfram
                }
                //DVR
                if (iEquipamento == 100 || iEquipamento == 101 || iEquipamento == 102 || iEquipamento == 103)
                {
                    // All eight slots carry code fields with no padding, in the order E, D, B, F,
                    // H, C, A, G; the display after success lists them A through H instead.
                    bTPacote = new int[14];
                    bTPacote[0] = 200;             //header
                    bTPacote[1] = 101;             //
                    bTPacote[2] = 9;               //numero de bytes do pacote
                    bTPacote[3] = iEquipamento;    //tipo do equipamento
                    bTPacote[4] = Convert.ToInt16(lblProductCodeDVR_E.Text);
                    bTPacote[5] = Convert.ToInt16(lblProductCodeDVR_D.Text);
                    bTPacote[6] = Convert.ToInt16(lblProductCodeDVR_B.Text);
                    bTPacote[7] = Convert.ToInt16(lblProductCodeDVR_F.Text);
                    bTPacote[8] = Convert.ToInt16(lblProductCodeDVR_H.Text);
                    bTPacote[9] = Convert.ToInt16(lblProductCodeDVR_C.Text);
                    bTPacote[10] = Convert.ToInt16(lblProductCodeDVR_A.Text);
                    bTPacote[11] = Convert.ToInt16(lblProductCodeDVR_G.Text);
                    //CRC
                    bTPacote[12] = cm.CalcCRC(bTPacote, 12);
                    bTPacote[13] = 128;            //endfram
                }
                //IPTP
                if (iEquipamento == 110 || iEquipamento == 111)
                {
                    bTPacote = new int[12];
                    bTPacote[0] = 200;             //header
                    bTPacote[1] = 101;             //
                    bTPacote[2] = 7;               //numero de bytes do pacote
                    bTPacote[3] = iEquipamento;    //tipo do equipamento
                    bTPacote[4] = Convert.ToInt16(lblProductCodeIPTP_A.Text);
                    //reservado
                    bTPacote[5] = 0;
                    bTPacote[6] = 0;
                    bTPacote[7] = 0;
                    bTPacote[8] = 0;
                    bTPacote[9] = 0;
                    //CRC
                    bTPacote[10] = cm.CalcCRC(bTPacote, 10);
                    bTPacote[11] = 128;            //endfram
                }
                //EP
                if (iEquipamento == 120)
                {
                    // Types 120, 121 and 122 build identical packets from fields A to G in order;
                    // the display after success reorders them as A, B, C, G, D, F, E.
                    bTPacote = new int[13];
                    bTPacote[0] = 200;             //header
                    bTPacote[1] = 101;             //
                    bTPacote[2] = 8;               //numero de bytes do pacote
                    bTPacote[3] = iEquipamento;    //tipo do equipamento
                    bTPacote[4] = Convert.ToInt16(lblProductCodeEP_A.Text);
                    bTPacote[5] = Convert.ToInt16(lblProductCodeEP_B.Text);
                    bTPacote[6] = Convert.ToInt16(lblProductCodeEP_C.Text);
                    bTPacote[7] = Convert.ToInt16(lblProductCodeEP_D.Text);
                    bTPacote[8] = Convert.ToInt16(lblProductCodeEP_E.Text);
                    bTPacote[9] = Convert.ToInt16(lblProductCodeEP_F.Text);
                    bTPacote[10] = Convert.ToInt16(lblProductCodeEP_G.Text);
                    //CRC
                    bTPacote[11] = cm.CalcCRC(bTPacote, 11);
                    bTPacote[12] = 128;            //endfram
                }
                //EP (2W e 3W)
                if (iEquipamento == 121 || iEquipamento == 122)
                {
                    bTPacote = new int[13];
                    bTPacote[0] = 200;             //header
                    bTPacote[1] = 101;             //
                    bTPacote[2] = 8;               //numero de bytes do pacote
                    bTPacote[3] = iEquipamento;    //tipo do equipamento
                    bTPacote[4] = Convert.ToInt16(lblProductCodeEP_A.Text);
                    bTPacote[5] = Convert.ToInt16(lblProductCodeEP_B.Text);
                    bTPacote[6] = Convert.ToInt16(lblProductCodeEP_C.Text);
                    bTPacote[7] = Convert.ToInt16(lblProductCodeEP_D.Text);
                    bTPacote[8] = Convert.ToInt16(lblProductCodeEP_E.Text);
                    bTPacote[9] = Convert.ToInt16(lblProductCodeEP_F.Text);
                    bTPacote[10] = Convert.ToInt16(lblProductCodeEP_G.Text);
                    //CRC
                    bTPacote[11] = cm.CalcCRC(bTPacote, 11);
                    bTPacote[12] = 128;            //endfram
                }
                //MRE
                if (iEquipamento == 151)
                {
                    // The longest frame here: 8 slots from the characters of MRE_A, 6 slots from
                    // labels B to G, then the CRC at index 18 and 128 at index 19.
                    bTPacote = new int[20];
                    bTPacote[0] = 200;             //header
                    bTPacote[1] = 101;             //
                    bTPacote[2] = 15;              //numero de bytes do pacote
                    bTPacote[3] = iEquipamento;    //tipo do equipamento
                    // Walks the first 8 characters of MRE_A and puts character k in slot 4 + k.
                    // Text shorter than 8 characters throws IndexOutOfRangeException on the
                    // indexing below.
                    for (int posProductCodeMRE_A = 0;  posProductCodeMRE_A < 8; posProductCodeMRE_A++)
                    {
                        // Char.IsLetter is also true for lowercase and non-Latin letters, which
                        // are not in dicMREType; for them no key matches and the slot gets 0.
                        if (Char.IsLetter(lblProductCodeMRE_A.Text[posProductCodeMRE_A]))
                        {
                            int i = 0;

                            // Compares the one-character substring with each stored letter and
                            // keeps the key of the match, e.g. "Z" gives 35 and "A" gives 10.
                            foreach (KeyValuePair<int, string> kvp in dicMREType)
                            {
                                if (kvp.Value == lblProductCodeMRE_A.Text.Substring(posProductCodeMRE_A, 1))
                                    i = kvp.Key;
                            }
                            
                            if (posProductCodeMRE_A == 0)
                                bTPacote[4] = i;
                            if (posProductCodeMRE_A == 1)
                                bTPacote[5] = i;
                            if (posProductCodeMRE_A == 2)
                                bTPacote[6] = i;
                            if (posProductCodeMRE_A == 3)
                                bTPacote[7] = i;
                            if (posProductCodeMRE_A == 4)
                                bTPacote[8] = i;
                            if (posProductCodeMRE_A == 5)
                                bTPacote[9] = i;
                            if (posProductCodeMRE_A == 6)
                                bTPacote[10] = i;
                            if (posProductCodeMRE_A == 7)
                                bTPacote[11] = i;
                        }
                        else
                        {
                            // A non-letter is parsed as a one-digit number, e.g. '7' gives 7; a
                            // character such as '-' or a space throws FormatException here.
                            if (posProductCodeMRE_A == 0)
                                bTPacote[4] = Convert.ToInt16(lblProductCodeMRE_A.Text.Substring(posProductCodeMRE_A, 1));
                            if (posProductCodeMRE_A == 1)
                                bTPacote[5] = Convert.ToInt16(lblProductCodeMRE_A.Text.Substring(posProductCodeMRE_A, 1));
                            if (posProductCodeMRE_A == 2)
                                bTPacote[6] = Convert.ToInt16(lblProductCodeMRE_A.Text.Substring(posProductCodeMRE_A, 1));
                            if (posProductCodeMRE_A == 3)
                                bTPacote[7] = Convert.ToInt16(lblProductCodeMRE_A.Text.Substring(posProductCodeMRE_A, 1));
                            if (posProductCodeMRE_A == 4)
                                bTPacote[8] = Convert.ToInt16(lblProductCodeMRE_A.Text.Substring(posProductCodeMRE_A, 1));
                            if (posProductCodeMRE_A == 5)
                                bTPacote[9] = Convert.ToInt16(lblProductCodeMRE_A.Text.Substring(posProductCodeMRE_A, 1));
                            if (posProductCodeMRE_A == 6)
                                bTPacote[10] = Convert.ToInt16(lblProductCodeMRE_A.Text.Substring(posProductCodeMRE_A, 1));
                            if (posProductCodeMRE_A == 7)
                                bTPacote[11] = Convert.ToInt16(lblProductCodeMRE_A.Text.Substring(posProductCodeMRE_A, 1));
                        }
                    }

                    // Fields B to G are parsed whole as decimal numbers, one per slot, unlike the
                    // per-character handling of MRE_A.
                    bTPacote[12] = Convert.ToInt16(lblProductCodeMRE_B.Text);
                    bTPacote[13] = Convert.ToInt16(lblProductCodeMRE_C.Text);
                    bTPacote[14] = Convert.ToInt16(lblProductCodeMRE_D.Text);
                    bTPacote[15] = Convert.ToInt16(lblProductCodeMRE_E.Text);
                    bTPacote[16] = Convert.ToInt16(lblProductCodeMRE_F.Text);
                    bTPacote[17] = Convert.ToInt16(lblProductCodeMRE_G.Text);
                    //CRC
                    bTPacote[18] = cm.CalcCRC(bTPacote, 18);
                    bTPacote[19] = 128;            //endfram
                }
                //RTU /expansora RTU
                if (iEquipamento == 152 || iEquipamento == 153 || iEquipamento == 154)
                {
                    // RTU types 152–154 read their code as hexadecimal: three whole fields, then
                    // eight single digits, 3 + 8 = 11 code slots in all.
                    bTPacote = new int[17];
                    bTPacote[0] = 200;             //header
                    bTPacote[1] = 101;             //
                    bTPacote[2] = 12;              //numero de bytes do pacote
                    bTPacote[3] = iEquipamento;    //tipo do equipamento
                    // Base-16 parsing means, for example, "1F" becomes 31 and "A" becomes 10; a
                    // non-hex character throws FormatException.
                    bTPacote[4] = Convert.ToInt16(lblProductCodeRTU_A.Text, 16);
                    bTPacote[5] = Convert.ToInt16(lblProductCodeRTU_B.Text, 16);
                    bTPacote[6] = Convert.ToInt16(lblProductCodeRTU_C.Text, 16);
                    // RTU_D must have at least 8 characters, or the Substring calls throw
                    // ArgumentOutOfRangeException; characters after the eighth are not sent.
                    bTPacote[7] = Convert.ToInt16(lblProductCodeRTU_D.Text.Substring(0, 1), 16);
                    bTPacote[8] = Convert.ToInt16(lblProductCodeRTU_D.Text.Substring(1, 1), 16);
                    bTPacote[9] = Convert.ToInt16(lblProductCodeRTU_D.Text.Substring(2, 1), 16);
                    bTPacote[10] = Convert.ToInt16(lblProductCodeRTU_D.Text.Substring(3, 1), 16);
                    bTPacote[11] = Convert.ToInt16(lblProductCodeRTU_D.Text.Substring(4, 1), 16);
                    bTPacote[12] = Convert.ToInt16(lblProductCodeRTU_D.Text.Substring(5, 1), 16);
                    bTPacote[13] = Convert.ToInt16(lblProductCodeRTU_D.Text.Substring(6, 1), 16);
                    bTPacote[14] = Convert.ToInt16(lblProductCodeRTU_D.Text.Substring(7, 1), 16);
                    //CRC
                    bTPacote[15] = cm.CalcCRC(bTPacote, 15);
                    bTPacote[16] = 128;            //endfram
                }
                //RIN
                if (iEquipamento == 161 || iEquipamento == 162)
                {
                    bTPacote = new int[11];
                    bTPacote[0] = 200;             //header
                    bTPacote[1] = 101;             //
                    bTPacote[2] = 6;               //numero de bytes do pacote
                    bTPacote[3] = iEquipamento;    //tipo do equipamento
                    bTPacote[4] = Convert.ToInt16(lblProductCodeRIN_A.Text);
                    //reservado
                    bTPacote[5] = 0;
                    bTPacote[6] = 0;
                    bTPacote[7] = 0;
                    bTPacote[8] = 0;
                    //CRC
                    bTPacote[9] = cm.CalcCRC(bTPacote, 9);
                    bTPacote[10] = 128;            //endfram
                }
                //RTU Lite
                if (iEquipamento == 170)
                {
                    bTPacote = new int[17];
                    bTPacote[0] = 200;             //header
                    bTPacote[1] = 101;             //
                    bTPacote[2] = 12;              //numero de bytes do pacote
                    bTPacote[3] = iEquipamento;    //tipo do equipamento
                    // Fields go in the order A, C, B, with eight zero slots after them to match
                    // the 17-slot RTU frame.
                    bTPacote[4] = Convert.ToInt16(lblProductCodeRTULite_A.Text);
                    bTPacote[5] = Convert.ToInt16(lblProductCodeRTULite_C.Text);
                    bTPacote[6] = Convert.ToInt16(lblProductCodeRTULite_B.Text);
                    //reservado
                    bTPacote[7] = 0;
                    bTPacote[8] = 0;
                    bTPacote[9] = 0;
                    bTPacote[10] = 0;
                    bTPacote[11] = 0;
                    bTPacote[12] = 0;
                    bTPacote[13] = 0;
                    bTPacote[14] = 0;
                    //CRC
                    bTPacote[15] = cm.CalcCRC(bTPacote, 15);
                    bTPacote[16] = 128;            //endfram
                }
                //EPU and EPU 2W
                if (iEquipamento == 180 || iEquipamento == 181)
                {
                    bTPacote = new int[12];
                    bTPacote[0] = 200;             //header
                    bTPacote[1] = 101;             //
                    bTPacote[2] = 7;               //numero de bytes do pacote
                    bTPacote[3] = iEquipamento;    //tipo do equipamento
                    // Six fields are sent, A, B, C, E, F and G; there is no D, and the display
                    // after success joins only A, C, E and G.
                    bTPacote[4] = Convert.ToInt16(lblProductCodeEPU_A.Text);
                    bTPacote[5] = Convert.ToInt16(lblProductCodeEPU_B.Text);
                    bTPacote[6] = Convert.ToInt16(lblProductCodeEPU_C.Text);
                    bTPacote[7] = Convert.ToInt16(lblProductCodeEPU_E.Text);
                    bTPacote[8] = Convert.ToInt16(lblProductCodeEPU_F.Text);
                    bTPacote[9] = Convert.ToInt16(lblProductCodeEPU_G.Text);
                    //CRC
                    bTPacote[10] = cm.CalcCRC(bTPacote, 10);
                    bTPacote[11] = 128;            //endfram
                }

                // The send gets the port, the mode value and the int array as built; whatever byte
                // conversion happens is left to ClassComunicacao.
                cm.EnviaCalibracaoGlobalCom(sp, iModoTransmissao, bTPacote);

                // Captured right after the send, so bytes already in the input buffer are counted
                // as the start of the reply.
                int iBytesToRead = sp.BytesToRead;
                int iSaida = 0;
                // This polls every 10 ms for at most 1000 rounds, about 10 seconds, and blocks the
                // UI thread the whole time because a click handler runs there. It stops as soon as
                // any byte is buffered; the rest of the reply is waited for below.
                while (iBytesToRead == 0)
                {
                    Thread.Sleep(10);
                    iBytesToRead = sp.BytesToRead;
                    iSaida++;
                    if (iSaida >= 1000)
                        break;
                }

                if (iBytesToRead != 0)
                {
                    // The reply can come in more than one piece, so the bytes are counted again
                    // every 50 ms, within the same wait, until no more arrive; then they are read.
                    int iAnterior = 0;
                    // iSaida carries over from the first wait and grows by 5 per 50 ms, so both
                    // waits share one budget. If the first byte arrived after 200 rounds, at most
                    // (1000 − 200) / 5 = 160 more checks follow. The first check always runs,
                    // since iAnterior starts at 0.
                    while (iBytesToRead != iAnterior && iSaida < 1000)
                    {
                        iAnterior = iBytesToRead;
                        Thread.Sleep(50);
                        iSaida += 5;
                        iBytesToRead = sp.BytesToRead;
                    }
                    // Reads exactly the bytes counted in the last check; anything arriving later
                    // stays in the port's buffer.
                    byte[] bFrame = new byte[iBytesToRead];
                    sp.Read(bFrame, 0, iBytesToRead);

                    int iBFrameEfimPacote = iBytesToRead;
                    // The first byte equal to 128 ends the counted length, wherever it falls, e.g.
                    // 128 at index 6 gives a length of 7. Without any 128, the whole buffer length
                    // is kept.
                    for (int iPos = 0; iPos < bFrame.Length; iPos++)
                    {
                        if (bFrame[iPos] == 128)
                        {
                            iBFrameEfimPacote = iPos + 1;
                            break;
                        }
                    }

                    // The buffer is checked with the value 210 and the length up to the first 128;
                    // only a return of 1 counts as a good reply below.
                    int iTemPacote = cm.VerificaPacote(bFrame, 210, iBFrameEfimPacote);

                    if (iTemPacote == 1)
                    {
                        // Sound and message come before the command check, so they also appear
                        // when the command is neither 101 nor 105 and the loop goes on.
                        cm.spSucess.Play();

                        sMsg = ClassLanguages.RetornaMensagem("TransmissaoSucesso"); 

                        MessageBox.Show("     " + sMsg, "     " + ClassLanguages.RetornaMensagem("Informacao"), MessageBoxButtons.OK, MessageBoxIcon.Information);

                        // The branch depends on cm.IComando as it stands after VerificaPacote
                        // returns.
                        if (cm.IComando == 101)
                        {
                            if (iEquipamento == 14 || iEquipamento == 15 || iEquipamento == 16 || iEquipamento == 17 || iEquipamento == 18 || iEquipamento == 19) //MTTP /expansora MTTP
                            {
                                lblCodigoProduto.Text = lblProductCodeMTTP_A.Text + lblProductCodeMTTP_B.Text + lblProductCodeMTTP_C.Text;
                                lblCodigoProduto.Text += lblProductCodeMTTP_D.Text + lblProductCodeMTTP_E.Text;
                            }
                            if (iEquipamento == 43 || iEquipamento == 44) //MTP
                            {
                                // Some types show values from the sent packet rather than label
                                // text, so a label "05" is shown as "5" after the Int16 round
                                // trip.
                                lblCodigoProduto.Text = bTPacote[4].ToString();

                                makeOpenCalibrationPanel();
                            }
                            if (iEquipamento == 51 || iEquipamento == 52) //MNO /expansora MNO
                                lblCodigoProduto.Text = bTPacote[4].ToString();
                            if (iEquipamento == 61 || iEquipamento == 62) //MNT
                            {
                                // The five MNT fields are joined without separators, e.g. 1, 2,
                                // 10, 0, 3 gives "121003", so field boundaries can't be recovered
                                // from the text.
                                lblCodigoProduto.Text = bTPacote[4].ToString() + bTPacote[5].ToString();
                                lblCodigoProduto.Text += bTPacote[6].ToString() + bTPacote[7].ToString();
                                lblCodigoProduto.Text += bTPacote[8].ToString();
                            }
                            if (iEquipamento == 72 || iEquipamento == 73) //IPTE
                                lblCodigoProduto.Text = bTPacote[4].ToString() + bTPacote[5].ToString();
                            if (iEquipamento == 71 || iEquipamento == 81 || iEquipamento == 83 || iEquipamento == 84) //TIIE
                            {
                                lblCodigoProduto.Text = lblProductCodeTIIE_A.Text + lblProductCodeTIIE_B.Text + lblProductCodeTIIE_C.Text;
                                lblCodigoProduto.Text += lblProductCodeTIIE_D.Text + lblProductCodeTIIE_E.Text;
                            }
                            if (iEquipamento == 92 || iEquipamento == 93) //MNU /expansora MNU
                            {
                                lblCodigoProduto.Text = bTPacote[4].ToString() + bTPacote[5].ToString();
                                lblCodigoProduto.Text += bTPacote[6].ToString() + bTPacote[7].ToString();
                            }
                            if (iEquipamento == 100 || iEquipamento == 101 || iEquipamento == 102 || iEquipamento == 103) //DVR
                            {
                                // Shown in alphabetical label order, while the packet sent them as
                                // E, D, B, F, H, C, A, G.
                                lblCodigoProduto.Text = lblProductCodeDVR_A.Text + lblProductCodeDVR_B.Text + lblProductCodeDVR_C.Text;
                                lblCodigoProduto.Text += lblProductCodeDVR_D.Text + lblProductCodeDVR_E.Text + lblProductCodeDVR_F.Text;
                                lblCodigoProduto.Text += lblProductCodeDVR_G.Text + lblProductCodeDVR_H.Text;
                            }
                            if (iEquipamento == 110 || iEquipamento == 111) //IPTP /expansora IPTP
                                lblCodigoProduto.Text = bTPacote[4].ToString();
                            if (iEquipamento == 120) //EP
                            {
                                // The displayed order A, B, C, G, D, F, E differs from the packet
                                // order A to G.
                                lblCodigoProduto.Text = lblProductCodeEP_A.Text + lblProductCodeEP_B.Text + lblProductCodeEP_C.Text;
                                lblCodigoProduto.Text += lblProductCodeEP_G.Text + lblProductCodeEP_D.Text + lblProductCodeEP_F.Text;
                                lblCodigoProduto.Text += lblProductCodeEP_E.Text;
                            }
                            if (iEquipamento == 121 || iEquipamento == 122) //EP (3W e 2W)
                            {
                                lblCodigoProduto.Text = lblProductCodeEP_A.Text + lblProductCodeEP_B.Text + lblProductCodeEP_C.Text;
                                lblCodigoProduto.Text += lblProductCodeEP_G.Text + lblProductCodeEP_D.Text + lblProductCodeEP_F.Text;
                                lblCodigoProduto.Text += lblProductCodeEP_E.Text;
                            }
                            if (iEquipamento == 151) //MRE
                            {
                                lblCodigoProduto.Text = lblProductCodeMRE_A.Text;
                                lblCodigoProduto.Text += lblProductCodeMRE_B.Text + lblProductCodeMRE_C.Text + lblProductCodeMRE_D.Text;
                                lblCodigoProduto.Text += lblProductCodeMRE_E.Text + lblProductCodeMRE_F.Text + lblProductCodeMRE_G.Text;
                            }
                            if (iEquipamento == 152 || iEquipamento == 153 || iEquipamento == 154) //RTU
                            {
                                lblCodigoProduto.Text = lblProductCodeRTU_A.Text + lblProductCodeRTU_B.Text;
                                lblCodigoProduto.Text += lblProductCodeRTU_C.Text + lblProductCodeRTU_D.Text;
                            }
                            if (iEquipamento == 161 || iEquipamento == 162) //RIN
                            {
                                lblCodigoProduto.Text = lblProductCodeRIN_A.Text;
                            }
                            if (iEquipamento == 170) //RTU Lite
                            {
                                lblCodigoProduto.Text = lblProductCodeRTULite_A.Text + lblProductCodeRTULite_B.Text + lblProductCodeRTULite_C.Text;
                            }
                            if (iEquipamento == 180 || iEquipamento == 181) //EPU e EPU 2W
                            {
                                // Only four of the six sent fields are shown; B and F are left out
                                // of the displayed code.
                                lblCodigoProduto.Text = lblProductCodeEPU_A.Text + lblProductCodeEPU_C.Text + lblProductCodeEPU_E.Text + lblProductCodeEPU_G.Text;
                            }
                            // Leaves the attempt loop, so no further packets are sent after a
                            // confirmed code reply.
                            break;
                        }

                        // For command 105 the version is taken from slots 4 and 5 of the packet
                        // just sent, not from the reply bytes.
                        if (cm.IComando == 105)
                        {
                            // Slot 5 comes first, e.g. bTPacote[4] = 3 and bTPacote[5] = 1 give
                            // "1.3".
                            lblVersaoHardware.Text = bTPacote[5].ToString() + "." + bTPacote[4].ToString();
                            break;
                        }
                    }
                    // A warning is shown only when bytes arrived but failed the check; an attempt
                    // with no reply at all passes without any message.
                    if (iTemPacote != 1 && iBytesToRead != 0)
                    {
                        sMsg = ClassLanguages.RetornaMensagem("NenhumSucesso");

                        MessageBox.Show("     " + sMsg, "     " + ClassLanguages.RetornaMensagem("Atencao"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            // Runs after all attempts or an early break, closing the port only if it is open then.
            if (sp.IsOpen)
                sp.Close();
        }
    }
}
