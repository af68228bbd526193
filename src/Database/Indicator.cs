/*
 * Persistent XPO record of one indicator's connection settings and the tables it owns. It holds
 * serial line parameters typed by ZylSerialPort, host and port values, a delay and a quoting flag.
 * Tables is the other end of Database.Indicator, so each indicator heads a tree of tables, and
 * each table heads its columns.
 */
using DevExpress.Xpo;
using ZylSerialPort;

namespace Raldevik.Database
{
    public class Indicator : XPObject
    {

        public Indicator()
        {
        }

        public Indicator(Session session)
            : base(session)
        {
        }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }

        public SerialPort.SerialBaudRate Baud { get; set; }

        public SerialPort.SerialDataWidth DataBits { get; set; }

        public int Delay { get; set; }

        public bool Handshaking { get; set; }

        public string Host { get; set; }

        public string Name { get; set; }

        public SerialPort.SerialParityBits Parity { get; set; }

        public int Port { get; set; }

        public int ScalePort { get; set; }

        /// <summary>
        /// Aggregated, so deleting an indicator removes its tables and, through their own
        /// aggregation, their columns.
        /// </summary>
        [Association("Indicator-Tables", typeof(Database))]
        [Aggregated]
        public XPCollection Tables
        {
            get { return GetCollection("Tables"); }
        }

        public bool UseQuotes { get; set; }
    }
}
