/*
 * Checks UnregisterApplication.exe under mono: after a Run registry value is planted, the first
 * run reports a removal and the second, with nothing left to remove, reports none.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace PrinterTuxAtendimento.Tests {
    public class UnregisterTests {

        [Fact]
        public void RetiraOValorDeAutostartEDepoisNaoAcha() {
            RegistryKey run = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run");
            run.SetValue("PrinterTuxAtendimento", "PrinterTuxAtendimento.exe");
            run.Close();

            Assert.Equal("aparentemente retirou", Executar());
            Assert.Equal("Não retirou", Executar());
        }

        // Roda o exe sob o mono com a entrada padrão redirecionada, como a CI o roda.
        private static string Executar() {
            ProcessStartInfo info = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UnregisterApplication.exe"));
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            info.StandardOutputEncoding = System.Text.Encoding.UTF8;
            Process processo = Process.Start(info);
            // Closing standard input gives the process end of input, so a read from the console
            // returns at once instead of waiting.
            processo.StandardInput.Close();
            // Output is read to the end before WaitForExit, so a full pipe cannot block the child
            // while the test waits for it.
            string saida = processo.StandardOutput.ReadToEnd().Trim();
            Assert.True(processo.WaitForExit(30000));
            return saida;
        }
    }
}
