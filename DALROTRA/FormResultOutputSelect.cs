/*
 * Shows a fixed dialog asking which source type's calculation list to display. Its buttons close
 * it with Yes for point sources, No for line sources and Cancel, so the caller branches on
 * DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// 計算リストを開く発生源の種類の選択（点源：Yes、線源：No、キャンセル：Cancel）
    /// </summary>
    public class FormResultOutputSelect : Form
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FormResultOutputSelect()
        {
            Text = "計算リストの選択";
            ClientSize = new Size(330, 90);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            Controls.Add(new Label() { Text = "表示する計算リストの発生源を選択してください。", Location = new Point(10, 12), AutoSize = true });
            string[] texts = { "点源(&P)", "線源(&L)", "キャンセル" };
            DialogResult[] results = { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
            for (int i = 0; i < texts.Length; i++)
            {
                // Buttons sit at 105-pixel steps: x = 10, 115 and 220.
                Button b = new Button() { Text = texts[i], DialogResult = results[i], Location = new Point(10 + i * 105, 45), Width = 95 };
                Controls.Add(b);
                // Esc returns Cancel through CancelButton.
                if (results[i] == DialogResult.Cancel) CancelButton = b;
            }
        }
    }
}
