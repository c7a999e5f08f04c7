/*
 * Stores per-user, per-home settings in PlayerPrefs and drives a subclass's Load and Save from the
 * Unity lifecycle. Start loads once, and pausing, disabling and quitting each save. Subclasses
 * extend InternalLoad and InternalSave to add their own keys around the abstract Load and Save.
 * Every key gets the dashboard user id and the home name as a prefix before it reaches
 * PlayerPrefs.
 */
using UnityEngine;

public abstract class BasePersistentData : MonoBehaviour {
    public string UserName {
        get {
            return External.DashboardCurrentUserId();
        }
    }

    public virtual void Awake() {
    }
    public virtual void Start() {
        InternalLoad();
    }

    public abstract string GetHomeName();

    protected virtual void InternalSave() {
        Save();
    }
    protected abstract void Save();

    protected virtual void InternalLoad() {
        Load();
    }
    protected abstract void Load();

    /// <summary>
    /// Scenes with the same home name share keys. For user "u1", home "ger" and key "tentCover",
    /// the stored key is "u1gertentCover".
    /// </summary>
    private string Prefix {
        get {
            return UserName + GetHomeName();
        }
    }

    /// <summary>
    /// The callback runs only when the key exists, so on a first run the caller's field keeps its
    /// default.
    /// </summary>
    public void GetFloat(string key, System.Action<float> callback) {
        key = Prefix + key;
        if (PlayerPrefs.HasKey(key)) {
            callback(PlayerPrefs.GetFloat(key));
        }
    }
    public void SetFloat(string key, float value) {
        key = Prefix + key;
        PlayerPrefs.SetFloat(key, value);
    }

    public void GetInt(string key, System.Action<int> callback) {
        key = Prefix + key;
        if (PlayerPrefs.HasKey(key)) {
            callback(PlayerPrefs.GetInt(key));
        }
    }
    public void SetInt(string key, int value) {
        key = Prefix + key;
        PlayerPrefs.SetInt(key, value);
    }

    public void GetString(string key, System.Action<string> callback) {
        key = Prefix + key;
        if (PlayerPrefs.HasKey(key)) {
            callback(PlayerPrefs.GetString(key));
        }
    }
    public void SetString(string key, string value) {
        key = Prefix + key;
        PlayerPrefs.SetString(key, value);
    }

    /// <summary>
    /// Booleans are stored as 1 or 0, and any other stored int reads back as false.
    /// </summary>
    public void GetBool(string key, System.Action<bool> callback) {
        key = Prefix + key;
        if (PlayerPrefs.HasKey(key)) {
            var val = PlayerPrefs.GetInt(key) == 1;
            callback(val);
        }
    }
    public void SetBool(string key, bool value) {
        key = Prefix + key;
        var val = value ? 1 : 0;
        PlayerPrefs.SetInt(key, val);
    }

    protected void OnApplicationPause() {
        InternalSave();
    }
    public void OnDisable() {
        InternalSave();
    }
    protected void OnApplicationQuit() {
        InternalSave();
    }
}
