/*
 * Builds a table of four columns in memory, lets each command-line argument set one property of
 * the indicator, and shows a DataEditor for that table in a window until the window is closed.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Xpo;
using Raldevik;
using Raldevik.Database;

/// <summary>
/// Hosts one DataEditor on a table of four columns. Each argument Property=Value sets that property of
/// the indicator, for example Host=localhost Port=5000 Delay=100 UseQuotes=True.
/// </summary>
static class Program
{
    /// <summary>
    /// Windows Forms needs a single-threaded apartment for its dialogs and clipboard.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
        Session session = new Session();
        Indicator indicator = new Indicator(session) { Name = "Scale" };
        foreach (string arg in args)
        {
            // A limit of two parts keeps any later '=' in the value, so "Host=a=b" sets Host to
            // "a=b". An argument without '=' gives one part, and reading setting[1] then throws.
            string[] setting = arg.Split(new[] { '=' }, 2);
            PropertyInfo property = typeof(Indicator).GetProperty(setting[0]);
            // Enum values are parsed by member name. All other values go through
            // Convert.ChangeType to the property's type in the current culture. A name that is not
            // a property gives a null PropertyInfo, and the call fails.
            property.SetValue(indicator, property.PropertyType.IsEnum ? Enum.Parse(property.PropertyType, setting[1]) : Convert.ChangeType(setting[1], property.PropertyType));
        }
        Database database = new Database(session) { Name = "Products", Number = 1, Indicator = indicator };
        // The columns are made out of Index order (2, 0, 3, 1).
        new DataColumn(session) { Table = database, Index = 2, Name = "Price", DataType = DataColumnType.Double };
        new DataColumn(session) { Table = database, Index = 0, Name = "Code", DataType = DataColumnType.Integer };
        new DataColumn(session) { Table = database, Index = 3, Name = "Active", DataType = DataColumnType.Boolean };
        new DataColumn(session) { Table = database, Index = 1, Name = "Name", DataType = DataColumnType.String };
        Form form = new Form { Text = "Data editor", ClientSize = new System.Drawing.Size(830, 529) };
        form.Controls.Add(new DataEditor { Dock = DockStyle.Fill, Database = database });
        Application.Run(form);
    }
}
