/*
 * Shows a grid filled by one parameterized query and, on Imprimir, runs one parameterized command
 * for the selected row, then reloads the grid and shows a PTMessages dialog. The protected
 * constructor takes the title, query, command and message, so a subclass swaps only SQL and text;
 * the user code from PTUserManager feeds both statements.
 */
using System;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using PrinterTuxAtendimento.Classes;

namespace PrinterTuxAtendimento {
    /// <summary>
    /// Lists the logged-in user's documents that the print server holds and that are not yet
    /// released; Imprimir releases the selected one. PTDocsProfessor is this screen with its own
    /// title and SQL. Both queries receive @cod_usuario and the command also @codigo, the first
    /// column of the selected row.
    /// </summary>
    public class PTImpressoes : Form {

        private string consulta;
        private string comando;
        private string mensagem;

        /// <summary>
        /// The command also matches cod_usuario, so a code taken from a row of another user updates
        /// nothing.
        /// </summary>
        public PTImpressoes() : this("Impressão de Documentos",
            "SELECT cod_impressao, documento, paginas FROM impressao WHERE cod_usuario = @cod_usuario AND liberada = 0",
            "UPDATE impressao SET liberada = 1 WHERE cod_impressao = @codigo AND cod_usuario = @cod_usuario",
            "Documento liberado para impressão.") {
        }

        /// <summary>
        /// Order matters: InitializeComponent creates lblTitulo before it is set, and the three
        /// fields must be set before CarregarDocumentos, which runs the query at once.
        /// </summary>
        protected PTImpressoes(string titulo, string consulta, string comando, string mensagem) {
            InitializeComponent();
            lblTitulo.Text = titulo;
            this.consulta = consulta;
            this.comando = comando;
            this.mensagem = mensagem;
            CarregarDocumentos();
        }

        private void InitializeComponent() {
            this.lblTitulo = new System.Windows.Forms.Label();
            this.dgvDocumentos = new System.Windows.Forms.DataGridView();
            this.btnImprimir = new System.Windows.Forms.Button();
            this.btnVoltar = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDocumentos)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitulo
            // 
            this.lblTitulo.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold);
            this.lblTitulo.Location = new System.Drawing.Point(12, 12);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(636, 40);
            this.lblTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dgvDocumentos
            // 
            this.dgvDocumentos.AllowUserToAddRows = false;
            this.dgvDocumentos.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvDocumentos.BackgroundColor = System.Drawing.Color.White;
            this.dgvDocumentos.Location = new System.Drawing.Point(12, 60);
            this.dgvDocumentos.MultiSelect = false;
            this.dgvDocumentos.Name = "dgvDocumentos";
            this.dgvDocumentos.ReadOnly = true;
            this.dgvDocumentos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvDocumentos.Size = new System.Drawing.Size(636, 300);
            this.dgvDocumentos.TabIndex = 0;
            // 
            // btnImprimir
            // 
            this.btnImprimir.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
            this.btnImprimir.Location = new System.Drawing.Point(66, 380);
            this.btnImprimir.Name = "btnImprimir";
            this.btnImprimir.Size = new System.Drawing.Size(229, 49);
            this.btnImprimir.TabIndex = 1;
            this.btnImprimir.Text = "Imprimir";
            this.btnImprimir.UseVisualStyleBackColor = true;
            this.btnImprimir.Click += new System.EventHandler(this.btnImprimir_Click);
            // 
            // btnVoltar
            // 
            this.btnVoltar.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
            this.btnVoltar.Location = new System.Drawing.Point(365, 380);
            this.btnVoltar.Name = "btnVoltar";
            this.btnVoltar.Size = new System.Drawing.Size(229, 49);
            this.btnVoltar.TabIndex = 2;
            this.btnVoltar.Text = "Voltar";
            this.btnVoltar.UseVisualStyleBackColor = true;
            this.btnVoltar.Click += new System.EventHandler(this.btnVoltar_Click);
            // 
            // PTImpressoes
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(660, 445);
            this.ControlBox = false;
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.dgvDocumentos);
            this.Controls.Add(this.btnImprimir);
            this.Controls.Add(this.btnVoltar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "PTImpressoes";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PrinterTux Student";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.dgvDocumentos)).EndInit();
            this.ResumeLayout(false);
        }

        #region CONTROLES

        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.DataGridView dgvDocumentos;
        private System.Windows.Forms.Button btnImprimir;
        private System.Windows.Forms.Button btnVoltar;

        #endregion

        #region DEMAIS

        private void CarregarDocumentos() {
            MySQLConnection con = new MySQLConnection();
            dgvDocumentos.DataSource = con.GetDataTable(consulta, new MySqlParameter("@cod_usuario", PTUserManager.GetUserPT()));
        }

        private void btnImprimir_Click(object sender, EventArgs e) {
            PTOpcoes.ZeraContador();
            MySQLConnection con = new MySQLConnection();

            // MultiSelect is off, so SelectedRows holds zero or one row.
            if (dgvDocumentos.SelectedRows.Count == 0) {
                PTMessages frmMessages = new PTMessages("Selecione um documento.");
                frmMessages.ShowDialog();
                frmMessages.Dispose();
            }
            else if (con.ExecuteSQL(comando, new MySqlParameter("@cod_usuario", PTUserManager.GetUserPT()), new MySqlParameter("@codigo", dgvDocumentos.SelectedRows[0].Cells[0].Value))) {
                // Reloads before the message so the handled row is already gone from the grid when
                // the dialog shows; when ExecuteSQL returns false, nothing here is shown.
                CarregarDocumentos();
                PTMessages frmMessages = new PTMessages(mensagem);
                frmMessages.ShowDialog();
                frmMessages.Dispose();
            }
        }

        /// <summary>
        /// With ControlBox off, this button is the screen's way back to the menu.
        /// </summary>
        private void btnVoltar_Click(object sender, EventArgs e) {
            PTOpcoes.ZeraContador();
            Close();
        }
        #endregion
    }
}
