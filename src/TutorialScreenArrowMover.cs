/*
 * Moves a tutorial arrow between its start position and a hole position, depending on whether the
 * dog is at height 1 or below. Start records the start position. An arrow placed below zero counts
 * as underground; this flips which side uses the hole position and lowers that position by one.
 * Each switch tells the screen arrow to skip its next update.
 */
using UnityEngine;

public class TutorialScreenArrowMover : MonoBehaviour {

    public Vector3 holePosition;

    [SerializeField]
    private bool _hideOnGround;

    private bool undergroundArrow;

    private GameObject childObject;
    private Vector3 startPosition;
    private bool startPosActive = true;

    private void Start()
    {
        undergroundArrow = (transform.position.y < 0);
        childObject = transform.GetChild(0).gameObject;
        startPosition = transform.position;
        if(undergroundArrow) holePosition.y -= 1;
    }

    void OnEnable()
    {
        // Running Update at once on enable places the arrow correctly before the first frame is
        // drawn. The first enable comes before Start has read the start spot; the first Update
        // places it then.
        if (childObject != null)
            Update();
    }

    void Update()
    {

        // Once SetHolePos has hidden the child, the arrow is left where it is.
        if(childObject != null && !childObject.activeSelf)
        {
            return;
        }
        
        if(DogBehaviour.DOG_POS_IN_CURRENT_FRAME.y <= 1)
        {
            if (!undergroundArrow)
            {
                SetHolePos();
            }
            else
            {
                SetStartPos();
            }
        }
        else 
        {
            if (undergroundArrow)
            {
                SetHolePos();
            }
            else
            {
                SetStartPos();
            }
        }
    }

    private void SetStartPos()
    {
        // startPosActive makes each setter act only when the side changes, not on every frame.
        if(startPosActive) return;
        transform.position = startPosition;
        
        startPosActive = true;

        InterfaceController.instance.screenArrow.selfImage.enabled = false;
        
        InterfaceController.instance.screenArrow.SkipNextUpdate();
    }
    
    private void SetHolePos()
    {
        if(!startPosActive) return;
        
        
        // With _hideOnGround set, the child is hidden and the screen arrow is shown instead, so
        // Update stops moving this arrow.
        if (_hideOnGround)
        {
            childObject.SetActive(false);
            InterfaceController.instance.screenArrow.gameObject.SetActive(true);
        }
        
        transform.position = holePosition;
        startPosActive = false;

        InterfaceController.instance.screenArrow.SkipNextUpdate();
    }
    
}
