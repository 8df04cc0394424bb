/*
 * Round-trips a one-row answers table through the S1TestModul savers and checks what reaches the
 * disk: which side files exist, that the question text cannot be read from the main file, and that
 * every checked column loads back. NewPath, NewTesting and AssertSameRow are shared with
 * FormFormulaTests, which saves the same row through the other modules' savers. FormulasSetAndGet
 * is tested both inside a saved row and alone, for items stored by position.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using S1TestModul;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class S1TestModulTests
    {
        internal static string NewPath()
        {
            // Each call makes a fresh folder, since the savers put side files with fixed
            // extensions next to the path and tests must not see each other's files.
            string dir = Path.Combine(Path.GetTempPath(), "q" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, "x.tst");
        }

        internal static ClassTesting NewTesting(byte[] questionF)
        {
            ClassTesting testing = new ClassTesting();
            DataRow row = testing.GetAnswersTable.NewRow();
            // Number is set but not checked after loading; ID and Answer are never set here.
            row["Number"] = "1";
            row["Question"] = "Plain question text";
            row["IsRbt"] = true;
            row["QuestionF"] = questionF;
            testing.GetAnswersTable.Rows.Add(row);
            return testing;
        }

        internal static void AssertSameRow(ClassTesting loaded, byte[] questionF)
        {
            DataTable table = loaded.GetAnswersTable;
            Assert.Equal(1, table.Rows.Count);
            // ID and Answer are not set by NewTesting, so these values must be produced by the
            // table or by the round trip.
            Assert.Equal(1, table.Rows[0]["ID"]);
            Assert.Equal("Plain question text", table.Rows[0]["Question"]);
            Assert.Equal("1", table.Rows[0]["Answer"]);
            Assert.Equal(true, table.Rows[0]["IsRbt"]);
            Assert.Equal(questionF, (byte[])table.Rows[0]["QuestionF"]);
        }

        [Fact]
        public void NewAnswersTableCanBeWritten()
        {
            StringWriter writer = new StringWriter();
            // WriteSchema writes the column definitions, so QuestionF appears even though the
            // table has no rows.
            new ClassTesting().GetAnswersTable.WriteXml(writer, XmlWriteMode.WriteSchema);
            Assert.Contains("QuestionF", writer.ToString());
        }

        [Fact]
        public void SaveOrReadTest1SavesWithSideFilesAndLoads()
        {
            byte[] questionF = FormulasSetAndGet.Serializing(new FormulasSetAndGet("x+bul((a),(b))", 0, false));
            string path = NewPath();
            // The same class saves when the flag is true and loads into the given table when it is
            // false.
            new SaveOrReadTest1(NewTesting(questionF), path, true);

            Assert.True(File.Exists(Path.ChangeExtension(path, "t")));
            Assert.True(File.Exists(Path.ChangeExtension(path, "s")));
            // No .xml file is left beside the saved file.
            Assert.False(File.Exists(Path.ChangeExtension(path, "xml")));
            // The question text must not appear as UTF-8 in the main file.
            Assert.DoesNotContain("Plain question", Encoding.UTF8.GetString(File.ReadAllBytes(path)));

            ClassTesting loaded = new ClassTesting();
            new SaveOrReadTest1(loaded, path, false);
            AssertSameRow(loaded, questionF);
            // The formula text itself survives inside the QuestionF bytes.
            Assert.Equal("x+bul((a),(b))", FormulasSetAndGet.Deserializing((byte[])loaded.GetAnswersTable.Rows[0]["QuestionF"]).GetItemText(0));
        }

        [Fact]
        public void SaveOrReadTest1LoadFailsWithoutSideFiles()
        {
            string path = NewPath();
            new SaveOrReadTest1(NewTesting(new byte[] { 1 }), path, true);
            // Loading needs the .t side file; without it the load throws FileNotFoundException.
            File.Delete(Path.ChangeExtension(path, "t"));
            Assert.Throws<FileNotFoundException>(() => new SaveOrReadTest1(new ClassTesting(), path, false));
        }

        [Fact]
        public void SaveOrReadTestKeepsKeyInRegistryAndLoads()
        {
            byte[] questionF = new byte[] { 0, 1, 2, 255 };
            string path = NewPath();
            new SaveOrReadTest(NewTesting(questionF), path, true);
            Assert.DoesNotContain("Plain question", Encoding.UTF8.GetString(File.ReadAllBytes(path)));
            // Unlike SaveOrReadTest1, this saver leaves no .t file.
            Assert.False(File.Exists(Path.ChangeExtension(path, "t")));
            byte[] bytes = File.ReadAllBytes(path);
            RijndaelManaged zeroKey = new RijndaelManaged { Key = new byte[32], IV = new byte[16], Padding = PaddingMode.None };
            Assert.DoesNotContain("Plain question", Encoding.UTF8.GetString(zeroKey.CreateDecryptor().TransformFinalBlock(bytes, 0, bytes.Length)));

            ClassTesting loaded = new ClassTesting();
            new SaveOrReadTest(loaded, path, false);
            AssertSameRow(loaded, questionF);
        }

        [Fact]
        public void FormulasKeepTextsAndPicturesByPosition()
        {
            // Items are keyed by a position number: a sketch at 3, a formula at 5 and a picture at
            // 7.
            FormulasSetAndGet formulas = new FormulasSetAndGet("Ellipse$loc1#2", 3, true);
            formulas.AddItem(5, "dar((x),(2))", false);
            formulas.AddItemPicture(7, new Bitmap(4, 3));
            // Removing position 5 leaves two items.
            formulas.RemoveItem(5);

            FormulasSetAndGet back = FormulasSetAndGet.Deserializing(FormulasSetAndGet.Serializing(formulas));
            bool isAvailable = false;
            Assert.Equal(2, back.ItemCount());
            Assert.Equal("Ellipse$loc1#2", back.GetItemText(3));
            Assert.True(back.GetItemIsChizma(3, ref isAvailable));
            Assert.True(isAvailable);
            // A missing position gives false and sets isAvailable to false, and GetItemText gives
            // null for it.
            Assert.False(back.GetItemIsChizma(5, ref isAvailable));
            Assert.False(isAvailable);
            Assert.Null(back.GetItemText(5));
            Assert.Equal(new Size(4, 3), back.GetItemImage(7).Size);
            // A text item has no image.
            Assert.Null(back.GetItemImage(3));

            MemoryStream other = new MemoryStream();
            new BinaryFormatter().Serialize(other, new ArrayList { "x" });
            // The bytes of a different serialized object are refused with a
            // SerializationException.
            Assert.Throws<SerializationException>(() => FormulasSetAndGet.Deserializing(other.ToArray()));
        }
    }
}
