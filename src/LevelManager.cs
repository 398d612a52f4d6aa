using UnityEngine;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Level_Prefab is indexed by PlayManager.LevelSwitch.
    /// </summary>
    public static LevelManager Instance;
    public GameObject[] Level_Prefab;

    private void Awake()
    {
        Instance = this.gameObject.GetComponent<LevelManager>();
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
