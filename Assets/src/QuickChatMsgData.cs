/*
 * Defines an asset that pairs a quick-chat message type with its sprite. GetCached loads every
 * such asset from the Resources folder "QuickChatMsgs" on first use and caches them by type.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

[CreateAssetMenu(menuName = "RBCustom/QuickChatMsg")]
public class QuickChatMsgData : ScriptableObject
{
	public enum QuickChatMsgType
	{
		GoodJob,
		ComeHere,
		NeedHeal,
		WillSynergy,
		OK,
	}

	private static Dictionary<QuickChatMsgType, QuickChatMsgData> all;

	public Sprite sprite;
	public QuickChatMsgType msg;

	public static QuickChatMsgData GetCached(QuickChatMsgType msg)
	{
		if (all == null)
		{
			// Keys are compared by equality and hashed by their int value.
			all = new Dictionary<QuickChatMsgType, QuickChatMsgData>(Comparers.Create((QuickChatMsgType x, QuickChatMsgType y) => x == y,
				(QuickChatMsgType x) => (int) x));

			QuickChatMsgData[] qcData = Resources.LoadAll<QuickChatMsgData>("QuickChatMsgs");
			for (int i = 0; i < qcData.Length; i++)
			{
				// Add throws if two assets share a type, and the lookup below throws if no asset
				// has the requested type.
				all.Add(qcData[i].msg, qcData[i]);
			}
		}
		return all[msg];
	}
}
