using DiggyDog.Gates.SaveLoadData;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiggyDog.Gates
{
    /// <summary>
    /// Keeps the location's gates: hands each new gate its saved record (same number and place),
    /// opens a closed gate on use and takes the dog through an open gate to the open gate of the same
    /// number. The autosave writes every gate (NewSave).
    /// </summary>
    public class GateManager : Singleton<GateManager>, ISaveObjectOnPause
    {
        private List<GateBehaviour> gates = new List<GateBehaviour>();
        private List<GateBehaviour> waitingData = new List<GateBehaviour>();

        protected override void Awake()
        {
            instance = this;
        }

        public void AddGateBehaviour(GateBehaviour gate)
        {
            if (!gates.Contains(gate))
            {
                gates.Add(gate);
                waitingData.Add(gate);
            }
        }

        public void RemoveGateBehaviour(GateBehaviour gate)
        {
            gates.Remove(gate);
            waitingData.Remove(gate);
        }

        /// <summary>
        /// A gate gets its number after it is enabled (GateBehaviour.SetParam), so its record is
        /// looked up at the end of the frame it came in.
        /// </summary>
        private void LateUpdate()
        {
            if (!waitingData.Any())
                return;

            List<DBDataGate> saved = Singleton<DBController>.Instance.GetObjects<DBDataGate>(LevelController.currentLevel).ToList();
            foreach (GateBehaviour gate in waitingData)
            {
                DBDataGate record = saved.FirstOrDefault(d => d.Number == gate.gateNum
                    && Mathf.Approximately(d.positionX, gate.transform.position.x)
                    && Mathf.Approximately(d.positionY, gate.transform.position.y));
                if (record != null)
                {
                    gate.data = record;
                }
            }
            waitingData.Clear();

            foreach (GateBehaviour gate in gates.Where(g => g.isOpen && GetPair(g) != null && GetPair(g).isOpen))
            {
                gate.SetReady();
            }
        }

        public void UseGate(GateBehaviour gate)
        {
            GateBehaviour pair = GetPair(gate);
            if (!gate.isOpen)
            {
                gate.StartOpen();
                gate.SetOpen();
                gate.Save();
                if (pair != null && pair.isOpen)
                {
                    gate.StartReady();
                    pair.StartReady();
                }
                return;
            }

            // Just came out of this gate: the dog must leave it first.
            if (gate.isOut || pair == null || !pair.isOpen)
                return;

            pair.isOut = true;
            DogBehaviour.instance.rigidbody2D.position = pair.transform.position;
        }

        public void NewSave()
        {
            foreach (GateBehaviour gate in gates)
            {
                gate.Save();
            }
        }

        private GateBehaviour GetPair(GateBehaviour gate)
        {
            return gates.FirstOrDefault(g => g != gate && g.gateNum == gate.gateNum);
        }
    }
}
