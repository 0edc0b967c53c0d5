/*
 * Pools GameBird objects and, in an endless loop, spawns one at once and then another every 5 to
 * 15 seconds. GetBird reuses an inactive bird or instantiates a new child. SpawnBird activates the
 * bird, then randomizes its direction, wave shape, animation and depth.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameBirdsSpawner : MonoBehaviour
{
    #region fields
    public GameBird birdPrefab;

    public string[] birdsAnim;
    public bool[] birdsBool;

    List<GameBird> birds = new List<GameBird>();

    #endregion
    #region methods
    private void Awake()
    {
        StartCoroutine(SpawnEnumerator());
    }

    IEnumerator SpawnEnumerator()
    {
        while (true)
        {
            SpawnBird();
            // Float Random.Range, so the wait can be any value from 5 to 15 seconds.
            yield return new WaitForSeconds(Random.Range(5f, 15f));
        }
    }
    GameBird GetBird()
    {
        GameBird bird = birds.FirstOrDefault(b => !b.gameObject.activeSelf);
        if (bird != null)
            return bird;
        bird = Instantiate(birdPrefab.gameObject).GetComponent<GameBird>();
        bird.transform.SetParent(transform);
        birds.Add(bird);
        return bird;
    }
    void SpawnBird()
    {
        GameBird bird = GetBird();
        bird.SetAnimator();

        bird.gameObject.SetActive(true);
        // Integer Random.Range excludes its maximum, so each of these is a coin flip between 0 and
        // 1.
        bird.cosMove = Random.Range(0, 2) == 0;
        bird.negativeMove = Random.Range(0, 2) == 0;

        int animIndex = Random.Range(0, birdsAnim.Length);

        // birdsBool is read with the same index as birdsAnim, so it needs at least as many
        // entries.
        bird.isBird = birdsBool[animIndex];

        bird.animator.Play(birdsAnim[animIndex]);

        // Starts at the edge it moves away from: x 0 when moving right, x 60 when moving left.
        bird.transform.position = (bird.negativeMove ? new Vector3(0, birdPrefab.yOfsset) : new Vector3(60, birdPrefab.yOfsset));
        // Half the birds go to the background layer at half the foreground scale.
        if (Random.Range(0,2) == 0)
        {
            bird.SpriteRenderer.sortingLayerName = "Background";
            bird.SpriteRenderer.sortingOrder = 6;
            bird.transform.localScale = new Vector2(bird.negativeMove ? -0.0025f : 0.0025f, 0.0025f);
        }
        else
        {
            bird.SpriteRenderer.sortingLayerName = birdPrefab.SpriteRenderer.sortingLayerName;
            bird.SpriteRenderer.sortingOrder = birdPrefab.SpriteRenderer.sortingOrder;
            bird.transform.localScale = new Vector2(bird.negativeMove ? -0.005f : 0.005f, 0.005f);

            if (animIndex == 1 || animIndex == 3)
            {
                // Animations 1 and 3 shrink further in the foreground, for example 0.005 / 1.5 ≈
                // 0.0033.
                bird.transform.localScale /= 1.5f;
            }
        }
    }
    #endregion
}
