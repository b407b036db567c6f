/*
 * These tests check the editor's element colouring, its own undo and redo, and its suggestion
 * popup. SetUp shows a fresh editor that splits words at spaces and knows one element class,
 * Planets, with Saturn, Sun and Mars drawn blue. Each test sets Text, then reads colours by
 * selecting a range, asks which element lies at a character index, or opens the suggestion list
 * and finds it among the visible open forms. TearDown also disposes any ControlHost popups still
 * open, so the next test's ShownList finds only its own popup.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;
using PELMEDEX.Windows.Forms.TextEditor;

namespace SELDALIA.StellarResults.UnitTest.WindowsForms
{
	/// <summary>
	/// The text editor on a shown form: element colouring, its own undo and redo, the suggestion list.
	/// </summary>
	[TestFixture()]
	public class EditorRichTextBoxTest
	{
		private Form _Form;
		private EditorRichTextBox _Editor;

		[SetUp()]
		public void ShowEditor()
		{
			_Editor = new EditorRichTextBox { Location = new Point(10, 10), Size = new Size(300, 100) };
			// The space is the only word separator given, so an element is recognised only when it
			// is bounded by spaces or the ends of the text.
			_Editor.WordSeperators.Add(' ');
			var planets = new ElementClassification("Planets", new ElementFont(_Editor.Font, Color.Blue));
			planets.Items.Add(new ElementItem("Saturn", "The sixth planet"));
			planets.Items.Add(new ElementItem("Sun", "The star"));
			planets.Items.Add(new ElementItem("Mars", "The fourth planet"));
			_Editor.ElementDefinitions.Add(planets);

			_Form = new Form { ClientSize = new Size(320, 160) };
			_Form.Controls.Add(_Editor);
			_Form.Show();
			_Editor.Focus();
			Application.DoEvents();
		}

		[TearDown()]
		public void CloseEditor()
		{
			_Form.Close();
			_Form.Dispose();
			foreach (var popup in Application.OpenForms.OfType<PELMEDEX.Windows.Forms.ControlHost>().ToList())
			{
				popup.Dispose();
			}
		}

		/// <summary>
		/// The suggestion list in the popup that is shown now.
		/// </summary>
		private static IntellisenseItemsControl ShownList()
		{
			// Single throws unless exactly one visible open form holds a list, and only that
			// form's direct child controls are searched.
			return Application.OpenForms.Cast<Form>().Where(f => f.Visible).SelectMany(f => f.Controls.OfType<IntellisenseItemsControl>()).Single();
		}

		private Color ColorAt(int start, int length)
		{
			// Reading a colour moves the selection, so any caret position a test needs must be set
			// after these checks.
			_Editor.Select(start, length);
			return _Editor.SelectionColor;
		}

		[Test()]
		public void RecognisedElementIsColoured()
		{
			_Editor.Text = "see Saturn rise \"Mars\"";

			// In "see Saturn rise \"Mars\"", Saturn spans 4 to 9 and the quoted Mars spans 17 to
			// 20.
			Assert.AreEqual(Color.Blue.ToArgb(), ColorAt(4, 6).ToArgb());
			Assert.AreNotEqual(Color.Blue.ToArgb(), ColorAt(0, 3).ToArgb());
			// A quoted word is a string, not an element.
			Assert.AreEqual(ElementFont.GetDefaultStringElementFont().ForeColor.ToArgb(), ColorAt(17, 4).ToArgb());
			// Index 5 falls inside Saturn; index 1 falls inside "see", which is no element.
			Assert.AreEqual("Saturn", _Editor.GetElementItemSelection(5).ElementItem.Text);
			Assert.IsNull(_Editor.GetElementItemSelection(1));
		}

		[Test()]
		public void UndoAndRedoStepThroughTheEdits()
		{
			// Each Text assignment is its own undo step, so two undos lead back to the empty text.
			_Editor.Text = "Mars";
			_Editor.Text = "Mars rises";
			Assert.IsTrue(_Editor.CanUndo);

			_Editor.Undo();
			Assert.AreEqual("Mars", _Editor.Text);
			// After the undo, the restored text is coloured again, not only put back.
			Assert.AreEqual(Color.Blue.ToArgb(), ColorAt(0, 4).ToArgb());
			_Editor.Undo();
			Assert.AreEqual("", _Editor.Text);

			_Editor.Redo();
			_Editor.Redo();
			Assert.AreEqual("Mars rises", _Editor.Text);
			Assert.IsFalse(_Editor.CanRedo);

			_Editor.Undo();
			// A new edit made after an undo clears the redo step.
			_Editor.Text = "Mars sets";
			Assert.IsFalse(_Editor.CanRedo);
		}

		[Test()]
		public void SettingAnErrorAddsNoUndoStepAndKeepsRedo()
		{
			_Editor.Text = "Mars";
			_Editor.Text = "Mars rises";
			_Editor.Undo();

			// The error is set while a redo step is waiting; it must neither add an undo step nor
			// drop the redo.
			_Editor.SetError(0, 4, "Not visible");
			Assert.IsTrue(_Editor.CanRedo);
			_Editor.Undo();
			Assert.AreEqual("", _Editor.Text);
		}

		[Test()]
		public void ElementAfterAnErrorAndAStringIsColoured()
		{
			// In "bad \"x\" Mars", the error covers "bad" and the string covers 4 to 6, which
			// leaves Mars at 8 to 11.
			_Editor.Text = "bad \"x\" Mars";
			_Editor.SetError(0, 3, "Unknown word");

			Assert.AreEqual(Color.Blue.ToArgb(), ColorAt(8, 4).ToArgb());
			Assert.AreEqual("Mars", _Editor.GetElementItemSelection(9).ElementItem.Text);
		}

		[Test()]
		public void ElementAfterAMultiLineElementIsFoundAtItsOffset()
		{
			var comments = new ElementClassification("Comments", new ElementFont(_Editor.Font, Color.Blue), "*/", ElementLength.ToEndToken, ElementRecognition.WholeWord, false);
			comments.Items.Add(new ElementItem("/*", "A comment"));
			_Editor.ElementDefinitions.Add(comments);
			_Editor.Text = "/* a\nb */\nMars";

			Assert.IsNull(_Editor.GetElementItemSelection(6));
			Assert.AreEqual("Mars", _Editor.GetElementItemSelection(11).ElementItem.Text);
		}

		[Test()]
		public void SuggestionListShowsTheMatchingElementsAndReturnOrTabTakesOne()
		{
			// The prefix "S" matches Saturn and Sun, in that order.
			_Editor.Text = "see S";
			_Editor.SelectionStart = _Editor.Text.Length;
			_Editor.ShowIntellisense();
			Application.DoEvents();

			Assert.IsTrue(_Editor.IsIntellisenseOpen);
			var list = ShownList();
			CollectionAssert.AreEqual(new[] { "Saturn", "Sun" }, list.GetTextItems());

			list.SelectedIndex = 1;
			// The focus goes back to the editor because ClientDriver.Press sends Tab to the
			// focused control.
			_Editor.Focus();
			ClientDriver.Press(Keys.Tab);

			Assert.AreEqual("see Sun", _Editor.Text);
			Assert.IsFalse(_Editor.IsIntellisenseOpen);

			_Editor.Text = "see Sun M";
			_Editor.SelectionStart = _Editor.Text.Length;
			_Editor.ShowIntellisense();
			// "M" matches only Mars, and Return takes it without a message pump beforehand.
			ClientDriver.Press(Keys.Return);
			Assert.AreEqual("see Sun Mars", _Editor.Text);
		}

		[Test()]
		public void SuggestionListOpensBeforeAnUnclosedStringOnALaterLine()
		{
			_Editor.Text = "Mars\nsee S \"x";
			// Index 10 falls just after "S" on the second line, in front of the unclosed quote.
			_Editor.SelectionStart = 10;
			_Editor.ShowIntellisense();

			Assert.IsTrue(_Editor.IsIntellisenseOpen);
		}

		[Test()]
		public void SuggestionListClosesWhenAnotherControlTakesTheFocus()
		{
			var other = new TextBox { Location = new Point(10, 120) };
			_Form.Controls.Add(other);
			_Editor.Text = "see S";
			_Editor.SelectionStart = _Editor.Text.Length;
			_Editor.ShowIntellisense();
			Assert.IsTrue(_Editor.IsIntellisenseOpen);

			other.Focus();
			Application.DoEvents();
			Assert.IsFalse(_Editor.IsIntellisenseOpen);
		}

		[Test()]
		public void UnfilteredSuggestionListHoldsEveryElementAndSelectsTheNearest()
		{
			// Without filtering, the list holds all three elements, and the selection goes to the
			// one nearest the typed "Su".
			_Editor.FilterIntellisenseAsTyping = false;
			_Editor.Text = "see Su";
			_Editor.SelectionStart = _Editor.Text.Length;
			_Editor.ShowIntellisense();

			var list = ShownList();
			CollectionAssert.AreEqual(new[] { "Mars", "Saturn", "Sun" }, list.GetTextItems());
			Assert.AreEqual("Sun", list.SelectedItem);
		}
	}
}
