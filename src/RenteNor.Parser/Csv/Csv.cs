namespace RenteNor.Parser.Csv
{
	#region Delegates

	/// <summary>
	/// A delegate to implement a callback when a CSV record has been parsed.
	/// </summary>
	public delegate void CsvRecordParsedHandler(object sender, CsvRecordParsedArgs args);
	/// <summary>
	/// A callback handler to detect and inform callbacks when a field has been parsed.
	/// </summary>
	public delegate void CsvFieldParsedHandler(object sender, CsvFieldParsedArgs args);

	#endregion

	#region Enumerations

	/// <summary>
	/// A CSV string can be written in several different methods.  Enumerate the
	/// different ways a field can be made.
	/// </summary>
	public enum FieldFormat
	{
		/// <summary>
		/// Not yet determined.
		/// </summary>
		Undetermined,
		/// <summary>
		/// Written straightforwardly (i.e. alpha,beta,17,gamma)...this is the simplest format.
		/// Do not use quotes to enclose and separate fields when it is known that not only will a comma not be
		/// used, but none is even expected.  If you use quotes and none are expected, each field will be
		/// padded with empty quotes at the beginning and end of the field.
		/// </summary>
		Simple,
		/// <summary>
		/// Written with quotes enclosing and separating fields
		/// ("alpha","beta","17","gamma"...enclosing quotes are stripped.
		/// </summary>
		QuoteEnclosed
	}

	#endregion
}
