using System.Text;

namespace AlraLio.Utility
{
	/// <summary>
	/// An interface for a StringBuilder with formatting helper functions
	/// </summary>
	public interface IFormatedStringBuilder
	{
		/// <summary>
		/// Function to append a line with formatting
		/// </summary>
		/// <param name="s">The line in string format</param>
		/// <returns>The formatted string builder</returns>
		IFormatedStringBuilder AppendLine(string s);

		/// <summary>
		/// Function to append a blank line with formatting
		/// </summary>
		/// <returns>The formatted string builder</returns>
		IFormatedStringBuilder AppendLine();

		/// <summary>
		/// Function to append a formated string
		/// </summary>
		/// <param name="format">The string format</param>
		/// <param name="args">The arguments</param>
		/// <returns>The formatted string builder</returns>
		IFormatedStringBuilder AppendFormat(string format, params object[] args);

		/// <summary>
		/// Function to indent the string
		/// </summary>
		/// <returns>The formatted string builder</returns>
		IFormatedStringBuilder Indent();

		/// <summary>
		/// Function to outdent the string
		/// </summary>
		/// <returns>The formatted string builder</returns>
		IFormatedStringBuilder Outdent();

		/// <summary>
		/// Function to convert the stream to a string
		/// </summary>
		/// <returns>The stream in string format</returns>
		string ToString();
	}
}
