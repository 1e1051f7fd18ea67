/*
 * Displays one chat message row. SetInfo stores the message, fills in the sender and body text,
 * and picks a sender colour; ShowName and SetBlocked adjust the row after that. An empty sender id
 * marks a server message, and a sender id equal to the local player's identifier marks the
 * player's own message, which also enables the highlight background.
 */
using UnityEngine;
using UnityEngine.UI;
using TorlaNex.RocketBoy.Contracts;

public class ChatMessageItem : MonoBehaviour
{
    public Text senderText;
    public Text messageText;
    public Button optionsButton;
    public Image selfImageBG;
    public Color selfTextColor;
    public Color otherTextColor;
    public Color serverTextColor;

    [HideInInspector]
    public ChatMessage message;

    public bool showOptions
    {
        get
        {
            // Only messages from other players can show the options button.
            return message.senderId != string.Empty && message.senderId != Game.playerData.playerIdentifier;
        }
    }

    public void SetInfo(ChatMessage message)
    {
        senderText.text     = message.senderDisplayName;
        messageText.text    = message.message;
        this.message        = message;

        var senderColor     = otherTextColor;
        selfImageBG.enabled = false;

        if (message.senderId == string.Empty)
            senderColor = serverTextColor;
        else if (message.senderId == Game.playerData.playerIdentifier)
        {
            senderColor         = selfTextColor;
            selfImageBG.enabled = true;
        }

        optionsButton.gameObject.SetActive(showOptions);
        senderText.color = senderColor;
    }

    public void ShowName(bool show)
    {
        senderText.transform.parent.gameObject.SetActive(show);
        // While the name is hidden, the options button stays hidden even for other players'
        // messages.
        optionsButton.gameObject.SetActive(show && showOptions);
    }

    public void SetBlocked(bool blocked)
    {
        if (blocked)
            messageText.text = "[blocked]";
        else
            messageText.text = message.message;
    }
}
