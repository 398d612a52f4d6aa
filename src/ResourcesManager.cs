using UnityEngine;

/// <summary>
/// Holds no state. Unity still calls its empty Start and Update.
/// </summary>
public class ResourcesManager : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
