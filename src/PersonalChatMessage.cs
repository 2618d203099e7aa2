/*
 * Holds one private chat message's sender, text and ownership flag with its bubble UI; Destroy
 * removes the bubble and container once, with the cleared bubble reference acting as the guard.
 */
using System;
using UnityEngine;

public class PersonalChatMessage
{
	public bool ownMessage;

	public string playerName;

	public int roleId;

	public string message;

	public UIListItemContainer messageContainer;

	public Bubble messageBubble;

	public GameObject bubblePrefabInst;

	public int deviceModel;

	public void Destroy()
	{
		if (this.bubblePrefabInst != null)
		{
			UnityEngine.Object.Destroy(this.bubblePrefabInst);
			UnityEngine.Object.Destroy(this.messageContainer.gameObject);
			this.bubblePrefabInst = null;
		}
	}
}
