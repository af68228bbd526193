/*
 * Persistent XPO record of one table definition with its key text, name and number. Its columns
 * hang off it through the "Table-Columns" association, and it belongs to an Indicator. Owner
 * exposes that indicator's name without storing it.
 */
using System.Data;
using DevExpress.Xpo;

namespace Raldevik.Database
{
    public class Database : XPObject
    {
        public Database()
        {
        }

        public Database(Session session)
            : base(session)
        {
        }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }

        /// <summary>
        /// Aggregated, so deleting the table also deletes its columns.
        /// </summary>
        [Association("Table-Columns", typeof(DataColumn))]
        [Aggregated]
        public XPCollection Columns
        {
            get { return GetCollection("Columns"); }
        }

        [Association("Indicator-Tables")]
        public Indicator Indicator { get; set; }

        public string Keys { get; set; }

        public string Name { get; set; }

        public int Number { get; set; }

        [NonPersistent]
        public string Owner
        {
            get
            {
                // A table not yet attached to an indicator reports an empty owner rather than
                // throwing.
                if (Indicator == null)
                    return string.Empty;

                return Indicator.Name;
            }
        }
    }
}
