/*
 * Builds and parses date and time texts and does small date arithmetic. The text builders zero-pad
 * the parts of DateTime.Now into day.month.year and hour:minute:second forms. The parsers first
 * ask Validation._isDateTime, then try DateTime.TryParse under the current culture, and fall back
 * to splitting day.month.year or year-month-day text by hand. Several helpers go through these
 * parsers or through ToShortDateString, so their results follow the current culture. Methods with
 * a try block catch every error and return a fallback, such as DateTime.Now, null, "00:00" or the
 * unchanged input.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows;

namespace DorsaVio.Functions
{
    public static class DateTimes
    {
        /// <summary>
        /// Selects what _getDateDiff returns: Days, Hours or Minutes give that single component of
        /// the difference, and Time gives whole total hours together with the minute component.
        /// </summary>
        public enum DateDiffType
        {
            Days,
            Hours,
            Minutes,
            Time
        }


        // *************************************************************************
        // Format DateTime
        // *************************************************************************
        public static string            _getFormatDate(bool reverse = false)
        {
            // Day and month are padded to two digits, so day 5 of month 3 gives "05.03." followed
            // by the year, or the year first with reverse. The year branch pads only years below
            // 10.
            string                      value;
            string                      day;
            string                      month;
            string                      year;

            try
            {
                DateTime                offset = DateTime.Now;

                day = offset.Day.ToString();
                month = offset.Month.ToString();
                year = offset.Year.ToString();

                if (day.Length == 1)
                {
                    day = "0" + day;
                }

                if (month.Length == 1)
                {
                    month = "0" + month;
                }

                if (year.Length == 1)
                {
                    year = "0" + year;
                }

                if (reverse)
                {
                    value = year + "." + month + "." + day;
                }
                else
                {
                    value = day + "." + month + "." + year;
                }
            }
            catch
            {
                value = "";
            }

            return value;
        }

        public static string            _getFormatTime()
        {
            return _getFormatTime(DateTime.Now);
        }

        public static string            _getFormatTime(DateTime dateTime)
        {
            // Pads each part to two digits on the 24-hour clock, so 9 hours, 5 minutes and 7
            // seconds give "09:05:07".
            string                      hour;
            string                      minute;
            string                      second;

            try
            {
                hour = dateTime.Hour.ToString();
                minute = dateTime.Minute.ToString();
                second = dateTime.Second.ToString();

                if (hour.Length == 1)
                {
                    hour = "0" + hour;
                }

                if (minute.Length == 1)
                {
                    minute = "0" + minute;
                }

                if (second.Length == 1)
                {
                    second = "0" + second;
                }

                return hour + ":" + minute + ":" + second;
            }
            catch
            {
                return null;
            }
        }

        public static string            _getFormatDateTime()
        {
            return _getFormatDate() + " " + _getFormatTime();
        }

        public static DateTime          _getFormatDate(string date)
        {
            // Returns DateTime.Now, time of day included, when Validation._isDateTime rejects the
            // text or the parse throws. If TryParse fails, text with dots and no dash is read as
            // day.month.year and text with a dash as year-month-day, with any part after a space
            // dropped. Text matching neither keeps today's year, month and day, so it yields today
            // at midnight.
            DateTime                    value = DateTime.Now;

            try
            {
                int                     year = DateTime.Now.Year;
                int                     month = DateTime.Now.Month;
                int                     day = DateTime.Now.Day;

                if (Validation._isDateTime(date))
                {
                    date = date.Trim()
                               .Replace("T", " ")
                               .Replace("Z", "");

                    // TryParse sets value to DateTime.MinValue on failure, which is why the branch
                    // below always assigns it again.
                    if (!DateTime.TryParse(date, out value))
                    {
                        if (date.IndexOf(".") > -1 && date.IndexOf("-") < 0)
                        {
                            if (date.IndexOf(" ") > 0)
                            {
                                date = date.Split(' ') [0].Trim();
                            }

                            year = Convert.ToInt32(date.Split('.') [2]);
                            month = Convert.ToInt32(date.Split('.') [1]);
                            day = Convert.ToInt32(date.Split('.') [0]);
                        }

                        if (date.IndexOf("-") > -1)
                        {
                            if (date.IndexOf(" ") > 0)
                            {
                                date = date.Split(' ') [0].Trim();
                            }

                            year = Convert.ToInt32(date.Split('-') [0]);
                            month = Convert.ToInt32(date.Split('-') [1]);
                            day = Convert.ToInt32(date.Split('-') [2]);
                        }


                        value = new DateTime(year, month, day);
                    }
                }
            }
            catch
            {
                value = DateTime.Now;
            }

            return value;
        }


        public static DateTime?         _getFormatDateTimeOrNull(string dateTime)
        {
            // Gives null instead of a fallback date when the text fails Validation._isDateTime, so
            // callers can tell unusable input from a parsed date.
            if (Validation._isDateTime(dateTime) == true)
            {
                return _getFormatDateTime(dateTime);
            }
            else
            {
                return null;
            }
        }


        public static DateTime          _getFormatDateTime(string dateTime)
        {
            // Unlike _getFormatDate, text rejected by Validation._isDateTime gives
            // DateTime.MinValue here, while an exception gives DateTime.Now. Text with a T after
            // its first character and ending in Z goes straight to DateTime.Parse; other text is
            // tried with TryParse and then split by hand.
            DateTime                    value = DateTime.MinValue;

            int                         year,
                                        month,
                                        day,
                                        hour,
                                        minute,
                                        second;

            string                      date,
                                        time;

            try
            {
                year        = DateTime.Now.Year;
                month       = DateTime.Now.Month;
                day         = DateTime.Now.Day;

                if (Validation._isDateTime(dateTime))
                {
                    // UTC format
                    if (dateTime.ToUpper().IndexOf("T") > 0 && dateTime.ToUpper().Trim().EndsWith("Z"))
                    {
                        value = DateTime.Parse(dateTime);
                    }

                    // Other formats
                    else
                    {
                        dateTime = dateTime.Trim()
                                            .Replace("T", " ")
                                            .Replace("Z", "");

                        if (!DateTime.TryParse(dateTime, out value))
                        {
                            // The hand split needs a space between date and time. The time needs
                            // at least hour:minute and seconds default to 0, so a time of 14:30
                            // gives 14:30:00, while a time without a colon throws and ends in
                            // DateTime.Now. Text without a space goes to _getFormatDate.
                            if (dateTime.IndexOf(" ") > 0)
                            {
                                date    = dateTime.Split(' ')[0].Trim();
                                time    = dateTime.Split(' ')[1].Trim();

                                if (dateTime.IndexOf(".") > -1 && dateTime.IndexOf("-") < 0)
                                {
                                    year    = Convert.ToInt32(date.Split('.')[2]);
                                    month   = Convert.ToInt32(date.Split('.')[1]);
                                    day     = Convert.ToInt32(date.Split('.')[0]);
                                }

                                if (dateTime.IndexOf("-") > -1)
                                {
                                    year    = Convert.ToInt32(date.Split('-')[0]);
                                    month   = Convert.ToInt32(date.Split('-')[1]);
                                    day     = Convert.ToInt32(date.Split('-')[2]);
                                }

                                hour        = Convert.ToInt32(time.Split(':')[0]);
                                minute      = Convert.ToInt32(time.Split(':')[1]);
                                second      = 0;

                                if (time.Split(':').Length > 2)
                                {
                                    second = Convert.ToInt32(time.Split(':')[2]);
                                }


                                value = new DateTime(year, month, day, hour, minute, second, 0);
                            }
                            else
                            {
                                value = _getFormatDate(dateTime);
                            }
                        }
                    }
                }
            }
            catch
            {
                value = DateTime.Now;
            }

            return value;
        }

        public static string            _getFormatDateTimeISO8601(DateTime dateTime)
        {
            // Writes the value's own clock without converting it and adds a literal Z, so the
            // value must already be UTC for the result to mean UTC.
            return dateTime.ToString("yyyy-MM-ddTHH:mm:ssZ");
        }

        public static string            _getFormatDateTimeISO8601(string dateTime)
        {
            // A UTC text ("...Z") comes back as local time; it is turned back to UTC before the Z
            DateTime                    value = _getFormatDateTime(dateTime);

            return (value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : value).ToString("yyyy-MM-ddTHH:mm:ssZ");
        }


        public static string            _getFormatDateTime(DateTime dateTime)
        {
            // Uses the current culture's short date and short time patterns, so the text differs
            // between cultures.
            return dateTime.ToShortDateString() + " " + dateTime.ToShortTimeString();
        }

        public static string            _getDateDiff(DateTime Date1, DateTime Date2, DateDiffType dateDiffType = DateDiffType.Time)
        {
            TimeSpan                    time;
            string                      value = "00:00";

            try
            {
                // Date1 is subtracted from Date2, so an earlier Date2 gives negative parts. Days,
                // Hours and Minutes are components, not totals: 1 day, 2 hours and 30 minutes
                // gives 2 for Hours. Time gives truncated total hours and the minute component,
                // here 26 and 30, each passed through Format._formatNumeric and joined by a colon.
                time = (Date2 - Date1);

                switch (dateDiffType)
                {
                    case DateDiffType.Days:

                        value = Format._formatNumeric(time.Days.ToString());
                        break;

                    case DateDiffType.Hours:

                        value = Format._formatNumeric(time.Hours.ToString());
                        break;

                    case DateDiffType.Minutes:

                        value = Format._formatNumeric(time.Minutes.ToString());
                        break;

                    case DateDiffType.Time:

                        value = Format._formatNumeric(((int)time.TotalHours).ToString()) 
                                + ":" 
                                + Format._formatNumeric(time.Minutes.ToString());
                        break;

                }
            }
            catch
            {
                value = "00:00";
            }

            return value;
        }

        public static DateTime          _firstDateOfMonth(DateTime dateTime)
        {
            return new DateTime(dateTime.Year, dateTime.Month, 1);
        }

        public static DateTime          _firstDateOfMonth(string dateTime)
        {
            // The text goes through _getFormatDate, so text that does not parse yields the first
            // day of the current month.
            return new DateTime(_getFormatDate(dateTime).Year, _getFormatDate(dateTime).Month, 1);
        }

        public static DateTime          _lastDateOfMonth(DateTime dateTime)
        {
            // DateTime.DaysInMonth accounts for leap years, so February gives day 29 in a leap
            // year and 28 otherwise.
            return new DateTime(dateTime.Year, dateTime.Month, DateTime.DaysInMonth(dateTime.Year, dateTime.Month));
        }

        public static DateTime          _lastDateOfMonth(string dateTime)
        {
            // Parses the text four times through _getFormatDate; text that does not parse gives
            // the last day of the current month.
            return new DateTime(_getFormatDate(dateTime).Year, _getFormatDate(dateTime).Month, DateTime.DaysInMonth(_getFormatDate(dateTime).Year, _getFormatDate(dateTime).Month));
        }



        // Addition
        public static string            _addDate(string Date, int addYear, int addMonth, int addDay)
        {
            // Reads only day.month.year text and returns the input unchanged otherwise or on any
            // error. Days are added before months and months before years, and AddMonths clamps to
            // a month's last day, so day 31 of month 1 plus one month gives the last day of month
            // 2. The result is in the culture's short date form, which need not use dots.
            string                      value = Date;

            try
            {
                if (Date != null && Date.IndexOf(".") > -1)
                {
                    int                 year    = Convert.ToInt32(Date.Split('.')[2]);
                    int                 month   = Convert.ToInt32(Date.Split('.')[1]);
                    int                 day     = Convert.ToInt32(Date.Split('.')[0]);

                    DateTime            DateVar = new DateTime(year, month, day);


                    DateVar = DateVar.AddDays(addDay);
                    DateVar = DateVar.AddMonths(addMonth);
                    DateVar = DateVar.AddYears(addYear);

                    value = DateVar.ToShortDateString();
                }
            }
            catch
            {
                value = Date;
            }

            return value;
        }


        //*********************************************************************************************
        //Ist das Datum zwischen zwei anderen Datumsangaben
        //*********************************************************************************************
        public static bool              _isDateBeweenDates(DateTime date, DateTime fromDate, DateTime toDate)
        {
            // Both sides go through short date text and back, which drops the time of day, so the
            // check is inclusive at both ends by calendar date.
            return  (_getFormatDateTime(date.ToShortDateString()) >= _getFormatDateTime(fromDate.ToShortDateString()) &&
                    _getFormatDateTime(date.ToShortDateString()) <= _getFormatDateTime(toDate.ToShortDateString()));
        }


        //*********************************************************************************************
        //Ist ein Wochentag zwischen zwei anderen Datumsangaben
        //*********************************************************************************************
        public static bool              _isDayBetweenDates(int weekDay, DateTime fromDate, DateTime toDate)
        {
            bool                        value = false;

            // weekDay uses DayOfWeek numbering, from Sunday as 0 to Saturday as 6. The method
            // checks fromDate, then each following day up to the number of whole days in the span,
            // and sets x to stop the loop at the first match. A span of six or more days therefore
            // matches any weekday, and a toDate before fromDate checks fromDate only.
            TimeSpan                    time = toDate - fromDate;

            try
            {
                value = ((int)fromDate.DayOfWeek == weekDay);

                if (time.Days > 0 && value == false)
                {
                    for (int x = 0; x < time.Days; x++)
                    {
                        fromDate = fromDate.AddDays(1);

                        value = ((int)fromDate.DayOfWeek == weekDay);

                        if (value)
                        {
                            x = time.Days;
                        }
                    }
                }
            }
            catch
            {
                value = false;
            }

            return value;
        }


        //*********************************************************************************************
        //Subtraction
        //*********************************************************************************************
        public static string            _subtractDate(string Date, int Days, int Hours, int Minutes, int Seconds)
        {
            string                      value = Date;

            try
            {
                if (Validation._isDateTime(Date))
                {
                    // The text must pass Validation._isDateTime and also be in day.month.year
                    // form; other forms fail in the split or conversion and come back unchanged.
                    // The time parts matter only through the date they reach, so subtracting 1
                    // hour from midnight gives the day before, since only the short date is kept.
                    int                 year    = Convert.ToInt32(Date.Split('.')[2]);
                    int                 month   = Convert.ToInt32(Date.Split('.')[1]);
                    int                 day     = Convert.ToInt32(Date.Split('.')[0]);

                    DateTime            DateVar = new DateTime(year, month, day);

                    TimeSpan            time = new TimeSpan(Days, Hours, Minutes, Seconds);

                    DateVar = DateVar.Subtract(time);
                    value = DateVar.ToShortDateString();
                }
            }
            catch
            {
                value = Date;
            }

            return value;
        }


        //*********************************************************************************************
        //Addition
        //*********************************************************************************************
        public static DateTime          _addDateTime(DateTime dateTime, int Days, int Hours, int Minutes, int Seconds)
        {
            DateTime                    value = dateTime;

            try
            {
                // A value out of range, in the TimeSpan constructor or in Add, is caught and gives
                // back the unchanged input.
                TimeSpan                time = new TimeSpan(Days, Hours, Minutes, Seconds);

                value = dateTime.Add(time);
            }
            catch
            {
                value = dateTime;
            }

            return value;
        }


        //*********************************************************************************************
        //Gibt die Differenz der Monate zwischen zwei Datumangaben aus
        //*********************************************************************************************
        public static int               _getMonthDiff(DateTime start, DateTime end)
        {
            // Counts month boundaries and ignores days: from the last day of one month to the
            // first day of the next gives 1, and from the first to the last day of the same month
            // gives 0.
            return (end.Year * 12 + end.Month) - (start.Year * 12 + start.Month);
        }


        //*********************************************************************************************
        //Gibt die Differenz der Tage zwischen zwei Datumangaben aus
        //*********************************************************************************************
        public static int               _getDaysDiff(DateTime start, DateTime end)
        {
            // Returns whole days, truncated, so 1 day and 23 hours gives 1, and a negative span
            // gives a negative count.
            return (end - start).Days;
        }


        //*********************************************************************************************
        //Format
        //*********************************************************************************************
        public static string            _getDayOfWeek(DateTime uiDateTime, CultureInfo culture = null)
        {
            // Without a culture, the current thread's UI culture sets the language of the day
            // name.
            if (culture == null)
            {
                culture = Thread.CurrentThread.CurrentUICulture;
            }

            return culture.DateTimeFormat.GetDayName(uiDateTime.DayOfWeek);
        }
    }
}
