/*
 * Owns the live AchievementStage objects and their saved records. On application load it restores
 * stages from DBAchievementData records, or creates first stages for every achievement when no
 * records exist, and then resends completed stages to the social platform once. Stage events queue
 * stages in saveStagesInNextTime, which Save writes into the records keyed by achievement Guid.
 * Taking an award marks the stage AWARDED and, unless it was the last condition, replaces it with
 * a new stage for the next condition.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SmartLocalization;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class AchievementsController : ExEvent.EventBehaviour
{
    public string path;
    public static AchievementsController instance = null;
    public AchievementWindow windowInfo;
    public QuestAwardWindow windowAward;
    public GameObject sticker;
    /// <summary>
    /// Current stage of each achievement; awarded final stages stay here as AWARDED.
    /// </summary>
    List<AchievementStage> stages = new List<AchievementStage>();

    /// <summary>
    /// Save records keyed by achievement Guid; Save looks them up, so each queued stage's
    /// achievement needs an entry.
    /// </summary>
    Dictionary<string, DBAchievementData> achievementsData = new Dictionary<string, DBAchievementData>();

    private bool wasLoaded = false;

    public List<AchievementData> achievements = new List<AchievementData>();

    private List<AchievementStage> saveStagesInNextTime = new List<AchievementStage>(); 

    public AchievementsController()
    {
        instance = this;
    }

    protected override void Awake()
    {
        if (LevelController.ISTutorialStarted())
        {
            return;
        }
        base.Awake();
    }

    [ExEvent.ExEventHandler(typeof(ApplicationEvents.OnLoad))]
    public void OnLoad(ApplicationEvents.OnLoad e)
    {
        Load();
        // Must be set before Checkachievements, which does nothing until loading has happened.
        wasLoaded = true;
        

        Checkachievements();
        
    }

    void Callback(bool b)
    {
        Debug.LogError("Callback achievement " + b);
    }

    /// <summary>
    /// Creates a stage at index 0 and a zeroed record for every achievement and queues each stage,
    /// so the first Save writes them all.
    /// </summary>
    void FirstInit()
    {
        foreach (var achievement in achievements)
        {
            saveStagesInNextTime.Add(CreateAchievementStage(achievement, 0));
            achievementsData.Add(achievement.Guid, new DBAchievementData()
            {
                progress = 0,
                achievementGuid = achievement.Guid,
                level = 0,
                status = AchievementStageStatus.IN_PROGRESS,
                currentStageIndex = 0
            });
        }
    }

    AchievementStage CreateAchievementStage(AchievementData ach, int index)
    {
        var stage = new GameObject().AddComponent<AchievementStage>();
        stage.transform.SetParent(transform);
        stage.Init(ach, index);
        stages.Add(stage);
        return stage;
    }

    AchievementStage CreateAchievementStage(AchievementData ach, int index, float progress, AchievementStageStatus completed)
    {
        AchievementStage stage = null;
        stage = new GameObject().AddComponent<AchievementStage>();
        stage.Init(ach, index, progress, completed);
        stage.transform.SetParent(transform);
        stages.Add(stage);
        return stage;
    }

    void Load()
    {
        // Stages come only from saved records, each matched to its AchievementData by Guid.
        if (Singleton<DBController>.Instance.GetObjectsAny<DBAchievementData>())
        {
            var datas = Singleton<DBController>.Instance.GetObjects<DBAchievementData>();
            foreach (var data in datas)
            {
                var achievementData = achievements.FirstOrDefault(data1 => data1.Guid == data.achievementGuid);
                CreateAchievementStage(achievementData, data.currentStageIndex, data.progress, data.status);
                achievementsData.Add(data.achievementGuid, data);
            }
            CheckCompletedSticker();
        }
        else
        {
            FirstInit();
        }
    }

    public void Checkachievements()
    {
        // Runs once per process: it needs the social platform ready and the data loaded, and the
        // static flag then blocks later calls.
        if(GameCenterController.socialInited && wasLoaded && !achievementsLoaded)
        {
            Social.LoadAchievements(SendCompletedAchievementsToGameCenter);
            achievementsLoaded = true;
        }
    }

    void SendCompletedAchievementsToGameCenter(IAchievement[] achievements)
    {
        StartCoroutine(AndroidAchievementsResend(achievements));
    }


    void AndroidAchievementsResend()
    {
    }

    static bool achievementsLoaded = false;

    /// <summary>
    /// For each stage, reports every earlier condition, and the current one if it is no longer in
    /// progress, whose AndroidID the platform has not marked completed. It waits a frame after each
    /// report and after every fifth stage (j 0, 5, 10 and so on).
    /// </summary>
    IEnumerator AndroidAchievementsResend(IAchievement[] achievements)
    {
        for (int j = 0; j < stages.Count; j++)
        {
            // Stages before the current one are done; the current one also counts if it is no
            // longer in progress. At index 2 in progress, stages 0 and 1 are resent; completed,
            // stages 0 to 2.
            int stagesIterartions = (stages[j].status == AchievementStageStatus.IN_PROGRESS ? stages[j].indexInAchievement : stages[j].indexInAchievement + 1);
            for (int i = 0; i < stagesIterartions; i++)
            {
                // A stage the service does not list yet is sent too.
                IAchievement reported = achievements.FirstOrDefault(data => data.id.Equals(stages[j].achievementData.conditions[i].AndroidID));
                bool canSend = reported == null || !reported.completed;
                if (canSend)
                {
                    GameCenterController.ReportAchievement(stages[j].achievementData.conditions[i].AndroidID, Callback);
                    yield return null;
                }
            }
            if (j % 5 == 0) yield return null;
        }
    }

    /// <summary>
    /// The two characters before the last one of a platform id give numberInGameCenter and the last
    /// character gives the stage index, so an id ending in 121 means achievement 12, stage 1. The
    /// current stage is reported when it is past that index, or at it and no longer in progress.
    /// Any exception is logged and ends the loop.
    /// </summary>
    void IosAchievementsResend(IAchievement[] achievements)
    {
        try
        {
            var uncompletedAchievements = achievements.Where((achievement) => !achievement.completed);
            foreach (var achievement in uncompletedAchievements)
            {
                string s = achievement.id;
                int achNum = int.Parse(s.Substring(s.Length - 3, 2));
                int stageNum = int.Parse(s.Substring(s.Length - 1, 1));

                AchievementStage currentStage = stages.FirstOrDefault(stage => stage.achievementData.numberInGameCenter == achNum);

                if (currentStage.indexInAchievement == stageNum && currentStage.status != AchievementStageStatus.IN_PROGRESS)
                {
                    GameCenterController.ReportAchievement(currentStage, Callback);
                }
                else if (currentStage.indexInAchievement > stageNum)
                {
                    GameCenterController.ReportAchievement(currentStage, Callback);
                }

            }
        }
        catch (System.Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    /// <summary>
    /// Copies progress, status and stage index of each queued stage into its record, hands the
    /// record to DBController, then clears the queue.
    /// </summary>
    public void Save()
    {
        DBAchievementData data = null;
        foreach (AchievementStage stage in saveStagesInNextTime)
        {
            data = achievementsData[stage.achievementData.Guid];
            data.progress = stage.progress;
            data.status = stage.status;
            data.currentStageIndex = stage.indexInAchievement;
            Singleton<DBController>.Instance.AddObject(data, false);
        }
        saveStagesInNextTime.Clear();
    }

    public List<AchievementStage> GetStages()
    {
        return stages;
    }

    public void ShowWindow()
    {
        windowInfo.Show();
    }

    [ExEvent.ExEventHandler(typeof(AchievementEvents.OnChangeAchievementStageData))]
    public void OnChangeStage(AchievementEvents.OnChangeAchievementStageData e)
    {
        // The queue holds no duplicates, so a stage is written once per Save.
        if (!saveStagesInNextTime.Contains(e.stage))
        {
            saveStagesInNextTime.Add(e.stage);
        }
    }

    [ExEvent.ExEventHandler(typeof(AchievementEvents.OnCompleteAchievementStage))]
    public void OnCompleteAchievement(AchievementEvents.OnCompleteAchievementStage e)
    {
        // The sticker is updated before the task check, so this runs for every completed stage.
        CheckCompletedSticker();
        if (Singleton<DBController>.Instance.GetGameVersion() >= 2284)
        {
            // From game version 2284 on, completion counts only for the stage linked to the
            // started current task, and that task is then marked complete.
            if (Singleton<TaskLocationController>.Instance.GetCurrentTaskQuestData().AchievementStageLink != e.stage || Singleton<TaskLocationController>.Instance.GetStateOfCurrentTask() != TaskLocationState.STARTED)
            {
                return;
            }
        }

        if (Singleton<DBController>.Instance.GetGameVersion() >= 2284)
        {
            Singleton<TaskLocationController>.Instance.CurrentTaskComplete();
        }

		GameCenterController.ReportAchievement(e.stage, Callback);

        if (!saveStagesInNextTime.Contains(e.stage))
        {
            saveStagesInNextTime.Add(e.stage);
        }
    }

    [ExEvent.ExEventHandler(typeof(AchievementEvents.OnClickGetAwardForAchievementStage))]
    public void OnClickGetAwardItem(AchievementEvents.OnClickGetAwardForAchievementStage e)
    {
        windowAward.Show(e.stage);
    }

    [ExEvent.ExEventHandler(typeof(AchievementEvents.OnGetAwardAchievementStage))]
    public void OnClickGetAwardItem(AchievementEvents.OnGetAwardAchievementStage e)
    {
        // Stages that are not COMPLETED are ignored, so a second award request does nothing.
        if (e.stage != null && e.stage.status == AchievementStageStatus.COMPLETED)
        {
            // Items are granted at the grandma character's position; without that character no
            // items are given, but the stage is still marked AWARDED.
            if (GrandmaCharacterController.Instance != null)
            {
                Vector2 pos = GrandmaCharacterController.Instance.transform.position;
                foreach (var itemLink in e.stage.award)
                {
                    itemLink.item.OnGetByRoll(itemLink.countSize, true, pos);
                }
            }

            e.stage.status = AchievementStageStatus.AWARDED;
            if (!saveStagesInNextTime.Contains(e.stage))
            {
                saveStagesInNextTime.Add(e.stage);
            }

			// Last condition: the stage stays in the list as AWARDED. Example: with 3 conditions,
			// index 2 ends here, while index 0 or 1 moves on.
			if (e.stage.indexInAchievement + 1 == e.stage.achievementData.conditions.Length)
			{
                if(!HaveCompletedAchievements())
                    sticker.SetActive(false);
                return;
			}

			// The old stage leaves the queue, and OnChangeAchievementStageData then queues the new
			// one, so the shared record gets the next index.
			stages.Remove(e.stage);
			if (saveStagesInNextTime.Contains(e.stage))
			{
				saveStagesInNextTime.Remove(e.stage);
			}
			AchievementStage newStage = CreateAchievementStage(e.stage.achievementData, e.stage.indexInAchievement + 1);
			AchievementEvents.OnStartNewStage.Call(newStage);
			AchievementEvents.OnChangeAchievementStageData.Call(newStage);
            CheckCompletedSticker();

			// The carried progress goes as an event to every stage of that type; the old stage,
			// now AWARDED, ignores it.
			if (e.stage.achievementData.conditions[e.stage.indexInAchievement+1].CanGetPreviousProgress)
			{
				AchievementEvents.OnProgressAdd.Call(newStage.type,e.stage.progress);
			}
            Object.Destroy(e.stage.gameObject);
        }

    }

    void CheckCompletedSticker()
    {
        // From game version 2284 on, the sticker is left untouched.
        if (Singleton<DBController>.Instance.GetGameVersion() >= 2284)
            return;
        sticker.SetActive(HaveCompletedAchievements());
    }

    /// <summary>
    /// Counts only COMPLETED stages; AWARDED ones no longer show the sticker.
    /// </summary>
    public bool HaveCompletedAchievements()
    {
        return stages.Any(stage => stage.status == AchievementStageStatus.COMPLETED);
    }

}
