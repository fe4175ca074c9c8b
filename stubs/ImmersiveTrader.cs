// Stand-in for the Immersive Trader mod's three traders.
using System;
using UnityEngine;

namespace ImmersiveTrader.Components
{
    public class TraderNpc : MonoBehaviour
    {
        public bool Interact(Humanoid user, bool hold, bool alt)
        {
            Console.WriteLine("Trader: store opened");
            return true;
        }

        public string GetHoverText() => "Trader\n[E] Trade";
    }

    public class TraderNoticeBoard : MonoBehaviour
    {
        public bool Interact(Humanoid user, bool hold, bool alt)
        {
            Console.WriteLine("Notice board: notices opened");
            return true;
        }

        public string GetHoverText() => "Notice board\n[E] Read notices";
    }

    public class TraderCaravan : MonoBehaviour
    {
        public bool Interact(Humanoid user, bool hold, bool alt)
        {
            Console.WriteLine("Caravan: store opened");
            return true;
        }

        public string GetHoverText() => "Caravan\n[E] Trade";
    }
}
