/*
 * Runs one bus route: park at each stop to board its passengers, then park at the destination to
 * unload them and end the level. Start finds the scene objects, puts the bus at the spawn point
 * for the saved level and shows only the first stop. OnTriggerStay times how long the bus sits
 * nearly still in a parking zone, and after more than 3 seconds hands control to an animated
 * camera and sets BusParked, so FixedUpdate walks passengers toward MoveTo. OnTriggerEnter boards
 * each passenger it touches; after the last one it advances to the next stop or reveals the
 * destination, where SpawnPassengers and GameEnd finish the level.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityStandardAssets.CrossPlatformInput;
public class GamePlay2 : MonoBehaviour
{

    /// <summary>
    /// Seconds the bus has spent nearly stopped inside a parking trigger; reset to 0 on every
    /// trigger enter and exit, when the bus moves too fast, and after a park completes.
    /// </summary>
    float t;
    /// <summary>
    /// StopNum indexes the active child of Stand; children counts the passengers still to board and
    /// is decremented once per boarding.
    /// </summary>
    int StopNum,children;
    /// <summary>
    /// Chooses what touching a passenger does: before parking it fails the game, after parking it
    /// boards the passenger.
    /// </summary>
    bool  Parked=false;
    Transform MoveTo;
    float step;
    public int TotalPassengers=0;
    public GameObject Stand;
    public GameObject Destination;
    public GameObject BusStop;
    public GameObject Controls;
    public GameObject Passenger;
    public GameObject ParkingImage;
    public GameObject Target;
    public GameObject MainCam;
    public GameObject AnimCam;
    public Transform SpawnPoint;
    GameObject[] TotalPass;
    public GameObject BusDoor;
    public GameObject Criminal;
    public GameObject[] BusStops;
    public GameObject[] passengers;
    bl_IconItem iconobject;
    /// <summary>
    /// While true, FixedUpdate walks passengers and OnTriggerStay's stop branch cannot park again.
    /// </summary>
    bool BusParked;
    public int BusStopsNum;
    public Transform PassengerParent;
    Animation anim;

    void Start()
    {
        Controls = GameObject.Find("Controls");
        GameConstants.NextCostumer = GameObject.Find("ZaltanixParking").transform;
        BusDoor = GameObject.Find("Bus Door");
        BusDoor.SetActive(false);
        SpawnPoint = GameObject.Find("SpawnPoint").transform;
        // The saved level picks the spawn child, e.g. a saved level of 2 uses the third child of
        // SpawnPoint for both position and rotation.
        this.gameObject.transform.position = SpawnPoint.GetChild(PlayerPrefs.GetInt("Selected_Level")).position;
        this.gameObject.transform.eulerAngles = SpawnPoint.GetChild(PlayerPrefs.GetInt("Selected_Level")).eulerAngles;
        Stand = GameObject.Find("Stand");
        BusStopsNum = Stand.transform.childCount;
        AnimCam = GameObject.Find("AnimatedCamera");
        AnimCam.SetActive(false);
        MainCam = GameObject.Find("Main Camera");
        Target = GameObject.Find("Target");
        Destination = GameObject.Find("Destination");
        Destination.SetActive(false);
        Criminal = GameObject.Find("criminal");
        Criminal.SetActive(false);
        GameConstants.targetEmpty = false;
        GameConstants.Target = GameObject.Find("ZaltanixParking").transform;
        PassengerParent = GameObject.Find("PassengerParent").transform;
        ParkingImage = GameObject.Find("ParkingImage");
        ParkingImage.SetActive(false);
        // Every stop is hidden first so that only child 0 is visible when Start ends.
        BusStops = new GameObject[BusStopsNum];
        for (int i = 0; i < BusStopsNum; i++)
        {
            BusStops[i] = Stand.transform.GetChild(i).gameObject;
            BusStops[i].SetActive(false);
        }
        StopNum = 0;
        BusStop = Stand.transform.GetChild(StopNum).gameObject;
        BusStop.SetActive(true);
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate Time.deltaTime is the fixed step, so with a 0.02 s step each
        // passenger moves 0.02 units per call, about 1 unit per second.
        step = 1f * Time.deltaTime;
        if (BusParked)
        {
            // Holds the virtual "Jump" axis at 1 while parked; it goes back to 0 only when the
            // last passenger has boarded.
            CrossPlatformInputManager.SetAxis("Jump", 1f);
            for (int i = 0; i < passengers.Length; i++)
            {
                if (passengers[i].activeSelf)
                {
                    anim = passengers[i].GetComponent<Animation>();
                    // The cross-fade is requested only while "walk" is not yet enabled, not on
                    // every physics step.
                    if (!anim["walk"].enabled)
                    {
                        passengers[i].GetComponent<Animation>().CrossFade("walk");
                    }
                    // MoveTowards stops exactly at MoveTo and never overshoots it.
                    passengers[i].transform.position = Vector3.MoveTowards(passengers[i].transform.position, MoveTo.position, step);
                }
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {

        // Each trigger entry raises targetEmpty; the branches below lower it again when a new
        // target is set.
        GameConstants.targetEmpty = true;
        Debug.Log(other.gameObject.name);
        t = 0;
        ParkingImage.SetActive(false);

        if (other.gameObject.tag == "DestinationParking")
        {
            // At the destination the passengers to move are the ones boarded earlier under
            // PassengerParent.
            children = PassengerParent.transform.childCount;
            passengers = new GameObject[children];

            for (int i = 0; i < children; i++)
            {
                passengers[i] = PassengerParent.transform.GetChild(i).gameObject;
            }
        }
        if (other.gameObject.tag == "Parking")
        {
            // This list must exist before OnTriggerStay parks at this stop, because parking turns
            // every entry in it toward the bus.
            Passenger = GameObject.Find("Passengers");
            children = Passenger.transform.childCount;
            passengers = new GameObject[children];

            for (int i = 0; i < children; i++)
            {
                passengers[i] = Passenger.transform.GetChild(i).gameObject;
            }

        }
        if (other.gameObject.tag == "Water")
        {
            GameConstants.targetEmpty = true;
            GameConstants.GameIsOver = true;
            GameConstants.GameFail = true;
        }

        // Touching a passenger before the bus has parked fails the level.
        if (other.gameObject.tag == "Passengers" && !Parked)
        {
            GameConstants.targetEmpty = true;
            GameConstants.GameIsOver = true;
            GameConstants.GameFail = true;
        }

        // A boarded passenger is hidden and stored under PassengerParent, and TotalPassengers
        // counts it for unloading at the destination.
        if (other.gameObject.tag == "Passengers" && Parked)
        {
            other.gameObject.SetActive(false);
            other.transform.SetParent(PassengerParent);
            other.transform.localPosition = Vector3.zero;
            TotalPassengers++;
            children--;
            Debug.Log("passegers entering");
            // E.g. with three passengers children goes 3, 2, 1, 0, and this block runs on the
            // third boarding.
            if (children < 1)
            {
                GameObject g = GameObject.Find("Item[Button](Clone)");
                Destroy(g);

                AnimCam.SetActive(false);
                MainCam.SetActive(true);
                PassengerParent.transform.localPosition = new Vector3(1.36f, 0, 2.98f);
                Criminal.SetActive(true);
                Debug.Log("DoneParking");
                Controls.SetActive(true);
                BusParked = false;
                CrossPlatformInputManager.SetAxis("Jump", 0f);
                // Turning BusDoor off and then on re-enables it, so its on-enable behaviour runs
                // again.
                BusDoor.SetActive(false);
                BusDoor.SetActive(true);
                // Adds a small upward push to the bus as it leaves the stop.
                this.gameObject.GetComponent<Rigidbody>().velocity += this.transform.up * 1f;
                GameConstants.targetEmpty = true;
                // E.g. with 3 stops: at StopNum 1, 3 > 2 so stop 2 is shown; at StopNum 2, 3 > 3
                // is false so the destination opens.
                BusStopsNum = Stand.transform.childCount;
                // While Stand has a stop after this one, the finished stop is hidden and the next one
                // shown; otherwise the destination opens.
                if (BusStopsNum > StopNum + 1)
                {
                    StopNum++;
                    Debug.Log(StopNum);
                    BusStop.SetActive(false);
                    BusStop = Stand.transform.GetChild(StopNum).gameObject;
                    BusStop.SetActive(true);
                    BusDoor.SetActive(false);
                    BusDoor.SetActive(true);
                    // Cleared so that touching a passenger before the next stop is parked fails
                    // again.
                    Parked = false;
                    GameConstants.Target = GameObject.Find("ZaltanixParking").transform;
                    GameConstants.targetEmpty = false;
                }
                else
                {
                    Destination.SetActive(true);
                    GameConstants.Target = GameObject.Find("ZaltanixParking").transform;
                    GameConstants.NextCostumer = GameObject.Find("ZaltanixParking").transform;
                    GameConstants.targetEmpty = false;
                }
            }
        }

    }

    void OnTriggerStay(Collider other)
    {
        // While paused none of this runs, so t stays frozen.
        if (!GameManager.instance.isGamePaused)
        {
            if (other.gameObject.tag == "Parking")
            {
                // The bus must be at or below 1 unit per second and not already parked for the
                // timer to run.
                if (this.gameObject.GetComponent<Rigidbody>().velocity.magnitude <= 1 && !BusParked)
                {
                    ParkingImage.SetActive(true);

                    if (!GameManager.instance.isGamePaused)
                    {
                        t += Time.deltaTime;
                    }

                    // Needs more than 3 seconds in a row; at a 0.02 s step that is just over 150
                    // stays.
                    if (t > 3)
                    {
                        Parked = true;
                        BusDoor.SetActive(false);
                        BusDoor.SetActive(true);
                        AnimCam.SetActive(true);
                        MainCam.SetActive(false);
                        // The bus snaps onto the zone and the zone is destroyed, so this park
                        // cannot trigger again.
                        this.gameObject.transform.position = other.transform.position;
                        Destroy(other.gameObject);
                        ParkingImage.SetActive(false);
                        t = 0;
                        BusParked = true;
                        Controls.SetActive(false);
                        // Passengers face PassengerParent, which FixedUpdate then walks them
                        // toward until they touch the bus and board.
                        MoveTo = PassengerParent.gameObject.transform;
                        for (int i = 0; i < passengers.Length; i++)
                        {
                            passengers[i].transform.LookAt(MoveTo);
                        }

                    }
                }
                else
                {
                    ParkingImage.SetActive(false);
                    t = 0;
                }
            }
            if (other.gameObject.tag == "DestinationParking")
            {
                if (!GameManager.instance.isGamePaused)
                {
                    // Here the timer runs before the speed check, but the else branch still resets
                    // it whenever the bus is too fast.
                    t += Time.deltaTime;
                }
                // A kinematic rigidbody also blocks parking at the destination.
                if (this.gameObject.GetComponent<Rigidbody>().velocity.magnitude <= 1 && !this.gameObject.GetComponent<Rigidbody>().isKinematic)
                {
                    ParkingImage.SetActive(true);
                    if (t > 3)
                    {
                        BusDoor.SetActive(false);
                        BusDoor.SetActive(true);
                        AnimCam.SetActive(true);
                        MainCam.SetActive(false);
                        Criminal.SetActive(false);
                        this.gameObject.transform.position = other.transform.position;
                        Destroy(other.gameObject);
                        ParkingImage.SetActive(false);
                        t = 0;
                        BusParked = true;
                        CrossPlatformInputManager.SetAxis("Jump", 1f);
                        Controls.SetActive(false);
                        // Unloaded passengers walk toward Target instead of the bus.
                        MoveTo = Target.transform;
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
    }
    void OnTriggerExit(Collider other)
    {
        // Leaving any trigger hides the parking prompt and restarts the 3-second count.
        ParkingImage.SetActive(false);
        t = 0;
    }

    IEnumerator SpawnPassengers()
    {
        // GameEnd runs alongside this one and declares the win 5 seconds after unloading starts,
        // however many passengers are still walking.
        StartCoroutine("GameEnd");
        GameCompleteScript.flagtimerstop = true;
        TotalPass = new GameObject[TotalPassengers];
        for (int i = 0; i < TotalPassengers; i++)
        {
            // Takes the first TotalPassengers children of PassengerParent, which holds the boarded
            // passengers.
            TotalPass[i] = PassengerParent.transform.GetChild(i).gameObject;
            TotalPass[i].transform.LookAt(MoveTo);
            TotalPass[i].GetComponent<Animation>().CrossFade("walk");
        }
        while (TotalPassengers > 0)
        {
            // Passengers appear from last to first, 2 s apart: with 3 they appear at 0, 2 and 4 s,
            // and targetEmpty is raised at 6 s.
            TotalPass[TotalPassengers - 1].SetActive(true);
            yield return new WaitForSeconds(2f);
            TotalPassengers--;
            if (TotalPassengers < 1)
            {
                GameConstants.targetEmpty = true;
            }
        }

    }
    IEnumerator GameEnd()
    {
        yield return new WaitForSeconds(5f);
        GameConstants.GameIsOver = true;
        GameConstants.GameFail = false;
    }

}
