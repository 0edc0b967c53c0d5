/*
 * Represents a map gate that keeps its number and open state in step with a saved DBDataGate
 * record. OnEnable and OnDestroy register and unregister the gate with GateManager, and UseGate
 * hands the gate to that manager. Loaded data comes in through the data setter or SetData, which
 * reapply the number and, when the record is open, the open look. Save copies the current state
 * and position back out and passes the record to DBController. Spawn creates a fresh gate from the
 * current level's prefab and configures it from key-value spawn parameters, while trigger
 * callbacks from a PlayerController collider track whether the player stands in the gate.
 */
using DiggyDog.Gates.SaveLoadData;
using System.Collections.Generic;
using UnityEngine;

namespace DiggyDog.Gates
{
    public class GateBehaviour : ICanBeInTemplate, IGuidObject
    {
        /// <summary>
        /// Persisted record; null until it is assigned through data or SetData, or created on the
        /// first Save.
        /// </summary>
        private DBDataGate                      _data;
        private GuidForObject                   guidForObject;

        #region fields
        public int                              gateNum;
        private bool                            _inTrigger;

        [HideInInspector]
        public bool                             isOut;

        public SpriteRenderer                   gateCloseObject;

        public SpriteRenderer                   gateIndicatorClose;

        private ProgressBarController           _progressBar;

        #region propperty
        public DBDataGate data
        {
            get
            {
                return _data;
            }

            // Assigning stores the record and applies it at once, so the gate number and open look
            // follow the new record.
            set
            {
                _data = value;
                SetData(_data);
            }
        }

        public GuidForObject GuidForObject
        {
            get
            {
                // The GuidForObject component is looked up once and cached for later calls.
                if (guidForObject == null)
                {
                    guidForObject = this.GetComponent<GuidForObject>();
                }
                return guidForObject;
            }
        }

        public System.Guid ItemGUID { get { return GuidForObject.ItemGUID; } }

        public string ItemGUIDString { get { return GuidForObject.ItemGUIDString; } }

        public bool isOpen { get; set; }
        #endregion


        #endregion
        #region methods
        private void OnEnable()
        {
            Singleton<GateManager>.Instance.AddGateBehaviour(this);
        }

        private void OnDestroy()
        {
            // Exceptions from the manager during removal are swallowed so destruction carries on.
            try
            {
                Singleton<GateManager>.Instance.RemoveGateBehaviour(this);
            }
            catch
            {
                //ignore
            }
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            // Only colliders carrying a PlayerController count; other objects entering the trigger
            // are ignored.
            PlayerController player = collision.GetComponent<PlayerController>();
            if (player != null)
            {
                PlayerEnter();
            }
        }

        private void OnTriggerExit2D(Collider2D collision)
        {
            PlayerController player = collision.GetComponent<PlayerController>();
            if (player != null)
            {
                PlayerExit();
            }
        }

        private void PlayerEnter()
        {
            _inTrigger = true;
            if (Singleton<SleepController>.Instance.IsSleeping)
                return;
        }

        private void PlayerExit()
        {
            // Leaving the trigger also clears isOut.
            isOut = false;
            _inTrigger = false;
        }

        public void UseGate()
        {
            Singleton<GateManager>.Instance.UseGate(this);
        }

        #region Спавн
        public override void Spawn(float posX, float posY, List<KeyValuePairSer> spawnParam = null)
        {
            // Clears the map zone at the spawn point before the gate is placed there.
            MapController.Instance.ExplodeZone(0, new Vector2(posX, posY), false, false, null, false, false, false, true);
            // The new gate is a copy of the current level's gate prefab, not of this instance,
            // which only acts as the spawner.
            GameObject gate = Instantiate(LevelController.currentMainLevelData.graphicPack.gatePrefab.gameObject, new Vector3(posX, posY, 0), Quaternion.identity);
            gate.SetActive(true);
            gate.transform.SetParent(Singleton<Map>.Instance.transform);
            gate.GetComponent<GateBehaviour>().SetParam(spawnParam);
            // Names the object after its position text followed by the gate number.
            gate.name = gate.transform.position.ToString() + " " + gate.GetComponent<GateBehaviour>().gateNum;
        }

        public void SetParam(List<KeyValuePairSer> spawnParam)
        {
            foreach (KeyValuePairSer keyValue in spawnParam)
            {
                switch (keyValue.key)
                {
                    // Only the "number" key is read and other keys are ignored; int.Parse throws
                    // on a value that is not an integer.
                    case "number":
                        gateNum = int.Parse(keyValue.value);
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion

        public void SetOpen()
        {
            isOpen = true;
            // Alpha 0 hides the closed-gate sprite while leaving the object in place.
            gateCloseObject.color = new Color(1, 1, 1, 0);
        }

        public void SetReady()
        {
            // Hides the closed indicator only; isOpen stays unchanged.
            gateIndicatorClose.color = new Color(1, 1, 1, 0);
        }

        public void StartOpen()
        {
            // Plays a named clip on the Animation component; this does not set isOpen, which only
            // SetOpen does.
            GetComponent<Animation>().Play("GateOpen");
        }

        public void StartReady()
        {
            GetComponent<Animation>().Play("GateReady");
        }

        public void Save()
        {
            if(_data == null)
            {
                // The first Save of a gate that never received data creates its record.
                _data = new DBDataGate();
            }
            _data.Class = DBDataGate.GateClass.gate;
            _data.IsOpen = isOpen;
            _data.Number = gateNum;
            _data.positionX = transform.position.x;
            _data.positionY = transform.position.y;
            // Each save rewrites every field from the live object, so the record reflects the
            // current position and state.
            Singleton<DBController>.Instance.AddObject<DBDataGate>(_data, false);
        }

        public void SetData(DBDataGate data)
        {
            _data = data;
            gateNum = _data.Number;

            // An open record switches the gate to its open look, while a closed one leaves the
            // current look as it is.
            if (_data.IsOpen)
            {
                SetOpen();
            }
        }
        #endregion
    }
}
