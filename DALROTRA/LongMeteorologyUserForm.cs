/*
 * Shows a grid editor for one long-term meteorology dataset, with one row per hour: year, month,
 * day, hour, wind direction, wind speed, temperature, sunshine and solar radiation. The
 * constructor takes two copies of the caller's DataSet: userds is the working copy and udsBack is
 * kept to roll back to. It then fills the grid from the stored ltm_data rows, or, for a new entry,
 * from the date range. The blEdit flag, switched by EditCheckBox or the view menu item, sets
 * whether the grid is read-only and which copy, paste, delete and replicate controls are enabled.
 * Register validates the header fields and each row through LongMeteorologyUserComponent, paints
 * the failing cells pink, and saves through EditLongMeteorology2, reporting the outcome in
 * boolRegistration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace DALROTRA
{
	public class LongMeteorologyUserForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds every validation routine and the save routine; it is created in the data-loading
		/// constructor only.
		/// </summary>
		private LongMeteorologyUserComponent	LTMUser;
		/// <summary>
		/// Set to this.FindForm() whenever edit mode is switched.
		/// </summary>
		public	System.Windows.Forms.Form			frmLTMUser;
		/// <summary>
		/// Working copy of the caller's DataSet; the constructor copies it from lds, so the
		/// caller's instance is not edited directly.
		/// </summary>
		public	System.Data.DataSet					userds;
		/// <summary>
		/// Second copy of the input, used to reset userds when saving fails.
		/// </summary>
		private System.Data.DataSet					udsBack;
		/// <summary>
		/// True while the grid and header fields are editable; it drives the enabling of paste,
		/// delete and replicate.
		/// </summary>
		private bool								blEdit;
		Color										clrDGVError		= Color.Pink;
		/// <summary>
		/// Captured from the grid's default cell style in the constructor so that even rows can be
		/// repainted back to it after an error.
		/// </summary>
		Color										clrDefault;
		Color										clrRow			= Color.Lavender;
		/// <summary>
		/// A cell in columns 4 to 7 holding this text counts as blank when deciding whether a row
		/// can be excluded at registration.
		/// </summary>
		string										strNull			= "9999";
		/// <summary>
		/// Plays the same blank-marker role for the solar radiation column (index 8).
		/// </summary>
		string										strSolarNull	= "-1";
		/// <summary>
		/// Id passed to the duplicate-name check and to the save call; the constructor clamps any
		/// negative stored value to -1.
		/// </summary>
		private int									intLongMetID;
		private DateTime							dtStart;
		private DateTime							dtEnd;
		/// <summary>
		/// Set to true only after a successful save and to false on cancel; the caller reads it to
		/// learn the outcome.
		/// </summary>
		public bool boolRegistration;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.DataGridView LongMetUserDataGridView;
		private System.Windows.Forms.Button CancelButton;
		private System.Windows.Forms.Button RegisterButton;
		private System.Windows.Forms.ContextMenuStrip LongMetUserContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem CopyCToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem PasteCToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem ReplicateCToolStripMenuItem;
		private System.Windows.Forms.TextBox StationNameTextBox;
		private System.Windows.Forms.Label StationLabel;
		private System.Windows.Forms.Button ReplicateButton;
		private System.Windows.Forms.CheckBox EditCheckBox;
		private System.Windows.Forms.Button DeleteButton;
		private System.Windows.Forms.ToolStripMenuItem DeleteCToolStripMenuItem;
		private System.Windows.Forms.Label LongitudeLabel;
		private System.Windows.Forms.Label LatitudeLabel;
		private System.Windows.Forms.Label WindLabel;
		private System.Windows.Forms.Label LineLabel;
		private System.Windows.Forms.ToolStrip LongMetUserToolStrip;
		private System.Windows.Forms.ToolStripDropDownButton EditStripDropDownButton;
		private System.Windows.Forms.ToolStripMenuItem CopyToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem PasteToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem DeleteToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ReplicateToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem ViewToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton HelpToolStripButton;
		private System.Windows.Forms.Label WindMeterLabel;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.Button selectLatiLongButton;
		private daldemex.sk.pridara.library.NumericTextBox LatitudeNumericTextBox;
		private daldemex.sk.pridara.library.NumericTextBox LongitudeNumericTextBox;
		private daldemex.sk.pridara.library.NumericTextBox WindNumericTextBox;
		private System.Windows.Forms.TextBox metNameTextBox;
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// Parameterless constructor: it builds the controls and applies the configured font, but
		/// loads no data and creates no LTMUser, so the data members stay null.
		/// </summary>
		public LongMeteorologyUserForm()
		{
			InitializeComponent();
			string strFont = Common.ReadSettingValue(SettingItem.SystemFont).ToString( );
			this.Font = new Font(strFont, 9);
		}

		/// <summary>
		/// Requires lds to hold an lt_meteorology table with at least one row (Rows[0] is read) and
		/// an ltm_data table when latitude is present; type picks the coordinate-picker mode.
		/// </summary>
		public LongMeteorologyUserForm(ref DataSet lds, string metName, int type = 3)
		{
			InitializeComponent();
		string strFont = Common.ReadSettingValue(SettingItem.SystemFont).ToString( );
		this.Font = new Font(strFont, 9);

		// The coordinate-picker button is shown only for the INT_METEOROLOGICAL_DATA_ZISA type.
		selectLatiLongButton.Visible = type == (int)KeyValue.INT_METEOROLOGICAL_DATA_ZISA;

		metNameTextBox.Text = metName;
		LTMUser = new LongMeteorologyUserComponent();
			userds = new DataSet();
			
			udsBack = new DataSet();
			userds = lds.Copy();
			udsBack = lds.Copy();

			// 各列の見出し名
			string[] strHeaderName ={ "年", "月", "日", "時刻", "風向", "風速\n[m/s]", "気温\n[K]", "日照率\n[0～1]", "日射量\n[0.01MJ/m2/h]" };
			// 各列の幅
			Int32[] iCellWidth ={ 80, 60, 60, 60, 80, 80, 100, 100, 100 };

			// Nine fixed columns whose indices 0 to 8 are hard-coded throughout the paste, count
			// and validation code below.
			LongMetUserDataGridView.ColumnCount	= 9;
			for(int i = 0; i < 9; i++)
			{
				LongMetUserDataGridView.Columns[i].Name	= strHeaderName[i];
				LongMetUserDataGridView.Columns[i].Width	= iCellWidth[i];
				LongMetUserDataGridView.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
			}
			LongMetUserDataGridView.RowHeadersWidth					= 60;
			LongMetUserDataGridView.AllowUserToDeleteRows			= false;
			LongMetUserDataGridView.AllowUserToResizeRows			= false;
			LongMetUserDataGridView.AllowUserToOrderColumns			= false;
			LongMetUserDataGridView.ImeMode							= ImeMode.Off;
			LongMetUserDataGridView.SelectionMode					= DataGridViewSelectionMode.RowHeaderSelect;
			LongMetUserDataGridView.MultiSelect						= false;
			// The grid starts read-only; the EditCheckBox.Checked assignment at the end of the
			// constructor fires CheckedChanged, which clears this.
			LongMetUserDataGridView.ReadOnly						= true;
			LongMetUserDataGridView.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			LongMetUserDataGridView.DefaultCellStyle.Alignment		= DataGridViewContentAlignment.MiddleRight;
			clrDefault												= LongMetUserDataGridView.DefaultCellStyle.BackColor;
			LongMetUserDataGridView.AlternatingRowsDefaultCellStyle.BackColor	= clrRow;


			CopyToolStripMenuItem.Enabled					=
			PasteToolStripMenuItem.Enabled					=
			DeleteToolStripMenuItem.Enabled					=
			ReplicateToolStripMenuItem.Enabled				= false;
			ViewToolStripMenuItem.Checked					= true;

			CopyCToolStripMenuItem.Enabled					=
			PasteCToolStripMenuItem.Enabled					=
			DeleteCToolStripMenuItem.Enabled				=
			ReplicateCToolStripMenuItem.Enabled				= false;

			DeleteButton.Enabled							=
			ReplicateButton.Enabled							= false;

			LatitudeNumericTextBox.Enabled	=
			LongitudeNumericTextBox.Enabled	=
			WindNumericTextBox.Enabled		= false;

			// The first lt_meteorology row carries the dataset header: id, date range, position,
			// anemometer height and station name.
			DataRow row = userds.Tables["lt_meteorology"].Rows[0];
			intLongMetID				= Convert.ToInt32(row["ltm_id"]);
			if (intLongMetID < 0)
			{
				intLongMetID = -1;
			}
			dtStart						= Convert.ToDateTime(row["date_start"]);
			dtEnd						= Convert.ToDateTime(row["date_end"]);

			// A non-blank latitude marks an existing dataset; otherwise the grid is generated
			// empty for the date range.
			if (row["latitude"] != DBNull.Value && row["latitude"].ToString().Trim() != "")
			{
				// 編集の場合
				LatitudeNumericTextBox.Text		= Datum.DMM2DEG(row["latitude"].ToString().Trim()).ToString();
				// Stored coordinates pass through Datum.DMM2DEG before display.
				LongitudeNumericTextBox.Text	= Datum.DMM2DEG(row["longitude"].ToString().Trim()).ToString();
				WindNumericTextBox.Text			= row["anemometer_height"].ToString().Trim();
				StationNameTextBox.Text			= row["station_name"].ToString().Trim();

				// 論理削除ではないデータ数を取得
				DataSet ds = userds.Copy();
				// AcceptChanges on a throwaway copy drops rows marked Deleted, so its Rows.Count
				// equals the number of grid rows needed without touching userds.
				ds.AcceptChanges();
				LongMetUserDataGridView.Rows.Add(ds.Tables["ltm_data"].Rows.Count);
				ds.Dispose();

				// intRowNum advances only for rows that are not Deleted, keeping the grid dense
				// while i walks every row of userds.
				int intRowNum = 0;
				for (int i = 0; i < userds.Tables["ltm_data"].Rows.Count; i++ )
				{
					if (userds.Tables["ltm_data"].Rows[i].RowState != DataRowState.Deleted)
					{
						DataRow ltmDataRow							= userds.Tables["ltm_data"].Rows[i];
						LongMetUserDataGridView.Rows[intRowNum].Cells[0].Value	= Convert.ToDateTime(ltmDataRow["date"]).Year;
						LongMetUserDataGridView.Rows[intRowNum].Cells[1].Value	= Convert.ToDateTime(ltmDataRow["date"]).Month;
						LongMetUserDataGridView.Rows[intRowNum].Cells[2].Value	= Convert.ToDateTime(ltmDataRow["date"]).Day;
						LongMetUserDataGridView.Rows[intRowNum].Cells[3].Value	= ltmDataRow["hour"];
						LongMetUserDataGridView.Rows[intRowNum].Cells[4].Value	= ltmDataRow["wind_direction"];
						LongMetUserDataGridView.Rows[intRowNum].Cells[5].Value	= ltmDataRow["wind_speed"];
						LongMetUserDataGridView.Rows[intRowNum].Cells[6].Value	= ltmDataRow["temperature"];
						LongMetUserDataGridView.Rows[intRowNum].Cells[7].Value	= ltmDataRow["sunshine"];
						LongMetUserDataGridView.Rows[intRowNum].Cells[8].Value	= ltmDataRow["solar_radiation"];
						intRowNum++;
					}
				}
			}
			else
			{
				// 新規登録の場合：設定画面の気象登録フォームから受け渡し
				WindNumericTextBox.Text			= "10.0";

				// Builds 24 hourly rows per day, numbered 1 to 24. For example, if DatePeriod
				// returns 2, 48 rows are added; row index 24 gets i=1, j=0, so it shows the day
				// after dtStart at hour 1.
				int iDatePeriod = LTMUser.DatePeriod(dtStart, dtEnd);
				LongMetUserDataGridView.Rows.Add(iDatePeriod * 24);
				int intRow = 0;
				for (int i = 0; i < iDatePeriod; i++)
				{
					for (int j = 0; j < 24; j++)
					{
						LongMetUserDataGridView.Rows[intRow].Cells[0].Value =
								dtStart.AddDays(i).Year;
						LongMetUserDataGridView.Rows[intRow].Cells[1].Value =
								dtStart.AddDays(i).Month;
						LongMetUserDataGridView.Rows[intRow].Cells[2].Value =
								dtStart.AddDays(i).Day;
						LongMetUserDataGridView.Rows[intRow].Cells[3].Value = (j + 1);
						intRow++;
					}
				}
			}

			// For this type the coordinates loaded above are cleared again, so they must be chosen
			// or typed before registering.
			if (type == (int)KeyValue.INT_METEOROLOGICAL_DATA_ZISA)
			{
				LatitudeNumericTextBox.Text = "";
				LongitudeNumericTextBox.Text = "";
			}

			// Fires EditCheckBox_CheckedChanged, so the form always opens in edit mode even though
			// the checkbox itself is hidden.
			EditCheckBox.Checked			= true;
		}

		/// <summary>
		/// Recomputes which commands are available after a click. In the edit-mode test, the
		/// current row must not be the last grid row, which is the new-row placeholder, and there
		/// must be data rows and a selection.
		/// </summary>
		private void LongMetUserDataGridView_Click(object sender, System.EventArgs e)
		{
			if(!blEdit)
			{
				DeleteReplicateButtonEnabled(false);
				PasteControlEnabled(false);
			}
			else if(this.LongMetUserDataGridView.CurrentRow != null && this.LongMetUserDataGridView.CurrentRow.Index + 1 != this.LongMetUserDataGridView.Rows.Count && LongMetDataCount() != 0 &&this.LongMetUserDataGridView.Rows.GetRowCount(DataGridViewElementStates.Selected) != 0)
			{
				DeleteReplicateButtonEnabled(true);
			}
			else
			{
				DeleteReplicateButtonEnabled(false);
			}

			// Copy is disabled only when there is no current row or it is the placeholder row; it
			// does not depend on edit mode.
			if(this.LongMetUserDataGridView.CurrentRow == null || this.LongMetUserDataGridView.CurrentRow.Index + 1 == this.LongMetUserDataGridView.Rows.Count)
			{
				CopyControlEnabled(false);
			}
			else
			{
				CopyControlEnabled(true);
			}

			if(blEdit)
			{
				if(this.LongMetUserDataGridView.CurrentRow == null)
				{
					PasteControlEnabled(false);
				}
				else
				{
					PasteControlEnabled(true);
				}
			}
		}

		/// <summary>
		/// When focus moves from the grid to the Delete or Replicate button, those commands stay
		/// enabled so the click still acts on the selected row; any other destination disables
		/// everything.
		/// </summary>
		private void LongMetUserDataGridView_Leave(object sender, System.EventArgs e)
		{
			if(!blEdit)
			{
				DeleteReplicateButtonEnabled(false);
				PasteControlEnabled(false);
				CopyControlEnabled(false);
			}
			else if(DeleteButton.Focused || ReplicateButton.Focused)
			{
				DeleteReplicateButtonEnabled(true);
				PasteControlEnabled(false);
				CopyControlEnabled(false);
			}
			else
			{
				DeleteReplicateButtonEnabled(false);
				PasteControlEnabled(false);
				CopyControlEnabled(false);
			}
		}

		/// <summary>
		/// Leaving Replicate for Delete or the grid keeps the current enabling; going anywhere else
		/// disables the row commands.
		/// </summary>
		private void ReplicateButton_Leave(object sender, System.EventArgs e)
		{
			if(!DeleteButton.Focused && !LongMetUserDataGridView.Focused)
			{
				DeleteReplicateButtonEnabled(false);
				PasteControlEnabled(false);
				CopyControlEnabled(false);
			}
		}

		private void LongMetUserDataGridView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Ctrl+C copies the current selection in the grid's own clipboard format; Ctrl+V
			// pastes only in edit mode.
			if(e.KeyCode == Keys.C && e.Control == true)
			{
				Clipboard.SetDataObject(this.LongMetUserDataGridView.GetClipboardContent());
			}
			
			if(blEdit == true && e.KeyCode == Keys.V && e.Control == true)
			{
				CellPaste();
			}
		}

		/// <summary>
		/// Pastes tab-separated clipboard text with its top-left corner at the current cell. Rows
		/// past the last data row and columns past column 8 are dropped, and a message is shown for
		/// each kind of truncation.
		/// </summary>
		private void CellPaste()
		{
			if(this.LongMetUserDataGridView.CurrentCell != null)
			{
				// ペースト用文字列の取得
				string strClipText = Clipboard.GetText();
				if(String.IsNullOrEmpty(strClipText))
				{
					MessageBoxComment.ErrorMessage("クリップボードに貼り付けられるデータがありません。");
					return;
				}

				// 貼り付け左上角のセル位置を取得
				int intRow = this.LongMetUserDataGridView.CurrentCellAddress.Y;
				int intCol = this.LongMetUserDataGridView.CurrentCellAddress.X;

				// 改行文字を統一する
				strClipText = strClipText.Replace("\r\n", "\n");
				strClipText = strClipText.Replace('\r', '\n');
				// 末尾の改行を削除する
				strClipText = strClipText.TrimEnd('\n');
				// タブをカンマに置き換える
				strClipText = strClipText.Replace('\t', ',');

				// 行数のカウント
				int intPasteRowCount = 0;
				foreach(string strRow in strClipText.Split('\n'))
				{
					intPasteRowCount++;
				}

				// データを貼り付けるのに十分な行が無い場合
				if(intRow + intPasteRowCount >= this.LongMetUserDataGridView.Rows.Count)
				{
					MessageBoxComment.InformationMessage("現在の行を超過したデータについては、貼り付けられませんでした。");
					intPasteRowCount = this.LongMetUserDataGridView.Rows.Count - intRow - 1;
				}

				// 貼り付け用データ格納 ※ 列は現在9列固定
				string[,] strPaste = new string[intPasteRowCount, 9];
				int intPasteRow = 0;
				int intPasteCol = 0;
				bool blColChk = false;

				foreach(string strRowTmp in strClipText.Split('\n'))
				{
					if(intPasteRow >= intPasteRowCount)
					{
						break;
					}

					string strRow = strRowTmp;
					intPasteCol = 0;

					// Cells that would land beyond column index 8 are skipped and only flagged.
					// Starting at column 6, for example, the values go to columns 6, 7 and 8.
					foreach(string strCell in strRow.Split(','))
					{
						if(intCol + intPasteCol < 9)
						{
							strPaste[intPasteRow, intPasteCol] = strCell;
							intPasteCol++;
						}
						else
						{
							blColChk = true;
						}
					}
					intPasteRow++;
				}

				if(blColChk == true)
				{
					MessageBoxComment.ErrorMessage("範囲を超過した列は、貼り付けられませんでした。");
				}

				// データの貼り付け
				for(int i = 0;i < intPasteRow;i++)
				{
					for(int j = 0;j < intPasteCol;j++)
					{
						this.LongMetUserDataGridView.Rows[intRow + i].Cells[intCol + j].Value = strPaste[i, j];
					}
				}
			}
			else
			{
				MessageBoxComment.ErrorMessage("貼り付け左上のセルが選択されていないので、貼り付けできません。");
			}
		}

		/// <summary>
		/// Enables the six delete/replicate controls (two buttons and four menu items) only when
		/// asked and the grid has more than one row, meaning at least one row besides the
		/// placeholder.
		/// </summary>
		private void DeleteReplicateButtonEnabled(bool blEnter)
		{
			if(blEnter == true && this.LongMetUserDataGridView.RowCount > 1)
			{
				DeleteButton.Enabled				=
				ReplicateButton.Enabled				=
				DeleteToolStripMenuItem.Enabled		=
				ReplicateToolStripMenuItem.Enabled	=
				DeleteCToolStripMenuItem.Enabled	=
				ReplicateCToolStripMenuItem.Enabled	= true;
			}
			else
			{
				DeleteButton.Enabled				=
				ReplicateButton.Enabled				=
				DeleteToolStripMenuItem.Enabled		=
				ReplicateToolStripMenuItem.Enabled	=
				DeleteCToolStripMenuItem.Enabled	=
				ReplicateCToolStripMenuItem.Enabled	= false;
			}
		}

		private void PasteControlEnabled(bool blPaste)
		{
			if(blPaste == true)
			{
				PasteToolStripMenuItem.Enabled = true;
				PasteCToolStripMenuItem.Enabled = true;
			}
			else
			{
				PasteToolStripMenuItem.Enabled = false;
				PasteCToolStripMenuItem.Enabled = false;
			}
		}

		private void CopyControlEnabled(bool blCopy)
		{
			if(blCopy == true)
			{
				CopyToolStripMenuItem.Enabled = true;
				CopyCToolStripMenuItem.Enabled = true;
			}
			else
			{
				CopyToolStripMenuItem.Enabled = false;
				CopyCToolStripMenuItem.Enabled = false;
			}
		}

		/// <summary>
		/// Counts grid rows with at least one non-null cell. It checks row i-1 for i from 1, so the
		/// last row, the new-row placeholder, is never counted. Registration then validates that
		/// many rows from the top.
		/// </summary>
		private int LongMetDataCount()
		{
			bool blDataCount = false;
			int intLongMetDataCount = 0;

			for(int i = 1;i < LongMetUserDataGridView.Rows.Count;i++)
			{
				blDataCount = false;

				for(int j = 0;j < 9;j++)
				{
					if(LongMetUserDataGridView.Rows[i - 1].Cells[j].Value != null)
					{
						blDataCount = true;
					}
				}

				if(blDataCount == true)
				{
					intLongMetDataCount++;
				}
			}

			return intLongMetDataCount;
		}

		/// <summary>
		/// Switches edit mode on or off. Each branch runs only when blEdit disagrees with the
		/// checkbox, so a Checked change caused by ViewToolStripMenuItem_Click, which has already
		/// updated blEdit, does nothing here.
		/// </summary>
		private void EditCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			frmLTMUser = this.FindForm();

			if(blEdit == false && EditCheckBox.Checked == true)
			{
				blEdit = true;

				LongMetUserDataGridView.ReadOnly	=
				ViewToolStripMenuItem.Checked		= false;

				LatitudeNumericTextBox.Enabled	=
				LongitudeNumericTextBox.Enabled	=
				WindNumericTextBox.Enabled		=
				StationNameTextBox.Enabled		= true;

				PasteControlEnabled(false);
			}
			else if(blEdit == true && EditCheckBox.Checked == false)
			{
				blEdit = false;

				LatitudeNumericTextBox.Enabled	=
				LongitudeNumericTextBox.Enabled	=
				WindNumericTextBox.Enabled		= false;

				LongMetUserDataGridView.ReadOnly	=
				ViewToolStripMenuItem.Checked		= true;

				PasteControlEnabled(false);
			}
		}

		private void CopyCToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			Clipboard.SetDataObject(this.LongMetUserDataGridView.GetClipboardContent());
		}
		private void PasteCToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			CellPaste();
		}
		private void DeleteCToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			DataGridViewRowDelete();
		}
		private void ReplicateCToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			DataGridViewRowReplicate();
		}

		private void CopyToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			Clipboard.SetDataObject(this.LongMetUserDataGridView.GetClipboardContent());
		}
		private void PasteToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			CellPaste();
		}
		private void DeleteToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			DataGridViewRowDelete();
		}
		private void ReplicateToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			DataGridViewRowReplicate();
		}

		/// <summary>
		/// Mirror of EditCheckBox_CheckedChanged driven by the menu item, where Checked means
		/// read-only. blEdit is updated before EditCheckBox.Checked is assigned, so the
		/// CheckedChanged handler that this fires finds the states in agreement and returns.
		/// </summary>
		private void ViewToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			frmLTMUser = this.FindForm();

			if(blEdit == false && ViewToolStripMenuItem.Checked == true)
			{
				blEdit = true;

				EditCheckBox.Checked				= true;
				LongMetUserDataGridView.ReadOnly	= false;

				LatitudeNumericTextBox.Enabled		=
				LongitudeNumericTextBox.Enabled		=
				WindNumericTextBox.Enabled			= true;
				StationNameTextBox.Enabled			= true;

				ViewToolStripMenuItem.Checked		= false;
				PasteControlEnabled(false);
			}
			else if(blEdit == true && ViewToolStripMenuItem.Checked == false)
			{
				blEdit = false;

				EditCheckBox.Checked				= false;
				LongMetUserDataGridView.ReadOnly	= true;

				LatitudeNumericTextBox.Enabled		=
				LongitudeNumericTextBox.Enabled		=
				WindNumericTextBox.Enabled			= false;
				ViewToolStripMenuItem.Checked		= true;
				PasteControlEnabled(false);
				DeleteReplicateButtonEnabled(false);
			}
		}

		private void DeleteButton_Click(object sender, System.EventArgs e)
		{
			DataGridViewRowDelete();
		}

		/// <summary>
		/// Asks for confirmation, then removes the single selected row (MultiSelect is false). It
		/// needs a selected row, which the enabling logic in the click handler requires.
		/// </summary>
		private void DataGridViewRowDelete()
		{
			if(MessageBoxComment.DeleteMessage("選択した行") == DialogResult.No)
			{
				return;
			}
                
			// The selected row is removed from the grid only; userds is not changed here.
			DataGridViewRow createctSelectRow = this.LongMetUserDataGridView.SelectedRows[0];
			LongMetUserDataGridView.Rows.RemoveAt(createctSelectRow.Index);

			DeleteReplicateButtonEnabled(false);
		}

		private void ReplicateButton_Click(object sender, System.EventArgs e)
		{
			DataGridViewRowReplicate();
		}

		/// <summary>
		/// Appends a copy of the selected row to the end of the data rows. Rows.Add places the new
		/// row before the placeholder, so it sits at Count-2, and every cell value is copied over.
		/// </summary>
		private void DataGridViewRowReplicate()
		{
			LongMetUserDataGridView.Rows.Add();
			DataGridViewRow createctSelectRow = this.LongMetUserDataGridView.SelectedRows[0];
			DataGridViewRow createctIns = LongMetUserDataGridView.Rows[LongMetUserDataGridView.Rows.Count - 2];

			for(int i = 0;i < createctSelectRow.Cells.Count;i++)
			{
				createctIns.Cells[i].Value = createctSelectRow.Cells[i].Value;
			}
		}

		/// <summary>
		/// Validates the header fields first, stopping at the first failure with focus on that box.
		/// It then validates every row, marking all bad cells, and saves only when no error was
		/// found.
		/// </summary>
		private void RegisterButton_Click(object sender, System.EventArgs e)
		{
			bool blWindTimeZero = false;

			// Clears the pink from any earlier attempt, restoring the alternating row colours.
			DataGridViewCellPaint(LongMetUserDataGridView, -1, -1);

			// 入力チェック
			// 気象データ管理名のチェック
			string strDatasetName = metNameTextBox.Text.Trim();
			if(strDatasetName.Length == 0)
			{
				MessageBox.Show("気象データ管理名を入力してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// A non-empty message means the name is already used by another LT_METEOROLOGY record;
			// intLongMetID lets the check tell the record being edited apart from others.
			string strMsg = CheckValues.CheckDuplicateName(intLongMetID, TableName.LT_METEOROLOGY, strDatasetName);
			if(0 < strMsg.Length)
			{
				MessageBox.Show(strMsg, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// 気象データ全般
			if (!LTMUser.LatitudeCheck(this.LatitudeNumericTextBox.Text, "緯度"))
			{
				CheckData.ErrorFocus(this.LatitudeNumericTextBox);
				return;
				
			}
			if (!LTMUser.LongitudeCheck(this.LongitudeNumericTextBox.Text, "経度"))
			{
				CheckData.ErrorFocus(this.LongitudeNumericTextBox);
				return;
				
			}
			if (!LTMUser.WindHeightCheck(this.WindNumericTextBox.Text, "風向・風速計高さ"))
			{
				CheckData.ErrorFocus(this.WindNumericTextBox);
				return;
				
			}
			// 測定局名称のチェック
			if (!LTMUser.StationNameCheck(this.StationNameTextBox.Text, "測定局名称"))
			{
				CheckData.ErrorFocus(this.StationNameTextBox);
				return;
				
			}

			int meteorologyDataCount = LongMetDataCount();
			if(meteorologyDataCount == 0)
			{
				MessageBoxComment.ErrorMessage("気象データが登録されていません。");
				// Paints the whole first row as an error, since a column of -1 paints every cell
				// of the row.
				DataGridViewCellPaint(LongMetUserDataGridView, 0, -1);
				return;
			}

			// blAllNull is true only while no error has been found, and intCol holds the first
			// failing column of the current row so the cursor can be moved there.
			// blAllDataCheck[i] ends true only when row i has a valid in-range date and a valid
			// hour; the duplicate check relies on that.
			bool blAllNull = true;
			int intCol = -1;
			bool[] blAllDataCheck = new bool[meteorologyDataCount];

            // If the user says yes, rows whose weather columns are all blank skip the weather
            // checks below and are passed to the save call as excludable.
            blWindTimeZero = MessageBoxComment.QuestionMessage("風向・風速・気温・日照率・日射量全てが未記入であるデータは、\n登録対象から除外しますか？",true)==DialogResult.Yes;



            for (int i = 0; i < meteorologyDataCount; i++)
			{
				// 年月日が正常かどうか
				bool blAllNullCheck = true;
				// 風向・風速・気温・日照率・日射量が全て未記入かどうか
				bool blWindTimeCheck = false;
				// 日射量が0以上かどうか
				bool blSungulCheck = false;

				blAllDataCheck[i] = false;

				// A row qualifies when columns 4 to 7 are null, empty or strNull and column 8 is
				// null, empty or strSolarNull.
				if (blWindTimeZero)
				{
					if ((this.LongMetUserDataGridView.Rows[i].Cells[4].Value == null ||
						this.LongMetUserDataGridView.Rows[i].Cells[4].Value.ToString().Trim() == "" ||
						this.LongMetUserDataGridView.Rows[i].Cells[4].Value.ToString().Trim() == strNull))
					{
						if ((this.LongMetUserDataGridView.Rows[i].Cells[5].Value == null ||
							this.LongMetUserDataGridView.Rows[i].Cells[5].Value.ToString().Trim() == "" ||
							this.LongMetUserDataGridView.Rows[i].Cells[5].Value.ToString().Trim() == strNull))
						{
							if ((this.LongMetUserDataGridView.Rows[i].Cells[6].Value == null ||
								this.LongMetUserDataGridView.Rows[i].Cells[6].Value.ToString().Trim() == "" ||
								this.LongMetUserDataGridView.Rows[i].Cells[6].Value.ToString().Trim() == strNull))
							{
								if ((this.LongMetUserDataGridView.Rows[i].Cells[7].Value == null ||
									this.LongMetUserDataGridView.Rows[i].Cells[7].Value.ToString().Trim() == "" ||
									this.LongMetUserDataGridView.Rows[i].Cells[7].Value.ToString().Trim() == strNull))
								{
									if ((this.LongMetUserDataGridView.Rows[i].Cells[8].Value == null ||
										this.LongMetUserDataGridView.Rows[i].Cells[8].Value.ToString().Trim() == "" ||
										this.LongMetUserDataGridView.Rows[i].Cells[8].Value.ToString().Trim() == strSolarNull))
									{
										blWindTimeCheck = true;
									}
								}
							}
						}
					}
				}

				// 年月日時のエラーチェック
				if (!LTMUser.YearCheck(Convert.ToString(this.LongMetUserDataGridView.Rows[i].Cells[0].Value), (i + 1) + "行目：年"))
				{
					DataGridViewCellPaint(LongMetUserDataGridView, i, 0);
					if(blAllNull == true)
					{
						intCol = 0;
					}
					blAllNull = false;
					blAllNullCheck = false;
				}

				if (!LTMUser.MonthCheck(Convert.ToString(this.LongMetUserDataGridView.Rows[i].Cells[1].Value), (i + 1) + "行目：月"))
				{
					DataGridViewCellPaint(LongMetUserDataGridView, i, 1);
					if(blAllNull == true)
					{
						intCol = 1;
					}
					blAllNull = false;
					blAllNullCheck = false;
				}

				if (!LTMUser.DayCheck(Convert.ToString(this.LongMetUserDataGridView.Rows[i].Cells[2].Value), (i + 1) + "行目：日"))
				{
					DataGridViewCellPaint(LongMetUserDataGridView, i, 2);
					if(blAllNull == true)
					{
						intCol = 2;
					}
					blAllNull = false;
					blAllNullCheck = false;
				}

				// The range check against dtStart and dtEnd runs only when year, month and day
				// each passed on their own. A failure paints all three date cells.
				if (blAllNullCheck)
				{
					// 年月日がNumericとして正常な値で、かつ指定期間内の日付かどうかチェック
					if (!LTMUser.DateTimeCheck(Convert.ToString(this.LongMetUserDataGridView.Rows[i].Cells[0].Value),
						Convert.ToString(this.LongMetUserDataGridView.Rows[i].Cells[1].Value),
						Convert.ToString(this.LongMetUserDataGridView.Rows[i].Cells[2].Value),
						dtStart, dtEnd, (i + 1) + "行目："))
					{
						DataGridViewCellPaint(LongMetUserDataGridView, i, 0);
						DataGridViewCellPaint(LongMetUserDataGridView, i, 1);
						DataGridViewCellPaint(LongMetUserDataGridView, i, 2);
						if (blAllNull == true)
						{
							intCol = 0;
						}
						blAllNull = false;
					}
					else
					{
						blAllDataCheck[i] = true;
					}
				}

				// A bad hour also clears blAllDataCheck, which keeps the row out of the duplicate
				// comparison.
				if (!LTMUser.HourCheck(Convert.ToString(this.LongMetUserDataGridView.Rows[i].Cells[3].Value), (i + 1) + "行目：時刻"))
				{
					DataGridViewCellPaint(LongMetUserDataGridView, i, 3);
					if(blAllNull == true)
					{
						intCol = 3;
					}
					blAllNull = false;
					blAllDataCheck[i] = false;
				}

				// 気象データ本体
				if (!blWindTimeCheck)
				{
					// 風向のチェック
					if (!LTMUser.WindDirectionCheck(Convert.ToString(this.LongMetUserDataGridView.Rows[i].Cells[4].Value), (i + 1) + "行目：風向"))
					{
						DataGridViewCellPaint(LongMetUserDataGridView, i, 4);
						if (blAllNull == true)
						{
							intCol = 4;
						}
						blAllNull = false;
					}
					// 風速のチェック
					if (!LTMUser.WindSpeedCheck(Convert.ToString(this.LongMetUserDataGridView.Rows[i].Cells[5].Value), (i + 1) + "行目：風速"))
					{
						DataGridViewCellPaint(LongMetUserDataGridView, i, 5);
						if (blAllNull == true)
						{
							intCol = 5;
						}
						blAllNull = false;
					}
					// 気温のチェック
					if (!LTMUser.TemperatureCheck(Convert.ToString(this.LongMetUserDataGridView.Rows[i].Cells[6].Value), (i + 1) + "行目：気温"))
					{
						DataGridViewCellPaint(LongMetUserDataGridView, i, 6);
						if (blAllNull == true)
						{
							intCol = 6;
						}
						blAllNull = false;
					}
					// 日射量のチェック
					if (!LTMUser.SolarRadiationCheck(Convert.ToString(this.LongMetUserDataGridView.Rows[i].Cells[8].Value), (i + 1) + "行目：日射量"))
					{
						DataGridViewCellPaint(LongMetUserDataGridView, i, 8);
						if (blAllNull == true)
						{
							intCol = 8;
						}
						blAllNull = false;
					}
					else if (Convert.ToDouble(this.LongMetUserDataGridView.Rows[i].Cells[8].Value) >= 0)
					{
						blSungulCheck = true;
					}
					// 日照率のチェック
					if (!LTMUser.SunshineCheck(Convert.ToString(this.LongMetUserDataGridView.Rows[i].Cells[7].Value), (i + 1) + "行目：日照率", blSungulCheck))
					{
						DataGridViewCellPaint(LongMetUserDataGridView, i, 7);
						if (blAllNull == true)
						{
							intCol = 7;
						}
						blAllNull = false;
					}

					// Moves the cursor to the first bad cell of the row and resets intCol.
					// Excluded blank rows never reach this step.
					if(blAllNull == false && intCol != -1)
					{
						LongMetUserDataGridView.CurrentCell = this.LongMetUserDataGridView.Rows[i].Cells[intCol];
						intCol = -1;
					}
				}
			}

			// 各行毎の日付重複度チェックを行う
			for (int i = 0; i < meteorologyDataCount - 1; i++)
			{
				if (!LTMUser.DuplicateDateTimeCheck(LongMetUserDataGridView, blAllDataCheck, i))
				{
					DataGridViewCellPaint(LongMetUserDataGridView, i, 0);
					DataGridViewCellPaint(LongMetUserDataGridView, i, 1);
					DataGridViewCellPaint(LongMetUserDataGridView, i, 2);
					DataGridViewCellPaint(LongMetUserDataGridView, i, 3);
					blAllNull = false;
				}
			}

			// Any error recorded above stops registration, leaving the pink cells for the user to
			// fix.
			if(blAllNull == false)
			{
				return;
			}

			bool blCancel = false;

			// On failure, blCancel tells an abort by the user apart from other errors. Either way
			// userds is reset to a fresh copy of the backup so a later attempt starts from the
			// original data.
			if (!LTMUser.EditLongMeteorology2(userds, intLongMetID, strDatasetName, this.LatitudeNumericTextBox.Text, this.LongitudeNumericTextBox.Text, this.WindNumericTextBox.Text, this.StationNameTextBox.Text, LongMetUserDataGridView, this.FindForm(), ref blCancel,blWindTimeZero))
			{
				if (blCancel)
				{
					MessageBoxComment.InformationMessage("登録処理を中断しました。");
				}
				userds = udsBack.Copy();
				return;
			}

			boolRegistration						= true;

			MessageBoxComment.RegistrationMessage("長期気象データ");

			// Both DataSets are disposed before closing, so the public userds must not be used
			// once registration has succeeded.
			userds.Dispose();
			udsBack.Dispose();

			this.FindForm().Close();
		}

		/// <summary>
		/// 入力チェックに引っからないセルに対する色付け処理
		/// </summary>
		/// <param name="DGV">対象DataGridView</param>
		/// <param name="intRow">対象の行</param>
		/// <param name="intCol">対象の列</param>
		private void DataGridViewCellPaint(DataGridView DGV, int intRow, int intCol)
		{
			// With (-1, -1) every row is reset. Even rows get clrDefault and odd rows get clrRow,
			// matching the alternating style; row 3, for example, has remainder 1 and becomes
			// lavender.
			if(intRow == -1 && intCol == -1)
			{
				for(int i = 0;i < DGV.Rows.Count;i++)
				{
					int modulo;
					Math.DivRem(i, 2,out modulo);
					for(int j = 0;j < DGV.Rows[i].Cells.Count;j++)
					{
						if(modulo == 0)
						{
							DGV.Rows[i].Cells[j].Style.BackColor = clrDefault;
						}
						else
						{
							DGV.Rows[i].Cells[j].Style.BackColor = clrRow;
						}
					}
				}
				return;
			}
			// A row with a negative column marks the whole row, as used for an empty grid; a
			// negative row with a valid column does nothing.
			if(intCol < 0)
			{
				for(int j = 0;j < DGV.Rows[intRow].Cells.Count;j++)
				{
					DGV.Rows[intRow].Cells[j].Style.BackColor = clrDGVError;
				}
				return;
			}
			if(intRow < 0)
			{
				return;
			}
			DGV.Rows[intRow].Cells[intCol].Style.BackColor = clrDGVError;
		}

		/// <summary>
		/// Draws the 1-based row number right-aligned in the row header, inset by 2 pixels on each
		/// side; index 0 shows as 1.
		/// </summary>
		private void LongMetUserDataGridView_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
		{
			Rectangle rctangle = new Rectangle(
				e.RowBounds.Left, e.RowBounds.Top,
				LongMetUserDataGridView.RowHeadersWidth, 
				e.RowBounds.Height);

			// 枠の調整
			rctangle.Inflate(-2, -2);

			// 行番号の描画
			TextRenderer.DrawText(e.Graphics,
				(e.RowIndex + 1).ToString(),
				LongMetUserDataGridView.RowHeadersDefaultCellStyle.Font,
				rctangle,
				LongMetUserDataGridView.RowHeadersDefaultCellStyle.ForeColor,
				TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
		}

		/// <summary>
		/// Opens the AMeDASStation dialog and, on OK, copies its first three values into the
		/// latitude, longitude and anemometer height boxes.
		/// </summary>
		private void selectLatiLongButton_Click(object sender, EventArgs e)
		{
			using (AMeDASStation n = new AMeDASStation())
			{
				n.ShowDialog();
				if (n.DialogResult == DialogResult.OK)
				{
					LatitudeNumericTextBox.Text = n.Value[0];
					LongitudeNumericTextBox.Text = n.Value[1];
					WindNumericTextBox.Text = n.Value[2];
				}
			}
		}

		/// <summary>
		/// Reports no registration, disposes both working DataSets and closes the form without
		/// saving.
		/// </summary>
		private void CancelButton_Click(object sender, System.EventArgs e)
		{
			boolRegistration		= false;

			userds.Dispose();
			udsBack.Dispose();

			this.FindForm().Close();
		}

		/// <summary>
		/// Disposes the designer container, which owns the context menu, before the base form
		/// cleanup.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナ generated code
	/// <summary>
	/// Builds and lays out the controls. The grid, its coordinate fields and the button row sit in
	/// nested table layouts, and the event handlers above are attached here.
	/// </summary>
	private void InitializeComponent()
	{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LongMeteorologyUserForm));
			this.LongMetUserDataGridView = new System.Windows.Forms.DataGridView();
			this.LongMetUserContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.CopyCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.PasteCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.DeleteCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ReplicateCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.CancelButton = new System.Windows.Forms.Button();
			this.RegisterButton = new System.Windows.Forms.Button();
			this.StationNameTextBox = new System.Windows.Forms.TextBox();
			this.StationLabel = new System.Windows.Forms.Label();
			this.ReplicateButton = new System.Windows.Forms.Button();
			this.EditCheckBox = new System.Windows.Forms.CheckBox();
			this.DeleteButton = new System.Windows.Forms.Button();
			this.LongitudeLabel = new System.Windows.Forms.Label();
			this.LatitudeLabel = new System.Windows.Forms.Label();
			this.LatitudeNumericTextBox = new daldemex.sk.pridara.library.NumericTextBox();
			this.LongitudeNumericTextBox = new daldemex.sk.pridara.library.NumericTextBox();
			this.WindLabel = new System.Windows.Forms.Label();
			this.WindNumericTextBox = new daldemex.sk.pridara.library.NumericTextBox();
			this.LineLabel = new System.Windows.Forms.Label();
			this.LongMetUserToolStrip = new System.Windows.Forms.ToolStrip();
			this.EditStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.CopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.PasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.DeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ReplicateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.ViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.HelpToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.WindMeterLabel = new System.Windows.Forms.Label();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.selectLatiLongButton = new System.Windows.Forms.Button();
			this.metNameTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.LongMetUserDataGridView)).BeginInit();
			this.LongMetUserContextMenuStrip.SuspendLayout();
			this.LongMetUserToolStrip.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// LongMetUserDataGridView
			// 
			this.LongMetUserDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.LongMetUserDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.tableLayoutPanel1.SetColumnSpan(this.LongMetUserDataGridView, 9);
			this.LongMetUserDataGridView.ContextMenuStrip = this.LongMetUserContextMenuStrip;
			this.LongMetUserDataGridView.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.LongMetUserDataGridView.Location = new System.Drawing.Point(3, 43);
			this.LongMetUserDataGridView.Name = "LongMetUserDataGridView";
			this.LongMetUserDataGridView.RowTemplate.Height = 21;
			this.LongMetUserDataGridView.Size = new System.Drawing.Size(909, 426);
			this.LongMetUserDataGridView.TabIndex = 1;
			this.LongMetUserDataGridView.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.LongMetUserDataGridView_RowPostPaint);
			this.LongMetUserDataGridView.Click += new System.EventHandler(this.LongMetUserDataGridView_Click);
			this.LongMetUserDataGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LongMetUserDataGridView_KeyDown);
			this.LongMetUserDataGridView.Leave += new System.EventHandler(this.LongMetUserDataGridView_Leave);
			// 
			// LongMetUserContextMenuStrip
			// 
			this.LongMetUserContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CopyCToolStripMenuItem,
            this.PasteCToolStripMenuItem,
            this.toolStripSeparator3,
            this.DeleteCToolStripMenuItem,
            this.ReplicateCToolStripMenuItem});
			this.LongMetUserContextMenuStrip.Name = "LongUserContextMenuStrip";
			this.LongMetUserContextMenuStrip.Size = new System.Drawing.Size(131, 98);
			// 
			// CopyCToolStripMenuItem
			// 
			this.CopyCToolStripMenuItem.Name = "CopyCToolStripMenuItem";
			this.CopyCToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
			this.CopyCToolStripMenuItem.Text = "コピー(&C)";
			this.CopyCToolStripMenuItem.Click += new System.EventHandler(this.CopyCToolStripMenuItem_Click);
			// 
			// PasteCToolStripMenuItem
			// 
			this.PasteCToolStripMenuItem.Name = "PasteCToolStripMenuItem";
			this.PasteCToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
			this.PasteCToolStripMenuItem.Text = "貼り付け(&P)";
			this.PasteCToolStripMenuItem.Click += new System.EventHandler(this.PasteCToolStripMenuItem_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(127, 6);
			// 
			// DeleteCToolStripMenuItem
			// 
			this.DeleteCToolStripMenuItem.Name = "DeleteCToolStripMenuItem";
			this.DeleteCToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
			this.DeleteCToolStripMenuItem.Text = "削除(&D)";
			this.DeleteCToolStripMenuItem.Click += new System.EventHandler(this.DeleteCToolStripMenuItem_Click);
			// 
			// ReplicateCToolStripMenuItem
			// 
			this.ReplicateCToolStripMenuItem.Name = "ReplicateCToolStripMenuItem";
			this.ReplicateCToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
			this.ReplicateCToolStripMenuItem.Text = "複製(&R)";
			this.ReplicateCToolStripMenuItem.Click += new System.EventHandler(this.ReplicateCToolStripMenuItem_Click);
			// 
			// CancelButton
			// 
			this.CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelButton.Location = new System.Drawing.Point(795, 5);
			this.CancelButton.Name = "CancelButton";
			this.CancelButton.Size = new System.Drawing.Size(111, 27);
			this.CancelButton.TabIndex = 15;
			this.CancelButton.Text = "キャンセル(&C)";
			this.CancelButton.UseVisualStyleBackColor = true;
			this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
			// 
			// RegisterButton
			// 
			this.RegisterButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.RegisterButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.RegisterButton.Location = new System.Drawing.Point(678, 5);
			this.RegisterButton.Name = "RegisterButton";
			this.RegisterButton.Size = new System.Drawing.Size(111, 27);
			this.RegisterButton.TabIndex = 14;
			this.RegisterButton.Text = "登録(&A)";
			this.RegisterButton.UseVisualStyleBackColor = true;
			this.RegisterButton.Click += new System.EventHandler(this.RegisterButton_Click);
			// 
			// StationNameTextBox
			// 
			this.StationNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.StationNameTextBox.Location = new System.Drawing.Point(778, 480);
			this.StationNameTextBox.MaxLength = 255;
			this.StationNameTextBox.Name = "StationNameTextBox";
			this.StationNameTextBox.Size = new System.Drawing.Size(134, 23);
			this.StationNameTextBox.TabIndex = 0;
			// 
			// StationLabel
			// 
			this.StationLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.StationLabel.AutoSize = true;
			this.StationLabel.Location = new System.Drawing.Point(708, 484);
			this.StationLabel.Name = "StationLabel";
			this.StationLabel.Size = new System.Drawing.Size(64, 15);
			this.StationLabel.TabIndex = 8;
			this.StationLabel.Text = "測定局名";
			// 
			// ReplicateButton
			// 
			this.ReplicateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.ReplicateButton.Location = new System.Drawing.Point(96, 5);
			this.ReplicateButton.Name = "ReplicateButton";
			this.ReplicateButton.Size = new System.Drawing.Size(87, 27);
			this.ReplicateButton.TabIndex = 13;
			this.ReplicateButton.Text = "複製(&R)";
			this.ReplicateButton.UseVisualStyleBackColor = true;
			this.ReplicateButton.Click += new System.EventHandler(this.ReplicateButton_Click);
			this.ReplicateButton.Leave += new System.EventHandler(this.ReplicateButton_Leave);
			// 
			// EditCheckBox
			// 
			this.EditCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.EditCheckBox.AutoSize = true;
			this.EditCheckBox.Location = new System.Drawing.Point(189, 9);
			this.EditCheckBox.Name = "EditCheckBox";
			this.EditCheckBox.Size = new System.Drawing.Size(64, 19);
			this.EditCheckBox.TabIndex = 11;
			this.EditCheckBox.Text = "編集";
			this.EditCheckBox.UseVisualStyleBackColor = true;
			this.EditCheckBox.Visible = false;
			this.EditCheckBox.CheckedChanged += new System.EventHandler(this.EditCheckBox_CheckedChanged);
			// 
			// DeleteButton
			// 
			this.DeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.DeleteButton.Location = new System.Drawing.Point(3, 5);
			this.DeleteButton.Name = "DeleteButton";
			this.DeleteButton.Size = new System.Drawing.Size(87, 27);
			this.DeleteButton.TabIndex = 12;
			this.DeleteButton.Text = "削除(&D)";
			this.DeleteButton.UseVisualStyleBackColor = true;
			this.DeleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
			// 
			// LongitudeLabel
			// 
			this.LongitudeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.LongitudeLabel.AutoSize = true;
			this.LongitudeLabel.Location = new System.Drawing.Point(190, 484);
			this.LongitudeLabel.Name = "LongitudeLabel";
			this.LongitudeLabel.Size = new System.Drawing.Size(41, 15);
			this.LongitudeLabel.TabIndex = 4;
			this.LongitudeLabel.Text = "経度";
			// 
			// LatitudeLabel
			// 
			this.LatitudeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.LatitudeLabel.AutoSize = true;
			this.LatitudeLabel.Location = new System.Drawing.Point(3, 484);
			this.LatitudeLabel.Name = "LatitudeLabel";
			this.LatitudeLabel.Size = new System.Drawing.Size(41, 15);
			this.LatitudeLabel.TabIndex = 2;
			this.LatitudeLabel.Text = "緯度";
			// 
			// LatitudeNumericTextBox
			// 
			this.LatitudeNumericTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.LatitudeNumericTextBox.AllowSpace = false;
			this.LatitudeNumericTextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.LatitudeNumericTextBox.Location = new System.Drawing.Point(50, 480);
			this.LatitudeNumericTextBox.MaxLength = 31;
			this.LatitudeNumericTextBox.Name = "LatitudeNumericTextBox";
			this.LatitudeNumericTextBox.Size = new System.Drawing.Size(134, 23);
			this.LatitudeNumericTextBox.TabIndex = 3;
			this.LatitudeNumericTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LongitudeNumericTextBox
			// 
			this.LongitudeNumericTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.LongitudeNumericTextBox.AllowSpace = false;
			this.LongitudeNumericTextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.LongitudeNumericTextBox.Location = new System.Drawing.Point(237, 480);
			this.LongitudeNumericTextBox.MaxLength = 31;
			this.LongitudeNumericTextBox.Name = "LongitudeNumericTextBox";
			this.LongitudeNumericTextBox.Size = new System.Drawing.Size(134, 23);
			this.LongitudeNumericTextBox.TabIndex = 5;
			this.LongitudeNumericTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// WindLabel
			// 
			this.WindLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.WindLabel.AutoSize = true;
			this.WindLabel.Location = new System.Drawing.Point(434, 484);
			this.WindLabel.Name = "WindLabel";
			this.WindLabel.Size = new System.Drawing.Size(93, 15);
			this.WindLabel.TabIndex = 6;
			this.WindLabel.Text = "風向・風速計高さ";
			// 
			// WindNumericTextBox
			// 
			this.WindNumericTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.WindNumericTextBox.AllowSpace = false;
			this.WindNumericTextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.WindNumericTextBox.Location = new System.Drawing.Point(533, 480);
			this.WindNumericTextBox.MaxLength = 31;
			this.WindNumericTextBox.Name = "WindNumericTextBox";
			this.WindNumericTextBox.Size = new System.Drawing.Size(134, 23);
			this.WindNumericTextBox.TabIndex = 7;
			this.WindNumericTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LineLabel
			// 
			this.LineLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.LineLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.LineLabel.Location = new System.Drawing.Point(6, 582);
			this.LineLabel.Name = "LineLabel";
			this.LineLabel.Size = new System.Drawing.Size(922, 2);
			this.LineLabel.TabIndex = 10;
			this.LineLabel.Text = "(Line)";
			// 
			// LongMetUserToolStrip
			// 
			this.LongMetUserToolStrip.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.LongMetUserToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.EditStripDropDownButton,
            this.HelpToolStripButton});
			this.LongMetUserToolStrip.Location = new System.Drawing.Point(0, 0);
			this.LongMetUserToolStrip.Name = "LongMetUserToolStrip";
			this.LongMetUserToolStrip.Size = new System.Drawing.Size(915, 25);
			this.LongMetUserToolStrip.TabIndex = 16;
			this.LongMetUserToolStrip.Text = "toolStrip1";
			// 
			// EditStripDropDownButton
			// 
			this.EditStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.EditStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CopyToolStripMenuItem,
            this.PasteToolStripMenuItem,
            this.toolStripSeparator4,
            this.DeleteToolStripMenuItem,
            this.ReplicateToolStripMenuItem,
            this.toolStripSeparator5,
            this.ViewToolStripMenuItem});
			this.EditStripDropDownButton.Image = ((System.Drawing.Image)(resources.GetObject("EditStripDropDownButton.Image")));
			this.EditStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.EditStripDropDownButton.Name = "EditStripDropDownButton";
			this.EditStripDropDownButton.Size = new System.Drawing.Size(58, 22);
			this.EditStripDropDownButton.Text = "編集(&E)";
			this.EditStripDropDownButton.ToolTipText = "編集";
			// 
			// CopyToolStripMenuItem
			// 
			this.CopyToolStripMenuItem.Name = "CopyToolStripMenuItem";
			this.CopyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.CopyToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
			this.CopyToolStripMenuItem.Text = "コピー(&C)";
			this.CopyToolStripMenuItem.Click += new System.EventHandler(this.CopyToolStripMenuItem_Click);
			// 
			// PasteToolStripMenuItem
			// 
			this.PasteToolStripMenuItem.Name = "PasteToolStripMenuItem";
			this.PasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
			this.PasteToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
			this.PasteToolStripMenuItem.Text = "貼り付け(&P)";
			this.PasteToolStripMenuItem.Click += new System.EventHandler(this.PasteToolStripMenuItem_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(167, 6);
			// 
			// DeleteToolStripMenuItem
			// 
			this.DeleteToolStripMenuItem.Name = "DeleteToolStripMenuItem";
			this.DeleteToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
			this.DeleteToolStripMenuItem.Text = "削除(&D)";
			this.DeleteToolStripMenuItem.Click += new System.EventHandler(this.DeleteToolStripMenuItem_Click);
			// 
			// ReplicateToolStripMenuItem
			// 
			this.ReplicateToolStripMenuItem.Name = "ReplicateToolStripMenuItem";
			this.ReplicateToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
			this.ReplicateToolStripMenuItem.Text = "複製(&R)";
			this.ReplicateToolStripMenuItem.Click += new System.EventHandler(this.ReplicateToolStripMenuItem_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(167, 6);
			this.toolStripSeparator5.Visible = false;
			// 
			// ViewToolStripMenuItem
			// 
			this.ViewToolStripMenuItem.Checked = true;
			this.ViewToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ViewToolStripMenuItem.Name = "ViewToolStripMenuItem";
			this.ViewToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
			this.ViewToolStripMenuItem.Text = "編集禁止";
			this.ViewToolStripMenuItem.Visible = false;
			this.ViewToolStripMenuItem.Click += new System.EventHandler(this.ViewToolStripMenuItem_Click);
			// 
			// HelpToolStripButton
			// 
			this.HelpToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.HelpToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.HelpToolStripButton.Name = "HelpToolStripButton";
			this.HelpToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.HelpToolStripButton.ToolTipText = "ヘルプ";
			// 
			// WindMeterLabel
			// 
			this.WindMeterLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.WindMeterLabel.AutoSize = true;
			this.WindMeterLabel.Location = new System.Drawing.Point(673, 484);
			this.WindMeterLabel.Name = "WindMeterLabel";
			this.WindMeterLabel.Size = new System.Drawing.Size(29, 15);
			this.WindMeterLabel.TabIndex = 17;
			this.WindMeterLabel.Text = "[m]";
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 9;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 47F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 47F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.LongMetUserDataGridView, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.LatitudeLabel, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.WindMeterLabel, 6, 2);
			this.tableLayoutPanel1.Controls.Add(this.LatitudeNumericTextBox, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.StationNameTextBox, 8, 2);
			this.tableLayoutPanel1.Controls.Add(this.LongitudeLabel, 2, 2);
			this.tableLayoutPanel1.Controls.Add(this.LongitudeNumericTextBox, 3, 2);
			this.tableLayoutPanel1.Controls.Add(this.StationLabel, 7, 2);
			this.tableLayoutPanel1.Controls.Add(this.WindNumericTextBox, 5, 2);
			this.tableLayoutPanel1.Controls.Add(this.WindLabel, 4, 2);
			this.tableLayoutPanel1.Controls.Add(this.metNameTextBox, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.label1, 1, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 25);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 4;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(915, 552);
			this.tableLayoutPanel1.TabIndex = 18;
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.ColumnCount = 6;
			this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel2, 9);
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 93F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 93F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
			this.tableLayoutPanel2.Controls.Add(this.DeleteButton, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.ReplicateButton, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.RegisterButton, 4, 0);
			this.tableLayoutPanel2.Controls.Add(this.CancelButton, 5, 0);
			this.tableLayoutPanel2.Controls.Add(this.EditCheckBox, 2, 0);
			this.tableLayoutPanel2.Controls.Add(this.selectLatiLongButton, 3, 0);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 515);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 1;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(909, 34);
			this.tableLayoutPanel2.TabIndex = 19;
			// 
			// selectLatiLongButton
			// 
			this.selectLatiLongButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.selectLatiLongButton.Location = new System.Drawing.Point(259, 5);
			this.selectLatiLongButton.Name = "selectLatiLongButton";
			this.selectLatiLongButton.Size = new System.Drawing.Size(100, 27);
			this.selectLatiLongButton.TabIndex = 16;
			this.selectLatiLongButton.Text = "緯度経度の選択";
			this.selectLatiLongButton.UseVisualStyleBackColor = true;
			this.selectLatiLongButton.Click += new System.EventHandler(this.selectLatiLongButton_Click);
			// 
			// metNameTextBox
			// 
			this.metNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel1.SetColumnSpan(this.metNameTextBox, 7);
			this.metNameTextBox.Location = new System.Drawing.Point(190, 8);
			this.metNameTextBox.Name = "metNameTextBox";
			this.metNameTextBox.Size = new System.Drawing.Size(722, 23);
			this.metNameTextBox.TabIndex = 20;
			// 
			// label1
			// 
			this.label1.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(67, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(117, 15);
			this.label1.TabIndex = 21;
			this.label1.Text = "長期気象データ管理名";
			// 
			// LongMeteorologyUserForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(915, 577);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.LongMetUserToolStrip);
			this.Controls.Add(this.LineLabel);
			this.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "LongMeteorologyUserForm";
			((System.ComponentModel.ISupportInitialize)(this.LongMetUserDataGridView)).EndInit();
			this.LongMetUserContextMenuStrip.ResumeLayout(false);
			this.LongMetUserToolStrip.ResumeLayout(false);
			this.LongMetUserToolStrip.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
