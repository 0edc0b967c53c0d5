using Assets.Scripts.DB;

namespace DiggyDog.Gates.SaveLoadData
{
    /// <summary>
    /// Saved state of a gate: its number, place and whether it is open; level is the location it
    /// was saved in.
    /// </summary>
    public class DBDataGate : DBData
    {
        public enum GateClass
        {
            gate
        }

        public GateClass Class;
        public bool IsOpen;
        public int Number;
        public float positionX;
        public float positionY;

        public DBDataGate()
        {
            level = LevelController.currentLevel;
        }
    }
}
