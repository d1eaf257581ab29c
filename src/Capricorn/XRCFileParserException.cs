using System;

namespace AlraLio.Utility.Capricorn
{
    /// <summary>
    /// Thrown when a calibration tile file lacks a section or holds the wrong number of values.
    /// </summary>
    public class XRCFileParserException : Exception
    {
        public XRCFileParserException(string message) : base(message)
        {
        }
    }
}
