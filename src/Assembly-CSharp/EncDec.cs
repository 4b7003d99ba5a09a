/// <summary>
/// Encrypts and decrypts strings with RijndaelManaged, using a key and IV that are both derived
/// from a password. EncryptString goes from UTF-8 bytes to ciphertext to Base64, and DecryptString
/// reverses each step. Both call GenerateKeyFromPassword to rebuild identical key material, so text
/// decrypts only with the password that encrypted it. No state is kept between calls.
/// </summary>
public class EncDec : UnityEngine.MonoBehaviour {
    public static string EncryptString( string _sourceString , string _password ) {
        System.Security.Cryptography.RijndaelManaged rijndael = new System.Security.Cryptography.RijndaelManaged();

        byte[] key , iv;
        // The same password always yields the same key and IV, so equal plaintexts encrypt to
        // equal Base64 output.
        GenerateKeyFromPassword( _password , rijndael.KeySize , out key , rijndael.BlockSize , out iv );
        rijndael.Key = key;
        rijndael.IV = iv;

        byte[] strBytes = System.Text.Encoding.UTF8.GetBytes( _sourceString );
        System.Security.Cryptography.ICryptoTransform encryptor = rijndael.CreateEncryptor();
        byte[] encBytes = encryptor.TransformFinalBlock( strBytes , 0 , strBytes.Length );
        encryptor.Dispose();

        return System.Convert.ToBase64String( encBytes );
    }

    public static string DecryptString( string _sourceString , string _password ) {
        System.Security.Cryptography.RijndaelManaged rijndael = new System.Security.Cryptography.RijndaelManaged();

        byte[] key , iv;
        GenerateKeyFromPassword( _password , rijndael.KeySize , out key , rijndael.BlockSize , out iv );
        rijndael.Key = key;
        rijndael.IV = iv;

        // This throws FormatException on input that is not valid Base64. The decryptor below can
        // throw CryptographicException when the password differs from the one used to encrypt.
        byte[] strBytes = System.Convert.FromBase64String( _sourceString );
        System.Security.Cryptography.ICryptoTransform decryptor = rijndael.CreateDecryptor();
        byte[] decBytes = decryptor.TransformFinalBlock( strBytes , 0 , strBytes.Length );
        decryptor.Dispose();

        return System.Text.Encoding.UTF8.GetString( decBytes );
    }

    private static void GenerateKeyFromPassword( string _password , int _keySize , out byte[] _key , int _blockSize , out byte[] _iv ) {
        byte[] salt = System.Text.Encoding.UTF8.GetBytes( "ENCRYPTION_SALT_PLACEHOLDER" );
        System.Security.Cryptography.Rfc2898DeriveBytes deriveBytes = new System.Security.Cryptography.Rfc2898DeriveBytes( _password , salt );
        // This must be set before GetBytes. Changing it changes every derived key, so text
        // encrypted with the old count would no longer decrypt.
        deriveBytes.IterationCount = 5;

        // Key and IV come from one continuous byte stream, so the order matters. With
        // RijndaelManaged defaults of a 256-bit key and a 128-bit block, the first 32 bytes become
        // the key and the next 16 bytes become the IV.
        _key = deriveBytes.GetBytes( _keySize / 8 );
        _iv = deriveBytes.GetBytes( _blockSize / 8 );
    }

    /// <summary>
    /// Logs the encryption of a fixed value under a fixed password. Because key derivation is
    /// deterministic, the logged text is the same on every run.
    /// </summary>
    public static void ShowGenerateKey() {
        int key = 0;
        UnityEngine.Debug.Log( "Generate Key = " + EncryptString( key.ToString() , "ENCRYPTION_PASSWORD_PLACEHOLDER" ) );
    }
}
