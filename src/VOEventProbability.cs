using System;

// How likely (0-100 percent) a mission voice-over event is to be spoken when it happens.
[Serializable]
public class VOEventProbability
{
	public MissionVOManager.VOEvent voEvent;
	public int probability = 100;
}
