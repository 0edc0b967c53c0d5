/*
 * After each Update, clamps a RectTransform's local z rotation to between -60 and 60 degrees and
 * sets its height to topBorder whenever it clamps.
 */
using UnityEngine;

public class AngleLimiter : MonoBehaviour
{
    public RectTransform RectTransform = null;
    public float topBorder = 250f;

    // Use this for initialization
    void Start () {
    
    }
	
	// Update is called once per frame
	void LateUpdate ()
	{
	    var rot = RectTransform.localRotation.eulerAngles;
	    // eulerAngles gives z in 0 to 360, so 90 becomes 60, 250 becomes 300, and exactly 180
	    // becomes 60.
	    if (rot.z > 60 && rot.z <= 180)
	    {
	        RectTransform.sizeDelta = new Vector2(RectTransform.sizeDelta.x, topBorder);
	        rot.z = 60;
	    }
        if (rot.z > 180 && rot.z <= 300)
        {
            RectTransform.sizeDelta = new Vector2(RectTransform.sizeDelta.x, topBorder);
            rot.z = 300;
        }

        RectTransform.localRotation = Quaternion.Euler(rot);
    }
}
