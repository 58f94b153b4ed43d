/*
 * Extends FGBase with five inspector-hidden GameObject slots, one per gesture named by its field.
 */
using UnityEngine;
public class FGReceiver : FGBase
{
	[HideInInspector]
	public GameObject swipeObject;
	[HideInInspector]
	public GameObject tapObject;
	[HideInInspector]
	public GameObject doubleTapObject;
	[HideInInspector]
	public GameObject longPressObject;
	[HideInInspector]
	public GameObject dragObject;
}
