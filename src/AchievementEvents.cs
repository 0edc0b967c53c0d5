/*
 * Achievement events on the ExEvent bus. Each is a sealed BaseEvent whose static Call builds an
 * instance and sends it through InternalCall to methods marked with a matching ExEventHandler
 * attribute. Gameplay reports progress with OnProgressAdd or OnProgressAddWithItem, which stages
 * receive and filter by condition type. Stages answer with OnCompleteAchievementStage or
 * OnChangeAchievementStageData, which AchievementsController uses to queue saves and report
 * completion. OnGetAwardAchievementStage makes the controller grant the award and replace the
 * stage, which is announced by OnStartNewStage. The window refreshes its panels on that event and
 * on OnCloseAwardWindow.
 */
using ExEvent;
using UnityEngine;

public class AchievementEvents
{
    public sealed class OnProgressAdd : BaseEvent
    {
        public AchievementConditionTypes type { get; private set; }
        /// <summary>
        /// Amount to add, or the new value when the achievement sets progress instead of adding.
        /// </summary>
        public float value { get; private set; }

        public OnProgressAdd(AchievementConditionTypes type, float value)
        {
            this.type = type;
            this.value = value;
        }

        public static void Call(AchievementConditionTypes type, float value)
        {
            InternalCall(new OnProgressAdd(type, value));
        }
    }

    public sealed class OnProgressAddWithItem : BaseEvent
    {
        public AchievementConditionTypes type { get; private set; }
        /// <summary>
        /// Compared with the condition's item; each matching event counts as one unit of progress.
        /// </summary>
        public AbstractItem item { get; private set; }

        public OnProgressAddWithItem(AchievementConditionTypes type, AbstractItem item)
        {
            this.type = type;
            this.item = item;
        }

        /// <summary>
        /// Logs the type and item on every call before dispatching.
        /// </summary>
        public static void Call(AchievementConditionTypes type, AbstractItem item)
        {
            MonoBehaviour.print("Call add progress " + type + " " + item);
            InternalCall(new OnProgressAddWithItem(type, item));
        }
    }

    public sealed class OnCompleteAchievementStage : BaseEvent
    {
        public AchievementStage stage { get; private set; }

        public OnCompleteAchievementStage(AchievementStage stage)
        {
            this.stage = stage;
        }

        public static void Call(AchievementStage stage)
        {
            InternalCall(new OnCompleteAchievementStage(stage));
        }
    }

    public sealed class OnChangeAchievementStageData : BaseEvent
    {
        public AchievementStage stage { get; private set; }

        public OnChangeAchievementStageData(AchievementStage stage)
        {
            this.stage = stage;
        }

        public static void Call(AchievementStage stage)
        {
            InternalCall(new OnChangeAchievementStageData(stage));
        }
    }

    /// <summary>
    /// Handled by the controller, which opens the award window for the stage.
    /// </summary>
    public sealed class OnClickGetAwardForAchievementStage : BaseEvent
    {
        public AchievementStage stage { get; private set; }

        public OnClickGetAwardForAchievementStage(AchievementStage stage)
        {
            this.stage = stage;
        }

        public static void Call(AchievementStage stage)
        {
            InternalCall(new OnClickGetAwardForAchievementStage(stage));
        }
    }

    /// <summary>
    /// The controller grants the award only if the stage is COMPLETED when this arrives.
    /// </summary>
    public sealed class OnGetAwardAchievementStage : BaseEvent
    {
        public AchievementStage stage { get; private set; }

        public OnGetAwardAchievementStage(AchievementStage stage)
        {
            this.stage = stage;
        }

        public static void Call(AchievementStage stage)
        {
            InternalCall(new OnGetAwardAchievementStage(stage));
        }
    }

    public sealed class OnStartNewStage : BaseEvent
    {
        public AchievementStage stage { get; private set; }

        public OnStartNewStage(AchievementStage stage)
        {
            this.stage = stage;
        }

        public static void Call(AchievementStage stage)
        {
            InternalCall(new OnStartNewStage(stage));
        }
    }

    public sealed class OnCloseAwardWindow : BaseEvent
    {
        public AchievementData achievement { get; private set; }

        public OnCloseAwardWindow(AchievementData achievement)
        {
            this.achievement = achievement;
        }

        public static void Call(AchievementData achievement)
        {
            InternalCall(new OnCloseAwardWindow(achievement));
        }
    }
}
