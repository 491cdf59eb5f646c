/*
 * Builds a small always-on-top window, centred on the screen and left out of the taskbar, with the
 * given message filling the space above a marquee progress bar that animates without a percentage.
 * ControlBox is off, so the title bar has no close button and the form must be closed by the code
 * that shows it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// 処理中表示フォーム（時間のかかる処理の間、メッセージを表示する）
    /// </summary>
    public class WaitProgressForm : Form
    {
        public WaitProgressForm(string message)
        {
            Label label = new Label();
            label.Text = message;
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;

            ProgressBar bar = new ProgressBar();
            bar.Style = ProgressBarStyle.Marquee;
            bar.Dock = DockStyle.Bottom;

            Controls.Add(label);
            Controls.Add(bar);
            Text = Application.ProductName;
            ClientSize = new Size(320, 90);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
