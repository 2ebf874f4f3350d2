/*
 * Keeps one persistent component that advances an in-game clock every frame, splits it into
 * currentHour, currentMin and currentSec, and raises OnRefreshSec when the second changes. Unity's
 * focus, pause and quit callbacks record timestamps from MonkeyTimer.GetTime, so the seconds
 * between leaving and returning can be computed. Pause and quit also save the user profile
 * locally. On Android and iOS, losing focus or quitting schedules two local notifications, and
 * their ids and delays are kept in PlayerPrefs so a later reset can cancel them.
 */
using UnityEngine;
using SA.Common.Pattern;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class TimeManager : MonoBehaviour {

    /// <summary>
    /// Creates the component on first access when none has been assigned, on a new GameObject that
    /// DontDestroyOnLoad keeps across scene loads. It checks only the static field, so a
    /// TimeManager placed in a scene is used only if something assigns it through the setter.
    /// </summary>
    public static TimeManager instance
    {
        get
        {
            if(_instance == null)
            {
                GameObject go = new GameObject();
                _instance = go.AddComponent<TimeManager>();
                go.name = "singleton : TimeManager";
                DontDestroyOnLoad(go);
            }
            return _instance;
        }
        set
        {
            _instance = value;
        }
    }

    public delegate void RefreshSec();
    /// <summary>
    /// Raised from SetSecToDayTime whenever the computed currentSec differs from its previous
    /// value, which under GameTime is about once per real second.
    /// </summary>
    public event RefreshSec OnRefreshSec;



    private static TimeManager _instance;

    ////以分鐘為單位記算
    public static ObscuredInt countNextDayMin = 9 * 60;
    public static ObscuredInt countDayNightMin = 24 * 60;

    public ObscuredInt currentHour;
    public ObscuredInt currentMin;
    public ObscuredInt currentSec;    

    /// <summary>
    /// Starts at 540, which SetSecToDayTime maps to currentHour 9, currentMin 0 and currentSec 0.
    /// </summary>
    public ObscuredFloat currentTime = 9f * 60f; //9(hr) * 60(min) + 0(sec)

    private DateTime _preLoginTime;
    public DateTime _currentLoginTime;


    /// <summary>
    /// Sets the current time to now. When the previous time is not in daylight saving time it is
    /// set to now as well, so the difference computed next is about zero.
    /// </summary>
    public void Init()
    {
        _currentLoginTime = DateTime.Now;
        if (!_preLoginTime.IsDaylightSavingTime())
        {
            _preLoginTime = DateTime.Now;
        }

        //init calculate
        CalculateTravelTimeToSecond();
    }

    void Update()
    {
        GameTime();
    }

    /// <summary>
    /// 處理GameTime
    /// </summary>
    void GameTime()
    {
        // Each frame adds its duration in seconds, capped at 1, so one real second advances
        // currentTime by 1 and a 2.5-second hitch still adds only 1.
        ObscuredFloat time = (1f * Time.deltaTime);
        currentTime += (time <= 1f) ? time : (ObscuredFloat)1f;

        // Reaching 1440 resets the time to exactly 0 and drops any overshoot: 1439.8 plus 0.5
        // becomes 0, not 0.3.
        currentTime = (currentTime >= countDayNightMin) ? (ObscuredFloat)0f : currentTime;

        SetSecToDayTime(currentTime);
    }

    public void SetSecToDayTime(float in_time)
    {
        // The old second is captured before recomputing, so the event fires only on a change.
        int temp_sec = currentSec;

        ObscuredFloat _time = in_time;
        // Divides by 3600 for currentMin and splits the remainder by 60 into currentHour and
        // currentSec. For 1439.9 that gives 0, 23 and 59, and because GameTime keeps the input
        // below 1440, currentMin stays 0 there.
        currentMin = (int)((float)_time / 3600f);
        currentHour = (int)((float)_time % 3600f / 60f);
        currentSec = (int)((float)_time % 3600f % 60f);

        if (OnRefreshSec != null && temp_sec != currentSec)
        {
            OnRefreshSec();            
        }
    }

    /// <summary>
    /// Formats a second count as HH:MM:SS, dropping the hour part when it is 0, and the minute part
    /// too when both are 0. So 3725 gives "01:02:05", 3605 gives "01:00:05", 125 gives "02:05" and
    /// 5 gives "05". D2 is only a minimum width, so 360000 gives "100:00:00".
    /// </summary>
    public string SecToStringTime(ObscuredInt in_sec)
    {
        ObscuredInt _hour = (int)in_sec / 3600;
        ObscuredInt _min = ((int)in_sec % 3600) / 60;
        ObscuredInt _sec = ((int)in_sec % 3600) % 60;

        return ((((int)_hour > 0) ? _hour.ToString("D2") + ":" : string.Empty) +
                 (((int)_hour > 0 || (int)_min > 0) ? _min.ToString("D2") + ":" : string.Empty) +
                 _sec.ToString("D2"));
    }

    ////////////////////////////////////////
    ///
    /// 處理離線時間
    /// 
    ////////////////////////////////////////    
    private int CalculateTravelTimeToSecond()
    {
        return CalculateTravelTimeToSecond(_preLoginTime, _currentLoginTime);
    }

    /// <summary>
    /// Returns the whole seconds from the first time to the second, truncated toward zero by the
    /// int cast. So 90.7 seconds gives 90, and a first time later than the second gives a negative
    /// value.
    /// </summary>
    private int CalculateTravelTimeToSecond(DateTime in_preDateTime, DateTime in_currentDataTime)
    {
        int offlineTimeDiffSec = 0;

        TimeSpan ts1 = in_currentDataTime - in_preDateTime;
        offlineTimeDiffSec += (int)ts1.TotalSeconds;

        return offlineTimeDiffSec;
    }

    void OnApplicationFocus(bool focusStatus)
    {
        if (focusStatus) 
        {
            _currentLoginTime = MonkeyTimer.GetTime();

            // The logged travel time is the seconds from the last recorded _preLoginTime to the
            // time just stored.
            Debug.Log("Focus (true): " + DateTime.Now + " <color=blue>TravelTime: " + CalculateTravelTimeToSecond() + "s </color>");
        }
        else    
        {
            _preLoginTime = MonkeyTimer.GetTime();
            Debug.Log("Focus (false): " + DateTime.Now);
        }

        Notification_OnApplicationFocus(focusStatus);
    }

    /// <summary>
    /// Only pausing is handled here: the leave time is recorded and the profile saved. Nothing
    /// happens on resume.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus) 
        {
            _preLoginTime = MonkeyTimer.GetTime();
            Debug.Log("Pause (true): " + DateTime.Now);
            StaticHelper.SaveUserProfile_Locally(true);
        }
    }


    void OnApplicationQuit()
    {
        _preLoginTime = MonkeyTimer.GetTime();

        Debug.Log("Quit: " + DateTime.Now);
        StaticHelper.SaveUserProfile_Locally(true);

        Notification_OnApplicationQuit();
    }

#region Notification

	/// <summary>
	/// On Android and iOS, every focus change first cancels all local notifications, so none stay
	/// pending while the app has focus; losing focus then schedules both again. On other platforms
	/// the cancels are skipped and nothing is scheduled.
	/// </summary>
	private void Notification_OnApplicationFocus(bool focusStatus)
	{
        if (Application.platform == RuntimePlatform.Android)
        {
            // Android  
            AndroidNotificationManager.Instance.CancelAllLocalNotifications();
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            //iOS
            ISN_LocalNotificationsController.Instance.CancelAllLocalNotifications();
        }

        if (focusStatus)
        {            
        }
        else
        {
            VideoGameNotification();
            LeftGameNotification();
        }
	}
	/// <summary>
	/// 離開的通知
	/// </summary>
	private void Notification_OnApplicationQuit()
	{
        VideoGameNotification();
        LeftGameNotification();
	}

    /// <summary>
    /// 影片金幣? ---- 目前時間+影片時間        
    /// </summary>    
    public bool VideoGameNotification(int _time = -1)
    {
        // The stored video notification is cancelled first, so a new one replaces it. A _time of 0
        // or more overrides the delay; otherwise GetFreeCoinTime_Sec is used, truncated to whole
        // seconds.
        ResetVideoGameNotification();

        int time_limit = 0;
        if (_time >= 0)
        {
            time_limit = _time;
        }
        else
        {
            time_limit = (int)StaticHelper.GetFreeCoinTime_Sec();
        }

        int id = -1;        
        // A delay of 0 or less schedules nothing and returns false. Otherwise the id and delay are
        // saved in PlayerPrefs so ResetVideoGameNotification can cancel the notification later.
        if (time_limit > 0)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                id = AndroidNotificationManager.Instance.ScheduleLocalNotification(GameText.getInstance().GetMessage((int)GameText.MessageCode.VIDEO_NOTIIFCATION_TITLE), GameText.getInstance().GetMessage((int)GameText.MessageCode.VIDEO_NOTIIFCATION_BODY), time_limit);
                PlayerPrefs.SetInt("VideoNotificationKey", id);
                PlayerPrefs.SetInt("VideoNotificationTime", time_limit);
                PlayerPrefs.Save();
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // The handler removes itself when a schedule result arrives, so each call adds one
                // subscription and each result removes one. The fire time is MonkeyTimer.GetTime
                // plus the delay.
                ISN_LocalNotificationsController.OnNotificationScheduleResult += ISN_LocalNotificationsController_OnNotificationScheduleResult;
                ISN_LocalNotification l = new ISN_LocalNotification(MonkeyTimer.GetTime().AddSeconds(time_limit), GameText.getInstance().GetMessage((int)GameText.MessageCode.VIDEO_NOTIIFCATION_BODY), false);
                l.Schedule();

                id = l.Id;
                PlayerPrefs.SetInt("VideoNotificationKey", l.Id);
                PlayerPrefs.SetInt("VideoNotificationTime", time_limit);
                PlayerPrefs.Save();
            }            
        }
        else
        {
            ResetVideoGameNotification();
        }

        return (id != -1);
    }

    private void ResetVideoGameNotification()
    {
        // Does nothing until a key has been stored. Otherwise it cancels the stored id unless it
        // is -1, then stores -1 so a repeated reset cancels nothing.
        if (PlayerPrefs.HasKey("VideoNotificationKey"))
        {
            int id = PlayerPrefs.GetInt("VideoNotificationKey");
            if (id != -1)
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    AndroidNotificationManager.Instance.CancelLocalNotification(id, true);
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    ISN_LocalNotificationsController.Instance.CancelLocalNotificationById(id);
                }
            }
            PlayerPrefs.SetInt("VideoNotificationKey", -1);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// 進入遊戲的通知 ---- 目前時間+1~3天
    /// </summary> 
    public bool LeftGameNotification(int _time = -1)
    {
        ResetLeftGameNotification();

        int time_limit = 0;
        if (_time >= 0)
        {
            time_limit = _time;
        }
        else
        {
            // Random.Range with int arguments excludes its upper bound, so the default delay is 1,
            // 2 or 3 days: 86400, 172800 or 259200 seconds.
            time_limit = (24 * 3600) * UnityEngine.Random.Range(1, 4);
        }

        string IslName = StaticHelper.GetIslandName();

        // There is no positive-delay check here, so a _time of 0 still schedules. The [ISLANDNAME]
        // placeholder in the body is replaced with the island name on both platforms.
        int id = -1;
        if (Application.platform == RuntimePlatform.Android)
        {
            id = AndroidNotificationManager.Instance.ScheduleLocalNotification(GameText.getInstance().GetMessage((int)GameText.MessageCode.ENTER_GAME_NOTIIFCATION_TITLE), GameText.getInstance().GetMessage((int)GameText.MessageCode.ENTER_GAME_NOTIIFCATION_BODY).Replace("[ISLANDNAME]", IslName), time_limit);
            PlayerPrefs.SetInt("LeftNotificationKey", id);
            PlayerPrefs.SetInt("LeftNotificationTime", time_limit);
            PlayerPrefs.Save();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ISN_LocalNotificationsController.OnNotificationScheduleResult += ISN_LocalNotificationsController_OnNotificationScheduleResult;
            ISN_LocalNotification l = new ISN_LocalNotification(MonkeyTimer.GetTime().AddSeconds(time_limit), GameText.getInstance().GetMessage((int)GameText.MessageCode.ENTER_GAME_NOTIIFCATION_BODY).Replace("[ISLANDNAME]", IslName), false);
            l.Schedule();

            id = l.Id;
            PlayerPrefs.SetInt("LeftNotificationKey", l.Id);
            PlayerPrefs.SetInt("LeftNotificationTime", time_limit);
            PlayerPrefs.Save();
        }
        return (id != -1);
    }

    private void ResetLeftGameNotification()
    {
        // Follows the same rule as the video reset: it is skipped until a key exists, cancels the
        // stored id unless it is -1, then stores -1.
        if (PlayerPrefs.HasKey("LeftNotificationKey"))
        {
            int id = PlayerPrefs.GetInt("LeftNotificationKey");
            if (id != -1)
            {
                if (Application.platform == RuntimePlatform.Android)
                {                   
                    AndroidNotificationManager.Instance.CancelLocalNotification(id, true);
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    ISN_LocalNotificationsController.Instance.CancelLocalNotificationById(id);
                }
            }


            PlayerPrefs.SetInt("LeftNotificationKey", -1);
            PlayerPrefs.Save();
        }
    }

    void ISN_LocalNotificationsController_OnNotificationScheduleResult(SA.Common.Models.Result obj)
    {
        ISN_LocalNotificationsController.OnNotificationScheduleResult -= ISN_LocalNotificationsController_OnNotificationScheduleResult;        
    }

    public void PrintALLNotification()
    {
        // Missing keys read as id -1 and delay 0. The delays are the seconds requested at
        // scheduling, not the time remaining.
        int key_video = PlayerPrefs.GetInt("VideoNotificationKey", -1);
        int time_video = PlayerPrefs.GetInt("VideoNotificationTime", 0);

        int key_left = PlayerPrefs.GetInt("LeftNotificationKey", -1);
        int time_left = PlayerPrefs.GetInt("LeftNotificationTime", 0);

        string msg = string.Format("{0} {1}({2})\r\n{3} {4}({5})", 
            key_video, time_video, MonkeyTimer.NextTimeYMDHMSLong(time_video), 
            key_left, time_left, MonkeyTimer.NextTimeYMDHMSLong(time_left));

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOSNativePopUpManager.showMessage("Notification", msg);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            AndroidMessage.Create("Notification", msg);
        }
        else
        {
            Debug.Log("<color=blue>Notification \r\n" + msg + "</color>");
        }
    }

    public bool TestLeftGameNotification()
    {
        // Schedules with a 10-second delay through the normal path, replacing any stored left-game
        // notification.
        return LeftGameNotification(10);
    }

    public bool TestVideoGameNotification()
    {
        return VideoGameNotification(10);
    }
#endregion




}
