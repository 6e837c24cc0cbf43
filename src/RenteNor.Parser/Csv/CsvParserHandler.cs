/*
 * Character handlers for the CSV parser. Each Handle looks at the input's current position and
 * either claims it, by setting args.Handled and moving the input on, or leaves it for the next
 * handler; CsvHandlerList.CreateDefault orders them whitespace, delimiter, quote, literal. The
 * parser's FieldFormat is Undetermined until a handler sets it to QuoteEnclosed or Simple, and it
 * decides what may follow in a field. Turning Input.WriteEnabled off around a move skips a
 * character so that it does not reach the field text.
 */
namespace RenteNor.Parser.Csv
{
	internal abstract class CsvParserHandler
	{
		public abstract void Handle(CsvParserHandlerArguments args);
	}

	internal class WhitespaceHandler : CsvParserHandler
	{
		public override void Handle(CsvParserHandlerArguments args)
		{
			// The delimiter test leaves whitespace delimiters, such as a tab, to
			// FieldDelimiterHandler.
			if (args.Input.CurrentIsWhitespace && args.Input.CurrentChar != args.Parser.FieldDelimiter)
			{
				// Read whitespace
				bool moveNext = true;

				// Mute whitespace for quote-enclosed fields only
				if (args.Parser.FieldFormat == FieldFormat.QuoteEnclosed)
					args.Input.WriteEnabled = false;

				// Whitespace after a quote-enclosed field is skipped, while in other fields it is
				// written as field text. A line separator ends the run: it is skipped, writing is
				// turned back on and the record is reported as parsed.
				while (moveNext)
				{
					args.Handled = true;

					if (args.Input.CurrentIsLineSeparator)
					{
						moveNext = false;
						args.Input.WriteEnabled = false;
						args.Input.MoveNextLine();
						args.Input.WriteEnabled = true;
						args.Parser.HandleRecordParsed();
					}
					else
					{
						// The run stops at the end of input, at a non-whitespace character or at
						// the delimiter.
						moveNext = args.Input.MoveNext() && args.Input.CurrentIsWhitespace && args.Input.CurrentChar != args.Parser.FieldDelimiter;
					}
				}

				args.Input.WriteEnabled = true;
			}
		}
	}

	internal class FieldDelimiterHandler : CsvParserHandler
	{
		public override void Handle(CsvParserHandlerArguments args)
		{
			if (args.Input.CurrentChar == args.Parser.FieldDelimiter)
			{
				// The delimiter is skipped before HandleFieldParsed runs.
				args.Handled = true;
				args.Input.WriteEnabled = false;
				args.Input.MoveNext();
				args.Input.WriteEnabled = true;
				args.Parser.HandleFieldParsed();
			}
		}
	}

	internal class QuoteDelimitedFieldHandler : CsvParserHandler
	{
		public override void Handle(CsvParserHandlerArguments args)
		{
			// A quote is allowed only as a field's first content. After a literal or an earlier
			// quoted section the format is already set and the parser throws, so ab"c fails.
			if (args.Input.HasToken("\""))
			{
				// We can't have a quote enclosed field if a previous field already detected a quote-less format
				if (args.Parser.FieldFormat != FieldFormat.Undetermined)
					throw new CsvParserException(args.Parser, "Invalid quote character in field.");

				args.Handled = true;
				args.Parser.FieldFormat = FieldFormat.QuoteEnclosed;

				// Clears the field buffer from any leading whitespace that may have not been handled properly
				args.Parser.ClearFieldBuffer();

				bool isClosedProperly = false;
				// The opening quote is skipped without being written.
				args.Input.WriteEnabled = false;
				bool advancedSourceInput = args.Input.MoveNext();
				args.Input.WriteEnabled = true;

				while (advancedSourceInput)
				{
					// For a doubled quote, one of the pair is moved over with writing off and the
					// other with writing on, so exactly one quote reaches the field: "a""b" gives
					// a"b.
					if (args.Input.HasToken("\"\""))
					{
						args.Input.WriteEnabled = false;
						args.Input.MoveNext(); // skip second quote character
						args.Input.WriteEnabled = true;
						advancedSourceInput = args.Input.MoveNext();
					}
					else if (args.Input.HasToken("\""))
					{
						args.Input.WriteEnabled = false;
						args.Input.MoveNext(); // skip closing quote character
						args.Input.WriteEnabled = true;
						advancedSourceInput = false;
						isClosedProperly = true;
					}
					else
					{
						advancedSourceInput = args.Input.MoveNext();
					}
				}

				// Reaching the end of input before a lone closing quote leaves the field unclosed.
				if (!isClosedProperly)
					throw new CsvParserException(args.Parser, "Expected closing quote character.");
			}
		}
	}

	internal class LiteralHandler : CsvParserHandler
	{
		/// <summary>
		/// Runs last and claims any character. Once a field is quote-enclosed, a literal is an
		/// error, so "a"b throws.
		/// </summary>
		public override void Handle(CsvParserHandlerArguments args)
		{
			// Cannot have a literal after a quote-enclosed sequence for the current field
			if (args.Parser.FieldFormat == FieldFormat.QuoteEnclosed)
				throw new CsvParserException(args.Parser, "Invalid character following quote-enclosed field.");

			args.Handled = true;
			args.Parser.FieldFormat = FieldFormat.Simple;
			args.Input.MoveNext();
		}
	}
}
