/*
 * Spawns birds without end. Start runs a coroutine that creates one bird and then waits a random
 * whole 3 to 7 seconds, since the integer Random.Range excludes 8. Each bird gets a random
 * BirdAnimationEntry for its path clip and facing, plus a random animator state from animsBird.
 */
using System.Collections;
using UnityEngine;

public class BirdSpawner : MonoBehaviour
{
    public static BirdSpawner Instance;

    public GameObject bird;
    public RectTransform[] currentBirds;
    public string[] animsBird;

    public Transform underTitleTransform;

    public BirdAnimationEntry[] entries;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        StartCoroutine(SpawnEnumerator());
    }

    IEnumerator SpawnEnumerator()
    {
        while (true)
        {
            SpawnBird();
            yield return new WaitForSeconds(Random.Range(3, 8));
        }
    }

    void SpawnBird()
    {
        GameObject go = Instantiate(bird.gameObject);
        go.transform.SetParent(gameObject.transform);
        // Reparenting keeps world scale by changing local scale, so the prefab's scale is restored
        // before the 0.8 or 1.2 factor below.
        go.transform.localScale = bird.transform.localScale;

	    int i = Random.Range (0, entries.Length);
		go.GetComponent<BirdController> ().SetAnim (entries [i].animFlip,
			entries[i].anim, 
			animsBird [Random.Range (0, animsBird.Length)]);

		if (entries [i].isUnderTitle) 
		{
			go.transform.SetParent (underTitleTransform);
			go.GetComponent<BirdController> ().EnableImageAnim ();
            Vector3 scale = go.transform.localScale;
            scale *= 0.8f;
            go.transform.localScale = scale;
        } 
		else 
		{
            Vector3 scale = go.transform.localScale;
            scale *= 1.2f;
            go.transform.localScale = scale;
        }
    }

    public void SetActiveQuestColliders(bool active)
    {
        return;
    }
}

/// <summary>
/// Inspector row: the clip name, the facing passed as SetAnim's flip, and whether the bird flies
/// under the title at smaller scale.
/// </summary>
[System.Serializable]
public class BirdAnimationEntry
{
    public string anim;
    public bool animFlip;
    public bool isUnderTitle;
}
