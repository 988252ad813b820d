/*
 * Draws a Connect button that sends a connect message to this object's components, and logs the
 * connection events it receives.
 */
using UnityEngine;
using System;

[Serializable]
public class JSUseExample : MonoBehaviour
{
	public virtual void  OnGUI()
	{		
		if (GUI.Button(new Rect(10, 70, 200, 70), "Connect")) gameObject.SendMessage("ConnectToPlaySertivce");
	}
	public virtual void  PlayerConnectd()
	{
		Debug.Log("Player Connected Event received");
	}
	public virtual void  PlayerDisconected()
	{
		Debug.Log("Player Disconected Event received");
	}
}
