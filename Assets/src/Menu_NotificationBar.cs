/*
 * Runs a top bar that shows a chat-message indicator and slides pop-up notifications in and out
 * one at a time. ShowNotification is static and fills a static queue, so callers can post while no
 * bar is enabled. mInstance points at the enabled bar, which shows the next pop-up when idle, or
 * 0.1 s after OnEnable. A notification with the same title and description is dropped while it is
 * queued or within 30 s of being shown. OnMenusUpdated hides the bar and blocks its input whenever
 * another active menu disallows it or the game is offline.
 */
using DG.Tweening;
using TorlaNex.RocketBoy.Contracts;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles the top bar when the tunnel is active. 
/// The notification bar defaults to the Global chat view, and provides access to friend's messages.
/// 
/// The top bar also notifies the user of pending notifications, e.g. Friend requests and Clan requests
/// </summary>
public class Menu_NotificationBar : Menu
{
    private class Notification
    {
        public string title;
        public string desc;

        /// <summary>
        /// Starts as an empty action, so Invoke needs no null check and ShowNotification can add
        /// the tap handler with +=.
        /// </summary>
        public Action onClick = () => { };

        /// <summary>
        /// Equality compares only title and desc, which is what the duplicate check in
        /// ShowNotification relies on.
        /// </summary>
        public override bool Equals(object obj)
        {
            return (obj as Notification).title == this.title && (obj as Notification).desc == this.desc;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }


    public Button openChatButton;
    public Image newMessageNotification;

    public Transform notificationPopup;
    public Text notificationHeaderText;
    public Text notificationDescText;

    private static Menu_NotificationBar mInstance;

    private static Queue<Notification> queuedNotifications = new Queue<Notification>();
    private static List<Notification> shownNotifications = new List<Notification>();
    private Notification currentNotification = null;

    private Vector3 endPopupPosition;

    protected override void OnEnable()
    {
        base.OnEnable();

        Game.Subscribe(GameEvent.MenuDisplayed, OnMenusUpdated, this);
        Game.Subscribe(GameEvent.MenuClosed, OnMenusUpdated, this);
        Game.Subscribe(GameEvent.ChatMessageReceived, OnChatMessageRecieved, this);
        Game.Subscribe(GameEvent.DisconnectedFromServer, OnDisconnectedFromServerMsg, this);

        newMessageNotification.enabled = false;

        NetService.Instance.GetChatRoom(ChatRoom.globalChatRoom);

        mInstance = this;

        // onEnable happens at the same time as on the UIAnimator, so we should delay for a single frame
        ThreadedDelegate.ExecuteDelayed(0.1f, delegate
        {
            // The resting position is read only after the delay, since every slide is computed
            // from it.
            this.endPopupPosition = notificationPopup.position;
            ShowNextNotification();
        });
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        DOTween.Complete(notificationPopup);
        Game.UnsubscribeAll(this);

        if (mInstance == this)
            mInstance = null;
    }

    private void OnDisconnectedFromServerMsg(GameMessage msg)
    {
        OnMenusUpdated(null);
    }

    private void OnChatMessageRecieved(GameMessage msg)
    {
        newMessageNotification.enabled = true;
    }

    private void OnMenusUpdated(GameMessage msg)
    {
        bool allowInteraction = true;
        foreach (Menu menu in Menu.mMenuInstances)
        {
            // The bar itself and inactive menus don't count; a single active menu with
            // allowNotificationMenu false hides the bar.
            if (menu == this || !menu.isActiveAndEnabled)
                continue;

            if (!menu.allowNotificationMenu)
                allowInteraction = false;
        }

        if (Game.isOffline)
            allowInteraction = false;

        canvasGroup.interactable = allowInteraction;
        canvasGroup.blocksRaycasts = allowInteraction;
        canvasGroup.alpha = (allowInteraction ? 1 : 0);
    }

    private void ShowNextNotification()
    {
        // The pop-up stays hidden when the queue is empty; OnNotificationCompleted comes back here
        // after each notification.
        notificationPopup.gameObject.SetActive(false);

        // Show notifications
        if (queuedNotifications.Count == 0)
            return;

        notificationPopup.gameObject.SetActive(true);

        Notification newNotification = queuedNotifications.Dequeue();
        currentNotification = newNotification;

        // Slides in from 1000 units above the resting spot over 0.5 s, waits 5 s, slides back out
        // over 0.5 s, then shows the next notification.
        Vector3 startPosition = endPopupPosition;
        startPosition.y += 1000;

        notificationPopup.position = startPosition;

        // Kills any running tween on the pop-up so two slides never run at once.
        DOTween.Kill(notificationPopup, false);
        notificationPopup.DOMove(endPopupPosition, 0.5f)
            .SetEase(Ease.OutBack)
            .OnComplete(delegate
            {
                notificationPopup.DOMove(startPosition, 0.5f)
                    .SetDelay(5f)
                    .SetEase(Ease.InBack)
                    .OnComplete(OnNotificationCompleted);
            });

        notificationHeaderText.text = currentNotification.title;
        notificationDescText.text = currentNotification.desc;


        // Allow this notification to be pushed again in the near future
        ThreadedDelegate.ExecuteDelayed(30f, () => shownNotifications.Remove(newNotification));
    }

    public void OnNotificationCompleted()
    {
        currentNotification = null;
        ShowNextNotification();
    }

    public void OnNotificationTapped()
    {
        if (currentNotification != null)
            currentNotification.onClick.Invoke();
    }

    public static void ShowNotification(string title, string description, Action onTap = null)
    {
        Notification notif = new Notification { title = title, desc = description };

        if(onTap != null)
        {
            notif.onClick += onTap;
        }

        // Don't show the same notification again in the near future
        for (int i = 0; i < shownNotifications.Count; i++)
        {
            if (shownNotifications[i].Equals(notif))
                return;
        }

        queuedNotifications.Enqueue(notif);
        shownNotifications.Add(notif);

        // Display starts at once only when a bar is enabled and nothing is on screen; otherwise
        // the notification waits in the queue.
        if (mInstance && mInstance.currentNotification == null)
            mInstance.ShowNextNotification();
    }
}
