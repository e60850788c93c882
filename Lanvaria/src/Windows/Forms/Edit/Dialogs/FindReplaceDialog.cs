/*
 * Provides two editor dialogs: a find and replace window and a go-to-line prompt. The find window
 * reads its text boxes and check boxes on each button click and passes them to the editor's
 * FindNext, ReplaceNext or ReplaceAll, then reports the outcome on a status label. One instance is
 * meant to be reused: Prepare switches it between the find and replace layouts before it is shown,
 * and a close by the user only hides it, so the typed text and options are still there next time.
 * GoToDialog clamps the starting line into the document's range, and the caller reads Line after
 * the dialog returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms.Edit.Dialogs
{
    /// <summary>The find and replace window of an editor.</summary>
    public class FindReplaceDialog : Form
    {
        /// <summary>
        /// Every search and replace goes to this editor, which is set once in the constructor.
        /// </summary>
        private readonly StreamEditControl m_editor;
        private readonly TextBox m_find = new TextBox { Width = 220 };
        private readonly TextBox m_replace = new TextBox { Width = 220 };
        /// <summary>
        /// This label is a field, unlike the "Find what:" label, so that Prepare can hide it
        /// together with the other replace-only controls.
        /// </summary>
        private readonly Label m_replaceLabel = new Label { Text = "Replace with:", AutoSize = true };
        private readonly CheckBox m_matchCase = new CheckBox { Text = "Match case", AutoSize = true };
        private readonly CheckBox m_wholeWord = new CheckBox { Text = "Match whole word", AutoSize = true };
        private readonly CheckBox m_searchUp = new CheckBox { Text = "Search up", AutoSize = true };
        private readonly Button m_findNext = new Button { Text = "Find Next", Width = 100 };
        private readonly Button m_replaceNext = new Button { Text = "Replace", Width = 100 };
        private readonly Button m_replaceAll = new Button { Text = "Replace All", Width = 100 };
        private readonly Label m_status = new Label { AutoSize = true };

        public FindReplaceDialog(StreamEditControl editor)
        {
            m_editor = editor;
            Text = "Find";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 190);
            // With two columns, the controls fill the rows in the order they are added, left then
            // right: find label and box, replace label and box, Match case and Find Next, whole
            // word and Replace, Search up and Replace All, and finally the status label alone.
            // Reordering the Add calls below moves controls between rows.
            TableLayoutPanel panel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(6) };
            panel.Controls.Add(new Label { Text = "Find what:", AutoSize = true });
            panel.Controls.Add(m_find);
            panel.Controls.Add(m_replaceLabel);
            panel.Controls.Add(m_replace);
            panel.Controls.Add(m_matchCase);
            panel.Controls.Add(m_findNext);
            panel.Controls.Add(m_wholeWord);
            panel.Controls.Add(m_replaceNext);
            panel.Controls.Add(m_searchUp);
            panel.Controls.Add(m_replaceAll);
            panel.Controls.Add(m_status);
            Controls.Add(panel);
            // Pressing Enter anywhere in the window runs Find Next.
            AcceptButton = m_findNext;
            m_findNext.Click += (s, e) => FindNext();
            // ReplaceNext is given no direction; only the find step reads the Search up box. Its
            // result goes through the same Show as a find, so "Not found" appears when nothing was
            // replaced.
            m_replaceNext.Click += (s, e) => Show(m_editor.ReplaceNext(m_find.Text, m_replace.Text, m_matchCase.Checked, m_wholeWord.Checked));
            // The status shows whatever ReplaceAll returns followed by " replaced"; a return of 3
            // reads "3 replaced".
            m_replaceAll.Click += (s, e) => m_status.Text = m_editor.ReplaceAll(m_find.Text, m_replace.Text, m_matchCase.Checked, m_wholeWord.Checked) + " replaced";
        }

        public string FindText
        {
            get => m_find.Text;
            // A null value is stored as an empty string, so the text box never receives null.
            set => m_find.Text = value ?? string.Empty;
        }

        public bool MatchCase
        {
            get => m_matchCase.Checked;
            set => m_matchCase.Checked = value;
        }

        /// <summary>Shows the find or the replace layout with a text to find.</summary>
        public void Prepare(bool replace, string text)
        {
            // Only the caption changes here; the visibility line below does the rest of the layout
            // switch.
            Text = replace ? "Replace" : "Find";
            // The chained assignment gives all four replace-only controls the same visibility, so
            // the find layout shows only the search box, the options and Find Next.
            m_replace.Visible = m_replaceLabel.Visible = m_replaceNext.Visible = m_replaceAll.Visible = replace;
            // A null or empty text keeps the previous search string, so reopening the window
            // without a selection still offers the last term.
            if (!string.IsNullOrEmpty(text))
            {
                m_find.Text = text;
            }
            // Clears any "Not found" or replace count left from the previous use.
            m_status.Text = string.Empty;
        }

        /// <summary>Finds the next occurrence in the editor (the Find Next button).</summary>
        public FindNextResult FindNext()
        {
            // All four options are read at the moment of the click, including the direction. The
            // result is both shown and returned to the caller.
            FindNextResult result = m_editor.FindNext(m_find.Text, m_matchCase.Checked, m_wholeWord.Checked, m_searchUp.Checked);
            Show(result);
            return result;
        }

        private void Show(FindNextResult result)
        {
            // Only NotFound, which is the same value as NOTFOUND, produces text. FoundMatch and
            // STOPSEARCH both clear the label.
            m_status.Text = result == FindNextResult.NotFound ? "Not found" : string.Empty;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only a close by the user is turned into a hide, which keeps this instance and its
            // state. Other reasons, such as the owner or the application closing, close the form
            // normally.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            // The base call still runs, so FormClosing handlers see the event arguments with
            // Cancel already set.
            base.OnFormClosing(e);
        }
    }

    /// <summary>Asks for a line number.</summary>
    public class GoToDialog : Form
    {
        /// <summary>
        /// Holds the chosen line. Its range and starting value are set in the constructor.
        /// </summary>
        private readonly NumericUpDown m_line = new NumericUpDown { Width = 120 };

        public GoToDialog(int line, int lineCount)
        {
            Text = "Go To Line";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(240, 90);
            m_line.Minimum = 1;
            // Using Math.Max keeps Maximum at least equal to Minimum even when lineCount is 0 or
            // negative.
            m_line.Maximum = Math.Max(1, lineCount);
            m_line.Value = Math.Max(1, Math.Min(line, lineCount));
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(6) };
            panel.Controls.Add(new Label { Text = $"Line number (1 - {lineCount}):", AutoSize = true });
            panel.Controls.Add(m_line);
            // Because the buttons carry a DialogResult, clicking one closes a dialog shown with
            // ShowDialog and returns that result.
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            panel.Controls.Add(ok);
            panel.Controls.Add(cancel);
            Controls.Add(panel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Cast from the control's decimal Value. Read it after ShowDialog returns OK.
        /// </summary>
        public int Line => (int)m_line.Value;
    }
}
