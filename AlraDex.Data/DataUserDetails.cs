/*
 * Declares an empty internal class with only a parameterless constructor.
 */
using System.Web;

namespace AlraDex.Data
{
    class DataUserDetails
    {
        public DataUserDetails()
        {
        }
    }
}
