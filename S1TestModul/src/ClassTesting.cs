/*
 * Holds a test's questions and answer options in one in-memory DataTable, with a row cursor over
 * it. The constructor builds the column layout. The GetAnswersTable property hands that table to
 * the save and read classes, which write it to XML and may replace it with a table read back from
 * a file. The cursor is moved only by Perexod.
 */
using System;
using System.Data;

namespace S1TestModul
{
    public class ClassTesting
    {
        /// <summary>
        /// One row per question. The setter of GetAnswersTable replaces the whole table, so after a
        /// file is read it carries the schema stored in that file rather than the one CreateTables
        /// built.
        /// </summary>
        private DataTable tableAnswers;
        private DataTable tableLocation;
        /// <summary>
        /// Zero-based row index into tableAnswers used by Perexod; it never goes below zero.
        /// </summary>
        private int counter;

        public ClassTesting()
        {
            tableAnswers = new DataTable("TableAnswers");
            tableLocation = new DataTable("TableLocation");
            counter = 0;
            CreateTables();
        }
        /// <summary>
        /// The setter swaps the reference without copying rows or checking columns, so code holding
        /// the old table keeps the old data.
        /// </summary>
        public DataTable GetAnswersTable
        {
            set 
            {
                tableAnswers = value;           
            }
            get 
            {
                return tableAnswers;
            }
        }

        private void CreateTables()
        {
            // Column 0 is ID. It is set below to auto-increment from 1 in steps of 1, so rows
            // added without an ID get 1, 2, 3 and so on. Columns "1" to "10" are string columns,
            // and QuestionF and F1 to F10 are byte-array columns.
            tableAnswers.Columns.Add("ID", Type.GetType("System.Int32"));
            tableAnswers.Columns.Add("Number", Type.GetType("System.String"));
            tableAnswers.Columns.Add("Question", Type.GetType("System.String"));
            tableAnswers.Columns.Add("Answer", Type.GetType("System.String"));
            tableAnswers.Columns.Add("IsRbt", Type.GetType("System.Boolean"));
            tableAnswers.Columns.Add("CountAnswers", Type.GetType("System.Int32"));
            tableAnswers.Columns.Add("QuestionF", Type.GetType("System.Byte[]"));
            tableAnswers.Columns.Add("1",Type.GetType("System.String"));
            tableAnswers.Columns.Add("2",Type.GetType("System.String"));
            tableAnswers.Columns.Add("3",Type.GetType("System.String"));
            tableAnswers.Columns.Add("4",Type.GetType("System.String"));
            tableAnswers.Columns.Add("5",Type.GetType("System.String"));
            tableAnswers.Columns.Add("6",Type.GetType("System.String"));
            tableAnswers.Columns.Add("7",Type.GetType("System.String"));
            tableAnswers.Columns.Add("8",Type.GetType("System.String"));
            tableAnswers.Columns.Add("9",Type.GetType("System.String"));
            tableAnswers.Columns.Add("10",Type.GetType("System.String"));
            tableAnswers.Columns.Add("F1",Type.GetType("System.Byte[]"));
            tableAnswers.Columns.Add("F2",Type.GetType("System.Byte[]"));
            tableAnswers.Columns.Add("F3",Type.GetType("System.Byte[]"));
            tableAnswers.Columns.Add("F4",Type.GetType("System.Byte[]"));
            tableAnswers.Columns.Add("F5",Type.GetType("System.Byte[]"));
            tableAnswers.Columns.Add("F6",Type.GetType("System.Byte[]"));
            tableAnswers.Columns.Add("F7",Type.GetType("System.Byte[]"));
            tableAnswers.Columns.Add("F8",Type.GetType("System.Byte[]"));
            tableAnswers.Columns.Add("F9",Type.GetType("System.Byte[]"));
            tableAnswers.Columns.Add("F10",Type.GetType("System.Byte[]"));
            tableAnswers.Columns[0].AutoIncrement = true;
            tableAnswers.Columns[0].AutoIncrementSeed = 1;
            tableAnswers.Columns[0].AutoIncrementStep = 1;
            // New rows get the string "1" in Answer unless a value is given.
            tableAnswers.Columns["Answer"].DefaultValue = "1";
          }

        /// <summary>
        /// Moves counter forward when yurish is true and back otherwise, then reads the row at the
        /// new position. Going back from 0 returns early and leaves counter at 0. With counter 2,
        /// going back gives 1 and reads row 1. Going forward has no upper bound here, so the caller
        /// must keep counter below Rows.Count or the row lookup throws.
        /// </summary>
        private void Perexod(bool yurish)
        {
            if (yurish)
            {
                ++counter;
            }
            else
            {
                if (counter == 0) return; 
                --counter;
            }

            DataRow rw = tableAnswers.Rows[counter];
        }


        private void ToControls()
        {            
        }
        
    }
}
