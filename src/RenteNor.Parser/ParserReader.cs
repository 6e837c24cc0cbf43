using System;
using System.IO;
using System.Text;
using System.Globalization;

namespace RenteNor.Parser
{
	/// <summary>
	/// Provides functionality for reading input with one character look-ahead capabilities.
	/// </summary>
	public class ParserReader
	{
		#region Fields

		/// <summary>
		/// The default size, in number of characters, of the internal buffer.
		/// </summary>
		public const int DEFAULT_BUFFER_SIZE = 64;

		private const string MSG_READER_CHANGED_BEFORE_EOF = "The reader cannot be changed before EOF has been reached.";
		private const string MSG_OFFSET_EXCEEDS_BUFFER = "The value of offset must be less than the size of the internal buffer.";
		private const string MSG_TOKEN_OFFSET_EXCEED_BUFFER = "The value of token.Length + offset must be less than or equal to the size of the internal buffer.";

		/// <summary>
		/// The buffer is a sliding window over Reader. _bufferIdx is -1 until the first move or
		/// look-ahead, and a _bufferLength of 0 means end of input, also before any reader is set.
		/// </summary>
		private char[] _buffer = null;
		private int _bufferIdx = -1;
		private int _bufferLength = 0;

		/// <summary>
		/// LineCount restarts at 1 for each new reader, but _globalLineCount is never reset, so it
		/// keeps counting across readers.
		/// </summary>
		int _lineCount = 1;
		int _globalLineCount = 1;
		int _charIdx = -1;

		bool _lineWhitespace = true;
		bool _isWhitespace = true;
		bool _isLineSeparator = false;
		bool _atEndOfLine = false;

		TextReader _reader = null;

		#endregion

		#region Construction

		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		public ParserReader()
			: this(DEFAULT_BUFFER_SIZE) { }
		
		/// <summary>
		/// Initializes a new instance of this class with a specified buffer size.
		/// </summary>
		/// <param name="bufferSize">The buffer size of the internal reader buffer.</param>
		public ParserReader(int bufferSize)
		{
			// The size caps look-ahead: single offsets must stay below it, and token length plus
			// offset must not exceed it. A size of 0 leaves the reader at end of input, since no
			// read can fill the buffer.
			_buffer = new char[bufferSize];
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Gets or sets the internal reader.
		/// </summary>
		public TextReader Reader
		{
			get
			{
				return _reader;
			}
			set
			{
				// Also allowed before the first reader, because the empty buffer counts as end of
				// input.
				if (!IsEOF)
					throw new InvalidOperationException(MSG_READER_CHANGED_BEFORE_EOF);

				_reader = value;

				// Setting null skips this and leaves the reader at end of input.
				if (Reader != null)
				{
					_bufferIdx = -1;
					// _bufferLength is 0 here, so this acts as an assignment.
					_bufferLength += Reader.Read(_buffer, 0, _buffer.Length);
					_lineWhitespace = true;
					_isWhitespace = true;
					_isLineSeparator = false;
					_atEndOfLine = false;
					_lineCount = 1;
					_charIdx = -1;
				}
			}
		}

		#region Query

		/// <summary>
		/// Gets the current character.
		/// </summary>
		public char CurrentChar
		{
			get
			{
				// Needs a prior move or look-ahead; at index -1 this access throws.
				return _buffer[_bufferIdx];
			}
		}

		/// <summary>
		/// Gets whether the current character is regarded as a whitespace.
		/// </summary>
		public bool CurrentIsWhitespace
		{
			get
			{
				return _isWhitespace;
			}
		}

		/// <summary>
		/// Gets whether the current character, or sequence of characters, represents a line separator.
		/// </summary>
		public bool CurrentIsLineSeparator
		{
			get
			{
				return _isLineSeparator;
			}
		}

		/// <summary>
		/// Gets whether all of the characters preceding the current character are regarded as whitespace. Returns <b>true</b>
		/// at the start of lines.
		/// </summary>
		public bool PrecedingIsWhitespace
		{
			get
			{
				return _lineWhitespace;
			}
		}

		/// <summary>
		/// Gets whether the current character is available.
		/// </summary>
		public bool HasCurrentChar
		{
			get
			{
				return _bufferIdx >= 0 && !IsEOF;
			}
		}

		/// <summary>
		/// Gets whether end-of-file has been reached.
		/// </summary>
		public bool IsEOF
		{
			get
			{
				return _bufferLength == 0;
			}
		}

		/// <summary>
		/// Gets whether end-of-file has not been reached in the specified number of characters, offset from the current character.
		/// </summary>
		/// <param name="offset">The offset from which to test for end-of-file.</param>
		public bool IsBeforeEOF(int offset)
		{
			if (offset > _buffer.Length)
				throw new InvalidOperationException(MSG_TOKEN_OFFSET_EXCEED_BUFFER);

			return Peek(offset) >= 0;
		}

		/// <summary>
		/// Gets the number of the line in the current source.
		/// </summary>
		public int LineCount
		{
			get
			{
				return _lineCount;
			}
		}

		/// <summary>
		/// Gets the number of the line in the global context.
		/// </summary>
		public int GlobalLineCount
		{
			get
			{
				return _globalLineCount;
			}
		}

		/// <summary>
		/// Gets the index of the character within the current line.
		/// </summary>
		public int CharIndex
		{
			get
			{
				return _charIdx;
			}
		}

		/// <summary>
		/// Gets whether the current character is the first character of a line.
		/// </summary>
		public bool AtStartOfLine
		{
			get
			{
				return _charIdx == 0;
			}
		}

		/// <summary>
		/// Gets whether the current character ends a line.
		/// </summary>
		public bool AtEndOfLine
		{
			get
			{
				return _atEndOfLine;
			}
		}

		#endregion

		#region Move

		/// <summary>
		/// Moves to the next n-th character.
		/// </summary>
		/// <param name="count">The number of characters to move.</param>
		public bool MoveNext(int count)
		{
			bool canMove = true;
			// Stops at the first failed move; a count of 0 or less returns true without moving.
			while (canMove && count > 0)
			{
				canMove = MoveNext();
				count--;
			}
			return canMove;
		}

		/// <summary>
		/// Moves to the next character.
		/// </summary>
		public bool MoveNext()
		{
			bool canMove = false;
			if (!IsEOF)
			{
				// Folded in before moving, so it covers every character before the new current
				// one.
				_lineWhitespace = _lineWhitespace && _isWhitespace;

				// The line count rises on the move after the separator, so the separator still
				// belongs to its own line; _globalLineCount rises when the separator is reached.
				if (_atEndOfLine)
				{
					_lineCount++;
					_atEndOfLine = false;
					_charIdx = 0;
				}
				else _charIdx++;

				_bufferIdx++;

				if (_bufferIdx < _bufferLength)
					canMove = true;

				else
				{
					// At the end of the window Flush reads a fresh block; if the reader yields
					// nothing the buffer is empty and the move fails.
					Flush();
					if (!IsEOF)
					{
						canMove = true;
						_bufferIdx = 0;
					}
				}

				if (canMove)
				{
					char c = CurrentChar;

					// Carriage return, line feed and the Unicode line-separator category are
					// separators and count as whitespace.
					if (!(c == '\r' || c == '\n' || char.GetUnicodeCategory(c) == UnicodeCategory.LineSeparator))
					{
						_isLineSeparator = false;
						_isWhitespace = char.IsWhiteSpace(c);
					}
					else
					{
						_isWhitespace = true;
						_isLineSeparator = true;
						_lineWhitespace = true;

						// In a CRLF pair only the line feed ends the line, so the pair counts as
						// one line.
						if (c != '\r' || !HasToken("\n", 1))
						{
							_atEndOfLine = true;
							_globalLineCount++;
						}
					}
				}
			}

			return canMove;
		}

		/// <summary>
		/// Advances to the start of the next line, capturing trailing line separators.
		/// </summary>
		public bool AdvanceLine()
		{
			return AdvanceLine(true);
		}

		/// <summary>
		/// Advances to the start of the next line.
		/// </summary>
		/// <param name="trailing">True to capture trailing line separator, otherwise false.</param>
		public bool AdvanceLine(bool trailing)
		{
			bool success = false;
			if (!IsEOF)
			{
				success = true;
				if(_bufferIdx < 0) MoveNext();
				// Without trailing, the CRLF check looks one ahead, so the cursor stops on the
				// character before the pair; a lone separator stops the cursor on itself.
				int offset = trailing ? 0 : 1;
				do
				{
					if (HasToken("\r\n", offset))
					{
						if (trailing)
						{
							MoveNext(2);
							_lineWhitespace = true;
						}
						break;
					}
					if (CurrentIsLineSeparator)
					{
						if (trailing)
						{
							MoveNext();
							_lineWhitespace = true;
						}
						break;
					}
				}
				while (MoveNext());
			}
			return success;
		}

		#endregion

		#region Read

		/// <summary>
		/// Reads the specified number of characters from the current position.
		/// </summary>
		public string Read(int length)
		{
			if (length <= 0) return string.Empty;
			if (IsEOF) return string.Empty;

			StringBuilder result = new StringBuilder(length);
			Read(result, length);
			
			return result.ToString();
		}

		/// <summary>
		/// Reads the specified number of characters from the current position into a specified buffer.
		/// </summary>
		/// <param name="result">The buffer in which to place the resulting read.</param>
		/// <param name="length">The number of characters to read.</param>
		public void Read(StringBuilder result, int length)
		{
			if (length <= 0) return;
			if (IsEOF) return;

			if (_bufferIdx < 0)
				MoveNext();

			result.Append(CurrentChar);
			// MoveNext runs before the length test, so the cursor ends on the character after the
			// last one read: reading 2 from "abc" leaves it on c.
			while (MoveNext() && length > 1)
			{
				result.Append(CurrentChar);
				length--;
			}
		}

		/// <summary>
		/// Reads the current line of characters and returns as a string.
		/// </summary>
		public string ReadLine()
		{
			// Null means end of input, while an empty line gives an empty string. The separator is
			// consumed but never appended.
			string result = null;
			StringBuilder buffer = new StringBuilder();
			if (ReadLine(buffer))
				result = buffer.ToString();
			return result;
		}

		/// <summary>
		/// Reads the current line of characters into a specified buffer.
		/// </summary>
		/// <param name="buffer">The buffer in which to place the resulting read.</param>
		public bool ReadLine(StringBuilder buffer)
		{
			bool success = false;
			if (!IsEOF)
			{
				success = true;
				if (_bufferIdx < 0) MoveNext();
				do
				{
					if (HasToken("\r\n"))
					{
						MoveNext();
						MoveNext();
						_lineWhitespace = true;
						break;
					}
					if (CurrentIsLineSeparator)
					{
						MoveNext();
						_lineWhitespace = true;
						break;
					}
					buffer.Append(CurrentChar);
				}
				while (MoveNext());
			}
			return success;
		}

		#endregion

		#region Search

		/// <summary>
		/// Peeks at the character at the specified offset from the current character.
		/// </summary>
		public int Peek(int offset)
		{
			// Offsets count from the current character, which a flush moves to index 0, so the
			// largest usable offset is the buffer size minus 1.
			if (offset >= _buffer.Length)
				throw new InvalidOperationException(MSG_OFFSET_EXCEEDS_BUFFER);

			int result = -1;
			if (!IsEOF)
			{
				if (_bufferIdx < 0) MoveNext();
				if (_bufferIdx + offset >= _bufferLength) Flush();

				offset += _bufferIdx;
				if (offset < _bufferLength)
					result = _buffer[offset];
			}
			return result;
		}

		/// <summary>
		/// Returns whether the character at the given, location offset from the current character, is whitespace.
		/// </summary>
		/// <param name="offset">The offset, from the current character, in which to test for a whitespace.</param>
		public bool IsWhitespace(int offset)
		{
			if (offset >= _buffer.Length)
				throw new InvalidOperationException(MSG_OFFSET_EXCEEDS_BUFFER);

			bool isWhitespace = false;
			if (!IsEOF)
			{
				if (_bufferIdx < 0) MoveNext();
				if (_bufferIdx + offset >= _bufferLength) Flush();

				offset += _bufferIdx;
				if (offset < _bufferLength)
					isWhitespace = char.IsWhiteSpace(_buffer[offset]);
			}

			return isWhitespace;
		}

		/// <summary>
		/// Moves to the next line.
		/// </summary>
		public bool MoveNextLine()
		{
			while (!IsEOF)
			{
				if (HasToken("\r\n"))
				{
					MoveNext();
					MoveNext();
					_lineWhitespace = true;
					break;
				}
				if (CurrentIsLineSeparator)
				{
					MoveNext();
					_lineWhitespace = true;
					break;
				}
				MoveNext();
			}

			return !IsEOF;
		}

		/// <summary>
		/// Moves to the next whitespace character.
		/// </summary>
		public bool MoveNextWhitespace()
		{
			while (!IsEOF && !CurrentIsWhitespace)
				MoveNext();
			return !IsEOF;
		}

		/// <summary>
		/// Moves beyond the next, and any, whitespace characters.
		/// </summary>
		public bool MoveBeyondWhitespace()
		{
			while (!IsEOF && CurrentIsWhitespace)
				MoveNext();
			return !IsEOF;
		}

		/// <summary>
		/// Returns the index, or offset, of the next whitespace character, relative to current character.
		/// </summary>
		public int IndexOfNextWhitespace()
		{
			return ResolveWhitespaceIndex(0, false);
		}

		/// <summary>
		/// Returns the index, or offset, of the next whitespace character, relative to current character.
		/// </summary>
		/// <param name="offset">The offset relative to the current index from which to seek.</param>
		public int IndexOfNextWhitespace(int offset)
		{
			return ResolveWhitespaceIndex(offset, false);
		}

		/// <summary>
		/// Returns the index, or offset, of the next non-whitespace character, relative to current character.
		/// </summary>
		public int IndexOfNextNonWhitespace()
		{
			return ResolveWhitespaceIndex(0, true);
		}

		/// <summary>
		/// Returns the index, or offset, of the next non-whitespace character, relative to current character.
		/// </summary>
		/// <param name="offset">The offset relative to the current index from which to seek.</param>
		public int IndexOfNextNonWhitespace(int offset)
		{
			return ResolveWhitespaceIndex(offset, true);
		}

		private int ResolveWhitespaceIndex(int offset, bool targetNonWhitespace)
		{
			if (offset >= _buffer.Length)
				throw new InvalidOperationException(MSG_OFFSET_EXCEEDS_BUFFER);

			int idx = -1;
			if (TryEnsureScope(offset))
			{
				int internalIdx = _bufferIdx + offset;
				while (idx < 0 && internalIdx < _bufferLength)
				{
					// Skips characters whose whitespace test equals targetNonWhitespace, so true
					// seeks the next non-whitespace and false the next whitespace. The result is
					// relative to the current character, or -1.
					if (char.IsWhiteSpace(_buffer[internalIdx]) == targetNonWhitespace)
						internalIdx++;
					else idx = internalIdx;
				}

				// search on past the buffer only when a flush brings in the next character
				internalIdx -= _bufferIdx;
				if (idx < 0 && TryEnsureScope(internalIdx + 1))
					idx = ResolveWhitespaceIndex(internalIdx, targetNonWhitespace);
			}

			return idx < 0 ? -1 : idx - _bufferIdx;
		}

		/// <summary>
		/// Returns whether the current character exists within a string of characters.
		/// </summary>
		public bool CurrentCharIn(string chars)
		{
			if (string.IsNullOrEmpty(chars) || !HasCurrentChar)
				return false;

			bool contained = false;
			int idx = 0;

			while (!contained && idx < chars.Length)
				contained = CurrentChar == chars[idx++];

			return contained;
		}

		/// <summary>
		/// Returns the index, or offset, of the next token, relative to current character.
		/// </summary>
		public int IndexOfToken(string token)
		{
			return IndexOfToken(token, 0);
		}

		/// <summary>
		/// Returns the index, or offset, of the next token, relative to current character.
		/// </summary>
		public int IndexOfToken(string token, int offset)
		{
			// An empty token is never found here, unlike HasToken, where it matches.
			if (token.Length == 0)
				return -1;

			int checkLength = token.Length + offset;
			if (checkLength > _buffer.Length)
				throw new InvalidOperationException(MSG_TOKEN_OFFSET_EXCEED_BUFFER);

			int idx = -1;
			if (!IsEOF)
			{
				if (_bufferIdx < 0) MoveNext();
				if (_bufferLength - _bufferIdx < checkLength) Flush();

				int j = _bufferIdx + offset;
				while (idx < 0 && !(j + token.Length > _bufferLength))
				{
					int i = 0;
					int internalIdx = j;
					while (i < token.Length)
					{
						if (token[i] != _buffer[internalIdx++])
							break;
						i++;
					}

					if (i == token.Length) idx = j;
					else j++;
				}

				// search on past the buffer only when a flush brings in enough characters
				j -= _bufferIdx;
				if (idx < 0 && TryEnsureScope(j + token.Length))
				{
					idx = IndexOfToken(token, j);
				}
			}

			return idx < 0 ? -1 : idx - _bufferIdx;
		}

		/// <summary>
		/// Returns whether a specified token succeeds the current character.
		/// </summary>
		public bool HasToken(string token)
		{
			return HasToken(token, 0);
		}

		/// <summary>
		/// Returns whether a specified token succeeds the current character.
		/// </summary>
		public bool HasToken(string token, int offset)
		{
			// checkLength counts characters from the current one inclusive: HasToken("\r\n") needs
			// the current and the next. An empty token gives true unless at end of input.
			int checkLength = token.Length + offset;
			if (checkLength > _buffer.Length)
				throw new InvalidOperationException(MSG_TOKEN_OFFSET_EXCEED_BUFFER);

			bool found = false;
			if (TryEnsureScope(checkLength))
			{
				int i = 0;
				int localIdx = _bufferIdx + offset;
				
				found = true;
				while (i < token.Length && found)
					found = token[i++] == _buffer[localIdx++];
			}

			return found;
		}

		#endregion

		#region Buffer reader

		/// <summary>
		/// Flushes the internal buffer.
		/// </summary>
		public virtual void Flush()
		{
			// Does nothing before the first move, since there is no current character; callers
			// therefore move first.
			if (HasCurrentChar)
			{
				// The current and later characters shift to the front and the rest is refilled.
				// With a 64-char buffer, index 60 and length 64, 4 are kept, up to 60 are read and
				// the index becomes 0.
				if (_bufferIdx < _bufferLength)
				{
					int newBufferLength = _bufferLength - _bufferIdx;
					Array.Copy(_buffer, _bufferIdx, _buffer, 0, newBufferLength);
					_bufferLength = newBufferLength + Reader.Read(_buffer, newBufferLength, _buffer.Length - newBufferLength);
					_bufferIdx = 0;
				}
				else
				{
					// The window is used up, so a fresh block is read and the index returns to -1
					// for the next move to advance to 0.
					_bufferLength = Reader.Read(_buffer, 0, _buffer.Length);
					_bufferIdx = -1;
				}
			}
		}

		#endregion

		#endregion
		
		#region Internal implementation

		#region Buffer access

		/// <summary>
		/// Gets the buffer of this instance.
		/// </summary>
		protected char[] Buffer
		{
			get
			{
				return _buffer;
			}
		}

		/// <summary>
		/// Gets the index of the cursor within the buffer. A value of 0 indicates the beginning of the buffer.
		/// </summary>
		protected int BufferIndex
		{
			get
			{
				return _bufferIdx;
			}
		}

		/// <summary>
		/// Gets the number of valid characters within the buffer.
		/// </summary>
		protected int BufferLength
		{
			get
			{
				return _bufferLength;
			}
		}

		#endregion

		#region Horizon

		/// <summary>
		/// Attempts to ensure that the lookup buffer is deep enough to accomodate the specified offset from
		/// the current cursor.
		/// </summary>
		private bool TryEnsureScope(int offset)
		{
			int internalOffset = 0;
			return TryEnsureScope(offset, out internalOffset);
		}

		/// <summary>
		/// Atempts to ensure that the lookup buffer is deep enough to accomodate the specified offset from the
		/// current cursor and returns the local representation of the offset.
		/// </summary>
		private bool TryEnsureScope(int offset, out int newOffset)
		{
			newOffset = offset;

			if (IsEOF)
				return false;

			if (_bufferIdx < 0)
				MoveNext();

			// target is beyond a last known valid index
			if (offset > _bufferLength)
				return false;
			
			// offset is a character count from the current character inclusive.
			bool success = _bufferLength - _bufferIdx >= offset;
			// A flush is tried only when the window is full; a shorter load is taken as the reader
			// having no more to give.
			if (!success && _bufferLength == _buffer.Length)
			{
				// attempt to extend the scope to our target
				int oldBufferIdx = _bufferIdx;

				Flush();

				offset -= oldBufferIdx;
				
				// After the flush the current character sits at index 0, so the window must hold
				// the original offset characters.
				if (_bufferLength >= offset + oldBufferIdx)
				{
					newOffset = offset;
					success = true;
				}
			}

			return success;
		}

		#endregion

		#endregion
	}
}
