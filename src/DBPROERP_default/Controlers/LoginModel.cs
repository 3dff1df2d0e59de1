/*
 * Holds the user name and password that a login request sends.
 */
namespace SelteLio.DBPROERP_default.Controlers
{
    public class LoginModel
    {
        public string UsrNamA { get; set; }
        public string Pass { get; set; }
    }
}
