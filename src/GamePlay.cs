/*
 * Sits on the moving vehicle and reacts to triggers: it pauses AI cars it touches, raises Failed
 * on Water, and parks the vehicle in a Parking or DestinationParking zone once it has stayed there
 * slowly for long enough. Progress is kept in t, which any trigger entry or exit resets. On
 * parking, the vehicle snaps to the zone, the controls are hidden, and the zone is disabled or
 * destroyed. Start sets up the stops under Stand.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;

public class GamePlay : MonoBehaviour
{
	public int TotalPassengers;
    public delegate void GameCom();

    public static event GameCom Failed;

    public static event GameCom Success;

	public VehicleAI veh;

    float t;
    public GameObject Stand;
    public GameObject Destination;
    public GameObject BusStop;
    public GameObject Controls;
	public GameObject ParkingImage;
	public Transform SpawnPoint;
    int StopNum;
    bool Parked;
    Transform MoveTo;
    float step;
   
    GameObject[] TotalPass;
    int children;
    public GameObject BusDoor;
	public GameObject[] BusStops;
	bool BusParked;
	public int BusStopsNum;
    void OnEnable()
    {
     
    }
    // Use this for initialization
    void Start()
    {
        Controls = GameObject.Find("Controls");
        t = 0;
        Stand = GameObject.Find("Stand");
        if (Application.loadedLevelName =="MainGame")
        {
            GameConstants.Empty = false;
            GameConstants.NextCostumer = GameObject.Find("ZaltanixParking").transform;
			// StopNum is still 0 here, so the first stop is the one shown.
			BusStop = Stand.transform.GetChild(StopNum).gameObject;
			BusStop.SetActive(true);
        }
		// The image is found while still active and then hidden, since GameObject.Find cannot see
		// inactive objects.
		ParkingImage = GameObject.Find ("ParkingImage");
		ParkingImage.SetActive (false);
		// BusStopsNum must not exceed the number of children under Stand. The stop shown above
		// stays shown.
		BusStops = new GameObject[BusStopsNum];
		for (int i = 0; i < BusStopsNum; i++)
		{
			BusStops[i] = Stand.transform.GetChild(i).gameObject;
			if (BusStops[i] != BusStop)
				BusStops[i].SetActive(false);
		}
        StopNum = 0;
       
    }
	Animation anim;
    void FixedUpdate()
    {
		Debug.Log(GameConstants.Empty);
    }

	void OnTriggerEnter(Collider other)
	{
		Debug.Log (other.gameObject.name);

		t = 0;

		if (other.transform.tag =="AICar")
		{
			veh = other.GetComponent<VehicleAI>();
			if (!veh.paused)
			veh.pause();
		}

        if (other.gameObject.tag == "Water")
        {
			GameConstants.targetEmpty = true;
			Failed();
        }
	}

	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.tag =="Parking")
		{
			if(gameObject.GetComponent<Rigidbody>().velocity.magnitude <=1.0f)
			{
				ParkingImage.SetActive(true);
				// t grows by GameConstants.CircularProgress each physics step. While the bar runs,
				// that value is fixedDeltaTime / time, so with time 1 parking takes about 3
				// seconds and with time 2 about 6.
				t = t + GameConstants.CircularProgress ;
				Debug.Log(t);
				if(t>3.0f)
				{
					Parked = true;
					print("Parked");
					transform.position = other.transform.position;
					GameConstants.Empty = true;
					other.gameObject.SetActive(false);
					t = 0;
					BusParked = true;
					Controls.SetActive(false);
				}
			}
			else
			{
				ParkingImage.SetActive(false);
				t = 0;
			}
		}
		if(other.gameObject.tag == "DestinationParking")
		{
			// Here t counts seconds of contact directly; the else branch clears it whenever the
			// speed rises above 1 or the body is kinematic.
			t += Time.deltaTime;
			if(gameObject.GetComponent<Rigidbody>().velocity.magnitude <=1.0f && !gameObject.GetComponent<Rigidbody>().isKinematic)
			{
				ParkingImage.SetActive(true);
				if(t>3.0f)
				{
					// Turning the door off and on again reruns its OnDisable and OnEnable.
					BusDoor.SetActive(false);
					BusDoor.SetActive(true);
					transform.position = other.transform.position;
					// Destroying the zone stops it from triggering parking again.
					Destroy(other.gameObject);
					ParkingImage.SetActive(false);
					t = 0;
					BusParked = true;
					CrossPlatformInputManager.SetAxis ("Jump", 1);
					Controls.SetActive(false);
					StartCoroutine("SpawnPassengers");
				}

				
			}
			else
			{
				ParkingImage.SetActive(false);
				t = 0;
			}
		}
	}
	void OnTriggerExit(Collider other)
	{
		ParkingImage.SetActive(false);
		t = 0;
	}
	
	void OnDisable()
	{
		GameConstants.Empty = true;
	}

    IEnumerator GameEnd()
    {
        yield return new WaitForSeconds(4);
        Failed();
    }

    
}
