// Stand-in for the Rewired input plug-in: one player per gamepad, whose buttons and stick the host
// sets.
using System.Collections.Generic;

namespace Rewired
{
    public static class ReInput
    {
        public static PlayerManager players { get; } = new PlayerManager();
    }

    public class PlayerManager
    {
        private readonly Dictionary<int, Player> players = new Dictionary<int, Player>();

        public Player GetPlayer(int id)
        {
            if (!players.TryGetValue(id, out Player player))
            {
                player = players[id] = new Player();
            }
            return player;
        }

        internal void BeginFrame()
        {
            foreach (Player player in players.Values)
            {
                player.BeginFrame();
            }
        }
    }

    public class Player
    {
        private readonly HashSet<string> pressed = new HashSet<string>();
        private readonly HashSet<string> down = new HashSet<string>();
        private readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>True during the one frame after the host pressed the button.</summary>
        public bool GetButtonDown(string action) => down.Contains(action);

        /// <summary>The value the host last set.</summary>
        public float GetAxis(string action) => axes.TryGetValue(action, out float value) ? value : 0;

        public void Press(string action) => pressed.Add(action);

        public void SetAxis(string action, float value) => axes[action] = value;

        internal void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }
    }
}
