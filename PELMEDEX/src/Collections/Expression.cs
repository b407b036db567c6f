namespace PELMEDEX.Collections
{
    /// <summary>
    /// One condition of a filter expression, e.g. "a=1" of "a=1 AND b=2".
    /// </summary>
    public sealed class Expression
    {
        private string m_Text;

        public Expression(string text)
        {
            m_Text = text;
        }

        public override string ToString()
        {
            return m_Text;
        }
    }
}
