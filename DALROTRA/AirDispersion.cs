/*
 * Holds record structs for buildings and boundaries, sources, receptors and simulation settings, a
 * tracer that draws threshold contours on a 2D grid, and helpers for pixel/meter conversion and
 * image bytes. assignData copies the grid and starts an empty ring set. rawContour(h) classifies a
 * doubled-resolution mask against h and calls search for each untraced boundary start; search
 * walks the mask and appends interpolated crossing records to rings in the shared static contour.
 * getRingsCount, getPlotCount and getCoordinates then read those rings, interpolating every record
 * at the last threshold, and flushMemory empties them. All tracer state is static, so assignData
 * must precede rawContour, and rawContour must precede the getters. isHill classifies a closed
 * point list by the sign of its area.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using MySql.Data.MySqlClient;
using System.Drawing;
using System.Security.Cryptography;

namespace DALROTRA
{
    #region 構造体
    /// <summary>
    /// 建物、境界線情報
    /// </summary>
    struct BuildingBoundaryInfo
    {
        /// <summary>
        /// ID
        /// </summary>
        public int ID;
        /// <summary>
        /// 種類（0:建物,1:境界線）
        /// </summary>
        public int Type;
        /// <summary>
        /// 名称
        /// </summary>
        public string Name;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="id"></param>
        /// <param name="type"></param>
        /// <param name="name"></param>
        public BuildingBoundaryInfo(int id, int type, string name)
        {
            // Copies the three arguments as given; no range check is made on type, so values other
            // than those listed in the Type summary are kept as they are.
            ID = id;
            Type = type;
            Name = name;
        }
    }

    /// <summary>
    /// 発生源情報
    /// </summary>
    struct SourceInfo
    {
        /// <summary>
        /// ID
        /// </summary>
        public int ID;
        /// <summary>
        /// 種類(0:標準、1:道路、2:MatLAB)
        /// </summary>
        public int Type;
        /// <summary>
        /// 名称
        /// </summary>
        public string Name;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="id"></param>
        /// <param name="type"></param>
        /// <param name="name"></param>
        public SourceInfo(int id, int type, string name)
        {
            // As in BuildingBoundaryInfo, the arguments are stored without any validation.
            ID = id;
            Type = type;
            Name = name;
        }
    }

    /// <summary>
    /// 受容点情報
    /// </summary>
    struct ReceptorInfo
    {
        /// <summary>
        /// ID
        /// </summary>
        public int ID;
        /// <summary>
        /// 種類(0:等値線、1:MatLAB)
        /// </summary>
        public int Type;
        /// <summary>
        /// 名称
        /// </summary>
        public string Name;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="id"></param>
        /// <param name="type"></param>
        /// <param name="name"></param>
        public ReceptorInfo(int id, int type, string name)
        {
            // Stored without validation, like the other two info structs.
            ID = id;
            Type = type;
            Name = name;
        }
    }

    /// <summary>
    /// シミュレーション情報
    /// </summary>
    struct SimulationInfo
    {
        /// <summary>
        /// 解析対象物質設定ID
        /// </summary>
        public int CaseID;

        /// <summary>
        /// 解析対象物質設定名
        /// </summary>
        public string CaseName;

        /// <summary>
        /// 解析対象物質設定CASE
        /// </summary>
        public bool TermFlg;

        /// <summary>
        /// 相談対象物質
        /// </summary>
        public string ChemicalName;

        /// <summary>
        /// 分子量
        /// </summary>
        public double MolarWeight;

        /// <summary>
        /// 変形flags
        /// </summary>
        public bool AspectFlg;

        /// <summary>
        /// 沈着速度
        /// </summary>
        public double Dmc;

        /// <summary>
        /// 設定ハッシュ値
        /// </summary>
        public string SettingHash;

        /// <summary>
        /// 結果ハッシュ値
        /// </summary>
        public string ResultHash;

        /// <summary>
        /// 解析結果出力リスト
        /// </summary>
        public int OutputList;

        /// <summary>
        /// シミュレーション条件(ランダムウォークの粒子数)
        /// </summary>
        public int Random;

        /// <summary>
        /// 最小統計数
        /// </summary>
        public int MinInteration;

        /// <summary>
        /// 最大統計数
        /// </summary>
        public int MaxInteration;

        /// <summary>
        /// 打ち切り誤差
        /// </summary>
        public double Truncationerror;

        /// <summary>
        /// 短期平均出力期間_気象データ
        /// </summary>
        public int StMeteorology;

        /// <summary>
        /// 短期平均出力期間_解析結果
        /// </summary>
        public int StResult;

        /// <summary>
        /// 長期平均出力期間_気象データ
        /// </summary>
        public int LtMeteorology;

        /// <summary>
        /// 長期平均出力期間_解析結果
        /// </summary>
        public int LtResult;

        /// <summary>
        /// 各初期値設定
        /// </summary>
        /// <param name="caseID">解析対象物質設定id</param>
        /// <param name="caseName">解析対象物質設定名</param>
        /// <param name="bTerm">解析対象物質設定case</param>
        /// <param name="chemicalName">相談対象物質</param>
        /// <param name="molarWeight">分子量</param>
        /// <param name="bAspect">変形flag</param>
        /// <param name="settingHash">設定ハッシュ値</param>
        /// <param name="resultHash">結果ハッシュ値</param>
        public SimulationInfo(int caseID,string caseName,bool bTerm,string chemicalName,double molarWeight,bool bAspect,string settingHash,string resultHash)
        {
            // Only the eight identifying values come from the caller; every remaining field gets a
            // fixed default below, so the struct leaves the constructor with no field unset.
            CaseID = caseID;
            CaseName = caseName;
            TermFlg = bTerm;
            ChemicalName = chemicalName;
            MolarWeight = molarWeight;
            AspectFlg = bAspect;
            SettingHash = settingHash;
            ResultHash = resultHash;
            // The deposition value starts at zero regardless of the inputs.
            Dmc = 0.0;
            // bTerm only changes Random, which is 3 when true and 0 when false; OutputList is 1 on
            // both paths.
            if(bTerm)
            {
                OutputList = 1;
                Random = 3;
            }
            else
            {
                OutputList = 1;
                Random = 0;
            }
            // The minimum and maximum iteration counts start equal at 5, and the truncation error
            // starts at 0.03.
            MinInteration = 5;
            MaxInteration = 5;
            Truncationerror = 0.030000000;
            // All four averaging-period fields start at -1 for both values of bTerm.
            StMeteorology = -1;
            StResult = -1;
            LtMeteorology = -1;
            LtResult = -1;
        }
    }
    #endregion

    #region 等値線作成用クラス（移動履歴、等値線（点間の移動情報）、等値線群）
    /// <summary>
    /// 移動レコード
    /// </summary>
    internal class MoveRecord
    {
        /// <summary>
        /// 移動場所
        /// </summary>
        public MOVE_LOCATION location;

        /// <summary>
        /// 移動方向
        /// </summary>
        public byte moveDir;

        /// <summary>
        /// 浮動小数X
        /// </summary>
        public double floatPosX;

        /// <summary>
        /// 浮動小数Y
        /// </summary>
        public double floatPosY;

        /// <summary>
        /// 現在地X
        /// </summary>
        public int movePosX;
        
        /// <summary>
        /// 現在地Y
        /// </summary>
        public int movePosY;
        
        /// <summary>
        /// 移動先X
        /// </summary>
        public int destPosX;
        
        /// <summary>
        /// 移動先Y
        /// </summary>
        public int destPosY;
        
        /// <summary>
        /// 現在地の高さ
        /// </summary>
        public double moveHeight;
        
        /// <summary>
        /// 移動先の高さ
        /// </summary>
        public double destHeight;

        /// <summary>
        /// 移動レコードの代入
        /// </summary>
        /// <param name="aMove">代入する値を格納された移動レコード</param>
        public void assign(MoveRecord aMove)
        {
            // Copies field by field instead of keeping a reference, so a ring can hold its own
            // record while search keeps reusing its single startMove and nextMove objects.
            location = aMove.location;
            moveDir = aMove.moveDir;

            floatPosX = aMove.floatPosX;
            floatPosY = aMove.floatPosY;

            movePosX = aMove.movePosX;
            movePosY = aMove.movePosY;

            destPosX = aMove.destPosX;
            destPosY = aMove.destPosY;

            moveHeight = aMove.moveHeight;
            destHeight = aMove.destHeight;
        }
        /// <summary>
        /// 点間のx座標を取得する
        /// </summary>
        /// <param name="isectHeight">指標値（濃度）</param>
        /// <returns>点間のx座標</returns>
        public double correctX(double isectHeight)
        {
            // Interpolates along x only for moves that change x: direction 0 steps toward movePosX
            // - 1 and direction 2 toward movePosX + 1, and the fraction (isectHeight - moveHeight)
            // / (destHeight - moveHeight) gives how far along that unit step the threshold is
            // crossed. Example: movePosX 4, moveHeight 2, destHeight 6, isectHeight 3 and
            // direction 2 give 4 + 1/4 = 4.25. Directions 1 and 3 keep the integer x.
            switch (moveDir)
            {
                case 0:
                    return (double)movePosX - (isectHeight - moveHeight) / (destHeight - moveHeight);
                case 2:
                    return (double)movePosX + (isectHeight - moveHeight) / (destHeight - moveHeight);
                default:
                    return (double)movePosX;
            }
        }
        /// <summary>
        /// 点間のy座標を取得する
        /// </summary>
        /// <param name="isectHeight">指標値（濃度）</param>
        /// <returns>点間のy座標</returns>
        public double correctY(double isectHeight)
        {
            // Mirror of correctX for y: direction 1 steps toward movePosY + 1 and direction 3
            // toward movePosY - 1, matching the destinations search sets for those directions;
            // directions 0 and 2 keep y. A border record has moveHeight equal to the threshold, so
            // its fraction is 0 and the point sits on the node itself.
            switch (moveDir)
            {
                case 1:
                    return (double)movePosY + (isectHeight - moveHeight) / (destHeight - moveHeight);
                case 3:
                    return (double)movePosY - (isectHeight - moveHeight) / (destHeight - moveHeight);
                default:
                    return (double)movePosY;
            }
        }
    }
    /// <summary>
    /// 等値線(計算に利用する点間の情報（等値線で囲まれる）)
    /// </summary>
    internal class ContourRing: IDisposable
    {
        /// <summary>
        /// Number of records added since the last clear; add and clear keep it equal to
        /// moves.Count, and get and numOf use it as the bound.
        /// </summary>
        private int iCount;
        /// <summary>
        /// 移動レコードの配列
        /// </summary>
        public ArrayList moves;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ContourRing()
        {
            this.moves = new ArrayList();
            this.iCount = 0;
        }

        public void Dispose()
        {
            moves.Clear();
            iCount = 0;
        }

        /// <summary>
        /// 等値線情報の代入
        /// </summary>
        /// <param name="aRing">値を含まれた等値線</param>
        public void assign(ContourRing aRing)
        {
            // Clears first and then appends copies of each of aRing's records, so both rings end
            // up with equal contents but share no MoveRecord objects.
            this.clear();
            for (int i = 0; i < aRing.numOf(); i++)
            {
                this.add((MoveRecord)aRing.moves[i]);
            }
        }
        /// <summary>
        /// 等値線情報の消去
        /// </summary>
        public void clear()// 等値線情報の消去
        {
            this.moves.Clear();
            this.iCount = 0;
        }
        /// <summary>
        /// 移動情報を加える
        /// </summary>
        /// <param name="aMove">値を含まれた移動レコード</param>
        public void add(MoveRecord aMove)
        {
            // Stores a fresh copy rather than aMove itself, so the caller may keep changing aMove
            // afterwards; the counter is raised together with the list.
            this.iCount++;
            MoveRecord newMoveRecord = new MoveRecord();
            newMoveRecord.assign(aMove);
            this.moves.Add(newMoveRecord);
        }
        /// <summary>
        /// リストの移動レコードを上書き
        /// </summary>
        /// <param name="index">書き込み位置</param>
        /// <param name="aMove">値を含まれた移動レコード</param>
        public void put(int index, MoveRecord aMove)
        {
            ((MoveRecord)this.moves[index]).assign(aMove);
        }
        /// <summary>
        /// 移動レコードを取得する
        /// </summary>
        /// <param name="index">取得位置</param>
        /// <returns>値が含まれた移動レコード</returns>
        public MoveRecord get(int index)
        {
            // Out-of-range indices, negatives included, give null instead of an exception.
            if (index >= 0 && index < iCount)
            {
                return (MoveRecord)this.moves[index];
            }
            return null;
        }
        /// <summary>
        /// 移動レコードのデータ数を取得する
        /// </summary>
        /// <returns>移動レコードのデータ数</returns>
        public int numOf()
        {
            return this.iCount;
        }
    }
    /// <summary>
    /// 等値線群（いろんな閾値と等値線）
    /// </summary>
    internal class Contour: IDisposable
    {
        /// <summary>
        /// Ring count, kept in step with cRings.Count by add, clear, clearItem and Dispose.
        /// </summary>
        private int iCount;
        /// <summary>
        /// 閾値
        /// </summary>
        public double cHeight;
        /// <summary>
        /// 等値線の点群
        /// </summary>
        public ArrayList cRings;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Contour()
        {
            this.cRings = new ArrayList();
            iCount = 0;
        }

        public void Dispose()
        {
            // Empties each ring from last to first before dropping the list; cHeight is left
            // unchanged.
            for(int i = iCount-1;i >= 0 ;i--)
            {
                ((ContourRing)this.cRings[i]).Dispose();
            }
            cRings.Clear();
            this.iCount = 0;
        }

        /// <summary>
        /// 等値線群情報の消去
        /// </summary>
        public void clear()
        {
            // clear and clearItem do the same work: empty every ring, then the list, then reset
            // the counter; one bounds its loop by numOf() and the other by iCount, which hold the
            // same value.
            for (int i = 0; i < numOf(); i++)
                ((ContourRing)this.cRings[i]).clear();
            this.cRings.Clear();
            this.iCount = 0;
        }
        /// <summary>
        /// 等値線群情報の消去
        /// </summary>
        public void clearItem()
        {
            for (int i = 0; i < this.iCount; i++)
                ((ContourRing)this.cRings[i]).clear();
            this.cRings.Clear();
            this.iCount = 0;
        }
        /// <summary>
        /// 等値線を加える
        /// </summary>
        /// <param name="aRing">値が含まれた等値線</param>
        public void add(ContourRing aRing)
        {
            // As with ContourRing.add, a deep copy of aRing is stored, so later changes to aRing
            // do not reach the stored ring; to extend the stored ring a caller must fetch it from
            // cRings.
            this.iCount++;
            ContourRing newContourRing = new ContourRing();
            newContourRing.assign(aRing);
            this.cRings.Add(newContourRing);
        }
        /// <summary>
        /// リストの等値線を上書き
        /// </summary>
        /// <param name="index">書き込み位置</param>
        /// <param name="aRing">値を含まれた等値線</param>
        public void put(int index, ContourRing aRing)
        {
            ((ContourRing)this.cRings[index]).assign(aRing);
        }
        /// <summary>
        /// 等値線を取得する
        /// </summary>
        /// <param name="index">取得位置</param>
        /// <returns>値が含まれた等値線</returns>
        public ContourRing get(int index)
        {
            // Indices at or beyond the count give null.
            if (index < iCount)
            {
                return (ContourRing)this.cRings[index];
            }
            return null;
        }
        /// <summary>
        /// 等値線群のデータ数を取得する
        /// </summary>
        /// <returns>等値線群のデータ数</returns>
        public int numOf()
        {
            return this.iCount;
        }
        
    }
    /// <summary>
    /// 等値線算出クラス
    /// </summary>
    public class ContourManager
    {
        /// <summary>
        /// Threshold of the most recent rawContour call; getCoordinates interpolates every stored
        /// ring at this value.
        /// </summary>
        private static double height;
        /// <summary>
        /// Mask cell classes: C_VISITED marks cells the tracer has walked, C_DATA cells whose data
        /// value exceeds the threshold, and C_SMALLER cells at or below it or outside the grid.
        /// test treats VISITED and SMALLER alike as free to walk.
        /// </summary>
        private static int C_VISITED = 0x0;
        private static int C_DATA = 0x1;
        private static int C_SMALLER = 0x2;
        private static int ix1, i;
        /// <summary>
        /// vl is the scratch value holding the class chosen for one mask cell in rawContour.
        /// </summary>
        private static int x,y,xt,yt,vl;
        /// <summary>
        /// The mask has doubled resolution with a two-cell margin: mask index m maps to data index
        /// m / 2 - 1, so each data node owns a 2x2 block, and indices 0, 1 and the last two map
        /// outside the grid.
        /// </summary>
        private static byte[,] mask;
        /// <summary>
        /// Private copy of the grid made by assignData; rawContour and search read only this copy.
        /// </summary>
        private static double[,] data;
        private static int tx, ty;
        /// <summary>
        /// Set when the tracer's current mask cell is the cell it started from.
        /// </summary>
        private static bool finished;
        /// <summary>
        /// Data grid sizes from the last rawContour; search's parameters of the same names shadow
        /// these and carry the last valid index instead.
        /// </summary>
        private static int maxX, maxY;
        private static int mMaxX, mMaxY;
        private static bool Border = false;
        private static int ivl;
        /// <summary>
        /// Reused move records: startMove describes the first point of a ring and nextMove each
        /// later step; rings store copies of them.
        /// </summary>
        private static MoveRecord startMove;
        private static MoveRecord nextMove;
        private static string startString;
        /// <summary>
        /// True until the first point of the current trace is stored, at which point a new ring is
        /// opened.
        /// </summary>
        private static bool showStart;
        /// <summary>
        /// Shared ring collection, filled by search and read by the getters; assignData replaces it
        /// and flushMemory empties it.
        /// </summary>
        private static Contour contour;


        /// <summary>
        /// メモリ開放処理
        /// </summary>
        static public void flushMemory()
        {
            // contour is null until assignData or rawContour creates it, so one of them has to run
            // first.
            contour.Dispose();
        }

        /// <summary>
        /// データを代入する
        /// </summary>
        /// <param name="dat">値を格納された２次元</param>
        static public void assignData(double[,] dat)
        {
            // Rings from an earlier grid are dropped along with their container.
            if (contour != null)
                contour.Dispose();
            contour = new Contour();

            // Copies element by element so later changes to the caller's array do not affect
            // tracing; throughout the class the first dimension is x and the second is y.
            int xLen = dat.GetLength(0);
            int yLen = dat.GetLength(1);
            data = new double[xLen, yLen];
            for (int i = 0; i < xLen; i++)
            {
                for (int j = 0; j < yLen; j++)
                {
                    data[i, j] = dat[i, j];
                }
            }
        }
        /// <summary>
        /// 境界線かどうかをの判定
        /// </summary>
        /// <param name="tp">判定される地点</param>
        /// <param name="bp">基準地点</param>
        /// <returns>判定結果</returns>
        static bool isBorder(PointF tp, PointF bp)
        {
            // A point counts as a border point when it lies outside the half-open box [0, bp.X) x
            // [0, bp.Y), so here bp acts as a size and not as a last index.
            return (tp.X < 0 || tp.X >= bp.X || tp.Y < 0 || tp.Y >= bp.Y);
        }
        /// <summary>
        /// 境界線かどうかをの判定
        /// </summary>
        /// <param name="tp">判定される地点</param>
        /// <param name="bp">基準地点</param>
        /// <returns>判定結果</returns>
        static bool isBorder(Point tp, PointF bp)//点が境界線にいるか
        {
            // Converts to PointF and defers to the PointF overload, so the same half-open rule
            // applies; the next two overloads do the same.
            PointF doubleTp = new PointF(tp.X, tp.Y);
            return isBorder(doubleTp, bp);
        }
        /// <summary>
        /// 境界線かどうかをの判定
        /// </summary>
        /// <param name="tp">判定される地点</param>
        /// <param name="bp">基準地点</param>
        /// <returns>判定結果</returns>
        static bool isBorder(PointF tp, Point bp)//点が境界線にいるか
        {
            PointF doubleBp = new PointF(bp.X, bp.Y);
            return isBorder(tp,doubleBp);
        }
        /// <summary>
        /// 境界線かどうかをの判定
        /// </summary>
        /// <param name="tp">判定される地点</param>
        /// <param name="bp">基準地点</param>
        /// <returns>判定結果</returns>
        static bool isBorder(Point tp, Point bp)//点が境界線にいるか
        {
            PointF doubleTp = new PointF(tp.X, tp.Y);
            PointF doubleBp = new PointF(bp.X, bp.Y);
            return isBorder(doubleTp, doubleBp);
        }
        /// <summary>
        /// 境界線かどうかをの判定
        /// </summary>
        /// <param name="val">判定される地点</param>
        /// <param name="maxVal">基準地点</param>
        /// <returns>判定結果</returns>
        static bool isBorder(int[] val, int[] maxVal)//点が境界線にいるか
        {
            // Unlike the Point overloads, maxVal here is the last valid index and the bound is
            // inclusive: with maxVal {9, 9}, index 9 is inside and 10 is border. search passes the
            // last data index in this form.
            return (val[0] < 0 || val[0] > maxVal[0] || val[1] < 0 || val[1] > maxVal[1]);
        }
        /// <summary>
        /// 領域内かの判定
        /// </summary>
        /// <param name="dn">判定される地点</param>
        /// <param name="maxdn">基準地点</param>
        /// <returns>判定結果(true:領域内、false:領域外</returns>
        static bool isInRegion(int[] dn, int[] maxdn)
        {
            // Inclusive counterpart of the int[] isBorder: true exactly when that overload would
            // return false.
            return (dn[0] >= 0 && dn[0] <= maxdn[0] && dn[1] >= 0 && dn[1] <= maxdn[1]);
        }
        /// <summary>
        /// 領域内かの判定
        /// </summary>
        /// <param name="dataNode">判定される地点</param>
        /// <param name="maxDataNode">基準地点</param>
        /// <returns>判定結果(true:領域内、false:領域外</returns>
        static bool isInRegion(Point dataNode, Point maxDataNode)
        {
            // Same inclusive test for Point; rawContour passes the last data index as maxDataNode.
            return (dataNode.X >= 0 && dataNode.X <= maxDataNode.X && dataNode.Y >= 0 && dataNode.Y <= maxDataNode.Y);
        }
        /// <summary>
        /// 移動履歴の確認
        /// </summary>
        /// <param name="d">移動の方向</param>
        /// <param name="mn">地点</param>
        /// <returns></returns>
        static bool test(byte d, int[] mn)
        {
            // Direction codes 0 to 3 move the mask cell by -1 in the first index, +1 in the
            // second, +1 in the first and -1 in the second; any other code leaves val at -1 and
            // the test returns false.
            int val = -1;
            switch (d)
            {
                case 0: val = mask[mn[0] - 1, mn[1]]; break;
                case 1: val = mask[mn[0], mn[1] + 1]; break;
                case 2: val = mask[mn[0] + 1, mn[1]]; break;
                case 3: val = mask[mn[0], mn[1] - 1]; break;
            }
            // True when the neighbour is not a C_DATA cell, meaning the tracer may step onto it.
            return (val == C_VISITED || val == C_SMALLER);
        }

        /// <summary>
        /// 生データから等値線を作成する
        /// </summary>
        /// <param name="hValue">閾値</param>
        static public void rawContour(double hValue)
        {
            // Fresh records for each call; ContourRing.add copies them, so rings stored earlier
            // are not affected.
            startMove = new MoveRecord();
            nextMove = new MoveRecord();
            Point pt = new Point();
            Point maxDataNode = new Point();
            Point nextDataNode = new Point();

            // maxX and maxY are the grid sizes; mMaxX and mMaxY double them and add a two-cell
            // margin on each side, so a 3 x 4 grid gives a 10 x 12 mask.
            height = hValue;
            maxX = data.GetLength(0);
            maxY = data.GetLength(1);
            mMaxX = 2 * maxX + 4;
            mMaxY = 2 * maxY + 4;
            // Last valid data index, the inclusive bound used by isInRegion and passed to search.
            maxDataNode.X = maxX - 1;
            maxDataNode.Y = maxY - 1;

            mask = new byte[mMaxX, mMaxY];
            // Fills every cell with C_SMALLER (my runs over the first dimension despite its name);
            // the next pass overwrites all cells, and the margin cells end up C_SMALLER either
            // way.
            for (int my = 0; my < mMaxX; my++)
            {
                for (int mx = 0; mx < mMaxY; mx++)
                {
                    mask[my, mx] = (byte)C_SMALLER;
                }
            }
            // Classifies each mask cell by the data node it maps to: above the threshold gives
            // C_DATA, and equal, below or outside the grid gives C_SMALLER. Example: mask cells
            // (4,6) and (5,7) both map to data node (1,2) and so get the same class.
            for (int my = 0; my < mMaxY; my++)
            {
                for (int mx = 0; mx < mMaxX; mx++)
                {
                    vl = C_SMALLER;
                    pt.X = mx;
                    pt.Y = my;
                    nextDataNode = getDataNode(pt);
                    if (isInRegion(nextDataNode, maxDataNode))
                    {
                        if (data[nextDataNode.X, nextDataNode.Y] > height)
                            vl = C_DATA;
                        else
                            vl = C_SMALLER;
                    }
                    mask[pt.X, pt.Y] = (byte)vl;
                }
            }
            // Rings from earlier thresholds on the same grid are kept; only cHeight is
            // overwritten.
            if (contour == null)
                contour = new Contour();

            contour.cHeight = height;
            // Looks for a C_DATA cell whose neighbour at second index mx - 1 is still C_SMALLER
            // and starts a trace from that neighbour in direction 3. A neighbour already marked
            // C_VISITED by an earlier trace does not match, so a traced boundary is not started
            // twice. Column 0 lies in the margin and is never C_DATA, so the short-circuit keeps
            // mx - 1 from being read at -1.
            for (int my = 0; my < mMaxX; my++)
            {
                for (int mx = 0; mx < mMaxY; mx++)
                {
                    if (mask[my, mx] == C_DATA && mask[my, mx - 1] == C_SMALLER)
                    { // found contour start
                        search(my, mx - 1, 3, maxDataNode.X, maxDataNode.Y);
                    }
                }
            }
        }
        /// <summary>
        /// マスクの地点をデータの地点に変換する
        /// </summary>
        /// <param name="mn">マスクの地点</param>
        /// <returns>データの地点</returns>
        static int[] maskToData(int[] mn)//mask(2*data+2) to data(data)
        {
            // Integer division: mask 0 and 1 map to -1, 2 and 3 to 0, and 5 to 1.
            return new int[2] { mn[0] / 2 - 1, mn[1] / 2 - 1 };
        }
        /// <summary>
        /// マスクの地点をデータの地点に変換する(double型)
        /// </summary>
        /// <param name="mn">マスクの地点</param>
        /// <returns>データの地点</returns>
        static double[] maskToDataFloat(int[] mn)
        {
            // Divides as integers before widening, so the result is always whole: mask 5 gives
            // 1.0, not the 1.5 that getDataPoint would give.
            return new double[2] { mn[0] / 2 - 1, mn[1] / 2 - 1 };
        }
        /// <summary>
        /// 等値線の方向を探索して、等値線データを作成する
        /// </summary>
        /// <param name="x">始まりX</param>
        /// <param name="y">始まりY</param>
        /// <param name="d">方向(0:上、1:右、2:下、3:左)</param>
        /// <param name="maxX">X方向領域の最大値</param>
        /// <param name="maxY">Y方向領域の最大値</param>
        static void search(int x, int y, int d, int maxX, int maxY)//等値線検索
        {
            int[] dataNode= new int[2];
            int[] maskNode = new int[2];
            int[] maxDataNode = new int[2];
            double[] fdataNode = new double[2];

            maskNode[0] = x;
            maskNode[1] = y; // key1 location in mask
            maxDataNode[0] = maxX;
            maxDataNode[1] = maxY;

            // Per-trace state: finished is reset, and showStart makes the first stored point open
            // a new ring.
            finished = false;
            showStart = true;

            dataNode = maskToData(maskNode);
            fdataNode = maskToDataFloat(maskNode);

            // A start node outside the grid takes the threshold as its height, which makes its
            // interpolation fraction zero.
            if (isBorder(dataNode, maxDataNode))
            {
                startMove.location = MOVE_LOCATION.BORDER;
                startMove.moveHeight = height;
            }
            else
            {
                startMove.location = MOVE_LOCATION.INNER;
                startMove.moveHeight = data[dataNode[0], dataNode[1]];
            }
            // startMove always points in direction 1, toward the data node with the next second
            // index, and its destination height is read from the grid.
            startMove.moveDir = 1;
            startMove.floatPosX = fdataNode[0];
            startMove.floatPosY = fdataNode[1];
            startMove.movePosX = dataNode[0];
            startMove.movePosY = dataNode[1]; // value at key1

            startMove.destPosX = dataNode[0];
            startMove.destPosY = dataNode[1] + 1; // value at key2
            startMove.destHeight = data[dataNode[0], dataNode[1] + 1];

            // Start cell in mask coordinates; the walker's cell is compared against it to detect a
            // closed trace.
            int sx = maskNode[0];
            int sy = maskNode[1];

            int d1;
            do
            { // Schleife a
                // Each outer step first turns to the next direction code (d + 1). The inner loop
                // then turns back (d + 3, which is d - 1 modulo 4) while the neighbour ahead is
                // C_DATA, recording one crossing per blocked direction, so the walk keeps the
                // above-threshold region on one side.
                d = (d + 1) & 0x3;
                d1 = 0;
                if ((!test((byte)d, maskNode) || finished))
                {
                    do
                    { // Schleife b
                        // The walker stands only on cells that were C_SMALLER, and each 2x2 block
                        // shares one class, so a blocked neighbour always lies in the adjacent
                        // block; this is why the destination is the data node one step away in
                        // direction d.
                        dataNode = maskToData(maskNode);
                        fdataNode = maskToDataFloat(maskNode);
                        int destPosX = -1, destPosY = -1;
                        switch (d)
                        {
                            case 0: destPosX = dataNode[0] - 1; destPosY = dataNode[1]; break;
                            case 1: destPosX = dataNode[0]; destPosY = dataNode[1] + 1; break;  
                            case 2: destPosX = dataNode[0] + 1; destPosY = dataNode[1]; break;  
                            case 3: destPosX = dataNode[0]; destPosY = dataNode[1] - 1; break;  
                        }

                        if (isBorder(dataNode, maxDataNode))
                        {
                            nextMove.location = MOVE_LOCATION.BORDER;
                            nextMove.moveHeight = height;
                        }
                        else
                        {
                            nextMove.location = MOVE_LOCATION.INNER;
                            nextMove.moveHeight = data[dataNode[0], dataNode[1]];
                        }
                        nextMove.moveDir = (byte)d;
                        nextMove.floatPosX = fdataNode[0];
                        nextMove.floatPosY = fdataNode[1];
                        nextMove.movePosX = dataNode[0];
                        nextMove.movePosY = dataNode[1]; // value at key1

                        nextMove.destPosX = destPosX;
                        nextMove.destPosY = destPosY;
                        nextMove.destHeight = data[destPosX, destPosY];

                        // finished becomes true when the walker's mask cell equals the start cell;
                        // it is checked before the record is stored, so no point is appended for
                        // the start cell itself.
                        finished = (sx == maskNode[0] && sy == maskNode[1]); // start reached??

                        if (!finished)
                        {
                            ContourRing r;
                            // The first stored point of a trace opens a ring holding startMove;
                            // contour.add keeps a copy, so later points go to the last ring in
                            // cRings rather than to r.
                            if (showStart)
                            {
                                r= new ContourRing();
                                r.add(startMove);
                                contour.add(r);
                                showStart = false;
                            }
                            // Neighbouring mask cells map to the same data node, so consecutive
                            // steps can give the same interpolated point; a point exactly equal to
                            // the ring's current last point is skipped.
                            double nextX=nextMove.correctX(height);
                            double nextY=nextMove.correctY(height);
                            int n = ((ContourRing)contour.cRings[contour.numOf() - 1]).moves.Count;
                            double tmpX = ((MoveRecord)((ContourRing)contour.cRings[contour.numOf() - 1]).moves[n - 1]).correctX(height);
                            double tmpY = ((MoveRecord)((ContourRing)contour.cRings[contour.numOf() - 1]).moves[n - 1]).correctY(height);
                            if(tmpX != nextX || tmpY != nextY)
                                ((ContourRing)contour.cRings[contour.numOf() - 1]).add(nextMove);
                        }

                        // d1 counts the blocked directions tried from this cell; reaching 5 means
                        // no free neighbour was found, and the trace ends.
                        d1++;
                        d = (d + 3) & 0x3;

                    } while (!(test((byte)d, maskNode) || d1 == 5 || finished));
                }

                // The walker advances one mask cell in the last direction tried, which is free
                // unless d1 reached 5 or the trace finished.
                if (d1 < 5 && !finished)
                {
                    switch (d)
                    {
                        case 0: maskNode[0] -= 1; break;
                        case 1: maskNode[1] += 1; break;
                        case 2: maskNode[0] += 1; break;
                        case 3: maskNode[1] -= 1; break;
                    }
                }
                // Marks the current cell, moved or not, as C_VISITED; test still treats it as
                // free, but rawContour will not start another trace beside it.
                mask[maskNode[0], maskNode[1]] = (byte)C_VISITED;

            } while (!(finished || d1 == 5));
        }
        /// <summary>
        /// 等値線群数を取得
        /// </summary>
        /// <returns>等値線群数</returns>
        static public int getRingsCount()
        {
            // Counts every ring in contour, including rings from earlier thresholds since the last
            // assignData or flushMemory.
            return contour.cRings.Count;
        }
        /// <summary>
        /// 等値線数を取得
        /// </summary>
        /// <param name="indexOfRing">等値線群のインデックス番号(添字)</param>
        /// <returns>等値線数</returns>
        static public int getPlotCount(int indexOfRing)
        {
            // Number of stored points in one ring.
            return ((ContourRing)contour.cRings[indexOfRing]).moves.Count;
        }
        /// <summary>
        /// 座標を取得
        /// </summary>
        /// <param name="indexOfRing">等値線群のインデックス番号(添字)</param>
        /// <returns>等値線座標（x座標、y座標）</returns>
        static public double[,] getCoordinates(int indexOfRing)
        {
            // Turns each stored move into its crossing point at the current height, giving a num x
            // 2 array of data-space coordinates: column 0 from correctX and column 1 from
            // correctY.
            int num = getPlotCount(indexOfRing);
            double[,] res = new double[num, 2];
            for (int i = 0; i < num; i++)
            {
                res[i, 0] = ((MoveRecord)(((ContourRing)contour.cRings[indexOfRing]).moves[i])).correctX(height);
                res[i, 1] = ((MoveRecord)(((ContourRing)contour.cRings[indexOfRing]).moves[i])).correctY(height);
            }
            return res;
        }
        /// <summary>
        /// マスク地点をデータ地点に変換
        /// </summary>
        /// <param name="maskNode"></param>
        /// <returns></returns>
        static Point getDataNode(Point maskNode)
        {

            // Point form of maskToData; rawContour uses it to classify cells.
            return new Point{ X = (maskNode.X / 2 - 1), Y = (maskNode.Y / 2 - 1) };
        }
        /// <summary>
        /// マスク地点をデータ地点に変換(浮動小数点)
        /// </summary>
        /// <param name="maskNode"></param>
        /// <returns></returns>
        static PointF getDataPoint(Point maskNode)
        {
            // Unlike getDataNode, this halves in floating point, so mask 5 gives 1.5 rather than
            // 1.
            float dataX = (float)(maskNode.X * 0.5 - 1.0);
            float dataY = (float)(maskNode.Y * 0.5 - 1.0);
            return new PointF(dataX, dataY);
        }
        /// <summary>
        /// 山かどうかを判定
        /// </summary>
        /// <param name="virtualEdge">外周の地点</param>
        /// <returns>判定結果</returns>
        static public bool isHill(double[,] virtualEdge)
        {
            double[,] tEdges;
            double tArea = 0.0;
            int edgeNum = virtualEdge.GetLength(0);
            // If the first and last points differ, a copy with the first point repeated at the end
            // is built; otherwise the points are copied as they are.
            if( virtualEdge[0,0] != virtualEdge[edgeNum-1,0] || virtualEdge[0,1]!=virtualEdge[edgeNum-1,1])
            {
                edgeNum ++;
                tEdges = new double[edgeNum,2];
                for(int i=0;i<edgeNum-1;i++)
                {
                    tEdges[i,0]=virtualEdge[i,0];
                    tEdges[i,1]=virtualEdge[i,1];
                }
                tEdges[edgeNum-1,0]=virtualEdge[0,0];
                tEdges[edgeNum-1,1]=virtualEdge[0,1];
            }
            else
            {
                tEdges = new double[edgeNum,2];
                for(int i=0;i<edgeNum;i++)
                {
                    tEdges[i,0]=virtualEdge[i,0];
                    tEdges[i,1]=virtualEdge[i,1];
                }
            }

            // Shoelace sum with the sign flipped: tArea = -0.5 times the sum of y[i] * (x[i-1] -
            // x[i+1]), with indices wrapping. The repeated closing point splits the first vertex's
            // term into two parts that add up to the usual one, so the area is unchanged. Example:
            // (0,0),(1,0),(1,1),(0,1) gives -1 and false, and the reverse order gives +1 and true.
            for( int i = 0; i < edgeNum; i++ )
            {
                tArea -= ( ( tEdges[( edgeNum + i - 1 ) % edgeNum, 0] - tEdges[( i + 1 ) % edgeNum, 0] ) * tEdges[i, 1] * 0.5 );
            }

            // A zero area, as for collinear points, also returns false.
            return ( tArea > 0 );
        }
    }
    #endregion
    #region 座標系の変換
    /// <summary>
    /// 座標の変換
    /// </summary>
    public class ConvertPixelMeter
    {
        static Point pointPlotPixelReturn;
        static Point pointPlotPixelConverted;
        static PointD pointPlotMeterReturn;
        static PointD pointPlotMeterConverted;

        /// <summary>
        /// 座標の返還Pixel→Meter
        /// </summary>
        /// <param name="pointPlotPixel">変換前の座標</param>
        /// <param name="intMapHeight">地図の高さ</param>
        /// <param name="dblScale">ピクセルに対する地図の比率</param>
        /// <param name="dblX">描画の場所（横）</param>
        /// <param name="dblY">描画の場所（高い）</param>
        /// <returns>変形後の座標</returns>
        public static PointD ConvertPixelToMeter(Point pointPlotPixel, int intMapHeight, double dblScale, double dblX = 0, double dblY = 0)
        {
            // Pixel y grows downward, so it is flipped against the map height before scaling, and
            // the offsets are added afterwards. Example: height 500, scale 2, pixel (10, 100) and
            // no offset give (20, 800).
            pointPlotPixelConverted.X = pointPlotPixel.X;
            pointPlotPixelConverted.Y = intMapHeight - pointPlotPixel.Y;
            pointPlotMeterReturn.X = Convert.ToDouble(pointPlotPixelConverted.X) * dblScale;
            pointPlotMeterReturn.Y = Convert.ToDouble(pointPlotPixelConverted.Y) * dblScale;

            pointPlotMeterReturn.X += dblX;
            pointPlotMeterReturn.Y += dblY;

            return pointPlotMeterReturn;
        }

        /// <summary>
        /// 座標の変換Meter→Pixel
        /// </summary>
        /// <param name="pointPlotMeter">変換前の座標</param>
        /// <param name="intMapHeight">地図の高さ</param>
        /// <param name="dblScale">ピクセルに対する地図の比率</param>
        /// <param name="dblX">描画の場所（横）</param>
        /// <param name="dblY">描画の場所（高い）</param>
        /// <returns>変形後の座標</returns>
        public static Point ConvertMeterToPixel(PointD pointPlotMeter, int intMapHeight, double dblScale, double dblX = 0, double dblY = 0)
        {
            // Inverse of ConvertPixelToMeter: remove the offsets, divide by the scale, round to
            // whole pixels, then flip y. (20, 800) with height 500 and scale 2 gives back (10,
            // 100).
            pointPlotMeter.X -= dblX;
            pointPlotMeter.Y -= dblY;

            pointPlotMeterConverted.X = pointPlotMeter.X / dblScale;
            pointPlotMeterConverted.Y = pointPlotMeter.Y / dblScale;

            // Convert.ToInt32 rounds to the nearest integer and sends halves to the even
            // neighbour, so 2.5 becomes 2 and 3.5 becomes 4.
            pointPlotPixelReturn.X = Convert.ToInt32(pointPlotMeterConverted.X);
            pointPlotPixelReturn.Y = intMapHeight - Convert.ToInt32(pointPlotMeterConverted.Y);

            return pointPlotPixelReturn;
        }

        public static Image ByteArrayToImage(byte[] bytes)
        {
            // ImageConverter decides the byte format; ImageToByteArray below is its counterpart.
            ImageConverter ic = new ImageConverter();
            return (Image)ic.ConvertFrom(bytes);
        }

        public static byte[] ImageToByteArray(Image img)
        {
            ImageConverter ic = new ImageConverter();
            return (byte[])ic.ConvertTo(img, typeof(byte[]));
        }

        private static System.Drawing.Imaging.ImageCodecInfo GetEncoderInfo(String mimeType)
        {
            // Returns the first installed encoder whose MIME type matches exactly, or null when
            // none does.
            int j;
            System.Drawing.Imaging.ImageCodecInfo[] encoders;
            encoders = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
            for (j = 0; j < encoders.Length; ++j)
            {
                if (encoders[j].MimeType == mimeType)
                {
                    return encoders[j];
                }
            }
            return null;
        }

        /// <summary>
        /// イメージをビットマップ配列に変換
        /// </summary>
        /// <param name="img">イメージ</param>
        /// <returns>ビットマップ配列</returns>
        public static byte[] SaveImageAsByteArr(Image img)
        {
            byte[] res;
            using (MemoryStream ms = new System.IO.MemoryStream()) // 必ずusingで保護すること！
            {
                // The source is copied into a new Bitmap, which is saved as BMP with a ColorDepth
                // encoder parameter of 24, and the stream's bytes are returned.
                using (Bitmap bmp = new Bitmap(img))
                {
                    System.Drawing.Imaging.ImageCodecInfo codecInfo;
                    System.Drawing.Imaging.Encoder encoder;
                    System.Drawing.Imaging.EncoderParameters encParams;
                    System.Drawing.Imaging.EncoderParameter encParam;

                    codecInfo = GetEncoderInfo("image/bmp");;
                    encoder = System.Drawing.Imaging.Encoder.ColorDepth;
                    encParams = new System.Drawing.Imaging.EncoderParameters(1);
                    encParam = new System.Drawing.Imaging.EncoderParameter(encoder, 24L);
                    encParams.Param[0] = encParam;

                    bmp.Save(ms, codecInfo, encParams);

                    res = ms.ToArray();
                }
            }
            return res;

        }

        /// <summary>
        /// イメージを24ビットビットマップに再保存
        /// </summary>
        /// <param name="img">イメージ</param>
        /// <returns>ビットマップ</returns>
        public static Image SaveImageAs24bits(Image img)
        {
            // Same encoding as SaveImageAsByteArr, but the result is read back as an Image instead
            // of being returned as bytes.
            using (MemoryStream ms = new System.IO.MemoryStream()) // 必ずusingで保護すること！
            {
                using (Bitmap bmp = new Bitmap(img))
                {
                    System.Drawing.Imaging.ImageCodecInfo codecInfo;
                    System.Drawing.Imaging.Encoder encoder;
                    System.Drawing.Imaging.EncoderParameters encParams;
                    System.Drawing.Imaging.EncoderParameter encParam;

                    codecInfo = GetEncoderInfo("image/bmp");
                    encoder = System.Drawing.Imaging.Encoder.ColorDepth;
                    encParams = new System.Drawing.Imaging.EncoderParameters(1);
                    encParam = new System.Drawing.Imaging.EncoderParameter(encoder, 24L);
                    encParams.Param[0] = encParam;

                    bmp.Save(ms, codecInfo, encParams);

                    // Image.FromStream needs its stream to stay open for the whole life of the
                    // image, so the image is read from a separate copy of the bytes that stays open.
                    return System.Drawing.Image.FromStream(new MemoryStream(ms.ToArray()), true);
                }
            }

        }

        /// <summary>
        /// イメージをjpegのビットマップ配列に変換
        /// </summary>
        /// <param name="img">イメージ</param>
        /// <returns>ビットマップ</returns>
        public static byte[] ConvertImage2ByteArray(Image img)
        {
            // A null image gives null rather than an exception.
            if (img == null)
            {
                return null;
            }
            byte[] byteArrayIn;                                 // ストリーム保存先
            //変換(System.Drawing.Image → byte[])
            using (MemoryStream mst = new MemoryStream())
            {
                // Saved as JPEG whatever img's own format is, so the bytes are lossy-compressed.
                img.Save(mst, System.Drawing.Imaging.ImageFormat.Jpeg);

                // Imageをbyte[]に変換
                byteArrayIn = mst.ToArray();
            }

            return byteArrayIn;
        }

        /// <summary>
        /// バイナリ配列をビットマップに変換
        /// </summary>
        /// <param name="data">バイナリ配列</param>
        /// <returns>ビットマップ</returns>
        public static System.Drawing.Image CnvertByteArray2Image(byte[] data)
        {
            // Null or empty input gives null; other bytes go to Image.FromStream, which throws if
            // they do not form a supported image.
            if (data == null || data.Length == 0)
            {
                return null;
            }
            System.Drawing.Image retImage;
            // The stream is left open: the image reads from it for as long as it lives.
            MemoryStream mst = new MemoryStream(data);
            //変換(byte[] → Image)
            retImage = Image.FromStream(mst);
            return retImage;
        }

    }
    #endregion
}
