using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts.DB;
using DiggyDog.Gates.SaveLoadData;
using LitJson;
using UnityEngine;

/// <summary>
/// The game's database: parameters, achievements, useable items and gates kept as JSON in a file
/// in Application.persistentDataPath; writes are gathered by transactions, and the autosave writes
/// the location's state.
/// </summary>
public class DBController : Singleton<DBController>
{
    public const string DB_FILE_NAME = "db.json";
    private const string GAME_VERSION_KEY = "GameVersion";
    private const float AUTO_SAVE_PERIOD = 30f;

    /// <summary>
    /// The file's content: one list per record type and the last Id given.
    /// </summary>
    private class DBFile
    {
        public int lastId;
        public List<DBParametrData> parametrs = new List<DBParametrData>();
        public List<DBAchievementData> achievements = new List<DBAchievementData>();
        public List<DBDataUseableItem> useableItems = new List<DBDataUseableItem>();
        public List<DBDataGate> gates = new List<DBDataGate>();
    }

    private DBFile db;
    private bool isInit;
    private int transactionDepth;
    private bool changed;
    private List<DBData> deletableList = new List<DBData>();
    private Coroutine autoSave;

    private static string DBPath
    {
        get { return Path.Combine(Application.persistentDataPath, DB_FILE_NAME); }
    }

    /// <summary>
    /// One database lives through scene loads; a copy in a later scene removes itself.
    /// </summary>
    protected override void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Reads the file once (a missing file is an empty database) and raises OnFinishInitDB.
    /// </summary>
    public IEnumerator InitDB()
    {
        if (isInit)
        {
            yield break;
        }
        db = File.Exists(DBPath) ? JsonMapper.ToObject<DBFile>(File.ReadAllText(DBPath)) : new DBFile();
        isInit = true;
        yield return null;
        ApplicationEvents.OnFinishInitDB.Call();
    }

    public bool IsInit()
    {
        return isInit;
    }

    private IList Table(Type type)
    {
        if (type == typeof(DBParametrData))
        {
            return db.parametrs;
        }
        if (type == typeof(DBAchievementData))
        {
            return db.achievements;
        }
        if (type == typeof(DBDataUseableItem))
        {
            return db.useableItems;
        }
        if (type == typeof(DBDataGate))
        {
            return db.gates;
        }
        throw new ArgumentException("No table for " + type);
    }

    public DBParametrData GetParamData(int id, int level)
    {
        return db.parametrs.FirstOrDefault(p => p.id == id && p.level == level);
    }

    public List<T> GetObjects<T>() where T : DBData
    {
        return Table(typeof(T)).Cast<T>().ToList();
    }

    public List<T> GetObjects<T>(int level) where T : DBData
    {
        return Table(typeof(T)).Cast<T>().Where(o => o.level == level).ToList();
    }

    public bool GetObjectsAny<T>() where T : DBData
    {
        return Table(typeof(T)).Count > 0;
    }

    public bool GetObjectsAny<T>(int level) where T : DBData
    {
        return Table(typeof(T)).Cast<T>().Any(o => o.level == level);
    }

    /// <summary>
    /// Adds the record or replaces the stored one it stands for. It is written at once, or at the
    /// end of the open transaction; saveNow writes at once even inside one.
    /// </summary>
    public void AddObject<T>(T obj, bool saveNow) where T : DBData
    {
        IList table = Table(obj.GetType());
        int index = -1;
        for (int i = 0; i < table.Count; i++)
        {
            DBData stored = (DBData)table[i];
            if (stored == obj || obj.IsSameRecord(stored))
            {
                index = i;
                break;
            }
        }
        if (index >= 0)
        {
            obj.Id = ((DBData)table[index]).Id;
            table[index] = obj;
        }
        else
        {
            obj.Id = ++db.lastId;
            table.Add(obj);
        }
        deletableList.Remove(obj);
        changed = true;
        if (saveNow || transactionDepth == 0)
        {
            Write();
        }
    }

    /// <summary>
    /// The record is removed from the database at the next write.
    /// </summary>
    public void AddToDeletableList(DBData obj)
    {
        if (!deletableList.Contains(obj))
        {
            deletableList.Add(obj);
        }
        changed = true;
    }

    public void StartTransaction()
    {
        transactionDepth++;
    }

    /// <summary>
    /// Closes one transaction; the outermost one writes what was added inside.
    /// </summary>
    public void FinishTransaction()
    {
        if (transactionDepth > 0)
        {
            transactionDepth--;
        }
        if (transactionDepth == 0 && changed)
        {
            Write();
        }
    }

    /// <summary>
    /// Closes every open transaction and writes now.
    /// </summary>
    public void FinishTransactionForce()
    {
        transactionDepth = 0;
        Write();
    }

    private void Write()
    {
        foreach (DBData obj in deletableList)
        {
            IList table = Table(obj.GetType());
            for (int i = table.Count - 1; i >= 0; i--)
            {
                if (table[i] == obj || (obj.Id != 0 && ((DBData)table[i]).Id == obj.Id))
                {
                    table.RemoveAt(i);
                }
            }
        }
        deletableList.Clear();
        File.WriteAllText(DBPath, JsonMapper.ToJson(db));
        changed = false;
    }

    /// <summary>
    /// Empties the database and deletes its file; withPlayerPrefs clears PlayerPrefs too (the
    /// stored game version among them). The autosave stops, so nothing is written back.
    /// </summary>
    public void DropDB(bool withPlayerPrefs)
    {
        StopAllCoroutines();
        autoSave = null;
        db = new DBFile();
        deletableList.Clear();
        changed = false;
        if (File.Exists(DBPath))
        {
            File.Delete(DBPath);
        }
        if (withPlayerPrefs)
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
        }
    }

    public static T DeserializeObject<T>(string json)
    {
        return JsonMapper.ToObject<T>(json);
    }

    /// <summary>
    /// The version the save was started with; the current version while none is stored.
    /// </summary>
    public int GetGameVersion()
    {
        return PlayerPrefs.GetInt(GAME_VERSION_KEY, CommonOld.GetCurrentAppVersion());
    }

    public bool IsSetGameVersionPlayerPref()
    {
        return PlayerPrefs.HasKey(GAME_VERSION_KEY);
    }

    /// <summary>
    /// Stores the current version once, as the version this save started with.
    /// </summary>
    public void SaveCurrentVersion()
    {
        if (IsSetGameVersionPlayerPref())
        {
            return;
        }
        PlayerPrefs.SetInt(GAME_VERSION_KEY, CommonOld.GetCurrentAppVersion());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Saves the location's state every AUTO_SAVE_PERIOD seconds, and when the app pauses or quits.
    /// </summary>
    public void StartAutoSave()
    {
        if (autoSave != null)
        {
            StopCoroutine(autoSave);
        }
        autoSave = StartCoroutine(AutoSaveCoroutine());
    }

    private IEnumerator AutoSaveCoroutine()
    {
        while (true)
        {
            yield return new WaitForSecondsRealtime(AUTO_SAVE_PERIOD);
            SaveAll();
        }
    }

    /// <summary>
    /// Saves the location's state now; the autosave goes off until StartAutoSave.
    /// </summary>
    public IEnumerator AutoSaveForce()
    {
        if (autoSave != null)
        {
            StopCoroutine(autoSave);
            autoSave = null;
        }
        SaveAll();
        yield return null;
    }

    /// <summary>
    /// Every object of the location that keeps saved state writes it, in one transaction.
    /// </summary>
    private void SaveAll()
    {
        StartTransaction();
        foreach (ISaveObjectOnPause saveObject in FindObjectsOfType<MonoBehaviour>().OfType<ISaveObjectOnPause>())
        {
            saveObject.NewSave();
        }
        if (AchievementsController.instance != null)
        {
            AchievementsController.instance.Save();
        }
        if (Singleton<LevelController>.Instance != null)
        {
            Singleton<LevelController>.Instance.Save();
        }
        if (Singleton<PortalController>.Instance != null)
        {
            Singleton<PortalController>.Instance.Save();
        }
        InGameAdController.Save();
        FinishTransactionForce();
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause && autoSave != null)
        {
            SaveAll();
        }
    }

    private void OnApplicationQuit()
    {
        if (autoSave != null)
        {
            SaveAll();
        }
    }
}
