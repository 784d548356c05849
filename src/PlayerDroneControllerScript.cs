using UnityEngine;

// The player's drone in a mission (its flying and weapons come with the mission jobs).
public class PlayerDroneControllerScript : MonoBehaviour
{
}
