using System.Collections.Generic;

namespace RenteNor.Parser.Csv
{
	internal class CsvHandlerList : List<CsvParserHandler>
	{
		/// <summary>
		/// Private, so lists are built only through CreateDefault.
		/// </summary>
		private CsvHandlerList()
		{
		}

		public static CsvHandlerList CreateDefault()
		{
			// List order follows Add order; new handlers go before LiteralHandler.
			var handlers = new CsvHandlerList();

			// Handle whitespace characters
			handlers.Add(new WhitespaceHandler());

			// Handle unquoted delimiters
			handlers.Add(new FieldDelimiterHandler());

			// Handle quote-enclosed fields
			handlers.Add(new QuoteDelimitedFieldHandler());

			// Handle other characters (including qualifiers); always the last handler
			handlers.Add(new LiteralHandler());

			return handlers;
		}
	}
}
