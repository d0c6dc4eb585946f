/*
 * Drives a touch-controlled car through a timed parking level in Unity, with four-wheel torque,
 * braking, steering, wheel visuals, sound and the level's end screens. Update runs the per-frame
 * steps in a fixed order, and OnGUI draws the controls and overlays and decides when the level is
 * complete. The steering angle direksiyonaci is the main shared state: SteeringWheel writes it
 * from drags in the lower-left square, Wheels turns a tenth of it into the front steer angle, and
 * OnGUI rotates the wheel texture by it. Trigger callbacks set the four zone flags and the crash
 * flag, and Timer sets the time-out flag. Once all zone flags hold, OnGUI freezes time, records
 * completion and stars, and Update shows an interstitial and a rating request once.
 */
using UnityEngine;
using MadLevelManager;
using GoogleMobileAds.Api;

public class CarMovement : MonoBehaviour
{
    public WheelCollider wheelFL;
    public WheelCollider wheelFR;
    public WheelCollider wheelRL;
    public WheelCollider wheelRR;
    public Transform wheelFLtrans;
    public Transform wheelFRtrans;
    public Transform wheelRLtrans;
    public Transform wheelRRtrans;

    /// <summary>
    /// Speed in km/h from the rear-left wheel's rpm, rounded to a whole number. GasBreakGear
    /// rewrites it each frame, after EngineSound has already read it, so the engine pitch uses the
    /// previous frame's speed.
    /// </summary>
    public float curretSpeed;
    /// <summary>
    /// Holds the pitch from the previous frame, because Update copies it before EngineSound sets
    /// the new pitch.
    /// </summary>
    public float currentPitch;
    /// <summary>
    /// Used only in Engine, where the rigidbody's speed divided by this value is the Lerp factor
    /// between the low- and high-speed steer angles.
    /// </summary>
    private float lowestSteerAtSpeed = 50;
    private float lowspeedsteerangle = 30;		// yere göre direksiyon acısının optimum seviyesi
    private float highspeedsteerangle = 3;		// optimuma göre direksiyon acısının max seviyesi
    /// <summary>
    /// In Engine, this brake torque goes on all four wheels whenever the Vertical button is not
    /// held, so the car slows down while coasting.
    /// </summary>
    private float decelarationSpeed = 8;			// minimal fren
    /// <summary>
    /// Upper bound for applying gas and the divisor for engine pitch: at 30 km/h the pitch is 2,
    /// and at 15 km/h it is 1.5.
    /// </summary>
    private float topSpeed = 30;					// max ileri hız   km/h
    private float maxReverseSpeed = 15;			// max geri hız   km/h
    /// <summary>
    /// Scaled by the coefficient passed to setTorques and setbrakeTorques: forward gas uses 2 for
    /// 12, reverse gas uses -1.5 for -9, and a hard brake uses 4 for 24.
    /// </summary>
    private float maxTorque = 6;					// aracın gücü 
    private float minSpeed;
    public int[] gearRatio;
    public int gear;
    /// <summary>
    /// Decreased by one each time the car enters a trigger tagged whitebox, and that object is
    /// destroyed at the same moment.
    /// </summary>
    public int whitebox;

    public AudioClip btnClip, crashClip, timeClip, completeClip;
    public Texture pause;
    public GUISkin mySkin, tutorialSkin;
    public Texture myStar, blankStar;
    public Texture restart, next, levels, tick, timeIsUp, crash;

    /// <summary>
    /// Each flag is set on entering the trigger tagged c1 to c4 and cleared on leaving it. The
    /// level counts as complete only while all four are true at once.
    /// </summary>
    private bool isC1OK = false;		//Collider bilgileri
    private bool isC2OK = false;
    private bool isC3OK = false;
    private bool isC4OK = false;
    private bool isParked = false;
    /// <summary>
    /// Guards that fire once: the interstitial and the rating request each run on the first Update
    /// after parking, and then never again in this level.
    /// </summary>
    private bool ad = true;
    private bool prompt = true;

    /// <summary>
    /// The remainder of timer divided by 60, used only to build the displayed text.
    /// </summary>
    public float seconds;			// sayac
    private float minutes;
    public int CurrentLevel = 1;
    /// <summary>
    /// Counts down once isTimerStart is set. The value left at parking chooses the star count, and
    /// reaching 0 ends the level.
    /// </summary>
    public float timer = 12f;
    public GUIText timerText;
    /// <summary>
    /// Set to true by the first gas drag in GasBreakGear, so the clock does not run before the
    /// player first accelerates.
    /// </summary>
    public bool isTimerStart = false;
    private bool isTimeOver = false;
    private bool isCrashed = false;

    /// <summary>
    /// Thresholds on the remaining time that Stars compares against, expected in the order minStar
    /// &lt; midStar &lt; maxStar.
    /// </summary>
    public float maxStar, midStar, minStar;
    /// <summary>
    /// Stars sets exactly one of the starr flags, and OnGUI reads it to choose the row of star
    /// textures. setStars keeps completion and stars from being recorded more than once.
    /// </summary>
    private bool starr_3, starr_2, starr_1, setStars;

    public Texture cam_Gesture;
    private bool tutorial;
    /// <summary>
    /// OnGUI runs several times per frame, so these flags make each end sound play only once.
    /// </summary>
    private bool crashSound, timeSound, completeSound;

    public Texture direksiyon;
    /// <summary>
    /// True from a touch that begins inside the steering square until a left-half touch ends. While
    /// it is false, SteeringWheel eases the angle back toward zero.
    /// </summary>
    private bool direksiyondami = false;
    /// <summary>
    /// Steering angle in degrees, clamped to ±360 by the drag code. The wheels get a tenth of it,
    /// so the steer angle is at most ±36 degrees.
    /// </summary>
    private double direksiyonaci = 0;
    /// <summary>
    /// The angle at the moment the current drag anchor was set. Each new angle is this value plus
    /// the drag offset from the anchor.
    /// </summary>
    private double deger;
    /// <summary>
    /// Touch position where the current drag anchor was set. The anchor is reset on touch begin and
    /// whenever the drag enters a different quadrant.
    /// </summary>
    private double ilkdokunmax;
    private double ilkdokunmay;
    private double dokunmax;
    private double dokunmay;
    /// <summary>
    /// One flag per quadrant of the steering square, true while the drag stays in that quadrant.
    /// Entering another quadrant clears the others and re-anchors, so the offset is always measured
    /// inside a single quadrant.
    /// </summary>
    private bool ilkkeza = false, ilkkezb = false, ilkkezc = false, ilkkezd = false;

    /// <summary>
    /// vitesNE is the gear-button texture drawn by OnGUI, swapped between vitesD and vitesR
    /// whenever the gear is toggled.
    /// </summary>
    public Texture vitesD, vitesR, vitesNE;
    public Rect gazLoc = new Rect(Screen.width * 6 / 7, Screen.height * 3 / 4, Screen.width / 7, Screen.height / 4);
    public Rect vitesNELoc = new Rect(Screen.width * 6 / 7, Screen.height / 4, Screen.width / 7, Screen.height / 4);
    public Rect pauseLoc = new Rect(Screen.width - Screen.height / 6, Screen.height / 50, Screen.height / 6, Screen.height / 6);
    public Rect frenLoc = new Rect(Screen.width * 9 / 14, Screen.height * 3 / 4, Screen.width / 6, Screen.height / 4);
    public Rect strWheelLoc = new Rect(0, Screen.height / 2, Screen.height / 2, Screen.height / 2);
    public Texture gaz, fren;
    /// <summary>
    /// vites is true for drive and false for reverse, and GasBreakGear toggles it on each tap in
    /// the gear area.
    /// </summary>
    private bool vites = true, hizdugme = false, frendugme = false;
    private double hiz;
    private bool isPaused = false;


    /// <summary>
    /// Static, so the ad object outlives this component across level loads, and the next level's
    /// AdMobInterstitial can destroy it before creating a new one.
    /// </summary>
    public static InterstitialAd interstitial;
    void Start()
    {
        // Each handler subscribed here is removed in OnDestroy, so the two lists must be kept in
        // step.
        UniRate.Instance.OnUserAttemptToRate +=
            OnUserAttemptToRate;
        UniRate.Instance.OnUserDeclinedToRate +=
            OnUserDeclinedToRate;
        UniRate.Instance.OnUserWantReminderToRate +=
            OnUserWantReminderToRate;
        UniRate.Instance.OnPromptedForRating +=
            OnPromptedForRating;

        Tutorial();
        // Moves the centre of mass to the body's local origin, which changes how the car leans and
        // rolls.
        rigidbody.centerOfMass = new Vector3(0f, 0f, 0f);
        // timeScale is global and stays set across level loads. The end screens and pause set it
        // to 0, so each level starts by restoring normal time.
        Time.timeScale = 1;
        // The car starts in drive (vites is true), so the button texture must start as the drive
        // texture to match.
        vitesNE = vitesD;
        starr_1 = false;
        starr_2 = false;
        starr_3 = false;
        Menu.bannerView.Hide();
        // Loading starts at level start, so the ad has time to be ready when the car parks or the
        // player leaves. Show is only ever called after IsLoaded returns true.
        AdMobInterstitial();
    }

    void AdMobInterstitial()
    {
        // The previous level's interstitial is released before a new one takes its place.
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd("ca-app-pub-0000000000000000/0000000000");
        // A default request with no extra options.
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    /// <summary>
    /// Shows the tutorial overlay only when the tutorial key is absent, then stores the key. Only
    /// the key's presence is checked, not its value of 1.
    /// </summary>
    void Tutorial()
    {
        if (!PlayerPrefs.HasKey("tutorial"))
        {
            PlayerPrefs.SetInt("tutorial", 1);
            tutorial = true;
        }
        else { tutorial = false; }
    }

    /// <summary>
    /// Removes the rating handlers added in Start when the level is left.
    /// </summary>
    void OnDestroy()
    {
        UniRate.Instance.OnUserAttemptToRate -=
            OnUserAttemptToRate;
        UniRate.Instance.OnUserDeclinedToRate -=
            OnUserDeclinedToRate;
        UniRate.Instance.OnUserWantReminderToRate -=
            OnUserWantReminderToRate;
        UniRate.Instance.OnPromptedForRating -=
            OnPromptedForRating;
    }

    /// <summary>
    /// The four rating handlers differ only in the event they report: the prompt itself is sent as
    /// a Popup event, and the player's choices as Button events.
    /// </summary>
    void OnUserAttemptToRate()
    {
        Analytics.gua.sendEventHit("Button", "UserAttemptToRate", null, -1);
    }

    void OnUserDeclinedToRate()
    {
        Analytics.gua.sendEventHit("Button", "UserDeclinedToRate", null, -1);
    }

    void OnUserWantReminderToRate()
    {
        Analytics.gua.sendEventHit("Button", "UserWantReminderToRate", null, -1);
    }

    void OnPromptedForRating()
    {
        Analytics.gua.sendEventHit("Popup", "PromptedForRating", null, -1);
    }

    void Update()
    {
        // EngineSound runs before GasBreakGear refreshes curretSpeed, and Wheels reads
        // direksiyonaci before SteeringWheel changes it. Both therefore act on values from the
        // previous frame.
        currentPitch = audio.pitch;
        EngineSound();
        Wheels();
        SteeringWheel();
        GasBreakGear();
        Suspension();
        Timer();
        // These two react to isParked, which OnGUI sets, so they fire on the Update after
        // completion. Update still runs while timeScale is 0.
        InterstitialAdShow();
        PromptRate();
    }

    void InterstitialAdShow()
    {
        // The ad flag is cleared even when no ad has loaded yet, so an ad that finishes loading
        // later is not shown at parking.
        if (isParked == true && ad == true)
        {
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
            }
            ad = false;
        }
    }

    void PromptRate()
    {
        if (isParked == true && prompt == true)
        {
            // The return value is ignored. The prompt flag ensures this request is made only once
            // per level.
            UniRate.Instance.ShouldPromptForRating();
            prompt = false;
        }
    }

    /// <summary>
    /// Drives the car from the Vertical and Horizontal input axes instead of touches.
    /// </summary>
    void Engine()
    {

        // Circumference (2πr) times rpm gives metres per minute, and ×60/1000 turns that into
        // km/h. For example, radius 0.3 at 200 rpm gives 377 m/min, which is 22.6 km/h and rounds
        // to 23.
        curretSpeed = 2 * Mathf.PI * wheelRL.radius * wheelRL.rpm * 60 / 1000;
        curretSpeed = Mathf.Round(curretSpeed);

        if (curretSpeed < topSpeed && curretSpeed > -maxReverseSpeed)
        {
            wheelRR.motorTorque = maxTorque * Input.GetAxis("Vertical");
            wheelRL.motorTorque = maxTorque * Input.GetAxis("Vertical");
            wheelFR.motorTorque = maxTorque * Input.GetAxis("Vertical");   // my own modification for foward wheel drive
            wheelFL.motorTorque = maxTorque * Input.GetAxis("Vertical");
        }
        else
        {
            wheelRR.motorTorque = 0;
            wheelRL.motorTorque = 0;
        }

        // The coasting brake is on whenever Vertical is released and off while it is held.
        if (!Input.GetButton("Vertical"))
        {
            wheelRR.brakeTorque = decelarationSpeed;
            wheelRL.brakeTorque = decelarationSpeed;
            wheelFR.brakeTorque = decelarationSpeed;
            wheelFL.brakeTorque = decelarationSpeed;
        }
        else
        {
            wheelRR.brakeTorque = 0;
            wheelRL.brakeTorque = 0;
            wheelFR.brakeTorque = 0;
            wheelFL.brakeTorque = 0;
        }

        // Mathf.Lerp clamps its factor to 0..1, so steering falls from 30 to 3 degrees as speed
        // rises to 50 and then stays at 3. At speed 25 the factor is 0.5, giving 16.5 degrees,
        // which the Horizontal axis then scales.
        float lowSpeedFactor = rigidbody.velocity.magnitude / lowestSteerAtSpeed;
        float speedDependentSteerAngle = Mathf.Lerp(lowspeedsteerangle, highspeedsteerangle, lowSpeedFactor);
        speedDependentSteerAngle = speedDependentSteerAngle * Input.GetAxis("Horizontal");
        wheelFR.steerAngle = speedDependentSteerAngle;
        wheelFL.steerAngle = speedDependentSteerAngle;

    }

    void Wheels()
    {

        // For example, a full wheel turn of 360 gives a 36-degree steer angle on both front
        // colliders.
        wheelFR.steerAngle = (float)(direksiyonaci / 10);
        wheelFL.steerAngle = (float)(direksiyonaci / 10);
        // Each wheel mesh spins at its own collider's rpm, converted to degrees per frame.
        // Example: 60 rpm gives 360 degrees per second.
        wheelFLtrans.Rotate(wheelFL.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        wheelFRtrans.Rotate(wheelFR.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        wheelRLtrans.Rotate(wheelRL.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        wheelRRtrans.Rotate(wheelRR.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        // Rewriting the Euler angles after Rotate keeps the accumulated spin in x and replaces the
        // yaw each frame with the collider's steer angle minus the current z.
        wheelFLtrans.transform.localEulerAngles = new Vector3(wheelFLtrans.transform.localEulerAngles.x, wheelFL.steerAngle - wheelFLtrans.localEulerAngles.z, wheelFLtrans.transform.localEulerAngles.z);
        wheelFRtrans.transform.localEulerAngles = new Vector3(wheelFRtrans.transform.localEulerAngles.x, wheelFR.steerAngle - wheelFRtrans.localEulerAngles.z, wheelFRtrans.transform.localEulerAngles.z);

    }

    /// <summary>
    /// Places each wheel mesh where its tyre would touch the ground. The ray reaches radius plus
    /// suspensionDistance below the collider. On a hit, the mesh centre sits one radius above the
    /// contact point; on a miss, it hangs at full suspension travel. With radius 0.4 and suspension
    /// 0.2, a hit 0.5 below gives a centre 0.1 below the collider.
    /// </summary>
    void Suspension()
    {
        RaycastHit wheelHit;
        Vector3 temp;

        // FL kısmındaki tekerleklerin 
        if (Physics.Raycast(wheelFL.transform.position, -wheelFL.transform.up, out wheelHit, (wheelFL.radius + wheelFL.suspensionDistance)))
        {
            temp = wheelHit.point + wheelFL.transform.up * wheelFL.radius;
        }
        else
        {
            temp = wheelFL.transform.position - wheelFL.transform.up * wheelFL.suspensionDistance;
        }
        wheelFLtrans.position = temp;

        if (Physics.Raycast(wheelFR.transform.position, -wheelFR.transform.up, out wheelHit, (wheelFR.radius + wheelFR.suspensionDistance)))
        {
            temp = wheelHit.point + wheelFR.transform.up * wheelFR.radius;
        }
        else
        {
            temp = wheelFR.transform.position - wheelFR.transform.up * wheelFR.suspensionDistance;
        }
        wheelFRtrans.position = temp;

        if (Physics.Raycast(wheelRL.transform.position, -wheelRL.transform.up, out wheelHit, (wheelRL.radius + wheelRL.suspensionDistance)))
        {
            temp = wheelHit.point + wheelRL.transform.up * wheelRL.radius;
        }
        else
        {
            temp = wheelRL.transform.position - wheelRL.transform.up * wheelRL.suspensionDistance;
        }
        wheelRLtrans.position = temp;

        if (Physics.Raycast(wheelRR.transform.position, -wheelRR.transform.up, out wheelHit, (wheelRR.radius + wheelRR.suspensionDistance)))
        {
            temp = wheelHit.point + wheelRR.transform.up * wheelRR.radius;
        }
        else
        {
            temp = wheelRR.transform.position - wheelRR.transform.up * wheelRR.suspensionDistance;
        }
        wheelRRtrans.position = temp;
    }

    void EngineSound()
    {
        // Pitch is 1 at rest, above 1 going forward and below 1 in reverse: -15 km/h gives 0.5.
        audio.pitch = (curretSpeed / topSpeed) + 1;
    }

    void OnGUI()
    {
        // The tutorial overlay stays up until its button is pressed, and it is drawn first so the
        // rest of the GUI is drawn over it.
        if (tutorial)
        {
            GUI.skin = tutorialSkin;
            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), " ");
            if (GUI.Button(new Rect(Screen.height * 3 / 5, Screen.width / 8, Screen.height / 2, Screen.height / 2), cam_Gesture))
            {
                tutorial = false;
            }
        }
        else { GUI.skin = mySkin; }

        if (isC1OK == true && isC2OK == true && isC3OK == true && isC4OK == true)
        {
            // Completion branch: the engine clip is stopped and cleared, so the looping engine
            // sound does not come back. timeScale 0 freezes physics and the countdown while OnGUI
            // and Update keep running.
            audio.pitch = 1f;//engine sound pitch level
            isParked = true;
            if (!completeSound)
            {
                audio.Stop();
                audio.clip = null;
                audio.pitch = 1f;
                audio.volume = 0.5f;
                audio.PlayOneShot(completeClip, 0.5f);
                completeSound = true;
            }
            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), tick);
            Time.timeScale = 0;
            if (!setStars)
            {
                // Completion and stars are saved only on the first pass. The timer has already
                // stopped, because Timer does nothing once isParked is set.
                MadLevelProfile.SetCompleted(MadLevel.currentLevelName, true);
                Stars();
                setStars = true;
            }
            // This restart leaves timeScale at 0. Start in the reloaded level sets it back to 1.
            if (GUI.Button(new Rect(Screen.width * 11 / 32, Screen.height * 30 / 40, Screen.width / 7, Screen.height / 5), restart))
            {
                Application.LoadLevel(Application.loadedLevelName);
                audio.volume = 1;
                audio.PlayOneShot(btnClip, 1);
                MadLevel.ReloadCurrent();
            }
            if (GUI.Button(new Rect(Screen.width * 17 / 32, Screen.height * 30 / 40, Screen.width / 7, Screen.height / 5), next))
            {
                audio.volume = 1;
                audio.PlayOneShot(btnClip, 1);
                // After the last level, the player goes to the Game Finished scene instead of a
                // next level.
                if (MadLevel.HasNext(MadLevel.Type.Level))
                {
                    MadLevel.LoadNext(MadLevel.Type.Level);
                }
                else
                {
                    MadLevel.LoadLevelByName("Game Finished");
                }
            }
            // Only one starr flag is ever set, so exactly one row of one, two or three filled
            // stars is drawn. The star buttons are for display only.
            if (starr_1 == true)
            {
                GUI.Button(new Rect(Screen.width * 2 / 7, Screen.height * 7 / 14, Screen.width / 7, Screen.height / 5), myStar);
                GUI.Button(new Rect(Screen.width * 3 / 7, Screen.height * 7 / 14, Screen.width / 7, Screen.height / 5), blankStar);
                GUI.Button(new Rect(Screen.width * 4 / 7, Screen.height * 7 / 14, Screen.width / 7, Screen.height / 5), blankStar);
            }
            else if (starr_2 == true)
            {
                GUI.Button(new Rect(Screen.width * 2 / 7, Screen.height * 7 / 14, Screen.width / 7, Screen.height / 5), myStar);
                GUI.Button(new Rect(Screen.width * 3 / 7, Screen.height * 7 / 14, Screen.width / 7, Screen.height / 5), myStar);
                GUI.Button(new Rect(Screen.width * 4 / 7, Screen.height * 7 / 14, Screen.width / 7, Screen.height / 5), blankStar);
            }
            else if (starr_3 == true)
            {
                GUI.Button(new Rect(Screen.width * 2 / 7, Screen.height * 7 / 14, Screen.width / 7, Screen.height / 5), myStar);
                GUI.Button(new Rect(Screen.width * 3 / 7, Screen.height * 7 / 14, Screen.width / 7, Screen.height / 5), myStar);
                GUI.Button(new Rect(Screen.width * 4 / 7, Screen.height * 7 / 14, Screen.width / 7, Screen.height / 5), myStar);
            }
        }
        // These textures are drawn with GUI.Button, but the return value is ignored. GasBreakGear
        // tests raw touch positions in the matching areas, with touch y counted from the bottom
        // and GUI y from the top. Moving a texture here does not move its hit area.
        if (isC1OK == false || isC2OK == false || isC3OK == false || isC4OK == false)
        {
            if (!isPaused && !isTimeOver && !isCrashed)
            {
                GUI.Button(new Rect(Screen.width * 6 / 7, Screen.height * 3 / 4, Screen.width / 7, Screen.height / 4), gaz);//Direksiyon üstüne GAZ
                GUI.Button(new Rect(Screen.width * 6 / 7, Screen.height / 4, Screen.width / 7, Screen.height / 4), vitesNE);//Direksiyon üstüne VitesD
                GUI.Button(new Rect(Screen.width * 9 / 14, Screen.height * 3 / 4, Screen.width / 7, Screen.height / 4), fren);//Direksiyon üstüne FREN
            }
        }
        // Pause overlay: restart reloads the level, and the level-select button leaves and shows
        // the interstitial if one is loaded.
        if (isPaused)
        {
            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "");
            if (GUI.Button(new Rect(Screen.width * 11 / 32, Screen.height * 13 / 40, Screen.width / 7, Screen.height / 5), restart))
            {
                Application.LoadLevel(Application.loadedLevelName);
                audio.volume = 1;
                audio.PlayOneShot(btnClip, 1);
                MadLevel.ReloadCurrent();
            }
            if (GUI.Button(new Rect(Screen.width * 17 / 32, Screen.height * 13 / 40, Screen.width / 7, Screen.height / 5), levels))
            {
                audio.volume = 1;
                audio.PlayOneShot(btnClip, 1);
                MadLevel.LoadLevelByName("Level Select Scene");
                if (interstitial.IsLoaded())
                {
                    interstitial.Show();
                }
            }

        }
        if (isC1OK == false || isC2OK == false || isC3OK == false || isC4OK == false)
        {
            // Pausing stores nothing else: audio.Pause and timeScale 0 freeze sound, physics and
            // the countdown, and pressing again reverses both.
            if (GUI.Button(new Rect(Screen.width - Screen.height / 6, Screen.height / 50, Screen.height / 6, Screen.height / 6), pause))
            {
                if (isPaused == false)
                {
                    audio.Pause();
                    audio.PlayOneShot(btnClip, 1);
                    Time.timeScale = 0;
                    isPaused = true;
                }
                else if (isPaused == true)
                {
                    audio.PlayOneShot(btnClip, 1);
                    audio.Play();
                    Time.timeScale = 1;
                    isPaused = false;
                }
            }
        }
        // Time-out overlay, entered when Timer sets isTimeOver and has already set timeScale to 0.
        if (isTimeOver)
        {
            audio.pitch = 1f;
            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), timeIsUp);
            if (!timeSound)
            {
                audio.Stop();
                audio.clip = null;
                audio.volume = 0.4f;
                audio.PlayOneShot(timeClip, 0.4f);
                timeSound = true;
            }
            if (GUI.Button(new Rect(Screen.width * 11 / 32, Screen.height * 13 / 40, Screen.width / 7, Screen.height / 5), restart))
            {
                isTimeOver = false;
                Time.timeScale = 1;
                audio.volume = 1;
                audio.PlayOneShot(btnClip, 1);
                MadLevel.ReloadCurrent();
            }
            if (GUI.Button(new Rect(Screen.width * 17 / 32, Screen.height * 13 / 40, Screen.width / 7, Screen.height / 5), levels))
            {
                audio.volume = 1;
                audio.PlayOneShot(btnClip, 1);
                MadLevel.LoadLevelByName("Level Select Scene");
                if (interstitial.IsLoaded())
                {
                    interstitial.Show();
                }
            }
        }
        // Crash overlay, entered when a trigger without a tag was touched. OnTriggerExit never
        // clears isCrashed, so it lasts until the level reloads.
        if (isCrashed)
        {
            audio.pitch = 1f;
            if (!crashSound)
            {
                audio.Stop();
                audio.clip = null;
                audio.volume = 0.4f;
                audio.PlayOneShot(crashClip, 0.4f);
                crashSound = true;
            }
            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), crash);
            Time.timeScale = 0;
            if (GUI.Button(new Rect(Screen.width * 11 / 32, Screen.height * 13 / 40, Screen.width / 7, Screen.height / 5), restart))
            {
                isTimeOver = false;
                Time.timeScale = 1;
                audio.volume = 1;
                audio.PlayOneShot(btnClip, 1);
                MadLevel.ReloadCurrent();
            }
            if (GUI.Button(new Rect(Screen.width * 17 / 32, Screen.height * 13 / 40, Screen.width / 7, Screen.height / 5), levels))
            {
                audio.volume = 1;
                audio.PlayOneShot(btnClip, 1);
                MadLevel.LoadLevelByName("Level Select Scene");
                if (interstitial.IsLoaded())
                {
                    interstitial.Show();
                }
            }
        }
        if (isC1OK == false || isC2OK == false || isC3OK == false || isC4OK == false)
        {
            if (!isPaused && !isTimeOver && !isCrashed)
            {
                // RotateAroundPivot changes GUI.matrix for everything drawn after it in this call,
                // so the wheel must stay the last thing drawn. The pivot (h/4, 3h/4) is the centre
                // of the wheel's square rect.
                GUIUtility.RotateAroundPivot((float)direksiyonaci, new Vector2(Screen.height / 4, Screen.height - Screen.height / 4));
                GUI.DrawTexture(new Rect(0, Screen.height / 2, Screen.height / 2, Screen.height / 2), direksiyon, ScaleMode.StretchToFill);//Direksiyon

            }
        }
    }
    /// <summary>
    /// Sets the same motor torque on all four wheels, with the sign choosing the direction: 2 gives
    /// 12 forward and -1.5 gives 9 in reverse.
    /// </summary>
    void setTorques(float torqueCoef)
    {
        wheelRR.motorTorque = maxTorque * torqueCoef;
        wheelRL.motorTorque = maxTorque * torqueCoef;
        wheelFR.motorTorque = maxTorque * torqueCoef;   // my own modification for foward wheel drive
        wheelFL.motorTorque = maxTorque * torqueCoef;
    }
    /// <summary>
    /// Brake torque is also scaled from maxTorque, so 4 gives 24 and 0 releases the brake.
    /// </summary>
    void setbrakeTorques(float torqueCoef)
    {
        wheelRR.brakeTorque = maxTorque * torqueCoef;
        wheelRL.brakeTorque = maxTorque * torqueCoef;
        wheelFR.brakeTorque = maxTorque * torqueCoef;
        wheelFL.brakeTorque = maxTorque * torqueCoef;
    }

    /// <summary>
    /// Alternative touch controls on the rightmost sixth of the screen, in touch coordinates with
    /// the origin at bottom-left. A drag between h/6 and h/3 applies gas and a drag below h/6
    /// applies the brake, and a touch ending in either band releases it.
    /// </summary>
    void TouchButtons()
    {
        curretSpeed = 2 * Mathf.PI * wheelRL.radius * wheelRL.rpm * 60 / 1000;
        curretSpeed = Mathf.Round(curretSpeed);
        wheelFLtrans.transform.localEulerAngles = new Vector3(wheelFLtrans.transform.localEulerAngles.x, wheelFL.steerAngle - wheelFLtrans.localEulerAngles.z, wheelFLtrans.transform.localEulerAngles.z);
        wheelFRtrans.transform.localEulerAngles = new Vector3(wheelFRtrans.transform.localEulerAngles.x, wheelFR.steerAngle - wheelFRtrans.localEulerAngles.z, wheelFRtrans.transform.localEulerAngles.z);

        foreach (Touch loctouch in Input.touches)
        {

            if (loctouch.phase == TouchPhase.Moved)
            {


                if (loctouch.position.x > (Screen.width / 6 * 5))
                {
                    if ((loctouch.position.y > (Screen.height / 6)) && (loctouch.position.y < (Screen.height / 3)))
                    {
                        if (curretSpeed < topSpeed && curretSpeed > -maxReverseSpeed)
                        {
                            setTorques(2);
                        }
                        else
                        {
                            setTorques(0);
                        }
                    }
                    else if ((loctouch.position.y > (0f)) && (loctouch.position.y < (Screen.height / 6)))
                    {
                        if (curretSpeed < topSpeed && curretSpeed > -maxReverseSpeed)
                        {
                            setbrakeTorques(2);
                        }
                        else
                        {
                            setTorques(0);
                        }
                    }
                }
            }
            else if (loctouch.phase == TouchPhase.Ended)
            {


                if (loctouch.position.x > (Screen.width / 6 * 5))
                {
                    if ((loctouch.position.y > (Screen.height / 6)) && (loctouch.position.y < (Screen.height / 3)))
                    {
                        setTorques(0);
                    }
                    else if ((loctouch.position.y > (0f)) && (loctouch.position.y < (Screen.height / 6)))
                    {
                        setbrakeTorques(0);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Turns drags in the lower-left square of side h/2 into direksiyonaci. While the wheel is not
    /// held, the angle moves 4 degrees per frame toward zero and stops inside ±3. For example, -10
    /// becomes -6, then -2, and then stays there.
    /// </summary>
    void SteeringWheel()
    {
        if (direksiyondami == false)
        {
            if (direksiyonaci < -3)
            {
                direksiyonaci += 4;
            }
            else if (direksiyonaci > 3)
            {
                direksiyonaci -= 4;
            }
        }
        if (Input.touchCount > 0)
        {

            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch myTouch = Input.touches[i];
                // Only touches on the left half of the screen are considered, so the gas and brake
                // fingers on the right never steer.
                if (myTouch.position.x < Screen.width / 2)
                {
                    if (myTouch.phase == TouchPhase.Began)
                    {
                        // A touch that starts anywhere in the square anchors the drag and marks
                        // the wheel as held.
                        if (myTouch.position.x > (0f) && myTouch.position.y < (Screen.height / 2) && myTouch.position.x < (Screen.height / 2) && myTouch.position.y > (0f))
                        {
                            ilkdokunmax = myTouch.position.x;
                            ilkdokunmay = myTouch.position.y;
                            direksiyondami = true;
                            deger = direksiyonaci;
                        }
                    }
                    if (myTouch.phase == TouchPhase.Moved)
                    {
                        // Upper-left quadrant. The signs of the x and y terms differ per quadrant,
                        // so that a clockwise drag around the centre always increases the angle.
                        // With a screen height of 800, dragging 100 px right here adds 45 degrees
                        // to deger.
                        if (myTouch.position.x > (0f) && myTouch.position.y < (Screen.height / 2) && myTouch.position.x < (Screen.height / 4) && myTouch.position.y > (Screen.height / 4))
                        {
                            if (ilkkeza == false)
                            {
                                ilkkezb = false;
                                ilkkezc = false;
                                ilkkezd = false;
                                ilkdokunmax = myTouch.position.x;
                                ilkdokunmay = myTouch.position.y;
                                ilkkeza = true;
                                deger = direksiyonaci;
                            }
                            dokunmax = myTouch.position.x;
                            dokunmay = myTouch.position.y;
                            direksiyonaci = 360 * (dokunmax - ilkdokunmax) / Screen.height + 360 * (dokunmay - ilkdokunmay) / Screen.height + deger;
                            if (direksiyonaci > 360)
                            {
                                direksiyonaci = 360;
                            }
                            else if (direksiyonaci < -360)
                            {
                                direksiyonaci = -360;
                            }
                        }
                        else if (myTouch.position.x > (Screen.height / 4) && myTouch.position.y < (Screen.height / 2) && myTouch.position.x < (Screen.height / 2) && myTouch.position.y > (Screen.height / 4))
                        {
                            if (ilkkezb == false)
                            {
                                ilkkeza = false;
                                ilkkezc = false;
                                ilkkezd = false;
                                ilkdokunmax = myTouch.position.x;
                                ilkdokunmay = myTouch.position.y;
                                ilkkezb = true;
                                deger = direksiyonaci;
                            }
                            dokunmax = myTouch.position.x;
                            dokunmay = myTouch.position.y;
                            direksiyonaci = 360 * (dokunmax - ilkdokunmax) / Screen.height + (-360) * (dokunmay - ilkdokunmay) / Screen.height + deger;
                            if (direksiyonaci > 360)
                            {
                                direksiyonaci = 360;
                            }
                            else if (direksiyonaci < -360)
                            {
                                direksiyonaci = -360;
                            }
                        }
                        else if (myTouch.position.x > (0f) && myTouch.position.y < (Screen.height / 4) && myTouch.position.x < (Screen.height / 4) && myTouch.position.y > (0f))
                        {
                            if (ilkkezc == false)
                            {
                                ilkkeza = false;
                                ilkkezb = false;
                                ilkkezd = false;
                                ilkdokunmax = myTouch.position.x;
                                ilkdokunmay = myTouch.position.y;
                                ilkkezc = true;
                                deger = direksiyonaci;
                            }
                            dokunmax = myTouch.position.x;
                            dokunmay = myTouch.position.y;
                            direksiyonaci = (-360) * (dokunmax - ilkdokunmax) / Screen.height + (360) * (dokunmay - ilkdokunmay) / Screen.height + deger;
                            if (direksiyonaci > 360)
                            {
                                direksiyonaci = 360;
                            }
                            else if (direksiyonaci < -360)
                            {
                                direksiyonaci = -360;
                            }
                        }
                        else if (myTouch.position.x > (Screen.height / 4) && myTouch.position.y < (Screen.height / 4) && myTouch.position.x < (Screen.height / 2) && myTouch.position.y > (0f))
                        {
                            if (ilkkezd == false)
                            {
                                ilkkeza = false;
                                ilkkezb = false;
                                ilkkezc = false;
                                ilkdokunmax = myTouch.position.x;
                                ilkdokunmay = myTouch.position.y;
                                ilkkezd = true;
                                deger = direksiyonaci;
                            }
                            dokunmax = myTouch.position.x;
                            dokunmay = myTouch.position.y;
                            direksiyonaci = (-360) * (dokunmax - ilkdokunmax) / Screen.height + (-360) * (dokunmay - ilkdokunmay) / Screen.height + deger;
                            if (direksiyonaci > 360)
                            {
                                direksiyonaci = 360;
                            }
                            else if (direksiyonaci < -360)
                            {
                                direksiyonaci = -360;
                            }
                        }
                        else
                        {
                            // Leaving the square clears every quadrant flag, so the drag
                            // re-anchors on its next entry and the angle does not jump.
                            ilkkeza = false;
                            ilkkezb = false;
                            ilkkezc = false;
                            ilkkezd = false;
                        }
                    }
                    if (myTouch.phase == TouchPhase.Ended)
                    {
                        // Any left-half touch that ends releases the wheel, and auto-centring
                        // resumes on the next frame.
                        direksiyondami = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles the gear, gas and brake touches in touch coordinates, where y runs up from the
    /// bottom. Torques persist after they are set: they change only on Moved events and are cleared
    /// on Ended, so a finger that is still keeps the last torque.
    /// </summary>
    void GasBreakGear()
    {
        curretSpeed = 2 * Mathf.PI * wheelRL.radius * wheelRL.rpm * 60 / 1000;
        curretSpeed = Mathf.Round(curretSpeed);
        foreach (Touch loctouch in Input.touches)
        {

            if (loctouch.phase == TouchPhase.Began)
            {


                // Began fires once per touch, so each tap in the gear area toggles the gear once
                // and swaps the drawn texture to match.
                if (loctouch.position.x > (Screen.width * 6 / 7) && loctouch.position.x < (Screen.width) && loctouch.position.y > (Screen.height / 2) && loctouch.position.y < (Screen.height * 3 / 4))
                {
                    if (vites == true)
                    {
                        vites = false;
                        vitesNE = vitesR;
                    }
                    else
                    {
                        vites = true;
                        vitesNE = vitesD;
                    }
                }
            }

            if (loctouch.phase == TouchPhase.Moved)
            {


                // Gas and brake respond only in the bottom quarter of the screen.
                if (loctouch.position.y < ((Screen.height / 4)))
                {

                    //GAZ
                    if (vites == true)
                    {
                        //ILERI GAZ
                        if (loctouch.position.x > (Screen.width * 6 / 7))
                        {
                            // Forward gas stops 2 km/h short of topSpeed, which is 28 with the
                            // default of 30.
                            if (curretSpeed < topSpeed - 2 && curretSpeed > -maxReverseSpeed - 2)
                            {
                                setTorques(2);
                            }
                            else
                            {
                                setTorques(0);
                            }
                        }

                    }
                    if (!vites)
                    {
                        //GERI GAZ
                        if (loctouch.position.x > (Screen.width * 6 / 7))
                        {
                            if (curretSpeed < topSpeed && curretSpeed > -maxReverseSpeed)
                            {
                                // Reverse gas gives -9 torque while the speed stays above -15.
                                setTorques(-1.5f);
                            }
                            else
                            {
                                setTorques(0);
                            }
                        }
                    }

                    //FREN
                    if (vites == true)
                    {
                        if (loctouch.position.x > (Screen.width * 9 / 14) && loctouch.position.x < (Screen.width * 11 / 14))
                        {
                            if (curretSpeed < topSpeed || curretSpeed == topSpeed)
                            {
                                if (curretSpeed > -maxReverseSpeed || curretSpeed == -maxReverseSpeed)
                                {
                                    // In drive, moving forward gets the hard brake (24). Standing
                                    // still or rolling backward gets only 6.
                                    if (curretSpeed != 0 && curretSpeed > 0)
                                    {
                                        setbrakeTorques(4);
                                    }
                                    else
                                    {
                                        setbrakeTorques(1);
                                    }
                                }
                                else
                                {
                                    setbrakeTorques(1);
                                }
                            }
                            else
                            {
                                setbrakeTorques(1);
                            }
                        }
                    }

                    //GERI FREN
                    if (!vites)
                    {
                        if (loctouch.position.x > (Screen.width * 9 / 14) && loctouch.position.x < (Screen.width * 11 / 14))
                        {

                            // In reverse, any motion within the speed limits gets 15. Standing
                            // still, or a speed beyond those limits, gets 6.
                            if (curretSpeed < 0)
                            {
                                if (curretSpeed > -maxReverseSpeed || curretSpeed == -maxReverseSpeed)
                                {
                                    setbrakeTorques(2.5f);
                                }
                                else
                                {
                                    setbrakeTorques(1);
                                }
                            }//Hareket -
                            else if (curretSpeed > 0)
                            {
                                if (curretSpeed < topSpeed || curretSpeed == topSpeed)
                                {
                                    setbrakeTorques(2.5f);
                                }
                                else
                                {
                                    setbrakeTorques(1);
                                }
                            }//Hareket +
                            else
                            {
                                setbrakeTorques(1);
                            }//Hareketsiz
                        }
                    }

                    if (loctouch.position.x > (Screen.width * 6 / 7))
                    {
                        // The countdown starts on the first gas drag, and only drags in drive or
                        // reverse start it.
                        isTimerStart = true;
                    }
                }
            }
            else if (loctouch.phase == TouchPhase.Ended)
            {



                // On release, the gas column clears motor torque and the brake column clears brake
                // torque. A release in the top quarter is ignored.
                if (loctouch.position.y < ((Screen.height * 3 / 4)))
                {
                    //GAZ
                    if (loctouch.position.x > (Screen.width * 6 / 7))
                    {
                        setTorques(0);
                    }

                    //FREN
                    else if (loctouch.position.x > (Screen.width * 9 / 14) && loctouch.position.x < (Screen.width * 11 / 14))
                    {
                        setbrakeTorques(0);
                    }
                }
            }
        }
    }

    void Timer()
    {
        if (!isParked && isTimerStart)
        {
            // deltaTime is scaled by timeScale, so the countdown stops while time is frozen by
            // pause or an end screen.
            timer -= Time.deltaTime;
            // Clamping to exactly 0 is what allows the equality test below to detect the time-out.
            if (timer < 0f) { timer = 0; }
            seconds = timer % 60;	// set seconds variable to be the remainder when var 'time' is divided by 60
            // For example, timer 65.3 gives minutes 1.09 and seconds 5.3, which display as 1:05.
            minutes = timer / 60;

            // Below 10 seconds the shown whole seconds get a leading zero.
            if (seconds < 10f)
            {
                timerText.text = "" + Mathf.Floor(minutes) + ":0" + Mathf.Floor(seconds);
            }
            else
            {
                timerText.text = "" + Mathf.Floor(minutes) + ":" + Mathf.Floor(seconds);
            }
            if (timer == 0)
            {
                isTimeOver = true;
                Time.timeScale = 0;
            }
        }
    }

    /// <summary>
    /// Chooses stars from the remaining time. With minStar 3, midStar 6 and maxStar 9, timer 7
    /// gives three stars, 5 gives two and 2 gives one. Any value outside these ranges, including
    /// exactly 0 or at least maxStar, gets one star. A higher count also stores every lower star
    /// key, and keys are only ever set to true.
    /// </summary>
    void Stars()
    {
        if (midStar <= timer && timer < maxStar)
        {
            MadLevelProfile.SetLevelBoolean(MadLevel.currentLevelName, "star_3", true);
            MadLevelProfile.SetLevelBoolean(MadLevel.currentLevelName, "star_2", true);
            MadLevelProfile.SetLevelBoolean(MadLevel.currentLevelName, "star_1", true);
            starr_3 = true;
        }
        else if (minStar < timer && timer <= midStar)
        {
            MadLevelProfile.SetLevelBoolean(MadLevel.currentLevelName, "star_2", true);
            MadLevelProfile.SetLevelBoolean(MadLevel.currentLevelName, "star_1", true);
            starr_2 = true;
        }
        else if (0f < timer && timer <= minStar)
        {
            MadLevelProfile.SetLevelBoolean(MadLevel.currentLevelName, "star_1", true);
            starr_1 = true;
        }
        else
        {
            MadLevelProfile.SetLevelBoolean(MadLevel.currentLevelName, "star_1", true);
            starr_1 = true;
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // A collider carries one tag, so at most one of these tests matches. The Hold tag reloads
        // the current level at once.
        if (col.gameObject.tag == "Hold") { MadLevel.LoadLevelByName(MadLevel.currentLevelName); }
        if (col.gameObject.tag == "c1") { isC1OK = true; }
        if (col.gameObject.tag == "c2") { isC2OK = true; }
        if (col.gameObject.tag == "c3") { isC3OK = true; }
        if (col.gameObject.tag == "c4") { isC4OK = true; }
        // Any trigger left Untagged counts as a crash.
        if (col.gameObject.tag == "Untagged") { isCrashed = true; }
        if (col.gameObject.tag == "whitebox") { Destroy(col.gameObject); whitebox -= 1; }
    }
    void OnTriggerExit(Collider col)
    {
        // Leaving a zone clears only that zone's flag. The crash flag and the whitebox count are
        // not undone on exit.
        if (col.gameObject.tag == "c1") { isC1OK = false; }
        if (col.gameObject.tag == "c2") { isC2OK = false; }
        if (col.gameObject.tag == "c3") { isC3OK = false; }
        if (col.gameObject.tag == "c4") { isC4OK = false; }
    }
}
