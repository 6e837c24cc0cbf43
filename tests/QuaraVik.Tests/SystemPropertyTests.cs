/*
 * Checks that named system properties resolve to the value stored for the date range that holds a
 * given date, and that typed values such as currency amounts, decimals and time spans are parsed
 * from their stored text. WithProperties adds temporary rows to the shared
 * ConfigProvider.SystemProperties list for the duration of one test and removes them afterwards.
 * The currency tests cover the rate and limit lookups whose property names are built from a prefix
 * and a currency code, and a last test covers lookups for a date that no row in these tests
 * covers.
 */
using System;
using System.Collections.Generic;
using QuaraVik.Common;
using QuaraVik.Common.Policy;
using QuaraVik.SqlServer;
using Xunit;

namespace QuaraVik.Tests
{
    public class SystemPropertyTests
    {
        // Stores (name, type, value) rows valid from one date to the next, runs the test, then takes the rows out again.
        static void WithProperties(Action test, params object[] nameTypeValueFromTo)
        {
            var rows = new List<SystemPropertyEntity>();
            // Arguments come in groups of five; a count that is not a multiple of five, or a value
            // of the wrong type, throws while the rows are being built, before anything is added.
            for (int i = 0; i < nameTypeValueFromTo.Length; i += 5)
                rows.Add(new SystemPropertyEntity { Name = (string)nameTypeValueFromTo[i], PropertyTypeName = (string)nameTypeValueFromTo[i + 1],
                    ValueAsString = (string)nameTypeValueFromTo[i + 2], ValidFrom = (DateTime)nameTypeValueFromTo[i + 3], ValidTo = (DateTime)nameTypeValueFromTo[i + 4] });
            ConfigProvider.SystemProperties.AddRange(rows);
            try
            {
                test();
            }
            finally
            {
                // Runs in finally so that a failing test still takes its rows out; only entries
                // that rows.Contains matches are removed.
                ConfigProvider.SystemProperties.RemoveAll(rows.Contains);
            }
        }

        static DateTime Day(int year, int month) { return new DateTime(year, month, 1); }

        [Fact]
        public void ValueIsPickedByTheDateRangeItWasStoredWith()
        {
            // The names carry the test class name so they do not clash with other properties in
            // the shared list.
            var fee = new SystemProperty<CurrencyValue>("SystemPropertyTestsFee");
            var factor = new SystemProperty<decimal>("SystemPropertyTestsFactor");
            var period = new SystemProperty<TimeSpan>("SystemPropertyTestsPeriod");
            WithProperties(() =>
            {
                CurrencyValue value;
                // June 2020 lies in the first fee row, from January 2020 up to January 2021, which
                // gives EUR 12.50.
                Assert.True(fee.TryGetValue(Day(2020, 6), out value));
                Assert.Equal(new CurrencyValue("EUR", 12.50m), value);
                // June 2021 lies in the second fee row instead, which gives EUR 14.
                Assert.Equal(new CurrencyValue("EUR", 14m), fee.GetValue(Day(2021, 6)));
                Assert.Equal(0.75m, factor.GetValue(Day(2020, 6)));
                // The stored text "1.12:00:00" is one day and twelve hours in TimeSpan format,
                // which is 36 hours.
                Assert.Equal(TimeSpan.FromHours(36), period.GetValue(Day(2021, 6)));
            },
                "SystemPropertyTestsFee", "CurrencyValue", "EUR:12.50", Day(2020, 1), Day(2021, 1),
                "SystemPropertyTestsFee", "CurrencyValue", "EUR:14.00", Day(2021, 1), Day(2022, 1),
                "SystemPropertyTestsFactor", "Decimal", "0.75", Day(2020, 1), Day(2021, 1),
                "SystemPropertyTestsPeriod", "TimeSpan", "1.12:00:00", Day(2021, 1), Day(2022, 1));
        }

        [Theory]
        [InlineData("EUR")]
        [InlineData("GBP")]
        [InlineData("USD")]
        [InlineData("NOK")]
        public void RatesAndLimitsAreReadForTheirCurrency(string code)
        {
            // Converted implicitly from the string, so each inline code becomes a currency.
            CurrencyCode currency = code;
            WithProperties(() =>
            {
                CurrencyValue result;
                // The result code is compared through its text form.
                Assert.Equal("Success", SystemProperty.GetPayAsYouGoRate(currency, Day(1998, 6), out result).ToString());
                Assert.Equal(new CurrencyValue(currency, 30m), result);
                Assert.Equal("Success", SystemProperty.GetFeedbackLimit(currency, Day(1998, 6), out result).ToString());
                Assert.Equal(new CurrencyValue(currency, 5m), result);
                // A system time unit of 20 is read from the row named Prepay20Rate followed by the
                // currency code, as the stored rows below show.
                Assert.Equal("Success", SystemProperty.GetSystemTimeRate(new SystemTimeUnit(20), currency, Day(1998, 6), out result).ToString());
                Assert.Equal(new CurrencyValue(currency, 500m), result);
            },
                "PayAsYouGoRate" + code, "CurrencyValue", code + ":30", Day(1998, 1), Day(1999, 1),
                "FeedbackLimit" + code, "CurrencyValue", code + ":5", Day(1998, 1), Day(1999, 1),
                "Prepay20Rate" + code, "CurrencyValue", code + ":500", Day(1998, 1), Day(1999, 1));
        }

        [Fact]
        public void AMissingPropertyAnswersAsWritten()
        {
            CurrencyValue result;
            // With no row for 1901 the three lookups answer differently: the pay-as-you-go rate
            // gives CouldNotRetrieveTariff, the system time rate gives PolicyNotFound, and a plain
            // GetValue throws.
            Assert.Equal("CouldNotRetrieveTariff", SystemProperty.GetPayAsYouGoRate("EUR", Day(1901, 1), out result).ToString());
            Assert.Equal("PolicyNotFound", SystemProperty.GetSystemTimeRate(new SystemTimeUnit(5), "EUR", Day(1901, 1), out result).ToString());
            Assert.Throws<InvalidOperationException>(() => new SystemProperty<decimal>("SystemPropertyTestsMissing").GetValue(Day(1901, 1)));
        }
    }
}
