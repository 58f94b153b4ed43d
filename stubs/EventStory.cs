// Stand-in for the battle, which this source does not hold: it only tells that the battle begins.
using UnityEngine;

public class EventStory : MonoBehaviour
{
	public void buttleStart()
	{
		Debug.Log("[Battle] the battle begins");
	}
}
