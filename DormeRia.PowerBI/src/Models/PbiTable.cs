/*
 * Converts a DataTable into a PbiTable, which holds a name, a list of column name and type pairs,
 * and the rows as ExpandoObjects keyed by column name. FromDataTable clones the source schema and
 * passes it to CreateTable, which maps each column type to a type name. Unless only the schema is
 * wanted, it then copies every source row into the clone and into an expando row. Rows are left
 * out of JSON output. TimeStampSettings is a separate holder for a single flag that can be cloned.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;

namespace DormeRia.PowerBI.Models
{
    public class PbiTable
    {
        public PbiTable(string name)
        {
            this.Name = name;
            this.Columns = new List<PbiColumn>();
            this.Rows = new List<dynamic>();
        }
        
        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private List<PbiColumn> _columns;
        public List<PbiColumn> Columns
        {
            get { return _columns; }
            set { _columns = value; }
        }

        private List<dynamic> _rows;
        /// <summary>
        /// Serializing a table therefore yields only its name and column schema, never the row
        /// data.
        /// </summary>
        [JsonIgnore]
        public List<dynamic> Rows
        {
            get { return _rows; }
            set { _rows = value; }
        }



        #region Static Methods
        public static PbiTable FromDataTable(DataTable dataTable, bool onlySchema = false)
        {
            // DataTable.Clone copies the columns and constraints but no rows, so dtOutput starts
            // empty with the same column order as the source.
            var dtOutput = dataTable.Clone();
            var pbiTable = PbiTable.CreateTable(dataTable.TableName, ref dtOutput);

            // When onlySchema is true, the result has its columns filled and an empty Rows list.
            if (!onlySchema)
            {
                foreach (DataRow row in dataTable.Rows)
                {
                    var dr = dtOutput.NewRow();

                    // Values are copied by position, which lines up because dtOutput is a clone of
                    // the source.
                    for (var index = 0; index < dataTable.Columns.Count; index++)
                    {
                        dr[index] = row[index];
                    }

                    dtOutput.Rows.Add(dr);

                    var rowObject = new ExpandoObject();

                    foreach (DataColumn column in dtOutput.Columns)
                    {
                        var dic = (IDictionary<string, object>)rowObject;

                        // DBNull is turned into a plain null, so a row with Id 5 and a DBNull Name
                        // gives an expando of Id = 5 and Name = null.
                        if (row[column.ColumnName] != DBNull.Value) dic[column.ColumnName] = row[column.ColumnName];
                        else dic[column.ColumnName] = null;
                    }

                    pbiTable.Rows.Add(rowObject);
                }
            }



            return pbiTable;
        }
        #endregion

        #region Private Static Methods
        private static PbiTable CreateTable(string tableName, ref DataTable dataTableToFill)
        {
            var outputTable = new PbiTable(tableName);

            foreach (DataColumn column in dataTableToFill.Columns)
            {
                // Types are matched by full name. A Single or Double column becomes "Decimal" and
                // an Int16 column becomes "Int64". Any other type, such as Byte, UInt32 or
                // DateTime, keeps its short CLR name through the Type overload of PbiColumn.
                if (column.DataType.FullName == "System.Decimal" || column.DataType.FullName == "System.Double" || column.DataType.FullName == "System.Single")
                {
                    outputTable.Columns.Add(new PbiColumn(column.ColumnName, "Decimal"));
                }
                else if (column.DataType.FullName == "System.Int32" || column.DataType.FullName == "System.Int16" || column.DataType.FullName == "System.Int64")
                {
                    outputTable.Columns.Add(new PbiColumn(column.ColumnName, "Int64"));
                }
                else
                {
                    outputTable.Columns.Add(new PbiColumn(column.ColumnName, column.DataType));
                }
            }

            return outputTable;
        }
        #endregion
    }

    public class PbiColumn
    {
        /// <summary>
        /// Only the short type name is stored, so typeof(DateTime) is saved as "DateTime".
        /// </summary>
        public PbiColumn(string name, Type dataType)
        {
            this.Name = name;
            this.DataType = dataType.Name;
        }

        public PbiColumn(string name, string dataType)
        {
            this.Name = name;
            this.DataType = dataType;
        }

        String _name;
        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }

        String _dataType;
        public String DataType
        {
            get { return _dataType; }
            set { _dataType = value; }
        }
    }
    
    public class TimeStampSettings
    {
        /// <summary>
        /// The new instance carries the same Enabled value.
        /// </summary>
        internal TimeStampSettings Clone()
        {
            return new TimeStampSettings()
            {
                Enabled = this.Enabled ,
            };
        }

        bool _enabled;
        /// <summary>
        /// Determines if we want to include date and time (datetimeoffset) as the last column of our table, will create a new table too.
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }
    }

}
