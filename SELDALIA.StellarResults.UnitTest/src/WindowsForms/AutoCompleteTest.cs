/*
 * These tests drive the squiggle, autocomplete and tokenized text boxes on a real form and check
 * their text, tags, dropdown state and painted pixels. SetUp builds the form with one other
 * TextBox, _Next, and each test places its box at TabIndex 0 with Place or Add. A test then gives
 * the box a PlanetProvider and sends keys through ClientDriver. PlanetProvider answers a lookup at
 * once, raising LookupEntryCompleted inside LookupEntry, so the box's offer is ready when the key
 * handling returns. TearDown closes and disposes the form, so each test starts with a new one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;
using PELMEDEX.Windows.Forms;

namespace SELDALIA.StellarResults.UnitTest.WindowsForms
{
	/// <summary>
	/// The squiggle, autocomplete and tokenized text boxes on a shown form, keys pressed through
	/// their own key handling.
	/// </summary>
	[TestFixture()]
	public class AutoCompleteTest
	{
		/// <summary>
		/// Offers the planets whose names start with the typed text; each planet's tag is "planet:" + name.
		/// </summary>
		private class PlanetProvider : IAutoCompleteProvider
		{
			/// <summary>
			/// The order is alphabetical, and Take keeps it. So "m" gives Mars then Mercury, which
			/// is why the second Down lands on Mercury.
			/// </summary>
			private static readonly string[] Planets = { "Jupiter", "Mars", "Mercury", "Saturn", "Venus" };

			public string Id { get; set; }

			public event EventHandler<CompletedListEventArgs> LookupEntryCompleted;

			public void LookupEntry(string lookupText, int maxLookupEntries)
			{
				// This is a case-insensitive prefix match capped at maxLookupEntries. For example,
				// "sa" gives Saturn, "Me" gives Mercury and "Pluto" gives an empty list.
				var found = Planets.Where(p => p.StartsWith(lookupText, StringComparison.OrdinalIgnoreCase))
				                   .Take(maxLookupEntries).Select(p => new ReturnedValue(p, "planet:" + p)).ToList();
				// The event is raised with no null check, so the box must have subscribed before
				// it asks for a lookup.
				LookupEntryCompleted(this, new CompletedListEventArgs(found, lookupText));
			}

			public void RemoveEntry(ReturnedValue returnedValue)
			{
			}

			public object GetObjectForEntry(string lookupText)
			{
				// An exact, case-insensitive match gives the same tag a lookup would. "mars" gives
				// "planet:Mars", and "Pluto" gives null.
				string planet = Planets.FirstOrDefault(p => p.Equals(lookupText, StringComparison.OrdinalIgnoreCase));
				return planet == null ? null : "planet:" + planet;
			}
		}

		private class ClickedTokenizedTextBox : AutoCompleteTokenizedTextBox
		{
			/// <summary>
			/// Clicks one pixel right of and below the character's top-left corner, so the point
			/// falls inside that character and not on its edge.
			/// </summary>
			public void ClickAt(int charIndex)
			{
				Point point = GetPositionFromCharIndex(charIndex);
				// OnClick is called directly, so no real mouse input is needed and the form need
				// not be in front.
				OnClick(new MouseEventArgs(MouseButtons.Left, 1, point.X + 1, point.Y + 1, 0));
			}
		}

		private Form _Form;
		private TextBox _Next;

		[SetUp()]
		public void ShowForm()
		{
			_Form = new Form { ClientSize = new Size(300, 120) };
			// _Next is the form's only other tab stop, so a box at TabIndex 0 that moves on can
			// only land here.
			_Next = new TextBox { Location = new Point(10, 80), TabIndex = 9 };
			_Form.Controls.Add(_Next);
		}

		[TearDown()]
		public void CloseForm()
		{
			_Form.Close();
			_Form.Dispose();
		}

		/// <summary>
		/// Adds the box without showing the form; tests that press keys through PressInDialog use
		/// this and hand the form to the driver.
		/// </summary>
		private T Place<T>(T box) where T : Control
		{
			box.Location = new Point(10, 10);
			box.Size = new Size(200, 24);
			box.TabIndex = 0;
			_Form.Controls.Add(box);
			return box;
		}

		private T Add<T>(T box) where T : Control
		{
			// Shows the form, focuses the box and pumps messages, so the handle and focus exist
			// before ClientDriver.Press sends keys to the focused control.
			Place(box);
			_Form.Show();
			box.Focus();
			Application.DoEvents();
			return box;
		}

		/// <summary>
		/// Whether the screen shows squiggle-red pixels in the bottom band of the control.
		/// </summary>
		private static bool ShowsSquiggle(Control box)
		{
			// Refresh paints at once, and DoEvents lets any pending paint messages through before
			// the screen is copied.
			box.Refresh();
			Application.DoEvents();
			// The bottom 10 pixels are turned into screen coordinates because CopyFromScreen reads
			// the screen, so the form must be visible and uncovered.
			Rectangle band = box.RectangleToScreen(new Rectangle(0, box.Height - 10, box.Width, 10));
			using (var bitmap = new Bitmap(band.Width, band.Height))
			{
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					graphics.CopyFromScreen(band.Location, Point.Empty, band.Size);
				}
				for (int x = 0; x < bitmap.Width; x++)
				{
					for (int y = 0; y < bitmap.Height; y++)
					{
						Color pixel = bitmap.GetPixel(x, y);
						// One strongly red pixel anywhere in the band is enough to return true.
						if (pixel.R > 200 && pixel.G < 80 && pixel.B < 80)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		[Test()]
		public void SquiggleIsPaintedUnderShortText()
		{
			var rich = Add(new SquiggleRichTextBox { Text = "telescpe", ShowSquiggle = true });
			// The plain box is added after the form is shown, at y 40, so both boxes are visible
			// at once.
			var plain = new SquiggleTextBox { Text = "telescpe", ShowSquiggle = true, Location = new Point(10, 40), Size = new Size(200, 24) };
			_Form.Controls.Add(plain);
			Application.DoEvents();

			Assert.IsTrue(ShowsSquiggle(rich));
			Assert.IsTrue(ShowsSquiggle(plain));
			plain.ShowSquiggle = false;
			Assert.IsFalse(ShowsSquiggle(plain));
		}

		[Test()]
		public void DownOffersMatchesAndReturnTakesTheOneChosenAndMovesOn()
		{
			var box = Place(new AutoCompleteSquiggleTextBox());
			box.SetProvider(new PlanetProvider(), _Form);
			box.Text = "m";
			bool movedOn = false;
			// movedOn is set only when the form closes. The assertion therefore needs Return both
			// to close the form and to have left the focus on _Next.
			_Form.FormClosing += delegate { movedOn = _Next.Focused; };

			// Down offers the matches, goes into the list on the first and on to the second.
			ClientDriver.PressInDialog(_Form, Keys.Down, Keys.Down, Keys.Down, Keys.Return);

			Assert.AreEqual("Mercury", box.Text);
			// The tag comes from the ReturnedValue the provider built for the chosen planet.
			Assert.AreEqual("planet:Mercury", box.Tag);
			Assert.IsFalse(box.DropDownDisplayed);
			Assert.IsTrue(movedOn);
		}

		[Test()]
		public void EscapeClosesTheOfferAndNoMatchOffersNothing()
		{
			var box = Add(new AutoCompleteSquiggleTextBox());
			box.SetProvider(new PlanetProvider(), _Form);
			box.Text = "Me";
			ClientDriver.Press(Keys.Down);
			Assert.IsTrue(box.DropDownDisplayed);
			ClientDriver.Press(Keys.Escape);
			Assert.IsFalse(box.DropDownDisplayed);

			// No planet starts with "Pluto", so Down opens nothing and the typed text stays.
			box.Text = "Pluto";
			ClientDriver.Press(Keys.Down);
			Assert.IsFalse(box.DropDownDisplayed);
			Assert.AreEqual("Pluto", box.Text);
		}

		[Test()]
		public void TokenOfferedIsInsertedTaggedAndUnderlined()
		{
			var box = Place(new AutoCompleteSquiggleRichTextBox { TokenizeTextbox = true });
			box.SetProvider(new PlanetProvider(), _Form);
			box.Text = "Mars; sa";
			// With the caret at the end, the entry being typed is "sa", after the last separator.
			box.SelectionStart = box.Text.Length;

			// Down offers the matches and goes into the list on the first; Return takes it.
			ClientDriver.PressInDialog(_Form, Keys.Down, Keys.Down, Keys.Return);

			// "sa" is replaced by Saturn, and a "; " separator is added after it.
			Assert.AreEqual("Mars; Saturn; ", box.Text);
			CollectionAssert.AreEqual(new[] { "Mars", "Saturn" }, box.TokenItems.Select(t => t.Text).ToArray());
			// Mars was set as plain text, yet it ends up tagged, so the earlier token also gets a
			// tag from the provider.
			CollectionAssert.AreEqual(new[] { "planet:Mars", "planet:Saturn" }, box.TokenItems.Select(t => t.Tag).ToArray());
			// In "Mars; Saturn; ", Saturn runs from index 6 for 6 characters.
			box.Select(6, 6);
			Assert.IsTrue(box.SelectionFont.Underline);
		}

		[Test()]
		public void TabInTheOfferTakesTheChosenTokenAndPutsTheCaretAfterIt()
		{
			var box = Place(new AutoCompleteTokenizedTextBox { TokenizeTextbox = true });
			box.SetProvider(new PlanetProvider(), _Form);
			box.Text = "m";
			box.SelectionStart = box.Text.Length;

			// Down offers Mars and Mercury and goes into the list on Mars; Tab takes it.
			ClientDriver.PressInDialog(_Form, Keys.Down, Keys.Down, Keys.Tab);

			// Mars is the first of the two matches for "m", and Tab takes it just as Return would.
			Assert.AreEqual("Mars; ", box.Text);
			Assert.AreEqual(box.Text.Length, box.SelectionStart);
		}

		[Test()]
		public void ClickOnATaggedTokenSelectsAndReportsIt()
		{
			var box = Add(new ClickedTokenizedTextBox { TokenizeTextbox = true });
			box.SetProvider(new PlanetProvider(), _Form);
			// Tokens set this way are joined by ";" with no space. Pluto has no tag.
			box.SetTokenText(new List<TokenItem> { new TokenItem("Mars", "planet:Mars"), new TokenItem("Pluto", null), new TokenItem("Venus", "planet:Venus") }, true);
			var clicked = new List<TokenItem>();
			box.TokenItemClicked += (sender, e) => clicked.Add(e.Token);

			// Index 7 lies in Pluto (5 to 9), and index 12 lies in Venus (11 to 15).
			box.ClickAt(7);
			box.ClickAt(12);

			Assert.AreEqual("Mars;Pluto;Venus", box.Text);
			// Only the Venus click is reported; the click on the untagged Pluto raises nothing.
			Assert.AreEqual(1, clicked.Count);
			Assert.AreEqual("Venus", clicked[0].Text);
			Assert.AreEqual("planet:Venus", clicked[0].Tag);
			Assert.AreEqual("Venus", box.SelectedText);
		}

		[Test()]
		public void TheEntryUnderAPointIsReadUpToTheEnd()
		{
			// In "Mars;Venus", index 1 is in Mars, index 7 is in Venus, and index 4 is the ";"
			// itself, which reads as "".
			var box = Add(new AutoCompleteTokenizedTextBox { TokenizeTextbox = true, Text = "Mars;Venus" });

			Assert.AreEqual("Mars", box.GetSelectedTokenizedString(box.GetPositionFromCharIndex(1)));
			Assert.AreEqual("Venus", box.GetSelectedTokenizedString(box.GetPositionFromCharIndex(7)));
			Assert.AreEqual("", box.GetSelectedTokenizedString(box.GetPositionFromCharIndex(4)));
			// The rich box is placed at the same spot and shown over the first box, and it must
			// read the entry the same way.
			var rich = Add(new AutoCompleteSquiggleRichTextBox { TokenizeTextbox = true, Text = "Mars;Venus" });
			Assert.AreEqual("Venus", rich.GetSelectedTokenizedString(rich.GetPositionFromCharIndex(7)));
		}
	}
}
