// Replacement for DevExpress.XtraBars and DevExpress.XtraEditors.Repository, which no registry serves:
// BarManager lays each bar's items out as a StatusStrip in the dock control on the bar's side, a static
// item as a label, an edit item as a progress bar and a button item as a button. Only the members
// DataEditor's designer calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    /// <summary>
    /// This stub has only Bottom. DevExpress also offers the other sides and floating.
    /// </summary>
    public enum BarCanDockStyle
    {
        Bottom
    }

    /// <summary>
    /// Bottom takes the value of DockStyle.Bottom, so EndInit can cast it to find the dock control
    /// on that side. DevExpress also has Top, Left, Right and more.
    /// </summary>
    public enum BarDockStyle
    {
        Bottom = DockStyle.Bottom
    }

    public class BarManager : Component, ISupportInitialize
    {
        public BarManager(IContainer container)
        {
            container.Add(this);
        }

        public List<Bar> Bars { get; } = new List<Bar>();

        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();

        public ContainerControl Form { get; set; }

        public List<BarItem> Items { get; } = new List<BarItem>();

        public int MaxItemId { get; set; }

        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();

        public Bar StatusBar { get; set; }

        public void BeginInit()
        {
        }

        /// <summary>
        /// Strips are built once, from the bars and links present at this call. Bars added later
        /// are not shown here, unlike in DevExpress. A side without a matching dock control makes
        /// Find return null.
        /// </summary>
        public void EndInit()
        {
            foreach (Bar bar in Bars)
            {
                StatusStrip strip = new StatusStrip { Dock = DockStyle.Fill, SizingGrip = false };
                foreach (LinkPersistInfo link in bar.LinksPersistInfo)
                {
                    strip.Items.Add(link.Item.Item);
                }
                DockControls.Find(dock => dock.Dock == (DockStyle)bar.DockStyle).Controls.Add(strip);
            }
        }
    }

    public class BarDockControl : Panel
    {
        public BarManager Manager { get; set; }
    }

    public class Bar
    {
        public string BarName { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
        public BarOptions OptionsBar { get; } = new BarOptions();
        public string Text { get; set; }
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
        public bool UseWholeRow { get; set; }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; }
    }

    public abstract class BarItem : Component
    {
        internal abstract ToolStripItem Item { get; }

        public string Caption
        {
            get { return Item.Text; }
            set { Item.Text = value; }
        }

        public bool Enabled
        {
            get { return Item.Enabled; }
            set { Item.Enabled = value; }
        }

        public int Id { get; set; }

        public string Name
        {
            get { return Item.Name; }
            set { Item.Name = value; }
        }
    }

    public class BarStaticItem : BarItem
    {
        internal override ToolStripItem Item { get; } = new ToolStripStatusLabel();
    }

    /// <summary>
    /// Shows its EditValue in a progress bar, the only editor the designer gives it.
    /// </summary>
    public class BarEditItem : BarItem
    {
        readonly ToolStripProgressBar progress = new ToolStripProgressBar();
        object value;

        internal override ToolStripItem Item
        {
            get { return progress; }
        }

        public bool AutoFillWidth { get; set; }

        public RepositoryItem Edit { get; set; }

        public object EditValue
        {
            get { return value; }
            set
            {
                this.value = value;
                // Edit must be a RepositoryItemProgressBar here, and any other editor fails the
                // cast, whereas DevExpress accepts any repository item. A value above Maximum is
                // shown as Maximum, and null converts to 0.
                progress.Maximum = ((RepositoryItemProgressBar)Edit).Maximum;
                progress.Value = Math.Min(Convert.ToInt32(value), progress.Maximum);
            }
        }
    }

    public class BarButtonItem : BarItem
    {
        readonly ToolStripButton button = new ToolStripButton();

        public BarButtonItem()
        {
            button.Click += (sender, e) => ItemClick?.Invoke(this, new ItemClickEventArgs());
        }

        internal override ToolStripItem Item
        {
            get { return button; }
        }

        public event ItemClickEventHandler ItemClick;
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component
    {
        public string Name { get; set; }
    }

    public class RepositoryItemProgressBar : RepositoryItem, ISupportInitialize
    {
        public int Maximum { get; set; } = 100;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
