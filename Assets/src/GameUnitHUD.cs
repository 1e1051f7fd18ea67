/*
 * A world-space unit HUD that renders through the menu canvas camera and spawns recycled
 * quick-chat popups as its children, each showing the sprite cached for a message type.
 */
using UnityEngine;

[RequireComponent(typeof(LookAtTarget))]
[RequireComponent(typeof(WorldCanvasSizer))]
public class GameUnitHUD : MonoBehaviour
{
	public GameObject chatMsgPrefab;

	void Awake()
	{
		GetComponent<Canvas>().worldCamera = Menu.canvasCamera;
	}

	public void ShowChatMessage(QuickChatMsgData.QuickChatMsgType msgType)
	{
		var msg = QuickChatMsgData.GetCached(msgType);

		GameObject go = Recycler.Instantiate(chatMsgPrefab);
		go.transform.SetParent(transform, false);
		go.GetComponent<QuickChatMsgPopup>().Fire(msg.sprite);
	}
}
