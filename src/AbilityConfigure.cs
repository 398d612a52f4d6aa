/*
 * Holds per-level tables for speed, acceleration, brake and upgrade cost behind a static Instance;
 * the first copy to wake keeps that role and any later copy destroys its GameObject.
 */
using UnityEngine;

public class AbilityConfigure : MonoBehaviour
{
    public static AbilityConfigure Instance;
    public float[] Speed;
    public float[] Accele;
    public float[] Brake;
    public int[] LevelUpSpend;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this.gameObject.GetComponent<AbilityConfigure>();
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
