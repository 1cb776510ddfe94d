/*
 * A button that toggles a checked state each time it is clicked and paints its background with one
 * of two colours. The state, the two colours and BackColor are kept in step through UpdateColor.
 * OnCheckedChanged fires only when the state actually changes, whether from a click or from code.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CYBEVIO.Controls
{
    /// <summary>
    /// A button that keeps a checked state: a click toggles it, and the button shows
    /// CheckedColor or UnCheckedColor for that state.
    /// </summary>
    public class ButtonEx : System.Windows.Forms.Button
    {
        public event CheckedChangedEventHandler OnCheckedChanged;
        bool isChecked = false;
        Color checkedColor = Color.Black;
        /// <summary>
        /// By default a checked button is black and an unchecked one is white.
        /// </summary>
        Color unCheckedColor = Color.White;

        public ButtonEx()
        {
            // Paints the unchecked colour straight away, so a new button shows white before any
            // click.
            UpdateColor();
        }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                // Setting the same value returns early, without repainting and without raising the
                // event.
                if(isChecked == value)
                    return;
                isChecked = value;
                UpdateColor();
                if(OnCheckedChanged != null)
                    OnCheckedChanged(this, EventArgs.Empty);
            }
        }

        public Color CheckedColor
        {
            get { return checkedColor; }
            set { checkedColor = value; UpdateColor(); }
        }

        public Color UnCheckedColor
        {
            get { return unCheckedColor; }
            set { unCheckedColor = value; UpdateColor(); }
        }

        protected override void OnClick(EventArgs e)
        {
            // The state flips before base.OnClick runs. As a result, OnCheckedChanged fires first
            // and Click handlers already see the new state.
            Checked = !Checked;
            base.OnClick(e);
        }

        private void UpdateColor()
        {
            BackColor = isChecked ? checkedColor : unCheckedColor;
        }
    }
}
