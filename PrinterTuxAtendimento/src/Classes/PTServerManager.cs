using System.Configuration;

namespace PrinterTuxAtendimento.Classes {
    /// <summary>
    /// The database server is the setting PTServer of App.config.
    /// </summary>
    public class PTServerManager {

        public static string GetPTServer() {
            return ConfigurationManager.AppSettings["PTServer"];
        }
    }
}
