using System;

namespace UnregisterApplication
{
    class Program
    {
        static void Main(string[] args)
        {
            string keyLocation = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyLocation);
            if (key.GetValue("PrinterTuxAtendimento") != null)
            {   
                // The first handle is read-only, so it is closed and the key is reopened with write
                // access before deleting.
                key.Close();
                key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyLocation, true);
                // Passing false means no exception is thrown if the value is already gone.
                key.DeleteValue("PrinterTuxAtendimento", false);
                key.Close();
                Console.WriteLine("aparentemente retirou");
            }
            else 
            {
                key.Close();
                Console.WriteLine("Não retirou");
            }
            // Keeps the console window open until a key is pressed.
            Console.ReadKey();
        }
    }
}
