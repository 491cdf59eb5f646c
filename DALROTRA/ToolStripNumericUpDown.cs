/*
 * Hosts a NumericUpDown in a tool strip at a fixed width of 60, and passes its value and limits
 * straight through to that inner control. The inner control's ValueChanged is raised again as this
 * host's own event, with the host as sender, so handlers attach to the host.
 */
using System;
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// ツールストリップに置く数値入力（NumericUpDown）
    /// </summary>
    public class ToolStripNumericUpDown : ToolStripControlHost
    {
        /// <summary>
        /// 値が変わったときのイベント
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// コンストラクタ（既定は 1～10000、値 100）
        /// </summary>
        public ToolStripNumericUpDown()
            : base(new NumericUpDown())
        {
            NumericUpDown.Minimum = 1;
            NumericUpDown.Maximum = 10000;
            // The limits are set before the value. NumericUpDown throws
            // ArgumentOutOfRangeException for a value outside Minimum..Maximum.
            NumericUpDown.Value = 100;
            // The handler is attached after the starting value is set, so that assignment raises
            // no event.
            NumericUpDown.ValueChanged += (o, e) => ValueChanged?.Invoke(this, e);
        }

        /// <summary>
        /// ツールストリップ上の大きさ（幅は60）
        /// </summary>
        public override System.Drawing.Size GetPreferredSize(System.Drawing.Size constrainingSize)
        {
            // The width stays 60 whatever the constraint; only the height comes from the base
            // calculation.
            return new System.Drawing.Size(60, base.GetPreferredSize(constrainingSize).Height);
        }

        /// <summary>
        /// 中の NumericUpDown
        /// </summary>
        public NumericUpDown NumericUpDown
        {
            get { return (NumericUpDown)Control; }
        }

        /// <summary>
        /// 値
        /// </summary>
        public decimal Value
        {
            get { return NumericUpDown.Value; }
            set { NumericUpDown.Value = value; }
        }

        /// <summary>
        /// 最小値
        /// </summary>
        public decimal Minimum
        {
            get { return NumericUpDown.Minimum; }
            // NumericUpDown moves Maximum and Value up to a new Minimum that lies above them, so
            // setting this can change Value and raise ValueChanged.
            set { NumericUpDown.Minimum = value; }
        }

        /// <summary>
        /// 最大値
        /// </summary>
        public decimal Maximum
        {
            get { return NumericUpDown.Maximum; }
            set { NumericUpDown.Maximum = value; }
        }
    }
}
