/*
 * Keeps a TextMesh showing the crystal count from CrystalController: it reads the count on wake
 * and on enable, then follows the controller's change event while enabled.
 */
using UnityEngine;

public class CrystalTextMeshSyncPanel : MonoBehaviour
{

    public TextMesh Text;

    void Awake()
    {
        if (Text == null)
        {
            throw new System.NullReferenceException("Text");
        }
        Text.text = Singleton<CrystalController>.Instance.Crystals.ToString();
    }

    void OnDisable()
    {
        Singleton<CrystalController>.Instance.CrystalCoroutineChanged -= Instance_MoneyCoroutineChanged;
    }

    void OnEnable()
    {
        Singleton<CrystalController>.Instance.CrystalCoroutineChanged += Instance_MoneyCoroutineChanged;
        // Refreshes on each enable, because changes made while the panel was disabled raise no
        // update here.
        Text.text = Singleton<CrystalController>.Instance.Crystals.ToString();
    }

    private void Instance_MoneyCoroutineChanged(object sender, CrystalController.CrystalChangedArgs e)
    {
        Text.text = e.Value;
    }
}
