/*
 * Animates a spring board and launches the car from it. Every physics step, UpdateSprings places
 * and tilts the spring sprites between Bridge and Bottom. The bridge's collision callbacks track
 * whether a wheel is touching it. On reaching SpringBoardDown with the car aboard, they sample the
 * wheel speed into _AddForce and set IsDown. A level car with its wheels inside Left to Right is
 * then pushed upward by CarMoveUp, and SpringOver restores the board one second later.
 */
using UnityEngine;
using System.Collections;

public class NewSpringBoard : MonoBehaviour {



    public Transform Bridge;
    public Transform Bottom;
    public Transform[] _leftSprings;
    public Transform[] _RightSprings;
    public float DownOffset=0.16f;
    public float RotateSmooth=20f;
    bool IsDown;
    public float YForce = 550;
    public float PowerForce=-0.27f;
    public Vector2 _AddForce;
    float m_LeftX;
    float m_RightX;
    GameObject Carbody;
    float BridgeYLocalPos;

    int Beishu = 1;

    public float Left;
    public float Right;
    public float xishu = 1;

    bool SpeedLimit;

    bool ISCar;
    // Use this for initialization
   

    void Start()
    {
       
        if (CardFigerMove._instance != null)
        {
            if (CardFigerMove._instance.CarBodyRigibody.Length <= 1) {
                Beishu = 2;
            }
        }

        // Beishu is 2 when CardFigerMove reports at most one body rigidbody, so the default 550
        // becomes 1100; with no CardFigerMove instance it stays 550.
        YForce = YForce * Beishu;

        Carbody = GameObject.Find("CarBody");
        m_LeftX = _leftSprings[0].position.x;
        m_RightX = _RightSprings[0].position.x;

        // This is the bridge's resting local height; the spring tilt is proportional to how far
        // the bridge has moved from it.
        BridgeYLocalPos = Bridge.localPosition.y;

        Collider2DEvent.Get(Bridge.gameObject).Event_ColliderEnter2D +=
            delegate(GameObject go, Collision2D other)
            {
                // ISCar holds the most recent stay report, which is false if that contact was not
                // a wheel; the wheel speed is sampled at this contact.
                if (other.gameObject.name=="SpringBoardDown" && ISCar)
                {
                    
                   SpeedLimit=SpeedIsInLimit();
                           IsDown=true;
                }
            };


        Collider2DEvent.Get(Bridge.gameObject).Event_ColliderExit2D +=
            delegate(GameObject go, Collision2D other)
            {
                if (other.gameObject.tag == "Wheel") {
                    IsDown = false;
                }

            };


        Collider2DEvent.Get(Bridge.gameObject).Event_ColliderStay2D +=
          delegate(GameObject go, Collision2D other)
          {
              if (other.gameObject.tag == "Wheel")
              {
                  ISCar= true;
              }
              else {
                  ISCar = false;
              }

          };

    }

    void FixedUpdate()
    {
        UpdateSprings();
    }

    void UpdateSprings()
    {
        

        // The gap is split into quarters. With the bridge at y 2, the bottom at 0 and DownOffset
        // 0.16, the pair at index 0 and 1 sits at 1.34 and the pair at 2 and 3 at 0.66.
        float distanceToBridge = Bridge.position.y- Bottom.position.y;

        for (int i = 0; i < _leftSprings.Length; i+=2)
        {
            int s = 1;
            if (i==2)
            {
                s = 3;
                _leftSprings[i].position = new Vector3(m_LeftX, Bridge.position.y - (distanceToBridge / 4) * s+DownOffset);
                _leftSprings[i+1].position = new Vector3(m_LeftX, Bridge.position.y - (distanceToBridge / 4) *s + DownOffset);

                // The two springs of a pair tilt in opposite directions by RotateSmooth degrees
                // per unit of bridge travel. With the bridge 0.1 below rest and RotateSmooth 20,
                // springs 0 to 3 get -2, 2, -178 and -2.
                _leftSprings[i].rotation = Quaternion.Euler(0, 0, -(Bridge.transform.localPosition.y- BridgeYLocalPos) * RotateSmooth-180);
                _leftSprings[i+1].rotation = Quaternion.Euler(0, 0, (Bridge.transform.localPosition.y - BridgeYLocalPos) * RotateSmooth);

                _RightSprings[i].position = new Vector3(m_RightX, Bridge.position.y - (distanceToBridge / 4) * s + DownOffset);
                _RightSprings[i+1].position = new Vector3(m_RightX, Bridge.position.y - (distanceToBridge / 4) * s + DownOffset);

                _RightSprings[i].rotation = Quaternion.Euler(0, 0, -(Bridge.transform.localPosition.y - BridgeYLocalPos) * RotateSmooth-180);
                _RightSprings[i + 1].rotation = Quaternion.Euler(0, 0, (Bridge.transform.localPosition.y - BridgeYLocalPos) * RotateSmooth);
            }

            if (i==0)
            {
                _leftSprings[i].position = new Vector3(m_LeftX, Bridge.position.y - (distanceToBridge / 4) * s - DownOffset);
                _leftSprings[i+1].position = new Vector3(m_LeftX, Bridge.position.y - (distanceToBridge / 4) * s - DownOffset);

                _leftSprings[i].rotation = Quaternion.Euler(0, 0, (Bridge.transform.localPosition.y - BridgeYLocalPos) * RotateSmooth);
                _leftSprings[i+1].rotation = Quaternion.Euler(0, 0, -(Bridge.transform.localPosition.y - BridgeYLocalPos) * RotateSmooth);


                _RightSprings[i].position = new Vector3(m_RightX, Bridge.position.y - (distanceToBridge / 4) * s - DownOffset);
                _RightSprings[i + 1].position = new Vector3(m_RightX, Bridge.position.y - (distanceToBridge / 4) * s - DownOffset);

                _RightSprings[i].rotation = Quaternion.Euler(0, 0, (Bridge.transform.localPosition.y - BridgeYLocalPos) * RotateSmooth);
                _RightSprings[i + 1].rotation = Quaternion.Euler(0, 0, -(Bridge.transform.localPosition.y - BridgeYLocalPos) * RotateSmooth);
            }
            
        }
        if (IsDown)
        {
            float Angle = Carbody.transform.localEulerAngles.z;
            // Euler z is reported from 0 to 360, so it is folded to -180 to 180; 350 becomes -10
            // and fails the 4-degree check.
            if (Angle > 180) Angle -= 360;
            // While the car is tilted past 4 degrees, IsDown stays set and the check repeats each
            // step. Once the car is level, IsDown is cleared whether or not it launched.
            if (Mathf.Abs(Angle) <= 4f)
            {
                if (WheelBeInSpring(Left,Right) && SpeedLimit) {

                    CardFigerMove._instance.FixedWheel();
                  
                    // The stiffer joint and the disabled bottom collider last only until
                    // SpringOver runs one second later, setting the frequency back to 2.
                    Bottom.GetComponent<SpringJoint2D>().frequency = 8;

                    Bottom.GetComponent<Collider2D>().enabled = false;

                    App.MgrAudio.Play("spring_boing", false, 1f, 1f);

                    Invoke("SpringOver", 1f);
                    StartCoroutine(CarMoveUp());

                    
                }
                IsDown = false;
                
            }
            
        } 
    }

    IEnumerator CarMoveUp() {

        for (int i = 0; i < CardFigerMove._instance.CarBodyRigibody.Length; i++)
        {
            CardFigerMove._instance.CarBodyRigibody[i].velocity = new Vector2(CardFigerMove._instance.CarBodyRigibody[i].velocity.x, 0);
        }

        float timer = 0;

        while (true)
        {
            // _AddForce is applied in each body's local frame every physics step until the timer
            // passes 0.5 seconds. The car's angle is then freed and its state set to CanMoveSky.
            timer += Time.fixedDeltaTime;
            for (int i = 0; i < CardFigerMove._instance.CarBodyRigibody.Length; i++)
            {
                CardFigerMove._instance.CarBodyRigibody[i].AddRelativeForce(_AddForce);
            }
            if (timer>0.5f)
            {
                CardFigerMove._instance.DontFixedAngle();
                CardFigerMove._instance.NowCardSate = CarState.CanMoveSky;
                break;
            }
            yield return new WaitForFixedUpdate();
        }
    }

    void SpringOver() {

        Bottom.GetComponent<SpringJoint2D>().frequency = 2;
        Bottom.GetComponent<Collider2D>().enabled = true;
    }

    IEnumerator CarBeSkyControl() {
        yield return new WaitForSeconds(0.5f);
        CardFigerMove._instance.DontFixedAngle();
        Carbody.GetComponent<CardFigerMove>().NowCardSate = CarState.CanMoveSky;
    }

    /// <summary>
    /// Each wheel overwrites Isin, so the last wheel decides, and the bounds are strict. With
    /// wheels at x 1 and 5 and bounds 0 to 4, the result is false.
    /// </summary>
    bool WheelBeInSpring(float left,float Right) {
        bool Isin = false;
        for (int i = 0; i < CardFigerMove._instance.wheels.Length; i++)
        {
            if (CardFigerMove._instance.wheels[i].transform.position.x>left)
            {
                if (CardFigerMove._instance.wheels[i].transform.position.x<Right)
                {
                    Isin = true;
                }
                else {
                    Isin = false;
                }
            }
            else
            {
                Isin = false;
            }
        }
        return Isin;
    }

    bool SpeedIsInLimit() {
        bool IsLimit = false;
        for (int i = 0; i < CardFigerMove._instance.wheels.Length; i++)
        {
            // The result is true whenever there is a wheel; the last wheel's vertical speed picks
            // _AddForce. With YForce 550 and Beishu and xishu at 1, -1 or above gives 550, between
            // -4 and -1 gives 500, -4 to above -6 gives 450, and -6 or below gives 400.
            if (CardFigerMove._instance.wheels[i].GetComponent<Rigidbody2D>().velocity.y > -4)
            {
                if (CardFigerMove._instance.wheels[i].GetComponent<Rigidbody2D>().velocity.y < -1)
                {
                    _AddForce = new Vector2(0, YForce-50*Beishu*xishu);
                }
                else {
                    _AddForce = new Vector2(0, YForce);
                }
                
            }
            else  if(CardFigerMove._instance.wheels[i].GetComponent<Rigidbody2D>().velocity.y > -6)
            {
                _AddForce = new Vector2(0, YForce-100*Beishu*xishu);
            }
            else
            {
                _AddForce = new Vector2(0, YForce-150*Beishu*xishu);
            }
            IsLimit= true;            
        }
        return IsLimit;
    }



    

	
}
