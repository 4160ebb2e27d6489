namespace appUseEasySettings
{
    partial class FormAppUseEasySettings2
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblProductCodeMTTP_A = new System.Windows.Forms.TextBox();
            this.lblProductCodeMTTP_B = new System.Windows.Forms.TextBox();
            this.lblProductCodeMTTP_C = new System.Windows.Forms.TextBox();
            this.lblProductCodeMTTP_D = new System.Windows.Forms.TextBox();
            this.lblProductCodeMTTP_E = new System.Windows.Forms.TextBox();
            this.lblProductCodeMTP_A = new System.Windows.Forms.TextBox();
            this.lblProductCodeMNO_A = new System.Windows.Forms.TextBox();
            this.lblProductCodeMNT_A = new System.Windows.Forms.TextBox();
            this.lblProductCodeMNT_B = new System.Windows.Forms.TextBox();
            this.lblProductCodeMNT_C = new System.Windows.Forms.TextBox();
            this.lblProductCodeMNT_D = new System.Windows.Forms.TextBox();
            this.lblProductCodeMNT_E = new System.Windows.Forms.TextBox();
            this.lblProductCodeTIIE_A = new System.Windows.Forms.TextBox();
            this.lblProductCodeTIIE_B = new System.Windows.Forms.TextBox();
            this.lblProductCodeTIIE_C = new System.Windows.Forms.TextBox();
            this.lblProductCodeTIIE_D = new System.Windows.Forms.TextBox();
            this.lblProductCodeTIIE_E = new System.Windows.Forms.TextBox();
            this.lblProductCodeIPTE_A = new System.Windows.Forms.TextBox();
            this.lblProductCodeIPTE_B = new System.Windows.Forms.TextBox();
            this.lblProductCodeIPTE_C = new System.Windows.Forms.TextBox();
            this.lblProductCodeMNU_A = new System.Windows.Forms.TextBox();
            this.lblProductCodeMNU_B = new System.Windows.Forms.TextBox();
            this.lblProductCodeMNU_C = new System.Windows.Forms.TextBox();
            this.lblProductCodeMNU_D = new System.Windows.Forms.TextBox();
            this.lblProductCodeDVR_A = new System.Windows.Forms.TextBox();
            this.lblProductCodeDVR_B = new System.Windows.Forms.TextBox();
            this.lblProductCodeDVR_C = new System.Windows.Forms.TextBox();
            this.lblProductCodeDVR_D = new System.Windows.Forms.TextBox();
            this.lblProductCodeDVR_E = new System.Windows.Forms.TextBox();
            this.lblProductCodeDVR_F = new System.Windows.Forms.TextBox();
            this.lblProductCodeDVR_G = new System.Windows.Forms.TextBox();
            this.lblProductCodeDVR_H = new System.Windows.Forms.TextBox();
            this.lblProductCodeIPTP_A = new System.Windows.Forms.TextBox();
            this.lblProductCodeEP_A = new System.Windows.Forms.TextBox();
            this.lblProductCodeEP_B = new System.Windows.Forms.TextBox();
            this.lblProductCodeEP_C = new System.Windows.Forms.TextBox();
            this.lblProductCodeEP_D = new System.Windows.Forms.TextBox();
            this.lblProductCodeEP_E = new System.Windows.Forms.TextBox();
            this.lblProductCodeEP_F = new System.Windows.Forms.TextBox();
            this.lblProductCodeEP_G = new System.Windows.Forms.TextBox();
            this.lblProductCodeMRE_A = new System.Windows.Forms.TextBox();
            this.lblProductCodeMRE_B = new System.Windows.Forms.TextBox();
            this.lblProductCodeMRE_C = new System.Windows.Forms.TextBox();
            this.lblProductCodeMRE_D = new System.Windows.Forms.TextBox();
            this.lblProductCodeMRE_E = new System.Windows.Forms.TextBox();
            this.lblProductCodeMRE_F = new System.Windows.Forms.TextBox();
            this.lblProductCodeMRE_G = new System.Windows.Forms.TextBox();
            this.lblProductCodeRTU_A = new System.Windows.Forms.TextBox();
            this.lblProductCodeRTU_B = new System.Windows.Forms.TextBox();
            this.lblProductCodeRTU_C = new System.Windows.Forms.TextBox();
            this.lblProductCodeRTU_D = new System.Windows.Forms.TextBox();
            this.lblProductCodeRIN_A = new System.Windows.Forms.TextBox();
            this.lblProductCodeRTULite_A = new System.Windows.Forms.TextBox();
            this.lblProductCodeRTULite_B = new System.Windows.Forms.TextBox();
            this.lblProductCodeRTULite_C = new System.Windows.Forms.TextBox();
            this.lblProductCodeEPU_A = new System.Windows.Forms.TextBox();
            this.lblProductCodeEPU_B = new System.Windows.Forms.TextBox();
            this.lblProductCodeEPU_C = new System.Windows.Forms.TextBox();
            this.lblProductCodeEPU_E = new System.Windows.Forms.TextBox();
            this.lblProductCodeEPU_F = new System.Windows.Forms.TextBox();
            this.lblProductCodeEPU_G = new System.Windows.Forms.TextBox();
            this.lblCodigoProduto = new System.Windows.Forms.Label();
            this.lblVersaoHardware = new System.Windows.Forms.Label();
            this.btnTXProductCode = new System.Windows.Forms.Button();
            this.pnlCalibracao = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // MRE_A e RTU_D levam 8 caracteres
            this.lblProductCodeMRE_A.Text = "00000000";
            this.lblProductCodeMRE_A.Width = 80;
            this.lblProductCodeRTU_D.Text = "00000000";
            this.lblProductCodeRTU_D.Width = 80;
            this.AdicionaLinha(0, "MTTP", this.lblProductCodeMTTP_A, this.lblProductCodeMTTP_B, this.lblProductCodeMTTP_C, this.lblProductCodeMTTP_D, this.lblProductCodeMTTP_E);
            this.AdicionaLinha(1, "MTP", this.lblProductCodeMTP_A);
            this.AdicionaLinha(2, "MNO", this.lblProductCodeMNO_A);
            this.AdicionaLinha(3, "MNT", this.lblProductCodeMNT_A, this.lblProductCodeMNT_B, this.lblProductCodeMNT_C, this.lblProductCodeMNT_D, this.lblProductCodeMNT_E);
            this.AdicionaLinha(4, "TIIE", this.lblProductCodeTIIE_A, this.lblProductCodeTIIE_B, this.lblProductCodeTIIE_C, this.lblProductCodeTIIE_D, this.lblProductCodeTIIE_E);
            this.AdicionaLinha(5, "IPTE", this.lblProductCodeIPTE_A, this.lblProductCodeIPTE_B, this.lblProductCodeIPTE_C);
            this.AdicionaLinha(6, "MNU", this.lblProductCodeMNU_A, this.lblProductCodeMNU_B, this.lblProductCodeMNU_C, this.lblProductCodeMNU_D);
            this.AdicionaLinha(7, "DVR", this.lblProductCodeDVR_A, this.lblProductCodeDVR_B, this.lblProductCodeDVR_C, this.lblProductCodeDVR_D, this.lblProductCodeDVR_E, this.lblProductCodeDVR_F, this.lblProductCodeDVR_G, this.lblProductCodeDVR_H);
            this.AdicionaLinha(8, "IPTP", this.lblProductCodeIPTP_A);
            this.AdicionaLinha(9, "EP", this.lblProductCodeEP_A, this.lblProductCodeEP_B, this.lblProductCodeEP_C, this.lblProductCodeEP_D, this.lblProductCodeEP_E, this.lblProductCodeEP_F, this.lblProductCodeEP_G);
            this.AdicionaLinha(10, "MRE", this.lblProductCodeMRE_A, this.lblProductCodeMRE_B, this.lblProductCodeMRE_C, this.lblProductCodeMRE_D, this.lblProductCodeMRE_E, this.lblProductCodeMRE_F, this.lblProductCodeMRE_G);
            this.AdicionaLinha(11, "RTU", this.lblProductCodeRTU_A, this.lblProductCodeRTU_B, this.lblProductCodeRTU_C, this.lblProductCodeRTU_D);
            this.AdicionaLinha(12, "RIN", this.lblProductCodeRIN_A);
            this.AdicionaLinha(13, "RTU Lite", this.lblProductCodeRTULite_A, this.lblProductCodeRTULite_B, this.lblProductCodeRTULite_C);
            this.AdicionaLinha(14, "EPU", this.lblProductCodeEPU_A, this.lblProductCodeEPU_B, this.lblProductCodeEPU_C, this.lblProductCodeEPU_E, this.lblProductCodeEPU_F, this.lblProductCodeEPU_G);
            // lblCodigoProduto
            this.AdicionaLegenda("Código do produto:", 442);
            this.lblCodigoProduto.Location = new System.Drawing.Point(140, 442);
            this.lblCodigoProduto.Size = new System.Drawing.Size(200, 20);
            // lblVersaoHardware
            this.AdicionaLegenda("Versão de hardware:", 468);
            this.lblVersaoHardware.Location = new System.Drawing.Point(140, 468);
            this.lblVersaoHardware.Size = new System.Drawing.Size(200, 20);
            // btnTXProductCode
            this.btnTXProductCode.Location = new System.Drawing.Point(12, 498);
            this.btnTXProductCode.Size = new System.Drawing.Size(130, 28);
            this.btnTXProductCode.Text = "TX Product Code";
            this.btnTXProductCode.Click += new System.EventHandler(this.btnTXProductCode_Click);
            // pnlCalibracao
            this.pnlCalibracao.Location = new System.Drawing.Point(360, 442);
            this.pnlCalibracao.Size = new System.Drawing.Size(160, 84);
            this.pnlCalibracao.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlCalibracao.Visible = false;
            this.pnlCalibracao.Controls.Add(new System.Windows.Forms.Label() { Text = "Calibração", Location = new System.Drawing.Point(8, 8) });
            // FormAppUseEasySettings2
            this.ClientSize = new System.Drawing.Size(540, 538);
            this.Controls.Add(this.lblCodigoProduto);
            this.Controls.Add(this.lblVersaoHardware);
            this.Controls.Add(this.btnTXProductCode);
            this.Controls.Add(this.pnlCalibracao);
            this.Text = "appUseEasySettings";
            this.ResumeLayout(false);
        }

        // Uma linha por família: a legenda e os campos do código do produto, cada um começando em 0
        private void AdicionaLinha(int iLinha, string sFamilia, params System.Windows.Forms.TextBox[] campos)
        {
            this.AdicionaLegenda(sFamilia, 15 + iLinha * 28);
            int iX = 90;
            foreach (System.Windows.Forms.TextBox campo in campos)
            {
                if (campo.Text == "")
                {
                    campo.Text = "0";
                    campo.Width = 40;
                }
                campo.Location = new System.Drawing.Point(iX, 12 + iLinha * 28);
                this.Controls.Add(campo);
                iX += campo.Width + 6;
            }
        }

        private void AdicionaLegenda(string sTexto, int iY)
        {
            System.Windows.Forms.Label lblLegenda = new System.Windows.Forms.Label();
            lblLegenda.AutoSize = true;
            lblLegenda.Location = new System.Drawing.Point(12, iY);
            lblLegenda.Text = sTexto;
            this.Controls.Add(lblLegenda);
        }

        internal System.Windows.Forms.TextBox lblProductCodeMTTP_A;
        internal System.Windows.Forms.TextBox lblProductCodeMTTP_B;
        internal System.Windows.Forms.TextBox lblProductCodeMTTP_C;
        internal System.Windows.Forms.TextBox lblProductCodeMTTP_D;
        internal System.Windows.Forms.TextBox lblProductCodeMTTP_E;
        internal System.Windows.Forms.TextBox lblProductCodeMTP_A;
        internal System.Windows.Forms.TextBox lblProductCodeMNO_A;
        internal System.Windows.Forms.TextBox lblProductCodeMNT_A;
        internal System.Windows.Forms.TextBox lblProductCodeMNT_B;
        internal System.Windows.Forms.TextBox lblProductCodeMNT_C;
        internal System.Windows.Forms.TextBox lblProductCodeMNT_D;
        internal System.Windows.Forms.TextBox lblProductCodeMNT_E;
        internal System.Windows.Forms.TextBox lblProductCodeTIIE_A;
        internal System.Windows.Forms.TextBox lblProductCodeTIIE_B;
        internal System.Windows.Forms.TextBox lblProductCodeTIIE_C;
        internal System.Windows.Forms.TextBox lblProductCodeTIIE_D;
        internal System.Windows.Forms.TextBox lblProductCodeTIIE_E;
        internal System.Windows.Forms.TextBox lblProductCodeIPTE_A;
        internal System.Windows.Forms.TextBox lblProductCodeIPTE_B;
        internal System.Windows.Forms.TextBox lblProductCodeIPTE_C;
        internal System.Windows.Forms.TextBox lblProductCodeMNU_A;
        internal System.Windows.Forms.TextBox lblProductCodeMNU_B;
        internal System.Windows.Forms.TextBox lblProductCodeMNU_C;
        internal System.Windows.Forms.TextBox lblProductCodeMNU_D;
        internal System.Windows.Forms.TextBox lblProductCodeDVR_A;
        internal System.Windows.Forms.TextBox lblProductCodeDVR_B;
        internal System.Windows.Forms.TextBox lblProductCodeDVR_C;
        internal System.Windows.Forms.TextBox lblProductCodeDVR_D;
        internal System.Windows.Forms.TextBox lblProductCodeDVR_E;
        internal System.Windows.Forms.TextBox lblProductCodeDVR_F;
        internal System.Windows.Forms.TextBox lblProductCodeDVR_G;
        internal System.Windows.Forms.TextBox lblProductCodeDVR_H;
        internal System.Windows.Forms.TextBox lblProductCodeIPTP_A;
        internal System.Windows.Forms.TextBox lblProductCodeEP_A;
        internal System.Windows.Forms.TextBox lblProductCodeEP_B;
        internal System.Windows.Forms.TextBox lblProductCodeEP_C;
        internal System.Windows.Forms.TextBox lblProductCodeEP_D;
        internal System.Windows.Forms.TextBox lblProductCodeEP_E;
        internal System.Windows.Forms.TextBox lblProductCodeEP_F;
        internal System.Windows.Forms.TextBox lblProductCodeEP_G;
        internal System.Windows.Forms.TextBox lblProductCodeMRE_A;
        internal System.Windows.Forms.TextBox lblProductCodeMRE_B;
        internal System.Windows.Forms.TextBox lblProductCodeMRE_C;
        internal System.Windows.Forms.TextBox lblProductCodeMRE_D;
        internal System.Windows.Forms.TextBox lblProductCodeMRE_E;
        internal System.Windows.Forms.TextBox lblProductCodeMRE_F;
        internal System.Windows.Forms.TextBox lblProductCodeMRE_G;
        internal System.Windows.Forms.TextBox lblProductCodeRTU_A;
        internal System.Windows.Forms.TextBox lblProductCodeRTU_B;
        internal System.Windows.Forms.TextBox lblProductCodeRTU_C;
        internal System.Windows.Forms.TextBox lblProductCodeRTU_D;
        internal System.Windows.Forms.TextBox lblProductCodeRIN_A;
        internal System.Windows.Forms.TextBox lblProductCodeRTULite_A;
        internal System.Windows.Forms.TextBox lblProductCodeRTULite_B;
        internal System.Windows.Forms.TextBox lblProductCodeRTULite_C;
        internal System.Windows.Forms.TextBox lblProductCodeEPU_A;
        internal System.Windows.Forms.TextBox lblProductCodeEPU_B;
        internal System.Windows.Forms.TextBox lblProductCodeEPU_C;
        internal System.Windows.Forms.TextBox lblProductCodeEPU_E;
        internal System.Windows.Forms.TextBox lblProductCodeEPU_F;
        internal System.Windows.Forms.TextBox lblProductCodeEPU_G;
        internal System.Windows.Forms.Label lblCodigoProduto;
        internal System.Windows.Forms.Label lblVersaoHardware;
        internal System.Windows.Forms.Button btnTXProductCode;
        internal System.Windows.Forms.Panel pnlCalibracao;
    }
}
