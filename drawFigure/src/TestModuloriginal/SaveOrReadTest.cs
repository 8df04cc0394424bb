/*
 * Saves a test's answers table to an encrypted file and loads it back. Saving writes the table as
 * XML with its schema, then encrypts it with a fresh Rijndael key and IV into a .tst file. The key
 * and IV are each RSA-encrypted with parameters fixed in code and stored in side files with the
 * extensions .t and .s. Loading reverses this: it RSA-decrypts the side files, decrypts the .tst
 * into a temporary XML file, reads that into a DataSet and hands the first table to ClassTesting.
 * The temporary XML is deleted in both directions.
 */
using System;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using S1TestModul;

namespace TestModuloriginal
{
    class SaveOrReadTest
    {
        public SaveOrReadTest(S1TestModul.ClassTesting testingC, string fileName, bool saveOrRead)
        {
            // When true, the table is written; when false, the file is read back into testingC.
            // The plain XML path is the file name with its extension changed to "xml".
            if (saveOrRead)
            {
                this.Encrypt(Path.ChangeExtension(fileName, "xml"), testingC.GetAnswersTable);
            }
            else
            {
                this.Decrypt(fileName, testingC);
            }
            
        }
        private void Encrypt(string path, DataTable table)
        {
            // The schema is written so that ReadXml with ReadSchema can rebuild the columns and
            // their types.
            table.WriteXml(path, XmlWriteMode.WriteSchema);

            RijndaelManaged rijndael = new RijndaelManaged();

            // A new key and IV are made for every save, so a .t and .s pair only opens the .tst
            // written alongside it.
            rijndael.GenerateIV();
            rijndael.GenerateKey();

            // This must run before the .tst is written. The side files are named by changing the
            // extension to "t" and "s".
            this.HideKeyAndVector(rijndael.Key, rijndael.IV, path);

            ICryptoTransform trans = rijndael.CreateEncryptor();

            // Named from path, so the .tst sits beside the .xml and shares its base name.
            FileStream f = new FileStream(Path.ChangeExtension(path, "tst"), FileMode.Create);
            FileStream xmlFile = new FileStream(path, FileMode.Open);
            byte[] r = new byte[xmlFile.Length];
            xmlFile.Read(r, 0, r.Length);
           
            // Encrypts while writing. Closing cs writes the final padded block, so it is closed
            // before f.
            CryptoStream cs = new CryptoStream(f, trans, CryptoStreamMode.Write);

            cs.Write(r, 0, r.Length);
            cs.Close(); xmlFile.Close(); f.Close();

            // Only the encrypted copy is kept.
            File.Delete(path);
        }
        /// <summary>
        /// HideKeyAndVector and ShowKeyAndV both build their RSA key from these same values, so
        /// side files written by one can be read back by the other.
        /// </summary>
        private RSAParameters CreateParam()
        {
            RSAParameters param = new RSAParameters();
            byte[] d = new byte[] { 136, 18, 69, 115, 147, 148, 3, 184, 32, 115, 1, 69, 70, 157, 218, 213, 178, 41, 227, 17, 8, 192, 154, 234, 161, 210, 116, 144, 45, 34, 208, 15, 59, 86, 99, 102, 40, 109, 123, 83, 20, 199, 68, 155, 155, 211, 136, 31, 60, 170, 185, 83, 100, 188, 222, 203, 204, 215, 162, 244, 61, 245, 27, 219, 145, 0, 132, 48, 243, 206, 253, 63, 102, 87, 162, 0, 55, 17, 103, 185, 41, 191, 200, 183, 158, 94, 232, 67, 162, 250, 145, 227, 10, 252, 133, 140, 234, 238, 211, 175, 215, 10, 220, 212, 132, 244, 104, 141, 96, 33, 172, 247, 97, 212, 9, 26, 196, 233, 21, 78, 218, 235, 250, 124, 104, 100, 7, 1 };
            byte[] dp = new byte[] { 92, 202, 49, 219, 61, 132, 177, 62, 33, 174, 203, 55, 160, 29, 138, 68, 37, 220, 7, 23, 75, 200, 241, 178, 119, 48, 168, 184, 57, 109, 125, 96, 148, 138, 107, 40, 44, 106, 143, 230, 232, 170, 170, 214, 108, 72, 120, 93, 251, 98, 14, 98, 37, 207, 117, 74, 68, 11, 183, 63, 237, 99, 45, 25 };
            byte[] dq = new byte[] { 5, 98, 99, 64, 61, 230, 200, 76, 34, 194, 65, 79, 49, 191, 33, 23, 83, 220, 67, 236, 120, 118, 177, 135, 104, 1, 62, 119, 62, 59, 6, 221, 231, 184, 20, 2, 209, 120, 73, 250, 47, 250, 47, 0, 147, 168, 212, 115, 97, 80, 80, 52, 26, 84, 229, 85, 100, 220, 37, 16, 165, 57, 198, 241 };
            byte[] e = new byte[] { 1, 0, 1 };
            byte[] iq = new byte[] { 151, 17, 115, 193, 231, 14, 14, 41, 202, 105, 133, 160, 172, 134, 200, 72, 224, 213, 239, 207, 155, 94, 154, 168, 146, 97, 90, 182, 85, 241, 48, 53, 235, 54, 224, 155, 92, 64, 121, 43, 143, 143, 1, 105, 207, 180, 77, 212, 117, 162, 137, 58, 171, 62, 146, 106, 13, 231, 19, 122, 29, 47, 107, 239 };
            byte[] n = new byte[] { 181, 91, 131, 42, 34, 81, 54, 154, 128, 33, 126, 205, 213, 19, 79, 236, 104, 180, 137, 128, 61, 17, 40, 112, 26, 164, 2, 24, 159, 179, 89, 148, 15, 197, 217, 180, 183, 156, 100, 182, 66, 124, 52, 232, 253, 164, 110, 205, 123, 165, 188, 15, 59, 212, 201, 54, 153, 212, 142, 235, 158, 1, 87, 158, 206, 210, 0, 25, 244, 213, 25, 31, 77, 246, 25, 39, 57, 197, 83, 155, 64, 193, 2, 30, 169, 76, 144, 225, 211, 237, 27, 33, 214, 236, 14, 113, 29, 159, 83, 24, 126, 228, 66, 27, 229, 42, 34, 116, 13, 254, 8, 252, 167, 201, 109, 204, 90, 17, 26, 4, 235, 168, 38, 247, 244, 150, 55, 225 };
            byte[] p = new byte[] { 248, 170, 233, 36, 89, 123, 69, 103, 1, 161, 219, 190, 21, 206, 152, 20, 47, 27, 216, 76, 39, 167, 244, 251, 52, 82, 71, 119, 25, 44, 76, 166, 33, 44, 121, 235, 63, 95, 43, 120, 11, 125, 90, 1, 175, 199, 240, 104, 56, 6, 183, 216, 67, 196, 93, 25, 241, 152, 118, 73, 120, 248, 192, 41 };
            byte[] q = new byte[] { 186, 180, 129, 77, 231, 124, 164, 4, 191, 148, 48, 245, 78, 154, 204, 12, 151, 27, 84, 228, 38, 90, 192, 20, 203, 205, 242, 133, 96, 122, 13, 171, 212, 98, 7, 111, 138, 79, 7, 27, 160, 38, 223, 13, 162, 117, 149, 213, 250, 138, 93, 62, 235, 209, 92, 37, 35, 178, 61, 223, 66, 178, 208, 249 };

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
        private byte[] HideKeyAndVector(byte[] key, byte[] IV, string path)
        {
            RSAParameters param = CreateParam();

            // ImportParameters replaces the key the provider generates for itself.
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024);
            rsa.ImportParameters(param);

            // false selects PKCS#1 v1.5 padding, which ShowKeyAndV must match when decrypting.
            byte[] encKey = rsa.Encrypt(key, false);
            byte[] encIV = rsa.Encrypt(IV, false);
            byte[] reslt = new byte[256];

            Array.Copy(encKey, reslt, encKey.Length);
            Array.Copy(encIV, 0, reslt, 128, encIV.Length);

            // Each side file holds one RSA-encrypted block, which ShowKeyAndV reads back whole.
            FileStream f = new FileStream(Path.ChangeExtension(path, "t"), FileMode.Create, FileAccess.Write);
            f.Write(encKey, 0, encKey.Length); f.Close();

            FileStream f1 = new FileStream(Path.ChangeExtension(path, "s"), FileMode.Create, FileAccess.Write);
            f1.Write(encIV, 0, encIV.Length); f1.Close();

            return reslt;
        }
        /// <summary>
        /// Reads the .t and .s files next to path in full and returns the plain Rijndael key and
        /// IV. Opening throws if either file is missing.
        /// </summary>
        private void ShowKeyAndV(out byte[] key, out byte[] IV, string path)
        {
            RSAParameters param = CreateParam();
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024);
            rsa.ImportParameters(param);

            FileStream f = new FileStream(Path.ChangeExtension(path, "t"), FileMode.Open, FileAccess.Read);
            byte[] encKey = new byte[f.Length];
            f.Read(encKey, 0, encKey.Length); f.Close();

            FileStream f1 = new FileStream(Path.ChangeExtension(path, "s"), FileMode.Open, FileAccess.Read);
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
        /// path is the encrypted file. The .t, .s and temporary .xml files are found by changing
        /// its extension.
        /// </summary>
        private void Decrypt(string path, S1TestModul.ClassTesting testingC)
        {
            RijndaelManaged rijndael = new RijndaelManaged();

            byte[] key, IV;
            ShowKeyAndV(out key, out IV, path);

            rijndael.Key = key;
            rijndael.IV = IV;



            ICryptoTransform trans = rijndael.CreateDecryptor();

            // FileMode.Create overwrites any existing .xml with the same name.
            FileStream f = new FileStream(Path.ChangeExtension(path, "xml"), FileMode.Create);
            FileStream tstFile = new FileStream(path, FileMode.Open);
            byte[] r = new byte[tstFile.Length];
            tstFile.Read(r, 0, r.Length);

            CryptoStream cs = new CryptoStream(f, trans, CryptoStreamMode.Write);

            cs.Write(r, 0, r.Length);
            // Close writes the last block and checks its padding, so a wrong key or a damaged file
            // fails here. The half-written XML is removed before the exception is rethrown.
            try
            {
                cs.Close();
            }
            catch
            {
                tstFile.Close(); f.Close();
                File.Delete(Path.ChangeExtension(path, "xml"));
                throw;
            }
            tstFile.Close(); f.Close();

            DataSet ds = new DataSet("NewDataSet");

            ds.ReadXml(Path.ChangeExtension(path, "xml"), XmlReadMode.ReadSchema);
            // If the XML has no tables, the table already in testingC stays as it is.
            if (ds.Tables.Count != 0)
                testingC.GetAnswersTable = ds.Tables[0];
            File.Delete(Path.ChangeExtension(path, "xml"));
        }
    }
}
