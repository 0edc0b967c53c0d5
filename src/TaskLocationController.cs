using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ExEvent;

/// <summary>
/// The current location's tasks, one at a time, in list order: a task is STARTED until its stage
/// completes (CurrentTaskComplete), COMPLETED until its award is claimed, then the next one starts;
/// NONE when none is left. Per main location, database parameter 6000 keeps the task's index
/// (IntValue) and whether it is completed (BoolValue).
/// </summary>
public class TaskLocationController : Singleton<TaskLocationController>
{
    private const int PARAM_ID = 6000;

    public List<TaskLocationQuestData> tasks = new List<TaskLocationQuestData>();

    private static readonly TaskLocationQuestData noTask = new TaskLocationQuestData();

    private DBParametrData data;
    private int loadedLevel;
    private MethodInfo awardHandler;

    public TaskLocationController()
    {
        instance = this;
    }

    protected override void Awake()
    {
        base.Awake();
        awardHandler = GetType().GetMethod("OnGetAward");
        EventDispatcher.Instance.RegisterMessageHandler(typeof(AchievementEvents.OnGetAwardAchievementStage), false, this, awardHandler);
    }

    private void OnDestroy()
    {
        if (!EventDispatcher.IsDestroyed)
        {
            EventDispatcher.Instance.UnregisterMessageHandler(typeof(AchievementEvents.OnGetAwardAchievementStage), this, awardHandler);
        }
    }

    private List<TaskLocationQuestData> LocationTasks
    {
        get { return tasks.Where(task => task.location == LevelController.currentMainLevel).ToList(); }
    }

    private DBParametrData Data
    {
        get
        {
            if (data == null || loadedLevel != LevelController.currentMainLevel)
            {
                loadedLevel = LevelController.currentMainLevel;
                data = Singleton<DBController>.Instance.GetParamData(PARAM_ID, loadedLevel) ?? new DBParametrData(PARAM_ID, loadedLevel);
            }
            return data;
        }
    }

    public TaskLocationQuestData GetCurrentTaskQuestData()
    {
        List<TaskLocationQuestData> locationTasks = LocationTasks;
        return Data.IntValue < locationTasks.Count ? locationTasks[Data.IntValue] : noTask;
    }

    public TaskLocationState GetStateOfCurrentTask()
    {
        if (Data.IntValue >= LocationTasks.Count)
        {
            return TaskLocationState.NONE;
        }
        return Data.BoolValue ? TaskLocationState.COMPLETED : TaskLocationState.STARTED;
    }

    public void CurrentTaskComplete()
    {
        if (GetStateOfCurrentTask() != TaskLocationState.STARTED)
        {
            return;
        }
        Data.BoolValue = true;
        Singleton<DBController>.Instance.AddObject(Data, false);
    }

    public void OnGetAward(AchievementEvents.OnGetAwardAchievementStage e)
    {
        TaskLocationQuestData task = GetCurrentTaskQuestData();
        // Compared by achievement and index: the claimed stage may already have left the live list.
        if (GetStateOfCurrentTask() != TaskLocationState.COMPLETED || e.stage == null || task.achievement != e.stage.achievementData || task.stageIndex != e.stage.indexInAchievement)
        {
            return;
        }
        Data.IntValue++;
        Data.BoolValue = false;
        Singleton<DBController>.Instance.AddObject(Data, false);
    }
}
