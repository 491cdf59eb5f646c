/*
 * A TextBox that drops keystrokes which cannot appear in a number under the current culture. It
 * accepts digits, the decimal and group separators, the negative sign and backspace, plus space
 * when AllowSpace is set. Only typed keys are filtered, so pasted or assigned text is not checked.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace daldemex.sk.pridara.library {

    public class NumericTextBox : TextBox {

        private bool allowSpace = false;
        

        /// <summary>
        /// Text is parsed in the current culture on each read, and empty or invalid text throws.
        /// int.Parse's default style rejects group separators, so typed text such as "1,000" throws
        /// here while DecimalValue accepts it.
        /// </summary>
        public int IntValue { get { return int.Parse(Text); } }

        public decimal DecimalValue { get { return decimal.Parse(Text); } }

        public bool AllowSpace {
            get { return this.allowSpace; }
            set { this.allowSpace = value; }
        }
        protected override void OnKeyPress(KeyPressEventArgs e) {

            base.OnKeyPress(e);

            NumberFormatInfo numberFormatInfo = CultureInfo.CurrentCulture.NumberFormat;
            
            string decimalSeparator = numberFormatInfo.NumberDecimalSeparator;
            string groupSeparator = numberFormatInfo.NumberGroupSeparator;
            string negativeSign = numberFormatInfo.NegativeSign;

            string keyInput = e.KeyChar.ToString();

            // (char)8 is backspace. Other control keys such as Enter fail every test and are
            // rejected as well.
            if (!Char.IsDigit(e.KeyChar) &&
                !keyInput.Equals(decimalSeparator) && !keyInput.Equals(groupSeparator) &&
                !keyInput.Equals(negativeSign) &&
                e.KeyChar != (char)8) {

                // Setting Handled stops the character from being inserted; a space gets through
                // only when AllowSpace is true.
                if (!this.allowSpace || e.KeyChar != (char)32) {
                    e.Handled = true;
                }

            }

        }
    }
}
