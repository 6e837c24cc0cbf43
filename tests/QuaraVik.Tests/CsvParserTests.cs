/*
 * Tests CsvParser, which reports each parsed record through RecordParsed and each field through
 * FieldParsed while Parse reads a string or stream. The tests cover header rows, quoting with
 * doubled quotes and embedded line breaks, other delimiters, input that ends without a line break,
 * a field ending at the buffer edge, and errors that give a line and character. It also tests
 * ParserReader's look-ahead searches.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using RenteNor.Parser;
using RenteNor.Parser.Csv;
using Xunit;

namespace QuaraVik.Tests
{
    public class CsvParserTests
    {
        /// <summary>
        /// Must be called before Parse; it returns a list that fills as events fire, so the test
        /// reads it after Parse returns.
        /// </summary>
        static List<CsvRecordParsedArgs> Collect(CsvParser parser)
        {
            var records = new List<CsvRecordParsedArgs>();
            parser.RecordParsed += (s, a) => records.Add(a);
            return records;
        }

        [Fact]
        public void ParsesHeaderAndQuotedFieldsFromStream()
        {
            var parser = new CsvParser { FieldNamesInFirstRow = true };
            var records = Collect(parser);
            // The header row is not reported as a record; the second name holds doubled quotes and
            // a CRLF inside quotes, and its note is empty.
            var text = "id,name,note\r\n1,\"Lee, Ann\",plain\r\n2,\"Say \"\"hi\"\"\r\nbye\",\r\n";

            parser.Parse(new MemoryStream(Encoding.UTF8.GetBytes(text)));

            Assert.Equal(2, records.Count);
            Assert.Equal(new[] { "1", "Lee, Ann", "plain" }, records[0].Values);
            Assert.Equal("Lee, Ann", records[0].GetValue("name"));
            Assert.Equal("Say \"hi\"\r\nbye", records[1].GetValue("name"));
            // RecordIndex counts data records from 0, not counting the header.
            Assert.Equal(1, records[1].RecordIndex);
        }

        [Fact]
        public void FieldParsedGivesTheFieldName()
        {
            var parser = new CsvParser { FieldNamesInFirstRow = true };
            var fields = new List<string>();
            parser.FieldParsed += (s, a) => fields.Add(a.FieldName + "=" + a.FieldValue);

            parser.Parse("id,name\n7,Bo\n");

            Assert.Equal(new[] { "id=7", "name=Bo" }, fields);
        }

        [Fact]
        public void LastRecordWithEmptyLastFieldAndNoFinalLineBreakIsKept()
        {
            var parser = new CsvParser();
            var records = Collect(parser);

            // Records from both calls add up in one list; a bare empty last field gives null,
            // while a quoted empty field "" gives an empty string.
            parser.Parse("1,Ann\n2,");
            parser.Parse("3,\"\"");

            Assert.Equal(3, records.Count);
            Assert.Equal(new[] { "2", null }, records[1].Values);
            Assert.Equal(new[] { "3", "" }, records[2].Values);
        }

        [Fact]
        public void SecondTextOnSameParserUsesItsOwnHeader()
        {
            var parser = new CsvParser { FieldNamesInFirstRow = true };
            var records = Collect(parser);

            parser.Parse("id,name\n1,Ann\n");
            // The second call reads its own header, with the columns swapped, so GetValue follows
            // the new order.
            parser.Parse("name,id\nZed,9\n");

            Assert.Equal("Zed", records[1].GetValue("name"));
            Assert.Equal("9", records[1].GetValue("id"));
        }

        [Fact]
        public void HeaderWithAnEmptyFieldNameStillParses()
        {
            var parser = new CsvParser { FieldNamesInFirstRow = true };
            var records = Collect(parser);

            parser.Parse("id,,name\n1,x,Ann\n");

            Assert.Equal("Ann", records[0].GetValue("name"));
        }

        [Fact]
        public void TabDelimiterSeparatesFields()
        {
            var parser = new CsvParser { FieldDelimiter = '\t' };
            var records = Collect(parser);

            // Spaces stay part of a field, and a tab inside quotes is data, not a delimiter.
            parser.Parse("a \tb c\t\"d\te\"\n");

            Assert.Equal(new[] { "a ", "b c", "d\te" }, records[0].Values);
        }

        [Fact]
        public void QuotedFieldEndingTextAtBufferBoundaryIsClosed()
        {
            // 64 characters, the default buffer size; the field starts with a doubled quote.
            var field = "\"\"\"" + new string('x', 60) + "\"";
            // 3 quotes, 60 x and 1 quote make 64 characters: the opening quote, a doubled quote
            // read as one quote, the text, and a closing quote that is the last character of both
            // the input and the buffer.
            var parser = new CsvParser();
            var records = Collect(parser);

            parser.Parse(field);

            Assert.Equal("\"" + new string('x', 60), records[0].Values[0]);
        }

        // The reader looks ahead no further than its buffer (8 here) holds from the current character.
        [Theory]
        [InlineData("abcdefghijkl", 0, null, -1)]
        [InlineData("abcdef", 3, null, -1)]
        [InlineData("abcdefghij kl", 3, null, 7)]
        [InlineData("abcdefghijkl", 0, "xy", -1)]
        [InlineData("abcdef", 3, "xy", -1)]
        [InlineData("abcdefghijkl", 3, "jk", 6)]
        public void ReaderFindsTheNextWhitespaceOrTokenWithinItsLookAhead(string text, int moves, string token, int expected)
        {
            // The loop runs moves+1 times, so the current character is text[moves], and results
            // are offsets from it: with 'd' at 3, the space at 10 gives 7 and 'j' at 9 gives 6.
            var reader = new ParserReader(8) { Reader = new StringReader(text) };
            for (int i = 0; i <= moves; i++)
                reader.MoveNext();

            Assert.Equal(expected, token == null ? reader.IndexOfNextWhitespace() : reader.IndexOfToken(token));
        }

        [Theory]
        [InlineData("a,b\r\n1,\"x\"y\r\n", "Invalid character following quote-enclosed field.", 2, 5)]
        [InlineData("a,b\nab\"c\n", "Invalid quote character in field.", 2, 2)]
        [InlineData("a,\"b", "Expected closing quote character.", 1, 4)]
        public void MalformedQuotingThrowsWithLineAndCharacter(string text, string message, int line, int character)
        {
            // In these cases the line is counted from 1, and the character is the offending
            // character's zero-based position in its line, or the end of text when the closing
            // quote is missing.
            var ex = Assert.Throws<CsvParserException>(() => new CsvParser().Parse(text));

            Assert.Equal(message, ex.Message);
            Assert.Equal(line, ex.LineNumber);
            Assert.Equal(character, ex.CharacterIndex);
        }
    }
}
