// Stand-in for Valheim's Humanoid, Player and MessageHud.
using System;
using UnityEngine;

public class Humanoid : MonoBehaviour { }

public class Player : Humanoid
{
    public static Player m_localPlayer;

    /// <summary>
    /// Only prints to the console, while Valheim shows the message on the HUD.
    /// </summary>
    public void Message(MessageHud.MessageType type, string msg, int amount = 0, Sprite icon = null) => Console.WriteLine($"[{type}] {msg}");
}

public class MessageHud
{
    public enum MessageType { Center }
}
