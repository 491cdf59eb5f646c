/*
 * Builds a fixed-size modal dialog entirely in code, with two right-aligned text boxes for the X
 * and Y offsets in metres to add to the file's coordinates, both starting at "0". The OK and
 * Cancel buttons close the dialog with that DialogResult, and Enter and Esc trigger them. The
 * offsets are read afterwards through strConvertX and strConvertY.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// ユーザ発生源ファイルの座標変換（取り込む座標に加える移動量）の指定フォーム
    /// </summary>
    public class UserFileConvertForm : Form
    {
        private TextBox ConvertXTextBox;
        private TextBox ConvertYTextBox;

        /// <summary>
        /// X方向の移動量（ｍ）
        /// </summary>
        public string strConvertX { get { return ConvertXTextBox.Text.Trim(); } }

        /// <summary>
        /// Y方向の移動量（ｍ）
        /// </summary>
        public string strConvertY { get { return ConvertYTextBox.Text.Trim(); } }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UserFileConvertForm()
        {
            // The font family is whatever ReadSettingValue returns for SystemFont, turned into a
            // string; the size is fixed at 9 points.
            this.Font = new Font(Common.ReadSettingValue(SettingItem.SystemFont).ToString(), 9);
            this.Text = "座標の変換";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(370, 140);
            this.Controls.Add(new Label { Text = "ファイルの座標に加える移動量（ｍ）を入力してください。", AutoSize = true, Location = new Point(12, 12) });
            this.Controls.Add(new Label { Text = "X方向", AutoSize = true, Location = new Point(24, 44) });
            this.Controls.Add(new Label { Text = "Y方向", AutoSize = true, Location = new Point(24, 74) });
            ConvertXTextBox = new TextBox { Text = "0", Location = new Point(90, 40), Width = 120, TextAlign = HorizontalAlignment.Right };
            ConvertYTextBox = new TextBox { Text = "0", Location = new Point(90, 70), Width = 120, TextAlign = HorizontalAlignment.Right };
            this.Controls.Add(ConvertXTextBox);
            this.Controls.Add(ConvertYTextBox);
            // A DialogResult on a button makes a click close the modal dialog with that result, so
            // no click handler is needed.
            Button OKButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(170, 104), Size = new Size(90, 26) };
            Button cancelButton = new Button { Text = "キャンセル(&C)", DialogResult = DialogResult.Cancel, Location = new Point(270, 104), Size = new Size(90, 26) };
            this.Controls.Add(OKButton);
            this.Controls.Add(cancelButton);
            // With these set, Enter acts as OK and Esc acts as Cancel, even while a text box has
            // focus.
            this.AcceptButton = OKButton;
            this.CancelButton = cancelButton;
        }
    }
}
