/*
 * Offers a small fixed-size dialog for importing either point sources or line sources from a
 * comma-separated file into the database for one case. Each import button opens a file picker and
 * then a UserFileConvertForm that supplies an X and Y offset. It then passes the path,
 * ProjectInfo.ProjectID, the constructor's case ID and the offsets to the matching import method.
 * Both import methods read the file line by line and use ResultComponent table schemas to shape
 * one DataRow per record. Each row becomes an insert query string, and the whole list runs through
 * a single ExecuteQueries call at the end. Parse and other errors are shown in a message box
 * instead of being thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

namespace DALROTRA
{
    /// <summary>
    /// Created with the case to import into; it closes after a file has been picked and the offset
    /// dialog dismissed, or when Cancel is pressed.
    /// </summary>
    public class SelectSourceTypeForm : Form
    {
        /// <summary>
        /// Case that every imported point detail, particle row and line detail is tied to through
        /// CASE_ID; it is fixed for the life of the form.
        /// </summary>
        private int _caseID;
        #region クラス変数
        /// <summary>デザイナーで必要</summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Five-column, two-row grid with narrow margin columns at both ends, the three buttons in
        /// row 1 and the prompt label spanning three columns in row 0.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel1;
        private Button PointSourceButton;
        private Button LineSourceButton;
        private Button CancelButton;
        private Label label1;
        #endregion

        #region クラスメソッド
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SelectSourceTypeForm(int caseID)
        {
            //デザイナで必要なメソッド
            InitializeComponent();

            // -- システム設定取得
            string fontFamily = Common.ReadSettingValue(SettingItem.SystemFont).ToString();

            // Set after InitializeComponent so the font from the system setting replaces the one
            // the designer assigns; swapping the order would leave the designer font in place.
            this.Font = new Font(fontFamily, 9f); 
            _caseID = caseID;
        }
        /// <summary>
        /// 点源データ読み込みボタン押下時処理
        /// </summary>
        private void PointSourceButton_Click(object sender, EventArgs e)
        {
            // Nothing happens unless a file is chosen; cancelling the picker leaves this form
            // open.
            using (OpenFileDialog of = new OpenFileDialog())
            {
                of.Filter = "CSVファイル(*.csv)|*.csv|すべてのファイル(*.*)|*.*";
                of.Title = "ユーザ点源ファイルを選択してください。";
                if (of.ShowDialog() == DialogResult.OK)
                {
                    string filePath = of.FileName;

                    // The "0" defaults are only replaced when the offset dialog returns OK, and
                    // the import runs only in that case, so they never reach it.
                    string x = "0";
                    string y = "0";
                    using(UserFileConvertForm ufConvertForm = new UserFileConvertForm())
                    {
                        if (ufConvertForm.ShowDialog() == DialogResult.OK)
                        {
                            x = ufConvertForm.strConvertX;
                            y = ufConvertForm.strConvertY;

                            // On success the import shows a message and closes this form itself;
                            // on failure it only shows an error message.
                            PointSourceUserFile(filePath, ProjectInfo.ProjectID, _caseID, x, y);
                        }
                        // Runs whether the offset dialog was accepted or cancelled, so once a file
                        // is picked this form closes even after an import error.
                        this.FindForm().Close();
                    }
                }
            }
        }
        /// <summary>
        /// 線源データ読み込みボタン押下時処理
        /// </summary>
        private void LineSourceButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog of = new OpenFileDialog())
            {
                of.Filter = "CSVファイル(*.csv)|*.csv|すべてのファイル(*.*)|*.*";
                of.Title = "ユーザ線源ファイルを選択してください。";
                // Same flow as the point import, except that LineSourceUserFile does not close the
                // form, so the Close below is what ends the dialog after a line import.
                if (of.ShowDialog() == DialogResult.OK)
                {
                    string filePath = of.FileName;

                    string x = "0";
                    string y = "0";
                    using(UserFileConvertForm ufConvertForm = new UserFileConvertForm())
                    {
                        if (ufConvertForm.ShowDialog() == DialogResult.OK)
                        {
                            x = ufConvertForm.strConvertX;
                            y = ufConvertForm.strConvertY;
                            LineSourceUserFile(filePath, ProjectInfo.ProjectID, _caseID, x, y);
                        }
                        this.FindForm().Close();
                    }
                }
            }
        }
        /// <summary>
        /// キャンセルボタン押下時処理
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.FindForm().Close();
        }
        /// <summary>
        /// 点源データファイルより点源データをDBに取り込むメソッド
        /// </summary>
        /// <param name="strFilePath"></param>
        /// <param name="projectID"></param>
        /// <param name="caseID"></param>
        private void PointSourceUserFile(string strFilePath, int projectID, int caseID, string x, string y)
        {
            // Parsing the offsets is inside the try too, so an offset such as "abc" produces the
            // same file-format message as a bad file.
            try
            {
                double convertX = double.Parse(x);
                double convertY = double.Parse(y);
                // -- DB登録結果情報初期化
                List<string> queryList = new List<string>();

                // Only the table schemas are used here: rows are created with NewRow to shape each
                // insert and are never added to the tables.
                using (DataSet dsPointSource = ResultComponent.GetPointSource())
                {
                    // The reader's encoding is chosen by CharacterCode.GetEncoding from the file
                    // itself, and the first field of the first line is the number of point records
                    // that follow.
                    using (DataTable dtPointSource = dsPointSource.Tables["POINT_SOURCE"])
                    using (DataTable dtPsDetail = dsPointSource.Tables["PS_DETAIL"])
                    using (DataTable dtParticleInfo = dsPointSource.Tables["PARTICLE_INFO"])
                    using (StreamReader sr = new StreamReader(strFilePath, CharacterCode.GetEncoding(new FileInfo(strFilePath))))
                    {
                        //ヘッダ読み込み
                        string[] values = sr.ReadLine().Trim().Split(',');
                        //データ個数取得
                        int dataCount = int.Parse(values[0]);
                        //明細情報領域の初期化（最大値化）
                        string[] aryPS_Info = new string[4];
                        // These four-slot buffers are reused for every point. Each point
                        // overwrites all four weight and gravity entries and the first n
                        // size-range entries, where n is that point's range count, and only those
                        // n slots are read. A count above four pushes the index out of range, and
                        // the general catch reports that error.
                        string[] aryPS_Gra = new string[4];
                        string[] aryPS_Low = new string[4];
                        string[] aryPS_High = new string[4];
                        //点源IDの取得
                        int pointID = Common.GetMaxID(TableName.POINT_SOURCE);

                        // Each point takes six lines plus one line per size range: location and
                        // name, gas data, a line read and skipped, weights, gravities, then the
                        // range count followed by that many low,high lines.
                        for (int i = 0; i < dataCount; i++)
                        {
                            //点源情報の取得
                            //-1:方式指定データ（27）
                            values = sr.ReadLine().Trim().Split(',');
                            //（代表）NOx量, X（UTM）, Y（UTM）,発生源チムネー有効高さ, 内径，温度，名前
                            string pointName = values[6].Trim();
                            // setPointName holds field 1 and setDistance holds field 2; they are
                            // stored as X and Y once the offsets are added below.
                            double setPointName  = double.Parse(values[1].Trim());
                            double setDistance = double.Parse(values[2].Trim());
                            string stackHeight = values[3].Trim();
                            string inDiamter = values[4].Trim();
                            string temperature = values[5].Trim();

                            //名称重複チェック
                            string checkresult = CheckValues.CheckDuplicateName(-1, TableName.POINT_SOURCE, pointName);
                            // A non-empty result aborts the whole import before any query runs, so
                            // no point from this file is stored.
                            if (0 < checkresult.Length)
                            {
                                throw new Exception("指定された点源名は既に登録済みです。\r\n登録できません。");
                            }

                            //点源補足情報の取得
                            //-2:排出ガス情報（16）
                            values = sr.ReadLine().Trim().Split(',');
                            string downwashFlag = values[0].Trim();
                            string plumePuffFg = values[1].Trim();
                            string speedFlag = values[3].Trim();
                            // Field 4 is multiplied by 3600, so 2.5 becomes "9000".
                            string gasSpeed = (double.Parse(values[4].Trim()) * 3600).ToString();
                            string gasVolume = values[5].Trim();
                            // Field 2 is scaled by 1,000,000 × 3600, so 0.5 becomes "1800000000".
                            string solidTemperature = ((double.Parse(values[2])) * 1000000 * 3600).ToString();
                            // Downwash and plume/puff are true for any value other than "0". The
                            // speed flag is the reverse: it is true only when the trimmed field is
                            // exactly "0", so "1" gives false.
                            bool blnDownwash = (downwashFlag.Equals("0")) ? false : true;
                            bool blnPlumePuff = (plumePuffFg.Equals("0")) ? false : true;
                            bool blnFpspd = (speedFlag.Equals("0")) ? true : false;

                            //新規モデル関連データ追加
                            //-3:予備情報（11）
                            values = sr.ReadLine().Trim().Split(',');

                            //点源重み係数取得
                            //-4:点源重み係数
                            values = sr.ReadLine().Trim().Split(',');
                            // Only the first four weights are kept; a line with fewer than four
                            // fields throws an index error.
                            for (int l = 0; l < aryPS_Info.Length; l++)
                            {
                                aryPS_Info[l] = values[l].Trim();
                            }

                            //比重情報取得
                            //-5:排出ガス比重
                            values = sr.ReadLine().Trim().Split(',');
                            for (int m = 0; m < aryPS_Gra.Length; m++)
                            {
                                aryPS_Gra[m] = values[m].Trim();
                            }

                            //粒径分布指定データ取得
                            //-6:粒径分布指定データ-2（ｍｉｎ，ＭＡＸ） (17)
                            values = sr.ReadLine().Trim().Split(',');
                            string strNum = values[0].Trim();
                            // The count is re-parsed at every loop check; a count of 0 reads no
                            // range lines and queues no particle rows.
                            for (int j = 0; j < int.Parse(strNum); j++)
                            {
                                values = sr.ReadLine().Trim().Split(',');
                                // Both bounds are scaled by 1,000,000, so 0.5 is stored as
                                // "500000".
                                double convLow = double.Parse(values[0].Trim()) * 1000000;
                                double convHigh = double.Parse(values[1].Trim()) * 1000000;
                                aryPS_Low[j] = convLow.ToString();
                                aryPS_High[j] = convHigh.ToString();
                            }
                            // 点源登録
                            DataRow drPointSource = dtPointSource.NewRow();
                            drPointSource["PROJECT_ID"] = projectID;
                            drPointSource["POINT_ID"] = pointID;
                            drPointSource["POINT_NAME"] = pointName;
                            // The offsets are added as doubles and stored as text; for example, a
                            // file X of 1000 with an offset of 250.5 stores "1250.5".
                            drPointSource["X"] = (setPointName　+ convertX).ToString();
                            drPointSource["Y"] = (setDistance + convertY).ToString();
                            drPointSource["STACK_HEIGHT"] = stackHeight;
                            drPointSource["ALTITUDE"] = temperature;
                            string strQuery = ResultComponent.InsertPointSource(drPointSource);
                            // Query strings are only collected here; nothing is written until
                            // ExecuteQueries runs after the loop.
                            queryList.Add(strQuery);

                            // 点源詳細登録
                            DataRow drPSDetail = dtPsDetail.NewRow();
                            drPSDetail["POINT_ID"] = pointID;
                            drPSDetail["CASE_ID"] = caseID;
                            drPSDetail["VOLUME"] = solidTemperature;
                            // Unit and pattern are fixed at 1 for every imported point.
                            drPSDetail["UNIT"] = 1;
                            drPSDetail["PATTERN_ID"] = 1;
                            drPSDetail["DOWNWASH_F"] = blnDownwash;
                            drPSDetail["PLUMEPUFF_F"] = blnPlumePuff;
                            drPSDetail["SPEED_F"] = blnFpspd;
                            drPSDetail["BORE"] = inDiamter;
                            drPSDetail["GAS_TEMP"] = gasVolume;
                            drPSDetail["GAS_SPEED"] = speedFlag;
                            drPSDetail["GAS_VOLUME"] = gasSpeed;
                            // DISTRIBUTION records the number of size ranges, which matches the
                            // number of particle rows queued below.
                            drPSDetail["DISTRIBUTION"] = int.Parse(strNum);
                            strQuery = ResultComponent.InsertPsDetail(drPSDetail);
                            queryList.Add(strQuery);

                            // 粒子状物質情報登録
                            for (int k = 0; k < int.Parse(strNum); k++)
                            {
                                DataRow drParticleInfo = dtParticleInfo.NewRow();
                                drParticleInfo["POINT_ID"] = pointID;
                                drParticleInfo["CASE_ID"] = caseID;
                                drParticleInfo["PS_LOW"] = aryPS_Low[k];
                                drParticleInfo["PS_HIGH"] = aryPS_High[k];
                                // Weight k is paired with size range k and gravity k;
                                // Convert.ToInt32 rejects a non-integer weight such as "0.5" with
                                // a FormatException.
                                drParticleInfo["WEIGHT_RATE"] = Convert.ToInt32(aryPS_Info[k]);
                                drParticleInfo["GRAVITY"] = aryPS_Gra[k];
                                strQuery = ResultComponent.InsertParticleInfo(drParticleInfo);
                                queryList.Add(strQuery);
                            }
                            // Each following point gets the next ID, counting up from the value
                            // Common.GetMaxID returned.
                            pointID++;
                        }
                        // -- トランザクション開始
                        using (IDatabase db = Common.GetDbInstance())
                        {
                            // The queries reach the database in one call, and only after the whole
                            // file has parsed, so an error in any point means none of this
                            // import's queries are run.
                            db.ExecuteQueries(queryList.ToArray());
                        }
                    }
                }
                MessageBoxComment.InformationMessage("DBへの取り込みが完了しました");
                // Closes this form only on success; after an error the form is closed by the
                // button handler once the message is dismissed.
                this.FindForm().Close();
            }
            catch (FormatException)
            {
                // Covers any number that fails to parse, whether in the offsets or in the file.
                MessageBoxComment.ErrorMessage("入力ファイルの書式に誤りがあります。\r\n登録できません。");
            }
            catch (Exception e)
            {
                // Shows the message of any other error, such as the duplicate-name exception
                // above, or an index or null-reference error from a short or truncated file where
                // ReadLine returns null.
                MessageBoxComment.ErrorMessage(e.Message);
            }
        }
        /// <summary>
        /// 線源データファイルより線源データをDBに取り込むメソッド
        /// </summary>
        /// <param name="strFilePath"></param>
        /// <param name="intProjectId"></param>
        /// <param name="intCaseId"></param>
        private void LineSourceUserFile(string strFilePath, int intProjectId, int intCaseId, string strConvertX, string strConvertY)
        {
            try
            {
                double convertX = double.Parse(strConvertX);
                double convertY = double.Parse(strConvertY);

                // -- DB登録結果情報初期化
                List<string> queryList = new List<string>();

                using (DataSet dsLineSource = ResultComponent.GetLineSource())
                {
                    using (DataTable dtLineSource = dsLineSource.Tables["line_source"])
                    using (DataTable dtLSCoordinates = dsLineSource.Tables["ls_coordinates"])
                    using (DataTable dtLSDetail = dsLineSource.Tables["ls_detail"])
                    using (StreamReader sr = new StreamReader(strFilePath, CharacterCode.GetEncoding(new FileInfo(strFilePath))))
                    {
                        // -1 線源数 
                        string[] values = sr.ReadLine().Trim().Split(',');
                        // The first field gives the number of line sources; Convert.ToInt32 throws
                        // FormatException on text such as "abc", which the catch below reports.
                        int lineCount = Convert.ToInt32(values[0]);

                        // -- 入力ファイル情報初期化
                        int lineId = Common.GetMaxID(TableName.LINE_SOURCE);

                        // Each line source takes one data line, one vertex-count line and that
                        // many vertex lines.
                        for (int i = 0; i < lineCount; i++)
                        {
                            // -2 線源データ
                            values = sr.ReadLine().Trim().Split(',');
                            // Field 3 is scaled by 1,000,000 × 3600, so 0.5 gives 1,800,000,000.
                            double volume = Convert.ToDouble(values[3]) * 1000000 * 3600;

                            // -- 線源テーブル設定
                            DataRow drLineSource = dtLineSource.NewRow();
                            drLineSource["PROJECT_ID"] = intProjectId;
                            drLineSource["LINE_ID"] = lineId;
                            // Field 2 is the name and field 1 the width.
                            drLineSource["LINE_NAME"] = values[2].ToString().Trim();
                            drLineSource["LINE_WIDTH"] = values[1].ToString().Trim();
                            string strQuery = ResultComponent.InsertLineSource(drLineSource);
                            // This insert is queued before the name check below, but a duplicate
                            // throws before ExecuteQueries, so nothing from the file is stored
                            // either way.
                            queryList.Add(strQuery);

                            //名称重複チェック
                            string checkresult = CheckValues.CheckDuplicateName(-1, TableName.LINE_SOURCE, values[2].ToString().Trim());
                            if (0 < checkresult.Length)
                            {
                                throw new Exception("指定された線源名は既に登録されています。\r\n登録を中止します。");
                            }

                            // -3 線源補足情報（1）
                            DataRow drLSDetail = dtLSDetail.NewRow();
                            drLSDetail["LINE_ID"] = lineId;
                            drLSDetail["CASE_ID"] = intCaseId;
                            drLSDetail["VOLUME"] = volume;
                            // Line details always use unit 5 and pattern 1.
                            drLSDetail["UNIT"] = 5;
                            drLSDetail["PATTERN_ID"] = 1;
                            strQuery = ResultComponent.InsertLSDetail(drLSDetail);
                            queryList.Add(strQuery);

                            values = sr.ReadLine().Trim().Split(',');
                            // The first field of this line is the vertex count for the current
                            // line source.
                            int pointNum = Convert.ToInt32(values[0]);

                            // -5 線源座標取得
                            DataRow drLSCoordinate = null;
                            for (int j = 0; j < pointNum; j++)
                            {
                                values = sr.ReadLine().Trim().Split(',');
                                // Every vertex is shifted by the same offset. Each pair of
                                // neighbouring vertices is one segment row (XS, YS to XE, YE),
                                // numbered from 1 by LINE_SQ, as the map stores a drawn road.
                                double x = Convert.ToDouble(values[0]) + convertX;
                                double y = Convert.ToDouble(values[1]) + convertY;
                                // Vertices (0,0), (10,0), (10,5) with offsets 100 and 200 give
                                // segment 1 from (100,200) to (110,200) and segment 2 from
                                // (110,200) to (110,205).
                                if (drLSCoordinate != null)
                                {
                                    drLSCoordinate["XE"] = x;
                                    drLSCoordinate["YE"] = y;
                                    strQuery = ResultComponent.InsertLSCoordinate(drLSCoordinate);
                                    queryList.Add(strQuery);
                                }
                                // The row started for the last vertex gets no end point and is
                                // never queued, so n vertices give n - 1 segment rows, and a
                                // single vertex gives none.
                                drLSCoordinate = dtLSCoordinates.NewRow();
                                drLSCoordinate["LINE_ID"] = lineId;
                                drLSCoordinate["LINE_SQ"] = (j + 1);
                                drLSCoordinate["XS"] = x;
                                drLSCoordinate["YS"] = y;
                            }
                            // Each following line source gets the next ID, counting up from the
                            // value Common.GetMaxID returned.
                            lineId += 1;
                        }
                        // -- トランザクション開始
                        using (IDatabase db = Common.GetDbInstance())
                        {
                            // As with points, the queries run only after every line source has
                            // parsed and passed its name check.
                            db.ExecuteQueries(queryList.ToArray());
                        }
                    }
                }
                // This method does not close the form; LineSourceButton_Click closes it after this
                // returns.
                MessageBoxComment.InformationMessage("DBへの取り込みが完了しました");
            }
            catch (FormatException)
            {
                // Covers any count, volume or coordinate field that is not a number, as well as a
                // bad offset.
                MessageBoxComment.ErrorMessage("入力ファイルの書式に誤りがあります。\r\n登録を中止します。");
            }
            catch (Exception e)
            {
                MessageBoxComment.ErrorMessage(e.Message);
            }
        }
        /// <summary>
        /// 使用しているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合は true、破棄されない場合は false</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose, not when called with
            // disposing false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Always runs so that the base form releases its own resources after the designer
            // components.
            base.Dispose(disposing);
        }

        #region デザイナで使用するメソッド
        /// <summary>デザイナサポートに必要なメソッドです。</summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.PointSourceButton = new System.Windows.Forms.Button();
            this.LineSourceButton = new System.Windows.Forms.Button();
            this.CancelButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.tableLayoutPanel1.Controls.Add(this.PointSourceButton, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.LineSourceButton, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.CancelButton, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(363, 78);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // PointSourceButton
            // 
            this.PointSourceButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.PointSourceButton.Location = new System.Drawing.Point(9, 46);
            this.PointSourceButton.Name = "PointSourceButton";
            this.PointSourceButton.Size = new System.Drawing.Size(111, 28);
            this.PointSourceButton.TabIndex = 0;
            this.PointSourceButton.Text = "点源(&P)";
            this.PointSourceButton.UseVisualStyleBackColor = true;
            this.PointSourceButton.Click += new System.EventHandler(this.PointSourceButton_Click);
            // 
            // LineSourceButton
            // 
            this.LineSourceButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.LineSourceButton.Location = new System.Drawing.Point(126, 46);
            this.LineSourceButton.Name = "LineSourceButton";
            this.LineSourceButton.Size = new System.Drawing.Size(111, 28);
            this.LineSourceButton.TabIndex = 1;
            this.LineSourceButton.Text = "線源(&L)";
            this.LineSourceButton.UseVisualStyleBackColor = true;
            this.LineSourceButton.Click += new System.EventHandler(this.LineSourceButton_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelButton.Location = new System.Drawing.Point(243, 46);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(111, 28);
            this.CancelButton.TabIndex = 2;
            this.CancelButton.Text = "キャンセル(&C)";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.label1, 3);
            this.label1.Location = new System.Drawing.Point(9, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(164, 15);
            this.label1.TabIndex = 3;
            this.label1.Text = "取り込む煙源を選択してください。";
            // 
            // SelectSourceTypeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(363, 78);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(379, 117);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(379, 117);
            this.Name = "SelectSourceTypeForm";
            this.Text = "煙源の選択";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }

}
