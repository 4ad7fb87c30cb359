/*
 * Handles push and local notifications. When isOnSignalPush is set, Start initialises Google Cloud
 * Messaging and OneSignal with the cloud id from ZalviLin.JAllIDS. It then cancels notification
 * ids 0 to 2 and, half a second later, schedules three reminders. Scheduling goes through
 * UM_NotificationController, and LastNotificationId keeps the id returned for the most recent one.
 * The session and daily-reward reminders are scheduled only while BigAd2017.showInvalid is true.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using SA.Common.Pattern;
using System;

public class JNotification : MonoBehaviour {

    public static JNotification instance;
    System.Action<string, Dictionary<string, object>, bool> ActionGameThriveNotificationReceived;
    public bool isOnSignalPush = true;
    int LastNotificationId;
    /// <summary>
    /// The values 0, 1 and 2 equal the loop indexes that ClearHoursNotification cancels.
    /// </summary>
    int[] nIds = { 0, 1, 2 };
    [HideInInspector]
    public int dailyrewardId = 4;
    /// <summary>
    /// Guards SetAfterAdsLoadNotification, so its two reminders are scheduled at most once per
    /// component.
    /// </summary>
    bool isSet;
    void Awake() {
        instance = this;
    }

    void Start() {
        if (isOnSignalPush) {
            Singleton<GoogleCloudMessageService>.Instance.Init();
            OneSignal.StartInit(ZalviLin.JAllIDS.cloudId)
            .HandleNotificationOpened(HandleNotificationOpened)
            .EndInit();
            // Notifications that arrive while the app is in focus are still displayed as
            // notifications.
            OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
            ActionGameThriveNotificationReceived += HandleNotification;
        }

        ClearHoursNotification();
        // Cancelling runs first and the new schedule half a second later, through Invoke by method
        // name.
        Invoke("SetFreshNotification", 0.5f);
    }

    public void SetFreshNotification() {
        ScheduleLocalNotification("Are You Ready To Try Something addictive", 18000, nIds[0]);
        ScheduleLocalNotification("You are the best Traffic Racer, Tap to play", 136800, nIds[1]);
        ScheduleLocalNotification("Drive in Raining Tap To Play Now", 136800, nIds[2]);
    }

    public void ClearHoursNotification() {
        for (int i = 0; i < nIds.Length; i++) {
            Singleton<UM_NotificationController>.Instance.CancelLocalNotification(i);
        }
    }

    public void ShowNotificationPopUp() {
        Singleton<UM_NotificationController>.Instance.ShowNotificationPoup("Hello", "Notification popup test");
    }

    public void ScheduleLocalNotification(string msg, int _seconds,int id) {
        // Each call overwrites LastNotificationId, so CancleLastNotification reaches only the most
        // recent schedule.
        LastNotificationId = Singleton<UM_NotificationController>.Instance.ScheduleLocalNotification(Application.productName, msg, _seconds);
    }

    public void CancleLastNotification() {
        Singleton<UM_NotificationController>.Instance.CancelLocalNotification(LastNotificationId);
    }

    public void CancleAllNotification() {
        Singleton<UM_NotificationController>.Instance.CancelAllLocalNotifications();
    }

    public void ToastMessage(string msg) {
        Singleton<AndroidNotificationManager>.Instance.ShowToastNotification(msg);
    }

    public void SetAfterAdsLoadNotification() {
        if (!isSet) {
            isSet = true;
            // Schedules the car reminder with delay 28800 and the VIP reminder with 136800.
            SetCarSession(28800);
            SetVipSessions(136800);
        }
    }

    public void SetVipSessions(int seconds) {
        if (BigAd2017.showInvalid) {
            ScheduleLocalNotification("VIP Session is started for 2 Hours, Coins and score will be double - Tap to play now ", seconds, 666);
        }
        
    }

    public void SetCarSession(int seconds) {
        if (BigAd2017.showInvalid) {
            ScheduleLocalNotification("Bonus Car Session is available all car are unlock for 2 hours - Tap to play now", seconds, 888);
        }
        
    }
    public void SetDailyRewardNotification(int seconds) {
        if (BigAd2017.showInvalid) {
            ScheduleLocalNotification("Today Reward is Available Tap to play and claim your reward", seconds, 333);
        }
        
    }

    void Update() {

    }

    //Event Handlers
    private void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive) {
        if (additionalData != null) {
            if (additionalData.ContainsKey("discount")) {
            } else if (additionalData.ContainsKey("bonusCredits")) {
            }
        }
    }

    private static void HandleNotificationOpened(OSNotificationOpenedResult result) {
    }
}
