using UnityEngine;

/// <summary>
/// Keeps the first instance. CarMesh and CarMaterial are indexed by car number 0..17 and must line
/// up.
/// </summary>
public class CarConfigure : MonoBehaviour
{
    public static CarConfigure Instance;
    public Mesh[] CarMesh;
    public Material[] CarMaterial;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this.gameObject.GetComponent<CarConfigure>();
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
