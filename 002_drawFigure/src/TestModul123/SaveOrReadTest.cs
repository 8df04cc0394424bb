using System;
using System.Windows.Forms;
using System.Xml;
using System.Security.Cryptography;
using System.IO;
using System.Data;

namespace TestModul123
{
    /// <summary>
    /// Saving or loading happens in the constructor; saveOrRead true saves the answers table, false
    /// loads it.
    /// </summary>
    class SaveOrReadTest
    {
        public SaveOrReadTest(S1TestModul.ClassTesting testingC, String fileName, Boolean saveOrRead)
        {
            if (saveOrRead)
            {
                // Replace changes every "tst" in the whole path, folders included, not only the
                // extension.
                this.Encrypt( fileName.Replace("tst", "xml"), testingC.GetAnswersTable);
            }
            else
            {
                Decrypt(fileName, testingC);
            }
        }
        /// <summary>
        /// File layout: 256 bytes holding the RSA-encrypted key (0-127) and IV (128-255), then the
        /// Rijndael ciphertext.
        /// </summary>
        private void Encrypt(String path, DataTable table)
        {
            table.WriteXml(path, XmlWriteMode.WriteSchema);
            RijndaelManaged myRijndael = new RijndaelManaged();
            myRijndael.GenerateIV();
            myRijndael.GenerateKey();
            byte[] packageKey = this.HideKeyAndVector(myRijndael.Key, myRijndael.IV, path);
            ICryptoTransform encryptor = myRijndael.CreateEncryptor();
            // The encryptor was already made above with the default padding, so this setting does
            // not affect it.
            myRijndael.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
            FileStream writeClient = new FileStream(path.Replace("xml", "tst"), FileMode.Create);
            byte[] xmlstrInByte;
            // The ciphertext goes to a side file first and is read back to be placed after the key
            // block.
            FileStream writeFile = new FileStream(path.Replace("xml", "tstS"), FileMode.Create);
            FileStream readFile = new FileStream(path, FileMode.Open);
            byte[] tableOfBytes = new byte[readFile.Length];
            readFile.Read(tableOfBytes, 0, tableOfBytes.Length);
            CryptoStream cryptStream = new CryptoStream(writeFile, encryptor, CryptoStreamMode.Write);
            cryptStream.Write(tableOfBytes, 0, tableOfBytes.Length);
            cryptStream.Close();
            readFile.Close();
            writeFile.Close();
            FileStream readFileTest = new FileStream(path.Replace("xml", "tstS"), FileMode.Open);
            xmlstrInByte = new byte[readFileTest.Length];
            readFileTest.Read(xmlstrInByte, 0, xmlstrInByte.Length);
            readFileTest.Close();
            Byte[] packageToWrite = new byte[256 + xmlstrInByte.Length];
            Array.Copy(packageKey, packageToWrite, packageKey.Length);
            Array.Copy(xmlstrInByte, 0, packageToWrite, 256, xmlstrInByte.Length);
            writeClient.Write(packageToWrite, 0, packageToWrite.Length);
            writeClient.Close();
            // Only the plain XML is deleted; the side file stays on disk.
            File.Delete(path);
        }

        private RSAParameters CreateParam()
        {
            RSAParameters param = new RSAParameters();
            // Placeholders: the real RSA key parameters are to be supplied here.
            byte[] d = new byte[128];
            byte[] dP = new byte[64];
            byte[] dQ = new byte[64];
            byte[] exponent = new byte[] { 1, 0,1};
            byte[] inverseQ = new byte[64];
            byte[] modulus = new byte[128];
            byte[] p = new byte[64];
            byte[] q = new byte[64];

           param.D =d;
           param.DP = dP;
           param.DQ = dQ;
           param.Exponent = exponent;
           param.InverseQ = inverseQ;
           param.Modulus = modulus;
           param.P = p;
           param.Q = q;
           return param;
        }

        /// <summary>
        /// With a 1024-bit key each RSA output is 128 bytes, which fills each half of the 256-byte
        /// block exactly.
        /// </summary>
        private Byte[] HideKeyAndVector(byte[] key, byte[] IV, String path)
        {
            RSAParameters para = CreateParam();
 
            RSACryptoServiceProvider myRsa = new RSACryptoServiceProvider(1024);

            myRsa.ImportParameters(para);

            // false selects PKCS#1 v1.5 padding; decryption must use the same choice.
            Byte[] k = myRsa.Encrypt(key, false);
            Byte[] V = myRsa.Encrypt(IV, false);
            Byte[] packageKey = new byte[256];
            Array.Copy(k, packageKey, k.Length);
            Array.Copy(V, 0, packageKey, 128, V.Length);
            return packageKey;

        }
        /// <summary>
        /// keys must hold at least 256 bytes; each 128-byte half is decrypted on its own.
        /// </summary>
        private void ShowKeyAndV(out byte[] key, out byte[] IV, String path, Byte[] keys)
        {
            RSAParameters para = CreateParam();

            RSACryptoServiceProvider myRsa = new RSACryptoServiceProvider(1024);

            myRsa.ImportParameters(para);
            byte[] keyForDecrypt = new byte[128];
            byte[] iiForDecrypt = new byte[128];
            Array.Copy(keys, keyForDecrypt, keyForDecrypt.Length);
            Array.Copy(keys, 128, iiForDecrypt, 0, iiForDecrypt.Length);
            key = myRsa.Decrypt(keyForDecrypt, false);
            IV = myRsa.Decrypt(iiForDecrypt, false);
        }
        /// <summary>
        /// The file must be at least 256 bytes long, else creating the ciphertext array fails.
        /// </summary>
        private void Decrypt(String path, S1TestModul.ClassTesting testingC)
        {
            RijndaelManaged myRijndael = new RijndaelManaged();
            FileStream toWriteInFile = new FileStream(path.Replace("tst", "xml"), FileMode.Create);
            FileStream readFile = new FileStream(path, FileMode.Open);
            Byte[] toWriteInByte = new byte[readFile.Length];
            readFile.Read(toWriteInByte, 0, toWriteInByte.Length);
            byte[] keys = new byte[256];
            byte[] bWriteToFile = new byte[readFile.Length - 256];
            Array.Copy(toWriteInByte, keys, keys.Length);
            Array.Copy(toWriteInByte, 256, bWriteToFile, 0, bWriteToFile.Length);
            byte[] key;
            byte[] IV;
            this.ShowKeyAndV(out key, out IV, path, keys);
            myRijndael.Key = key;
            myRijndael.IV = IV;
            // Must match the PKCS7 padding used when saving, or the final block fails to decrypt.
            myRijndael.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
            ICryptoTransform decryptor = myRijndael.CreateDecryptor();
            CryptoStream cryptStream = new CryptoStream(toWriteInFile, decryptor, CryptoStreamMode.Write);
            cryptStream.Write(bWriteToFile, 0, bWriteToFile.Length);
            // Closing the CryptoStream flushes the final block; the XML must be complete before it
            // is read back.
            cryptStream.Close();
            readFile.Close();
            toWriteInFile.Close();
            DataSet dS = new DataSet("NewDataSet");
            XmlReaderSettings settings = new XmlReaderSettings();
            // DTDs are refused and no external resources are resolved while reading the file.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(path.Replace("tst", "xml"), settings))
            {
                dS.ReadXml(reader, XmlReadMode.ReadSchema);
            }
            // An empty DataSet leaves the current answers table in place.
            if (dS.Tables.Count != 0)
                testingC.GetAnswersTable = dS.Tables[0];
            File.Delete(path.Replace("tst", "xml"));

        }
    }
}    
