/*
 * Holds one list entry: an integer value paired with the colour its row is painted in. Both
 * properties simply read and write private fields. Anyone holding the same instance, such as the
 * list that draws it, sees edits at once.
 */
using System.Diagnostics;
using System.Drawing;

namespace WindowsApplication2
{
    public class ThresholdItem
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Value;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Color _Color;

        public int Value
        {
            [DebuggerNonUserCode()]
            get
            {
                return _Value;
            }
            [DebuggerNonUserCode()]
            set
            {
                _Value = value;
            }
        }

        public Color Color
        {
            [DebuggerNonUserCode()]
            get
            {
                return _Color;
            }
            [DebuggerNonUserCode()]
            set
            {
                _Color = value;
            }
        }

        public ThresholdItem(int value, Color color)
        {
            Value = value;
            Color = color;
        }
    }
}
