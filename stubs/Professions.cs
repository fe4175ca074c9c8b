// Stand-in for the Aeres.Professions mod's ProfessionManager.
using System.Collections.Generic;

namespace ValheimProfessions
{
    public static class ProfessionManager
    {
        public static readonly Dictionary<Player, string> Active = new Dictionary<Player, string>();

        public static string GetActive(Player player) => Active.TryGetValue(player, out var profession) ? profession : null;
    }
}
