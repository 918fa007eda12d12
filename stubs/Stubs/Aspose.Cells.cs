/*
 * Stand-in for Aspose.Cells (a paid library that is not used here), with only the members that
 * File2TxtConverter calls. Workbook.LoadData hands the file on to ExcelDataReader and keeps each
 * sheet's rows as they were read.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using ExcelDataReader;

namespace Aspose.Cells
{
    public class Workbook
    {
        public WorksheetCollection Worksheets { get; private set; }

        public Workbook()
        {
            Worksheets = new WorksheetCollection();
        }

        public void LoadData(string path)
        {
            using (FileStream stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    List<object[]> rows = new List<object[]>();
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                    Worksheets.Add(new Worksheet(rows));
                }
                while (reader.NextResult());
            }
        }
    }

    public class WorksheetCollection : List<Worksheet>
    {
    }

    public class Worksheet
    {
        public Cells Cells { get; private set; }

        public Worksheet(List<object[]> rows)
        {
            Cells = new Cells(rows);
        }
    }

    public class Cells
    {
        private List<object[]> m_rows;

        public Cells(List<object[]> rows)
        {
            m_rows = rows;
        }

        /// <summary>
        /// 0-based index of the last column that holds data in any row, -1 for an empty sheet.
        /// </summary>
        public int MaxDataColumn
        {
            get
            {
                int max = -1;
                foreach (object[] row in m_rows)
                {
                    for (int i = row.Length - 1; i > max; i--)
                    {
                        if (row[i] != null && row[i].ToString().Length > 0)
                        {
                            max = i;
                            break;
                        }
                    }
                }
                return max;
            }
        }

        /// <summary>
        /// The given block of cells, each sheet row a table row; rows past the sheet's end are left out.
        /// </summary>
        public DataTable ExportDataTable(int firstRow, int firstColumn, int totalRows, int totalColumns)
        {
            DataTable table = new DataTable();
            for (int i = 0; i < totalColumns; i++)
            {
                table.Columns.Add();
            }
            for (int r = firstRow; r < firstRow + totalRows && r < m_rows.Count; r++)
            {
                DataRow tableRow = table.NewRow();
                for (int c = 0; c < totalColumns && firstColumn + c < m_rows[r].Length; c++)
                {
                    tableRow[c] = m_rows[r][firstColumn + c];
                }
                table.Rows.Add(tableRow);
            }
            return table;
        }
    }
}
