/*
 * Modal message box whose text comes from the constructor or ExibirQuota; btnOk carries
 * DialogResult.OK, so clicking it or pressing Enter ends ShowDialog.
 */
using System.Windows.Forms;

namespace PrinterTuxAtendimento {
    /// <summary>
    /// The kiosk's message dialog; the OK button closes it.
    /// </summary>
    public class PTMessages : Form {

        public PTMessages() {
            InitializeComponent();
        }

        public PTMessages(string mensagem) : this() {
            lblMensagem.Text = mensagem;
        }

        private void InitializeComponent() {
            this.lblMensagem = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMensagem
            // 
            this.lblMensagem.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
            this.lblMensagem.Location = new System.Drawing.Point(12, 12);
            this.lblMensagem.Name = "lblMensagem";
            this.lblMensagem.Size = new System.Drawing.Size(476, 110);
            this.lblMensagem.TabIndex = 0;
            this.lblMensagem.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
            this.btnOk.Location = new System.Drawing.Point(190, 130);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(120, 49);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // PTMessages
            // 
            this.AcceptButton = this.btnOk;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(500, 190);
            this.Controls.Add(this.lblMensagem);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "PTMessages";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PrinterTux Student";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        #region CONTROLES

        private System.Windows.Forms.Label lblMensagem;
        private System.Windows.Forms.Button btnOk;

        #endregion

        /// <summary>
        /// Replaces any current text, putting the given balance after the Seu saldo label.
        /// </summary>
        public void ExibirQuota(string saldo) {
            lblMensagem.Text = "Seu saldo: " + saldo;
        }
    }
}
