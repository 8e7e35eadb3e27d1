/*
 * Static shortcuts that either schedule a local notification from a title, message and timer, or
 * cancel all scheduled ones.
 */
using UnityEngine;

public class notification_manager : MonoBehaviour {
	
	public static void setNotification( string title , string message , int timer){
        UM_NotificationController.Instance.ScheduleLocalNotification(title, message, timer);
    }

    public static void cancelAllNotifination()
    {
        UM_NotificationController.Instance.CancelAllLocalNotifications();
    }
}
