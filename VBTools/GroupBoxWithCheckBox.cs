/*
 * A panel-like user control that draws a two-tone group border and puts a check box on its top
 * edge, with the check box's state deciding whether the other child controls are enabled. When the
 * control loads, and whenever the check box's CheckedChanged fires, Grp_ControlEnabledChanging
 * copies the Checked value to the Enabled property of every other direct child and then raises
 * CheckBoxClicked. The Checked and LabelText properties pass straight through to the check box.
 * Because CheckedChanged fires, setting Checked in code also toggles the children and raises the
 * event. The ParentControlDesigner attribute lets controls be dropped into it at design time.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
namespace VBTools
{
    // Custom User Control creating a GroupBox control with a CheckBox placed over its top boarder
    // Disables all controls in group when unchecked
    // Used where the user does not always want to change settings in the group by relegating them to a checkbox control
    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
    public class GroupBoxWithCheckBox : UserControl
    {
        public delegate void CheckBoxClickedEventHandler(object sender, System.EventArgs e);

        private System.ComponentModel.IContainer components;

        private Color pBorderColor;

        private Color pBorderShadow;

        private CheckBoxClickedEventHandler CheckBoxClickedEvent;

    /// <summary>
    /// The constructor subscribes to Load before InitializeComponent adds the check box, so the
    /// first enable pass happens only once the form loads and its children are present.
    /// </summary>
    public GroupBoxWithCheckBox()
        {
            Load += GroupBoxWithCheckBox_Load;
            pBorderColor = Color.FromArgb(213, 223, 229);
            pBorderShadow = Color.White;

            //This call is required by the Windows Form Designer.
            InitializeComponent();
        }


        //UserControl overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                // The finally block makes sure base.Dispose still runs if disposing the component
                // container throws.
                if (disposing && components is object)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            TextLabelCheckBox = new CheckBox();
            SuspendLayout();
            // 
            // TextLabelCheckBox
            // 
            TextLabelCheckBox.AutoSize = true;
            TextLabelCheckBox.Location = new Point(10, 4);
            TextLabelCheckBox.Name = "TextLabelCheckBox";
            TextLabelCheckBox.Size = new Size(82, 16);
            TextLabelCheckBox.TabIndex = 0;
            TextLabelCheckBox.Text = "CheckBox1";
            TextLabelCheckBox.UseVisualStyleBackColor = true;
            // 
            // GroupBoxWithCheckBox
            // 
            AutoScaleDimensions = new SizeF(6.0f, 12.0f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(TextLabelCheckBox);
            Name = "GroupBoxWithCheckBox";
            ResumeLayout(false);
            PerformLayout();
        }

        internal virtual CheckBox TextLabelCheckBox
        {
            [DebuggerNonUserCode()]
            get
            {
                return _TextLabelCheckBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                // CheckedChanged is unhooked from the outgoing check box and hooked to the
                // incoming one. Removal with a new delegate instance still works because delegates
                // compare equal by their target and method.
                var handler = new EventHandler(TextLabelCheckBox_CheckedChanged);
                if (_TextLabelCheckBox is object)
                    {
                    _TextLabelCheckBox.CheckedChanged -= handler;
                }

                _TextLabelCheckBox = value;
                if (_TextLabelCheckBox is object)
                    {
                    _TextLabelCheckBox.CheckedChanged += handler;
                }
            }
        }

        private CheckBox _TextLabelCheckBox;

        public event CheckBoxClickedEventHandler CheckBoxClicked
        {
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            add
            {
                // The Synchronized attribute locks on this instance, so concurrent add and remove
                // calls cannot lose a subscriber.
                CheckBoxClickedEvent = (CheckBoxClickedEventHandler)Delegate.Combine(CheckBoxClickedEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            remove
            {
                CheckBoxClickedEvent = (CheckBoxClickedEventHandler)Delegate.Remove(CheckBoxClickedEvent, value);
            }
        }

        public string LabelText
        {
            get
            {
                return TextLabelCheckBox.Text;
            }

            set
            {
                TextLabelCheckBox.Text = value;
            }
        }

        public bool Checked
        {
            get
            {
                return TextLabelCheckBox.Checked;
            }

            set
            {
                TextLabelCheckBox.Checked = value;
            }
        }

        private void GroupBoxWithCheckBox_Load(object sender, System.EventArgs e)
        {
            Grp_ControlEnabledChanging();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The pens are disposed at the end of the method, so each paint creates and releases
            // its own pair.
            var Outerline = new Pen(pBorderColor);
            var InnerLine = new Pen(pBorderShadow);
            int BorderX, BorderY;
            BorderX = Width;
            BorderY = Height;
            Outerline.LineJoin = System.Drawing.Drawing2D.LineJoin.Bevel;
            InnerLine.LineJoin = System.Drawing.Drawing2D.LineJoin.Bevel;

            // Inner Border
            checked
            {
                // The white line is drawn first, one pixel right and down of the colored line. For
                // a 200x100 control it spans 4..196 by 12..96, and the outer line spans 3..195 by
                // 11..95. The top edge at y=11 sits behind the check box, which is placed at y=4.
                e.Graphics.DrawRectangle(InnerLine, 4, 12, BorderX - 8, BorderY - 16);
            }

            // Outer Border
            checked
            {
                e.Graphics.DrawRectangle(Outerline, 3, 11, BorderX - 8, BorderY - 16);
            }

            Outerline.Dispose();
            InnerLine.Dispose();
            Outerline = null;
            InnerLine = null;
        }

        private void TextLabelCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            Grp_ControlEnabledChanging();
        }

        private void Grp_ControlEnabledChanging()
        {
            // Protects the Programmer if this setting at design time and there are no controls
            if (Controls.Count < 1)
            {
                return; 
            }

            var TheCurrentValue = TextLabelCheckBox.Checked;
            // Only direct children are changed. Nested controls follow their container's Enabled
            // state.
            foreach (Control C in Controls)
            {
                if (C == TextLabelCheckBox)
                {
                }
                else
                {
                    C.Enabled = TheCurrentValue;
                }
            }

            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null call.
            CheckBoxClickedEventHandler handler = CheckBoxClickedEvent;
            if (handler != null)
                handler(this, new System.EventArgs());
        }
    }
}
