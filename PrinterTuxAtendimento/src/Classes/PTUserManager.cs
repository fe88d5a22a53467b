namespace PrinterTuxAtendimento.Classes {
    /// <summary>
    /// The logged-in user: User is the login name and UserPT is usuario.cod_usuario.
    /// </summary>
    public class PTUserManager {

        private static string User;
        private static string UserPT;

        public static void SetUser(string login) {
            User = login;
        }

        public static void SetUserPT(string codUsuario) {
            UserPT = codUsuario;
        }

        public static string GetUserPT() {
            return UserPT;
        }

        public static void NullUser() {
            User = null;
        }

        public static void NullUserPT() {
            UserPT = null;
        }
    }
}
