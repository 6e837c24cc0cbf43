/*
 * Extends the parser reader to copy consumed input to a text writer, while letting callers
 * suppress stretches of it and insert their own text. The buffer is split into a chain of sectors.
 * Each sector marks a span, written or skipped, from its lower bound to the next sector's start,
 * or to the cursor for the last sector. Each flush that finds a current character, including
 * flushes the base reader triggers while advancing, writes the writable spans and resets the chain
 * to the default sector. Only then does the base shift the buffer.
 */
using System;
using System.IO;

namespace RenteNor.Parser
{
	/// <summary>
	/// Represents a text reader with one character look-ahead.
	/// </summary>
	public class ParserWriter : ParserReader
	{
		#region BufferSector class

		private class BufferSector
		{
			private ParserWriter _reader;
			private BufferSector _previous = null;
			private BufferSector _next = null;

			private int _lowerBound = 0;
			private bool _isWriteable = true;

			public BufferSector(ParserWriter reader)
			{
				_reader = reader;
			}

			public BufferSector(BufferSector previous)
			{
				_previous = previous;
				_reader = previous._reader;
				_reader._currentSector = this;
				_previous._next = this;

				_lowerBound = _reader.BufferIndex;
				if (_lowerBound < 0) _lowerBound = 0;
			}

			public BufferSector MoveNext()
			{
				BufferSector result = _next;

				_previous = null;
				_next = null;

				if (result == null)
				{
					// Reaching the end of the chain carries the last sector's flag to the default
					// sector, so the write state in force continues after the flush.
					_reader._defaultSector._isWriteable = _isWriteable;
					_reader._currentSector = _reader._defaultSector;
				}

				return result;
			}

			public BufferSector Previous
			{
				get
				{
					return _previous;
				}
			}

			public BufferSector Next
			{
				get
				{
					return _next;
				}
			}

			public bool IsWriteable
			{
				get
				{
					return _isWriteable;
				}
				// Changing the flag after the sector already covers characters starts a new sector
				// at the cursor with the new flag; an empty sector just flips its flag. For
				// example, with writing enabled over indexes 0 to 10 and the cursor at 10,
				// disabling starts a skipped sector at 10, so only 0 to 10 is echoed.
				set
				{
					if (_next != null) throw new InvalidOperationException();
					if (value != _isWriteable)
					{
						if (Length > 0)
						{
							_next = new BufferSector(this);
							_next.IsWriteable = value;
						}
						else _isWriteable = value;
					}
				}
			}

			public int LowerBound
			{
				get
				{
					return _lowerBound;
				}
			}
			/// <summary>
			/// Ends at the cursor, so the current character is not yet written; the base flush
			/// moves it to index 0, where the reset default sector picks it up.
			/// </summary>
			public int Ceiling
			{
				get
				{
					return Next != null ? Next.LowerBound : _reader.BufferIndex < _reader.BufferLength ? _reader.BufferIndex : _reader.BufferLength;
				}
			}
			public int Length
			{
				get
				{
					return Ceiling - LowerBound;
				}
			}

			public void Write()
			{
				if (IsWriteable)
				{
					_reader._writer.Write(_reader.Buffer, LowerBound, Length);
				}
			}
		}
		#endregion

		#region Fields

		private TextWriter _writer;

		#endregion

		#region Construction

		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		public ParserWriter(TextWriter writer)
				: this(writer, DEFAULT_BUFFER_SIZE) { }

		private BufferSector _defaultSector = null;
		private BufferSector _currentSector = null;

		/// <summary>
		/// Initializes a new instance of this class with a specified buffer size.
		/// </summary>
		/// <param name="bufferSize">The buffer size of the internal reader buffer.</param>
		public ParserWriter(TextWriter writer, int bufferSize)
			: base(bufferSize)
		{
			_defaultSector = new BufferSector(this);
			_currentSector = _defaultSector;

			_writer = writer;
		}

		#endregion

		#region Public methods

		public bool WriteEnabled
		{
			get
			{
				return _currentSector.IsWriteable;
			}
			set
			{
				_currentSector.IsWriteable = value;
			}
		}

		/// <summary>
		/// Flushes first so pending echoed input reaches the writer before the inserted text.
		/// </summary>
		public void Write(char c)
		{
			Flush();
			_writer.Write(c);
		}

		public void Write(string s)
		{
			Flush();
			_writer.Write(s);
		}

		public void WriteLine()
		{
			Flush();
			_writer.WriteLine();
		}

		public void WriteLine(char c)
		{
			Flush();
			_writer.WriteLine(c);
		}

		public void WriteLine(string s)
		{
			Flush();
			_writer.WriteLine(s);
		}

		public override void Flush()
		{
			if (HasCurrentChar)
			{
				for (BufferSector sector = _defaultSector; sector != null; sector = sector.MoveNext())
				{
					sector.Write();
				}
				_writer.Flush();

				base.Flush();
			}
		}
		#endregion
	}
}
