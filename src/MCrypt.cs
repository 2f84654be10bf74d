/*
 * Encrypts and decrypts strings with Rijndael in CBC mode using a 256-bit key, a 256-bit block,
 * zero padding and Base64 text. Key and IV are the UTF-8 bytes of the given strings, so the IV
 * string must encode to 32 bytes and the key to a size the cipher accepts.
 */
using UnityEngine;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Security;

public class MCrypt
{
    public string EncryptAES256(string prm_key, string prm_iv,string prm_text_to_encrypt)
    {
        string sEncrypted    = prm_text_to_encrypt;
        RijndaelManaged rj   = new RijndaelManaged();
        // Zero padding fills the last block with 0 bytes, so trailing 0 bytes in the plaintext
        // cannot be told apart from padding after decryption.
        rj.Padding           = PaddingMode.Zeros;
        rj.Mode              = CipherMode.CBC;
        rj.KeySize           = 256;
        // A 256-bit block is what makes the IV 32 bytes rather than 16.
        rj.BlockSize         = 256;
        byte[] encrypted;
        byte[] toEncryptArray;
        byte[] KEY           = new byte[0];
        byte[] IV            = new byte[0];
        KEY             = System.Text.Encoding.UTF8.GetBytes(prm_key); //암호화키
        IV              = System.Text.Encoding.UTF8.GetBytes(prm_iv); //32바이트여야 합니다.
        ICryptoTransform encryptor = rj.CreateEncryptor(KEY,IV);
        MemoryStream msEncrypt       = new MemoryStream();
        CryptoStream csEncrypt       = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);
        //문자열을 byte배열로 변환
        toEncryptArray          = System.Text.Encoding.UTF8.GetBytes(sEncrypted);
        csEncrypt.Write(toEncryptArray, 0, toEncryptArray.Length);
        // FlushFinalBlock writes the padded last block; without it the output would lack that
        // block.
        csEncrypt.FlushFinalBlock();
        encrypted               = msEncrypt.ToArray();
        return System.Convert.ToBase64String(encrypted);
    }
    //AES256 복호화 함수
    public string DecryptAES256(string prm_key, string prm_iv,string prm_text_to_decrypt)
    {
        // Empty input and the literal text null both give an empty string instead of reaching
        // Base64 decoding.
        if(prm_text_to_decrypt== string.Empty || prm_text_to_decrypt == "null")
        {
            return string.Empty;
        }
        string sEncrypted = prm_text_to_decrypt;
        RijndaelManaged rj = new RijndaelManaged();
        rj.Padding   = PaddingMode.Zeros;
        rj.Mode      = CipherMode.CBC;
        rj.KeySize   = 256;
        rj.BlockSize = 256;
        byte[] KEY           = new byte[0];
        byte[] IV           = new byte[0]; 
        KEY = System.Text.Encoding.UTF8.GetBytes(prm_key); //암호화키
        IV = System.Text.Encoding.UTF8.GetBytes(prm_iv); //32바이트여야 합니다.
        ICryptoTransform encryptor = rj.CreateDecryptor(KEY,IV);
        byte[] fromEncrypt = System.Convert.FromBase64String(sEncrypted);
        // The output buffer is as long as the ciphertext; with zero padding the plaintext is never
        // longer, and the unused tail stays zero.
        byte[] toEncryptArray = new byte[fromEncrypt.Length];
        MemoryStream msEncrypt = new MemoryStream(fromEncrypt);
        CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Read);
        csEncrypt.Read(toEncryptArray, 0, toEncryptArray.Length);
        // Trim removes the zero padding, along with any leading or trailing zero bytes of the
        // plaintext itself.
        return System.Text.Encoding.UTF8.GetString(toEncryptArray).Trim('\0');
    }
}
