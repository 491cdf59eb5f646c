/*
 * Builds the main window: four tabs whose content is rebuilt from a factory on every selection,
 * plus a menu that opens meteorology, substance and data-import windows. Tab changes go through
 * OpenPage, which refuses any tab but the first until a project ID above zero is selected. It then
 * reloads project data and swaps in a fresh control. Panels opened from the menu are shown modally
 * through ShowPanel, which disposes them along with their window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// メイン画面（各ページをタブで切り替える）
    /// </summary>
    public class MainForm : Form
    {
        private readonly TabControl tabs = new TabControl();
        private readonly MenuStrip menu = new MenuStrip();
        /// <summary>
        /// One factory per tab, indexed like the tab pages added below, so both lists must keep the
        /// same order and length.
        /// </summary>
        private readonly Func<Control>[] pages;

        public MainForm()
        {
            pages = new Func<Control>[] { () => new ProjectControl(), () => new MapControl(), () => new SimulationControl(), () => new ResultControl() };

            Text = Application.ProductName;
            ClientSize = new Size(1000, 680);
            StartPosition = FormStartPosition.CenterScreen;
            Font = new Font(Common.ReadSettingValue(SettingItem.SystemFont).ToString(), 9F);

            tabs.Dock = DockStyle.Fill;
            tabs.TabPages.Add("プロジェクト");
            tabs.TabPages.Add("地図");
            tabs.TabPages.Add("計算ケース");
            tabs.TabPages.Add("計算結果");
            // Cancelling Selecting keeps the current tab whenever OpenPage refuses, for example
            // when no project is chosen.
            tabs.Selecting += (o, e) => e.Cancel = !OpenPage(e.TabPageIndex);
            Controls.Add(tabs);
            Controls.Add(menu);
            MainMenuStrip = menu;
            // Read at click time rather than at construction, so each menu item uses the project
            // selected when it is clicked.
            int pid() => Convert.ToInt32(Common.ReadSettingValue(SettingItem.SelectedProjectID));
            menu.Items.Add(new ToolStripMenuItem("気象", null,
                new ToolStripMenuItem("長期気象データ", null, (o, e) => ShowPanel(new MeteorologyControl(pid(), -1), "長期気象データ")),
                new ToolStripMenuItem("短期気象データ", null, (o, e) => ShowPanel(new MeteorologyControl(pid(), 0), "短期気象データ")),
                new ToolStripMenuItem("長期気象データ一覧", null, (o, e) => ShowPanel(new LT_MeteorologyControl(), "長期気象データ一覧")),
                new ToolStripMenuItem("短期気象データ一覧", null, (o, e) => ShowPanel(new ST_MeteorologyControl(), "短期気象データ一覧")),
                new ToolStripMenuItem("長期気象データの読み込み", null, (o, e) => { using (LT_SourceSelect f = new LT_SourceSelect()) f.ShowDialog(); })));
            menu.Items.Add("計算対象物質", null, (o, e) => new ChemiForm("").Show(this));
            menu.Items.Add("旧版データの取り込み", null, (o, e) =>
            {
                using (DBConverterForm f = new DBConverterForm()) f.ShowDialog(this);
                // After the import dialog closes, the visible tab is rebuilt so it picks up the
                // imported data.
                OpenPage(tabs.SelectedIndex);
            });

            // Builds the first tab's content directly, since no tab change occurs when the form
            // first appears.
            OpenPage(0);
        }

        /// <summary>
        /// ページを作り直して表示する（各ページは生成時にデータベースを読み込むため）
        /// </summary>
        /// <param name="index">ページ番号</param>
        /// <returns>表示できたか</returns>
        private bool OpenPage(int index)
        {
            // Index 0, the project tab, is always allowed; any other index needs a selected
            // project ID above zero. With ID 0 and index 2, the message shows, false is returned
            // and the switch is cancelled.
            if (0 < index && Convert.ToInt32(Common.ReadSettingValue(SettingItem.SelectedProjectID)) <= 0)
            {
                MessageBoxComment.InformationMessage("プロジェクトを選択してください。");
                return false;
            }
            // Runs before the page factory, so the new page is built after the project data has
            // been reloaded.
            ProjectInfo.ReadProjectData();

            TabPage page = tabs.TabPages[index];
            // The previous page control is disposed and removed, so every visit to a tab
            // constructs a new instance.
            foreach (Control c in page.Controls)
            {
                c.Dispose();
            }
            page.Controls.Clear();

            Control ctl = pages[index]();
            ctl.Dock = DockStyle.Fill;
            page.Controls.Add(ctl);
            return true;
        }

        /// <summary>
        /// 個別のウィンドウでパネルを開く（閉じるボタンで FindForm().Close() するパネル用）
        /// </summary>
        /// <param name="c">パネル</param>
        /// <param name="title">ウィンドウのタイトル</param>
        public static void ShowPanel(Control c, string title)
        {
            // The using block disposes the window, and with it the panel c, after the modal dialog
            // closes, so each call needs a newly created panel, as the menu lambdas supply.
            using (Form f = new Form())
            {
                f.Text = title;
                f.ClientSize = new Size(900, 600);
                f.StartPosition = FormStartPosition.CenterParent;
                c.Dock = DockStyle.Fill;
                f.Controls.Add(c);
                f.ShowDialog();
            }
        }
    }
}
