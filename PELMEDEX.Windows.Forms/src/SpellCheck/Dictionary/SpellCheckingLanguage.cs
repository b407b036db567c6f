/*
 * Describes one language offered by one engine: an Id, a display Description and the engine name
 * in SpellChecker. Two instances are equal when Id and SpellChecker match ignoring case, and
 * Description plays no part. The hash uses the same case-insensitive comparer, so items that
 * compare equal also share a hash, as dictionaries and sets require. ToString gives "Description
 * [SpellChecker]", passed through FormattingUtilities.HandleRtlTextWithMirrorableGlyphs, when an
 * engine name is set, and plain Description otherwise.
 */
using System;
using PELMEDEX.Globalization;

namespace PELMEDEX.Windows.Forms.SpellCheck.Dictionary
{
    public class SpellCheckingLanguage : IEquatable<SpellCheckingLanguage>
    {
        #region IEquatable<SpellCheckingLanguage> Implementation

        public string Description { get; set; }
        public string Id { get; set; }
        public string SpellChecker { get; set; }

        #region Equatable

        public bool Equals(SpellCheckingLanguage other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // For example, Id "en-US" with engine "X" equals Id "EN-us" with engine "x".
            return string.Equals(Id, other.Id, StringComparison.OrdinalIgnoreCase) &&
                   string.Equals(SpellChecker, other.SpellChecker, StringComparison.OrdinalIgnoreCase);
        }

        public static bool operator ==(SpellCheckingLanguage a, SpellCheckingLanguage b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }

            if ((object)a == null || (object)b == null)
            {
                return false;
            }

            return a.Equals(b);
        }

        public static bool operator !=(SpellCheckingLanguage a, SpellCheckingLanguage b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The exact-type test means a derived instance never equals a base one through this
            // override.
            return obj.GetType() == GetType() && Equals((SpellCheckingLanguage) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // A null Id or SpellChecker contributes 0, so the hash matches the null-tolerant
                // Equals.
                return ((Id != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Id) : 0)*397) ^ (SpellChecker != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(SpellChecker) : 0);
            }
        }

        #endregion Equatable

        public override string ToString() {
            if(!String.IsNullOrEmpty(SpellChecker))
                return FormattingUtilities.HandleRtlTextWithMirrorableGlyphs(string.Format("{0} [{1}]", Description, SpellChecker));

            return Description;
        }
        #endregion IEquatable<SpellCheckingLanguage> Implementation
    }
}
