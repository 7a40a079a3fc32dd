/*
 * Shows an owner-drawn list of ThresholdItem rows that can be edited in place. Each row is filled
 * with its item's colour and shows its value. Selecting a row makes the drawing handler lay a
 * borderless text box over it and paint a drop-down button at its right end. Pressing Enter stores
 * the typed number and adds a fresh row, and clicking the selected row's button opens a menu that
 * recolours the item. Black marks "no colour" throughout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace WindowsApplication2
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class UserControl1 : System.Windows.Forms.UserControl
    {

        // UserControl1 overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;
        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ListBox1 = new System.Windows.Forms.ListBox();
            TextBox1 = new System.Windows.Forms.TextBox();
            ContextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(components);
            NoneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            RedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            BlueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            GreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            OrangeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            YellowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            PurpleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ContextMenuStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // ListBox1
            // 
            ListBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            ListBox1.FormattingEnabled = true;
            ListBox1.ItemHeight = 20;
            ListBox1.Location = new Point(9, 7);
            ListBox1.Name = "ListBox1";
            ListBox1.Size = new System.Drawing.Size(163, 104);
            ListBox1.TabIndex = 0;
            // 
            // TextBox1
            // 
            TextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            TextBox1.Location = new Point(34, 137);
            TextBox1.Multiline = true;
            TextBox1.Name = "TextBox1";
            TextBox1.Size = new System.Drawing.Size(100, 17);
            TextBox1.TabIndex = 1;
            TextBox1.Visible = false;
            // 
            // ContextMenuStrip1
            // 
            ContextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { NoneToolStripMenuItem, RedToolStripMenuItem, BlueToolStripMenuItem, GreenToolStripMenuItem, OrangeToolStripMenuItem, YellowToolStripMenuItem, PurpleToolStripMenuItem });
            ContextMenuStrip1.Name = "ContextMenuStrip1";
            ContextMenuStrip1.Size = new System.Drawing.Size(153, 180);
            // 
            // NoneToolStripMenuItem
            // 
            NoneToolStripMenuItem.Name = "NoneToolStripMenuItem";
            NoneToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            NoneToolStripMenuItem.Text = "None";
            // 
            // RedToolStripMenuItem
            // 
            RedToolStripMenuItem.BackColor = System.Drawing.Color.Red;
            RedToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            RedToolStripMenuItem.Name = "RedToolStripMenuItem";
            RedToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            RedToolStripMenuItem.Text = "Red";
            // 
            // BlueToolStripMenuItem
            // 
            BlueToolStripMenuItem.BackColor = System.Drawing.Color.Blue;
            BlueToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            BlueToolStripMenuItem.Name = "BlueToolStripMenuItem";
            BlueToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            BlueToolStripMenuItem.Text = "Blue";
            // 
            // GreenToolStripMenuItem
            // 
            GreenToolStripMenuItem.BackColor = System.Drawing.Color.Lime;
            GreenToolStripMenuItem.Name = "GreenToolStripMenuItem";
            GreenToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            GreenToolStripMenuItem.Text = "Green";
            // 
            // OrangeToolStripMenuItem
            // 
            OrangeToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(255, 128, 0);
            OrangeToolStripMenuItem.Name = "OrangeToolStripMenuItem";
            OrangeToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            OrangeToolStripMenuItem.Text = "Orange";
            // 
            // YellowToolStripMenuItem
            // 
            YellowToolStripMenuItem.BackColor = System.Drawing.Color.Yellow;
            YellowToolStripMenuItem.Name = "YellowToolStripMenuItem";
            YellowToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            YellowToolStripMenuItem.Text = "Yellow";
            // 
            // PurpleToolStripMenuItem
            // 
            PurpleToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(192, 0, 192);
            PurpleToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            PurpleToolStripMenuItem.Name = "PurpleToolStripMenuItem";
            PurpleToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            PurpleToolStripMenuItem.Text = "Purple";
            // 
            // UserControl1
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(TextBox1);
            Controls.Add(ListBox1);
            Name = "UserControl1";
            Size = new System.Drawing.Size(194, 179);
            ContextMenuStrip1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Assign through ListBox1 so the event handlers follow the instance.
        /// </summary>
        private System.Windows.Forms.ListBox _ListBox1;

        internal virtual System.Windows.Forms.ListBox ListBox1
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _ListBox1;
            }
            // Unhooks MouseDown and DrawItem from the old list box before hooking the new one.
            // Swapping or clearing the control therefore never leaves handlers on a stale instance
            // or attaches them twice.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                var withEventsField__ListBox1 = _ListBox1;
                if (withEventsField__ListBox1 != null)
                {
                    withEventsField__ListBox1.MouseDown -= ListBox1_MouseDown;
                    withEventsField__ListBox1.DrawItem -= ListBox1_DrawItem;
                }

                _ListBox1 = value;
                if (_ListBox1 != null)
                {
                    _ListBox1.MouseDown += ListBox1_MouseDown;
                    _ListBox1.DrawItem += ListBox1_DrawItem;
                }
            }
        }

        private System.Windows.Forms.TextBox _TextBox1;

        internal virtual System.Windows.Forms.TextBox TextBox1
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _TextBox1;
            }
            // Moves the Enter-key handler in the same unhook-then-hook order as the ListBox1
            // setter.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                var withEventsField__TextBox1 = _TextBox1;
                if (withEventsField__TextBox1 != null)
                {
                    withEventsField__TextBox1.KeyDown -= TextBox1_KeyDown;
                }

                _TextBox1 = value;
                if (_TextBox1 != null)
                {
                    _TextBox1.KeyDown += TextBox1_KeyDown;
                }
            }
        }

        private System.Windows.Forms.ContextMenuStrip _ContextMenuStrip1;

        internal virtual System.Windows.Forms.ContextMenuStrip ContextMenuStrip1
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _ContextMenuStrip1;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                var withEventsField__ContextMenuStrip1 = _ContextMenuStrip1;
                if (withEventsField__ContextMenuStrip1 != null)
                {
                    withEventsField__ContextMenuStrip1.ItemClicked -= ContextMenuStrip1_ItemClicked;
                }

                _ContextMenuStrip1 = value;
                if (_ContextMenuStrip1 != null)
                {
                    _ContextMenuStrip1.ItemClicked += ContextMenuStrip1_ItemClicked;
                }
            }
        }

        private System.Windows.Forms.ToolStripMenuItem _NoneToolStripMenuItem;

        internal virtual System.Windows.Forms.ToolStripMenuItem NoneToolStripMenuItem
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _NoneToolStripMenuItem;
            }
            // The menu items carry no handlers; ContextMenuStrip1_ItemClicked reads the clicked
            // item's Text and BackColor instead.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                _NoneToolStripMenuItem = value;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem _RedToolStripMenuItem;

        internal virtual System.Windows.Forms.ToolStripMenuItem RedToolStripMenuItem
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _RedToolStripMenuItem;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                _RedToolStripMenuItem = value;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem _GreenToolStripMenuItem;

        internal virtual System.Windows.Forms.ToolStripMenuItem GreenToolStripMenuItem
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _GreenToolStripMenuItem;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                _GreenToolStripMenuItem = value;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem _BlueToolStripMenuItem;

        internal virtual System.Windows.Forms.ToolStripMenuItem BlueToolStripMenuItem
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _BlueToolStripMenuItem;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                _BlueToolStripMenuItem = value;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem _OrangeToolStripMenuItem;

        internal virtual System.Windows.Forms.ToolStripMenuItem OrangeToolStripMenuItem
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _OrangeToolStripMenuItem;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                _OrangeToolStripMenuItem = value;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem _YellowToolStripMenuItem;

        internal virtual System.Windows.Forms.ToolStripMenuItem YellowToolStripMenuItem
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _YellowToolStripMenuItem;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                _YellowToolStripMenuItem = value;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem _PurpleToolStripMenuItem;

        internal virtual System.Windows.Forms.ToolStripMenuItem PurpleToolStripMenuItem
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _PurpleToolStripMenuItem;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                _PurpleToolStripMenuItem = value;
            }
        }
        /// <summary>
        /// Load is hooked before InitializeComponent. InitializeComponent assigns every control
        /// through its property, which attaches the handlers, so ListBox1 and TextBox1 are null
        /// until it returns.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public UserControl1() : base()
        {
            Load += UserControl1_Load;
            __ENCAddToList(this);

            InitializeComponent();
        }

        /// <summary>
        /// Records each instance as a weak reference in the shared, locked list. When the list is
        /// full, live entries are shifted forward, dead ones are cut off and capacity shrinks to
        /// the count. For example, capacity 4 holding two collected entries leaves two entries and
        /// capacity 2 before the add.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private static void __ENCAddToList(object value)
        {
            lock (__ENCList)
            {
                if (__ENCList.Count == __ENCList.Capacity)
                {
                    int j = 0;
                    int loopTo = __ENCList.Count - 1;
                    for (int i = 0; i <= loopTo; i++)
                    {
                        if (__ENCList[i].IsAlive)
                        {
                            if (i != j)
                                __ENCList[j] = __ENCList[i];
                            j++;
                        }
                    }
                    __ENCList.RemoveRange(j, __ENCList.Count - j);
                    __ENCList.Capacity = __ENCList.Count;
                }
                __ENCList.Add(new WeakReference(value));
            }
        }

        private static List<WeakReference> __ENCList = new List<WeakReference>();

        /// <summary>
        /// Pass Color.Black for a row drawn in the list's own background. The item object itself is
        /// stored, so later edits to it show after a repaint.
        /// </summary>
        public void AddItem(int value, System.Drawing.Color color)
        {
            ListBox1.Items.Add(new ThresholdItem(value, color));
        }

        private void UserControl1_Load(object sender, EventArgs e)
        {
            // The text box stays above the filled list because it was added to Controls first.
            ListBox1.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        /// <summary>
        /// Paints each row and turns the shared text box into the editor for the selected row.
        /// </summary>
        private void ListBox1_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            if (e.Index > -1 && TextBox1.Bounds.Top != e.Bounds.Top) // 2nd condition for EditMode check
            {
                var g = e.Graphics;
                var item = (ThresholdItem)ListBox1.Items[e.Index];
                var c = item.Color;
                // Black means no colour was chosen, so the row takes the list's background.
                if (c == System.Drawing.Color.Black)
                    c = ListBox1.BackColor;
                var b = new SolidBrush(c);
                g.FillRectangle(b, e.Bounds);
                // Top of the text, centred vertically in the row. With a 20-pixel row and a
                // measured height of 13, y is the row top plus 3.5.
                float y = e.Bounds.Y + (e.Bounds.Height - g.MeasureString("Xyz", e.Font).Height) / 2f;
                g.DrawString(item.Value.ToString(), e.Font, Brushes.Black, e.Bounds.X, y);

                // Every repaint of the selected row moves the text box onto it, refills it with
                // the stored value and selects the text, so typing replaces the whole number.
                if (e.State.HasFlag(System.Windows.Forms.DrawItemState.Selected))
                {
                    var element = System.Windows.Forms.VisualStyles.VisualStyleElement.ComboBox.DropDownButton.Normal;
                    var rndr = new System.Windows.Forms.VisualStyles.VisualStyleRenderer(element);
                    int s = e.Bounds.Height;
                    TextBox1.Visible = true;
                    TextBox1.Top = (int)Math.Round(y);
                    TextBox1.Left = e.Bounds.Left + 2;
                    // Leaves a square as tall as the row for the button. A row 163 wide and 20
                    // high gives a 143-wide box and a button at x 143.
                    TextBox1.Width = checked(e.Bounds.Width - s);
                    TextBox1.Focus();
                    // SelectAll is queued to run after this paint handler returns, once focus has
                    // moved.
                    TextBox1.BeginInvoke(new System.Windows.Forms.MethodInvoker(TextBox1.SelectAll));
                    TextBox1.BackColor = c;
                    TextBox1.Text = item.Value.ToString();
                    e.DrawFocusRectangle();
                    rndr.DrawBackground(g, new System.Drawing.Rectangle(checked(e.Bounds.Width - s), e.Bounds.Top, s, s));
                }

                b.Dispose();
            }
        }

        private void TextBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                int val;
                e.Handled = true;
                // Text that is not a whole number is ignored and the item keeps its value, but a
                // new row is still added.
                if (int.TryParse(TextBox1.Text, out val))
                {
                    var item = (ThresholdItem)ListBox1.SelectedItem;
                    item.Value = val;
                }

                // The new row starts at -1 with no colour. Selecting it makes DrawItem move the
                // editor onto it.
                AddItem(-1, System.Drawing.Color.Black);
                ListBox1.SelectedIndex = checked(ListBox1.Items.Count - 1);
            }
        }

        /// <summary>
        /// A click on an unselected row only selects it. A click on the selected row, right of the
        /// text box, opens the colour menu.
        /// </summary>
        private void ListBox1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int index = ListBox1.IndexFromPoint(e.X, e.Y);
            if (index > -1)
            {
                if (ReferenceEquals(ListBox1.SelectedItem, ListBox1.Items[index]))
                {
                    // TextBox1.Width is the row width minus the button square, so this tests for a
                    // click in the button area.
                    if (e.X > TextBox1.Width)
                    {
                        // Rounds the click down to its row's top and adds one row height, so the
                        // menu opens below that row. For example, e.Y 47 with 20-pixel rows gives
                        // 60.
                        int y = checked(e.Y - e.Y % ListBox1.ItemHeight + ListBox1.ItemHeight);
                        ContextMenuStrip1.Width = ListBox1.Width;
                        // With the menu set as wide as the list, a 163-wide list gives x = 163 -
                        // 165 = -2.
                        int x = checked(ListBox1.Width - (ContextMenuStrip1.Width + 2));
                        ContextMenuStrip1.Show(ListBox1.PointToScreen(new System.Drawing.Point(x, y)));
                    }
                }
                else
                {
                    ListBox1.SelectedItem = ListBox1.Items[index];
                }
            }
        }

        /// <summary>
        /// Recolours the selected item in place, so the list must be repainted to show it.
        /// </summary>
        private void ContextMenuStrip1_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            var item = (ThresholdItem)ListBox1.SelectedItem;
            // Other choices copy the entry's own BackColor, so Green stores Lime.
            if (e.ClickedItem.Text != "None")
            {
                item.Color = e.ClickedItem.BackColor;
            }
            else
            {
                // None stores the Black marker, which DrawItem paints as the list background.
                item.Color = System.Drawing.Color.Black;
            }

            ListBox1.Refresh();
        }
    }
}
