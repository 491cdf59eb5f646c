/*
 * Builds grids of calculation points between an origin and a far corner, optionally tagging each
 * point with an altitude. SetAltitudeData fills the static Altitude array from
 * RECEPTOR_COORDINATES in RECEPTOR_SQ order when the receptor's ALTITUDE_F flag is set. Both
 * GetGridPoints overloads then put Altitude[k] on the k-th point only when the counts match
 * exactly, and clear Altitude otherwise. SetAltitudeData must therefore run before the grid is
 * built, and the stored altitudes must follow the grid's order, with X in the outer loop and Y in
 * the inner loop.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;

namespace DALROTRA
{
    public class ReceptorComponent
    {
        public static Point[] GridPixcelPoints { get; set; }

        public static string[] Altitude { get; set; }

        public static void SetAltitudeData(int receptorID)
        {
            using (var db = Common.GetDbInstance(null))
            {
                string query = $"SELECT * FROM RECEPTOR WHERE RECEPTOR_ID = {receptorID};";
                var dsrec = db.SelectData(query, "Table");
                // When there is no matching receptor row, or more than one, Altitude keeps
                // whatever it held before.
                if (dsrec.Tables[0].Rows.Count != 1)
                {
                    return ;
                }

                var altFlag = dsrec.Tables[0].Rows[0]["ALTITUDE_F"];
                // A null or false flag also leaves the previous Altitude in place.
                if ((altFlag != DBNull.Value) && (Convert.ToBoolean(altFlag)))
                {
                    List<string> altitudeList = new List<string>();
                    query = $"SELECT * FROM RECEPTOR_COORDINATES WHERE RECEPTOR_ID = {receptorID} ORDER BY RECEPTOR_SQ;";
                    dsrec = db.SelectData(query, "Table");
                    foreach (DataRow row in dsrec.Tables[0].Rows)
                    {
                        altitudeList.Add(row["ALTITUDE"].ToString());
                    }
                    Altitude = altitudeList.ToArray();
                }
            }
        }

        public static PointD[] GetGridPoints(PointD origin, PointD area, int xn, int yn)
        {
            var pointList = new List<PointD>();
            try
            {

                // The step is the span divided by the division count. For example, an origin X of
                // 0, an area X of 100 and an xn of 4 give a step of 25 and columns at 0, 25, 50,
                // 75 and 100, which is xn+1 columns.
                double xd = (area.X - origin.X) / (Convert.ToDouble(xn));
                double yd = (area.Y - origin.Y) / (Convert.ToDouble(yn));

                var point = new PointD();

                // The index of point (i, j) is i*(yn+1)+j. For example, xn=2 and yn=1 give 6
                // points, and (i=1, j=0) sits at index 2.
                for (int i = 0; i < (xn + 1); i++)
                {
                    for (int j = 0; j < (yn + 1); j++)
                    {
                        point.X = origin.X + xd * (double)i;
                        point.Y = origin.Y + yd * (double)j;
                        pointList.Add(point);
                    }
                }
                // On a count mismatch Altitude is cleared, so a later grid cannot pick up
                // altitudes that belong to another receptor.
                if ((Altitude != null) && (Altitude.Length == pointList.Count))
                {
                    {
                        PointD xy;
                        for (int j = 0; j < pointList.Count; j++)
                        {
                            xy = pointList[j];
                            xy.Tag = Convert.ToDouble(Altitude[j]);
                            pointList[j] = xy;
                        }
                    }
                }
                else
                {
                    Altitude = null;
                }
            }
            catch (OutOfMemoryException)
            {
                MessageBoxComment.ErrorMessage("グリッド計算点が多すぎます。グリッド範囲を小さくするか、グリッド間隔を大きくして下さい。");
            }
            catch (Exception exception)
            {
                Common.WriteExceptionLog(exception);
                throw;
            }

            return pointList.ToArray();
        }

        public static PointD[] GetGridPoints(PointD origin, PointD area, double xd, double yd)
        {
            var pointList = new List<PointD>();
            try
            {
                // The far edge is included only when the steps land on it. For example, an origin
                // of 0, an area of 10 and a step of 3 give 0, 3, 6 and 9.
                for (double i = origin.X; i <= area.X; i += xd)
                {
                    for (double j = origin.Y; j <= area.Y; j += yd)
                    {
                        pointList.Add(new PointD(i, j));
                    }
                }
                if ((Altitude != null) && (Altitude.Length == pointList.Count))
                {
                    {
                        PointD pd;
                        for (var k = 0; (k < pointList.Count); k += 1)
                        {
                            pd = pointList[k];
                            pd.Tag = Convert.ToDouble(Altitude[k]);
                            pointList[k] = pd;
                        }
                    }
                }
                else
                {
                    Altitude = null;
                }
            }
            catch (OutOfMemoryException)
            {
                MessageBoxComment.ErrorMessage("グリッド計算点が多すぎます。グリッド範囲を小さくするか、グリッド間隔を大きくして下さい。");
            }
            catch (Exception exception)
            {
                Common.WriteExceptionLog(exception);
                throw;
            }

            return pointList.ToArray();
        }

        public static DataSet ds;
        public static Dictionary<string, string> queries;
        public static int ProjectID, CaseID, ReceptorID;
    }
}
