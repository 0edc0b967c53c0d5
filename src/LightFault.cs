/*
 * Makes a lighter's fire flicker. While the light is active, every 1.5 to 2.5 seconds one random
 * fire-effect sprite fades out and back in, taking 0.4 seconds each way.
 */
using UnityEngine;
using System.Collections;

public class LightFault : MonoBehaviour {
    LighterBehaviour LightBehaviour;

    public void StartFault(LighterBehaviour lighterBehaviour) {
        LightBehaviour = lighterBehaviour;
        StartCoroutine(FaultEnumerator());
    }

    IEnumerator FaultEnumerator() {
        while (LightBehaviour.IsLightActive()) {
            yield return new WaitForSeconds(Random.Range(1.5f, 2.5f));
            var render = LightBehaviour.fireEffect[Random.Range(0, LightBehaviour.fireEffect.Count)].GetComponent<SpriteRenderer>();
            float t = 0f;
            const float time = 0.4f;
            while ( t < 1f) {
                // t grows by frame time divided by 0.4, so each fade lasts about 0.4 seconds at
                // any frame rate. For example, 0.2 seconds into the fade-out, t is 0.5 and alpha
                // is 0.5.
                t += Time.deltaTime / time;
                var c = render.color;
                c.a = Mathf.Lerp(1f, 0f, t);
                render.color = c;
                yield return null;
            }

            t = 0f;
            while ( t < 1f) {
                t += Time.deltaTime / time;
                var c = render.color;
                c.a = Mathf.Lerp(0f, 1f, t);
                render.color = c;
                yield return null;
            }

            yield return null;
        }
        yield break;
    }
}
