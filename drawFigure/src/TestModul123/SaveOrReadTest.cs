/*
 * Saves a test's answers table to an encrypted file and loads it back into the testing object.
 * Saving writes the DataTable as XML with its schema and encrypts those bytes with a fresh
 * Rijndael key and IV. It then RSA-encrypts the key and IV with fixed parameters into a 256-byte
 * header and writes the header followed by the ciphertext to a .tst file. Reading splits off the
 * header, recovers the key and IV, decrypts the rest into a temporary .xml file and loads it into
 * a DataSet whose first table replaces the answers table. All of this runs from the constructor,
 * and the Boolean flag picks the direction.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Security.Cryptography;
using System.IO;
using System.Data;

namespace TestModul123
{
    class SaveOrReadTest
    {
        /// <summary>
        /// When saveOrRead is true the answers table of testingC is written out; when false
        /// fileName is read and may replace that table. All work is done here, so constructing the
        /// object is the whole operation.
        /// </summary>
        public SaveOrReadTest(S1TestModul.ClassTesting testingC, String fileName, Boolean saveOrRead)
        {
            if (saveOrRead)
            {
                // Only the extension of fileName is changed, so the .xml, .tst and .tstS files all
                // share its folder and base name.
                this.Encrypt( Path.ChangeExtension(fileName, "xml"), testingC.GetAnswersTable);
            }
            else
            {
                // fileName is used as given and must have the layout that Encrypt writes: a
                // 256-byte RSA header followed by Rijndael ciphertext.
                Decrypt(fileName, testingC);
            }
        }
        private void Encrypt(String path, DataTable table)
        {
            // The schema is written with the data so that Decrypt can rebuild column names and
            // types with XmlReadMode.ReadSchema.
            table.WriteXml(path, XmlWriteMode.WriteSchema);
            RijndaelManaged myRijndael = new RijndaelManaged();
            // Each save uses a new random IV and key. With RijndaelManaged defaults these are 16
            // and 32 bytes, which each fit in one RSA block.
            myRijndael.GenerateIV();
            myRijndael.GenerateKey();
            // The header is built before any data is encrypted, so a failure here leaves only the
            // .xml file on disk.
            byte[] packageKey = this.HideKeyAndVector(myRijndael.Key, myRijndael.IV, path);
            ICryptoTransform encryptor = myRijndael.CreateEncryptor();
            myRijndael.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
            FileStream writeClient = new FileStream(Path.ChangeExtension(path, "tst"), FileMode.Create);
            byte[] xmlstrInByte;
            FileStream writeFile = new FileStream(Path.ChangeExtension(path, "tstS"), FileMode.Create);
            FileStream readFile = new FileStream(path, FileMode.Open);
            byte[] tableOfBytes = new byte[readFile.Length];
            readFile.Read(tableOfBytes, 0, tableOfBytes.Length);
            // CryptoStream encrypts as it writes into the .tstS stream; the whole XML file was
            // read into memory first.
            CryptoStream cryptStream = new CryptoStream(writeFile, encryptor, CryptoStreamMode.Write);
            cryptStream.Write(tableOfBytes, 0, tableOfBytes.Length);
            // Closing the CryptoStream flushes the final PKCS7-padded block; without it the
            // ciphertext would be cut short.
            cryptStream.Close();
            readFile.Close();
            writeFile.Close();
            // The ciphertext is read back from disk so it can be placed after the key header in
            // one buffer.
            FileStream readFileTest = new FileStream(Path.ChangeExtension(path, "tstS"), FileMode.Open);
            xmlstrInByte = new byte[readFileTest.Length];
            readFileTest.Read(xmlstrInByte, 0, xmlstrInByte.Length);
            readFileTest.Close();
            // Layout: bytes 0-127 hold the RSA-encrypted key, 128-255 the RSA-encrypted IV, and
            // the ciphertext follows. For example, a 1000-byte XML file pads to 1008 bytes, giving
            // a 1264-byte .tst file.
            Byte[] packageToWrite = new byte[256 + xmlstrInByte.Length];
            Array.Copy(packageKey, packageToWrite, packageKey.Length);
            Array.Copy(xmlstrInByte, 0, packageToWrite, 256, xmlstrInByte.Length);
            writeClient.Write(packageToWrite, 0, packageToWrite.Length);
            writeClient.Close();
            // The plaintext XML is removed once the .tst file has been written.
            File.Delete(path);
        }

        /// <summary>
        /// Builds the same RSA key on every call from arrays fixed in this method, so
        /// HideKeyAndVector and ShowKeyAndV always use one key. The 128-byte modulus matches the
        /// 1024-bit provider size set by both callers.
        /// </summary>
        private RSAParameters CreateParam()
        {
            RSAParameters param = new RSAParameters();
            byte[] d = new byte[128] { 136, 18, 69, 115, 147, 148, 3, 184, 32, 115, 1, 69, 70, 157, 218, 213, 178, 41, 227, 17, 8, 192, 154, 234, 161, 210, 116, 144, 45, 34, 208, 15, 59, 86, 99, 102, 40, 109, 123, 83, 20, 199, 68, 155, 155, 211, 136, 31, 60, 170, 185, 83, 100, 188, 222, 203, 204, 215, 162, 244, 61, 245, 27, 219, 145, 0, 132, 48, 243, 206, 253, 63, 102, 87, 162, 0, 55, 17, 103, 185, 41, 191, 200, 183, 158, 94, 232, 67, 162, 250, 145, 227, 10, 252, 133, 140, 234, 238, 211, 175, 215, 10, 220, 212, 132, 244, 104, 141, 96, 33, 172, 247, 97, 212, 9, 26, 196, 233, 21, 78, 218, 235, 250, 124, 104, 100, 7, 1 };
            byte[] dP = new byte[64] { 92, 202, 49, 219, 61, 132, 177, 62, 33, 174, 203, 55, 160, 29, 138, 68, 37, 220, 7, 23, 75, 200, 241, 178, 119, 48, 168, 184, 57, 109, 125, 96, 148, 138, 107, 40, 44, 106, 143, 230, 232, 170, 170, 214, 108, 72, 120, 93, 251, 98, 14, 98, 37, 207, 117, 74, 68, 11, 183, 63, 237, 99, 45, 25 };
            byte[] dQ = new byte[64] { 5, 98, 99, 64, 61, 230, 200, 76, 34, 194, 65, 79, 49, 191, 33, 23, 83, 220, 67, 236, 120, 118, 177, 135, 104, 1, 62, 119, 62, 59, 6, 221, 231, 184, 20, 2, 209, 120, 73, 250, 47, 250, 47, 0, 147, 168, 212, 115, 97, 80, 80, 52, 26, 84, 229, 85, 100, 220, 37, 16, 165, 57, 198, 241 };
            byte[] exponent = new byte[] { 1, 0,1};
            byte[] inverseQ = new byte[64] { 151, 17, 115, 193, 231, 14, 14, 41, 202, 105, 133, 160, 172, 134, 200, 72, 224, 213, 239, 207, 155, 94, 154, 168, 146, 97, 90, 182, 85, 241, 48, 53, 235, 54, 224, 155, 92, 64, 121, 43, 143, 143, 1, 105, 207, 180, 77, 212, 117, 162, 137, 58, 171, 62, 146, 106, 13, 231, 19, 122, 29, 47, 107, 239 };
            byte[] modulus = new byte[128] { 181, 91, 131, 42, 34, 81, 54, 154, 128, 33, 126, 205, 213, 19, 79, 236, 104, 180, 137, 128, 61, 17, 40, 112, 26, 164, 2, 24, 159, 179, 89, 148, 15, 197, 217, 180, 183, 156, 100, 182, 66, 124, 52, 232, 253, 164, 110, 205, 123, 165, 188, 15, 59, 212, 201, 54, 153, 212, 142, 235, 158, 1, 87, 158, 206, 210, 0, 25, 244, 213, 25, 31, 77, 246, 25, 39, 57, 197, 83, 155, 64, 193, 2, 30, 169, 76, 144, 225, 211, 237, 27, 33, 214, 236, 14, 113, 29, 159, 83, 24, 126, 228, 66, 27, 229, 42, 34, 116, 13, 254, 8, 252, 167, 201, 109, 204, 90, 17, 26, 4, 235, 168, 38, 247, 244, 150, 55, 225 };
            byte[] p = new byte[64] { 248, 170, 233, 36, 89, 123, 69, 103, 1, 161, 219, 190, 21, 206, 152, 20, 47, 27, 216, 76, 39, 167, 244, 251, 52, 82, 71, 119, 25, 44, 76, 166, 33, 44, 121, 235, 63, 95, 43, 120, 11, 125, 90, 1, 175, 199, 240, 104, 56, 6, 183, 216, 67, 196, 93, 25, 241, 152, 118, 73, 120, 248, 192, 41 };
            byte[] q = new byte[64] { 186, 180, 129, 77, 231, 124, 164, 4, 191, 148, 48, 245, 78, 154, 204, 12, 151, 27, 84, 228, 38, 90, 192, 20, 203, 205, 242, 133, 96, 122, 13, 171, 212, 98, 7, 111, 138, 79, 7, 27, 160, 38, 223, 13, 162, 117, 149, 213, 250, 138, 93, 62, 235, 209, 92, 37, 35, 178, 61, 223, 66, 178, 208, 249 };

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
        /// With fOAEP false each Encrypt call uses PKCS#1 v1.5 padding and returns 128 bytes for a
        /// 1024-bit key. The encrypted key and IV therefore fill the two halves of the 256-byte
        /// buffer exactly. The path argument is not read.
        /// </summary>
        private Byte[] HideKeyAndVector(byte[] key, byte[] IV, String path)
        {
            RSAParameters para = CreateParam();
 
            RSACryptoServiceProvider myRsa = new RSACryptoServiceProvider(1024);

            myRsa.ImportParameters(para);

            Byte[] k = myRsa.Encrypt(key, false);
            Byte[] V = myRsa.Encrypt(IV, false);
            Byte[] packageKey = new byte[256];
            Array.Copy(k, packageKey, k.Length);
            Array.Copy(V, 0, packageKey, 128, V.Length);
            return packageKey;

        }
        /// <summary>
        /// Reverses HideKeyAndVector: it splits the 256-byte header at offset 128 and RSA-decrypts
        /// each half with the same fixed key. Decrypt throws CryptographicException if a half was
        /// not produced with that key.
        /// </summary>
        private void ShowKeyAndV(out byte[] key, out byte[] IV, String path, Byte[] keys)
        {
            RSAParameters para = CreateParam();

            RSACryptoServiceProvider myRsa = new RSACryptoServiceProvider(1024);

            myRsa.ImportParameters(para);
            byte[] keyForDecrypt = new byte[128];
            byte[] ivForDecrypt = new byte[128];
            Array.Copy(keys, keyForDecrypt, keyForDecrypt.Length);
            Array.Copy(keys, 128, ivForDecrypt, 0, ivForDecrypt.Length);
            key = myRsa.Decrypt(keyForDecrypt, false);
            IV = myRsa.Decrypt(ivForDecrypt, false);
        }
        /// <summary>
        /// Rebuilds the answers table from a file written by Encrypt. The decrypted XML passes
        /// through a temporary .xml file beside path.
        /// </summary>
        private void Decrypt(String path, S1TestModul.ClassTesting testingC)
        {
            RijndaelManaged myRijndael = new RijndaelManaged();
            // The output file is created, or truncated, before anything is read, which is why the
            // catch block deletes it.
            FileStream toWriteInFile = new FileStream(Path.ChangeExtension(path, "xml"), FileMode.Create);
            FileStream readFile = new FileStream(path, FileMode.Open);
            try
            {
                Byte[] toWriteInByte = new byte[readFile.Length];
                readFile.Read(toWriteInByte, 0, toWriteInByte.Length);
                byte[] keys = new byte[256];
                // A file shorter than 256 bytes makes this length negative; the allocation then
                // throws and control reaches the catch block.
                byte[] bWriteToFile = new byte[readFile.Length - 256];
                Array.Copy(toWriteInByte, keys, keys.Length);
                Array.Copy(toWriteInByte, 256, bWriteToFile, 0, bWriteToFile.Length);
                byte[] key;
                byte[] IV;
                this.ShowKeyAndV(out key, out IV, path, keys);
                // Assigning the decrypted Key and IV also sets the key and block sizes from their
                // lengths.
                myRijndael.Key = key;
                myRijndael.IV = IV;
                myRijndael.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
                ICryptoTransform decryptor = myRijndael.CreateDecryptor();
                CryptoStream cryptStream = new CryptoStream(toWriteInFile, decryptor, CryptoStreamMode.Write);
                cryptStream.Write(bWriteToFile, 0, bWriteToFile.Length);
                // Closing flushes the last block and strips PKCS7 padding; padding that does not
                // match, as with the wrong key, throws CryptographicException here.
                cryptStream.Close();
            }
            catch
            {
                // On any failure both streams are closed and the partial .xml is removed before
                // the same exception is rethrown to the caller.
                readFile.Close();
                toWriteInFile.Close();
                File.Delete(Path.ChangeExtension(path, "xml"));
                throw;
            }
            readFile.Close();
            toWriteInFile.Close();
            DataSet dS = new DataSet("NewDataSet");
            XmlReaderSettings settings = new XmlReaderSettings();
            // DTD processing is refused and no resolver is set, so reading this file fetches no
            // external entities or resources.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(Path.ChangeExtension(path, "xml"), settings))
            {
                dS.ReadXml(reader, XmlReadMode.ReadSchema);
            }
            // The answers table is replaced only when the XML held at least one table, and only
            // its first table is used; otherwise the current table stays.
            if (dS.Tables.Count != 0)
                testingC.GetAnswersTable = dS.Tables[0];
            // The temporary plaintext file is removed after a successful load.
            File.Delete(Path.ChangeExtension(path, "xml"));

        }
    }
}    
