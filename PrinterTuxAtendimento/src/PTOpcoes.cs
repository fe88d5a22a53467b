/*
 * Runs a full-screen menu with print, balance, professor-documents and exit buttons, and logs the
 * user out after about 30 idle seconds. The constructor sizes the form to the primary screen,
 * moves the designer-placed controls and starts a one-second timer. Each tick advances the static
 * contador, which clicks on the background areas and the three option buttons reset to zero, while
 * other forms can reset it through ZeraContador. When the count passes 30, or when Sair is
 * pressed, both user references are cleared through PTUserManager and the form is disposed and
 * closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using PrinterTuxAtendimento.Classes;
using TouchscreenKeyboard;

namespace PrinterTuxAtendimento {
    public class PTOpcoes : Form {
        private System.ComponentModel.IContainer components = null;

        public PTOpcoes() {
            InitializeComponent();

            //Ajustando o tamanho do form e o desmenbramento do controle
            int swid = Screen.PrimaryScreen.Bounds.Width;
            int shei = Screen.PrimaryScreen.Bounds.Height;

            Width = swid;
            Height = shei;

            // Centers the content panel on the screen. For example, on a 1024x768 screen the
            // 660x455 panel lands at (182, 156).
            pnlConteudo.Location = new Point((swid / 2) - (pnlConteudo.Size.Width / 2), (shei / 2) - (pnlConteudo.Size.Height / 2));
            // With the designer width of 425 and the 660 px panel, the title's Left becomes (660 -
            // 425) / 2 = 117, which centers it inside the panel.
            lblPTAtendimento.Left = (pnlConteudo.Size.Width - lblPTAtendimento.Width) / 2;
            // swid - (swid - 20) is always 20, so the logo sits 20 px from the top-left corner
            // whatever the resolution.
            pnlLogo.Location = new System.Drawing.Point((swid - (swid - 20)), (Height - (Height - 20)));
            // Keeps the second logo 120 px from the right edge, at the same 20 px top margin as
            // the left logo.
            pnlLogoStudent.Location = new System.Drawing.Point((swid - 120), (Height - (Height - 20)));

            // contador is static, so a new menu instance would otherwise inherit the count left by
            // an earlier one. Resetting it here gives every menu a full countdown.
            contador = 0;

            //mostrará o tempo de logoff timer construído na mão.
            relogio = new System.Windows.Forms.Timer();
            // One tick per second; relogio_Tick counts these ticks as the idle seconds.
            relogio.Interval = 1000;
            relogio.Enabled = true;
            relogio.Tick += relogio_Tick;

            lblTempo.Visible = true;
            lblTempoLogoff.Visible = true;
            lblSegundos.Visible = true;

            // The three countdown labels are placed relative to the screen size, because the
            // designer positions assume an 846x598 client area.
            lblSegundos.Location = new System.Drawing.Point((swid - 120), (Height - 40));
            // The x position uses lblSegundos' width rather than lblTempo's own. With the designer
            // width of 127 it is swid - 152, which puts the number 32 px left of the "segundos"
            // label at swid - 120.
            lblTempo.Location = new System.Drawing.Point((swid - (lblSegundos.Width) - 25), (Height - 40));
            lblTempoLogoff.Location = new System.Drawing.Point((swid - (415)), (Height - 40));
        }


        /// <summary>
        /// Disposes the designer container before calling base.Dispose. The timer is never added to
        /// components, so it is detached separately before each Dispose call.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout for an 846x598 client area. The constructor repositions controls
        /// afterward, so this method must run first. The background, logo, title and image panels
        /// are wired to PTOpcoes_Click. pnlLogoStudent is not wired, and no click on it resets the
        /// countdown.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PTOpcoes));
            this.btnImp = new System.Windows.Forms.Button();
            this.btnSair = new System.Windows.Forms.Button();
            this.btnSaldo = new System.Windows.Forms.Button();
            this.pnlLogo = new System.Windows.Forms.Panel();
            this.pnlConteudo = new System.Windows.Forms.Panel();
            this.btnDocsProf = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblPTAtendimento = new System.Windows.Forms.Label();
            this.pnlLogoStudent = new System.Windows.Forms.Panel();
            this.lblSegundos = new System.Windows.Forms.Label();
            this.lblTempoLogoff = new System.Windows.Forms.Label();
            this.lblTempo = new System.Windows.Forms.Label();
            this.pnlConteudo.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnImp
            // 
            this.btnImp.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
            this.btnImp.Location = new System.Drawing.Point(66, 310);
            this.btnImp.Name = "btnImp";
            this.btnImp.Size = new System.Drawing.Size(229, 49);
            this.btnImp.TabIndex = 0;
            this.btnImp.Text = "Impressão de Doc.";
            this.btnImp.UseVisualStyleBackColor = true;
            this.btnImp.Click += new System.EventHandler(this.btnImp_Click);
            // 
            // btnSair
            // 
            this.btnSair.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
            this.btnSair.Location = new System.Drawing.Point(389, 394);
            this.btnSair.Name = "btnSair";
            this.btnSair.Size = new System.Drawing.Size(229, 49);
            this.btnSair.TabIndex = 1;
            this.btnSair.Text = "Sair";
            this.btnSair.UseVisualStyleBackColor = true;
            this.btnSair.Click += new System.EventHandler(this.btnSair_Click);
            // 
            // btnSaldo
            // 
            this.btnSaldo.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
            this.btnSaldo.Location = new System.Drawing.Point(389, 310);
            this.btnSaldo.Name = "btnSaldo";
            this.btnSaldo.Size = new System.Drawing.Size(229, 49);
            this.btnSaldo.TabIndex = 3;
            this.btnSaldo.Text = "Saldo";
            this.btnSaldo.UseVisualStyleBackColor = true;
            this.btnSaldo.Click += new System.EventHandler(this.btnSaldo_Click);
            // 
            // pnlLogo
            // 
            this.pnlLogo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlLogo.BackgroundImage")));
            this.pnlLogo.Location = new System.Drawing.Point(12, 12);
            this.pnlLogo.Name = "pnlLogo";
            this.pnlLogo.Size = new System.Drawing.Size(254, 71);
            this.pnlLogo.TabIndex = 4;
            this.pnlLogo.Click += new System.EventHandler(this.PTOpcoes_Click);
            // 
            // pnlConteudo
            // 
            this.pnlConteudo.Controls.Add(this.btnDocsProf);
            this.pnlConteudo.Controls.Add(this.panel2);
            this.pnlConteudo.Controls.Add(this.panel3);
            this.pnlConteudo.Controls.Add(this.lblPTAtendimento);
            this.pnlConteudo.Controls.Add(this.btnImp);
            this.pnlConteudo.Controls.Add(this.btnSair);
            this.pnlConteudo.Controls.Add(this.btnSaldo);
            this.pnlConteudo.Location = new System.Drawing.Point(92, 88);
            this.pnlConteudo.Name = "pnlConteudo";
            this.pnlConteudo.Size = new System.Drawing.Size(660, 455);
            this.pnlConteudo.TabIndex = 5;
            this.pnlConteudo.Click += new System.EventHandler(this.PTOpcoes_Click);
            // 
            // btnDocsProf
            // 
            this.btnDocsProf.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
            this.btnDocsProf.Location = new System.Drawing.Point(66, 394);
            this.btnDocsProf.Name = "btnDocsProf";
            this.btnDocsProf.Size = new System.Drawing.Size(229, 49);
            this.btnDocsProf.TabIndex = 7;
            this.btnDocsProf.Text = "Docs. Professor";
            this.btnDocsProf.UseVisualStyleBackColor = true;
            this.btnDocsProf.Click += new System.EventHandler(this.btnDocsProf_Click);
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.Location = new System.Drawing.Point(41, 73);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(280, 212);
            this.panel2.TabIndex = 5;
            this.panel2.Click += new System.EventHandler(this.PTOpcoes_Click);
            // 
            // panel3
            // 
            this.panel3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel3.BackgroundImage")));
            this.panel3.Location = new System.Drawing.Point(360, 73);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(280, 212);
            this.panel3.TabIndex = 6;
            this.panel3.Click += new System.EventHandler(this.PTOpcoes_Click);
            // 
            // lblPTAtendimento
            // 
            this.lblPTAtendimento.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPTAtendimento.AutoSize = true;
            this.lblPTAtendimento.Font = new System.Drawing.Font("Arial", 33.75F, System.Drawing.FontStyle.Bold);
            this.lblPTAtendimento.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblPTAtendimento.Location = new System.Drawing.Point(73, 16);
            this.lblPTAtendimento.Name = "lblPTAtendimento";
            this.lblPTAtendimento.Size = new System.Drawing.Size(425, 53);
            this.lblPTAtendimento.TabIndex = 4;
            this.lblPTAtendimento.Text = "PrinterTux Student";
            this.lblPTAtendimento.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblPTAtendimento.Click += new System.EventHandler(this.PTOpcoes_Click);
            // 
            // pnlLogoStudent
            // 
            this.pnlLogoStudent.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlLogoStudent.BackgroundImage")));
            this.pnlLogoStudent.Location = new System.Drawing.Point(683, 12);
            this.pnlLogoStudent.Name = "pnlLogoStudent";
            this.pnlLogoStudent.Size = new System.Drawing.Size(101, 69);
            this.pnlLogoStudent.TabIndex = 8;
            // 
            // lblSegundos
            // 
            this.lblSegundos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSegundos.AutoSize = true;
            this.lblSegundos.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold);
            this.lblSegundos.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblSegundos.Location = new System.Drawing.Point(715, 564);
            this.lblSegundos.Name = "lblSegundos";
            this.lblSegundos.Size = new System.Drawing.Size(127, 29);
            this.lblSegundos.TabIndex = 13;
            this.lblSegundos.Text = "segundos";
            this.lblSegundos.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblSegundos.Visible = false;
            // 
            // lblTempoLogoff
            // 
            this.lblTempoLogoff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTempoLogoff.AutoSize = true;
            this.lblTempoLogoff.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold);
            this.lblTempoLogoff.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblTempoLogoff.Location = new System.Drawing.Point(418, 564);
            this.lblTempoLogoff.Name = "lblTempoLogoff";
            this.lblTempoLogoff.Size = new System.Drawing.Size(265, 29);
            this.lblTempoLogoff.TabIndex = 12;
            this.lblTempoLogoff.Text = "Logoff automático em";
            this.lblTempoLogoff.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblTempoLogoff.Visible = false;
            // 
            // lblTempo
            // 
            this.lblTempo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTempo.AutoSize = true;
            this.lblTempo.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold);
            this.lblTempo.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblTempo.Location = new System.Drawing.Point(680, 564);
            this.lblTempo.Name = "lblTempo";
            this.lblTempo.Size = new System.Drawing.Size(39, 29);
            this.lblTempo.TabIndex = 11;
            this.lblTempo.Text = "30";
            this.lblTempo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblTempo.Visible = false;
            // 
            // PTOpcoes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(846, 598);
            this.Controls.Add(this.lblSegundos);
            this.Controls.Add(this.lblTempoLogoff);
            this.Controls.Add(this.lblTempo);
            this.Controls.Add(this.pnlLogoStudent);
            this.Controls.Add(this.pnlConteudo);
            this.Controls.Add(this.pnlLogo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PTOpcoes";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PrinterTux Student";
            this.TopMost = true;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Click += new System.EventHandler(this.PTOpcoes_Click);
            this.pnlConteudo.ResumeLayout(false);
            this.pnlConteudo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region CONTROLES

        private System.Windows.Forms.Button btnImp;
        private System.Windows.Forms.Button btnSair;
        private System.Windows.Forms.Button btnSaldo;
        private System.Windows.Forms.Panel pnlLogo;
        private System.Windows.Forms.Panel pnlConteudo;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lblPTAtendimento;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnDocsProf;
        private System.Windows.Forms.Panel pnlLogoStudent;
        private System.Windows.Forms.Label lblSegundos;
        private System.Windows.Forms.Label lblTempoLogoff;
        private System.Windows.Forms.Label lblTempo;
        
        private System.Windows.Forms.Timer  relogio;

        #endregion

        #region OUTRAS_FUNCOES

        //Responsável por contar 30 segundos e redirecionar usuário para a tela de login.
        public static int contador = 0;

        /// <summary>
        /// Any click on the background, logo, title or image panels counts as activity and restarts
        /// the idle countdown.
        /// </summary>
        private void PTOpcoes_Click(object sender, EventArgs e) {
            contador = 0;            
        }

        /// <summary>
        /// Static so that other forms can also restart this menu's idle countdown through the
        /// shared counter.
        /// </summary>
        public static void ZeraContador() {
            contador = 0;
        }

        /// <summary>
        /// The label shows 31 - contador, so it reads 30 after the first tick and 0 after the 31st.
        /// Logout happens on the next tick, when contador is 31, about 32 seconds after the last
        /// activity.
        /// </summary>
        private void relogio_Tick(object sender, EventArgs e) {
            if(contador > 30) {
                // Both user references are cleared before the form closes, so the next screen
                // starts with no logged-in user.
                PTUserManager.NullUser();
                PTUserManager.NullUserPT();

                // Unsubscribing stops any later tick from running the logout again on a disposed
                // form.
                relogio.Tick -= relogio_Tick;

                Dispose();
                Close();
            }
            else {
                // The count is incremented before it is shown, so the first tick displays 30 and
                // the label never shows 31.
                contador ++;
                lblTempo.Text = (31 - contador).ToString();
            }
        }
        #endregion

        #region DEMAIS

        /// <summary>
        /// Logs out at once, by the same steps relogio_Tick takes when the countdown runs out.
        /// </summary>
        private void btnSair_Click(object sender, EventArgs e) {
            PTUserManager.NullUser();
            PTUserManager.NullUserPT();

            // As in relogio_Tick: otherwise the disposed menu's timer keeps counting on the shared
            // counter and logs out the next user.
            relogio.Tick -= relogio_Tick;

            Dispose();
            Close();
        }       

        private void btnImp_Click(object sender, EventArgs e) {
            // The countdown is reset before the modal form opens. While the dialog is shown, ticks
            // keep counting, and the dialog's buttons reset the counter through ZeraContador.
            ZeraContador();
            PTImpressoes   frmImpressoes = new PTImpressoes();
            frmImpressoes.ShowDialog();
            frmImpressoes.Dispose();
        }

        private void btnSaldo_Click(object sender, EventArgs e) {
            ZeraContador();
            MySQLConnection con = new MySQLConnection();
            // Reads the group policy's quota_por_valor flag for the logged-in user, which decides
            // the unit the balance is shown in. Each GetSimpleData call opens and closes its own
            // connection.
            string porVal = con.GetSimpleData("SELECT politica.quota_por_valor FROM politica, usuario, grupo WHERE usuario.cod_grupo = grupo.cod_grupo AND grupo.cod_grupo = politica.cod_grupo AND usuario.cod_usuario = @cod_usuario", "quota_por_valor", new MySqlParameter("@cod_usuario", PTUserManager.GetUserPT()));
            // Adds quota and quota_credito from the modp row that links the user to their group's
            // policy. If the join matches no row, GetSimpleData returns an empty string.
            string quot = con.GetSimpleData("SELECT (modp.quota + modp.quota_credito) as quota FROM modp, usuario, politica WHERE modp.cod_usuario = usuario.cod_usuario AND usuario.cod_usuario = @cod_usuario AND modp.cod_politica = politica.cod_politica AND politica.cod_grupo = usuario.cod_grupo", "quota", new MySqlParameter("@cod_usuario", PTUserManager.GetUserPT()));
            
            string saldo;
            // quota_por_valor is compared as text, case-insensitively. If the query fails,
            // GetSimpleData returns an empty string, so the balance is shown in pages.
            if (porVal.ToLower() == "true")
                saldo = quot + " R$";
            else
                saldo = quot + " Páginas";

            // ExibirQuota is called before ShowDialog so that the balance text is already set when
            // the modal dialog opens.
            PTMessages frmMessages = new PTMessages();
            frmMessages.ExibirQuota(saldo);
            frmMessages.ShowDialog();
            frmMessages.Dispose();
        }

        private void btnDocsProf_Click(object sender, EventArgs e) {
            // This follows the print button's pattern: reset the countdown, show the form modally,
            // then dispose it once it returns.
            ZeraContador();
            PTDocsProfessor frmDocsProfessor = new PTDocsProfessor();
            frmDocsProfessor.ShowDialog();
            frmDocsProfessor.Dispose();
        }
        #endregion
    }
}
