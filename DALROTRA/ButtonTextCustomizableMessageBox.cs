/*
 * Builds a dialog that looks like a message box but lets the caller replace the button captions.
 * Show maps the MessageBoxButtons value to an ordered list of DialogResults and picks a system
 * icon. It then lays out a label and buttons in a new form and returns the DialogResult of the
 * button pressed. Captions are found by reflection: the name of each DialogResult must match a
 * field of ButtonTextSet. Callers change captions by assigning those fields before calling Show.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// ボタンの表示文字列を変更できるメッセージボックス
    /// </summary>
    public class ButtonTextCustomizableMessageBox
    {
        /// <summary>
        /// ボタンの表示文字列（未指定のボタンは標準の文字列）
        /// </summary>
        public class ButtonTextSet
        {
            /// <summary>
            /// These field names must equal DialogResult member names, because Show looks them up
            /// by name through reflection.
            /// </summary>
            public string OK = "OK";
            public string Cancel = "キャンセル";
            public string Abort = "中止(&A)";
            public string Retry = "再試行(&R)";
            public string Ignore = "無視(&I)";
            public string Yes = "はい(&Y)";
            public string No = "いいえ(&N)";
        }

        /// <summary>
        /// ボタンの表示文字列
        /// </summary>
        public ButtonTextSet ButtonText { get; } = new ButtonTextSet();

        /// <summary>
        /// メッセージボックスを表示する
        /// </summary>
        /// <param name="text">メッセージ</param>
        /// <param name="caption">タイトル</param>
        /// <param name="buttons">ボタン</param>
        /// <param name="icon">アイコン</param>
        /// <returns>押されたボタン</returns>
        public DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            DialogResult[] results;
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: results = new[] { DialogResult.OK, DialogResult.Cancel }; break;
                case MessageBoxButtons.AbortRetryIgnore: results = new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore }; break;
                case MessageBoxButtons.YesNoCancel: results = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }; break;
                case MessageBoxButtons.YesNo: results = new[] { DialogResult.Yes, DialogResult.No }; break;
                case MessageBoxButtons.RetryCancel: results = new[] { DialogResult.Retry, DialogResult.Cancel }; break;
                // Covers MessageBoxButtons.OK and any other value: one OK button.
                default: results = new[] { DialogResult.OK }; break;
            }
            // Any other icon value, including None, gives no image, and the text then starts at x
            // = 12.
            Icon image = icon == MessageBoxIcon.Question ? SystemIcons.Question
                : icon == MessageBoxIcon.Error ? SystemIcons.Error
                : icon == MessageBoxIcon.Warning ? SystemIcons.Warning
                : icon == MessageBoxIcon.Information ? SystemIcons.Information : null;

            using (Form f = new Form())
            {
                f.Text = caption;
                f.FormBorderStyle = FormBorderStyle.FixedDialog;
                f.MaximizeBox = false;
                f.MinimizeBox = false;
                f.ShowInTaskbar = false;
                f.StartPosition = FormStartPosition.CenterParent;
                f.Font = new Font(Common.ReadSettingValue(SettingItem.SystemFont).ToString(), 9);
                int left = 12;
                if (image != null)
                {
                    f.Controls.Add(new PictureBox { Image = image.ToBitmap(), Location = new Point(12, 12), Size = new Size(32, 32) });
                    left = 56;
                }
                Label label = new Label { Text = text, AutoSize = true, Location = new Point(left, 20) };
                f.Controls.Add(label);
                // The width fits both the text and the button row. Three buttons need 3 × 96 + 24
                // = 312; a label with preferred width 400 next to an icon needs 56 + 400 + 20 =
                // 476.
                int width = Math.Max(left + label.PreferredWidth + 20, results.Length * 96 + 24);
                // top is at least 56 so the buttons sit below the 32-pixel icon.
                int top = Math.Max(56, 20 + label.PreferredHeight + 16);
                for (int i = 0; i < results.Length; i++)
                {
                    Button b = new Button
                    {
                        Text = (string)typeof(ButtonTextSet).GetField(results[i].ToString()).GetValue(ButtonText),
                        DialogResult = results[i],
                        Size = new Size(88, 26),
                        Location = new Point(width - (results.Length - i) * 96, top)
                    };
                    f.Controls.Add(b);
                    // The first button answers the Enter key.
                    if (i == 0) f.AcceptButton = b;
                    // Esc maps to the Cancel button, or to the only button when there is just one.
                    if (results[i] == DialogResult.Cancel || results.Length == 1) f.CancelButton = b;
                }
                f.ClientSize = new Size(width, top + 38);
                // The form is disposed by the using block after ShowDialog returns its result.
                return f.ShowDialog();
            }
        }
    }
}
