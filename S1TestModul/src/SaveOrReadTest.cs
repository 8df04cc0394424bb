/*
 * Saves a ClassTesting answer table to an encrypted file and reads it back, using one Rijndael key
 * and IV per machine, kept RSA-encrypted under the local machine registry. The constructor first
 * makes sure that key and IV exist. It then either writes the table as XML with its schema,
 * encrypts that XML into a .tst file and deletes the XML, or decrypts a given file into a
 * temporary XML file, loads it and replaces the table. Both directions unwrap the stored values
 * with the RSA parameters that wrapped them, so a file decrypts correctly only with the registry
 * values it was written under.
 */
using System;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using Microsoft.Win32;

namespace S1TestModul
{
    public class SaveOrReadTest
    {
        /// <summary>
        /// GetKeyAndIV must run before either branch, since ShowKeyAndV reads the registry values
        /// it writes the first time. When saveOrRead is true, the table is saved to fileName with
        /// its extension changed to .xml and then .tst; when false, fileName itself is decrypted.
        /// </summary>
        public SaveOrReadTest(ClassTesting testingC, string fileName, bool saveOrRead)
        {
            GetKeyAndIV();
            if (saveOrRead)
            {
                Encrypt(Path.ChangeExtension(fileName, "xml"), testingC.GetAnswersTable);
            }
            else
            {
                Decrypt(fileName, testingC);
            }
        }

        private void Encrypt(string path, DataTable table)
        {
            // WriteSchema stores the column types, so the ReadSchema call in Decrypt rebuilds the
            // Int32, Boolean and byte-array columns.
            table.WriteXml(path, XmlWriteMode.WriteSchema);

            RijndaelManaged RDKey = new RijndaelManaged();
            byte[] key;
            byte[] IV;
            // If the registry has no values, ShowKeyAndV returns empty arrays, and assigning them
            // to RijndaelManaged throws. Encryption then stops before the .tst file is created.
            ShowKeyAndV(out key, out IV, "");
            RDKey.Key = key;
            RDKey.IV = IV;            

            ICryptoTransform crt = RDKey.CreateEncryptor();//CreateEncryptor

            //get The xmlFile include in to the CryptoStream class
            FileStream fileForCryptingKey = new FileStream(Path.ChangeExtension(path, "tst"), FileMode.Create);
            // The whole plaintext XML is read into memory before it is fed to the encryptor.
            FileStream fileForWitingToXML = new FileStream(path, FileMode.Open);

            //Read The file from The File stream into the Simple array
            byte[] source = new byte[fileForWitingToXML.Length];
            fileForWitingToXML.Read(source, 0, source.Length);

            //get The Simple Array to the the CryptoStream class
            CryptoStream crStream = new CryptoStream(fileForCryptingKey, crt, CryptoStreamMode.Write);
            crStream.Write(source, 0, source.Length);
            // Closing the CryptoStream writes the final padded block; without it the .tst file
            // would end short.
            crStream.Close();
            fileForWitingToXML.Close();
            fileForCryptingKey.Close();

            // The plaintext XML is removed so only the encrypted .tst file remains.
            File.Delete(path);
        }

        /// <summary>
        /// Builds a full 1024-bit RSA private key from fixed arrays: a 128-byte Modulus and D, and
        /// 64-byte P, Q, DP, DQ and InverseQ. The same values both wrap and unwrap the key and IV.
        /// </summary>
        private RSAParameters CreateParam()
        {
            RSAParameters str = new RSAParameters();

            //Rsa.d

            byte[] numData1 = new byte[128] { 136, 18, 69, 115, 147, 148, 3, 184, 32, 115, 1, 69, 70, 157, 218, 213, 178, 41, 227, 17, 8, 192, 154, 234, 161, 210, 116, 144, 45, 34, 208, 15, 59, 86, 99, 102, 40, 109, 123, 83, 20, 199, 68, 155, 155, 211, 136, 31, 60, 170, 185, 83, 100, 188, 222, 203, 204, 215, 162, 244, 61, 245, 27, 219, 145, 0, 132, 48, 243, 206, 253, 63, 102, 87, 162, 0, 55, 17, 103, 185, 41, 191, 200, 183, 158, 94, 232, 67, 162, 250, 145, 227, 10, 252, 133, 140, 234, 238, 211, 175, 215, 10, 220, 212, 132, 244, 104, 141, 96, 33, 172, 247, 97, 212, 9, 26, 196, 233, 21, 78, 218, 235, 250, 124, 104, 100, 7, 1 };
            str.D = numData1;

            //Rsa.Dp

            byte[] numData4 = new byte[64] { 92, 202, 49, 219, 61, 132, 177, 62, 33, 174, 203, 55, 160, 29, 138, 68, 37, 220, 7, 23, 75, 200, 241, 178, 119, 48, 168, 184, 57, 109, 125, 96, 148, 138, 107, 40, 44, 106, 143, 230, 232, 170, 170, 214, 108, 72, 120, 93, 251, 98, 14, 98, 37, 207, 117, 74, 68, 11, 183, 63, 237, 99, 45, 25 };
            str.DP = numData4;

            //Rsa.Dq
            byte[] numData5 = new byte[64] { 5, 98, 99, 64, 61, 230, 200, 76, 34, 194, 65, 79, 49, 191, 33, 23, 83, 220, 67, 236, 120, 118, 177, 135, 104, 1, 62, 119, 62, 59, 6, 221, 231, 184, 20, 2, 209, 120, 73, 250, 47, 250, 47, 0, 147, 168, 212, 115, 97, 80, 80, 52, 26, 84, 229, 85, 100, 220, 37, 16, 165, 57, 198, 241 };
            str.DQ = numData5;

            //Rsa.Exponent //65537
			str.Exponent = new byte[3] { 1, 0, 1 };

            //Rsa.InverseQ
			byte[] numData3 = new byte[64] { 151, 17, 115, 193, 231, 14, 14, 41, 202, 105, 133, 160, 172, 134, 200, 72, 224, 213, 239, 207, 155, 94, 154, 168, 146, 97, 90, 182, 85, 241, 48, 53, 235, 54, 224, 155, 92, 64, 121, 43, 143, 143, 1, 105, 207, 180, 77, 212, 117, 162, 137, 58, 171, 62, 146, 106, 13, 231, 19, 122, 29, 47, 107, 239 };
            str.InverseQ = numData3;

            //Rsa.Modulus
            byte[] numData2 = new byte[128] { 181, 91, 131, 42, 34, 81, 54, 154, 128, 33, 126, 205, 213, 19, 79, 236, 104, 180, 137, 128, 61, 17, 40, 112, 26, 164, 2, 24, 159, 179, 89, 148, 15, 197, 217, 180, 183, 156, 100, 182, 66, 124, 52, 232, 253, 164, 110, 205, 123, 165, 188, 15, 59, 212, 201, 54, 153, 212, 142, 235, 158, 1, 87, 158, 206, 210, 0, 25, 244, 213, 25, 31, 77, 246, 25, 39, 57, 197, 83, 155, 64, 193, 2, 30, 169, 76, 144, 225, 211, 237, 27, 33, 214, 236, 14, 113, 29, 159, 83, 24, 126, 228, 66, 27, 229, 42, 34, 116, 13, 254, 8, 252, 167, 201, 109, 204, 90, 17, 26, 4, 235, 168, 38, 247, 244, 150, 55, 225 };
            str.Modulus = numData2;

            //Rsa.p
            byte[] numData6 = new byte[64] { 248, 170, 233, 36, 89, 123, 69, 103, 1, 161, 219, 190, 21, 206, 152, 20, 47, 27, 216, 76, 39, 167, 244, 251, 52, 82, 71, 119, 25, 44, 76, 166, 33, 44, 121, 235, 63, 95, 43, 120, 11, 125, 90, 1, 175, 199, 240, 104, 56, 6, 183, 216, 67, 196, 93, 25, 241, 152, 118, 73, 120, 248, 192, 41 };
            str.P = numData6;

            //Rsa.q
            byte[] numData7 = new byte[64] { 186, 180, 129, 77, 231, 124, 164, 4, 191, 148, 48, 245, 78, 154, 204, 12, 151, 27, 84, 228, 38, 90, 192, 20, 203, 205, 242, 133, 96, 122, 13, 171, 212, 98, 7, 111, 138, 79, 7, 27, 160, 38, 223, 13, 162, 117, 149, 213, 250, 138, 93, 62, 235, 209, 92, 37, 35, 178, 61, 223, 66, 178, 208, 249 };
            str.Q = numData7;


            return str;
        }

        /// <summary>
        /// Fills a 32-byte (256-bit) key and a 16-byte IV, which matches RijndaelManaged's default
        /// 128-bit block, from a cryptographic random source. The values are kept only when the
        /// registry does not yet hold any.
        /// </summary>
        private void GetKeyAndIV()
        {
            byte[] key = new byte[32];
            byte[] IV = new byte[16];
            RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
            rng.GetBytes(key);
            rng.GetBytes(IV);
            HideKeyAndVector(key, IV);
        }

        private void HideKeyAndVector(byte[] key, byte[] IV)
        {
            // Registry.GetValue returns null when the key path does not exist and the one-byte
            // default when the value name is missing, so a length of 1 means the value is not set.
            // An RSA-wrapped value is 128 bytes long.
            byte[] val1 = (byte[])Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\TSTR\KEYS\", "KeyI", new byte[1] { 0 });

            byte[] val2 = (byte[])Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\TSTR\KEYS\", "KeyII", new byte[1] { 0 });

            // Existing values are never overwritten, because files already saved can only be
            // decrypted with them.
            if (val1 == null || val2 == null || val1.Length == 1 || val2.Length == 1)//to set it just one time!!! because IV and key
            {
                RSAParameters paramRSA = CreateParam();
                RSACryptoServiceProvider Rsa = new RSACryptoServiceProvider(1024);
                Rsa.ImportParameters(paramRSA);

                // fOAEP false selects PKCS#1 v1.5 padding. With a 1024-bit key each result is 128
                // bytes, and ShowKeyAndV must decrypt with the same padding.
                byte[] newKey = Rsa.Encrypt(key, false);
                byte[] newIV = Rsa.Encrypt(IV, false);

                // SetValue creates the registry key if it is missing and stores the arrays as
                // binary values.
                Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\TSTR\KEYS\", "KeyI", newKey);
                Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\TSTR\KEYS\", "KeyII", newIV);
            }
        }

        /// <summary>
        /// Returns an empty key and IV when either registry value is missing, and the caller then
        /// fails when it assigns them. Otherwise it RSA-decrypts both values with the private key
        /// from CreateParam.
        /// </summary>
        private void ShowKeyAndV(out byte[] key, out byte[] IV, string path)
        {
            RSAParameters paramRSA = CreateParam();
            RSACryptoServiceProvider Rsa = new RSACryptoServiceProvider(1024);
            Rsa.ImportParameters(paramRSA);

            byte[] val1 = (byte[])Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\TSTR\KEYS\", "KeyI", new byte[1] { 0 });

            byte[] val2 = (byte[])Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\TSTR\KEYS\", "KeyII", new byte[1] { 0 });

            if (val1 == null || val2 == null || val1.Length == 1 || val2.Length == 1)
            {
                key = new byte[0];
                IV = new byte[0];
            }
            else
            {
                key = Rsa.Decrypt(val1, false);
                IV = Rsa.Decrypt(val2, false);
            }
        }

        private void Write(byte[] bts, string name)
        {
            StreamWriter sw = new StreamWriter(@"C:\" + name + ".txt");
            for (int i = 0; i < bts.Length; i++)
                sw.Write(bts[i].ToString() + ",");
            sw.Close();
        }

        private void Decrypt(string path, ClassTesting testingC)
        {
            //ways to decrypt
            RijndaelManaged RDKey = new RijndaelManaged();

            byte[] key;
            byte[] IV;
            ShowKeyAndV(out key, out IV ,path);
            RDKey.Key = key;
            RDKey.IV = IV;
            ICryptoTransform crt = RDKey.CreateDecryptor();

            // The decrypted XML is written next to the input with the .xml extension and removed
            // at the end.
            FileStream fileDeCrypted = new FileStream(Path.ChangeExtension(path, "xml"), FileMode.Create);
            FileStream fileCrypted = new FileStream(path, FileMode.Open);
            byte[] sor = new byte[fileCrypted.Length];
            fileCrypted.Read(sor, 0, sor.Length); 
            CryptoStream crStream = new CryptoStream(fileDeCrypted, crt, CryptoStreamMode.Write);
            crStream.Write(sor, 0, sor.Length);

            // With CryptoStreamMode.Write, the final block and its padding are processed on Close,
            // so a wrong key or a damaged file throws here. The handler closes both files and
            // deletes the partial XML before rethrowing.
            try
            {
                crStream.Close();
            }
            catch
            {
                fileCrypted.Close();
                fileDeCrypted.Close();
                File.Delete(Path.ChangeExtension(path, "xml"));
                throw;
            }
            fileCrypted.Close();
            fileDeCrypted.Close();

            DataSet readXml = new DataSet("NewDataSet");
            // ReadSchema restores the column types saved by Encrypt. When the file holds at least
            // one table, the first one replaces the ClassTesting table; when it holds none, the
            // existing table is kept.
            readXml.ReadXml(Path.ChangeExtension(path, "xml"), XmlReadMode.ReadSchema);//XmlReadMode.ReadSchema
            if(readXml.Tables.Count!=0)
                testingC.GetAnswersTable = readXml.Tables[0];
            // The XML is deleted on success as well, so no plaintext copy stays on disk.
            File.Delete(Path.ChangeExtension(path, "xml"));
        }
    }
}
