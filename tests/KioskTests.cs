/*
 * xUnit tests that log in through a real PTLogin and drive the menu, print screens and message
 * dialogs, then check labels, grids and database rows. xUnit builds a new instance per test, so
 * the constructor reseeds the tables before each one. AoAbrir is the core: a WinForms timer polls
 * Application.OpenForms during a blocking call and hands the first visible form of the wanted type
 * to a callback; Entrar and LerMensagem build on it, and nesting them reaches dialogs opened from
 * dialogs.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PrinterTuxAtendimento.Classes;
using Xunit;

namespace PrinterTuxAtendimento.Tests {
    /// <summary>
    /// Drives the kiosk's forms against the PRINTERTUX database that run.sh loads; each modal
    /// dialog is read and closed from a timer while its ShowDialog runs.
    /// </summary>
    public class KioskTests : IDisposable {

        /// <summary>
        /// A static constructor runs before any instance field creates PTLogin, so the mode is set
        /// before the first form exists.
        /// </summary>
        static KioskTests() {
            // A failing assert inside a dialog leaves its ShowDialog instead of opening an error dialog.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
        }

        private MySQLConnection con = new MySQLConnection();
        private PTLogin frmLogin = new PTLogin();

        /// <summary>
        /// Seed: user 1 owns jobs 10 (unreleased) and 11 (released), user 2 owns job 12; the modp
        /// rows give each user different amounts, which the saldo theory relies on.
        /// </summary>
        public KioskTests() {
            con.ExecuteSQL("DELETE FROM impressao; DELETE FROM doc_professor; DELETE FROM modp; DELETE FROM usuario; DELETE FROM politica; DELETE FROM grupo;"
                + " INSERT INTO grupo VALUES (1), (2); INSERT INTO politica VALUES (1, 1, TRUE), (2, 2, FALSE);"
                + " INSERT INTO usuario VALUES (1, 1, 'aluno', 'senha1'), (2, 2, 'outro', 'senha2');"
                + " INSERT INTO modp VALUES (1, 1, 10.00, 5.50), (2, 2, 20, 3);"
                + " INSERT INTO impressao VALUES (10, 1, 'a.pdf', 2, 0), (11, 1, 'b.pdf', 1, 1), (12, 2, 'c.pdf', 3, 0);"
                + " INSERT INTO doc_professor VALUES (5, 'Maria', 'lista.pdf', 4);");
            frmLogin.Show();
        }

        public void Dispose() {
            frmLogin.Dispose();
        }

        [Fact]
        public void LoginErradoSoAvisaECertoAbreOMenu() {
            bool menuAberto = false;
            // The wrong password opens only the error dialog, so the menu callback never runs and
            // menuAberto stays false.
            Assert.Equal("Login ou senha incorretos.", LerMensagem(() => Entrar("aluno", "errada", menu => menuAberto = true)));
            Assert.False(menuAberto);

            Entrar("aluno", "senha1", menu => menuAberto = PTUserManager.GetUserPT() == "1");
            Assert.True(menuAberto);
        }

        [Fact]
        public void SairLimpaOUsuarioEVoltaAoLoginQueEntraDeNovo() {
            Entrar("aluno", "senha1", menu => { });
            // Entrar clicks Sair, so by now the menu has closed, cleared the user and returned to
            // an enabled login screen with empty boxes.
            Assert.Null(PTUserManager.GetUserPT());
            Assert.True(frmLogin.Enabled);
            Assert.Equal("", Controle<TextBox>(frmLogin, "txtLogin").Text);

            // The disposed menu's timer must not go on counting for the next user.
            int contador = PTOpcoes.contador;
            // Thirty pumps of 50 ms give about 1.5 s for a leftover menu timer to tick.
            for (int i = 0; i < 30; i++) {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            Assert.Equal(contador, PTOpcoes.contador);

            string usuario = null;
            Entrar("outro", "senha2", menu => usuario = PTUserManager.GetUserPT());
            Assert.Equal("2", usuario);
        }

        [Fact]
        public void LogoffAutomaticoNoTiqueDepoisDoZeroEOCliqueNoFundoRecomeca() {
            // Both members are non-public, so reflection calls the menu's timer handler and the
            // panel's click raiser directly.
            MethodInfo tique = typeof(PTOpcoes).GetMethod("relogio_Tick", BindingFlags.NonPublic | BindingFlags.Instance);
            MethodInfo clique = typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
            Entrar("aluno", "senha1", menu => {
                Label lblTempo = Controle<Label>(menu, "lblTempo");
                // Each round restarts the count with a panel click, then 31 ticks bring the label
                // to 0 without closing the menu; the second round shows the click restarted a
                // count that had already reached zero.
                for (int volta = 0; volta < 2; volta++) {
                    clique.Invoke(Controle<Panel>(menu, "pnlConteudo"), new object[] { EventArgs.Empty });
                    for (int i = 0; i < 31; i++)
                        tique.Invoke(menu, new object[] { null, EventArgs.Empty });
                    Assert.Equal("0", lblTempo.Text);
                    Assert.False(menu.IsDisposed);
                }
                // The 32nd tick after a restart is the one that logs off and disposes the menu.
                tique.Invoke(menu, new object[] { null, EventArgs.Empty });
                Assert.True(menu.IsDisposed);
            });
            Assert.Null(PTUserManager.GetUserPT());
        }

        /// <summary>
        /// Expected sums of each seeded modp row: 10.00 + 5.50 = 15.50 for aluno and 20 + 3 = 23.00
        /// for outro; the unit differs with the policy flag, TRUE in seed row 1 and FALSE in row 2.
        /// </summary>
        [Theory]
        [InlineData("aluno", "senha1", "Seu saldo: 15.50 R$")]
        [InlineData("outro", "senha2", "Seu saldo: 23.00 Páginas")]
        public void SaldoEQuotaMaisCreditoEmReaisOuPaginas(string login, string senha, string saldo) {
            Entrar(login, senha, menu => Assert.Equal(saldo, LerMensagem(() => Clicar(menu, "btnSaldo"))));
        }

        [Fact]
        public void ConsultaSemLinhaMostraOErroEDevolveVazio() {
            string resultado = null;
            // User code 0 is not seeded, so the query returns no row.
            string mensagem = LerMensagem(() => resultado = con.GetSimpleData("SELECT login FROM usuario WHERE cod_usuario = 0", "login"));
            Assert.StartsWith("Erro ao consultar banco de dados: ", mensagem);
            Assert.Equal("", resultado);
        }

        [Fact]
        public void ImpressaoListaSoOsNaoLiberadosDoUsuarioEImprimirLibera() {
            Entrar("aluno", "senha1", menu => AoAbrir<PTImpressoes>(frm => {
                DataGridView grade = Controle<DataGridView>(frm, "dgvDocumentos");
                // Of the seed, only job 10 is both user 1's and unreleased.
                Assert.Equal(1, grade.Rows.Count);
                Assert.Equal("a.pdf", grade.Rows[0].Cells["documento"].Value);
                grade.Rows[0].Selected = true;
                Assert.Equal("Documento liberado para impressão.", LerMensagem(() => Clicar(frm, "btnImprimir")));
                // The same grid object is reloaded after the command, so its row count drops to 0.
                Assert.Equal(0, grade.Rows.Count);
                Clicar(frm, "btnVoltar");
            }, () => Clicar(menu, "btnImp")));
            Assert.Equal("True", con.GetSimpleData("SELECT liberada FROM impressao WHERE cod_impressao = 10", "liberada"));
        }

        [Fact]
        public void DocsProfessorImprimirPoeUmaCopiaLiberadaParaOUsuario() {
            Entrar("aluno", "senha1", menu => AoAbrir<PTDocsProfessor>(frm => {
                Controle<DataGridView>(frm, "dgvDocumentos").Rows[0].Selected = true;
                Assert.Equal("Documento enviado para impressão.", LerMensagem(() => Clicar(frm, "btnImprimir")));
                Clicar(frm, "btnVoltar");
            }, () => Clicar(menu, "btnDocsProf")));
            // Exactly one new row: the professor document copied for user 1, with its 4 pages,
            // already released.
            Assert.Equal("1", con.GetSimpleData("SELECT COUNT(*) AS n FROM impressao WHERE cod_usuario = 1 AND documento = 'lista.pdf' AND paginas = 4 AND liberada = 1", "n"));
        }

        [Fact]
        public void ImprimirSemSelecaoSoPedeUmDocumento() {
            Entrar("aluno", "senha1", menu => AoAbrir<PTImpressoes>(frm => {
                Controle<DataGridView>(frm, "dgvDocumentos").ClearSelection();
                Assert.Equal("Selecione um documento.", LerMensagem(() => Clicar(frm, "btnImprimir")));
                Clicar(frm, "btnVoltar");
            }, () => Clicar(menu, "btnImp")));
            // Still only seed job 11 is released, so nothing changed.
            Assert.Equal("1", con.GetSimpleData("SELECT COUNT(*) AS n FROM impressao WHERE liberada = 1", "n"));
        }

        #region AUXILIARES

        // Logs in through the login screen and runs noMenu on the menu it opens, then leaves by Sair
        // if the menu is still open.
        private void Entrar(string login, string senha, Action<PTOpcoes> noMenu) {
            // The Entrar click below blocks in the menu's ShowDialog, and the timer in AoAbrir
            // hands the menu to the callback meanwhile.
            Controle<TextBox>(frmLogin, "txtLogin").Text = login;
            Controle<TextBox>(frmLogin, "txtSenha").Text = senha;
            AoAbrir<PTOpcoes>(menu => {
                noMenu(menu);
                // Only an open menu is left by Sair; the auto-logoff test disposes it first.
                if (!menu.IsDisposed)
                    Clicar(menu, "btnSair");
            }, () => Clicar(frmLogin, "btnEntrar"));
        }

        // Runs acao and returns the text of the PTMessages it shows, closed by its OK button.
        private static string LerMensagem(Action acao) {
            string texto = null;
            AoAbrir<PTMessages>(msg => {
                texto = Controle<Label>(msg, "lblMensagem").Text;
                Clicar(msg, "btnOk");
            }, acao);
            return texto;
        }

        // While durante runs, a timer waits for a visible form of type T and hands it to noForm.
        private static void AoAbrir<T>(Action<T> noForm, Action durante) where T : Form {
            Timer timer = new Timer();
            timer.Interval = 100;
            // A WinForms timer ticks through the message loop, including a modal ShowDialog loop,
            // so this runs while durante is blocked.
            timer.Tick += delegate {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null) {
                    // Stopped before the callback, so a modal opened by noForm cannot trigger a
                    // second pass on the same form.
                    timer.Stop();
                    noForm(form);
                }
            };
            timer.Start();
            try {
                durante();
            }
            finally {
                // Disposed even when durante or a callback throws, so a stray timer cannot pick up
                // a later form.
                timer.Dispose();
            }
        }

        private static T Controle<T>(Form form, string nome) where T : Control {
            // Searches nested controls too, such as those inside pnlConteudo; Single throws when
            // the name matches no control or several.
            return (T)form.Controls.Find(nome, true).Single();
        }

        private static void Clicar(Form form, string botao) {
            Controle<Button>(form, botao).PerformClick();
        }

        #endregion
    }
}
