/*
 * Shows a modal picker listing every AMeDAS station (STATION_TYPE 0) in STATION_INDEX and returns
 * the chosen station's coordinates and anemometer height as strings. The constructor builds a list
 * view and an OK button, runs one database query, and turns each row's degree, minute and second
 * fields into decimal degrees. The query keeps only each station's row with the highest YEAR * 100
 * + MONTH. Double-clicking a row and pressing OK run the same handler, which fills Value and ends
 * the dialog with OK. With nothing selected the dialog stays open and Value stays null.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// 観測所インデックス（STATION_INDEX）からAMeDAS観測所を選択する画面
    /// </summary>
    public class AMeDASStation : Form
    {
        private ListView StationListView = new ListView();

        /// <summary>選択した観測所の緯度[度]、経度[度]、風向風速計高さ[m]</summary>
        public string[] Value { get; private set; }

        public AMeDASStation()
        {
            this.Font = new Font(Common.ReadSettingValue(SettingItem.SystemFont).ToString(), 9);
            this.Text = "AMeDAS観測所の選択";
            this.ClientSize = new Size(520, 400);
            this.StartPosition = FormStartPosition.CenterParent;

            StationListView.Dock = DockStyle.Fill;
            StationListView.View = View.Details;
            StationListView.FullRowSelect = true;
            StationListView.MultiSelect = false;
            StationListView.Columns.Add("観測所名", 200);
            StationListView.Columns.Add("緯度", 90);
            StationListView.Columns.Add("経度", 90);
            StationListView.Columns.Add("風向風速計高さ[m]", 120);
            // Double-click reuses the OK handler, so a row can be chosen without pressing the
            // button.
            StationListView.DoubleClick += OKButton_Click;

            Button okButton = new Button() { Text = "OK", Dock = DockStyle.Bottom };
            okButton.Click += OKButton_Click;
            Controls.Add(StationListView);
            Controls.Add(okButton);
            this.AcceptButton = okButton;

            DataSet ds;
            // The database handle is disposed as soon as the query returns; only the filled
            // DataSet is used after that.
            using (IDatabase db = Common.GetDbInstance())
            {
                // 観測所ごとに最新の年月の行を使う
                ds = db.SelectData("SELECT STATION_NAME, LAT_DEGREES, LAT_ARCMIN, LAT_SECOND, LONG_DEGREES, LONG_ARCMIN, LONG_SECOND, ANEMOMETER_HEIGHT " +
                    "FROM STATION_INDEX a WHERE STATION_TYPE = 0 AND YEAR * 100 + MONTH = (SELECT MAX(YEAR * 100 + MONTH) FROM STATION_INDEX b " +
                    "WHERE b.STATION_TYPE = 0 AND b.STATION_ID = a.STATION_ID) ORDER BY STATION_ID;", "Table");
            }
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // Example: 35° 39′ 18″ gives 35 + 39/60 + 18/3600 = 35.655, shown as "35.6550".
                double lat = Convert.ToDouble(row["LAT_DEGREES"]) + Convert.ToDouble(row["LAT_ARCMIN"]) / 60.0 + Convert.ToDouble(row["LAT_SECOND"]) / 3600.0;
                double lng = Convert.ToDouble(row["LONG_DEGREES"]) + Convert.ToDouble(row["LONG_ARCMIN"]) / 60.0 + Convert.ToDouble(row["LONG_SECOND"]) / 3600.0;
                // 風向風速計高さは10倍値で格納されている
                string height = (row["ANEMOMETER_HEIGHT"] == DBNull.Value) ? "10.0" : string.Format("{0:F1}", Convert.ToDouble(row["ANEMOMETER_HEIGHT"]) / 10.0);
                StationListView.Items.Add(new ListViewItem(new string[] {
                    row["STATION_NAME"].ToString(), string.Format("{0:F4}", lat), string.Format("{0:F4}", lng), height }));
            }
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            if (StationListView.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem item = StationListView.SelectedItems[0];
            // Value holds the displayed strings for latitude, longitude and height, skipping the
            // name column at index 0. The caller therefore gets the four-decimal text, not the raw
            // database numbers.
            Value = new string[] { item.SubItems[1].Text, item.SubItems[2].Text, item.SubItems[3].Text };
            this.DialogResult = DialogResult.OK;
        }
    }
}
