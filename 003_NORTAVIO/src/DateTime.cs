/*
 * Holds a date, a time of day, or both as seven integer fields in a Native_NORTAVIO_DateTime record,
 * using -1 to mark a field as unset. The date part counts as valid when year, month and day are
 * all non-negative; the time part counts as valid when hour, minute, second and millisecond are.
 * toString prints only the valid parts, joined by T when both are present. Equals and GetHashCode
 * use all seven fields, unset ones included, and currentDateTime fills every field from the local
 * system clock.
 */
namespace NORTAVIO
{
    using System;


    /// <summary>
    /// This class shares its simple name with System.DateTime, so inside the NORTAVIO namespace the
    /// plain name means this class. Code here must write System.DateTime explicitly, as
    /// currentDateTime does, to reach the framework type.
    /// </summary>
    public class DateTime
    {
        internal Native_NORTAVIO_DateTime internalDateTime;

        public DateTime()
        {
            internalDateTime = new Native_NORTAVIO_DateTime();

            // All seven fields become -1, so a new object is neither a valid date nor a valid
            // time, and toString returns an empty string.
            clear();
        }

        internal DateTime(ref Native_NORTAVIO_DateTime nativeDateTime)
        {
            // Wraps the native record passed in. DiagEventItem builds its time stamp this way from
            // a field of the event record.
            internalDateTime = nativeDateTime;
        }

        /// <summary>
        /// Time without a date (year, month, day = *;)
        /// </summary>
        /// <param name="hour"></param>
        /// <param name="minute"></param>
        /// <param name="second"></param>
        /// <param name="milliSecond"></param>
        public DateTime(int hour, int minute, int second, int milliSecond)
        {
            internalDateTime = new Native_NORTAVIO_DateTime();

            // The date fields are -1, so isValidDate is false and toString prints only the time:
            // DateTime(14, 5, 9, 7) gives 14:05:09.007.
            internalDateTime.m_year = -1;
            internalDateTime.m_month = -1;
            internalDateTime.m_day = -1;
            internalDateTime.m_hour = hour;
            internalDateTime.m_minute = minute;
            internalDateTime.m_second = second;
            internalDateTime.m_milliSecond = milliSecond;
        }

        /// <summary>
        /// Date and time (complete object).
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        /// <param name="hour"></param>
        /// <param name="minute"></param>
        /// <param name="second"></param>
        /// <param name="milliSecond"></param>
        public DateTime(int year, int month, int day, int hour, int minute, int second, int milliSecond)
        {
            internalDateTime = new Native_NORTAVIO_DateTime();

            // No range checks are made and any value is stored; a single negative date field makes
            // the whole date part invalid.
            internalDateTime.m_year = year;
            internalDateTime.m_month = month;
            internalDateTime.m_day = day;
            internalDateTime.m_hour = hour;
            internalDateTime.m_minute = minute;
            internalDateTime.m_second = second;
            internalDateTime.m_milliSecond = milliSecond;
        }

        /// <summary>
        /// Returns the year.
        /// </summary>
        /// <returns></returns>
        public System.Int32 year()
        {
            return (internalDateTime.m_year);
        }

        /// <summary>
        /// Sets the year.
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public void setYear(System.Int32 year)
        {
            // Each setter writes one field only. Setting the year on a cleared object leaves month
            // and day at -1, so the date part stays invalid.
            internalDateTime.m_year = year;
        }

        /// <summary>
        /// Returns the month.
        /// </summary>
        /// <returns></returns>
        public System.Int32 month()
        {
            return (internalDateTime.m_month);
        }

        /// <summary>
        /// Sets the month.
        /// </summary>
        /// <param name="month"></param>
        /// <returns></returns>
        public void setMonth(System.Int32 month)
        {
            internalDateTime.m_month = month;
        }

        /// <summary>
        /// Returns the day.
        /// </summary>
        /// <returns></returns>
        public System.Int32 day()
        {
            return (internalDateTime.m_day);
        }

        /// <summary>
        /// Sets the day.
        /// </summary>
        /// <param name="day"></param>
        /// <returns></returns>
        public void setDay(System.Int32 day)
        {
            internalDateTime.m_day = day;
        }

        /// <summary>
        /// Returns the hour.
        /// </summary>
        /// <returns></returns>
        public System.Int32 hour()
        {
            return (internalDateTime.m_hour);
        }

        /// <summary>
        /// Sets the hour.
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public void setHour(System.Int32 hour)
        {
            internalDateTime.m_hour = hour;
        }

        /// <summary>
        /// Returns the minute.
        /// </summary>
        /// <returns></returns>
        public System.Int32 minute()
        {
            return (internalDateTime.m_minute);
        }

        /// <summary>
        /// Sets the minute.
        /// </summary>
        /// <param name="minute"></param>
        /// <returns></returns>
        public void setMinute(System.Int32 minute)
        {
            internalDateTime.m_minute = minute;
        }

        /// <summary>
        /// Returns the second.
        /// </summary>
        /// <returns></returns>
        public System.Int32 second()
        {
            return (internalDateTime.m_second);
        }

        /// <summary>
        /// Sets the second.
        /// </summary>
        /// <param name="second"></param>
        /// <returns></returns>
        public void setSecond(System.Int32 second)
        {
            internalDateTime.m_second = second;
        }

        /// <summary>
        /// Returns the millisecond.
        /// </summary>
        /// <returns></returns>
        public System.Int32 milliSecond()
        {
            return (internalDateTime.m_milliSecond);
        }

        /// <summary>
        /// Sets the millisecond.
        /// </summary>
        /// <param name="milliSecond"></param>
        /// <returns></returns>
        public void setMilliSecond(System.Int32 milliSecond)
        {
            internalDateTime.m_milliSecond = milliSecond;
        }

        /// <summary>
        /// Clear the internal data.
        /// </summary>
        public void clear()
        {
            internalDateTime.m_year = -1;
            internalDateTime.m_month = -1;
            internalDateTime.m_day = -1;
            internalDateTime.m_hour = -1;
            internalDateTime.m_minute = -1;
            internalDateTime.m_second = -1;
            internalDateTime.m_milliSecond = -1;
        }

        /// <summary>
        /// Is the internal data valid?
        /// </summary>
        /// <returns></returns>
        public bool isValid()
        {
            // Either part is enough, so a time-only or a date-only object counts as valid.
            return isValidDate() || isValidTime();
        }

        /// <summary>
        /// Is the time a valid value.
        /// </summary>
        /// <returns></returns>
        public bool isValidTime()
        {
            // Only the sign is tested, so an hour of 25 or a minute of 70 still counts as a valid
            // time.
            return (internalDateTime.m_hour >= 0) &&
                  (internalDateTime.m_minute >= 0) &&
                  (internalDateTime.m_second >= 0) &&
                  (internalDateTime.m_milliSecond >= 0);
        }

        /// <summary>
        /// Is the date a valid value.
        /// </summary>
        /// <returns></returns>
        public bool isValidDate()
        {
            // Zero passes the test, so a month of 0 or a day of 0 counts as a valid date.
            return (internalDateTime.m_year >= 0) &&
                  (internalDateTime.m_month >= 0) &&
                  (internalDateTime.m_day >= 0);
        }

        public override bool Equals(object other)
        {
            // The as cast gives null both for a null argument and for any object that is not this
            // DateTime, System.DateTime included, so all such comparisons return false.
            DateTime otherDateTime = other as DateTime;
            if (null == otherDateTime)
            {
                return false;
            }

            // All seven fields are compared, unset ones included. Two time-only objects are equal
            // only when their times match and both keep -1 in every date field.
            return
                (this.year() == otherDateTime.year()) &&
                (this.month() == otherDateTime.month()) &&
                (this.day() == otherDateTime.day()) &&
                (this.hour() == otherDateTime.hour()) &&
                (this.minute() == otherDateTime.minute()) &&
                (this.second() == otherDateTime.second()) &&
                (this.milliSecond() == otherDateTime.milliSecond());
        }

        public override int GetHashCode()
        {
            // Mixes the same seven fields that Equals compares, so equal objects always hash
            // alike; the field order differs from Equals, which does not affect that. Overflow
            // wraps silently in the default unchecked context. For a cleared object the steps
            // start 31*1-1 = 30, then 31*30-1 = 929, and continue through all seven fields.
            int hash = 1;
            hash = 31 * hash + this.day();
            hash = 31 * hash + this.hour();
            hash = 31 * hash + this.milliSecond();
            hash = 31 * hash + this.minute();
            hash = 31 * hash + this.month();
            hash = 31 * hash + this.second();
            hash = 31 * hash + this.year();

            return hash;
        }

        public override System.String ToString()
        {
            // Both spellings produce the same text, so string formatting and explicit toString
            // calls agree.
            return toString();
        }

        /// <summary>
        /// Returns the date time as a raw string.
        /// </summary>
        /// <returns></returns>
        public System.String toString()
        {
            bool validDate = isValidDate();
            bool validTime = isValidTime();
            string str = "";

            if (validDate)
            {
                // The year is padded to at least four digits and the month and day to two; wider
                // values print in full.
                str += System.String.Format("{0:0000}-{1:00}-{2:00}", year(), month(), day());
            }

            if (validDate && validTime)
            {
                // The separator appears only when both parts are valid, giving a combined
                // date-time form. With neither part valid the result is an empty string.
                str += "T";
            }

            if (validTime)
            {
                // Hour 9, minute 5, second 3 and millisecond 42 print as 09:05:03.042; a
                // millisecond value of 1234 would print as 1234 because padding never truncates.
                str += System.String.Format("{0:00}:{1:00}:{2:00}.{3:000}", hour(), minute(), second(), milliSecond());
            }

            return str;
        }

        /// <summary>
        /// Returns the current date and time.
        /// </summary>
        /// <returns></returns>
        public static DateTime currentDateTime()
        {
            // The clock is read once, so all seven fields come from the same instant; the value is
            // local time, not UTC.
            System.DateTime cur = System.DateTime.Now;

            // The object starts cleared and then every field is overwritten, so the result is
            // always both a valid date and a valid time.
            DateTime dateTime = new DateTime();

            dateTime.internalDateTime.m_year = cur.Year;
            dateTime.internalDateTime.m_month = cur.Month;
            dateTime.internalDateTime.m_day = cur.Day;
            dateTime.internalDateTime.m_hour = cur.Hour;
            dateTime.internalDateTime.m_minute = cur.Minute;
            dateTime.internalDateTime.m_second = cur.Second;
            dateTime.internalDateTime.m_milliSecond = cur.Millisecond;


            return dateTime;
        }
    }
}
