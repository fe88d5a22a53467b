/*
 * Full-screen login form: Entrar looks up cod_usuario by login and password, shows a PTMessages
 * error when no row matches, and otherwise stores the user in PTUserManager, clears both boxes and
 * opens the PTOpcoes menu modally, coming back to this screen once the menu is gone.
 */
using System;
using System.Data;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using PrinterTuxAtendimento.Classes;

namespace PrinterTuxAtendimento {
    /// <summary>
    /// The login screen; PTOpcoes brings the user back here when it closes.
    /// </summary>
    public class PTLogin : Form {

        public PTLogin() {
            InitializeComponent();

            // Sem âncora, o painel fica centralizado quando o form ocupa a tela toda.
            Bounds = Screen.PrimaryScreen.Bounds;
        }

        /// <summary>
        /// AcceptButton is btnEntrar, so pressing Enter in either box submits the login.
        /// </summary>
        private void InitializeComponent() {
            this.pnlConteudo = new System.Windows.Forms.Panel();
            this.lblPTAtendimento = new System.Windows.Forms.Label();
            this.lblLogin = new System.Windows.Forms.Label();
            this.txtLogin = new System.Windows.Forms.TextBox();
            this.lblSenha = new System.Windows.Forms.Label();
            this.txtSenha = new System.Windows.Forms.TextBox();
            this.btnEntrar = new System.Windows.Forms.Button();
            this.pnlConteudo.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlConteudo
            // 
            this.pnlConteudo.Controls.Add(this.lblPTAtendimento);
            this.pnlConteudo.Controls.Add(this.lblLogin);
            this.pnlConteudo.Controls.Add(this.txtLogin);
            this.pnlConteudo.Controls.Add(this.lblSenha);
            this.pnlConteudo.Controls.Add(this.txtSenha);
            this.pnlConteudo.Controls.Add(this.btnEntrar);
            this.pnlConteudo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pnlConteudo.Name = "pnlConteudo";
            this.pnlConteudo.Size = new System.Drawing.Size(660, 455);
            this.pnlConteudo.TabIndex = 0;
            // 
            // lblPTAtendimento
            // 
            this.lblPTAtendimento.Font = new System.Drawing.Font("Arial", 33.75F, System.Drawing.FontStyle.Bold);
            this.lblPTAtendimento.Location = new System.Drawing.Point(0, 16);
            this.lblPTAtendimento.Name = "lblPTAtendimento";
            this.lblPTAtendimento.Size = new System.Drawing.Size(660, 53);
            this.lblPTAtendimento.Text = "PrinterTux Student";
            this.lblPTAtendimento.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblLogin
            // 
            this.lblLogin.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
            this.lblLogin.Location = new System.Drawing.Point(120, 130);
            this.lblLogin.Name = "lblLogin";
            this.lblLogin.Size = new System.Drawing.Size(120, 30);
            this.lblLogin.Text = "Login";
            // 
            // txtLogin
            // 
            this.txtLogin.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
            this.txtLogin.Location = new System.Drawing.Point(250, 127);
            this.txtLogin.Name = "txtLogin";
            this.txtLogin.Size = new System.Drawing.Size(290, 32);
            this.txtLogin.TabIndex = 1;
            // 
            // lblSenha
            // 
            this.lblSenha.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
            this.lblSenha.Location = new System.Drawing.Point(120, 200);
            this.lblSenha.Name = "lblSenha";
            this.lblSenha.Size = new System.Drawing.Size(120, 30);
            this.lblSenha.Text = "Senha";
            // 
            // txtSenha
            // 
            this.txtSenha.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
            this.txtSenha.Location = new System.Drawing.Point(250, 197);
            this.txtSenha.Name = "txtSenha";
            this.txtSenha.PasswordChar = '*';
            this.txtSenha.Size = new System.Drawing.Size(290, 32);
            this.txtSenha.TabIndex = 2;
            // 
            // btnEntrar
            // 
            this.btnEntrar.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
            this.btnEntrar.Location = new System.Drawing.Point(216, 290);
            this.btnEntrar.Name = "btnEntrar";
            this.btnEntrar.Size = new System.Drawing.Size(229, 49);
            this.btnEntrar.TabIndex = 3;
            this.btnEntrar.Text = "Entrar";
            this.btnEntrar.UseVisualStyleBackColor = true;
            this.btnEntrar.Click += new System.EventHandler(this.btnEntrar_Click);
            // 
            // PTLogin
            // 
            this.AcceptButton = this.btnEntrar;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(660, 455);
            this.Controls.Add(this.pnlConteudo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PTLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PrinterTux Student";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.pnlConteudo.ResumeLayout(false);
            this.pnlConteudo.PerformLayout();
            this.ResumeLayout(false);
        }

        #region CONTROLES

        private System.Windows.Forms.Panel pnlConteudo;
        private System.Windows.Forms.Label lblPTAtendimento;
        private System.Windows.Forms.Label lblLogin;
        private System.Windows.Forms.TextBox txtLogin;
        private System.Windows.Forms.Label lblSenha;
        private System.Windows.Forms.TextBox txtSenha;
        private System.Windows.Forms.Button btnEntrar;

        #endregion

        #region DEMAIS

        private void btnEntrar_Click(object sender, EventArgs e) {
            MySQLConnection con = new MySQLConnection();
            DataTable usuario = con.GetDataTable("SELECT cod_usuario FROM usuario WHERE login = @login AND senha = @senha", new MySqlParameter("@login", txtLogin.Text), new MySqlParameter("@senha", txtSenha.Text));

            if (usuario.Rows.Count == 0) {
                PTMessages frmMessages = new PTMessages("Login ou senha incorretos.");
                frmMessages.ShowDialog();
                frmMessages.Dispose();
            }
            else {
                PTUserManager.SetUser(txtLogin.Text);
                // Only the first matching row is used, and its code is kept as a string, the form
                // in which GetUserPT returns it.
                PTUserManager.SetUserPT(usuario.Rows[0]["cod_usuario"].ToString());

                // As caixas ficam vazias para o próximo usuário quando o menu fechar.
                txtLogin.Text = "";
                txtSenha.Text = "";

                PTOpcoes frmOpcoes = new PTOpcoes();
                // Blocks until the menu closes, so the line after it runs only on return to this
                // screen.
                frmOpcoes.ShowDialog();

                // O menu se descarta dentro do próprio ShowDialog, o que sob o Mono deixa esta tela
                // desabilitada.
                Enabled = true;
            }
        }
        #endregion
    }
}
