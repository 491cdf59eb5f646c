/*
 * Lists the long-term or short-term meteorology records from the database and lets the user add,
 * edit, copy, delete, export and pick one for a simulation case. The constructor fixes the mode
 * once: a caseID of 0 or below means main-menu mode, where only -1 gives long-term, and any
 * positive caseID takes the mode from TERM_F of its SIMULATION row. The constructor then builds
 * the columns, fills the list through RefreshMeteorologyListView and, in case mode, shows the name
 * of the record already chosen in S_PARAMETER. Each list item's Tag holds the record ID, which the
 * edit, copy, delete, export and select handlers read back. The add and edit handlers hide the
 * host form while a modal form is open, and most handlers reload the list when they finish.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;


namespace DALROTRA
{
	/// <summary>
	/// 汎用の気象データフォームのコントロールクラス
	/// </summary>
	public partial class MeteorologyControl : UserControl
	{
		/// <summary>SIMULATIONテーブルから取得したデータ</summary>
		private DataTable _simulation = null;
		/// <summary>シミュレーションケースID</summary>
		private int _caseID = -1;
		/// <summary>long：true、short：false</summary>
		private bool _isLong = true;
		/// <summary>メインメニューから開いた時：true</summary>
		private bool _isMain;
		/// <summary>マウスを押した位置</summary>
		private Point mousePoint;

		/// <param name="projectID">プロジェクトID</param>
		/// <param name="caseID">シミュレーションケースID</param>
		public MeteorologyControl( int projectID, int caseID = -1 )
		{
			// InitializeComponent must run first because the font and list setup below act on the
			// controls it creates; the font name comes from the stored system font setting, and
			// the size stays at 9 points as in the designer.
			InitializeComponent();
			string fontName = Common.ReadSettingValue( SettingItem.SystemFont, null ).ToString();
			this.Font = new Font( fontName, 9f );

			this._caseID = caseID;
			// Both the default -1 and 0 count as main-menu mode, so no SIMULATION row is read for
			// them.
			this._isMain = ( caseID <= 0 );

			// MainMenuの設定画面を開く時
			if ( this._isMain ) {
				// Only -1 gives long-term here; for example, a caseID of 0 gives the short-term
				// list.
				this._isLong = ( this._caseID == -1 ) ? true : false;
			} else {
				// シミュレーション設定の設定画面を開く時
				using ( IDatabase dbi = Common.GetDbInstance() ) {
					// Expects at least one SIMULATION row for this project and case, because
					// TERM_F is read from Rows[0] of the result.
					string sql = string.Format( "SELECT * FROM SIMULATION WHERE PROJECT_ID = {0} AND CASE_ID = {1}",
											   projectID, caseID );
					DataSet dataSet = dbi.SelectData( sql, "Table" );
					this._simulation = dataSet.Tables[ 0 ];
					this._isLong = Convert.ToBoolean( dataSet.Tables[ 0 ].Rows[ 0 ][ "TERM_F" ] );
				}
			}

			// HideSelection is off, so the selected row stays highlighted while a button has
			// focus.
			this.MeteorologyListView.FullRowSelect = true;
			this.MeteorologyListView.GridLines = true;
			this.MeteorologyListView.Sorting = SortOrder.None;
			this.MeteorologyListView.View = View.Details;
			this.MeteorologyListView.HideSelection = false;

			// The column count must match the subitems built in RefreshMeteorologyListView, which
			// is six for long-term and two for short-term, and the Resize handler sets these
			// columns by position.
			if ( this._isLong ) {
				// 長期気象
				this.MeteorologyListView.Columns.Add( "長期気象管理名", 180, HorizontalAlignment.Left );
				this.MeteorologyListView.Columns.Add( "開始日", 70, HorizontalAlignment.Left );
				this.MeteorologyListView.Columns.Add( "終了日", 70, HorizontalAlignment.Left );
				this.MeteorologyListView.Columns.Add( "種別", 200, HorizontalAlignment.Left );
				this.MeteorologyListView.Columns.Add( "測定局名", 100, HorizontalAlignment.Left );
				this.MeteorologyListView.Columns.Add( "最終更新日", 130, HorizontalAlignment.Left );
			} else {
				// 短期気象
				this.MeteorologyListView.Columns.Add( "短期気象管理名", 560, HorizontalAlignment.Left );
				this.MeteorologyListView.Columns.Add( "最終更新日", 130, HorizontalAlignment.Left );
			}

			// The list is filled before the chosen record is looked up, so the early return below
			// still leaves a populated list.
			this.RefreshMeteorologyListView();

			// 気象データの設定画面を開く時
			if ( !this._isMain ) {
				using ( IDatabase dbi = Common.GetDbInstance() ) {
					// The item name follows the mode, and VALUE holds the record ID in the form
					// SelectMeteorology writes it.
					string sql = string.Format( "SELECT VALUE FROM S_PARAMETER WHERE CASE_ID = {0} AND ITEM = '{1}'",
											   this._caseID, ( this._isLong ) ? "LT_METEOROLOGY" : "ST_METEOROLOGY" );
					object obj = dbi.ExecuteScalar( sql );

					// If no selection is stored for this case, the text box stays empty and the
					// constructor ends here.
					if ( ( obj == null ) || ( obj == DBNull.Value ) ) {
						return;
					}

					if ( !Convert.IsDBNull( obj ) ) {
						int meteorologyID = Convert.ToInt32( obj );
						// Maps the stored ID to its name; for example, in long-term mode an ID of
						// 7 reads LTM_NAME from LT_METEOROLOGY where LTM_ID = 7.
						sql = string.Format( "SELECT {0} FROM {1} WHERE {2} = {3}",
											 ( this._isLong ) ? "LTM_NAME" : "STM_NAME", ( this._isLong ) ? "LT_METEOROLOGY" : "ST_METEOROLOGY",
											 ( this._isLong ) ? "LTM_ID" : "STM_ID",
											 meteorologyID );
						obj = dbi.ExecuteScalar( sql );
						// If the referenced record no longer exists, the box shows an empty
						// string.
						this.SelectedMeteorologyTextBox.Text = ( ( obj == null ) || ( obj == DBNull.Value ) ) ? "" : obj.ToString();
					}
				}
			}
		}

		/// <summary>気象データの一覧表示を更新する</summary>
		private void RefreshMeteorologyListView()
		{
			// Clearing first lets every handler call this after a change without duplicating rows.
			this.MeteorologyListView.Items.Clear();
			// The dictionary key is also used below as the table name in the returned DataSet, so
			// the key and the lookup must match.
			Dictionary<string, string> sqls = new Dictionary<string, string>();

			if ( this._isLong ) {
				sqls.Add( "LT_METEOROLOGY", "SELECT * FROM LT_METEOROLOGY" );
			} else {
				sqls.Add( "ST_METEOROLOGY", "SELECT * FROM ST_METEOROLOGY" );
			}

			DataSet ds = new DataSet();

			using ( IDatabase dbi = Common.GetDbInstance() ) {
				ds = dbi.SelectData( sqls );
			}

			// SOURCE_TYPE indexes this array, so 0 to 5 map to the six labels in order (2 gives
			// the third), and any other value shows "（不明）".
			string[] stmTypes = { "AMeDAS", "国環研時間値", "国環研時間値＋AMeDAS（日照値）", "ユーザ作成", "国環研時間値＋国環研時間値（日射量）", "気象庁からダウンロードしたAMeDASデータ" };

			if ( this._isLong ) {
				foreach ( DataRow row in ds.Tables[ "LT_METEOROLOGY" ].Rows ) {
					int sourceType = Convert.ToInt32( row[ "SOURCE_TYPE" ] );
					// The subitem order must follow the column order set in the constructor, and
					// each date is formatted as yyyy/MM/dd.
					ListViewItem item = new ListViewItem( new string[] {	row[ "LTM_NAME" ].ToString(),
																			string.Format( "{0:yyyy/MM/dd}", row[ "DATE_START" ] ),
																			string.Format( "{0:yyyy/MM/dd}", row[ "DATE_END" ] ),
																			(0 <= sourceType && sourceType <= 5) ? stmTypes[ sourceType ] : "（不明）",
																			row[ "STATION_NAME" ].ToString(),
																			string.Format( "{0:yyyy/MM/dd}", row[ "UPDATE_DATE" ] ) } );

					// The raw ID is stored as the Tag, and every handler converts it back with
					// Convert.ToInt32.
					item.Tag = row[ "LTM_ID" ];
					MeteorologyListView.Items.Add( item );
				}
			} else {
				foreach ( DataRow row in ds.Tables[ "ST_METEOROLOGY" ].Rows ) {
					ListViewItem item = new ListViewItem( new string[] {	row[ "STM_NAME" ].ToString(),
																			string.Format( "{0:yyyy/MM/dd}", row[ "UPDATE_DATE" ] )
																		} );

					item.Tag = row[ "STM_ID" ];
					MeteorologyListView.Items.Add( item );
				}
			}
		}

		/// <summary>
		/// 新規ボタンのクリックイベント
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">イベントデータ</param>
		private void MeteorologyRegistrationButton_Click( object sender, EventArgs e )
		{
			// Passes -1 as the ID to the long-term form; the host form is hidden during the modal
			// dialog and shown again afterwards.
			if ( this._isLong ) {
				using ( LongTermMetForm ltmf = new LongTermMetForm( -1 ) ) {
					this.FindForm().Hide();

					// コントロールを実装しているフォームからのモーダルダイアログ表示
					ltmf.ShowDialog();

					this.FindForm().Show();
				}
			} else {
				using ( ShortTermMetForm stmf = new ShortTermMetForm( -1 ) ) {
					this.FindForm().Hide();

					// コントロールを実装しているフォームからのモーダルダイアログ表示
					stmf.ShowDialog();

					this.FindForm().Show();
				}
			}

			// 再読み込み
			this.RefreshMeteorologyListView();
		}

		/// <summary>
		/// 編集ボタンのクリックイベント
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">イベントデータ</param>
		private void MeteorologyEditButton_Click( object sender, EventArgs e )
		{
			// Editing needs exactly one selected row; with none or several selected, nothing
			// happens and the list is not reloaded.
			if ( this.MeteorologyListView.SelectedItems.Count != 1 ) {
				return;
			}

			int id = Convert.ToInt32( this.MeteorologyListView.SelectedItems[ 0 ].Tag );

			if ( this._isLong ) {
				DataSet ds = new DataSet();
				DateTime dtFrom = new DateTime();
				DateTime dtTo = new DateTime();
				string ltmName = "";

				// Loads the record together with its LTM_CLASS and LTM_DATA rows into one DataSet
				// keyed by table name, and separately reads the start and end dates to pass to the
				// period dialog.
				using ( IDatabase dbi = Common.GetDbInstance() ) {
					Dictionary<string, string> queries = new Dictionary<string, string>();
					queries.Add( "LT_METEOROLOGY", string.Format( "SELECT * FROM LT_METEOROLOGY WHERE LTM_ID = {0}", id ) );
					queries.Add( "LTM_CLASS", string.Format( "SELECT * FROM LTM_CLASS WHERE LTM_ID = {0}", id ) );
					queries.Add( "LTM_DATA", string.Format( "SELECT * FROM LTM_DATA WHERE LTM_ID = {0}", id ) );
					ds = dbi.SelectData( queries );

					string sql = string.Format( "SELECT DATE_START, DATE_END FROM LT_METEOROLOGY WHERE LTM_ID = {0}", id );
					Dictionary<string, object> row = dbi.SelectUniqueRecord( sql );

					dtFrom = Convert.ToDateTime( row[ "DATE_START" ] );
					dtTo = Convert.ToDateTime( row[ "DATE_END" ] );
					ltmName = ds.Tables[ "LT_METEOROLOGY" ].Rows[ 0 ][ "LTM_NAME" ].ToString();
				}

				using ( LTM_TermTime ltmt = new LTM_TermTime( dtFrom, dtTo, ds, id ) ) {
					// The finally block shows the host form again on every path, including the
					// Cancel return and a rethrown exception.
					try {
						// 親フォームの非表示
						this.FindForm().Hide();

						// 期間・時間帯指定
						ltmt.ShowDialog();

						// The period dialog's result is not checked, so this form opens after it
						// in every case; it receives the DataSet by ref in EDIT mode.
						using ( LongMeteorologyUserForm ltmuf = new LongMeteorologyUserForm( ref ds, ltmName, ( int )ControlTask.EDIT ) ) {
							// Cancel returns before the list is reloaded.
							if ( ltmuf.ShowDialog() == DialogResult.Cancel ) {
								return;
							}
						}
					} catch {
						throw;
					} finally {
						// 親フォームの再表示
						this.FindForm().Show();

					}
				}
			} else {
				// Short-term records are edited directly in the short-term form, opened with the
				// selected ID.
				using ( ShortTermMetForm stmf = new ShortTermMetForm( id ) ) {
					this.FindForm().Hide();

					// コントロールを実装しているフォームからのモーダルダイアログ表示
					stmf.ShowDialog();

					this.FindForm().Show();
				}

			}
			// リストビューの再読み込み
			this.RefreshMeteorologyListView();
		}

		/// <summary>
		/// 複製ボタンのクリックイベント
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">イベントデータ</param>
		private void MeteorologyCopyButton_Click( object sender, EventArgs e )
		{
			// Each selected row is copied in turn, and GetMaxID is called again after each
			// previous copy; the new name comes from CreateCopyName on the row text. With no
			// selection, only the reload runs.
			if ( this._isLong ) {
				int id = -1;

				foreach ( ListViewItem item in this.MeteorologyListView.SelectedItems ) {
					id = Convert.ToInt32( item.Tag );
					string name = Common.CreateCopyName( item.Text, TableName.LT_METEOROLOGY, -1 );
					int maxID = Common.GetMaxID( TableName.LT_METEOROLOGY );
					Common.CopyDbTable( TableName.LT_METEOROLOGY, id, maxID, name, -1 );
				}
			} else {
				int id = -1;

				foreach ( ListViewItem item in this.MeteorologyListView.SelectedItems ) {
					id = Convert.ToInt32( item.Tag );
					string name = Common.CreateCopyName( item.Text, TableName.ST_METEOROLOGY, -1 );
					int maxID = Common.GetMaxID( TableName.ST_METEOROLOGY );
					Common.CopyDbTable( TableName.ST_METEOROLOGY, id, maxID, name, -1 );
				}
			}
			this.RefreshMeteorologyListView();
		}

		/// <summary>
		/// 削除ボタンのクリックイベント
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">イベントデータ</param>
		private void MeteorologyDeleteButton_Click( object sender, EventArgs e )
		{
			// IDs are collected so that the S_PARAMETER cleanup can run after the main records are
			// deleted.
			List<int> ids = new List<int>();

			if ( this._isLong ) {
				// Answering No leaves the data unchanged, but the list is still reloaded at the
				// end.
				if ( MessageBox.Show( "選択された長期気象データを削除します。\r\nよろしいですか？", "確認",
									 MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes ) {
					int id = -1;

					foreach ( ListViewItem item in this.MeteorologyListView.SelectedItems ) {
						id = Convert.ToInt32( item.Tag );
						ids.Add( id );
						// LT_METEOROLOGY のレコードだけを削除
						Common.DeleteDbData( TableName.LT_METEOROLOGY, id, -1 );
					}

					// Removes the S_PARAMETER entries that refer to a deleted ID in every case,
					// matching VALUE as quoted text (an ID of 12 matches VALUE = '12'); all
					// statements run in a single ExecuteQueries call.
					if ( 0 < ids.Count ) {
						List<string> sqlList = new List<string>( ids.Count );

						foreach ( int del in ids ) {
							sqlList.Add( string.Format( "DELETE FROM S_PARAMETER WHERE ITEM = 'LT_METEOROLOGY' AND VALUE = '{0}'", 
														   del
														) );
						}

						using ( IDatabase dbi = Common.GetDbInstance() ) {
							dbi.ExecuteQueries( sqlList.ToArray() );
						}
					}
				}
			} else {
				// Same steps as the long-term branch, run against ST_METEOROLOGY and the
				// ST_METEOROLOGY parameter item.
				if ( MessageBox.Show( "選択された短期気象データを削除します。\r\nよろしいですか？", "確認",
									  MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes ) {
					int id = -1;

					foreach ( ListViewItem item in this.MeteorologyListView.SelectedItems ) {
						id = Convert.ToInt32( item.Tag );
						ids.Add( id );
						// ST_METEOROLOGY のレコードだけを削除
						Common.DeleteDbData( TableName.ST_METEOROLOGY, id, -1 );
					}

					if ( 0 < ids.Count ) {
						List<string> sqlList = new List<string>( ids.Count );

						foreach ( int del in ids ) {
							sqlList.Add( string.Format( "DELETE FROM S_PARAMETER WHERE ITEM = 'ST_METEOROLOGY' AND VALUE = '{0}'", 
														del
														) );
						}

						using ( IDatabase dbi = Common.GetDbInstance() ) {
							dbi.ExecuteQueries( sqlList.ToArray() );
						}
					}
				}
			}
			this.RefreshMeteorologyListView();
		}

		/// <summary>
		/// 気象データ出力のクリックイベント
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">イベントデータ</param>	
		private void outputButton_Click( object sender, EventArgs e )
		{
			// Each selected row is exported in turn with its own save dialog, reading
			// LT_METEOROLOGY, LTM_CLASS and LTM_DATA by that row's ID.
			int id = -1;

			foreach ( ListViewItem item in this.MeteorologyListView.SelectedItems ) {
				id = Convert.ToInt32( item.Tag );

				DataSet ds = new DataSet();

				using ( IDatabase dbi = Common.GetDbInstance() ) {
					string sql = "SELECT * FROM LT_METEOROLOGY WHERE LTM_ID = {0}";
					// Each query returns a table named "Table", which is renamed before Merge so
					// the three results stay separate under the names the writers look up.
					DataSet ds1 = dbi.SelectData( string.Format( sql, id ), "Table" );
					ds1.Tables[ 0 ].TableName = "LT_METEOROLOGY";
					ds.Merge( ds1 );

					// Left-joining the numbers 1 to 4 always yields four rows ordered by class ID;
					// a class missing for this record comes back with null START_DATE and
					// START_HOUR, which the writers replace with fixed values.
					sql = "SELECT a.ID, b.START_DATE, b.START_HOUR FROM (SELECT 1 ID UNION SELECT 2 ID UNION SELECT 3 ID UNION SELECT 4 ID) a LEFT OUTER JOIN LTM_CLASS b ON a.ID = b.CLASS_ID AND b.LTM_ID = {0} ORDER BY a.ID;";
					ds1 = dbi.SelectData( string.Format( sql, id ), "Table" );
					ds1.Tables[ 0 ].TableName = "LTM_CLASS";
					ds.Merge( ds1 );

					// Ordering by DATE and HOUR makes the output rows chronological.
					sql = "SELECT * FROM LTM_DATA WHERE LTM_ID = {0} ORDER BY DATE, HOUR;";
					ds1 = dbi.SelectData( string.Format( sql, id ), "Table" );
					ds1.Tables[ 0 ].TableName = "LTM_DATA";
					ds.Merge( ds1 );
				}

				// ファイルを保存
				using ( SaveFileDialog sfd = new SaveFileDialog() ) {
					// OverwritePrompt is off because the checks below test the files that will
					// actually be written, which in CSV mode differ from the chosen name.
					sfd.InitialDirectory = Environment.GetFolderPath( Environment.SpecialFolder.Personal );
					sfd.FileName = item.Text;
					sfd.Filter = "EXCELファイル(*.xlsx)|*.xlsx|CSVファイル(*.csv)|*.csv";
					sfd.Title = string.Format( "保存先のファイルを選択してください（{0}）。", item.Text );
					sfd.RestoreDirectory = true;
					sfd.OverwritePrompt = false;

					if ( sfd.ShowDialog() == DialogResult.OK ) {
						// The extension is lowercased, so ".CSV" also matches; any other extension
						// writes nothing.
						string ext = Path.GetExtension( sfd.FileName ).ToLower();

						if ( ext == ".csv" ) {
							List<string> paths = new List<string>();
							string message = "";

							// The chosen name only serves as a base: choosing A.csv writes
							// A_期間帯・時間帯.csv and A_気象データ.csv in the same folder. The class file
							// must come first in paths because CreateLTM_CsvFile relies on that
							// order.
							string file = Path.GetFileNameWithoutExtension( sfd.FileName );
							string csv = Path.Combine( Path.GetDirectoryName( sfd.FileName ),
													   string.Format( "{0}_期間帯・時間帯.csv", file ) );
							FileInfo info = new FileInfo( csv );
							paths.Add( info.FullName );

							if ( info.Exists ) {
								message = string.Format( "保存先には既に”{0}”という名前のファイルが存在します。\r\n", csv );
							}

							csv = Path.Combine( Path.GetDirectoryName( sfd.FileName ),
													   string.Format( "{0}_気象データ.csv", file ) );
							info = new FileInfo( csv );
							paths.Add( info.FullName );

							if ( info.Exists ) {
								if ( message.Length == 0) {
									message = string.Format( "保存先には既に”{0}”という名前のファイルが存在します。\r\n", csv );
								} else {
									message = string.Format( "{0}保存先には既に”{1}”という名前のファイルが存在します。\r\n", message, csv );
								}
							}

							// A single prompt lists every existing file; Cancel returns from the
							// whole handler, which also skips any remaining selected rows.
							if ( 0 < message.Length ) {
								message += "上書きしてもよろしいですか？";

								if ( MessageBox.Show( message, "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question ) == DialogResult.Cancel ) {
									return;
								}
							}

							this.CreateLTM_CsvFile( paths.ToArray(), ds );
						} else if ( ext == ".xlsx" ) {
							// Excel output is a single file at exactly the chosen path.
							FileInfo info = new FileInfo( sfd.FileName );

							if ( info.Exists ) {
								if ( MessageBox.Show( string.Format( "保存先には既に”{0}”という名前のファイルが存在します。\r\n上書きしてもよろしいですか？。", 
																	info.FullName ), "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question ) == DialogResult.Cancel ) {
									return;
								}
							}

							this.CreateLTM_ExcelFile( info.FullName, ds );
						}
					}
				}
			}
		}

		/// <summary>
		/// Create file with datatable
		/// </summary>
		/// <param name="path">path</param>
		/// <param name="ds">datatable</param>
		private void CreateLTM_ExcelFile( string path, DataSet ds )
		{
			FileInfo info = null;

			try {
				// An existing file is deleted first so that ExcelPackage starts a new workbook
				// rather than opening the old one.
				info = new FileInfo( path );

				if ( info.Exists ) {
					info.Delete();
					info = new FileInfo( path );
				}

				DateTime dateOut;
				int temp;

				using ( var excel = new OfficeOpenXml.ExcelPackage( info ) ) {
					// Rows 1 to 4 hold the year, month and day of each class, and each start hour
					// goes four rows lower in column 1, so the second class fills row 2 and row 6.
					var worksheet = excel.Workbook.Worksheets.Add( "期間帯・時間帯" );
					var line = 1;

					DataTable dt = ds.Tables[ "LTM_CLASS" ];

					foreach ( DataRow row in dt.Rows ) {
						// An empty date writes 9999, 99, 99, while a date that cannot be parsed
						// leaves its cells blank.
						if ( 0 < row[ "START_DATE" ].ToString().Trim().Length ) {
							if ( DateTime.TryParse( row[ "START_DATE" ].ToString(), out dateOut ) ) {
								worksheet.Cells[ line, 1 ].Value = dateOut.Year;
								worksheet.Cells[ line, 2 ].Value = dateOut.Month;
								worksheet.Cells[ line, 3 ].Value = dateOut.Day;
							}
						} else {
							worksheet.Cells[ line, 1 ].Value = 9999;
							worksheet.Cells[ line, 2 ].Value = 99;
							worksheet.Cells[ line, 3 ].Value = 99;
						}

						if ( 0 < row[ "START_HOUR" ].ToString().Trim().Length ) {
							if ( int.TryParse( row[ "START_HOUR" ].ToString(), out temp ) ) {
								// An hour of 0 is written as 99, and an empty hour is also written
								// as 99.
								worksheet.Cells[ line + 4, 1 ].Value = ( temp == 0 ) ? 99 : temp;
							}
						} else {
							worksheet.Cells[ line + 4, 1 ].Value = 99;
						}

						++line;
					}

					// The second sheet holds longitude, latitude and anemometer height in row 1,
					// the data row count in row 2, and one row per LTM_DATA record from row 3.
					worksheet = excel.Workbook.Worksheets.Add( "気象データ" );

					dt = ds.Tables[ "LT_METEOROLOGY" ];

					// Longitude goes to column 1 and latitude to column 2, both converted by
					// Datum.DMM2DEG from their stored text.
					worksheet.Cells[ 1, 1 ].Value = Datum.DMM2DEG( dt.Rows[ 0 ][ "LONGITUDE" ].ToString() );
					worksheet.Cells[ 1, 2 ].Value = Datum.DMM2DEG( dt.Rows[ 0 ][ "LATITUDE" ].ToString() );
					worksheet.Cells[ 1, 3 ].Value = dt.Rows[ 0 ][ "ANEMOMETER_HEIGHT" ];

					dt = ds.Tables[ "LTM_DATA" ];

					// The count covers every LTM_DATA row, and line advances even when DATE fails
					// to parse, so the i-th record always sits on row i+2 and an unparsable record
					// leaves its row blank.
					worksheet.Cells[ 2, 1 ].Value = dt.Rows.Count;

					line = 3;

					foreach ( DataRow row in dt.Rows ) {
						if ( DateTime.TryParse( row[ "DATE" ].ToString(), out dateOut ) ) {
							worksheet.Cells[ line, 1 ].Value = dateOut.Year;
							worksheet.Cells[ line, 2 ].Value = dateOut.Month;
							worksheet.Cells[ line, 3 ].Value = dateOut.Day;
							worksheet.Cells[ line, 4 ].Value = Convert.ToInt32( row[ "HOUR" ].ToString() );
							worksheet.Cells[ line, 5 ].Value = Convert.ToInt32( row[ "WIND_DIRECTION" ].ToString() );
							worksheet.Cells[ line, 6 ].Value = Convert.ToDouble( row[ "WIND_SPEED" ].ToString() );
							worksheet.Cells[ line, 7 ].Value = Convert.ToDouble( row[ "TEMPERATURE" ].ToString() );
							worksheet.Cells[ line, 8 ].Value = Convert.ToDouble( row[ "SUNSHINE" ].ToString() );
							string late = row[ "SOLAR_RADIATION" ].ToString().Trim();
							// The text "-1" is written as -1 directly, and any other value is
							// parsed as a double.
							worksheet.Cells[ line, 9 ].Value = ( late == "-1" ) ? -1d : Convert.ToDouble( late );
						}

						++line;
					}

					// The success message shows only after Save returns; any exception from the
					// delete, the conversions or the save is caught below and reported instead.
					excel.Save();
				}

				MessageBox.Show( string.Format( "{0}\r\n長期気象データを出力しました。", 
											   info.FullName ),
								"情報", MessageBoxButtons.OK, MessageBoxIcon.Information );
			} catch ( Exception ex ) {
				MessageBox.Show( string.Format( "エラーが発生しました。\r\n気象データを出力できませんでした。\r\n\r\n{0}", ex.Message ),
								 "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// Create file with datatable
		/// </summary>
		/// <param name="path">path</param>
		/// <param name="ds">datatable</param>
		private void CreateLTM_CsvFile( string[] path, DataSet ds )
		{
			FileInfo info = null;

			try {
				// path[0] is the class file and path[1] the data file, matching the order built in
				// outputButton_Click; both files are written in code page 932.
				info = new FileInfo( path[ 0 ] );

				if ( info.Exists ) {
					info.Delete();
					info = new FileInfo( path[ 0 ] );
				}

				using ( StreamWriter sw = new StreamWriter( info.FullName, false, Encoding.GetEncoding( 932 ) ) ) {
					DateTime dateOut;
					int temp;

					DataTable dt = ds.Tables[ "LTM_CLASS" ];

					List<int> list = new List<int>();

					// Writes one date line per class as it loops, while the hours are collected
					// and written afterwards, which reproduces the Excel layout of dates first and
					// then hours. A date that cannot be parsed writes no line, which moves the
					// lines after it up.
					foreach ( DataRow row in dt.Rows ) {
						if ( 0 < row[ "START_DATE" ].ToString().Trim().Length ) {
							if ( DateTime.TryParse( row[ "START_DATE" ].ToString(), out dateOut ) ) {
								sw.WriteLine( "{0}, {1}, {2}", dateOut.Year, dateOut.Month, dateOut.Day );
							}
						} else {
							sw.WriteLine( "9999, 99, 99" );
						}

						if ( 0 < row[ "START_HOUR" ].ToString().Trim().Length ) {
							if ( int.TryParse( row[ "START_HOUR" ].ToString(), out temp ) ) {
								// Uses the same hour rules as the Excel sheet: 0 and empty both
								// become 99.
								list.Add( ( temp == 0 ) ? 99 : temp );
							}
						} else {
							list.Add( 99 );
						}
					}

					foreach ( int hour in list ) {
						sw.WriteLine( "{0},,", hour );
					}
				}

				info = new FileInfo( path[ 1 ] );

				if ( info.Exists ) {
					info.Delete();
					info = new FileInfo( path[ 1 ] );
				}

				using ( StreamWriter sw = new StreamWriter( info.FullName, false, Encoding.GetEncoding( 932 ) ) ) {
					DateTime dateOut;

					DataTable dt = ds.Tables[ "LT_METEOROLOGY" ];

					// Unlike the Excel sheet, this line writes latitude before longitude and keeps
					// the raw stored text; the trailing commas pad the line to nine fields, the
					// same as a data line.
					sw.WriteLine( "{0},{1},{2},,,,,,", dt.Rows[ 0 ][ "LATITUDE" ], dt.Rows[ 0 ][ "LONGITUDE" ],
								 dt.Rows[ 0 ][ "ANEMOMETER_HEIGHT" ].ToString() );

					dt = ds.Tables[ "LTM_DATA" ];
					// The count covers every row, but rows whose DATE fails to parse are skipped
					// below without writing a line.
					sw.WriteLine( "{0},,,,,,,,", dt.Rows.Count );

					foreach ( DataRow row in dt.Rows ) {
						if ( DateTime.TryParse( row[ "DATE" ].ToString(), out dateOut ) ) {
							sw.WriteLine( "{0},{1},{2},{3},{4},{5},{6},{7},{8}", dateOut.Year, dateOut.Month, dateOut.Day,
										  row[ "HOUR" ].ToString(), row[ "WIND_DIRECTION" ].ToString(),
										  row[ "WIND_SPEED" ].ToString(), row[ "TEMPERATURE" ].ToString(),
										  row[ "SUNSHINE" ].ToString(), row[ "SOLAR_RADIATION" ].ToString() );
						}
					}
				}

				// The success message lists both paths, and like the Excel writer, failures only
				// show an error box.
				MessageBox.Show( string.Format( "{0}\r\n{1}\r\n長期気象データを出力しました。", 
											   path[ 0 ], path[ 1 ] ),
								"情報", MessageBoxButtons.OK, MessageBoxIcon.Information );
			} catch ( Exception ex ) {
				MessageBox.Show( string.Format( "エラーが発生しました。\r\n気象データを出力できませんでした。\r\n\r\n{0}", ex.Message ),
								 "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// 選択のクリックイベント
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">イベントデータ</param>
		private void MeteorologySelectButton_Click( object sender, EventArgs e )
		{ 
			this.SelectMeteorology();
		}

		/// <summary>
		/// 選択した気象データ情報「名前」をデータベースに登録する
		/// S_PARAMETER ： LT_METEOROLOGY VALUE METEOROLOGYID
		/// </summary>
		private void SelectMeteorology()
		{
			// With no selection nothing happens; with several selected, only the first one is
			// used.
			if ( this.MeteorologyListView.SelectedItems.Count == 0 ) {
				return;
			}

			int id = Convert.ToInt32( this.MeteorologyListView.SelectedItems[ 0 ].Tag );
			string selectedName = this.MeteorologyListView.SelectedItems[ 0 ].Text;

			// The text box is updated before the database write.
			this.SelectedMeteorologyTextBox.Text = selectedName;
			List<string> sqlList = new List<string>( 2 );
			// The item is deleted and then inserted, so a case holds at most one entry per item;
			// both statements go in one ExecuteQueries call. The insert values are positional:
			// case ID, item name, record ID and the current local time as text.
			string sql = string.Format( "DELETE FROM S_PARAMETER WHERE CASE_ID = {0} AND ITEM = '{1}'", 
										this._caseID, this._isLong ? "LT_METEOROLOGY" : "ST_METEOROLOGY" );
			sqlList.Add( sql );
			sql = string.Format( @"INSERT INTO S_PARAMETER VALUES({0}, '{1}', {2}, '{3}')",
								 this._caseID, this._isLong ? "LT_METEOROLOGY" : "ST_METEOROLOGY",
								 id, DateTime.Now.ToLocalTime().ToString() );

			sqlList.Add( sql );

			using ( IDatabase dbi = Common.GetDbInstance() ) {
				dbi.ExecuteQueries( sqlList.ToArray() );
			}
		}

		/// <summary>
		/// 閉じるのクリックイベント
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">イベントデータ</param>
		private void MeteorologyCloseButton_Click( object sender, EventArgs e )
		{
			// Closes the host form itself, not only this control.
			this.FindForm().Close();
		}

		/// <summary>
		/// リストのアイテム状態が変化したときのイベント処理
		/// </summary>
		/// <param name="sender">イベント発生元のオブジェクト</param>
		/// <param name="e">イベントデータ</param>
		private void MeteorologyListView_SelectedIndexChanged( object sender, EventArgs e )
		{
			try {
				// The button state follows the selection count, and an ArgumentOutOfRangeException
				// during the update disables every button.
				SetButtonState( true, this.MeteorologyListView.SelectedItems.Count );
			} catch ( ArgumentOutOfRangeException ) {
				SetButtonState( false );
			}
		}

		/// <summary>
		/// ボタンの有効無効制御
		/// </summary>
		/// <param name="bvl">有効：true/無効：false</param>
		/// <param name="selectedItems">選択された行</param>
		private void SetButtonState( bool bvl, int selectedItems = -1 )
		{
			// With zero rows selected, all four buttons are disabled; the default of -1 together
			// with false also disables all of them.
			if ( selectedItems == 0 ) {
				bvl = false;
			}

			// Edit and Select need exactly one row, while Copy and Delete accept any number, so
			// three selected rows enable only Copy and Delete.
			this.MeteorologyEditButton.Enabled = bvl && selectedItems == 1;
			this.MeteorologyCopyButton.Enabled = bvl;
			this.MeteorologyDeleteButton.Enabled = bvl;
			this.MeteorologySelectButton.Enabled = bvl && selectedItems == 1;
		}

		/// <summary>
		/// リストの行をマウスで触った
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">イベントデータ</param>
		private void MeteorologyListView_MouseDown( object sender, MouseEventArgs e )
		{
			// Records where the mouse was pressed in the list, in list coordinates, in mousePoint.
			this.mousePoint = new Point( e.X, e.Y );
		}

		/// <summary>
		/// ダブルクリックでも選択
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">イベントデータ</param>
		private void MeteorologyListView_DoubleClick( object sender, EventArgs e )
		{
			// Double-clicking selects a record only in case mode; in main-menu mode it does
			// nothing.
			if ( !this._isMain ) {
				this.SelectMeteorology();
			}
		}

		/// <summary>
		/// 幅変更時のイベント
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">イベントデータ</param>
		private void MeteorologyListView_Resize( object sender, EventArgs e )
		{
			int width = this.MeteorologyListView.Width;
			int longWidth = 0;

			// Resize can fire before the constructor adds the columns, so the column check keeps
			// the indexing below from running too early.
			if ( 1 < this.MeteorologyListView.Columns.Count ) {
				if ( this._isLong ) {
					// The fixed long-term columns total 130+130+100+130 = 490, and the name and
					// type columns share the rest; a width of 811 leaves 321, giving each 160 by
					// integer division.
					longWidth = width - 490;
					this.MeteorologyListView.Columns[ 0 ].Width = longWidth / 2;
					this.MeteorologyListView.Columns[ 1 ].Width = 130;
					this.MeteorologyListView.Columns[ 2 ].Width = 130;
					this.MeteorologyListView.Columns[ 3 ].Width = longWidth / 2;
					this.MeteorologyListView.Columns[ 4 ].Width = 100;
					this.MeteorologyListView.Columns[ 5 ].Width = 130;
				} else {
					// In short-term mode the name column takes everything except the 130-pixel
					// date column.
					this.MeteorologyListView.Columns[ 0 ].Width = width - 130;
					this.MeteorologyListView.Columns[ 1 ].Width = 130;
				}

				// Rows 0, 2, 4 and so on get a GhostWhite background; this runs only on resize, so
				// rows added by a reload keep the default color until the next resize.
				for ( int i = 0; i < this.MeteorologyListView.Items.Count; ++i ) {
					if ( (i % 2) == 0 ) {
						this.MeteorologyListView.Items[ i ].BackColor = Color.GhostWhite;
					}
				}
			}
		}
	}
}
