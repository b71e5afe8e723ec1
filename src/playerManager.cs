/*
 * Runs a small player state machine. In Ready, the player object drifts right each frame, and
 * entering a trigger in that state fires the StartingPoint animation. State changes made through
 * currentState run exit and enter hooks, and the latest instance becomes Shared and survives scene
 * loads.
 */
using UnityEngine;

public class playerManager : MonoBehaviour {

    public GameObject playerObject;

    public Animator playerAnimator;
    public enum States
    {
        Idle,
        Ready,
        ReadyForStart,
        Run,
        Hit,
        Dead,
    }
	public States _currentState;

    // 멤버 변수는 소문자
    private static playerManager _shared = null;
    public static playerManager Shared
    {
        get
        {
            return _shared;
        }
    }

    /// <summary>
    /// Setting this property, even to the current value, calls onExitState with the old state and
    /// then onEnterState with the new one; both hooks are empty here.
    /// </summary>
    public States currentState
    {
        get
        {
            return _currentState;
        }

        set
        {
            onExitState(_currentState);
            _currentState = value;
            onEnterState(_currentState);
        }
    }

	// Use this for initialization
	void Awake () {

        _shared = this;
        // Passing the component keeps its whole GameObject across scene loads.
        DontDestroyOnLoad(_shared);

    }

    void Start()
    {
        // Writes the field directly, so no hooks run for this first state.
        _currentState = States.Ready;
    }

    void Update()
    {
        switch (_currentState)
        {
            case States.Idle:
                

                break;
            case States.Ready:
                // Moves one world unit per second along +x, regardless of frame rate.
                Vector3 moveObject = Vector3.right * Time.deltaTime;
                playerObject.transform.position += moveObject;

                break;
            case States.ReadyForStart:
           

                break;
            case States.Run:
                
     

                break;
            case States.Hit:
                

                break;

            case States.Dead:
                

                break;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        switch (_currentState)
        {
            case States.Idle:
                
                break;
            case States.Ready:
              
                // This local lookup shadows the playerAnimator field, so the trigger goes to the
                // Animator on playerObject.
                Animator playerAnimator = playerObject.GetComponent<Animator>();
                playerAnimator.SetTrigger("StartingPoint");
                break;

            case States.ReadyForStart:
               

                break;

            case States.Run:
      

                break;
            case States.Hit:
                

                break;

            case States.Dead:
                

                break;
        }

    }
    

    // 상태 전환시, 전환된 상태값으로 onEnterState 호출
    void onEnterState(States newState)
    {
    }


    // 상태 전환시, 이전 상태값으로 onExitState 호출
    void onExitState(States previousState)
    {
    }
}
