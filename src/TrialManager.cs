/*
 * Decides which dogs get a free trial and when, keyed by dog name and saved per dog in PlayerPrefs
 * as JSON. Init waits until both the database and the dog data are ready, whether at Start or
 * through the OnFinishInitDB and OnFinishInitDogs events. It then rebuilds the trial tables from
 * the trial-capable dogs in the popularity list, restores saved state and may change the chosen
 * dog. Last, it raises OnFinishTrialDogInit. The query methods compare the stored timestamps with
 * UnbiasedTime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ExEvent;
using MiriZa.Utils;
using UnityEngine;

public class TrialManager : EventBehaviour
{
    private const string PLAYERPREFS_PREFIX = "TrialManager_";

    public static TrialManager Instance { get; set; }

    private const int SAVE_DELAY = 60; // 1 min
    /// <summary>
    /// Per-index stagger in minutes used by Init; at 0, every queued dog gets the same availability
    /// time.
    /// </summary>
    private const int TRIAL_DELAY = 0;

    /// <summary>
    /// Minutes that StartTrial adds to now for both timestamps.
    /// </summary>
    private const int TRIAL_TIME = 0;

    private const int BETWEEN_COUNT_LAUNCH_GAME = 4;

    private bool _isInit = false;
    private bool _dbInit = false;
    private bool _dogsInit = false;

    /// <summary>
    /// Per-dog timestamps; a dog with no entry is neither available nor started.
    /// </summary>
    private Dictionary<string, TrialDogInfo> _dogInfo = new Dictionary<string, TrialDogInfo>();

    /// <summary>
    /// Names offered a trial in this run; IsTrialAvailable needs a name to be here and to have a
    /// timestamp.
    /// </summary>
    private List<string> _dogNameTrialAvailable = new List<string>();

    protected override void Awake()
    {
        base.Awake();
        Instance = this;
        DontDestroyOnLoad(this);
    }
    
    private void Start()
    {
        // Handles systems that are already initialised when this object starts, instead of waiting
        // for their events.
        if (Singleton<DBController>.Instance != null && Singleton<DBController>.Instance.IsInit())
        {
            _dbInit = true;

            if (DogsController.IsInit())
            {
                _dogsInit = true;
                Init();
            }
        }
    }

    [ExEventHandler(typeof(ApplicationEvents.OnFinishInitDB))]
    public void OnFinishInitDB(ApplicationEvents.OnFinishInitDB e)
    {
        _dbInit = true;
        
        Init();
    }

    [ExEventHandler(typeof(ApplicationEvents.OnFinishInitDogs))]
    public void OnFinishInitDogs(ApplicationEvents.OnFinishInitDogs e)
    {
        _dogsInit = true;
        
        Init();
    }
    
    private void Init()
    {
        // Whichever of Start or the two events sets the last flag goes on; earlier calls return
        // here. The tables are rebuilt from scratch each time Init gets past this check.
        if (!_dbInit || !_dogsInit) return;

        _dogInfo = new Dictionary<string, TrialDogInfo>();
        _dogNameTrialAvailable = new List<string>();

        var limitedList = DogsController.GetDogLimitPopularity();
        List<DogAnimation> availableDogs = limitedList.FindAll(d => d.IsTrialAvailable());

        long currentVersionForPurchase = DogsController.GetVersionForDog("bingo-tt");
        DogAnimation backupDog = DogsController.GetDogWithName("pitbull-tt");

        bool isBaseDogFound = false;
        if (availableDogs.Count > 0)
        {
            for (int i = 0; i < availableDogs.Count; i++)
            {
                if (i == 0)
                {
                    StartTrial(availableDogs[0].DogName);
                    _dogNameTrialAvailable.Add(availableDogs[0].DogName);
                    Log.Info(GetType(), $"start trial: {availableDogs[0].DogName}");
                }
                else
                {
                    var tempInfo = new TrialDogInfo();
                    _dogNameTrialAvailable.Add(availableDogs[i].DogName);
                    // Dog i, counting from 1, becomes available TRIAL_DELAY*i minutes from now;
                    // for example the third dog gets 2*TRIAL_DELAY.
                    tempInfo.SetNextTimeAvailable(UnbiasedTime.UtcNow().AddMinutes(TRIAL_DELAY * i));
                    _dogInfo.Add(availableDogs[i].DogName, tempInfo);
                    // Only the dog at i == 1 runs this block, because the flag is set at its end.
                    if ( isBaseDogFound == false )
                    {
                        if (Singleton<DogsChoiser>.Instance.CurrentDog.IsAvailableForUse() == false)
                        {
                            MiriZa.Utils.Timer.Schedule(this, 1, () =>
                            {
                                Log.Info(GetType(), $"Change dogs cur: Name - {Singleton<DogsChoiser>.Instance.CurrentDog.DogName}, available {Singleton<DogsChoiser>.Instance.CurrentDog.IsAvailableForUse()} || chose new dog {DogsController.GetDogWithName(availableDogs[0].DogName).DogName} available {DogsController.GetDogWithName(availableDogs[0].DogName).IsAvailableForUse()}");
                                Singleton<DogsChoiser>.Instance.SetCurrentDog(DogsController.GetDogWithName(availableDogs[0].DogName));
                            });
                        }

                        // Falls back to the backup dog only if the current dog is unusable, is not
                        // already the backup and the backup can be purchased.
                        if (Singleton<DogsChoiser>.Instance.CurrentDog.IsAvailableForUse() == false &&
                            Singleton<DogsChoiser>.Instance.CurrentDog.DogName != backupDog.DogName &&
                            backupDog.IsCanPurchase() == true)
                        {
                            Singleton<DogsChoiser>.Instance.SetCurrentDog(backupDog);
                            Log.Info(GetType(),$"backup dog come on");
                        }

                        isBaseDogFound = true;
                    }
                }
            }
            // Logs the gap in minutes between the second and the last dog's availability, which is
            // (n-2)*TRIAL_DELAY for n dogs.
            if (availableDogs.Count > 1)
                Log.Info(GetType(), $"SetTimeBet ({availableDogs[1].DogName} -> {availableDogs[availableDogs.Count-1].DogName}) == {(_dogInfo[availableDogs[availableDogs.Count-1].DogName].GetNextTimeAvailable() - _dogInfo[availableDogs[1].DogName].GetNextTimeAvailable()).TotalMinutes}");
       
        }
        else
        {
            for (int i = 0; i < limitedList.Count; i++)
            {
                Log.Info(GetType(), $"Not available dog popular {limitedList[i].DogName}: version {limitedList[i].DogMinVersion}");
            }
            
            Log.Info(GetType(),$"No trial dogs. Need check in editor 'CheckArrayDogPopularity'");
        }
        
        //update info
        foreach (var item in _dogInfo.ToList())
        {
            // Only dogs already in _dogInfo are restored. The loop reads a ToList snapshot, so
            // writing to the dictionary during the loop is allowed, and UpdateDateTime rebuilds
            // the DateTimes from the loaded longs.
            if (PlayerPrefs.HasKey(PLAYERPREFS_PREFIX + item.Key))
            {
                _dogInfo[item.Key] = JsonUtility.FromJson<TrialDogInfo>(PlayerPrefs.GetString(PLAYERPREFS_PREFIX + item.Key));
                _dogInfo[item.Key].UpdateDateTime();
            }
        }
        
        //block next dog
        for (int i = 0; i < limitedList.Count; i++)
        {
            //máxima versión alcanzada, un poco antes cuando está en los últimos 3 perros
            if (CommonOld.GetCurrentAppVersion() >= limitedList[i].DogMinVersion &&
                limitedList.Count > 3 &&
                isBaseDogFound == false)
            {
                // Reached only when at most one trial dog was found, the list holds more than 3
                // dogs and dog i's minimum version is met. The loop breaks at the first such i.
                // For example, a match at i = 2 with 8 dogs queues dog 5 for one minute from now,
                // if dog 5 has no entry and its version date has passed.
                if (i+3 < limitedList.Count)
                {
                    int index = i+3;
                    if (_dogInfo.ContainsKey(limitedList[index].DogName) == false && UnbiasedTime.UtcNow() > limitedList[index].DogMinVersionDateTime)
                        _dogInfo.Add(limitedList[index].DogName,
                            new TrialDogInfo().SetNextTimeAvailable(UnbiasedTime.UtcNow().AddMinutes(1)));
                }

                
                break;
            }
        }

        SetDogChoiserToTrialDog();
        
        _isInit = true;
        Global.GetExEvents().Raise(new ApplicationEvents.OnFinishTrialDogInit());
        StartCoroutine(Timer());
    }

    private IEnumerator Timer()
    {
        WaitTimerYieldInstruction waiter = new WaitTimerYieldInstruction(SAVE_DELAY);
        while (_isInit)
        {
            waiter.Reset();
            yield return waiter;
        }
    }
    
    
    
    public bool IsTrialAvailable(string dogName)
    {
        if (_dogNameTrialAvailable.Contains(dogName) == false)
            return false;
        
        if (_dogInfo.ContainsKey(dogName) == false)
            return false;
        
        // The check is strictly earlier than now, so an entry left at DateTime.MinValue counts as
        // available.
        return _dogInfo[dogName].GetNextTimeAvailable() < UnbiasedTime.UtcNow();
    }

    public bool IsTrialStarted(string dogName)
    {
        if (_dogInfo.ContainsKey(dogName) == false)
            return false;

        return _dogInfo[dogName].GetEndTimeTrial() > UnbiasedTime.UtcNow();
    }
    
    public bool StartTrial(string dogName)
    {
        if (IsTrialAvailable(dogName) == false)
            return false;

        // Saved at once, so the trial survives restarts, and Init restores it.
        _dogInfo[dogName].SetNextTimeAvailable(UnbiasedTime.UtcNow().AddMinutes(TRIAL_TIME));
        _dogInfo[dogName].SetEndTimeTrial(UnbiasedTime.UtcNow().AddMinutes(TRIAL_TIME));
        PlayerPrefs.SetString(PLAYERPREFS_PREFIX + dogName, JsonUtility.ToJson(_dogInfo[dogName]));
        PlayerPrefs.Save();

        return true;
    }

    private void SetDogChoiserToTrialDog()
    {
        // Steps through GetNextDog from the dog after GetDog(), for up to GetDogs().Count steps.
        // It selects the first dog with an available or running trial that IsAvailableForUse
        // reports as unusable. If no dog qualifies, the current choice is left as it is.
        DogAnimation currentDog = DogsController.GetDog();
        currentDog = DogsController.GetNextDog(false, currentDog);
        
        int forCount = DogsController.GetDogs().Count;
        for (int i = 0; i < forCount; i++)
        {
            if ((IsTrialAvailable(currentDog.DogName) || IsTrialStarted(currentDog.DogName)))
            {
                if (currentDog.IsAvailableForUse() == false)
                {
                    Singleton<DogsChoiser>.Instance.SetCurrentDog(currentDog);
                    break;
                }
                        
            }

            currentDog = DogsController.GetNextDog(false, currentDog);
        }
    }
}
