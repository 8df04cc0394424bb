/*
 * Keeps formula entries keyed by an integer position, each entry being either text with a flag or
 * an image, and turns the whole set into bytes and back with BinaryFormatter. Entries are added,
 * replaced, removed and looked up by position. Lookups return null or false for a missing position
 * instead of throwing. Serializing writes the object graph to a byte array, and Deserializing
 * reads one back through FormulasBinder, which limits which types may be created.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace S1TestModul
{
    [Serializable]
    public class FormulasSetAndGet
    {
        /// <summary>
        /// One entry. The text constructor leaves imageCurrent null, and the image constructor
        /// leaves txt null and IsChizma false.
        /// </summary>
        [Serializable]
        private class CurrentFormulas
        {
            public bool IsChizma;
            public string txt;
            public Image imageCurrent;

            public CurrentFormulas(string text, bool IsCHIZMA)
            {
                IsChizma = IsCHIZMA;
                txt = text;
            }

            public CurrentFormulas(Image img)
            {
                imageCurrent = img;
            }
        }

        /// <summary>
        /// Lets Deserializing make only the types that Serializing writes, so bytes from a test
        /// file can not make any other type.
        /// </summary>
        private class FormulasBinder : SerializationBinder
        {
            /// <summary>
            /// Matches only on the type's full name and ignores assemblyName. The runtime comparer
            /// type is listed because the dictionary serializes its comparer. Bitmap and Metafile
            /// cover the Image types an entry may hold. Any other name throws
            /// SerializationException carrying that name, so Deserialize stops.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                foreach (Type type in new Type[] { typeof(FormulasSetAndGet), typeof(CurrentFormulas), typeof(Dictionary<int, CurrentFormulas>),
                    typeof(KeyValuePair<int, CurrentFormulas>), EqualityComparer<int>.Default.GetType(), typeof(Bitmap), typeof(Metafile) })
                {
                    if (type.FullName == typeName)
                        return type;
                }
                throw new SerializationException(typeName);
            }
        }

        /// <summary>
        /// Maps a position to its entry; a position holds at most one entry.
        /// </summary>
        private  Dictionary<int, CurrentFormulas> dicMain;

        public FormulasSetAndGet(string txt, int indexPos,bool isChizma)
        {
            dicMain = new Dictionary<int, CurrentFormulas>();
            AddItem(indexPos, txt, isChizma);
        }

        public FormulasSetAndGet(Image img, int indexPos)
        {
            dicMain = new Dictionary<int, CurrentFormulas>();
            AddItemPicture(indexPos, img);
        }

        /// <summary>
        /// Uses the indexer, so a second add at the same position replaces the earlier entry, text
        /// or image, rather than throwing.
        /// </summary>
        public void AddItem(int indexPosition, string txt, bool IsChizma)
        {
            CurrentFormulas val = new CurrentFormulas(txt, IsChizma);
            dicMain[indexPosition] = val;
        }

        public void AddItemPicture(int indexPosition, Image imgCurrent)
        {
            CurrentFormulas val = new CurrentFormulas(imgCurrent);
            dicMain[indexPosition] = val;
        }

        /// <summary>
        /// Removing a position that is absent does nothing.
        /// </summary>
        public void RemoveItem(int index)
        {
            dicMain.Remove(index);
        }

        public int ItemCount()
        {
            return dicMain.Count;
        }

        /// <summary>
        /// Returns null both for a missing position and for a position that holds an image.
        /// </summary>
        public string GetItemText(int indexPosition)
        {
            CurrentFormulas textsData;
            dicMain.TryGetValue(indexPosition, out textsData);
            if (textsData != null)
            {
                return textsData.txt;
            }
            return null;
        }

        public Image GetItemImage(int indexPosition)
        {
            CurrentFormulas textsData;
            dicMain.TryGetValue(indexPosition, out textsData);
            if (textsData != null)
            {
                return textsData.imageCurrent;
            }
            return null;
        }

        /// <summary>
        /// isAvailable tells a missing position (returns false, isAvailable false) apart from an
        /// entry whose flag is false (returns false, isAvailable true).
        /// </summary>
        public bool GetItemIsChizma(int indexPosition, ref bool isAvailable)
        {
            CurrentFormulas textsData;
            dicMain.TryGetValue(indexPosition, out textsData);
            if (textsData != null)
            {
                isAvailable = true;
                return textsData.IsChizma;
            }

            isAvailable = false;
            return false;
        }

        /// <summary>
        /// Serialize leaves the stream at its end, so Position is reset to 0 before Length bytes
        /// are copied into the result array.
        /// </summary>
        public static Byte[] Serializing(FormulasSetAndGet formulas)
        {
            MemoryStream stream1 = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(stream1, formulas);
            Byte[] arByte = new Byte[stream1.Length];
            stream1.Position = 0;
            stream1.Read(arByte, 0, arByte.Length);
            stream1.Close();
            return arByte;
        }

        /// <summary>
        /// Position is reset after Write so Deserialize starts at the first byte. The cast throws
        /// InvalidCastException if the root object is another allowed type, and malformed bytes
        /// throw from Deserialize.
        /// </summary>
        public static FormulasSetAndGet Deserializing(Byte[] bytes)
        {
            MemoryStream stream1 = new MemoryStream();
            stream1.Write(bytes, 0, bytes.Length);
            stream1.Position = 0;
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new FormulasBinder();
            FormulasSetAndGet formulas = (FormulasSetAndGet)formatter.Deserialize(stream1);
            stream1.Close();
            return formulas;
        }        
    }
}
