using System;
using Firebase.Database;
using UnityEngine;

/// <summary>
/// The player's record in the online database, under users/&lt;uuid&gt;; the path "" is the whole record.
/// On sign-in it loads the newer of that record and the local copy kept on quit, or makes a new player; where the
/// record online was saved after the local copy and holds another game, the player chooses (ChooseDataPlayDialog).
/// </summary>
public class DataBaseControl : SingletonMono<DataBaseControl>
{
    public string uuid;
    private DatabaseReference userReference;

    public void Init(string _uuid)
    {
        uuid = _uuid;
        userReference = UserReference(uuid);
        PlayerData serverData = ReadServerData(uuid);
        PlayerData localData = LoadLocalData();
        if (serverData == null)
        {
            if (localData != null)
            {
                SingletonMono<DataController>.instance.SetData(localData);
            }
            else
            {
                WriteNewPlayer(uuid);
            }
        }
        else if (localData != null && serverData.versionData > localData.versionData && !SameData(localData, serverData))
        {
            DialogManager.Show(DialogIndex.ChooseDataPlayDialog, new ChooseDataPlayDialogParams(uuid));
        }
        else
        {
            LoadOldData(uuid);
        }
    }

    public void WriteNewPlayer(string _uuid)
    {
        userReference = UserReference(_uuid);
        // The tutorial has a new player throw a bomb (THROWBOMB): it starts with bombs owned and equipped.
        PlayerData player = new PlayerData();
        player.inventory.itemsInventory.lsItem.Add(new ItemData { id = 1, level_damage = 1, amount = 3 });
        player.info.itemsInfo.lsItemCurrent.Add(new ItemData { id = 1, level_damage = 1, amount = 3 });
        SingletonMono<DataController>.instance.SetData(player);
    }

    /// <summary>Plays on with the newer of the server's record and the local copy.</summary>
    public void LoadOldData(string _uuid)
    {
        userReference = UserReference(_uuid);
        PlayerData serverData = ReadServerData(_uuid);
        PlayerData localData = LoadLocalData();
        PlayerData data = serverData == null || (localData != null && localData.versionData > serverData.versionData) ? localData : serverData;
        SingletonMono<DataController>.instance.SetData(data);
    }

    public void OnUpdateUserObject(string path, object value, Action<bool, DataSnapshot> callback)
    {
        DatabaseReference reference = path == string.Empty ? userReference : userReference.Child(path);
        reference.SetRawJsonValue(JsonUtility.ToJson(value));
        callback(true, reference.GetValue());
    }

    public void OnUpdateUserValue<T>(string path, T value, Action<bool, DataSnapshot> callback)
    {
        DatabaseReference reference = userReference.Child(path);
        reference.SetValue(value);
        callback(true, reference.GetValue());
    }

    private DatabaseReference UserReference(string _uuid)
    {
        return FirebaseDatabase.DefaultInstance.RootReference.Child(URLConfig.USERS).Child(_uuid);
    }

    private PlayerData ReadServerData(string _uuid)
    {
        DataSnapshot snapshot = UserReference(_uuid).GetValue();
        return snapshot.Exists ? JsonUtility.FromJson<PlayerData>(snapshot.GetRawJsonValue()) : null;
    }

    /// <summary>The copy that DataController saves with ES2 when the game quits.</summary>
    private PlayerData LoadLocalData()
    {
        string key = "playerlocal?encrypt=true&password=" + SystemInfo.deviceUniqueIdentifier;
        return ES2.Exists(key) ? JsonUtility.FromJson<PlayerData>(ES2.Load<string>(key)) : null;
    }

    private static bool SameData(PlayerData a, PlayerData b)
    {
        long versionA = a.versionData, versionB = b.versionData;
        a.versionData = b.versionData = 0;
        bool same = JsonUtility.ToJson(a) == JsonUtility.ToJson(b);
        a.versionData = versionA;
        b.versionData = versionB;
        return same;
    }
}
