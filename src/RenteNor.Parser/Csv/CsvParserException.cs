using System;


namespace RenteNor.Parser.Csv
{
	/// <summary>
	/// Describes a csv parser exception.
	/// </summary>
	[Serializable]
	public class CsvParserException : Exception
	{
		#region Members
		int lineNumber;
		int characterIndex;
		#endregion
		#region Construction
		internal
            CsvParserException( CsvParser.Imp parser, string message ) :
            base( message )
        {
            // The position is captured when the exception is built, so it must be created while
            // the input still sits at the offending character. The line comes from the per-call
            // count, not GlobalLineCount.
            LineNumber = parser.Input.LineCount;
            CharacterIndex = parser.Input.CharIndex;
		}

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="lineNumber">The line number of the error.</param>
        /// <param name="characterIndex">The character index of the error.</param>
        /// <param name="message">The error message.</param>
		public
            CsvParserException( int lineNumber, int characterIndex, string message )
			: base( message )
		{
			this.LineNumber = lineNumber;
			this.CharacterIndex = characterIndex;
		}
		#endregion
		#region Properties
		/// <summary>
		/// Gets the line number of the error.
		/// </summary>
		public int LineNumber
		{
			get { return lineNumber; }
			private set { lineNumber = value; }
		}
		
		/// <summary>
		/// Gets the character index of the error
		/// </summary>
		public int CharacterIndex
		{
			get { return characterIndex; }
			private set { characterIndex = value; }
		}	
		#endregion
	}
}
