/*
 * Reads the current time from UnbiasedTime and encodes it as numeric stamps: 14-digit
 * yyyyMMddHHmmss longs, yyyyMMdd and HHmmss ints, and a variant with fractional milliseconds. The
 * difference and "next time" helpers parse stamps back with TryParseExact, then add or subtract
 * DateTimes, mostly in whole seconds. The formatters turn a second count either into spaced
 * day/hour/minute/second text built from GameText entries, or into a colon-separated clock.
 * GetServerTime stores a static callback, creates a new GameObject carrying this component and
 * runs a coroutine that posts to a time endpoint. The coroutine then hands the parsed reply to
 * that callback.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using UnityEngine;

public class MonkeyTimer : MonoBehaviour {

	public enum TimeFormatType{
		YEAR = 0,
		DAY,
		HOUR,
		MIN,
		SEC
	}

	public delegate void OnActionEvent(long _time);
	/// <summary>
	/// Holds a single static callback, so each GetServerTime call replaces the previous one and
	/// only the latest caller is notified.
	/// </summary>
	public static OnActionEvent CallBackServerTime;
	/// <summary>
	/// The host comes from the TIME_SERVER_HOST environment variable, read once when the class
	/// initializes, with a local default when it is unset.
	/// </summary>
	public static string PATH_SERVER = System.Environment.GetEnvironmentVariable("TIME_SERVER_HOST") ?? "127.0.0.1:8080";
	public static string PHP_GET_TIME = "GetTime.php";
	
	public static DateTime GetUnbiasedNow(){
		return UnbiasedTime.Instance.Now();
	}

	public static DateTime GetTime(){
		return GetUnbiasedNow();
	}

	public static int GetTimeInt(){
		// Leading zeros vanish in the int, so 09:05:03 becomes 90503.
		return int.Parse(GetTimeFormatHMS());
	}
	
	public static int GetTimeYMDInt(){
		return int.Parse(GetTimeFormatYMD());
	}
	
	public static long GetTimeYMDHMSLong(){
		return long.Parse(GetTimeFormatYMDHMS());
	}
	
	public static long GetTimeYMDHMSFFFLong(){
		return long.Parse(GetTimeFormatYMDHMSFFF());
	}

	public static string GetTimeFormatHMS(){
		return GetTime().ToString("HHmmss");
	}
	
	public static string GetTimeFormatYMD(){
		return GetTime().ToString("yyyyMMdd");
	}
	
	public static string GetTimeFormatYMDHMS(){
		return GetTime().ToString("yyyyMMddHHmmss");
	}
	
	/// <summary>
	/// FFF omits trailing zeros, so the fraction contributes 0 to 3 digits. For example, .120 adds
	/// "12" and .000 adds nothing, which makes the long's digit count vary.
	/// </summary>
	public static string GetTimeFormatYMDHMSFFF(){
		return GetTime().ToString("yyyyMMddHHmmssFFF");
	}
	
	public static int SubTimeYMD(int _time){
		// Plain integer subtraction of yyyyMMdd values, which equals a day count only within the
		// same month.
		return GetTimeYMDInt() - _time;
	}
	
	public static long SubTimeYMDHms(long _time){
		DateTime OldDate;
		// If parsing fails, OldDate stays DateTime.MinValue, so the elapsed seconds become huge.
		DateTime.TryParseExact(string.Empty + _time, "yyyyMMddHHmmss", null, 0 , out OldDate);
		DateTime NowDate = GetTime();		
		return (long)(NowDate - OldDate).TotalSeconds;
	}
	/// <summary>
	/// Same parse with the operands reversed, so the result is positive while the stamp still lies
	/// in the future.
	/// </summary>
	public static long SubTimeYMDHmsInvert(long _time){
		DateTime OldDate;
		DateTime.TryParseExact(string.Empty + _time, "yyyyMMddHHmmss", null, 0 , out OldDate);
		DateTime NowDate = GetTime();	
		return (long)(OldDate - NowDate).TotalSeconds;
	}
	
	public static long SubTime(long _nowTime, long _oldTime){
		return _nowTime - _oldTime;
	}
	
	public static long NextTimeYMDHMSLong(float _time){
		// The cast truncates toward zero, so 2.9 seconds becomes 2.
		return NextTimeYMDHMSLong((long)_time);
	}
	
	public static long NextTimeYMDHMSLong(long _time){
		// Adds the offset to now and re-encodes it, with rollover handled by DateTime. For
		// example, a time of 23:59:50 plus 20 seconds becomes 00:00:10 on the next day.
		return long.Parse(GetTime().AddSeconds(_time).ToString("yyyyMMddHHmmss"));
	}

	public static long NextTimeYMDHMSFFFLong(long _time){
		return long.Parse(GetTime().AddSeconds(_time).ToString("yyyyMMddHHmmssFFF"));
	}

	/// <summary>
	/// Same as above, but offsets the given stamp instead of the current time.
	/// </summary>
	public static long NextTimeYMDHMSLong(long _time, long _nowTime){
		DateTime Date;
		DateTime.TryParseExact(string.Empty + _nowTime, "yyyyMMddHHmmss", null, 0 , out Date);
		return long.Parse(Date.AddSeconds(_time).ToString("yyyyMMddHHmmss"));
	}
	
	/// <summary>
	/// Seconds remaining until _endTime, which turn negative once it has passed.
	/// </summary>
	public static long GetSubTotoralSec_YYMMDDHHMMSS(long _endTime){
		DateTime EndDate;
		DateTime.TryParseExact(string.Empty + _endTime, "yyyyMMddHHmmss", null, 0 , out EndDate);
		DateTime StartDate = GetTime();		
		return (long)(EndDate - StartDate).TotalSeconds;
	}
	
	public static long GetSubTotoralSec_YYMMDDHHMMSS(long _endTime, long _nowTime){
		DateTime EndDate;
		DateTime.TryParseExact(string.Empty + _endTime, "yyyyMMddHHmmss", null, 0 , out EndDate);
		DateTime NowDate;
		DateTime.TryParseExact(string.Empty + _nowTime, "yyyyMMddHHmmss", null, 0 , out NowDate);
		return (long)(EndDate - NowDate).TotalSeconds;
	}
	
	/// <summary>
	/// The end stamp is parsed at second precision and the now stamp with FFF, and the gap is
	/// returned in milliseconds.
	/// </summary>
	public static long GetSubTotoralSec_YYMMDDHHMMSSFFF(long _endTime, long _nowTime){
		DateTime EndDate;
		DateTime.TryParseExact(string.Empty + _endTime, "yyyyMMddHHmmss", null, 0 , out EndDate);
		DateTime NowDate;
		DateTime.TryParseExact(string.Empty + _nowTime, "yyyyMMddHHmmssFFF", null, 0 , out NowDate);
		return (long)(EndDate - NowDate).TotalMilliseconds;
	}
	
	public static void GetServerTime(OnActionEvent _callBack){
		CallBackServerTime = _callBack;
		// Each call creates a fresh GameObject to host the coroutine, and this code never destroys
		// it.
		MonkeyTimer timer = new GameObject("MonkeyTimer").AddComponent<MonkeyTimer>();
		timer.StartCoroutine(timer.ServerTime());
	}
	
	private IEnumerator ServerTime(){
		WWWForm sForm = new WWWForm();
		sForm.AddField("UserID", 0);
		// Attaching a WWWForm makes this a POST request, with UserID fixed at 0.
		WWW www = new WWW(string.Format("http://{0}/{1}", PATH_SERVER, PHP_GET_TIME), sForm);
		yield return www;
		// On a network error the coroutine ends silently and the callback is never invoked.
		if (www.error != null)
			yield break;
		if (www.isDone)
		{
			// The reply is trimmed before long.Parse, so surrounding whitespace or newlines are
			// tolerated, but any other text throws inside the coroutine.
			string replyText = www.text.Trim();
			if (CallBackServerTime != null)
				CallBackServerTime(long.Parse(replyText));
		}
	}
	
	public static string TimeFormatYYMMDDHHMMSS_TryParseExact(long _endTime, bool _sign = true){
		DateTime EndDate;
		DateTime.TryParseExact(string.Empty + _endTime, "yyyyMMddHHmmss", null, 0 , out EndDate);
		DateTime StartDate = GetTime();		
		return TimeFormatYYMMDDHHMMSS_long((long)(EndDate - StartDate).TotalSeconds, _sign);
	}
	
	public static string TimeFormatYYMMDDHHMMSS_TryParseExact(long _endTime, long _nowTime, bool _sign = true){
		DateTime EndDate;
		DateTime.TryParseExact(string.Empty + _endTime, "yyyyMMddHHmmss", null, 0 , out EndDate);
		DateTime NowDate;
		DateTime.TryParseExact(string.Empty + _nowTime, "yyyyMMddHHmmss", null, 0 , out NowDate);
		return TimeFormatYYMMDDHHMMSS_long((long)(EndDate - NowDate).TotalSeconds, _sign);
	}
	
	/// <summary>
	/// _sign selects unit-labelled text (true) or a colon-separated clock (false). The method
	/// behaves the same as TimeFormatYYMMDDHHMMSS_long.
	/// </summary>
	public static string TimeFormatYYMMDDHHMMSS_Exact(long _sec, bool _sign = true){
		if(_sign)
			return TimeFormatYYMMDDHHMMSS_double(_sec);
		else
			return TimeFormatYYMMDDHHMMSS_double_noSign(_sec);
	}
	
	public static string TimeFormatYYMMDDHHMMSS_long(long _sec, bool _sign = true){
		if(_sign)
			return TimeFormatYYMMDDHHMMSS_double(_sec);
		else
			return TimeFormatYYMMDDHHMMSS_double_noSign(_sec);
	}
	
	public static string TimeFormatYYMMDDHHMMSS_double(double _sec){
		StringBuilder Content = new StringBuilder(string.Empty);
		// Zero or negative input always renders as "0" followed by text entry 29 and a space.
		if(_sec <= 0){
			Content.Append(string.Format("{0:0}",0));
			Content.Append(GameText.getInstance().GetOther(29));
			Content.Append(" ");
			return Content.ToString();
		}
		TimeSpan ts = TimeSpan.FromSeconds(_sec);
		if(ts.Days > 0){
			int year;
			year = ts.Days / 360;
			if(year > 0){
				Content.Append(string.Format("{0}",year));
				Content.Append(GameText.getInstance().GetOther(7));
				Content.Append(" ");
				int day;
				day = ts.Days - year * 365;
				if(day > 0){
					Content.Append(string.Format("{0:0}",day));
					Content.Append(GameText.getInstance().GetOther(8));
					Content.Append(" ");
				}
			}else{
				Content.Append(string.Format("{0:0}",ts.Days));
				Content.Append(GameText.getInstance().GetOther(8));
				Content.Append(" ");
			}
		}
		if(ts.Hours > 0){
			// The first unit printed is unpadded and later ones use two digits. For example, 3725
			// s gives "1", entry 27, "02", entry 28, "05", entry 29.
			Content.Append(string.Format(Content.Length > 0 ? "{0:00}" : "{0:0}",ts.Hours));
			Content.Append(GameText.getInstance().GetOther(27));
			Content.Append(" ");
		}
		// Minutes are printed whenever hours are, even when they are zero, so 3605 s shows "00"
		// minutes.
		if(ts.Hours > 0 || ts.Minutes > 0){
			Content.Append(string.Format(Content.Length > 0 ? "{0:00}" : "{0:0}",ts.Minutes));
			Content.Append(GameText.getInstance().GetOther(28));
			Content.Append(" ");
		}
		Content.Append(string.Format(Content.Length > 0 ? "{0:00}" : "{0:0}",ts.Seconds));
		Content.Append(GameText.getInstance().GetOther(29));
		return Content.ToString();
	}
	
	public static string TimeFormatYYMMDDHHMMSS_double_noSign(double _sec){
		StringBuilder Content = new StringBuilder(string.Empty);
		if(_sec <= 0){
			Content.Append(string.Format("{0:0}",0));
			Content.Append(GameText.getInstance().GetOther(29));
			Content.Append(" ");
			return Content.ToString();
		}
		TimeSpan ts = TimeSpan.FromSeconds(_sec);
		int day = ts.Days;
		int hours = ts.Hours;
		int mins = ts.Minutes;
		int secs = ts.Seconds;
		if(day > 0){
			// Whole days are folded into the hour part, so the hour value can exceed 23.
			hours += day * 24;
		}
		// For example, 90061 s is 1 day, 1 h, 1 min and 1 s, which renders as "25:01:01".
		if(hours > 0){
			Content.Append(string.Format(Content.Length > 0 ? "{0:00}" : "{0:0}",hours));
			Content.Append(":");
		}
		if(hours > 0 || mins > 0){
			Content.Append(string.Format(Content.Length > 0 ? "{0:00}" : "{0:0}",ts.Minutes));
			Content.Append(":");
		}
		// Seconds are always printed, unpadded when nothing precedes them, so 5 s gives "5" and 65
		// s gives "1:05".
		Content.Append(string.Format(Content.Length > 0 ? "{0:00}" : "{0:0}",ts.Seconds));
		return Content.ToString();
	}
	
	public static string TimeFormatY_M_D(long _sec){
		// Unlike the TryParseExact helpers, ParseExact throws on a malformed stamp. The "/" in the
		// output format is replaced by the current culture's date separator.
		return DateTime.ParseExact(string.Empty + _sec, "yyyyMMddHHmmss", CultureInfo.InvariantCulture).ToString("yyyy/MM/dd");
	}

	public static DateTime ToDateTime_YMDHMS(long _time){
		DateTime Date;
		// Returns DateTime.MinValue when the stamp does not parse.
		DateTime.TryParseExact(string.Empty + _time, "yyyyMMddHHmmss", null, 0 , out Date);
		return Date;
	}
}
