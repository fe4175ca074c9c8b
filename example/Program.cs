/*
 * Runs the plugin outside the game. It calls the private Awake by reflection and gives the local
 * player the profession named by the first argument, if one is given. It then shows each trader's
 * hover text and interaction, unloads the plugin and visits one trader again.
 */
using System;
using System.Reflection;
using ImmersiveTrader.Components;
using ValhallaTraderBridge;
using ValheimProfessions;

var plugin = new ValhallaTraderBridgePlugin();
void Call(string name) => typeof(ValhallaTraderBridgePlugin).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(plugin, null);
void Visit(dynamic trader)
{
    Console.WriteLine(trader.GetHoverText());
    Console.WriteLine($"Interact: {trader.Interact(Player.m_localPlayer, false, false)}\n");
}

Call("Awake");
Player.m_localPlayer = new Player();
if (args.Length > 0)
    ProfessionManager.Active[Player.m_localPlayer] = args[0];
Visit(new TraderNpc());
Visit(new TraderNoticeBoard());
Visit(new TraderCaravan());
Call("OnDestroy");
Visit(new TraderNpc());
