/*
 * Drives one ball that is launched from off screen, becomes hittable once it enters the screen,
 * falls under a constant downward acceleration, bounces on a floor line and is removed once it
 * leaves the screen. Launch places the ball and starts a 0.5 s poll that, once the ball is on
 * screen, sets it active and switches to a 0.2 s out-of-bounds poll. UpdateMotion must be called
 * from outside every frame to integrate motion. Hit works only on an active ball: it redirects the
 * ball, fires scoring and effects, and freezes motion briefly. Kill hides the object and stops the
 * ball's coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class Ball : MonoBehaviour {
    // Child of ball, for rotate & scale
    public GameObject m_oBallChild;
    public GameObject m_oTickGreen;

    bool m_bIsActive;
    bool m_bIsDead;

    /// <summary>
    /// Added to the floor height in Setup; the negative default lowers the bounce line.
    /// </summary>
    public float m_fBallMarginY = -4.0f;
    /// <summary>
    /// Set in Setup as manager floor + collider center y + half collider height + margin, e.g. 0 +
    /// 0 + 40*0.5 - 4 = 16.
    /// </summary>
    float m_fFoorPositionY;

    public BoxCollider2D m_oBallBounds;

    /// <summary>
    /// Left at its default of zero, so ComputeVelocity applies no drag on either axis.
    /// </summary>
    Vector2 m_vDrag;
    Vector2 m_vMaxVelocity;
    Color32 m_cColor;
    float m_fMaxThrust;

    /// <summary>
    /// Also used as a marker: ComputeVelocity skips clamping when the max passed in equals this
    /// value, which is what Setup puts in m_vMaxVelocity.
    /// </summary>
    float MAX_VELOCITY = 10000;

    Color32 m_oColorWhite = new Color32(255,255,255,255);

    Vector3 m_vPosition;
    public Vector2 m_vVelocity;
    public Vector2 m_vAcceleration;

    public int m_iRebounds;

    public bool IsActive {
        get { return m_bIsActive; }
        set { m_bIsActive = value; }
    }

    public bool IsDead {
        get { return m_bIsDead; }
        set { m_bIsDead = value; }
    }

    public CBRotate m_oCBRotate;

    Manager m_oManager;
    tk2dParticleSystemFloor m_oFloorBackgroundParticles;
    tk2dParticleSystemFloor m_oFloorForegroundParticles;
    tk2dParticleSystemLite m_oBallParticles;
    tk2dParticleSystem m_oRageParticles;

    float m_fScreenBoundsLeft;
    float m_fScreenBoundsRight;
    float m_fScreenBoundsBottom;

    // Stop motion
    bool m_bStopMotionActive;
    /// <summary>
    /// Counts up from 0 after a Hit; motion stays frozen while this is below DEFS.STOP_MOTION_TIME.
    /// </summary>
    float m_fCurrentStopMotionTime;

    void Awake() {
        // -1 means no shadow has been taken yet; Kill below passes this value to
        // ShadowSystem.Kill.
        m_iShadowIndex = -1;

        // Add highlighter
        m_oHighlightableObject = m_oBallChild.AddComponent<HighlightableObject>();

        Setup();
        // Leaves the ball inactive and hidden until Launch is called.
        Kill();
    }

    public void Setup() {
        m_vMaxVelocity = new Vector2(MAX_VELOCITY, MAX_VELOCITY);
        m_vVelocity = new Vector2(0,0);
        m_vAcceleration = new Vector2(0,-200);

        m_vPosition = transform.localPosition;

        m_fFoorPositionY = Singleton<Manager>.Instance.FloorPositionY + m_oBallBounds.center.y + m_oBallBounds.size.y*0.5f + m_fBallMarginY;
    }

	/// <summary>
	/// Caches manager references used later by UpdateMotion and LaunchBallParticles, so Launch must
	/// run before either of them. The ball stays inactive until CheckIsInBounds finds it on screen.
	/// </summary>
	public void Launch( Vector3 _vPosition, Vector2 _vVelocity) {
        // Disebale tick
        m_oTickGreen.SetActive(false);

        // Reset so the ground-touch mission counters in Hit reflect only this flight.
        m_bIsTouchGroud = false;

        m_oManager                  = Singleton<Manager>.Instance;
        m_oFloorBackgroundParticles = Singleton<Manager>.Instance.FloorBackgroundParticles;
        m_oFloorForegroundParticles = Singleton<Manager>.Instance.FloorForegroundParticles;
        m_oBallParticles            = Singleton<Manager>.Instance.BallParticles;
        m_oRageParticles            = Singleton<Manager>.Instance.RageParticles;

        m_fScreenBoundsLeft   = Singleton<Manager>.Instance.ScreenBoundsLeft;
        m_fScreenBoundsRight  = Singleton<Manager>.Instance.ScreenBoundsRight;
        m_fScreenBoundsBottom = Singleton<Manager>.Instance.ScreenBoundsBottom;

        // Enable highlighter
        if(!DataCache.HARD_MODE_ON) m_oHighlightableObject.ConstantOnImmediate(DEFS.COLOR_YELLOW);

        transform.localPosition = _vPosition;
        m_oBallChild.transform.rotation = Random.rotation;

        m_vPosition = _vPosition;
        m_vVelocity = _vVelocity;

        // The object must be active before StartCoroutine below, because Unity cannot start
        // coroutines on an inactive GameObject.
        gameObject.SetActive(true);

        m_bIsDead = false;

        m_oCBRotate.Play();

        // Stop motion
        m_bStopMotionActive = false;
        m_fCurrentStopMotionTime = DEFS.STOP_MOTION_TIME;

        if (!DataCache.SLOW_DEVICE) {
          // The returned index is kept so Kill can release the same shadow.
          m_iShadowIndex = Singleton<Manager>.Instance.ShadowSystem.Launch(transform, m_fFoorPositionY, -6.0f, 1.0f);
        }

        // Started by name so the StopCoroutine calls that take a string can stop it.
        StartCoroutine("CheckIsInBounds");
	}

    void ShowTickGreen() {
        m_oTickGreen.SetActive(true);
        // Starts at zero scale, grows to 0.9 over 0.3 s, then the completion callback shrinks it
        // to 0.75 over 0.2 s.
        m_oTickGreen.transform.localScale = new Vector3(0,0,1);
        m_oTickGreen.GetComponent<OccluderObject>().Occluse();

        float fTimeAnimation = 0.3f;

        // Assigned on the shared Go class rather than on either tween's config.
        Go.defaultEaseType = GoEaseType.BackOut;

        Go.addTween( new GoTween( m_oTickGreen.transform, fTimeAnimation, new GoTweenConfig().scale( new Vector3(0.9f, 0.9f, 0.9f)), (c) => {
            fTimeAnimation = 0.2f;
            Go.addTween( new GoTween( m_oTickGreen.transform, fTimeAnimation, new GoTweenConfig().scale( new Vector3(0.75f, 0.75f, 0.75f))));
        }));
    }

    public void Hit() {
    	if (!DataCache.ENABLE_HIT) {
    		return;
    	}

        // Hits are ignored in game states PAUSE and END.
        if (Singleton<Manager>.Instance.GameState == (int)DEFS.GAME_STATE.PAUSE || Singleton<Manager>.Instance.GameState == (int)DEFS.GAME_STATE.END) {
            return;
        }

        // Clearing the flag at once makes any later Hit on this ball do nothing, and it also stops
        // CheckIsOutOfBounds from counting a miss for this ball.
        if (m_bIsActive) {
            if (DataCache.TUTORIAL_ENABLED) {
                Singleton<Manager>.Instance.BallManager.KillHandTutorial(DEFS.BALL_TUTORIAL.BALL_STANDARD);
            }

            // Disable ball                            
            m_bIsActive =  false;

            if (DataCache.SHOW_TICK) {
                ShowTickGreen();
            }

            Singleton<Manager>.Instance.CoinManager.Launch(transform.localPosition);

            m_oHighlightableObject.ConstantOnImmediate(DEFS.COLOR_GREEN);

            DEFS.TYPE_KICK eTypeKick = Singleton<Manager>.Instance.Player.Hit(transform.localPosition);

            DEFS.DIRECTION eDirection;

        	// KICK_D sends the ball across the player: a ball left of the player gets a positive x
        	// and goes RIGHT. Any other kick sends it away: a ball left of the player goes LEFT.
        	switch(eTypeKick) {
        		case DEFS.TYPE_KICK.KICK_D: {
		            if( m_vPosition.x < Singleton<Manager>.Instance.Player.transform.localPosition.x) {
		                m_vVelocity = new Vector2(RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());
                        eDirection = DEFS.DIRECTION.RIGHT;
		            }else {
		                m_vVelocity = new Vector2(-RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());
                        eDirection = DEFS.DIRECTION.LEFT;
		            }
        		} break;
        		default: {
		            if( m_vPosition.x < Singleton<Manager>.Instance.Player.transform.localPosition.x) {
		                m_vVelocity = new Vector2(-RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());
                        eDirection = DEFS.DIRECTION.LEFT;
		            }else {
		                m_vVelocity = new Vector2(RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());
                        eDirection = DEFS.DIRECTION.RIGHT;
		            }
        		} break;
        	}

            // Start checking isOutOfBounds
            StopCoroutine("CheckIsInBounds");
            StopCoroutine("CheckIsOutOfBounds");
            StartCoroutine("CheckIsOutOfBounds");

            Singleton<Manager>.Instance.HitParticles.LaunchWithPositionAndColor(transform.position, new Color32(255,232,79,255), new Color32(255,174,0,255), new Color32(255,232,79,0), new Color32(255,174,0,0), 0);

            // Particles are not started for a ball that Kill has already marked dead.
            if (!m_bIsDead) {
                StartCoroutine("LaunchBallParticles");
            }

            // Feedback
            Singleton<Manager>.Instance.FeedbackTextManager.Launch(transform.localPosition, eDirection);
            Singleton<Manager>.Instance.HitEffectManager.Launch(transform.localPosition, Singleton<Manager>.Instance.Player.SpritePlayerBody.FlipX, eTypeKick);

            // Corner
            Singleton<Manager>.Instance.CornerFXManager.Launch(DEFS.COLOR_GREEN.r, DEFS.COLOR_GREEN.g, DEFS.COLOR_GREEN.b, DEFS.COLOR_GREEN.a, 0.4f);

            Singleton<Manager>.Instance.AddScoreHit();

            // Stop motion
            m_bStopMotionActive = true;
            // Starting from 0 makes UpdateMotion freeze the ball for DEFS.STOP_MOTION_TIME
            // seconds.
            m_fCurrentStopMotionTime = 0;

            MasterAudio.PlaySound("SFX_Patada1");

            // Update achievement
            if(!m_bIsTouchGroud) {
                // m_bIsTouchGroud is set by a floor bounce in UpdateMotion and reset in Launch.
                DEFS_MISSIONS.HIT_BALLS_STANDARD_WITHOUT_TOUCH_GROUND++;
            }else{
                DEFS_MISSIONS.HIT_BALLS_STANDARD_AFTER_TOUCH_GROUND++;
            }

            // Update missions global balls in game
            DEFS_MISSIONS.HIT_BALLS_IN_GAME++;
        }
    }

    public void Kill() {
        m_bIsActive = false;
        m_bIsDead = true;

        HighlightOff();

        StopCoroutine("LaunchBallParticles");

        m_oCBRotate.Stop();

        gameObject.SetActive(false);

        if (!DataCache.SLOW_DEVICE) {
          Singleton<Manager>.Instance.ShadowSystem.Kill(m_iShadowIndex);
        }
    }

    /// <summary>
    /// Integrates one frame of motion. Frames inside the stop-motion window return before anything
    /// moves. Position is written to the transform at the end.
    /// </summary>
    public void UpdateMotion () {
        // Stop motion
        if (m_bStopMotionActive) {
            m_fCurrentStopMotionTime += Time.deltaTime;

            if (m_fCurrentStopMotionTime < DEFS.STOP_MOTION_TIME) {
                return;
            }else {
                m_bStopMotionActive = false;
            }
        }

        // Bounce Floor
        if (m_bIsActive && m_vPosition.y < m_fFoorPositionY) {
            // Horizontal speed is forced to at least 35 in size: 0 becomes a random ±20–40, and
            // -10 becomes -35. This keeps a bounce from going straight up.
            if (m_vVelocity.x == 0) {
                m_vVelocity = new Vector3( (RandomClass.GetRandom0_1() == 0) ? -RandomClass.GetRandomFloat20_40() : RandomClass.GetRandomFloat20_40(), m_vVelocity.y);
            }else if (m_vVelocity.x < 0 && m_vVelocity.x > -35) {
                m_vVelocity = new Vector3( -35, m_vVelocity.y);
            }else if (m_vVelocity.x > 0 && m_vVelocity.x < 35) {
                m_vVelocity = new Vector3( 35, m_vVelocity.y);
            }

            m_bIsTouchGroud = true;
            
            // The ball is snapped onto the floor line and its vertical velocity is flipped, e.g.
            // -150 becomes 150.
            m_vPosition = new Vector2(m_vPosition.x, m_fFoorPositionY);
            m_vVelocity = new Vector2(m_vVelocity.x, -m_vVelocity.y);

            // The vertical speed after the bounce is clamped to ±DEFS.MAX_BALL_Y.
            if (m_vVelocity.y < -DEFS.MAX_BALL_Y) {
                m_vVelocity = new Vector2(m_vVelocity.x, -DEFS.MAX_BALL_Y);
            }else if (m_vVelocity.y > DEFS.MAX_BALL_Y) {
                m_vVelocity = new Vector2(m_vVelocity.x, DEFS.MAX_BALL_Y);
            }

            // Emits particles
            m_oFloorBackgroundParticles.LaunchWithPosition(m_vPosition);
            m_oFloorForegroundParticles.LaunchWithPosition(m_vPosition);
        }

        // Increment in velocity due to gravity
        float fTempVelX = (ComputeVelocity(Time.deltaTime, m_vVelocity.x, m_vAcceleration.x, m_vDrag.x, m_vMaxVelocity.x) - m_vVelocity.x) * 0.5f;

        float fNewVelocityX = m_vVelocity.x + fTempVelX;
        float fDistanceX = fNewVelocityX * Time.deltaTime;
        fNewVelocityX = m_vVelocity.x + fTempVelX;

        // Increment in velocity due to gravity
        float fTempVelY = (ComputeVelocity(Time.deltaTime, m_vVelocity.y, m_vAcceleration.y, m_vDrag.y, m_vMaxVelocity.y) - m_vVelocity.y) * 0.5f;

        float fNewVelocityY = m_vVelocity.y + fTempVelY;
        float fDistanceY = fNewVelocityY * Time.deltaTime;
        fNewVelocityY = m_vVelocity.y + fTempVelY;

        // Assign new velocity and position
        m_vVelocity = new Vector2(fNewVelocityX, fNewVelocityY);
        // SLOW_MOTION scales only the distance moved this frame, not the stored velocity. The z
        // value is kept from the transform.
        m_vPosition = new Vector3(m_vPosition.x + fDistanceX * DataCache.SLOW_MOTION, m_vPosition.y + fDistanceY * DataCache.SLOW_MOTION, transform.localPosition.z);

        transform.localPosition = m_vPosition;
    }

    /// <summary>
    /// A non-zero acceleration takes priority over drag. Drag moves the velocity toward zero and
    /// stops at zero rather than crossing it. Clamping is skipped when the velocity is zero or the
    /// max equals MAX_VELOCITY.
    /// </summary>
    public float ComputeVelocity(float _oDeltaTime, float _fVelocity, float _fAcceleration, float _fDrag, float _fMax) {
        if(_fAcceleration != 0f) {
            _fVelocity += _fAcceleration * _oDeltaTime;
        }else if(_fDrag != 0f) {
            float fDrag = _fDrag * _oDeltaTime;

            if (_fVelocity - fDrag > 0) {
                _fVelocity -= fDrag;
            }else if (_fVelocity + fDrag < 0) {
                _fVelocity += fDrag;
            }else{
                _fVelocity = 0;
            }
        }

        if (_fVelocity != 0f && _fMax != MAX_VELOCITY) {
            if (_fVelocity > _fMax) {
                _fVelocity = _fMax;
            }else if (_fVelocity < (-_fMax)) {
                _fVelocity = -_fMax;
            }
        }

        return _fVelocity;
    }

    /// <summary>
    /// Checks at once, then every 0.5 s. The ball becomes hittable on the first check that finds it
    /// inside the bounds.
    /// </summary>
    IEnumerator CheckIsInBounds () {
        while(true) {
            if (!IsOutOfBounds()) {
                StartCoroutine("CheckIsOutOfBounds");
                StopCoroutine("CheckIsInBounds");

                // Enable ball
                m_bIsActive = true;

                break;
            }

            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Leaving the bounds counts as a miss only if the ball is still active, meaning it was never
    /// hit. The ball is killed either way.
    /// </summary>
    IEnumerator CheckIsOutOfBounds () {
        while(true) {
            if (IsOutOfBounds()) {
                if (m_bIsActive) {
                    Singleton<Manager>.Instance.FailBar.Fail(transform, DEFS.FAIL.MISS);
                    Singleton<Manager>.Instance.ComboBar.Fail();
                }

                Kill();
                StopCoroutine("CheckIsOutOfBounds");

                break;
            }else {
                yield return new WaitForSeconds(0.2f);
            }
        }
    }

    /// <summary>
    /// There is no top bound, so a ball above the screen is not out of bounds.
    /// </summary>
    bool IsOutOfBounds() {
        if (transform.localPosition.x < m_fScreenBoundsLeft) {
            return true;
        }

        if (transform.localPosition.x > m_fScreenBoundsRight) {
            return true;
        }

        if (transform.localPosition.y < m_fScreenBoundsBottom) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Waits 0.01 s between launches, which in practice gives about one launch per frame, until
    /// Kill marks the ball dead. In rage mode, rage particles are launched at the exact ball
    /// position.
    /// </summary>
    IEnumerator LaunchBallParticles() {
        while(true) {
            if (m_bIsDead) {
                yield break;
            }

            Vector3 oTrasform = new Vector3(transform.localPosition.x + RandomClass.GetRandomFloat__9_9(), transform.localPosition.y + RandomClass.GetRandomFloat__9_9(), transform.localPosition.z);
            Color32 oColor = m_oManager.GetRandomColorBallParticles();

            if (!DataCache.ENABLE_RAGE) {
                m_oBallParticles.LaunchWithPositionAndColor(oTrasform, oColor, oColor, m_oColorWhite, m_oColorWhite, 1);
            }else {
                m_oRageParticles.LaunchWithPosition(transform.localPosition, 1);
            }

            yield return new WaitForSeconds(0.01f);
        }
    }

    //## OUTLINE ##//

    protected HighlightableObject m_oHighlightableObject;

    public void HighlightOff() {
        m_oHighlightableObject.ConstantOffImmediate();
    }

    public void HighlightOn() {
        // Hard mode turns the outline off; the same check guards the highlight in Launch.
        if(!DataCache.HARD_MODE_ON) {
            m_oHighlightableObject.On();
            m_oHighlightableObject.ConstantOnImmediate();
        }
    }


    // Shadow
    int m_iShadowIndex;

    // Is touch ground
    bool m_bIsTouchGroud;
}
