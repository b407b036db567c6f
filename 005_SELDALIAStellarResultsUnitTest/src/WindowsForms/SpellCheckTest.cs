using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;
using PELMEDEX.Windows.Forms.SpellCheck;
using PELMEDEX.Windows.Forms.SpellCheck.Dictionary;

namespace SELDALIA.StellarResults.UnitTest.WindowsForms
{
	/// <summary>
	/// Spell checking as a program runs it: the engine from the factory over the Dictionaries
	/// folder beside the program, SpellCheck finding the misspellings, SpellCheckForm applying them.
	/// </summary>
	[TestFixture()]
	public class SpellCheckTest
	{
		private static readonly CultureInfo English = new CultureInfo("en-US");

		private static string InstallDirectory
		{
			get { return AppDomain.CurrentDomain.BaseDirectory; }
		}

		/// <summary>
		/// Checks the text and feeds each misspelling to the form, pumping messages until done.
		/// </summary>
		private static List<SpellCheck.CheckedWord> Check(string text, SpellCheckForm form)
		{
			var found = new List<SpellCheck.CheckedWord>();
			bool completed = false;
			var check = new SpellCheck(SpellcheckEngineFactory.UseWintertree().Create(InstallDirectory, English), text);
			check.SpellCheckResults += (sender, e) =>
			{
				lock (found) found.Add(e.ToCheck);
				if (form != null) form.SetMispelledWord(e.ToCheck);
			};
			check.SpellCheckCompleted += (sender, e) => completed = true;
			Assert.IsTrue(check.StartChecking());
			DateTime end = DateTime.Now.AddSeconds(20);
			while (!completed && DateTime.Now < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			Assert.IsTrue(completed, "the check did not complete");
			return found;
		}

		private static void Click(Form form, string buttonName)
		{
			((Button)form.Controls[buttonName]).PerformClick();
			Application.DoEvents();
		}

		[Test()]
		public void MisspelledWordIsFoundAndItsSuggestionApplied()
		{
			string text = "The telescpe watched the bright Moon";
			using (var form = new SpellCheckForm(text) { DisplayCompletedMessage = false })
			{
				form.HandleSpellCheckReplace += (sender, e) =>
				{
					var word = e.CheckedWord.MispelledWord;
					text = text.Remove(word.iWordStart, word.iWordLen).Insert(word.iWordStart, e.Suggestion);
					form.BodyText = text;
				};
				form.Show();
				var found = Check(text, form);

				Assert.AreEqual(1, found.Count);
				Assert.AreEqual("telescpe", found[0].Word);
				Assert.AreEqual("telescope", found[0].Suggestions[0]);
				Click(form, "_buttonChange");

				Assert.AreEqual("The telescope watched the bright Moon", text);
				Assert.AreEqual(DialogResult.OK, form.DialogResult);
			}
		}

		[Test()]
		public void ReplacingAWordShiftsTheWordsAfterItAndIgnoreAllSkipsRepeats()
		{
			string text = "A telescpe and a stor and the stor near plnet Mars";
			using (var form = new SpellCheckForm(text) { DisplayCompletedMessage = false })
			{
				form.HandleSpellCheckReplace += (sender, e) =>
				{
					var word = e.CheckedWord.MispelledWord;
					text = text.Remove(word.iWordStart, word.iWordLen).Insert(word.iWordStart, e.Suggestion);
					form.BodyText = text;
				};
				form.Show();
				var found = Check(text, form);
				var suggestions = (ListBox)form.Controls["_listBoxSuggestions"];

				CollectionAssert.AreEqual(new[] { "telescpe", "stor", "stor", "plnet" }, found.Select(w => w.Word).ToArray());
				Click(form, "_buttonChange");
				Click(form, "_buttonIgnoreAll");
				suggestions.SelectedItem = "planet";
				Click(form, "_buttonChange");

				Assert.AreEqual("A telescope and a stor and the stor near planet Mars", text);
				Assert.IsFalse(form.Visible);
			}
		}

		[Test()]
		public void CapitalizedAndAllCapitalWordsMatchTheLexiconButNamesKeepTheirCapital()
		{
			var found = Check("THE Observatory saw mars and Saturn", null);

			Assert.AreEqual(1, found.Count);
			Assert.AreEqual("mars", found[0].Word);
			Assert.AreEqual("Mars", found[0].Suggestions[0]);
		}

		[Test()]
		public void DefaultFactoryFallsBackFromWordToTheBundledEngineAndToTheNullEngineWithoutDictionaries()
		{
			ISpellChecker engine = SpellcheckEngineFactory.Create(InstallDirectory, English);
			Assert.IsInstanceOf<WintertreeSpellChecker>(engine);
			Assert.IsInstanceOf<NullSpellcheckEngine>(SpellcheckEngineFactory.Create(InstallDirectory, "Microsoft Word", English));

			string empty = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(empty);
			try
			{
				Assert.IsInstanceOf<NullSpellcheckEngine>(SpellcheckEngineFactory.Create(empty, English));
			}
			finally
			{
				Directory.Delete(empty);
			}
		}

		[Test()]
		public void LanguageWithoutItsDictionaryFilesFailsToInitialize()
		{
			var engine = new WintertreeSpellChecker(new WintertreeThreadMarshal(), new CultureInfo("de-DE"), InstallDirectory);
			Assert.IsFalse(engine.Initialize());

			var english = new WintertreeSpellChecker(new WintertreeThreadMarshal(), new CultureInfo("fr-FR"), InstallDirectory);
			english.Language = english.Languages.First(l => l.Id == "en-US");
			Assert.IsTrue(english.Initialize());
			ISpellingSuggestion[] suggestions;
			Assert.IsTrue(english.GetSpellingSuggestions("telescope", out suggestions));
			Assert.IsTrue(english.Terminate());
		}
	}
}
