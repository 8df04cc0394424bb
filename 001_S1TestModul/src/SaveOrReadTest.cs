using System;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using Microsoft.Win32;

namespace S1TestModul
{
    public class SaveOrReadTest
    {
        public SaveOrReadTest(ClassTesting testingC, string fileName, bool saveOrRead)
        {
            GetKeyAndIV();
            if (saveOrRead)
            {
                Encrypt(fileName.Replace("tst", "xml"), testingC.GetAnswersTable);
            }
            else
            {
                Decrypt(fileName, testingC);
            }
        }

        private void Encrypt(string path, DataTable table)
        {
            table.WriteXml(path, XmlWriteMode.WriteSchema);

            RijndaelManaged RDKey = new RijndaelManaged();
            byte[] key;
            byte[] IV;
            ShowKeyAndV(out key, out IV, "");
            RDKey.Key = key;
            RDKey.IV = IV;            

            ICryptoTransform crt = RDKey.CreateEncryptor();//CreateEncryptor

            //get The xmlFile include in to the CryptoStream class
            FileStream fileForCryptingKey = new FileStream(path.Replace("xml", "tst"), FileMode.Create);
            FileStream fileForWitingToXML = new FileStream(path, FileMode.Open);

            //Read The file from The File stream into the Simple array
            byte[] source = new byte[fileForWitingToXML.Length];
            fileForWitingToXML.Read(source, 0, source.Length);

            //get The Simple Array to the the CryptoStream class
            CryptoStream crStream = new CryptoStream(fileForCryptingKey, crt, CryptoStreamMode.Write);
            crStream.Write(source, 0, source.Length);
            crStream.Close();
            fileForWitingToXML.Close();
            fileForCryptingKey.Close();

            File.Delete(path);
        }

        private RSAParameters CreateParam()
        {
            RSAParameters str = new RSAParameters();

            //Rsa.d

            byte[] numData1 = new byte[128];
            str.D = numData1;

            //Rsa.Dp

            byte[] numData4 = new byte[64];
            str.DP = numData4;

            //Rsa.Dq
            byte[] numData5 = new byte[64];
            str.DQ = numData5;

            //Rsa.Exponent //65537
			str.Exponent = new byte[3] { 1, 0, 1 };

            //Rsa.InverseQ
			byte[] numData3 = new byte[64];
            str.InverseQ = numData3;

            //Rsa.Modulus
            byte[] numData2 = new byte[128];
            str.Modulus = numData2;

            //Rsa.p
            byte[] numData6 = new byte[64];
            str.P = numData6;

            //Rsa.q
            byte[] numData7 = new byte[64];
            str.Q = numData7;


            return str;
        }

        private void GetKeyAndIV()
        {
            byte[] key = new byte[32];
            byte[] IV = new byte[16];
            HideKeyAndVector(key, IV);
        }

        private void HideKeyAndVector(byte[] key, byte[] IV)
        {
            string s = @"HKEY_LOCAL_MACHINE\Software\TSTR\KEYS\";
            string key1 = "KeyI";
            byte[] val1 = (byte[])Registry.GetValue(s, key1, new byte[1] { 0 });

            string s1 = @"HKEY_LOCAL_MACHINE\Software\TSTR\KEYS\";
            string key2 = "KeyII";
            byte[] val2 = (byte[])Registry.GetValue(s1, key2, new byte[1] { 0 });

            if (val1 == null || val2 == null || val1.Length == 1 || val2.Length == 1)//to set it just one time!!! because IV and key
            {
                RSAParameters paramRSA = CreateParam();
                RSACryptoServiceProvider Rsa = new RSACryptoServiceProvider(1024);
                Rsa.ImportParameters(paramRSA);

                byte[] newKey = Rsa.Encrypt(key, false);
                byte[] newIV = Rsa.Encrypt(IV, false);

                Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\TSTR\KEYS\", "KeyI", newKey);
                Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\TSTR\KEYS\", "KeyII", newIV);
            }
        }

        private void ShowKeyAndV(out byte[] key, out byte[] IV, string path)
        {
            RSAParameters paramRSA = CreateParam();
            RSACryptoServiceProvider Rsa = new RSACryptoServiceProvider(1024);
            Rsa.ImportParameters(paramRSA);

            string s = @"HKEY_LOCAL_MACHINE\Software\TSTR\KEYS\";
            string key1 = "KeyI";
            byte[] val1 = (byte[])Registry.GetValue(s, key1, new byte[1] { 0 });

            string s1 = @"HKEY_LOCAL_MACHINE\Software\TSTR\KEYS\";
            string key2 = "KeyII";
            byte[] val2 = (byte[])Registry.GetValue(s1, key2, new byte[1] { 0 });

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

            FileStream fileDeCrypted = new FileStream(path.Replace("tst", "xml"), FileMode.Create);
            FileStream fileCrypted = new FileStream(path, FileMode.Open);
            byte[] sor = new byte[fileCrypted.Length];
            fileCrypted.Read(sor, 0, sor.Length); 
            CryptoStream crStream = new CryptoStream(fileDeCrypted, crt, CryptoStreamMode.Write);
            crStream.Write(sor, 0, sor.Length);

            crStream.Close();
            fileCrypted.Close();
            fileDeCrypted.Close();

            DataSet readXml = new DataSet("NewDataSet");
            readXml.ReadXml(path.Replace("tst", "xml"), XmlReadMode.ReadSchema);//XmlReadMode.ReadSchema
            if(readXml.Tables.Count!=0)
                testingC.GetAnswersTable = readXml.Tables[0];
            File.Delete(path.Replace("tst", "xml"));
        }
    }
}
