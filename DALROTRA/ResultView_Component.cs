/*
 * Loads one calculation case's result, settings, receptors, sources, buildings, units and patterns
 * into DataSets, then draws them as separate layer bitmaps the size of the project area: map crop,
 * grid, buildings, site boundary, sources, contours, unevaluated cells, maximum marker, legend and
 * scale bar. The constructor fills the DataSets. makeMapBMP must run before the other layers,
 * because it sets ProjectInfo.CurrentMapHeight, which every meter-to-pixel conversion passes on.
 * Contours need makeContourGrid (grid geometry and summed values), then makeContourInfo (settings
 * and thresholds), then makeContourBMP or makeContourBMPBG. Drawing settings live in one
 * DRAWING_INFO row that updateDrawInfoToDB saves, and displayed numbers are internal values
 * divided by getUnitRatio.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace DALROTRA
{
	/// <summary>
	/// Holds the DataSets, grid arrays and layer bitmaps for one case/result pair. Most state is
	/// public fields that outside code reads and sets directly. Dispose releases only the DataSets.
	/// </summary>
	public class ResultView_Component : IDisposable
	{
		#region メンバ変数及びプロパティ

		/// <summary>
		/// 敷地境界データが存在しているかどうかを表すフラグ
		/// </summary>
		public bool existBoundary = false;

		//計算条件関連テーブル
		public DataSet dsSimulation;
		/// <summary>
		/// dsPointSrc and dsLineSrc start empty in the constructor and are filled through ref
		/// calls; the other DataSets are returned ready by ResultComponent.
		/// </summary>
		public DataSet dsPointSrc;
		public DataSet dsLineSrc;
		public DataSet dsBuilding;
		public DataSet dsReceptor;
		public DataSet dsResult;
		public DataSet dsUnit;
		public DataSet dsPattern;

		/// <summary>
		/// Pixel size of the project area: ProjectInfo.Width and Height divided by Scale, which is
		/// meters per pixel. Every layer bitmap except bmpUnEvaluate uses this size. Example: 2000
		/// m at Scale 4 gives 500 px.
		/// </summary>
		public int intClipWidth;
		public int intClipHeight;
		//コンター描画関連
		private int GridID;
		/// <summary>
		/// Cell spacing in meters of the grid receptor, set by makeContourGrid. Contour ring
		/// coordinates come back in cell units and are multiplied by these values to get meters.
		/// </summary>
		private double GridDivX;
		private double GridDivY;

		/// <summary>
		/// Distinct X and Y counts of the grid's coordinates. They are set only after
		/// makeGridData's consistency checks pass, and makeBGGrid sizes its arrays from them.
		/// </summary>
		private int GridCntX;
		private int GridCntY;
		/// <summary>
		/// World corner of the grid. The drawing code treats GRID_Y as the lower edge and moves up
		/// by GridHeight to reach the rectangle's top.
		/// </summary>
		public double GridXO;
		public double GridYO;
		public double GridWidth;
		public double GridHeight;

		/// <summary>
		/// Per-cell sums of the selected sources' concentration and deposition, indexed [x, y] in
		/// RECEPTOR_SQ order, with no background. Contours without background, the maximum search
		/// and relative thresholds all read these.
		/// </summary>
		public double[,] gridConcOriginal = null;
		public double[,] gridDepoOriginal = null;

		/// <summary>
		/// Copies of the original grids with dbBGconc × 1e-9 added to every cell, rebuilt by
		/// makeBGGrid. makeContourBMPBG uses them, and so does getClosestConc when background is
		/// shown.
		/// </summary>
		public double[,] gridConc = null;
		public double[,] gridDepo = null;

		/// <summary>
		/// Background value as stored in DRAWING_INFO.BACK_GROUND. Wherever it is added to a
		/// result, it is first multiplied by 1e-9.
		/// </summary>
		public double dbBGconc = 0;

		private double dblCMAX;

		/// <summary>
		/// Set true by makeGridData when the selection is the single total pair (source type 0,
		/// source id 0).
		/// </summary>
		private bool blGetCMAX = false;

		/// <summary>
		/// The DRAWING_INFO row for this case and result, found or created by makeContourInfo. It
		/// stays null until then, and most drawing methods read it without checking.
		/// </summary>
		public DataRow rowDrawInfo = null;
		/// <summary>
		/// dbLevel holds thresholds as entered (absolute in the legend unit, or relative factor ×
		/// Cmax). dbLevelUnitConved holds the same levels in the internal unit that the contour
		/// grids use.
		/// </summary>
		private double[] dbLevel;
		private double[] dbLevelUnitConved;
		/// <summary>
		/// One color per legend entry, read from COLOR1..COLORn of rowDrawInfo.
		/// </summary>
		private Color[] colors;
		private int intDrawStyle;

		/// <summary>
		/// True for cells that any selected source marks outside the validation area.
		/// SearchMaxPoint skips these cells when VALIDATION_F is false.
		/// </summary>
		private bool[,] FlagUnEv = null;

		/// <summary>
		/// Layer bitmaps, each replaced on every call of its make method. new Bitmap(w, h) is
		/// 32-bit ARGB and starts transparent, so only drawn pixels are opaque.
		/// </summary>
		public Bitmap bmpMap;
		public Bitmap bmpGrid;
		public Bitmap bmpBuilding;
		public Bitmap bmpBoundary;
		public Bitmap bmpCmax;
		public Bitmap bmpSource;
		public Bitmap bmpUnEvaluate;
		public Bitmap bmpContour;
		public Bitmap bmpContourBG;
		public Bitmap bmpLegend;
		public Bitmap bmpScale;

		/// <summary>
		/// Each flag is set by the matching make method. It is true only when something was drawn
		/// on that layer, and false on empty data or after a caught error.
		/// </summary>
		public bool blExistMap;
		public bool blExistGrid;
		public bool blExistBuilding;
		public bool blExistBoundary;
		public bool blExistCmax;
		public bool blExistSource;
		public bool blExistUnEvaluate;
		public bool blExistContour;
		public bool blExistBG;

		public int _resultID;
		public int _caseID;

		/// <summary>
		/// Half the arm length, in pixels, of the crosses drawn at grid points.
		/// </summary>
		private int intGridPtSize = 2;
		/// <summary>
		/// Radius in pixels of the circles for optional receptors, point sources and the maximum
		/// marker.
		/// </summary>
		public int intPointSize = 5;
		/// <summary>
		/// Pen width for the dashed site boundary outline.
		/// </summary>
		private float ftLineWidth = 4F;

		private Graphics gReso = null;

		/// <summary>
		/// Pixel format of the cropped map, recorded by makeMapBMP.
		/// </summary>
		private PixelFormat pxlFormat;
		/// <summary>
		/// Region of unevaluated cells built by makeUnEvaluateBMP. reMakeUnevaluateBMP reuses it,
		/// so that method needs it to exist first.
		/// </summary>
		private GraphicsPath path;

		double[] valDefault = { 0.005, 0.01, 0.05, 0.1, 0.5, 0.8 };
		int[] colDefault = { Color.DarkSlateBlue.ToArgb(),
							 Color.Blue.ToArgb(),
							 Color.Green.ToArgb(),
							 Color.YellowGreen.ToArgb(),
							 Color.Gold.ToArgb(),
							 Color.Red.ToArgb() };

		/// <summary>
		/// Indexed directly by the STYLE value for styles above 0. Style 0 uses a solid brush and
		/// never reads this array.
		/// </summary>
		private System.Drawing.Drawing2D.HatchStyle[] ContourHatches
			= {
				HatchStyle.Percent50,
				HatchStyle.Vertical, 
				HatchStyle.Horizontal,
				HatchStyle.Cross,
				HatchStyle.BackwardDiagonal,
				HatchStyle.ForwardDiagonal,
				HatchStyle.Horizontal
			  };

		/// <summary>
		/// Unit ratio from the last setup of absolute-valued thresholds.
		/// </summary>
		double dbRatio;

		/// <summary>
		/// Set when the receptor checks in the constructor fail. The constructor then returns
		/// early, leaving the later DataSets null.
		/// </summary>
		public bool blNeedClose = false;
		/// <summary>
		/// Scale bar chosen by the last makeScaleBMP call.
		/// </summary>
		public ResultView_Component.ScaleBar scalebar;

		/// <summary>
		/// Four index-aligned lists describing the optional receptor points drawn by makeGridBMP:
		/// pixel position, world position, receptor ID and SQ. They are cleared and refilled on
		/// every makeGridBMP call.
		/// </summary>
		public List<Point> OptPointList = new List<Point>();
		public List<PointD> OptPointListD = new List<PointD>();
		public List<int> OptPointListInfoID = new List<int>();
		public List<int> OptPointListInfoSQ = new List<int>();

		#endregion

		/// <summary>
		/// DALROTRA.ResultView_Component のインスタンスを初期化します。
		/// </summary>
		public ResultView_Component(int caseID, int resultID)
		{
			// Loads everything for the case and result in order. It stops with blNeedClose set if
			// the settings list no receptors or certifyID returns none.
			_caseID = caseID;
			_resultID = resultID;

			// 計算結果テーブル
			dsResult = ResultComponent.GetResult(_caseID, _resultID);

			// 計算条件テーブル
			dsSimulation = ResultComponent.GetSimulation(_caseID);

			// 計算条件の計算点IDを取得
			List<int> lstNums = new List<int>();
			// Only the emptiness of lstNums is tested. The receptors actually loaded come from
			// certifyID.
			foreach (DataRow dr in dsSimulation.Tables["S_PARAMETER"].Rows)
			{
				if (dr["ITEM"].ToString() == "RECEPTOR")
				{
					lstNums.Add(Convert.ToInt32(dr["VALUE"]));
				}
			}
			if (lstNums.Count == 0)
			{
				MessageBoxComment.ErrorMessage("選択された計算点がないため計算結果を表示できません。計算実行後に計算条件が変更された可能性があります。");
				blNeedClose = true;
				return;
			}
			// certifyID uses the stored setting and result hashes to decide whether mismatched
			// receptor IDs may be remapped.
			string strSetting = dsSimulation.Tables["SIMULATION"].Rows[0]["SETTING_HASH"].ToString();
			string strResult = dsSimulation.Tables["SIMULATION"].Rows[0]["RESULT_HASH"].ToString();

			// certifyID can throw when the result and setting receptors disagree. The exception is
			// not caught here, so it escapes the constructor.
			int[] intIDs = certifyID(_caseID, strSetting, strResult);
			if (intIDs == null || intIDs.Length == 0)
			{
				MessageBoxComment.ErrorMessage("計算実行時の計算点がないため計算結果を表示できません。計算実行後に計算条件が変更された可能性があります。");
				blNeedClose = true;
				return;
			}

			// 計算点テーブル
			dsReceptor = ResultComponent.GetReceptor(intIDs, true);

			// 線源情報テーブル
			dsLineSrc = new DataSet();
			// The point and line source tables are filled through ref parameters into the DataSets
			// created just above.
			ResultComponent.GetLineSource(ref dsLineSrc);

			// 点源情報テーブル
			dsPointSrc = new DataSet();
			ResultComponent.GetPointSource(ref dsPointSrc);

			// 建屋情報テーブル
			dsBuilding = ResultComponent.GetBuilding(-1, true);

			// 単位テーブル
			dsUnit = ResultComponent.GetUnit();

			// 排出パターンテーブル
			dsPattern = ResultComponent.GetRunningPattern(-1);

			//描画サイズ
			intClipWidth = Convert.ToInt32(ProjectInfo.Width / ProjectInfo.Scale);
			// Convert.ToInt32 rounds to the nearest integer, for example 2000 / 3 = 666.67 gives
			// 667 px.
			intClipHeight = Convert.ToInt32(ProjectInfo.Height / ProjectInfo.Scale);
		}

		
		/// <summary>
		/// 点源線源リストビューを初期化
		/// </summary>
		/// <param name="listview">点源線源リストビュー</param>
		public void setSourceListView(ListView listview)
		{
			// 点源
			String expr;
			// Each selected point source becomes one row: name, type label, volume for this case,
			// unit name and pattern name. The Tag holds the source ID. Every lookup takes the
			// first match, so a missing source, detail, unit or pattern row throws
			// IndexOutOfRangeException.
			foreach (DataRow dr_s in dsSimulation.Tables["S_PARAMETER"].Select("ITEM = 'POINT_SOURCE'"))
			{
				string[] lvItem = new string[5];

				expr = String.Format("POINT_ID = {0}", Convert.ToInt32(dr_s["VALUE"]));
				DataRow[] drSources = dsPointSrc.Tables["POINT_SOURCE"].Select(expr);
				lvItem[0] = drSources[0]["POINT_NAME"].ToString();
				lvItem[1] = "点源";

				expr = String.Format("POINT_ID = {0} AND CASE_ID = {1}",
											Convert.ToInt32(dr_s["VALUE"]),
											_caseID);
				DataRow[] Value1 = dsPointSrc.Tables["PS_DETAIL"].Select(expr);
				lvItem[2] = Value1[0]["VOLUME"].ToString();

				expr = String.Format("UNIT_ID = {0}",
										   Convert.ToInt32(Value1[0]["UNIT"]));
				DataRow[] Value2 = dsUnit.Tables["unit"].Select(expr);
				lvItem[3] = Convert.ToString(Value2[0]["unit_name"]);

				expr = String.Format("PATTERN_ID = {0}",
											Convert.ToInt32(Value1[0]["PATTERN_ID"]));
				DataRow[] Value3 = dsPattern.Tables["RUNNING_PATTERN"].Select(expr);
				lvItem[4] = Convert.ToString(Value3[0]["PATTERN_NAME"]);

				ListViewItem lvi = new ListViewItem(lvItem);
				lvi.Tag = Convert.ToInt32(dr_s["VALUE"]);
				listview.Items.Add(lvi);
			}

			// 線源
			foreach (DataRow dr_s in dsSimulation.Tables["S_PARAMETER"].Select("ITEM = 'LINE_SOURCE'"))
			{
				// Line sources use the same column layout and lookups, reading LINE_SOURCE and
				// LS_DETAIL instead.
				string[] lvItem = new string[5];

				expr = String.Format("LINE_ID = {0}", Convert.ToInt32(dr_s["VALUE"]));
				DataRow[] drSources = dsLineSrc.Tables["LINE_SOURCE"].Select(expr);
				lvItem[0] = Convert.ToString(drSources[0]["LINE_NAME"]);
				lvItem[1] = "線源";

				expr = String.Format("LINE_ID = {0} AND CASE_ID = {1}",
											Convert.ToInt32(dr_s["VALUE"]),
											_caseID);
				DataRow[] Value1 = dsLineSrc.Tables["LS_DETAIL"].Select(expr);
				lvItem[2] = Convert.ToString(Value1[0]["VOLUME"]);

				expr = String.Format("UNIT_ID = {0}",
										   Convert.ToInt32(Value1[0]["UNIT"]));
				DataRow[] Value2 = dsUnit.Tables["UNIT"].Select(expr);
				lvItem[3] = Convert.ToString(Value2[0]["UNIT_NAME"]);

				expr = String.Format("PATTERN_ID = {0}",
											Convert.ToInt32(Value1[0]["PATTERN_ID"]));
				DataRow[] Value3 = dsPattern.Tables["RUNNING_PATTERN"].Select(expr);
				lvItem[4] = Convert.ToString(Value3[0]["pattern_name"]);

				ListViewItem lvi = new ListViewItem(lvItem);
				lvi.Tag = Convert.ToInt32(dr_s["value"]);
				listview.Items.Add(lvi);
			}
		}

		/// <summary>
		/// 任意計算点リストビューを初期化
		/// </summary>
		/// <param name="listview">任意計算点リストビュー</param>
		public void setOptionalReceptorListView(ListView listview,bool blBGChecked)
		{
			// Rebuilds the list from scratch with one row per optional (non-grid) receptor and SQ.
			// Only total-contribution rows (source type 0, id 0) are used.
			listview.Items.Clear();

			// 任意計算点情報を取得
			DataRow[] drRecs = dsReceptor.Tables["RECEPTOR"].Select("GRID_F = false");
			foreach (DataRow drRec in drRecs)
			{
				string[] lvItem = new string[3];
				string strExp = string.Format("RECEPTOR_ID = '{0}' AND SOURCE_TYPE = 0 AND SOURCE_ID = 0", drRec["RECEPTOR_ID"].ToString().Trim());
				// RECEPTOR_ID is quoted in the filter. DataTable expressions convert the string to
				// the column's type for the comparison.
				DataRow[] drResults = dsResult.Tables["RESULT_DATA"].Select(strExp);
				foreach (DataRow drResult in drResults)
				{
					lvItem[0] = drRec["RECEPTOR_NAME"].ToString().Trim() + "-" + drResult["RECEPTOR_SQ"].ToString().Trim();

					// Without a drawing-info row, unit code 9 (ppm) is used and the value stays 0,
					// because the choice between concentration and deposition comes from
					// rowDrawInfo.
					int intUnitCode = 9;			
					lvItem[2] = "ppm";

					if (rowDrawInfo != null)
					{
						intUnitCode = Convert.ToInt32(rowDrawInfo["UNIT"]);
					}

					lvItem[2] = getUnitLabel(intUnitCode);

					// getUnitLabel returns null for codes outside 9–15. The label then falls back
					// to ppm.
					if (lvItem[2] == null)
						lvItem[2] = "ppm";

					double dblValue = 0;
					if (rowDrawInfo != null)
					{
						if (Convert.ToBoolean(rowDrawInfo["CONCENTRATION_F"]))
						{
							dblValue = Convert.ToDouble(drResult["CONCENTRATION"]);
						}
						else if (!Convert.ToBoolean(rowDrawInfo["CONCENTRATION_F"]))
						{
							dblValue = Convert.ToDouble(drResult["DEPOSION_VOLUME"]);
						}
					}
					if (blBGChecked)
					{
						// Background is added before unit conversion, so it is converted together
						// with the result. Example: background 5 with ratio 1e-9 (unit 13) adds
						// 5e-9 / 1e-9 = 5 to the shown value.
						dblValue += dbBGconc * Math.Pow(10, -9);
					}

					double dblRatio = getUnitRatio(intUnitCode);
					dblValue /= dblRatio;

					// "E3" gives three decimals and an exponent of at least three digits, for
					// example 0.000123 becomes 1.230E-004.
					lvItem[1] = dblValue.ToString("E3");

					ListViewItem lvi = new ListViewItem(lvItem);
					// The Tag is "receptorID-SQ", the same pair that ends the row label.
					lvi.Tag = Convert.ToInt32(drRec["receptor_id"]).ToString().Trim() + "-" + Convert.ToInt32(drResult["receptor_sq"]).ToString().Trim();
					listview.Items.Add(lvi);
				}
			}
		}

		
		/// <summary>
		/// 任意計算点リストビューを初期化します（個別発生源寄与濃度）。
		/// </summary>
		public void setOptionalReceptorListView(ListView listview, 
												int[] intSourceTypes, 
												int[] intSourceIDs,
												bool blBGChecked)
		{
			// For each optional receptor and SQ, sums the chosen sources' contributions. Each
			// value is read straight from the database, one query per source, and divided by the
			// unit ratio. rowDrawInfo must already be set, because it is read here without a null
			// check.
			listview.Items.Clear();

			// 任意計算点を取得
			DataRow[] drcvecptors = dsReceptor.Tables["receptor"].Select("grid_f = false");
			if (drcvecptors.Length == 0)
			{
				return;
			}
			
			// 計算結果を取得
			foreach (DataRow drcvecptor in drcvecptors)
			{
				// The total rows serve only to list each receptor's SQ values. The values
				// themselves come from the per-source queries below.
				DataRow[] drresults = dsResult.Tables["result_data"].Select("receptor_id = '" + Convert.ToInt32(drcvecptor["receptor_id"]).ToString() + "' and source_type = 0 and source_id = 0");

				// リストビュー初期化
				for (int i = 0, idx = drresults.Length; i < idx; i++)
				{
					int intReceptorSQ = Convert.ToInt32(drresults[i]["receptor_sq"]);

					// リストビューのsubitem0の表示アイテムを初期化
					string[] lvItem = new string[3];
					lvItem[0] = Convert.ToString(drcvecptor["receptor_name"]) + "-" + intReceptorSQ.ToString();
					int intUnitCode = 9;
					lvItem[2] = "ppm";

					intUnitCode = Convert.ToInt32(rowDrawInfo["unit"]);
					lvItem[2] = getUnitLabel(intUnitCode);

					if (lvItem[2] == null) lvItem[2] = "ppm";

					// 単位の換算値を取得
					double dblRatio = getUnitRatio(intUnitCode);

					double dblValue = 0;
					ListViewItem lvi;
					for (int j = 0; j < intSourceTypes.Length; j++)
					{
						// Exactly one result row is expected per source. Rows[0] throws when the
						// database has none.
						string strSQL = string.Format(
							"SELECT * FROM RESULT_DATA WHERE " +
							"CASE_ID = {0} AND RESULT_ID = {1} AND RECEPTOR_ID = {2}"
							+ " AND RECEPTOR_SQ = {3} AND SOURCE_TYPE = {4} AND SOURCE_ID = {5}",
							_caseID,
							_resultID,
							Convert.ToInt32(drcvecptor["RECEPTOR_ID"]),
							intReceptorSQ,
							intSourceTypes[j],
							intSourceIDs[j]);

						// Opens a database instance for every source of every SQ, so n receptor
						// points with m sources run n × m queries.
						using (IDatabase db = Common.GetDbInstance(null))
						{
							using (DataSet dt = db.SelectData(strSQL, "Table"))
							{
								if (Convert.ToBoolean(rowDrawInfo["CONCENTRATION_F"]))
								{
									dblValue += Convert.ToDouble(dt.Tables[0].Rows[0]["CONCENTRATION"]) / dblRatio;
								}
								else
								{
									dblValue += Convert.ToDouble(dt.Tables[0].Rows[0]["DEPOSION_VOLUME"]) / dblRatio;
								}
							}
						}
					}
					if (blBGChecked)
					{
						// Background is divided by the same ratio after the sum, giving the same
						// result as in the other overload.
						dblValue += dbBGconc*Math.Pow(10,-9) / dblRatio;
					}

					// 寄与濃度表示用の文字列に置き換える
					lvItem[1] = Convert.ToString(dblValue.ToString("E3"));

					// リストビューに追加
					lvi = new ListViewItem(lvItem);
					lvi.Tag = Convert.ToInt32(drcvecptor["receptor_id"]).ToString().Trim() + "-" + intReceptorSQ.ToString().Trim();
					listview.Items.Add(lvi);
				}
			}
		}
		#region 描画ビットマップ作成

		/// <summary>
		/// 表示地図を作成
		/// </summary>
		public void makeMapBMP()
		{
			try
			{
				// A DBNull map image returns at once, leaving bmpMap and blExistMap as they were.
				object imgMap = ProjectInfo.MapImage;
				if (imgMap.Equals(System.DBNull.Value))
				{
					return;
				}

				Bitmap bmpOriginal = new Bitmap((Image)imgMap);

				Point pt = new Point();
				pt.X = Convert.ToInt32(ProjectInfo.X / ProjectInfo.Scale);
				// Pixel rows count down from the top while world Y grows upward, so the crop's top
				// row is the map height minus the project's upper edge. Example: map 1000 px, Y
				// 100 m, Height 400 m, Scale 2 gives top 1000 − 250 = 750 and a crop 200 px tall;
				// X 50 m gives left 25.
				pt.Y = ProjectInfo.MapHeight - Convert.ToInt32((ProjectInfo.Y + ProjectInfo.Height) / ProjectInfo.Scale);
				System.Drawing.Rectangle rect = new Rectangle(pt.X, pt.Y, Convert.ToInt32(ProjectInfo.Width / ProjectInfo.Scale), Convert.ToInt32(ProjectInfo.Height / ProjectInfo.Scale));

				this.bmpMap = bmpOriginal.Clone(rect, bmpOriginal.PixelFormat);
				// Every later meter-to-pixel conversion passes CurrentMapHeight, so this method
				// has to run before the other layers are drawn.
				ProjectInfo.CurrentMapHeight = this.bmpMap.Height;
				// Keeps a Graphics object over the cropped map in gReso.
				this.gReso = Graphics.FromImage(this.bmpMap);
				this.pxlFormat = this.bmpMap.PixelFormat;
				blExistMap = true;
			}
			catch
			{
				// Any exception lands here, including a crop rectangle that falls outside the
				// image.
				MessageBoxComment.DataBaseError("地図画像データの取得", true);
				blExistMap = false;
			}
		}

		/// <summary>
		/// グリッド・計算点描画ビットマップを作成
		/// </summary>
		public void makeGridBMP()
		{
			try
			{
				// The lists are cleared first so they describe only the points drawn in this call.
				this.OptPointList.Clear();
				this.OptPointListD.Clear();
				this.OptPointListInfoID.Clear();
				this.OptPointListInfoSQ.Clear();

				bmpGrid = new Bitmap(intClipWidth, intClipHeight);
				blExistGrid = false;

				using (Graphics g = Graphics.FromImage(bmpGrid))
				{
					g.SmoothingMode = SmoothingMode.HighQuality;

					//グリッド・計算点
					foreach (DataRow dr_r in dsReceptor.Tables["RECEPTOR"].Rows)
					{
						// グリッド情報
						if (Convert.ToBoolean(dr_r["GRID_F"]))
						{
							// The rectangle's top-left is taken at world (GRID_X, GRID_Y +
							// GRID_HEIGHT), because pixel rectangles grow downward.
							PointD gridWorldPt = new PointD(Convert.ToDouble(dr_r["GRID_X"]),
																  Convert.ToDouble(dr_r["GRID_Y"]) + Convert.ToDouble(dr_r["GRID_HEIGHT"]));
							Point gridLocalPt = ConvertPixelMeter.ConvertMeterToPixel(gridWorldPt, ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, ProjectInfo.X, ProjectInfo.Y);

							Rectangle gridRect = new Rectangle(gridLocalPt.X, gridLocalPt.Y,
																	 Convert.ToInt32(Convert.ToDouble(dr_r["GRID_WIDTH"]) / ProjectInfo.Scale),
																	 Convert.ToInt32(Convert.ToDouble(dr_r["GRID_HEIGHT"]) / ProjectInfo.Scale));

							g.DrawRectangle(Pens.Blue, gridRect);

							// グリッドを構成する計算点の位置に十字を描く
							string strBuf = string.Format("RECEPTOR_ID = '{0}'", dr_r["RECEPTOR_ID"].ToString());
							DataRow[] drCoords = dsReceptor.Tables["RECEPTOR_COORDINATES"].Select(strBuf);
							foreach (DataRow drCoord in drCoords)
							{
								PointD pd = new PointD(Convert.ToDouble(drCoord["X"]), Convert.ToDouble(drCoord["Y"]));
								Point pt = ConvertPixelMeter.ConvertMeterToPixel(pd, ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, ProjectInfo.X, ProjectInfo.Y);
								g.DrawLine(Pens.Blue, pt.X, pt.Y - intGridPtSize, pt.X, pt.Y + intGridPtSize);
								g.DrawLine(Pens.Blue, pt.X - intGridPtSize, pt.Y, pt.X + intGridPtSize, pt.Y);
							}

							// Only a grid receptor sets blExistGrid. A receptor set with only
							// optional points leaves it false, which later stops drawing of
							// contours, the maximum, the legend and unevaluated cells.
							blExistGrid = true;
						}
						// 任意計算点情報
						else
						{
							string strBuf = string.Format("receptor_id = '{0}'", dr_r["RECEPTOR_ID"].ToString());
							DataRow[] drCoords = dsReceptor.Tables["RECEPTOR_COORDINATES"].Select(strBuf);
							foreach (DataRow drCoord in drCoords)
							{
								PointD pdWorld = new PointD(Convert.ToDouble(drCoord["X"]),
																  Convert.ToDouble(drCoord["Y"]));

								Point ptLocal = ConvertPixelMeter.ConvertMeterToPixel(pdWorld, ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, ProjectInfo.X, ProjectInfo.Y);

								g.FillEllipse(Brushes.WhiteSmoke, ptLocal.X - intPointSize, ptLocal.Y - intPointSize,
													intPointSize * 2, intPointSize * 2);
								g.DrawEllipse(Pens.Blue, ptLocal.X - intPointSize, ptLocal.Y - intPointSize,
													intPointSize * 2, intPointSize * 2);

								// These four appends keep the parallel lists aligned by index.
								this.OptPointList.Add(ptLocal);
								this.OptPointListD.Add(pdWorld);
								this.OptPointListInfoID.Add(Convert.ToInt32(drCoord["RECEPTOR_ID"]));
								this.OptPointListInfoSQ.Add(Convert.ToInt32(drCoord["RECEPTOR_SQ"]));
							}
						}
					}
				}
			}
			catch
			{
				// After an error the lists may keep the entries added before the failure.
				MessageBoxComment.DataBaseError("グリッド計算点データの取得", true);
				blExistGrid = false;
			}
		}

		/// <summary>
		/// 建屋ビットマップを作成
		/// </summary>
		public void makeBuildingBMP()
		{
			try
			{
				bmpBuilding = new Bitmap(intClipWidth, intClipHeight);

				using (Graphics g = Graphics.FromImage(bmpBuilding))
				{
					this.blExistBuilding = false;

					// Every S_PARAMETER item whose text contains "BUILDING" counts as one selected
					// building, and its outline is filled in blue.
					foreach (System.Data.DataRow dr_isb in this.dsSimulation.Tables["S_PARAMETER"].Rows)
					{
						if (Convert.ToString(dr_isb["ITEM"]).Contains("BUILDING"))
						{
							int id = Convert.ToInt32(dr_isb["VALUE"]);
							using (DataView dv = new DataView(this.dsBuilding.Tables["BUILDING_COORDINATES"]))
							{
								// Only coordinates with CONVERT_F = 0 are used, ordered by
								// BUILDING_SQ so the vertices follow the stored order. Columns 3
								// and 4 are read by position as X and Y.
								dv.RowFilter = string.Format("BUILDING_ID = '{0}' AND CONVERT_F = 0", id.ToString());
								dv.Sort = "BUILDING_SQ";

								Point[] pts = new Point[dv.Count];
								for (int i = 0; i < dv.Count; i++)
								{
									PointD pd = new PointD(Convert.ToDouble(dv[i][3]), Convert.ToDouble(dv[i][4]));
									pts[i] = ConvertPixelMeter.ConvertMeterToPixel(pd, ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, ProjectInfo.X, ProjectInfo.Y);
								}

								g.FillPolygon(Brushes.Blue, pts);
							}

							this.blExistBuilding = true;
						}
					}
				}
			}
			catch
			{
				MessageBoxComment.DataBaseError("建屋情報データの取得", true);
				this.blExistBuilding = false;
			}
		}

		/// <summary>
		/// 敷地境界側ビットマップを作成
		/// </summary>
		public void makeBoundaryBMP()
		{
			try
			{
				bmpBoundary = new Bitmap(intClipWidth, intClipHeight);

				using (Graphics g = Graphics.FromImage(bmpBoundary))
				{
					blExistBoundary = false;


					// 敷地境界側情報取得
					foreach (DataRow dr in dsBuilding.Tables["BUILDING"].Rows)
					{
						// The site boundary is taken to be the buildings of the current project
						// whose building_height is 0. They are outlined with a dashed pen instead
						// of being filled.
						if (Convert.ToInt32(dr["project_id"]) == ProjectInfo.ProjectID)
						{
							if (Convert.ToDouble(dr["building_height"]) == 0)
							{
								int id = Convert.ToInt32(dr["building_id"]);
								using (DataView dv = new DataView(dsBuilding.Tables["building_coordinates"]))
								{
									using (Pen p = new Pen(Color.Blue, this.ftLineWidth))
									{
										dv.RowFilter = string.Format("BUILDING_ID = '{0}' AND CONVERT_F = 0", id.ToString());
										dv.Sort = "BUILDING_SQ";

										Point[] pts = new Point[dv.Count];
										for (int i = 0; i < dv.Count; i++)
										{
											PointD pd = new PointD(Convert.ToDouble(dv[i][3]), Convert.ToDouble(dv[i][4]));
											pts[i] = ConvertPixelMeter.ConvertMeterToPixel(pd, ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, ProjectInfo.X, ProjectInfo.Y);
										}

										p.DashStyle = DashStyle.Dash;

										g.DrawPolygon(p, pts);
									}
								}

								blExistBoundary = true;
							}
						}
					}
				}
			}
			catch
			{
				MessageBoxComment.DataBaseError("敷地境界データの取得", true);
				blExistBoundary = false;
			}
		}

		/// <summary>
		/// 発生源ビットマップを作成
		/// </summary>
		public void makeSourceBMP()
		{
			try
			{
				bmpSource = new Bitmap(intClipWidth, intClipHeight);

				using (Graphics g = Graphics.FromImage(bmpSource))
				{
					blExistSource = false;
					// Item names are matched with Contains, so any item whose text includes
					// POINT_SOURCE or LINE_SOURCE is drawn.
					foreach (DataRow dr in dsSimulation.Tables["S_PARAMETER"].Rows)
					{
						//点源
						if (Convert.ToString(dr["ITEM"]).Contains("POINT_SOURCE"))
						{
							int intPoint = Convert.ToInt32(dr["VALUE"]);
							string expr = string.Format("POINT_ID = '{0}'", intPoint.ToString());
							// Takes the first matching point source. A missing one throws, and the
							// catch below clears blExistSource.
							DataRow[] PointSource = dsPointSrc.Tables["POINT_SOURCE"].Select(expr);

							Point pt = ConvertPixelMeter.ConvertMeterToPixel(new PointD(Convert.ToDouble(PointSource[0]["X"]),
																							  Convert.ToDouble(PointSource[0]["Y"])),
																							  ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, ProjectInfo.X, ProjectInfo.Y);

							g.FillEllipse(Brushes.SkyBlue, pt.X - intPointSize, pt.Y - intPointSize,
												intPointSize * 2, intPointSize * 2);
							g.DrawEllipse(Pens.Orange, pt.X - intPointSize, pt.Y - intPointSize,
											intPointSize * 2, intPointSize * 2);

							blExistSource = true;
						}

						//線源
						if (Convert.ToString(dr["ITEM"]).Contains("LINE_SOURCE"))
						{
							int intLine = Convert.ToInt32(dr["VALUE"]);
							// Each segment is drawn twice, 3 px orange and then 2 px sky blue on
							// top, which leaves a thin orange edge around a sky-blue line.
							Pen HPen = new Pen(Brushes.Orange, 3);
							Pen LPen = new Pen(Brushes.SkyBlue, 2);

							string expr = string.Format("LINE_ID ='{0}'", intLine.ToString());
							DataRow[] LPoints = dsLineSrc.Tables["LS_COORDINATES"].Select(expr);

							// A line source without coordinates draws nothing and does not set the
							// flag.
							if (LPoints.Length != 0)
							{
								Point LStrPoint = new Point();
								Point LEndPoint = new Point();

								foreach (DataRow LPoint in LPoints)
								{
									LStrPoint = ConvertPixelMeter.ConvertMeterToPixel(new PointD(Convert.ToDouble(LPoint["XS"]), Convert.ToDouble(LPoint["YS"])),
																					 ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, ProjectInfo.X, ProjectInfo.Y);
									LEndPoint = ConvertPixelMeter.ConvertMeterToPixel(new PointD(Convert.ToDouble(LPoint["XE"]), Convert.ToDouble(LPoint["YE"])),
																					 ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, ProjectInfo.X, ProjectInfo.Y);

									g.DrawLine(HPen, LStrPoint, LEndPoint);
									g.DrawLine(LPen, LStrPoint, LEndPoint);
								}

								blExistSource = true;
							}
							LPen.Dispose();
							HPen.Dispose();
						}
					}
				}
			}
			catch
			{
				MessageBoxComment.DataBaseError("発生源データの取得", true);
				blExistSource = false;
			}
		}

		/// <summary>
		/// コンター描画のためのデータ作成・加工
		/// </summary>
		public bool makeContourGrid(int[] source_ids, int[] source_types)
		{
			//コンター描画関連の変数
			GridID = -1;
			// Finds the grid geometry, loads the background and builds the summed grids. It
			// returns false only when one of those steps throws.
			blExistBG = false;

			foreach (DataRow dr in dsReceptor.Tables["RECEPTOR"].Rows)
			{
				if (Convert.ToBoolean(dr["GRID_F"]))
				{
					// Only the first grid receptor in the table is used, because the loop breaks
					// on it.
					GridID = Convert.ToInt32(dr["RECEPTOR_ID"]);

					// DIVISION_F decides what DIV_X and DIV_Y mean: true means a cell size, false
					// means a cell count. Example: GRID_WIDTH 1000 with DIV_X 50 and the flag
					// false gives 20 m cells.
					if (Convert.ToBoolean(dr["DIVISION_F"]))
					{
						this.GridDivX = Convert.ToDouble(dr["DIV_X"]);
						this.GridDivY = Convert.ToDouble(dr["DIV_Y"]);
					}
					else
					{
						this.GridDivX = Convert.ToDouble(dr["GRID_WIDTH"]) / Convert.ToDouble(dr["DIV_X"]);
						this.GridDivY = Convert.ToDouble(dr["GRID_HEIGHT"]) / Convert.ToDouble(dr["DIV_Y"]);
					}

					GridXO = Convert.ToDouble(dr["GRID_X"]);
					GridYO = Convert.ToDouble(dr["GRID_Y"]);
					this.GridWidth = Convert.ToDouble(dr["GRID_WIDTH"]);
					this.GridHeight = Convert.ToDouble(dr["GRID_HEIGHT"]);
					break;
				}
			}

			// No grid receptor: the background grids are cleared and true is still returned, so
			// the caller goes on without contours.
			if (GridID < 0)
			{
				// グリッドデータはないが、処理自体は続ける
				this.gridConc = null;
				this.gridDepo = null;
				return true; 
			}

			try
			{
				// 背景濃度を取得する
				if (this.dsResult.Tables["DRAWING_INFO"].Rows.Count == 0) // 旧バージョンのとき
				{
					// Without a DRAWING_INFO row the background is taken as 0.
					dbBGconc = 0;
					blExistBG = false;
				}
				else												   // 計算が最新バージョンのとき
				{
					this.dbBGconc = Convert.ToDouble(this.dsResult.Tables["DRAWING_INFO"].Rows[0]["BACK_GROUND"]);
					if (0 < dbBGconc)
					{
						blExistBG = true;
					}
					else
					{
						blExistBG = false;
					}
				}

				// makeGridData must run before makeBGGrid, which reads GridCntX, GridCntY and the
				// original arrays. makeGridData reports some mismatches itself and returns
				// normally, so true can follow its own error message.
				this.makeGridData(source_ids, source_types);
				this.makeBGGrid(dbBGconc);
				return true; // 正常終了フラグ
			}
			catch
			{
				// Exceptions from either call end here with a message and false.
				MessageBoxComment.ErrorMessage("選択されているグリッド計算点が計算実行後に変更された\r\n可能性があります。コンターを表示できません。"); // エラー用ダイアログを表示
				return false; // 異常終了フラグ
			}
		}

		/// <summary>
		/// コンター描画情報仕訳、描画のための値をセット
		/// コンター描画情報が無い場合は新規作成
		/// </summary>
		public void makeContourInfo(bool blBGChecked)
		{
			// At most one drawing-info row is expected per case and result.
			String expr = String.Format("CASE_ID = {0} AND RESULT_ID = {1}", this._caseID.ToString(), this._resultID);
			DataRow[] dr = dsResult.Tables["DRAWING_INFO"].Select(expr);

			if (dr.Length == 0)
			{
				// Creates a default row: concentration, 6 legend entries with relative values
				// (VALUE_F false, so VALUE1..6 multiply Cmax), unit 9 (ppm), legend at (0, 0),
				// style 0 (solid, drawn half transparent) and VALIDATION_F false.
				rowDrawInfo = dsResult.Tables["DRAWING_INFO"].NewRow();

				rowDrawInfo["RESULT_ID"] = _resultID;
				rowDrawInfo["CASE_ID"] = _caseID;
				rowDrawInfo["CONCENTRATION_F"] = true;

				rowDrawInfo["LEGEND_NUM"] = 6;
				rowDrawInfo["VALUE_F"] = false;
				rowDrawInfo["UNIT"] = 9;
				rowDrawInfo["LEGEND_F"] = true;
				rowDrawInfo["X"] = 0;
				rowDrawInfo["Y"] = 0;

				rowDrawInfo["VALUE1"] = valDefault[0];
				rowDrawInfo["VALUE2"] = valDefault[1];
				rowDrawInfo["VALUE3"] = valDefault[2];
				rowDrawInfo["VALUE4"] = valDefault[3];
				rowDrawInfo["VALUE5"] = valDefault[4];
				rowDrawInfo["VALUE6"] = valDefault[5];

				rowDrawInfo["COLOR1"] = Color.Indigo.ToArgb();
				rowDrawInfo["COLOR2"] = Color.Blue.ToArgb();
				rowDrawInfo["COLOR3"] = Color.Green.ToArgb();
				rowDrawInfo["COLOR4"] = Color.YellowGreen.ToArgb();
				rowDrawInfo["COLOR5"] = Color.Gold.ToArgb();
				rowDrawInfo["COLOR6"] = Color.Red.ToArgb();

				rowDrawInfo["STYLE"] = 0;
				rowDrawInfo["VALIDATION_F"] = false;

				int sIDs = 0;
				using (IDatabase db = Common.GetDbInstance())
				{
					// SITE_F becomes true when the project has at least one building with
					// BUILDING_WIDTH 0.
					string strSQL = string.Format("SELECT count(*) FROM BUILDING WHERE PROJECT_ID = {0} AND BUILDING_WIDTH = 0", ProjectInfo.ProjectID);
					sIDs = Convert.ToInt32(db.ExecuteScalar(strSQL));
				}

				rowDrawInfo["SITE_F"] = ((sIDs == 0) ? false : true);
				rowDrawInfo["BACK_GROUND"] = 0;

				// Adding the row creates a pending change, which updateDrawInfoToDB later saves.
				dsResult.Tables["DRAWING_INFO"].Rows.Add(rowDrawInfo);
			}
			else if (dr.Length == 1)
			{
				rowDrawInfo = dr[0];
			}
			else
			{
				// With several rows, an error is shown and the first row is used. The method
				// returns before SetThresholdValue, so levels and colors keep their previous
				// values.
				MessageBoxComment.ErrorMessage("コンター描画エラー");
				rowDrawInfo = dr[0];
				return;
			}

			// Levels and colors are derived only after rowDrawInfo is settled.
			SetThresholdValue(blBGChecked);

		}

		/// <summary>
		/// Fills dbLevel, dbLevelUnitConved, colors and intDrawStyle from rowDrawInfo. LEGEND_NUM
		/// sets the array length, and VALUEi and COLORi are read for i = 1..LEGEND_NUM.
		/// </summary>
		private void SetThresholdValue(bool blBGChecked)
		{
			//描画情報より閾値,色,描画タイプをセットする。
			dbLevel = new double[Convert.ToInt32(rowDrawInfo["LEGEND_NUM"])];
			dbLevelUnitConved = new double[Convert.ToInt32(rowDrawInfo["LEGEND_NUM"])];

			// Absolute levels are stored in the chosen unit and multiplied by the unit ratio to
			// reach the internal unit. Example: unit 13 (ratio 1e-9) turns 0.05 into 5e-11.
			if (Convert.ToBoolean(rowDrawInfo["VALUE_F"]))
			{
				for (int i = 0; i < dbLevel.Length; i++)
				{
					dbLevel[i] = Convert.ToDouble(rowDrawInfo["VALUE" + (i + 1).ToString()]);
				}

				int intUnit = Convert.ToInt32(rowDrawInfo["UNIT"]);
				dbRatio = this.getUnitRatio(intUnit);

				for (int i = 0; i < dbLevel.Length; i++)
				{
					dbLevelUnitConved[i] = dbLevel[i] * dbRatio;
				}
			}
			else if (0 < GridID)
			{
				// Relative levels multiply the maximum of the grid without background, with the
				// boundary not excluded, plus background when it is checked. Example: Cmax 2e-7
				// and VALUE3 0.05 give 1e-8. Both arrays get the same number. When neither branch
				// applies, the levels stay 0.
				PointD pdCmax = getCmaxPointD(Convert.ToBoolean(rowDrawInfo["CONCENTRATION_F"]), false);
				double dbCmax = Convert.ToDouble(pdCmax.Tag);

				if (blBGChecked)
				{
					dbCmax += Math.Pow(10, -9) * dbBGconc;
				}

				for (int i = 0; i < dbLevel.Length; i++)
				{
					string strKey = string.Format("VALUE{0}", (i + 1).ToString().Trim());
					dbLevel[i] = Convert.ToDouble(rowDrawInfo[strKey]) * dbCmax;
					dbLevelUnitConved[i] = dbLevel[i];
				}
			}

			colors = new Color[dbLevel.Length];

			for (int i = 0; i < dbLevel.Length; i++)
			{
				string strKey = string.Format("COLOR{0}", (i + 1).ToString().Trim());
				colors[i] = Color.FromArgb(Convert.ToInt32(rowDrawInfo[strKey]));
			}

			// A STYLE that does not parse, or lies outside 1–7, gives 1 here; this includes 0. The
			// drawing methods read STYLE from the row themselves.
			if (!int.TryParse(rowDrawInfo["STYLE"].ToString(), out intDrawStyle))
			{
				intDrawStyle = 1;
			}
			else if (1 <= Convert.ToInt32(rowDrawInfo["STYLE"]) && Convert.ToInt32(rowDrawInfo["STYLE"]) <= 7)
			{
				intDrawStyle = Convert.ToInt32(rowDrawInfo["STYLE"]);
			}
			else
			{
				intDrawStyle = 1;
			}
		}

		/// <summary>
		/// コンター描画ビットマップを作成（背景なし）
		/// </summary>
		public void makeContourBMP()
		{
			// The output bitmap is replaced even when there is no grid, which clears an earlier
			// contour. Drawing goes into tmpContour first so the finished image can be composited
			// at half opacity for style 0.
			bmpContour = new Bitmap(intClipWidth, intClipHeight);
			Bitmap tmpContour = new Bitmap(intClipWidth, intClipHeight);

			if (!blExistGrid) return;

			using (Graphics g = Graphics.FromImage(tmpContour))
			{
				{
					// The clip is the grid rectangle: the origin is converted to pixels, then
					// moved up by the grid height. Example: GridHeight 500 m at Scale 2 moves it
					// up 250 px.
					Point gridTopLeftLocalPt = ConvertPixelMeter.ConvertMeterToPixel(new PointD(GridXO,
																						 GridYO),
																						 ProjectInfo.CurrentMapHeight,
																						 ProjectInfo.Scale, ProjectInfo.X,
																						 ProjectInfo.Y);
					Point gridTopLeftWindowPt = new Point(gridTopLeftLocalPt.X,
														  gridTopLeftLocalPt.Y
														  - Convert.ToInt32(GridHeight / ProjectInfo.Scale));

					Rectangle rectClip = new Rectangle(gridTopLeftWindowPt.X, gridTopLeftWindowPt.Y,
							 Convert.ToInt32(GridWidth / ProjectInfo.Scale),
							 Convert.ToInt32(GridHeight / ProjectInfo.Scale));

					g.SetClip(rectClip);
				}

				//コンター描画
				this.blExistContour = false;

				//最初に大中小×(不要 + 有効域外)分のコンター線を計算して取っておこう
				List<bool[]> iterAdover = new List<bool[]>();

				// Contours are traced from the grids without background. The background version
				// uses gridConc and gridDepo instead.
				if (Convert.ToBoolean(rowDrawInfo["CONCENTRATION_F"]))
				{
					ContourManager.assignData(gridConcOriginal);
				}
				else
				{
					ContourManager.assignData(gridDepoOriginal);
				}

				// First pass, in legend order. Each threshold is traced at its internal-unit
				// level. Rings that isHill accepts are filled with that threshold's color and
				// outlined, and a per-ring flag goes into iterAdover for the second pass. Later
				// thresholds paint over earlier ones, so ascending levels leave the highest band
				// on top.
				for (int t = 0; t < dbLevel.Length; t++)
				{

					ContourManager.rawContour(dbLevelUnitConved[t]);

					int intRings = ContourManager.getRingsCount();
					bool[] arrFlagRing = new bool[intRings];

					for (int iter = 0; iter < intRings; iter++)
					{
						// 座標の配列を得る
						double[,] arrCoord = ContourManager.getCoordinates(iter);
						//向きの評価に使う
						int intPlot = ContourManager.getPlotCount(iter); // プロット個数


						// 座標の配列を10mスケールから現在の地図スケールに変換して格納
						Point[] arrPlotsCloseHole = new Point[intPlot];
						for (int i = 0; i < intPlot; i++)
						{
							// Ring coordinates are in cell units from the grid origin. Example:
							// GridXO 1000 m, GridDivX 20 and a coordinate of 3.5 give 1070 m.
							PointD pdD = new PointD(this.GridXO + arrCoord[i, 0] * this.GridDivX,
													this.GridYO + arrCoord[i, 1] * this.GridDivY);

							arrPlotsCloseHole[i] = ConvertPixelMeter.ConvertMeterToPixel(pdD, ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, ProjectInfo.X, ProjectInfo.Y);
						}

						// Style 0 fills solid, 1–5 fill with ContourHatches[style], and 6 draws
						// only outlines with a 4 px pen. Styles of 6 and above are not filled.
						int intType = Convert.ToInt32(rowDrawInfo["STYLE"]);
						//スタイルごとに線の太さを指定する
						var thickness = intType.Equals(6) ? 4F : 1F;

						using (Pen penBr = new Pen(colors[t], thickness))
						{
							Brush br;
							//0はSolid塗り
							if (intType > 0)
								br = new HatchBrush(ContourHatches[intType], colors[t], Color.Transparent);
							else
								br = new SolidBrush(colors[t]);

							if (ContourManager.isHill(arrCoord))
							{
								//塗りのとき
								if (0 <= intType && intType < 6)
								{
									g.FillPolygon(br, arrPlotsCloseHole);
								}

								//線のとき
								for (int i = 0; i < intPlot; i++)
								{
									// i_next wraps to 0 so that the last segment closes the ring.
									int i_next = i + 1 < intPlot ? i + 1 : 0;
									g.DrawLine(penBr, arrPlotsCloseHole[i], arrPlotsCloseHole[i_next]);
								}

								this.blExistContour = true;

								arrFlagRing[iter] = true;
							}
							else
							{
								arrFlagRing[iter] = false;
							}
						}
					}

					//閾値ごとに記録しておく
					iterAdover.Add(arrFlagRing);
					// Each level's ring data is released before the next level is traced.
					ContourManager.flushMemory();
				}

				//外側からやってくからlengthじゃなくて1のとこから
				for (int j = dbLevel.Length - 1; j > 0; j--)
				{
					// Second pass, from the last level down to index 1, re-traced in the same way.
					// Rings that isHill rejected at level j are filled with color j−1, the band
					// just below. Index 0 is skipped because it has no lower color. arrFlagRing is
					// indexed by ring number, so this pass relies on rawContour returning rings in
					// the same order as in the first pass.
					ContourManager.rawContour(dbLevelUnitConved[j]);
					var rings_cntr = ContourManager.getRingsCount();
					//分割したグループでループ
					for (int i = 0; i < rings_cntr; i++)
					{
						bool[] arrFlagRing = iterAdover[j];

						//もしiterAdoverに記録された無効塗りつぶしがあれば
						if (arrFlagRing.Length == 0 || arrFlagRing[i] == true) continue;

						// 座標の配列を得る
						double[,] arrCoord = ContourManager.getCoordinates(i);
						//向きの評価に使う
						int intPlot = ContourManager.getPlotCount(i); // プロット個数


						// 座標の配列を10mスケールから現在の地図スケールに変換して格納
						Point[] arrPlotsCloseHole = new Point[intPlot];
						for (int iter = 0; iter < intPlot; iter++)
						{
							PointD pdD = new PointD(this.GridXO + arrCoord[iter, 0] * this.GridDivX,
													this.GridYO + arrCoord[iter, 1] * this.GridDivY);

							arrPlotsCloseHole[iter] = ConvertPixelMeter.ConvertMeterToPixel(pdD, ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, ProjectInfo.X, ProjectInfo.Y);
						}

						int intType = Convert.ToInt32(rowDrawInfo["STYLE"]);
						//スタイルごとに線の太さを決める
						var thickness = intType.Equals(6) ? 4F : 1F;

						using (Pen penBr = new Pen(colors[j], thickness))
						{
							Brush br;
							//0はsolid塗り
							if (intType > 0)
								br = new HatchBrush(ContourHatches[intType], colors[j - 1], Color.Transparent);
							else
								br = new SolidBrush(colors[j-1]);
							//塗りのとき
							if (0 <= intType && intType < 6)
							{
								g.FillPolygon(br, arrPlotsCloseHole);
							}

							//線のとき
							for (int iter = 0; iter < intPlot-1; iter++)
							{
								int iter_next = iter + 1 < intPlot ? iter + 1 : 0;
								g.DrawLine(penBr, arrPlotsCloseHole[iter], arrPlotsCloseHole[iter_next]);
							}

							this.blExistContour = true;
						}
					}
					ContourManager.flushMemory();

				}
			}

			using (Graphics g = Graphics.FromImage(bmpContour))
			{
				// For style 0 the image is drawn through a ColorMatrix whose alpha factor of 0.5
				// halves every pixel's opacity. Other styles are copied unchanged. The using
				// statement disposes tmpContour afterwards.
				using (Image image = tmpContour)
				{
					//塗りつぶしのときは半透明にする
					if (Convert.ToInt32(rowDrawInfo["style"]) == 0)
					{
						using (ImageAttributes imgAttr = new ImageAttributes())
						{
							// 色変換マトリクス
							// 指定した色成分が強くなる。いい感じに透ける。
							var mat = new ColorMatrix()
							{
								Matrix00 = 1.0f,
								Matrix11 = 1.0f,
								Matrix22 = 1.0f,
								Matrix33 = 0.5f, //←透明度
								Matrix44 = 1.0f,
							};

							imgAttr.SetColorMatrix(mat);

							// 取得したコンター画像をimgから
							g.DrawImage(image
									   , new Rectangle(0, 0, image.Width, image.Height)
									   , 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, imgAttr);
						}
					}
					else
					{
						// 取得したコンター画像をimgから
						g.DrawImage(image, new Point(0, 0));
					}
				}
			}

		}

		/// <summary>
		/// コンター描画ビットマップを作成（背景あり）
		/// </summary>
		public void makeContourBMPBG()
		{
			// Uses the same two-pass drawing as makeContourBMP. It traces from the grids that
			// include background, writes to bmpContourBG, and leaves blExistContour unchanged.
			bmpContourBG = new Bitmap(intClipWidth, intClipHeight);
			Bitmap tmpContourBG = new Bitmap(intClipWidth, intClipHeight);

			if (!blExistGrid) return;

			// 以下、コンター描画（背景あり）
			// コンター描画（背景なし）をコピペして若干改変したものです。

			#region 描画

			Point gridTopLeftLocalPt = ConvertPixelMeter.ConvertMeterToPixel(new PointD(GridXO,
																						 GridYO),
																						 ProjectInfo.CurrentMapHeight,
																						 ProjectInfo.Scale, ProjectInfo.X,
																						 ProjectInfo.Y);
			Point gridTopLeftWindowPt = new Point(gridTopLeftLocalPt.X,
												  gridTopLeftLocalPt.Y
												  - Convert.ToInt32(this.GridHeight / ProjectInfo.Scale));

			Rectangle rectClip = new Rectangle(gridTopLeftWindowPt.X, gridTopLeftWindowPt.Y,
					 Convert.ToInt32(this.GridWidth / ProjectInfo.Scale),
					 Convert.ToInt32(this.GridHeight / ProjectInfo.Scale));

			using (Graphics gBG = Graphics.FromImage(tmpContourBG))
			{
				gBG.SetClip(rectClip);
				//最初に大中小×(不要 + 有効域外)分のコンター線を計算して取っておこう
				List<bool[]> iterAdover = new List<bool[]>();

				// These are the background-corrected grids, so makeBGGrid must have run first.
				if (Convert.ToBoolean(rowDrawInfo["concentration_f"]))
				{
					ContourManager.assignData(gridConc);
				}
				else
				{
					ContourManager.assignData(gridDepo);
				}

				//閾値の順に描画していく
				for (int t = 0; t < dbLevel.Length; t++)
				{
					ContourManager.rawContour(dbLevelUnitConved[t]);

					int intRings = ContourManager.getRingsCount();
					bool[] arrFlagRing = new bool[intRings];

					for (int iter = 0; iter < intRings; ++iter)
					{
						// 座標の配列を得る
						double[,] arrCoord = ContourManager.getCoordinates(iter);
						//向きの評価に使う
						int intPlot = ContourManager.getPlotCount(iter); // プロット個数


						// 座標の配列を20mスケールから現在の地図スケールに変換して格納
						Point[] arrPlotsCloseHole = new Point[intPlot];
						for (int i = 0; i < intPlot; i++)
						{
							PointD pdD = new PointD(this.GridXO + arrCoord[i, 0] * this.GridDivX,
													this.GridYO + arrCoord[i, 1] * this.GridDivY);

							arrPlotsCloseHole[i] = ConvertPixelMeter.ConvertMeterToPixel(pdD, ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, ProjectInfo.X, ProjectInfo.Y);
						}

						int intType = Convert.ToInt32(rowDrawInfo["style"]);

						//スタイルごとに線の太さを指定する
						float thickness = (intType.Equals(6) ? 4F : 1F);
						using (Pen penBr = new Pen(colors[t], thickness))
						{
							Brush br;
							//0はsolid
							if (intType > 0)
								br = new HatchBrush(ContourHatches[intType], colors[t], Color.Transparent);
							else
								br = new SolidBrush(colors[t]);

							if (ContourManager.isHill(arrCoord))
							{
								//塗りのとき
								if (0 <= intType && intType < 6)
								{
									gBG.FillPolygon(br, arrPlotsCloseHole);
								}

								//線のとき
								for (int i = 0; i < intPlot; ++i)
								{
									int i_next = i + 1 < intPlot ? i + 1 : 0;
									gBG.DrawLine(penBr, arrPlotsCloseHole[i], arrPlotsCloseHole[i_next]);
								}

								arrFlagRing[iter] = true;
							}
							else
							{
								arrFlagRing[iter] = false;
							}
						}
					}
					iterAdover.Add(arrFlagRing);
					ContourManager.flushMemory();
				}

				//レベルの数だけループ、外側からやるから逆順
				for (int j = dbLevel.Length - 1; j > 0; --j)
				{
					// This reverse pass fills, with the next lower color, the rings that isHill
					// rejected in the first pass, just as makeContourBMP does.
					ContourManager.rawContour(dbLevelUnitConved[j]);
					for (int i = 0; i < ContourManager.getRingsCount(); ++i)
					{
						bool[] arrFlagRing = iterAdover[j];

						//もしiterAdoverに記録された無効塗りつぶしがあれば
						if (arrFlagRing.Length == 0 || arrFlagRing[i] == true) continue;

						// 座標の配列を得る
						double[,] arrCoord = ContourManager.getCoordinates(i);
						//向きの評価に使う
						int intPlot = ContourManager.getPlotCount(i); // プロット個数


						// 座標の配列を20mスケールから現在の地図スケールに変換して格納
						Point[] arrPlotsCloseHole = new Point[intPlot];
						for (int iter = 0; iter < intPlot; iter++)
						{
							PointD pdD = new PointD(this.GridXO + arrCoord[iter, 0] * this.GridDivX,
													this.GridYO + arrCoord[iter, 1] * this.GridDivY);

							arrPlotsCloseHole[iter] = ConvertPixelMeter.ConvertMeterToPixel(pdD, ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, ProjectInfo.X, ProjectInfo.Y);
						}

						int intType = Convert.ToInt32(rowDrawInfo["style"]);
						//スタイルごとに線の太さを決める
						float thickness = (intType.Equals(6) ? 4F : 1F);

						using (Pen penBr = new Pen(colors[j], thickness))
						{
							Brush br;

							//0はsolid
							if (intType > 0)
								br = new HatchBrush(ContourHatches[intType], colors[j - 1], Color.Transparent);
							else
								br = new SolidBrush(colors[j - 1]);

							//塗りのとき
							if (0 <= intType && intType < 6)
							{
								gBG.FillPolygon(br, arrPlotsCloseHole);
							}

							//線のとき
							for (int iter = 0; iter < intPlot - 1; iter++)
							{
								int iter_next = iter + 1 < intPlot ? iter + 1 : 0;
								gBG.DrawLine(penBr, arrPlotsCloseHole[iter], arrPlotsCloseHole[iter_next]);
							}
						}
					}
					ContourManager.flushMemory();
				}
			}

			using (Graphics g = Graphics.FromImage(bmpContourBG))
			{
				// Composited like the version without background: half opacity for style 0, an
				// unchanged copy otherwise.
				using (Image image = tmpContourBG)
				{
					//塗りつぶしのときは半透明にする
					if (Convert.ToInt32(rowDrawInfo["style"]) == 0)
					{
						// 色変換マトリクス
						// 指定した色成分が強くなる。いい感じに透ける。
						var mat = new ColorMatrix()
						{
							Matrix00 = 1.0F,
							Matrix11 = 1.0F,
							Matrix22 = 1.0F,
							Matrix33 = 0.5F, //←透明度
							Matrix44 = 1.0F,
						};

						ImageAttributes imgAttr = new ImageAttributes();
						imgAttr.SetColorMatrix(mat);

						// 取得したコンター画像をimgから
						g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height)
								   , 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, imgAttr);
					}
					else
					{
						// 取得したコンター画像をimgから
						g.DrawImage(image, new Point(0, 0));
					}
				}
			}
			#endregion

		}

		/// <summary>
		/// 評価外領域ビットマップを作成
		/// </summary>
		public void makeUnEvaluateBMP()
		{
			try
			{
				// Sized from bmpMap, so makeMapBMP must have produced a map. A null bmpMap throws
				// into the catch.
				bmpUnEvaluate = new Bitmap(bmpMap.Width, bmpMap.Height);

				using (Graphics g = Graphics.FromImage(bmpUnEvaluate))
				{
					// The path is replaced on each call, so reMakeUnevaluateBMP works from the
					// latest region. With the Winding fill mode, overlapping cell rectangles merge
					// into one area.
					path = new System.Drawing.Drawing2D.GraphicsPath(System.Drawing.Drawing2D.FillMode.Winding);

					blExistUnEvaluate = false;

					// The early returns leave the path empty and the bitmap transparent.
					if (!blExistGrid) return;

					// Selects result rows with source type 1 that are marked outside the
					// validation area.
					string strExp = "SOURCE_TYPE = 1 AND VALIDATION_AREA = 0";
					DataRow[] results = dsResult.Tables["result_data"].Select(strExp);

					if (results.Length == 0) return;

					foreach (DataRow result in results)
					{
						int intRecID = Convert.ToInt32(result["receptor_id"]);
						int intRecSQ = Convert.ToInt32(result["receptor_sq"]);

						DataRow[] drRecources = dsReceptor.Tables["receptor"].Select("receptor_id = '" + intRecID.ToString() + "'");

						// Only receptors found exactly once and flagged GRID_F contribute, since
						// optional points have no cell.
						if (drRecources.Length == 1)
						{
							if (Convert.ToBoolean(drRecources[0]["GRID_F"]))
							{
								strExp = string.Format("RECEPTOR_ID = '{0}' AND RECEPTOR_SQ = '{1}'", intRecID.ToString(), intRecSQ.ToString());
								DataRow[] dr = dsReceptor.Tables["receptor_coordinates"].Select(strExp);
								// The cell is centered on the receptor point: half a cell left and
								// up gives its top-left corner. It is widened by 1 px on each side
								// so neighbouring cells overlap instead of leaving hairline gaps.
								// Example: GridDivX 20 m at Scale 2 gives 10 + 2 = 12 px.
								Point LeftUpPoint = ConvertPixelMeter.ConvertMeterToPixel(new PointD(Convert.ToDouble(dr[0]["x"]) - GridDivX / 2, Convert.ToDouble(dr[0]["y"]) + GridDivY /2),
																							  ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, ProjectInfo.X, ProjectInfo.Y);

								Rectangle UnEvRect = new Rectangle(LeftUpPoint.X - 1, LeftUpPoint.Y - 1,
																		Convert.ToInt32(GridDivX / ProjectInfo.Scale + 2),
																		Convert.ToInt32(GridDivY / ProjectInfo.Scale + 2));

								path.StartFigure();
								path.AddRectangle(UnEvRect);
								path.CloseFigure();

								blExistUnEvaluate = true;
							}
						}
					}

					// The map is copied only inside the path, so this bitmap shows map pixels in
					// unevaluated cells and stays transparent elsewhere.
					g.SetClip(path);
					g.DrawImage(bmpMap, 0, 0, bmpMap.Width, bmpMap.Height);
				}
			}
			catch
			{
				MessageBoxComment.DataBaseError("未評価領域データの取得", true);
				blExistUnEvaluate = false;
			}
		}

		/// <summary>
		/// 評価外領域ビットマップを作成（個別発生源寄与濃度）
		/// </summary>
		public void makeUnEvaluateBMP(int[] source_ids, int[] source_types)
		{
			try
			{
				bmpUnEvaluate = new Bitmap(bmpMap.Width, bmpMap.Height);

				using (Graphics g = Graphics.FromImage(bmpUnEvaluate))
				{
					path = new System.Drawing.Drawing2D.GraphicsPath(System.Drawing.Drawing2D.FillMode.Winding);
					blExistUnEvaluate = false;

					// This overload does the same work for each selected source pair. A cell
					// flagged by several sources is added several times, and the Winding mode
					// merges the copies.
					for (int i = 0; i < source_ids.Length; i++)
					{
						string strExp = string.Format("SOURCE_TYPE = {0} AND SOURCE_ID = {1} AND VALIDATION_AREA = 0",
														  source_types[i].ToString(), source_ids[i].ToString());
						DataRow[] results = dsResult.Tables["result_data"].Select(strExp);

						if (results.Length == 0) continue;

						foreach (DataRow result in results)
						{
							int intRecID = Convert.ToInt32(result["receptor_id"]);
							int intRecSQ = Convert.ToInt32(result["receptor_sq"]);
							strExp = string.Format("receptor_id = '{0}'", intRecID.ToString());
							DataRow[] drRecources = dsReceptor.Tables["receptor"].Select(strExp);

							if (drRecources.Length == 1)
							{
								if (Convert.ToBoolean(drRecources[0]["GRID_F"]))
								{
									strExp = string.Format("RECEPTOR_ID = {0} AND RECEPTOR_SQ = {1}", intRecID.ToString(), intRecSQ.ToString());
									DataRow[] dr = dsReceptor.Tables["RECEPTOR_COORDINATES"].Select(strExp);
									Point LeftUpPoint = ConvertPixelMeter.ConvertMeterToPixel(new PointD(Convert.ToDouble(dr[0]["x"]) - GridDivX / 2, Convert.ToDouble(dr[0]["y"]) + GridDivY / 2),
																								  ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, ProjectInfo.X, ProjectInfo.Y);

									Rectangle UnEvRect = new Rectangle(LeftUpPoint.X - 1, LeftUpPoint.Y - 1,
																			Convert.ToInt32(GridDivX / ProjectInfo.Scale + 2),
																			Convert.ToInt32(GridDivY / ProjectInfo.Scale + 2));

									path.StartFigure();
									path.AddRectangle(UnEvRect);
									path.CloseFigure();

									blExistUnEvaluate = true;
								}
							}
						}
					}
					g.SetClip(path);
					g.DrawImage(bmpMap, 0, 0, bmpMap.Width, bmpMap.Height);
				}
			}
			catch
			{
				MessageBoxComment.DataBaseError("未評価領域データの取得", true);
				blExistUnEvaluate = false;
			}
		}


		/// <summary>
		/// 最大値とその発生位置のビットマップを作成
		/// </summary>
		/// <param name="CmaxTextBox">最大値表示テキストボックス</param>
		public void makeCmaxBMP(TextBox CmaxTextBox, Label unitLabel, bool blBGChecked)
		{
			try
			{
				// Exceptions in this method are swallowed by the empty catch, leaving blExistCmax
				// false and the text box unchanged.
				blExistCmax = false;
				bmpCmax = new Bitmap(intClipWidth, intClipHeight);

				if (!blExistGrid) return;

				using (Graphics g = Graphics.FromImage(bmpCmax))
				{
					// The maximum comes from the grid without background. existBoundary keeps only
					// SITE_F coordinates, and VALIDATION_F false excludes unevaluated cells.
					PointD pdCmax = getCmaxPointD(Convert.ToBoolean(rowDrawInfo["CONCENTRATION_F"]), this.existBoundary);

					int intUnit = 9;
					unitLabel.Text = "[ppm]";

					intUnit = Convert.ToInt32(rowDrawInfo["unit"]);
					unitLabel.Text = getUnitLabel(intUnit);

					if (unitLabel.Text == null)
						unitLabel.Text = "[ppm]";

					double dblUnitRatio = getUnitRatio(intUnit);

					// Unit codes outside 9–15 give a ratio of 0. The box is then cleared and no
					// marker is drawn.
					if (dblUnitRatio == 0)
					{
						CmaxTextBox.Text = "";
						return;
					}
					// Tag holds the internal value, so dividing by the ratio gives display units.
					// Example: 3.2e-8 with unit 13 (ratio 1e-9) shows 3.200E+001. A background of
					// 5 adds 5 more.
					double dbCmax = Convert.ToDouble(pdCmax.Tag) / dblUnitRatio;
					if (blBGChecked)
					{
						dbCmax += dbBGconc * Math.Pow(10, -9) / dblUnitRatio;
					}
					string strCmax = dbCmax.ToString("E3");
					CmaxTextBox.Text = strCmax;

					Point pt = ConvertPixelMeter.ConvertMeterToPixel(pdCmax, ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, ProjectInfo.X, ProjectInfo.Y);

					g.FillEllipse(Brushes.Orange, pt.X - intPointSize, pt.Y - intPointSize, intPointSize * 2, intPointSize * 2);
					g.DrawEllipse(Pens.Red, pt.X - intPointSize, pt.Y - intPointSize, intPointSize * 2, intPointSize * 2);

					blExistCmax = true;
				}
			}
			catch
			{

			}
		}

		/// <summary>
		/// 凡例ビットマップを作成
		/// </summary>
		public void makeLegendBMP()
		{
			try
			{
				// The legend box sits at X, Y and is 200 px wide and 35 + 20 × LEGEND_NUM px tall,
				// for example 155 px for 6 entries. It needs colors from SetThresholdValue with at
				// least LEGEND_NUM entries.
				bmpLegend = new Bitmap(intClipWidth, intClipHeight);
				// These fields are read before the grid check, so a missing row throws into the
				// catch, which shows the message and stack trace.
				int intLegendX = Convert.ToInt32(rowDrawInfo["x"]);
				int intLegendY = Convert.ToInt32(rowDrawInfo["y"]);
				int intLegendNum = Convert.ToInt32(rowDrawInfo["legend_num"]);

				if (!blExistGrid) return;

				using (Graphics g = Graphics.FromImage(bmpLegend))
				{
					using (Font legendFont = new Font("MS Gothic", 12, FontStyle.Regular, GraphicsUnit.Pixel))
					{
						using (SolidBrush sb = new SolidBrush(Color.White))
						{
							g.FillRectangle(sb, new Rectangle(intLegendX, intLegendY, 200, 35 + 20 * intLegendNum));
							g.DrawRectangle(Pens.Black, new Rectangle(intLegendX, intLegendY, 200, 35 + 20 * intLegendNum));
						}

						// Absolute values get a heading with the unit name; relative values get
						// the 相対値 heading.
						if (Convert.ToBoolean(rowDrawInfo["value_f"]))
						{
							string expr = string.Format("unit_id = '{0}'", rowDrawInfo["unit"].ToString());
							DataRow[] drs = dsUnit.Tables["unit"].Select(expr);

							g.DrawString("凡例：単位 [" + drs[0]["unit_name"].ToString().Trim() + "]", legendFont, Brushes.Black, intLegendX + 20, intLegendY + 10);
						}
						else
						{
							g.DrawString("凡例：相対値", legendFont, Brushes.Black, intLegendX + 20, intLegendY + 10);
						}

						for (int i = 0; i < intLegendNum; i++)
						{
							SolidBrush BR;
							// Style 0 swatches use alpha 127 to match the half-opacity contour
							// fill.
							if (Convert.ToInt32(rowDrawInfo["style"]) == 0)
								BR = new SolidBrush(Color.FromArgb(127, colors[i]));
							else
								BR = new SolidBrush(colors[i]);
							g.FillRectangle(BR, intLegendX + 20, intLegendY + 29 + 20 * i, 60, 16);
							BR.Dispose();

							g.DrawRectangle(Pens.Black, intLegendX + 20, intLegendY + 29 + 20 * i, 60, 16);

							// Each row shows its own VALUE up to the next VALUE as a range, and
							// the last row is open-ended. The format keeps one to seven decimals:
							// 0.005 prints as 0.005 and 2 as 2.0.
							if (i < intLegendNum - 1)
							{
								g.DrawString(Convert.ToDouble(rowDrawInfo["VALUE" + (i + 1).ToString()]).ToString("#####0.0######")
														+ " - " + Convert.ToDouble(rowDrawInfo["VALUE" + (i + 2).ToString()]).ToString("#####0.0######"), legendFont, Brushes.Black, intLegendX + 100, intLegendY + 31 + 20 * i);
							}
							else
							{
								g.DrawString(Convert.ToDouble(rowDrawInfo["VALUE" + (i + 1).ToString()]).ToString("#####0.0######") + " - ", legendFont, Brushes.Black, intLegendX + 100, intLegendY + 31 + 20 * i);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBoxComment.ErrorMessage(ex.Message + "\r\n" + ex.StackTrace);
			}
		}

		/// <summary>
		/// スケールビットマップを作成
		/// </summary>
		/// <param name="scaleLength">スケールの全長</param>
		public void makeScaleBMP(int scaleLength)
		{
			try
			{
				bmpScale = new Bitmap(intClipWidth, intClipHeight);

				using (Graphics g = Graphics.FromImage(bmpScale))
				{
					using (Font labelFont = new Font("MS Gothic", 12, FontStyle.Regular, GraphicsUnit.Pixel))
					{
						// Chooses the tick values and pixel lengths closest to scaleLength at the
						// current map scale.
						scalebar = makeScaleBar(ProjectInfo.Scale, scaleLength);

						int intHeight = 50;
						// The box is 50 px tall and 50 px wider than the bar, which leaves room
						// for the unit text.
						int intWidth = scalebar.scaleBarLength + 50;

						int intTopLeftX = 0;
						int intTopLeftY = 0;

						object objScalePosition = DALROTRA.Common.ReadSettingValue(SettingItem.ScaleBarLocation); ;
						int intScalePosition = 0;
						// A setting that is not a number, or is above 4, is reset to 3
						// (bottom-left) and saved back. Values below 1 match no case and leave the
						// box at the top-left.
						if (!Int32.TryParse(objScalePosition.ToString(), out intScalePosition) || 4 < intScalePosition)
						{
							intScalePosition = 3;
							DALROTRA.Common.WriteSettingValue(SettingItem.ScaleBarLocation, intScalePosition);
						}

						switch (intScalePosition)
						{
							case 1: //左上
								intTopLeftX = 0;
								intTopLeftY = 0;
								break;
							case 2: //右上
								intTopLeftX = intClipWidth - intWidth;
								intTopLeftY = 0;
								break;
							case 3: //左下
								intTopLeftX = 0;
								intTopLeftY = intClipHeight - intHeight;
								break;
							case 4: //右下
								intTopLeftX = intClipWidth - intWidth;
								intTopLeftY = intClipHeight - intHeight;
								break;
						}

						using (SolidBrush sb = new SolidBrush(Color.White))
						{
							Rectangle rect = new Rectangle(intTopLeftX, intTopLeftY, intWidth, intHeight);
							g.FillRectangle(sb, rect);

							//描画位置(原点)
							Point pt = new Point(rect.X + 10, rect.Y + rect.Height - 15);
							// The bar starts 10 px from the box's left edge and 15 px above its
							// bottom, and runs the full scale length with a 4 px pen.
							Point endPt = new Point(pt.X + scalebar.scaleBarLength, pt.Y);

							using (Pen p = new Pen(Brushes.Black, 4))
							{
								g.DrawLine(p, pt, endPt);
							}

							g.DrawLine(Pens.Black, pt, new Point(pt.X, pt.Y - 10));
							g.DrawString("0", labelFont, Brushes.Black, Convert.ToSingle(pt.X - labelFont.Size / 2), Convert.ToSingle(pt.Y - 12 - labelFont.Height));

							for (int i = 0; i < scalebar.ArrScaleSize.Length; i++)
							{
								// Each tick sits at its ArrScaleSize offset. Its label is shifted
								// left by about half a character width per digit, so it roughly
								// centers over the tick.
								g.DrawLine(Pens.Black, new Point(pt.X + Convert.ToInt32(scalebar.ArrScaleSize[i]), pt.Y), new Point(pt.X + Convert.ToInt32(scalebar.ArrScaleSize[i]), pt.Y - 10));
								g.DrawString(Convert.ToString(scalebar.ArrScaleValue[i]), labelFont, Brushes.Black, Convert.ToSingle(pt.X + Convert.ToInt32(scalebar.ArrScaleSize[i]) - Convert.ToString(scalebar.ArrScaleValue[i]).Length * labelFont.Size / 2), Convert.ToSingle(pt.Y - 12 - labelFont.Height));
							}

							//単位
							string unit = " [" + scalebar.strUnit.Trim() + "]";
							g.DrawString(unit, labelFont, Brushes.Black, Convert.ToSingle(endPt.X + 2), Convert.ToSingle(endPt.Y - 12 - labelFont.Height));
						}
					}
				}
			}
			catch
			{
			
			}
		}

		#endregion

		#region メソッド

		/// <summary>
		/// 垂直断面・平面を作る際にコンター・背景の値を参照できるように整形する。
		/// </summary>
		// Result(計算結果テーブル)を参照して、ReceptorとResultの整合性を確認しながら、表示するソースを
		// ユーザーの選択に正しく由来した状態にする。
		private void makeGridData(int[] source_ids, int[] source_types)
		{
			// Builds the summed grids for the selected sources from the grid receptor's
			// coordinates and result rows, checking that both form a complete rectangle.
			using (DataView crd = new DataView(dsReceptor.Tables["RECEPTOR_COORDINATES"]))
			{
				crd.RowFilter = string.Format("RECEPTOR_ID = '{0}'", GridID);

				int intGridCntX;
				int intGridCntY;

				// ToTable with distinct set to true keeps one row per X value, giving the number
				// of grid columns; the next block counts the rows the same way from Y.
				using (DataTable crd_dt = crd.ToTable(true, new String[] { "X" })) //distinctにするためにDataTable要素を探査
				{
					intGridCntX = crd_dt.Rows.Count;
				}
				using (DataTable crd_dt = crd.ToTable(true, new String[] { "Y" }))
				{
					intGridCntY = crd_dt.Rows.Count;
				}

				// The grid must be a full rectangle: 3 distinct X and 4 distinct Y need exactly 12
				// coordinates. Otherwise an error is shown and the method returns without
				// allocating, leaving the previous arrays and counts.
				int intCordPosCount = intGridCntX * intGridCntY;
				if (crd.Count != intCordPosCount)
				{
					// DataViewの要素数がグリッドの面積と合わない場合、
					// 計算条件で指定したグリッド計算点が
					// 結果テーブルに含まれていないと推定できる
					MessageBoxComment.ErrorMessage("コンター描画時にエラーがありました。コンターを表示できません。");
					return;
				}

				this.gridConcOriginal = new double[intGridCntX, intGridCntY];
				this.gridDepoOriginal = new double[intGridCntX, intGridCntY];

				// The flag array is allocated on every call, so it matches the current grid and
				// selection.
				this.FlagUnEv = new bool[intGridCntX, intGridCntY];
				
				// ユーザーの指定した発生源の要素を解析して、
				// それらを線形結合した場合のグリッドデータを作る

				for (int i = 0; i < source_ids.Length; i++)
				{
					// For each selected pair, takes this grid's result rows sorted by RECEPTOR_SQ.
					// There must be exactly as many as there are coordinates.
					using (DataView rst = new DataView(dsResult.Tables["RESULT_DATA"]))
					{
						rst.RowFilter = string.Format("SOURCE_TYPE = '{0}' AND SOURCE_ID ='{1}' AND RECEPTOR_ID = '{2}'",
													   source_types[i].ToString(), source_ids[i].ToString(), GridID.ToString());

						rst.Sort = "RECEPTOR_SQ";

						if (crd.Count != rst.Count)
						{
							// crdとrstの間に齟齬がある場合、計算後に
							// 計算条件で指定したグリッド計算点が結果テーブルに
							// 含まれていないと推定できる
							MessageBoxComment.ErrorMessage("選択されているグリッド計算点が計算実行後に変更された\r\n可能性があります。コンターを表示できません。");
							// Clearing blExistGrid stops later drawing of contours, the maximum,
							// the legend and unevaluated cells.
							blExistGrid = false;
							return;
						}

						// Row n goes to x = n / GridCntY and y = n % GridCntY, with y varying
						// fastest. Example: with 4 rows per column, n = 5 lands in [1, 1].
						// SearchMaxPoint inverts this with SQ = x · 4 + y + 1 = 6.
						int intCnt = 0;
						for (int x = 0; x < intGridCntX; x++)
						{
							for (int y = 0; y < intGridCntY; y++)
							{
								// Using += adds each selected source's contribution, so the grid
								// holds the sum over the selection.
								gridConcOriginal[x, y] += Convert.ToDouble(rst[intCnt]["concentration"]);
								gridDepoOriginal[x, y] += Convert.ToDouble(rst[intCnt]["deposion_volume"]);

								if (!Convert.ToBoolean(rst[intCnt]["VALIDATION_AREA"]))
								{
									// A cell stays flagged as unevaluated if any selected source
									// marks it outside the validation area. The flags are only
									// set to true here, within the current selection.
									this.FlagUnEv[x, y] = true;
								}

								intCnt++;
							}
						}
					}

				}

				GridCntX = intGridCntX;
				GridCntY = intGridCntY;

				//全線源と全点源を対象としたとき
				if (source_ids.Length == 1 && source_types.Length == 1 && source_ids[0] == 0 && source_types[0] == 0)
				{
					// Only the single total pair (0, 0) counts as the all-sources case.
					this.blGetCMAX = true;
				}
			}
			return;
		}

		/// <summary>
		/// 背景濃度による補正済みグリッドを作る
		/// </summary>
		/// <param name="BG"></param>
		public void makeBGGrid(double BG)
		{
			//以下、生データ(grid***Original)と背景濃度による補正済みグリッド(grid***)の格納
			gridConc = new double[GridCntX, GridCntY];
			// Needs the original arrays sized GridCntX × GridCntY from makeGridData. Example: a
			// background of 20 adds 2e-8 to every cell of both grids.
			gridDepo = new double[GridCntX, GridCntY];

			for (int i = 0; i < GridCntX; i++)
			{
				for (int j = 0; j < GridCntY; j++)
				{
					this.gridConc[i, j] = this.gridConcOriginal[i, j] + BG * Math.Pow(10, -9);
					this.gridDepo[i, j] = this.gridDepoOriginal[i, j] + BG * Math.Pow(10, -9);
				}
			}

			// blExistBG follows the same rule as in makeContourGrid: true only for a background
			// above 0.
			if (0 < BG)
			{
				blExistBG = true;
			}
			else
			{
				blExistBG = false;
			}
		}

		/// <summary>
		/// 最大値とその発生位置を取得する
		/// </summary>
		/// <param name="blIsConc">濃度であるかどうか</param>
		/// <param name="blExceptBoundary">敷地境界を除外する</param>
		/// <returns>計算点(X,Y,Tag=最大値)</returns>
		private PointD getCmaxPointD(Boolean blIsConc, bool blExceptBoundary)
		{
			//描画情報が存在しているかを調べ、描画情報がない場合
			//評価外領域は除外しないものとする
			bool blExceptUnevaluatedArea = false;
			// VALIDATION_F false excludes unevaluated cells. Without a drawing-info row, every
			// cell is included.
			if (rowDrawInfo != null)
			{
				blExceptUnevaluatedArea = !Convert.ToBoolean(rowDrawInfo["VALIDATION_F"]);
			}

			// Always searches the grids without background; callers add background themselves.
			return SearchMaxPoint(blExceptBoundary,
								   blExceptUnevaluatedArea,
								   blIsConc ? gridConcOriginal : gridDepoOriginal);
		}

		/// <summary>
		/// 最大値を探査する
		/// </summary>
		/// <param name="blExceptBoundary">敷地境界を除外する</param>
		/// <param name="blExceptUnevaluatedArea">評価外領域を除外する</param>
		/// <param name="contourValues">探査対象となる空間分布データ</param>
		/// <returns></returns>
		private PointD SearchMaxPoint(bool blExceptBoundary,
									   bool blExceptUnevaluatedArea,
									   double[,] contourValues)
		{
			// Starts at (-1, -1) with Tag set to double.MinValue, which is what comes back when
			// every cell is skipped.
			PointD pdCmax = new PointD(-1, -1);
			pdCmax.Tag = double.MinValue;

			int intCntX = contourValues.GetLength(0);
			int intCntY = contourValues.GetLength(1);
			for (int i = 0; i < intCntX; i++)
			{
				for (int j = 0; j < intCntY; j++)
				{
					// 濃度データは配列で格納しているため、
					// 要素番号から計算点番号を求める
					int intReceptorSQ = i * intCntY + j + 1;

					// The SQ comes from the array index, as laid out in makeGridData. Each cell
					// runs one DataTable.Select, so the cost grows with the number of cells.
					string strExp = string.Format("RECEPTOR_ID = '{0}' AND RECEPTOR_SQ = '{1}'", this.GridID.ToString(), intReceptorSQ.ToString());
					DataRow[] drRecs = dsReceptor.Tables["RECEPTOR_COORDINATES"].Select(strExp);

					//敷地境界を除外か
					if (blExceptBoundary == true && Convert.ToBoolean(drRecs[0]["SITE_F"]) == false)
					{
						continue;
					}

					//評価領域外を除外か
					if (blExceptUnevaluatedArea == true && FlagUnEv[i, j] == true)
					{
						continue;
					}

					//最大値を求める
					if (Convert.ToDouble(pdCmax.Tag) < contourValues[i, j])
					{
						// The comparison above is strict, so on ties the first cell in x-major
						// order is kept.
						pdCmax.Tag = contourValues[i, j];
						pdCmax.X = Convert.ToDouble(drRecs[0]["x"]);
						pdCmax.Y = Convert.ToDouble(drRecs[0]["y"]);
					}
				}
			}

			return pdCmax;
		}

		/// <summary>
		/// 単位の変換値を取得する
		/// </summary>
		/// <param name="intUnitCode">単位コード</param>
		/// <returns>単位の変換値</returns>
		private double getUnitRatio(int intUnitCode)
		{
			// The returned ratio turns display units into internal ones: shown = internal / ratio,
			// and internal threshold = shown × ratio. Codes 9–11 use 1e-6, 1e-9 and 1e-12, times
			// this case's MOLAR_WEIGHT, divided by 22.4, times 273.15 / 288.15. Codes 12–15 use
			// 1e-6 to 1e-15, and other codes give 0. Example: MOLAR_WEIGHT 46 with code 9 gives
			// about 1.947e-6.
			if (9 <= intUnitCode && intUnitCode <= 11)
			{
				string strExp = string.Format("CASE_ID = '{0}'", _caseID.ToString());
				// Takes the first SIMULATION row for this case and throws if there is none.
				double dblMolar_Weight = Convert.ToDouble(dsSimulation.Tables["SIMULATION"].Select(strExp)[0]["MOLAR_WEIGHT"]);

				switch (intUnitCode)
				{
					case 9:
						return Math.Pow(10, -6) / 22.4 * dblMolar_Weight * 273.15 / 288.15;
					case 10:
						return Math.Pow(10, -9) / 22.4 * dblMolar_Weight * 273.15 / 288.15;
					case 11:
						return Math.Pow(10, -12) / 22.4 * dblMolar_Weight * 273.15 / 288.15;
				}
			}
			else
			{
				switch (intUnitCode)
				{
					case 12:
						return Math.Pow(10, -6);
					case 13:
						return Math.Pow(10, -9);
					case 14:
						return Math.Pow(10, -12);
					case 15:
						return Math.Pow(10, -15);
				}
			}

			return 0;
		}

		/// <summary>
		/// 単位ラベル文字列を取得する
		/// </summary>
		/// <param name="intUnitCode">単位コード</param>
		/// <returns>単位ラベル文字列</returns>
		public string getUnitLabel(int intUnitCode)
		{
			// Uses the same codes as getUnitRatio, and returns null for any other code.
			switch (intUnitCode)
			{
				case 9:
					return "ppm";
				case 10:
					return "ppb";
				case 11:
					return "ppt";
				case 12:
					return "mg/m3N";
				case 13:
					return "μg/m3N";
				case 14:
					return "ng/m3N";
				case 15:
					return "pg/m3N";
			}

			return null;
		}

		/// <summary>
		/// Rebuilds the unevaluated layer from the stored path without rereading data. With the map
		/// hidden, the region is filled white instead. bmpMap and path must already exist, since no
		/// exception is caught here.
		/// </summary>
		public void reMakeUnevaluateBMP(bool blShowingMap)
		{
			bmpUnEvaluate = new Bitmap(bmpMap.Width, bmpMap.Height);

			using (Graphics gEvc = Graphics.FromImage(bmpUnEvaluate))
			{
				gEvc.SetClip(path);
				if (blShowingMap)
				{
					gEvc.DrawImage(bmpMap, 0, 0, bmpMap.Width, bmpMap.Height);
				}
				else
				{
					Bitmap tmpPicFacility = new Bitmap(bmpMap.Width, bmpMap.Height);
					using (Graphics g2 = Graphics.FromImage(tmpPicFacility))
					{
						g2.FillRectangle(Brushes.White, new Rectangle(0, 0, tmpPicFacility.Width, tmpPicFacility.Height));
						gEvc.DrawImage(tmpPicFacility, 0, 0, bmpMap.Width, bmpMap.Height);
					}
				}
			}
		}

		/// <summary>
		/// 背景濃度の設定を反映させる
		/// </summary>
		/// <param name="dbBG">背景濃度の設定値</param>
		/// <param name="blBGChecked">背景濃度の設定は、コンターを表示しているか</param>
		public void ResetBGContour(double dbBG, bool blBGChecked)
		{
			// Stores the new background in the row as a pending save, then rebuilds the background
			// grids, reloads thresholds (relative levels include background when checked) and
			// redraws the background contour.
			dbBGconc = dbBG;
			//描画情報のDB格納値
			rowDrawInfo["back_ground"] = dbBGconc;

			//rowDrawInfoに代入している凡例を修正する
			makeBGGrid(dbBGconc);
			// makeBGGrid runs first because makeContourBMPBG reads gridConc and gridDepo.
			makeContourInfo(blBGChecked);
			makeContourBMPBG();
		}

		public void ResetCmaxValue(TextBox CmaxTextBox, bool blBGChecked)
		{
			// Refreshes only the text and draws no marker, using the same exclusions and unit
			// handling as makeCmaxBMP.
			if (!blExistGrid) return;

			PointD pdCmax = getCmaxPointD(Convert.ToBoolean(rowDrawInfo["CONCENTRATION_F"]), this.existBoundary);

			// The chosen unit applies to the Cmax text, matching the unit label set by
			// makeCmaxBMP.
			int intUnit = Convert.ToInt32(rowDrawInfo["UNIT"]);

			double dblUnitRatio = getUnitRatio(intUnit);
			if (dblUnitRatio == 0)
			{
				CmaxTextBox.Text = "";
				return;
			}
			double dbCmax = Convert.ToDouble(pdCmax.Tag) / dblUnitRatio;
			if (blBGChecked)
			{
				dbCmax += dbBGconc * Math.Pow(10, -9) / dblUnitRatio;
			}
			CmaxTextBox.Text = dbCmax.ToString("E3");
		}


		/// <summary>
		/// スケールバーを作成する
		/// </summary>
		/// <param name="dbScale">地図スケール</param>
		/// <param name="objectiveSize">目標長</param>
		/// <returns>スケールバー</returns>
		private ScaleBar makeScaleBar(double dbScale, int objectiveSize)
		{
			// 表示したいスケールバーの値を、階級とそれに乗算する数値で表現
			int[,] GroupNum = { { 1, 2 }, { 2, 4 }, { 5, 10 } };
			// Candidate full lengths are the last column of GroupNum (2, 4, 10) × Grade (1, 10,
			// 100) × the unit multiplier (1 for m, 1000 for km), divided by the scale to get
			// pixels. The candidate closest to objectiveSize wins, and ties keep the earliest one.
			double[] Grade = { 1, 10, 100 };
			string[] Unit = { "m", "km" };
			double[] UnitMulti = { 1, 1000 };

			double dblDifference = double.MaxValue;
			double PixLength = 0;

			int unitInd = 0;
			int groupInd = 0;
			int gradeInd = 0;

			// どれくらい選択肢の距離があるか評価
			for (int i = 0; i < UnitMulti.Length; i++)
			{
				for (int j = 0; j < Grade.Length; j++)
				{
					for (int k = 0; k < GroupNum.GetLength(0); k++)
					{
						// Example: at Scale 2 with a target of 200 px, 4 × 100 × 1 / 2 = 200 px, a
						// difference of 0.
						PixLength = GroupNum[k, GroupNum.GetLength(1) - 1] * Grade[j] * UnitMulti[i] / dbScale;

						// 目標長により近い場合
						if (Math.Abs(PixLength - objectiveSize) < dblDifference)
						{
							dblDifference = Math.Abs(PixLength - objectiveSize);
							// groupInd stores the Grade index j, and gradeInd stores the GroupNum
							// row k.
							unitInd = i;
							groupInd = j;
							gradeInd = k;
						}
					}
				}
			}

			int[] arrValue = new int[GroupNum.GetLength(1)];
			for (int i = 0; i < arrValue.Length; i++)
			{
				// The tick values are the chosen GroupNum row times the grade. Continuing the
				// example gives {200, 400} in m, placed at {100, 200} px.
				arrValue[i] = Convert.ToInt32(GroupNum[gradeInd, i] * Grade[groupInd]);
			}

			return new ScaleBar(arrValue, Unit[unitInd], UnitMulti[unitInd], dbScale);
		}

		/// <summary>
		/// 指定座標から、近似的なグリッド計算点の濃度/沈着量を取得
		/// </summary>
		/// <param name="ptD">指定座標</param>
		/// <param name="intUnitCode">単位コード</param>
		/// <returns>計算点の予測値</returns>
		public double getClosestConc(PointD ptD, int intUnitCode, bool blBGChecked)
		{
			// 濃度・沈着量情報を取得
			double[,] dbRecs = new double[gridConc.GetLength(0), gridConc.GetLength(1)];
			// The background grids are used only when background exists and is checked; otherwise
			// the original grids are used. CONCENTRATION_F picks concentration or deposition.
			// gridConc must not be null, since its size is read first.
			if (Convert.ToBoolean(this.rowDrawInfo["concentration_f"]) == true && this.blExistBG == true && blBGChecked == true)
			{
				dbRecs = this.gridConc;
			}
			else if (Convert.ToBoolean(this.rowDrawInfo["concentration_f"]) == true)
			{
				dbRecs = this.gridConcOriginal;
			}
			else if (Convert.ToBoolean(this.rowDrawInfo["concentration_f"]) == false && this.blExistBG == true && blBGChecked == true)
			{
				dbRecs = this.gridDepo;
			}
			else if (Convert.ToBoolean(this.rowDrawInfo["concentration_f"]) == false)
			{
				dbRecs = this.gridDepoOriginal;
			}

			// The point is shifted by the project origin and then measured from the grid origin.
			ptD.X += ProjectInfo.X;
			ptD.Y += ProjectInfo.Y;

			// ポインタに最も近い計算点を求める
			// マウスポインタに最も近いX座標を求める
			double dbTempX = double.MaxValue;
			int intTempI = 0;
			double WorldPointX = ptD.X - this.GridXO;
			// Steps the cell index up while the distance to i × GridDivX keeps shrinking, and at
			// the first increase takes the previous index. Example: GridDivX 10 and an offset of
			// 23 give distances 23, 13, 3, then 7, so index 2 is chosen. A point before the origin
			// stops at i = 1 and takes 0.
			for (int i = 0; i < dbRecs.GetLength(0) + 1; i++)
			{
				if (Math.Abs(WorldPointX - i * this.GridDivX) < dbTempX)
				{
					dbTempX = Math.Abs(WorldPointX - i * this.GridDivX);
				}
				else
				{
					intTempI = i - 1;
					break;
				}
			}

			//マウスポインタに最も近いY座標を求める
			double dbTempY = double.MaxValue;
			int intTempJ = 0;
			double WorldPointY = ptD.Y - this.GridYO;
			for (int i = 0; i < dbRecs.GetLength(1) + 1; i++)
			{
				if (Math.Abs(WorldPointY - i * this.GridDivY) < dbTempY)
				{
					dbTempY = Math.Abs(WorldPointY - i * this.GridDivY);
				}
				else
				{
					intTempJ = i - 1;
					break;
				}
			}

			// 指示した計算点の濃度を取得
			double dblValue;
			dblValue = dbRecs[intTempI, intTempJ];

			//単位換算
			double dblRatio = getUnitRatio(intUnitCode);
			// Converts to display units with the same ratio used by the list views.
			dblValue /= dblRatio;

			return dblValue;
		}

		#endregion


		/// <summary>
		/// コンター・凡例の表示情報の保存
		/// </summary>
		public void updateDrawInfoToDB()
		{
			// GetChanges returns null when nothing changed. Otherwise the whole dsResult is
			// submitted, and the copy of changes is disposed.
			using (DataSet dsChange = this.dsResult.GetChanges())
			{
				if (dsChange == null) return;
				ResultComponent.SubmitChangeResult(this.dsResult);
			}
		}

		/// <summary>
		/// 計算リストの出力
		/// </summary>
		/// <param name="strCase">計算ケース名</param>
		/// <param name="strResult">計算結果名</param>
		/// <param name="strSource">計算リスト出力に指定した発生源の種類</param>
		/// <param name="intProjectId">プロジェクトID</param>
		public void ResultOutput(string strCase, string strResult, string strSource, int intProjectId,string projectName = "")
		{
			int intCaseID = 0;
			string strOutputFile = null;
			string strSourceType=null;
			// The folder is ResultFolder, then the project name, then the case name.
			string strFolderPath = Path.Combine(
									Path.Combine(DALROTRA.Common.ReadSettingValue(SettingItem.ResultFolder).ToString(),projectName), // 指定されたプロジェクトのフルパスを取得
									strCase);												    // ケース名を足してディレクトリのフルパスを生成

			// When strResult contains '_', the text after the first underscore names the source
			// type. Example: "結果_点源" gives "<case>_点源_計算リスト.txt".
			int index = strResult.IndexOf('_', 0);
			int intP = 0;
			int intL = 0;

			if (index != -1)
			{
				strSourceType = strResult.Substring(index + 1);
				strOutputFile = strCase + "_" + strSourceType + "_計算リスト.txt";
			}
			else
			{
				DataSet dsSim = new DataSet();
				ResultComponent.GetSimulation(ref dsSim);
				using (DataTable dtSim = dsSim.Tables["simulation"])
				{
					using (DataTable dtParSim = dsSim.Tables["s_parameter"])
					{
						String expr = String.Format("project_id = {0} and case_name = '{1}'",
													 intProjectId.ToString(), strCase);
						// Finds the case ID by project and case name. When several rows match, the
						// last one wins; when none match, the ID stays 0.
						DataRow[] dra = dtSim.Select(expr, "");
						foreach (DataRow dr in dra)
						{
							intCaseID = Convert.ToInt32(dr["case_id"].ToString());
						}

						expr = String.Format("case_id = {0} and item = '{1}'", intCaseID.ToString(), "POINT_SOURCE");
						DataRow[] drb = dtParSim.Select(expr, "");

						intP = drb.Length;

						expr = String.Format("case_id = {0} and item = '{1}'", intCaseID.ToString(), "LINE_SOURCE");
						DataRow[] drc = dtParSim.Select(expr, "");

						intL = drc.Length;
					}
				}

				dsSim.Dispose();

				// With no point sources, line sources decide the name; with no line sources, point
				// sources decide; with neither, an error is shown. A non-empty strSource always
				// names the file directly.
				if (intP == 0)
				{
					if (intL == 0)
					{
						MessageBoxComment.ErrorMessage("発生源が指定されていません。");
						return;
					}
					else if ("".Equals(strSource))
					{
						strOutputFile = strCase + "_全線源_計算リスト.txt";
					}
					else
					{
						strOutputFile = strCase + "_" + strSource + "_計算リスト.txt";
					}
				}
				else if (intL == 0)
				{

					if ("".Equals(strSource))
					{
						strOutputFile = strCase + "_全点源_計算リスト.txt";
					}
					else
					{
						strOutputFile = strCase + "_" + strSource + "_計算リスト.txt";
					}
				}
				else if ("".Equals(strSource))
				{
					// Both kinds of source with no strSource: Yes picks 点源, No picks 線源, and
					// Cancel aborts.
					using (FormResultOutputSelect dlg = new FormResultOutputSelect())
					{
						switch (dlg.ShowDialog())
						{
							case DialogResult.Yes:
								strSourceType = "点源";
								break;

							case DialogResult.No:
								strSourceType = "線源";
								break;

							case DialogResult.Cancel:
								return;
						}
					}
					strOutputFile = strCase + "_全" + strSourceType + "_計算リスト.txt";
				}
				else
				{
					strOutputFile = strCase + "_" + strSource + "_計算リスト.txt";
				}
			}
			try
			{
				// Process.Start opens the text file with its associated application. A missing
				// file raises Win32Exception, whose message is shown.
				System.Diagnostics.Process p = Process.Start(Path.Combine(strFolderPath, strOutputFile));
			}
			catch (System.ComponentModel.Win32Exception ex)
			{
				MessageBoxComment.ErrorMessage(ex.Message);
			}
			catch (System.InvalidOperationException ex2)
			{
				MessageBoxComment.ErrorMessage(ex2.Message);
			}
			catch (Exception ex3)
			{
				MessageBoxComment.ErrorMessage(ex3.Message);
			}
		}


		/// <summary>
		/// 計算ハッシュ値から計算点を確定する
		/// </summary>
		/// <param name="caseID">計算ケースID</param>
		/// <param name="shash">計算に利用したハッシュ値</param>
		/// <param name="rhash">計算結果をハッシュ化したハッシュ値</param>
		/// <returns></returns>
		private int[] certifyID(int caseID, string shash, string rhash)
		{
			using (IDatabase db = Common.GetDbInstance())
			{
				//Resultテーブルから計算点を確認する
				List<int> RECEPTOR_IDs = new List<int>();
				// Collects the distinct receptor IDs in RESULT_DATA for this case, and then those
				// in the RECEPTOR parameters. Both lists are sorted so they can be compared
				// position by position.
				string strSQL = string.Format("SELECT distinct RECEPTOR_ID FROM RESULT_DATA WHERE CASE_ID = {0};", caseID);
				using (DataSet ds = db.SelectData(strSQL, "Table"))
				{
					foreach (DataRow dr in ds.Tables[0].Rows)
					{
						RECEPTOR_IDs.Add(Convert.ToInt32(dr[0]));
					}
				}


				List<int> receptorIDs = new List<int>();
				strSQL = string.Format("SELECT VALUE FROM S_PARAMETER WHERE ITEM = 'RECEPTOR' AND CASE_ID = {0};", caseID);
				using (System.Data.DataSet ds = db.SelectData(strSQL, "Table"))
				{
					foreach (DataRow dr in ds.Tables[0].Rows)
					{
						receptorIDs.Add(Convert.ToInt32(dr[0]));

					}
				}

				RECEPTOR_IDs.Sort();
				receptorIDs.Sort();

				//resultの計算点とparamの計算点が一致すればresultの計算点を返す
				if (RECEPTOR_IDs.Count == receptorIDs.Count)
				{
					// With equal counts, identical lists return the result IDs unchanged.
					int cnt = 0;
					for (int j = 0; j < RECEPTOR_IDs.Count; j++)
					{
						if (RECEPTOR_IDs[j] == receptorIDs[j])
						{
							cnt++;
						}
					}
					if (cnt == RECEPTOR_IDs.Count)
					{
						return RECEPTOR_IDs.ToArray();
					}
					else
					{
						//ハッシュをチェックする

						if (shash == rhash)
						{
							//グリッドかどうかをチェックする
							if (RECEPTOR_IDs.Count < 3)
							{
								//GRID = 1かどうかをチェック
								strSQL = string.Format("SELECT RECEPTOR_ID FROM RECEPTOR WHERE GRID_F = {0} AND RECEPTOR_ID IN (SELECT distinct RECEPTOR_ID FROM RESULT_DATA WHERE CASE_ID = {1});", 1, caseID);
								// With equal hashes and fewer than 3 receptors, the grid
								// receptor's ID in RESULT_DATA is rewritten to the grid receptor
								// ID from the parameters. With exactly 2, the non-grid one is
								// rewritten the same way. ExecuteScalar takes the first row of
								// each query. This writes to the database before the parameter IDs
								// are returned.
								var temp = db.ExecuteScalar(strSQL);

								strSQL = string.Format("SELECT RECEPTOR_ID FROM RECEPTOR WHERE GRID_F = {0} AND RECEPTOR_ID IN (SELECT VALUE FROM S_PARAMETER WHERE ITEM = 'RECEPTOR' AND CASE_ID = {1});", 1, caseID);
								var temp2 = db.ExecuteScalar(strSQL);

								strSQL = string.Format("UPDATE RESULT_DATA SET RECEPTOR_ID = {0} WHERE RECEPTOR_ID = {1} AND CASE_ID = {2};", temp2, temp, caseID);
								db.ExecuteNonQuery(strSQL);

								if (RECEPTOR_IDs.Count == 2)
								{
									strSQL = string.Format("SELECT RECEPTOR_ID FROM RECEPTOR WHERE GRID_F = {0} AND RECEPTOR_ID IN (SELECT distinct RECEPTOR_ID FROM RESULT_DATA WHERE CASE_ID = {1});", 0, caseID);
									temp = db.ExecuteScalar(strSQL);

									strSQL = string.Format("SELECT RECEPTOR_ID FROM RECEPTOR WHERE GRID_F = {0} AND RECEPTOR_ID IN (SELECT VALUE FROM S_PARAMETER WHERE ITEM = 'RECEPTOR' AND CASE_ID = {1});", 0, caseID);
									temp2 = db.ExecuteScalar(strSQL);

									strSQL = string.Format("UPDATE RESULT_DATA SET RECEPTOR_ID = {0} WHERE RECEPTOR_ID = {1} AND CASE_ID = {2};", temp2, temp, caseID);
									db.ExecuteNonQuery(strSQL);
								}
							}
							return receptorIDs.ToArray();
						}
						else
						{
							// Different hashes with mismatched IDs raise an exception, which the
							// constructor does not catch.
							throw new Exception("計算時に指定された計算点がないか、変更されています。");
						}
					}
				}
				else
				{
					// With different counts, an empty parameter list returns null and the
					// constructor shows its message; any other case throws.
					if (receptorIDs.Count == 0)
					{
						return null;
					}
					else
					{
						throw new Exception("計算時に指定された計算点がないか、変更されています。");
					}
				}
			}

		}

		/// <summary>
		/// 配列を比較
		/// </summary>
		/// <param name="Arr1"></param>
		/// <param name="Arr2"></param>
		/// <returns></returns>
		private bool EqualArr(int[] Arr1, int[] Arr2)
		{
			// Returns true only when both arrays have the same length and equal elements at every
			// index.
			if (Arr1.Length != Arr2.Length)
			{
				return false;
			}
			else
			{
				for (int i = 0; i < Arr1.Length; i++)
				{
					if (Arr1[i] != Arr2[i])
					{
						return false;
					}
				}

				return true;
			}
		}

		/// <summary>
		/// リソースの解放
		/// </summary>
		public void Dispose()
		{
			// Disposes and nulls each DataSet that is set, then forces a garbage collection. A
			// second call finds them null and leaves them alone.
			Dispose(true);
		}

		private void Dispose(bool disposing)
		{
			if (this.dsSimulation != null)
			{
				dsSimulation.Dispose();
				dsSimulation = null;
			}
			if (this.dsPointSrc != null)
			{
				dsPointSrc.Dispose();
				dsPointSrc = null;
			}
			if (this.dsLineSrc != null)
			{
				dsLineSrc.Dispose();
				dsLineSrc = null;
			}
			if (this.dsBuilding != null)
			{
				dsBuilding.Dispose();
				dsBuilding = null;
			}
			if (this.dsReceptor != null)
			{
				dsReceptor.Dispose();
				dsReceptor = null;
			}
			if (this.dsResult != null)
			{
				dsResult.Dispose();
				dsResult = null;
			}
			if (this.dsUnit != null)
			{
				dsUnit.Dispose();
				dsUnit = null;
			}
			if (this.dsPattern != null)
			{
				dsPattern.Dispose();
				dsPattern = null;
			}

			System.GC.Collect();
		}
		#region スケールバー
		/// <summary>
		/// スケールバー情報
		/// </summary>
		public struct ScaleBar
		{
			#region メンバ変数

			/// <summary>
			/// スケールバーに表示する数値の配列
			/// </summary>
			private int[] arrScaleValue;

			/// <summary>
			/// スケールバーの表示長さの配列
			/// </summary>
			private double[] arrScaleSize;

			/// <summary>
			/// 地図スケール
			/// </summary>
			private double dbscale;

			/// <summary>
			/// 数値に見合った長さのスケールバーの長さ
			/// </summary>
			private int scalebarlength;

			/// <summary>
			/// スケールバーの単位
			/// </summary>
			private String strunit;

			/// <summary>
			/// 単位の定数
			/// </summary>
			/// 地図上を1として、スケール値だけ乗じることで実寸になる
			private double dbunit;
			#endregion
			/// <summary>
			/// DALROTRA.ResultView_Component.ScaleBar 構造体のインスタンスを初期化します。
			/// </summary>
			/// <param name="ArrScaleVal"></param>
			/// <param name="strUnit"></param>
			/// <param name="dbUnitMulti"></param>
			/// <param name="scale"></param>
			public ScaleBar(int[] ArrScaleVal,
							 string strUnit,
							 double dbUnitMulti,
							 double scale)
			{
				// Pixel lengths are value / scale × unit multiplier. Example: values {2, 4} in km
				// at Scale 20 give 2 / 20 × 1000 = 100 px and 200 px.
				arrScaleValue = ArrScaleVal;
				strunit = strUnit;
				dbunit = dbUnitMulti;
				dbscale = scale;

				arrScaleSize = new double[arrScaleValue.Length];
				for (int i = 0; i < arrScaleValue.Length; i++)
				{
					arrScaleSize[i] = (arrScaleValue[i] / scale) * dbunit;
				}

				// The bar length is the last pixel length rounded, so ArrScaleVal must not be
				// empty.
				scalebarlength = Convert.ToInt32(arrScaleSize[arrScaleSize.Length - 1]);
			}

			#region プロパティ
			/// <summary>
			/// スケールバーの表示数値の配列
			/// </summary>
			public int[] ArrScaleValue
			{
				get
				{
					return arrScaleValue;
				}
			}

			/// <summary>
			/// スケールバーの単位
			/// </summary>
			public String strUnit
			{
				get
				{
					return strunit;
				}
			}

			/// <summary>
			/// スケールバーの単位ファクター
			/// </summary>
			public double dbUnitMulti
			{
				get
				{
					return dbunit;
				}
			}

			/// <summary>
			/// スケールバーの表示をされたときの長さの配列
			/// </summary>
			public double[] ArrScaleSize
			{
				get
				{
					return arrScaleSize;
				}
			}

			/// <summary>
			/// スケールバーの表示位置決めのために
			/// 地図上を1と置き換えて、スケールバーの表現の妥当性を間接的に調査するのでメンバ変数ではあるけど保持
			/// </summary>
			public int scaleBarLength
			{
				// makeScaleBMP uses this to size the box and to place the bar's end and the unit
				// text.
				get
				{
					return scalebarlength;
				}
			}
			#endregion
		}
		#endregion
	}
}
