/*
 * Sends a security sprite across the screen. Each start spends one of a limited number of uses,
 * which BuySecurity refills, and waits a random 10 to 20 s before the first crossing. Move shifts
 * the sprite every frame. CheckIsOutOfBounds polls every 2 s; once the sprite is past the widened
 * bounds, it stops Move, waits another random pause and launches again. StopSecurity only clears a
 * flag, so the sprite finishes its crossing and stays off screen after that pause.
 */
using UnityEngine;

public class Security : MonoBehaviour {
    tk2dSprite m_oSprite;
    float m_fWidth = 100f, m_fScreenBoundsLeft, m_fScreenBoundsRight, m_fSpeed;
    float m_fSpeedMin = 55F, m_fSpeedMax = 70F;
    float m_fTimeStopMin = 10F, m_fTimeStopMax = 20F;
    float m_fPositionY = 37f;
    /// <summary>
    /// True until StartSecurity runs; EnableSecurity returns its negation.
    /// </summary>
    bool m_bStopSecurity = true;
    public tk2dSpriteAnimator m_aSecurity;
    public tk2dSprite m_sSecurity;

    //VARIABLES PARA LAS COMPRAS
    int m_iTotalUses, m_iCurrentUses;
    public int TotalUses { get { return m_iTotalUses; } }
    public int CurrentUses { get { return m_iCurrentUses; } set { m_iCurrentUses = value; } }

    public void BuySecurity() {
        // Restores the full count that Awake read from DEFS.
        m_iCurrentUses = TotalUses;
    }
    public bool EnableSecurity() {
        if (!m_bStopSecurity) {
            return true;
        }
        return false;
    }
    // FIN----- VARIABLES PARA LAS COMPRAS

    void Awake() {
        m_iTotalUses = DEFS.STAFF_SECURITY_USES;
        m_oSprite = gameObject.GetComponent<tk2dSprite>();
        
        // Widening each side by half of m_fWidth (50) lets a sprite of that width fully pass the
        // edge before it counts as out.
        m_fScreenBoundsLeft = Singleton<Manager>.Instance.ScreenBoundsLeft - (m_fWidth * 0.5f);
        m_fScreenBoundsRight = Singleton<Manager>.Instance.ScreenBoundsRight + (m_fWidth * 0.5f);
        transform.localPosition = new Vector3(m_fScreenBoundsLeft, m_fPositionY, transform.localPosition.z);
    }

    public void StartSecurity() {
        // With no uses left nothing starts; stopping both coroutines first keeps an earlier
        // crossing from running on.
        if (CurrentUses <= 0) { return; }
        m_bStopSecurity = false;
        transform.localPosition = new Vector3(m_fScreenBoundsLeft, m_fPositionY, transform.localPosition.z);
        StopCoroutine("Move");
        StopCoroutine("CheckIsOutOfBounds");
        CurrentUses--;
        // Lerp maps the random 0 to 1 value onto 10 to 20 s; 0.5 gives 15 s.
        float fTime = Mathf.Lerp(m_fTimeStopMin, m_fTimeStopMax, RandomClass.GetRandomFloat0_1());
        Invoke("StartLaunch", fTime);
    }
    void StartLaunch() {
        m_aSecurity.Play();
        Launch();
        StopCoroutine("CheckIsOutOfBounds");
        // Stopping before starting keeps only one bounds checker running.
        StartCoroutine("CheckIsOutOfBounds");
    }
    public void StopSecurity() {
        m_bStopSecurity = true;
    }
    public void UpdateFpsAnimationsWithSlowMotion() {
        m_oSprite.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_STANDARD * DataCache.SLOW_MOTION;
    }

    //Movimientos
    void Launch() {
        // 1 enters from the left moving right; 0 enters from the right with negative speed and a
        // mirrored sprite.
        if (RandomClass.GetRandom0_1() > 0) {
            LaunchLeft();
        } else {
            LaunchRight();
        }
        m_aSecurity.Resume();
        StopCoroutine("Move");
        StartCoroutine("Move");
    }
    void LaunchLeft() {
        m_sSecurity.FlipX = false;
        transform.localPosition = new Vector3(m_fScreenBoundsLeft, m_fPositionY, transform.localPosition.z);
        m_fSpeed = Mathf.Lerp(m_fSpeedMin, m_fSpeedMax, RandomClass.GetRandomFloat0_1());
    }
    void LaunchRight() {
        m_sSecurity.FlipX = true;
        transform.localPosition = new Vector3(m_fScreenBoundsRight, m_fPositionY, transform.localPosition.z);
        m_fSpeed = -Mathf.Lerp(m_fSpeedMin, m_fSpeedMax, RandomClass.GetRandomFloat0_1());
    }

    System.Collections.IEnumerator Move() {
        while (true) {
            // Scaling by SLOW_MOTION slows the walk along with slow motion.
            transform.localPosition = new Vector3(transform.localPosition.x + (m_fSpeed * Time.deltaTime * DataCache.SLOW_MOTION),
                transform.localPosition.y, transform.localPosition.z);
            yield return null;
        }
    }
    System.Collections.IEnumerator CheckIsOutOfBounds() {
        while (true) {
            // Start positions sit exactly on the bounds and the test is strict, so a new launch is
            // not out. Between 2 s checks, a sprite at 70 units/s can get up to 140 units past the
            // edge before it stops.
            if (IsOutOfBounds()) {
                m_aSecurity.Pause();
                StopCoroutine("Move");
                float fTimeStop = Mathf.Lerp(m_fTimeStopMin, m_fTimeStopMax, RandomClass.GetRandomFloat0_1());
                yield return new WaitForSeconds(fTimeStop);
                if (!m_bStopSecurity) {
                    Launch();
                } else {
                    StopCoroutine("CheckIsOutOfBounds");
                }
            } else {
                yield return new WaitForSeconds(2F);
            }
        }
    }
    bool IsOutOfBounds() {
        if (transform.localPosition.x > m_fScreenBoundsRight) { return true; }
        if (transform.localPosition.x < m_fScreenBoundsLeft) { return true; }
        return false;
    }
}
