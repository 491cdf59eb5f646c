/*
 * Shows a dialog that splits a date range into one to four consecutive periods and a day into one
 * to four hour bands, then writes the result back into the caller's DataSet. The constructor seeds
 * the shared arrays dtDate, intTime and intTimeCal from existing LTM_CLASS rows and sets the count
 * combo boxes. Their handlers fill in default boundaries and then call DateCountVisible or
 * TimeCountVisible to show the matching rows of controls. The per-row change handlers keep the
 * boundaries in increasing order: a rejected pick is put back from the arrays, and for hours the
 * neighbouring bands are shifted. NextButton_Click rebuilds LTM_CLASS from the arrays, adds a
 * default LT_METEOROLOGY row for a new set, deletes LTM_DATA rows outside the chosen range and
 * closes the form.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DALROTRA
{
    public class LTM_TermTime : Form
    {
        /// <summary>
        /// The range passed in by the caller. The pickers' limits are set from it once, in the
        /// constructor, and later code reads the pickers instead.
        /// </summary>
        private DateTime _sdt, _edt;
        /// <summary>
        /// The caller's DataSet, edited in place. NextButton_Click rewrites its LTM_CLASS table,
        /// may add to LT_METEOROLOGY and deletes rows from LTM_DATA, so the caller sees the result
        /// after the form closes.
        /// </summary>
        private DataSet _ds;
        /// <summary>
        /// -1 means a new data set; NextButton_Click then keeps LTM_CLASS and adds a default
        /// LT_METEOROLOGY row.
        /// </summary>
        private int _ltmID;

        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private TableLayoutPanel tableLayoutPanel3;
        /// <summary>
        /// Items are "1" to "4", so SelectedIndex + 1 is the number of periods.
        /// </summary>
        private ComboBox DateCountComboBox;
        /// <summary>
        /// Items are "1" to "4", so SelectedIndex + 1 is the number of hour bands.
        /// </summary>
        private ComboBox TimeCountComboBox;
        private TableLayoutPanel tableLayoutPanel4;
        private TableLayoutPanel tableLayoutPanel5;
        private Label DateTo1Label;
        private Label DateTo2Label;
        private Label DateTo3Label;
        private Label DateTo4Label;
        private Label TimeTo1Label;
        private Label TimeTo2Label;
        private Label TimeTo3Label;
        private Label TimeTo4Label;
        private TextBox Date0TextBox;
        private TextBox Date1TextBox;
        private TextBox Date2TextBox;
        private TextBox Date3TextBox;
        private TextBox Date4TextBox;
        private TextBox Time1TextBox;
        private TextBox Time2TextBox;
        private TextBox Time3TextBox;
        private TextBox Time4TextBox;
        private DateTimePicker Date4DateTimePicker;
        private DateTimePicker Date3DateTimePicker;
        private DateTimePicker Date2DateTimePicker;
        private ComboBox Time4ComboBox;
        private ComboBox Time3ComboBox;
        private ComboBox Time2ComboBox;
        private ComboBox Time1ComboBox;
        private Panel panel1;
        private Label label2;
        private Label label1;
        private DateTimePicker EndDateTimePicker;
        private DateTimePicker StartDateTimePicker;
        private Button NextButton;

        /// <summary>
        /// Number of periods currently shown. DateCountComboBox_SelectedIndexChanged compares the
        /// new count with it to decide whether to fill or clear slots, then updates it.
        /// </summary>
        private int maxTermCount = 1;       // 期間帯の回数
        /// <summary>
        /// Number of hour bands currently shown, used the same way by
        /// TimeCountComboBox_SelectedIndexChanged and read by the Time handlers to leave room for
        /// later bands.
        /// </summary>
        private int maxTimeCount = 1;       // 時間帯の回数

        /// <summary>
        /// Start date of each period. Slot 0 holds the overall start and slots 1 to 3 the first day
        /// of periods 2 to 4, with nullYMD marking a slot not in use. Each period ends the day
        /// before the next one starts.
        /// </summary>
        private DateTime[] dtDate = new DateTime[4];    // 期間帯の設定日（３番めからの日付）
        /// <summary>
        /// Marks an unused dtDate slot. NextButton_Click writes an empty START_DATE for any slot
        /// earlier than the chosen start, which covers this value whenever the range starts after
        /// it.
        /// </summary>
        private DateTime nullYMD = new DateTime(1970, 1, 1);    // NULL値
        /// <summary>
        /// Start hour of each band as 1 to 24, that is the hour combo's index plus one (1 is
        /// 00:00), with -1 marking an unused band.
        /// </summary>
        private int[] intTime = new int[4];             // 時間帯格納（通常の指示値）
        /// <summary>
        /// The same hours on a continuous scale from band 1: a band whose hour is lower than band
        /// 1's gets 24 added, so bands in order have increasing values. Example: band 1 at 9
        /// (08:00) and band 2 at 3 (02:00) gives 27 for band 2.
        /// </summary>
        private int[] intTimeCal = new int[4];          // 時間帯格納（計算値）

        public LTM_TermTime(DateTime sdt, DateTime edt,
                            DataSet ds, int ltmID)
        {
            this.InitializeComponent();

            // 設定から汎用フォントを読込む
            string fontName = Common.ReadSettingValue(SettingItem.SystemFont, (Settings)null).ToString();
            // Replaces the designer's font with the font name read from the settings, at 9 points.
            this.Font = new Font(fontName, 9.0F);

            _sdt = sdt;
            _edt = edt;
            _ds = ds;
            _ltmID = ltmID;

            // The start may move forward to one day before the passed end but never before the
            // passed start. The end picker mirrors this, so the range can shrink but not grow.
            StartDateTimePicker.Value = sdt;
            StartDateTimePicker.MinDate = sdt;
            StartDateTimePicker.MaxDate = edt.AddDays(-1);

            EndDateTimePicker.Value = edt;
            EndDateTimePicker.MinDate = sdt.AddDays(1);
            EndDateTimePicker.MaxDate = edt;

            // Slots 1 to 3 start unused; only slot 0 holds a value until a count handler or a
            // picker fills the rest.
            for (int i = 1; i < 4; i++)
            {
                dtDate[i] = nullYMD;
                intTime[i] = -1;
                intTimeCal[i] = -1;
            }
            dtDate[0] = sdt;

            // Band 1 starts at 00:00 (hour value 1, combo index 0).
            intTime[0] = 1;
            intTimeCal[0] = 1;

            // Until saved rows are read, a single period runs from the start to the end.
            Date0TextBox.Text = sdt.ToShortDateString();
            Date1TextBox.Text = edt.ToShortDateString();

            //表示（今のデータは４行目）
            DataRow[] drRtn = ds.Tables["LTM_CLASS"].Select("START_DATE <> ''");
            // Rows with a START_DATE describe periods, and rows with START_HOUR above 0 describe
            // bands. NextButton_Click writes "" and 0 for unused slots, so these row counts give
            // back the saved counts. Example: three rows saved with two periods give two matches
            // in the first query.
            DataRow[] drRtn1 = ds.Tables["LTM_CLASS"].Select("START_HOUR > 0");

            // Changing SelectedIndex from its initial -1 fires
            // DateCountComboBox_SelectedIndexChanged here and
            // TimeCountComboBox_SelectedIndexChanged on the next line. Those fill default
            // boundaries and show the rows before the saved values below are applied. No matching
            // rows still selects a count of 1.
            DateCountComboBox.SelectedIndex = (drRtn.Length == 0) ? 0 : drRtn.Length - 1;
            TimeCountComboBox.SelectedIndex = (drRtn1.Length == 0) ? 0 : drRtn1.Length - 1;

            // Row 0 is the overall start, which is already shown, so only rows 1 to 3 go into the
            // period pickers. Each assignment runs that picker's ValueChanged checks, and the
            // previous period's end box is set to the day before.
            for (int i = 0; i < drRtn.Length; i++)
            {
                switch (i)
                {
                    case 1:
                        Date2DateTimePicker.Value = Convert.ToDateTime(drRtn[i]["START_DATE"]);
                        Date1TextBox.Text = Date2DateTimePicker.Value.AddDays(-1).ToShortDateString();
                        break;

                    case 2:
                        Date3DateTimePicker.Value = Convert.ToDateTime(drRtn[i]["START_DATE"]);
                        Date2TextBox.Text = Date3DateTimePicker.Value.AddDays(-1).ToShortDateString();
                        break;

                    case 3:
                        Date4DateTimePicker.Value = Convert.ToDateTime(drRtn[i]["START_DATE"]);
                        Date3TextBox.Text = Date4DateTimePicker.Value.AddDays(-1).ToShortDateString();
                        break;

                }
            }
            // Saved hours are 1 to 24, so subtracting one gives the combo index. Band 1's row is
            // skipped, and setting the other indexes runs each band's SelectedIndexChanged
            // handler, which checks the hour against the other bands and stores it.
            for (int i = 0; i < drRtn1.Length; i++)
            {
                switch (i)
                {
                    case 1:
                        Time2ComboBox.SelectedIndex = Convert.ToInt32(drRtn1[i]["START_HOUR"]) - 1;
                        break;

                    case 2:
                        Time3ComboBox.SelectedIndex = Convert.ToInt32(drRtn1[i]["START_HOUR"]) - 1;
                        break;

                    case 3:
                        Time4ComboBox.SelectedIndex = Convert.ToInt32(drRtn1[i]["START_HOUR"]) - 1;
                        break;

                }
            }

        }



        /// <summary>
        /// 期間帯の数
        /// </summary>
        private void DateCountComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 期間の固定途中時点での期間帯の変更
            bool[] blTerm = new bool[4];

            int now = DateCountComboBox.SelectedIndex + 1;
            // When the count grows, each period in use gets a start counted back from the end
            // date, one day apart, so the last period starts on the end date. Example: with an end
            // of 31 March, going from 1 to 3 periods sets slot 2 to 31 March and slot 1 to 30
            // March.
            if (maxTermCount < now)
            {
                for (int i = now; 1 < i; i--)
                {
                    if (dtDate[i - 1] == nullYMD)
                    {
                        dtDate[i - 1] = EndDateTimePicker.Value.AddDays(i - now);
                        blTerm[i - 1] = true;
                    }
                    else
                    {
                        // A slot already in use is moved only when it lies after the latest date
                        // that still leaves one day for each later period, and then only earlier.
                        if (dtDate[i - 1] > EndDateTimePicker.Value.AddDays(i - now))
                        {
                            dtDate[i - 1] = EndDateTimePicker.Value.AddDays(i - now);
                            blTerm[i - 1] = true;
                        }
                    }
                }
            }
            else if (now < maxTermCount)
            {
                // When the count shrinks, slots beyond the new count go back to nullYMD. They are
                // then saved with an empty START_DATE and take default dates again if the count
                // grows later.
                for (int i = 4; now < i; i--)
                {
                    dtDate[i - 1] = nullYMD;
                }
            }

            // For each moved slot, the end box of the period before it shows the day before its
            // start.
            for (int i = 1; i < 4; i++)
            {
                if (blTerm[i])
                {
                    switch (i)
                    {
                        case 1:
                            Date1TextBox.Text = string.Format("{0:yyyy/MM/dd}", dtDate[1].AddDays(-1));
                            break;

                        case 2:
                            Date2TextBox.Text = string.Format("{0:yyyy/MM/dd}", dtDate[2].AddDays(-1));
                            break;

                        case 3:
                            Date3TextBox.Text = string.Format("{0:yyyy/MM/dd}", dtDate[3].AddDays(-1));
                            break;

                    }
                }
            }


            // The count must be stored before DateCountVisible, which switches on it.
            maxTermCount = now;
            DateCountVisible();

            return;
        }

        /// <summary>
        /// 年月日数の変更により、日付表示を切り替える
        /// </summary>
        private void DateCountVisible()
        {
            // 決められた年月日を表示
            Date0TextBox.Text = StartDateTimePicker.Value.ToShortDateString();

            // Shows one row of controls per period and copies the dtDate starts into the pickers;
            // each assignment fires that picker's ValueChanged checks. The last shown row's end
            // box gets the end date. Starts outside their allowed window are then moved: with
            // three periods, period 2 must lie between start + 1 and end − 1 or goes to end − 1,
            // and period 3 between start + 2 and the end, or goes to the end date.
            switch (maxTermCount)
            {
                // With one period, every extra row is hidden and cleared, and the single period
                // ends on the end date.
                case 1:     //１つ渡す
                    ComboBoxVisible(Date2DateTimePicker, DateTo2Label, Date2TextBox, false);
                    ComboBoxVisible(Date3DateTimePicker, DateTo3Label, Date3TextBox, false);
                    ComboBoxVisible(Date4DateTimePicker, DateTo4Label, Date4TextBox, false);

                    Date1TextBox.Text = EndDateTimePicker.Value.ToShortDateString();
                    break;

                case 3:     //３つ渡す

                    //一番目を基準とする（終了日付 - 後ろの数）
                    ComboBoxVisible(Date2DateTimePicker, DateTo2Label, Date2TextBox, true);
                    ComboBoxVisible(Date3DateTimePicker, DateTo3Label, Date3TextBox, true);
                    ComboBoxVisible(Date4DateTimePicker, DateTo4Label, Date4TextBox, false);

                    Date2DateTimePicker.Value = dtDate[1];
                    Date3DateTimePicker.Value = dtDate[2];

                    Date3TextBox.Text = EndDateTimePicker.Value.ToShortDateString();
                    if (Date2DateTimePicker.Value < StartDateTimePicker.Value.AddDays(1) ||
                        EndDateTimePicker.Value.AddDays(-1) < Date2DateTimePicker.Value)
                    {
                        Date2DateTimePicker.Value = EndDateTimePicker.Value.AddDays(-1);
                    }
                    if (Date3DateTimePicker.Value < StartDateTimePicker.Value.AddDays(2) ||
                        EndDateTimePicker.Value < Date3DateTimePicker.Value)
                    {
                        Date3DateTimePicker.Value = EndDateTimePicker.Value;
                    }
                    break;

                case 2:     //２つ渡す
                    ComboBoxVisible(Date2DateTimePicker, DateTo2Label, Date2TextBox, true);
                    ComboBoxVisible(Date3DateTimePicker, DateTo3Label, Date3TextBox, false);
                    ComboBoxVisible(Date4DateTimePicker, DateTo4Label, Date4TextBox, false);

                    Date2DateTimePicker.Value = dtDate[1];

                    Date2TextBox.Text = EndDateTimePicker.Value.ToShortDateString();
                    if (Date2DateTimePicker.Value < StartDateTimePicker.Value.AddDays(1) ||
                        EndDateTimePicker.Value < Date2DateTimePicker.Value)
                    {
                        Date2DateTimePicker.Value = EndDateTimePicker.Value;
                    }
                    break;

                case 4:     //すべて渡す

                    //一番目を基準とする（終了日付 - 後ろの数）
                    ComboBoxVisible(Date2DateTimePicker, DateTo2Label, Date2TextBox, true);
                    ComboBoxVisible(Date3DateTimePicker, DateTo3Label, Date3TextBox, true);
                    ComboBoxVisible(Date4DateTimePicker, DateTo4Label, Date4TextBox, true);

                    Date2DateTimePicker.Value = dtDate[1];
                    Date3DateTimePicker.Value = dtDate[2];
                    Date4DateTimePicker.Value = dtDate[3];

                    Date4TextBox.Text = EndDateTimePicker.Value.ToShortDateString();
                    // With four periods, periods 2, 3 and 4 are pulled to end − 2, end − 1 and the
                    // end date when they fall outside their windows.
                    if (Date2DateTimePicker.Value < StartDateTimePicker.Value.AddDays(1) ||
                        EndDateTimePicker.Value.AddDays(-2) < Date2DateTimePicker.Value)
                    {
                        Date2DateTimePicker.Value = EndDateTimePicker.Value.AddDays(-2);
                    }
                    if (Date3DateTimePicker.Value < StartDateTimePicker.Value.AddDays(2) ||
                        EndDateTimePicker.Value.AddDays(-1) < Date3DateTimePicker.Value)
                    {
                        Date3DateTimePicker.Value = EndDateTimePicker.Value.AddDays(-1);
                    }
                    if (Date4DateTimePicker.Value < StartDateTimePicker.Value.AddDays(3) ||
                        EndDateTimePicker.Value < Date4DateTimePicker.Value)
                    {
                        Date4DateTimePicker.Value = EndDateTimePicker.Value;
                    }
                    break;
            }

            return;
        }

        /// <summary>
        /// 年月日数の変更により、日付ボタンの表示
        /// </summary>
        private void ComboBoxVisible(DateTimePicker cbo, Label lbl, TextBox txt, bool blVisible)
        {
            // A hidden row's end box is cleared. The Date handlers test that text for emptiness so
            // they skip checks against a row that is not shown.
            cbo.Visible = blVisible;
            lbl.Visible = blVisible;
            txt.Visible = blVisible;
            if (!blVisible)
            {
                txt.Text = "";
            }

            return;
        }

        /// <summary>
        /// 時間帯の数
        /// </summary>
        private void TimeCountComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 期間の固定途中時点での期間帯の変更

            int now = TimeCountComboBox.SelectedIndex + 1;
            int value;

            // When the count grows, new bands are filled from the last one backwards. Each starts
            // one hour before the band after it, and the last starts one hour before band 1,
            // wrapping past midnight. Example: band 1 at 1 (00:00) and a change to 3 bands gives
            // band 3 = 24 (23:00) and band 2 = 23 (22:00).
            if (maxTimeCount < now)
            {
                for (int i = now; 1 < i; i--)
                {
                    if (intTime[i - 1] == -1)
                    {
                        if (i == now)
                        {
                            // (24 + h − 2) mod 24 + 1 is the hour value one hour before h, kept
                            // within 1 to 24. Example: h = 1 gives 24.
                            Math.DivRem(24 + intTime[0] - 2, 24, out intTime[i - 1]);
                            intTime[i - 1] += 1;
                        }
                        else
                        {
                            Math.DivRem(24 + intTime[i] - 2, 24, out intTime[i - 1]);
                            intTime[i - 1] += 1;
                        }

                        // Puts the new band on the continuous scale used for ordering.
                        intTimeCal[i - 1] = intTime[i - 1];
                        if (intTime[i - 1] < intTime[0])
                        {
                            intTimeCal[i - 1] += 24;
                        }
                    }
                    else
                    {
                        // For a band already in use, value is one hour before the next band as a
                        // 0-to-23 number, so value + 1 is the latest start the band may keep. If
                        // the band's continuous hour is past that, it is pulled back to it.
                        Math.DivRem(24 + intTime[i] - 2, 24, out value);

                        if ((value < intTime[0] && intTimeCal[i - 1] > value + 24) || (value > intTime[0] && intTimeCal[i - 1] > value))
                        {
                            int work = 0;
                            if (value < intTime[0])
                            {
                                work = 24;
                            }
                            // work re-adds the 24-hour wrap, so intTimeCal stays on the continuous
                            // scale while intTime stays within 1 to 24.
                            intTimeCal[i - 1] = value + work + 1;
                            intTime[i - 1] = intTimeCal[i - 1] - work;
                        }
                        else
                        {
                            intTimeCal[i - 1] = intTime[i - 1];
                            if (intTime[i - 1] < intTime[0])
                            {
                                intTimeCal[i - 1] += 24;
                            }
                        }
                    }
                }
            }
            else if (now < maxTimeCount)
            {
                // When the count shrinks, trailing bands return to -1, which NextButton_Click
                // saves as START_HOUR 0.
                for (int i = 4; now < i; i--)
                {
                    intTime[i - 1] = -1;
                    intTimeCal[i - 1] = -1;
                }
            }

            // Stored before TimeCountVisible, which switches on it.
            maxTimeCount = now;
            TimeCountVisible();

            return;
        }

        /// <summary>
        /// 時間帯の
        /// </summary>
        private void TimeCountVisible()
        {
            // Shows one combo row per band and selects each band's stored hour. That fires the
            // band's SelectedIndexChanged handler; since the hour matches the stored one, bands 2
            // to 4 only refresh intTimeCal. Each band's end box shows the next band's start, and
            // the last band ends at band 1's start, so the bands cover the whole day. A single
            // band runs from its start round to the same hour.
            switch (maxTimeCount)
            {
                case 3:     //すべて渡す

                    ComboBoxVisible(Time2ComboBox, TimeTo2Label, Time2TextBox, true);
                    ComboBoxVisible(Time3ComboBox, TimeTo3Label, Time3TextBox, true);
                    ComboBoxVisible(Time4ComboBox, TimeTo4Label, Time4TextBox, false);

                    Time1ComboBox.SelectedIndex = intTime[0] - 1;
                    Time2ComboBox.SelectedIndex = intTime[1] - 1;
                    Time3ComboBox.SelectedIndex = intTime[2] - 1;

                    Time1TextBox.Text = Time2ComboBox.Text;
                    Time2TextBox.Text = Time3ComboBox.Text;
                    Time3TextBox.Text = Time1ComboBox.Text;
                    break;

                case 2:     //２つ渡す
                    ComboBoxVisible(Time2ComboBox, TimeTo2Label, Time2TextBox, true);
                    ComboBoxVisible(Time3ComboBox, TimeTo3Label, Time3TextBox, false);
                    ComboBoxVisible(Time4ComboBox, TimeTo4Label, Time4TextBox, false);

                    Time1ComboBox.SelectedIndex = intTime[0] - 1;
                    Time2ComboBox.SelectedIndex = intTime[1] - 1;

                    Time1TextBox.Text = Time2ComboBox.Text;
                    Time2TextBox.Text = Time1ComboBox.Text;
                    break;

                case 1:     //１つ渡す
                    ComboBoxVisible(Time2ComboBox, TimeTo2Label, Time2TextBox, false);
                    ComboBoxVisible(Time3ComboBox, TimeTo3Label, Time3TextBox, false);
                    ComboBoxVisible(Time4ComboBox, TimeTo4Label, Time4TextBox, false);

                    Time1ComboBox.SelectedIndex = intTime[0] - 1;

                    Time1TextBox.Text = Time1ComboBox.Text;
                    break;

                case 4:     //すべて渡す

                    ComboBoxVisible(Time2ComboBox, TimeTo2Label, Time2TextBox, true);
                    ComboBoxVisible(Time3ComboBox, TimeTo3Label, Time3TextBox, true);
                    ComboBoxVisible(Time4ComboBox, TimeTo4Label, Time4TextBox, true);

                    Time1ComboBox.SelectedIndex = intTime[0] - 1;
                    Time2ComboBox.SelectedIndex = intTime[1] - 1;
                    Time3ComboBox.SelectedIndex = intTime[2] - 1;
                    Time4ComboBox.SelectedIndex = intTime[3] - 1;

                    Time1TextBox.Text = Time2ComboBox.Text;
                    Time2TextBox.Text = Time3ComboBox.Text;
                    Time3TextBox.Text = Time4ComboBox.Text;
                    Time4TextBox.Text = Time1ComboBox.Text;
                    break;

            }

        }

        /// <summary>
        /// 時間帯ボタンの表示
        /// </summary>
        private void ComboBoxVisible(ComboBox cbo, Label lbl, TextBox txt, bool blVisible)
        {
            cbo.Visible = blVisible;
            lbl.Visible = blVisible;
            txt.Visible = blVisible;
            if (!blVisible)
            {
                // Clearing the selection fires the band's handler, which returns at once on -1
                // without touching intTime.
                cbo.SelectedIndex = -1;
                txt.Text = "";
            }
        }

        /// <summary>
        /// 年月日修正開始年月日
        /// </summary>
        private void StartDateTimePicker_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // 終了年月日より先の年月日
            if (0 < StartDateTimePicker.Value.CompareTo(EndDateTimePicker.Value))
            {
                // The event is not cancelled; the message and the focus call are the only
                // response. The pair is checked again when Next is pressed.
                MessageBox.Show("対象機関の開始年月日と終了年月日が逆転しています。",
                    "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                StartDateTimePicker.Focus();
            }
            else
            {
                Date0TextBox.Text = StartDateTimePicker.Value.ToShortDateString();
                // Slot 0 follows the start picker, so the first saved LTM_CLASS row carries the
                // new start.
                dtDate[0] = StartDateTimePicker.Value;

                // A later start pushes the following period starts forward in a chain, each to one
                // day after the one before. This reaches only the periods in use and stops at the
                // first start that is already after its predecessor. Example: moving the start to
                // 10 May while period 2 starts on 9 May moves period 2 to 11 May, and a period 3
                // on 11 May then goes to 12 May.
                if (0 < DateCountComboBox.SelectedIndex &&
                    Date2DateTimePicker.Value <= StartDateTimePicker.Value)
                {
                    Date2DateTimePicker.Value = StartDateTimePicker.Value.AddDays(1);
                    dtDate[1] = Date2DateTimePicker.Value;

                    if (1 < DateCountComboBox.SelectedIndex &&
                        Date3DateTimePicker.Value <= Date2DateTimePicker.Value)
                    {
                        Date3DateTimePicker.Value = Date2DateTimePicker.Value.AddDays(1);
                        dtDate[2] = Date3DateTimePicker.Value;

                        if (3 == DateCountComboBox.SelectedIndex &&
                            Date4DateTimePicker.Value <= Date3DateTimePicker.Value)
                        {
                            Date4DateTimePicker.Value = Date3DateTimePicker.Value.AddDays(1);
                            dtDate[3] = Date4DateTimePicker.Value;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// 年月日修正終了年月日
        /// </summary>
        private void EndDateTimePicker_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // 終了年月日より先の年月日
            if (0 < StartDateTimePicker.Value.CompareTo(EndDateTimePicker.Value))
            {
                // Only warns and refocuses. Unlike the start handler, it moves no period starts.
                MessageBox.Show("対象機関の開始年月日と終了年月日が逆転しています。",
                    "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                EndDateTimePicker.Focus();
            }
        }

        private void StartDateTimePicker_ValueChanged(object sender, EventArgs e)
        {

        }

        private void EndDateTimePicker_ValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// ダイアログを閉じる
        /// </summary>
        private void NextButton_Click(object sender, EventArgs e)
        {
            // A reversed period is not saved. The date pickers' Validating handlers have already
            // shown the message and put the focus back on the date to correct.
            if (0 < StartDateTimePicker.Value.CompareTo(EndDateTimePicker.Value))
            {
                return;
            }
            // One LTM_CLASS row is written per slot up to the larger of the two counts, so a row
            // can hold a period start, a band hour, or both. Example: 2 periods and 3 bands give 3
            // rows, the third with an empty START_DATE and band 3's hour.
            int Cnt = Math.Max(maxTermCount, maxTimeCount);
            // For an existing set the rows are replaced. Clear removes them outright rather than
            // marking them deleted.
            if (-1 < _ltmID)
            {
                //データの取得
                _ds.Tables["LTM_CLASS"].Clear();

            }

            for (int i = 0; i < Cnt; i++)
            {
                DataRow dr1 = _ds.Tables["LTM_CLASS"].NewRow();
                dr1["LTM_ID"] = _ltmID;
                dr1["CLASS_ID"] = i + 1;
                DateTime tmpDate = Convert.ToDateTime(dtDate[i]);

                // A slot earlier than the chosen start, which includes nullYMD when the start is
                // later, is saved as empty text; the constructor's START_DATE <> '' filter depends
                // on this.
                dr1["START_DATE"] = (tmpDate.CompareTo(StartDateTimePicker.Value) < 0) ? "" : dtDate[i].ToShortDateString();

                // Unused bands are saved as 0, matching the constructor's START_HOUR > 0 filter.
                dr1["START_HOUR"] = (intTime[i] == -1) ? 0 : intTime[i];
                _ds.Tables["LTM_CLASS"].Rows.Add(dr1);
            }
            // A new set also gets its LT_METEOROLOGY row, with fixed default values and the chosen
            // range.
            if (_ltmID == -1)
            {
                DataRow dr2 = _ds.Tables["LT_METEOROLOGY"].NewRow();
                dr2["LTM_ID"] = _ltmID;
                dr2["LTM_NAME"] = "";
                dr2["STATION_NAME"] = "";
                dr2["LATITUDE"] = "35,39.31";
                dr2["LONGITUDE"] = "139,44.43";
                dr2["ANEMOMETER_HEIGHT"] = 10.0;
                dr2["SOURCE_TYPE"] = 5;
                dr2["DATE_START"] = StartDateTimePicker.Value;
                dr2["DATE_END"] = EndDateTimePicker.Value;
                dr2["COMMENT"] = "気象庁のサイトからダウンロードしたAMeDASデータ。";
                _ds.Tables["LT_METEOROLOGY"].Rows.Add(dr2);
            }

            // 日付で抽出して出力条件外のものは削除する。
            string strWork = string.Format("DATE < '{0}'", StartDateTimePicker.Value);
            // LTM_DATA rows dated before the chosen start are deleted. Delete marks them for
            // removal, so they stay in the table in the Deleted state until changes are accepted;
            // rows already in that state are skipped.
            DataRow[] drS = _ds.Tables["LTM_DATA"].Select(strWork);
            for (int i = 0; i < drS.Length; i++)
            {
                if (drS[i].RowState == DataRowState.Deleted)
                {
                    continue;
                }
                drS[i].Delete();
            }

            // Second pass: LTM_DATA rows dated after the chosen end.
            strWork = string.Format("'{0}' < DATE", EndDateTimePicker.Value);
            drS = _ds.Tables["LTM_DATA"].Select(strWork);
            for (int i = 0; i < drS.Length; i++)
            {
                if (drS[i].RowState == DataRowState.Deleted)
                {
                    continue;
                }
                drS[i].Delete();
            }

            // On a form, FindForm returns the form itself, so this closes the dialog. ControlBox
            // is off, so this button is the form's way out.
            this.FindForm().Close();
        }


        /// <summary>
        /// １つ年月日（開始年月日から）の後に処理
        /// </summary>
        private void Date2DateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            // Each failed check shows a message and restores the last accepted value from dtDate.
            // That assignment fires this handler again, so the restored value goes through the
            // same checks before the outer call continues.
            if (Date2DateTimePicker.Value <= StartDateTimePicker.Value)
            {
                MessageBox.Show(string.Format("{0}より前の日付は設定できません。", StartDateTimePicker.Value.AddDays(1)),
                                "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Date2DateTimePicker.Focus();
                Date2DateTimePicker.Value = dtDate[1];
            }

            // Period 2 must start before period 3 whenever period 2's end box has text, that is,
            // whenever its row is shown.
            if (Date2TextBox.Text != "" && Date3DateTimePicker.Value <= Date2DateTimePicker.Value)
            {
                MessageBoxComment.ErrorMessage("３番目の期間帯より後の年月日を指定しています。\n（年月日の変更は取り消されます）");
                Date2DateTimePicker.Focus();
                Date2DateTimePicker.Value = dtDate[1];
            }
            else if ( (EndDateTimePicker.Value.AddDays(2 - maxTermCount)) < Date2DateTimePicker.Value )
            {
                // The latest allowed start leaves one day for each later period: end + (2 − count)
                // days. Example: an end of 31 March with 4 periods allows at most 29 March.
                MessageBoxComment.ErrorMessage("終了日より逆算して、終了日より先になる年月日を指定しています。\n（年月日の変更は取り消されます）");
                Date2DateTimePicker.Focus();
                Date2DateTimePicker.Value = dtDate[1];
            }

            // The value that passes the checks becomes the stored start, and period 1 ends the day
            // before it.
            dtDate[1] = Date2DateTimePicker.Value;
            Date1TextBox.Text = Date2DateTimePicker.Value.AddDays(-1).ToShortDateString();
        }

        /// <summary>
        /// ２つ年月日（開始年月日から）の後に処理
        /// </summary>
        private void Date3DateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            // Period 3 must follow period 2 when slot 1 is in use and precede period 4 when its
            // own end box has text. It may start no later than end + (3 − count) days: end − 1
            // with four periods, the end date with three.
            if (dtDate[1] != nullYMD && Date3DateTimePicker.Value <= Date2DateTimePicker.Value)
            {
                MessageBoxComment.ErrorMessage("２番目の期間帯より前の年月日を指定しています。\n（年月日の変更は取り消されます）");
                Date3DateTimePicker.Focus();
                Date3DateTimePicker.Value = dtDate[2];
            }
            else if (Date3TextBox.Text != "" && Date3DateTimePicker.Value >= Date4DateTimePicker.Value)
            {
                MessageBoxComment.ErrorMessage("４番目の期間帯より後の年月日を指定しています。\n（年月日の変更は取り消されます）");
                Date3DateTimePicker.Focus();
                Date3DateTimePicker.Value = dtDate[2];
            }
            else if ((EndDateTimePicker.Value.AddDays(3 - maxTermCount)) < Date3DateTimePicker.Value)
            {
                MessageBoxComment.ErrorMessage("終了日より逆算して、終了日より先になる年月日を指定しています。\n（年月日の変更は取り消されます）");
                Date3DateTimePicker.Focus();
                Date3DateTimePicker.Value = dtDate[2];
            }

            dtDate[2] = Date3DateTimePicker.Value;
            Date2TextBox.Text = Date3DateTimePicker.Value.AddDays(-1).ToShortDateString();
        }

        /// <summary>
        /// ３つ年月日（開始年月日から）の後に処理
        /// </summary>
        private void Date4DateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            // Period 4 must follow period 3 and start no later than the end date. Unlike the other
            // date handlers, both checks always run, so a value restored by the first is checked
            // again by the second.
            if( dtDate[2] != nullYMD && Date4DateTimePicker.Value <= Date3DateTimePicker.Value)
            {
                MessageBoxComment.ErrorMessage("３番目の期間帯より前の年月日を指定しています。\n（年月日の変更は取り消されます）");
                Date4DateTimePicker.Focus();
                Date4DateTimePicker.Value = dtDate[3];
            }
            if (Date4DateTimePicker.Value > EndDateTimePicker.Value)
            {
                MessageBoxComment.ErrorMessage("終了日より逆算して、終了日より先になる年月日を指定しています。\n（年月日の変更は取り消されます）");
                Date4DateTimePicker.Focus();
                Date4DateTimePicker.Value = dtDate[3];
            }

            dtDate[3] = Date4DateTimePicker.Value;
            Date3TextBox.Text = Date4DateTimePicker.Value.AddDays(-1).ToShortDateString();
        }

        /// <summary>
        /// １つ年月日（開始年月日から）の後に処理
        /// </summary>
        private void Time1ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// ２つ年月日（開始時から）の後に処理
        /// </summary>
        private void Time2ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // -1 comes from ComboBoxVisible hiding the row, and nothing is stored for it.
            if (Time2ComboBox.SelectedIndex == -1) return;

            // Selecting the hour already stored, as TimeCountVisible and the reverts below do,
            // only refreshes intTimeCal[1].
            if (Time2ComboBox.SelectedIndex + 1 == intTime[1])
            {
                intTimeCal[1] = intTime[1];
                if (intTime[1] < intTime[0])
                {
                    intTimeCal[1] += 24;
                }
                return;
            }

            // 時間帯が被る時
            if (Time2ComboBox.Text == Time1ComboBox.Text)
            {
                // Band 2 may not start at band 1's hour; the choice is undone and focus goes to
                // band 1.
                MessageBoxComment.ErrorMessage("時間帯１の開始時刻の修正を行ってください。");
                Time2ComboBox.SelectedIndex = intTime[1] - 1;
                CheckData.ErrorFocus(Time1ComboBox);
            }
            else
            {
                // value is the chosen hour on the continuous scale plus one hour for each band
                // after band 2, so the test sees where the last band would fall. Example with band
                // 1 at 1 (00:00) and 3 bands: choosing 23:00 gives 24 + 1 = 25, and 25 − 24 equals
                // band 1's hour, so band 3 has no room and the choice is undone.
                int value = Time2ComboBox.SelectedIndex + 1;
                if (value < intTime[0])
                {
                    value += 24;
                }
                value += (maxTimeCount - 2);

                // 時間帯がおかしい場合
                if ((value - 1 < intTime[0]) || (value - 24 == intTime[0]))
                {
                    MessageBoxComment.ErrorMessage("時間帯１の開始時刻の修正を行ってください。");
                    Time2ComboBox.SelectedIndex = intTime[1] - 1;
                    CheckData.ErrorFocus(Time1ComboBox);
                }
            }

            // After a revert the combo shows the stored hour again, so the lines below store that
            // same value. Band 1's end box shows band 2's start, and with two bands band 2 ends at
            // band 1's start.
            Time1TextBox.Text = Time2ComboBox.Text;
            if (maxTimeCount == 2)
            {
                Time2TextBox.Text = Time1ComboBox.Text;
            }

            // 値再表示
            intTime[1] = Time2ComboBox.SelectedIndex + 1;
            intTimeCal[1] = intTime[1];
            if (intTime[1] < intTime[0])
            {
                intTimeCal[1] += 24;
            }

            // 表示時間がおかしい場合
            if (intTimeCal[0] >= intTimeCal[1])
            {
                // If band 1 is not before band 2 on the continuous scale, band 1 moves to the hour
                // before band 2. The index is that continuous hour minus 2, brought into 0 to 23:
                // 10 (09:00) gives index 8 (08:00), and 1 gives 23 (23:00).
                if (intTimeCal[1] <= 2)
                {
                    Time1ComboBox.SelectedIndex = intTimeCal[1] + 24 - 2;
                }
                else if (intTimeCal[1] < 26)
                {
                    Time1ComboBox.SelectedIndex = intTimeCal[1] - 2;
                }
                else
                {
                    Time1ComboBox.SelectedIndex = intTimeCal[1] - 24 - 2;
                }
            }

            if (2 < maxTimeCount)
            {
                // If band 3 is not after band 2, band 3 moves to the hour after band 2. Its index
                // equals band 2's continuous hour, less 24 past midnight: 24 (23:00) gives index 0
                // (00:00). Setting it runs Time3ComboBox_SelectedIndexChanged.
                if (intTimeCal[1] >= intTimeCal[2])
                {
                    if (intTimeCal[1] < 24)
                    {
                        Time3ComboBox.SelectedIndex = intTimeCal[1];
                    }
                    else
                    {
                        Time3ComboBox.SelectedIndex = intTimeCal[1] - 24;
                    }
                }
            }

        }

        /// <summary>
        /// ３つ年月日の後に処理
        /// </summary>
        private void Time3ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Time3ComboBox.SelectedIndex == -1) return;

            // Follows the same pattern as Time2ComboBox_SelectedIndexChanged, moved to band 3:
            // picking the stored hour again only refreshes intTimeCal[2].
            if (Time3ComboBox.SelectedIndex + 1 == intTime[2])
            {
                intTimeCal[2] = intTime[2];
                if (intTime[2] < intTime[0])
                {
                    intTimeCal[2] += 24;
                }
                return;
            }

            // 時間帯が被る時
            if ((maxTimeCount == 3) && (Time3ComboBox.Text == Time1ComboBox.Text))
            {
                MessageBoxComment.ErrorMessage("時間帯１の開始時刻の修正を行ってください。");
                Time3ComboBox.SelectedIndex = intTime[2] - 1;
                CheckData.ErrorFocus(Time1ComboBox);
            }
            else
            {
                // One hour is added for each band after band 3. value − 2 < band 1's hour means
                // band 3 sits at band 1's hour or the next one, leaving no hour for band 2.
                // Example with band 1 at 1 and 3 bands: choosing 01:00 gives 2, and 2 − 2 = 0 is
                // below 1.
                int value = Time3ComboBox.SelectedIndex + 1;
                if (value < intTime[0])
                {
                    value += 24;
                }
                value += (maxTimeCount - 3);

                // 時間帯がおかしい場合
                if ((value - 2 < intTime[0]) || (value - 24 == intTime[0]))
                {
                    MessageBoxComment.ErrorMessage("時間帯１の開始時刻の修正を行ってください。");
                    Time3ComboBox.SelectedIndex = intTime[2] - 1;
                    CheckData.ErrorFocus(Time1ComboBox);
                }
            }

            Time2TextBox.Text = Time3ComboBox.Text;
            // Stops here, without storing the hour or adjusting bands 2 and 4, when band 3's end
            // box is empty.
            if (Time3TextBox.Text == "") return;     //２つ取らない場合は入らない
            if (maxTimeCount == 3)
            {
                Time3TextBox.Text = Time1ComboBox.Text;
            }

            // 値再表示
            intTime[2] = Time3ComboBox.SelectedIndex + 1;
            intTimeCal[2] = intTime[2];
            if (intTime[2] < intTime[0])
            {
                intTimeCal[2] += 24;
            }

            // Band 2 moves to the hour before band 3 when it is not earlier, using the same index
            // arithmetic as band 1 in Time2ComboBox_SelectedIndexChanged.
            if (intTimeCal[1] >= intTimeCal[2])
            {
                if (intTimeCal[2] <= 2)
                {
                    Time2ComboBox.SelectedIndex = intTimeCal[2] + 24 - 2;
                }
                else if (intTimeCal[2] < 26)
                {
                    Time2ComboBox.SelectedIndex = intTimeCal[2] - 2;
                }
                else
                {
                    Time2ComboBox.SelectedIndex = intTimeCal[2] - 24 - 2;
                }
            }

            //４つ取る場合は以下
            if (maxTimeCount > 3)
            {
                // With four bands, band 4 moves to the hour after band 3 when it is not later.
                if (intTimeCal[2] >= intTimeCal[3])
                {
                    if (intTimeCal[2] < 24)
                    {
                        Time4ComboBox.SelectedIndex = intTimeCal[2];
                    }
                    else
                    {
                        Time4ComboBox.SelectedIndex = intTimeCal[2] - 24;
                    }
                }
            }

        }

        /// <summary>
        /// ４つ年月日の後に処理
        /// </summary>
        private void Time4ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Time4ComboBox.SelectedIndex == -1) return;

            if (Time4ComboBox.SelectedIndex + 1 == intTime[3])
            {
                intTimeCal[3] = intTime[3];
                if (intTime[3] < intTime[0])
                {
                    intTimeCal[3] += 24;
                }
                return;
            }

            // 時間帯が被る時
            if ((maxTimeCount == 4) && (Time4ComboBox.Text == Time1ComboBox.Text))
            {
                MessageBoxComment.ErrorMessage("時間帯１の開始時刻の修正を行ってください。");
                Time4ComboBox.SelectedIndex = intTime[3] - 1;
                CheckData.ErrorFocus(Time1ComboBox);
            }
            else
            {
                // With four bands the offset is 0. value − 3 < band 1's hour means band 4 leaves
                // no room for one hour each for bands 2 and 3.
                int value = Time4ComboBox.SelectedIndex + 1;
                if (value < intTime[0])
                {
                    value += 24;
                }
                value += (maxTimeCount - 4);

                // 時間帯がおかしい場合
                if (value - 3 < intTime[0] || value - 24 == intTime[0] )
                {
                    MessageBoxComment.ErrorMessage("時間帯１の開始時刻の修正を行ってください。");
                    Time4ComboBox.SelectedIndex = intTime[3] - 1;
                    CheckData.ErrorFocus(Time1ComboBox);
                }
            }

            Time3TextBox.Text = Time4ComboBox.Text;
            // Stops without storing the hour when band 4's end box is empty.
            if (Time4TextBox.Text == "") return;     //３つ取らない場合は入らない
            if (maxTimeCount == 4)
            {
                Time4TextBox.Text = Time1ComboBox.Text;
            }


            // 値再表示
            intTime[3] = Time4ComboBox.SelectedIndex + 1;
            intTimeCal[3] = intTime[3];
            if (intTime[3] < intTime[0])
            {
                intTimeCal[3] += 24;
            }

            // 表示時間がおかしい場合
            if (intTimeCal[2] >= intTimeCal[3])
            {
                // Band 3 is pulled to the hour before band 4 when needed. Band 4 is the last band,
                // so nothing after it is adjusted.
                if (intTimeCal[3] <= 2)
                {
                    Time3ComboBox.SelectedIndex = intTimeCal[3] + 24 - 2;
                }
                else if (intTimeCal[3] < 26)
                {
                    Time3ComboBox.SelectedIndex = intTimeCal[3] - 2;
                }
                else
                {
                    Time3ComboBox.SelectedIndex = intTimeCal[3] - 24 - 2;
                }
            }
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer components, then the form's own resources through the base
            // class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windowsフォーム デザイナで生成されたコード

        /// <summary>
        /// Builds the layout: a header with the overall start and end pickers, a row with the
        /// period group and the hour-band group, and the Next button. Each group has a 1-to-4 count
        /// combo above four rows, each with a start control, a "～" label and a read-only end box.
        /// The hour combos list 00:00 to 23:00, so index + 1 is the stored hour value, and the
        /// period pickers accept dates only within a fixed range. The constructor replaces the Font
        /// set here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LTM_TermTime));
            string[] hourItems = new string[] {
                "00:00", "01:00", "02:00", "03:00", "04:00", "05:00",
                "06:00", "07:00", "08:00", "09:00", "10:00", "11:00",
                "12:00", "13:00", "14:00", "15:00", "16:00", "17:00",
                "18:00", "19:00", "20:00", "21:00", "22:00", "23:00"};
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.groupBox1 = new GroupBox();
            this.tableLayoutPanel4 = new TableLayoutPanel();
            this.Date4DateTimePicker = new DateTimePicker();
            this.Date3DateTimePicker = new DateTimePicker();
            this.Date1TextBox = new TextBox();
            this.DateTo1Label = new Label();
            this.DateTo2Label = new Label();
            this.DateTo3Label = new Label();
            this.DateTo4Label = new Label();
            this.Date0TextBox = new TextBox();
            this.Date2TextBox = new TextBox();
            this.Date3TextBox = new TextBox();
            this.Date4TextBox = new TextBox();
            this.Date2DateTimePicker = new DateTimePicker();
            this.DateCountComboBox = new ComboBox();
            this.groupBox2 = new GroupBox();
            this.tableLayoutPanel5 = new TableLayoutPanel();
            this.Time4ComboBox = new ComboBox();
            this.Time3ComboBox = new ComboBox();
            this.Time2ComboBox = new ComboBox();
            this.Time1TextBox = new TextBox();
            this.TimeTo1Label = new Label();
            this.TimeTo2Label = new Label();
            this.TimeTo3Label = new Label();
            this.TimeTo4Label = new Label();
            this.Time2TextBox = new TextBox();
            this.Time3TextBox = new TextBox();
            this.Time4TextBox = new TextBox();
            this.Time1ComboBox = new ComboBox();
            this.TimeCountComboBox = new ComboBox();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.NextButton = new Button();
            this.panel1 = new Panel();
            this.EndDateTimePicker = new DateTimePicker();
            this.StartDateTimePicker = new DateTimePicker();
            this.label2 = new Label();
            this.label1 = new Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Margin = new Padding(3, 4, 3, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 160F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Size = new Size(459, 255);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
            this.tableLayoutPanel2.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.groupBox2, 1, 0);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(3, 44);
            this.tableLayoutPanel2.Margin = new Padding(3, 4, 3, 4);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new Size(453, 152);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tableLayoutPanel4);
            this.groupBox1.Controls.Add(this.DateCountComboBox);
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Location = new Point(3, 4);
            this.groupBox1.Margin = new Padding(3, 4, 3, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new Padding(3, 4, 3, 4);
            this.groupBox1.Size = new Size(265, 144);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "期間帯";
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 3;
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 25F));
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel4.Controls.Add(this.Date4DateTimePicker, 0, 3);
            this.tableLayoutPanel4.Controls.Add(this.Date3DateTimePicker, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this.Date1TextBox, 2, 0);
            this.tableLayoutPanel4.Controls.Add(this.DateTo1Label, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.DateTo2Label, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.DateTo3Label, 1, 2);
            this.tableLayoutPanel4.Controls.Add(this.DateTo4Label, 1, 3);
            this.tableLayoutPanel4.Controls.Add(this.Date0TextBox, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.Date2TextBox, 2, 1);
            this.tableLayoutPanel4.Controls.Add(this.Date3TextBox, 2, 2);
            this.tableLayoutPanel4.Controls.Add(this.Date4TextBox, 2, 3);
            this.tableLayoutPanel4.Controls.Add(this.Date2DateTimePicker, 0, 1);
            this.tableLayoutPanel4.Dock = DockStyle.Fill;
            this.tableLayoutPanel4.Location = new Point(3, 20);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 4;
            this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel4.Size = new Size(259, 120);
            this.tableLayoutPanel4.TabIndex = 1;
            // 
            // Date4DateTimePicker
            // 
            this.Date4DateTimePicker.Anchor = AnchorStyles.Right;
            this.Date4DateTimePicker.Format = DateTimePickerFormat.Short;
            this.Date4DateTimePicker.ImeMode = ImeMode.Off;
            this.Date4DateTimePicker.Location = new Point(3, 93);
            this.Date4DateTimePicker.MaxDate = new DateTime(2037, 12, 31, 0, 0, 0, 0);
            this.Date4DateTimePicker.MinDate = new DateTime(1976, 1, 1, 0, 0, 0, 0);
            this.Date4DateTimePicker.Name = "Date4DateTimePicker";
            this.Date4DateTimePicker.Size = new Size(111, 23);
            this.Date4DateTimePicker.TabIndex = 11;
            this.Date4DateTimePicker.ValueChanged += new EventHandler(this.Date4DateTimePicker_ValueChanged);
            // 
            // Date3DateTimePicker
            // 
            this.Date3DateTimePicker.Anchor = AnchorStyles.Right;
            this.Date3DateTimePicker.Format = DateTimePickerFormat.Short;
            this.Date3DateTimePicker.ImeMode = ImeMode.Off;
            this.Date3DateTimePicker.Location = new Point(3, 63);
            this.Date3DateTimePicker.MaxDate = new DateTime(2037, 12, 31, 0, 0, 0, 0);
            this.Date3DateTimePicker.MinDate = new DateTime(1976, 1, 1, 0, 0, 0, 0);
            this.Date3DateTimePicker.Name = "Date3DateTimePicker";
            this.Date3DateTimePicker.Size = new Size(111, 23);
            this.Date3DateTimePicker.TabIndex = 10;
            this.Date3DateTimePicker.ValueChanged += new EventHandler(this.Date3DateTimePicker_ValueChanged);
            // 
            // Date1TextBox
            // 
            this.Date1TextBox.Anchor = AnchorStyles.Left;
            this.Date1TextBox.Location = new Point(145, 3);
            this.Date1TextBox.Name = "Date1TextBox";
            this.Date1TextBox.ReadOnly = true;
            this.Date1TextBox.Size = new Size(111, 23);
            this.Date1TextBox.TabIndex = 5;
            // 
            // DateTo1Label
            // 
            this.DateTo1Label.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.DateTo1Label.AutoSize = true;
            this.DateTo1Label.Location = new Point(120, 7);
            this.DateTo1Label.Name = "DateTo1Label";
            this.DateTo1Label.Size = new Size(19, 15);
            this.DateTo1Label.TabIndex = 0;
            this.DateTo1Label.Text = "～";
            // 
            // DateTo2Label
            // 
            this.DateTo2Label.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.DateTo2Label.AutoSize = true;
            this.DateTo2Label.Location = new Point(120, 37);
            this.DateTo2Label.Name = "DateTo2Label";
            this.DateTo2Label.Size = new Size(19, 15);
            this.DateTo2Label.TabIndex = 1;
            this.DateTo2Label.Text = "～";
            // 
            // DateTo3Label
            // 
            this.DateTo3Label.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.DateTo3Label.AutoSize = true;
            this.DateTo3Label.Location = new Point(120, 67);
            this.DateTo3Label.Name = "DateTo3Label";
            this.DateTo3Label.Size = new Size(19, 15);
            this.DateTo3Label.TabIndex = 2;
            this.DateTo3Label.Text = "～";
            // 
            // DateTo4Label
            // 
            this.DateTo4Label.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.DateTo4Label.AutoSize = true;
            this.DateTo4Label.Location = new Point(120, 97);
            this.DateTo4Label.Name = "DateTo4Label";
            this.DateTo4Label.Size = new Size(19, 15);
            this.DateTo4Label.TabIndex = 3;
            this.DateTo4Label.Text = "～";
            // 
            // Date0TextBox
            // 
            this.Date0TextBox.Anchor = AnchorStyles.Right;
            this.Date0TextBox.Location = new Point(3, 3);
            this.Date0TextBox.Name = "Date0TextBox";
            this.Date0TextBox.ReadOnly = true;
            this.Date0TextBox.Size = new Size(111, 23);
            this.Date0TextBox.TabIndex = 4;
            // 
            // Date2TextBox
            // 
            this.Date2TextBox.Anchor = AnchorStyles.Left;
            this.Date2TextBox.Location = new Point(145, 33);
            this.Date2TextBox.Name = "Date2TextBox";
            this.Date2TextBox.ReadOnly = true;
            this.Date2TextBox.Size = new Size(111, 23);
            this.Date2TextBox.TabIndex = 6;
            // 
            // Date3TextBox
            // 
            this.Date3TextBox.Anchor = AnchorStyles.Left;
            this.Date3TextBox.Location = new Point(145, 63);
            this.Date3TextBox.Name = "Date3TextBox";
            this.Date3TextBox.ReadOnly = true;
            this.Date3TextBox.Size = new Size(111, 23);
            this.Date3TextBox.TabIndex = 7;
            // 
            // Date4TextBox
            // 
            this.Date4TextBox.Anchor = AnchorStyles.Left;
            this.Date4TextBox.Location = new Point(145, 93);
            this.Date4TextBox.Name = "Date4TextBox";
            this.Date4TextBox.ReadOnly = true;
            this.Date4TextBox.Size = new Size(111, 23);
            this.Date4TextBox.TabIndex = 8;
            // 
            // Date2DateTimePicker
            // 
            this.Date2DateTimePicker.Anchor = AnchorStyles.Right;
            this.Date2DateTimePicker.Format = DateTimePickerFormat.Short;
            this.Date2DateTimePicker.ImeMode = ImeMode.Off;
            this.Date2DateTimePicker.Location = new Point(3, 33);
            this.Date2DateTimePicker.MaxDate = new DateTime(2037, 12, 31, 0, 0, 0, 0);
            this.Date2DateTimePicker.MinDate = new DateTime(1976, 1, 1, 0, 0, 0, 0);
            this.Date2DateTimePicker.Name = "Date2DateTimePicker";
            this.Date2DateTimePicker.Size = new Size(111, 23);
            this.Date2DateTimePicker.TabIndex = 9;
            this.Date2DateTimePicker.ValueChanged += new EventHandler(this.Date2DateTimePicker_ValueChanged);
            // 
            // DateCountComboBox
            // 
            this.DateCountComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.DateCountComboBox.FormattingEnabled = true;
            this.DateCountComboBox.Items.AddRange(new object[] { "1", "2", "3", "4" });
            this.DateCountComboBox.Location = new Point(55, -1);
            this.DateCountComboBox.Margin = new Padding(3, 4, 3, 4);
            this.DateCountComboBox.Name = "DateCountComboBox";
            this.DateCountComboBox.Size = new Size(40, 23);
            this.DateCountComboBox.TabIndex = 0;
            this.DateCountComboBox.SelectedIndexChanged += new EventHandler(this.DateCountComboBox_SelectedIndexChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tableLayoutPanel5);
            this.groupBox2.Controls.Add(this.TimeCountComboBox);
            this.groupBox2.Dock = DockStyle.Fill;
            this.groupBox2.Location = new Point(274, 4);
            this.groupBox2.Margin = new Padding(3, 4, 3, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new Padding(3, 4, 3, 4);
            this.groupBox2.Size = new Size(176, 144);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "時間帯";
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 3;
            this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 25F));
            this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel5.Controls.Add(this.Time4ComboBox, 0, 3);
            this.tableLayoutPanel5.Controls.Add(this.Time3ComboBox, 0, 2);
            this.tableLayoutPanel5.Controls.Add(this.Time2ComboBox, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.Time1TextBox, 2, 0);
            this.tableLayoutPanel5.Controls.Add(this.TimeTo1Label, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.TimeTo2Label, 1, 1);
            this.tableLayoutPanel5.Controls.Add(this.TimeTo3Label, 1, 2);
            this.tableLayoutPanel5.Controls.Add(this.TimeTo4Label, 1, 3);
            this.tableLayoutPanel5.Controls.Add(this.Time2TextBox, 2, 1);
            this.tableLayoutPanel5.Controls.Add(this.Time3TextBox, 2, 2);
            this.tableLayoutPanel5.Controls.Add(this.Time4TextBox, 2, 3);
            this.tableLayoutPanel5.Controls.Add(this.Time1ComboBox, 0, 0);
            this.tableLayoutPanel5.Dock = DockStyle.Fill;
            this.tableLayoutPanel5.Location = new Point(3, 20);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 4;
            this.tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel5.Size = new Size(170, 120);
            this.tableLayoutPanel5.TabIndex = 1;
            // 
            // Time4ComboBox
            // 
            this.Time4ComboBox.Anchor = AnchorStyles.Right;
            this.Time4ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Time4ComboBox.FormattingEnabled = true;
            this.Time4ComboBox.Items.AddRange(hourItems);
            this.Time4ComboBox.Location = new Point(9, 95);
            this.Time4ComboBox.Name = "Time4ComboBox";
            this.Time4ComboBox.Size = new Size(60, 23);
            this.Time4ComboBox.TabIndex = 16;
            this.Time4ComboBox.SelectedIndexChanged += new EventHandler(this.Time4ComboBox_SelectedIndexChanged);
            // 
            // Time3ComboBox
            // 
            this.Time3ComboBox.Anchor = AnchorStyles.Right;
            this.Time3ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Time3ComboBox.FormattingEnabled = true;
            this.Time3ComboBox.Items.AddRange(hourItems);
            this.Time3ComboBox.Location = new Point(9, 65);
            this.Time3ComboBox.Name = "Time3ComboBox";
            this.Time3ComboBox.Size = new Size(60, 23);
            this.Time3ComboBox.TabIndex = 15;
            this.Time3ComboBox.SelectedIndexChanged += new EventHandler(this.Time3ComboBox_SelectedIndexChanged);
            // 
            // Time2ComboBox
            // 
            this.Time2ComboBox.Anchor = AnchorStyles.Right;
            this.Time2ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Time2ComboBox.FormattingEnabled = true;
            this.Time2ComboBox.Items.AddRange(hourItems);
            this.Time2ComboBox.Location = new Point(9, 35);
            this.Time2ComboBox.Name = "Time2ComboBox";
            this.Time2ComboBox.Size = new Size(60, 23);
            this.Time2ComboBox.TabIndex = 14;
            this.Time2ComboBox.SelectedIndexChanged += new EventHandler(this.Time2ComboBox_SelectedIndexChanged);
            // 
            // Time1TextBox
            // 
            this.Time1TextBox.Anchor = AnchorStyles.Left;
            this.Time1TextBox.Location = new Point(100, 3);
            this.Time1TextBox.Name = "Time1TextBox";
            this.Time1TextBox.ReadOnly = true;
            this.Time1TextBox.Size = new Size(40, 23);
            this.Time1TextBox.TabIndex = 9;
            // 
            // TimeTo1Label
            // 
            this.TimeTo1Label.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.TimeTo1Label.AutoSize = true;
            this.TimeTo1Label.Location = new Point(75, 7);
            this.TimeTo1Label.Name = "TimeTo1Label";
            this.TimeTo1Label.Size = new Size(19, 15);
            this.TimeTo1Label.TabIndex = 4;
            this.TimeTo1Label.Text = "～";
            // 
            // TimeTo2Label
            // 
            this.TimeTo2Label.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.TimeTo2Label.AutoSize = true;
            this.TimeTo2Label.Location = new Point(75, 37);
            this.TimeTo2Label.Name = "TimeTo2Label";
            this.TimeTo2Label.Size = new Size(19, 15);
            this.TimeTo2Label.TabIndex = 5;
            this.TimeTo2Label.Text = "～";
            // 
            // TimeTo3Label
            // 
            this.TimeTo3Label.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.TimeTo3Label.AutoSize = true;
            this.TimeTo3Label.Location = new Point(75, 67);
            this.TimeTo3Label.Name = "TimeTo3Label";
            this.TimeTo3Label.Size = new Size(19, 15);
            this.TimeTo3Label.TabIndex = 6;
            this.TimeTo3Label.Text = "～";
            // 
            // TimeTo4Label
            // 
            this.TimeTo4Label.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.TimeTo4Label.AutoSize = true;
            this.TimeTo4Label.Location = new Point(75, 97);
            this.TimeTo4Label.Name = "TimeTo4Label";
            this.TimeTo4Label.Size = new Size(19, 15);
            this.TimeTo4Label.TabIndex = 7;
            this.TimeTo4Label.Text = "～";
            // 
            // Time2TextBox
            // 
            this.Time2TextBox.Anchor = AnchorStyles.Left;
            this.Time2TextBox.Location = new Point(100, 33);
            this.Time2TextBox.Name = "Time2TextBox";
            this.Time2TextBox.ReadOnly = true;
            this.Time2TextBox.Size = new Size(40, 23);
            this.Time2TextBox.TabIndex = 10;
            // 
            // Time3TextBox
            // 
            this.Time3TextBox.Anchor = AnchorStyles.Left;
            this.Time3TextBox.Location = new Point(100, 63);
            this.Time3TextBox.Name = "Time3TextBox";
            this.Time3TextBox.ReadOnly = true;
            this.Time3TextBox.Size = new Size(40, 23);
            this.Time3TextBox.TabIndex = 11;
            // 
            // Time4TextBox
            // 
            this.Time4TextBox.Anchor = AnchorStyles.Left;
            this.Time4TextBox.Location = new Point(100, 93);
            this.Time4TextBox.Name = "Time4TextBox";
            this.Time4TextBox.ReadOnly = true;
            this.Time4TextBox.Size = new Size(40, 23);
            this.Time4TextBox.TabIndex = 12;
            // 
            // Time1ComboBox
            // 
            this.Time1ComboBox.Anchor = AnchorStyles.Right;
            this.Time1ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Time1ComboBox.FormattingEnabled = true;
            this.Time1ComboBox.Items.AddRange(hourItems);
            this.Time1ComboBox.Location = new Point(9, 5);
            this.Time1ComboBox.Name = "Time1ComboBox";
            this.Time1ComboBox.Size = new Size(60, 23);
            this.Time1ComboBox.TabIndex = 13;
            this.Time1ComboBox.SelectedIndexChanged += new EventHandler(this.Time1ComboBox_SelectedIndexChanged);
            // 
            // TimeCountComboBox
            // 
            this.TimeCountComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.TimeCountComboBox.FormattingEnabled = true;
            this.TimeCountComboBox.Items.AddRange(new object[] { "1", "2", "3", "4" });
            this.TimeCountComboBox.Location = new Point(55, -1);
            this.TimeCountComboBox.Margin = new Padding(3, 4, 3, 4);
            this.TimeCountComboBox.Name = "TimeCountComboBox";
            this.TimeCountComboBox.Size = new Size(40, 23);
            this.TimeCountComboBox.TabIndex = 0;
            this.TimeCountComboBox.SelectedIndexChanged += new EventHandler(this.TimeCountComboBox_SelectedIndexChanged);
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            this.tableLayoutPanel3.Controls.Add(this.NextButton, 2, 0);
            this.tableLayoutPanel3.Dock = DockStyle.Fill;
            this.tableLayoutPanel3.Location = new Point(3, 219);
            this.tableLayoutPanel3.Margin = new Padding(3, 4, 3, 4);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new Size(453, 32);
            this.tableLayoutPanel3.TabIndex = 1;
            // 
            // NextButton
            // 
            this.NextButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.NextButton.Location = new Point(366, 4);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new Size(84, 23);
            this.NextButton.TabIndex = 0;
            this.NextButton.Text = "次へ";
            this.NextButton.UseVisualStyleBackColor = true;
            this.NextButton.Click += new EventHandler(this.NextButton_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.EndDateTimePicker);
            this.panel1.Controls.Add(this.StartDateTimePicker);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(453, 34);
            this.panel1.TabIndex = 2;
            // 
            // EndDateTimePicker
            // 
            this.EndDateTimePicker.Anchor = AnchorStyles.Left;
            this.EndDateTimePicker.Format = DateTimePickerFormat.Short;
            this.EndDateTimePicker.Location = new Point(211, 6);
            this.EndDateTimePicker.Name = "EndDateTimePicker";
            this.EndDateTimePicker.Size = new Size(110, 23);
            this.EndDateTimePicker.TabIndex = 4;
            this.EndDateTimePicker.ValueChanged += new EventHandler(this.EndDateTimePicker_ValueChanged);
            this.EndDateTimePicker.Validating += new System.ComponentModel.CancelEventHandler(this.EndDateTimePicker_Validating);
            // 
            // StartDateTimePicker
            // 
            this.StartDateTimePicker.Anchor = AnchorStyles.Left;
            this.StartDateTimePicker.Format = DateTimePickerFormat.Short;
            this.StartDateTimePicker.Location = new Point(70, 6);
            this.StartDateTimePicker.Name = "StartDateTimePicker";
            this.StartDateTimePicker.Size = new Size(110, 23);
            this.StartDateTimePicker.TabIndex = 3;
            this.StartDateTimePicker.ValueChanged += new EventHandler(this.StartDateTimePicker_ValueChanged);
            this.StartDateTimePicker.Validating += new System.ComponentModel.CancelEventHandler(this.StartDateTimePicker_Validating);
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(186, 12);
            this.label2.Name = "label2";
            this.label2.Size = new Size(19, 15);
            this.label2.TabIndex = 2;
            this.label2.Text = "～";
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(9, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(55, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "対象期間";
            // 
            // LTM_TermTime
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(459, 255);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new Font("Yu Gothic UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(3, 4, 3, 4);
            this.MinimumSize = new Size(475, 260);
            this.Name = "LTM_TermTime";
            this.Text = "期間帯・時間帯の設定";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
