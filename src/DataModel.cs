/*
 * Holds plain data with no logic. MotoModel and SceneModel carry values parsed from the XML
 * config, PlayerModel is the record GameData stores as JSON under the Player key, and RankModel
 * pairs a rank and score with a player name and a flag.
 */
using UnityEngine;

public class MotoModel
{
    public int unlockCoins { get; set; }
    public float scoreBonus { get; set; }
    public float coinsBonus { get; set; }
}

public class PlayerModel
{
    public string name { get; set; }
    public double score { get; set; }
    public int bestSocre { get; set; }
    public int coins { get; set; }
    public int totalCoins { get; set; }
    public int playerLevel { get; set; }
    public int playerExp { get; set; }
    public int playerTotalExp { get; set; }
    /// <summary>
    /// The unlock lists are kept as plain strings, and this class does not set their format.
    /// </summary>
    public string unlockMoto { get; set; }
    public string unlockScene { get; set; }
}

public class RankModel
{
    public int rank { get; set; }
    public string playerName { get; set; }
    public int score { get; set; }
    public bool isPlayer { get; set; }
}

public class SceneModel
{
    public string name { get; set; }
    public int unlockLv { get; set; }
}
