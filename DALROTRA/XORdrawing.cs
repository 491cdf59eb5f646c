/*
 * Draws temporary rectangles, lines, dots and hatched polygons onto a Graphics surface through raw
 * GDI calls in XOR raster mode, so drawing the same shape again with the same arguments erases it
 * and restores the pixels beneath. Every public Draw method follows one sequence: setPenColor
 * stores the chosen color in the shared PENCOLOR field, then the method takes the device context
 * from the Graphics object, creates and selects a pen and brush, draws, reselects the previous
 * objects, deletes what it created and releases the context. The PenStyle property sets the pen
 * style used by all of them except guide lines.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// 線種
    /// PS_SOLID=0
    /// PS_DASH=1
    /// PS_DOT=2
    /// PS_DASHDOT=3
    /// PS_DASHDOTDOT=4
    /// </summary>
    public enum PenStyles
    {
        /// <summary>
        /// CreatePen receives these values directly, so their order must stay aligned with the GDI
        /// numbers listed above.
        /// </summary>
        PS_SOLID,
        PS_DASH,
        PS_DOT,
        PS_DASHDOT,
        PS_DASHDOTDOT
    }

    /// <summary>
    /// 描画の際の線色
    /// </summary>
    public enum COL
    {
        /// <summary>
        /// Starts at 1, so 0 is no member; any value outside this list reaches the default branch
        /// of setPenColor.
        /// </summary>
        DefaultColor = 1,
        EdittingColor,
        NewColor,
        GridPointColor,
        MapScaleColor,
        GridGuideLineColor
    }

    /// <summary>
    /// 枠の地図記号の描画の設定
    /// </summary>
    public enum BrushStyles
    {
        /// <summary>
        /// Passed unchanged to CreateHatchBrush as its style argument.
        /// </summary>
        HS_HORIZONTAL = 0,
        HS_VERTICAL = 1,
        HS_BDIAGONAL = 2,
        HS_FDIAGONAL = 3,
        HS_CROSS = 4,
        HS_DIAGCROSS = 5,
        HS_PAINT = 6
    }

    public class XORdrawing
    {
        /// <summary>
        /// With R2_XORPEN each pen pixel is XORed with the screen pixel, and XORing twice with the
        /// same color gives back the original, which is what lets a shape be erased by redrawing
        /// it.
        /// </summary>
        [DllImport("gdi32.dll", CharSet = CharSet.Auto)]
        private static extern int SetROP2(IntPtr hdc, int enDrawMode);

        [DllImport("gdi32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr CreatePen(PenStyles enPenStyle, int nWidth, int crColor);

        [DllImport("gdi32.dll", CharSet = CharSet.Auto)]
        private static extern bool DeleteObject(IntPtr hObject);

        [DllImport("gdi32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SelectObject(IntPtr hdc, IntPtr hObject);

        [DllImport("gdi32.dll", CharSet = CharSet.Auto)]
        private static extern void Rectangle(IntPtr hdc, int X1, int Y1, int X2, int Y2);

        /// <summary>
        /// Stock objects belong to the system, so this code only selects them and never passes them
        /// to DeleteObject.
        /// </summary>
        [DllImport("gdi32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr GetStockObject(int brStyle);

        [DllImport("gdi32.dll", CharSet = CharSet.Auto)]
        private static extern void MoveToEx(IntPtr hdc, int X1, int Y1, IntPtr lppoint);

        [DllImport("gdi32.dll", CharSet = CharSet.Auto)]
        private static extern void LineTo(IntPtr hdc, int X2, int Y2);

        [DllImport("gdi32.dll", CharSet = CharSet.Auto)]
        private static extern void Ellipse(IntPtr hdc, int X1, int Y1, int X2, int Y2);

        [DllImport("gdi32.dll", CharSet = CharSet.Auto)]
        private static extern void Polygon(IntPtr hdc, Point[] ptArr, int length);

        [DllImport("gdi32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr CreateHatchBrush(BrushStyles br, int crColor);

        /// <summary>
        /// Background mode decides whether gaps in hatch brushes and styled pens are filled with
        /// the background color or left showing what lies beneath.
        /// </summary>
        [DllImport("gdi32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SetBkMode(IntPtr hdc, IntPtr hObject);

        private PenStyles penStyle;
        private BrushStyles brushStyle;

        //プライベート定数
        //GDI描画のためのタイプ
        private int NULL_BRUSH = 5;
        /// <summary>
        /// Fixed GDI codes passed to SetROP2, GetStockObject and SetBkMode; changing one changes
        /// the drawing mode.
        /// </summary>
        private int R2_XORPEN = 7;
        private int TRANSPARENT = 1;

        //プライベート変数
        private int PENCOLOR;

        /// <summary>
        /// 線種
        /// </summary>
        public XORdrawing()
        {
            // New instances draw with a dotted pen until PenStyle is set.
            penStyle = PenStyles.PS_DOT;
            brushStyle = BrushStyles.HS_DIAGCROSS;
        }

        /// <summary>
        /// 線種
        /// </summary>
        public PenStyles PenStyle
        {
            get { return penStyle; }
            set { penStyle = value; }
        }

        /// <summary>
        /// 描画スタイル
        /// </summary>
        public BrushStyles BrushStyle
        {
            get { return brushStyle; }
            set { brushStyle = value; }
        }

        /// <summary>
        /// XOR矩形のドラッグを描画
        /// </summary>
        public void DrawXORRectangle(Graphics grp, int X1, int Y1, int X2, int Y2, COL col)
        {
            // Must run before CreatePen, because the pen takes the value PENCOLOR holds at
            // creation.
            setPenColor(col);

            // Until ReleaseHdc is called at the end, the Graphics object must not be used for
            // drawing.
            IntPtr hdc = grp.GetHdc();                    //現在の描画コンテキストのデバイスコンテキスト ハンドルを返す。
            IntPtr hPen = CreatePen(penStyle, 3, PENCOLOR);
            SetROP2(hdc, R2_XORPEN);
            IntPtr oldPen = SelectObject(hdc, hPen);
            // The null brush leaves the interior unfilled, so only the outline is XORed and the
            // inside stays as it was.
            IntPtr oldBrush = SelectObject(hdc, GetStockObject(NULL_BRUSH));
            Rectangle(hdc, X1, Y1, X2, Y2);
            // The previous pen and brush are put back before DeleteObject, so the pen being
            // deleted is no longer selected into the context.
            SelectObject(hdc, oldBrush);
            SelectObject(hdc, oldPen);
            DeleteObject(hPen);
            grp.ReleaseHdc(hdc);
        }

        /// <summary>
        /// XOR線を描画
        /// </summary>
        public void DrawXORLine(Graphics grp, Point pt1, Point pt2, COL col)
        {
            int intThickness = 3;
            PenStyles style = penStyle;

            // Guide lines always use a 1-pixel solid pen, whatever PenStyle holds.
            if (col == COL.GridGuideLineColor)
            {
                intThickness = 1;
                style = PenStyles.PS_SOLID;
            }

            setPenColor(col);

            IntPtr hdc = grp.GetHdc();
            IntPtr hPen = CreatePen(style, intThickness, PENCOLOR);
            SetROP2(hdc, R2_XORPEN);						//描画色の条件にEorPenを要求
            IntPtr oldPen = SelectObject(hdc, hPen);
            IntPtr oldBrush = SelectObject(hdc, GetStockObject(NULL_BRUSH));
            // IntPtr.Zero means the previous current position is not returned.
            MoveToEx(hdc, pt1.X, pt1.Y, IntPtr.Zero);		//始点を指定
            LineTo(hdc, pt2.X, pt2.Y);							//始点から終点へ線を描画
            SelectObject(hdc, oldBrush);
            SelectObject(hdc, oldPen);
            DeleteObject(hPen);
            grp.ReleaseHdc(hdc);
        }

        /// <summary>
        /// XOR円点を描画
        /// </summary>
        public void DrawXORPoint(Graphics grp, Point pt1, int intSize, COL col)
        {
            setPenColor(col);

            IntPtr hdc = grp.GetHdc();
            IntPtr hPen = CreatePen(penStyle, intSize, PENCOLOR);
            SetROP2(hdc, R2_XORPEN);
            IntPtr oldPen = SelectObject(hdc, hPen);
            // The brush uses the pen color and is selected so Ellipse fills the dot as well as
            // edging it; it is deleted with the pen afterwards.
            IntPtr brush = CreateHatchBrush(BrushStyles.HS_PAINT, PENCOLOR);
            IntPtr oldBrush = SelectObject(hdc, brush);

            // The box is built around the center by integer halving: pt1 (100,50) with intSize 9
            // gives 9/2 = 4, so the box runs from (96,46) to (104,54).
            Ellipse(hdc, pt1.X - intSize / 2, pt1.Y - intSize / 2, pt1.X + intSize / 2, pt1.Y + intSize / 2);

            SelectObject(hdc, oldBrush);
            SelectObject(hdc, oldPen);
            DeleteObject(hPen);
            DeleteObject(brush);
            grp.ReleaseHdc(hdc);
        }

        /// <summary>
        /// XOR枠を描画
        /// </summary>
        public void DrawXORPolygon(Graphics grp, Point[] ptArr, COL col, BrushStyles br)
        {
            int intThickness = 2;
            // A null ptArr throws here, before setPenColor or GetHdc, so no device context is left
            // held.
            int vertexQuantity = ptArr.Length;

            setPenColor(col);

            IntPtr hdc = grp.GetHdc();
            IntPtr hPen = CreatePen(penStyle, intThickness, PENCOLOR);
            IntPtr brush = CreateHatchBrush(br, PENCOLOR);
            SetROP2(hdc, R2_XORPEN);						//描画色の条件にEorPenを要求
            // Transparent mode lets the gaps between hatch lines show the pixels beneath instead
            // of painting them with the background color.
            SetBkMode(hdc, new IntPtr(TRANSPARENT));	//半透明を要求
            IntPtr oldPen = SelectObject(hdc, hPen);
            IntPtr oldBrush = SelectObject(hdc, brush);
            // GDI Polygon joins the last vertex back to the first, so callers need not repeat the
            // starting point.
            Polygon(hdc, ptArr, vertexQuantity);			//ポリゴンを描画
            SelectObject(hdc, oldBrush);
            SelectObject(hdc, oldPen);
            DeleteObject(hPen);
            DeleteObject(brush);
            grp.ReleaseHdc(hdc);
        }

        /// <summary>
        /// 色のRGB値を取得
        /// </summary>
        private static int RGB(int R, int G, int B)
        {
            int retVal;
            // Packs the channels as a GDI color with red in the low byte: RGB(0, 200, 255) =
            // 200<<8 | 255<<16 = 0xFFC800; values are not masked, so one above 255 spills into the
            // next channel.
            retVal = R | (G << 8) | (B << 16);
            return retVal;
        }

        /// <summary>
        /// 線色を設定
        /// </summary>
        private void setPenColor(COL col)
        {
            // Under XOR the screen shows each pixel XORed with this color, so the visible shade
            // depends on the background; DefaultColor, NewColor and MapScaleColor share one value.
            switch (col)
            {
                case COL.DefaultColor:
                    PENCOLOR = RGB(0, 200, 255);
                    break;
                case COL.EdittingColor:
                    PENCOLOR = RGB(0, 100, 255);
                    break;
                case COL.NewColor:
                    PENCOLOR = RGB(0, 200, 255);
                    break;
                case COL.GridPointColor:
                    PENCOLOR = RGB(0, 100, 255);
                    break;
                case COL.MapScaleColor:
                    PENCOLOR = RGB(0, 200, 255);
                    break;
                case COL.GridGuideLineColor:
                    PENCOLOR = RGB(0, 220, 255);
                    break;
                default:
                    // XOR with 0 leaves every pixel unchanged, so an unlisted COL draws nothing
                    // visible.
                    PENCOLOR = 0;
                    break;
            }
        }
    }
}
