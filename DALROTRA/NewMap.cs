/*
 * Lets the user pick a map image, previews it, and on Next stores the image's width, height and
 * bytes in the project table before opening the distance and unit-area dialog. The preview is
 * filled from the path box both when a file is chosen in the file dialog and when the box loses
 * focus. When a map already exists, the current project map is shown first. The form closes with
 * Yes only after the scale dialog has left a positive project scale; otherwise it stays open, and
 * the cancel button closes it with Cancel.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// 地図の新規登録／差し替え（地図画像を選び、距離と単位面積を設定する）
    /// </summary>
    public class NewMap : Form
    {
        private readonly TextBox PathTextBox = new TextBox();
        private readonly Button ReferButton = new Button();
        private readonly PictureBox PreviewPictureBox = new PictureBox();
        private readonly Button NextButton = new Button();
        private readonly Button CancelMapButton = new Button();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="noMapYet">地図が未登録かどうか</param>
        public NewMap(bool noMapYet)
        {
            // The font family name is read from the settings, while the size is fixed at 9 points.
            Font = new Font(Common.ReadSettingValue(SettingItem.SystemFont).ToString(), 9F);
            Text = noMapYet ? "地図の新規登録" : "地図の差し替え";
            ClientSize = new Size(480, 400);
            StartPosition = FormStartPosition.CenterScreen;

            Controls.Add(new Label() { Text = "地図画像", Location = new Point(10, 14), AutoSize = true });
            PathTextBox.SetBounds(80, 10, 300, 24);
            ReferButton.SetBounds(390, 9, 80, 26);
            ReferButton.Text = "参照...";
            PreviewPictureBox.SetBounds(10, 44, 460, 300);
            PreviewPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            PreviewPictureBox.BorderStyle = BorderStyle.FixedSingle;
            NextButton.SetBounds(290, 356, 90, 30);
            NextButton.Text = "次へ(&N)";
            CancelMapButton.SetBounds(390, 356, 80, 30);
            CancelMapButton.Text = "取消";
            // Setting DialogResult on the button, together with the form's CancelButton below,
            // lets both the button and the Esc key close the form with Cancel.
            CancelMapButton.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { PathTextBox, ReferButton, PreviewPictureBox, NextButton, CancelMapButton });
            CancelButton = CancelMapButton;

            ReferButton.Click += new EventHandler(ReferButton_Click);
            NextButton.Click += new EventHandler(NextButton_Click);
            PathTextBox.Leave += (o, e) => ShowPreview();
            // When replacing a map, the current project map stays in the preview until a new file
            // is previewed.
            if (!noMapYet) PreviewPictureBox.Image = (Image)ProjectInfo.MapImage;
        }

        /// <summary>
        /// 地図画像ファイルの選択
        /// </summary>
        private void ReferButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Title = "地図画像の選択";
                ofd.Filter = "画像ファイル(*.png;*.jpg;*.jpeg;*.bmp;*.gif;*.tif)|*.png;*.jpg;*.jpeg;*.bmp;*.gif;*.tif|すべてのファイル(*.*)|*.*";
                if (ofd.ShowDialog() != DialogResult.OK) return;
                PathTextBox.Text = ofd.FileName;
                ShowPreview();
            }
        }

        /// <summary>
        /// 選択した画像のプレビュー
        /// </summary>
        private void ShowPreview()
        {
            // A missing or blank path leaves the previous preview in place instead of clearing it.
            if (!File.Exists(PathTextBox.Text.Trim())) return;
            try
            {
                // Image.FromFile keeps the file locked while the image lives. A Bitmap copy is
                // therefore shown and the loaded image is disposed at once, which frees the file.
                using (Image img = Image.FromFile(PathTextBox.Text.Trim()))
                {
                    PreviewPictureBox.Image = new Bitmap(img);
                }
            }
            catch (OutOfMemoryException)
            {
                // GDI+ reports a file that is not a readable image as OutOfMemoryException, and
                // the preview is then cleared.
                PreviewPictureBox.Image = null;
            }
        }

        /// <summary>
        /// 次へ：地図画像を保存し、距離と単位面積の設定画面を開く。設定が済めば Yes で閉じる
        /// </summary>
        private void NextButton_Click(object sender, EventArgs e)
        {
            string path = PathTextBox.Text.Trim();
            string message = CheckValues.CheckInputValue(path, "地図画像");
            CheckValues.ShowTextBoxValidatedResult(PathTextBox, message);
            // The result is shown on the path box before returning, so an empty path is marked
            // there.
            if (message.Length != 0) return;
            if (!File.Exists(path))
            {
                MessageBoxComment.FileNotFoundMessage(path);
                return;
            }

            MapData md = new MapData();
            try
            {
                // The same copy-then-dispose pattern as the preview releases the file before its
                // bytes are converted and stored.
                using (Image file = Image.FromFile(path))
                using (Image img = new Bitmap(file))
                {
                    md.MapWidth = img.Width;
                    md.MapHeight = img.Height;
                    md.MapImage = ConvertPixelMeter.ConvertImage2ByteArray(img);
                }
            }
            catch (OutOfMemoryException)
            {
                MessageBoxComment.ErrorMessage("地図画像を読み込めません。画像ファイルを指定してください。");
                return;
            }
            // 新しい地図では縮尺・原点・表示範囲を設定し直す
            using (IDatabase db = Common.GetDbInstance())
            {
                // The new map is saved before the scale dialog opens, so cancelling that dialog
                // does not undo this write.
                db.UpdateProjectTable(md);
            }

            using (MapMake frmMp = new MapMake(MapType.MapScale, path))
            {
                frmMp.Text = "距離と単位面積の設定";
                frmMp.ShowDialog(this);
            }
            // Project data is reloaded so that ProjectInfo.Scale reflects any scale saved while
            // the dialog was open. With a scale of 0 or less the form stays open for another try.
            ProjectInfo.ReadProjectData();
            if (0 < ProjectInfo.Scale)
            {
                DialogResult = DialogResult.Yes;
            }
        }
    }
}
