namespace Encryption
{
    public enum EncryptAlgorithms
    {
        RSA,
        AES,
        SHA,
        DES
    }

    public static class EncryptManager
    {
        public static IEncryptUtil GetEncryptUtil(EncryptAlgorithms algori = EncryptAlgorithms.RSA)
        {
            switch (algori)
            {
                case EncryptAlgorithms.AES:
                    return new AES();
                case EncryptAlgorithms.SHA:
                    return new SHA();
                case EncryptAlgorithms.DES:
                    return new DES();
                case EncryptAlgorithms.RSA:
                default:
                    return new RSA();
            }
        }
    }
}
