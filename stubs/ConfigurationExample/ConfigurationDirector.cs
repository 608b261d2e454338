// Stand-in for the menu's saved configuration (ConfigurationExample.ConfigurationDirector), which
// is not in these files: the player's money, kept in PlayerPrefs.
using UnityEngine;

namespace ConfigurationExample
{
    public static class ConfigurationDirector
    {
        public static readonly PlayerData Player = new PlayerData();
    }

    public class PlayerData
    {
        public int Money
        {
            get { return PlayerPrefs.GetInt("Money"); }
            set { PlayerPrefs.SetInt("Money", value); }
        }
    }
}
