/*
 * Portal button that hands opening to PortalController.OnTrigger. A static instance set in Awake
 * exposes whether it has fired.
 */
using UnityEngine;

public class PortalTrigger : WorldButtonTrigger
{
	private static PortalTrigger instance;

	protected override void Awake()
	{
		base.Awake();
		instance = this;
	}

	public static bool Triggered
	{
		get
		{
			return instance.wasTriggered;
		}
	}

	protected override bool CanOpen()
	{
		// Never opens when every part is placed and no next location exists.
		if (Singleton<PortalController>.Instance.AllPartsCollected() && LevelController.currentLevelData.nextLocation == null)
		{
			return false;
		}
		// && binds tighter than ||. Bagged parts open it below version 2277 when the base check
		// passes, and a fully placed portal opens it regardless.
		return base.CanOpen() && Singleton<PortalController>.Instance.IsHavePartsInBag() && Singleton<DBController>.Instance.GetGameVersion() < 2277
			   || Singleton<PortalController>.Instance.AllPartsCollected();
	}

	protected override void Open()
	{
		Singleton<PortalController>.Instance.OnTrigger();
	}
}
