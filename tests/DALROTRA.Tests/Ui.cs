using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DALROTRA;

/// <summary>
/// Drives the program's own forms and controls in tests: a fresh database made as the start
/// makes it, private controls found by name, and modal dialogs answered while they are open.
/// </summary>
public static class Ui
{
    /// <summary>The start's folder check and a new database, as on a first start.</summary>
    public static string FreshDatabase()
    {
        Common.CheckFolderSetteing();
        string path = Path.Combine(Path.GetTempPath(), "dalrotra-test-" + Guid.NewGuid().ToString("N") + ".db");
        Program.CreateDatabase(path);
        Common.WriteSettingValue(SettingItem.SelectedProjectID, -1, true);
        return path;
    }

    /// <summary>
    /// A fresh database with one selected project that has a 400×300 map of 2 m a pixel, whose
    /// display area starts at (100 m, 100 m) and is 400 m × 300 m. Returns the project ID.
    /// </summary>
    public static int MapProject()
    {
        FreshDatabase();
        using (IDatabase db = Common.GetDbInstance())
        {
            db.ExecuteNonQuery("INSERT INTO PROJECT (PROJECT_ID, PROJECT_NAME) VALUES (1, 'P')");
        }
        Common.WriteSettingValue(SettingItem.SelectedProjectID, 1, true);
        ProjectInfo.ReadProjectData();
        using (var map = new System.Drawing.Bitmap(400, 300))
        {
            using (var g = System.Drawing.Graphics.FromImage(map)) g.Clear(System.Drawing.Color.White);
            ProjectInfo.SetMapImage(map);
        }
        ProjectInfo.Scale = 2;
        ProjectInfo.X = 100;
        ProjectInfo.Y = 100;
        ProjectInfo.Width = 400;
        ProjectInfo.Height = 300;
        ProjectInfo.UpdateProjectData();
        ProjectInfo.ReadProjectData();
        return 1;
    }

    /// <summary>Clicks the open map window's picture at a point of the unzoomed map.</summary>
    public static void ClickMap(Form mapMake, int x, int y)
    {
        var box = Get<MapScalePicBox>(mapMake, "MapPictureBox");
        int p = box.intCurrentScalePercent;
        typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(box.PictureBox3, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x * p / 100, y * p / 100, 0) });
    }

    public static T Get<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
    }

    /// <summary>Clicks a list item with the mouse: the press, then the selection.</summary>
    public static void ClickItem(ListViewItem item)
    {
        var center = new System.Drawing.Point(item.Bounds.X + 5, item.Bounds.Y + item.Bounds.Height / 2);
        typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(item.ListView, new object[] { new MouseEventArgs(MouseButtons.Left, 1, center.X, center.Y, 0) });
        item.Selected = true;
    }

    /// <summary>Sends a mouse event ("Down", "Move", "Up", "Click") with the left button to a control.</summary>
    public static void Mouse(Control c, string what, int x, int y)
    {
        typeof(Control).GetMethod("OnMouse" + what, BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
    }

    /// <summary>Shows a panel in a form of its own, as the main window hosts it.</summary>
    public static Form Host(Control c)
    {
        Form f = new Form();
        c.Dock = DockStyle.Fill;
        f.Controls.Add(c);
        f.Show();
        Application.DoEvents();
        return f;
    }

    /// <summary>
    /// Runs the action; each modal dialog it opens goes to the next handler in turn. Returns the
    /// text of every message box that was answered.
    /// </summary>
    public static List<string> Run(Action action, params Func<Form, DialogResult>[] handlers)
    {
        var seen = new HashSet<Form>();
        var messages = new List<string>();
        int next = 0;
        var timer = new Timer { Interval = 50 };
        timer.Tick += (o, e) =>
        {
            Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible && !seen.Contains(x));
            if (f == null) return;
            seen.Add(f);
            string text = Text(f);
            if (text != null) messages.Add(text);
            if (next >= handlers.Length) throw new InvalidOperationException("unexpected dialog: " + f.Text + " " + text);
            f.DialogResult = handlers[next++](f);
        };
        timer.Start();
        try
        {
            action();
        }
        finally
        {
            timer.Stop();
            timer.Dispose();
        }
        if (next != handlers.Length) throw new InvalidOperationException("dialogs expected: " + handlers.Length + ", opened: " + next);
        return messages;
    }

    /// <summary>Answers a message box.</summary>
    public static Func<Form, DialogResult> Answer(DialogResult r)
    {
        return f => r;
    }

    /// <summary>Types into the first text box of an input dialog and presses OK.</summary>
    public static Func<Form, DialogResult> Type(string text)
    {
        return f =>
        {
            All(f).OfType<TextBox>().First().Text = text;
            return DialogResult.OK;
        };
    }

    public static IEnumerable<Control> All(Control c)
    {
        foreach (Control child in c.Controls)
        {
            yield return child;
            foreach (Control grand in All(child)) yield return grand;
        }
    }

    /// <summary>The message of a message box (null for other forms).</summary>
    private static string Text(Form f)
    {
        FieldInfo field = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
        return field == null ? null : (string)field.GetValue(f);
    }
}
