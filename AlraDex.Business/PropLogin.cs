/*
 * Carries the username and password that LogClass.IsUserAuthenticated sends to sp_To_login;
 * lowercase public properties wrap capitalised private fields.
 */
namespace AlraDex.Business
{
    public class PropLogin
    {
        private string UserName;
        private string Password;
        public string username
        {
            get { return UserName; }
            set { UserName = value; }
        }
        public string password
        {
            get { return Password; }
            set { Password = value; }
        }
    
    }
}
