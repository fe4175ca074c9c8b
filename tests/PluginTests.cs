using System;
using System.IO;
using System.Linq;
using System.Reflection;
using HarmonyLib;
using ImmersiveTrader.Components;
using ValhallaTraderBridge;
using ValheimProfessions;
using Xunit;

public class PluginTests : IDisposable
{
    private readonly ValhallaTraderBridgePlugin plugin = new ValhallaTraderBridgePlugin();
    private readonly StringWriter output = new StringWriter();
    private readonly Player player = new Player();
    /// <summary>
    /// Pairs each trader with the line its own Interact prints and the word in its hover warning.
    /// The traders are dynamic because the three types share no base class with these methods.
    /// </summary>
    private readonly (dynamic Trader, string Work, string Word)[] traders =
    {
        (new TraderNpc(), "Trader: store opened", "kalmár"),
        (new TraderNoticeBoard(), "Notice board: notices opened", "hirdetőtábla"),
        (new TraderCaravan(), "Caravan: store opened", "karaván"),
    };

    public PluginTests()
    {
        Console.SetOut(output);
        ProfessionManager.Active.Clear();
        Player.m_localPlayer = player;
        Call("Awake");
    }

    /// <summary>
    /// Unpatches so that the next test's Awake starts with no trader patches.
    /// </summary>
    public void Dispose() => Call("OnDestroy");

    private void Call(string name) => typeof(ValhallaTraderBridgePlugin).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(plugin, null);

    [Fact]
    public void LoadAppliesTheSixTraderPatches()
    {
        Assert.Contains("patch-ek sikeresen alkalmazva", output.ToString());
        // Harmony's list covers every patched method in the process, so the filter keeps the six
        // methods of the three traders: Interact and GetHoverText on each.
        Assert.Equal(6, Harmony.GetAllPatchedMethods().Count(m => m.DeclaringType.Namespace == "ImmersiveTrader.Components"));
    }

    [Fact]
    public void TradersRefuseAPlayerWithAProfessionAndServeOneWithout()
    {
        foreach (var (trader, work, _) in traders)
        {
            Assert.True(trader.Interact(player, false, false));
            Assert.Contains(work, output.ToString());
            ProfessionManager.Active[player] = "Kovács";
            // The first call's work line is still in the buffer, so it is cleared before
            // DoesNotContain checks the refused call.
            output.GetStringBuilder().Clear();
            Assert.False(trader.Interact(player, false, false));
            Assert.DoesNotContain(work, output.ToString());
            Assert.Contains("[Center] A kalmár nem áll szóba veled", output.ToString());
            ProfessionManager.Active.Clear();
        }
    }

    [Fact]
    public void HoverTextGainsEachTradersWarningForAPlayerWithAProfession()
    {
        foreach (var (trader, _, word) in traders)
        {
            string plain = trader.GetHoverText();
            Assert.DoesNotContain("<color", plain);
            ProfessionManager.Active[player] = "Kovács";
            // For example, TraderNpc's plain "Trader\n[E] Trade" gains
            // "\n<color=#FF6666>[Mesterséggel rendelkezel - A kalmár elutasít]</color>".
            Assert.Equal(plain + $"\n<color=#FF6666>[Mesterséggel rendelkezel - A {word} elutasít]</color>", trader.GetHoverText());
            ProfessionManager.Active.Clear();
        }
    }

    [Fact]
    public void UnloadServesAPlayerWithAProfessionAgain()
    {
        ProfessionManager.Active[player] = "Kovács";
        // Unloads before the loop, so the profession set above should neither block interaction
        // nor add the warning.
        Call("OnDestroy");
        foreach (var (trader, _, _) in traders)
        {
            Assert.True(trader.Interact(player, false, false));
            Assert.DoesNotContain("<color", trader.GetHoverText());
        }
    }

    [Fact]
    public void NonPlayersAndMissingPlayersPassThrough()
    {
        ProfessionManager.Active[player] = "Kovács";
        Assert.True(new TraderNpc().Interact(new Humanoid(), false, false));
        // The profession stays set for the player, but with no local player the hover text must
        // stay plain.
        Player.m_localPlayer = null;
        Assert.DoesNotContain("<color", new TraderNpc().GetHoverText());
        Assert.False(ValhallaTraderBridgePlugin.PlayerHasProfession(null));
        // Cleared so that Assert.Empty sees only what the null call writes.
        output.GetStringBuilder().Clear();
        ValhallaTraderBridgePlugin.NotifyProfessionBlock(null);
        Assert.Empty(output.ToString());
    }
}
