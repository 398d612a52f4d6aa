/*
 * Moves the car along world x using max speed, acceleration and brake values picked from
 * AbilityConfigure by PlayManager's upgrade levels. Update reads a held mouse button or a touch as
 * braking: it clears Addition, tilts the car and drives the brake particles and sound. FixedUpdate
 * applies forward force while Addition is set and braking force while it is clear, and both act
 * only while HasCollide is true and the game state is Start. After release, a 0.3 s timer sets
 * Addition again. Speed is velocity.x times 150, floored, and velocity is clamped at 1.2 times
 * MaxSpeed/150.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerMove : MonoBehaviour
{
    public static PlayerMove Instance;

    [SerializeField]
    private float MaxSpeed;

    private float m_MaxSpeed;

    [SerializeField]
    private float Acceleration;

    private float m_Acceleration;

    [SerializeField]
    private float Brake;

    private float m_Brake;

    public bool HasCollide;

    [SerializeField]
    private ParticleSystem BrakeParticle;

    private bool Addition;

    private float m_t;

    public float Speed{ get; private set;}

    public float BestSpeed{ get; private set;}

	private void Awake()
	{
        Instance = gameObject.GetComponent<PlayerMove>();
	}
	// Use this for initialization
	void Start () 
	{
        LoadAbility();
		LoadCarConfigure ();
	}

    // 載入能力參數
    private void LoadAbility()
    {
        // The upgrades bought in the menu, at the player's levels.
        MaxSpeed = AbilityConfigure.Instance.Speed[PlayManager.Instance.PlayerSpeedLevel];
        Acceleration = AbilityConfigure.Instance.Accele[PlayManager.Instance.PlayerAcceleLevel];
        Brake = AbilityConfigure.Instance.Brake[PlayManager.Instance.PlayerBrakeLevel];
        // The car starts at the cap. For example, MaxSpeed 150 gives a velocity of 1.2, which
        // shows as Speed 180.
        GetComponent<Rigidbody>().velocity = new Vector3(MaxSpeed / 150f * 1.2f, GetComponent<Rigidbody>().velocity.y, 0f);
        // Base values are kept so that SpeedChange multipliers act on the originals and never
        // compound.
        m_MaxSpeed = MaxSpeed;
        m_Acceleration = Acceleration;
        m_Brake = Brake;
    }

    void FixedUpdate () 
	{
        // Addition is false while braking and until the release timer runs out.
        if(Addition && HasCollide)
        {
            SpeedAdd();
        }
        if(!Addition && HasCollide)
        {
            SpeedDecay();
            // BrakeInput resets m_t to 0 on every input frame, so the 0.3 s only counts after
            // release. In FixedUpdate, Time.deltaTime is the fixed step.
            if(m_Timer(0.3f))
                Addition = true;
        }

    }

    void Update()
    {
        BrakeInput();
        SpeedCount();
    }

    // 火車
    public void Carrier(float speed)
    {
        // Shifts local x by the given amount on each call.
        transform.localPosition = new Vector3(transform.localPosition.x + speed, transform.localPosition.y, transform.localPosition.z);
    }

    // 速度計算
    private void SpeedCount()
    {
        // For example, a velocity.x of 1.0 gives Speed 150.
        Speed = Mathf.Floor(GetComponent<Rigidbody>().velocity.x * 150f);
        if(Speed > BestSpeed)
        {
            BestSpeed = Speed;
        }
        SpeedMonitor();
    }

    // 加速
    private void SpeedAdd()
    {
        if(Game_Manager.Instance.state == GameEnumData.GameState.Start)
        {
            // Force stops being added at MaxSpeed/150, while SpeedMonitor allows up to 1.2 times
            // that.
            if(GetComponent<Rigidbody>().velocity.x < MaxSpeed / 150f)
            {
                
                GetComponent<Rigidbody>().AddRelativeForce(Vector3.back * (Acceleration / 100));
            }
        }
    }

    // 速度監視
    private void SpeedMonitor()
    {
        // Over the cap, x is clamped and z is zeroed. At zero or below, the whole velocity is
        // zeroed, y included.
        if(GetComponent<Rigidbody>().velocity.x > (MaxSpeed / 150f * 1.2f))
        {
            GetComponent<Rigidbody>().velocity = new Vector3(MaxSpeed / 150f * 1.2f, GetComponent<Rigidbody>().velocity.y, 0f);
        }
        else if(GetComponent<Rigidbody>().velocity.x <= 0)
        {
            GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
        }
    }

    // 減速
    private void SpeedDecay()
    {
        if(Game_Manager.Instance.state == GameEnumData.GameState.Start)
        {
            if(GetComponent<Rigidbody>().velocity.x > 0)
            {
                // The force is Brake/100 along the local forward axis, and it is applied only
                // while the car still moves in +x.
                GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * (Brake / 100));
            }
        }
    }

    // 改變速度,加速度
    public void SpeedChange(float accele, float brake)
    {
        // Factors scale the base values. For example, base 50 with accele 2 gives 100, and
        // SpeedRestore returns it to 50.
        Acceleration = m_Acceleration * accele;
        Brake = m_Brake * brake;
    }

    // 重力補償
    public void GravityOffset()
    {
        // Adds an upward force of 1 on each call.
        GetComponent<Rigidbody>().AddForce(Vector3.up * 1f);
    }

    // 速度回覆
    public void SpeedRestore()
    {
        Acceleration = m_Acceleration;
        Brake = m_Brake;
    }

    // 計時器
    private bool m_Timer(float time)
    {
        // Returns true once the accumulated time reaches the limit, and stays true until m_t is
        // reset.
        bool m_t_bool = false;
        m_t += Time.deltaTime;
        if(m_t >= time)
        {
            m_t_bool = true;
        }
        return m_t_bool;
    }

    // 減速煞車
    private void BrakeAngle()
    {
        GetComponent<Rigidbody>().angularDrag = 1;
        if(HasCollide)
        {
            // Tilts the car 0.5 degrees per frame for as long as braking lasts on the ground.
            transform.Rotate(-0.5f, 0f, 0f, Space.Self);
            if(!BrakeParticle.isPlaying)
            {
                BrakeParticle.Play();
            }
            var m_emission = BrakeParticle.emission;
            // Emission grows with speed. For example, Speed 120 gives 25 per second.
            m_emission.rateOverTime = (Instance.Speed / 6f + 5f);
            if(Game_Manager.Instance.state == GameEnumData.GameState.Start)
            {
                SoundManager.Instance.Play(true);
            }
        }
    }

    // 煞車復位
    private void BrakeRestore()
    {
        GetComponent<Rigidbody>().angularDrag = 0.5f;
        if(HasCollide)
            GetComponent<Rigidbody>().AddRelativeForce(Vector3.down * 3f);
    }

    // 輸入事件
	private void BrakeInput()
	{

        #region Click
        // Presses over UI elements are ignored, so buttons never count as braking.
        if(EventSystem.current.IsPointerOverGameObject() || (Input.touchCount > 0 && EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)))
        {
            return;
        }
        // The same braking steps run on every frame the button is held.
        if(Input.GetMouseButton(0))
        {
            m_t = 0f;
            if(Addition)
            {
                Addition = false;
            }
            if(Speed != 0)
            {
                BrakeAngle();
            } 
            else
            {
                BrakeRestore();  
            }           
        } else if(Input.GetMouseButtonUp(0))
        {
            // On release, the brake sound and particles stop.
            BrakeRestore();  
            SoundManager.Instance.Play(false);         
            if(BrakeParticle.isPlaying)
            {
                BrakeParticle.Stop();
            }
        }
        #endregion

        #region Touch
        // Where touches also drive the mouse, the mouse branches above have handled this touch.
        else if(Input.touchCount > 0)
        {
            // This runs the same braking steps as the mouse branch, for touch input.
            m_t = 0f;
            if(Addition)
            {
                Addition = false;
            }
            if(Speed != 0)
            {
                BrakeAngle();
            } 
            else
            {
                BrakeRestore();  
            }  
            // A touch that ends this frame still gets the braking step first, then the release
            // steps.
            if(Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                BrakeRestore();
                SoundManager.Instance.Play(false);            
                if(BrakeParticle.isPlaying)
                {
                    BrakeParticle.Stop();
                }                
            }
        }  
        #endregion
        
	}

	public void LoadCarConfigure(){
		// Mesh, collider mesh and first-material properties all come from CarConfigure at
		// MainInfo's UseCar index.
		GameObject car_m = GameObject.FindGameObjectWithTag ("Player").gameObject;
		car_m.GetComponent<MeshFilter> ().mesh = CarConfigure.Instance.CarMesh [MainInfo.Instance.UseCar];
		car_m.GetComponent<MeshRenderer> ().materials [0].CopyPropertiesFromMaterial (CarConfigure.Instance.CarMaterial [MainInfo.Instance.UseCar]);
		car_m.GetComponent<MeshCollider> ().sharedMesh = CarConfigure.Instance.CarMesh [MainInfo.Instance.UseCar];
	}

}
