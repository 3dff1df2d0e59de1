using System.Security.Cryptography;
using System.Text;

namespace SelteLio.Classes
{
    public static class SharedSV
    {
        // Fixed key and IV: the same password always gives the same stored text, so Login can compare them.
        private static readonly byte[] Key = Encoding.UTF8.GetBytes("SelteLio-DBPROERP-PassKey-32Byte");
        private static readonly byte[] IV = Encoding.UTF8.GetBytes("SelteLio-Pass-IV");

        public static string Encrypt(string text)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(text), IV));
            }
        }

        public static string Decrypt(string text)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(text), IV));
            }
        }
    }
}
