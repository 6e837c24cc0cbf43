/*
 * Shared state handed to each handler: the parser, its input, and the Handled flag a handler sets
 * when it claims the position. Reset clears only Handled, so AtValidDelimiter, which starts as
 * true, is left unchanged.
 */
namespace RenteNor.Parser.Csv
{
	internal class CsvParserHandlerArguments
	{
		CsvParser.Imp _parser;
		ParserWriter _input;

		public CsvParserHandlerArguments(CsvParser.Imp parser)
		{
			_parser = parser;
			_input = parser.Input;
			this.AtValidDelimiter = true;
		}

		public CsvParser.Imp Parser
		{
			get { return _parser; }
		}

		public ParserWriter Input
		{
			get { return _input; }
		}

		public bool Handled { get; set; }

		public bool AtValidDelimiter { get; set; }

		public virtual void Reset()
		{
			this.Handled = false;
		}
	}
}
