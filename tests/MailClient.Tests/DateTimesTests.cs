/*
 * Tests DateTimes parsing, month bounds, adding and subtracting, differences and weekday checks.
 * The field keeps the thread culture found at construction and Dispose puts it back, so a culture
 * switched by a test does not leak into later tests.
 */
using System;
using System.Globalization;
using System.Threading;
using DorsaVio.Functions;
using Xunit;

namespace MailClient.Tests
{
    /// <summary>
    /// Dates and times. Each test sets the culture it depends on.
    /// </summary>
    public class DateTimesTests : IDisposable
    {
        private readonly CultureInfo _culture = Thread.CurrentThread.CurrentCulture;

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = _culture;
        }

        [Fact]
        public void GermanAndIsoTextParse()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            // German day.month.year text parses under en-US too.
            Assert.Equal(new DateTime(2026, 12, 24, 10, 30, 0), DateTimes._getFormatDateTime("24.12.2026 10:30"));
            // The Z input is compared after ToUniversalTime, which brings it back to 10:30 UTC.
            Assert.Equal(new DateTime(2026, 12, 24, 10, 30, 0), DateTimes._getFormatDateTime("2026-12-24T10:30:00Z").ToUniversalTime());
            Assert.Equal(new DateTime(2026, 12, 24), DateTimes._getFormatDate("24.12.2026"));
            Assert.Equal("2026-12-24T10:30:15Z", DateTimes._getFormatDateTimeISO8601("2026-12-24 10:30:15"));
            Assert.Equal("2026-12-24T10:30:00Z", DateTimes._getFormatDateTimeISO8601("2026-12-24T10:30:00Z"));
            Assert.Null(DateTimes._getFormatDateTimeOrNull("kein Datum"));
        }

        [Fact]
        public void MonthBoundsAddAndSubtract()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            // 2028 is a leap year, so February ends on the 29th.
            Assert.Equal(new DateTime(2028, 2, 29), DateTimes._lastDateOfMonth(new DateTime(2028, 2, 10)));
            Assert.Equal(new DateTime(2026, 12, 1), DateTimes._firstDateOfMonth("24.12.2026"));
            Assert.Equal(new DateTime(2026, 12, 31), DateTimes._lastDateOfMonth("2026-12-24"));
            // 24.12.2026 plus one month is 24.01.2027, plus ten days is 03.02.2027.
            Assert.Equal("03.02.2027", DateTimes._addDate("24.12.2026", 0, 1, 10));
            // Taking one day off 01.03.2026 gives 28.02.2026, since 2026 is no leap year.
            Assert.Equal("28.02.2026", DateTimes._subtractDate("01.03.2026", 1, 0, 0, 0));
            // Text that is not a date comes back unchanged.
            Assert.Equal("kein Datum", DateTimes._addDate("kein Datum", 0, 0, 1));
            // 23:30 plus 1 h 30 min crosses midnight to 01:00 on the 25th.
            Assert.Equal(new DateTime(2026, 12, 25, 1, 0, 0), DateTimes._addDateTime(new DateTime(2026, 12, 24, 23, 30, 0), 0, 1, 30, 0));
        }

        [Fact]
        public void DifferencesAndWeekdays()
        {
            var start = new DateTime(2026, 12, 24, 10, 30, 0);
            var end = new DateTime(2026, 12, 27, 12, 35, 0);
            // From 24.12. 10:30 to 27.12. 12:35 is 3 days 2 h 5 min, shown as 74:05 in hours and
            // minutes.
            Assert.Equal("74:05", DateTimes._getDateDiff(start, end));
            Assert.Equal("03", DateTimes._getDateDiff(start, end, DateTimes.DateDiffType.Days));
            Assert.Equal(3, DateTimes._getDaysDiff(start, end));
            Assert.Equal(2, DateTimes._getMonthDiff(new DateTime(2026, 10, 1), new DateTime(2026, 12, 1)));
            Assert.Equal("Donnerstag", DateTimes._getDayOfWeek(start, new CultureInfo("de-DE")));
            // Thursday the 24th to Sunday the 27th covers a Sunday but no Monday.
            Assert.True(DateTimes._isDayBetweenDates((int)DayOfWeek.Sunday, start, end));
            Assert.False(DateTimes._isDayBetweenDates((int)DayOfWeek.Monday, start, end));
            Assert.True(DateTimes._isDateBeweenDates(new DateTime(2026, 12, 25), start, end));
            Assert.False(DateTimes._isDateBeweenDates(new DateTime(2026, 12, 28), start, end));
        }
    }
}
