using System;

namespace RenteNor.Parser.Csv
{
	/// <summary>
	/// Represents the field parsed event arguments.
	/// </summary>
	public class CsvFieldParsedArgs : EventArgs
	{
		#region Members
		string fieldName;
		string fieldValue;
		int fieldIndex;
		int recordIndex;
		#endregion
		#region Construction
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="recordIndex">The record index.</param>
		/// <param name="fieldIndex">The field index.</param>
		/// <param name="fieldName">The field name.</param>
		/// <param name="fieldValue">The field value.</param>
		public
			CsvFieldParsedArgs( int recordIndex, int fieldIndex, string fieldName, string fieldValue )
		{
			// Null becomes an empty string, so handlers never see null. A field outside the named
			// header columns and a field with no content both arrive as "", though the record's
			// Values keep null for the latter.
			this.FieldName = fieldName ?? "";
			this.FieldValue = fieldValue ?? "";
			this.RecordIndex = recordIndex;
			this.FieldIndex = fieldIndex;
		}
		#endregion
		#region Properties
		/// <summary>
		/// Gets the field name.
		/// </summary>
		public string FieldName
		{
			get { return fieldName; }
			private set { fieldName = value; }
		}

		/// <summary>
		/// Gets the field value.
		/// </summary>
		public string FieldValue
		{
			get { return fieldValue; }
			private set { fieldValue = value; }
		}

		/// <summary>
		/// Gets the field index.
		/// </summary>
		public int FieldIndex
		{
			get { return fieldIndex; }
			private set { fieldIndex = value; }
		}

		/// <summary>
		/// Gets the field's parent record index.
		/// </summary>
		public int RecordIndex
		{
			get { return recordIndex; }
			private set { recordIndex = value; }
		}
		#endregion
	}
}
