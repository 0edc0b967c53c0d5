/*
 * Holds three trial timestamps for a dog. Each is kept as a DateTime for use and as a ToBinary
 * long for JsonUtility, which skips the NonSerialized DateTime fields. The setters update both
 * forms and return this for chaining. After loading from JSON, UpdateDateTime must run to rebuild
 * the DateTimes from the longs, otherwise the getters do not show the loaded values.
 */
using System;
using UnityEngine;

[Serializable]
public class TrialDogInfo
{
    public long NextTimeAvailableLong;
    public long EndTimeTrialLong;
    public long LastTimeForChoiseLong;

    [NonSerialized] private DateTime _nextTimeAvailable = DateTime.MinValue;
    [NonSerialized] private DateTime _endTimeTrial = DateTime.MinValue;
    [NonSerialized] private DateTime _lastTimeForChiose = DateTime.MinValue;

    public TrialDogInfo SetNextTimeAvailable(DateTime nextTimeAvailable)
    {
        _nextTimeAvailable = nextTimeAvailable;
        NextTimeAvailableLong = _nextTimeAvailable.ToBinary();
        return this;
    }

    public TrialDogInfo SetEndTimeTrial(DateTime endTimeTrial)
    {
        _endTimeTrial = endTimeTrial;
        EndTimeTrialLong = _endTimeTrial.ToBinary();
        return this;
    }

    public TrialDogInfo SetLastTimeForChoise(DateTime lastTimeForChoise)
    {
        _lastTimeForChiose = lastTimeForChoise;
        LastTimeForChoiseLong = _lastTimeForChiose.ToBinary();
        return this;
    }

    public DateTime GetNextTimeAvailable()
    {
        return _nextTimeAvailable;
    }
    public DateTime GetLastTimeForChoise()
    {
        return _lastTimeForChiose;
    }
    public DateTime GetEndTimeTrial()
    {
        return _endTimeTrial;
    }

    public void UpdateDateTime()
    {
        // A long of 0, as on a new instance, decodes to DateTime.MinValue.
        _nextTimeAvailable = DateTime.FromBinary(NextTimeAvailableLong);
        _lastTimeForChiose = DateTime.FromBinary(LastTimeForChoiseLong);
        _endTimeTrial = DateTime.FromBinary(EndTimeTrialLong);
    }
}
