/*
 * Keeps players who have an active profession from using trader NPCs, notice boards and caravans.
 * When the plugin loads, it applies all the Harmony patch classes in this assembly. Each Interact
 * prefix asks PlayerHasProfession about the interacting player; on a match it shows a refusal
 * message and cancels the original call. Each GetHoverText postfix runs the same check against the
 * local player and adds a red refusal line to the hover text.
 */
using System;
using BepInEx;
using HarmonyLib;
using ImmersiveTrader.Components;
using UnityEngine;
using ValheimProfessions;

namespace ValhallaTraderBridge
{
    [BepInPlugin("hu.valhalla.valheim.traderbridge", "Valhalla Trader Profession Bridge", "1.0.0")]
    [BepInDependency("com.hypnogoogic.immersivetrader", BepInDependency.DependencyFlags.SoftDependency)]
    [BepInDependency("Aeres.Professions", BepInDependency.DependencyFlags.SoftDependency)]
    [BepInDependency("hu.valhalla.valheim.adminmenu", BepInDependency.DependencyFlags.SoftDependency)]
    public class ValhallaTraderBridgePlugin : BaseUnityPlugin
    {
        /// <summary>
        /// Kept so OnDestroy can remove the patches applied under this plugin's Harmony id.
        /// </summary>
        private Harmony harmony;

        private void Awake()
        {
            Logger.LogInfo("Valhalla Trader Profession Bridge betöltve! Szakma ellenőrzés aktív.");

            harmony = new Harmony("hu.valhalla.valheim.traderbridge");
            try
            {
                // Any exception thrown while patching is logged with its message only, and the
                // plugin stays loaded.
                harmony.PatchAll();
                Logger.LogInfo("Valhalla Trader Profession Bridge Harmony patch-ek sikeresen alkalmazva.");
            }
            catch (Exception ex)
            {
                Logger.LogError("Hiba a patch-ek alkalmazásakor: " + ex.Message);
            }
        }

        private void OnDestroy()
        {
            try
            {
                // The null-conditional covers the case where Awake never created the instance.
                // Errors during unpatching are swallowed so that shutdown carries on.
                harmony?.UnpatchSelf();
            }
            catch { }
        }

        /// <summary>
        /// Returns true only when ProfessionManager.GetActive returns a non-null value. A null
        /// player, or any exception from that call, gives false, so the player is allowed to trade.
        /// </summary>
        public static bool PlayerHasProfession(Player player)
        {
            if (player == null)
                return false;

            try
            {
                // Az Aeres.Professions API szerint a ProfessionManager kezeli az aktív szakmát
                return ProfessionManager.GetActive(player) != null;
            }
            catch
            {
                return false;
            }
        }

        public static void NotifyProfessionBlock(Player player)
        {
            if (player == null) return;
            // Shown in the centre of the blocked player's screen.
            player.Message(MessageHud.MessageType.Center,
                "A kalmár nem áll szóba veled:\n<color=#EAA63B>'Te már mesterséget tanultál egy céhnél!\nCsak a szakma nélküli vándorokkal üzletelünk!'</color>", 0, null);
        }
    }

    [HarmonyPatch(typeof(TraderNpc), "Interact")]
    public static class Patch_TraderNpc_Interact
    {
        /// <summary>
        /// Returning false skips the original Interact, and the caller receives the false written
        /// to __result. Returning true runs the original unchanged. Any Humanoid that is not a
        /// Player always passes through.
        /// </summary>
        public static bool Prefix(Humanoid user, ref bool __result)
        {
            if (user is Player player && ValhallaTraderBridgePlugin.PlayerHasProfession(player))
            {
                ValhallaTraderBridgePlugin.NotifyProfessionBlock(player);
                __result = false;
                return false;
            }
            return true;
        }
    }

    [HarmonyPatch(typeof(TraderNoticeBoard), "Interact")]
    public static class Patch_TraderNoticeBoard_Interact
    {
        /// <summary>
        /// Same rule as the TraderNpc prefix, applied to the notice board.
        /// </summary>
        public static bool Prefix(Humanoid user, ref bool __result)
        {
            if (user is Player player && ValhallaTraderBridgePlugin.PlayerHasProfession(player))
            {
                ValhallaTraderBridgePlugin.NotifyProfessionBlock(player);
                __result = false;
                return false;
            }
            return true;
        }
    }

    [HarmonyPatch(typeof(TraderCaravan), "Interact")]
    public static class Patch_TraderCaravan_Interact
    {
        /// <summary>
        /// Same rule as the TraderNpc prefix, applied to the caravan.
        /// </summary>
        public static bool Prefix(Humanoid user, ref bool __result)
        {
            if (user is Player player && ValhallaTraderBridgePlugin.PlayerHasProfession(player))
            {
                ValhallaTraderBridgePlugin.NotifyProfessionBlock(player);
                __result = false;
                return false;
            }
            return true;
        }
    }

    [HarmonyPatch(typeof(TraderNpc), "GetHoverText")]
    public static class Patch_TraderNpc_GetHoverText
    {
        /// <summary>
        /// Checks Player.m_localPlayer because this postfix receives no user. The profession lookup
        /// runs again on every hover-text request.
        /// </summary>
        public static void Postfix(ref string __result)
        {
            if (Player.m_localPlayer != null && ValhallaTraderBridgePlugin.PlayerHasProfession(Player.m_localPlayer))
            {
                __result = __result + "\n<color=#FF6666>[Mesterséggel rendelkezel - A kalmár elutasít]</color>";
            }
        }
    }

    [HarmonyPatch(typeof(TraderNoticeBoard), "GetHoverText")]
    public static class Patch_TraderNoticeBoard_GetHoverText
    {
        /// <summary>
        /// Same check as the TraderNpc postfix, with wording for the notice board.
        /// </summary>
        public static void Postfix(ref string __result)
        {
            if (Player.m_localPlayer != null && ValhallaTraderBridgePlugin.PlayerHasProfession(Player.m_localPlayer))
            {
                __result = __result + "\n<color=#FF6666>[Mesterséggel rendelkezel - A hirdetőtábla elutasít]</color>";
            }
        }
    }

    [HarmonyPatch(typeof(TraderCaravan), "GetHoverText")]
    public static class Patch_TraderCaravan_GetHoverText
    {
        /// <summary>
        /// Same check as the TraderNpc postfix, with wording for the caravan.
        /// </summary>
        public static void Postfix(ref string __result)
        {
            if (Player.m_localPlayer != null && ValhallaTraderBridgePlugin.PlayerHasProfession(Player.m_localPlayer))
            {
                __result = __result + "\n<color=#FF6666>[Mesterséggel rendelkezel - A karaván elutasít]</color>";
            }
        }
    }
}
