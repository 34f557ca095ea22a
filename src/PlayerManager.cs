using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Keeps the player profiles in PlayerPrefs: the list of names, the name used last and each
/// player's data, all written through UnitySerializer as Base64 strings.
/// </summary>
public class PlayerManager : MonoBehaviour {

    private const string PREVIEWS_KEY = "PlayerPreviews";
    private const string LAST_PLAYER_KEY = "LastPlayer";
    private const string PLAYER_KEY_PREFIX = "Player_";

    private static PlayerManager instance;

    [SerializeThis]
    private List<PlayerPreview> playerPreviews = new List<PlayerPreview>();
    private string lastPlayer = string.Empty;
    private Player player;
    private byte[] blankPlayer;

    public static PlayerManager Instance {
        get {
            return instance;
        }
    }

    private void Awake () {
        if (instance == null) {
            instance = this;
        } else {
            Debug.LogWarning("Only one instance of PlayerManager is acceptable!");
        }

        if (PlayerPrefs.HasKey(PREVIEWS_KEY)) {
            UnitySerializer.DeserializeInto(Convert.FromBase64String(PlayerPrefs.GetString(PREVIEWS_KEY)), this);
        }
        lastPlayer = PlayerPrefs.GetString(LAST_PLAYER_KEY, string.Empty);
    }

    private void OnDestroy () {
        instance = null;
    }

    /// <summary>
    /// Set by Player.Start; the last player's saved data is loaded into the new player object. Its
    /// state before that is kept, so a new player starts from it rather than from the one loaded.
    /// </summary>
    public Player Player {
        get {
            return player;
        }
        set {
            player = value;
            blankPlayer = UnitySerializer.Serialize(player);
            if (LastPlayerExists) {
                LoadPlayer(lastPlayer);
            }
        }
    }

    public string LastPlayer {
        get {
            return lastPlayer;
        }
    }

    public bool LastPlayerExists {
        get {
            return FindPreview(lastPlayer) != null;
        }
    }

    public List<PlayerPreview> PlayerPreviews {
        get {
            return playerPreviews;
        }
    }

    /// <summary>
    /// A name that is already taken gets a fresh player under the same entry.
    /// </summary>
    public void CreateNewPlayer (string name) {
        UnitySerializer.DeserializeInto(blankPlayer, Player);
        Player.MakeNewPlayer(name);
        if (FindPreview(name) == null) {
            playerPreviews.Add(PlayerPreview.FromName(name));
            SavePreviews();
        }
        SetLastPlayer(name);
        SaveCurrentPlayer();
    }

    public void SetCurrentPlayer (string name) {
        SetLastPlayer(name);
        LoadPlayer(name);
    }

    /// <summary>
    /// The current player cannot be deleted.
    /// </summary>
    public bool DeletePlayer (string name) {
        PlayerPreview preview = FindPreview(name);
        if (preview == null || name.Equals(lastPlayer)) {
            return false;
        }

        playerPreviews.Remove(preview);
        SavePreviews();
        PlayerPrefs.DeleteKey(PLAYER_KEY_PREFIX + name);
        PlayerPrefs.Save();
        return true;
    }

    public void SaveCurrentPlayer () {
        PlayerPrefs.SetString(PLAYER_KEY_PREFIX + Player.Name, Convert.ToBase64String(UnitySerializer.Serialize(Player)));
        PlayerPrefs.Save();
    }

    private void LoadPlayer (string name) {
        UnitySerializer.DeserializeInto(Convert.FromBase64String(PlayerPrefs.GetString(PLAYER_KEY_PREFIX + name)), Player);
    }

    private void SetLastPlayer (string name) {
        lastPlayer = name;
        PlayerPrefs.SetString(LAST_PLAYER_KEY, lastPlayer);
        PlayerPrefs.Save();
    }

    private void SavePreviews () {
        PlayerPrefs.SetString(PREVIEWS_KEY, Convert.ToBase64String(UnitySerializer.Serialize(this)));
    }

    private PlayerPreview FindPreview (string name) {
        if (string.IsNullOrEmpty(name)) {
            return null;
        }
        foreach (PlayerPreview preview in playerPreviews) {
            if (preview.Name.Equals(name)) {
                return preview;
            }
        }
        return null;
    }
}
