/*
 * Keeps the game-over notification prefabs; Step rescans them for the highest weight, and
 * InstantiateNotification copies one under a UI parent.
 */
using UnityEngine;

/// <summary>
/// Holds the scene's notification prefabs; Step picks the most important one.
/// </summary>
public class NotificationSystem : MonoBehaviour {
	public Notification[] Notifications;
	public Transform NotificationUiParent;

	public Notification MostImportantNotification { get; private set; }

	public void Step() {
		MostImportantNotification = null;
		foreach(Notification notification in Notifications) {
			// Strictly greater, so on a tie the earlier stays; weights 2 and 5 give 5, and an
			// empty array leaves null.
			if(MostImportantNotification == null || notification.Weight > MostImportantNotification.Weight) {
				MostImportantNotification = notification;
			}
		}
	}

	public Notification InstantiateNotification(Notification notification, Transform parent) {
		Notification instance = Instantiate(notification);
		instance.transform.SetParent(parent, false);
		return instance;
	}
}
