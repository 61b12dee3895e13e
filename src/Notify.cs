/*
 * On Start, cancels any notification with NotificationID and picks a Russian or English title and
 * text from the system language. PrepareNotification then builds the notification with sound,
 * vibration, red lights and LargeIcon, and it is passed to NotificationManager.ShowNotification.
 */
using UnityEngine;

public class Notify : MonoBehaviour
{
	public Texture2D LargeIcon;
	public const int NotificationID = 2;
	private string _contentTitle;
	private string _contentText;
	private int _number = 1;
	private bool _sticky = false;

	// Use this for initialization
	void Start ()
	{
		NotificationManager.Cancel(NotificationID);
				
		if(Application.systemLanguage == SystemLanguage.Russian)
		{
			_contentTitle = "Кря, Кря!";
			
			_contentText = "Скорее лопни меня!!!";
		}
		else
		{
			_contentTitle = "Quack, quack!";
			
			_contentText = "Burst me, if you can!!!";
		}

		Notification notification = PrepareNotification();
		
		// The first delay argument is 1000*60*60*24 = 86,400,000, one day in milliseconds.
		NotificationManager.ShowNotification(NotificationID, notification, 1000L * 60 * 60 * 24, 80000000L);
	}
	
	private Notification PrepareNotification()
	{
		Notification notification = new Notification(string.Empty, _contentTitle, _contentText);

		if(Application.systemLanguage == SystemLanguage.Russian)
		{
			notification.SetContentInfo("Кря Кря!");
		}
		else
		{
			notification.SetContentInfo("Quack quack!");
		}

		notification.EnableSound(true);
		notification.SetVibrate(new [] { 200L, 100L, 100L, 200L, 200L, 100L });
		notification.SetLights(new Color32(255, 0, 0, 255), 500, 500);
		
		notification.SetLargeIcon(LargeIcon);
		
		// _number starts at 1, so SetNumber runs only once _number exceeds 1.
		if (_number > 1)
		{
			notification.SetNumber(_number);
		}
		notification.SetSticky(_sticky);
		
		return notification;
	}
}
