// Replacement for DevExpress.XtraEditors, which no registry serves: ControlNavigator is a ToolStrip of
// image buttons with hints as tooltips. The built-in buttons move, add, remove, commit and cancel rows of
// the NavigatableControl; every click raises ButtonClick. Only the members DataEditor calls.
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using DevExpress.XtraGrid;

namespace DevExpress.XtraEditors
{
    public class ControlNavigator : ToolStrip
    {
        public ControlNavigator()
        {
            Buttons = new NavigatorButtons(this);
        }

        public NavigatorButtons Buttons { get; }

        public NavigatorCustomButtons CustomButtons
        {
            get { return Buttons.CustomButtons; }
        }

        public GridControl NavigatableControl { get; set; }

        public bool ShowToolTips
        {
            get { return ShowItemToolTips; }
            set { ShowItemToolTips = value; }
        }

        public event NavigatorButtonClickEventHandler ButtonClick;

        internal void Add(NavigatorButtonBase button)
        {
            Items.Add(button.Item);
            button.Item.Click += (sender, e) =>
            {
                // ButtonClick is raised first. The built-in action then always runs if a data
                // source is bound. In DevExpress, a handler can set Handled to stop that action,
                // but these event args have no Handled.
                ButtonClick?.Invoke(this, new NavigatorButtonClickEventArgs(button));
                CurrencyManager rows = NavigatableControl?.BoundRows;
                if (rows != null)
                {
                    button.Act(NavigatableControl, rows);
                }
            };
        }
    }

    public class NavigatorButtons
    {
        readonly ControlNavigator navigator;

        internal NavigatorButtons(ControlNavigator navigator)
        {
            this.navigator = navigator;
            First = Add("First", (grid, rows) => rows.Position = 0);
            // PrevPage, NextPage and Edit only raise ButtonClick in this stub. In DevExpress they
            // move by a page and open the editor.
            PrevPage = Add("Previous page", NavigatorButtonBase.None);
            Prev = Add("Previous", (grid, rows) => rows.Position--);
            Next = Add("Next", (grid, rows) => rows.Position++);
            NextPage = Add("Next page", NavigatorButtonBase.None);
            Last = Add("Last", (grid, rows) => rows.Position = rows.Count - 1);
            Append = Add("Append", (grid, rows) => { grid.EndEdit(); rows.AddNew(); });
            Remove = Add("Delete", (grid, rows) => { if (rows.Count > 0) rows.RemoveAt(rows.Position); });
            Edit = Add("Edit", NavigatorButtonBase.None);
            EndEdit = Add("End edit", (grid, rows) => { grid.EndEdit(); rows.EndCurrentEdit(); });
            CancelEdit = Add("Cancel edit", (grid, rows) => { grid.CancelEdit(); rows.CancelCurrentEdit(); });
            CustomButtons = new NavigatorCustomButtons(navigator);
        }

        NavigatorButtonBase Add(string hint, Action<GridControl, CurrencyManager> act)
        {
            NavigatorButtonBase button = new NavigatorButtonBase(hint, act);
            navigator.Add(button);
            return button;
        }

        public NavigatorButtonBase Append { get; }
        public NavigatorButtonBase CancelEdit { get; }
        public NavigatorButtonBase Edit { get; }
        public NavigatorButtonBase EndEdit { get; }
        public NavigatorButtonBase First { get; }
        public NavigatorButtonBase Last { get; }
        public NavigatorButtonBase Next { get; }
        public NavigatorButtonBase NextPage { get; }
        public NavigatorButtonBase Prev { get; }
        public NavigatorButtonBase PrevPage { get; }
        public NavigatorButtonBase Remove { get; }
        public NavigatorCustomButtons CustomButtons { get; }

        public ImageList ImageList
        {
            get { return navigator.ImageList; }
            set
            {
                navigator.ImageList = value;
                // Image scaling follows the list's image size, so images are drawn at their own
                // size.
                navigator.ImageScalingSize = value.ImageSize;
            }
        }
    }

    public class NavigatorButtonBase
    {
        internal readonly ToolStripButton Item = new ToolStripButton { DisplayStyle = ToolStripItemDisplayStyle.Image };

        internal NavigatorButtonBase(string hint, Action<GridControl, CurrencyManager> act)
        {
            Item.ToolTipText = hint;
            Act = act;
        }

        internal Action<GridControl, CurrencyManager> Act { get; }

        /// <summary>
        /// The action of a button that only raises ButtonClick.
        /// </summary>
        internal static readonly Action<GridControl, CurrencyManager> None = (grid, rows) => { };

        public int ImageIndex
        {
            get { return Item.ImageIndex; }
            set { Item.ImageIndex = value; }
        }

        public bool Visible
        {
            get { return Item.Available; }
            set { Item.Available = value; }
        }
    }

    public class NavigatorCustomButton : NavigatorButtonBase
    {
        public NavigatorCustomButton(int imageIndex, string hint)
            : base(hint, None)
        {
            ImageIndex = imageIndex;
        }
    }

    public class NavigatorCustomButtons : Collection<NavigatorCustomButton>
    {
        readonly ControlNavigator navigator;

        internal NavigatorCustomButtons(ControlNavigator navigator)
        {
            this.navigator = navigator;
        }

        public void AddRange(NavigatorCustomButton[] buttons)
        {
            foreach (NavigatorCustomButton button in buttons)
            {
                Add(button);
            }
        }

        protected override void InsertItem(int index, NavigatorCustomButton item)
        {
            base.InsertItem(index, item);
            navigator.Add(item);
        }
    }

    public delegate void NavigatorButtonClickEventHandler(object sender, NavigatorButtonClickEventArgs e);

    public class NavigatorButtonClickEventArgs : EventArgs
    {
        public NavigatorButtonClickEventArgs(NavigatorButtonBase button)
        {
            Button = button;
        }

        public NavigatorButtonBase Button { get; }
    }
}
