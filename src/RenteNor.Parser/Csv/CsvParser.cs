using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace RenteNor.Parser.Csv
{
	/// <summary>
	/// Parses character delimited text tables.
	/// </summary>
	public sealed class CsvParser
	{
		#region Members
		Imp _imp;
		bool _readHeader;
		bool _fieldNamesInFirstRow;
		StringBuilder _buffer;
        List<string> _fieldNames;
        Dictionary<string, int> _fieldIndices;
        List<string> _values;
		#endregion
		#region Construction
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public CsvParser()
			: this( ParserWriter.DEFAULT_BUFFER_SIZE )
		{
		}

		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="bufferSize">The field buffer length.</param>
		public CsvParser( int bufferSize )
		{
			// This is the StringWriter target below, so text written through the input collects
			// here and is read back as each field's value.
			_buffer = new StringBuilder( bufferSize );
            _fieldNames = new List<string>();
            _fieldIndices = new Dictionary<string, int>();
            _values = new List<string>();
		
			StringWriter writer = new StringWriter( _buffer );
			ParserWriter input = new ParserWriter( writer, bufferSize );

			_imp = new Imp( this, input );
        }
		#endregion
	
		/// <summary>
		/// Gets a value determining whether the reader is readinge
		/// the first row of the .csv file.
		/// </summary>
		private bool ReadHeader
		{
			get { return _readHeader; }
			set { _readHeader = value; }
		}

		/// <summary>
		/// Gets or sets a value determining whether the first
		/// line of the .csv table represents the name of each column.
		/// </summary>
		public bool FieldNamesInFirstRow
		{
			get { return _fieldNamesInFirstRow; }
			set { _fieldNamesInFirstRow = value; }
		}

        /// <summary>
        /// Gets or sets the field delimiter character value.
        /// </summary>
        public char FieldDelimiter
        {
            get { return _imp.FieldDelimiter; }
            set { _imp.FieldDelimiter = value; }
        }

        /// <summary>
		/// Gets the current line count since the current call.
		/// </summary>
		public int LineCount { get { return _imp.Input.LineCount; } }
	
		/// <summary>
		/// Gets the overall parser input line count.
		/// </summary>
		public int GlobalLineCount { get { return _imp.Input.GlobalLineCount; } }

		#region Parse
		/// <summary>
		/// Parses the contents of the text.
		/// </summary>
		/// <param name="text">The text to parse.</param>
		/// <exception cref="CsvParserException">
		/// Thrown when an invalid format is detected.
		/// </exception>
		/// <exception cref="ObjectDisposedException">
		/// Thrown when calling on a disposed instance.
		/// </exception>
		public void Parse( string text )
		{
			Parse( new StringReader( text ) );
		}

        /// <summary>
		/// Parses the contents of the stream.
		/// </summary>
		/// <param name="input">The stream to parse.</param>
		/// <exception cref="ArgumentNullException">
		/// Thrown when <paramref name="input" /> is <c>null</c>.
		/// </exception>
		/// <exception cref="CsvParserException">
		/// Thrown when an invalid format is detected.
		/// </exception>
		/// <exception cref="ObjectDisposedException">
		/// Thrown when calling on a disposed instance.
		/// </exception>
		public void Parse( Stream input )
		{
			// true turns on byte order mark detection, so the encoding is taken from the stream's
			// BOM when one is present.
			Parse( new StreamReader( input, true ) );
		}

		/// <summary>
		/// Parses the contents of the stream.
		/// </summary>
		/// <param name="input">The stream to parse.</param>
		/// <exception cref="ArgumentNullException">
		/// Thrown when <paramref name="input" /> is <c>null</c>.
		/// </exception>
		/// <exception cref="CsvParserException">
		/// Thrown when an invalid format is detected.
		/// </exception>
		/// <exception cref="ObjectDisposedException">
		/// Thrown when calling on a disposed instance.
		/// </exception>
        public void Parse( TextReader input )
		{
			// Runs first so field names, indices, counters and values from an earlier call do not
			// carry into this parse.
			Reset();

			// Create the parser arguments.
			CsvParserHandlerArguments arguments = new CsvParserHandlerArguments( _imp );
			CsvHandlerList handlers = CsvHandlerList.CreateDefault();
			ParserWriter inputWriter = _imp.Input;
			inputWriter.Reader = input;

			try
			{
				// Iterate through the text and fulfil handlers.
				inputWriter.MoveNext();
				while ( !inputWriter.IsEOF )
				{
					// Check the handlers
					foreach ( CsvParserHandler handler in handlers )
					{
						// Handlers run in list order and the first one that sets Handled wins. The
						// loop only advances when nothing handled the character, so a handling
						// handler has to move the input itself, or the same character comes round
						// again.
						handler.Handle( arguments );
						if ( arguments.Handled )
							break;
					}

					// Progress to the next character.
					if ( !arguments.Handled )
					{
						inputWriter.MoveNext();
					}

					arguments.Reset();
				}
				
				// Handle the last record.
				if ( _buffer.Length > 0 || _imp.FieldIndex > 0 || _imp.FieldFormat != FieldFormat.Undetermined )
				{
					// Input with no final record terminator still yields its last record. Empty
					// input, or input ending right after a terminator, yields none here.
					_imp.HandleRecordParsed();
				}
			}
			catch ( Exception ex )
			{
				throw ex;
			}
		}
		#endregion

		public int GetFieldIndex( string fieldName )
		{
			int index;
			// Unknown names give -1. With duplicate header names, only the first column's index is
			// registered.
			if ( ! _fieldIndices.TryGetValue( fieldName, out index ) )
                index = -1;
			return index;
		}

		public string GetFieldName( int index )
		{
			string name = null;
			if ( ( index >= 0 ) & ( index < _fieldNames.Count ) )
				name = _fieldNames[index];
			return name;
		}

        #region HandleParseData
        /// <summary>
		/// Called by the handlers when a record is parsed.
		/// </summary>
		private void HandleRecordParsed()
		{
			HandleFieldParsed();

			// Handle the record parsed event.
			if ( RecordParsed != null )
			{
				// The header row only fills the field names and is never raised as a record.
				if ( !ReadHeader )
				{
                    RecordParsed( this, new CsvRecordParsedArgs( this, _imp.RecordIndex, _values.ToArray() ) );
				}
			}

            // Cleared after the event. Handlers received a copy made by ToArray, so keeping it
            // stays valid.
            _values.Clear();
        }

		/// <summary>
		/// Called by the handlers when a field is parsed.
		/// </summary>
        private void HandleFieldParsed()
        {
            // Flushed before _buffer is read, because _buffer is the StringWriter target the input
            // writes to.
            _imp.Input.Flush();

            // A field with no characters and an Undetermined format stays null, unlike an empty
            // field whose format was determined, which gives "".
            string value = null;

            // Check for content
            if ( _buffer.Length > 0 || _imp.FieldFormat != FieldFormat.Undetermined )
            {
                // Set the value.
                value = _buffer.ToString();
            }
            _buffer.Length = 0;


            if ( ReadHeader )
            {
                // Set the field name.
                _fieldNames.Add( value );
                // Null names are still added to the list to keep positions aligned, but they are
                // not indexed. A repeated name keeps its first index.
                if ( value != null && !_fieldIndices.ContainsKey( value ) )
                    _fieldIndices[value] = _imp.FieldIndex;
            }
            else
            {
                _values.Add( value );
                // Trigger handler.
                if ( FieldParsed != null )
                {
                    FieldParsed( this, new CsvFieldParsedArgs( _imp.RecordIndex, _imp.FieldIndex, GetFieldName( _imp.FieldIndex ), value ) );
                }
            }
        }
        #endregion

		/// <summary>
		/// Resets the state parser variables to
		/// prepare for a new parse session.
		/// </summary>
		private void Reset()
		{
			_imp.Reset();
			_fieldNames.Clear();
			_fieldIndices.Clear();
			_values.Clear();
			_buffer.Length = 0;
		}

		#region Events

		public event CsvFieldParsedHandler FieldParsed;

		/// <summary>
		/// Occurs when a record. ( or if .csv file is empty, all records ) has been parsed.
		/// </summary>
		public event CsvRecordParsedHandler RecordParsed;
		#endregion

		internal class Imp
		{
			#region Members
			CsvParser _owner;

			int recordIndex;
			int fieldIndex;

			FieldFormat fieldFormat;

			ParserWriter _input;

			char fieldDelimiter;
			char nextWhitepaceDelimiter;
			#endregion
			#region Construction
			public Imp( CsvParser owner, ParserWriter input )
			{
				this._owner = owner;

				this._input = input;
				this.FieldDelimiter = ',';
				this.FieldFormat = FieldFormat.Undetermined;
			}
			#endregion
			
			internal int RecordIndex
			{
				get { return recordIndex; }
				set { recordIndex = value; }
			}

			internal int FieldIndex
			{
				get { return fieldIndex; }
				set { fieldIndex = value; }
			}

			internal FieldFormat FieldFormat
			{
				get { return fieldFormat; }
				set { fieldFormat = value; }
			}

			internal ParserWriter Input
			{
				get { return _input; }
			}

			internal char FieldDelimiter
			{
				get { return fieldDelimiter; }
				set { fieldDelimiter = value; }
			}

			internal char NextWhitepaceDelimiter
			{
				get { return nextWhitepaceDelimiter; }
				set { nextWhitepaceDelimiter = value; }
			}

			internal void
				HandleFieldParsed()
			{
				// The owner reads FieldIndex before it is advanced, so each field is reported with
				// its own index: 0, 1, 2 along a record.
				this._owner.HandleFieldParsed();
				this.FieldFormat = FieldFormat.Undetermined;
				this.FieldIndex += 1;
			}

			internal void
				HandleRecordParsed()
			{
				this._owner.HandleRecordParsed();
				this.FieldFormat = FieldFormat.Undetermined;
				this.FieldIndex = 0;
				// The header row is not counted, so the first data row is record 0 whether or not
				// FieldNamesInFirstRow is set.
				if ( !this._owner.ReadHeader )
					this.RecordIndex += 1;

				// Move reading off the first line.
				this._owner.ReadHeader = false;
			}

			internal void ClearFieldBuffer()
			{
				this._input.Flush();
				this._owner._buffer.Length = 0;
			}

			internal void
				Reset()
			{
				// Header mode is re-armed below from FieldNamesInFirstRow, so changing that
				// property between Parse calls takes effect on the next call.
				this.RecordIndex = 0;
				this.FieldIndex = 0;
				this.FieldFormat = FieldFormat.Undetermined;

				// Setup to parse the line of text.
				this._owner.ReadHeader = this._owner.FieldNamesInFirstRow;
			}
		}
	}
}
