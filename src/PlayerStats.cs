/*
 * Holds per-object speed, acceleration and handling values, defaulting to 2, 1 and 1.
 */
using UnityEngine;
[System.Serializable]
public class PlayerStats : MonoBehaviour
{
	public int speed = 2;
	public int acceleration = 1;
	public int handling = 1;
}
