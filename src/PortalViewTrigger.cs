/*
 * From version 2277 on, when the base check passes and not every part is placed, opening is handed
 * to PortalController.OnTrigger.
 */
using ExEvent;
using UnityEngine;
using UnityEngine.EventSystems;

public class PortalViewTrigger : WorldButtonTrigger
{
	protected override bool CanOpen()
	{
        return base.CanOpen() && !Singleton<PortalController>.Instance.AllPartsCollected() 
            && !(Singleton<DBController>.Instance.GetGameVersion() < 2277);
	}

	protected override void Open()
	{
		Singleton<PortalController>.Instance.OnTrigger();
	}
}
