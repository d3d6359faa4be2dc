/*
 * Value type that bundles the sign-in details: login, password, account type, and a saved cookie
 * with a flag saying whether to use it. Because it is a struct, an assignment copies all five
 * fields, so changing a copy leaves the original as it was.
 */
namespace RS.Admin.Code
{
    public struct LoginInfo
    {
        private string login;
        private string password;
        private bool useSavedCookie;
        private string savedCookie;
        private AccountType accountType;

        /// <summary>
        /// Sets all five fields; a default instance has null strings and the flag false.
        /// </summary>
        public LoginInfo(string login, string password, bool useSavedCookie, string savedCookie, AccountType accountType)
        {
            this.login = login;
            this.accountType = accountType;
            this.password = password;
            this.useSavedCookie = useSavedCookie;
            this.savedCookie = savedCookie;
        }

        public AccountType AccountType
        {
            get { return accountType; }
            set { accountType = value; }
        }

        public string Login
        {
            get { return login; }
            set { login = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public bool UseSavedCookie
        {
            get { return useSavedCookie; }
            set { useSavedCookie = value; }
        }

        public string SavedCookie
        {
            get { return savedCookie; }
            set { savedCookie = value; }
        }
    }
}
