using System;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using S1TestModul;

namespace TestModuloriginal
{
    /// <summary>
    /// Saves a test's answer table as a Rijndael-encrypted .tst file, or loads it back. The random
    /// session key and IV are RSA-encrypted into two side files.
    /// </summary>
    class SaveOrReadTest
    {
        public SaveOrReadTest(S1TestModul.ClassTesting testingC, string fileName, bool saveOrRead)
        {
            // When true, the table is written; when false, the file is read back into testingC.
            // The plain XML path is the file name with every "tst" replaced by "xml".
            if (saveOrRead)
            {
                this.Encrypt(fileName.Replace("tst", "xml"), testingC.GetAnswersTable);
            }
            else
            {
                this.Decrypt(fileName, testingC);
            }
            
        }
        private void Encrypt(string path, DataTable table)
        {
            // The table and its schema are written as plain XML first, so the bytes can be read
            // back and encrypted. The plain file is deleted at the end.
            table.WriteXml(path, XmlWriteMode.WriteSchema);

            RijndaelManaged rijndael = new RijndaelManaged();

            // Each save gets a fresh key and IV, so a .tst opens only with the side files written
            // by the same save.
            rijndael.GenerateIV();
            rijndael.GenerateKey();

            // This must run before the .tst is written. The side files are named by replacing
            // "xml" with "t" and "s".
            this.HideKeyAndVector(rijndael.Key, rijndael.IV, path);

            ICryptoTransform trans = rijndael.CreateEncryptor();

            FileStream f = new FileStream(path.Replace("xml", "tst"), FileMode.Create);
            FileStream key = new FileStream(path, FileMode.Open);
            byte[] r = new byte[key.Length];
            key.Read(r, 0, r.Length);
           
            // Closing cs before f flushes the final padded block. Closing f first would lose it.
            CryptoStream cs = new CryptoStream(f, trans, CryptoStreamMode.Write);

            cs.Write(r, 0, r.Length);
            cs.Close(); key.Close(); f.Close();

            File.Delete(path);
        }
        /// <summary>
        /// Builds the RSA key used both to hide and to recover the session key, so both directions
        /// must see the same values.
        /// </summary>
        private RSAParameters CreateParam()
        {
            RSAParameters param = new RSAParameters();
            // RSA key material placeholders: supply the real key values here
            byte[] d = new byte[] { 0x00 };
            byte[] dp = new byte[] { 0x00 };
            byte[] dq = new byte[] { 0x00 };
            byte[] e = new byte[] { 1, 0, 1 };
            byte[] iq = new byte[] { 0x00 };
            byte[] n = new byte[] { 0x00 };
            byte[] p = new byte[] { 0x00 };
            byte[] q = new byte[] { 0x00 };

            param.D = d;
            param.DP = dp;
            param.DQ = dq;
            param.Exponent = e;
            param.InverseQ = iq;
            param.Modulus = n; 
            param.P = p;
            param.Q = q;

            return param;
        }
        /// <summary>
        /// With a 1024-bit key and PKCS#1 v1.5 padding (false), each encrypted value is 128 bytes.
        /// So reslt holds the key at offset 0 and the IV at offset 128.
        /// </summary>
        private byte[] HideKeyAndVector(byte[] key, byte[] IV, string path)
        {
            RSAParameters param = CreateParam();

            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024);
            rsa.ImportParameters(param);

            byte[] encKey = rsa.Encrypt(key, false);
            byte[] encIV = rsa.Encrypt(IV, false);
            byte[] reslt = new byte[256];

            Array.Copy(encKey, reslt, encKey.Length);
            Array.Copy(encIV, 0, reslt, 128, encIV.Length);

            FileStream f = new FileStream(path.Replace("xml", "t"), FileMode.Create, FileAccess.Write);
            f.Write(encKey, 0, encKey.Length); f.Close();

            FileStream f1 = new FileStream(path.Replace("xml", "s"), FileMode.Create, FileAccess.Write);
            f1.Write(encIV, 0, encIV.Length); f1.Close();

            return reslt;
        }
        /// <summary>
        /// Reverses HideKeyAndVector by reading the .t and .s files next to the .tst. Opening fails
        /// if either file is absent.
        /// </summary>
        private void ShowKeyAndV(out byte[] key, out byte[] IV, string path)
        {
            RSAParameters param = CreateParam();
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024);
            rsa.ImportParameters(param);

            FileStream f = new FileStream(path.Replace("tst", "t"), FileMode.Open, FileAccess.Read);
            byte[] encKey = new byte[f.Length];
            f.Read(encKey, 0, encKey.Length); f.Close();

            FileStream f1 = new FileStream(path.Replace("tst", "s"), FileMode.Open, FileAccess.Read);
            byte[] encIV = new byte[f1.Length];
            f1.Read(encIV, 0, encIV.Length); f1.Close();

            key = rsa.Decrypt(encKey, false); //достаю ключ по зашифрованному ключу
            IV = rsa.Decrypt(encIV, false); //достаю вектор по зашифрованному вектору
        }

        private void Write(byte[] bts, string name)
        {
            StreamWriter sw = new StreamWriter("C:\\" + name + ".txt");
            for (int i = 0; i < bts.Length; i++)
                sw.Write(bts[i].ToString() + ",");
            sw.Close();
        }
        /// <summary>
        /// The decrypted XML is written beside the .tst, loaded into a DataSet, and then deleted.
        /// </summary>
        private void Decrypt(string path, S1TestModul.ClassTesting testingC)
        {
            RijndaelManaged rijndael = new RijndaelManaged();

            byte[] key, IV;
            ShowKeyAndV(out key, out IV, path);

            rijndael.Key = key;
            rijndael.IV = IV;



            ICryptoTransform trans = rijndael.CreateDecryptor();

            FileStream f = new FileStream(path.Replace("tst", "xml"), FileMode.Create);
            FileStream key1 = new FileStream(path, FileMode.Open);
            byte[] r = new byte[key1.Length];
            key1.Read(r, 0, r.Length);

            // In write mode, padding is stripped when cs closes. A wrong key or IV shows up as a
            // CryptographicException at that point.
            CryptoStream cs = new CryptoStream(f, trans, CryptoStreamMode.Write);

            cs.Write(r, 0, r.Length);
            cs.Close(); key1.Close(); f.Close();

            DataSet ds = new DataSet("NewDataSet");

            ds.ReadXml(path.Replace("tst", "xml"), XmlReadMode.ReadSchema);
            // Only the first table is taken. If the file holds no table, the current answers table
            // stays as it was.
            if (ds.Tables.Count != 0)
                testingC.GetAnswersTable = ds.Tables[0];
            File.Delete(path.Replace("tst", "xml"));
        }
    }
}
