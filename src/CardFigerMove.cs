/*
 * Drives a 2D physics car from touch input. Finger handlers set the Right, Left and IsControl
 * flags, and each frame Update turns them into wheel torque, braking or drift effects through
 * NOwCarMoveState. A second state machine, NowCardSate, applies boosts, rocket flames, loop
 * forces, launches and speed caps. Ground contact is read from the static BeWheelStayGround and
 * BhWheelStayGround instances, and other scripts reach the car through the static _instance set in
 * Awake. While IsRing is true, Update skips player steering entirely.
 */
using UnityEngine;

/// <summary>How the player is steering the car; RightMove (0) is driving forward.</summary>
public enum CarMoveState
{
    RightMove = 0,
    LeftMove,
    /// <summary>
    /// Entered from CarMove when both Right and Left are set; CardStop then brakes the car and
    /// locks the wheels.
    /// </summary>
    DrafCar,
    NormalMove,
    /// <summary>
    /// Reached from NormalMove once horizontal speed is within ±1 and a wheel is grounded.
    /// </summary>
    Idel,
    /// <summary>
    /// Both finger handlers return at once in this state, and CarSateMove locks the wheels and
    /// clears the steering flags every frame.
    /// </summary>
    LoseControl,
    /// <summary>
    /// Frees the wheels to spin but clears control, so the car rolls with no player torque.
    /// </summary>
    BarrerState,
}

/// <summary>Steering direction while the car is in water.</summary>
public enum WaterMoveState
{
    /// <summary>
    /// Set by OnFingerDown from the side of the screen touched, and reset to Idel by OnFingerUp.
    /// </summary>
    RightMove,
    LeftMove,
    Idel,
}

/// <summary>
/// Second state machine, read every frame by CardStateSpeed, which also moves the car back to
/// Normal when a timed state ends.
/// </summary>
public enum CarState
{
    Normal=0,
    AddSpeed ,
    /// <summary>
    /// Lasts until FireTimer passes 2 seconds, then returns to Normal.
    /// </summary>
    Rocking,
    Ring,
    AddRightRingSpeed,
    AddLeftRingSpeed,
    /// <summary>
    /// Ends after 2 seconds of timer, or earlier when a touch launches the car sideways at
    /// SkySpeed.
    /// </summary>
    CanMoveSky, //小汽车可以弹射
    /// <summary>
    /// Forces the x velocity to Maxspeed and RightMove each frame, and OnFingerDown ignores
    /// touches.
    /// </summary>
    AutoMove, //自动移动
    Barrer,   //障碍
  
}

/// <summary>
/// Car's model parameters, car movement and car wheel rotation.
/// </summary>

public class CardFigerMove : MonoBehaviour {
    public WaterMoveState watermovestate;
    //car id
    public int id;
    //car point sprite effect
    public GameObject ForwardFireAnimation;
    public GameObject BackFireAnimation;
    public Transform ParentRotation;

    /// <summary>
    /// Set by each Awake, so the last car to wake is the one FollwerTarget and other scripts talk
    /// to.
    /// </summary>
    public static CardFigerMove _instance;
    //小汽车的状态
    public CarState NowCardSate;
    /// <summary>
    /// Starting in NormalMove lets the car settle into Idel once it is slow and grounded.
    /// </summary>
    public CarMoveState NOwCarMoveState = CarMoveState.NormalMove;
    //小车车身
    public GameObject[] Carboody;
    //垃圾车
    public GameObject RubbishCarHover;
    //前面车轮
    public GameObject FrontWheel;
    //后面车轮
    public GameObject BehindWheel;
    //男孩
    public GameObject Player;
    //车轮
    public GameObject[] wheels;
    //质心
    public Transform[] MassCenter;
    //最小点击的起始力量大小
    public float MinUpForceNumber;
    private float UpForce;
    //汽车车身向上位移
    public float UpDistance = 2f;
    /// <summary>
    /// 小汽车向左或向右移动的力的大小
    /// </summary>
    public float speed = 3f;

    /// <summary>
    /// 小汽车的加速度
    /// </summary>
    private float Acceleration = 50f;
    //跳一个"o"的大小
    public float RingSpeed = 20f;
    //正常状态下汽车的最大速度
    public float CarAddSpeedDraf = 1f;
    //小汽车在天空的移动速度
    public float SkySpeed = 5f;
    //车车正常情况下的最大速度
    public float Maxspeed = 30f;
    private float NormalTime;
    //地上加速时的最大加速时间
    public float AddSpeedTime = 2f;
    //过"O"时的力量大小
    public float velocitySpeed;
    //法力的大小
    public float RingForce;
    //车车的刚体组件
    public Rigidbody2D[] CarBodyRigibody;
    //小车是否可以点击
    public bool IsPointCar = true;
    //小汽车是否后退        
    bool IsBackCar = true;

    /// <summary>
    /// Counts up in PoinCar while a tap on the car is cooling down.
    /// </summary>
    float PointTimer;

    //是否在循环方向向前
    public bool RingForward = true;
    [HideInInspector]
    public bool IsFiedAngle = true;
    //轮子的半径大小                                        
    float[] wheelRadius;
    /// <summary>
    /// Equals Acceleration * deltaTime * 10, so it depends on frame rate: at 60 fps with
    /// Acceleration 50 it is about 8.3, below the default Maxspeed of 30, so the clamp does not cut
    /// it.
    /// </summary>
    float CurrentVelocity;
    [HideInInspector]
    public bool IsCameraBorder;
    //是否往右走
    public bool Right;

    /// <summary>
    /// When both Right and Left are true, CarMove selects DrafCar instead of a direction.
    /// </summary>
    public bool Left;

    //是否可以操作小汽车
    public bool IsControl;
    //是否可以在Ring上走
    public bool IsRing;
    //进入第四种状态的时间为0
    [HideInInspector]
    public float timer;
    //漂移条件
    public ParticleSystem DragCarParticBehind;
    public ParticleSystem DragCarParticleBefore;
    /// <summary>
    /// Braking time before the wheels lock in the non-boost branch of CardStop.
    /// </summary>
    public float DrafCarTime = 0.3f;
    /// <summary>
    /// Accumulates in CardStop's non-boost branch; reset on finger up.
    /// </summary>
    private float DragCarTime;
    /// <summary>
    /// Accumulates in CardStop's AddSpeed branch, which compares it with a fixed 0.3 seconds rather
    /// than DrafCarTime.
    /// </summary>
    private float dargcartime;
    /// <summary>
    /// Copy of the first body's x velocity, refreshed at the end of each Update.
    /// </summary>
    public float CarSpeed;
    //小车的声音
    AudioSource carAudioSource;
    public string CarMoveMusicName="engine_loop";
    /// <summary>
    /// The brake sound source; CardStop replaces it with a new source at the start of each drift.
    /// </summary>
    AudioSource CarAudioDragCarSource;
    /// <summary>
    /// Lets the brake sound start only once per drift; NormalMove and Idel set it back to true.
    /// </summary>
    bool PlaySound = true;
    //汽车喷火条件
    float FireTimer;
    /// <summary>
    /// When true, the steering states leave the engine volume unchanged.
    /// </summary>
    public bool IskeepSound;
    void Awake()
    {
        // Sizes wheelRadius to match wheels; its entries stay 0 until a steering or ring state
        // reads the wheel colliders.
        wheelRadius = new float[wheels.Length];
        _instance = this;

    }
    void Start()
    {
        // Creates the brake source and stops it at once, so the field holds an AudioSource before
        // the first drift.
        CarAudioDragCarSource = App.MgrAudio.Play("car_brake", false, 1, 1);
        CarAudioDragCarSource.Stop();
        // The parent's name picks full engine volume and sets IskeepSound, so later volume changes
        // are skipped for these cars.
        if (transform.parent.name.Contains("Ambulance") || transform.parent.name.Contains("PoliceCar"))            //如果是救护车 或者警车
        {
            carAudioSource = App.MgrAudio.Play(CarMoveMusicName, true, 1, 1);
            carAudioSource.Stop();
            IskeepSound = true;
            App.MgrAudio.Play(CarMoveMusicName, true, 1, 1);
          
        }
        else
        {
             // Other cars start the engine at half volume; RightMove and LeftMove raise it toward
             // 1.
             carAudioSource = App.MgrAudio.Play(CarMoveMusicName, true, 0.5f, 1);
        }
        // Each body's centre of mass is moved to its matching marker, so MassCenter must have at
        // least as many entries as CarBodyRigibody.
        for (int i = 0; i < CarBodyRigibody.Length; i++)
        {
            CarBodyRigibody[i].centerOfMass = MassCenter[i].localPosition;
        }
        if (FindObjectOfType<CarGameStartController>().Sceneid != 2)//判断是否是第2关
        {
            // Outside Sceneid 2 the floating scripts are removed; because Unity's Destroy takes
            // effect at the end of the frame, the array fetched on each pass keeps the same length
            // during the loop.
            for (int i = 0; i < GetComponentsInChildren<FloatingObject>().Length; i++)//漂浮力脚本
            { 
                Destroy(GetComponentsInChildren<FloatingObject>()[i]);
            }
        }
        DragCarParticBehind.gameObject.SetActive(false);
        DragCarParticleBefore.gameObject.SetActive(false);
        // Locks the wheels so the car does not roll before the player steers.
        FixedWheel();
        timer = 0;
        
    }

    //固定轮子不让其转动
    public void FixedWheel()
    {
        for (int i = 0; i < wheels.Length; i++)
        {
            wheels[i].GetComponent<Rigidbody2D>().fixedAngle = true;
        }
    }

    /// <summary>
    /// CarSateMove acts on the state chosen in the previous frame, and CarMove then updates that
    /// state from the flags, so a new touch takes effect one frame later.
    /// </summary>
    void Update()
    {
        if (!IsRing)
        {
            // Runs the 1.5 second tap cooldown only while it is active.
            if (IsPointCar == false || IsBackCar == false)
            {
                //玩家与车车交互的时间结束后，车车继续可以点击
                PoinCar();
            }
            CarSateMove();  //车车的移动
            CarMove();  //车车的转动
        }
        // Runs even during a ring, unlike the steering calls above.
        SkyMove(); //天空中的移动

        CardStateSpeed();   //控制小汽车状态的规则
         CarSpeed=CarBodyRigibody[0].velocity.x;
    }


    /// <summary>
    /// 小汽车在天空中的移动
    /// </summary>
    void SkyMove()
    {
        // With both wheels off the ground, the drift smoke is hidden.
        if (!BhWheelStayGround._instance.StayGround && !BeWheelStayGround._instance.StayGround)
        {
            DragCarParticBehind.gameObject.SetActive(false);
            DragCarParticleBefore.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// 小汽车过Ring的时候添加的力（令小车加速）
    /// </summary>
    void AddRingForce()
    {
        // Pushes each body along its own down direction by RingForce, pressing the car into the
        // loop as it turns, and shows the flame for the travel direction.
        if (RingForward)
        {
            ForwardFireAnimation.SetActive(true);
            BackFireAnimation.SetActive(false);
            for (int i = 0; i < CarBodyRigibody.Length; i++)
            {
                CarBodyRigibody[i].AddRelativeForce(Vector3.down * RingForce, ForceMode2D.Force);
            }
            // Wheel torque is added only while both wheels touch the track; its sign is negative
            // (clockwise) when RingForward is true and positive otherwise.
            if (BeWheelStayGround._instance.StayGround && BhWheelStayGround._instance.StayGround)
            {
                for (int i = 0; i < wheels.Length; i++)
                {
                    wheels[i].GetComponent<Rigidbody2D>().fixedAngle = false;
                    // Example: velocitySpeed 8.3 and radius 0.5 give 8.3 / 0.5 * 10 = 166, applied
                    // as -166.
                    wheels[i].GetComponent<Rigidbody2D>().AddTorque(-1 * (velocitySpeed / wheelRadius[i]) * 10);
                }
            }
        }
        else
        {
            ForwardFireAnimation.SetActive(false);
            BackFireAnimation.SetActive(true);
            for (int i = 0; i < CarBodyRigibody.Length; i++)
            {
                CarBodyRigibody[i].AddRelativeForce(Vector3.down * RingForce, ForceMode2D.Force);
            }
            if (BeWheelStayGround._instance.StayGround && BhWheelStayGround._instance.StayGround)
            {
                for (int i = 0; i < wheels.Length; i++)
                {
                    wheels[i].GetComponent<Rigidbody2D>().fixedAngle = false;
                    wheels[i].GetComponent<Rigidbody2D>().AddTorque(1 * (velocitySpeed / wheelRadius[i]) * 10);
                }
            }
        }

    }
    //受重力影响
    public void IsUseGrivacity()
    {
        // Restores normal gravity on every body and on the player; DontUseGrivacity sets the same
        // scales to 0.
        for (int i = 0; i < CarBodyRigibody.Length; i++)
        {
            CarBodyRigibody[i].gravityScale = 1;
        }
        Player.GetComponent<Rigidbody2D>().gravityScale = 1;
    }

    public void DontUseGrivacity()
    {
        for (int i = 0; i < CarBodyRigibody.Length; i++)
        {
            CarBodyRigibody[i].gravityScale = 0;
        }
        Player.GetComponent<Rigidbody2D>().gravityScale = 0;
    }

    //车车被手指控制转动
    void CarMove()
    {
        // Needs at least one grounded wheel and player control; if neither flag is set, the state
        // is left unchanged.
        if (BeWheelStayGround._instance.StayGround || BhWheelStayGround._instance.StayGround)
        {
            if (NowCardSate != CarState.AutoMove)
            {
                if (IsControl)
                {
                    if (Right)
                    {
                        if (Left)
                        {
                            // Holding both sides at once selects braking.
                            NOwCarMoveState = CarMoveState.DrafCar;
                        }
                        else
                        {
                            NOwCarMoveState = CarMoveState.RightMove;
                        }

                    }
                    if (Left)
                    {
                        if (Right)
                        {
                            NOwCarMoveState = CarMoveState.DrafCar;
                        }
                        else
                        {
                            NOwCarMoveState = CarMoveState.LeftMove;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 小车移动状态
    /// </summary>
    void CarSateMove()
    {
        // Applies the steering state chosen by CarMove, or by the finger-up and state-speed code,
        // once per frame.
        switch (NOwCarMoveState)
        {
            case CarMoveState.RightMove:
                // Engine volume rises by deltaTime each frame, so it climbs from 0.5 to 1 in about
                // half a second.
                if (carAudioSource.volume < 1&&!IskeepSound)
                {
                    carAudioSource.volume += Time.deltaTime;
                }
                // Reads each wheel's collider radius for the torque formula and clears angular
                // drag so torque spins the wheel freely.
                for (int i = 0; i <= wheels.Length - 1; i++)
                {
                    wheelRadius[i] = wheels[i].GetComponent<CircleCollider2D>().radius;
                    wheels[i].GetComponent<Rigidbody2D>().angularDrag = 0;
                }
                CarRightMove();

                break;
            case CarMoveState.LeftMove:
                if (carAudioSource.volume < 1 && !IskeepSound)
                {
                    carAudioSource.volume += Time.deltaTime;
                }
                for (int i = 0; i <= wheels.Length - 1; i++)
                {
                    wheelRadius[i] = wheels[i].GetComponent<CircleCollider2D>().radius;
                    wheels[i].GetComponent<Rigidbody2D>().angularDrag = 0;
                }
                CarLeftMove();


                break;
            // Braking resets the engine to half volume and hands over to CardStop.
            case CarMoveState.DrafCar:
                if (!IskeepSound)
                {
                    carAudioSource.volume = 0.5f;
                }
                for (int i = 0; i <= wheels.Length - 1; i++)
                {
                    wheelRadius[i] = wheels[i].GetComponent<CircleCollider2D>().radius;
                    wheels[i].GetComponent<Rigidbody2D>().angularDrag = 0;
                }
                CardStop();
                break;
            // Coasting state set on finger up: the brake AudioSource is destroyed, and later
            // checks that use Unity's implicit bool see it as missing.
            case CarMoveState.NormalMove:
                Destroy(CarAudioDragCarSource);
                PlaySound = true;
                if (!IskeepSound)
                {
                    carAudioSource.volume = 0.5f;
                }
                for (int i = 0; i < CarBodyRigibody.Length; i++)
                {
                    CarBodyRigibody[i].fixedAngle = false;
                    CarBodyRigibody[i].drag=0;
                }
                for (int i = 0; i <= wheels.Length - 1; i++)
                {
                    wheelRadius[i] = wheels[i].GetComponent<CircleCollider2D>().radius;
                    // High angular drag slows the wheels while no steering torque is applied.
                    wheels[i].GetComponent<Rigidbody2D>().angularDrag = 40;
                }
                // While the car still moves faster than 1 unit per second, the matching flag stays
                // set; touching the other side then sets the second flag, so CarMove selects
                // DrafCar. Example: rolling right at 5 and touching the left half brakes the car.
                if (CarBodyRigibody[0].velocity.x > 1)
                {
                    Right = true;
                }
                else if (CarBodyRigibody[0].velocity.x < -1)
                {
                    Left = true;
                }
                else if ((BeWheelStayGround._instance.StayGround || BhWheelStayGround._instance.StayGround))
                {
                    if (NowCardSate != CarState.CanMoveSky)
                    {
                        Right = false;
                        Left = false;
                        NOwCarMoveState = CarMoveState.Idel;
                    }
                }


                break;
            case CarMoveState.Idel:
                PlaySound = true;
                if (!IskeepSound)
                {
                    carAudioSource.volume = 0.5f;
                }       
                break;
            // Every frame this keeps the wheels locked and input cleared.
            case CarMoveState.LoseControl:
                for (int i = 0; i < wheels.Length; i++)
                {
                    wheels[i].GetComponent<Rigidbody2D>().fixedAngle = true;
                }
                IsControl = false;
                Right = false;
                Left = false;
                break;
            // Unlocks the wheels but removes control.
            case CarMoveState.BarrerState:
                for (int i = 0; i < wheels.Length; i++)
                {
                    wheels[i].GetComponent<Rigidbody2D>().fixedAngle = false;
                }
               
                IsControl = false;
                Right = false;
                Left = false;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 小汽车向右边移动
    /// </summary>
    void CarRightMove()
    {
        // Releases the wheel lock so the torque below can turn the wheels.
        for (int i = 0; i <= wheels.Length - 1; i++)
        {
            wheels[i].GetComponent<Rigidbody2D>().fixedAngle = false;
        }
        CurrentVelocity = Acceleration * Time.deltaTime * 10;
        // Clamp keeps the magnitude within ±Maxspeed.
        velocitySpeed = Mathf.Clamp(CurrentVelocity, -Maxspeed, Maxspeed);
        // Torque is applied only when both wheels are grounded.
        if (BeWheelStayGround._instance.StayGround && BhWheelStayGround._instance.StayGround)
        {
            for (int i = 0; i < wheels.Length; i++)
            {
                wheels[i].GetComponent<Rigidbody2D>().fixedAngle = false;
                // Negative torque spins the wheels clockwise, which rolls the car right. Example:
                // speed 3, velocitySpeed 8.3 and radius 0.5 give -3 * 16.6 * 10 = -498; smaller
                // wheels get more torque.
                wheels[i].GetComponent<Rigidbody2D>().AddTorque(-speed * (velocitySpeed / (wheelRadius[i])) * 10);

            }

        }
    }

    /// <summary>
    /// 小汽车向左边移动
    /// </summary>
    void CarLeftMove()
    {
        for (int i = 0; i <= wheels.Length - 1; i++)
        {
            wheels[i].GetComponent<Rigidbody2D>().fixedAngle = false;
        }
        CurrentVelocity = Acceleration * Time.deltaTime * 10;
        velocitySpeed = Mathf.Clamp(CurrentVelocity, -Maxspeed, Maxspeed);
        if (BeWheelStayGround._instance.StayGround && BhWheelStayGround._instance.StayGround)
        {
            for (int i = 0; i < wheels.Length; i++)
            {
                wheels[i].GetComponent<Rigidbody2D>().fixedAngle = false;
                // Same magnitude as CarRightMove with the opposite sign, rolling the car left.
                wheels[i].GetComponent<Rigidbody2D>().AddTorque(speed * (velocitySpeed / (wheelRadius[i])) * 10);

            }

        }
    }
    /// <summary>
    /// 两个轮子迅速停止
    /// </summary>
    void CardStop()
    {
        // During AddSpeed, braking needs both wheels on the ground (IsOnGround), shows smoke above
        // 10 units per second and locks the wheels after 0.3 seconds. Otherwise it needs one wheel
        // with StayGround, shows smoke above 5 units per second horizontally when vertical speed
        // is under 10, and locks the wheels after DrafCarTime.
        if (NowCardSate == CarState.AddSpeed)
        {
            if (BeWheelStayGround._instance.IsOnGround && BhWheelStayGround._instance.IsOnGround)
            {
                dargcartime += Time.deltaTime;
                if (BhWheelStayGround._instance.StayGround)
                {
                    if (Mathf.Abs(CarBodyRigibody[0].velocity.x) > 10)
                    {
                        DragCarParticBehind.gameObject.SetActive(true);
                    }

                }
                if (BeWheelStayGround._instance.StayGround)
                {
                    if (Mathf.Abs(CarBodyRigibody[0].velocity.x) > 10)
                    {
                        DragCarParticleBefore.gameObject.SetActive(true);
                    }

                }

                // Starts a fresh brake sound once per drift.
                if (PlaySound)
                {
                     CarAudioDragCarSource = App.MgrAudio.Play("car_brake", false, 1, 1);
                     CarAudioDragCarSource.Play();
                     PlaySound = false;
                }

                // Locking the wheels makes the grounded car skid to a stop.
                if (dargcartime >= 0.3f)
                {
                    DragCarParticBehind.gameObject.SetActive(false);
                    DragCarParticleBefore.gameObject.SetActive(false);
                    for (int i = 0; i <= wheels.Length - 1; i++)
                    {
                        wheels[i].GetComponent<Rigidbody2D>().fixedAngle = true;
                    }

                }
            }
            else
            {
                DragCarParticBehind.gameObject.SetActive(false);
                DragCarParticleBefore.gameObject.SetActive(false);
            }
        }
        else if (BeWheelStayGround._instance.StayGround || BhWheelStayGround._instance.StayGround)
        {
            DragCarTime += Time.deltaTime;
            if (BhWheelStayGround._instance.StayGround)
            {
                if (Mathf.Abs(CarBodyRigibody[0].velocity.x) > 5)
                {
                    if (Mathf.Abs(CarBodyRigibody[0].velocity.y) < 10)
                    {
                        DragCarParticBehind.gameObject.SetActive(true);
                    }
                }
            }

            if (BeWheelStayGround._instance.StayGround)
            {
                if (Mathf.Abs(CarBodyRigibody[0].velocity.x) > 5)
                {
                    if (Mathf.Abs(CarBodyRigibody[0].velocity.y) < 10)
                    {
                        DragCarParticleBefore.gameObject.SetActive(true);
                    }
                }
            }
            if (PlaySound)
            {
                CarAudioDragCarSource = App.MgrAudio.Play("car_brake", false, 1, 1);
                CarAudioDragCarSource.Play();
                PlaySound = false;
            }
            // Pauses the brake sound while both wheels are in the air.
            if (!BeWheelStayGround._instance.StayGround && !BhWheelStayGround._instance.StayGround)
            {
                CarAudioDragCarSource.Pause();
            }
            // Example: with DrafCarTime 0.3 at 60 fps, the wheels lock on about the 18th braking
            // frame.
            if (DragCarTime >= DrafCarTime)
            {

                DragCarParticBehind.gameObject.SetActive(false);
                DragCarParticleBefore.gameObject.SetActive(false);
                for (int i = 0; i <= wheels.Length - 1; i++)
                {
                    wheels[i].GetComponent<Rigidbody2D>().fixedAngle = true;
                   
                }
            }

        }
        // Clearing both flags means CarMove no longer changes the state, so the car stays in
        // DrafCar until finger up sets NormalMove.
        Right = false;
        Left = false;




    }
    //手指按下
    private void OnFingerDown(FingerEvent fingerEvent)
    {
        // Touches are ignored on a ring, in AutoMove, or while braking.
        if (NOwCarMoveState == CarMoveState.LoseControl) return;
        if (IsRing == false && NowCardSate != CarState.AutoMove && NOwCarMoveState != CarMoveState.DrafCar)
        {
            // The UI object under the touch; touches on the Home button do nothing here.
            GameObject currentObject = UICamera.currentObject;
            if(currentObject.name=="Home")
            {
                return;
            }
            // Tapping the car itself: rotation.z is the quaternion component sin(angle/2), so 0.6
            // means a tilt of about 74 degrees. Beyond that the car is lifted by UpDistance and
            // set upright; otherwise a tap gives a hop, but only when IsPointCar allows it.
            if (currentObject.tag == "ToughCollider")
            {
                //如果车身的旋转大于0.6或者小于-0.6

                if (transform.rotation.z > 0.6f || transform.rotation.z < -0.6f)
                {
                    for (int i = 0; i < Carboody.Length; i++)
                    {
                        //让小车向上们起一定的距离
                        Carboody[i].transform.position += new Vector3(0, UpDistance, 0);
                        Carboody[i].transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                    Player.transform.localEulerAngles = new Vector3(0, 0, 0);

                    // The trash-truck collider becomes a trigger while the car is being set
                    // upright, and OnFingerUp turns it back into a solid collider.
                    if (RubbishCarHover != null)
                    {
                        RubbishCarHover.GetComponent<Collider2D>().isTrigger=true;
                        RubbishCarHover.transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                }
                else if(IsPointCar)
                {
                    App.MgrAudio.Play("button_press", false, 1, 1);
                    for (int i = 0; i < Carboody.Length; i++)
                    {
                        //车车给小车一个上向上的作用力
                        Carboody[i].GetComponent<Rigidbody2D>().AddForceAtPosition(Vector2.up * MinUpForceNumber, new Vector2(MassCenter[i].position.x, MassCenter[i].position.y), ForceMode2D.Impulse);
                        //给车车一个向右力
                        Carboody[i].GetComponent<Rigidbody2D>().AddForceAtPosition(Vector2.right*MinUpForceNumber, new Vector2(MassCenter[i].position.x, MassCenter[i].position.y), ForceMode2D.Impulse);
                    }
                    // Blocks further hops until PoinCar's 1.5 second cooldown ends.
                    IsPointCar = false;
                }

            }
            else
            {
                // Touches are split at the car's screen x while the camera is held at its left
                // border; otherwise they are split at the middle of the screen.
                float goalpos;
                if (IsCameraBorder)
                {
                    goalpos = CarPosToScreenPos();
                }
                else
                {
                    goalpos = Screen.width * 0.5f;
                }
                //手指按下位置在屏幕的左边
                if (fingerEvent.Position.x < goalpos)
                {
                    watermovestate = WaterMoveState.LeftMove;
                   
                    IsControl = true;
                    Left = true;    
                    // In CanMoveSky, a touch launches the car horizontally at SkySpeed, marks both
                    // wheels as off the ground, and returns the car to Normal.
                    if (NowCardSate == CarState.CanMoveSky)
                    {
                        DragCarParticBehind.gameObject.SetActive(false);
                        DragCarParticleBefore.gameObject.SetActive(false);
                        
                        Right = false;
                        //手指按下点击
                        BhWheelStayGround._instance.StayGround = false;
                        BeWheelStayGround._instance.StayGround = false;
                        for (int i = 0; i < CarBodyRigibody.Length; i++)
                        {
                            CarBodyRigibody[i].velocity = new Vector2(-SkySpeed, CarBodyRigibody[i].velocity.y);
                        }
                        for (int i = 0; i < CarBodyRigibody.Length; i++)
                        {
                            CarBodyRigibody[i].fixedAngle = false;
                        }
                        timer = 0;
                        NowCardSate = CarState.Normal;

                    }

                }
                //手指按下位置在屏幕的右边
                if (fingerEvent.Position.x > goalpos)
                {
                    watermovestate = WaterMoveState.RightMove;
                    IsControl = true;
                    Right = true;
                    if (NowCardSate == CarState.CanMoveSky)
                    {
                        DragCarParticBehind.gameObject.SetActive(false);
                        DragCarParticleBefore.gameObject.SetActive(false);
                        Left = false;
                        //手指按下点击
                        BhWheelStayGround._instance.StayGround = false;
                        BeWheelStayGround._instance.StayGround = false;
                        for (int i = 0; i < CarBodyRigibody.Length; i++)
                        {
                            CarBodyRigibody[i].velocity = new Vector2(SkySpeed, CarBodyRigibody[i].velocity.y);
                        }
                        for (int i = 0; i < CarBodyRigibody.Length; i++)
                        {
                            CarBodyRigibody[i].fixedAngle = false;
                        }
                        timer = 0;
                        NowCardSate = CarState.Normal;

                    }

                }

            }
        }
    }
    /// <summary>
    /// On the finger up.
    /// </summary>
    /// <param name="fingerEvent">Finger event.</param>
    private void OnFingerUp(FingerEvent fingerEvent)
    {
        // A finger lift is also ignored after control is lost.
        if (NOwCarMoveState == CarMoveState.LoseControl) return;
        //手指抬起
        watermovestate = WaterMoveState.Idel;
        // Resets both braking timers so the next drift counts from zero.
        DragCarTime = 0;
        dargcartime = 0;
        DragCarParticBehind.gameObject.SetActive(false);
        DragCarParticleBefore.gameObject.SetActive(false);
        if (RubbishCarHover != null)
        {
            RubbishCarHover.GetComponent<Collider2D>().isTrigger=false;
        }
        // Switches to coasting unless the car is both in AutoMove and Idel.
        if (NowCardSate != CarState.AutoMove||NOwCarMoveState!=CarMoveState.Idel)
        {
            NOwCarMoveState = CarMoveState.NormalMove;
        }
        IsControl = false;

    }

    /// <summary>
    /// 车车不同状态的运动速度设置
    /// </summary>
    void CardStateSpeed()
    {
        switch (NowCardSate)
        {
            case CarState.Normal:
                // Normal caps falling speed, clears timers, drops drag once a body is below
                // Maxspeed + 10, shrinks the flames, and clamps speed to Maxspeed.
                YSpeedLimit();
                FireTimer = 0;
                timer = 0;
                for (int i = 0; i < CarBodyRigibody.Length; i++)
                {
                    if (CarBodyRigibody[i].velocity.x < Maxspeed + 10)
                    {
                        CarBodyRigibody[i].drag = 0;
                    }
                }
                if (ForwardFireAnimation.activeSelf || BackFireAnimation.activeSelf)
                {
                    // The scale moves 10 * deltaTime per frame: at 60 fps about 0.17, so x falls
                    // from 1 to 0.5 in three frames.
                    ForwardFireAnimation.transform.localScale = Vector3.MoveTowards(ForwardFireAnimation.transform.localScale, new Vector3(0, 0.5f, 1), 10 * Time.deltaTime);
                    BackFireAnimation.transform.localScale = Vector3.MoveTowards(BackFireAnimation.transform.localScale, new Vector3(0, 0.5f, 1), 10 * Time.deltaTime);

                }

                // Once either flame's x scale is at or below 0.5, both flames are hidden.
                if (ForwardFireAnimation.transform.localScale.x <= 0.5f || BackFireAnimation.transform.localScale.x <= 0.5f)
                {
                    ForwardFireAnimation.SetActive(false);
                    BackFireAnimation.SetActive(false);
                }
                SpeedLimit(Maxspeed);
                break;

            case CarState.AddSpeed:
                // While boosting, drag acts only on bodies faster than Maxspeed.
                foreach (Rigidbody2D item in CarBodyRigibody)
                {
                    if (item.velocity.x > Maxspeed || item.velocity.x < -Maxspeed)
                    {
                        item.drag = CarAddSpeedDraf;
                    }
                }

                timer += Time.deltaTime;
                // Once AddSpeedTime passes, any body still too fast extends the window by 0.1
                // seconds; a slower body resets AddSpeedTime to 3 and returns the car to Normal.
                // Example: Maxspeed 30, x at 35 when timer is 2.05, so AddSpeedTime becomes 2.1.
                if (timer > AddSpeedTime)
                {
                    foreach (Rigidbody2D item in CarBodyRigibody)
                    {
                        if (item.velocity.x > Maxspeed || item.velocity.x < -Maxspeed)
                        {
                            AddSpeedTime += 0.1f;
                        }
                        else
                        {
                            AddSpeedTime = 3;
                            item.drag = 0;
                           
                            timer = 0;
                            NowCardSate = CarState.Normal;
                        }
                    }
                }   
                break;

            case CarState.Rocking:
                FireTimer += Time.deltaTime;

                // For 2 seconds the wheels are marked as off the ground; the flame facing the
                // travel direction grows until 1.7 seconds and then shrinks.
                if (FireTimer <= 2)
                {
                    BeWheelStayGround._instance.StayGround = false;
                    BhWheelStayGround._instance.StayGround = false;
                    if (FireTimer < 1.7f)
                    {
                        if (CarBodyRigibody[0].velocity.x >= 0)
                        {
                            ForwardFireAnimation.SetActive(true);
                            BackFireAnimation.SetActive(false);
                        }
                        else{
                            ForwardFireAnimation.SetActive(false);
                            BackFireAnimation.SetActive(true);
                        }
                        ForwardFireAnimation.transform.localScale = Vector3.MoveTowards(ForwardFireAnimation.transform.localScale, new Vector3(1, 1, 1), 10 * Time.deltaTime);
                        BackFireAnimation.transform.localScale = Vector3.MoveTowards(BackFireAnimation.transform.localScale, new Vector3(1, 1, 1), 10 * Time.deltaTime);
                    }
                    else
                    {
                        ForwardFireAnimation.transform.localScale = Vector3.MoveTowards(ForwardFireAnimation.transform.localScale, new Vector3(0, 0.5f, 1), 10 * Time.deltaTime);
                        BackFireAnimation.transform.localScale = Vector3.MoveTowards(BackFireAnimation.transform.localScale, new Vector3(0, 0.5f, 1), 10 * Time.deltaTime);
                    }
                }
                else
                {
                    FireTimer = 0;
                    ForwardFireAnimation.SetActive(false);
                    BackFireAnimation.SetActive(false);
                    NowCardSate = CarState.Normal;
                }
                // Above Maxspeed, drag is 1.2 with a wheel on the ground and 0.5 in the air; with
                // one body, drag also goes back to 0 once the body is within the limit.
                if (CarBodyRigibody.Length == 2)
                {
                    for (int i = 0; i < CarBodyRigibody.Length; i++)
                    {
                        if (Mathf.Abs(CarBodyRigibody[i].velocity.x) > Maxspeed)
                        {

                            if (BeWheelStayGround._instance.IsOnGround || BhWheelStayGround._instance.IsOnGround)
                            {
                                CarBodyRigibody[i].drag = 1.2f;
                            }
                            else
                            {
                                CarBodyRigibody[i].drag = 0.5f;
                            }
                        }
                    }
                }
                else
                {
                    if (Mathf.Abs(CarBodyRigibody[0].velocity.x) > Maxspeed)
                    {
                        
                        if (BeWheelStayGround._instance.IsOnGround || BhWheelStayGround._instance.IsOnGround)
                        {
                            CarBodyRigibody[0].drag = 1.2f;
                        }
                        else
                        {
                            CarBodyRigibody[0].drag = 0.5f;
                        }
                    }
                    else
                    {
                        CarBodyRigibody[0].drag = 0;
                    }
                }   
                break;

            // Loop travel: wheel radii are refreshed, the ring force is added, and speed is capped
            // at RingSpeed.
            case CarState.Ring:
                if(CarAudioDragCarSource)
                {
                     CarAudioDragCarSource.Stop();
                }
                for (int i = 0; i <= wheels.Length - 1; i++)
                {
                    wheelRadius[i] = wheels[i].GetComponent<CircleCollider2D>().radius;
                    wheels[i].GetComponent<Rigidbody2D>().angularDrag = 0;
                }
                AddRingForce();
                SpeedLimit(RingSpeed);
                break;
            case CarState.AddRightRingSpeed:
                if(CarAudioDragCarSource)
                {
                    CarAudioDragCarSource.Stop();
                }
                // Setting IsRing stops Update from running player steering; the x velocity is then
                // forced to RingSpeed every frame.
                IsRing = true;
                for (int i = 0; i <= wheels.Length - 1; i++)
                {
                    wheelRadius[i] = wheels[i].GetComponent<CircleCollider2D>().radius;
                    wheels[i].GetComponent<Rigidbody2D>().angularDrag = 0;
                }
                ForwardFireAnimation.SetActive(true);
                BackFireAnimation.SetActive(false);
                ForwardFireAnimation.transform.localScale = Vector3.one;
                BackFireAnimation.transform.localScale = Vector3.one;
                for (int i = 0; i < wheels.Length; i++)
                {
                    wheels[i].GetComponent<Rigidbody2D>().fixedAngle = false;
                }
                for (int i = 0; i < CarBodyRigibody.Length; i++)
                {
                    CarBodyRigibody[i].velocity = new Vector2(RingSpeed, CarBodyRigibody[i].velocity.y);
                }

                break;
            case CarState.AddLeftRingSpeed:
                if (CarAudioDragCarSource)
                {
                    CarAudioDragCarSource.Stop();
                }
                // Mirror of AddRightRingSpeed: the back flame shows and the x velocity is forced
                // to -RingSpeed.
                IsRing = true;
                for (int i = 0; i <= wheels.Length - 1; i++)
                {
                    wheelRadius[i] = wheels[i].GetComponent<CircleCollider2D>().radius;
                    wheels[i].GetComponent<Rigidbody2D>().angularDrag = 0;
                }
                ForwardFireAnimation.SetActive(false);
                BackFireAnimation.SetActive(true);
                ForwardFireAnimation.transform.localScale = Vector3.one;
                BackFireAnimation.transform.localScale = Vector3.one;
                for (int i = 0; i < wheels.Length; i++)
                {
                    wheels[i].GetComponent<Rigidbody2D>().fixedAngle = false;
                }
                for (int i = 0; i < CarBodyRigibody.Length; i++)
                {
                    CarBodyRigibody[i].velocity = new Vector2(-RingSpeed, CarBodyRigibody[i].velocity.y);
                }

                break;
            case CarState.CanMoveSky:

                if (CarAudioDragCarSource)
                {
                    CarAudioDragCarSource.Stop();
                }
                // After 2 seconds without a launch touch, the car falls back to Normal.
                timer += Time.deltaTime;
                DragCarParticBehind.gameObject.SetActive(false);
                DragCarParticleBefore.gameObject.SetActive(false);
                ForwardFireAnimation.SetActive(false);
                if (timer >=2)
                {
                    timer = 0;
                    NowCardSate = CarState.Normal;
                }


                break;
            case CarState.AutoMove:
                if(CarAudioDragCarSource)
                {
                     CarAudioDragCarSource.Stop();
                }
                DragCarParticBehind.gameObject.SetActive(false);
                DragCarParticleBefore.gameObject.SetActive(false);
                ForwardFireAnimation.SetActive(false);
                // Every frame the x speed is set to Maxspeed and the state to RightMove, so the
                // wheels also get driving torque.
                for (int i = 0; i < CarBodyRigibody.Length; i++)
                {
                    CarBodyRigibody[i].velocity = new Vector2(Maxspeed, CarBodyRigibody[i].velocity.y);
                }
                NOwCarMoveState = CarMoveState.RightMove;
                break;
            case CarState.Barrer:
                break;
          
            default:
                break;
        }

    }

    /// <summary>
    /// 限制小车的速度
    /// </summary>
    /// <param name="maxSpeed">小车的最大速度</param>
    void SpeedLimit(float maxSpeed)
    {

        // Clamps each body's x velocity to ±maxSpeed and keeps its y velocity. Example: RingSpeed
        // 20 and x 26 gives 20. Body rotation is unlocked, and drag is cleared once timer passes
        // 1.
        for (int i = 0; i < CarBodyRigibody.Length; i++)
        {
            NormalTime+= Time.deltaTime;
            if (timer > 1)
            {
                CarBodyRigibody[i].drag = 0;
                NormalTime = 0;
            }
            CarBodyRigibody[i].fixedAngle = false;


                if (CarBodyRigibody[i].velocity.x >= maxSpeed)
                {
                    

                    CarBodyRigibody[i].velocity = new Vector2(maxSpeed, CarBodyRigibody[i].velocity.y);
                }
                else if (CarBodyRigibody[i].velocity.x <= -maxSpeed)
                {
                    
                    CarBodyRigibody[i].velocity = new Vector2(-maxSpeed, CarBodyRigibody[i].velocity.y);
                }
            
        }

    }
    //不挂固定角度
    public void DontFixedAngle()
    {
        for (int i = 0; i < CarBodyRigibody.Length; i++)
        {
            CarBodyRigibody[i].fixedAngle = false;
        }
    }
    //小车可以点击
    void PoinCar()
    {
        // Re-enables tapping the car 1.5 seconds after a hop.
        PointTimer += Time.deltaTime;
        if (PointTimer > 1.5f)
        {
            IsPointCar = true;
            IsBackCar = true;
            PointTimer = 0;
        }
    }
    //获取小车在屏幕上的位置
    float CarPosToScreenPos()
    {
        // Screen x in pixels, in the same units as the touch position it is compared with.
        return Camera.main.WorldToScreenPoint(this.transform.position).x;
    }
    //小车y方向速度低于-15时限制为-12
    void YSpeedLimit()
    {
        for (int i = 0; i < CarBodyRigibody.Length; i++)
        {
            // Example: y at -20 becomes -12, while -14 is left unchanged.
            if (CarBodyRigibody[i].velocity.y < -15)
            {
                CarBodyRigibody[i].velocity = new Vector2(CarBodyRigibody[i].velocity.x, -12);
            }
        }
    }
}
