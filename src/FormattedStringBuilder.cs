/*
 * Wraps a StringBuilder and prefixes each appended line or format string with spaces for the
 * current indent level. Every method returns the same instance, so calls can be chained, and
 * ToString returns all the text accumulated so far.
 */
namespace AlraLio.Utility
{
    using System.Text;

    /// <summary>
    /// Adds general formatting function to the StringBuilder class.
    /// </summary>
    public class FormattedStringBuilder : IFormatedStringBuilder
    {
        private readonly int _spacesPerIndentLevel;
        private readonly StringBuilder _stringBuilder;
        private int _indent;

        public FormattedStringBuilder(int spacesPerTab)
        {
            _spacesPerIndentLevel = spacesPerTab;
            _stringBuilder = new StringBuilder();
            _indent = 0;
        }

        public IFormatedStringBuilder AppendLine(string s)
        {
            // Padding to Length plus indent times spaces adds exactly that many leading spaces:
            // with 4 spaces per level at indent 2, "x" becomes eight spaces followed by "x".
            _stringBuilder.AppendLine(s.PadLeft(s.Length + (_indent*_spacesPerIndentLevel)));
            return this;
        }

        public IFormatedStringBuilder AppendLine()
        {
            AppendLine("");
            return this;
        }

        public IFormatedStringBuilder AppendFormat(string format, params object[] args)
        {
            // The padding goes on the format string, not on the formatted result, and no newline
            // is added.
            _stringBuilder.AppendFormat(
                format.PadLeft(format.Length + (_indent*_spacesPerIndentLevel)), args);
            return this;
        }

        public IFormatedStringBuilder Indent()
        {
            _indent++;
            return this;
        }

        public IFormatedStringBuilder Outdent()
        {
            // Indent and Outdent must balance. At a negative level the width shrinks, so short
            // strings stay unpadded, and once the width drops below zero PadLeft throws
            // ArgumentOutOfRangeException.
            _indent--;
            return this;
        }

        public override string ToString()
        {
            return _stringBuilder.ToString();
        }
    }
}
