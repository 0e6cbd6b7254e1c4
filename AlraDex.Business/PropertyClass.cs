/*
 * Holds a login id, a process string and a path string; the public lowercase process and path wrap
 * the capitalised private fields Process and Path.
 */
namespace AlraDex.Business
{
   public class PropertyClass
    {
        private string Process;
        private string Path;
        private int login;
        public int LoginId
        {
            get { return login; }
            set { login = value; }
        }
        public string process
        {
            get { return Process; }
            set { Process = value; }
        }
        public string path
        {
            get { return Path; }
            set { Path = value; }
        }

    }
}
