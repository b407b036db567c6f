/*
 * Carries one spell-check decision from the dialog to the HandleSpellCheckReplace handler: the
 * action, the queued word it applies to, and the replacement text. It derives from
 * CancelEventArgs, so a handler that sets Cancel stops the form from shifting the positions of
 * later queued words.
 */
#region Using Directives

using System;
using System.ComponentModel;
using CheckedWord = PELMEDEX.Windows.Forms.SpellCheck.SpellCheck.CheckedWord;

#endregion

namespace PELMEDEX.Windows.Forms.SpellCheck
{
	public class SpellCheckActionArgs : CancelEventArgs
	{
		private SpellCheckAction _action;
		private CheckedWord _checkedWord;
		private string _suggestion;
		private MispelledWord _mispelledSuggestionWord;

		#region Public Properties

		public SpellCheckAction Action
		{
			get
			{
				return _action;
			}

			set
			{
				_action = value;
			}
		}

		public CheckedWord CheckedWord
		{
			get
			{
				return this._checkedWord;
			}

			set
			{
				this._checkedWord = value;
			}
		}

		public string Suggestion
		{
			get
			{
				return _suggestion;
			}

			set
			{
				_suggestion = value;
			}
		}

		/// <summary>
		/// Set only when the user has edited the displayed snippet. Suggestion then holds that
		/// edited text instead of a list entry.
		/// </summary>
		public MispelledWord MispelledSuggestionWord
		{
			get
			{
				return _mispelledSuggestionWord;
			}
			set
			{
				_mispelledSuggestionWord = value;
			}
		}
		#endregion

		#region Constructors

		/// <summary>
		/// The edited-snippet word comes before the suggestion text in the parameter list.
		/// </summary>
		public SpellCheckActionArgs(SpellCheckAction action, CheckedWord checkedWord, MispelledWord suggestionWord, string suggestion)
		{
			_action = action;
			_checkedWord = checkedWord;
			_suggestion = suggestion;
			_mispelledSuggestionWord = suggestionWord;
		}

		#endregion
	}
}
