/*
 * Keeps the selected PROJECT row in a static DataSet and exposes its columns as static properties.
 * ReadProjectData resets the cached state first. It stops early when the PROJECT table is empty or
 * the saved ID is -1; otherwise it loads that row, sets ExistProject and decodes MapImage. Every
 * column accessor reads Rows[0] directly, so it needs a load that left ExistProject true. Edits to
 * the properties stay in the DataSet until UpdateProjectData writes them back through _query.
 * SetMapImage stores the image as JPEG bytes together with its pixel size, and GetMapImage turns
 * those bytes back into an image.
 */
using System;
using System.Data;
using System.Drawing;

namespace DALROTRA
{
    /// <summary>
    /// プロジェクト情報
    /// </summary>
    public class ProjectInfo
    {
        private static DataSet ds = null;
        private static string _query = string.Empty;
        /// <summary>
        /// Reset to -999 before each read, and overwritten by the parsed setting.
        /// </summary>
        private static int _projectID = -999;

        /// <summary>
        /// ds is emptied but not discarded, so after a reset the Rows[0] accessors find no row
        /// until the next successful load.
        /// </summary>
        private static void InitializeComponent()
        {
            if(ds != null) ds.Clear();
            _query = string.Empty;
            _projectID = -999;
            ExistProject = false;
            MapImage = null;
        }

        /// <summary>
        /// プロジェクトデータを読み込みを行う
        /// </summary>
        public static void ReadProjectData()
        {
            // Running the reset first means any early return leaves ExistProject false and
            // MapImage null, not values from an earlier project.
            InitializeComponent();

            using (var dbKeisan = Common.GetDbInstance())
            {
                var recordCount = Convert.ToInt32(dbKeisan.ExecuteScalar("SELECT count(*) FROM PROJECT").ToString());
                // With an empty PROJECT table, ExistProject stays false and no row is
                // loaded.
                if (recordCount == 0)
                {
                    //Project は存在しない
                    return;
                }
            }

            // The setting value is read as text. A value that is not an integer throws, and a
            // failed parse leaves _projectID at 0.
            if(int.TryParse(Common.ReadSettingValue(SettingItem.SelectedProjectID).ToString(), out _projectID) == false)
            {
                throw new ArgumentOutOfRangeException("PROJECT_ID", "Out of range");
            }
            // -1 is the "no project selected" value; the write at the branch below also stores it.
            if(_projectID == -1)
            {
                //Project は存在しない
                return;
            }

            _query = string.Format("SELECT * FROM PROJECT WHERE PROJECT_ID = {0}", _projectID);

            using (var dbKeisan = Common.GetDbInstance())
            {
                ds = dbKeisan.SelectData(_query, "Table");
                ds.Tables[0].TableName = "PROJECT";

                //IDが存在しない場合
                if (ds.Tables[0].Rows.Count == 0)
                {
                    Common.WriteSettingValue(SettingItem.SelectedProjectID, -1, false);
                    ExistProject = false;
                    return;
                }

                ExistProject = true;

                MapImage = GetMapImage();
            }
        }

        /// <summary>
        /// プロジェクトデータの更新を行う
        /// </summary>
        public static void UpdateProjectData()
        {
            using (var dbKeisan = Common.GetDbInstance())
            {
                // UPDATE_DATE is stamped only when something else changed, so an unchanged project
                // is not rewritten.
                if (ds.HasChanges())
                {
                    ds.Tables[0].Rows[0]["UPDATE_DATE"] = DateTime.Now.ToLocalTime().ToString("yyyy/MM/dd HH:mm:ss");
                    dbKeisan.UpdateDBTable(_query, ds);
                }
            }
        }

        /// <summary>
        /// プロジェクトが存在するかどうか
        /// </summary>
        public static bool ExistProject { get; set; }

        /// <summary>
        /// プロジェクトIDの取得
        /// </summary>
        public static int ProjectID
        {
            // Unlike ProjectName, this getter has no empty-table guard and throws when no row is
            // loaded.
            get { return Convert.ToInt32(ds.Tables[0].Rows[0]["PROJECT_ID"]); }
            set { ds.Tables[0].Rows[0]["PROJECT_ID"] = value; }
        }

        /// <summary>
        /// プロジェクト名の取得
        /// </summary>
        public static string ProjectName
        {
            get
            {
                if (ds.Tables[0].Rows.Count == 0) return string.Empty;
                return ds.Tables[0].Rows[0]["PROJECT_NAME"].ToString();
            }
            set { ds.Tables[0].Rows[0]["PROJECT_NAME"] = value; }
        }

        /// <summary>
        /// 保存時の地図のピクセル数（幅）
        /// </summary>
        public static int MapWidth
        {
            get
            {
                int width;
                // A DBNull column becomes an empty string, fails TryParse, and gives 0. The other
                // parsed properties below follow the same pattern.
                if (int.TryParse(ds.Tables[0].Rows[0]["MAP_WIDTH"].ToString(), out width) == false) return 0;
                return width;
            }
            set { ds.Tables[0].Rows[0]["MAP_WIDTH"] = (int)value; }
        }

        /// <summary>
        /// 保存時の地図のピクセル数（高さ）
        /// </summary>
        public static int MapHeight
        {
            get
            {
                int height;
                if (int.TryParse(ds.Tables[0].Rows[0]["MAP_HEIGHT"].ToString(), out height) == false) return 0;
                return height;
            }
            set { ds.Tables[0].Rows[0]["MAP_HEIGHT"] = (int)value; }
        }

        /// <summary>
        /// スケールテキストのオン／オフ
        /// </summary>
        public static bool ScaleFlag
        {
            get
            {
                bool flag;
                // bool.TryParse accepts "True"/"False" text, so a DBNull or any other value reads
                // as false.
                if (bool.TryParse(ds.Tables[0].Rows[0]["SCALE_F"].ToString(), out flag) == false) return false;
                return flag;
            }
            set { ds.Tables[0].Rows[0]["SCALE_F"] = (bool)value; }
        }

        public static int Dpi
        {
            get
            {
                int dpi;
                // Same pattern: DBNull or non-numeric text gives 0.
                if (int.TryParse(ds.Tables[0].Rows[0]["DPI"].ToString(), out dpi) == false) return 0;
                return dpi;
            }
            set { ds.Tables[0].Rows[0]["DPI"] = (int)value; }
        }

        /// <summary>
        /// 縮尺1／　ここで使う縮尺は、作図であって、DPI=保存地図範囲
        /// </summary>
        public static int MapScale
        {
            get
            {
                int scale;
                if (int.TryParse(ds.Tables[0].Rows[0]["MAP_SCALE"].ToString(), out scale) == false) return 0;
                return scale;
            }
            set { ds.Tables[0].Rows[0]["MAP_SCALE"] = (int)value; }
        }

        /// <summary>
        /// 保存地図x minimum　度
        /// </summary>
        public static double X
        {
            get { return Convert.ToDouble(ds.Tables[0].Rows[0]["X"]); }
            set { ds.Tables[0].Rows[0]["X"] = (double)value; }
        }

        /// <summary>
        /// 保存地図y minimum　度
        /// </summary>
        public static double Y
        {
            get { return Convert.ToDouble(ds.Tables[0].Rows[0]["Y"]); }
            set { ds.Tables[0].Rows[0]["Y"] = (double)value; }
        }

        /// <summary>
        /// ここで使っている Width、Height　保存地図範囲 Width, Height　度
        /// </summary>
        public static double Width
        {
            get { return Convert.ToDouble(ds.Tables[0].Rows[0]["WIDTH"]); }
            set { ds.Tables[0].Rows[0]["WIDTH"] = (double)value; }
        }

        /// <summary>
        /// ここで使っている Width、Height　保存地図範囲 Width, Height　度
        /// </summary>
        public static double Height
        {
            get { return Convert.ToDouble(ds.Tables[0].Rows[0]["HEIGHT"]); }
            set { ds.Tables[0].Rows[0]["HEIGHT"] = (double)value; }
        }

        /// <summary>
        /// メートル／ピクセルの比
        /// </summary>
        public static double Scale
        {
            get
            {
                double scale;
                // Parsing uses the current culture. Null or unparsable text gives 0.0.
                if (double.TryParse(ds.Tables[0].Rows[0]["SCALE"].ToString(), out scale) == false) scale = 0.0;
                return scale;
            }
            set { ds.Tables[0].Rows[0]["SCALE"] = (double)value; }
        }

        /// <summary>
        /// 地図画像
        /// </summary>
        public static object MapImage { get; set; }

        /// <summary>
        /// 作図背景の高さ
        /// </summary>
        public static int CurrentMapHeight { get; set; }

        /// <summary>
        /// データベースから地図イメージを取得する
        /// </summary>
        /// <returns>map image</returns>
        public static object GetMapImage()
        {
            // A project without a stored image gives null, and ReadProjectData stores that in
            // MapImage.
            if (ds.Tables[0].Rows[0]["MAP_IMAGE"] == DBNull.Value) return null;

            object image = null;
            try
            {
                // ImageConverter builds an Image from the stored byte array.
                ImageConverter ic = new ImageConverter();
                byte[] img = (byte[])ds.Tables[0].Rows[0]["MAP_IMAGE"];
                image = ic.ConvertFrom(img);
            }
            catch (Exception ex)
            {
                // A decoding failure is shown to the user and the method still returns null.
                MessageBoxComment.ErrorMessage(ex.Message);
            }
            return image;
        }

        /// <summary>
        /// データベースに地図イメージをセットする
        /// </summary>
        /// <param name="mapImage">map image</param>
        public static void SetMapImage(System.Drawing.Image mapImage)
        {
            try
            {
                //Indexが付いていると取得時にイメージの色が暗くなる
                if ((mapImage.PixelFormat & System.Drawing.Imaging.PixelFormat.Indexed) == System.Drawing.Imaging.PixelFormat.Indexed)
                {
                    // Replacing the image with a 24-bit copy before encoding keeps indexed-palette
                    // images from being saved through that path.
                    mapImage = ConvertPixelMeter.SaveImageAs24bits(mapImage);
                }

                using (var ms = new System.IO.MemoryStream())
                {
                    // JPEG is lossy, so the stored image is not a bit-exact copy of the input.
                    mapImage.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                    ds.Tables[0].Rows[0]["MAP_IMAGE"] = (byte[])ms.ToArray();
                    // The recorded size is that of the image actually encoded, after any 24-bit
                    // conversion.
                    MapWidth = mapImage.Width;
                    MapHeight = mapImage.Height;
                }
            }
            catch (Exception ex)
            {
                Common.WriteExceptionLog(ex);
                // Clearing the column makes GetMapImage return null later. MapWidth and MapHeight
                // keep their earlier values if the failure came before they were set.
                ds.Tables[0].Rows[0]["MAP_IMAGE"] = DBNull.Value;
            }
        }
    }
}
