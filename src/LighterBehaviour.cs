using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A lighter: from the bag it is set where the dog stands and lights its surroundings; its light
/// grows along UseableItemController.LighterCurve and its flames flicker (LightFault). Whether it
/// burns is saved (BoolValue).
/// </summary>
[RequireComponent(typeof(LightFault))]
public class LighterBehaviour : AbstractItem, IBuyAble
{
    public Sprite icon;

    public List<GameObject> fireEffect;

    /// <summary>
    /// The lit area, scaled by the light curve over its first second.
    /// </summary>
    public Transform lightArea;

    private bool lightActive = true;

    public override Sprite GetIcon()
    {
        return icon;
    }

    public override bool ClickFromPanel()
    {
        return Singleton<UseableItemController>.Instance.CreateLighter(gameObject, DogBehaviour.DOG_POS_IN_CURRENT_FRAME, true, null) != null;
    }

    public bool IsLightActive()
    {
        return lightActive;
    }

    public void DisableFire()
    {
        lightActive = false;
        foreach (GameObject fire in fireEffect)
        {
            fire.SetActive(false);
        }
        lightArea.localScale = Vector3.zero;
    }

    /// <summary>
    /// A lighter whose fire is out stays dark.
    /// </summary>
    public void StartLight()
    {
        if (!lightActive)
            return;
        StartCoroutine(LightCoroutine());
        GetComponent<LightFault>().StartFault(this);
    }

    private IEnumerator LightCoroutine()
    {
        AnimationCurve curve = Singleton<UseableItemController>.Instance.LighterCurve;
        float t = 0f;
        while (t < 1f)
        {
            lightArea.localScale = Vector3.one * curve.Evaluate(t);
            t += Time.deltaTime;
            yield return null;
        }
        lightArea.localScale = Vector3.one * curve.Evaluate(1f);
    }

    public void Save()
    {
        data.PositionX = transform.position.x;
        data.PositionY = transform.position.y;
        data.BoolValue = lightActive;
        Singleton<DBController>.Instance.AddObject(data, false);
    }
}
