/*
 * Checks UserControl1 through its exposed ListBox1, TextBox1 and ContextMenuStrip1 by invoking
 * their protected event handlers with reflection instead of sending real input. Each test gets a
 * freshly shown form, acts through the Click, PressEnter and Choose helpers, and reads rows back
 * as ThresholdItem values.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The tests drive one shown form each: they must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsApplication2
{
    public class UserControl1Tests : IDisposable
    {
        private readonly Form form = new Form();
        private readonly UserControl1 control = new UserControl1();

        /// <summary>
        /// Showing the form and pumping messages creates the window handles and lays out the docked
        /// control before any test clicks or paints.
        /// </summary>
        public UserControl1Tests()
        {
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            Application.DoEvents();
            form.Dispose();
        }

        /// <summary>
        /// Looks up the non-public method whose single parameter is exactly the runtime type of e,
        /// so MouseEventArgs selects OnMouseDown(MouseEventArgs); if none matches, Invoke is called
        /// on null and throws.
        /// </summary>
        private static void Raise(Control target, string onEvent, EventArgs e)
        {
            target.GetType().GetMethod(onEvent, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
                .Invoke(target, new object[] { e });
        }

        private void Click(int x, int y)
        {
            Raise(control.ListBox1, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        private void PressEnter(string text)
        {
            control.TextBox1.Text = text;
            Raise(control.TextBox1, "OnKeyDown", new KeyEventArgs(Keys.Return));
        }

        private void Choose(ToolStripItem colourItem)
        {
            Raise(control.ContextMenuStrip1, "OnItemClicked", new ToolStripItemClickedEventArgs(colourItem));
        }

        private ThresholdItem Item(int index)
        {
            return (ThresholdItem)control.ListBox1.Items[index];
        }

        [Fact]
        public void AddItemAddsARowWithValueAndColour()
        {
            control.AddItem(7, Color.Red);

            Assert.Single(control.ListBox1.Items);
            Assert.Equal(7, Item(0).Value);
            Assert.Equal(Color.Red, Item(0).Color);
        }

        [Fact]
        public void ClickingARowSelectsItAndPaintingOpensTheEditor()
        {
            control.AddItem(5, Color.Red);
            control.AddItem(6, Color.Blue);

            // A y of ItemHeight + 5 falls inside the second row, so index 1 (value 6) should be
            // selected, and Refresh forces the paint that opens the editor.
            Click(5, control.ListBox1.ItemHeight + 5);
            control.ListBox1.Refresh();

            Assert.Equal(1, control.ListBox1.SelectedIndex);
            Assert.True(control.TextBox1.Visible);
            Assert.Equal("6", control.TextBox1.Text);
        }

        [Fact]
        public void EnterStoresANumberAndStartsANewSelectedRow()
        {
            control.AddItem(5, Color.Red);
            control.ListBox1.SelectedIndex = 0;

            // Text that is not a number leaves the value at 5, but Enter still appends a row, so
            // the second Enter writes 42 into row 1 and appends row 2 with -1 in black.
            PressEnter("abc");
            Assert.Equal(5, Item(0).Value);
            Assert.Equal(2, control.ListBox1.Items.Count);

            PressEnter("42");
            Assert.Equal(42, Item(1).Value);
            Assert.Equal(3, control.ListBox1.Items.Count);
            Assert.Equal(2, control.ListBox1.SelectedIndex);
            Assert.Equal(-1, Item(2).Value);
            Assert.Equal(Color.Black, Item(2).Color);
        }

        [Fact]
        public void TheColourMenuSetsTheSelectedRowsColour()
        {
            control.AddItem(5, Color.Black);
            control.ListBox1.SelectedIndex = 0;
            control.ListBox1.Refresh();

            // A click five pixels inside the right edge of row 0 is expected to show the colour
            // menu, and choosing None afterwards returns the colour to black.
            Click(control.ListBox1.ClientSize.Width - 5, 5);
            Assert.True(control.ContextMenuStrip1.Visible);

            Choose(control.RedToolStripMenuItem);
            Assert.Equal(Color.Red, Item(0).Color);

            Choose(control.NoneToolStripMenuItem);
            Assert.Equal(Color.Black, Item(0).Color);
        }
    }
}
