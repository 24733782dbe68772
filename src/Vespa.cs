/*
 * Moves one pooled motorbike hazard under gravity from a launch point until it reaches the floor,
 * leaves the screen or is hit. Launch sets position and velocity and starts a coroutine that makes
 * the bike hittable only once it is on screen. A second coroutine then kills it when it leaves.
 * UpdateMotion is called from outside each frame; it integrates the motion and explodes the bike
 * below the floor line.
 */
using UnityEngine;
using System.Collections;
using Thinksquirrel.Utilities;
using DarkTonic.MasterAudio;

public class Vespa : MonoBehaviour
{
    public GameObject m_oVespaChild;
    private bool m_bIsActive = false;
    private bool m_bIsDead = false;

    /// <summary>
    /// Y below which UpdateMotion explodes the bike: floor Y plus the collider's centre offset,
    /// plus half its height, plus the margin. With floor 0, centre 0, height 20 and margin -4, this
    /// gives 6.
    /// </summary>
    private float m_fFoorPositionY;


    public BoxCollider2D m_oVespaBounds;
    public float m_fVespaMarginY = -4f;
    private Vector2 m_vDrag;
    private Vector2 m_vMaxVelocity;
    /// <summary>
    /// ComputeVelocity also uses this value as a marker: a maximum equal to it means no clamping.
    /// Setup sets that maximum on both axes.
    /// </summary>
    private float MAX_VELOCITY = 10000;
    private Color32 m_cColor;
    private float m_fMaxThrust;
    private Vector3 m_vPosition;
    public Vector2 m_vVelocity;
    public Vector2 m_vAcceleration;
    public int m_iRebounds;
    public CBRotate m_oCBRotate;

    private float m_fScreenBoundsLeft;
    private float m_fScreenBoundsRight;
    private float m_fScreenBoundsBottom;

    /// <summary>
    /// Set by Hit to freeze UpdateMotion until STOP_MOTION_TIME has accumulated.
    /// </summary>
    private bool m_bStopMotionActive = false;
    private float m_fCurrentStopMotionTime = 0;

    private int m_iShadowIndex;

    protected HighlightableObject m_oHighlightableObject;


    public bool IsActive
    {
        get
        {
            return m_bIsActive;
        }
        set
        {
            m_bIsActive = value;
        }
    }

    public bool IsDead
    {
        get
        {
            return m_bIsDead;
        }
        set
        {
            m_bIsDead = value;
        }
    }

    private void Awake()
    {
        m_iShadowIndex = -1;
        m_oHighlightableObject = m_oVespaChild.AddComponent<HighlightableObject>();

        // Running Setup and then Kill leaves a fresh instance configured, marked dead and inactive
        // until Launch.
        Setup();
        Kill();
    }

    public void Setup()
    {
        m_vMaxVelocity = new Vector2(MAX_VELOCITY, MAX_VELOCITY);

        m_vVelocity = new Vector2(0, 0);
        m_vAcceleration = new Vector2(0, -200f);

        m_vPosition = transform.localPosition;

        m_fFoorPositionY = Manager.Instance.FloorPositionY + m_oVespaBounds.center.y + m_oVespaBounds.size.y * 0.5f + m_fVespaMarginY;
    }

    public void Launch(Vector3 _vPosition, Vector2 _vVelocity)
    {
        m_fScreenBoundsLeft = Manager.Instance.ScreenBoundsLeft;
        m_fScreenBoundsRight = Manager.Instance.ScreenBoundsRight;
        m_fScreenBoundsBottom = Manager.Instance.ScreenBoundsBottom;

        if (!DataCache.HARD_MODE_ON)
        {
            m_oHighlightableObject.ConstantOnImmediate(DEFS.COLOR_RED);
        }

        transform.localPosition = _vPosition;
        m_oVespaChild.transform.rotation = Random.rotation;


        m_vPosition = _vPosition;
        m_vVelocity = _vVelocity;

        gameObject.SetActive(true);
        m_bIsDead = false;
        m_oCBRotate.Play();
        m_bStopMotionActive = false;
        m_fCurrentStopMotionTime = DEFS.STOP_MOTION_TIME;

        if (!DataCache.SLOW_DEVICE)
        {
            m_iShadowIndex = Manager.Instance.ShadowSystem.Launch(transform, m_fFoorPositionY, -6f, 1f);
        }
        // The bike starts inactive, so hits are ignored until CheckIsInBounds finds it on screen.
        StartCoroutine("CheckIsInBounds");

        MasterAudio.PlaySound("SFX_Moto");
    }

    public void Hit()
    {
        if (!DataCache.ENABLE_HIT)
            return;

        // Hits are ignored while the game is paused or over.
        if (Manager.Instance.GameState == (int)DEFS.GAME_STATE.PAUSE || Manager.Instance.GameState == (int)DEFS.GAME_STATE.END)
            return;

        // The flag is cleared just below, so a second hit in the same run does nothing.
        if (!m_bIsActive)
            return;

        m_bIsActive = false;
        HighlightOff();

        Manager.Instance.FailBar.Fail(transform, DEFS.FAIL.HIT_STATIC);
        Manager.Instance.VespaExplosionManager.Launch(new Vector3(m_vPosition.x, m_vPosition.y, Manager.Instance.GetCurrentObjectPositionZ()));

        Manager.Instance.DustParticles.LaunchWithPosition(new Vector3(m_vPosition.x, m_vPosition.y, 0), 16);

        CameraShake.ShakeAll();
        Manager.Instance.Player.Hit(transform.localPosition);

        StopCoroutine("CheckIsInBounds");

        m_bStopMotionActive = true;
        m_fCurrentStopMotionTime = 0;
        MasterAudio.PlaySound("SFX_Patada1");
        MasterAudio.PlaySound("SFX_Explosion");

        DEFS_MISSIONS.HIT_BALLS_VESPA += 1;
        DEFS_MISSIONS.EXPLOSION_IN_GAME = true;
        DEFS_MISSIONS.DONT_EXPLOSION_FOR_GAME = 0;

        Kill();

    }

    public void Kill()
    {
        m_bIsActive = false;
        m_bIsDead = true;
        HighlightOff();
        m_oCBRotate.Stop();
        gameObject.SetActive(false);

        if (!DataCache.SLOW_DEVICE)
        {
            Manager.Instance.ShadowSystem.Kill(m_iShadowIndex);
        }
    }

    public void UpdateMotion()
    {
        // Launch starts the timer at STOP_MOTION_TIME, so a fresh run moves at once.
        if (m_bStopMotionActive)
        {
            m_fCurrentStopMotionTime += Time.deltaTime;
            if (m_fCurrentStopMotionTime < DEFS.STOP_MOTION_TIME)
                return;
            m_bStopMotionActive = false;
        }

        if (m_vPosition.y < m_fFoorPositionY)
        {
            Manager.Instance.VespaExplosionManager.Launch(m_vPosition);
            CameraShake.ShakeAll();

            MasterAudio.PlaySound("SFX_Patada1");
            MasterAudio.PlaySound("SFX_Explosion");

            Kill();
        }

        // Only half of the velocity change from ComputeVelocity is applied and stored. Vertically,
        // with velocity 0, acceleration -200 and a 0.02 s frame, ComputeVelocity gives -4. The
        // applied change is then -2, the step is -0.04 and the stored velocity becomes -2.
        float oVelocityDelta = (ComputeVelocity(Time.deltaTime, m_vVelocity.x, m_vAcceleration.x, m_vDrag.x, m_vMaxVelocity.x) - m_vVelocity.x) * 0.5f;
        float oVelocityX = m_vVelocity.x + oVelocityDelta;
        float oDeltaX = oVelocityX * Time.deltaTime;
        oVelocityX = m_vVelocity.x + oVelocityDelta;

        oVelocityDelta = (ComputeVelocity(Time.deltaTime, m_vVelocity.y, m_vAcceleration.y, m_vDrag.y, m_vMaxVelocity.y) - m_vVelocity.y) * 0.5f;
        float oVelocityY = m_vVelocity.y + oVelocityDelta;
        float oDeltaY = oVelocityY * Time.deltaTime;
        oVelocityY = m_vVelocity.y + oVelocityDelta;

        m_vVelocity = new Vector2(oVelocityX, oVelocityY);
        // SLOW_MOTION scales only the displacement, not the stored velocity. The z value is kept
        // from the current transform.
        m_vPosition = new Vector3(m_vPosition.x + oDeltaX * DataCache.SLOW_MOTION, m_vPosition.y + oDeltaY * DataCache.SLOW_MOTION, transform.localPosition.z);
        transform.localPosition = m_vPosition;
    }

    public float ComputeVelocity(float _oDeltaTime, float _fVelocity, float _fAcceleration, float _fDrag, float _fMax)
    {
        // Drag applies only when acceleration is zero. It pulls the velocity toward zero and stops
        // at zero instead of crossing it: with velocity 3 and a drag step of 5, the result is 0.
        if (_fAcceleration != 0)
        {
            _fVelocity += _fAcceleration * _oDeltaTime;
        }
        else if (_fDrag != 0)
        {
            float _dd = _fDrag * _oDeltaTime;
            if (_fVelocity - _dd > 0) _fVelocity -= _dd;
            else if (_fVelocity + _dd < 0) _fVelocity += _dd;
            else _fVelocity = 0;
        }

        if (_fVelocity != 0 && _fMax != MAX_VELOCITY)
        {
            if (_fVelocity > _fMax) _fVelocity = _fMax;
            else if (_fVelocity < -_fMax)_fVelocity = -_fMax;
        }

        return _fVelocity;
    }

    IEnumerator CheckIsInBounds()
    {
        while (true)
        {
            // Polls every 0.5 s until the bike is inside the bounds, then hands over to the
            // out-of-bounds poll and marks the bike hittable.
            if (IsOutOfBounds() == false)
            {
                StartCoroutine("CheckIsOutOfBounds");
                StopCoroutine("CheckIsInBounds");
                m_bIsActive = true;
                yield break;
            }
            else
            {
                yield return new WaitForSeconds(0.5f);
            }
        }
    }

    IEnumerator CheckIsOutOfBounds()
    {
        while (true)
        {
            // Polls every 0.2 s. Kill deactivates the GameObject, which in Unity also halts its
            // coroutines.
            if (IsOutOfBounds())
            {
                Kill();
                StopCoroutine("CheckIsOutOfBounds");
                yield break;
            }
            else
            {
                yield return new WaitForSeconds(0.2f);
            }
        }
    }

    /// <summary>
    /// Only the left, right and bottom edges count, so a bike above the top of the screen is still
    /// in bounds.
    /// </summary>
    bool IsOutOfBounds()
    {
        if (transform.localPosition.x < m_fScreenBoundsLeft)
            return true;

        if (transform.localPosition.x > m_fScreenBoundsRight)
            return true;

        if (transform.localPosition.y < m_fScreenBoundsBottom)
            return true;

        return false;
    }

    public void HighlightOff()
    {
        m_oHighlightableObject.ConstantOffImmediate();
    }

    public void HighlightOn()
    {
        if (!DataCache.HARD_MODE_ON)
        {
            m_oHighlightableObject.On();
            m_oHighlightableObject.ConstantOnImmediate();
        }
    }
}
