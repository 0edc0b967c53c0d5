/*
 * Keeps a label showing the crystal count. The count is written on Awake and on each enable. While
 * the panel is enabled, it listens to the controller's change event and writes the value that
 * event carries.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CrystalMeshSyncPanel : MonoBehaviour
{
    public Text Text;

    private void Awake()
    {
        if (Text == null) throw new System.NullReferenceException("Text");
        Text.text = Singleton<CrystalController>.Instance.Crystals.ToString();
    }

    void OnDisable()
    {
        Singleton<CrystalController>.Instance.CrystalCoroutineChanged -= Instance_MoneyCoroutineChanged;
    }

    void OnEnable()
    {
        Singleton<CrystalController>.Instance.CrystalCoroutineChanged += Instance_MoneyCoroutineChanged;
        Text.text = Singleton<CrystalController>.Instance.Crystals.ToString();
    }

    private void Instance_MoneyCoroutineChanged(object sender, CrystalController.CrystalChangedArgs e)
    {
        Text.text = e.Value;
    }
}
