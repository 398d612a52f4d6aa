using UnityEngine;

/// <summary>
/// Holds three inspector-set coefficients and has no runtime logic.
/// </summary>
public class SpeedManager : MonoBehaviour
{
	[SerializeField]
	private float Speed_Coefficient;//速度系數

	[SerializeField]
	private float Accele_Coefficient;//加速度加乘系數

	[SerializeField]
	private float Brake_Coefficient;//減速度加乘系數

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
