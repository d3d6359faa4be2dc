using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace RS.Admin.Controls
{
    /// <summary>
    /// Details ListView that hosts controls in cells and lets rows be reordered by dragging.
    /// </summary>
    public class ListViewEx : ListView
    {
        private const int WM_PAINT = 0x000F;
        private static readonly bool isMono = Type.GetType("Mono.Runtime") != null;

        /// <summary>
        /// Cells by row item, then column. ListView has no item-removed event, so rows that left
        /// the list are pruned in PositionEmbeddedControls.
        /// </summary>
        private readonly Dictionary<ListViewItem, Dictionary<int, EmbeddedCell>> embedded = new Dictionary<ListViewItem, Dictionary<int, EmbeddedCell>>();
        private readonly Timer positionTimer = new Timer();
        private bool allowRowReorder;

        /// <summary>
        /// Set while positioning or reordering rows, when no positioning may start.
        /// </summary>
        private bool busy;

        /// <summary>
        /// A control and the bounds last given to it, set again only when the cell moves (an
        /// auto-sized TextBox keeps its own height).
        /// </summary>
        private class EmbeddedCell
        {
            public Control Control;
            public Rectangle Bounds;
        }

        /// <summary>
        /// Rows dragged for reordering; other drag data (file drops) is left to the caller.
        /// </summary>
        private class RowDragData : List<ListViewItem>
        {
            public ListViewEx Owner;
        }

        public ListViewEx()
        {
            // Mono tells the ListView nothing of scrolling or item removal, so a timer keeps the
            // controls in place while there are any.
            this.positionTimer.Interval = 100;
            this.positionTimer.Tick += new EventHandler(this.PositionTimer_Tick);
        }

        /// <summary>
        /// When true, selected rows can be dragged to another place; setting it sets AllowDrop.
        /// </summary>
        public bool AllowRowReorder
        {
            get { return this.allowRowReorder; }
            set
            {
                this.allowRowReorder = value;
                if (value)
                {
                    this.AllowDrop = true;
                }
            }
        }

        /// <summary>
        /// Places control over the cell (column, row). It follows the cell and is removed and
        /// disposed with its row.
        /// </summary>
        public void AddEmbeddedControl(Control control, int column, int row)
        {
            ListViewItem item = this.Items[row];
            Dictionary<int, EmbeddedCell> cells;
            if (!this.embedded.TryGetValue(item, out cells))
            {
                cells = new Dictionary<int, EmbeddedCell>();
                this.embedded.Add(item, cells);
            }
            EmbeddedCell cell = new EmbeddedCell();
            cell.Control = control;
            cells[column] = cell;
            this.Controls.Add(control);
            this.positionTimer.Enabled = true;
            this.PositionEmbeddedControls();
        }

        /// <summary>
        /// Returns the control embedded in the cell, or null when there is none.
        /// </summary>
        public Control GetEmbeddedControl(ListViewItem item, int column)
        {
            Dictionary<int, EmbeddedCell> cells;
            EmbeddedCell cell;
            if (item != null && this.embedded.TryGetValue(item, out cells) && cells.TryGetValue(column, out cell))
            {
                return cell.Control;
            }
            return null;
        }

        /// <summary>
        /// Removes and disposes the controls of rows that left the list (Remove or Clear), then
        /// moves the others over their cells, hiding those whose cell is out of view.
        /// </summary>
        private void PositionEmbeddedControls()
        {
            if (this.busy || this.embedded.Count == 0)
            {
                return;
            }
            this.busy = true;
            try
            {
                List<ListViewItem> removed = new List<ListViewItem>();
                foreach (ListViewItem item in this.embedded.Keys)
                {
                    if (item.ListView != this)
                    {
                        removed.Add(item);
                    }
                }
                foreach (ListViewItem item in removed)
                {
                    foreach (EmbeddedCell cell in this.embedded[item].Values)
                    {
                        this.Controls.Remove(cell.Control);
                        cell.Control.Dispose();
                    }
                    this.embedded.Remove(item);
                }
                this.positionTimer.Enabled = this.embedded.Count > 0;

                // Rows scrolled up sit under the header, which ends where the top row starts.
                int headerBottom = this.TopItem != null ? this.TopItem.Bounds.Top : 0;
                Control shown = null;
                foreach (KeyValuePair<ListViewItem, Dictionary<int, EmbeddedCell>> pair in this.embedded)
                {
                    Rectangle row = pair.Key.Bounds;
                    foreach (KeyValuePair<int, EmbeddedCell> cell in pair.Value)
                    {
                        // From column widths: sub-item bounds are unreliable on Mono.
                        Rectangle bounds = new Rectangle(row.Left, row.Top, this.Columns[cell.Key].Width, row.Height);
                        for (int i = 0; i < cell.Key; i++)
                        {
                            bounds.X += this.Columns[i].Width;
                        }
                        bool visible = this.View == View.Details && bounds.Width > 0 && bounds.Top >= headerBottom && bounds.Top < this.ClientSize.Height;
                        if (visible && bounds != cell.Value.Bounds)
                        {
                            cell.Value.Bounds = bounds;
                            cell.Value.Control.Bounds = bounds;
                        }
                        if (visible && !cell.Value.Control.Visible)
                        {
                            shown = cell.Value.Control;
                        }
                        cell.Value.Control.Visible = visible;
                    }
                }
                if (shown != null && isMono)
                {
                    // Mono shows a control again below the list's item area; adding a control
                    // restacks all visible children above it.
                    this.Controls.Remove(shown);
                    this.Controls.Add(shown);
                }
            }
            finally
            {
                this.busy = false;
            }
        }

        private void PositionTimer_Tick(object sender, EventArgs e)
        {
            this.PositionEmbeddedControls();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT)
            {
                this.PositionEmbeddedControls();
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            this.PositionEmbeddedControls();
        }

        protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            this.PositionEmbeddedControls();
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            if (this.allowRowReorder && this.SelectedItems.Count > 0)
            {
                RowDragData data = new RowDragData();
                data.Owner = this;
                foreach (ListViewItem item in this.SelectedItems)
                {
                    data.Add(item);
                }
                this.DoDragDrop(data, DragDropEffects.Move);
            }
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            // The caller's DragOver handler runs first; a row drag then sets its own effect.
            base.OnDragOver(drgevent);
            if (this.GetRowDragData(drgevent) != null)
            {
                drgevent.Effect = this.allowRowReorder ? DragDropEffects.Move : DragDropEffects.None;
            }
        }

        /// <summary>
        /// Moves the dragged rows, in list order, before the row under the pointer, or to the end
        /// when there is none.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            RowDragData data = this.GetRowDragData(drgevent);
            if (data == null)
            {
                return;
            }
            Point p = this.PointToClient(new Point(drgevent.X, drgevent.Y));
            ListViewItem target = null;
            List<ListViewItem> moved = new List<ListViewItem>();
            foreach (ListViewItem item in this.Items)
            {
                if (target == null && p.Y >= item.Bounds.Top && p.Y < item.Bounds.Bottom)
                {
                    target = item;
                }
                if (data.Contains(item))
                {
                    moved.Add(item);
                }
            }
            if (target != null && data.Contains(target))
            {
                return;
            }
            // No pruning runs while busy, so the removed rows keep their controls.
            this.busy = true;
            this.BeginUpdate();
            try
            {
                foreach (ListViewItem item in moved)
                {
                    this.Items.Remove(item);
                }
                int index = target != null ? this.Items.IndexOf(target) : this.Items.Count;
                foreach (ListViewItem item in moved)
                {
                    this.Items.Insert(index++, item);
                    item.Selected = true;
                }
            }
            finally
            {
                this.EndUpdate();
                this.busy = false;
            }
            this.PositionEmbeddedControls();
        }

        private RowDragData GetRowDragData(DragEventArgs e)
        {
            RowDragData data = e.Data.GetData(typeof(RowDragData)) as RowDragData;
            return data != null && data.Owner == this ? data : null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // With no records left, no later pass touches the disposed timer.
                this.embedded.Clear();
                this.positionTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
