using System;
using System.Data;
using System.Windows.Forms;
using drawFigure;
using S1TestModul;

namespace example
{
    /// <summary>
    /// The example start: it plays the part of the test editor that the dialog is made for. It
    /// opens FormFormula, saves what it returns as a question's formula in a .tst file, reads the
    /// file back and prints what came back.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("example.exe question.tst [text true|false]");
                return;
            }
            FormFormula form = args.Length >= 3 ? new FormFormula(args[1], bool.Parse(args[2])) : new FormFormula();
            if (form.ShowDialog() != DialogResult.OK)
                return;

            ClassTesting testing = new ClassTesting();
            DataRow row = testing.GetAnswersTable.NewRow();
            row["QuestionF"] = FormulasSetAndGet.Serializing(new FormulasSetAndGet(form.generatedText, 0, form.IsChizma));
            testing.GetAnswersTable.Rows.Add(row);
            new SaveOrReadTest1(testing, args[0], true);

            ClassTesting loaded = new ClassTesting();
            new SaveOrReadTest1(loaded, args[0], false);
            FormulasSetAndGet formulas = FormulasSetAndGet.Deserializing((byte[])loaded.GetAnswersTable.Rows[0]["QuestionF"]);
            bool isAvailable = false;
            bool isChizma = formulas.GetItemIsChizma(0, ref isAvailable);
            Console.WriteLine(formulas.GetItemText(0));
            Console.WriteLine("IsChizma: " + isChizma);
        }
    }
}
