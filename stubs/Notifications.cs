// Stand-in for UM_NotificationController: scheduled reminders are printed and kept with a new id;
// cancelling empties the list. No device.
using System.Collections.Generic;

public class UM_NotificationController : SA.Pattern.Singleton<UM_NotificationController> {
	public static UM_NotificationController instance => Instance;
	public List<string> scheduled = new List<string>();
	int lastId;

	public int ScheduleLocalNotification(string title, string message, int seconds) {
		scheduled.Add(title + ": " + message + " in " + seconds + " s");
		StandIn.Say("[notifications] " + scheduled[scheduled.Count - 1]);
		return ++lastId;
	}

	public void CancelAllLocalNotifications() {
		scheduled.Clear();
		StandIn.Say("[notifications] all cancelled");
	}
}
