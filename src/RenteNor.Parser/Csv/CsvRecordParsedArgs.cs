using System;

namespace RenteNor.Parser.Csv
{
	/// <summary>
	/// Describes the record parsed event arguments.
	/// </summary>
	public class CsvRecordParsedArgs : EventArgs
	{
		#region Members
		/// <summary>
		/// Held for name lookups. These use the parser's current header, so after the parser starts
		/// another Parse they resolve against the new header.
		/// </summary>
		CsvParser _parser;
		int recordIndex;
		string[] values;
		#endregion
		#region Construction
		internal
			CsvRecordParsedArgs( CsvParser parser, int recordIndex, string[] values )
		{
			this._parser = parser;
			this.RecordIndex = recordIndex;
			this.Values = values;
		}
		#endregion
		#region Properties
		/// <summary>
		/// Gets the index of the record.
		/// </summary>
		public int RecordIndex
		{
			get { return recordIndex; }
			private set { recordIndex = value; }
		}

		/// <summary>
		/// Gets the values of the record.
		/// </summary>
		public string[] Values
		{
			get { return values; }
			private set { values = value; }
		}
		#endregion
		#region Methods
		/// <summary>
		/// Gets the value for the fields with the specified base name and suffix.
		/// </summary>
		/// <param name="fieldName">The base name of the field.</param>
		/// <param name="suffix">The field name suffix.</param>
		/// <returns>The associated value, or <c>null</c> if it is not found.</returns>
		public string GetValue( string fieldName, string suffix )
		{
			// The suffix is appended directly: GetValue("Amount", "Net") looks up "AmountNet".
			return GetValue( fieldName + suffix );
		}

		/// <summary>
		/// Gets the fields with the base name and integer suffix.
		/// </summary>
		/// <param name="fieldName">The base name of the field to get.</param>
		/// <param name="suffix">The field name suffix.</param>
		/// <returns>The associated value, or <c>null</c> if it is not found.</returns>
		public string GetValue( string fieldName, int suffix )
		{
			// The integer is appended as text: GetValue("Line", 2) looks up "Line2".
			return GetValue( fieldName + suffix.ToString() );
		}

		/// <summary>
		/// Gets the value for the specified field name.
		/// </summary>
		/// <param name="fieldName">The name of the field to get.</param>
		/// <returns>The associated value, or <see langword="null" /> if it is not found.</returns>
		public string GetValue( string fieldName )
		{
			string value = null;
			int index = _parser.GetFieldIndex( fieldName );
			// Gives null for unknown names, for rows shorter than the header, and for fields that
			// parsed with no content.
			if ( ( index >= 0 ) && ( index < values.Length ) )
				value = values[index];
			return value;
		}

		public string GetValue( int index )
		{
			string value = null;
			if ( ( index >= 0 ) && ( index < values.Length ) )
				value = values[index];
			return value;
		}
		#endregion
	}
}
