using System;
using System.Text;
using MelsaVan.Crypto;
using Xunit;

namespace Quaratia.Tests
{
    // Sign in, remembered account (MelsaVan.Crypto.StringEncryption: the login box keeps its hashed password
    // encrypted, zfd.ffx.ysR3, and Hvl.kvr decrypts it to sign in again): the stored text is not the password,
    // it decrypts to the same text, and stored text that is not ours reads as empty instead of failing the sign-in.
    public class SavedSignInPasswordTests
    {
        [Fact]
        public void TheStoredPasswordIsEncryptedDecryptsBackAndForeignTextReadsAsEmpty()
        {
            const string password = "Pässwörd 42!";

            string stored = StringEncryption.Encrypt(password);
            Assert.NotEqual(password, stored);
            Assert.NotEqual(Convert.ToBase64String(Encoding.UTF8.GetBytes(password)), stored);
            Assert.Equal(password, StringEncryption.Decrypt(stored));

            Assert.Equal("", StringEncryption.Decrypt("not stored by us"));
            Assert.Equal("", StringEncryption.Decrypt(Convert.ToBase64String(new byte[] { 1, 2, 3 })));
        }
    }
}
