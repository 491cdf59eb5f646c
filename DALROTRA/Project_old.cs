/*
 * Keeps one PROJECT row in a static DataSet. ReadProjectData loads it by the selected project ID
 * and must run first; the image methods then edit MAP_IMAGE in that row, and UpdateProjectData
 * writes the DataSet back with the same stored query.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;


namespace DALROTRA
{
	public class Project_old{

		public static DataSet ds;
		public static double scale = 0;

		public static void ReadProjectData(){
			// A missing or non-integer setting throws here, before any query runs.
			if (!int.TryParse(Common.ReadSettingValue(SettingItem.SelectedProjectID, null).ToString(), out _pid))
			{
				throw new ArgumentOutOfRangeException("PROJECT_ID", "Out of range");
			}

			_query = $"SELECT * FROM PROJECT WHERE PROJECT_ID = {_pid}";

			using (var db = Common.GetDbInstance(null))
			{
				ds = db.SelectData(_query, "Table");
				if (ds.Tables[0].Rows.Count == 0)
				{
					throw new ArgumentOutOfRangeException("PROJECT_ID", "Out of range.");
				}

				// A null or non-numeric SCALE leaves scale at 0.
				if (!double.TryParse(ds.Tables[0].Rows[0]["SCALE"].ToString(), out scale))
				{
					scale = 0;
				}		
			}
		}

		public static void UpdateProjectData(){
			using (var db = Common.GetDbInstance(null))
			{
				// _query is the SELECT from the last ReadProjectData, which is used to write the
				// changed row back.
				db.UpdateDBTable(_query, ds);
			}
		}


		public static void SetImageData(Image img){
			if (img != null){
				using (MemoryStream ms = new MemoryStream()){
					img.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
					// The image is always stored as JPEG, whatever format it was loaded from.
					ds.Tables[0].Rows[0]["MAP_IMAGE"] = ms.ToArray();
				}
				// UPDATE_DATE changes only when an image was actually stored.
				UpdateUpdatedDate();
			}
		}

		public static void SetImageData(string path){
			Image img = Image.FromFile(path);
			// Indexed-palette images are converted to 24 bits before they are saved.
			if ((img.PixelFormat & PixelFormat.Indexed) == PixelFormat.Indexed){
				img = ConvertPixelMeter.SaveImageAs24bits(img);
			}
			SetImageData(img);
		}

		public static Image ReadImageData() {
			ImageConverter imgconv = new ImageConverter();
			return (Image)imgconv.ConvertFrom(ds.Tables[0].Rows[0]["MAP_IMAGE"]);
		}

		private static void UpdateUpdatedDate() {
			// The "/" in a custom format string becomes the current culture's date separator.
			ds.Tables[0].Rows[0]["UPDATE_DATE"] = DateTime.Now.ToLocalTime().ToString("yyyy/MM/dd HH:mm:ss");
		}

		private static string _query = "";

		private static int _pid;
	}
}
