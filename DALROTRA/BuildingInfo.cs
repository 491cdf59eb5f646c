using System;
using System.Data;
using System.Windows.Forms;

using System.Collections.Generic;

namespace DALROTRA
{
	/// <summary>
	/// Holds one project's BUILDING and BUILDING_COORDINATES rows in static DataSets shared by
	/// every caller, so ReadBuildingData must run before the other methods, which read or edit
	/// those cached rows.
	/// </summary>
	public class BuildingInfo
	{
		private static DataSet _dsBuilding;
		private static DataSet _dsCoordinate;

		/// <summary>
		/// SELECT texts from the last ReadBuildingData call; SetBuildingData passes them back to
		/// UpdateDBTable when saving each DataSet.
		/// </summary>
		private static string _query1;
		private static string _query2;
		// 指定プロジェクトの建屋座標データを読み込む
		public static void ReadBuildingData(int projectID)
		{
			// クリア
			if(_dsBuilding != null)
			{
				// Clearing the old DataSets before the reload drops any rows from a previous
				// project, including edits not yet saved.
				_dsBuilding.Clear();
			}
			if(_dsCoordinate != null)
			{
				_dsCoordinate.Clear();
			}

			using(IDatabase db = Common.GetDbInstance())
			{
				string cmd = string.Format("SELECT * FROM BUILDING WHERE PROJECT_ID = {0}", projectID);
				//BUILDINGテーブル
				_dsBuilding = db.SelectData(cmd, "Table");
				_query1 = cmd;
				_dsBuilding.Tables[0].TableName = "BUILDING";

				//指定プロジェクトに登録されているBUILDING_IDの配列
				int[] param = Common.GetRegisteredIDs(_dsBuilding.Tables[0], "BUILDING_ID");

				//BUILDING_COORDINATESテーブル
				string wstring = string.Format("WHERE BUILDING_ID {0}", Common.Array2StringID(param));
				cmd = string.Format("SELECT * FROM BUILDING_COORDINATES {0}", wstring);
				_dsCoordinate = db.SelectData(cmd, "Table");
				_query2 = cmd;
				// Naming the tables matches the names of the database tables; callers still reach
				// them through Tables[0].
				_dsCoordinate.Tables[0].TableName = "BUILDING_COORDINATES";
			}
		}

		/// <summary>
		/// DBから取得した建屋IDの配列を返す
		/// </summary>
		/// <returns></returns>
		public static int[] GetBuildingIDs()
		{
			List<int> buildingIDs = new List<int>();
			// Before any ReadBuildingData call this returns an empty array instead of failing.
			if(_dsBuilding == null)
			{
				return buildingIDs.ToArray();
			}

			foreach(DataRow row in _dsBuilding.Tables[0].Rows)
			{
				int bid = Convert.ToInt32(row["BUILDING_ID"]);
				buildingIDs.Add(bid);
			}
			return buildingIDs.ToArray();
		}

		/// <summary>
		/// DBから取得した建屋の座標データを返す
		/// </summary>
		/// <param name="bid"></param>
		/// <returns></returns>
		public static DataRow[] GetCoordinates(int bid)
		{
			string filter = string.Format("BUILDING_ID = {0}", bid);
			// Rows come back sorted by BUILDING_SQ, the order in which SetBuildingData numbered
			// the points.
			return  _dsCoordinate.Tables[0].Select(filter, "BUILDING_SQ");
		}
		/// <summary>
		/// 指定された建屋IDが建屋か防波堤か判定する
		/// </summary>
		/// <param name="bid"></param>
		/// <returns></returns>
		public static bool IsBuilding(int bid)
		{
			string filter = string.Format("BUILDING_ID = {0}", bid);
			DataRow[] coord = _dsBuilding.Tables[0].Select(filter);
			// Only a positive BUILDING_HEIGHT counts as a building, so a height of 0 returns
			// false. The first matching row decides, and an ID with no row makes coord[0] throw.
			return (0.0 < Convert.ToDouble(coord[0]["BUILDING_HEIGHT"].ToString()));
		}

		/// <summary>
		/// 建屋情報、座標情報をDBに登録、更新する
		/// </summary>
		/// <param name="id">建屋ID。新規登録の場合は-1</param>
		/// <param name="name"></param>
		/// <param name="height"></param>
		/// <param name="width"></param>
		/// <param name="coordinate"></param>
		public static void SetBuildingData(int id, string name, double height, double width, PointD[] coordinate, PointD[] rect)
		{
			DataRow drow;
			// bid is used only when id is -1; an existing record keeps its own id.
			int bid = -1;
			if(id == -1)
			{
				//新規登録
				drow = _dsBuilding.Tables[0].NewRow();

				// The next ID is the largest BUILDING_ID in BUILDING_COORDINATES plus one: with a
				// maximum of 7, the new building gets 8. With no rows, MAX returns DBNull and the
				// ID starts at 1.
				string query = "SELECT MAX(BUILDING_ID) FROM BUILDING_COORDINATES";
				using(IDatabase db = Common.GetDbInstance())
				{
					//一番大きい値を取得する。
					object result = db.ExecuteScalar(query);
					//NULLの場合には、「1」とする。
					bid = result.Equals(DBNull.Value) ? 1 : Convert.ToInt32(result) + 1;//一番大きい値に「+1」
					drow["BUILDING_ID"] = bid;
				}

				drow["PROJECT_ID"] = ProjectInfo.ProjectID;
				drow["BUILDING_NAME"] = name;
				drow["BUILDING_HEIGHT"] = height;
				drow["BUILDING_WIDTH"] = width;
				drow["UPDATE_DATE"] = System.DateTime.Now.ToLocalTime().ToString("yyyy/MM/dd HH:mm:ss");
				_dsBuilding.Tables[0].Rows.Add(drow);	//建屋データ
			}
			else
			{
				//既存データの更新
				string filter = string.Format("BUILDING_ID = {0}", id);
				DataRow[] rows = _dsBuilding.Tables[0].Select(filter);
				// An unknown id throws before any row is changed.
				if(rows.Length == 0)
				{
					throw new Exception("指定された建屋IDのレコードが見つかりません。");
				}
				drow = rows[0];
				drow["PROJECT_ID"] = ProjectInfo.ProjectID;
				drow["BUILDING_NAME"] = name;
				drow["BUILDING_HEIGHT"] = height;
				drow["BUILDING_WIDTH"] = width;
				drow["UPDATE_DATE"] = System.DateTime.Now.ToLocalTime();
			}
			// 変更対象の建屋データを削除する
			if(0 < id)
			{
				// Every cached coordinate row of an existing building is marked deleted, so the
				// new point lists replace the old ones rather than being added to them.
				string filter = string.Format("BUILDING_ID = {0}", id);
				DataRow[] rows = _dsCoordinate.Tables[0].Select(filter);
				foreach(DataRow row in rows)
				{
					if(row.RowState != DataRowState.Deleted)
						row.Delete();
				}
			}
			// 建屋座標を登録する
			int sq = 1;
			foreach(PointD pt in coordinate)
			{
				drow = _dsCoordinate.Tables[0].NewRow();
				drow["BUILDING_ID"] = (id == -1) ? bid : id;
				drow["BUILDING_SQ"] = sq;
				drow["CONVERT_F"] = false;
				drow["X"] = pt.X;
				drow["Y"] = pt.Y;
				drow["UPDATE_DATE"] = System.DateTime.Now.ToLocalTime().ToString("yyyy/MM/dd HH:mm:ss");
				_dsCoordinate.Tables[0].Rows.Add(drow);
				sq++;
			}
			// Breakwater rows are written only when width is positive. They restart at BUILDING_SQ
			// 1 and are told apart from the outline points by CONVERT_F = true.
			if(0.0 < width)
			{
				//防波堤座標が登録されている場合
				sq = 1;
				foreach(PointD pt in rect)
				{
					drow = _dsCoordinate.Tables[0].NewRow();
					drow["BUILDING_ID"] = (id == -1) ? bid : id;
					drow["BUILDING_SQ"] = sq;
					drow["CONVERT_F"] = true;
					drow["X"] = pt.X;
					drow["Y"] = pt.Y;
					drow["UPDATE_DATE"] = System.DateTime.Now.ToLocalTime().ToString("yyyy/MM/dd HH:mm:ss");
					_dsCoordinate.Tables[0].Rows.Add(drow);
					sq++;
				}
			}

			// データベースへ保存する
			using(IDatabase db = Common.GetDbInstance())
			{
				// データ追加後、データベースの更新を行う。
				if(_dsBuilding.HasChanges())
				{
					db.UpdateDBTable(_query1, _dsBuilding);
				}
				if(_dsCoordinate.HasChanges())
				{
					db.UpdateDBTable(_query2, _dsCoordinate);
				}
			}
		}

		/// <summary>
		/// 指定された建屋IDの情報（DataBase):Dataset.Tablesのレコードを返す
		/// </summary>
		/// <param name="bid"></param>
		/// <returns></returns>
		public static DataRow GetBuildingInfo(int bid)
		{
			string filter = string.Format("BUILDING_ID = {0}", bid);
			DataRow[] rows = _dsBuilding.Tables[0].Select(filter);
			if(rows.Length == 0)
			{
				// An ID missing from the cached BUILDING rows throws instead of returning null.
				throw new Exception("致命的なエラー。指定されたBuilding_IDのデータが取得できませんでした。");
			}
			return rows[0];
		}
	}

}
