/*
 * Moves a player sprite along a gravity arc to the "Point" object and back to its start. Each
 * flight is integrated per physics step over about one second, with an initial velocity chosen so
 * the arc lands on the target at _PlayerMoveTime. In flight, after 0.8 s it sends the previously
 * selected player back with PlayerBack. It then records itself as SelectedPlayer and shows the go
 * button. IsNeedBack marks a player sitting at the point, and sorting orders are lowered there and
 * restored on return.
 */
using UnityEngine;
using System.Collections;

public class ClickPlayer : MonoBehaviour
{
    /// <summary>
    /// Vertical acceleration for the arc, in world units per second squared.
    /// </summary>
    float _GrivatyScal = -60;
    float _PlayerMoveTime = 1f;
    bool _PlayerIsMove=false;
    /// <summary>
    /// Static, so all ClickPlayer instances share one detector, and each Start reassigns it from
    /// "CameraTroller".
    /// </summary>
    private static FingerDownDetector _FingerDown;
    private bool _PlayerIsBack;
    public bool IsNeedBack;
    private TweenScale PlayerScal;
    private TweenScale _PlayerScal;
    private Vector3 _playerStartPos;
    public SpriteRenderer HeadSprite;
    public SpriteRenderer BodySprite;
    private int bodyorder;
    private int Headorder;
    void Start()
    {
        _PlayerScal = GetComponent<TweenScale>();
        _playerStartPos = transform.position;
        bodyorder = BodySprite.sortingOrder;
        Headorder = HeadSprite.sortingOrder;
        _FingerDown = GameObject.Find("CameraTroller").GetComponent<FingerDownDetector>();
    }
    public void SpriteBeLow()
    {
        HeadSprite.sortingOrder = 16;
        BodySprite.sortingOrder = 15;
    }
    public void SpriteBecome()
    {
        HeadSprite.sortingOrder = Headorder;
        BodySprite.sortingOrder = bodyorder;
    }
	
    public IEnumerator PlayerBack()
    {
        _PlayerIsBack = true;
        // The vertical start speed is dy/T - 0.5*g*T. With T = 1, g = -60 and dy = 0 it is 30: the
        // player rises and falls back to the same height. The summed g*t*dt term adds about
        // 0.5*g*T², which cancels that offset at T.
        Vector3 Orlspeed = new Vector3((_playerStartPos.x - transform.position.x) / _PlayerMoveTime,
            (_playerStartPos.y - transform.position.y) / _PlayerMoveTime - 0.5f * _GrivatyScal * _PlayerMoveTime);
        Vector3 GrivaltySpeed = Vector3.zero;
        float Dltime = 0;
        while (_PlayerIsBack)
        {
            Dltime += Time.fixedDeltaTime;
            // The position is snapped at 0.96 s instead of 1.0 s. This covers the last steps and
            // any Euler integration error, and ends the return.
            if (Dltime >= 0.96f)
            {
                transform.position = _playerStartPos;
                _PlayerIsBack = false;
                IsNeedBack = false;
            }
            else
            {
                if (Dltime >= 0.1f)
                {
                    // Normal sorting orders come back once the player has been rising for 0.1 s.
                    SpriteBecome();
                } 
                GrivaltySpeed.y = _GrivatyScal * Dltime;
                transform.Translate(Orlspeed * Time.fixedDeltaTime, Space.World);
                transform.Translate(GrivaltySpeed * Time.fixedDeltaTime, Space.World);
            }

            yield return new WaitForFixedUpdate();
        }
    }
    public IEnumerator PlayerMove()
    {
        // A player that is not free only moves when App.MgrUnlock.CheckUnlock() returns true.
        if (!GetComponent<PlayerFree>().isfree)
        {
            bool IsLock = App.MgrUnlock.CheckUnlock();
            if (!IsLock)
            {
                yield break;
            }
        }
        // A player already at the point only plays a 0.2 s scale pulse instead of flying again.
        if (IsNeedBack)
        {
            _PlayerScal.PlayForward();
            yield return new WaitForSeconds(0.2f);
            _PlayerScal.ResetToBeginning();
            yield break;       
        }
        bool Back = true;
        _PlayerIsMove = true;
        GameObject targetObj = GameObject.Find("Point");

        Vector3 pointPos = targetObj.transform.position;
        Vector3 OrPos = transform.position;
        Vector3 Orlspeed = new Vector3((pointPos.x - OrPos.x)/ _PlayerMoveTime, (pointPos.y - OrPos.y)/ _PlayerMoveTime - 0.5f * _GrivatyScal * _PlayerMoveTime);
        Vector3 GrivaltySpeed = Vector3.zero;
        float Dltime = 0;
        // Finger input stays off during the flight and comes back on at landing.
        _FingerDown.enabled = false;
        _PlayerScal.PlayForward();
        // The flight starts only after the scale tween has run its full duration.
        yield return new WaitForSeconds(_PlayerScal.duration);
        _PlayerScal.ResetToBeginning();
        while (_PlayerIsMove)
        {
            Dltime += Time.fixedDeltaTime;
            if (Dltime >= 0.96f)
            {
                transform.position = pointPos;
                SpriteBeLow();
                IsNeedBack = true;
                _PlayerIsMove = false;
                _FingerDown.enabled = true;
            }
                    
            else
            {
                // At this point SelectedPlayer still refers to the previous player, because this
                // one is assigned only after the loop. Back ensures that player's return starts
                // only once.
                if (Dltime > 0.8f)
                {
                    if (_FingerDown.GetComponent<CameraController>().SelectedPlayer != null && Back)
                    {
                        StartCoroutine(_FingerDown.GetComponent<CameraController>().SelectedPlayer.GetComponent<ClickPlayer>().PlayerBack());
                        Back = false;
                    }
                }
                // Sorting is lowered just before the 0.96 s snap, so the player already draws
                // beneath when it lands.
                if (Dltime >=0.94f)
                {
                    SpriteBeLow();
                }
                GrivaltySpeed.y = _GrivatyScal * Dltime;
                transform.Translate(Orlspeed * Time.fixedDeltaTime, Space.World);
                transform.Translate(GrivaltySpeed * Time.fixedDeltaTime, Space.World);
            }

            yield return new WaitForFixedUpdate();

        }
        _FingerDown.GetComponent<CameraController>().SelectPlayerGoButtonShow();
        _FingerDown.GetComponent<CameraController>().SelectedPlayer = gameObject;
        
    }
}
