/*
 * Persistent XPO record describing one column of a stored table: its value type, position and
 * name. It links back to its owning table through the "Table-Columns" association.
 */
using System;
using System.Data;
using DevExpress.Xpo;

namespace Raldevik.Database
{
    public enum DataColumnType
    {
        String,
        Integer,
        Double,
        Boolean
    }

    public class DataColumn : XPObject
    {
        public DataColumn()
        {
        }

        public DataColumn(Session session)
            : base(session)
        {
        }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }

        public DataColumnType DataType { get; set; }

        public int Index { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// This is the other end of Database.Columns. Setting it places the column in that table's
        /// collection.
        /// </summary>
        [Association("Table-Columns")]
        public Database Table { get; set; }
    }
}
