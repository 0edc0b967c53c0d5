/*
 * Keeps running totals of the stat bonuses from the wears the dog has on, updated from
 * WearController change events. Putting a wear on adds its modifiers, and taking it off subtracts
 * the same amounts. The totals stay balanced only if each put-on is matched by a put-off. It
 * subscribes only when the stored game version is at least 2256, and unsubscribes under the same
 * check on disable.
 */
using UnityEngine;

public class DogWearParamsController : Singleton<DogWearParamsController>
{
       public int Food { get; private set; }
       public int HP { get; private set; }
       public int Eye { get; private set; }
       public int Bag { get; private set; }
       public int Fear { get; private set; }

       public DogWearParamsController()
       {
	       Singleton<DogWearParamsController>.Instance = this;
       }

       private void OnEnable()
       {
	       if (Singleton<DBController>.Instance.GetGameVersion() < 2256)
		       return;

	       Singleton<WearController>.Instance.OnWearChange += InstanceOnOnWearChange;
       }

       private void InstanceOnOnWearChange(string s, WearState oldState, WearState newState)
       {
	       // Only changes into or out of Used count. A change between two non-Used states is
	       // ignored.
	       if (oldState != WearState.Used && newState == WearState.Used)
	       {
		       OnPutonWear(s);
	       }
	       else if (oldState == WearState.Used && newState != WearState.Used)
	       {
		       OnPutoffWear(s);
	       }
       }

       private void OnPutonWear(string s)
       {
	       WearBehaviour w = Singleton<WearController>.Instance.GetWearBehaviour(s);

	       // Food and HP are stored at ten times the modifier. Example: a food modifier of 3 adds
	       // 30.
	       Food += w.FoodModifyVersion.Value * 10;
	       Bag += w.BagModifyVersion.Value;
	       Eye += w.EyeModifyVersion.Value;
	       Fear += w.FearModifyVersion.Value;
	       HP += w.HPModifyVersion.Value * 10;

	       // Listeners of the bag-size buff are told only when this wear changes bag capacity.
	       if (w.BagModifyVersion.Value != 0 && BuffController.onChangeBuff != null)
		       BuffController.onChangeBuff(BuffType.BAG_MAX);
       }

       private void OnPutoffWear(string s)
       {
	       WearBehaviour w = Singleton<WearController>.Instance.GetWearBehaviour(s);

	       Food -= w.FoodModifyVersion.Value * 10;
	       Bag -= w.BagModifyVersion.Value;
	       Eye -= w.EyeModifyVersion.Value;
	       Fear -= w.FearModifyVersion.Value;
	       HP -= w.HPModifyVersion.Value * 10;

	       if (w.BagModifyVersion.Value == 0)
		       return;

	       if(BuffController.onChangeBuff != null) 
		         BuffController.onChangeBuff(BuffType.BAG_MAX);
       }

       private void OnDisable()
       {
	       if (Singleton<DBController>.Instance.GetGameVersion() < 2256)
		       return;

	       Singleton<WearController>.Instance.OnWearChange -= InstanceOnOnWearChange;
       }        
}
