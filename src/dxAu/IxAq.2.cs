namespace dxAu {
    /// <summary>
    /// The edition decryptors of IxAq. They need the licence keys of Configurations.2.cs, whose
    /// decryption (Shaggy) is lost, so this half stays out of the build until those keys are back;
    /// without it IxAq's decryptor list is empty and no licence key is accepted.
    /// </summary>
    public abstract partial class IxAq {
        static partial void AddEditionDecryptors(System.Collections.Generic.List<ValueTypes.ValuePair<Quaratia.Platform.RpEdition, Encryption.SymmetricCipher>> decryptors) {
            decryptors.Add(yP7.xPQ.New<Quaratia.Platform.RpEdition, Encryption.SymmetricCipher>(Quaratia.Platform.RpEdition.Team, CreateDecryptor(Quaratia.Platform.Configuration.Configurations.TeamEncryptionKey)));
            decryptors.Add(yP7.xPQ.New<Quaratia.Platform.RpEdition, Encryption.SymmetricCipher>(Quaratia.Platform.RpEdition.Pro, CreateDecryptor(Quaratia.Platform.Configuration.Configurations.ProEncryptionKey)));
            decryptors.Add(yP7.xPQ.New<Quaratia.Platform.RpEdition, Encryption.SymmetricCipher>(Quaratia.Platform.RpEdition.Enterprise, CreateDecryptor(Quaratia.Platform.Configuration.Configurations.EnterpriseEncryptionKey)));
            decryptors.Add(yP7.xPQ.New<Quaratia.Platform.RpEdition, Encryption.SymmetricCipher>(Quaratia.Platform.RpEdition.Team, CreateDecryptor(Quaratia.Platform.Configuration.Configurations.CaltevexTeamEncryptionKey)));
        }
    }
}
