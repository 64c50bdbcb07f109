/*
 * Provides static helpers for dates, a German text table for DevExpress editor controls, a sender
 * that hands a string to another process's main window, and loose value comparisons. The date
 * helpers chain together for holidays: GetHolidays builds a list of fixed dates plus dates offset
 * from GetEastern, and IsHoliday and PreviousWorkDay test dates against that list. There is no
 * shared state; several results depend on the system clock (DateTime.Now or DateTime.Today) or on
 * the current culture. Most methods catch every exception and return a fallback value instead of
 * throwing: an empty string, "?", 0, false or DateTime.MinValue.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace ZallaFen
{
    #region Date and Time
    /// <summary>
    /// Stateless static date helpers. Values from DateTime.Now or DateTime.Today make results
    /// change with the clock, so two calls around midnight can disagree.
    /// </summary>
    public class DateTimeUtilities
    {
        /// <summary>
        /// Counts whole days since 1 January of year 1 and adds one, so that date gives 1 and 2
        /// January of year 1 gives 2. The int cast drops the time of day: 1 January of year 1 at
        /// 12:00 has TotalDays 0.5, which becomes 0 and then 1.
        /// </summary>
        public static int ConvertToInt(DateTime date)
        {
            TimeSpan ts = date - new DateTime(1, 1, 1);
            int result = (int)ts.TotalDays;
            result = result + 1;
            return result;
        }
        /// <summary>
        /// Same day number as ConvertToInt, plus the time of day as a fraction of 1440 minutes.
        /// Seconds are ignored. Example: 2 January of year 1 at 06:00 gives days 2 and min 360, and
        /// 360 / 1440 = 0.25, so the result is 2.25.
        /// </summary>
        public static double ConvertToDouble(DateTime date)
        {
            TimeSpan ts = date - new DateTime(1, 1, 1);
            int days = (int)ts.TotalDays;
            days = days + 1;
            int min = ts.Hours * 60 + ts.Minutes;
            double result = DataHandler.CDouble(days) + DataHandler.CDouble(min) / 1440.0;
            return result;
        }
        /// <summary>
        /// Float counterpart of ConvertToDouble, using the same day count and minute fraction.
        /// </summary>
        public static float ConvertToFloat(DateTime date)
        {
            TimeSpan ts = date - new DateTime(1, 1, 1);
            int days = (int)ts.TotalDays;
            days = days + 1;
            int min = ts.Hours * 60 + ts.Minutes;
            float fResult = DataHandler.CFloat(days) + DataHandler.CFloat(min) / 1440;
            return fResult;
        }
        /// <summary>
        /// Adds 23:59:59 to the value from DataHandler.CDateOnly. Milliseconds stay zero, so a time
        /// such as 23:59:59.500 on the same day lies after the returned value.
        /// </summary>
        public static DateTime EndOfDay(DateTime date)
        {
            return DataHandler.CDateOnly(date).AddHours(23).AddMinutes(59).AddSeconds(59);
        }
        public static DateTime StartOfDay(DateTime date)
        {
            return DataHandler.CDateOnly(date);
        }
        /// <summary>
        /// Returns the overlap, in hours, of the time-of-day range dtStart to dtEnd with the window
        /// spanStart to spanEnd. Only TimeOfDay is used, so the calendar dates are ignored.
        /// Example: work from 07:30 to 17:00 with a window of 08:00 to 12:00 gives 08:00 to 12:00,
        /// which is 4.0 hours.
        /// </summary>
        public static double CalculateHours(DateTime dtStart, DateTime dtEnd,
        TimeSpan spanStart, TimeSpan spanEnd)
        {
            double workingHours = 0;
            var rangeWork = new { start = dtStart.TimeOfDay, end = dtEnd.TimeOfDay };
            var rangeTime = new { start = spanStart, end = spanEnd };
            // The later of the two starts and the earlier of the two ends mark the intersection.
            TimeSpan tsStart = rangeWork.start >= rangeTime.start ? rangeWork.start : rangeTime.start;
            TimeSpan tsEnd = rangeWork.end <= rangeTime.end ? rangeWork.end : rangeTime.end;
            // Both branches share one anonymous type, so null can stand for "no overlap". An empty
            // overlap, or a range that crosses midnight such as 22:00 to 06:00, has start not
            // before end and yields 0.
            var rangeTotal = tsStart < tsEnd ? new { start = tsStart, end = tsEnd } : null;

            if (rangeTotal != null)
            {
                TimeSpan end = rangeTotal.end;
                workingHours = (end.Subtract(rangeTotal.start).TotalHours);
            }

            // Rounded to three decimals, so 20 minutes comes out as 0.333.
            return Math.Round(workingHours, 3);
        }
        /// <summary>
        /// Sets the time of the given date to the current clock's hours, minutes and seconds.
        /// Milliseconds are not carried over.
        /// </summary>
        public static DateTime AddTimeToDate(DateTime date)
        {
            DateTime dt = DataHandler.CDateOnly(date);
            dt = dt.AddHours(System.DateTime.Now.Hour);
            dt = dt.AddMinutes(DateTime.Now.Minute);
            dt = dt.AddSeconds(DateTime.Now.Second);
            return dt;
        }
        /// <summary>
        /// Sets the time of the given date to the hours, minutes and seconds of time. The date part
        /// of time is ignored.
        /// </summary>
        public static DateTime AddTimeToDate(DateTime date, DateTime time)
        {
            DateTime dt = DataHandler.CDateOnly(date);
            dt = dt.AddHours(time.Hour);
            dt = dt.AddMinutes(time.Minute);
            dt = dt.AddSeconds(time.Second);
            return dt;
        }
        /// <summary>
        /// Returns the Monday of the given ISO 8601 week. Week 1 is the week containing 4 January.
        /// Example for 2024: 4 January is a Thursday, so the weekday is 4, and adding 1 - 4 days
        /// gives Monday 1 January. Week 10 adds 63 days and lands on 4 March 2024.
        /// </summary>
        public static DateTime FirstDayOfWeek(int year, int week)
        {
            try
            {
                DateTime _date;
                _date = new DateTime(year, 1, 4);
                int _iWeekDay = FirstDayOfWeek(_date);
                _date = _date.AddDays(1 - _iWeekDay);
                // week is not range-checked: week 0 gives the Monday one week before week 1, and
                // large values run into following years.
                return _date.AddDays((week - 1) * 7);
            }
            catch
            {
                // Reached when year is outside the range 1 to 9999 or AddDays runs past DateTime's
                // range.
                return DateTime.MinValue;
            }
        }
        /// <summary>
        /// Despite its name, returns a weekday number from 1 for Monday to 7 for Sunday, not a
        /// date. Example: Sunday has DayOfWeek 0, so (0 + 6) % 7 + 1 = 7.
        /// </summary>
        public static int FirstDayOfWeek(DateTime date)
        {
            int result = 0;
            try
            {
                // GetDay (Mon:0,Tu:1,...,Su:6), +1: Mon:1,Tu:2,...,Su:7
                result = ((int)date.DayOfWeek + 6) % 7 + 1;
            }
            catch
            {
            }
            return result;
        }
        public static DateTime FirstDayOfMonth(DateTime date)
        {
            return new DateTime(date.Year, date.Month, 1);
        }
        /// <summary>
        /// Takes the first day of the next month and steps back one day, so February 2024 gives 29
        /// February. The time of day is dropped. December of year 9999 throws from AddMonths,
        /// because this method has no catch.
        /// </summary>
        public static DateTime LastDayOfMonth(DateTime date)
        {
            return new DateTime(date.Year, date.Month, 1).AddMonths(1).AddDays(-1);
        }
        /// <summary>
        /// The day name follows the current culture, unlike the fixed German list in
        /// Monthname(int).
        /// </summary>
        public static string Dayname(DateTime date)
        {
            string result = "";
            try
            {
                result = date.ToString("dddd");
            }
            catch
            {
            }
            return result;
        }
        /// <summary>
        /// The month name follows the current culture, unlike Monthname(int), which always returns
        /// German.
        /// </summary>
        public static string Monthname(DateTime date)
        {
            string result = "";
            try
            {
                result = date.ToString("MMMM");
            }
            catch
            {
            }
            return result;
        }
        /// <summary>
        /// Expects i from 1 to 12. Any other value throws IndexOutOfRangeException, which is caught
        /// and returns "?".
        /// </summary>
        public static string Monthname(int i)
        {
            string result = "";
            try
            {
                string[] months = new string[] { "Januar", "Februar", "März", "April", 
			                                                    "Mai", "Juni", "Juli", "August", 
			                                                    "September", "Oktober", "November", "Dezember" };
                result = months[i - 1];
            }
            catch
            {
                result = "?";
            }
            return result;
        }
        /// <summary>
        /// Short German month names with the same index rule as Monthname(int): i must be 1 to 12,
        /// otherwise the result is "?".
        /// </summary>
        public static string ShortMonthname(int i)
        {
            string result = "";
            try
            {
                string[] months = new string[] { "Jan", "Feb", "Mar", "Apr", 
			                                                    "Mai", "Jun", "Jul", "Aug", 
			                                                    "Sep", "Okt", "Nov", "Dez" };
                result = months[i - 1];
            }
            catch
            {
                result = "?";
            }
            return result;
        }
        /// <summary>
        /// Labels a date relative to today: two days back, one day back, today, one day ahead, two
        /// days ahead, any earlier date as overdue, and any later date as an empty string.
        /// CompareTo includes the time, so dat must be at midnight. For example, today at 10:00 is
        /// later than Today but not equal to Today plus one day, so it returns an empty string
        /// instead of HEUTE.
        /// </summary>
        public static string DateComment(DateTime dat)
        {
            string result;
            try
            {
                if (dat.CompareTo(DateTime.Today) < 0)
                {
                    if (dat.CompareTo(DateTime.Today.AddDays(-1)) == 0)
                    {
                        result = "GESTERN";
                    }
                    else if (dat.CompareTo(DateTime.Today.AddDays(-2)) == 0)
                    {
                        result = "VORGESTERN";
                    }
                    else
                    {
                        result = "ÜBERFÄLLIG";
                    }
                }
                else if (dat.CompareTo(DateTime.Today) > 0)
                {
                    if (dat.CompareTo(DateTime.Today.AddDays(1)) == 0)
                    {
                        result = "MORGEN";
                    }
                    else if (dat.CompareTo(DateTime.Today.AddDays(2)) == 0)
                    {
                        result = "ÜBERMORGEN";
                    }
                    else
                    {
                        result = "";
                    }
                }
                else
                {
                    result = "HEUTE";
                }
            }
            catch
            {
                result = "";
            }
            return result;
        }
        /// <summary>
        /// Week number under the current culture's calendar, week rule and first weekday. This can
        /// differ from the ISO week used by FirstDayOfWeek(int, int) in the last days of December.
        /// Under Monday and FirstFourDayWeek, .NET gives 31 December 2024 week 53, while ISO counts
        /// it in week 1 of 2025.
        /// </summary>
        public static int Week(DateTime dt)
        {
            try
            {
                System.Globalization.CultureInfo myCI = System.Globalization.CultureInfo.CurrentCulture;
                System.Globalization.Calendar myCal = myCI.Calendar;
                return myCal.GetWeekOfYear(dt, myCI.DateTimeFormat.CalendarWeekRule, myCI.DateTimeFormat.FirstDayOfWeek);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Builds 16 holiday dates for Year at midnight: ten fixed calendar days plus six days
        /// offset from Easter Sunday. Because the dates carry no time, IsHoliday matches only
        /// midnight values. A year outside DateTime's range makes a constructor throw, and the
        /// catch returns whatever has been added so far.
        /// </summary>
        public static System.Collections.Generic.List<DateTime> GetHolidays(int Year)
        {
            System.Collections.Generic.List<DateTime> lstHolidays = new System.Collections.Generic.List<DateTime>();
            try
            {
                // Easter is computed once and reused for every offset.
                DateTime dtEastern = DateTimeUtilities.GetEastern(Year);
                lstHolidays.Add(new DateTime(Year, 1, 1));
                lstHolidays.Add(new DateTime(Year, 1, 6));
                // Offsets 0, 1, 39, 49, 50 and 60 days from Easter. For 2024, Easter on 31 March
                // gives 31 March, 1 April, 9 May, 19 May, 20 May and 30 May.
                lstHolidays.Add(dtEastern);
                lstHolidays.Add(dtEastern.AddDays(1));
                lstHolidays.Add(new DateTime(Year, 5, 1));
                lstHolidays.Add(dtEastern.AddDays(39));
                lstHolidays.Add(dtEastern.AddDays(49));
                lstHolidays.Add(dtEastern.AddDays(50));
                lstHolidays.Add(dtEastern.AddDays(60));
                lstHolidays.Add(new DateTime(Year, 8, 15));
                lstHolidays.Add(new DateTime(Year, 10, 26));
                lstHolidays.Add(new DateTime(Year, 11, 1));
                lstHolidays.Add(new DateTime(Year, 12, 8));
                lstHolidays.Add(new DateTime(Year, 12, 25));
                lstHolidays.Add(new DateTime(Year, 12, 26));
                lstHolidays.Add(new DateTime(Year, 12, 31));
            }
            catch
            {
            }
            return lstHolidays;
        }
        /// <summary>
        /// Easter for the year of the current system clock.
        /// </summary>
        public static DateTime GetEastern()
        {
            return GetEastern(DateTime.Now.Year);
        }
        /// <summary>
        /// Gauss's Easter rule for the Gregorian calendar, with the constants 24 and 5 that hold
        /// for the years 1900 to 2099. Example for 2024: Year % 19 = 10, % 4 = 0, % 7 = 1,
        /// IDaysToFullMoon = 214 % 30 = 4, IDaysToSunday = 33 % 7 = 5, IEasterDay = 22 + 4 + 5 =
        /// 31, so 31 March.
        /// </summary>
        public static DateTime GetEastern(int Year)
        {
            int IRemGoldNumber, IRemLeapYear, IRemWeekDay, IDaysToFullMoon;
            int IDaysToSunday, IEasterDay;
            DateTime dtEastern;

            // Stays DateTime.MinValue if the DateTime constructor throws, which happens for a Year
            // outside 1 to 9999.
            dtEastern = DateTime.MinValue;
            try
            {
                IRemGoldNumber = Year % 19;
                IRemLeapYear = Year % 4;
                IRemWeekDay = Year % 7;
                IDaysToFullMoon = (19 * IRemGoldNumber + 24) % 30;
                IDaysToSunday = (2 * IRemLeapYear + 4 * IRemWeekDay + 6 * IDaysToFullMoon + 5) % 7;
                IEasterDay = 22 + IDaysToFullMoon + IDaysToSunday;
                if (IEasterDay > 31)
                {
                    IEasterDay = IEasterDay - 31;
                    // IEasterDay 26 only arises from IDaysToFullMoon 29 with IDaysToSunday 6. Easter
                    // then moves back a week to 19 April, since 25 April is the latest Easter date.
                    if (IEasterDay == 26)
                    {
                        IEasterDay = 19;
                    }
                    // Second exception: IDaysToFullMoon 28 with IDaysToSunday 6 in a year whose
                    // Year % 19 is above 10 gives 18 April instead of 25 April.
                    if (IEasterDay == 25 & IDaysToFullMoon == 28 & IRemGoldNumber > 10)
                    {
                        IEasterDay = 18;
                    }
                    // Sums above 31 overflow into April: for example, a sum of 33 becomes 2 April.
                    dtEastern = new DateTime(Year, 4, IEasterDay);
                }
                else
                {
                    // Sums from 22 to 31 fall in March, from 22 March to 31 March.
                    dtEastern = new DateTime(Year, 3, IEasterDay);
                }
            }
            catch
            {
            }
            return dtEastern;
        }
        /// <summary>
        /// Steps back one day at a time from the date's midnight until it finds a day that is
        /// neither in the holiday list nor a Saturday or Sunday. At least one day is always stepped
        /// back. Example: Tuesday 2 January 2024 goes to 1 January (holiday), then Sunday 31
        /// December 2023 (weekend and also in the list), then Saturday 30 December, and stops at
        /// Friday 29 December 2023.
        /// </summary>
        public static DateTime PreviousWorkDay(DateTime date)
        {
            // Rebuilding the value from year, month and day drops the time, so the later Contains
            // checks match the midnight dates in the list.
            DateTime result = new DateTime(date.Year, date.Month, date.Day);
            // Built once for date.Year and the year before, which the loop reaches early in
            // January, and reused on every pass of the loop.
            System.Collections.Generic.List<DateTime> lstHolidays = GetHolidays(date.Year);
            lstHolidays.AddRange(GetHolidays(date.Year - 1));
            do
            {
                result = result.AddDays(-1);
            } while (IsHoliday(result, lstHolidays) || IsWeekend(result));

            return result;
        }
        /// <summary>
        /// Tests by exact DateTime equality against a list the caller has already built, so any
        /// time other than midnight never matches. A null list throws inside the try and gives
        /// false.
        /// </summary>
        public static bool IsHoliday(DateTime date, System.Collections.Generic.List<DateTime> lstHolidays)
        {
            bool result = false;
            try
            {
                if (lstHolidays.Contains(date))
                {
                    result = true;
                }
            }
            catch
            {
            }
            return result;
        }
        /// <summary>
        /// Builds a fresh holiday list for date.Year on every call. Callers that test many dates
        /// can build the list once and pass it to the other overload. A year outside DateTime's
        /// range gives false.
        /// </summary>
        public static bool IsHoliday(DateTime date)
        {
            bool result = false;
            try
            {
                System.Collections.Generic.List<DateTime> lstHolidays = GetHolidays(date.Year);
                if (lstHolidays.Contains(date))
                {
                    result = true;
                }
            }
            catch
            {
            }
            return result;
        }

        public static bool IsWeekend(DateTime dtToValidate)
        {
            // Is Date Sunday or Saturday
            if (dtToValidate.DayOfWeek == DayOfWeek.Sunday || dtToValidate.DayOfWeek == DayOfWeek.Saturday)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks hours, minutes and seconds only. Milliseconds are ignored, so 00:00:00.500 still
        /// counts as zero time.
        /// </summary>
        public static bool IsZeroTime(DateTime date)
        {
            bool result = false;
            if (date.Hour == 0 && date.Minute == 0 && date.Second == 0)
            {
                result = true;
            }
            return result;
        }
    }
    #endregion Date and Time
    
    #region Localization
    /// <summary>
    /// DevExpress editor localizer that returns German texts for the ids listed in
    /// GetLocalizedString. Any other id falls back to the base Localizer.
    /// </summary>
    public class SDLocalizer : DevExpress.XtraEditors.Controls.Localizer
    {
        public override string GetLocalizedString(DevExpress.XtraEditors.Controls.StringId id)
        {
            // FilterOutlookDateText is answered before the switch with a composite string built by
            // CreateFilterOutlookDateText.
            if (id == DevExpress.XtraEditors.Controls.StringId.FilterOutlookDateText)
            {
                return CreateFilterOutlookDateText();
            }
            // The empty string marks an id as unhandled. An id mapped here to "" therefore falls
            // through to the base text.
            string result = "";
            switch (id)
            {
                case DevExpress.XtraEditors.Controls.StringId.OK:
                case DevExpress.XtraEditors.Controls.StringId.XtraMessageBoxOkButtonText:
                    result = "Ok";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.TextEditMenuUndo:
                    result = "Rückgängig";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.TextEditMenuCut:
                    result = "Ausschneiden";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.TextEditMenuCopy:
                    result = "Kopieren";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.TextEditMenuPaste:
                    result = "Einfügen";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.TextEditMenuDelete:
                    result = "Löschen";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.TextEditMenuSelectAll:
                    result = "Alles markieren";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.DateEditToday:
                    result = "Heute";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.DateEditClear:
                    result = "Entfernen";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.Cancel:
                case DevExpress.XtraEditors.Controls.StringId.XtraMessageBoxCancelButtonText:
                case DevExpress.XtraEditors.Controls.StringId.XtraMessageBoxAbortButtonText:
                    result = "Abbrechen";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.XtraMessageBoxIgnoreButtonText:
                    result = "Ignorieren";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.XtraMessageBoxNoButtonText:
                    result = "Nein";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.XtraMessageBoxRetryButtonText:
                    result = "Wiederholen";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.XtraMessageBoxYesButtonText:
                    result = "Ja";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.Apply:
                    result = "Anwenden";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.CheckChecked:
                    result = "Wahr";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.CheckUnchecked:
                    result = "Falsch";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.ColorTabCustom:
                    result = "Eigene Farben";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.ColorTabWeb:
                    result = "Web";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.ColorTabSystem:
                    result = "System";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterToolTipValueType:
                    result = "Vergleicht den Wert mit einem anderen Datenfeld";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterGroupAnd:
                    result = "Und";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterClauseEquals:
                    result = "entspricht";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterClauseDoesNotEqual:
                    result = "entspricht nicht";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterClauseBeginsWith:
                    result = "beginnt mit";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterClauseBetween:
                    result = "zwischen";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterClauseBetweenAnd:
                    result = "und";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterClauseContains:
                    result = "enthält";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterClauseDoesNotContain:
                    result = "enthält nicht";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterClauseEndsWith:
                    result = "endet mit";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterClauseGreater:
                    result = "größer als";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterClauseGreaterOrEqual:
                    result = "größer oder gleich wie";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterClauseIsNotNull:
                    result = "ist nicht leer";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterClauseIsNull:
                    result = "ist leer";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterClauseLess:
                    result = "kleiner als";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterClauseLessOrEqual:
                    result = "kleiner oder gleich wie";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterClauseLike:
                    result = "wie";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterClauseNotBetween:
                    result = "nicht zwischen";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterClauseNotLike:
                    result = "nicht wie";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterClauseValuesAreRequired:
                    result = "Eingabe erforderlich";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterGroupNotAnd:
                    result = "Und nicht";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterGroupNotOr:
                    result = "Oder nicht";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterGroupOr:
                    result = "Oder";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterMenuConditionAdd:
                    result = "Bedingung hinzufügen";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterMenuRowRemove:
                    result = "entfernen";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterShowAll:
                    result = "alle anzeigen";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterAddValueHint:
                    result = "Parameter hinzufügen";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterMenuGroupAdd:
                    result = "Gruppe hinzufügen";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterMenuClearAll:
                    result = "alle entfernen";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterClauseAnyOf:
                    result = "einer von";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterClauseNoneOf:
                    result = "keiner von";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterToolTipElementAdd:
                    result = "Element hinzufügen";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterToolTipKeysAdd:
                    result = "Zeile hinzufügen";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterToolTipKeysRemove:
                    result = "Zeile entfernen";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterToolTipNodeAdd:
                    result = "fügt eine neue Bedingung zu der aktuellen Gruppe hinzu";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterToolTipNodeRemove:
                    result = "löscht die aktuelle Zeile";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterEmptyEnter:
                    result = "Wert hier eintragen";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterOutlookDateTimeFormatStr:
                    result = "Datumsfilter";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterOutlookTimeFormatStr:
                    result = "Zeitfilter";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterCriteriaToStringFunctionLocalDateTimeYesterday:
                    result = "Gestern";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterCriteriaToStringFunctionLocalDateTimeTwoWeeksAway:
                    result = "In zwei Wochen";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterCriteriaToStringFunctionLocalDateTimeTomorrow:
                    result = "Morgen";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterCriteriaToStringFunctionLocalDateTimeToday:
                    result = "Heute";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterCriteriaToStringFunctionLocalDateTimeThisYear:
                    result = "Dieses Jahr";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterCriteriaToStringFunctionLocalDateTimeThisWeek:
                    result = "Diese Woche";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterCriteriaToStringFunctionLocalDateTimeThisMonth:
                    result = "Diesen Monat";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterCriteriaToStringFunctionLocalDateTimeNow:
                    result = "Jetzt";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterCriteriaToStringFunctionLocalDateTimeNextYear:
                    result = "Nächstes Jahr";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterCriteriaToStringFunctionLocalDateTimeNextWeek:
                    result = "Nächste Woche";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterCriteriaToStringFunctionLocalDateTimeNextMonth:
                    result = "Nächsten Monat";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterCriteriaToStringFunctionLocalDateTimeLastWeek:
                    result = "Letzte Woche";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterCriteriaToStringFunctionLocalDateTimeDayAfterTomorrow:
                    result = "Übermorgen";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterCriteriaToStringFunctionIsOutlookIntervalYesterday:
                    result = "Gestern";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterCriteriaToStringFunctionIsOutlookIntervalTomorrow:
                    result = "Morgen";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterCriteriaToStringFunctionIsOutlookIntervalToday:
                    result = "Heute";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterCriteriaToStringFunctionIsOutlookIntervalPriorThisYear:
                    result = "Vor diesem Jahr";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterCriteriaToStringFunctionIsOutlookIntervalNextWeek:
                    result = "Nächste Woche";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterCriteriaToStringFunctionIsOutlookIntervalLaterThisYear:
                    result = "Später in diesem Jahr";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterCriteriaToStringFunctionIsOutlookIntervalLaterThisWeek:
                    result = "Später in dieser Woche";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterCriteriaToStringFunctionIsOutlookIntervalLaterThisMonth:
                    result = "Später in diesem Monat";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterCriteriaToStringFunctionIsOutlookIntervalLastWeek:
                    result = "Letzte Woche";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterCriteriaToStringFunctionIsOutlookIntervalEarlierThisYear:
                    result = "Früher in diesem Jahr";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterCriteriaToStringFunctionIsOutlookIntervalEarlierThisWeek:
                    result = "Früher in dieser Woche";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterCriteriaToStringFunctionIsOutlookIntervalEarlierThisMonth:
                    result = "Früher in diesem Monat";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.FilterCriteriaToStringFunctionIsOutlookIntervalBeyondThisYear:
                    result = "Nach diesem Jahr";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.CalcButtonBackspace:
                    result = "Entf";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.CalcButtonC:
                    result = "C";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.CalcButtonMC:
                    result = "MC";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.CalcButtonCE:
                    result = "CE";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.CalcButtonSqrt:
                    result = " √ ";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.CalcButtonMx:
                    result = "M+";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.CalcButtonMS:
                    result = "MS";
                    break;
                case DevExpress.XtraEditors.Controls.StringId.CalcButtonMR:
                    result = "MR";
                    break;
            }
            // A non-empty result means the switch handled the id. Otherwise the base class
            // supplies its default text.
            if (result != "")
            {
                return result;
            }
            return base.GetLocalizedString(id);
        }
        /// <summary>
        /// Joins 15 texts with '|': a show-all entry, a heading for filtering by a specific date,
        /// and 13 interval texts. The interval texts run from after this year down to before this
        /// year, using the same wording as the FilterCriteriaToStringFunctionIsOutlookInterval
        /// cases in the switch.
        /// </summary>
        private string CreateFilterOutlookDateText()
        {
            string result = "Alle anzeigen|Nach einem bestimmten Datum filtern:|" +
            "Nach diesem Jahr|Später in diesem Jahr|Später in diesem Monat|Nächste Woche|" +
            "Später in dieser Woche|Morgen|Heute|Gestern|Früher in dieser Woche|" +
            "Letzte Woche|Früher in diesem Monat|Früher in diesem Jahr|Vor diesem Jahr";
            return result;
        }
    }
    #endregion Localization

    #region Message
    /// <summary>
    /// Sends a string to another process's main window through the Win32 WM_COPYDATA message.
    /// </summary>
    public static class MessageHelper
    {
        /// <summary>
        /// The Win32 message number for WM_COPYDATA.
        /// </summary>
        public const int WM_COPYDATA = 0x4A;

        /// <summary>
        /// Imports the ANSI entry point of user32's SendMessage. SendMessage is synchronous and
        /// returns only after the target window has handled the message, so the buffers in lParam
        /// must stay valid until the call returns.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32", EntryPoint = "SendMessageA")]
        private static extern int SendMessage(IntPtr Hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Copies msg into unmanaged memory as UTF-16, wraps its pointer and byte length in a
        /// COPYDATASTRUCT that is also placed in unmanaged memory, and sends a pointer to that
        /// struct. cbData counts two bytes per char and no terminator, so "abc" gives 6.
        /// </summary>
        public static void SendDataMessage(System.Diagnostics.Process targetProcess, string msg)
        {
            System.IntPtr msgPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(msg);

            System.IntPtr mem = IntPtrAlloc
                (new COPYDATASTRUCT()
                {
                    dwData = System.IntPtr.Zero,
                    lpData = msgPtr,
                    cbData = msg.Length * 2
                }
                );

            // The target is the process's main window handle, and wParam is zero.
            SendMessage(targetProcess.MainWindowHandle, WM_COPYDATA, System.IntPtr.Zero, mem);
            // Both unmanaged buffers are freed only after SendMessage has returned. The struct is
            // freed first and then the string it points to.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(mem);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(msgPtr);
        }

        /// <summary>
        /// Allocates unmanaged memory of the struct's marshalled size and copies param into it.
        /// fDeleteOld is false because the memory is freshly allocated. The caller owns the pointer
        /// and must release it with FreeHGlobal.
        /// </summary>
        private static System.IntPtr IntPtrAlloc<T>(T param)
        {
            System.IntPtr retval =
                System.Runtime.InteropServices.Marshal.AllocHGlobal(
                    System.Runtime.InteropServices.Marshal.SizeOf(param));
            System.Runtime.InteropServices.Marshal.StructureToPtr(param, retval, false);
            return retval;
        }
    }
    #endregion Message
    #region Objects
    /// <summary>
    /// Loose null and equality checks for values of mixed types, for example values read from data
    /// rows.
    /// </summary>
    public static class ObjectUtilities
    {
        /// <summary>
        /// True for null, for an empty string, and for DBNull, whose ToString gives an empty
        /// string. Every other type is never empty, so 0, false or a string holding only spaces all
        /// return false.
        /// </summary>
        public static bool IsNullOrEmpty(object obj)
        {
            bool result = false;

            if (obj == null)
            {
                result = true;
            }
            else
            {
                Type t = obj.GetType();

                if (t == typeof(System.String) || t == typeof(System.DBNull))
                {
                    if (obj.ToString() == "")
                    {
                        result = true;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Compares two values of exactly the same runtime type. Null on either side, two nulls, or
        /// differing types return false, so an int 1 and a long 1 are unequal. Integer types
        /// compare through CDecimal, floating and decimal types through CDouble, ParamString
        /// through its String property, and DataTable through SDTableHelper.TablesCompare. Any
        /// other type, such as DateTime, returns false even when the values are equal.
        /// </summary>
        public static bool IsEqual(object obj1, object obj2)
        {
            bool result = false;

            if (obj1 != null && obj2 != null)
            {
                Type type1 = obj1.GetType();
                Type type2 = obj2.GetType();

                if (type1 == type2)
                {
                    // Switches on the full type name, so ParamString is matched only under the
                    // namespace ZallaFen.
                    switch (type1.ToString())
                    {
                        case "System.String":
                            if (DataHandler.CString(obj1) == DataHandler.CString(obj2))
                            {
                                result = true;
                            }
                            break;
                        case "System.Int16":
                        case "System.UInt16":
                        case "System.Int32":
                        case "System.UInt32":
                        case "System.Int64":
                        case "System.UInt64":
                            if (DataHandler.CDecimal(obj1) == DataHandler.CDecimal(obj2))
                            {
                                result = true;
                            }
                            break;
                        case "System.Boolean":
                            if (DataHandler.CBoolean(obj1) == DataHandler.CBoolean(obj2))
                            {
                                result = true;
                            }
                            break;
                        case "System.Single":
                        case "System.Decimal":
                        case "System.Double":
                            if (DataHandler.CDouble(obj1) == DataHandler.CDouble(obj2))
                            {
                                result = true;
                            }
                            break;
                        case "ZallaFen.ParamString":
                            ParamString param1 = (ParamString)obj1;
                            if (type2.ToString() == "ZallaFen.ParamString")
                            {
                                ParamString param2 = (ParamString)obj2;
                                if (param1.String == param2.String)
                                {
                                    result = true;
                                }
                            }
                            break;
                        case "System.Data.DataTable":
                            System.Data.DataTable tbl1 = (System.Data.DataTable)obj1;
                            if (type2.ToString() == "System.Data.DataTable")
                            {
                                System.Data.DataTable tbl2 = (System.Data.DataTable)obj2;
                                if (SDTableHelper.TablesCompare(tbl1, tbl2))
                                {
                                    result = true;
                                }
                            }
                            break;
                    }
                }
            }
            return result;
        }
    }
    #endregion Objects
}
